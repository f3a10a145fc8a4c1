/*
 * Sends a world-futures order from the spread order control and recolors the panel for the buy or
 * sell side. The click handler disables both send buttons, shows "送出中...", starts a worker thread
 * on sendOrder and starts OrderTimer. sendOrder hands itself back to the UI thread, checks the
 * user level and the input fields, and may ask for confirmation. For the CP168C company it then
 * fills a GLFutureOrder and calls SendMessage. After the hand-off, each exit of sendOrder sets
 * both buttons back to "直接送出" and enabled, so any new early return must do the same.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jalnotec.Stocks;
using Jalnotec.Messages;
using Jalnotec.Client;
using Jalnotec.UI;
using Jalnotec.Common;

namespace Jalnotec.Order
{
    /// <summary>
    /// 期貨價差下單物件
    /// </summary>
    public partial class UCMandateRensaren : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Runs the whole send path in order: user check, field checks, optional confirmation,
        /// request building, send, then button restore. It reads form controls and shows message
        /// boxes, so everything after the hand-off runs on the UI thread.
        /// </summary>
        private void sendOrder()
        {
            // Form controls and dialogs belong to the UI thread, so the work is handed to it.
            if (this.InvokeRequired)
            {
                // Invoke blocks the worker thread until the UI-thread call of sendOrder finishes.
                // The return stops the worker from running the rest of the method a second time.
                this.Invoke(new MethodInvoker(sendOrder));
                return;
            }

            // A false UserLvlCheck stops the order before any field check. This method shows no
            // message of its own in that case and only restores the buttons.
            bool sw = UserLvlCheck();
            if (!sw)
            {
                buttonWorldFutureOrder.Text = "直接送出";
                buttonWorldFutureOrder.Enabled = true;

                fsButton13.Text = "直接送出";
                fsButton13.Enabled = true;
                return;
            }

            // Quantity, contract name, month and the name label must all be non-empty for every
            // order type. Only emptiness is tested at this point.
            if (this.textBoxWorldFutureQuantity.Text == "" || this.comboBoxWorldFutureName.Text == ""
                        || this.comboBoxWorldFutureMonth.Text == "" || this.lblBoxWorldFutureName.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textBoxWorldFutureQuantity.Focus();
                buttonWorldFutureOrder.Text = "直接送出";
                buttonWorldFutureOrder.Enabled = true;
                fsButton13.Text = "直接送出";
                fsButton13.Enabled = true;
                return;
            }

            // SWL needs a limit price only while the price box is visible. When that box is
            // hidden, an SWL order goes on without one.
            if (this.radioPriceSWL.Checked && textBoxWorldFuturePrice.Visible && this.textBoxWorldFuturePrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確(價格空值)，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textBoxWorldFuturePrice.Focus();
                buttonWorldFutureOrder.Text = "直接送出";
                buttonWorldFutureOrder.Enabled = true;
                fsButton13.Text = "直接送出";
                fsButton13.Enabled = true;
                return;
            }

            // A visible trigger box must be filled, whatever order type is checked.
            if (this.textTriggerPrice.Visible && this.textTriggerPrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textTriggerPrice.Focus();
                buttonWorldFutureOrder.Text = "直接送出";
                buttonWorldFutureOrder.Enabled = true;
                fsButton13.Text = "直接送出";
                fsButton13.Enabled = true;
                return;
            }

            // LMT needs a price. MKT and STP have no price check here.
            if (this.radioPriceLMT.Checked && this.textBoxWorldFuturePrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textBoxWorldFuturePrice.Focus();
                buttonWorldFutureOrder.Text = "直接送出";
                buttonWorldFutureOrder.Enabled = true;
                fsButton13.Text = "直接送出";
                fsButton13.Enabled = true;
                return;
            }

            // Blank fraction boxes default to "0", so the message text and the later
            // Convert.ToDecimal calls see a number. For example, an empty trigger fraction becomes
            // "0", and for US that gives utprice5 "0".
            if (this.textBoxWorldFuturePrice2.Text == "")
            {
                this.textBoxWorldFuturePrice2.Text = "0";
            }

            if (this.textTriggerPrice2.Text == "")
            {
                this.textTriggerPrice2.Text = "0";
            }

            //檢查是否下單
            if (GLCHK.Checked)
            {
                // The side word in the confirmation text comes from radioButtonBuyWorld. Anything
                // other than buy is treated as sell.
                string sBS;
                if (radioButtonBuyWorld.Checked)
                {
                    sBS = " (買Buy) ";
                }
                else
                {
                    sBS = " (賣Sell) ";
                }
                string msg = "";
                // Market orders get an extra warning line in the confirmation text.
                if (this.radioPriceMKT.Checked)
                {
                    msg = "是否送出委託單" + sBS + "？\n請注意！此筆為市價單！";
                }
                else
                {
                    msg = "是否送出委託單" + sBS + "？";
                }

                // The contract and month are followed by the quantity and "口". For example,
                // quantity 3 adds "  3 口".
                msg = msg + "\n\n" + this.comboBoxWorldFutureName.Text + " " + this.comboBoxWorldFutureMonth.Text;
                msg = msg + "  " + this.textBoxWorldFutureQuantity.Text + " 口";
                // Prices are shown as the whole part, then an apostrophe, then the fraction, and
                // the fraction appears only while its box is visible. For example, price 112 with
                // fraction 16 shows as 委託價:112'16.
                if (this.radioPriceLMT.Checked)
                {
                    msg += "\n\n委託別:LMT";
                    msg = msg + "\n\n委託價:" + this.textBoxWorldFuturePrice.Text;
                    if (this.textBoxWorldFuturePrice2.Visible)
                    {
                        msg = msg + "'" + this.textBoxWorldFuturePrice2.Text;
                    }
                }
                else if (this.radioPriceMKT.Checked)
                {
                    msg += "\n\n委託別:MKT";
                }
                else if (this.radioPriceSTP.Checked)
                {
                    msg += "\n\n委託別:STP";
                    msg += "\n\n委託價:停損(市價)";
                    msg = msg + "\n\n觸發價:" + this.textTriggerPrice.Text;
                    if (this.textTriggerPrice2.Visible)
                    {
                        msg = msg + "'" + this.textTriggerPrice2.Text;
                    }
                }
                else if (this.radioPriceSWL.Checked)
                {
                    msg += "\n\n委託別:SWL";
                    // For SWL, a visible label15 replaces the limit price with the text 停損(限價).
                    // The trigger price is listed in both cases.
                    if (this.label15.Visible)
                    {
                        msg += "\n\n委託價:停損(限價)";
                    }
                    else
                    {
                        msg = msg + "\n\n委託價:" + this.textBoxWorldFuturePrice.Text;
                        if (this.textBoxWorldFuturePrice2.Visible)
                        {
                            msg = msg + "'" + this.textBoxWorldFuturePrice2.Text;
                        }
                    }
                    msg = msg + "\n\n觸發價:" + this.textTriggerPrice.Text;
                    if (this.textTriggerPrice2.Visible)
                    {
                        msg = msg + "'" + this.textTriggerPrice2.Text;
                    }
                }

                var frmMsg = new MsgForm(msg);

                // The side letter passed to FormShow uses the same B/S letters that the request's
                // ps field gets further down.
                string sBS2;
                if (radioButtonBuyWorld.Checked)
                {
                    sBS2 = "B";
                }
                else
                {
                    sBS2 = "S";
                }

                bool swTemp = frmMsg.FormShow(sBS2); //需確認後才繼續委託
                // A false result means the order was not confirmed. The buttons are restored and
                // nothing is sent.
                if (!swTemp)
                {
                    buttonWorldFutureOrder.Text = "直接送出";
                    buttonWorldFutureOrder.Enabled = true;

                    fsButton13.Text = "直接送出";
                    fsButton13.Enabled = true;
                    return;
                }
            }

            // Only the CP168C company builds and sends a request here. For any other company,
            // execution skips to the final button restore with no request and no message.
            if (AppSets.Company == AppSets.Companys.CP168C)
            {
                // Every request field is a string. The PRF_CA_CN and PRF_CA_SUBJECT values are
                // copied from this control.
                GLFutureOrder ss = new GLFutureOrder();
                ss.PRF_CA_CN = PRF_CA_CN;
                ss.PRF_CA_SUBJECT = PRF_CA_SUBJECT;

                string T01, T02, T03;
                string tic = "";
                // The millisecond count is read once and padded to three digits, so 7 becomes
                // "007". That suffix goes on T01, T02 and T03, while the date-time part is read
                // from the clock separately for each.
                tic = System.DateTime.Now.Millisecond.ToString();
                tic = tic.PadLeft(3, '0');
                T01 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + tic;
                T02 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + tic;
                T03 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + tic;

                // The request URL targets processGLOrderAll.aspx under msendURL. Its query carries
                // mUK, the logged-in user's IP and the three timestamps.
                ss.sendURL = msendURL
                    + "/GLProject/processGLOrderAll.aspx?UK="
                    + mUK + "&ap=N&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&app=MyOption&"
                    + "T01=" + T01 + "&T02=" + T02 + "&T03=" + T03;

                // command and login are fixed values for every order sent from this control, as is
                // Operator further down.
                ss.command = "0";
                ss.actno = mACTNO;
                ss.actname = mUserName;
                ss.login = "bos";
                // ordtype follows whichever of the four price radios is checked. If none is
                // checked, ordtype is not set here.
                if (radioPriceLMT.Checked)
                {
                    ss.ordtype = "LMT";
                }
                else if (radioPriceMKT.Checked)
                {
                    ss.ordtype = "MKT";
                }
                else if (radioPriceSTP.Checked)
                {
                    ss.ordtype = "STP";
                }
                else if (radioPriceSWL.Checked)
                {
                    ss.ordtype = "SWL";
                }

                // The contract code is the text before the first space of the name combo, so "AB
                // xyz" gives "AB"; with no space, the whole text is used. This code selects the
                // US/TY/FV/TU handling below.
                string[] sNoU = comboBoxWorldFutureName.Text.Split(' ');
                ss.comno = sNoU[0];
                ss.comym = comboBoxWorldFutureMonth.Text;
                ss.qty = textBoxWorldFutureQuantity.Text;
                if (radioButtonBuyWorld.Checked)
                {
                    ss.ps = "B";
                }
                else
                {
                    ss.ps = "S";
                }
                ss.cp = "N";
                ss.stkprice = "0";
                ss.company = mCompany;
                // T1 comes from the gDT field, not from the clock reads above.
                ss.T1 = gDT.ToString("yyyy/MM/dd HH:mm:ss");

                if (this.radioDayTradeY.Checked)
                {
                    ss.dtover = "Y";
                }
                else
                {
                    ss.dtover = "N";
                }

                // minprc2 for the contract is looked up once. It decides whether other contracts
                // send a fraction and also fills the minprc2 and utprice6 fields.
                string i_minprc2 = "";
                i_minprc2 = FuturecomymChk.Getminprc2(comboBoxWorldFutureName.Text);

                // MKT and STP send zero for both price parts. An STP order's price travels in the
                // trigger fields instead.
                if (ss.ordtype == "MKT" || ss.ordtype == "STP")
                {
                    ss.utprice = "0";
                    ss.utprice2 = "0";
                }
                else
                {
                    ss.utprice = textBoxWorldFuturePrice.Text;
                    ss.utprice2 = "0";
                    // For US, TY, FV and TU the fraction is passed through decimal (the "* 1"
                    // leaves the value unchanged), so "016" is sent as "16". Other contracts send
                    // the fraction only when minprc2 is not "1"; otherwise utprice2 stays "0".
                    // A US, TY, FV or TU fraction that is not a number is rejected here.
                    decimal dPrice2;
                    if ((ss.comno == "US" || ss.comno == "TY" || ss.comno == "FV" || ss.comno == "TU")
                        && !decimal.TryParse(textBoxWorldFuturePrice2.Text, out dPrice2))
                    {
                        MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.textBoxWorldFuturePrice2.Focus();
                        buttonWorldFutureOrder.Text = "直接送出";
                        buttonWorldFutureOrder.Enabled = true;
                        fsButton13.Text = "直接送出";
                        fsButton13.Enabled = true;
                        return;
                    }
                    if (ss.comno == "US" || ss.comno == "TY")
                    {
                        ss.utprice2 = Convert.ToString(Convert.ToDecimal(textBoxWorldFuturePrice2.Text) * 1);
                    }
                    else if (ss.comno == "FV" || ss.comno == "TU")
                    {
                        ss.utprice2 = Convert.ToString(Convert.ToDecimal(textBoxWorldFuturePrice2.Text) * 1);
                    }
                    else if (i_minprc2 != "1")
                    {
                        ss.utprice2 = textBoxWorldFuturePrice2.Text;
                    }
                }

                // The exchange name is split on spaces. When its second word is TCE, an SWL
                // order's fixed price utprice is replaced by the trigger price.
                if (ss.ordtype == "SWL")
                {
                    string sExhnameG = "";
                    sExhnameG = FuturecomymChk.ComExhname(comboBoxWorldFutureName.Text);
                    string[] sArr = sExhnameG.Split(' ');
                    //固定價:utprice
                    //觸發價:utprice4'utprice5
                    if (sArr[1] == "TCE")
                        ss.utprice = textTriggerPrice.Text;
                }

                // The trigger fields default to "0" and are filled only for STP and SWL. The
                // fraction follows the same per-contract rules as utprice2, so US with trigger
                // fraction "08" sends utprice5 as "8".
                ss.utprice4 = "0";
                ss.utprice5 = "0";
                if (ss.ordtype == "STP" || ss.ordtype == "SWL")
                {
                    ss.utprice4 = textTriggerPrice.Text;
                    if (ss.comno == "US" || ss.comno == "TY")
                    {
                        ss.utprice5 = Convert.ToString(Convert.ToDecimal(textTriggerPrice2.Text) * 1);
                    }
                    else if (ss.comno == "FV" || ss.comno == "TU")
                    {
                        ss.utprice5 = Convert.ToString(Convert.ToDecimal(textTriggerPrice2.Text) * 1);
                    }
                    else if (i_minprc2 != "1")
                    {
                        ss.utprice5 = textTriggerPrice2.Text;
                    }
                }

                // utprice6 always mirrors minprc2. For US, TY, FV and TU both are set to "32",
                // whatever the lookup returned.
                ss.minprc2 = i_minprc2;
                ss.utprice6 = i_minprc2;
                if (ss.comno == "TY" || ss.comno == "US")
                {
                    ss.minprc2 = "32"; ss.utprice6 = "32";
                }
                else if (ss.comno == "FV" || ss.comno == "TU")
                {
                    ss.minprc2 = "32"; ss.utprice6 = "32";
                }

                ss.Operator = "bos";

                // rtn and status are read only after SendMessage returns. Neither outcome leads to
                // a retry.
                try
                {
                    ss.SendMessage();
                    // Only rtn "1" counts as accepted. Any other value shows the server's status
                    // text. DefaultDesktopOnly lets the box appear without an owner form.
                    if (ss.rtn != "1")
                    {
                        MessageBox.Show(string.Format("{0} <<{1}>>", "下單失敗，請確認！", ss.status),
                            "下單失敗", MessageBoxButtons.OK, MessageBoxIcon.Error,
                            MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
                catch (Exception ex)
                {
                    // A thrown exception is written to the log file and shown to the trader,
                    // since the order's state is then unknown.
                    buttonWorldFutureOrder.Text = "直接送出";
                    buttonWorldFutureOrder.Enabled = true;
                    fsButton13.Text = "直接送出";
                    fsButton13.Enabled = true;

                    WriteLogFile(ex.Message);
                    MessageBox.Show(string.Format("{0} <<{1}>>", "下單發生錯誤，無法確認委託是否送出，請查詢委託狀態！", ex.Message),
                        "下單錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // This restore runs after an accepted order, a rejected one, a caught exception, and
            // any company other than CP168C. Those paths all end with both buttons back at "直接送出".
            buttonWorldFutureOrder.Text = "直接送出";
            buttonWorldFutureOrder.Enabled = true;
            fsButton13.Text = "直接送出";
            fsButton13.Enabled = true;
        }

        /// <summary>
        /// Both send buttons are disabled before the worker starts, so no second send can begin
        /// from them while one is running. sendOrder re-enables them on each of its paths.
        /// </summary>
        private void buttonWorldFutureOrder_Click(object sender, System.EventArgs e)
        {
            buttonWorldFutureOrder.Text = "送出中...";
            buttonWorldFutureOrder.Enabled = false;

            fsButton13.Text = "送出中...";
            fsButton13.Enabled = false;

            // thdTemp is replaced on each click. The new thread only calls sendOrder, which moves
            // the work back to the UI thread.
            thdTemp = new Thread(new ThreadStart(sendOrder));
            thdTemp.Start();

            //調整單Timer同步
            OrderTimer.Start();
        }

        /// <summary>
        /// Recolors the spread panel. Buy uses LightCoral backgrounds with the buy fore color; sell
        /// uses LightGreen with the sell fore color. Both branches touch the same controls, so they
        /// must be changed together. This handler reacts to radioButtonBuy, while sendOrder reads
        /// radioButtonBuyWorld for the side.
        /// </summary>
        private void radioButtonBuy_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.radioButtonBuy.Checked)
            {
                comList.ForeColor = Colors.OrderBuyClickForeColor;
                comList2.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioButtonBuy.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioButtonSell.ForeColor = Colors.OrderBuyClickForeColor;

                this.labTaiwanFutureName.ForeColor = Colors.OrderBuyClickForeColor;
                this.labelTaiwanFutureMonth.ForeColor = Colors.OrderBuyClickForeColor;
                this.labelQuantity.ForeColor = Colors.OrderBuyClickForeColor;
                this.labelPrice.ForeColor = Colors.OrderBuyClickForeColor;
                this.checkBoxTaiwanFutureMarketPrice.ForeColor = Colors.OrderBuyClickForeColor;
                labComShow.ForeColor = Colors.OrderBuyClickForeColor;
                label22.ForeColor = Colors.OrderBuyClickForeColor;

                // The image list is chosen by culture. For a culture other than zh-tw or en-us,
                // the previous ImageList stays and only the index, size and location change.
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label18.ImageList = imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label18.ImageList = imageList3;
                }
                // On buy, label18 shows a 58x58 image at (6,48) and label19 a 45x45 one at
                // (12,110). The sell branch swaps the sizes and moves both labels.
                label18.ImageIndex = 1;
                label18.Size = new System.Drawing.Size(58, 58);
                label18.Location = new System.Drawing.Point(6, 48);
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label19.ImageList = imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label19.ImageList = imageList4;
                }
                label19.ImageIndex = 2;
                label19.Size = new System.Drawing.Size(45, 45);
                label19.Location = new System.Drawing.Point(12, 110);

                labelQuantity.BackColor = Color.LightCoral;
                labTaiwanFutureName.BackColor = Color.LightCoral;
                labelTaiwanFutureMonth.BackColor = Color.LightCoral;
                labelPrice.BackColor = Color.LightCoral;
                label22.BackColor = Color.LightCoral;
                TIMBack.BackColor = Color.LightCoral;
                labComShow.BackColor = Color.LightCoral;
                comList.BackColor = Color.LightCoral;
                comList2.BackColor = Color.LightCoral;
                checkBoxTaiwanFutureMarketPrice.BackColor = Color.LightCoral;
                FCHK.BackColor = Color.LightCoral;
                FCHK_Enter.BackColor = Color.LightCoral;
                checkBox4.BackColor = Color.LightCoral;
                fsButton1.BackColor = Color.LightCoral;
                fsButton2.BackColor = Color.LightCoral;
                fsButton3.BackColor = Color.LightCoral;
                fsButton4.BackColor = Color.LightCoral;
                fsButton5.BackColor = Color.LightCoral;
                // fsButton1 gets IndianRed on buy and fsButton2 gets YellowGreen on sell. The
                // other button gets DarkGray in each case.
                fsButton1.ThemeColor = Color.IndianRed;
                fsButton2.ThemeColor = Color.DarkGray;

                label40.ForeColor = Colors.OrderBuyClickForeColor;
                label40.BackColor = Color.LightCoral;
                label41.ForeColor = Colors.OrderBuyClickForeColor;
                label41.BackColor = Color.LightCoral;
                panel9.BackColor = Color.LightCoral;
                TIMDtY.ForeColor = Colors.OrderBuyClickForeColor;
                TIMDtY.BackColor = Color.LightCoral;
                TIMDtN.ForeColor = Colors.OrderBuyClickForeColor;
                TIMDtN.BackColor = Color.LightCoral;
                checkBox2.BackColor = Color.LightCoral;
                label42.ForeColor = Colors.OrderBuyClickForeColor;
                label42.BackColor = Color.LightCoral;

                // label43 and label44 name the two legs, each colored with its own side's fore
                // color. Buying the spread shows 賣近 and 買遠; selling shows 買近 and 賣遠.
                label43.BackColor = Color.LightCoral;
                label44.BackColor = Color.LightCoral;
                label43.ForeColor = Colors.OrderSellClickForeColor;
                label44.ForeColor = Colors.OrderBuyClickForeColor;
                label43.Text = "賣近";
                label44.Text = "買遠";
            }
            else
            {
                // The sell branch mirrors the buy branch control for control, using the sell
                // colors and the swapped image lists.
                comList.ForeColor = Colors.OrderSellClickForeColor;
                comList2.ForeColor = Colors.OrderSellClickForeColor;
                this.radioButtonBuy.ForeColor = Colors.OrderSellClickForeColor;
                this.radioButtonSell.ForeColor = Colors.OrderSellClickForeColor;

                this.labTaiwanFutureName.ForeColor = Colors.OrderSellClickForeColor;
                this.labelTaiwanFutureMonth.ForeColor = Colors.OrderSellClickForeColor;
                this.labelQuantity.ForeColor = Colors.OrderSellClickForeColor;
                this.labelPrice.ForeColor = Colors.OrderSellClickForeColor;
                this.checkBoxTaiwanFutureMarketPrice.ForeColor = Colors.OrderSellClickForeColor;
                labComShow.ForeColor = Colors.OrderSellClickForeColor;
                label22.ForeColor = Colors.OrderSellClickForeColor;

                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label18.ImageList = imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label18.ImageList = imageList4;
                }
                label18.ImageIndex = 0;
                label18.Size = new System.Drawing.Size(45, 45);
                label18.Location = new System.Drawing.Point(12, 56);
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label19.ImageList = imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label19.ImageList = imageList3;
                }
                label19.ImageIndex = 3;
                label19.Size = new System.Drawing.Size(58, 58);
                label19.Location = new System.Drawing.Point(6, 106);

                labelQuantity.BackColor = Color.LightGreen;
                labTaiwanFutureName.BackColor = Color.LightGreen;
                labelTaiwanFutureMonth.BackColor = Color.LightGreen;
                labelPrice.BackColor = Color.LightGreen;
                label22.BackColor = Color.LightGreen;
                TIMBack.BackColor = Color.LightGreen;
                labComShow.BackColor = Color.LightGreen;
                comList.BackColor = Color.LightGreen;
                comList2.BackColor = Color.LightGreen;
                checkBoxTaiwanFutureMarketPrice.BackColor = Color.LightGreen;
                FCHK.BackColor = Color.LightGreen;
                FCHK_Enter.BackColor = Color.LightGreen;
                checkBox4.BackColor = Color.LightGreen;
                fsButton1.BackColor = Color.LightGreen;
                fsButton2.BackColor = Color.LightGreen;
                fsButton3.BackColor = Color.LightGreen;
                fsButton4.BackColor = Color.LightGreen;
                fsButton5.BackColor = Color.LightGreen;
                fsButton1.ThemeColor = Color.DarkGray;
                fsButton2.ThemeColor = Color.YellowGreen;

                label40.ForeColor = Colors.OrderSellClickForeColor;
                label40.BackColor = Color.LightGreen;
                label41.ForeColor = Colors.OrderSellClickForeColor;
                label41.BackColor = Color.LightGreen;
                panel9.BackColor = Color.LightGreen;
                TIMDtY.ForeColor = Colors.OrderSellClickForeColor;
                TIMDtY.BackColor = Color.LightGreen;
                TIMDtN.ForeColor = Colors.OrderSellClickForeColor;
                TIMDtN.BackColor = Color.LightGreen;
                checkBox2.BackColor = Color.LightGreen;
                label42.ForeColor = Colors.OrderSellClickForeColor;
                label42.BackColor = Color.LightGreen;

                label43.BackColor = Color.LightGreen;
                label44.BackColor = Color.LightGreen;
                label43.ForeColor = Colors.OrderBuyClickForeColor;
                label44.ForeColor = Colors.OrderSellClickForeColor;
                label43.Text = "買近";
                label44.Text = "賣遠";
            }
        }
    }
}
