/*
 * Places worldwide option orders from the GLOpt panel of this user control and handles several
 * related events: drag-drop from quote boards, order-type buttons, the spread checkbox, account
 * switching and certificate checking. Dropped quote strings go through DragDropToDo into
 * SetInformation to fill the panel. sendOrderGLOpt then validates and optionally confirms the
 * entries, builds a GLFutureOrder and sends it. It also inserts a row into dtReports. The order
 * message reads shared state set elsewhere in this class: the m* account fields copied by
 * comboBoxAccount_SelectedIndexChanged, the PRF_CA_* values chosen by CheckCA, and the gDT clock
 * advanced by timer2_Elapsed.
 */
#define FSCAPI_OLD
#define FAPI_V2014
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Text;
using Jalnotec.Client;
using Jalnotec.Messages;
using Jalnotec.UI;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.Order;
using FSCAPIATLLib;
using fsButton;


namespace Jalnotec.Order
{
	public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl
	{
        private void sendOrderGLOpt()
        {
            // Started on a worker thread; controls and dialogs belong to the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(sendOrderGLOpt));
                return;
            }
            // Each exit path that runs on the UI thread restores GLOptButton1's caption and
            // re-enables it. The early returns below repeat that reset for the same reason.
            bool UserLvlCheckOK = UserLvlCheck();

            if (UserLvlCheckOK == false)
            {
                GLOptButton1.Text = "下單";
                GLOptButton1.Enabled = true;
                return;
            }

            // Quantity, contract, month, strike and the second name field must all be non-empty.
            // Only emptiness is checked here, not whether the text is numeric.
            if (GLOptQty.Text == "" || GLOptComno.Text == "" || GLOptComym.Text == "" || GLOptStkprice.Text == "" || GLOptName2.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                GLOptQty.Focus();
                GLOptButton1.Text = "下單";
                GLOptButton1.Enabled = true;
                return;
            }

            // A price is required only for limit orders. GLOptMkt_Click clears and disables the
            // price box, so a market order reaches this point with an empty price and passes.
            if (GLOptLmt.Checked == true && GLOptUtprice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                GLOptUtprice.Focus();
                GLOptButton1.Text = "下單";
                GLOptButton1.Enabled = true;
                return;
            }

            // The confirmation dialog appears only when GLOptSendChk is checked. Otherwise the
            // order is sent without asking.
            if (GLOptSendChk.Checked == true)
            {
                string MessageBuySell = "";
                // label30's ForeColor marks the side: DarkRed means buy, and any other colour
                // means sell. The same test decides the side passed to the dialog and the side
                // written to msg.ps.
                if (label30.ForeColor == Color.DarkRed)
                {
                    MessageBuySell = " (買Buy) ";
                }
                else
                {
                    MessageBuySell = " (賣Sell) ";
                }

                string ss = "";
                if (GLOptMkt.Checked == true)
                {
                    ss = "是否送出委託單" + MessageBuySell + "？\n請注意！此筆為市價單！";
                }
                else
                {
                    ss = "是否送出委託單" + MessageBuySell + "？";
                }
                ss = ss + "\n\n" + GLOptComno.Text + " " + GLOptComym.Text;

                // The call and put lines are tested separately, so if both were checked both lines
                // would be shown.
                if (GLOptCall.Checked == true)
                {
                    ss = ss + "\n\n" + GLOptStkprice.Text + " CALL";
                }
                if (GLOptPut.Checked == true)
                {
                    ss = ss + "\n\n" + GLOptStkprice.Text + " PUT";
                }
                ss = ss + "  " + GLOptQty.Text + " 口";
                if (GLOptLmt.Checked == true)
                {
                    ss = ss + "\n\n" + "委託別:LMT";
                    ss = ss + "\n\n" + "委託價:" + GLOptUtprice.Text;
                }
                else if (GLOptMkt.Checked == true)
                {
                    ss = ss + "\n\n" + "委託別:MKT";
                }
                MsgForm msgForm = new MsgForm(ss);

                string s1;
                if (label30.ForeColor == Color.DarkRed)
                {
                    s1 = "B";
                }
                else
                {
                    s1 = "S";
                }

                // FormShow gets "B" or "S" for the side. A false result cancels the order before
                // any message is built.
                bool oPS = msgForm.FormShow(s1);

                if (oPS == false)
                {
                    GLOptButton1.Text = "下單";
                    GLOptButton1.Enabled = true;
                    return;
                }
            }
            // PRF_CA_CN and PRF_CA_SUBJECT carry whichever certificate subject CheckCA last
            // selected for the current account.
            GLFutureOrder msg = new GLFutureOrder();
            msg.PRF_CA_CN = this.PRF_CA_CN;
            msg.PRF_CA_SUBJECT = this.PRF_CA_SUBJECT;
            string bfmicrosecond = "";
            bfmicrosecond = DateTime.Now.Millisecond.ToString();

            // Pads the millisecond to three digits, so 7 becomes "007" and 45 becomes "045".
            if (bfmicrosecond.Length == 1)
                bfmicrosecond = "00" + bfmicrosecond;
            else if (bfmicrosecond.Length == 2)
                bfmicrosecond = "0" + bfmicrosecond;

            string newT01 = null;
            string newT02 = null;
            string newT03 = null;
            // All three timestamps are identical. They combine the seconds of the gDT clock kept
            // by timer2_Elapsed with the millisecond of the system clock.
            newT01 = gDT.ToString("yyyy/MM/dd HH:mm:ss") + "." + bfmicrosecond;
            newT02 = gDT.ToString("yyyy/MM/dd HH:mm:ss") + "." + bfmicrosecond;
            newT03 = gDT.ToString("yyyy/MM/dd HH:mm:ss") + "." + bfmicrosecond;
            msg.sendURL = msendURL + "/GLProject/processGLOrderAll.aspx?UK=" + mUK + "&ap=N&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&app=MyOption" + "&T01=" + newT01 + "&T02=" + newT02 + "&T03=" + newT03;

            msg.command = "0";
            msg.actno = mACTNO;
            msg.actname = mUserName;
            msg.login = "bos";

            // If neither LMT nor MKT is checked, ordtype keeps whatever value GLFutureOrder starts
            // with.
            if (GLOptLmt.Checked == true)
            {
                msg.ordtype = "LMT";
            }
            else if (GLOptMkt.Checked == true)
            {
                msg.ordtype = "MKT";
            }

            string[] strComno;
            // Only the first space-separated token of the contract combo is sent. A text of "ABC
            // extra" sends "ABC".
            strComno = GLOptComno.Text.Split(new char[] { ' ' });
            msg.comno = strComno[0];
            msg.comym = GLOptComym.Text;
            msg.qty = GLOptQty.Text;
            if (label30.ForeColor == Color.DarkRed)
            {
                msg.ps = "B";
            }
            else
            {
                msg.ps = "S";
            }
            msg.company = mCompany;
            msg.T1 = gDT.ToString("yyyy/MM/dd HH:mm:ss");
            if (GLOptDTY.Checked == true)
            {
                msg.dtover = "Y";
            }
            else
            {
                msg.dtover = "N";
            }

            string bfMIN = "";
            // The full combo text, not the trimmed code, is passed to FuturecomymChk.Getminprc2.
            // The result is copied into both minprc2 and utprice6.
            bfMIN = FuturecomymChk.Getminprc2(GLOptComno.Text);
            // Market and stop orders send a price of "0". Every other type sends the typed price.
            if (msg.ordtype == "MKT" || msg.ordtype == "STP")
            {
                msg.utprice = "0";
                msg.utprice2 = "0";
            }
            else
            {
                msg.utprice = GLOptUtprice.Text;
                msg.utprice2 = "0";
            }
            msg.utprice4 = "0";
            msg.utprice5 = "0";
            msg.minprc2 = bfMIN;
            msg.utprice6 = bfMIN;
            msg.Operator = "bos";

            // If both option types were checked, Put would win because it is assigned last.
            if (GLOptCall.Checked)
            {
                msg.cp = "C";
            }

            if (GLOptPut.Checked)
            {
                msg.cp = "P";
            }
            msg.stkprice = GLOptStkprice.Text;

            try
            {
                msg.SendMessage();
                // A return code of "1" adds a pending row with command "0" and closeTRD "N", but
                // only when the user has the GLFutureOrderIsClick right. Every other code goes to
                // the else branch.
                if (msg.rtn == "1")
                {
                    if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.GLFutureOrderIsClick) != ClientLogin.SpecFuncRightLevel.NoRight)
                    {
                        DataRow dr = dtReports.NewRow();
                        dr["ReportTime"] = msg.rectime;
                        dr["ordno"] = msg.ordno;
                        dr["comno"] = msg.comno;
                        // Drops the first two characters of the contract month, so "202406"
                        // becomes "2406". A value shorter than two characters throws, the catch
                        // below reports it, and no report row is added.
                        dr["comym"] = msg.comym.Substring(2);
                        string sBuySell = "";
                        string sLmtMkt = "";
                        if (msg.ps == "B")
                        {
                            sBuySell = "買";
                        }
                        if (msg.ps == "S")
                        {
                            sBuySell = "賣";
                        }
                        if (msg.ordtype == "MKT")
                        {
                            sLmtMkt = "市" + sBuySell;
                        }
                        else if (msg.ordtype == "LMT")
                        {
                            sLmtMkt = "限" + sBuySell;
                        }
                        else
                        {
                            sLmtMkt = msg.ordtype + sBuySell;
                        }
                        dr["ordtype"] = sLmtMkt;
                        dr["Rordtype"] = msg.ordtype;
                        dr["utprice"] = msg.utprice;
                        dr["qty"] = msg.qty;
                        dr["status"] = "委託處理中...";
                        dr["ps"] = msg.ps;
                        dr["Del"] = "";
                        dr["Sub"] = "";
                        dr["stkprice"] = msg.stkprice;
                        dr["cp"] = msg.cp;
                        dr["opens"] = msg.opens;
                        dr["command"] = "0";
                        dr["cnt"] = "1";
                        dr["TPrice"] = msg.triggerprice;
                        dr["closeTRD"] = "N";
                        // T1 has the form yyyy/MM/dd HH:mm:ss, so Substring(11) keeps the HH:mm:ss
                        // part. That part is joined to today's yyyyMMdd taken from the system
                        // clock, not from gDT.
                        dr["orderTime"] = System.DateTime.Now.ToString("yyyyMMdd") + msg.T1.Substring(11);
                        dr["spreadtype"] = "N";
                        dr["actno"] = msg.actno;
                        dr["company"] = msg.company;
                        dr["Del"] = "";
                        dr["Sub"] = "";
                        // Inserting at index 0 keeps the newest report first.
                        dtReports.Rows.InsertAt(dr, 0);
                    }
                }
                else
                {
                    // Failed or rejected orders are always recorded, whatever the user's rights.
                    // The row gets command "5" and closeTRD "Y", and its status is also copied to
                    // OrderStatus.
                    DataRow dr = dtReports.NewRow();
                    dr["ReportTime"] = msg.rectime;
                    // When the reply carries no receive time, the current system time in HH:mm:ss
                    // is used instead.
                    if (dr["ReportTime"].ToString() == "")
                    {
                        dr["ReportTime"] = System.DateTime.Now.ToString("HH:mm:ss");
                    }

                    if (msg.ordno != "")
                        dr["ordno"] = msg.ordno;
                    else
                        dr["ordno"] = "下單失敗";
                    dr["comno"] = msg.comno;
                    dr["comym"] = msg.comym.Substring(2);
                    string sBuySell = "";
                    string sLmtMkt = "";
                    if (msg.ps == "B")
                    {
                        sBuySell = "買";
                    }
                    if (msg.ps == "S")
                    {
                        sBuySell = "賣";
                    }
                    if (msg.ordtype == "MKT")
                    {
                        sLmtMkt = "市" + sBuySell;
                    }
                    else if (msg.ordtype == "LMT")
                    {
                        sLmtMkt = "限" + sBuySell;
                    }
                    else
                    {
                        sLmtMkt = msg.ordtype + sBuySell;
                    }
                    dr["ordtype"] = sLmtMkt;
                    dr["Rordtype"] = msg.ordtype;
                    dr["utprice"] = msg.utprice;
                    dr["qty"] = msg.qty;
                    // Codes other than "0" and "1" are turned into text by getRtnMessage. Code "0"
                    // keeps the server's status text. The final else cannot run here, because "1"
                    // never reaches this branch.
                    if (msg.rtn != "1" && msg.rtn != "0")
                    {
                        dr["status"] = getRtnMessage(msg.ordtype, msg.rtn);
                    }
                    else if (msg.rtn == "0")
                    {
                        dr["status"] = msg.status;
                    }
                    else
                    {
                        dr["status"] = msg.status;
                    }
                    dr["ps"] = msg.ps;
                    dr["Del"] = "";
                    dr["Sub"] = "";
                    dr["stkprice"] = msg.stkprice;
                    dr["cp"] = msg.cp;
                    dr["opens"] = msg.opens;
                    dr["command"] = "5";
                    dr["cnt"] = "1";
                    dr["TPrice"] = msg.triggerprice;
                    dr["closeTRD"] = "Y";
                    dr["orderTime"] = System.DateTime.Now.ToString("yyyyMMdd") + msg.T1.Substring(11);
                    dr["spreadtype"] = "N";
                    dr["actno"] = msg.actno;
                    dr["company"] = msg.company;
                    dtReports.Rows.InsertAt(dr, 0);
                    OrderStatus = dr["status"].ToString();
                }
                // The SendOrderEvent callback runs after either outcome, but only for users with the click
                // right.
                if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.GLFutureOrderIsClick) != ClientLogin.SpecFuncRightLevel.NoRight)
                {
                    if (SendOrderEvent != null)
                    {
                        SendOrderEvent();
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            // Runs after success, rejection or a caught exception, so the button is always usable
            // again.
            GLOptButton1.Text = "下單";
            GLOptButton1.Enabled = true;
        }

        private void comboBoxWorldFutureMonth_SelectedValueChanged(object sender, EventArgs e)
        {
            // With no contract selected, the warning label is left unchanged.
            if (comboBoxWorldFutureName.Text == "") return;
            string Wfwarndt = "";
            // An empty result from Getwarndt shows a fallback text on the label instead of a date.
            Wfwarndt = FuturecomymChk.Getwarndt(comboBoxWorldFutureName.Text, comboBoxWorldFutureMonth.Text);
            if (Wfwarndt != "")
            {
                this.label39.Text = "警示日期 " + Wfwarndt;
            }
            else
            {
                this.label39.Text = "警示日期 XML沒有資料";
            }
        }

        private void fsButton1_DragEnter(object sender, DragEventArgs e)
        {
            // Copy is allowed only when the drag carries string data. Otherwise the effect stays
            // at its default, and no DragDrop is raised for this button.
            if (e.Data.GetDataPresent(typeof(String)) == true)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void fsButton1_DragDrop(object sender, DragEventArgs e)
        {
            // Buy-side buttons (fsButton1, fsButton6, fsButton11, GLOptBuy) pass "B". The matching
            // sell-side buttons pass "S".
            DragDropToDo(e.Data.GetData(typeof(String)).ToString(), "B");
        }

        private void fsButton2_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(String)) == true)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void fsButton2_DragDrop(object sender, DragEventArgs e)
        {
            DragDropToDo(e.Data.GetData(typeof(String)).ToString(), "S");
        }

        private void fsButton6_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(String)) == true)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void fsButton6_DragDrop(object sender, DragEventArgs e)
        {
            DragDropToDo(e.Data.GetData(typeof(String)).ToString(), "B");
        }

        private void fsButton7_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(String)) == true)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void fsButton7_DragDrop(object sender, DragEventArgs e)
        {
            DragDropToDo(e.Data.GetData(typeof(String)).ToString(), "S");
        }

        private void fsButton11_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(String)) == true)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void fsButton11_DragDrop(object sender, DragEventArgs e)
        {
            DragDropToDo(e.Data.GetData(typeof(String)).ToString(), "B");
        }

        private void fsButton12_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(String)) == true)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void fsButton12_DragDrop(object sender, DragEventArgs e)
        {
            DragDropToDo(e.Data.GetData(typeof(String)).ToString(), "S");
        }

        private void GLOptBuy_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(String)) == true)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void GLOptBuy_DragDrop(object sender, DragEventArgs e)
        {
            DragDropToDo(e.Data.GetData(typeof(String)).ToString(), "B");
        }

        private void GLOptSell_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(String)) == true)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void GLOptSell_DragDrop(object sender, DragEventArgs e)
        {
            DragDropToDo(e.Data.GetData(typeof(String)).ToString(), "S");
        }

        /// <summary>
        /// Parses a dragged quote string and loads it into a QuotationBoard, which SetInformation
        /// uses to fill the order fields for the given side. The text between the first and second
        /// single quotes must hold at least eight comma-separated fields. With fewer fields, or
        /// with no single quote, the indexing throws IndexOutOfRangeException.
        /// </summary>
        private void DragDropToDo(string DragDropStr, string ps)
        {
            string[] strA, strB;


            string s1 = DragDropStr;
            strA = s1.Split(new char[] { '\'' });
            string s2 = strA[1];
            strB = s2.Split(new char[] { ',' });


            string s3 = strB[6];
            string[] ss;
            // Only the part of field 6 before the first '@' is used as the QuotationBoard symbol.
            ss = s3.Split(new char[] { '@' });
            QuotationBoard quotationBoard = new QuotationBoard((string)null, ss[0]);

            // Field 5 is parsed as a decimal and passed on as a float string. Non-numeric text
            // throws FormatException.
            quotationBoard.AddFutureKey(strB[0], strB[1], strB[4], strB[2], strB[3], ((float)Convert.ToDecimal(strB[5])).ToString());

            // Double quotes in field 7 are turned into single quotes before it becomes the order
            // price.
            quotationBoard.OrderPrice = strB[7].Replace("\"", "'");

            string aa;

            // Builds the settlement date from the first three digits of the current year plus
            // fields 2 and 3, padding a one-digit field 3. In year 2024 with fields "4" and "6"
            // this gives "202406". With "4" and "12" it gives "202412".
            if (strB[3].Length == 2)
            {
                aa = DateTime.Now.Year.ToString().Substring(0, 3) + strB[2] + strB[3];
            }
            else
            {
                aa = DateTime.Now.Year.ToString().Substring(0, 3) + strB[2] + "0" + strB[3];
            }

            quotationBoard.SettingDate = aa;

            // The trailing 1 is passed through to SetInformation unchanged.
            SetInformation(quotationBoard, ps, 1);
        }

        /// <summary>
        /// Limit, stop and the GLOptSwl type all need a price, so they re-enable the box that
        /// GLOptMkt_Click disables.
        /// </summary>
        private void GLOptLmt_Click(object sender, EventArgs e)
        {
            GLOptUtprice.Enabled = true;
        }

        private void GLOptMkt_Click(object sender, EventArgs e)
        {
            GLOptUtprice.Enabled = false;
            // Clearing the box also means a market order sends no stale limit price.
            GLOptUtprice.Text = "";
        }

        private void GLOptStp_Click(object sender, EventArgs e)
        {
            GLOptUtprice.Enabled = true;
        }

        private void GLOptSwl_Click(object sender, EventArgs e)
        {
            GLOptUtprice.Enabled = true;
        }

        /// <summary>
        /// Switches the Taiwan futures panel between spread and single-contract entry. Spread mode
        /// shows the second month box, forces the TIMDtN choice and radioButton4, and disables
        /// their alternatives and fsButton5. Leaving spread mode re-enables them.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox2.Checked)
            {
                labelPrice.Text = "價差";
                comboBoxTaiwanFutureMonth2.Visible = true;
                TIMDtY.Enabled = false;
                TIMDtN.Enabled = false;
                label43.Visible = true;
                label44.Visible = true;
                fsButton5.Enabled = false;
                TIMDtN.Checked = true;
                radioButton1.Enabled = false;
                radioButton4.Checked = true;
            }
            else
            {
                labelPrice.Text = "價格";
                radioButton1.Enabled = true;
                comboBoxTaiwanFutureMonth2.Visible = false;
                TIMDtY.Enabled = true;
                TIMDtN.Enabled = true;
                label43.Visible = false;
                label44.Visible = false;
                fsButton5.Enabled = true;
                // Both buttons were enabled just above, so the day-trade choice is restored from
                // checkBox4 here.
                if (TIMDtY.Enabled && TIMDtN.Enabled)
                {
                    if (checkBox4.Checked)
                    {
                        TIMDtY.Checked = true;
                    }
                    else
                    {
                        TIMDtN.Checked = true;
                    }
                }
            }

            // The product name is cut at its first space, so "ABC description" becomes "ABC".
            // Focus then returns to the name box.
            if (comboBoxTaiwanFutureName.Text.IndexOf(" ") != -1)
            {
                comboBoxTaiwanFutureName.Text = comboBoxTaiwanFutureName.Text.Substring(0, comboBoxTaiwanFutureName.Text.IndexOf(" "));
            }
            else
            {
                comboBoxTaiwanFutureName.Text = comboBoxTaiwanFutureName.Text;
            }

            comboBoxTaiwanFutureName.Focus();
        }

        private void comboBoxTaiwanFutureMonth2_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pressing Enter and leaving the second month box run the same
            // comboBoxTaiwanFutureMonthEnter2 handling.
            if (e.KeyChar == '\r')
            {
                comboBoxTaiwanFutureMonthEnter2();
            }
        }

        private void comboBoxTaiwanFutureMonth2_Leave(object sender, EventArgs e)
        {
            comboBoxTaiwanFutureMonthEnter2();
        }

        private void comboBoxTaiwanFutureName_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Advances the local gDT clock by one second per tick and shows it. sendOrderGLOpt stamps
        /// orders from this clock, so its accuracy depends on the timer interval matching one
        /// second.
        /// </summary>
        private void timer2_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            gDT = gDT.AddSeconds(1);
            label45.Text = gDT.ToString("yyyy/MM/dd HH:mm:ss");
        }

        private void comboBoxAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The account chosen in the combo becomes the global current login. Its fields are
            // copied into the m* members that sendOrderGLOpt reads for the UK, account number,
            // user name and company.
            ClientLogin.CurrentClientLogin = (ClientLogin)ClientLogin.ClientLoginList[comboBoxAccount.Text];

            mUK = ClientLogin.CurrentClientLogin.xmlUK;
            mLoginName = ClientLogin.CurrentClientLogin.LoginName;
            mUserName = ClientLogin.CurrentClientLogin.xmlUserName;
            mCompany = ClientLogin.CurrentClientLogin.xmlCOMPANY;
            mActRight = ClientLogin.CurrentClientLogin.ActRight;
            mActClass = ClientLogin.CurrentClientLogin.ActClass;
            mIDNO = ClientLogin.CurrentClientLogin.IDNO;
            mACTNO = ClientLogin.CurrentClientLogin.Actno;
            labelUserName.Text = mUserName;
            // The certificate check runs again because the certificate subject depends on the new
            // account's ID number.
            CheckCA();
        }

        /// <summary>
        /// Runs only when AppSets.Company is TW. It tries up to three certificate subject and CN
        /// forms in a fixed order and stops at the first one Psc accepts with error code 0.
        /// PRF_CA_SUBJECT and PRF_CA_CN keep the last form tried, and later orders read those
        /// values.
        /// </summary>
        private void CheckCA()
        {
            if (AppSets.Company == AppSets.Companys.TW)
            {
                try
                {
                    PRF_CA_SUBJECT = ("C=TW\n" +
                                                        "O=TaiCA Secure CA\n" +
                                                        "O=Certification Service Provider\n" +
                                                        "OU=OBBERA-CA\n" +
                                                        "OU=OBBERA\n");
                    PRF_CA_CN = ("CN = TW" + mIDNO + " Obbera");

                    string Subject = PRF_CA_SUBJECT + PRF_CA_CN;
                    // The flags ask for all certificates to be attached, validity to be checked
                    // and the certificate to be selected automatically.
                    Psc.FSCAPISign("CHECK", Subject, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
                    if (Psc.GetErrorCode() != 0)
                    {
                        PRF_CA_SUBJECT = ("C=TW\n" +
                                                            "O=TaiOne International Ltd.\n" +
                                                            "OU=eLeader Global Class3 CA\n" +
                                                            "OU=OBBERA\n");
                        PRF_CA_CN = ("CN = TW" + mIDNO + " Obbera");
                        Subject = PRF_CA_SUBJECT + PRF_CA_CN;
                        Psc.FSCAPISign("CHECK", Subject, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
                    }

                    if (Psc.GetErrorCode() != 0)
                    {
                        PRF_CA_SUBJECT = ("C=TW\n" +
                                            "O=TaiCA Secure CA\n" +
                                            "O=Certification Service Provider\n" +
                                            "OU=RA-PRF888RA\n" +
                                            "OU=ESTOCK\n");
                        // The third form uses the bare ID number as the CN, without the prefix and
                        // suffix used by the first two forms.
                        PRF_CA_CN = "CN = " + mIDNO;
                        Subject = PRF_CA_SUBJECT + PRF_CA_CN;
                        Psc.FSCAPISign("CHECK", Subject, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
                    }

                    // Success or failure of the last attempt decides the message colour and
                    // enables or disables the same six buttons together.
                    if (Psc.GetErrorCode() != 0)
                    {
                        CertMsg.Text = "[*CA讀取失敗]";
                        // The displayed text comes from LocalString, which replaces the literal
                        // assigned just above.
                        CertMsg.Text = LocalString.GetString("CAFail");
                        CertMsg.ForeColor = Color.Red;
                        fsButton13.Enabled = false;
                        fsButton14.Enabled = false;
                        fsButton8.Enabled = false;
                        fsButton9.Enabled = false;
                        fsButton3.Enabled = false;
                        fsButton5.Enabled = false;
                    }
                    else
                    {
                        CertMsg.Text = "[*CA讀取成功]";
                        CertMsg.Text = LocalString.GetString("CASuccess");
                        CertMsg.ForeColor = Color.MidnightBlue;
                        fsButton13.Enabled = true;
                        fsButton14.Enabled = true;
                        fsButton8.Enabled = true;
                        fsButton9.Enabled = true;
                        fsButton3.Enabled = true;
                        fsButton5.Enabled = true;
                    }
                    // The ProcessOrder_CA_Check_Event callback runs after both success and failure, but not when an
                    // exception is caught.
                    if (ProcessOrder_CA_Check_Event != null)
                    {
                        ProcessOrder_CA_Check_Event();
                    }
                }
                catch (Exception ex)
                {
                    // After an exception, the button states and PRF_CA_* fields stay as they were
                    // when it was thrown.
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        private void textBoxTaiwanFuturePrice_MouseDown(object sender, MouseEventArgs e)
        {
            // When FCHK_Enter is checked and the price has at least two characters, a click puts
            // the caret at the end with nothing selected.
            if (textBoxTaiwanFuturePrice.Text != "" && FCHK_Enter.Checked && textBoxTaiwanFuturePrice.Text.Length >= 2)
            {
                textBoxTaiwanFuturePrice.Select(textBoxTaiwanFuturePrice.Text.Length, 0);
            }
        }

    }
}
