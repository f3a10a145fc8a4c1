/*
 * Handles keyboard and control events for the SimpleOrder order-entry control. Function and arrow
 * keys write one quantity into the Taiwan future, option and world future quantity boxes at once.
 * Enter starts sendOrder on a worker thread, and typed letters or symbols call the button handlers
 * or CancelAll. Choosing a Taiwan contract month looks the contract up in XmlFbmcob to decide
 * whether the TIMD radio pair can be used, and checkBox4 mirrors its state into that pair.
 * World-future edits are copied into the DComno, DComym and DQTY fields, and Dispose detaches the
 * QTY_Fill handler.
 */
using System;
using System.Xml;
using System.Text;

using System.Windows;
using System.Windows.Forms;
using System.Threading;
using C1.Win.C1FlexGrid;

using Jalnotec.Order;
using Jalnotec.Stocks;
using Jalnotec.Messages;
using static Jalnotec.Client.ClientLogin;
using SourceLibrary;

namespace Jalnotec.Order {
    public partial class SimpleOrder : System.Windows.Forms.UserControl {
        /// <summary>
        /// Matches the key by the name from KeyCode.ToString(). Handled keys set
        /// ProcessKeyEventArgsTemp to true and the default case clears it, so other code can tell
        /// whether the last key was consumed here. Any exception is swallowed, so a failed step
        /// gives no error to the user.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e) {
            try {
                switch (e.KeyCode.ToString()) {
                    case "Return":

                        // Enter sends only when GLCHK_Enter is checked; otherwise the key does
                        // nothing here and leaves ProcessKeyEventArgsTemp unchanged.
                        if (GLCHK_Enter.Checked) {
                            // sendOrder runs on a new thread stored in thdTemp, so the UI thread
                            // returns at once and the next press replaces the reference.
                            thdTemp = new System.Threading.Thread(new System.Threading.ThreadStart(this.sendOrder));
                            thdTemp.Start();
                            // OrderTimer starts right after the thread starts, without waiting for
                            // sendOrder to finish.
                            OrderTimer.Start();
                            textBoxWorldFuturePrice.Focus();
                        }
                        break;
                    // F5 to F8 give quantities 6 to 9. Each key writes the same value into all
                    // three quantity boxes, whichever product panel is in use.
                    case "F5": //期貨1
                        textBoxTaiwanFutureQuantity.Text = "6";
                        textBoxOptionQuantity.Text = "6";
                        textBoxWorldFutureQuantity.Text = "6";

                        ProcessKeyEventArgsTemp = true;
                        break;
                    case "F6": //期貨2
                        textBoxTaiwanFutureQuantity.Text = "7";
                        textBoxOptionQuantity.Text = "7";
                        textBoxWorldFutureQuantity.Text = "7";

                        ProcessKeyEventArgsTemp = true;
                        break;
                    case "F7": //期貨3
                        textBoxTaiwanFutureQuantity.Text = "8";
                        textBoxOptionQuantity.Text = "8";
                        textBoxWorldFutureQuantity.Text = "8";

                        ProcessKeyEventArgsTemp = true;
                        break;
                    case "F8": //期貨4
                        textBoxTaiwanFutureQuantity.Text = "9";
                        textBoxOptionQuantity.Text = "9";
                        textBoxWorldFutureQuantity.Text = "9";

                        ProcessKeyEventArgsTemp = true;

                        break;
                    // F9 to F11 give 1 to 3, but F12 gives 5, not 4.
                    case "F9": //委託量1
                        textBoxTaiwanFutureQuantity.Text = "1";
                        textBoxOptionQuantity.Text = "1";
                        textBoxWorldFutureQuantity.Text = "1";

                        ProcessKeyEventArgsTemp = true;
                        break;
                    case "F10": //委託量2
                        textBoxTaiwanFutureQuantity.Text = "2";
                        textBoxOptionQuantity.Text = "2";
                        textBoxWorldFutureQuantity.Text = "2";

                        ProcessKeyEventArgsTemp = true;
                        break;
                    case "F11": //委託量3
                        textBoxTaiwanFutureQuantity.Text = "3";
                        textBoxOptionQuantity.Text = "3";
                        textBoxWorldFutureQuantity.Text = "3";

                        ProcessKeyEventArgsTemp = true;
                        break;
                    case "F12": //委託量4
                        textBoxTaiwanFutureQuantity.Text = "5";
                        textBoxOptionQuantity.Text = "5";
                        textBoxWorldFutureQuantity.Text = "5";

                        ProcessKeyEventArgsTemp = true;
                        break;
                    case "Up":
                        // Each arrow key sets a large quantity (Up 100, Down 50, Left 30, Right
                        // 80) only when the login's right for this special function is Show_Allow.
                        // Without that right the key changes nothing and ProcessKeyEventArgsTemp
                        // keeps its last value.
                        if (RealClientLogin.SpecFunctionRight(SpecFunctionNo.筆數階梯修改之委託單) == SpecFuncRightLevel.Show_Allow) {
                            textBoxTaiwanFutureQuantity.Text = "100";
                            textBoxOptionQuantity.Text = "100";
                            textBoxWorldFutureQuantity.Text = "100";

                            ProcessKeyEventArgsTemp = true;
                        }
                        break;

                    case "Down":
                        if (RealClientLogin.SpecFunctionRight(SpecFunctionNo.筆數階梯修改之委託單) == SpecFuncRightLevel.Show_Allow) {
                            textBoxTaiwanFutureQuantity.Text = "50";
                            textBoxOptionQuantity.Text = "50";
                            textBoxWorldFutureQuantity.Text = "50";

                            ProcessKeyEventArgsTemp = true;
                        }
                        break;

                    case "Left":
                        if (RealClientLogin.SpecFunctionRight(SpecFunctionNo.筆數階梯修改之委託單) == SpecFuncRightLevel.Show_Allow) {
                            textBoxTaiwanFutureQuantity.Text = "30";
                            textBoxOptionQuantity.Text = "30";
                            textBoxWorldFutureQuantity.Text = "30";

                            ProcessKeyEventArgsTemp = true;
                        }
                        break;

                    case "Right":
                        if (RealClientLogin.SpecFunctionRight(SpecFunctionNo.筆數階梯修改之委託單) == SpecFuncRightLevel.Show_Allow) {
                            textBoxTaiwanFutureQuantity.Text = "80";
                            textBoxOptionQuantity.Text = "80";
                            textBoxWorldFutureQuantity.Text = "80";

                            ProcessKeyEventArgsTemp = true;
                        }
                        break;

                    // Any unlisted key clears the flag, marking the key as not handled here.
                    default:
                        ProcessKeyEventArgsTemp = false;
                        break;
                }
            } catch (Exception) {
            }
        }

