/*
 * Places a world-futures order from this control and restyles the order panel when the buy or sell
 * side changes. A click on the order button disables both order buttons, labels them 傳送 and starts
 * a thread that marshals sendOrder onto the UI thread. sendOrder checks the user's level and the
 * required inputs. When GLCHK is checked it asks for confirmation in a MsgForm. For the Rensaren
 * company it fills a GLFutureOrder with the URL, order type, product, prices and tick settings and
 * calls SendMessage. Each return in sendOrder puts both buttons back to 下單, so any new early
 * return must do the same.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.UI;
using Jalnotec.Messages;
using fsButton;
using SourceLibrary;
using Jalnotec.Stocks;
using System.Threading;
using C1.Win.C1FlexGrid;
namespace Jalnotec.Order
{
    public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl
    {
        // ----- 下單功能 ----- //
        private void sendOrder()
        {
            // Started on a worker thread; controls and dialogs belong to the UI thread.
            if (this.InvokeRequired)
            {
                // Invoke blocks the worker thread until sendOrder has run to the end on the UI
                // thread, including any message boxes it shows, and the worker then returns
                // without running the body itself.
                this.Invoke(new MethodInvoker(sendOrder));
                return;
            }
            //---使用者權限判斷---//
            bool rlt = UserLvlCheck();
            if(rlt == false)
            {
                buttonWorldFutureOrder.Text = "下單";
                buttonWorldFutureOrder.Enabled = true;
                fsButton13.Text = "下單";
                fsButton13.Enabled = true;
                return ;
            }
            //---下單檢核---//
            if(textBoxWorldFutureQuantity.Text == "" || comboBoxWorldFutureName.Text == "" 
                || comboBoxWorldFutureMonth.Text == "" 
                || lblBoxWorldFutureName.Text == "")
            {
                // Quantity, product, month and the product name label must all be non-empty. Only
                // emptiness is tested, and focus goes to the quantity box whichever of the four is
                // blank.
                MessageBox.Show ("所填入下單資訊不正確，請確認！",
                    "輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,MessageBoxIcon.Error);
                textBoxWorldFutureQuantity.Focus();
                buttonWorldFutureOrder.Text = "下單";
                buttonWorldFutureOrder.Enabled = true;
                fsButton13.Text = "下單";
                fsButton13.Enabled = true;
                return ;
            }
            // An SWL order needs the price box only while that box is visible. When it is hidden,
            // an empty SWL price passes this check.
            if (radioPriceSWL.Checked && textBoxWorldFuturePrice.Visible && textBoxWorldFuturePrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確(價格空值)，請確認！",
                    "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxWorldFuturePrice.Focus();
                buttonWorldFutureOrder.Text = "下單";
                buttonWorldFutureOrder.Enabled = true;
                fsButton13.Text = "下單";
                fsButton13.Enabled = true;
                return;
            }
            // The trigger price is required whenever its box is shown, whatever order type is
            // selected.
            if (textTriggerPrice.Visible && textTriggerPrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！",
                    "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                textTriggerPrice.Focus();
                buttonWorldFutureOrder.Text = "下單";
                buttonWorldFutureOrder.Enabled = true;
                fsButton13.Text = "下單";
                fsButton13.Enabled = true;
                return;
            }
            // A limit order requires the price box to be filled. Unlike the SWL test above, the
            // box's visibility is not checked here.
            if (radioPriceLMT.Checked && textBoxWorldFuturePrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！",
                    "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxWorldFuturePrice.Focus();
                buttonWorldFutureOrder.Text = "下單";
                buttonWorldFutureOrder.Enabled = true;
                fsButton13.Text = "下單";
                fsButton13.Enabled = true;
                return;
            }
            // Blank fractional boxes are set to "0" in the controls themselves, so the
            // confirmation text and the later copies into utprice2 and utprice5 read "0" rather
            // than an empty string.
            if (textBoxWorldFuturePrice2.Text == "")
            {
                textBoxWorldFuturePrice2.Text = "0";
            }
            if (textTriggerPrice2.Text == "")
            {
                textTriggerPrice2.Text = "0";
            }

            //---下單商品---//
            if(GLCHK.Checked)
            {
                // Confirmation runs only when GLCHK is checked. Otherwise validated input goes
                // straight to building the order.
                string OrderBorS;
                if(radioButtonBuyWorld.Checked)
                {
                    OrderBorS = " (買Buy) ";
                }else
                {
                    OrderBorS = " (賣Sell) ";
                }


                // For a limit buy the message reads 是否送出委託單 (買Buy) ？, then product and month, the
                // quantity with 口, 委託別:LMT and 委託價. The price follows, plus an apostrophe and the
                // fractional part when that box is visible, e.g. 112'16.
                string OrderConfirm = "";
                if (radioPriceMKT.Checked)
                {
                    OrderConfirm = "是否送出委託單" + OrderBorS + "？\n請注意！此筆為市價單！";
                }
                else
                {
                    OrderConfirm = "是否送出委託單" + OrderBorS + "？";
                }
                OrderConfirm = OrderConfirm+ "\n\n"+comboBoxWorldFutureName.Text+" " +comboBoxWorldFutureMonth.Text;
                OrderConfirm = OrderConfirm + "  " + textBoxWorldFutureQuantity.Text + " 口";
                if (radioPriceLMT.Checked)
                {
                    OrderConfirm += "\n\n委託別:LMT";
                    
                    OrderConfirm = OrderConfirm  + "\n\n委託價:" + textBoxWorldFuturePrice.Text ;
                    if (textBoxWorldFuturePrice2.Visible)
                    {
                        OrderConfirm = OrderConfirm + "'" + textBoxWorldFuturePrice2.Text;
                    }
                }else if (radioPriceMKT.Checked)
                {
                    OrderConfirm += "\n\n委託別:MKT";
                }
                else if (radioPriceSTP.Checked)
                {
                    OrderConfirm += "\n\n委託別:STP";
                    OrderConfirm += "\n\n委託價:停損(市價)";
                    OrderConfirm = OrderConfirm + "\n\n觸發價:" + textTriggerPrice.Text;
                    if (textTriggerPrice2.Visible)
                    {
                        OrderConfirm = OrderConfirm + "'" + textTriggerPrice2.Text;
                    }

                } else if (radioPriceSWL.Checked)
                {
                    OrderConfirm += "\n\n委託別:SWL";
                    // With label15 visible the SWL price is shown as 停損(限價) instead of the typed
                    // price. The trigger price is appended in both cases.
                    if (label15.Visible)
                    {
                        OrderConfirm += "\n\n委託價:停損(限價)";
                    }
                    else
                    {
                        OrderConfirm = OrderConfirm + "\n\n委託價:" + textBoxWorldFuturePrice.Text;
                        if (textBoxWorldFuturePrice2.Visible)
                        {
                            OrderConfirm = OrderConfirm + "'" + textBoxWorldFuturePrice2.Text;
                        }
                    }
                    OrderConfirm = OrderConfirm + "\n\n觸發價:" + textTriggerPrice.Text;
                    if (textTriggerPrice2.Visible)
                    {
                        OrderConfirm = OrderConfirm + "'" + textTriggerPrice2.Text;
                    }

                }

                // FormShow receives "B" or "S" for the trade side. A false result cancels the
                // order and restores the buttons.
                MsgForm f = new MsgForm(OrderConfirm);
                string sTradeDir;
                if (radioButtonBuyWorld.Checked)
                {
                    sTradeDir = "B";
                }
                else
                {
                    sTradeDir = "S";
                }
                bool x =f.FormShow(sTradeDir);
                if (x == false)
                {
                    buttonWorldFutureOrder.Text = "下單";
                    buttonWorldFutureOrder.Enabled = true;
                    fsButton13.Text = "下單";
                    fsButton13.Enabled = true;
                    return;
                }
            }
            // Only the Rensaren company builds and sends an order. For any other company the method
            // just falls through to restoring the buttons.
            if (AppSets.Company == AppSets.Companys.Rensaren)
            {
                // The PRF_CA_CN and PRF_CA_SUBJECT fields of this control are copied onto the
                // order before any other field.
                GLFutureOrder obj = new GLFutureOrder();
                obj.PRF_CA_CN = PRF_CA_CN;
                obj.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                string ms = "";
                // The millisecond is padded to three digits, so a value of 7 gives timestamps
                // ending in ".007" rather than ".7". All three timestamps share this one
                // millisecond value.
                ms = DateTime.Now.Millisecond.ToString();
                ms = ms.PadLeft(3, '0');
                String T1 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"."+ms;
                String T2 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + ms;
                String T3 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + ms;

                // The order goes to the GLProject processGLOrderAll page under msendURL. The query
                // carries mUK, the logged-in client's IP and the three timestamps as T01 to T03.
                obj.sendURL = msendURL + "/GLProject/processGLOrderAll.aspx?UK=" + mUK + "&ap=N&vip=" + ClientLogin.CurrentClientLogin.UserIP 
                    + "&app=MyOption&T01=" + T1 + "&T02=" + T2 + "&T03=" + T3;
                obj.command = "0";
                obj.actno = mACTNO;
                obj.actname = mUserName;
                obj.login = "bos";
                // ordtype is taken from the checked price radio, tested in the order LMT, MKT,
                // STP, SWL. The later price rules all branch on this string.
                if (radioPriceLMT.Checked)
                {
                    obj.ordtype = "LMT";
                }else if(radioPriceMKT.Checked)
                {
                    obj.ordtype = "MKT";
                }else if(radioPriceSTP.Checked)
                {
                    obj.ordtype = "STP";
                }else if (radioPriceSWL.Checked)
                {
                    obj.ordtype = "SWL";
                }
                // comno is the product combo text up to its first space, e.g. "TY xxx" gives "TY".
                // Text without a space is taken whole.
                string[] sTmp1 = comboBoxWorldFutureName.Text.Split(' ');
                obj.comno = sTmp1[0];
                obj.comym = comboBoxWorldFutureMonth.Text;
                obj.qty = textBoxWorldFutureQuantity.Text;
                if (radioButtonBuyWorld.Checked)
                {
                    obj.ps = "B";
                }
                else
                {
                    obj.ps = "S";
                }
                // cp and stkprice get the same fixed values on every order built here.
                obj.cp = "N";
                obj.stkprice = "0";
                obj.company = mCompany;
                // obj.T1 is formatted from gDT, not from the T1 timestamp built for the URL above.
                obj.T1 = gDT.ToString("yyyy/MM/dd HH:mm:ss");

                if (radioDayTradeY.Checked)
                {
                    obj.dtover = "Y";
                }
                else
                {
                    obj.dtover = "N";
                }

                string strminprc2 = "";
                // Getminprc2 returns a string for the selected product. It decides below whether
                // fractional text is copied, and it is sent as minprc2 and utprice6.
                strminprc2 = FuturecomymChk.Getminprc2(comboBoxWorldFutureName.Text);

                // MKT and STP orders send no typed price: utprice and utprice2 are both "0".
                if (obj.ordtype == "MKT" || obj.ordtype == "STP")
                {
                    obj.utprice = "0";
                    obj.utprice2 = "0";
                }
                else
                {
                    obj.utprice = textBoxWorldFuturePrice.Text;
                    obj.utprice2 = "0";
                    // For US, TY, FV and TU the fractional box is parsed as a decimal. Text that
                    // is not a number is rejected here and the buttons are restored.
                    decimal dPrice2;
                    if ((obj.comno == "US" || obj.comno == "TY" || obj.comno == "FV" || obj.comno == "TU")
                        && !decimal.TryParse(textBoxWorldFuturePrice2.Text, out dPrice2))
                    {
                        MessageBox.Show("所填入下單資訊不正確，請確認！",
                            "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxWorldFuturePrice2.Focus();
                        buttonWorldFutureOrder.Text = "下單";
                        buttonWorldFutureOrder.Enabled = true;
                        fsButton13.Text = "下單";
                        fsButton13.Enabled = true;
                        return;
                    }
                    // For US and TY, and likewise FV and TU, utprice2 is the fractional box passed
                    // through decimal, so "08" is sent as "8". For other products the fractional
                    // text is copied as typed only when strminprc2 is not "1". Otherwise utprice2
                    // stays "0".
                    if (obj.comno == "US" || obj.comno == "TY")
                    {
                        obj.utprice2 = Convert.ToString(Convert.ToDecimal(textBoxWorldFuturePrice2.Text) * 1);
                    }
                    else if (obj.comno == "FV" || obj.comno == "TU")
                    {
                        obj.utprice2 = Convert.ToString(Convert.ToDecimal(textBoxWorldFuturePrice2.Text) * 1);
                    }
                    else if (strminprc2 != "1")
                    {
                        obj.utprice2 = textBoxWorldFuturePrice2.Text;
                    }

                }


                    // For SWL, ComExhname returns a space-separated string whose second token is
                    // compared. When it is "TCE", utprice is replaced by the trigger price.
                    if (obj.ordtype == "SWL")
                    {
                        string strexh = ""; 
                        strexh = FuturecomymChk.ComExhname(comboBoxWorldFutureName.Text);
                        string[] sTmp2 = strexh.Split(' ');
                        if (sTmp2[1] == "TCE")
                        {
                            obj.utprice = textTriggerPrice.Text;
                        }
                    }

                    // utprice4 and utprice5 carry the trigger price and its fraction, but only for
                    // STP and SWL. Every other type sends "0" for both. The fraction follows the
                    // same product rules as utprice2.
                    obj.utprice4 = "0";
                    obj.utprice5 = "0";
                    if (obj.ordtype == "STP" || obj.ordtype == "SWL")
                    {
                        obj.utprice4 = textTriggerPrice.Text;
                        if (obj.comno == "US" || obj.comno == "TY")
                        {
                            obj.utprice5 = Convert.ToString(Convert.ToDecimal(textTriggerPrice2.Text) * 1);
                        }
                        else if (obj.comno == "FV" || obj.comno == "TU")
                        {
                            obj.utprice5 = Convert.ToString(Convert.ToDecimal(textTriggerPrice2.Text) * 1);
                        }
                        else if (strminprc2 != "1")
                        {
                            obj.utprice5 = textTriggerPrice2.Text;
                        }
                    }

                    // minprc2 and utprice6 both carry strminprc2, except for US, TY, FV and TU,
                    // where both are forced to "32".
                    obj.minprc2 = strminprc2;
                    obj.utprice6 = strminprc2;
                    if (obj.comno == "TY" || obj.comno == "US")
                    {
                        obj.minprc2 = "32";
                        obj.utprice6 = "32";
                    }
                    if (obj.comno == "FV" || obj.comno == "TU")
                    {
                        obj.minprc2 = "32";
                        obj.utprice6 = "32";
                    }
                // Operator gets the same fixed value as login.
                obj.Operator = "bos";
                try
                {
                    // When SendMessage throws, the message is written with WriteLogFile and the
                    // buttons are restored. No message box is shown, and execution continues to
                    // the common restore at the end.
                    obj.SendMessage();
                }
                catch (Exception e)
                {
                    buttonWorldFutureOrder.Text = "下單";
                    buttonWorldFutureOrder.Enabled = true;
                    fsButton13.Text = "下單";
                    fsButton13.Enabled = true;
                    WriteLogFile(e.Message);
                }
            }

            // Every path that reaches the end restores the buttons, including a successful send, a
            // logged failure and a non-Rensaren company.
            buttonWorldFutureOrder.Text = "下單";
            buttonWorldFutureOrder.Enabled = true;
            fsButton13.Text = "下單";
            fsButton13.Enabled = true;

        }

        /// <summary>
        /// The buttons are disabled and relabelled before the thread starts, so a second click
        /// cannot start another send while one is pending. thdTemp holds only the latest thread and
        /// is replaced on each click.
        /// </summary>
        private void buttonWorldFutureOrder_Click(object sender, EventArgs e)
        {
            buttonWorldFutureOrder.Text = "傳送";
            buttonWorldFutureOrder.Enabled = false;
            fsButton13.Text = "傳送";
            fsButton13.Enabled = false;
            // A new thread hands sendOrder to the UI thread, so the click handler returns at once.
            // OrderTimer starts alongside it.
            thdTemp = new Thread(sendOrder);
            thdTemp.Start();
            OrderTimer.Start();
        }
      
        /// <summary>
        /// Restyles the panel for the side chosen by radioButtonBuy, not radioButtonBuyWorld, which
        /// sendOrder reads. Checked gives buy colours with light coral backgrounds. Unchecked gives
        /// sell colours with light green backgrounds.
        /// </summary>
        private void radioButtonBuy_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonBuy.Checked)
            {
                radioButtonBuy.ForeColor = Colors.OrderBuyClickForeColor;
                radioButton1.ForeColor = Colors.OrderBuyClickForeColor;
                radioButton2.ForeColor = Colors.OrderBuyClickForeColor;
                radioButton4.ForeColor = Colors.OrderBuyClickForeColor;
                radioButtonSell.ForeColor = Colors.OrderBuyClickForeColor;
                labTaiwanFutureName.ForeColor = Colors.OrderBuyClickForeColor;
                labelTaiwanFutureMonth.ForeColor = Colors.OrderBuyClickForeColor;
                labelQuantity.ForeColor = Colors.OrderBuyClickForeColor;
                labelPrice.ForeColor = Colors.OrderBuyClickForeColor;
                checkBoxTaiwanFutureMarketPrice.ForeColor = Colors.OrderBuyClickForeColor;
                labComShow.ForeColor = Colors.OrderBuyClickForeColor;
              
                // The image list follows the language culture. For any culture other than zh-tw
                // and en-us the label keeps its previous ImageList, but the index, size and
                // location below still change.
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label18.ImageList = imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label18.ImageList = imageList3;
                }
                // On the buy side label18 gets the larger 58x58 image and label19 the 45x45 one.
                // The sell branch swaps these sizes and shifts both positions.
                label18.ImageIndex = 1;
                label18.Size = new Size(58, 58);
                label18.Location = new Point(6, 48);

                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label19.ImageList = imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label19.ImageList = imageList4;
                }
                label19.ImageIndex = 2;
                label19.Size = new Size(45, 45);
                label19.Location = new Point(12, 110);


                // The same set of labels, check boxes, panels and buttons is recoloured in both
                // branches. A control added to one branch must also go in the other, or it keeps
                // the previous side's colour.
                labelQuantity.BackColor = Color.LightCoral;
                labTaiwanFutureName.BackColor = Color.LightCoral;
                labelTaiwanFutureMonth.BackColor = Color.LightCoral;
                labelPrice.BackColor = Color.LightCoral;
                TIMBack.BackColor = Color.LightCoral;
                labComShow.BackColor = Color.LightCoral;
                checkBoxTaiwanFutureMarketPrice.BackColor = Color.LightCoral;
                FCHK.BackColor = Color.LightCoral;
                FCHK_Enter.BackColor = Color.LightCoral;
                checkBox4.BackColor = Color.LightCoral;
                fsButton1.BackColor = Color.LightCoral;
                fsButton2.BackColor = Color.LightCoral;
                fsButton3.BackColor = Color.LightCoral;
                fsButton4.BackColor = Color.LightCoral;
                fsButton5.BackColor = Color.LightCoral;

                // fsButton1 is highlighted in IndianRed and fsButton2 greyed for buy. The sell
                // branch greys fsButton1 and highlights fsButton2 in YellowGreen.
                fsButton1.ThemeColor = Color.IndianRed;
                fsButton2.ThemeColor = Color.DarkGray;
                label40.ForeColor = Colors.OrderBuyClickForeColor;
                label40.BackColor = Color.LightCoral;
                label41.ForeColor = Colors.OrderBuyClickForeColor;
                label41.BackColor = Color.LightCoral;
                panel9.BackColor = Color.LightCoral;
                panel10.BackColor = Color.LightCoral;
                TIMDtY.ForeColor = Colors.OrderBuyClickForeColor;
                TIMDtY.BackColor = Color.LightCoral;
                TIMDtN.ForeColor = Colors.OrderBuyClickForeColor;
                TIMDtN.BackColor = Color.LightCoral;
                checkBox2.BackColor = Color.LightCoral;
                label43.BackColor = Color.LightCoral;
                label44.BackColor = Color.LightCoral;
                // label43 and label44 show the two legs of a spread. A buy shows 賣近 in the sell
                // colour and 買遠 in the buy colour. The sell branch reverses both text and colours.
                label43.ForeColor = Colors.OrderSellClickForeColor;
                label44.ForeColor = Colors.OrderBuyClickForeColor;

                label43.Text = "賣近";
                label44.Text = "買遠";
                
                label22.ForeColor = Colors.OrderBuyClickForeColor;
                label22.BackColor = Color.LightCoral;
            }
            else
            {
                // The sell branch mirrors the buy branch control for control, using
                // OrderSellClickForeColor for text.
                radioButtonBuy.ForeColor = Colors.OrderSellClickForeColor;
                radioButtonSell.ForeColor = Colors.OrderSellClickForeColor;
                radioButton1.ForeColor = Colors.OrderSellClickForeColor;
                radioButton2.ForeColor = Colors.OrderSellClickForeColor;
                radioButton4.ForeColor = Colors.OrderSellClickForeColor;
                labTaiwanFutureName.ForeColor = Colors.OrderSellClickForeColor;
                labelTaiwanFutureMonth.ForeColor = Colors.OrderSellClickForeColor;
                labelQuantity.ForeColor = Colors.OrderSellClickForeColor;
                labelPrice.ForeColor = Colors.OrderSellClickForeColor;
                checkBoxTaiwanFutureMarketPrice.ForeColor = Colors.OrderSellClickForeColor;
                labComShow.ForeColor = Colors.OrderSellClickForeColor;
   
                // label18 takes the smaller image list on the sell side, so it becomes the 45x45
                // image set below.
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label18.ImageList = imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label18.ImageList = imageList4;
                }
                label18.ImageIndex = 0;
                label18.Size = new Size (45,45);
                label18.Location = new Point(12, 56);

                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label19.ImageList = imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label19.ImageList = imageList3;
                }
                // label19 uses index 3 here against index 2 on the buy side, together with the
                // larger image list, so the sell marker is the one enlarged.
                label19.ImageIndex = 3;
                label19.Size = new Size(58, 58);
                label19.Location = new Point(6, 106);


                labelQuantity.BackColor = Color.LightGreen;
                labTaiwanFutureName.BackColor = Color.LightGreen;
                labelTaiwanFutureMonth.BackColor = Color.LightGreen;
                labelPrice.BackColor = Color.LightGreen;
                TIMBack.BackColor = Color.LightGreen;
                labComShow.BackColor = Color.LightGreen;
                checkBoxTaiwanFutureMarketPrice.BackColor = Color.LightGreen;
                FCHK.BackColor = Color.LightGreen;
                FCHK_Enter.BackColor = Color.LightGreen;
                checkBox4.BackColor = Color.LightGreen;
                fsButton1.BackColor = Color.LightGreen;
                fsButton2.BackColor = Color.LightGreen;
                fsButton3.BackColor = Color.LightGreen;
                fsButton4.BackColor = Color.LightGreen;
                fsButton5.BackColor = Color.LightGreen;

                // The theme colours swap relative to the buy branch so that the button for the
                // current side is highlighted.
                fsButton1.ThemeColor = Color.DarkGray;
                fsButton2.ThemeColor = Color.YellowGreen;
                label40.ForeColor = Colors.OrderSellClickForeColor;
                label40.BackColor = Color.LightGreen;
                label41.ForeColor = Colors.OrderSellClickForeColor;
                label41.BackColor = Color.LightGreen;
                panel9.BackColor = Color.LightGreen;
                panel10.BackColor = Color.LightGreen;
                TIMDtY.ForeColor = Colors.OrderSellClickForeColor;
                TIMDtY.BackColor = Color.LightGreen;
                TIMDtN.ForeColor = Colors.OrderSellClickForeColor;
                TIMDtN.BackColor = Color.LightGreen;
                checkBox2.BackColor = Color.LightGreen;
                label43.BackColor = Color.LightGreen;
                label44.BackColor = Color.LightGreen;
                label43.ForeColor = Colors.OrderBuyClickForeColor;
                label44.ForeColor = Colors.OrderSellClickForeColor;
                // The spread legs are relabelled 買近 and 賣遠, the reverse of the buy-side labels.
                label43.Text = "買近";
                label44.Text = "賣遠";
                
                // label22 follows the same text and background colours as the other side-dependent
                // labels.
                label22.ForeColor = Colors.OrderSellClickForeColor;
                label22.BackColor = Color.LightGreen;
            }
        }
    }
}
