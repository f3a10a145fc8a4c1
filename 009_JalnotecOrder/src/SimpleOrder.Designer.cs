using System;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.UI;
using Jalnotec.Common;
using Jalnotec.Messages;
using Jalnotec.Client;

namespace Jalnotec.Order
{
	/// <summary>
	/// SimpleOrder 的摘要描述。
	/// </summary>
	public partial class SimpleOrder : System.Windows.Forms.UserControl
	{
		#region code






		private void buttonOptionOrder_Click(object sender, EventArgs e) {
            
            buttonOptionOrder.Text = "送出中...";
            buttonOptionOrder.Enabled = false;

            fsButton8.Text = "送出中...";
            fsButton8.Enabled = false;
            thdTemp = new System.Threading.Thread(sendOrderOPT);
            thdTemp.Start();
            this.OrderTimer.Start();
            
 
			return;		
		}


		private void checkBoxOptionMarketPrice_CheckedChanged(object sender, EventArgs e) {
			if (checkBoxOptionMarketPrice.Checked == true) {
				textBoxOptionPrice.Enabled = false;
			}
			else {
				textBoxOptionPrice.Enabled = true;
			}

			return;
		}

        private void sendOrder()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(sendOrder));
                return;
            }
            bool rtn;
            rtn = UserLvlCheck();
            if (!rtn)
            {
                this.buttonWorldFutureOrder.Text = "下單";
                this.buttonWorldFutureOrder.Enabled = true;
                this.fsButton13.Text = "下單";
                this.fsButton13.Enabled = true;
                return;
            }

            if (this.textBoxWorldFutureQuantity.Text == "" ||
                this.comboBoxWorldFutureName.Text == "" ||
                this.comboBoxWorldFutureMonth.Text == "" ||
                this.lblBoxWorldFutureName.Text == "")
            {
                string v = "所填入下單資訊不正確，請確認！";
                string vv = "輸入錯誤";

                MessageBox.Show(v, vv, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textBoxWorldFutureQuantity.Focus();
                buttonWorldFutureOrder.Text = "下單";
                buttonWorldFutureOrder.Enabled = true;
                fsButton13.Text = "下單";
                fsButton13.Enabled = true;
                return;
            }

            if (this.radioPriceSWL.Checked && this.textBoxWorldFuturePrice.Visible == true && this.textBoxWorldFuturePrice.Text == "") {
                string v = "所填入下單資訊不正確(價格空值)，請確認！";
                string vv = "輸入錯誤";

                MessageBox.Show(v, vv, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textBoxWorldFuturePrice.Focus();
                buttonWorldFutureOrder.Text = "下單";
                buttonWorldFutureOrder.Enabled = true;
                fsButton13.Text = "下單";
                fsButton13.Enabled = true;
                return;
            }

            if (textTriggerPrice.Visible && this.textTriggerPrice.Text == "")
            {
                string v = "所填入下單資訊不正確，請確認！";
                string vv = "輸入錯誤";

                MessageBox.Show(v, vv, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textTriggerPrice.Focus();
                buttonWorldFutureOrder.Text = "下單";
                buttonWorldFutureOrder.Enabled = true;
                fsButton13.Text = "下單";
                fsButton13.Enabled = true;
                return;
            }

            if (this.radioPriceLMT.Checked && this.textBoxWorldFuturePrice.Text == "")
            {
                string v = "所填入下單資訊不正確，請確認！";
                string vv = "輸入錯誤";

                MessageBox.Show(v, vv, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.textBoxWorldFuturePrice.Focus();
                buttonWorldFutureOrder.Text = "下單";
                buttonWorldFutureOrder.Enabled = true;
                fsButton13.Text = "下單";
                fsButton13.Enabled = true;
                return;
            }
            if (this.textBoxWorldFuturePrice2.Text == "")
            {
                this.textBoxWorldFuturePrice2.Text = "0";
            }
            if (textTriggerPrice2.Text == "")
            {
                this.textTriggerPrice2.Text = "0";
            }
            if (GLCHK.Checked)
            {
                
                string orderbs;
                if (radioButtonBuyWorld.Checked == true)
                {
                    orderbs = " (買Buy) ";
                }
                else
                {
                    orderbs = " (賣Sell) ";
                }

                string LimtMKT = "";
                if (this.radioPriceMKT.Checked == true)
                {
                    LimtMKT = "是否送出委託單" + orderbs + "？\n請注意！此筆為市價單！";
                }
                else
                {
                    LimtMKT = "是否送出委託單" + orderbs + "？";
                }
                LimtMKT = LimtMKT + "\n\n" + this.comboBoxWorldFutureName.Text + " " + this.comboBoxWorldFutureMonth.Text;
                LimtMKT = LimtMKT + "  " + this.textBoxWorldFutureQuantity.Text + " 口";
                //Limt
                if (this.radioPriceLMT.Checked == true)
                {
                    LimtMKT = LimtMKT + "\n\n委託別:LMT";
                    LimtMKT = LimtMKT + "\n\n委託價:" + this.textBoxWorldFuturePrice.Text;
                    if (this.textBoxWorldFuturePrice2.Visible)
                    {
                        LimtMKT = LimtMKT + "'" + this.textBoxWorldFuturePrice2.Text;
                    }
                }
                    //市價
                else if (this.radioPriceMKT.Checked == true)
                {
                    LimtMKT = LimtMKT + "\n\n委託別:MKT";
                }
                    //停損(市價)
                else if (this.radioPriceSTP.Checked == true)
                {
                    LimtMKT += "\n\n委託別:STP";
                    LimtMKT += "\n\n委託價:停損(市價)";
                    LimtMKT = LimtMKT + "\n\n觸發價:" + this.textTriggerPrice.Text;
                    if (textTriggerPrice2.Visible)
                    {
                        LimtMKT = LimtMKT + "'" + this.textTriggerPrice2.Text;
                    }
                }
                //停損
                else if (this.radioPriceSWL.Checked == true)
                {
                    LimtMKT += "\n\n委託別:SWL";
                    if (label15.Visible)
                    {
                        LimtMKT += "\n\n委託價:停損(限價)";
                    }
                    else
                    {
                        LimtMKT = LimtMKT + "\n\n委託價:" + this.textBoxWorldFuturePrice.Text;
                        if (this.textBoxWorldFuturePrice2.Visible)
                        {
                            LimtMKT = LimtMKT + "'" + this.textBoxWorldFuturePrice2.Text;
                        }
                    }
                    LimtMKT = LimtMKT + "\n\n觸發價:" + this.textTriggerPrice.Text;
                    if (textTriggerPrice2.Visible)
                    {
                        LimtMKT = LimtMKT + "'" + this.textTriggerPrice2.Text;
                    }
                }

                MsgForm MyMsgForm = new MsgForm(LimtMKT);
                string feeCol;
                if (radioButtonBuyWorld.Checked == true)
                {
                    feeCol = "B".ToString();
                }
                else
                {
                    feeCol = "S".ToString();
                }
                bool boolok = MyMsgForm.FormShow(feeCol);
                if (boolok == false)
                {
                    this.buttonWorldFutureOrder.Text = "下單";
                    this.buttonWorldFutureOrder.Enabled = true;
                    this.fsButton13.Text = "下單";
                    this.fsButton13.Enabled = true;
                    return;
                }
            }

            if (AppSets.Company == AppSets.Companys.Nornera)
            {
                GLFutureOrder goo = new GLFutureOrder();
                goo.PRF_CA_CN = this.PRF_CA_CN;
                goo.PRF_CA_SUBJECT = this.PRF_CA_SUBJECT;

                string xs = "";
                xs = DateTime.Now.Millisecond.ToString();
                xs = xs.PadLeft(3, '0');

                string T01 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + xs;
                string T02 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + xs;
                string T03 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "." + xs;
                goo.sendURL = this.msendURL + "/GLProject/processGLOrderAll.aspx?UK=" + this.mUK + "&ap=N&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&app=MyOption" + "&T01=" + T01 + "&T02=" + T02 + "&T03=" + T03;



                goo.command = "0";

                goo.actno = this.mACTNO;
                goo.actname = this.mUserName;
                goo.login = "bos";

                if (radioPriceLMT.Checked == true)
                {
                    goo.ordtype = "LMT";
                }
                else if (radioPriceMKT.Checked == true)
                {
                    goo.ordtype = "MKT";
                }
                else if (radioPriceSTP.Checked == true)
                {
                    goo.ordtype = "STP";
                }
                else if (radioPriceSWL.Checked == true)
                {
                    goo.ordtype = "SWL";
                }

                string[] tempComboArr = comboBoxWorldFutureName.Text.Split(' ');
                goo.comno = tempComboArr[0];
                goo.comym = this.comboBoxWorldFutureMonth.Text;
                goo.qty = this.textBoxWorldFutureQuantity.Text;
                if (this.radioButtonBuyWorld.Checked == true)
                {
                    goo.ps = "B";
                }
                else
                {
                    goo.ps = "S";
                }
                goo.cp = "N";
                goo.stkprice = "0";

                goo.company = this.mCompany;

                goo.T1 = gDT.ToString("yyyy/MM/dd HH:mm:ss");
                if (this.radioDayTradeY.Checked == true)
                {
                    goo.dtover = "Y";
                }
                else
                {
                    goo.dtover = "N";
                }

                try
                {
                string sComexg = "";
                sComexg = this.FuturecomymChk.Getminprc2(this.comboBoxWorldFutureName.Text);

                if (goo.ordtype == "MKT" || goo.ordtype == "STP")
                {
                    goo.utprice = "0";
                    goo.utprice2 = "0";
                }
                else
                {
                    goo.utprice = this.textBoxWorldFuturePrice.Text;
                    goo.utprice2 = "0";
                    if (goo.comno == "US" || goo.comno == "TY")
                    {
                        goo.utprice2 = Convert.ToString(Convert.ToDecimal(this.textBoxWorldFuturePrice2.Text) * 1);
                    }
                    else if (goo.comno == "FV" || goo.comno == "TU")
                    {
                        goo.utprice2 = Convert.ToString(Convert.ToDecimal(this.textBoxWorldFuturePrice2.Text) * 1);
                    }
                    else if (sComexg != "1")
                    {
                        goo.utprice2 = this.textBoxWorldFuturePrice2.Text;
                    }
                }

                //停損門檻表
                if (goo.ordtype == "SWL")
                {
                    string GetComEhnm = "";
                    GetComEhnm = this.FuturecomymChk.ComExhname(this.comboBoxWorldFutureName.Text);
                    string[] Arr = GetComEhnm.Split(' ');
                    if (Arr[1] == "TCE")
                    {
                        goo.utprice = this.textTriggerPrice.Text;
                    }
                }
                
                goo.utprice4 = "0";
                goo.utprice5 = "0";
                if (goo.ordtype == "STP" || goo.ordtype == "SWL")
                {
                    goo.utprice4 = this.textTriggerPrice.Text;
                    if (goo.comno == "US" || goo.comno == "TY")
                    {
                        goo.utprice5 = Convert.ToString(Convert.ToDecimal(this.textTriggerPrice2.Text) * 1);
                    }
                    else if (goo.comno == "FV" || goo.comno == "TU")
                    {
                        goo.utprice5 = Convert.ToString(Convert.ToDecimal(this.textTriggerPrice2.Text) * 1);
                    }
                    else if (sComexg != "1")
                    {
                        goo.utprice5 = this.textTriggerPrice2.Text;
                    }
                }


                goo.minprc2 = sComexg;
                goo.utprice6 = sComexg;
                if (goo.comno == "TY" || goo.comno == "US")
                {
                    goo.minprc2 = "32";
                    goo.utprice6 = "32";
                }
                else if (goo.comno == "FV" || goo.comno == "TU")
                {
                    goo.minprc2 = "32";
                    goo.utprice6 = "32";
                }
                

                goo.Operator = "bos";
                

                    goo.SendMessage();
                    if (goo.rtn == "1")
                    {

                    }
                    else
                    {
                        MessageBox.Show("委託送出失敗，請確認！", "下單失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception err)
                {
                    this.buttonWorldFutureOrder.Text = "下單";
                    this.buttonWorldFutureOrder.Enabled = true;
                    this.fsButton13.Text = "下單";
                    this.fsButton13.Enabled = true;
                    this.WriteLogFile(err.Message);
                    MessageBox.Show("委託送出失敗，請確認！", "下單失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            this.buttonWorldFutureOrder.Text = "下單";
            this.buttonWorldFutureOrder.Enabled = true;
            this.fsButton13.Text = "下單";
            this.fsButton13.Enabled = true;
            return;
        }

        private void buttonWorldFutureOrder_Click(object sender, EventArgs e)
        {
            
            buttonWorldFutureOrder.Text = "送出中...";
            buttonWorldFutureOrder.Enabled = false;

            fsButton13.Text = "送出中...";
            fsButton13.Enabled = false;
            thdTemp = new System.Threading.Thread(sendOrder);
            thdTemp.Start();
            this.OrderTimer.Start();
            

            return;
        }

        private void radioButtonBuy_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonBuy.Checked == true)
            {
                
                comList.ForeColor = Colors.OrderBuyClickForeColor;
                comList2.ForeColor = Colors.OrderBuyClickForeColor;
                radioButtonBuy.ForeColor = Colors.OrderBuyClickForeColor;
                radioButtonSell.ForeColor = Colors.OrderBuyClickForeColor;
                labTaiwanFutureName.ForeColor = Colors.OrderBuyClickForeColor;
                labelTaiwanFutureMonth.ForeColor = Colors.OrderBuyClickForeColor;
                labelQuantity.ForeColor = Colors.OrderBuyClickForeColor;
                labelPrice.ForeColor = Colors.OrderBuyClickForeColor;
                checkBoxTaiwanFutureMarketPrice.ForeColor = Colors.OrderBuyClickForeColor;
                labComShow.ForeColor = Colors.OrderBuyClickForeColor;
                label22.ForeColor = Colors.OrderBuyClickForeColor;
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    this.label18.ImageList = this.imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    this.label18.ImageList = this.imageList3;
                }
                this.label18.ImageIndex = 1;
                this.label18.Size = new System.Drawing.Size(58, 58);
                this.label18.Location = new System.Drawing.Point(6, 48);
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    this.label19.ImageList = this.imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    this.label19.ImageList = this.imageList4;
                }
                this.label19.ImageIndex = 2;
                this.label19.Size = new System.Drawing.Size(45, 45);
                this.label19.Location = new System.Drawing.Point(12, 110);

                this.labelQuantity.BackColor = Color.LightCoral;
                this.labTaiwanFutureName.BackColor = Color.LightCoral;
                this.labelTaiwanFutureMonth.BackColor = Color.LightCoral;
                this.labelPrice.BackColor = Color.LightCoral;
                this.label22.BackColor = Color.LightCoral;
                this.TIMBack.BackColor = Color.LightCoral;
                this.labComShow.BackColor = Color.LightCoral;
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

                //選項1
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
                label43.BackColor = Color.LightCoral;
                label44.BackColor = Color.LightCoral;
                label43.ForeColor = Colors.OrderSellClickForeColor;
                label44.ForeColor = Colors.OrderBuyClickForeColor;


                label43.Text = "賣近";
                label44.Text = "買遠";

            }
            else
            {

                comList.ForeColor = Colors.OrderSellClickForeColor;
                comList2.ForeColor = Colors.OrderSellClickForeColor;
                radioButtonBuy.ForeColor = Colors.OrderSellClickForeColor;
                radioButtonSell.ForeColor = Colors.OrderSellClickForeColor;
                labTaiwanFutureName.ForeColor = Colors.OrderSellClickForeColor;
                labelTaiwanFutureMonth.ForeColor = Colors.OrderSellClickForeColor;
                labelQuantity.ForeColor = Colors.OrderSellClickForeColor;
                labelPrice.ForeColor = Colors.OrderSellClickForeColor;
                checkBoxTaiwanFutureMarketPrice.ForeColor = Colors.OrderSellClickForeColor;
                labComShow.ForeColor = Colors.OrderSellClickForeColor;
                label22.ForeColor = Colors.OrderSellClickForeColor;
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    this.label18.ImageList = this.imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    this.label18.ImageList = this.imageList4;
                }
                this.label18.ImageIndex = 0;
                this.label18.Size = new System.Drawing.Size(45, 45);
                this.label18.Location = new System.Drawing.Point(12, 56);
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    this.label19.ImageList = this.imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    this.label19.ImageList = this.imageList3;
                }
                this.label19.ImageIndex = 3;
                this.label19.Size = new System.Drawing.Size(58, 58);
                this.label19.Location = new System.Drawing.Point(6, 106);

                this.labelQuantity.BackColor = Color.LightGreen;
                this.labTaiwanFutureName.BackColor = Color.LightGreen;
                this.labelTaiwanFutureMonth.BackColor = Color.LightGreen;
                this.labelPrice.BackColor = Color.LightGreen;
                this.label22.BackColor = Color.LightGreen;
                this.TIMBack.BackColor = Color.LightGreen;
                this.labComShow.BackColor = Color.LightGreen;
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
                //選項2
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
            return;
        }
    }

	#endregion

}
