/*
 * Turns the option ticket on this control into a single option order or a two-leg spread order,
 * sends it, and logs the outcome as rows in the shared dtReports table. Data flows one way:
 * controls are read into a TaiwanOptionOrder or TaiwanOptionSpreadOrder, SendMessage is called,
 * and then rtn and ordno on that object decide which rows are written. Accepted orders get pending
 * rows at the top of dtReports, and only when the CoverageBoard right is not Hide. Rejected orders
 * get rows appended at the bottom and also set OrderStatus. The OrderSend handler, when present
 * and allowed, is raised last.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Jalnotec.Messages;
using Jalnotec.Client;
using C1.Win.C1FlexGrid;
using System.Drawing.Imaging;
using SourceLibrary;
using Jalnotec.UI;

namespace Jalnotec.Order
{
    public partial class SimpleOrder : UserControl
    {
        /// <summary>
        /// Sends the option order on screen, either as one leg or, when checkBoxOptionMin is
        /// checked, as a two-leg spread. It validates the fields, optionally asks for confirmation,
        /// submits the order and records the outcome in dtReports. Every early exit puts both send
        /// buttons back to "直接送出" and enabled, so the trader can try again. Started on a worker
        /// thread, it invokes itself onto the UI thread.
        /// </summary>
        private void sendOrderOPT()
        {
            // Invoke runs the method again on the UI thread and waits for it. The return stops the
            // worker thread from reading or changing controls itself.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(sendOrderOPT));
                return;
            }
            // If UserLvlCheck returns false, nothing is validated or sent; only the buttons are
            // restored.
            bool Flag = UserLvlCheck();
            if (Flag == false)
            {
                buttonOptionOrder.Text = "直接送出";
                buttonOptionOrder.Enabled = true;
                fsButton8.Text = "直接送出";
                fsButton8.Enabled = true;
                return;
            }
            // A single order needs quantity, option name, first month and first strike. Only empty
            // text is rejected here, so a value such as "abc" for quantity passes this check.
            if (checkBoxOptionMin.Checked == false)
            {
                if ((textBoxOptionQuantity.Text == "") || (comboBoxOptionName.Text == "") || (txtBoxOptionMonth1.Text == "") || (comboBoxStrikePrice1.Text == ""))
                {
                    MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxTaiwanFutureQuantity.Focus();//如果有錯誤的話游標回到那個置
                    buttonOptionOrder.Text = "直接送出";
                    buttonOptionOrder.Enabled = true;
                    fsButton8.Text = "直接送出";
                    fsButton8.Enabled = true;
                    return;
                }
            }
            else
            {
                // A spread also needs the second leg's month and strike, because the second leg
                // reads txtBoxOptionMonth2 and comboBoxStrikePrice2 further down.
                if ((textBoxOptionQuantity.Text == "") || (comboBoxOptionName.Text == "") || (txtBoxOptionMonth1.Text == "") || (comboBoxStrikePrice1.Text == "") || (txtBoxOptionMonth2.Text == "") || (comboBoxStrikePrice2.Text == ""))
                {
                    MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxTaiwanFutureQuantity.Focus();//如果有錯誤的話游標回到那個置
                    buttonOptionOrder.Text = "直接送出";
                    buttonOptionOrder.Enabled = true;
                    fsButton8.Text = "直接送出";
                    fsButton8.Enabled = true;
                    return;
                }
            }
            // A price is required only for a limit order. With the market-price box checked,
            // textBoxOptionPrice is ignored and the price sent is "0".
            if ((checkBoxOptionMarketPrice.Checked == false) && (textBoxOptionPrice.Text == ""))
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxOptionPrice.Focus();//如果有錯誤的話游標回到那個置
                buttonOptionOrder.Text = "直接送出";
                buttonOptionOrder.Enabled = true;
                fsButton8.Text = "直接送出";
                fsButton8.Enabled = true;
                return;
            }
            // The confirmation dialog is shown only when OCHK is checked. Otherwise the order goes
            // out straight after validation.
            if (OCHK.Checked == true)
            {
                string strCaption;

                // Any state other than the buy radio being checked is captioned as a sell. The
                // same rule picks "B" or "S" for the dialog further down.
                if (radioButtonBuyOpt.Checked == true)
                {
                    strCaption = " (買Buy) ";
                }
                else
                {
                    strCaption = " (賣Sell) ";
                }
                string strMsg = "";
                if (checkBoxOptionMarketPrice.Checked == true)
                {
                    strMsg = "是否送出委託單" + strCaption + "？\n請注意！此筆為市價單！";
                }
                else
                {
                    strMsg = "是否送出委託單" + strCaption + "？";
                }
                // The summary starts with label24's text, then the option name and first month.
                // Only first-leg details appear, even for a spread.
                strMsg = strMsg + "\n\n" + label24.Text + comboBoxOptionName.Text + " " + txtBoxOptionMonth1.Text;

                // The CALL and PUT checks are independent. If neither box is checked, no strike
                // line is added to the summary.
                if (OptCall.Checked == true)
                {
                    strMsg = strMsg + "\n\n" + comboBoxStrikePrice1.Text + " CALL";
                }

                if (OptPut.Checked == true)
                {
                    strMsg = strMsg + "\n\n" + comboBoxStrikePrice1.Text + " PUT";
                }

                // With a strike of 100 and a quantity of 2 on a call, the summary gains "100 CALL
                // 2 口 " followed by the text of comboNewOrder.
                strMsg = strMsg + "  " + textBoxOptionQuantity.Text + " 口 " + comboNewOrder.Text;

                // A limit order shows its type and price. A market order shows only its type,
                // because the price sent for it is "0".
                if (checkBoxOptionMarketPrice.Checked == false)
                {
                    strMsg = strMsg + "\n\n" + "委託別:" + "限價單LMT";

                    strMsg = strMsg + "\n\n" + "委託價:" + textBoxOptionPrice.Text;
                }
                else if (checkBoxOptionMarketPrice.Checked == true)
                {
                    strMsg = strMsg + "\n\n" + "委託別:" + "市價單MKT";

                }

                // strbs passes the side to FormShow along with the message. A false result cancels
                // the send before any order object is built.
                MsgForm frmMsg = new MsgForm(strMsg);
                string strbs;
                if (radioButtonBuyOpt.Checked == true)
                {
                    strbs = "B";
                }
                else
                {
                    strbs = "S";
                }
                bool Flag2 = frmMsg.FormShow(strbs);
                if (Flag2 == false)
                {
                    buttonOptionOrder.Text = "直接送出";
                    buttonOptionOrder.Enabled = true;
                    fsButton8.Text = "直接送出";
                    fsButton8.Enabled = true;
                    return;
                }
            }
            //=====================================OPTION======================================
            if (checkBoxOptionMin.Checked == true)
            {
                // The spread branch copies both legs into one TaiwanOptionSpreadOrder and sends
                // them in a single SendMessage call.
                TaiwanOptionSpreadOrder TSO = new TaiwanOptionSpreadOrder();
                TSO.PRF_CA_CN = this.PRF_CA_CN;
                TSO.PRF_CA_SUBJECT = this.PRF_CA_SUBJECT;
                string tempstr3 = "";
                // Millisecond is padded to three digits, so 7 becomes "007" and the timestamp ends
                // ".007". T01, T02 and T03 are all built in this same format.
                tempstr3 = DateTime.Now.Millisecond.ToString();
                tempstr3 = tempstr3.PadLeft(3, '0');
                string tempstr4 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + tempstr3;
                string tempstr5 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + tempstr3;
                string tempstr6 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + tempstr3;
                // The request address is msendURL plus a fixed page path. The query string carries
                // the client IP, mUK and the three timestamps.
                TSO.sendURL = this.msendURL + "/GLProject/processOptOrderAll.aspx?&vip="
                    + ClientLogin.CurrentClientLogin.UserIP + "&UK=" + this.mUK
                    + "&ap=N&app=MyOption&T01=" + tempstr4 + "&T02=" + tempstr5 + "&T03=" + tempstr6;
                TSO.company = this.mCompany;
                TSO.actno = mACTNO;
                TSO.actname = mUserName;
                // spread is the combo's zero-based index plus one. The first entry gives "1", and
                // no selection (index -1) gives "0".
                TSO.spread = (comboBoxSpreadType.SelectedIndex+1).ToString();
                // DAY, IOC and FOK map to "0", "2" and "1". Any other text leaves opens unassigned
                // here.
                switch (comboBoxOrderMode.Text)
                {
                    case ("DAY")://當日有效
                        TSO.opens = "0";
                        break;
                    case ("IOC")://立即成交否則取消
                        TSO.opens = "2";
                        break;
                    case ("FOK")://立即全部成交否則取消
                        TSO.opens = "1";
                        break;
                }
                // Only the two listed texts set neworder. Other combo text leaves it unassigned.
                switch (comboNewOrder.Text)
                {
                    case ("新倉")://新倉
                        TSO.neworder = "Y";
                        break;
                    case ("平倉")://平倉
                        TSO.neworder = "N";
                        break;
                }
                //正常
                TSO.command = "0";
                // Only the option name is trimmed. Month and strike are sent exactly as typed.
                TSO.comno1 = comboBoxOptionName.Text.Trim();
                TSO.comym1 = txtBoxOptionMonth1.Text;
                TSO.stkprice1 = comboBoxStrikePrice1.Text;
                // cp1 comes from OptCall and OptPut. If neither is checked, cp1 is not assigned.
                if (OptCall.Checked == true)
                {
                    TSO.cp1 = "C";
                }
                if (OptPut.Checked == true)
                {
                    TSO.cp1 = "P";
                }
                // ps1 is set only from an explicitly checked radio, unlike the dialog caption,
                // which defaults to sell.
                if (radioButtonBuyOpt.Checked == true)
                {
                    TSO.ps1 = "B";
                }
                if (radioButtonSellOpt.Checked == true)
                {
                    TSO.ps1 = "S";
                }
                // Quantity is sent as raw text. It is not parsed or range-checked in this method.
                TSO.qty1 = textBoxOptionQuantity.Text;
                // ordtype1 is only ever "1" (market, price "0") or "2" (limit, price from
                // textBoxOptionPrice) in this method.
                if (checkBoxOptionMarketPrice.Checked == true)
                {
                    TSO.ordtype1 = "1";
                    TSO.utprice1 = "0";
                }
                else
                {
                    TSO.ordtype1 = "2";
                    TSO.utprice1 = textBoxOptionPrice.Text;
                }
                // Both legs use the same option name. Only month, strike, call/put and side can
                // differ between the two legs.
                TSO.comno2 = comboBoxOptionName.Text.Trim();
                TSO.comym2 = txtBoxOptionMonth2.Text;
                TSO.stkprice2 = comboBoxStrikePrice2.Text;
                // The second leg reads its own call/put and buy/sell controls (OptCall2, OptPut2,
                // radioButtonBuyOpt2, radioButtonSellOpt2).
                if (OptCall2.Checked == true)
                {
                    TSO.cp2 = "C";
                }
                if (OptPut2.Checked == true)
                {
                    TSO.cp2 = "P";
                }
                if (radioButtonBuyOpt2.Checked == true)
                {
                    TSO.ps2 = "B";
                }
                if (radioButtonSellOpt2.Checked == true)
                {
                    TSO.ps2 = "S";
                }
                // Both legs take their quantity from the same textbox, so qty1 and qty2 are always
                // equal.
                TSO.qty2 = textBoxOptionQuantity.Text;
                // The same checkbox drives both legs, so ordtype2 and utprice2 always equal
                // ordtype1 and utprice1.
                if (checkBoxOptionMarketPrice.Checked == true)
                {
                    TSO.ordtype2 = "1";
                    TSO.utprice2 = "0";
                }
                else
                {
                    TSO.ordtype2 = "2";
                    TSO.utprice2 = textBoxOptionPrice.Text;
                }
                // orddt comes from gDT, not from the current clock.
                TSO.orddt = gDT.ToString("yyyy/MM/dd");
                // offset is sent empty, and login and Operator are sent as fixed text for every
                // spread order.
                TSO.offset = "";
                TSO.login = "bos";
                TSO.Operator = "bos";


                // An exception from SendMessage or from building rows is caught and reported in a
                // message box. Execution then falls through to the final button reset.
                try
                {
                    // rtn and ordno are read from TSO after SendMessage returns, and they decide
                    // every step below.
                    TSO.SendMessage();
                    if (TSO.rtn == "1")//正常送出兩筆
                    {
                        // Pending rows are written only when the CoverageBoard right is not Hide.
                        // With that right hidden, an accepted spread adds nothing to dtReports.
                        if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.CoverageBoard) != ClientLogin.SpecFuncRightLevel.Hide)
                        {
                            //20090306 增加檢查ordno以及狀態，如果某一ordno已經有委託成功，就不顯示該筆送單的結果
                            if (TSO.spread == "N")
                            {
                                // This is a duplicate guard. If a report row with this order
                                // number already shows 委託成功, no pending row is added. The return
                                // also skips the OrderSend notification, so the buttons are reset
                                // before it.
                                if ((dtReports.Select("ordno = '" + TSO.ordno + "' and status = '委託成功'")).Length > 0)
                                {
                                    buttonOptionOrder.Text = "直接送出";
                                    buttonOptionOrder.Enabled = true;
                                    fsButton8.Text = "直接送出";
                                    fsButton8.Enabled = true;
                                    return;
                                }
                            }
                            else
                            {
                                // Spread rows store their order number with a " 組" suffix, so the
                                // lookup adds the same suffix. An ordno of "A1" is searched as "A1
                                // 組".
                                if ((dtReports.Select("ordno = '" + TSO.ordno + " 組' and status = '委託成功'")).Length > 0)
                                {
                                    buttonOptionOrder.Text = "直接送出";
                                    buttonOptionOrder.Enabled = true;
                                    fsButton8.Text = "直接送出";
                                    fsButton8.Enabled = true;
                                    return;
                                }
                            }

                            //====第一新增筆回報====
                            DataRow drReports1 = dtReports.NewRow();
                            // Spread report times come from the local clock, whereas single-order
                            // rows use the rectime returned by the server.
                            drReports1["ReportTime"] = DateTime.Now.ToString("HH:mm:ss");
                            // Both legs get the same ordno with the " 組" suffix, and cnt tells
                            // them apart.
                            drReports1["ordno"] = TSO.ordno + " 組";
                            drReports1["comno"] = TSO.comno1;
                            // Substring(2) drops the first two characters of the month. A
                            // six-character month keeps its last four characters. A value shorter
                            // than two characters throws, and the catch below reports it, so no
                            // row is added.
                            drReports1["comym"] = TSO.comym1.Substring(2);
                            // The order-type label joins a type prefix with a side word. ordtype1
                            // "2" with ps1 "S" gives "限賣". The "3" and "4" branches cannot match
                            // here, because ordtype1 is only "1" or "2".
                            string orderps1 = ""
                            , orderordtype1 = "";
                            if (TSO.ps1 == "B")
                            {
                                orderps1 = "買";
                            }
                            if (TSO.ps1 == "S")
                            {
                                orderps1 = "賣";
                            }
                            if (TSO.ordtype1 == "1")
                            {
                                orderordtype1 = "市" + orderps1;
                            }
                            if (TSO.ordtype1 == "2")
                            {
                                orderordtype1 = "限" + orderps1;
                            }
                            if (TSO.ordtype1 == "3")
                            {
                                orderordtype1 = "STP" + orderps1;
                            }
                            if (TSO.ordtype1 == "4")
                            {
                                orderordtype1 = "SWL" + orderps1;
                            }
                            drReports1["ordtype"] = orderordtype1;
                            // Rordtype keeps the raw numeric code, while ordtype holds the display
                            // label built above.
                            drReports1["Rordtype"] = TSO.ordtype1; ;
                            drReports1["utprice"] = TSO.utprice1;
                            drReports1["qty"] = TSO.qty1;
                            // Accepted rows start in a pending status. Nothing in this method
                            // changes that status afterwards.
                            drReports1["status"] = "委託處理中...";
                            drReports1["ps"] = TSO.ps1;
                            drReports1["Del"] = "";
                            drReports1["Sub"] = "";
                            drReports1["stkprice"] = TSO.stkprice1;
                            drReports1["cp"] = TSO.cp1;
                            drReports1["opens"] = TSO.opens;
                            drReports1["command"] = "0";
                            // cnt is "1" for the first leg and "2" for the second.
                            drReports1["cnt"] = "1";
                            drReports1["TPrice"] = "0";
                            drReports1["closeTRD"] = "N";
                            // orderTime joins "yyyyMMdd" and "HH:mm:ss" with no separator, giving
                            // 16 characters, for example eight date digits followed by "14:05:09".
                            drReports1["orderTime"] = DateTime.Now.ToString("yyyyMMdd") + DateTime.Now.ToString("HH:mm:ss");
                            drReports1["spreadtype"] = TSO.spread;
                            drReports1["actno"] = TSO.actno;
                            drReports1["company"] = TSO.company;
                            // InsertAt(0) puts the row at the top of the table's row collection.
                            dtReports.Rows.InsertAt(drReports1, 0);

                            //====第二新增筆回報====
                            DataRow drReports = dtReports.NewRow();
                            // The second leg's row mirrors the first. Its comno, comym, ps,
                            // stkprice and cp come from the second leg.
                            drReports["ReportTime"] = DateTime.Now.ToString("HH:mm:ss");
                            drReports["ordno"] = TSO.ordno + " 組";
                            drReports["comno"] = TSO.comno2;
                            // The second month is trimmed the same way as the first, so it must
                            // also be at least two characters long.
                            drReports["comym"] = TSO.comym2.Substring(2);
                            string orderps = ""
                            , orderordtype = "";
                            if (TSO.ps2 == "B")
                            {
                                orderps = "買";
                            }
                            if (TSO.ps2 == "S")
                            {
                                orderps = "賣";
                            }
                            // ordtype1 equals ordtype2 here, so labelling the second leg from
                            // ordtype1 gives the same result.
                            if (TSO.ordtype1 == "1")
                            {
                                orderordtype = "市" + orderps;
                            }
                            if (TSO.ordtype1 == "2")
                            {
                                orderordtype = "限" + orderps;
                            }
                            if (TSO.ordtype1 == "3")
                            {
                                orderordtype = "STP" + orderps;
                            }
                            if (TSO.ordtype1 == "4")
                            {
                                orderordtype = "SWL" + orderps;
                            }
                            drReports["ordtype"] = orderordtype;
                            drReports["Rordtype"] = TSO.ordtype1; ;
                            // utprice1 and qty1 equal utprice2 and qty2 because both legs were
                            // filled from the same textboxes.
                            drReports["utprice"] = TSO.utprice1;
                            drReports["qty"] = TSO.qty1;
                            drReports["status"] = "委託處理中...";
                            drReports["ps"] = TSO.ps2;
                            drReports["Del"] = "";
                            drReports["Sub"] = "";
                            drReports["stkprice"] = TSO.stkprice2;
                            drReports["cp"] = TSO.cp2;
                            drReports["opens"] = TSO.opens;
                            drReports["command"] = "0";
                            drReports["cnt"] = "2";
                            drReports["TPrice"] = "0";
                            drReports["closeTRD"] = "N";
                            drReports["orderTime"] = DateTime.Now.ToString("yyyyMMdd") + DateTime.Now.ToString("HH:mm:ss");
                            drReports["spreadtype"] = TSO.spread;
                            drReports["actno"] = TSO.actno;
                            drReports["company"] = TSO.company;
                            // This row is also inserted at index 0, so the second leg ends up
                            // directly above the first.
                            dtReports.Rows.InsertAt(drReports, 0);
                        }
                    }
                    else
                    {
                        // Rejected spreads are always logged as two rows, whatever the
                        // CoverageBoard right. The ordno column holds a fixed failure text instead
                        // of a number.
                        DataRow drReports = dtReports.NewRow();
                        drReports["ReportTime"] = DateTime.Now.ToString("HH:mm:ss");
                        drReports["ordno"] = "下單失敗";
                        drReports["comno"] = TSO.comno1;
                        drReports["comym"] = TSO.comym1.Substring(2);
                        string orderps = ""
                            , orderordtype = "";
                        if (TSO.ps1 == "B")
                        {
                            orderps = "買";
                        }
                        if (TSO.ps1 == "S")
                        {
                            orderps = "賣";
                        }
                        if (TSO.ordtype1 == "1")
                        {
                            orderordtype = "市" + orderps;
                        }
                        if (TSO.ordtype1 == "2")
                        {
                            orderordtype = "限" + orderps;
                        }
                        if (TSO.ordtype1 == "3")
                        {
                            orderordtype = "STP" + orderps;
                        }
                        if (TSO.ordtype1 == "4")
                        {
                            orderordtype = "SWL" + orderps;
                        }
                        drReports["ordtype"] = orderordtype;
                        drReports["Rordtype"] = TSO.ordtype1; ;
                        drReports["utprice"] = TSO.utprice1;
                        drReports["qty"] = TSO.qty1;
                        // When rtn is not "1" or "0", getRtnMessage turns the code into the status
                        // text. When rtn is "0", the status comes from TSO.status.
                        if (TSO.rtn != "1" && TSO.rtn != "0")
                        {
                            drReports["status"] = getRtnMessage(TSO.ordtype, TSO.rtn);
                        }
                        else if (TSO.rtn == "0")
                        {
                            drReports["status"] = TSO.status;
                        }
                        else
                        {
                            drReports["status"] = TSO.status;
                        }
                        drReports["ps"] = TSO.ps1;
                        drReports["Del"] = "";
                        drReports["Sub"] = "";
                        drReports["stkprice"] = TSO.stkprice1;
                        drReports["cp"] = TSO.cp1;
                        drReports["opens"] = TSO.opens;
                        // Rejected rows carry command "5" and closeTRD "Y", while accepted rows
                        // carry "0" and "N".
                        drReports["command"] = "5";
                        drReports["cnt"] = "1";
                        drReports["TPrice"] = "0";
                        drReports["closeTRD"] = "Y";
                        drReports["orderTime"] = DateTime.Now.ToString("yyyyMMdd") + DateTime.Now.ToString("HH:mm:ss");
                        // Rejected rows are marked with spreadtype "N" whatever spread type was
                        // chosen.
                        drReports["spreadtype"] = "N";
                        drReports["actno"] = TSO.actno;
                        drReports["company"] = TSO.company;
                        // Rejected rows are appended with Rows.Add, so they land at the bottom of
                        // the table, not the top.
                        dtReports.Rows.Add(drReports);

                        DataRow drReports2 = dtReports.NewRow();
                        drReports2["ReportTime"] = DateTime.Now.ToString("HH:mm:ss");
                        drReports2["ordno"] = "下單失敗";
                        drReports2["comno"] = TSO.comno2;
                        drReports2["comym"] = TSO.comym2.Substring(2);
                        string orderps2 = ""
                            , orderordtype2 = "";
                        if (TSO.ps2 == "B")
                        {
                            orderps2 = "買";
                        }
                        if (TSO.ps2 == "S")
                        {
                            orderps2 = "賣";
                        }
                        if (TSO.ordtype1 == "1")
                        {
                            orderordtype2 = "市" + orderps2;
                        }
                        if (TSO.ordtype1 == "2")
                        {
                            orderordtype2 = "限" + orderps2;
                        }
                        if (TSO.ordtype1 == "3")
                        {
                            orderordtype2 = "STP" + orderps2;
                        }
                        if (TSO.ordtype1 == "4")
                        {
                            orderordtype2 = "SWL" + orderps2;
                        }
                        drReports2["ordtype"] = orderordtype2;
                        drReports2["Rordtype"] = TSO.ordtype1; ;
                        drReports2["utprice"] = TSO.utprice1;
                        drReports2["qty"] = TSO.qty1;
                        if (TSO.rtn != "1" && TSO.rtn != "0")
                        {
                            drReports2["status"] = getRtnMessage(TSO.ordtype, TSO.rtn);
                        }
                        else if (TSO.rtn == "0")
                        {
                            drReports2["status"] = TSO.status;
                        }
                        else
                        {
                            drReports2["status"] = TSO.status;
                        }
                        drReports2["ps"] = TSO.ps2;
                        drReports2["Del"] = "";
                        drReports2["Sub"] = "";
                        drReports2["stkprice"] = TSO.stkprice2;
                        drReports2["cp"] = TSO.cp2;
                        drReports2["opens"] = TSO.opens;
                        drReports2["command"] = "5";
                        drReports2["cnt"] = "2";
                        drReports2["TPrice"] = "0";
                        drReports2["closeTRD"] = "Y";
                        drReports2["orderTime"] = DateTime.Now.ToString("yyyyMMdd") + DateTime.Now.ToString("HH:mm:ss");
                        drReports2["spreadtype"] = "N";
                        drReports2["actno"] = TSO.actno;
                        drReports2["company"] = TSO.company;
                        dtReports.Rows.Add(drReports2);

                        // OrderStatus is taken from the second leg's row. Both legs' status is
                        // worked out the same way from rtn.
                        this.OrderStatus = drReports2["status"].ToString();
                    }

                    // OrderSend fires after either outcome, but only when the right is not Hide
                    // and a handler is attached. A duplicate-guard return never reaches it.
                    if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.CoverageBoard) != ClientLogin.SpecFuncRightLevel.Hide && OrderSend != null)
                    {
                        OrderSend();
                    }
                }
                catch (System.Exception ex)
                {
                    // The message tells the trader to check the order status, because the failure
                    // may have happened after the order was sent.
                    MessageBox.Show("送單發生錯誤，請確認委託狀態！\n" + ex.Message, "下單錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                //=====================OptionOrder=====================
                TaiwanOptionOrder TO = new TaiwanOptionOrder();
                // The single-order branch fills one TaiwanOptionOrder with the same request
                // address, account and order fields used for the first spread leg.
                TO.PRF_CA_CN = this.PRF_CA_CN;
                TO.PRF_CA_SUBJECT = this.PRF_CA_SUBJECT;
                string tempstr3 = "";
                tempstr3 = DateTime.Now.Millisecond.ToString();
                tempstr3 = tempstr3.PadLeft(3, '0');
                string tempstr4 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + tempstr3;
                string tempstr5 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + tempstr3;
                string tempstr6 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + tempstr3;
                TO.sendURL = this.msendURL + "/GLProject/processOptOrderAll.aspx?&vip="
                    + ClientLogin.CurrentClientLogin.UserIP + "&UK=" + this.mUK
                    + "&ap=N&app=MyOption&T01=" + tempstr4 + "&T02=" + tempstr5 + "&T03=" + tempstr6;
                // The single order uses command "0", the same value that its accepted report row
                // records below.
                TO.command = "0";
                TO.actno = this.mACTNO;
                TO.actname = this.mUserName;
                // As for the spread, market orders send type "1" with price "0", and limit orders
                // send type "2" with the typed price.
                if (checkBoxOptionMarketPrice.Checked == true)
                {
                    TO.ordtype = "1";
                    TO.utprice = "0";
                }
                else
                {
                    TO.ordtype = "2";
                    TO.utprice = textBoxOptionPrice.Text;
                }
                // Only the first-leg month and strike controls are read for a single order.
                TO.comno = comboBoxOptionName.Text.Trim();
                TO.comym = txtBoxOptionMonth1.Text;
                TO.stkprice = comboBoxStrikePrice1.Text;
                switch (comboBoxOrderMode.Text)
                {
                    case ("DAY")://當日有效
                        TO.opens = "0";
                        break;
                    case ("IOC")://立即成交否則取消
                        TO.opens = "2";
                        break;
                    case ("FOK")://立即全部成交否則取消
                        TO.opens = "1";
                        break;
                }
                switch (comboNewOrder.Text)
                {
                    case ("新倉")://新倉
                        TO.neworder = "Y";
                        break;
                    case ("平倉")://平倉
                        TO.neworder = "N";
                        break;
                }
                if (OptCall.Checked == true)
                {
                    TO.cp = "C";
                }
                if (OptPut.Checked == true)
                {
                    TO.cp = "P";
                }
                TO.qty = textBoxOptionQuantity.Text;
                if (radioButtonBuyOpt.Checked == true)
                {
                    TO.ps = "B";
                }
                if (radioButtonSellOpt.Checked == true)
                {
                    TO.ps = "S";
                }
                TO.orddt = gDT.ToString("yyyy/MM/dd");
                TO.company = this.mCompany;
                // actip is sent as "0", and login and Operator as fixed text.
                TO.actip = "0";
                TO.login = "bos";
                TO.Operator = "bos";

                // Any exception from sending or from building rows is reported here. Execution
                // then continues to the button reset below.
                try
                {
                    TO.SendMessage();
                    // An rtn of "1" means the order was accepted and TO.ordno can be used. Any
                    // other value goes to the failure branch.
                    if (TO.rtn == "1")
                    {
                        if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.CoverageBoard) != ClientLogin.SpecFuncRightLevel.Hide)
                        {
                            //20090306 增加檢查ordno以及狀態，如果某一ordno已經有委託成功，就不顯示該筆送單的結果
                            if ((dtReports.Select("ordno = '" + TO.ordno + "' and status = '委託成功'")).Length > 0)
                            {
                                buttonOptionOrder.Text = "直接送出";
                                buttonOptionOrder.Enabled = true;
                                fsButton8.Text = "直接送出";
                                fsButton8.Enabled = true;
                                return;
                            }

                            DataRow drReports = dtReports.NewRow();
                            // The report time comes from rectime returned on TO, not from the
                            // local clock.
                            drReports["ReportTime"] = TO.rectime;
                            drReports["ordno"] = TO.ordno;
                            drReports["comno"] = TO.comno;
                            // Substring(2) drops the first two characters of the month, as in the
                            // spread rows. A month shorter than two characters throws into the
                            // catch below.
                            drReports["comym"] = TO.comym.Substring(2);
                            string orderps = ""
                            , orderordtype = "";
                            if (TO.ps == "B")
                            {
                                orderps = "買";
                            }
                            if (TO.ps == "S")
                            {
                                orderps = "賣";
                            }
                            if (TO.ordtype == "1")
                            {
                                orderordtype = "市" + orderps;
                            }
                            if (TO.ordtype == "2")
                            {
                                orderordtype = "限" + orderps;
                            }
                            if (TO.ordtype == "3")
                            {
                                orderordtype = "STP" + orderps;
                            }
                            if (TO.ordtype == "4")
                            {
                                orderordtype = "SWL" + orderps;
                            }
                            drReports["ordtype"] = orderordtype;
                            drReports["Rordtype"] = TO.ordtype;
                            drReports["utprice"] = TO.utprice;
                            drReports["qty"] = TO.qty;
                            drReports["status"] = "委託處理中...";
                            drReports["ps"] = TO.ps;
                            drReports["Del"] = "";
                            drReports["Sub"] = "";
                            drReports["stkprice"] = TO.stkprice;
                            drReports["cp"] = TO.cp;
                            drReports["opens"] = TO.opens;
                            drReports["command"] = "0";
                            drReports["cnt"] = "1";
                            drReports["TPrice"] = "0";
                            drReports["closeTRD"] = "N";
                            // orderTime is today's local date in "yyyyMMdd" followed directly by
                            // rectime, with no separator.
                            drReports["orderTime"] = DateTime.Now.ToString("yyyyMMdd") + TO.rectime;
                            drReports["spreadtype"] = "N";
                            drReports["actno"] = TO.actno;
                            drReports["company"] = TO.company;
                            // The accepted single order is placed at the top of the table, as
                            // spread rows are.
                            dtReports.Rows.InsertAt(drReports, 0);
                        }
                    }
                    else
                    {
                        // A rejected single order is always logged, whatever the CoverageBoard
                        // right.
                        DataRow drReports = dtReports.NewRow();
                        drReports["ReportTime"] = TO.rectime;
                        drReports["ordno"] = "下單失敗";
                        drReports["comno"] = TO.comno;
                        drReports["comym"] = TO.comym.Substring(2);
                        string orderps = ""
                            , orderordtype = "";
                        if (TO.ps == "B")
                        {
                            orderps = "買";
                        }
                        if (TO.ps == "S")
                        {
                            orderps = "賣";
                        }
                        if (TO.ordtype == "1")
                        {
                            orderordtype = "市" + orderps;
                        }
                        if (TO.ordtype == "2")
                        {
                            orderordtype = "限" + orderps;
                        }
                        if (TO.ordtype == "3")
                        {
                            orderordtype = "STP" + orderps;
                        }
                        if (TO.ordtype == "4")
                        {
                            orderordtype = "SWL" + orderps;
                        }
                        drReports["ordtype"] = orderordtype;
                        drReports["Rordtype"] = TO.ordtype;
                        drReports["utprice"] = TO.utprice;
                        drReports["qty"] = TO.qty;
                        // Unlike the spread path, the status here always comes from getRtnMessage,
                        // even when rtn is "0".
                        drReports["status"] = getRtnMessage(TO.ordtype, TO.rtn);
                        drReports["ps"] = TO.ps;
                        drReports["Del"] = "";
                        drReports["Sub"] = "";
                        drReports["stkprice"] = TO.stkprice;
                        drReports["cp"] = TO.cp;
                        drReports["opens"] = TO.opens;
                        drReports["command"] = "5";
                        drReports["cnt"] = "1";
                        drReports["TPrice"] = "0";
                        drReports["closeTRD"] = "Y";
                        // Rejected single orders take their orderTime suffix from TO.T1 rather
                        // than from rectime.
                        drReports["orderTime"] = DateTime.Now.ToString("yyyyMMdd") + TO.T1;
                        drReports["spreadtype"] = "N";
                        drReports["actno"] = TO.actno;
                        drReports["company"] = TO.company;
                        // Rejected rows are appended at the bottom, matching the spread failure
                        // rows.
                        dtReports.Rows.Add(drReports);

                        // OrderStatus is set only on failure. Success leaves its previous value
                        // unchanged.
                        this.OrderStatus = drReports["status"].ToString();
                    }

                    // The notification rule is the same as in the spread branch: the right must
                    // not be Hide and OrderSend must have a handler.
                    if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.CoverageBoard) != ClientLogin.SpecFuncRightLevel.Hide && OrderSend != null)
                    {
                        OrderSend();
                    }
                }
                catch (System.Exception ex)
                {
                    // After this message, execution continues to the button reset at the end of
                    // the method.
                    MessageBox.Show("送單發生錯誤，請確認委託狀態！\n" + ex.Message, "下單錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                //============
            }
            //==============================================================================
            buttonOptionOrder.Text = "直接送出";
            buttonOptionOrder.Enabled = true;
            fsButton8.Text = "直接送出";
            fsButton8.Enabled = true;
        }
    }
}
