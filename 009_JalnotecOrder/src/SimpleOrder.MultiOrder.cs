/*
 * Handles the multi-order side of the SimpleOrder control: it applies the color scheme, checks
 * entry boxes when focus leaves them, and turns the Taiwan futures, options and world futures
 * panels into rows of the shared GLMutiOrder table. A submit click runs UserLvlCheck, then the
 * required-field checks for its panel, then the matching row builder, and finally raises
 * CallGLOverReportWindow("GL") if a handler is attached. The row builders read form controls plus
 * the shared mACTNO and mCompany fields. The rights check reads mActRight. Each row gets a
 * time-stamped index whose prefix names its panel. Helpers write a daily log file and keep three
 * broadcast checkboxes in step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using FSCAPIATLLib;
using Jalnotec;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.UI;
using Jalnotec.Client;

using SourceLibrary;
namespace Jalnotec.Order
{
    public partial class SimpleOrder : System.Windows.Forms.UserControl
    {

            #region Set Color

            /// <summary>
            /// SetupColors the color.設定顏色
            /// </summary>
            private void SetupColors()
            {
                // Every color comes from the static Colors settings, applied in this order:
                // account box, Taiwan futures controls, option controls, world futures controls,
                // and last the grid header model. Rerunning this method overwrites each
                // assignment, so it is safe to call again after the palette changes.
                comboBoxAccount.BackColor = Colors.OrderActnoTextBackColor;
                comboBoxAccount.ForeColor = Colors.OrderActnoTextForeColor;

                #region Taiwan Future

                //Taiwan Future Normal
                btnOrder.BackColor = Colors.OrderButtonSendBackColor1;
                btnOrder.ForeColor = Colors.OrderButtonSendForeColor1;
                //Taiwan Future Reset
                btnReset.BackColor = Colors.OrderButtonResetBackColor1;
                btnReset.ForeColor = Colors.OrderButtonResetForeColor1;

                //Taiwan Future Quantity TextBox
                textBoxTaiwanFutureQuantity.BackColor = Colors.OrderQtyTextBackColor;
                textBoxTaiwanFutureQuantity.ForeColor = Colors.OrderQtyTextForeColor;

                //Taiwan Future Name Combox
                comboBoxTaiwanFutureName.BackColor = Colors.OrderComnoTextBackColor;
                comboBoxTaiwanFutureName.ForeColor = Colors.OrderComnoTextForeColor;
                //Taiwan Future Month Combox
                comboBoxTaiwanFutureMonth.BackColor = Colors.OrderComymTextBackColor;
                comboBoxTaiwanFutureMonth.ForeColor = Colors.OrderComymTextForeColor;

                //Taiwan Future Price TextBox
                textBoxTaiwanFuturePrice.BackColor = Colors.OrderPriceTextBackColor;
                textBoxTaiwanFuturePrice.ForeColor = Colors.OrderPriceTextForeColor;


                #endregion

                #region Option

                //Option Normal

                buttonOptionOrder.BackColor = Colors.OrderButtonSendBackColor2;
                buttonOptionOrder.ForeColor = Colors.OrderButtonSendForeColor2;

                //Option Reset

                button2.BackColor = Colors.OrderButtonResetBackColor2;
                button2.ForeColor = Colors.OrderButtonResetForeColor2;

                //Option Future Quantity TextBox

                textBoxOptionQuantity.BackColor = Colors.OrderOPQtyTextBackColor;
                textBoxOptionQuantity.ForeColor = Colors.OrderOPQtyTextForeColor;

                //Option Future Name Combox

                comboBoxOptionName.BackColor = Colors.OrderOPComnoTextBackColor;
                comboBoxOptionName.ForeColor = Colors.OrderOPComnoTextForeColor;

                //Option Future Month Combox
                
                txtBoxOptionMonth1.BackColor = Colors.OrderOPComymTextBackColor;
                txtBoxOptionMonth1.ForeColor = Colors.OrderOPComymTextForeColor;

                // The second month box uses the same color pair as the first, so both legs of a
                // two-leg option entry look alike.
                txtBoxOptionMonth2.BackColor = Colors.OrderOPComymTextBackColor;
                txtBoxOptionMonth2.ForeColor = Colors.OrderOPComymTextForeColor;

                //Option Future StrikePrice Combox
               

                comboBoxStrikePrice1.BackColor = Colors.OrderOPSTKTextBackColor;
                comboBoxStrikePrice1.ForeColor = Colors.OrderOPSTKTextForeColor;
                comboBoxStrikePrice2.BackColor = Colors.OrderOPSTKTextBackColor;
                comboBoxStrikePrice2.ForeColor = Colors.OrderOPSTKTextForeColor;


                //Option Future Price TextBox

                textBoxOptionPrice.BackColor = Colors.OrderOPPriceTextBackColor;
                textBoxOptionPrice.ForeColor = Colors.OrderOPPriceTextForeColor;

                //Option Future OrderMode ComboBox

                comboBoxOrderMode.BackColor = Colors.OrderOPRuleTextBackColor;
                comboBoxOrderMode.ForeColor = Colors.OrderOPRuleTextForeColor;

                //Option Muti

                checkBoxOptionMin.ForeColor = Colors.OrderOPMutiTextForeColor;
                // Unlike the checkbox next to it, label25 gets both a fore and a back color.
                label25.ForeColor = Colors.OrderOPMutiTextForeColor;
                label25.BackColor = Colors.OrderOPMutiTextBackColor;



                //Option SpreadType
                comboBoxSpreadType.BackColor = Colors.OrderOPSTypeTextBackColor;
                comboBoxSpreadType.ForeColor = Colors.OrderOPSTypeTextForeColor;

                #endregion

                #region World Future

                //World Future Normal

                buttonWorldFutureOrder.BackColor = Colors.OrderButtonSendBackColor3;
                buttonWorldFutureOrder.ForeColor = Colors.OrderButtonSendForeColor3;
                                
                //World Future Reset

                button1.BackColor = Colors.OrderButtonResetBackColor3;
                button1.ForeColor = Colors.OrderButtonResetForeColor3;


                //World Future Name Label

                lblBoxWorldFutureName.ForeColor = Colors.OrderGLComnameLabelForeColor;
                //World Future Quantity TextBox

                textBoxWorldFutureQuantity.BackColor = Colors.OrderGLQtyTextBackColor;
                textBoxWorldFutureQuantity.ForeColor = Colors.OrderGLQtyTextForeColor;

               

                //World Future Name Combox

                comboBoxWorldFutureName.BackColor = Colors.OrderGLComnoTextBackColor;
                comboBoxWorldFutureName.ForeColor = Colors.OrderGLComnoTextForeColor;

                //World Future Month Combox
                comboBoxWorldFutureMonth.BackColor = Colors.OrderGLComymTextBackColor;
                comboBoxWorldFutureMonth.ForeColor = Colors.OrderGLComymTextForeColor;

                //World Future Price TextBox
                textBoxWorldFuturePrice.BackColor = Colors.OrderGLPriceTextBackColor;
                textBoxWorldFuturePrice.ForeColor = Colors.OrderGLPriceTextForeColor;

                // The fraction boxes for price and trigger price share the colors of their
                // whole-number boxes.
                textBoxWorldFuturePrice2.BackColor = Colors.OrderGLPriceTextBackColor;
                textBoxWorldFuturePrice2.ForeColor = Colors.OrderGLPriceTextForeColor;


               
                //World Future TriggerPrice TextBox

                textTriggerPrice.BackColor = Colors.OrderGLTPriceTextBackColor;
                textTriggerPrice.ForeColor = Colors.OrderGLTPriceTextForeColor;

                textTriggerPrice2.BackColor = Colors.OrderGLTPriceTextBackColor;
                textTriggerPrice2.ForeColor = Colors.OrderGLTPriceTextForeColor;



                #endregion

                // A new header model is built on every call instead of recoloring the old one.
                // grid1.InvalidateCells then forces the existing cells to redraw.
                modelColHeader = new SourceGrid2.VisualModels.Header(false);
                modelColHeader.TextAlignment = SourceLibrary.Drawing.ContentAlignment.TopCenter;
                modelColHeader.BackColor = Colors.ReplyNewCaptionBackColor;
                modelColHeader.ForeColor = Colors.ReplyNewCaptionForeColor;
                modelColHeader.HeaderShadowColor = Colors.ReplyNewCaptionBackColor;
                grid1.InvalidateCells();
            }

        #endregion Set Color

        
       

        

        #region ChangeDisplayColors
        /// <summary>
        /// Changes the display colors.改變顯示的顏色
        /// </summary>
        public void ChangeDisplayColors()
        {
            // Public entry point for a color refresh; all the work is done by SetupColors.
            SetupColors();
        }

        #endregion ChangeDisplayColors

        




        #region 多筆下單

        #region 台指

        private void FutureMutiOrder()
        {
            // Builds one row from the Taiwan futures panel without checking anything; every field
            // is copied as the user typed it.
            DataRow dr = this.GLMutiOrder.NewRow();
            dr["comno"] = this.comboBoxTaiwanFutureName.Text;
            dr["comym"] = this.comboBoxTaiwanFutureMonth.Text;
            // If neither buy nor sell is checked, the ps column is left at the new row's default.
            if (this.radioButtonBuy.Checked)
            {
                dr["ps"] = "買";
            }
            else if (this.radioButtonSell.Checked)
            {
                dr["ps"] = "賣";
            }
            dr["price"] = this.textBoxTaiwanFuturePrice.Text;
            dr["qty"] = this.textBoxTaiwanFutureQuantity.Text;
            // The market checkbox picks MKT, otherwise LMT; the price text is copied either way.
            if (this.checkBoxTaiwanFutureMarketPrice.Checked)
            {
                dr["typ"] = "MKT";
            }
            else
            {
                dr["typ"] = "LMT";
            }
            dr["send"] = "送單";
            dr["del"] = "移除";

            #region 當沖洗價
            // The dt column is built in two steps: first Y or N from the day-trade radios, then a
            // digit for the order mode is appended (DAY adds 0, IOC adds 2, FOK adds 1). For
            // example, Y with IOC gives "Y2". A mode text other than these three adds nothing.
            if (this.TIMDtY.Checked)
            {
                dr["dt"] = "Y";
            }
            else if (this.TIMDtN.Checked)
            {
                dr["dt"] = "N";
            }

            switch (TIMOrderMode.Text)
            {
                case "DAY":
                    dr["dt"] += "0";
                    break;
                case "IOC":
                    dr["dt"] += "2";
                    break;
                case "FOK":
                    dr["dt"] += "1";
                    break;
            }

            #endregion

            #region 委託編號
            // The index is the prefix, then the time as HH:mm:ss, then a dot and the milliseconds
            // padded to three digits. For example, 09:05:07 and 42 ms give "TIM09:05:07.042".
            string TmpIndex = "";
            DateTime Now;
            Now = DateTime.Now;
            TmpIndex = Now.Millisecond.ToString();
            TmpIndex = TmpIndex.PadLeft(3, '0');
            dr["index"] = "TIM" + DateTime.Now.ToString("HH:mm:ss") + "." + TmpIndex;
            #endregion


            // Account and company columns are filled only when AppSets.Company equals this one
            // Companys value; otherwise those columns are left untouched.
            if (AppSets.Company == AppSets.Companys.豐銳)
            {
                dr["actno"] = mACTNO;
                dr["cno"] = mCompany;
            }

            dr["select"] = "＊";

            // BeginLoadData turns off notifications, index upkeep and constraints while the row is
            // added, and EndLoadData turns them back on.
            GLMutiOrder.BeginLoadData();
            GLMutiOrder.Rows.Add(dr);
            GLMutiOrder.EndLoadData();
        }

        #endregion

        #region 外匯MutiLeave

        private void textBoxTaiwanFutureQuantity_Leave(object sender, System.EventArgs e)
        {
            // An empty box is allowed. Otherwise int.Parse only checks that the text is a whole
            // number in int range. On failure the error is shown, the box is cleared and focus
            // goes back to it, so bad text cannot stay.
            if (textBoxTaiwanFutureQuantity.Text != "")
            {
                try
                {
                    int.Parse(textBoxTaiwanFutureQuantity.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxTaiwanFutureQuantity.Text = "";
                    textBoxTaiwanFutureQuantity.Focus();
                }
            }
        }

        #endregion

        #region 選擇權Leave

        private void textBoxOptionQuantity_Leave(object sender, System.EventArgs e)
        {
            // Same check as the Taiwan futures quantity box, applied to the option quantity.
            if (textBoxOptionQuantity.Text != "")
            {
                try
                {
                    int.Parse(textBoxOptionQuantity.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxOptionQuantity.Text = "";
                    textBoxOptionQuantity.Focus();
                }
            }
        }
        #endregion

        #region 國外期貨MutiLeave
        private void textBoxWorldFutureQuantity_Leave(object sender, System.EventArgs e)
        {
            // Same integer check, applied to the world futures quantity.
            if (textBoxWorldFutureQuantity.Text != "")
            {
                try
                {
                    int.Parse(textBoxWorldFutureQuantity.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxWorldFutureQuantity.Text = "";
                    textBoxWorldFutureQuantity.Focus();
                }
            }
        }

        private void textBoxOptionPrice_Leave(object sender, System.EventArgs e)
        {
            // The option price must parse as a float. When it does, focus moves on to the
            // market-price checkbox. When it does not, the box is cleared and focus goes back to
            // it.
            if (textBoxOptionPrice.Text != "")
            {
                try
                {
                    float.Parse(textBoxOptionPrice.Text);
                    checkBoxOptionMarketPrice.Focus();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxOptionPrice.Text = "";
                    textBoxOptionPrice.Focus();
                }
            }
        }

        private void textBoxWorldFuturePrice_Leave(object sender, System.EventArgs e)
        {
            if (textBoxWorldFuturePrice.Text != "")
            {
                try
                {
                    if (Convert.ToDouble(textBoxWorldFuturePrice.Text) < 0)
                    {
                        MessageBox.Show("價格不能為負數！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxWorldFuturePrice.Text = "";
                        textBoxWorldFuturePrice.Focus();
                        return;
                    }

                    float.Parse(textBoxWorldFuturePrice.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxWorldFuturePrice.Text = "";
                    textBoxWorldFuturePrice.Focus();
                }
            }
        }

        private void textTriggerPrice_Leave(object sender, System.EventArgs e)
        {
            if (textTriggerPrice.Text != "")
            {
                try
                {
                    // Same two-stage check as the world futures price, applied to the trigger
                    // price.
                    if (Convert.ToDouble(textTriggerPrice.Text) < 0)
                    {
                        MessageBox.Show("價格不能為負數！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textTriggerPrice.Text = "";
                        textTriggerPrice.Focus();
                        return;
                    }

                    float.Parse(textTriggerPrice.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textTriggerPrice.Text = "";
                    textTriggerPrice.Focus();
                }
            }
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
            // Submit for the world futures panel. If the rights check fails, it stops before any
            // field is checked.
            bool checkresult = UserLvlCheck();
            if (checkresult == false) return;


            // The name label must be filled too, not only the boxes the user types into.
            if (textBoxWorldFutureQuantity.Text==""||comboBoxWorldFutureName.Text==""||comboBoxWorldFutureMonth.Text==""||lblBoxWorldFutureName.Text=="")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxWorldFutureQuantity.Focus();
                return;
            }

            // A trigger price is required only while its box is visible.
            if (textTriggerPrice.Visible && textTriggerPrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                textTriggerPrice.Focus();
                return;
            }

            // A price is required only for limit orders. Market, SWL and STP orders may leave it
            // empty.
            if (radioPriceLMT.Checked==true)
            {
                if (textBoxWorldFuturePrice.Text == "")
                {
                    MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxWorldFuturePrice.Focus();
                    return;
                }
            }

            GLFutureMutiOrder();

            // The report window is asked to show only after the row has been added, and only if a
            // handler is attached.
            if (CallGLOverReportWindow != null)
            {
                CallGLOverReportWindow("GL");
            }
        }

        private void GLFutureMutiOrder()
        {

            string min2 = "";
            // Getminprc2 gets the full combo text. The only effect of its result in this method is
            // whether it equals "4".
            min2 = FuturecomymChk.Getminprc2(this.comboBoxWorldFutureName.Text);

            DataRow dr = GLMutiOrder.NewRow();
            // Only the part before the first space is stored. Text with no space is stored whole.
            dr["comno"] = comboBoxWorldFutureName.Text.Split(' ')[0];
            dr["comym"] = comboBoxWorldFutureMonth.Text;
            if (radioButtonBuyWorld.Checked)
            {
                dr["ps"] = "買";
            }
            else if (radioButtonSellWorld.Checked)
            {
                dr["ps"] = "賣";
            }
            dr["price"] = textBoxWorldFuturePrice.Text;
            // When a fraction is entered, price is stored as whole part, apostrophe, fraction. For
            // example, "105" and "12" become "105'12". The trigger price follows the same rule.
            if (textBoxWorldFuturePrice2.Text != "")
            {
                dr["price"] = textBoxWorldFuturePrice.Text + "'" + textBoxWorldFuturePrice2.Text;
            }
            dr["tprice"] = textTriggerPrice.Text;
            if (textTriggerPrice2.Text != "")
            {
                dr["tprice"] = textTriggerPrice.Text + "'" + textTriggerPrice2.Text;
            }

            // When min2 is "4", fractions 0 to 4 replace the apostrophe form with a decimal: 1
            // gives .25, 2 gives .5, 3 gives .75, and 4 or 0 give .0. For example, "105" and "3"
            // become "105.75". Any other fraction keeps the apostrophe form, and an empty fraction
            // leaves the whole part alone.
            if (min2 == "4")
            {
                
                if (textBoxWorldFuturePrice2.Text == "1")
                {
                     dr["price"] = textBoxWorldFuturePrice.Text + ".25" ;
                }
                if (textBoxWorldFuturePrice2.Text == "2")
                {
                    dr["price"] = textBoxWorldFuturePrice.Text + ".5" ;
                }
                if (textBoxWorldFuturePrice2.Text == "3")
                {
                    dr["price"] = textBoxWorldFuturePrice.Text + ".75" ;
                }
                if (textBoxWorldFuturePrice2.Text == "4")
                {
                    dr["price"] = textBoxWorldFuturePrice.Text  + ".0" ;
                }
                if (textBoxWorldFuturePrice2.Text == "0")
                {
                    dr["price"] = textBoxWorldFuturePrice.Text + ".0" ;
                }
                // The trigger price is mapped the same way, independent of the price fraction.
                if (textTriggerPrice2.Text == "1")
                {
                    dr["tprice"] = textTriggerPrice.Text + ".25" ;
                }
                if (textTriggerPrice2.Text == "2")
                {
                    dr["tprice"] = textTriggerPrice.Text+ ".5" ;
                }
                if (textTriggerPrice2.Text == "3")
                {
                    dr["tprice"] = textTriggerPrice.Text + ".75" ;
                }
                if (textTriggerPrice2.Text == "4")
                {
                    dr["tprice"] = textTriggerPrice.Text + ".0" ;
                }
                if (textTriggerPrice2.Text == "0")
                {
                    dr["tprice"] = textTriggerPrice.Text + ".0" ;
                }

            }
            dr["qty"] = textBoxWorldFutureQuantity.Text;
            // SWL is written only for the one Companys value. For any other company, choosing SWL
            // leaves typ at its default.
            if (radioPriceLMT.Checked)
            {
                dr["typ"] = "LMT";
            }
            else if (radioPriceMKT.Checked)
            {
                dr["typ"] = "MKT";
            } else if (radioPriceSWL.Checked) {
                if (AppSets.Company == AppSets.Companys.豐銳) {
                    dr["typ"] = "SWL";
                }
            } else if (radioPriceSTP.Checked) {
                dr["typ"] = "STP";
            }
            dr["send"] = "送單";
            dr["del"] = "移除";
            string TmpIndex = "";
            DateTime Now;
            Now = DateTime.Now;
            TmpIndex = Now.Millisecond.ToString();
            TmpIndex = TmpIndex.PadLeft(3, '0');
            // Same index format as the Taiwan futures row, with the prefix GL.
            dr["index"] = "GL" + DateTime.Now.ToString("HH:mm:ss") + "." + TmpIndex;

            // Unlike the Taiwan futures and option rows, this dt value holds only Y or N, with no
            // order-mode digit.
            if (this.radioDayTradeY.Checked)
            {
                dr["dt"] = "Y";
            }
            else if (this.radioDayTradeN.Checked)
            {
                dr["dt"] = "N";
                
            }

            if (AppSets.Company == AppSets.Companys.豐銳)
            {
                dr["actno"] = mACTNO;
                dr["cno"] = mCompany;
            }

            dr["select"] = "＊";
            GLMutiOrder.BeginLoadData();
            GLMutiOrder.Rows.Add(dr);
            GLMutiOrder.EndLoadData();
        }
        #endregion

        #region 選擇權

        private void button5_Click(object sender, System.EventArgs e)
        {
            // Submit for the options panel. When checkBoxOptionMin is checked, the second month
            // and second strike are required as well as the first.
            bool checkresult = UserLvlCheck();
            if (checkresult == false) return;

            if (!checkBoxOptionMin.Checked)
            {
                if (textBoxOptionQuantity.Text == "" || comboBoxOptionName.Text == "" || txtBoxOptionMonth1.Text == "" || comboBoxStrikePrice1.Text == "")
                {
                    MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxTaiwanFutureQuantity.Focus();
                    return;
                }
            }
            else
            {
                if (textBoxOptionQuantity.Text == "" || comboBoxOptionName.Text == "" || txtBoxOptionMonth1.Text == "" || comboBoxStrikePrice1.Text == ""
                || txtBoxOptionMonth2.Text == "" || comboBoxStrikePrice2.Text == "")
                {
                    MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxTaiwanFutureQuantity.Focus();
                    return;
                }
            }
            // A price is required unless market price is checked.
            if (!checkBoxOptionMarketPrice.Checked && textBoxOptionPrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxOptionPrice.Focus();
                return;
            }
            OptFutureMutiOrder();

            if (CallGLOverReportWindow != null)
            {
                CallGLOverReportWindow("GL");
            }
        }

        private void OptFutureMutiOrder()
        {

            // Option rows reuse columns: comym holds the first month, tprice holds the first
            // strike plus an open or close suffix, and dt holds C or P plus the order-mode digit.
            // For example, strike "17000", 新倉, Put and IOC give tprice "17000-新倉" and dt "P2".
            DataRow dr = GLMutiOrder.NewRow();
            dr["comno"] = comboBoxOptionName.Text;
            dr["comym"] = txtBoxOptionMonth1.Text;

            if (radioButtonBuyOpt.Checked)
            {
                dr["ps"] = "買";
            }
            else if (radioButtonSellOpt.Checked)
            {
                dr["ps"] = "賣";
            }

            dr["price"] = textBoxOptionPrice.Text;
            dr["qty"] = textBoxOptionQuantity.Text;

            if (checkBoxOptionMarketPrice.Checked)
            {
                dr["typ"] = "MKT";
            }
            else
            {
                dr["typ"] = "LMT";
            }
            dr["send"] = "送單";
            dr["del"] = "移除";
            dr["tprice"] = comboBoxStrikePrice1.Text;
            // Both checks run one after the other, so if both were checked, P would be the value
            // kept.
            if (this.OptCall.Checked)
            {
                dr["dt"] = "C";
            }
            if (this.OptPut.Checked)
            {
                dr["dt"] = "P";
            }

            // Any other text in comboNewOrder leaves the strike without a suffix.
            switch (this.comboNewOrder.Text)
            {
                case "新倉":
                    dr["tprice"] += "-新倉";
                    break;
                case "平倉":
                    dr["tprice"] += "-平倉";
                    break;
            }
            switch (comboBoxOrderMode.Text)
            {
                case "DAY":
                    dr["dt"] += "0";
                    break;
                case "IOC":
                    dr["dt"] += "2";
                    break;
                case "FOK":
                    dr["dt"] += "1";
                    break;
            }

            #region 委託編號
            string TmpIndex = "";
            DateTime Now;
            Now = DateTime.Now;
            TmpIndex = Now.Millisecond.ToString();
            TmpIndex = TmpIndex.PadLeft(3, '0');
            // Same index format as the other builders, with the prefix OPT.
            dr["index"] = "OPT" + DateTime.Now.ToString("HH:mm:ss") + "." + TmpIndex;
            #endregion

            if (AppSets.Company == AppSets.Companys.豐銳)
            {
                dr["actno"] = mACTNO;
                dr["cno"] = mCompany;
            }

            dr["select"] = "＊";

            GLMutiOrder.BeginLoadData();
            GLMutiOrder.Rows.Add(dr);
            GLMutiOrder.EndLoadData();
        }

        #endregion

        #endregion

        private void label18_Click(object sender, System.EventArgs e)
        {
            // Clicking the buy or sell label checks the matching radio and moves focus to the
            // quantity box, so the user can type right away.
            this.radioButtonBuy.Checked = true;
            textBoxTaiwanFutureQuantity.Focus();
        }

        private void label19_Click(object sender, System.EventArgs e)
        {
            this.radioButtonSell.Checked = true;
            textBoxTaiwanFutureQuantity.Focus();

        }

        private void label27_Click(object sender, System.EventArgs e)
        {
            this.radioButtonBuyWorld.Checked = true;
            textBoxWorldFutureQuantity.Focus();
        }

        private void label26_Click(object sender, System.EventArgs e)
        {
            this.radioButtonSellWorld.Checked = true;
            textBoxWorldFutureQuantity.Focus();
        }

        private void label28_Click(object sender, System.EventArgs e)
        {
            // The option labels only set the radio; they do not move focus.
            this.radioButtonBuyOpt.Checked = true;

        }

        private void label29_Click(object sender, System.EventArgs e)
        {
            this.radioButtonSellOpt.Checked = true;
        }

        #region Write LogFile

        /// <summary>
        /// WriteLogFile.
        /// </summary>
        /// <param name="input">The input.</param>
        private void WriteLogFile(string input)
        {
            try
            {
                // Appends one line to log\logyyyyMMdd.txt, relative to the current working
                // directory, so each day gets its own file. Any exception, such as a missing log
                // folder, is passed on to the caller.
                System.IO.FileStream fs = new System.IO.FileStream(".\\log\\log" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
                System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);

                // OpenOrCreate places the position at the start of an existing file, so seeking to
                // the end is what makes this an append rather than an overwrite.
                sw.BaseStream.Seek(0, System.IO.SeekOrigin.End);

                string millSec = "";
                millSec = System.DateTime.Now.Millisecond.ToString();
                // Pads the milliseconds to three digits: 7 becomes "007" and 42 becomes "042".
                if (millSec.Length == 1)
                {
                    millSec = "00" + millSec;
                }
                else if (millSec.Length == 2)
                {
                    millSec = "0" + millSec;
                }

                // Each line reads time, space, text, for example "14:03:09.007 sent".
                sw.WriteLine("{0} {1}", System.DateTime.Now.ToString("HH:mm:ss") + "." + millSec, input);
                sw.Flush();
                sw.Close();
            }
            catch (Exception exc) { throw exc; }
        }

        #endregion Write LogFile

        #region  新版廣播

        private void GLCHK_CheckedChanged(object sender, System.EventArgs e)
        {
            // The three broadcast checkboxes act as one switch: changing any of them sets the
            // other two to match. Setting Checked to the value it already has raises no
            // CheckedChanged event, so the handlers stop calling each other after one round.
            if (GLCHK.Checked)
            {
                OCHK.Checked = true;
                FCHK.Checked = true;
            }
            else
            {
                OCHK.Checked = false;
                FCHK.Checked = false;
            }
        }

        private void OCHK_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same linkage, started from OCHK.
            if (OCHK.Checked)
            {
                GLCHK.Checked = true;
                FCHK.Checked = true;
            }
            else
            {
                GLCHK.Checked = false;
                FCHK.Checked = false;
            }
        }

        private void FCHK_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same linkage, started from FCHK.
            if (FCHK.Checked)
            {
                GLCHK.Checked = true;
                OCHK.Checked = true;
            }
            else
            {
                GLCHK.Checked = false;
                OCHK.Checked = false;
            }
        }

        #endregion

        #region 判斷使用者權限
        private bool UserLvlCheck()
        {

            // The default is true, so for every other company the check always passes. For the one
            // Companys value, the first character of mActRight's text must be A, 2, 3 or 4. For
            // example, a right of "3…" passes, while "1…" shows the no-rights message and returns
            // false, and the submit handlers then stop.
            bool bRight = true;
            if (AppSets.Company == AppSets.Companys.豐銳)
            {

                if (mActRight.ToString().Substring(0, 1) != "A" && mActRight.ToString().Substring(0, 1) != "2"
                   && mActRight.ToString().Substring(0, 1) != "3" && mActRight.ToString().Substring(0, 1) != "4")
                {
                    MessageBox.Show("此帳號無下單權限，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bRight = false;
                }
                else
                {
                    bRight = true;
                }
            }

            return bRight;
        }
        #endregion

        private void textBoxWorldFuturePrice2_Leave(object sender, EventArgs e)
        {
            // First the same negative and format checks as the whole-number box. Whenever they
            // clear the box, the denominator check below is skipped because the text is then
            // empty.
            if (textBoxWorldFuturePrice2.Text != "")
            {
                try
                {
                    if (Convert.ToDouble(textBoxWorldFuturePrice2.Text) < 0)
                    {
                        MessageBox.Show("價格不能為負數！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxWorldFuturePrice2.Text = "";
                        textBoxWorldFuturePrice2.Focus();
                        return;
                    }

                    float.Parse(textBoxWorldFuturePrice2.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxWorldFuturePrice2.Text = "";
                    textBoxWorldFuturePrice2.Focus();
                }
            }

            // When label14 is visible, its text minus the first character is read as the
            // denominator, and the fraction must be below it. For example, if that denominator is
            // 32, a fraction of 32 or more is cleared.
            if (this.label14.Visible && textBoxWorldFuturePrice2.Text != "" && Convert.ToDouble(textBoxWorldFuturePrice2.Text) >= Convert.ToDouble(this.label14.Text.Substring(1)))
            {
                MessageBox.Show("分子不能大於等於分母，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxWorldFuturePrice2.Text = "";
                textBoxWorldFuturePrice2.Focus();

            }

          

        }

        private void textTriggerPrice2_Leave(object sender, EventArgs e)
        {
            // Same negative and format checks, applied to the trigger price fraction.
            if (textTriggerPrice2.Text != "")
            {
                try
                {
                    if (Convert.ToDouble(textTriggerPrice2.Text) < 0)
                    {
                        MessageBox.Show("價格不能為負數！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textTriggerPrice2.Text = "";
                        textTriggerPrice2.Focus();
                        return;
                    }

                    float.Parse(textTriggerPrice2.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textTriggerPrice2.Text = "";
                    textTriggerPrice2.Focus();
                }
            }

            // Same denominator rule, using label17 for the trigger price fraction.
            if (this.label17.Visible && textTriggerPrice2.Text != "" && Convert.ToDouble(textTriggerPrice2.Text) >= Convert.ToDouble(this.label17.Text.Substring(1)))
            {
                MessageBox.Show("分子不能大於等於分母，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                textTriggerPrice2.Text = "";
                textTriggerPrice2.Focus();
            }

        }

        private void button6_Click(object sender, EventArgs e)
        {
            // Passes the fixed language string "English(en-US)" to ChangeLanguage.
            ChangeLanguage("English(en-US)");
        }

        private void button7_Click(object sender, EventArgs e)
        {
        }
    }
}
