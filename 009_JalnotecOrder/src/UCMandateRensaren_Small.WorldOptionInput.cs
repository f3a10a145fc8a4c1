/*
 * Handles the input side of two order-entry panels on this control: one built from the
 * textBoxWorldFuture* fields and fsButton* buttons, and one built from the GLOpt* controls, plus
 * two market-price checkboxes for other price boxes. Pressing Enter in a field checks any number
 * it holds and moves focus to the next field. The side buttons recolor a panel, and choosing a
 * GLOptComno product fills its name, month, strike and allowed order-type controls from
 * GLOPTXMLChk. The send buttons lock themselves, start the matching send method on a new thread
 * stored in the shared thdTemp field, and start OrderTimer. fsButton14 validates the fields before
 * it calls GLFutureMutiOrder and MutiOrderSend.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Jalnotec.Client;
using System.Drawing.Drawing2D;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Jalnotec.UI;
using System.Linq;
using FSCAPIATLLib;
using Microsoft.VisualBasic;

namespace Jalnotec.Order
{
    public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl
    {
        private void fsButton12_Click(object sender, EventArgs e)
        {
            // Selects the sell side, paints all five fsButtons light green and gives only
            // fsButton12 the highlight theme while fsButton11 is greyed. Focus then goes to the
            // quantity box so typing can start at once.
            radioButtonSellWorld.Checked = true;
            fsButton11.BackColor = Color.LightGreen;
            fsButton12.BackColor = Color.LightGreen;
            fsButton13.BackColor = Color.LightGreen;
            fsButton14.BackColor = Color.LightGreen;
            fsButton15.BackColor = Color.LightGreen;
            fsButton11.ThemeColor = Color.DarkGray;
            fsButton12.ThemeColor = Color.YellowGreen;
            textBoxWorldFutureQuantity.Focus();
        }

        private void fsButton13_Click(object sender, EventArgs e)
        {
            // Both send controls are disabled before the thread starts, so a second click during
            // the send cannot launch another sendOrder thread.
            buttonWorldFutureOrder.Text = "傳送";
            buttonWorldFutureOrder.Enabled = false;
            fsButton13.Text = "傳送";
            fsButton13.Enabled = false;
            // thdTemp is shared with GLOptButton1_Click, so it always refers to whichever send
            // thread was started last.
            thdTemp = new Thread(new ThreadStart(sendOrder));
            thdTemp.Priority = ThreadPriority.Highest;
            thdTemp.Start();
            OrderTimer.Start();
        }

        private void fsButton15_Click(object sender, EventArgs e)
        {
            // Resets the panel to its starting state: limit price, buy side, day-trade N, empty
            // fields, and hidden stop and secondary price inputs.
            radioPriceLMT.Checked = true;
            radioPriceSTP.Visible = false;
            radioPriceSWL.Visible = false;
            // SelectedIndex is cleared before Text so that no product entry stays selected after
            // the text is blanked.
            comboBoxWorldFutureName.SelectedIndex = -1;
            radioButtonBuyWorld.Checked = true;
            textBoxWorldFutureQuantity.Text = "";
            comboBoxWorldFutureName.Text = "";
            comboBoxWorldFutureMonth.Text = "";
            textBoxWorldFuturePrice.Text = "";
            textBoxWorldFuturePrice2.Text = "";
            textBoxWorldFuturePrice2.Visible = false;
            textTriggerPrice.Text = "";
            textTriggerPrice.Visible = false;
            textTriggerPrice2.Visible = false;
            textTriggerPrice2.Text = "";
            label14.Visible = false;
            label17.Visible = false;
            radioDayTradeN.Checked = true;
            radioDayTradeN.Enabled = true;
            radioDayTradeY.Enabled = true;
            lblBoxWorldFutureName.Text = "";
            lblBoxWorldExh.Text = "";
            radioPriceMKT.Enabled = true;
            label39.Visible = false;
        }

        private void fsButton14_Click(object sender, EventArgs e)
        {
            // Checks run in a fixed order and the first failure returns. Each failure moves focus
            // to the field it names, so the user lands on the first problem.
            bool result = UserLvlCheck();
            if (result == false)
            {
                return;
            }

            if (textBoxWorldFutureQuantity.Text == "" || comboBoxWorldFutureName.Text == "" || 
                comboBoxWorldFutureMonth.Text == "" || lblBoxWorldFutureName.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤",
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error);
                textBoxWorldFutureQuantity.Focus();
                return;
            }

            // A trigger price is required only while its box is shown. A hidden, empty trigger box
            // passes here and is later set to "0".
            if (textTriggerPrice.Visible == true && textTriggerPrice.Text == "") 
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤",
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error);
                textTriggerPrice.Focus();
                return;
            }

            // Example: with radioPriceLMT checked, quantity "2", product and month chosen, and
            // price "", this check fails and focus goes to the price box. With radioPriceMKT
            // checked, the same input passes and the price becomes "0" below.
            if (radioPriceLMT.Checked == true && textBoxWorldFuturePrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤",
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error);
                textBoxWorldFuturePrice.Focus();
                return;
            }

            if (radioPriceSWL.Checked == true && textBoxWorldFuturePrice.Visible == true && textBoxWorldFuturePrice.Text == "") 
            {
                MessageBox.Show("所填入下單資訊不正確(價格空值)，請確認！", "輸入錯誤",
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error);
                textBoxWorldFuturePrice.Focus();
                return;
            }

            // Blank price and trigger boxes are written as "0" in the visible controls, so every
            // one of them holds text before GLFutureMutiOrder runs. After a failed send the user
            // will see these zeros.
            if (textBoxWorldFuturePrice.Text == "")
            {
                textBoxWorldFuturePrice.Text = "0";
            }

            if (textTriggerPrice.Text == "")
            {
                textTriggerPrice.Text = "0";
            }

            if (textBoxWorldFuturePrice2.Text == "")
            {
                textBoxWorldFuturePrice2.Text = "0";
            }

            if (textTriggerPrice2.Text == "")
            {
                textTriggerPrice2.Text = "0";
            }

            GLFutureMutiOrder();

            // The null check means MutiOrderSend is raised with "GL" only when a handler is
            // attached; GLFutureMutiOrder runs either way.
            if (MutiOrderSend != null)
                MutiOrderSend("GL");
        }

        private void textBoxWorldFuturePrice2_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter is acted on; other keys are typed normally. The parse result is thrown
            // away and serves only to validate. float.Parse follows the current culture, so
            // separators such as "," are read by that culture.
            if (e.KeyChar == '\r')
            {
                if (textBoxWorldFuturePrice2.Text != "")
                {
                    try
                    {
                        float.Parse(textBoxWorldFuturePrice2.Text);
                        if (textBoxWorldFuturePrice2.Text != "")
                        {
                            radioPriceLMT.Focus();
                            radioPriceLMT.Select();
                        }
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message, "輸入錯誤",
                                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Example: "12.5" parses and focus moves to radioPriceLMT, while "12a"
                        // throws FormatException, its message is shown and the box is cleared for
                        // re-entry.
                        textBoxWorldFuturePrice2.Text = "";
                        textBoxWorldFuturePrice2.Focus();
                    }
                }
                else
                {
                    // An empty secondary price on Enter becomes "0" rather than an error, and
                    // focus moves on as if a value had been typed.
                    textBoxWorldFuturePrice2.Text = "0";
                    radioPriceLMT.Focus();
                    radioPriceLMT.Select();
                }
            }
        }

        private void textTriggerPrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Unlike the secondary price box, an empty trigger box on Enter does nothing, and a
            // valid value moves focus only when textTriggerPrice2 is visible; otherwise focus
            // stays here.
            if (e.KeyChar == '\r')
            {
                if (textTriggerPrice.Text != "")
                {
                    try
                    {
                         float.Parse(textTriggerPrice.Text);
                         if (textTriggerPrice2.Visible == true)
                        {
                            textTriggerPrice2.Focus();
                            textTriggerPrice2.Select();
                        }
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message, "輸入錯誤",
                                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textTriggerPrice.Text = "";
                        textTriggerPrice.Focus();
                    }
                }
            }
        }

        private void checkBoxTaiwanFutureMarketPrice_CheckedChanged_1(object sender, EventArgs e)
        {
            // Items are cleared before they are added, so toggling repeatedly never duplicates
            // entries. With market price checked, DAY is left out and IOC becomes the default.
            // Unchecking re-enables the price box but leaves it empty.
            if (checkBoxTaiwanFutureMarketPrice.Checked)
            {
                textBoxTaiwanFuturePrice.Text = "";
                textBoxTaiwanFuturePrice.Enabled = false;
                TIMOrderMode.Items.Clear();
                TIMOrderMode.Items.Add("IOC");
                TIMOrderMode.Items.Add("FOK");
                TIMOrderMode.Text = "IOC";
            }
            else
            {
                textBoxTaiwanFuturePrice.Enabled = true;
                TIMOrderMode.Items.Clear();
                TIMOrderMode.Items.Add("DAY");
                TIMOrderMode.Items.Add("IOC");
                TIMOrderMode.Items.Add("FOK");
                TIMOrderMode.Text = "DAY";
            }
        }

        private void checkBoxOptionMarketPrice_CheckedChanged_1(object sender, EventArgs e)
        {
            // Same scheme as the checkbox above, applied to the option price box and
            // comboBoxOrderMode.
            if (checkBoxOptionMarketPrice.Checked)
            {
                textBoxOptionPrice.Text = "";
                textBoxOptionPrice.Enabled = false;
                comboBoxOrderMode.Items.Clear();
                comboBoxOrderMode.Items.Add("IOC");
                comboBoxOrderMode.Items.Add("FOK");
                comboBoxOrderMode.Text = "IOC";
            }
            else
            {
                textBoxOptionPrice.Enabled = true;
                comboBoxOrderMode.Items.Clear();
                comboBoxOrderMode.Items.Add("DAY");
                comboBoxOrderMode.Items.Add("IOC");
                comboBoxOrderMode.Items.Add("FOK");
                comboBoxOrderMode.Text = "DAY";
            }
        }


        private void radioPriceMKT_Click(object sender, EventArgs e)
        {
            // Clearing both price boxes lets fsButton14 later fill them with "0" instead of
            // sending a stale limit price with a market order.
            textBoxWorldFuturePrice.Text = "";
            textBoxWorldFuturePrice2.Text = "";
        }


        private void GLOptBuy_Click(object sender, EventArgs e)
        {
            // Paints the whole option panel in the red scheme and highlights GLOptBuy. Only colors
            // and focus change here; no side value is stored in any field. GLOptButton2_Click
            // reuses this method to restore the default look.
            GLOptBuy.BackColor = Color.LightCoral;
            GLOptSell.BackColor = Color.LightCoral;
            GLOptBuy.ThemeColor = Color.IndianRed;
            GLOptSell.ThemeColor = Color.DarkGray;
            GLOptBack.BackColor = Color.LightCoral;
            label30.BackColor = Color.LightCoral;
            label32.BackColor = Color.LightCoral;
            label31.BackColor = Color.LightCoral;
            label33.BackColor = Color.LightCoral;
            label34.BackColor = Color.LightCoral;
            label35.BackColor = Color.LightCoral;
            label36.BackColor = Color.LightCoral;
            label38.BackColor = Color.LightCoral;
            label30.ForeColor = Color.DarkRed;
            label32.ForeColor = Color.DarkRed;
            label31.ForeColor = Color.DarkRed;
            label33.ForeColor = Color.DarkRed;
            label34.ForeColor = Color.DarkRed;
            label35.ForeColor = Color.DarkRed;
            label36.ForeColor = Color.DarkRed;
            label38.ForeColor = Color.DarkRed;
            panel6.BackColor = Color.LightCoral;
            panel7.BackColor = Color.LightCoral;
            panel8.BackColor = Color.LightCoral;
            GLOptCall.ForeColor = Color.DarkRed;
            GLOptPut.ForeColor = Color.DarkRed;
            GLOptLmt.ForeColor = Color.DarkRed;
            GLOptMkt.ForeColor = Color.DarkRed;
            GLOptStp.ForeColor = Color.DarkRed;
            GLOptSwl.ForeColor = Color.DarkRed;
            GLOptDTY.ForeColor = Color.DarkRed;
            GLOptDTN.ForeColor = Color.DarkRed;
            GLOptName1.BackColor = Color.LightCoral;
            GLOptName1.ForeColor = Color.DarkRed;
            GLOptName2.BackColor = Color.LightCoral;
            GLOptNearMonth.BackColor = Color.LightCoral;
            GLOptNearMonth.ForeColor = Color.DarkRed;
            GLOptButton1.BackColor = Color.LightCoral;
            GLOptButton2.BackColor = Color.LightCoral;
            GLOptButton3.BackColor = Color.LightCoral;
            GLOptSendChk.BackColor = Color.LightCoral;

            GLOptQty.Focus();
        }

        private void GLOptSell_Click(object sender, EventArgs e)
        {
            // Mirror of GLOptBuy_Click in the green scheme, with GLOptSell highlighted instead.
            GLOptBuy.BackColor = Color.LightGreen;
            GLOptSell.BackColor = Color.LightGreen;
            GLOptBuy.ThemeColor = Color.DarkGray;
            GLOptSell.ThemeColor = Color.GreenYellow;
            GLOptBack.BackColor = Color.LightGreen;
            label30.BackColor = Color.LightGreen;
            label32.BackColor = Color.LightGreen;
            label31.BackColor = Color.LightGreen;
            label33.BackColor = Color.LightGreen;
            label34.BackColor = Color.LightGreen;
            label35.BackColor = Color.LightGreen;
            label36.BackColor = Color.LightGreen;
            label38.BackColor = Color.LightGreen;
            label30.ForeColor = Color.DarkGreen;
            label32.ForeColor = Color.DarkGreen;
            label31.ForeColor = Color.DarkGreen;
            label33.ForeColor = Color.DarkGreen;
            label34.ForeColor = Color.DarkGreen;
            label35.ForeColor = Color.DarkGreen;
            label36.ForeColor = Color.DarkGreen;
            label38.ForeColor = Color.DarkGreen;
            panel6.BackColor = Color.LightGreen;
            panel7.BackColor = Color.LightGreen;
            panel8.BackColor = Color.LightGreen;
            GLOptCall.ForeColor = Color.DarkGreen;
            GLOptPut.ForeColor = Color.DarkGreen;
            GLOptLmt.ForeColor = Color.DarkGreen;
            GLOptMkt.ForeColor = Color.DarkGreen;
            GLOptStp.ForeColor = Color.DarkGreen;
            GLOptSwl.ForeColor = Color.DarkGreen;
            GLOptDTY.ForeColor = Color.DarkGreen;
            GLOptDTN.ForeColor = Color.DarkGreen;
            GLOptName1.BackColor = Color.LightGreen;
            GLOptName1.ForeColor = Color.DarkGreen;
            GLOptName2.BackColor = Color.LightGreen;
            GLOptNearMonth.BackColor = Color.LightGreen;
            GLOptNearMonth.ForeColor = Color.DarkGreen;
            GLOptButton1.BackColor = Color.LightGreen;
            GLOptButton2.BackColor = Color.LightGreen;
            GLOptButton3.BackColor = Color.LightGreen;
            GLOptSendChk.BackColor = Color.LightGreen;

            GLOptQty.Focus();
        }

        private void GLOptQty_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter validates the quantity as a whole number before moving on to the product box.
            // Example: "3" passes; "1.5" or "abc" throws FormatException, and "99999999999" throws
            // OverflowException. In each case the message is shown and the box is cleared.
            if (e.KeyChar == '\r')
            {
                if (GLOptQty.Text != "")
                {
                    try
                    {
                        Int32.Parse(GLOptQty.Text);
                        GLOptComno.Focus();
                        GLOptComno.Select();
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message, "輸入錯誤",
                                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                        GLOptQty.Text = "";
                        GLOptQty.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Repeats the integer check when focus leaves by mouse or Tab, which skip the KeyPress
        /// path. Putting focus back in the box keeps the user there until the value parses or is
        /// erased.
        /// </summary>
        private void GLOptQty_Leave(object sender, EventArgs e)
        {
            if (GLOptQty.Text != "")
            {
                try
                {
                    Int32.Parse(GLOptQty.Text);
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message, "輸入錯誤",
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                    GLOptQty.Text = "";
                    GLOptQty.Focus();
                }
            }
        }

        private void GLOptComno_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus along a chain: GLOptQty, GLOptComno, GLOptComym, GLOptStkprice,
            // GLOptUtprice, then GLOptButton1.
            if (e.KeyChar == '\r')
            {
                GLOptComym.Focus();
                GLOptComym.Select();
            }
        }

        private void GLOptComno_SelectedValueChanged(object sender, EventArgs e)
        {
            // The early return covers the product text being blanked, for example by
            // GLOptButton2_Click, so nothing is looked up for an empty code.
            if (GLOptComno.Text == "")
            {
                return;
            }

            string strRef = "";
            strRef = GLOPTXMLChk.ComFullname(GLOptComno.Text);
            GLOptName2.Text = strRef;

            strRef = GLOPTXMLChk.ComExhname(GLOptComno.Text);
            GLOptName1.Text = strRef;
            // The underlying price is cleared because it belonged to the previous product.
            GLOptUtprice.Text = "";

            strRef = GLOPTXMLChk.ComYmList(GLOptComno.Text);
            string strRefs = strRef;
            string[] strArrayRef;
            char[] splitterRef = { ',' };
            int i;

            // String.Split returns at least one element for any non-null string, so SelectedIndex
            // = 0 always has an item. Example: "A,B" gives two months, while "" gives one empty
            // entry.
            strArrayRef = strRefs.Split(splitterRef);
            GLOptComym.Items.Clear();
            for (i = 0; i < strArrayRef.Length; i++)
            {
                GLOptComym.Items.Add(strArrayRef[i].ToString());
            }
            GLOptComym.SelectedIndex = 0;

            strRef = GLOPTXMLChk.StkpriceList(GLOptComno.Text);
            strRefs = strRef;
            char[] splitterRef2 = { ',' };

            strArrayRef = strRefs.Split(splitterRef2);
            GLOptStkprice.Items.Clear();
            for (i = 0; i < strArrayRef.Length; i++)
            {
                GLOptStkprice.Items.Add(strArrayRef[i].ToString());
            }
            GLOptStkprice.SelectedIndex = 0;
            // Unchecking near-month puts the list into full mode. If the box was checked, its
            // handler reloads the same full month list.
            GLOptNearMonth.Checked = false;

            string isOrdTypeAllow = GLOPTXMLChk.RefcoGLComnoOrdtyp(GLOptComno.Text).Trim();
            GLOptLmt.Visible = true;
            GLOptMkt.Visible = true;
            GLOptDTY.Visible = true;
            GLOptDTN.Visible = true;

            GLOptLmt.Enabled = false;
            GLOptMkt.Enabled = false;
            GLOptDTY.Enabled = false;
            GLOptDTN.Enabled = false;

            // The allowed-type string must have at least five comma-separated fields, because
            // index 4 is read. Example: "1,0,0,0,1" enables GLOptLmt and leaves GLOptMkt disabled.
            string[] isOrdTypeAllowSplit = isOrdTypeAllow.Split(new Char[] {','});

                if (isOrdTypeAllowSplit[0] == "1") // 允許 LMT
                {
                    GLOptLmt.Enabled = true;
                }

                if (isOrdTypeAllowSplit[1] == "1") // 允許 MKT
                {
                    GLOptMkt.Enabled = true;
                }

                // Whatever the fifth field holds, the day-trade radios end up disabled with
                // GLOptDTN checked.
                if (isOrdTypeAllowSplit[4] == "1")
                {
                    GLOptDTY.Enabled = false;
                    GLOptDTN.Enabled = false;
                    GLOptDTN.Checked = true;
                } 
                else 
                {
                    GLOptDTY.Enabled = false;
                    GLOptDTN.Enabled = false;
                    GLOptDTN.Checked = true;
                }
        }

        private void GLOptComym_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                GLOptStkprice.Focus();
                GLOptStkprice.Select();
            }
        }

        private void GLOptStkprice_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                GLOptUtprice.Focus();
                GLOptUtprice.Select();
            }
        }

        private void GLOptUtprice_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                GLOptButton1.Focus();
                GLOptButton1.Select();
            }
        }

        /// <summary>
        /// The Count guard skips both branches while the month list is empty, for example after
        /// GLOptButton2_Click clears it.
        /// </summary>
        private void GLOptNearMonth_CheckedChanged(object sender, EventArgs e)
        {
            if (GLOptComym.Items.Count > 0)
            {
                if (GLOptNearMonth.Checked == true)
                {
                    // Removing index 1 repeatedly leaves only the first entry. Example: three
                    // months take two removals.
                    while (GLOptComym.Items.Count > 1)
                    {
                        GLOptComym.Items.RemoveAt(1);
                    }
                    GLOptComym.SelectedIndex = 0;
                }
                else
                {
                    // Unchecking rebuilds the full list from GLOPTXMLChk in the same way as
                    // GLOptComno_SelectedValueChanged, because the removed entries are no longer
                    // kept anywhere.
                    string strRef = GLOPTXMLChk.ComYmList(GLOptComno.Text);
                    string strRefs = strRef;
                    string[] strArrayRef;
                    char[] splitterRef = { ',' };
                    int i;

                    strArrayRef = strRefs.Split(splitterRef);
                    GLOptComym.Items.Clear();
                    for (i = 0; i < strArrayRef.Length; i++)
                    {
                        GLOptComym.Items.Add(strArrayRef[i].ToString());
                    }
                    GLOptComym.SelectedIndex = 0;
                }
            }
        }

        private void GLOptButton2_Click(object sender, EventArgs e)
        {
            // Calling the buy handler first restores the default red scheme before the fields are
            // cleared.
            GLOptBuy_Click(sender, EventArgs.Empty);

            GLOptQty.Text = "";
            // If blanking the text raises GLOptComno_SelectedValueChanged, its empty-text check
            // returns before any lookup.
            GLOptComno.Text = "";
            GLOptComym.Text = "";
            GLOptStkprice.Text = "";
            GLOptComym.Items.Clear();
            GLOptStkprice.Items.Clear();
            GLOptCall.Checked = true;
            GLOptUtprice.Text = "";
            GLOptLmt.Checked = true;
            GLOptDTN.Checked = true;
            GLOptName1.Text = "";
            GLOptName2.Text = "";
            // The day-trade radios are re-enabled because choosing a product disables them.
            GLOptDTY.Enabled = true;
            GLOptDTN.Enabled = true;
        }

        private void GLOptButton1_Click(object sender, EventArgs e)
        {
            // Only GLOptButton1 is locked here, and the thread runs at default priority, unlike
            // the fsButton13 path. It writes to the same thdTemp field and starts the same
            // OrderTimer.
            GLOptButton1.Text = "傳送";
            GLOptButton1.Enabled = false;
            thdTemp = new Thread(new ThreadStart(sendOrderGLOpt));
            thdTemp.Start();
            OrderTimer.Start();
        }
    }
}
