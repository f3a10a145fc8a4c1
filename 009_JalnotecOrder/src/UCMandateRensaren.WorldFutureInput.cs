/*
 * Drives the world-futures order panel as a set of WinForms event handlers on this control. The
 * buy and sell radio handlers repaint shared labels, buttons and panels in a coral or green
 * scheme, and swap which of two icon labels is drawn large. Pressing Enter moves focus from the
 * quantity box to the product combo, then the month combo, then the price box. Choosing a product
 * resets the price inputs, fills the month list and enables order-type and day-trade options from
 * FuturecomymChk lookups, reading and resetting the ChangeChk field. The stop-price handler shows
 * or hides the trigger-price fields, and hides the price boxes for certain exchange codes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.Common;
using Jalnotec.UI;

namespace Jalnotec.Order
{
    public partial class UCMandateRensaren : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Runs on every change of radioButtonBuyWorld, both when it becomes checked and when it is
        /// cleared, so each branch must set the full look on its own. Each branch largely mirrors
        /// the opposite branch of radioButtonSellWorld_CheckedChanged, so a change to one scheme
        /// must be made in both handlers.
        /// </summary>
        private void radioButtonBuyWorld_CheckedChanged(object sender, System.EventArgs e)
        {
            // Checked means the buy scheme: OrderBuyClickForeColor text on LightCoral backgrounds,
            // with label27 drawn large and label26 small.
            if (radioButtonBuyWorld.Checked)
            {
                radioButtonBuyWorld.ForeColor = Colors.OrderBuyClickForeColor;
                radioButtonSellWorld.ForeColor = Colors.OrderBuyClickForeColor;
                label8.ForeColor = Colors.OrderBuyClickForeColor;
                label10.ForeColor = Colors.OrderBuyClickForeColor;
                label9.ForeColor = Colors.OrderBuyClickForeColor;
                label7.ForeColor = Colors.OrderBuyClickForeColor;
                label11.ForeColor = Colors.OrderBuyClickForeColor;
                radioPriceLMT.ForeColor = Colors.OrderBuyClickForeColor;
                radioPriceMKT.ForeColor = Colors.OrderBuyClickForeColor;
                radioPriceSTP.ForeColor = Colors.OrderBuyClickForeColor;
                radioPriceSWL.ForeColor = Colors.OrderBuyClickForeColor;
                label12.ForeColor = Colors.OrderBuyClickForeColor;
                radioDayTradeY.ForeColor = Colors.OrderBuyClickForeColor;
                radioDayTradeN.ForeColor = Colors.OrderBuyClickForeColor;
                label13.ForeColor = Colors.OrderBuyClickForeColor;
                lblBoxWorldExh.ForeColor = Colors.OrderBuyClickForeColor;
                label14.ForeColor = Colors.OrderBuyClickForeColor;
                label15.ForeColor = Colors.OrderBuyClickForeColor;
                label16.ForeColor = Colors.OrderBuyClickForeColor;
                label17.ForeColor = Colors.OrderBuyClickForeColor;
                checkBox1.ForeColor = Colors.OrderBuyClickForeColor;

                // The image list is chosen by culture. zh-tw uses imageList1 for the large icon
                // and imageList2 for the small one, and en-us uses imageList3 and imageList4. Any
                // other culture keeps whatever list the label already had, and only the index,
                // size and location below change.
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label27.ImageList = imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label27.ImageList = imageList3;
                }

                // In the buy layout label27 is 58x58 at (6,48) and label26 is 45x45 at (12,110).
                // The sell layout swaps the sizes and uses indexes 0 and 3 instead of 1 and 2, so
                // the icon positions alone show which side is active.
                label27.ImageIndex = 1;
                label27.Size = new Size(58, 58);
                label27.Location = new System.Drawing.Point(6, 48);

                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label26.ImageList = imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label26.ImageList = imageList4;
                }

                label26.ImageIndex = 2;
                label26.Size = new Size(45, 45);
                label26.Location = new System.Drawing.Point(12, 110);

                // Background colour is applied control by control rather than through a container,
                // so any control added to this panel must also be listed here and in the other
                // three scheme blocks.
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

                // ThemeColor marks which action button stands out: fsButton11 gets IndianRed and
                // fsButton12 is greyed, and the sell scheme reverses this with YellowGreen on
                // fsButton12.
                fsButton11.ThemeColor = Color.IndianRed;
                fsButton12.ThemeColor = Color.DarkGray;
               

                label39.BackColor = Color.LightCoral;

            }
            else
            {
                // When buy is cleared the sell scheme is applied: OrderSellClickForeColor text,
                // LightGreen backgrounds, label27 small and label26 large.
                radioButtonBuyWorld.ForeColor = Colors.OrderSellClickForeColor;
                radioButtonSellWorld.ForeColor = Colors.OrderSellClickForeColor;
                label8.ForeColor = Colors.OrderSellClickForeColor;
                label10.ForeColor = Colors.OrderSellClickForeColor;
                label9.ForeColor = Colors.OrderSellClickForeColor;
                label7.ForeColor = Colors.OrderSellClickForeColor;
                label11.ForeColor = Colors.OrderSellClickForeColor;
                radioPriceLMT.ForeColor = Colors.OrderSellClickForeColor;
                radioPriceMKT.ForeColor = Colors.OrderSellClickForeColor;
                radioPriceSTP.ForeColor = Colors.OrderSellClickForeColor;
                radioPriceSWL.ForeColor = Colors.OrderSellClickForeColor;
                label12.ForeColor = Colors.OrderSellClickForeColor;
                radioDayTradeY.ForeColor = Colors.OrderSellClickForeColor;
                radioDayTradeN.ForeColor = Colors.OrderSellClickForeColor;
                label13.ForeColor = Colors.OrderSellClickForeColor;
                lblBoxWorldExh.ForeColor = Colors.OrderSellClickForeColor;
                label14.ForeColor = Colors.OrderSellClickForeColor;
                label15.ForeColor = Colors.OrderSellClickForeColor;
                label16.ForeColor = Colors.OrderSellClickForeColor;
                label16.ForeColor = Colors.OrderSellClickForeColor;
                checkBox1.ForeColor = Colors.OrderSellClickForeColor;


                // Swapped from the buy branch: the small-icon list (imageList2 or imageList4) now
                // goes to label27 and the large-icon list to label26.
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label27.ImageList = imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label27.ImageList = imageList4;
                }
                
                label27.ImageIndex = 0;
                label27.Size = new Size(45, 45);
                label27.Location = new System.Drawing.Point(12, 56);

                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label26.ImageList = imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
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

                fsButton11.ThemeColor = Color.DarkGray;
                fsButton12.ThemeColor = Color.YellowGreen;
                
                label39.BackColor = Color.LightGreen;

            }
        }

        /// <summary>
        /// Same job as the buy handler with the sides swapped. Checked applies the green sell
        /// scheme and cleared applies the coral buy scheme.
        /// </summary>
        private void radioButtonSellWorld_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonSellWorld.Checked)
            {
                radioButtonBuyWorld.ForeColor = Colors.OrderSellClickForeColor;
                radioButtonSellWorld.ForeColor = Colors.OrderSellClickForeColor;
                label8.ForeColor = Colors.OrderSellClickForeColor;
                label10.ForeColor = Colors.OrderSellClickForeColor;
                label9.ForeColor = Colors.OrderSellClickForeColor;
                label7.ForeColor = Colors.OrderSellClickForeColor;
                label11.ForeColor = Colors.OrderSellClickForeColor;
                radioPriceLMT.ForeColor = Colors.OrderSellClickForeColor;
                radioPriceMKT.ForeColor = Colors.OrderSellClickForeColor;
                radioPriceSTP.ForeColor = Colors.OrderSellClickForeColor;
                radioPriceSWL.ForeColor = Colors.OrderSellClickForeColor;
                label12.ForeColor = Colors.OrderSellClickForeColor;
                radioDayTradeY.ForeColor = Colors.OrderSellClickForeColor;
                radioDayTradeN.ForeColor = Colors.OrderSellClickForeColor;
                label13.ForeColor = Colors.OrderSellClickForeColor;
                lblBoxWorldExh.ForeColor = Colors.OrderSellClickForeColor;
                label14.ForeColor = Colors.OrderSellClickForeColor;
                label15.ForeColor = Colors.OrderSellClickForeColor;
                label16.ForeColor = Colors.OrderSellClickForeColor;
                label17.ForeColor = Colors.OrderSellClickForeColor;
                checkBox1.ForeColor = Colors.OrderSellClickForeColor;

                // Culture picks the list exactly as in the buy handler's cleared branch, with the
                // same indexes 0 and 3, sizes and locations.
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label27.ImageList = imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label27.ImageList = imageList4;
                }

                label27.ImageIndex = 0;
                label27.Size = new Size(45, 45);
                label27.Location = new System.Drawing.Point(12, 56);

                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label26.ImageList = imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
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

                // fsButton12 carries the highlight here while fsButton11 is greyed, the reverse of
                // the buy scheme.
                fsButton11.ThemeColor = Color.DarkGray;
                fsButton12.ThemeColor = Color.YellowGreen; 

                label39.BackColor = Color.LightGreen;

            }
            else
            {
                // Cleared sell falls back to the buy look: buy fore colour, LightCoral
                // backgrounds, label27 large at (6,48) with index 1, and label26 small at (12,110)
                // with index 2.
                radioButtonBuyWorld.ForeColor = Colors.OrderBuyClickForeColor;
                radioButtonSellWorld.ForeColor = Colors.OrderBuyClickForeColor;
                label8.ForeColor = Colors.OrderBuyClickForeColor;
                label10.ForeColor = Colors.OrderBuyClickForeColor;
                label9.ForeColor = Colors.OrderBuyClickForeColor;
                label7.ForeColor = Colors.OrderBuyClickForeColor;
                label11.ForeColor = Colors.OrderBuyClickForeColor;
                radioPriceLMT.ForeColor = Colors.OrderBuyClickForeColor;
                radioPriceMKT.ForeColor = Colors.OrderBuyClickForeColor;
                radioPriceSTP.ForeColor = Colors.OrderBuyClickForeColor;
                radioPriceSWL.ForeColor = Colors.OrderBuyClickForeColor;
                label12.ForeColor = Colors.OrderBuyClickForeColor;
                radioDayTradeY.ForeColor = Colors.OrderBuyClickForeColor;
                radioDayTradeN.ForeColor = Colors.OrderBuyClickForeColor;
                label13.ForeColor = Colors.OrderBuyClickForeColor;
                lblBoxWorldExh.ForeColor = Colors.OrderBuyClickForeColor;
                label14.ForeColor = Colors.OrderBuyClickForeColor;
                label15.ForeColor = Colors.OrderBuyClickForeColor;
                label16.ForeColor = Colors.OrderBuyClickForeColor;
                label17.ForeColor = Colors.OrderBuyClickForeColor;
                checkBox1.ForeColor = Colors.OrderBuyClickForeColor;
                label27.ImageList = imageList1;
                label27.ImageIndex = 1;
                label27.Size = new Size(58, 58);
                label27.Location = new System.Drawing.Point(6, 48);
                label26.ImageList = imageList2;
                label26.ImageIndex = 2;
                label26.Size = new Size(45, 45);
                label26.Location = new System.Drawing.Point(12, 110);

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
                checkBox3.BackColor = Color.LightGreen;
                radioDayTradeY.BackColor = Color.LightCoral;
                radioDayTradeN.BackColor = Color.LightCoral;

                fsButton11.BackColor = Color.LightCoral;
                fsButton12.BackColor = Color.LightCoral;
                fsButton13.BackColor = Color.LightCoral;
                fsButton14.BackColor = Color.LightCoral;
                fsButton15.BackColor = Color.LightCoral;

                fsButton11.ThemeColor = Color.IndianRed;
                fsButton12.ThemeColor = Color.DarkGray;
                
                label39.BackColor = Color.LightCoral;

            }
        }

        /// <summary>
        /// Moves focus to the product combo when Enter is pressed in the quantity box, but only if
        /// the text parses as an Int32.
        /// </summary>
        private void textBoxWorldFutureQuantity_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // KeyChar 13 is carriage return, so other keys pass through untouched. An empty box is
            // skipped with no message and focus stays put.
            if (e.KeyChar == 13 && this.textBoxWorldFutureQuantity.Text != "")
            {
                try
                {
                    // The parse is the only check made here, so values like "0" or "-5" are
                    // accepted and focus moves on. "12a" throws FormatException and "3000000000"
                    // throws OverflowException, and both land in the catch below.
                    int quantity = Int32.Parse(this.textBoxWorldFutureQuantity.Text);
                    this.comboBoxWorldFutureName.Focus();
                    this.comboBoxWorldFutureName.Select();
                }
                catch (Exception exp)
                {
                    // The exception message is shown in an error box. The box is then cleared and
                    // focus is kept, so the user must re-enter the quantity before Enter advances.
                    MessageBox.Show(exp.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.textBoxWorldFutureQuantity.Text = "";
                    this.textBoxWorldFutureQuantity.Focus();
                   
                }

            }
        }

        /// <summary>
        /// Rebuilds the order inputs for the selected product. It sets the full name and exchange
        /// labels, resets price fields and radio choices, loads the contract months, and enables
        /// order types and day trading from per-product lookups.
        /// </summary>
        private void comboBoxWorldFutureName_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // An empty selection does nothing, which also covers the moment the combo's text is
            // cleared.
            if (this.comboBoxWorldFutureName.Text == "")
            {
                return;
            }
            string strExh1 = "";
            strExh1 = FuturecomymChk.ComFullname(this.comboBoxWorldFutureName.Text);
            lblBoxWorldFutureName.Text = strExh1;

            // The product code is the first space-separated token of the combo text. For example,
            // "TY 10Y" gives strComno[0] = "TY".
            string[] strComno = this.comboBoxWorldFutureName.Text.Split(' ');

            // Every product change returns the panel to a limit order with no day trade and hides
            // the trigger-price fields. Checking radioPriceLMT here also clears radioPriceSTP if
            // the two share a container, which runs radioPriceSTP_CheckedChanged.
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
            // ChangeChk equal to "1" keeps the typed prices through this one product change. It is
            // reset to "0" afterwards, so the next change clears them again.
            if (ChangeChk != "1")
            {
                textBoxWorldFuturePrice.Text = "";
                textBoxWorldFuturePrice2.Text = "";
            }
                ChangeChk = "0";

            // This block runs only for the one company value tested here, and it decides whether
            // the fractional price box and its "/n" label are shown.
            if (AppSets.Company == AppSets.Companys.JALNOTEC)
            {
                string strMinprc2 = "";
                strMinprc2 = FuturecomymChk.Getminprc2(this.comboBoxWorldFutureName.Text);
                // TY, US and FV always show the fraction in 32nds. For other products the divisor
                // comes from Getminprc2, so "4" gives the label "/4".
                if (strComno[0] == "TY" || strComno[0] == "US" || strComno[0] == "FV")
                {
                    textBoxWorldFuturePrice2.Visible = true;
                    label14.Visible = true;
                    label14.Text = "/32";
                }
                else if (strMinprc2 != "1")
                {
                    textBoxWorldFuturePrice2.Visible = true;
                    label14.Visible = true;
                    label14.Text = "/" + strMinprc2.ToString();
                }
                else
                {
                    // A divisor of "1" means whole prices only, so the fraction box is hidden. The
                    // label is still reset to "/32" so it starts from a known text when shown
                    // again.
                    textBoxWorldFuturePrice2.Visible = false;
                    label14.Visible = false;
                    label14.Text = "/32";
                }
            }

            // ComExhname feeds the exchange label here. radioPriceSTP_CheckedChanged calls it
            // again and reads its second space-separated token as the exchange code.
            strExh1 = FuturecomymChk.ComExhname(this.comboBoxWorldFutureName.Text);
            lblBoxWorldExh.Text = strExh1;

            string strYmList = "";
            string[] words;
            int i;

            // ComYmList returns the contract months as one comma-separated string, which is split
            // into the month combo's items.
            strYmList = FuturecomymChk.ComYmList(this.comboBoxWorldFutureName.Text);

            words = strYmList.Split(',');

            // The month list is rebuilt from scratch each time. Split always returns at least one
            // element, even for "", so the list is never empty and selecting index 0 cannot go out
            // of range.
            this.comboBoxWorldFutureMonth.Items.Clear();
            for (i = 0; i < words.Length; i++)
            {
                this.comboBoxWorldFutureMonth.Items.Add(words[i].ToString());
            }
            this.comboBoxWorldFutureMonth.SelectedIndex = 0;

            // ComstpflagtChk returns a comma-separated string. Fields 0 to 3 are read below, so it
            // must have at least four fields or indexing throws IndexOutOfRangeException.
            strYmList = FuturecomymChk.ComstpflagtChk(this.comboBoxWorldFutureName.Text);
            words = strYmList.Split(',');
            // When field 0 is "TCE", the last month is selected instead of the first. With months
            // "A,B,C", index 2 ("C") is chosen.
            if (words[0] == "TCE" && this.comboBoxWorldFutureMonth.Items.Count > 0) this.comboBoxWorldFutureMonth.SelectedIndex = this.comboBoxWorldFutureMonth.Items.Count - 1;

            string strdltflagt;
            strdltflagt = words[1];
            string strffcflagt;
            strffcflagt = words[2];
            string strCTypeNo1;
            strCTypeNo1 = words[3];

            //2013-02-18 大盤指數 報價 不啟用 「市價單 MARKET」功能，盤中皆為「限價單 LIMIT」
            if (words[0] == "HKF")
            {
                // For "HKF" the market option is disabled and limit is forced. In the company
                // block below, Enabled on radioPriceMKT is set again from the lookup flags, so
                // this rule only holds outside that block.
                radioPriceLMT.Checked = true;
                radioPriceMKT.Enabled = false;
            }
            else
            {
                radioPriceMKT.Enabled = true;
            }

            // For the one company value tested here, the order-type and day-trade radios are all
            // made visible, then disabled, and then enabled one by one from per-product flags.
            if (AppSets.Company == AppSets.Companys.JALNOTEC)
            {
                string strradiobtn;
                // RefcoGLComnoOrdtyp returns comma-separated "1"/other flags. Index 0 is LMT, 1 is
                // MKT, 2 is SWL, 3 is STP and 4 is day trading, so at least five fields are
                // needed.
                strradiobtn = FuturecomymChk.RefcoGLComnoOrdtyp(this.comboBoxWorldFutureName.Text).Trim();
                radioPriceLMT.Visible = true;
                radioPriceMKT.Visible = true;
                radioPriceSTP.Visible = true;
                radioPriceSWL.Visible = true;
                radioDayTradeY.Visible = true;
                radioDayTradeN.Visible = true;
                radioPriceLMT.Enabled = false;
                radioPriceMKT.Enabled = false;
                radioPriceSTP.Enabled = false;
                radioPriceSWL.Enabled = false;
                radioDayTradeY.Enabled = false;
                radioDayTradeN.Enabled = false;

                string[] strradiobtns = strradiobtn.Split(',');

                // Example: "1,0,1,1,0" enables LMT, SWL and STP, leaves MKT disabled, and turns
                // off day trading with N checked.
                if (strradiobtns[0] == "1") radioPriceLMT.Enabled = true;
                if (strradiobtns[1] == "1") radioPriceMKT.Enabled = true;
                if (strradiobtns[2] == "1") radioPriceSWL.Enabled = true;

                if (strradiobtns[3] == "1") radioPriceSTP.Enabled = true;
                // In both branches N is checked, so a product change never leaves day trading
                // selected by default at this step.
                if (strradiobtns[4] == "1")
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

                //期貨商允許當沖交易才可以選擇當沖
                strradiobtn = FuturecomymChk.GetComnoDTOver(this.comboBoxWorldFutureName.Text).Trim();

                // This second lookup sets both day-trade radios' Enabled in each branch, so its
                // result replaces the decision made from flag 4 above.
                if (strradiobtn == "1")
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


                // Only when day trading is allowed does checkBox3 pick the default. Checked
                // selects Y and unchecked selects N.
                if ((radioDayTradeN.Enabled == true && radioDayTradeY.Enabled == true))
                {
                    if (checkBox3.Checked)
                    {
                        radioDayTradeY.Checked = true;
                    }
                    else
                    {
                        radioDayTradeN.Checked = true;
                    }
                }
                string[] ComnoW;
                ComnoW = this.comboBoxWorldFutureName.Text.Split(' ');

                // For this fixed list of product codes, the order types end up as LMT, MKT and SWL
                // enabled and STP disabled, whatever the lookup flags said.
                if (ComnoW[0] == "C" || ComnoW[0] == "S" || ComnoW[0] == "BO" || ComnoW[0] == "SM" || ComnoW[0] == "W" || ComnoW[0] == "O" || ComnoW[0] == "YM" || ComnoW[0] == "US" || ComnoW[0] == "TY" || ComnoW[0] == "TU" || ComnoW[0] == "FV" || ComnoW[0] == "DJ" || ComnoW[0] == "YK" || ComnoW[0] == "YC" || ComnoW[0] == "RR")
                {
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
        /// Enter on the product combo moves focus to the month combo, continuing the Enter-key
        /// chain started in the quantity box.
        /// </summary>
        private void comboBoxWorldFutureName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                this.comboBoxWorldFutureMonth.Focus();
                this.comboBoxWorldFutureMonth.Select();
            }
        }

        /// <summary>
        /// Enter on the month combo moves focus to the price box, the last step of the chain.
        /// </summary>
        private void comboBoxWorldFutureMonth_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                this.textBoxWorldFuturePrice.Focus();
                this.textBoxWorldFuturePrice.Select();
            }
        }

        /// <summary>
        /// Runs both when stop is checked and when it is cleared. The prices are reset either way,
        /// and the product and exchange codes are re-read from the current combo text.
        /// </summary>
        private void radioPriceSTP_CheckedChanged(object sender, System.EventArgs e)
        {
            string strExh = "";
            strExh = FuturecomymChk.ComExhname(this.comboBoxWorldFutureName.Text);
            // The second space-separated token of the exchange name is compared below, so the name
            // must contain a space or strExhs[1] throws IndexOutOfRangeException.
            string[] strExhs = strExh.Split(' ');
            string[] strComno = this.comboBoxWorldFutureName.Text.Split(' ');


            // Switching to or from stop always clears the main and trigger prices, whole and
            // fractional parts, so no price carries over between order types.
            this.textBoxWorldFuturePrice.Text = "";
            this.textBoxWorldFuturePrice2.Text = "";
            this.textTriggerPrice.Text = "";
            this.textTriggerPrice2.Text = "";
            // Checking stop enables the price boxes and shows the trigger price and its caption.
            if (radioPriceSTP.Checked)
            {
                
                this.textBoxWorldFuturePrice.Enabled = true;
                this.textBoxWorldFuturePrice2.Enabled = true;

                this.label13.Visible = true;
                this.textTriggerPrice.Visible = true;
                if (AppSets.Company == AppSets.Companys.JALNOTEC)
                {
                    string strMinprc2 = "";
                    // Getminprc2 supplies the divisor for the trigger price's "/n" label, the same
                    // rule used for the main price when a product is selected.
                    strMinprc2 = FuturecomymChk.Getminprc2(this.comboBoxWorldFutureName.Text);
                    // The trigger price gets the same fractional part as the main price whenever
                    // the divisor is not "1". TY, US and FV always show "/32".
                    if (strMinprc2 != "1" || strComno[0] == "TY" || strComno[0] == "US" || strComno[0] == "FV")
                    {
                        this.textTriggerPrice2.Visible = true;
                        this.label17.Visible = true;
                        if (strComno[0] == "TY" || strComno[0] == "US" || strComno[0] == "FV")
                        {
                            this.label17.Text = "/32";
                        }
                        else
                        {
                            this.label17.Text = "/" + strMinprc2;
                        }

                    }
                    else
                    {
                        // No fraction is needed, so the fractional trigger box is hidden and its
                        // label reset to "/32".
                        this.textTriggerPrice2.Visible = false;
                        this.label17.Visible = false;
                        this.label17.Text = "/32"; 
                    }
                }
                
            }
            else
            {
                // Leaving stop hides every trigger-price control and resets the fraction label to
                // "/32".
                this.label13.Visible = false;
                this.textTriggerPrice.Visible = false;
                this.label17.Visible = false;
                this.textTriggerPrice2.Visible = false;
                this.label17.Text = "/32";
            }

            // For these four exchange codes the main price boxes and fraction label are hidden and
            // label16 is shown at (225,90), for both the checked and cleared states. For other
            // exchanges only the whole-price box is shown again. Its fractional box keeps whatever
            // visibility product selection gave it.
            if (strExhs[1] == "TCE" || strExhs[1] == "CBT" || strExhs[1] == "OSE" || strExhs[1] == "EUX")
            {
                this.label15.Visible = false;
                this.label16.Visible = true;
                this.textBoxWorldFuturePrice.Visible = false;
                this.textBoxWorldFuturePrice2.Visible = false;
                this.label14.Visible = false;
                this.label16.Location = new Point(225, 90);
            }
            else
            {
                this.label15.Visible = false;
                this.label16.Visible = false;
                this.textBoxWorldFuturePrice.Visible = true;
            }
        }
    }
}
