/*
 * Handles the order-entry panels of a user control for Taiwan futures, options and world futures:
 * it keeps spread labels and second strike prices in step with the chosen spread type, checks
 * typed quantities and prices when focus leaves a box, and resets or recolors the panels. The send
 * buttons validate the fields, build a row in the shared GLMutiOrder DataTable and then raise
 * MutiOrderSend with "GL", so listeners read a table that already holds the new row. Taiwan
 * futures rows are tagged "FUT" and world futures rows "PATS", and each gets an index made of a
 * prefix plus the time to the millisecond. A timer waits until XMLLoadChk is 1 before it applies
 * the newest queued quotation to the panels.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.UI;
using SourceGrid2;
using SourceGrid2.Cells.Real;


namespace Jalnotec.Order
{
    public partial class UCMandateRensaren : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Sets label1's caption from the spread type, matching both the Chinese and the English
        /// item text so it works in either UI language. Price, time and conversion spreads show
        /// "Difference"; straddle and strangle show "Sum". Any other text leaves label1 as it was.
        /// </summary>
        private void comboBoxSpreadType_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (comboBoxSpreadType.Text == "價格" || comboBoxSpreadType.Text == "Price")
            {
                label1.Text = LocalString.GetString("Difference");
            }
            else if (comboBoxSpreadType.Text == "跨月" || comboBoxSpreadType.Text == "Time")
            {
                label1.Text = LocalString.GetString("Difference");
            }
            else if (comboBoxSpreadType.Text == "跨式" || comboBoxSpreadType.Text == "Straddle")
            {
                label1.Text = LocalString.GetString("Sum");
            }
            else if (comboBoxSpreadType.Text == "勒式" || comboBoxSpreadType.Text == "Strangle")
            {
                label1.Text = LocalString.GetString("Sum");
            }
            else if (comboBoxSpreadType.Text == "轉換/逆轉" || comboBoxSpreadType.Text == "Conversion/Reversals")
            {
                label1.Text = LocalString.GetString("Difference");
            }
        }

        /// <summary>
        /// Only acts when checkBoxOptionMin is checked. For time, straddle and conversion spreads
        /// the second leg takes the same strike as the first; price and strangle spreads leave the
        /// second strike free.
        /// </summary>
        private void comboBoxStrikePrice1_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (checkBoxOptionMin.Checked == true)
            {
                if (comboBoxSpreadType.Text == "跨月" || comboBoxSpreadType.Text == "Time")
                {
                    // For a time spread the second strike list is emptied before the text is
                    // copied, so the second leg can only show the first leg's strike. For example,
                    // picking 9500 in the first box leaves the second box showing 9500 with no
                    // other items to choose from.
                    comboBoxStrikePrice2.Items.Clear();
                    comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
                }
            }
            if (checkBoxOptionMin.Checked == true)
            {
                if (comboBoxSpreadType.Text == "跨式" || comboBoxSpreadType.Text == "Straddle")
                {
                    // Straddle keeps the items in the second list and only overwrites its text.
                    comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
                }
            }
            if (checkBoxOptionMin.Checked == true)
            {
                if (comboBoxSpreadType.Text == "轉換/逆轉" || comboBoxSpreadType.Text == "Conversion/Reversals")
                {
                    comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
                }
            }
        }

        private void comboBoxSpreadTypeCPChk()
        {
        }

        private void comboBoxSpreadTypeCPChk2()
        {
        }

        /// <summary>
        /// Enter on the second leg's buy radio moves focus to that leg's call/put choice, so the
        /// keyboard path runs buy/sell, then call/put.
        /// </summary>
        private void radioButtonBuyOpt2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                OptCall2.Focus();
                comboBoxSpreadTypeCPChk2();
            }
        }

        private void radioButtonSellOpt2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                OptCall2.Focus();
                comboBoxSpreadTypeCPChk2();
            }
        }

        /// <summary>
        /// Enter on the second leg's call or put only runs the second-leg check and leaves focus
        /// where it is.
        /// </summary>
        private void OptCall2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                comboBoxSpreadTypeCPChk2();
            }
        }

        private void OptPut2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                comboBoxSpreadTypeCPChk2();
            }
        }

        /// <summary>
        /// Leaving either first-leg buy/sell radio always sends focus to OptCall, whatever control
        /// the user was heading for, so tabbing or clicking away lands on the call/put choice.
        /// </summary>
        private void radioButtonBuyOpt_Leave(object sender, System.EventArgs e)
        {
            OptCall.Focus();
            comboBoxSpreadTypeCPChk();
        }

        private void radioButtonSellOpt_Leave(object sender, System.EventArgs e)
        {
            OptCall.Focus();
            comboBoxSpreadTypeCPChk();
        }

        /// <summary>
        /// Leaving the first leg's call or put sends focus to the option quantity box, which is the
        /// next step in the first-leg entry sequence.
        /// </summary>
        private void OptCall_Leave(object sender, System.EventArgs e)
        {
            textBoxOptionQuantity.Focus();
            comboBoxSpreadTypeCPChk();
        }

        private void OptPut_Leave(object sender, System.EventArgs e)
        {
            textBoxOptionQuantity.Focus();
            comboBoxSpreadTypeCPChk();
        }

        /// <summary>
        /// Same forward move as the first leg, but for the second leg's buy/sell radios into
        /// OptCall2.
        /// </summary>
        private void radioButtonBuyOpt2_Leave(object sender, System.EventArgs e)
        {
            OptCall2.Focus();
            comboBoxSpreadTypeCPChk2();
        }

        private void radioButtonSellOpt2_Leave(object sender, System.EventArgs e)
        {
            OptCall2.Focus();
            comboBoxSpreadTypeCPChk2();
        }

        /// <summary>
        /// The second leg's call/put boxes have no next control to jump to, so leaving them only
        /// runs the second-leg check.
        /// </summary>
        private void OptCall2_Leave(object sender, System.EventArgs e)
        {
            comboBoxSpreadTypeCPChk2();
        }

        private void OptPut2_Leave(object sender, System.EventArgs e)
        {
            comboBoxSpreadTypeCPChk2();
        }

        /// <summary>
        /// Changes to second-leg radios only trigger the check while checkBoxOptionMin is checked,
        /// so single-leg orders ignore the second leg entirely.
        /// </summary>
        private void radioButtonBuyOpt2_CheckedChanged(object sender, System.EventArgs e)
        {
            
            if (checkBoxOptionMin.Checked == true)
            {
                comboBoxSpreadTypeCPChk2();
            }
        
        }

        private void radioButtonSellOpt2_CheckedChanged(object sender, System.EventArgs e)
        {
          
            if (checkBoxOptionMin.Checked == true)
            {
                comboBoxSpreadTypeCPChk2();
            }
        
        }

        private void OptCall2_CheckedChanged(object sender, System.EventArgs e)
        {
           
            if (checkBoxOptionMin.Checked == true)
            {
                comboBoxSpreadTypeCPChk2();
            }
        
        }

        private void OptPut2_CheckedChanged(object sender, System.EventArgs e)
        {
            
            if (checkBoxOptionMin.Checked == true)
            {
                comboBoxSpreadTypeCPChk2();
            }
        }

        private void radioButtonBuyOpt_Click(object sender, System.EventArgs e)
        {

        }

        private void radioButtonSellOpt_Click(object sender, System.EventArgs e)
        {

        }

        private void OptCall_Click(object sender, System.EventArgs e)
        {

        }

        private void OptPut_Click(object sender, System.EventArgs e)
        {

        }

        private void radioButtonBuyOpt2_Click(object sender, System.EventArgs e)
        {

        }

        private void radioButtonSellOpt2_Click(object sender, System.EventArgs e)
        {

        }

        private void OptCall2_Click(object sender, System.EventArgs e)
        {

        }

        private void OptPut2_Click(object sender, System.EventArgs e)
        {

        }
    
        /// <summary>
        /// Resets the world futures panel to a blank buy limit order that is not a day trade. It
        /// hides the second price box, the stop and stop-limit radios, both trigger boxes and their
        /// labels, and clears the product name and exchange labels. The market radio and both
        /// day-trade radios are enabled again.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            radioButtonBuyWorld.Checked = true;
            textBoxWorldFutureQuantity.Text = "";
            comboBoxWorldFutureName.Text = "";
            comboBoxWorldFutureMonth.Text = "";
            textBoxWorldFuturePrice.Text = "";
            textBoxWorldFuturePrice2.Text = "";
            textBoxWorldFuturePrice2.Visible = false;
            radioPriceLMT.Checked = true;
            radioPriceSTP.Visible = false;
            radioPriceSWL.Visible = false;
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
            // Setting Text to empty alone can leave an item selected; SelectedIndex -1 also drops
            // the selection, so no product stays chosen in the combo box.
            comboBoxWorldFutureName.SelectedIndex = -1;
        }
        
        /// <summary>
        /// Resets the option panel to buy call on both legs with all text cleared and the
        /// market-price box unchecked. The price and quantity boxes go back to white, which
        /// overrides the colors SetupColors gave them until ChangeDisplayColors runs again.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {  
            radioButtonBuyOpt.Checked = true;
            OptCall.Checked = true;
            radioButtonBuyOpt2.Checked = true;
            OptCall2.Checked = true;
            textBoxOptionQuantity.Text = "";
            comboBoxOptionName.Text = "";
            comboBoxOptionMonth1.Text = "";
            comboBoxOptionMonth2.Text = "";
            comboBoxStrikePrice1.Text = "";
            comboBoxStrikePrice2.Text = "";
            textBoxOptionPrice.Text = "";
            label24.Text = "";
            checkBoxOptionMarketPrice.Checked = false;
            textBoxOptionPrice.BackColor = System.Drawing.Color.White;
            textBoxOptionQuantity.BackColor = System.Drawing.Color.White;
        }


        /// <summary>
        /// Polls until loading is done. Each tick first disables the whole control; only when
        /// XMLLoadChk equals 1 is it enabled again, the newest queued quotation applied and the
        /// timer stopped. Until then the control stays disabled and the timer keeps firing.
        /// </summary>
        private void secTimer_Tick(object sender, System.EventArgs e)
        {
            this.Enabled = false;

                if (XMLLoadChk == 1)
                {
                    this.Enabled = true;
                    if (qbTemp.Count > 0)
                    {
                        // qbTemp, NameTemp and QtyTemp are read at the same index, so they must be
                        // filled in step. Only the last queued entry is used. With three
                        // quotations queued, index 2 is applied and the first two are discarded by
                        // the Clear calls below.
                        int qbCount = qbTemp.Count - 1;
                        Jalnotec.Stocks.QuotationBoard qb = (Jalnotec.Stocks.QuotationBoard)qbTemp[qbCount];
                        string productKindToParent = NameTemp[qbCount].ToString();
                        // This is an unboxing cast, so QtyTemp entries must be boxed int values or
                        // an InvalidCastException is thrown.
                        int productQty = (int)QtyTemp[qbCount];
                        SetInformation(qb, productKindToParent, productQty);
                        qbTemp.Clear();
                        NameTemp.Clear();
                    }
                    // Stopping the timer here means the queue is applied at most once per start of
                    // secTimer.
                    secTimer.Enabled = false;
                }
        }

        /// <summary>
        /// Copies the current Colors palette onto the Taiwan futures, option and world futures
        /// controls, then rebuilds the grid's column header model from the reply caption colors.
        /// </summary>
        private void SetupColors()
        {
            comboBoxAccount.BackColor = Colors.OrderActnoTextBackColor;
            comboBoxAccount.ForeColor = Colors.OrderActnoTextForeColor;
            btnOrder.BackColor = Colors.OrderButtonSendBackColor1;
            btnOrder.ForeColor = Colors.OrderButtonSendForeColor1;
            btnReset.BackColor = Colors.OrderButtonResetBackColor1;
            btnReset.ForeColor = Colors.OrderButtonResetForeColor1;
            textBoxTaiwanFutureQuantity.BackColor = Colors.OrderQtyTextBackColor;
            textBoxTaiwanFutureQuantity.ForeColor = Colors.OrderQtyTextForeColor;
            comboBoxTaiwanFutureName.BackColor = Colors.OrderComnoTextBackColor;
            comboBoxTaiwanFutureName.ForeColor = Colors.OrderComnoTextForeColor;
            comboBoxTaiwanFutureMonth.BackColor = Colors.OrderComymTextBackColor;
            comboBoxTaiwanFutureMonth.ForeColor = Colors.OrderComymTextForeColor;
            textBoxTaiwanFuturePrice.BackColor = Colors.OrderPriceTextBackColor;
            textBoxTaiwanFuturePrice.ForeColor = Colors.OrderPriceTextForeColor;
            buttonOptionOrder.BackColor = Colors.OrderButtonSendBackColor2;
            buttonOptionOrder.ForeColor = Colors.OrderButtonSendForeColor2;
            button2.BackColor = Colors.OrderButtonResetBackColor2;
            button2.ForeColor = Colors.OrderButtonResetForeColor2;
            textBoxOptionQuantity.BackColor = Colors.OrderOPQtyTextBackColor;
            textBoxOptionQuantity.ForeColor = Colors.OrderOPQtyTextForeColor;
            comboBoxOptionName.BackColor = Colors.OrderOPComnoTextBackColor;
            comboBoxOptionName.ForeColor = Colors.OrderOPComnoTextForeColor;
            comboBoxOptionMonth1.BackColor = Colors.OrderOPComymTextBackColor;
            comboBoxOptionMonth1.ForeColor = Colors.OrderOPComymTextForeColor;
            comboBoxOptionMonth2.BackColor = Colors.OrderOPComymTextBackColor;
            comboBoxOptionMonth2.ForeColor = Colors.OrderOPComymTextForeColor;
            comboBoxStrikePrice1.BackColor = Colors.OrderOPSTKTextBackColor;
            comboBoxStrikePrice1.ForeColor = Colors.OrderOPSTKTextForeColor;
            comboBoxStrikePrice2.BackColor = Colors.OrderOPSTKTextBackColor;
            comboBoxStrikePrice2.ForeColor = Colors.OrderOPSTKTextForeColor;
            textBoxOptionPrice.BackColor = Colors.OrderOPPriceTextBackColor;
            textBoxOptionPrice.ForeColor = Colors.OrderOPPriceTextForeColor;
            comboBoxOrderMode.BackColor = Colors.OrderOPRuleTextBackColor;
            comboBoxOrderMode.ForeColor = Colors.OrderOPRuleTextForeColor;
            checkBoxOptionMin.ForeColor = Colors.OrderOPMutiTextForeColor;
            label25.ForeColor = Colors.OrderOPMutiTextForeColor;
            label25.BackColor = Colors.OrderOPMutiTextBackColor;
            comboBoxSpreadType.BackColor = Colors.OrderOPSTypeTextBackColor;
            comboBoxSpreadType.ForeColor = Colors.OrderOPSTypeTextForeColor;
            buttonWorldFutureOrder.BackColor = Colors.OrderButtonSendBackColor3;
            buttonWorldFutureOrder.ForeColor = Colors.OrderButtonSendForeColor3;
            button1.BackColor = Colors.OrderButtonResetBackColor3;
            button1.ForeColor = Colors.OrderButtonResetForeColor3;
            lblBoxWorldFutureName.ForeColor = Colors.OrderGLComnameLabelForeColor;
            textBoxWorldFutureQuantity.BackColor = Colors.OrderGLQtyTextBackColor;
            textBoxWorldFutureQuantity.ForeColor = Colors.OrderGLQtyTextForeColor;
            comboBoxWorldFutureName.BackColor = Colors.OrderGLComnoTextBackColor;
            comboBoxWorldFutureName.ForeColor = Colors.OrderGLComnoTextForeColor;
            comboBoxWorldFutureMonth.BackColor = Colors.OrderGLComymTextBackColor;
            comboBoxWorldFutureMonth.ForeColor = Colors.OrderGLComymTextForeColor;
            textBoxWorldFuturePrice.BackColor = Colors.OrderGLPriceTextBackColor;
            textBoxWorldFuturePrice.ForeColor = Colors.OrderGLPriceTextForeColor;
            textBoxWorldFuturePrice2.BackColor = Colors.OrderGLPriceTextBackColor;
            textBoxWorldFuturePrice2.ForeColor = Colors.OrderGLPriceTextForeColor;
            textTriggerPrice.BackColor = Colors.OrderGLTPriceTextBackColor;
            textTriggerPrice.ForeColor = Colors.OrderGLTPriceTextForeColor;
            textTriggerPrice2.BackColor = Colors.OrderGLTPriceTextBackColor;
            textTriggerPrice2.ForeColor = Colors.OrderGLTPriceTextForeColor;

            modelColHeader = new SourceGrid2.VisualModels.Header(false);
            modelColHeader.TextAlignment = SourceLibrary.Drawing.ContentAlignment.TopCenter;
            modelColHeader.BackColor = Colors.ReplyNewCaptionBackColor;
            modelColHeader.ForeColor = Colors.ReplyNewCaptionForeColor;
            modelColHeader.HeaderShadowColor = Colors.ReplyNewCaptionBackColor;
            // The header model is replaced, so the grid is invalidated and refilled with
            // SetDataToGrid; otherwise the cells would keep painting with the old header colors.
            grid1.InvalidateCells();
            SetDataToGrid();
        }

        /// <summary>
        /// Public entry point that other parts of the program call to reapply the palette after it
        /// changes.
        /// </summary>
        public void ChangeDisplayColors()
        {
            SetupColors();
        }

        /// <summary>
        /// Queues a Taiwan futures order as a new row in GLMutiOrder, taking product, month, side,
        /// price and quantity straight from the text boxes without further checks.
        /// </summary>
        private void FutureMutiOrder()
        {
            DataRow dtrow = GLMutiOrder.NewRow();
            dtrow["comno"] = comboBoxTaiwanFutureName.Text;
            dtrow["comym"] = comboBoxTaiwanFutureMonth.Text;

            if (radioButtonBuy.Checked == true)
            {
                dtrow["ps"] = "買";
            }
            else if (radioButtonSell.Checked == true)
            {
                dtrow["ps"] = "賣";
            }
            dtrow["price"] = textBoxTaiwanFuturePrice.Text;
            dtrow["qty"] = textBoxTaiwanFutureQuantity.Text;

            // The market-price box decides the type: checked gives MKT and anything else gives
            // LMT, so a row always has a type here.
            if (checkBoxTaiwanFutureMarketPrice.Checked == true)
            {
                dtrow["typ"] = "MKT";
            }
            else dtrow["typ"] = "LMT";

            dtrow["send"] = "送單";
            dtrow["del"] = "移除";

            // The dt column first gets Y or N from the day-trade radios. The order-mode switch
            // then adds a digit: DAY adds 0, FOK adds 1 and IOC adds 2. For example, N with IOC is
            // stored as "N2". Any other mode text leaves just the letter.
            if (TIMDtY.Checked == true)
            {
                dtrow["dt"] = "Y";
            }
            else if (TIMDtN.Checked == true)
            {
                dtrow["dt"] = "N";
            }
            

            switch (TIMOrderMode.Text)
            {
                case "DAY" :
                    dtrow["dt"] += "0";
                    break;
                case "IOC" :
                    dtrow["dt"] += "2";
                    break;
                case "FOK" :
                    dtrow["dt"] += "1";
                    break;
            }

            // Millisecond is padded to three digits so the index keeps a fixed width. For example,
            // 09:05:07 with 42 ms gives "TIM09:05:07.042".
            string ms = System.DateTime.Now.Millisecond.ToString();
            dtrow["index"] = "TIM" + System.DateTime.Now.ToString("HH:mm:ss") + "." + ms.PadLeft(3, '0');

            // Account and company number are only written for the Taiwan company setting; for
            // other settings these columns stay unset in the row.
            if (AppSets.Company == AppSets.Companys.Taiwan)
            {
                dtrow["actno"] = mACTNO;
                dtrow["cno"] = mCompany;
            }

            dtrow["select"] = "＊";
            dtrow["source"] = "FUT";

            // BeginLoadData turns off notifications, index upkeep and constraint checks while the
            // row is added; EndLoadData turns them back on and checks constraints, so a constraint
            // error would surface at that call.
            GLMutiOrder.BeginLoadData();
            GLMutiOrder.Rows.Add(dtrow);
            GLMutiOrder.EndLoadData();
        }

        /// <summary>
        /// Checks the quantity only when the box is not empty. Convert.ToInt32 throws
        /// FormatException for text such as "12a" and OverflowException for numbers outside the int
        /// range such as "3000000000". Both show the exception message, clear the box and put focus
        /// back.
        /// </summary>
        private void textBoxTaiwanFutureQuantity_Leave(object sender, System.EventArgs e)
        {
            if (textBoxTaiwanFutureQuantity.Text != "")
            {
                try
                {
                    Convert.ToInt32(textBoxTaiwanFutureQuantity.Text);
                   }
                catch (Exception ex) //不為數值
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxTaiwanFutureQuantity.Text = "";
                    textBoxTaiwanFutureQuantity.Focus();
                   
                }
            }
        }

        /// <summary>
        /// Same integer check as the Taiwan futures quantity, applied to the option quantity box.
        /// </summary>
        private void textBoxOptionQuantity_Leave(object sender, System.EventArgs e)
        {
            if (textBoxOptionQuantity.Text != "")
            {
                try
                {
                    Convert.ToInt32(textBoxOptionQuantity.Text);
                }
                catch (Exception ex) //不為數值
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxOptionQuantity.Text = "";
                    textBoxOptionQuantity.Focus();

                }
            }
        }

        /// <summary>
        /// Same integer check as the other quantity boxes, applied to the world futures quantity
        /// box.
        /// </summary>
        private void textBoxWorldFutureQuantity_Leave(object sender, System.EventArgs e)
        {
            if (textBoxWorldFutureQuantity.Text != "")
            {
                try
                {
                    Convert.ToInt32(textBoxWorldFutureQuantity.Text);
                }
                catch (Exception ex) //不為數值
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxWorldFutureQuantity.Text = "";
                    textBoxWorldFutureQuantity.Focus();

                }
            }
        }

        /// <summary>
        /// float.Parse accepts forms such as "12.5" or "1e2". Only after a successful parse does
        /// focus move on to the market-price checkbox; a failed parse clears the box and keeps
        /// focus on it.
        /// </summary>
        private void textBoxOptionPrice_Leave(object sender, System.EventArgs e)
        {
            if (textBoxOptionPrice.Text != "")
            {
                try
                {
                    float.Parse(textBoxOptionPrice.Text);
                    checkBoxOptionMarketPrice.Focus();
                }
                catch (Exception ex) //不為數值
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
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
                        MessageBox.Show("價格不能為負數！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        textBoxWorldFuturePrice.Text = "";
                        textBoxWorldFuturePrice.Focus();
                        return;
                    }
                    float.Parse(textBoxWorldFuturePrice.Text);
                }
                catch (Exception ex) //不為數值
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxWorldFuturePrice.Text = "";
                    textBoxWorldFuturePrice.Focus();

                }
            }
        }

        /// <summary>
        /// Applies the same negative and numeric checks to the first trigger price box that the
        /// world futures price box uses.
        /// </summary>
        private void textTriggerPrice_Leave(object sender, System.EventArgs e)
        {
            if (textTriggerPrice.Text != "")
            {
                try
                {
                    if (Convert.ToDouble(textTriggerPrice.Text) < 0)
                    {
                        MessageBox.Show("價格不能為負數！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        textTriggerPrice.Text = "";
                        textTriggerPrice.Focus();
                        return;
                    }
                    float.Parse(textTriggerPrice.Text);
                }
                catch (Exception ex) //不為數值
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textTriggerPrice.Text = "";
                    textTriggerPrice.Focus();

                }
            }
        }

        /// <summary>
        /// Stops silently when UserLvlCheck returns false. Otherwise it checks in order quantity,
        /// product, month and the resolved product name label, then the trigger price if its box is
        /// visible, then the price if the order is LMT. Each failure focuses the first offending
        /// field and returns.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {
            bool UserLvlFlag = UserLvlCheck();
            if (UserLvlFlag == false)
            {
                return;
            }

            if (textBoxWorldFutureQuantity.Text == "" || comboBoxWorldFutureName.Text == "" || comboBoxWorldFutureMonth.Text == "" || lblBoxWorldFutureName.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBoxWorldFutureQuantity.Focus();
                return;
            }
            // The trigger price is only required while its box is visible, so hidden trigger
            // fields never block an order.
            if (textTriggerPrice.Visible == true && textTriggerPrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textTriggerPrice.Focus();
                return;
            }
            // Only limit orders need a price, so market, stop and stop-limit orders may leave the
            // price box empty.
            if ((radioPriceLMT.Checked == true) && (textBoxWorldFuturePrice.Text == ""))
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBoxWorldFuturePrice.Focus();
                return;
            }
            // The order is queued first, and only then are MutiOrderSend subscribers told with "GL". Any
            // listener therefore sees the new row.
            GLFutureMutiOrder();

            if (MutiOrderSend != null)
            {
                MutiOrderSend("GL");
            }
        }

        /// <summary>
        /// Builds a world futures row in GLMutiOrder from the world futures panel. Getminprc2
        /// returns a code for the selected product, and the code "4" switches the second price
        /// boxes to quarter-step fractions.
        /// </summary>
        private void GLFutureMutiOrder()
        {
            string minprcstr = "";
            minprcstr = FuturecomymChk.Getminprc2(comboBoxWorldFutureName.Text);
            DataRow dtrow = GLMutiOrder.NewRow();
            {
                // The product combo text can hold a code followed by words; only the part before
                // the first space is stored. For example, "ES E-mini" is stored as "ES".
                string[] Name = comboBoxWorldFutureName.Text.Split(new char[] { ' ' });
                dtrow["comno"] = Name[0];
                dtrow["comym"] = comboBoxWorldFutureMonth.Text;
                if (radioButtonBuyWorld.Checked == true)
                {
                    dtrow["ps"] = "買";
                }
                else if (radioButtonSellWorld.Checked == true)
                {
                    dtrow["ps"] = "賣";
                }
                dtrow["price"] = textBoxWorldFuturePrice.Text;
                // A filled second box joins the whole part and the fraction with an apostrophe.
                // For example, 105 and 3 give "105'3"; the same rule builds tprice from the
                // trigger boxes.
                if (textBoxWorldFuturePrice2.Text != "")
                {
                    dtrow["price"] = textBoxWorldFuturePrice.Text + "'" + textBoxWorldFuturePrice2.Text;
                }
                dtrow["tprice"] = textTriggerPrice.Text;
                if (textTriggerPrice2.Text != "")
                {
                    dtrow["tprice"] = textTriggerPrice.Text + "'" + textTriggerPrice2.Text;
                }
                // With code "4" the apostrophe form is replaced by a decimal: 1 gives .25, 2 gives
                // .5, 3 gives .75, and 4 or 0 give .0. So 105 and 3 become "105.75". Any other
                // second-box value keeps the apostrophe form.
                if (minprcstr == "4")
                {
                    if (textBoxWorldFuturePrice2.Text == "1")
                    {
                        dtrow["price"] = textBoxWorldFuturePrice.Text + ".25";
                    }
                    if (textBoxWorldFuturePrice2.Text == "2")
                    {
                        dtrow["price"] = textBoxWorldFuturePrice.Text + ".5";
                    }
                    if (textBoxWorldFuturePrice2.Text == "3")
                    {
                        dtrow["price"] = textBoxWorldFuturePrice.Text + ".75";
                    }
                    if (textBoxWorldFuturePrice2.Text == "4")
                    {
                        dtrow["price"] = textBoxWorldFuturePrice.Text + ".0";
                    }
                    if (textBoxWorldFuturePrice2.Text == "0")
                    {
                        dtrow["price"] = textBoxWorldFuturePrice.Text + ".0";
                    }
                    if (textTriggerPrice2.Text == "1")
                    {
                        dtrow["tprice"] = textTriggerPrice.Text + ".25";
                    }
                    if (textTriggerPrice2.Text == "2")
                    {
                        dtrow["tprice"] = textTriggerPrice.Text + ".5";
                    }
                    if (textTriggerPrice2.Text == "3")
                    {
                        dtrow["tprice"] = textTriggerPrice.Text + ".75";
                    }
                    if (textTriggerPrice2.Text == "4")
                    {
                        dtrow["tprice"] = textTriggerPrice.Text + ".0";
                    }
                    if (textTriggerPrice2.Text == "0")
                    {
                        dtrow["tprice"] = textTriggerPrice.Text + ".0";
                    }
                }
                dtrow["qty"] = textBoxWorldFutureQuantity.Text;
                // The checked price radio decides the type. SWL is only stored for the Taiwan
                // company setting; for other settings a stop-limit row gets no type here.
                if (radioPriceLMT.Checked == true)
                {
                    dtrow["typ"] = "LMT";
                }
                else if (radioPriceMKT.Checked == true)
                {
                    dtrow["typ"] = "MKT";
                }
                else if (radioPriceSWL.Checked == true)
                {
                    if (AppSets.Company == AppSets.Companys.Taiwan)
                    {
                        dtrow["typ"] = "SWL";
                    }
                }
                else if (radioPriceSTP.Checked == true)
                {
                    dtrow["typ"] = "STP";
                }
                dtrow["send"] = "送單";
                dtrow["del"] = "移除";

                // The index follows the same time-based pattern as Taiwan futures rows but starts
                // with "GL", so the two sources can be told apart.
                string ms = System.DateTime.Now.Millisecond.ToString();
                dtrow["index"] = "GL" + System.DateTime.Now.ToString("HH:mm:ss") + "." + ms.PadLeft(3, '0');

                // Unlike Taiwan futures rows, dt here is only Y or N, with no order-mode digit
                // added.
                if (radioDayTradeY.Checked == true)
                {
                    dtrow["dt"] = "Y";
                }
                else if (radioDayTradeN.Checked == true)
                {
                    dtrow["dt"] = "N";
                }
                if (AppSets.Company == AppSets.Companys.Taiwan)
                {
                    dtrow["actno"] = mACTNO;
                    dtrow["cno"] = mCompany;
                }
                dtrow["select"] = "＊";
                // The source tag "PATS", as opposed to "FUT", marks the row as a world futures
                // order for whoever reads GLMutiOrder.
                dtrow["source"] = "PATS";

                GLMutiOrder.BeginLoadData();
                GLMutiOrder.Rows.Add(dtrow);
                GLMutiOrder.EndLoadData();
            }
        }

        /// <summary>
        /// Stops silently when UserLvlCheck returns false. A single-leg order needs quantity,
        /// product, first month and first strike; with checkBoxOptionMin checked the second month
        /// and strike are required as well.
        /// </summary>
        private void button5_Click(object sender, System.EventArgs e)
        {
            bool UserLvlFlag = UserLvlCheck();
            if (UserLvlFlag == false)
            {
                return;
            }
            if (checkBoxOptionMin.Checked == false)
                {
                if (textBoxOptionQuantity.Text == "" || comboBoxOptionName.Text == "" || comboBoxOptionMonth1.Text == "" || comboBoxStrikePrice1.Text == "")
                {
                    MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxTaiwanFutureQuantity.Focus();
                    return;
                }
                }
            else
            {
                if (textBoxOptionQuantity.Text == "" || comboBoxOptionName.Text == "" || comboBoxOptionMonth1.Text == "" || comboBoxStrikePrice1.Text == ""
                    || comboBoxOptionMonth2.Text == "" || comboBoxStrikePrice2.Text == "")
                {
                    MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxTaiwanFutureQuantity.Focus();
                    return;
                }
            }
            // A price is required unless the market-price box is checked. Only when every check
            // passes is the option row queued through OptFutureMutiOrder and listeners told with
            // "GL", in that order.
            if (checkBoxOptionMarketPrice.Checked == false && textBoxOptionPrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBoxOptionPrice.Focus();
                return;
            }
            else
            {
                OptFutureMutiOrder();

                if (MutiOrderSend != null)
                {
                    MutiOrderSend("GL");
                }
            }
        }
    }
}