        //TIMD 二選一
        private void checkBox4_CheckedChanged(object sender, System.EventArgs e) {
            // Mirrors checkBox4 into the radio pair only while both buttons are enabled. When the
            // month handler has disabled them, TIMDtN stays forced on.
            if (TIMDtY.Enabled && TIMDtN.Enabled) {
                if (this.checkBox4.Checked) {
                    TIMDtY.Checked = true;
                } else {
                    TIMDtN.Checked = true;
                }
            }
        }
        /// <summary>
        /// Sets up the TIMD radio pair for the chosen Taiwan contract and month.
        /// </summary>
        private void comboBoxTaiwanFutureMonth_SelectedValueChanged(object sender, System.EventArgs e) {
            XmlNode xmlNode1 = XmlFbmcob.DocumentElement;
            // The XPath is built from the raw combo texts. If no fbmcom node matches both name and
            // month, the handler returns and leaves the flag as it is.
            XmlNodeList xmlNodeList = xmlNode1.SelectNodes("//fbmcom[comno='" + comboBoxTaiwanFutureName.Text +
                "' and comym='" + comboBoxTaiwanFutureMonth.Text + "']");
            if (xmlNodeList.Item(0) == null) {
                return;
            }
            string sTimd = xmlNodeList.Item(0).SelectSingleNode("monthsn").InnerText;
            // A monthsn of "0" or "1" allows a choice, and the pair takes its state from
            // checkBox4. Any other value disables both buttons and forces TIMDtN.
            if (sTimd == "0" || sTimd == "1") {
                TIMDtY.Enabled = true;
                TIMDtN.Enabled = true;
                if (this.checkBox4.Checked) {
                    TIMDtY.Checked = true;
                } else {
                    TIMDtN.Checked = true;
                }
            } else {
                TIMDtY.Enabled = false;
                TIMDtN.Enabled = false;
                TIMDtN.Checked = true;
            }
        }

