/*
 * Drives the world-futures order-entry part of the user control, through its event handlers. The
 * buy and sell radio handlers repaint shared labels, buttons and panels in buy or sell colors and
 * swap the two side images. Selecting a product fills the name, exchange and contract-month fields
 * from FuturecomymChk lookups, and resets the price and trigger inputs. For the Rensaren company
 * it also sets the fraction box and enables only the order types the product's flag strings allow.
 * The Enter key moves focus from quantity to product to month to price, and the stop-price handler
 * shows or hides the trigger-price fields for the selected product.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using FSCAPIATLLib;

using Jalnotec.Common;

namespace Jalnotec.Order
{
    /// <summary>
    /// Summary description for UCMandateRensaren.
    /// </summary>
    public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Applies the buy or sell appearance depending on whether the buy button is now checked,
        /// so it does useful work on both check and uncheck. Every branch sets the same set of
        /// controls, which keeps the form from showing a mix of buy and sell colors.
        /// </summary>
        private void radioButtonBuyWorld_CheckedChanged(object sender, System.EventArgs e)
        {
            // Buy side: buy fore color, LightCoral backgrounds, and label27 enlarged to 58x58
            // while label26 shrinks to 45x45, so the chosen side's image is the larger one.
            if (radioButtonBuyWorld.Checked)
            {
                radioButtonBuyWorld.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioButtonSellWorld.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label8.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label10.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label9.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label7.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label11.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioPriceLMT.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioPriceMKT.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioPriceSTP.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioPriceSWL.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label12.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioDayTradeY.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioDayTradeN.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label13.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                lblBoxWorldExh.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label14.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label15.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label16.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label17.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                checkBox1.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                // The image list comes from AppSets.LanguageCulture; for any culture other than
                // "zh-tw" or "en-us", label27 keeps whichever image list it already had and only
                // its index, size and position change.
                if (Jalnotec.Common.AppSets.LanguageCulture == "zh-tw")
                {
                    label27.ImageList = imageList1;
                }
                else if (Jalnotec.Common.AppSets.LanguageCulture == "en-us")
                {
                    label27.ImageList = imageList3;
                }
                // Index 1 of the list is the image shown for buy when it is selected; the sell
                // branch uses index 0 for the same label.
                label27.ImageIndex = 1;
                // The 58x58 image at (6,48) and the 45x45 image at (12,110) in the other label are
                // the pair the sell branch swaps to 45x45 at (12,56) and 58x58 at (6,106).
                label27.Size = new Size(58, 58);
                label27.Location = new System.Drawing.Point(6, 48);
                if (Jalnotec.Common.AppSets.LanguageCulture == "zh-tw")
                {
                    label26.ImageList = imageList2;
                }
                else if (Jalnotec.Common.AppSets.LanguageCulture == "en-us")
                {
                    label26.ImageList = imageList4;
                }
                label26.ImageIndex = 2;
                label26.Size = new Size(45, 45);
                label26.Location = new Point(12, 110);
                // Background colors cover labels, the GLBack, GLCHK and GLCHK_Enter controls,
                // panel2, the check boxes, the day-trade radios and fsButton11 to fsButton15, so
                // the whole input area shares one tint.
                label8.BackColor = Color.LightCoral;
                label10.BackColor = Color.LightCoral;
                label9.BackColor = Color.LightCoral;
                label7.BackColor = Color.LightCoral;
                label11.BackColor = Color.LightCoral;
                label12.BackColor = Color.LightCoral;
                label13.BackColor = Color.LightCoral;
                GLBack.BackColor = Color.LightCoral;
                lblBoxWorldFutureName.BackColor = Color.LightCoral;
                lblBoxWorldExh.BackColor = Color.LightCoral;
                label14.BackColor = Color.LightCoral;
                label17.BackColor = Color.LightCoral;
                panel2.BackColor = Color.LightCoral;
                label16.BackColor = Color.LightCoral;
                label15.BackColor = Color.LightCoral;
                checkBox1.BackColor = Color.LightCoral;
                GLCHK.BackColor = Color.LightCoral;
                GLCHK_Enter.BackColor = Color.LightCoral;
                checkBox3.BackColor = Color.LightCoral;
                radioDayTradeY.BackColor = Color.LightCoral;
                radioDayTradeN.BackColor = Color.LightCoral;
                fsButton11.BackColor = Color.LightCoral;
                fsButton12.BackColor = Color.LightCoral;
                fsButton13.BackColor = Color.LightCoral;
                fsButton14.BackColor = Color.LightCoral;
                fsButton15.BackColor = Color.LightCoral;
                // fsButton11 gets the IndianRed theme and fsButton12 goes gray on the buy side;
                // the sell branch reverses this with fsButton12 YellowGreen and fsButton11
                // DarkGray.
                fsButton11.ThemeColor = System.Drawing.Color.IndianRed;
                fsButton12.ThemeColor = System.Drawing.Color.DarkGray;
                label39.BackColor = Color.LightCoral;
            }
            else
            {
                // Sell side: the same values radioButtonSellWorld_CheckedChanged applies when sell
                // is checked, so either handler leaves the form in the same sell state.
                radioButtonBuyWorld.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioButtonSellWorld.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label8.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label10.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label9.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label7.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label11.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioPriceLMT.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioPriceMKT.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioPriceSTP.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioPriceSWL.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label12.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioDayTradeY.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioDayTradeN.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label13.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                lblBoxWorldExh.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label14.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label15.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label16.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label17.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                checkBox1.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                if (Jalnotec.Common.AppSets.LanguageCulture == "zh-tw")
                {
                    label27.ImageList = imageList2;
                }
                else if (Jalnotec.Common.AppSets.LanguageCulture == "en-us")
                {
                    label27.ImageList = imageList4;
                }
                label27.ImageIndex = 0;
                label27.Size = new Size(45, 45);
                label27.Location = new Point(12, 56);
                if (Jalnotec.Common.AppSets.LanguageCulture == "zh-tw")
                {
                    label26.ImageList = imageList1;
                }
                else if (Jalnotec.Common.AppSets.LanguageCulture == "en-us")
                {
                    label26.ImageList = imageList3;
                }
                label26.ImageIndex = 3;
                label26.Size = new Size(58, 58);
                label26.Location = new System.Drawing.Point(6, 106);
                label8.BackColor = Color.LightGreen;
                label10.BackColor = Color.LightGreen;
                label9.BackColor = Color.LightGreen;
                label7.BackColor = Color.LightGreen;
                label11.BackColor = Color.LightGreen;
                label12.BackColor = Color.LightGreen;
                label13.BackColor = Color.LightGreen;
                GLBack.BackColor = Color.LightGreen;
                lblBoxWorldFutureName.BackColor = Color.LightGreen;
                lblBoxWorldExh.BackColor = Color.LightGreen;
                label14.BackColor = Color.LightGreen;
                label17.BackColor = Color.LightGreen;
                panel2.BackColor = Color.LightGreen;
                label16.BackColor = Color.LightGreen;
                label15.BackColor = Color.LightGreen;
                checkBox1.BackColor = Color.LightGreen;
                GLCHK.BackColor = Color.LightGreen;
                GLCHK_Enter.BackColor = Color.LightGreen;
                checkBox3.BackColor = Color.LightGreen;
                radioDayTradeY.BackColor = Color.LightGreen;
                radioDayTradeN.BackColor = Color.LightGreen;
                fsButton11.BackColor = Color.LightGreen;
                fsButton12.BackColor = Color.LightGreen;
                fsButton13.BackColor = Color.LightGreen;
                fsButton14.BackColor = Color.LightGreen;
                fsButton15.BackColor = Color.LightGreen;
                fsButton11.ThemeColor = System.Drawing.Color.DarkGray;
                fsButton12.ThemeColor = System.Drawing.Color.YellowGreen;
                label39.BackColor = Color.LightGreen;
            }
        }

        /// <summary>
        /// Mirror of the buy handler: a checked sell button applies the sell appearance, and an
        /// unchecked one applies the buy colors and layout.
        /// </summary>
        private void radioButtonSellWorld_CheckedChanged(object sender, System.EventArgs e)
        {
            // Sell side: sell fore color, LightGreen backgrounds, label27 shrunk to 45x45 and
            // label26 enlarged to 58x58.
            if (radioButtonSellWorld.Checked)
            {
                radioButtonBuyWorld.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioButtonSellWorld.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label8.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label10.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label9.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label7.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label11.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioPriceLMT.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioPriceMKT.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioPriceSTP.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioPriceSWL.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label12.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioDayTradeY.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioDayTradeN.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label13.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                lblBoxWorldExh.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label14.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label15.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label16.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label17.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                checkBox1.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                // As in the buy handler, a culture that is neither "zh-tw" nor "en-us" leaves the
                // label's current image list in place.
                if (Jalnotec.Common.AppSets.LanguageCulture == "zh-tw")
                {
                    label27.ImageList = imageList2;
                }
                else if (Jalnotec.Common.AppSets.LanguageCulture == "en-us")
                {
                    label27.ImageList = imageList4;
                }
                label27.ImageIndex = 0;
                label27.Size = new Size(45, 45);
                label27.Location = new Point(12, 56);
                if (Jalnotec.Common.AppSets.LanguageCulture == "zh-tw")
                {
                    label26.ImageList = imageList1;
                }
                else if (Jalnotec.Common.AppSets.LanguageCulture == "en-us")
                {
                    label26.ImageList = imageList3;
                }
                label26.ImageIndex = 3;
                label26.Size = new Size(58, 58);
                label26.Location = new System.Drawing.Point(6, 106);

                // The same set of background controls as the buy handler, tinted LightGreen.
                label8.BackColor = Color.LightGreen;
                label10.BackColor = Color.LightGreen;
                label9.BackColor = Color.LightGreen;
                label7.BackColor = Color.LightGreen;
                label11.BackColor = Color.LightGreen;
                label12.BackColor = Color.LightGreen;
                label13.BackColor = Color.LightGreen;
                GLBack.BackColor = Color.LightGreen;
                lblBoxWorldFutureName.BackColor = Color.LightGreen;
                lblBoxWorldExh.BackColor = Color.LightGreen;
                label14.BackColor = Color.LightGreen;
                label17.BackColor = Color.LightGreen;
                panel2.BackColor = Color.LightGreen;
                label16.BackColor = Color.LightGreen;
                label15.BackColor = Color.LightGreen;
                checkBox1.BackColor = Color.LightGreen;
                GLCHK.BackColor = Color.LightGreen;
                GLCHK_Enter.BackColor = Color.LightGreen;
                checkBox3.BackColor = Color.LightGreen;
                radioDayTradeY.BackColor = Color.LightGreen;
                radioDayTradeN.BackColor = Color.LightGreen;
                fsButton11.BackColor = Color.LightGreen;
                fsButton12.BackColor = Color.LightGreen;
                fsButton13.BackColor = Color.LightGreen;
                fsButton14.BackColor = Color.LightGreen;
                fsButton15.BackColor = Color.LightGreen;
                fsButton11.ThemeColor = System.Drawing.Color.DarkGray;
                fsButton12.ThemeColor = System.Drawing.Color.YellowGreen;
                label39.BackColor = Color.LightGreen;
            }
            else
            {
                // Buy side again: fore colors, sizes, positions and LightCoral backgrounds match
                // the checked branch of radioButtonBuyWorld_CheckedChanged.
                radioButtonBuyWorld.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioButtonSellWorld.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label8.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label10.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label9.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label7.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label11.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioPriceLMT.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioPriceMKT.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioPriceSTP.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioPriceSWL.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label12.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioDayTradeY.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioDayTradeN.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label13.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                lblBoxWorldExh.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label14.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label15.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label16.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label17.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                checkBox1.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                // Here label27 takes imageList1 and label26 imageList2 directly, with no check of
                // LanguageCulture.
                label27.ImageList = imageList1;
                label27.ImageIndex = 1;
                label27.Size = new Size(58, 58);
                label27.Location = new Point(6, 48);
                label26.ImageList = imageList2;
                label26.ImageIndex = 2;
                label26.Size = new Size(45, 45);
                label26.Location = new Point(12, 110);
                label8.BackColor = Color.LightCoral;
                label10.BackColor = Color.LightCoral;
                label9.BackColor = Color.LightCoral;
                label7.BackColor = Color.LightCoral;
                label11.BackColor = Color.LightCoral;
                label12.BackColor = Color.LightCoral;
                label13.BackColor = Color.LightCoral;
                GLBack.BackColor = Color.LightCoral;
                lblBoxWorldFutureName.BackColor = Color.LightCoral;
                lblBoxWorldExh.BackColor = Color.LightCoral;
                label14.BackColor = Color.LightCoral;
                label17.BackColor = Color.LightCoral;
                panel2.BackColor = Color.LightCoral;
                label16.BackColor = Color.LightCoral;
                label15.BackColor = Color.LightCoral;
                checkBox1.BackColor = Color.LightCoral;
                GLCHK.BackColor = Color.LightCoral;
                GLCHK_Enter.BackColor = Color.LightCoral;
                checkBox3.BackColor = Color.LightCoral;
                radioDayTradeY.BackColor = Color.LightCoral;
                radioDayTradeN.BackColor = Color.LightCoral;
                fsButton11.BackColor = Color.LightCoral;
                fsButton12.BackColor = Color.LightCoral;
                fsButton13.BackColor = Color.LightCoral;
                fsButton14.BackColor = Color.LightCoral;
                fsButton15.BackColor = Color.LightCoral;
                fsButton11.ThemeColor = System.Drawing.Color.IndianRed;
                fsButton12.ThemeColor = System.Drawing.Color.DarkGray;
                label39.BackColor = Color.LightCoral;
            }
        }

        /// <summary>
        /// On Enter, checks that the quantity text is a whole number before moving focus on to the
        /// product combo; other keys pass through untouched.
        /// </summary>
        private void textBoxWorldFutureQuantity_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // An empty quantity skips validation and focus stays in the box, so Enter on a
                // blank field does nothing.
                if (textBoxWorldFutureQuantity.Text != "")
                {
                    try
                    {
                        // int.Parse acts only as a check here; the parsed value is not used. Text
                        // such as "12a" throws a format error and "3000000000" overflows Int32,
                        // and both land in the catch.
                        int intqty = int.Parse(textBoxWorldFutureQuantity.Text);

                        comboBoxWorldFutureName.Focus();
                        comboBoxWorldFutureName.Select();
                    }
                    catch (System.Exception ex)
                    {
                        // On failure the exception message is shown, the box is cleared and focus
                        // returns to it, so the user must retype before focus can advance.
                        MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxWorldFutureQuantity.Text = "";
                        textBoxWorldFutureQuantity.Focus();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the order inputs for the newly chosen product: it resets price and trigger
        /// controls, loads names and contract months, and for Rensaren it limits the price types
        /// and day-trade choice to what the product's flags allow.
        /// </summary>
        private void comboBoxWorldFutureName_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // An empty selection is ignored, so the lookups below never receive a blank product.
            if (comboBoxWorldFutureName.Text == "")
            {
                return;
            }

            // The full product name comes from FuturecomymChk.ComFullname, keyed by the combo
            // text.
            string S1 = "";
            S1 = FuturecomymChk.ComFullname(comboBoxWorldFutureName.Text);
            lblBoxWorldFutureName.Text = S1;
            string ss = comboBoxWorldFutureName.Text;
            // The first space-separated token of the combo text is the product root checked
            // against TY, US and FV below.
            string[] arrsym = ss.Split(new char[] { ' ' });
            // Resets the form to a plain limit order: trigger fields hidden, limit price and
            // non-day-trade selected, checkBox1 cleared, trigger texts emptied.
            label13.Visible = false;
            textTriggerPrice.Visible = false;
            radioPriceLMT.Checked = true;
            radioDayTradeN.Checked = true;

            label15.Visible = false;
            label16.Visible = false;
            textBoxWorldFuturePrice.Visible = true;

            textTriggerPrice2.Visible = false;
            label17.Visible = false;

            checkBox1.Checked = false;

            textTriggerPrice.Text = "";
            textTriggerPrice2.Text = "";
            // The ChangeChk field set to "1" keeps the current price text through this one product
            // change; it is put back to "0" right after, so the next selection clears the prices
            // again.
            if (ChangeChk != "1")
            {
                textBoxWorldFuturePrice.Text = "";
                textBoxWorldFuturePrice2.Text = "";
            }
            ChangeChk = "0";

            // Only Rensaren uses a second price box for the fractional part; other companies leave
            // textBoxWorldFuturePrice2 and label14 as they were.
            if (AppSets.Company ==AppSets.Companys.Rensaren )
            {
                    string maxprcs = "";
                // Getminprc2 returns the fraction denominator as text, where "1" means whole
                // prices with no fraction box.
                maxprcs = FuturecomymChk.Getminprc2(comboBoxWorldFutureName.Text);   
                    
                    // TY, US and FV always show the fraction box in 32nds, whatever Getminprc2
                    // returns.
                    if (arrsym[0] == "TY" || arrsym[0] == "US" || arrsym[0] == "FV")
                    {
                        textBoxWorldFuturePrice2.Visible = true;
                        label14.Visible = true;
                        label14.Text = "/32";
                    } 
                    else if (maxprcs != "1")   
                    {
                        // Any other denominator shows the box with that value, e.g. "4" makes
                        // label14 read "/4".
                        textBoxWorldFuturePrice2.Visible = true;
                        label14.Visible = true;
                        label14.Text="/"+maxprcs;
                    }
                    else 
                    {
                        // With a denominator of "1" the fraction box is hidden and label14 is
                        // reset to "/32".
                        textBoxWorldFuturePrice2.Visible = false;
                        label14.Visible = false;
                        label14.Text = "/32";
                    }   
                    
            }
            // The exchange label is filled from ComExhname; radioPriceSTP_CheckedChanged later
            // splits the same lookup to decide which price boxes to show.
            S1 = FuturecomymChk.ComExhname(comboBoxWorldFutureName.Text);
            lblBoxWorldExh.Text = S1;  
                        
            string strYmlist = "";
            // ComYmList returns the contract months as one comma-separated string, one combo item
            // per field.
            strYmlist = FuturecomymChk.ComYmList(comboBoxWorldFutureName.Text);
            string[] arrYmlist;

            // An empty string still splits into one empty field, so the month combo gets one blank
            // item and SelectedIndex 0 below does not throw.
            arrYmlist = strYmlist.Split(new char[] { ',' });

            comboBoxWorldFutureMonth.Items.Clear();
            for (int ii = 0; ii < arrYmlist.Length; ii++)
            {
                comboBoxWorldFutureMonth.Items.Add(arrYmlist[ii].ToString());
            }
            // The first month is preselected by default.
            comboBoxWorldFutureMonth.SelectedIndex = 0;
            //20091103 add query chk string for only lasted month can be used
            strYmlist = FuturecomymChk.ComstpflagtChk(comboBoxWorldFutureName.Text);
            // The ComstpflagtChk result is comma-separated; a first field of "TCE" switches the
            // preselected month to the last one in the list.
            arrYmlist = strYmlist.Split(new char[] { ',' });
            if (arrYmlist[0].ToString() == "TCE" && comboBoxWorldFutureMonth.Items.Count > 0)
            {
                comboBoxWorldFutureMonth.SelectedIndex = comboBoxWorldFutureMonth.Items.Count - 1;
            }

            // Reading fields 1 to 3 requires the ComstpflagtChk string to hold at least four
            // comma-separated fields; fewer throws an IndexOutOfRangeException.
            strYmlist = arrYmlist[1].ToString();
            strYmlist = arrYmlist[2].ToString();
            strYmlist = arrYmlist[3].ToString();

            //20100420 add 查詢市程,非市場的商品,不可使用市場單的切換
            if (arrYmlist[0].ToString() == "HKF")
            {
                // A first field of "HKF" forces a limit order and disables the market-price
                // option; any other value enables it again.
                radioPriceLMT.Checked = true;
                radioPriceMKT.Enabled = false;  
            }
            else
            {
                // For Rensaren these Enabled settings are replaced by the order-type flags further
                // down, so the HKF rule only holds for other companies.
                radioPriceMKT.Enabled = true;
            }

            // Rensaren limits the price types and day-trade choice to those its product flags
            // allow.
            if (AppSets.Company == AppSets.Companys.Rensaren)//20100602 過濾筆類型
            {
                string[] arrDayTrade;
                string Ordtyp;
                // RefcoGLComnoOrdtyp returns comma-separated "1"/"0" flags; at least five fields
                // are needed or the indexing below throws.
                Ordtyp = FuturecomymChk.RefcoGLComnoOrdtyp(comboBoxWorldFutureName.Text).Trim();

                radioPriceLMT.Visible = true;
                radioPriceMKT.Visible = true;
                radioPriceSTP.Visible = true;
                radioPriceSWL.Visible = true;
                radioDayTradeY.Visible = true;
                radioDayTradeN.Visible = true;

                // All order types are made visible but disabled first, so only the flags set to
                // "1" end up enabled.
                radioPriceLMT.Enabled = false;
                radioPriceMKT.Enabled = false;
                radioPriceSTP.Enabled = false;
                radioPriceSWL.Enabled = false;
                radioDayTradeY.Enabled = false;
                radioDayTradeN.Enabled = false;

                // Flag order is LMT, MKT, SWL, STP, day trade; "1,1,0,1,0" enables LMT, MKT and
                // STP and leaves SWL and day trade disabled.
                arrDayTrade = Ordtyp.Split(new char[] { ',' });

                if (arrDayTrade[0].ToString() == "1")
                {
                    radioPriceLMT.Enabled = true;
                }
                if (arrDayTrade[1].ToString() == "1")
                {
                    radioPriceMKT.Enabled = true;
                }
                // The third flag controls SWL and the fourth STP, the reverse of the radio button
                // order above.
                if (arrDayTrade[2].ToString() == "1")
                {
                    radioPriceSWL.Enabled = true;
                }
                if (arrDayTrade[3].ToString() == "1")
                {
                    radioPriceSTP.Enabled = true;
                }
                // Either way the non-day-trade choice is checked, so a disabled day-trade pair
                // never holds the Y option.
                if (arrDayTrade[4].ToString() == "1")
                {
                    radioDayTradeY.Enabled = true;
                    radioDayTradeN.Enabled = true;
                    radioDayTradeN.Checked = true;
                }
                else
                {
                    radioDayTradeY.Enabled = false;
                    radioDayTradeN.Enabled = false;
                    radioDayTradeN.Checked = true;
                }

                //判斷商品是否可以下當沖
                string ComnoDTOver;
                // GetComnoDTOver runs after the fifth flag and sets both day-trade buttons in
                // every branch, so its value alone decides the final day-trade state.
                ComnoDTOver = FuturecomymChk.GetComnoDTOver(comboBoxWorldFutureName.Text).Trim();
                if (ComnoDTOver == "1")
                {
                    radioDayTradeY.Enabled = true;
                    radioDayTradeN.Enabled = true;
                    radioDayTradeN.Checked = true;
                }
                else
                {
                    radioDayTradeY.Enabled = false;
                    radioDayTradeN.Enabled = false;
                    radioDayTradeN.Checked = true;
                }

                //20100520   判斷checkBox3是否有打勾，有打勾才可以點當沖
                if (radioDayTradeY.Enabled == true && radioDayTradeN.Enabled == true)
                {
                    // When day trade is allowed, checkBox3 picks the default: checked selects day
                    // trade, unchecked selects non-day-trade.
                    if (checkBox3.Checked == true)
                    {
                        radioDayTradeY.Checked = true;
                    }
                    else
                    {
                        radioDayTradeN.Checked = true;
                    }
                }

                string[] arr;
                // The product root is split out again to apply a fixed order-type rule for a list
                // of roots.
                arr = comboBoxWorldFutureName.Text.Split(new char[] { ' ' });

                // For these roots the flag results are overridden: LMT, MKT and SWL end up enabled
                // and STP disabled.
                if (arr[0].ToString() == "C" || arr[0].ToString() == "S" || arr[0].ToString() == "BO"
                    || arr[0].ToString() == "SM" || arr[0].ToString() == "W" || arr[0].ToString() == "O"
                    || arr[0].ToString() == "YM" || arr[0].ToString() == "US" || arr[0].ToString() == "TY"
                    || arr[0].ToString() == "TU" || arr[0].ToString() == "FV" || arr[0].ToString() == "DJ"
                    || arr[0].ToString() == "YK" || arr[0].ToString() == "YC" || arr[0].ToString() == "RR" || arr[0].ToString() == "YC")
                {
                    // Disabling all four and then enabling three leaves STP as the only disabled
                    // price type for these roots.
                    radioPriceLMT.Enabled = false;
                    radioPriceMKT.Enabled = false;
                    radioPriceSTP.Enabled = false;
                    radioPriceSWL.Enabled = false;
                    radioPriceLMT.Enabled = true;
                    radioPriceMKT.Enabled = true;

                    radioPriceSWL.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Enter in the product combo moves focus to the contract-month combo, continuing the Enter
        /// chain that starts at the quantity box.
        /// </summary>
        private void comboBoxWorldFutureName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                comboBoxWorldFutureMonth.Focus();
                comboBoxWorldFutureMonth.Select();
            }
        }

        /// <summary>
        /// Enter in the month combo moves focus to the price box, the last step of the Enter chain.
        /// </summary>
        private void comboBoxWorldFutureMonth_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                textBoxWorldFuturePrice.Focus();
                textBoxWorldFuturePrice.Select();
            }
        }

        /// <summary>
        /// Runs on both check and uncheck of the stop option: it clears all price and trigger
        /// texts, shows or hides the trigger inputs, then sets the limit price boxes from the
        /// product's exchange.
        /// </summary>
        private void radioPriceSTP_CheckedChanged(object sender, System.EventArgs e)
        {
            // Reads the exchange name from ComExhname; its second space-separated token is indexed
            // below, so a value with fewer than two tokens throws.
            string S1 = "", minprc = "";
            S1 = FuturecomymChk.ComExhname(comboBoxWorldFutureName.Text);
            string[] Explod;
            string[] ss;
            Explod = S1.Split(new char[] { ' ' });
            ss = comboBoxWorldFutureName.Text.Split(new char[] { ' ' });

            // Any switch into or out of stop clears both price and trigger texts, so values typed
            // for one order type never carry into the other.
            textBoxWorldFuturePrice.Text = "";
            textBoxWorldFuturePrice2.Text = "";
            textTriggerPrice.Text = "";
            textTriggerPrice2.Text = "";

            // Checked: the price boxes are enabled and the trigger label and first trigger box are
            // shown.
            if (radioPriceSTP.Checked == true)
            {
                textBoxWorldFuturePrice.Enabled = true;
                textBoxWorldFuturePrice2.Enabled = true;
                label13.Visible = true;
                textTriggerPrice.Visible = true;

                // For Rensaren the trigger's fraction box follows the product's fraction rule;
                // other companies show only the whole-number trigger box.
                if (AppSets.Company == AppSets.Companys.Rensaren)
                {
                    minprc = "";
                    minprc = FuturecomymChk.Getminprc2(comboBoxWorldFutureName.Text);

                    // The trigger price uses the same fraction rule as the limit price, where "1"
                    // means whole ticks and hides the fraction box. TY, US and FV always take
                    // their fraction in 32nds; every other root uses the Getminprc2 denominator.
                    if (minprc != "1" || ss[0].ToString() == "TY" || ss[0].ToString() == "US" || ss[0].ToString() == "FV")
                    {
                        textTriggerPrice2.Visible = true;
                        label17.Visible = true;
                        if (ss[0].ToString() == "TY" || ss[0].ToString() == "US" || ss[0].ToString() == "FV")
                        {
                            label17.Text = "/32";
                        }
                        else
                        {
                            label17.Text = "/" + minprc;
                        }
                    }
                    else
                    {
                        textTriggerPrice2.Visible = false;
                        label17.Visible = false;
                        label17.Text = "/32";
                    }
                }
            }
            else
            {
                // Unchecked: both trigger boxes and their labels are hidden and label17 goes back
                // to "/32".
                label13.Visible = false;
                textTriggerPrice.Visible = false;
                label17.Visible = false;
                textTriggerPrice2.Visible = false;
                label17.Text = "/32";
            }

            // This runs whether stop was just checked or unchecked: for TCE, CBT, OSE and EUX both
            // price boxes and label14 are hidden and label16 is shown in their place.
            if (Explod[1].ToString() == "TCE" || Explod[1].ToString() == "CBT" || Explod[1].ToString() == "OSE" || Explod[1].ToString() == "EUX")
            {
                label15.Visible = false;
                label16.Visible = true;
                textBoxWorldFuturePrice.Visible = false;
                textBoxWorldFuturePrice2.Visible = false;
                label14.Visible = false;
                // label16 is moved to (46,57) so it sits where the hidden price boxes were.
                label16.Location = new Point(46, 57);
            }
            else
            {
                // For other exchanges label15 and label16 are hidden and the main price box is
                // shown; the fraction box keeps whatever visibility it had.
                label15.Visible = false;
                label16.Visible = false;
                textBoxWorldFuturePrice.Visible = true;
            }
        }
    }
}
