/*
 * Runs the Taiwan futures entry part of the order control. Toggling Sell or Buy repaints the form
 * in green or coral. Pressing Enter moves focus from quantity to product, then month, then price.
 * Each product entry is turned into a canonical code, which drives the month lists returned by
 * TimcomymChk. A price is checked against that code and month through TimcomymChk.TimPriceCHK.
 * When checkBox2 is checked, the flow turns away from the single-price path: focus goes on to
 * comboBoxTaiwanFutureMonth2, the price check is skipped, and TIMDtY/TIMDtN stay disabled.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Jalnotec.UI;
using Jalnotec.Common;

namespace Jalnotec.Order
{
    public partial class SimpleOrder : UserControl
    {
        /// <summary>
        /// Restyles the form for the current side. While Sell is checked, backgrounds become
        /// LightGreen and text uses OrderSellClickForeColor. Otherwise they become LightCoral and
        /// text uses OrderBuyClickForeColor. Both branches set the same set of controls, so either
        /// state fully overwrites the other; a control added to only one branch would keep the
        /// other side's color after a toggle.
        /// </summary>
        private void radioButtonSell_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSell.Checked)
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

                // The image list is chosen by culture only for "zh-tw" and "en-us". For any other
                // culture, label18 keeps whatever list it already had, and only the index changes.
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label18.ImageList = imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label18.ImageList = imageList4;
                }
                label18.ImageIndex = 0;
                // The side labels swap sizes between branches: here label18 shrinks to 45x45 and
                // label19 grows to 58x58. The buy branch reverses this and shifts both positions
                // to match.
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

                labelQuantity.BackColor = System.Drawing.Color.LightGreen;
                labTaiwanFutureName.BackColor = System.Drawing.Color.LightGreen;
                labelTaiwanFutureMonth.BackColor = System.Drawing.Color.LightGreen;
                labelPrice.BackColor = System.Drawing.Color.LightGreen;

                label22.BackColor = System.Drawing.Color.LightGreen;

                TIMBack.BackColor = System.Drawing.Color.LightGreen;
                labComShow.BackColor = System.Drawing.Color.LightGreen;
                comList.BackColor = System.Drawing.Color.LightGreen;
                comList2.BackColor = System.Drawing.Color.LightGreen;

                checkBoxTaiwanFutureMarketPrice.BackColor = System.Drawing.Color.LightGreen;

                FCHK.BackColor = System.Drawing.Color.LightGreen;

                FCHK_Enter.BackColor = System.Drawing.Color.LightGreen;
                checkBox4.BackColor = System.Drawing.Color.LightGreen;

                fsButton1.BackColor = System.Drawing.Color.LightGreen;
                fsButton2.BackColor = System.Drawing.Color.LightGreen;
                fsButton3.BackColor = System.Drawing.Color.LightGreen;
                fsButton4.BackColor = System.Drawing.Color.LightGreen;
                fsButton5.BackColor = System.Drawing.Color.LightGreen;

                // fsButton2 gets the highlight theme colour and fsButton1 is greyed. The buy
                // branch inverts this with IndianRed on fsButton1.
                fsButton1.ThemeColor = System.Drawing.Color.DarkGray;
                fsButton2.ThemeColor = System.Drawing.Color.YellowGreen;

                label40.ForeColor = Colors.OrderSellClickForeColor;
                label40.BackColor = System.Drawing.Color.LightGreen;
                label41.ForeColor = Colors.OrderSellClickForeColor;
                label41.BackColor = System.Drawing.Color.LightGreen;
                panel9.BackColor = System.Drawing.Color.LightGreen;
                TIMDtY.ForeColor = Colors.OrderSellClickForeColor;
                TIMDtY.BackColor = System.Drawing.Color.LightGreen;
                TIMDtN.ForeColor = Colors.OrderSellClickForeColor;
                TIMDtN.BackColor = System.Drawing.Color.LightGreen;

                checkBox2.BackColor = System.Drawing.Color.LightGreen;

                label42.ForeColor = Colors.OrderSellClickForeColor;
                label42.BackColor = System.Drawing.Color.LightGreen;

                label43.BackColor = System.Drawing.Color.LightGreen;
                label44.BackColor = System.Drawing.Color.LightGreen;

                // The two captions and their colours swap with the side. Selling shows 買近 in buy
                // colour and 賣遠 in sell colour; the buy branch gives 賣近/買遠 with the colours
                // reversed.
                label43.ForeColor = Colors.OrderBuyClickForeColor;
                label44.ForeColor = Colors.OrderSellClickForeColor;
                label43.Text = "買近";
                label44.Text = "賣遠";

            }
            else
            {
                comList.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                comList2.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioButtonBuy.ForeColor = Colors.OrderBuyClickForeColor;
                radioButtonSell.ForeColor = Colors.OrderBuyClickForeColor;
                labTaiwanFutureName.ForeColor = Colors.OrderBuyClickForeColor;
                labelTaiwanFutureMonth.ForeColor = Colors.OrderBuyClickForeColor;
                labelQuantity.ForeColor = Colors.OrderBuyClickForeColor;
                labelPrice.ForeColor = Colors.OrderBuyClickForeColor;
                checkBoxTaiwanFutureMarketPrice.ForeColor = Colors.OrderBuyClickForeColor;
                labComShow.ForeColor = Colors.OrderBuyClickForeColor;
                label22.ForeColor = Colors.OrderBuyClickForeColor;

                // Unlike the sell branch, these image lists are fixed and do not depend on
                // AppSets.LanguageCulture.
                label18.ImageList = imageList1;
                label18.ImageIndex = 1;
                label18.Size = new System.Drawing.Size(58, 58);
                label18.Location = new System.Drawing.Point(6, 48);

                label19.ImageList = imageList2;
                label19.ImageIndex = 2;
                label19.Size = new System.Drawing.Size(45, 45);
                label19.Location = new System.Drawing.Point(12, 110);

                labelQuantity.BackColor = System.Drawing.Color.LightCoral;
                labTaiwanFutureName.BackColor = System.Drawing.Color.LightCoral;
                labelTaiwanFutureMonth.BackColor = System.Drawing.Color.LightCoral;
                labelPrice.BackColor = System.Drawing.Color.LightCoral;

                label22.BackColor = System.Drawing.Color.LightCoral;

                TIMBack.BackColor = System.Drawing.Color.LightCoral;
                labComShow.BackColor = System.Drawing.Color.LightCoral;
                comList.BackColor = System.Drawing.Color.LightCoral;
                comList2.BackColor = System.Drawing.Color.LightCoral;

                checkBoxTaiwanFutureMarketPrice.BackColor = System.Drawing.Color.LightCoral;

                FCHK.BackColor = System.Drawing.Color.LightCoral;

                FCHK_Enter.BackColor = System.Drawing.Color.LightCoral;
                checkBox4.BackColor = System.Drawing.Color.LightCoral;

                fsButton1.BackColor = System.Drawing.Color.LightCoral;
                fsButton2.BackColor = System.Drawing.Color.LightCoral;
                fsButton3.BackColor = System.Drawing.Color.LightCoral;
                fsButton4.BackColor = System.Drawing.Color.LightCoral;
                fsButton5.BackColor = System.Drawing.Color.LightCoral;

                fsButton1.ThemeColor = System.Drawing.Color.IndianRed;
                fsButton2.ThemeColor = System.Drawing.Color.DarkGray;

                label40.ForeColor = Colors.OrderBuyClickForeColor;
                label40.BackColor = System.Drawing.Color.LightCoral;
                label41.ForeColor = Colors.OrderBuyClickForeColor;
                label41.BackColor = System.Drawing.Color.LightCoral;
                panel9.BackColor = System.Drawing.Color.LightCoral;
                TIMDtY.ForeColor = Colors.OrderBuyClickForeColor;
                TIMDtY.BackColor = System.Drawing.Color.LightCoral;
                TIMDtN.ForeColor = Colors.OrderBuyClickForeColor;
                TIMDtN.BackColor = System.Drawing.Color.LightCoral;

                checkBox2.BackColor = System.Drawing.Color.LightCoral;

                label42.ForeColor = Colors.OrderBuyClickForeColor;
                label42.BackColor = System.Drawing.Color.LightCoral;

                label43.BackColor = System.Drawing.Color.LightCoral;
                label44.BackColor = System.Drawing.Color.LightCoral;

                label43.ForeColor = Colors.OrderSellClickForeColor;
                label44.ForeColor = Colors.OrderBuyClickForeColor;
                label43.Text = "賣近";
                label44.Text = "買遠";
            }
        }

        /// <summary>
        /// On Enter with a non-empty quantity, checks that the text parses as an int and then moves
        /// focus to the product combo. Empty text is ignored, so Enter on a blank box does nothing.
        /// </summary>
        private void textBoxTaiwanFutureQuantity_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && textBoxTaiwanFutureQuantity.Text != "")
            {
                try
                {
                    // The parsed value is not kept; the parse only serves as validation. Input
                    // such as "12a" throws FormatException, and "99999999999" throws
                    // OverflowException. Both land in the catch, which shows the message and
                    // clears the box.
                    int QQQ = int.Parse(textBoxTaiwanFutureQuantity.Text);
                    comboBoxTaiwanFutureName.Focus();
                    comboBoxTaiwanFutureName.Select();
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxTaiwanFutureQuantity.Text = "";
                    textBoxTaiwanFutureQuantity.Focus();
                }

            }
        }
        
        /// <summary>
        /// Enter in the product combo makes the typed product canonical and then moves to the month
        /// combo. Focus moves even when the product was unrecognised and cleared.
        /// </summary>
        private void comboBoxTaiwanFutureName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                comboBoxTaiwanFutureNameEnter();
                comboBoxTaiwanFutureMonth.Focus();
                comboBoxTaiwanFutureMonth.Select();
            }
        }
        
        /// <summary>
        /// Turns the product combo text into a canonical code and shows its full name in
        /// labComShow. Only the part before the first space is compared, so a list item like "FITX
        /// (加權)" reduces to "FITX".
        /// </summary>
        private void comboBoxTaiwanFutureNameEnter()
        {
            string comname = "";

            if (comboBoxTaiwanFutureName.Text.IndexOf(" ") != -1)
            {
                comname = comboBoxTaiwanFutureName.Text.Substring(0, comboBoxTaiwanFutureName.Text.IndexOf(" "));
            }
            else
            {
                comname = comboBoxTaiwanFutureName.Text;
            }
            // Each product accepts its 1-based index in comboBoxTaiwanFutureNameADD's list, its
            // code in all-lower or all-upper case, and for some products a three-letter alias such
            // as "CPF". Mixed case like "Fitx" matches nothing and falls to the clearing branch.
            if (comname == "1" || comname == "fitx" || comname == "FITX")
            {
                comboBoxTaiwanFutureName.Text = "FITX";
                labComShow.Text = "臺灣指數期貨 FITX";
            }
            else if (comname == "2" || comname == "fite" || comname == "FITE")
            {
                comboBoxTaiwanFutureName.Text = "FITE";
                labComShow.Text = "電子指數期貨 FITE";
            }
            else if (comname == "3" || comname == "fitf" || comname == "FITF")
            {
                comboBoxTaiwanFutureName.Text = "FITF";
                labComShow.Text = "金融指數期貨 FITF";
            }
            else if (comname == "4" || comname == "fimtx" || comname == "FIMTX")
            {
                comboBoxTaiwanFutureName.Text = "FIMTX";
                labComShow.Text = "小型台指期貨 FIMTX";
            }
            else if (comname == "5" || comname == "fit5" || comname == "FIT5")
            {
                comboBoxTaiwanFutureName.Text = "FIT5";
                labComShow.Text = "50指數期貨 FIT5";
            }
            else if (comname == "6" || comname == "figb" || comname == "FIGB")
            {
                comboBoxTaiwanFutureName.Text = "FIGB";
                labComShow.Text = "10年期政府債券期貨 FIGB";
            }
            else if (comname == "7" || comname == "ficp" || comname == "FICP" || comname == "CPF")
            {
                comboBoxTaiwanFutureName.Text = "FICP";
                labComShow.Text = "三十天期利率期貨 FICP";
            }
            else if (comname == "8" || comname == "figd" || comname == "FIGD" || comname == "GDF")
            {
                comboBoxTaiwanFutureName.Text = "FIGD";
                labComShow.Text = "黃金期貨 FIGD";
            }
            else if (comname == "9" || comname == "fims" || comname == "FIMS" || comname == "MSF")
            {
                comboBoxTaiwanFutureName.Text = "FIMS";
                labComShow.Text = "摩根臺指期 FIMS";
            }
            else if (comname == "10" || comname == "fixi" || comname == "FIXI" || comname == "XIF")
            {
                comboBoxTaiwanFutureName.Text = "FIXI";
                labComShow.Text = "非金電期貨 FIXI";
            }
            else if (comname == "11" || comname == "figt" || comname == "FIGT" || comname == "GTF")
            {
                comboBoxTaiwanFutureName.Text = "FIGT";
                labComShow.Text = "櫃買期貨 FIGT";
            }
            else if (comname == "12" || comname == "fitg" || comname == "FITG" || comname == "TGF")
            {
                comboBoxTaiwanFutureName.Text = "FITG";
                labComShow.Text = "台幣黃金 FITG";
            }
            else
            {
                // Unrecognised input clears the product, the label and the month items, so no
                // month list survives for an invalid product.
                comboBoxTaiwanFutureName.Text = "";
                labComShow.Text = "";
                comboBoxTaiwanFutureMonth.Items.Clear();
            }
            // CheckTIMDT runs only for a recognised code, so after the clearing branch
            // TIMDtY/TIMDtN keep their previous enabled state.
            if (comboBoxTaiwanFutureName.Text != "")
            {
                CheckTIMDT(comboBoxTaiwanFutureName.Text);
            }
        }
        /// <summary>
        /// Enables TIMDtY and TIMDtN only when checkBox2 is unchecked and the code is FITX, FITE,
        /// FITF or FIMTX. Every other combination disables both. For example, FIT5 with checkBox2
        /// unchecked disables them, and FITX with checkBox2 checked also disables them.
        /// </summary>
        private void CheckTIMDT(string comno)
        {
            if (!checkBox2.Checked)
            {
                if (comno == "FITX" || comno == "FITE" || comno == "FITF" || comno == "FIMTX")
                {
                    TIMDtY.Enabled = true;
                    TIMDtN.Enabled = true;
                }
                else
                {
                    TIMDtY.Enabled = false;
                    TIMDtN.Enabled = false;
                }
            }
            else
            {
                TIMDtY.Enabled = false;
                TIMDtN.Enabled = false;
            }
        }
        

        /// <summary>
        /// Fills the product list in the same order as the numeric shortcuts 1–12 in
        /// comboBoxTaiwanFutureNameEnter. Each item puts a space between code and description,
        /// which that method relies on to strip the description. Reordering here breaks the
        /// number-to-product mapping shown to users.
        /// </summary>
        private void comboBoxTaiwanFutureNameADD()
        {
            comboBoxTaiwanFutureName.Items.Add("FITX (加權)");
            comboBoxTaiwanFutureName.Items.Add("FITE (電子)");
            comboBoxTaiwanFutureName.Items.Add("FITF (金融)");
            comboBoxTaiwanFutureName.Items.Add("FIMTX (小型)");
            comboBoxTaiwanFutureName.Items.Add("FIT5 (50)");
            comboBoxTaiwanFutureName.Items.Add("FIGB (債券)");
            comboBoxTaiwanFutureName.Items.Add("FICP (利率)");
            comboBoxTaiwanFutureName.Items.Add("FIGD (黃金)");
            comboBoxTaiwanFutureName.Items.Add("FIMS (摩台指)");
            comboBoxTaiwanFutureName.Items.Add("FIXI (非金電期)");
            comboBoxTaiwanFutureName.Items.Add("FIGT (櫃買期)");
            comboBoxTaiwanFutureName.Items.Add("FITG (台幣黃金)");

        }
        /// <summary>
        /// Loads the world futures product combo from a comma-separated string returned by
        /// FuturecomymChk.ComboComnameXml. The list is cleared first, so repeated calls do not
        /// duplicate items. An empty string still splits into one element, which adds a single
        /// blank item.
        /// </summary>
        private void comboBoxFutureNameADD()
        {
            string Market = FuturecomymChk.ComboComnameXml();

            string[] array = Market.Split(new char[] { ',' });

            comboBoxWorldFutureName.Items.Clear();
            for (int i = 0; i < array.Length; i++)
            {
                comboBoxWorldFutureName.Items.Add(array[i].ToString());
            }
        }

        /// <summary>
        /// Loads GLOptComno the same way, from the comma-separated list returned by
        /// GLOPTXMLChk.ComboComnameXml.
        /// </summary>
        private void comboBoxGLOPTNameADD()
        {
            string Market = GLOPTXMLChk.ComboComnameXml();

            string[] array = Market.Split(new char[] { ',' });

            GLOptComno.Items.Clear();
            for (int i = 0; i < array.Length; i++)
            {
                GLOptComno.Items.Add(array[i].ToString());
            }
        }
        
        /// <summary>
        /// Makes the selected product canonical, then rebuilds both month combos from
        /// TimcomymChk.ComboXmlString for that code. NameEnter must run first: the lookup takes the
        /// bare code, not the "CODE (desc)" list text.
        /// </summary>
        private void comboBoxTaiwanFutureName_SelectedValueChanged(object sender, EventArgs e)
        {
            comboBoxTaiwanFutureNameEnter();
            string Market = TimcomymChk.ComboXmlString(comboBoxTaiwanFutureName.Text);

            // Both month lists are cleared before refilling. They always hold the same items, and
            // an empty lookup result leaves both empty.
            comboBoxTaiwanFutureMonth.Items.Clear();
            comboBoxTaiwanFutureMonth2.Items.Clear();

            if (Market != "")
            {
                string[] array = Market.Split(new char[] { ',' });
                for (int i = 0; i < array.Length; i++)
                {
                    comboBoxTaiwanFutureMonth.Items.Add(array[i].ToString());
                    comboBoxTaiwanFutureMonth2.Items.Add(array[i].ToString());
                }
            }
        }

        /// <summary>
        /// Validates the typed price for the current product and month. The check runs only when
        /// the price is non-empty and checkBox2 is unchecked; otherwise focus simply moves to the
        /// market-price checkbox. A valid price also advances focus there, while each failure
        /// clears the price and refocuses it for re-entry.
        /// </summary>
        private void textBoxTaiwanFuturePriceEnter()
        {
            if (textBoxTaiwanFuturePrice.Text != "" && !checkBox2.Checked)
            {
                try
                {
                    // TimPriceCHK returns "status,detail", and only the first field decides the
                    // branch. Convert.ToDecimal throws on text such as "abc", and the catch
                    // reports that as an input error.
                    string PriceCHK = TimcomymChk.TimPriceCHK(comboBoxTaiwanFutureName.Text, comboBoxTaiwanFutureMonth.Text, Convert.ToDecimal(textBoxTaiwanFuturePrice.Text));

                    string[] array = PriceCHK.Split(new char[] { ',' });

                    if (array[0] == "OK")
                    {
                        checkBoxTaiwanFutureMarketPrice.Focus();
                    }
                    else if (array[0] == "FailLow")
                    {
                        // For limit failures the second field holds the limit price and is shown
                        // in the message; a result like "FailLow,15000" shows that price.
                        MessageBox.Show("價格低於跌停價 " + array[1], "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxTaiwanFuturePrice.Text = "";
                        textBoxTaiwanFuturePrice.Focus();
                    }
                    else if (array[0] == "FailHigh")
                    {
                        MessageBox.Show("價格高於漲停價 " + array[1], "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxTaiwanFuturePrice.Text = "";
                        textBoxTaiwanFuturePrice.Focus();
                    }
                    else if (array[0] == "FITFError")
                    {
                        MessageBox.Show("價格末位須為偶數", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxTaiwanFuturePrice.Text = "";
                        textBoxTaiwanFuturePrice.Focus();
                    }
                    else if (array[0] == "FITEError")
                    {
                        MessageBox.Show("價格末位須為0 或 5", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxTaiwanFuturePrice.Text = "";
                        textBoxTaiwanFuturePrice.Focus();
                    }
                    else if (array[0] == "FIGBorFICPError")
                    {
                        MessageBox.Show("單價必須符合最小跳動點(0.005)的倍數", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxTaiwanFuturePrice.Text = "";
                        textBoxTaiwanFuturePrice.Focus();
                    }
                    else if (array[0] == "DecimalError")
                    {
                        // The second field holds the tick size to show in the message.
                        MessageBox.Show("單價必須符合最小跳動點(" + array[1] + ")規則", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxTaiwanFuturePrice.Text = "";
                        textBoxTaiwanFuturePrice.Focus();
                    }

                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxTaiwanFuturePrice.Text = "";
                    textBoxTaiwanFuturePrice.Focus();
                }
            }
            else
            {
                // Reached for an empty price or when checkBox2 is checked; no price check happens
                // in either case.
                checkBoxTaiwanFutureMarketPrice.Focus();
            }
        }
        
        /// <summary>
        /// Enter in the month combo validates the month; focus moves only if the month is accepted.
        /// </summary>
        private void comboBoxTaiwanFutureMonth_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                comboBoxTaiwanFutureMonthEnter();
            }
        }
        
        /// <summary>
        /// Validates the month against the current product through TimcomymChk.ComboClickCHK.
        /// "NotFound" clears the month after a message. Any other result is written back as the
        /// month text, so a short or differently formatted entry takes the form ComboClickCHK
        /// returns. Empty text does nothing.
        /// </summary>
        private void comboBoxTaiwanFutureMonthEnter()
        {
            if (comboBoxTaiwanFutureMonth.Text != "")
            {
                if (TimcomymChk.ComboClickCHK(comboBoxTaiwanFutureName.Text, comboBoxTaiwanFutureMonth.Text) == "NotFound")
                {
                    MessageBox.Show("商品月份錯誤", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    comboBoxTaiwanFutureMonth.Text = "";
                }
                else
                {
                    comboBoxTaiwanFutureMonth.Text = TimcomymChk.ComboClickCHK(comboBoxTaiwanFutureName.Text, comboBoxTaiwanFutureMonth.Text);

                    // Without checkBox2, focus goes to a cleared price box. With it, focus goes to
                    // comboBoxTaiwanFutureMonth2 for the second month.
                    if (!checkBox2.Checked)
                    {
                        textBoxTaiwanFuturePrice.Focus();
                        textBoxTaiwanFuturePrice.Text = "";
                    }
                    else
                    {
                        comboBoxTaiwanFutureMonth2.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Handles the second month combo the same way as comboBoxTaiwanFutureMonthEnter and ends
        /// on a cleared price box. It uses its own error text for the second-month field.
        /// </summary>
        private void comboBoxTaiwanFutureMonthEnter2()
        {
            if (comboBoxTaiwanFutureMonth2.Text != "")
            {
                if (TimcomymChk.ComboClickCHK(comboBoxTaiwanFutureName.Text, comboBoxTaiwanFutureMonth2.Text) == "NotFound")
                {
                    MessageBox.Show("遠月商品月份錯誤", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    comboBoxTaiwanFutureMonth2.Text = "";
                }
                else
                {
                    comboBoxTaiwanFutureMonth2.Text = TimcomymChk.ComboClickCHK(comboBoxTaiwanFutureName.Text, comboBoxTaiwanFutureMonth2.Text);
                    textBoxTaiwanFuturePrice.Focus();
                    textBoxTaiwanFuturePrice.Text = "";
                }
            }
        }

        /// <summary>
        /// Clears the single-order fields and returns the side to Buy and the market-price box to
        /// unchecked. comboBoxTaiwanFutureMonth2 and its items are not touched here.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            textBoxTaiwanFutureQuantity.Text = "";
            comboBoxTaiwanFutureName.Text = "";
            comboBoxTaiwanFutureMonth.Items.Clear();
            comboBoxTaiwanFutureMonth.Text = "";
            textBoxTaiwanFuturePrice.Text = "";
            labComShow.Text = "";
            radioButtonBuy.Checked = true;
            checkBoxTaiwanFutureMarketPrice.Checked = false;
        }

        /// <summary>
        /// Repeats the SelectedValueChanged work, so tabbing or clicking away after typing a
        /// product also makes it canonical and reloads both month lists.
        /// </summary>
        private void comboBoxTaiwanFutureName_Leave(object sender, EventArgs e)
        {
            comboBoxTaiwanFutureNameEnter();
            string Market = TimcomymChk.ComboXmlString(comboBoxTaiwanFutureName.Text);

            comboBoxTaiwanFutureMonth.Items.Clear();
            comboBoxTaiwanFutureMonth2.Items.Clear();

            if (Market != "")
            {
                string[] array = Market.Split(new char[] { ',' });
                for (int i = 0; i < array.Length; i++)
                {
                    comboBoxTaiwanFutureMonth.Items.Add(array[i].ToString());
                    comboBoxTaiwanFutureMonth2.Items.Add(array[i].ToString());
                }
            }
        }

        /// <summary>
        /// Leaving the month combo validates it just as Enter does, so an invalid month cannot be
        /// skipped by tabbing away.
        /// </summary>
        private void comboBoxTaiwanFutureMonth_Leave(object sender, EventArgs e)
        {
            comboBoxTaiwanFutureMonthEnter();
        }

        /// <summary>
        /// Price validation on leave is skipped while FCHK_Enter is checked.
        /// </summary>
        private void textBoxTaiwanFuturePrice_Leave(object sender, EventArgs e)
        {
            if (!FCHK_Enter.Checked) { textBoxTaiwanFuturePriceEnter(); }
        }

    }
}