        //取字串的位置
        public int GetStartStringByByte(string txt) {
            // Returns the UTF-8 byte length, not the character count. For example, "ab" gives 2,
            // but a single CJK character such as 期 gives 3.
            return System.Text.Encoding.UTF8.GetByteCount(txt);
        }
        private void radioButton6_CheckedChanged(object sender, System.EventArgs e) {
            // CheckedChanged also fires when the button is unchecked, so this check refreshes grid
            // 2 only for the button that became checked.
            if (this.radioButton6.Checked) {
                this.SetDataToGrid2();
            }
        }
        private void radioButton7_CheckedChanged(object sender, System.EventArgs e) {
            if (this.radioButton7.Checked) {
                this.SetDataToGrid2();
            }
        }
        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.ShowMargin();
        }

        private void SimpleOrder_Leave(object sender, System.EventArgs e) {
        }

        private void comboBoxWorldFutureName_TextChanged(object sender, EventArgs e) {
            // Copies the text on every edit, so DComno always holds what is typed or selected,
            // even if the text is not in the list.
            DComno = comboBoxWorldFutureName.Text;
        }

        private void comboBoxWorldFutureMonth_TextChanged(object sender, EventArgs e) {
            DComym = comboBoxWorldFutureMonth.Text;
        }

        private void textBoxWorldFutureQuantity_TextChanged(object sender, EventArgs e) {
            DQTY = textBoxWorldFutureQuantity.Text;
        }

        #region 快捷鍵
        /// <summary>
        /// Character keys act without clicking: B, b or / runs fsButton11_Click, S, s or * runs
        /// fsButton12_Click, and D, d or - runs CancelAll("0") and then returns focus to the world
        /// future price box.
        /// </summary>
        private void SimpleOrder_KeyPress(object sender, KeyPressEventArgs e) {
            // Appending "" turns the char into a string for comparison, and letter case is matched
            // by listing both forms.
            if (e.KeyChar + "" == "B" || e.KeyChar + "" == "b" || e.KeyChar + "" == "/") {
                this.fsButton11_Click(sender, e);
                // Marking the key handled keeps the character from being typed into the focused
                // text box.
                e.Handled = true;
            } else if (e.KeyChar + "" == "S" || e.KeyChar + "" == "s" || e.KeyChar + "" == "*") {
                this.fsButton12_Click(sender, e);
                e.Handled = true;
            } else if (e.KeyChar + "" == "D" || e.KeyChar + "" == "d" || e.KeyChar + "" == "-") {
                this.CancelAll("0");
                textBoxWorldFuturePrice.Focus();
                e.Handled = true;
            }

        }
        #endregion

        /// <summary>
        /// 清除使用資源。
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Removes the QTY_Fill handler from the ReportGrid event. A new delegate with the
                // same target and method compares equal, so this removes the earlier subscription
                // and the publisher stops calling into a disposed control.
                ReportGrid.ProcessSOrder_QTY_Fill_Event -= new ReportGrid.ProcessSOrder_QTY_Fill(this.QTY_Fill);
            }
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
