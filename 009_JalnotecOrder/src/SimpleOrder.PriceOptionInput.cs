/*
 * Keeps the order-entry control's price and option inputs consistent with the user's choices.
 * Three price-type radio handlers (stop, limit and market) show, hide, enable and clear the price,
 * fraction and trigger fields. They read the selected futures name through FuturecomymChk to get
 * the exchange token and the fraction denominator. The buy and sell option radios repaint the
 * option panel in a buy or a sell scheme and swap the two side images; when spread mode
 * (checkBoxOptionMin) is on, they call comboBoxSpreadTypeCPChk instead. The option fields are
 * stepped through with Enter, from quantity to name to month, and each is checked through
 * OptcomymChk before focus moves on; the month step rebuilds the strike lists for the first leg
 * and, in spread mode, the second.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Jalnotec.Messages;
using Jalnotec.Common;
using Jalnotec.UI;
using Jalnotec.Client;

namespace Jalnotec.Order
{
    public partial class SimpleOrder : UserControl
    {
        #region 

        /// <summary>
        /// Runs on both check and uncheck of the stop radio, so any switch into or out of stop
        /// clears all four price boxes. ComExhname's result is split on spaces and its second token
        /// is compared with TCE below. The first space-separated token of the name text selects the
        /// TY/FV case.
        /// </summary>
        private void radioPriceSWL_CheckedChanged(object sender, EventArgs e)
        {
            string md_commoditysnameno = "";
            md_commoditysnameno = FuturecomymChk.ComExhname(comboBoxWorldFutureName.Text);

            String[] arrComExh = md_commoditysnameno.Split(new char[] { ' ' });
            String[] arrComName = comboBoxWorldFutureName.Text.Split(new char[] { ' ' });

            // Cleared before the visibility changes so that a price typed under the previous order
            // type does not carry into the new one.
            textBoxWorldFuturePrice.Text = "";
            textBoxWorldFuturePrice2.Text = "";
            textTriggerPrice.Text = "";
            textTriggerPrice2.Text = "";

            if (radioPriceSWL.Checked == true) //停損
            {
                // Both price boxes are re-enabled because the market handler leaves them disabled.
                textBoxWorldFuturePrice.Enabled = true;
                textBoxWorldFuturePrice2.Enabled = true;
                label13.Visible = true;
                textTriggerPrice.Visible = true;

                // Only under the TFN company setting does the stop branch decide the trigger
                // fraction box. For other settings, textTriggerPrice2 and label17 keep whatever
                // visibility and text they had.
                if (AppSets.Company == AppSets.Companys.TFN)
                {
                    string md_minprc2 = "";
                    md_minprc2 = FuturecomymChk.Getminprc2(comboBoxWorldFutureName.Text);
                    // A value of "1" from Getminprc2 means no fractional part, so the second
                    // trigger box and its denominator label are hidden. Any other value becomes
                    // the label text; for example "4" gives "/4". A name whose first token is TY
                    // or FV always shows "/32", whatever Getminprc2 returns.
                    if (md_minprc2 != "1")
                    {
                        textTriggerPrice2.Visible = true;
                        label17.Visible = true;
                        if (arrComName[0] == "TY" || arrComName[0] == "FV") 
                        {
                            label17.Text = "/32";
                        }
                        else
                        {
                            label17.Text = "/" + md_minprc2;
                        }
                    }
                    else
                    {
                        textTriggerPrice2.Visible = false;
                        label17.Visible = false;
                        // The default text is restored even though the label is hidden.
                        label17.Text = "/32";
                    }
                }
            }
            else //非停損
            {
                // Leaving stop hides the trigger label, the trigger box, its fraction box and the
                // denominator label. The enabled state of the price boxes is left to the handler
                // of the radio that became checked.
                label13.Visible = false;
                textTriggerPrice.Visible = false;
                label17.Visible = false;
                textTriggerPrice2.Visible = false;
                label17.Text = "/32";
            }
            // This exchange check runs whether stop was just checked or unchecked. For TCE, the
            // main price box is hidden and label15 is shown at the fixed point (328, 37) in its
            // place. For any other exchange, the box is shown and both labels are hidden.
            // ComExhname's result needs at least one space, or index 1 is out of range.
            if (arrComExh[1] == "TCE")
            {
                label15.Visible = true;
                label16.Visible = false;
                textBoxWorldFuturePrice.Visible = false;
                label15.Location = new System.Drawing.Point(328, 37);
            }
            else
            {
                label15.Visible = false;
                label16.Visible = false;
                textBoxWorldFuturePrice.Visible = true;
            }
        }
        /// <summary>
        /// Unlike the stop handler, this one does nothing on uncheck. The fields are then set by
        /// whichever price-type handler receives the check.
        /// </summary>
        private void radioPriceLMT_CheckedChanged(object sender, EventArgs e)
        {
            string md_commoditysnameno = "";
            md_commoditysnameno = FuturecomymChk.ComExhname(comboBoxWorldFutureName.Text);
            String[] arrComExh = md_commoditysnameno.Split(new char[] { ' ' });
            String[] arrComName = comboBoxWorldFutureName.Text.Split(new char[] { ' ' });
            
            if (radioPriceLMT.Checked == true)
            {
                // Re-enabled here because the market handler disables both price boxes.
                textBoxWorldFuturePrice.Enabled = true;
                textBoxWorldFuturePrice2.Enabled = true;
                label15.Visible = false;
                label16.Visible = false;
                textBoxWorldFuturePrice.Visible = true;
                // Only the trigger boxes are cleared. A limit price already typed stays in place.
                textTriggerPrice.Text = "";
                textTriggerPrice2.Text = "";
                // An empty futures name skips the fraction lookup, so textBoxWorldFuturePrice2 and
                // label14 keep their previous state.
                if (comboBoxWorldFutureName.Text != "")
                {
                    string md_minprc2 = "";
                    md_minprc2 = FuturecomymChk.Getminprc2(comboBoxWorldFutureName.Text);
                    // Applies the same rule as the stop trigger fraction, but to the limit price.
                    // "1" hides the fraction box and label14, TY or FV forces "/32", and any other
                    // value such as "8" shows "/8".
                    if (md_minprc2 != "1")
                    {
                        textBoxWorldFuturePrice2.Visible = true;
                        label14.Visible = true;
                        if (arrComName[0] == "TY" || arrComName[0] == "FV")
                        {
                            label14.Text = "/32";
                        }
                        else
                        {
                            label14.Text = "/" + md_minprc2;
                        }

                    }
                    else
                    {
                        textBoxWorldFuturePrice2.Visible = false;
                        label14.Visible = false;
                        label14.Text = "/32";
                    }
                }
            }
        }
        /// <summary>
        /// Market orders get the same layout as limit orders, including the fraction box, but both
        /// price boxes are disabled so no price can be typed. The trigger boxes are cleared as in
        /// the limit handler, and nothing happens on uncheck.
        /// </summary>
        private void radioPriceMKT_CheckedChanged(object sender, EventArgs e)
        {
            string md_commoditysnameno = "";
            md_commoditysnameno = FuturecomymChk.ComExhname(comboBoxWorldFutureName.Text);
            String[] arrComExh = md_commoditysnameno.Split(new char[] { ' ' });
            String[] arrComName = comboBoxWorldFutureName.Text.Split(new char[] { ' ' });

            if (radioPriceMKT.Checked == true)
            {
                textBoxWorldFuturePrice.Enabled = false;
                textBoxWorldFuturePrice2.Enabled = false;
                label15.Visible = false;
                label16.Visible = false;
                textTriggerPrice.Text = "";
                textTriggerPrice2.Text = "";
                textBoxWorldFuturePrice.Visible = true;
                // As with limit, the fraction decision is made only for a non-empty futures name.
                if (comboBoxWorldFutureName.Text != "")
                {
                    string md_minprc2 = "";
                    md_minprc2 = FuturecomymChk.Getminprc2(comboBoxWorldFutureName.Text);

                    if (md_minprc2 != "1")
                    {
                        textBoxWorldFuturePrice2.Visible = true;
                        label14.Visible = true;
                        if (arrComName[0] == "TY" || arrComName[0] == "FV")
                        {
                            label14.Text = "/32";
                        }
                        else
                        {
                            label14.Text = "/" + md_minprc2;
                        }                    
                     }
                     else
                     {
                        textBoxWorldFuturePrice2.Visible = false;
                        label14.Visible = false;
                        label14.Text = "/32";
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Toggles the month list between only its first entry and the full list for the current
        /// futures name. If the month combo has no items at all, neither branch runs.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (comboBoxWorldFutureMonth.Items.Count > 0)
            {
                if (checkBox1.Checked == true)
                {
                    // Removes items from index 1 until exactly one remains, so the first item is
                    // the one kept and then selected.
                    while (comboBoxWorldFutureMonth.Items.Count > 1)
                        comboBoxWorldFutureMonth.Items.RemoveAt(1);
                    comboBoxWorldFutureMonth.SelectedIndex = 0;
                }
                else
                {
                    // Rebuilds the list from the comma-separated string returned by ComYmList. For
                    // example, "A,B,C" yields three items with A selected.
                    string md_monthlist = FuturecomymChk.ComYmList(comboBoxWorldFutureName.Text);
                    String[] arrmonth = md_monthlist.Split(new char[] { ',' });

                    comboBoxWorldFutureMonth.Items.Clear();

                    for (int i = 0; i < arrmonth.Length; i++)
                    {
                        comboBoxWorldFutureMonth.Items.Add(arrmonth[i].ToString());
                    }
                    // Split always returns at least one element, even for an empty string, so the
                    // list is not empty here and index 0 is in range.
                    comboBoxWorldFutureMonth.SelectedIndex = 0;
                }
            }
        }

        #region
        /// <summary>
        /// Paints the option panel in the buy scheme when buy is checked and in the sell scheme
        /// when it is unchecked. Switching the radio pair runs this handler and the sell handler,
        /// and each else branch paints the opposite of its own side. Both calls therefore leave the
        /// scheme of whichever radio is now checked. In spread mode, no painting happens and only
        /// comboBoxSpreadTypeCPChk is called.
        /// </summary>
        private void radioButtonBuyOpt_CheckedChanged(object sender, EventArgs e)
        {
            if ((radioButtonBuyOpt.Checked == true) && (checkBoxOptionMin.Checked == false))
            {
                label20.ForeColor = (Colors.OrderBuyClickForeColor);
                label4.ForeColor = (Colors.OrderBuyClickForeColor);
                label2.ForeColor = (Colors.OrderBuyClickForeColor);
                label21.ForeColor = (Colors.OrderBuyClickForeColor);
                label3.ForeColor = (Colors.OrderBuyClickForeColor);
                label6.ForeColor = (Colors.OrderBuyClickForeColor);
                label1.ForeColor = (Colors.OrderBuyClickForeColor);
                label23.ForeColor = (Colors.OrderBuyClickForeColor);
                label5.ForeColor = (Colors.OrderBuyClickForeColor);

                radioButtonBuyOpt.ForeColor = (Colors.OrderBuyClickForeColor);
                radioButtonSellOpt.ForeColor = (Colors.OrderBuyClickForeColor);
                OptCall.ForeColor = (Colors.OrderBuyClickForeColor);
                OptPut.ForeColor = (Colors.OrderBuyClickForeColor);
                checkBoxOptionMarketPrice.ForeColor = (Colors.OrderBuyClickForeColor);
                label24.ForeColor = (Colors.OrderBuyClickForeColor);

                // Image lists are chosen by culture. For any culture other than zh-tw or en-us,
                // the ImageList is left unchanged and only the index, size and position are set.
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label28.ImageList = imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label28.ImageList = imageList3;
                }
                // In the buy scheme, label28 gets the 58×58 image (index 1) at (6, 48) and label29
                // gets the 45×45 image (index 2) at (12, 110). The sell scheme swaps the sizes and
                // uses indexes 0 and 3, so the checked side always gets the larger image. The
                // 58×58 image always comes from imageList1 or imageList3.
                label28.ImageIndex = 1;
                label28.Size = new System.Drawing.Size(58, 58);
                label28.Location = new System.Drawing.Point(6, 48);

                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label29.ImageList = imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label29.ImageList = imageList4;
                }
                label29.ImageIndex = 2;
                label29.Size = new System.Drawing.Size(45, 45);
                label29.Location = new System.Drawing.Point(12, 110);

                // The buy background is LightCoral on every listed label, panel, checkbox and
                // fsButton.
                label4.BackColor = (System.Drawing.Color.LightCoral);
                label2.BackColor = (System.Drawing.Color.LightCoral);
                label21.BackColor = (System.Drawing.Color.LightCoral);
                label3.BackColor = (System.Drawing.Color.LightCoral);
                label6.BackColor = (System.Drawing.Color.LightCoral);
                label1.BackColor = (System.Drawing.Color.LightCoral);
                label23.BackColor = (System.Drawing.Color.LightCoral);
                label5.BackColor = (System.Drawing.Color.LightCoral);
                OPTBack.BackColor = (System.Drawing.Color.LightCoral);
                panel3.BackColor = (System.Drawing.Color.LightCoral);
                label24.BackColor = (System.Drawing.Color.LightCoral);
                checkBoxOptionMin.BackColor = (System.Drawing.Color.LightCoral);
                OCHK.BackColor = (System.Drawing.Color.LightCoral);
                OCHK_Enter.BackColor = (System.Drawing.Color.LightCoral);
                checkBoxOptionMarketPrice.BackColor = (System.Drawing.Color.LightCoral);
                fsButton6.BackColor = (System.Drawing.Color.LightCoral);
                fsButton7.BackColor = (System.Drawing.Color.LightCoral);
                fsButton8.BackColor = (System.Drawing.Color.LightCoral);
                fsButton9.BackColor = (System.Drawing.Color.LightCoral);
                fsButton10.BackColor = (System.Drawing.Color.LightCoral);

                // fsButton6 gets the IndianRed theme and fsButton7 is greyed, which is the reverse
                // of the sell scheme's DarkGray and YellowGreen.
                fsButton6.ThemeColor = (System.Drawing.Color.IndianRed);
                fsButton7.ThemeColor = (System.Drawing.Color.DarkGray);

            }
            else if ((radioButtonBuyOpt.Checked == false) && (checkBoxOptionMin.Checked == false))
            {
                // Buy unchecked with spread mode off gives the sell scheme. It is identical to the
                // checked branch of radioButtonSellOpt_CheckedChanged.
                label20.ForeColor = (Colors.OrderSellClickForeColor);
                label4.ForeColor = (Colors.OrderSellClickForeColor);
                label2.ForeColor = (Colors.OrderSellClickForeColor);
                label21.ForeColor = (Colors.OrderSellClickForeColor);
                label3.ForeColor = (Colors.OrderSellClickForeColor);
                label6.ForeColor = (Colors.OrderSellClickForeColor);
                label1.ForeColor = (Colors.OrderSellClickForeColor);
                label23.ForeColor = (Colors.OrderSellClickForeColor);
                label5.ForeColor = (Colors.OrderSellClickForeColor);

                radioButtonBuyOpt.ForeColor = (Colors.OrderSellClickForeColor);
                radioButtonSellOpt.ForeColor = (Colors.OrderSellClickForeColor);
                OptCall.ForeColor = (Colors.OrderSellClickForeColor);
                OptPut.ForeColor = (Colors.OrderSellClickForeColor);
                checkBoxOptionMarketPrice.ForeColor = (Colors.OrderSellClickForeColor);
                label24.ForeColor = (Colors.OrderSellClickForeColor);

                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label28.ImageList = imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label28.ImageList = imageList4;
                }
                label28.ImageIndex = 0;
                label28.Size = new System.Drawing.Size(45, 45);
                label28.Location = new System.Drawing.Point(12, 56);

                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label29.ImageList = imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label29.ImageList = imageList3;
                }
                label29.ImageIndex = 3;
                label29.Size = new System.Drawing.Size(58, 58);
                label29.Location = new System.Drawing.Point(6, 106);

                label4.BackColor = (System.Drawing.Color.LightGreen);
                label2.BackColor = (System.Drawing.Color.LightGreen);
                label21.BackColor = (System.Drawing.Color.LightGreen);
                label3.BackColor = (System.Drawing.Color.LightGreen);
                label6.BackColor = (System.Drawing.Color.LightGreen);
                label1.BackColor = (System.Drawing.Color.LightGreen);
                label23.BackColor = (System.Drawing.Color.LightGreen);
                label5.BackColor = (System.Drawing.Color.LightGreen);
                OPTBack.BackColor = (System.Drawing.Color.LightGreen);
                panel3.BackColor = (System.Drawing.Color.LightGreen);
                label24.BackColor = (System.Drawing.Color.LightGreen);
                checkBoxOptionMin.BackColor = (System.Drawing.Color.LightGreen);
                OCHK.BackColor = (System.Drawing.Color.LightGreen);
                OCHK_Enter.BackColor = (System.Drawing.Color.LightGreen);
                checkBoxOptionMarketPrice.BackColor = (System.Drawing.Color.LightGreen);
                fsButton6.BackColor = (System.Drawing.Color.LightGreen);
                fsButton7.BackColor = (System.Drawing.Color.LightGreen);
                fsButton8.BackColor = (System.Drawing.Color.LightGreen);
                fsButton9.BackColor = (System.Drawing.Color.LightGreen);
                fsButton10.BackColor = (System.Drawing.Color.LightGreen);

                fsButton6.ThemeColor = (System.Drawing.Color.DarkGray);
                fsButton7.ThemeColor = (System.Drawing.Color.YellowGreen);

            }
            // Reached with no painting done when spread mode is on. In that case the call below is
            // this handler's only effect.
            if (checkBoxOptionMin.Checked == true)
            {
                comboBoxSpreadTypeCPChk();
            }

        }
        /// <summary>
        /// Mirrors radioButtonBuyOpt_CheckedChanged with the sides swapped: checked sell gets the
        /// green sell scheme and unchecked sell gets the coral buy scheme. A change to either
        /// scheme must be made in all four branches across both handlers. Otherwise the result of a
        /// radio switch would depend on which handler ran last.
        /// </summary>
        private void radioButtonSellOpt_CheckedChanged(object sender, EventArgs e)
        {
            if ((radioButtonSellOpt.Checked == true) && (checkBoxOptionMin.Checked == false))
            {
                label20.ForeColor = (Colors.OrderSellClickForeColor);
                label4.ForeColor = (Colors.OrderSellClickForeColor);
                label2.ForeColor = (Colors.OrderSellClickForeColor);
                label21.ForeColor = (Colors.OrderSellClickForeColor);
                label3.ForeColor = (Colors.OrderSellClickForeColor);
                label6.ForeColor = (Colors.OrderSellClickForeColor);
                label1.ForeColor = (Colors.OrderSellClickForeColor);
                label23.ForeColor = (Colors.OrderSellClickForeColor);
                label5.ForeColor = (Colors.OrderSellClickForeColor);

                radioButtonBuyOpt.ForeColor = (Colors.OrderSellClickForeColor);
                radioButtonSellOpt.ForeColor = (Colors.OrderSellClickForeColor);
                OptCall.ForeColor = (Colors.OrderSellClickForeColor);
                OptPut.ForeColor = (Colors.OrderSellClickForeColor);
                checkBoxOptionMarketPrice.ForeColor = (Colors.OrderSellClickForeColor);
                label24.ForeColor = (Colors.OrderSellClickForeColor);

                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label28.ImageList = imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label28.ImageList = imageList4;
                }
                label28.ImageIndex = 0;
                label28.Size = new System.Drawing.Size(45, 45);
                label28.Location = new System.Drawing.Point(12, 56);

                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label29.ImageList = imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label29.ImageList = imageList3;
                }
                label29.ImageIndex = 3;
                label29.Size = new System.Drawing.Size(58, 58);
                label29.Location = new System.Drawing.Point(6, 106);

                label4.BackColor = (System.Drawing.Color.LightGreen);
                label2.BackColor = (System.Drawing.Color.LightGreen);
                label21.BackColor = (System.Drawing.Color.LightGreen);
                label3.BackColor = (System.Drawing.Color.LightGreen);
                label6.BackColor = (System.Drawing.Color.LightGreen);
                label1.BackColor = (System.Drawing.Color.LightGreen);
                label23.BackColor = (System.Drawing.Color.LightGreen);
                label5.BackColor = (System.Drawing.Color.LightGreen);
                OPTBack.BackColor = (System.Drawing.Color.LightGreen);
                panel3.BackColor = (System.Drawing.Color.LightGreen);
                label24.BackColor = (System.Drawing.Color.LightGreen);
                checkBoxOptionMin.BackColor = (System.Drawing.Color.LightGreen);
                OCHK.BackColor = (System.Drawing.Color.LightGreen);
                OCHK_Enter.BackColor = (System.Drawing.Color.LightGreen);
                checkBoxOptionMarketPrice.BackColor = (System.Drawing.Color.LightGreen);
                fsButton6.BackColor = (System.Drawing.Color.LightGreen);
                fsButton7.BackColor = (System.Drawing.Color.LightGreen);
                fsButton8.BackColor = (System.Drawing.Color.LightGreen);
                fsButton9.BackColor = (System.Drawing.Color.LightGreen);
                fsButton10.BackColor = (System.Drawing.Color.LightGreen);


                fsButton6.ThemeColor = (System.Drawing.Color.DarkGray);
                fsButton7.ThemeColor = (System.Drawing.Color.YellowGreen);

            }
            else if ((radioButtonSellOpt.Checked == false) && (checkBoxOptionMin.Checked == false))
            {
                // Sell unchecked gives the buy scheme, matching the buy handler's checked branch
                // line for line.
                label20.ForeColor = (Colors.OrderBuyClickForeColor);
                label4.ForeColor = (Colors.OrderBuyClickForeColor);
                label2.ForeColor = (Colors.OrderBuyClickForeColor);
                label21.ForeColor = (Colors.OrderBuyClickForeColor);
                label3.ForeColor = (Colors.OrderBuyClickForeColor);
                label6.ForeColor = (Colors.OrderBuyClickForeColor);
                label1.ForeColor = (Colors.OrderBuyClickForeColor);
                label23.ForeColor = (Colors.OrderBuyClickForeColor);
                label5.ForeColor = (Colors.OrderBuyClickForeColor);

                radioButtonBuyOpt.ForeColor = (Colors.OrderBuyClickForeColor);
                radioButtonSellOpt.ForeColor = (Colors.OrderBuyClickForeColor);
                OptCall.ForeColor = (Colors.OrderBuyClickForeColor);
                OptPut.ForeColor = (Colors.OrderBuyClickForeColor);
                checkBoxOptionMarketPrice.ForeColor = (Colors.OrderBuyClickForeColor);
                label24.ForeColor = (Colors.OrderBuyClickForeColor);

                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label28.ImageList = imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label28.ImageList = imageList3;
                }
                label28.ImageIndex = 1;
                label28.Size = new System.Drawing.Size(58, 58);
                label28.Location = new System.Drawing.Point(6, 48);

                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label29.ImageList = imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label29.ImageList = imageList4;
                }
                label29.ImageIndex = 2;
                label29.Size = new System.Drawing.Size(45, 45);
                label29.Location = new System.Drawing.Point(12, 110);

                label4.BackColor = (System.Drawing.Color.LightCoral);
                label2.BackColor = (System.Drawing.Color.LightCoral);
                label21.BackColor = (System.Drawing.Color.LightCoral);
                label3.BackColor = (System.Drawing.Color.LightCoral);
                label6.BackColor = (System.Drawing.Color.LightCoral);
                label1.BackColor = (System.Drawing.Color.LightCoral);
                label23.BackColor = (System.Drawing.Color.LightCoral);
                label5.BackColor = (System.Drawing.Color.LightCoral);
                OPTBack.BackColor = (System.Drawing.Color.LightCoral);
                panel3.BackColor = (System.Drawing.Color.LightCoral);
                label24.BackColor = (System.Drawing.Color.LightCoral);
                checkBoxOptionMin.BackColor = (System.Drawing.Color.LightCoral);
                OCHK.BackColor = (System.Drawing.Color.LightCoral);
                OCHK_Enter.BackColor = (System.Drawing.Color.LightCoral);
                checkBoxOptionMarketPrice.BackColor = (System.Drawing.Color.LightCoral);
                fsButton6.BackColor = (System.Drawing.Color.LightCoral);
                fsButton7.BackColor = (System.Drawing.Color.LightCoral);
                fsButton8.BackColor = (System.Drawing.Color.LightCoral);
                fsButton9.BackColor = (System.Drawing.Color.LightCoral);
                fsButton10.BackColor = (System.Drawing.Color.LightCoral);

                fsButton6.ThemeColor = (System.Drawing.Color.IndianRed);
                fsButton7.ThemeColor = (System.Drawing.Color.DarkGray);


            }
            // As in the buy handler, spread mode skips all painting and only this call runs.
            if (checkBoxOptionMin.Checked == true)
            {
                comboBoxSpreadTypeCPChk();
            }
        }
        #endregion
        /// <summary>
        /// On Enter, a non-empty quantity must parse as a 32-bit integer before focus moves to the
        /// option name. An empty box does nothing on Enter.
        /// </summary>
        private void textBoxOptionQuantity_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (textBoxOptionQuantity.Text != "")
                {
                    try
                    {
                        // The parse serves as the check. Text that is not a number, or a value
                        // outside Int32's range such as 3000000000, throws and reaches the catch.
                        // The catch shows the error, clears the box and keeps focus there.
                        Int32 m1 = Int32.Parse(textBoxOptionQuantity.Text);

                        comboBoxOptionName.Focus();
                        comboBoxOptionName.Select();
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxOptionQuantity.Text = "";
                        textBoxOptionQuantity.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// On Enter, looks up the upper-cased option name with OptcomymChk.ComNameString. An empty
        /// result clears the name box and label24 and keeps focus on the name.
        /// </summary>
        private void comboBoxOptionName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (comboBoxOptionName.Text != "")
                {
                    string md_commoditysnameno = "";
                    md_commoditysnameno = OptcomymChk.ComNameString(comboBoxOptionName.Text.ToUpper());

                    // The result is split on commas. The first field replaces the typed text and
                    // the second is shown in label24, then focus moves to the first month box. A
                    // non-empty result needs at least one comma, since arrmd[1] is read.
                    if (md_commoditysnameno != "")
                    {
                        String[] arrmd = md_commoditysnameno.Split(new char[] { ',' });

                        comboBoxOptionName.Text = arrmd[0];
                        label24.Text = arrmd[1];

                        txtBoxOptionMonth1.Focus();
                        txtBoxOptionMonth1.Select();

                    }
                    else
                    {
                        comboBoxOptionName.Focus();                        
                        comboBoxOptionName.Text = "";
                        label24.Text = "";
                    }
                }
            }
        }
        private void comboBoxOptionMonth1_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
        /// <summary>
        /// Performs the same lookup as the Enter handler when focus leaves the name box, so a name
        /// that is tabbed away from is also replaced or cleared. After a successful Enter, moving
        /// focus to the month box raises this event, and the lookup runs again on the replaced
        /// text.
        /// </summary>
        private void comboBoxOptionName_Leave(object sender, EventArgs e)
        {
            if (comboBoxOptionName.Text != "")
            {
                string md_commoditysnameno = "";
                md_commoditysnameno = OptcomymChk.ComNameString(comboBoxOptionName.Text.ToUpper());

                if (md_commoditysnameno != "")
                {
                    String[] arrmd = md_commoditysnameno.Split(new char[] { ',' });

                    comboBoxOptionName.Text = arrmd[0];
                    label24.Text = arrmd[1];

                    txtBoxOptionMonth1.Focus();
                    txtBoxOptionMonth1.Select();

                }
                else
                {
                    comboBoxOptionName.Focus();
                    comboBoxOptionName.Text = "";
                    label24.Text = "";
                }
            }

        }
        private void comboBoxOptionMonth1_Leave(object sender, EventArgs e)
        { 
        }
        /// <summary>
        /// Enter on the first leg's month runs the main option-chain step. It checks the month,
        /// rebuilds leg 1's strike list for the chosen call or put, and in spread mode fills leg
        /// 2's month and strikes according to the spread type.
        /// </summary>
        private void txtBoxOptionMonth1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (txtBoxOptionMonth1.Text != "")
                {
                    try
                    {
                        string md_montclick = "";
                        string FutureOption = "";

                        // ComYmClickCHK returns the accepted month text, which replaces what was
                        // typed, or an empty string when the month is rejected.
                        md_montclick = OptcomymChk.ComYmClickCHK(txtBoxOptionMonth1.Text);

                        if (md_montclick != "")
                        {
                            // The current strike is saved before the list is cleared. A strike
                            // already chosen therefore survives re-entering the month; with none,
                            // the first listed strike is selected.
                            string str_strikeprice = "";
                            if (comboBoxStrikePrice1.Text != "")
                            {
                                str_strikeprice = comboBoxStrikePrice1.Text;
                            }
                            txtBoxOptionMonth1.Text = md_montclick;
                            comboBoxStrikePrice1.Focus();
                            comboBoxStrikePrice1.Select();
                            // With neither OptCall nor OptPut checked, FutureOption stays empty
                            // and is passed to the lookup as an empty string.
                            if (OptCall.Checked == true)
                            {
                                FutureOption = "C";
                            }
                            if (OptPut.Checked == true)
                            {
                                FutureOption = "P";
                            }

                            // ComboXmlString returns the strikes for this month, side and
                            // upper-cased name as one comma-separated string, and each field
                            // becomes a list item. Split never returns an empty array, so
                            // selecting index 0 below is always in range.
                            string comboxml = OptcomymChk.ComboXmlString(txtBoxOptionMonth1.Text, FutureOption, comboBoxOptionName.Text.ToUpper());
                            String[] arrcombo = comboxml.Split(new char[] { ',' });

                            comboBoxStrikePrice1.Items.Clear();

                            for (int i = 0; i < arrcombo.Length; i++)
                            {
                                comboBoxStrikePrice1.Items.Add(arrcombo[i].ToString());
                            }

                            if (str_strikeprice != "")
                                comboBoxStrikePrice1.Text = str_strikeprice;
                            else
                                comboBoxStrikePrice1.SelectedIndex = 0;



                            // The spread type text is matched in both its Chinese and English
                            // forms, and each type fills leg 2 differently. FutureOption is reused
                            // for leg 2 and keeps leg 1's value if neither OptCall2 nor OptPut2 is
                            // checked.
                            if (checkBoxOptionMin.Checked == true)
                            {
                                // For a price spread, leg 2 takes leg 1's month, gets its own
                                // strike list for its call or put, and starts at the first strike.
                                if (comboBoxSpreadType.Text == "價格" || comboBoxSpreadType.Text == "Price")
                                {
                                    txtBoxOptionMonth2.Text = txtBoxOptionMonth1.Text;
                                    if (OptCall2.Checked == true)
                                    {
                                        FutureOption = "C";
                                    }
                                    if (OptPut2.Checked == true)
                                    {
                                        FutureOption = "P";
                                    }
                                    comboBoxStrikePrice2.Items.Clear();
                                    comboxml = OptcomymChk.ComboXmlString(txtBoxOptionMonth2.Text, FutureOption, comboBoxOptionName.Text.ToUpper());
                                    String[] arrcombo2 = comboxml.Split(new char[] { ',' });
                                    for (int i = 0; i < arrcombo2.Length; i++)
                                    {
                                        comboBoxStrikePrice2.Items.Add(arrcombo2[i].ToString());
                                    }
                                    comboBoxStrikePrice2.SelectedIndex = 0;
                                }
                                else if (comboBoxSpreadType.Text == "跨月" || comboBoxSpreadType.Text == "Time")
                                {
                                    // For a time spread, only the strike is copied. Leg 2's month
                                    // box and strike list are not touched here.
                                    comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
                                }
                                else if (comboBoxSpreadType.Text == "跨式" || comboBoxSpreadType.Text == "Straddle")
                                {
                                    // For a straddle, leg 2 uses the same month as leg 1, gets a
                                    // fresh strike list, and takes the same strike as leg 1.
                                    txtBoxOptionMonth2.Text = txtBoxOptionMonth1.Text;
                                    if (OptCall2.Checked == true)
                                    {
                                        FutureOption = "C";
                                    }
                                    if (OptPut2.Checked == true)
                                    {
                                        FutureOption = "P";
                                    }
                                    comboBoxStrikePrice2.Items.Clear();
                                    comboxml = OptcomymChk.ComboXmlString(txtBoxOptionMonth2.Text, FutureOption, comboBoxOptionName.Text.ToUpper());
                                    String[] arrcombo2 = comboxml.Split(new char[] { ',' });
                                    for (int i = 0; i < arrcombo2.Length; i++)
                                    {
                                        comboBoxStrikePrice2.Items.Add(arrcombo2[i].ToString());
                                    }
                                    comboBoxStrikePrice2.Text = comboBoxStrikePrice1.Text;
                                }
                                else if (comboBoxSpreadType.Text == "勒式" || comboBoxSpreadType.Text == "Strangle")
                                {
                                    // For a strangle, leg 2 gets the same month and a fresh strike
                                    // list as in the straddle case. It starts at the first strike
                                    // instead of copying leg 1's.
                                    txtBoxOptionMonth2.Text = txtBoxOptionMonth1.Text;
                                    if (OptCall2.Checked == true)
                                    {
                                        FutureOption = "C";
                                    }
                                    if (OptPut2.Checked == true)
                                    {
                                        FutureOption = "P";
                                    }
                                    comboBoxStrikePrice2.Items.Clear();
                                    comboxml = OptcomymChk.ComboXmlString(txtBoxOptionMonth2.Text, FutureOption, comboBoxOptionName.Text.ToUpper());
                                    String[] arrcombo2 = comboxml.Split(new char[] { ',' });
                                    for (int i = 0; i < arrcombo2.Length; i++)
                                    {
                                        comboBoxStrikePrice2.Items.Add(arrcombo2[i].ToString());
                                    }
                                    comboBoxStrikePrice2.SelectedIndex = 0;
                                }
                            }

                        }
                        else
                        {
                            // A rejected month clears the month box and leg 1's strike list and
                            // keeps focus on the month.
                            System.Windows.Forms.MessageBox.Show("商品月份錯誤", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            txtBoxOptionMonth1.Focus();
                            txtBoxOptionMonth1.Text = "";
                            comboBoxStrikePrice1.Items.Clear();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception in the block above, whether from a lookup or from filling
                        // the lists, shows its message, clears the month box and returns focus to
                        // it.
                        System.Windows.Forms.MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtBoxOptionMonth1.Text = "";
                        txtBoxOptionMonth1.Focus();
                    }
                }
            }
        }
    }
}
