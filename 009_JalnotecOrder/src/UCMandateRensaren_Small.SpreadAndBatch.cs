/*
 * Drives the option spread entry panel, the reset buttons, field validation when focus leaves a
 * field, color theming, and order queuing for Taiwan and world futures in this user control. In
 * spread mode (checkBoxOptionMin checked), leg-1 changes are mirrored into leg 2 and leg-2 changes
 * back into leg 1 through a fixed table for each spread type. Quantity and price fields are parsed
 * on Leave; bad input is cleared and focus is sent back to the field. Taiwan futures orders become
 * rows in the shared GLMutiOrder table. A timer keeps the whole control disabled until XMLLoadChk
 * reaches 1, then applies the last queued quote board entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.UI;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using System.Data;
using Jalnotec.Common;

namespace Jalnotec.Order
{
    /// <summary>
    /// Callback type that takes one string tag; the world futures send button raises a handler with
    /// the tag "GL".
    /// </summary>
    public delegate void LockInfornationPanelHandler(string type);

    public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl
    {
        #region Option Event

        /// <summary>
        /// Matches the spread type text in either its Chinese or its English form. Price, Time and
        /// Conversion/Reversals set the caption to "Difference", while Straddle and Strangle set it
        /// to "Sum". Any other text leaves the caption unchanged.
        /// </summary>
        private void comboBoxSpreadType_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (comboBoxSpreadType.Text == "價格" || comboBoxSpreadType.Text == "Price")
                label1.Text = LocalString.GetString("Difference");
            else if (comboBoxSpreadType.Text == "跨月" || comboBoxSpreadType.Text == "Time")
                label1.Text = LocalString.GetString("Difference");
            else if (comboBoxSpreadType.Text == "跨式" || comboBoxSpreadType.Text == "Straddle")
                label1.Text = LocalString.GetString("Sum");
            else if (comboBoxSpreadType.Text == "勒式" || comboBoxSpreadType.Text == "Strangle")
                label1.Text = LocalString.GetString("Sum");
            else if (comboBoxSpreadType.Text == "轉換/逆轉" || comboBoxSpreadType.Text == "Conversion/Reversals")
                label1.Text = LocalString.GetString("Difference");
        }

        private void comboBoxStrikePrice1_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // Time, Straddle and Conversion/Reversals spreads use the same strike on both legs, so
            // the leg-1 strike is copied to leg 2. Price and Strangle spreads keep their strikes
            // independent.
            if (checkBoxOptionMin.Checked && (comboBoxSpreadType.Text == "跨月" || comboBoxSpreadType.Text == "Time"))
            {
                // Only the Time case empties the leg-2 dropdown list before copying, so only the
                // copied text remains in leg 2.
                comboBoxStrikePrice2.Items.Clear();
                comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
            }
            else if (checkBoxOptionMin.Checked && (comboBoxSpreadType.Text == "跨式" || comboBoxSpreadType.Text == "Straddle"))
                comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
            else if (checkBoxOptionMin.Checked && (comboBoxSpreadType.Text == "轉換/逆轉" || comboBoxSpreadType.Text == "Conversion/Reversals"))
                comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
        }

        private void txtBoxOptionMonth2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Character 13 is Enter. An empty box is skipped, so pressing Enter on a blank month
            // does not raise an error.
            if (e.KeyChar == 13 && (txtBoxOptionMonth2.Text != ""))
            {
                try
                {
                    string strYM = "";
                    // A non-empty result replaces the typed month. An empty result is treated as
                    // an invalid month.
                    strYM = OptcomymChk.ComYmClickCHK(txtBoxOptionMonth2.Text);
                    if (strYM != "")
                        txtBoxOptionMonth2.Text = strYM;
                    else
                    {
                        // Invalid month: shows an error, returns focus and clears the box so the
                        // user has to retype it.
                        MessageBox.Show("商品月份錯誤", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtBoxOptionMonth2.Focus();
                        txtBoxOptionMonth2.Text = "";
                    }
                }
                catch (Exception ee)
                {
                    // Any exception thrown by the month check is reported with its own message.
                    // The box is then cleared and refocused, the same as the invalid-month path.
                    System.Windows.Forms.MessageBox.Show(ee.Message, "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    txtBoxOptionMonth2.Text = "";
                    txtBoxOptionMonth2.Focus();
                }
            }
        }

        private void txtBoxOptionMonth2_Leave(object sender, System.EventArgs e)
        {
            // Applies the same validation as the Enter key path, so a month typed without pressing
            // Enter is still checked when focus leaves the box.
            if (txtBoxOptionMonth2.Text != "")
            {
                try
                {
                    string strYM = "";
                    strYM = OptcomymChk.ComYmClickCHK(txtBoxOptionMonth2.Text);
                    if (strYM != "")
                        txtBoxOptionMonth2.Text = strYM;
                    else
                    {
                        MessageBox.Show("商品月份錯誤", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtBoxOptionMonth2.Focus();
                        txtBoxOptionMonth2.Text = "";
                    }
                }
                catch (Exception ee)
                {
                    System.Windows.Forms.MessageBox.Show(ee.Message, "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    txtBoxOptionMonth2.Text = "";
                    txtBoxOptionMonth2.Focus();
                }
            }
        }

        /// <summary>
        /// Copies leg 1 into leg 2 according to the spread type. Time and Price take the opposite
        /// buy/sell side with the same call/put. Straddle and Strangle take the same side with the
        /// opposite call/put. Conversion/Reversals takes both the opposite side and the opposite
        /// call/put. Nothing changes when spread mode is off or the type text matches none of
        /// these.
        /// </summary>
        private void comboBoxSpreadTypeCPChk()
        {
            if (checkBoxOptionMin.Checked && (comboBoxSpreadType.Text == "跨月" || comboBoxSpreadType.Text == "Time"))
            {
                // The side and the call/put are checked in separate ifs, so both are copied in one
                // pass.
                if (radioButtonBuyOpt.Checked)
                    radioButtonSellOpt2.Checked = true;
                if (radioButtonSellOpt.Checked)
                    radioButtonBuyOpt2.Checked = true;

                if (OptCall.Checked)
                    OptCall2.Checked = true;
                if (OptPut.Checked)
                    OptPut2.Checked = true;
            }
            else if (checkBoxOptionMin.Checked && (comboBoxSpreadType.Text == "價格" || comboBoxSpreadType.Text == "Price"))
            {
                if (radioButtonBuyOpt.Checked)
                    radioButtonSellOpt2.Checked = true;
                if (radioButtonSellOpt.Checked)
                    radioButtonBuyOpt2.Checked = true;

                if (OptCall.Checked)
                    OptCall2.Checked = true;
                if (OptPut.Checked)
                    OptPut2.Checked = true;
            }
            else if (checkBoxOptionMin.Checked && (comboBoxSpreadType.Text == "跨式" || comboBoxSpreadType.Text == "Straddle"))
            {
                // Example: a Straddle with leg 1 Buy + Call produces leg 2 Buy + Put.
                if (radioButtonBuyOpt.Checked)
                    radioButtonBuyOpt2.Checked = true;
                if (radioButtonSellOpt.Checked)
                    radioButtonSellOpt2.Checked = true;

                if (OptCall.Checked)
                    OptPut2.Checked = true;
                if (OptPut.Checked)
                    OptCall2.Checked = true;
            }
            else if (checkBoxOptionMin.Checked && (comboBoxSpreadType.Text == "勒式" || comboBoxSpreadType.Text == "Strangle"))
            {
                if (radioButtonBuyOpt.Checked)
                    radioButtonBuyOpt2.Checked = true;
                if (radioButtonSellOpt.Checked)
                    radioButtonSellOpt2.Checked = true;

                if (OptCall.Checked)
                    OptPut2.Checked = true;
                if (OptPut.Checked)
                    OptCall2.Checked = true;
            }
            else if (checkBoxOptionMin.Checked && (comboBoxSpreadType.Text == "轉換/逆轉" || comboBoxSpreadType.Text == "Conversion/Reversals"))
            {
                // Example: Conversion/Reversals with leg 1 Sell + Put produces leg 2 Buy + Call.
                if (radioButtonBuyOpt.Checked)
                    radioButtonSellOpt2.Checked = true;
                if (radioButtonSellOpt.Checked)
                    radioButtonBuyOpt2.Checked = true;

                if (OptCall.Checked)
                    OptPut2.Checked = true;
                if (OptPut.Checked)
                    OptCall2.Checked = true;
            }
        }

        /// <summary>
        /// Inverse of comboBoxSpreadTypeCPChk: copies leg 2 into leg 1 with the same table for each
        /// type. Each mapping is its own inverse, so running one method after the other leaves both
        /// legs unchanged. Any change to one table must be made in the other as well.
        /// </summary>
        private void comboBoxSpreadTypeCPChk2()
        {
            if (checkBoxOptionMin.Checked && (comboBoxSpreadType.Text == "跨月" || comboBoxSpreadType.Text == "Time"))
            {
                if (radioButtonBuyOpt2.Checked)
                    radioButtonSellOpt.Checked = true;
                if (radioButtonSellOpt2.Checked)
                    radioButtonBuyOpt.Checked = true;

                if (OptCall2.Checked)
                    OptCall.Checked = true;
                if (OptPut2.Checked)
                    OptPut.Checked = true;
            }
            else if (checkBoxOptionMin.Checked && (comboBoxSpreadType.Text == "價格" || comboBoxSpreadType.Text == "Price"))
            {
                if (radioButtonBuyOpt2.Checked)
                    radioButtonSellOpt.Checked = true;
                if (radioButtonSellOpt2.Checked)
                    radioButtonBuyOpt.Checked = true;

                if (OptCall2.Checked)
                    OptCall.Checked = true;
                if (OptPut2.Checked)
                    OptPut.Checked = true;
            }
            else if (checkBoxOptionMin.Checked && (comboBoxSpreadType.Text == "跨式" || comboBoxSpreadType.Text == "Straddle"))
            {
                if (radioButtonBuyOpt2.Checked)
                    radioButtonBuyOpt.Checked = true;
                if (radioButtonSellOpt2.Checked)
                    radioButtonSellOpt.Checked = true;

                if (OptCall2.Checked)
                    OptPut.Checked = true;
                if (OptPut2.Checked)
                    OptCall.Checked = true;
            }
            else if (checkBoxOptionMin.Checked && (comboBoxSpreadType.Text == "勒式" || comboBoxSpreadType.Text == "Strangle"))
            {
                if (radioButtonBuyOpt2.Checked)
                    radioButtonBuyOpt.Checked = true;
                if (radioButtonSellOpt2.Checked)
                    radioButtonSellOpt.Checked = true;

                if (OptCall2.Checked)
                    OptPut.Checked = true;
                if (OptPut2.Checked)
                    OptCall.Checked = true;
            }
            else if (checkBoxOptionMin.Checked && (comboBoxSpreadType.Text == "轉換/逆轉" || comboBoxSpreadType.Text == "Conversion/Reversals"))
            {
                if (radioButtonBuyOpt2.Checked)
                    radioButtonSellOpt.Checked = true;
                if (radioButtonSellOpt2.Checked)
                    radioButtonBuyOpt.Checked = true;

                if (OptCall2.Checked)
                    OptPut.Checked = true;
                if (OptPut2.Checked)
                    OptCall.Checked = true;
            }
        }


        /// <summary>
        /// Enter on a leg-2 side button moves focus to the leg-2 call button, then mirrors leg 2
        /// into leg 1.
        /// </summary>
        private void radioButtonBuyOpt2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                OptCall2.Focus();
                comboBoxSpreadTypeCPChk2();
            }
        }

        private void radioButtonSellOpt2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                OptCall2.Focus();
                comboBoxSpreadTypeCPChk2();
            }
        }

        /// <summary>
        /// Enter on a leg-2 call/put button mirrors without moving focus.
        /// </summary>
        private void OptCall2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
                comboBoxSpreadTypeCPChk2();
        }

        private void OptPut2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
                comboBoxSpreadTypeCPChk2();
        }

        /// <summary>
        /// Leaving a leg-1 side button sends focus to the leg-1 call button and mirrors leg 1 into
        /// leg 2.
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
        /// Leaving the leg-1 call/put choice sends focus to the option quantity box, then mirrors
        /// leg 1 into leg 2.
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
        /// Leaving a leg-2 side button sends focus to the leg-2 call button and mirrors leg 2 back
        /// into leg 1.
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
        /// Leaving the leg-2 call/put choice only mirrors; focus is not redirected.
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
        /// Outside spread mode, toggling leg 2 does nothing here. comboBoxSpreadTypeCPChk2 checks
        /// the same flag again itself.
        /// </summary>
        private void radioButtonBuyOpt2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxOptionMin.Checked)
                comboBoxSpreadTypeCPChk2();
        }

        private void radioButtonSellOpt2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxOptionMin.Checked)
                comboBoxSpreadTypeCPChk2();
        }

        private void OptCall2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxOptionMin.Checked)
                comboBoxSpreadTypeCPChk2();
        }

        private void OptPut2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxOptionMin.Checked)
                comboBoxSpreadTypeCPChk2();
        }
        private void radioButtonBuyOpt_Click(object sender, EventArgs e)
        {
        }

        private void radioButtonSellOpt_Click(object sender, EventArgs e)
        {
        }

        private void OptCall_Click(object sender, EventArgs e)
        {
        }

        private void OptPut_Click(object sender, EventArgs e)
        {
        }

        private void radioButtonBuyOpt2_Click(object sender, EventArgs e)
        {
        }

        private void radioButtonSellOpt2_Click(object sender, EventArgs e)
        {
        }

        private void OptCall2_Click(object sender, EventArgs e)
        {
        }

        private void OptPut2_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region 重置按鈕
        /// <summary>
        /// Resets the world futures panel: buy side, all text cleared, limit price type, and the
        /// stop, stop-limit and trigger inputs hidden.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            radioButtonBuyWorld.Checked = true;
            textBoxWorldFutureQuantity.Text = "";
            comboBoxWorldFutureName.Text = "";
            comboBoxWorldFutureMonth.Text = "";
            textBoxWorldFuturePrice.Text = "";
            textBoxWorldFuturePrice2.Text = "";
            // The second price box and both trigger boxes with their labels are hidden, so the
            // send button's trigger-price check does not apply after a reset.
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

            // Day trade goes back to N, and both day trade choices and the market price choice are
            // re-enabled.
            radioDayTradeN.Checked = true;
            radioDayTradeN.Enabled = true;
            radioDayTradeY.Enabled = true;

            lblBoxWorldFutureName.Text = "";
            lblBoxWorldExh.Text = "";

            radioPriceMKT.Enabled = true;

            // Deselects any item in the product dropdown as well as clearing its text.
            comboBoxWorldFutureName.SelectedIndex = -1;
        }

        /// <summary>
        /// Resets the option panel to Buy + Call on both legs and clears every option input.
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
            txtBoxOptionMonth2.Text = "";
            comboBoxStrikePrice1.Text = "";
            comboBoxStrikePrice2.Text = "";
            textBoxOptionPrice.Text = "";
            // The price caption goes back to its zero display.
            label24.Text = "(0.0000)";
            checkBoxOptionMarketPrice.Checked = false;
            // White backgrounds replace the themed colors from SetupColors until SetupColors runs
            // again.
            textBoxOptionPrice.BackColor = Color.White;
            textBoxOptionQuantity.BackColor = Color.White;
        }
        #endregion

        private void secTimer_Tick(object sender, System.EventArgs e)
        {
            this.Enabled = false; //為了等登錄完成在讀取Call，否則會發生GetComno bad windows handle

            // If XMLLoadChk is not yet 1, the control stays disabled and the timer keeps running,
            // so each tick retries until the load flag is set.
            if (XMLLoadChk == 1)
            {
                this.Enabled = true;
                //記錄視窗不此作
                if (qbTemp.Count > 0)
                {
                    // Only the most recently queued entry is applied. Its board, name and quantity
                    // are read from the same index in the three parallel lists.
                    int i = qbTemp.Count - 1;
                    QuotationBoard qfTmp = (QuotationBoard)qbTemp[i];
                    string sTmp = NameTemp[i].ToString();
                    int nCOL = (int)QtyTemp[i];
                    SetInformation(qfTmp, sTmp, nCOL);
                    // qbTemp and NameTemp are cleared after use, so a later tick finds no queued
                    // board and applies nothing.
                    qbTemp.Clear();
                    NameTemp.Clear();
                }
                // The timer stops itself after the first tick that sees the flag set.
                secTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the configured Colors values to three groups of inputs: the stock and Taiwan
        /// futures entries, the option entries, and the world futures entries.
        /// </summary>
        private void SetupColors()
        {
            //證券委託
            comboBoxAccount.BackColor = Colors.OrderActnoTextBackColor;
            comboBoxAccount.ForeColor = Colors.OrderActnoTextForeColor;
            btnOrder.BackColor = Colors.OrderButtonSendBackColor1;
            btnOrder.ForeColor = Colors.OrderButtonSendForeColor1;

            textBoxTaiwanFutureQuantity.BackColor = Colors.OrderQtyTextBackColor;
            textBoxTaiwanFutureQuantity.ForeColor = Colors.OrderQtyTextForeColor;
            comboBoxTaiwanFutureName.BackColor = Colors.OrderComnoTextBackColor;
            comboBoxTaiwanFutureName.ForeColor = Colors.OrderComnoTextForeColor;
            comboBoxTaiwanFutureMonth.BackColor = Colors.OrderComymTextBackColor;
            comboBoxTaiwanFutureMonth.ForeColor = Colors.OrderComymTextForeColor;
            textBoxTaiwanFuturePrice.BackColor = Colors.OrderPriceTextBackColor;
            textBoxTaiwanFuturePrice.ForeColor = Colors.OrderPriceTextForeColor;

            //選擇權委託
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
            // Both option month boxes share the month colors. Likewise both strike boxes, both
            // world price boxes and both trigger boxes share one color pair each.
            txtBoxOptionMonth2.BackColor = Colors.OrderOPComymTextBackColor;
            txtBoxOptionMonth2.ForeColor = Colors.OrderOPComymTextForeColor;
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

            //國際期貨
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
        }

        /// <summary>
        /// Public entry point that re-applies every color, for use after the color settings change.
        /// </summary>
        public void ChangeDisplayColors()
        {
            SetupColors();
        }

        #region 台灣期貨多筆委託單
        /// <summary>
        /// Builds one pending Taiwan futures row in GLMutiOrder from the current inputs, along with
        /// fixed send/remove captions and a FUT source tag.
        /// </summary>
        private void FutureMutiOrder()
        {
            DataRow dtrow = GLMutiOrder.NewRow();
            dtrow["comno"] = comboBoxTaiwanFutureName.Text;
            dtrow["comym"] = comboBoxTaiwanFutureMonth.Text;
            // If neither the buy nor the sell button is checked, the side column is left unset.
            if (radioButtonBuy.Checked == true)
                dtrow["ps"] = "買";
            else if (radioButtonSell.Checked == true)
                dtrow["ps"] = "賣";
            dtrow["price"] = textBoxTaiwanFuturePrice.Text;
            dtrow["qty"] = textBoxTaiwanFutureQuantity.Text;

            // The market price checkbox chooses MKT; otherwise the row is LMT and uses the typed
            // price.
            if (checkBoxTaiwanFutureMarketPrice.Checked == true)
                dtrow["typ"] = "MKT";
            else
                dtrow["typ"] = "LMT";

            dtrow["send"] = "送單";
            dtrow["del"] = "移除";
            // The dt column combines the day-trade flag with a digit for the order mode: DAY adds
            // 0, FOK adds 1 and IOC adds 2. For example, day trade Y with IOC becomes "Y2". Any
            // other mode text adds no digit.
            if (TIMDtY.Checked == true)
                dtrow["dt"] = "Y";
            else if (TIMDtN.Checked == true)
                dtrow["dt"] = "N";
            switch (this.TIMOrderMode.Text)
            {
                case "DAY":
                    dtrow["dt"] = dtrow["dt"] + "0";
                    break;
                case "IOC":
                    dtrow["dt"] = dtrow["dt"] + "2";
                    break;
                case "FOK":
                    dtrow["dt"] = dtrow["dt"] + "1";
                    break;
            }
            // The millisecond count is left-padded to three digits. For example, 7 ms at 09:05:03
            // gives the index "TIM09:05:03.007".
            string strmSec = "";
            DateTime dt = System.DateTime.Now;
            strmSec = dt.Millisecond.ToString();
            strmSec = strmSec.PadLeft(3, '0');

            dtrow["index"] = "TIM" + System.DateTime.Now.ToString("HH:mm:ss") + "." + strmSec;

            // Account and company number are filled in only for this one configured company
            // setting; for other settings those columns are left unset.
            if (AppSets.Company == AppSets.Companys.WealthEVTAVIK)
            {
                dtrow["actno"] = mACTNO;
                dtrow["cno"] = mCompany;
            }
            // Each new row starts selected.
            dtrow["select"] = "＊";
            dtrow["source"] = "FUT";
            // BeginLoadData suspends notifications, index maintenance and constraint checks while
            // the single row is added, and EndLoadData restores them.
            GLMutiOrder.BeginLoadData();
            GLMutiOrder.Rows.Add(dtrow);
            GLMutiOrder.EndLoadData();
        }

        #endregion

        #region 數量Leave
        /// <summary>
        /// A blank quantity is allowed here, and the send validation catches it later. Non-blank
        /// text must parse as an int.
        /// </summary>
        private void textBoxTaiwanFutureQuantity_Leave(object sender, System.EventArgs e)
        {
            if (textBoxTaiwanFutureQuantity.Text != "")
            {
                try
                {
                    // int.Parse throws on non-digits such as "12a" and on values past int range
                    // such as "2147483648". Either failure shows the exception message, clears the
                    // box and refocuses it.
                    int.Parse(textBoxTaiwanFutureQuantity.Text);
                }
                catch (Exception ee)
                {
                    System.Windows.Forms.MessageBox.Show(ee.Message, "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    textBoxTaiwanFutureQuantity.Text = "";
                    textBoxTaiwanFutureQuantity.Focus();
                }
            }
        }

        private void textBoxOptionQuantity_Leave(object sender, System.EventArgs e)
        {
            if (textBoxOptionQuantity.Text != "")
            {
                try
                {
                    int.Parse(textBoxOptionQuantity.Text);
                }
                catch (Exception ee)
                {
                    System.Windows.Forms.MessageBox.Show(ee.Message, "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    textBoxOptionQuantity.Text = "";
                    textBoxOptionQuantity.Focus();
                }
            }
        }

        private void textBoxWorldFutureQuantity_Leave(object sender, System.EventArgs e)
        {
            if (textBoxWorldFutureQuantity.Text != "")
            {
                try
                {
                    int.Parse(textBoxWorldFutureQuantity.Text);
                }
                catch (Exception ee)
                {
                    System.Windows.Forms.MessageBox.Show(ee.Message, "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    textBoxWorldFutureQuantity.Text = "";
                    textBoxWorldFutureQuantity.Focus();
                }
            }
        }
        #endregion

        #region 僅可輸入數字 price
        /// <summary>
        /// The option price must parse as a float. Unlike the world futures price, a negative value
        /// is not rejected here.
        /// </summary>
        private void textBoxOptionPrice_Leave(object sender, System.EventArgs e)
        {
            if (textBoxOptionPrice.Text != "")
            {
                try
                {
                    float.Parse(textBoxOptionPrice.Text);
                    // Focus moves to the market price checkbox only after a successful parse.
                    checkBoxOptionMarketPrice.Focus();
                }
                catch (Exception ee)
                {
                    System.Windows.Forms.MessageBox.Show(ee.Message, "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    textBoxOptionPrice.Text = "";
                    textBoxOptionPrice.Focus();
                }
            }
        }

        /// <summary>
        /// World futures price: non-numeric text and negative values are both rejected; blank is
        /// allowed.
        /// </summary>
        private void textBoxWorldFuturePrice_Leave(object sender, System.EventArgs e)
        {
            if (textBoxWorldFuturePrice.Text != "")
            {
                try
                {
                    if (Convert.ToDouble(textBoxWorldFuturePrice.Text) < 0)
                    {
                        System.Windows.Forms.MessageBox.Show("價格不能為負數！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        textBoxWorldFuturePrice.Text = "";
                        textBoxWorldFuturePrice.Focus();
                        return;
                    }
                    // The value is parsed again as a float; text beyond float range throws here
                    // and is handled by the same catch.
                    float.Parse(textBoxWorldFuturePrice.Text);
                }
                catch (Exception ee)
                {
                    System.Windows.Forms.MessageBox.Show(ee.Message, "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    textBoxWorldFuturePrice.Text = "";
                    textBoxWorldFuturePrice.Focus();
                }
            }
        }

        /// <summary>
        /// Applies the same rules to the trigger price: blank allowed, negative or non-numeric
        /// values rejected, cleared and refocused.
        /// </summary>
        private void textTriggerPrice_Leave(object sender, System.EventArgs e)
        {
            if (textTriggerPrice.Text != "")
            {
                try
                {
                    if (Convert.ToDouble(textTriggerPrice.Text) < 0)
                    {
                        System.Windows.Forms.MessageBox.Show("價格不能為負數！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        textTriggerPrice.Text = "";
                        textTriggerPrice.Focus();
                        return;
                    }
                    float.Parse(textTriggerPrice.Text);
                }
                catch (Exception ee)
                {
                    System.Windows.Forms.MessageBox.Show(ee.Message, "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    textTriggerPrice.Text = "";
                    textTriggerPrice.Focus();
                }
            }
        }
        #endregion

        #region 國際期貨多筆委託
        //送出
        private void button4_Click(object sender, System.EventArgs e)
        {
            // Stops without any message of its own when the user level check fails.
            bool ULvlChk = UserLvlCheck();
            if (!ULvlChk)
                return;

            #region 輸入資訊驗證
            // Quantity, product, month and the product name label must all be non-empty. Every
            // failure focuses the quantity box, even when another field is the empty one.
            if (textBoxWorldFutureQuantity.Text == "" || comboBoxWorldFutureName.Text == "" ||
                comboBoxWorldFutureMonth.Text == "" || lblBoxWorldFutureName.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                textBoxWorldFutureQuantity.Focus();
                return;
            }

            // A trigger price is required only while its box is visible.
            if (textTriggerPrice.Visible && textTriggerPrice.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                textTriggerPrice.Focus();
                return;
            }

            // A price is required only for limit orders; other price types can be sent without
            // one.
            if (radioPriceLMT.Checked && textBoxWorldFuturePrice.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                textBoxWorldFuturePrice.Focus();
                return;
            }
            #endregion

            // Adds the world futures order only after every check above has passed.
            GLFutureMutiOrder();

            // The handler is raised only when one is attached, and always with the tag "GL".
            if (LockInformationPanelHandler != null)
                LockInformationPanelHandler("GL");
        }
        #endregion
    }
}
