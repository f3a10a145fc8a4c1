/*
 * Drives the Taiwan futures input area of the compact order control, from choosing a side through
 * validating quantity, product, month and price. Toggling the sell button recolours the whole
 * area: light green with the sell fore colour for sell, light coral with the buy fore colour
 * otherwise. It also swaps the two arrow images and the near and far leg labels. Pressing Enter
 * walks focus from quantity to product to month, then to price or to the second month when
 * checkBox2 is checked. A product is resolved by looking up its code in XmlFbmcob, which fills
 * both month combos from TimcomymChk and sets DComno. The month and price checks call TimcomymChk,
 * clear the box on any failure and return focus to it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Jalnotec.Common;

namespace Jalnotec.Order
{
    public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl
    {
        // ------------------------事件處理 Start-----------------------
        // 精簡介面查詢下單
        private void radioButtonSell_CheckedChanged(object sender, EventArgs e)
        {
            // The sell branch and the else branch set the same controls to mirrored values. The
            // else branch runs whenever this handler fires with sell unchecked, so every control
            // shown here must be set in both branches or it keeps the other side's colour.
            if (radioButtonSell.Checked)
            {
                // 改變字體顏色
                radioButtonBuy.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioButtonSell.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioButton1.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioButton2.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                radioButton4.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                labTaiwanFutureName.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                labelTaiwanFutureMonth.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                labelQuantity.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                labelPrice.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                checkBoxTaiwanFutureMarketPrice.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                labComShow.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;

                // The image list follows AppSets.LanguageCulture. For any culture other than
                // exactly "zh-tw" or "en-us", label18 keeps whatever ImageList it already had.
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label18.ImageList = imageList2;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label18.ImageList = imageList4;
                }
                // When selling, label18 shrinks to 45x45 and label19 grows to 58x58, so the larger
                // arrow sits on the lower label. The buy branch reverses both the sizes and the
                // positions.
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

                labelQuantity.BackColor = System.Drawing.Color.LightGreen;
                labTaiwanFutureName.BackColor = System.Drawing.Color.LightGreen;
                labelTaiwanFutureMonth.BackColor = System.Drawing.Color.LightGreen;
                labelPrice.BackColor = System.Drawing.Color.LightGreen;
                TIMBack.BackColor = System.Drawing.Color.LightGreen;
                labComShow.BackColor = System.Drawing.Color.LightGreen;
                checkBoxTaiwanFutureMarketPrice.BackColor = System.Drawing.Color.LightGreen;
                FCHK.BackColor = System.Drawing.Color.LightGreen;
                FCHK_Enter.BackColor = System.Drawing.Color.LightGreen;
                checkBox4.BackColor = System.Drawing.Color.LightGreen;

                this.fsButton1.BackColor = System.Drawing.Color.LightGreen;
                this.fsButton2.BackColor = System.Drawing.Color.LightGreen;
                this.fsButton3.BackColor = System.Drawing.Color.LightGreen;
                this.fsButton4.BackColor = System.Drawing.Color.LightGreen;
                this.fsButton5.BackColor = System.Drawing.Color.LightGreen;

                // Only one of the two theme buttons carries the side colour. Selling gives
                // fsButton2 YellowGreen and dims fsButton1 to DarkGray; buying gives fsButton1
                // IndianRed and dims fsButton2.
                this.fsButton1.ThemeColor = System.Drawing.Color.DarkGray;
                this.fsButton2.ThemeColor = System.Drawing.Color.YellowGreen;

                label40.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label40.BackColor = System.Drawing.Color.LightGreen;

                label41.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label41.BackColor = System.Drawing.Color.LightGreen;

                panel9.BackColor = System.Drawing.Color.LightGreen;
                panel10.BackColor = System.Drawing.Color.LightGreen;
                TIMDtY.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                TIMDtY.BackColor = System.Drawing.Color.LightGreen;
                TIMDtN.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                TIMDtN.BackColor = System.Drawing.Color.LightGreen;
                checkBox2.BackColor = System.Drawing.Color.LightGreen;
                label43.BackColor = System.Drawing.Color.LightGreen;
                label44.BackColor = System.Drawing.Color.LightGreen;
                // The two leg labels take opposite colours: when selling, the near leg shows the
                // buy colour and the far leg the sell colour, matching the "buy near / sell far"
                // text below. The buy branch mirrors both colours and texts.
                label43.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label44.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label43.Text = "買近";
                label44.Text = "賣遠";
                label22.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label22.BackColor = System.Drawing.Color.LightGreen;
            }
            else
            {
                // 改變字體顏色
                radioButtonBuy.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioButtonSell.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioButton1.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioButton2.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                radioButton4.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                labTaiwanFutureName.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                labelTaiwanFutureMonth.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                labelQuantity.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                labelPrice.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                checkBoxTaiwanFutureMarketPrice.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                labComShow.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;

                // Unlike the sell branch, the buy branch assigns label18 and label19 their image
                // lists without consulting AppSets.LanguageCulture.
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
                TIMBack.BackColor = System.Drawing.Color.LightCoral;
                labComShow.BackColor = System.Drawing.Color.LightCoral;
                checkBoxTaiwanFutureMarketPrice.BackColor = System.Drawing.Color.LightCoral;
                FCHK.BackColor = System.Drawing.Color.LightCoral;
                FCHK_Enter.BackColor = System.Drawing.Color.LightCoral;
                checkBox4.BackColor = System.Drawing.Color.LightCoral;

                this.fsButton1.BackColor = System.Drawing.Color.LightCoral;
                this.fsButton2.BackColor = System.Drawing.Color.LightCoral;
                this.fsButton3.BackColor = System.Drawing.Color.LightCoral;
                this.fsButton4.BackColor = System.Drawing.Color.LightCoral;
                this.fsButton5.BackColor = System.Drawing.Color.LightCoral;

                this.fsButton1.ThemeColor = System.Drawing.Color.IndianRed;
                this.fsButton2.ThemeColor = System.Drawing.Color.DarkGray;

                label40.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label40.BackColor = System.Drawing.Color.LightCoral;

                label41.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label41.BackColor = System.Drawing.Color.LightCoral;

                panel9.BackColor = System.Drawing.Color.LightCoral;
                panel10.BackColor = System.Drawing.Color.LightCoral;
                TIMDtY.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                TIMDtY.BackColor = System.Drawing.Color.LightCoral;
                TIMDtN.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                TIMDtN.BackColor = System.Drawing.Color.LightCoral;
                checkBox2.BackColor = System.Drawing.Color.LightCoral;
                label43.BackColor = System.Drawing.Color.LightCoral;
                label44.BackColor = System.Drawing.Color.LightCoral;
                // These are the mirror of the sell branch: the near leg now shows the sell colour
                // and the far leg the buy colour, so the label colours always match the side named
                // in their text.
                label43.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
                label44.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label43.Text = "賣近";
                label44.Text = "買遠";
                label22.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
                label22.BackColor = System.Drawing.Color.LightCoral;
            }
        }

        private void textBoxTaiwanFutureQuantity_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter on a non-empty box does anything; other keys and Enter on an empty box
            // fall through, and e.Handled is never set.
            if (e.KeyChar == (char)Keys.Enter && textBoxTaiwanFutureQuantity.Text != "")
            {
                // int.Parse acts as the format check: text such as "2a", or a number beyond the
                // Int32 range such as "99999999999", throws. That lands in the catch, which shows
                // the message, empties the box and keeps focus there. The parsed number itself is
                // not stored.
                try
                {
                    //輸入的必須是數字
                    int num = int.Parse(textBoxTaiwanFutureQuantity.Text);
                    // Focus moves to the product combo only after the quantity parses.
                    comboBoxTaiwanFutureName.Focus();
                    comboBoxTaiwanFutureName.Select();
                }
                catch (Exception ee)
                {
                    // 發生錯誤，顯示訊息
                    MessageBox.Show(ee.Message, "輸入錯誤",
                               MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxTaiwanFutureQuantity.Text = "";
                    textBoxTaiwanFutureQuantity.Focus();
                }
            }
        }
        private void comboBoxTaiwanFutureName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The product is resolved before focus moves, so the month combo already holds that
            // product's months when it receives focus.
            if (e.KeyChar == (char)Keys.Enter)
            {
                comboBoxTaiwanFutureNameEnter();
                comboBoxTaiwanFutureMonth.Focus();
                comboBoxTaiwanFutureMonth.Select();
            }
        }
        private void comboBoxTaiwanFutureNameEnter()
        {
            // Product combo items have the form "comno comname" (see comboBoxTaiwanFutureNameADD),
            // so the text before the first space is taken as the code. For example, "ABC Name"
            // becomes "ABC", and text without a space is used whole.
            string TempcomboBoxTaiwanFutureName = "";
            if (comboBoxTaiwanFutureName.Text.IndexOf(" ") != -1)
            {
                TempcomboBoxTaiwanFutureName = comboBoxTaiwanFutureName.Text.Substring(0, comboBoxTaiwanFutureName.Text.IndexOf(" "));
            }
            else
            {
                TempcomboBoxTaiwanFutureName = comboBoxTaiwanFutureName.Text;
            }
            // AddComym can rewrite comboBoxTaiwanFutureName.Text to the matched code or clear it
            // when nothing matches. The empty-text test that follows therefore skips CheckTIMDT
            // for an unknown product.
            AddComym(TempcomboBoxTaiwanFutureName);
            if (comboBoxTaiwanFutureName.Text != "")
            {
                CheckTIMDT(comboBoxTaiwanFutureName.Text);
            }
        }


        /// <summary>
        /// Finds the fbmcob node whose comno equals the given code. On a match it shows its
        /// description, sets DComno and loads the month lists. With no match, it clears the product
        /// text, description and both month lists.
        /// </summary>
        private void AddComym(string TempcomboBoxTaiwanFutureName)
        {
            XmlNodeList xnlfbmcob;

            // 股期成分檔
            // 股票選擇權成分檔
            if (TempcomboBoxTaiwanFutureName.IndexOf("'") != -1)
            {
                // 商品代號不可含引號
                xnlfbmcob = XmlFbmcob.DocumentElement.SelectNodes("//fbmcob[false()]");
            }
            else
            {
                // The code is placed inside a single-quoted XPath literal. A code containing a
                // quote is routed to the always-false predicate above, giving zero nodes and the
                // not-found branch.
                xnlfbmcob = XmlFbmcob.DocumentElement.SelectNodes("//fbmcob[comno='" + TempcomboBoxTaiwanFutureName + "']");
            }

            //有找到符合的資料
            if (xnlfbmcob.Count > 0)
            {
                // Only the first matching node is used. Its comno is written back to the combo,
                // replacing any "code name" text with just the code.
                comboBoxTaiwanFutureName.Text = xnlfbmcob.Item(0).SelectSingleNode("comno").InnerText; //股票代號轉商品代號
                // With an empty stockid only comname is shown; otherwise the label reads "stockid
                // comname".
                if (xnlfbmcob.Item(0).SelectSingleNode("stockid").InnerText == "")
                {
                    labComShow.Text = xnlfbmcob.Item(0).SelectSingleNode("comname").InnerText;
                }
                else
                {
                    labComShow.Text = xnlfbmcob.Item(0).SelectSingleNode("stockid").InnerText + " " + xnlfbmcob.Item(0).SelectSingleNode("comname").InnerText;
                }
                DComno = comboBoxTaiwanFutureName.Text;

                // 依照名稱顯示不一樣的內容物
                String Comym;
                // The months come back as one comma-separated string for the stripped code, not
                // for the combo text.
                Comym = TimcomymChk.ComboXmlString(TempcomboBoxTaiwanFutureName);
                // 清空內容
                comboBoxTaiwanFutureMonth.Items.Clear();
                comboBoxTaiwanFutureMonth2.Items.Clear();

                // Both month combos receive the same list, but only the primary one gets a
                // selection. For example, "A,B,C" adds three entries to each combo and selects "A"
                // in the first. An empty string leaves both combos with no items and no text.
                if (Comym != "")
                {
                    String Comymstr = Comym;
                    Comymstr = Comym;
                    string[] items = Comymstr.Split(',');
                    for (int comxml = 0; comxml < items.Length; comxml++)
                    {
                        comboBoxTaiwanFutureMonth.Items.Add(items[comxml].ToString());
                        comboBoxTaiwanFutureMonth2.Items.Add(items[comxml].ToString());
                    }
                    comboBoxTaiwanFutureMonth.SelectedIndex = 0;
                }
                else
                {
                    comboBoxTaiwanFutureMonth.Items.Clear();
                    comboBoxTaiwanFutureMonth2.Items.Clear();
                    comboBoxTaiwanFutureMonth.Text = "";
                    comboBoxTaiwanFutureMonth2.Text = "";
                }

            }
            else
            {
                comboBoxTaiwanFutureName.Text = "";
                labComShow.Text = "";
                comboBoxTaiwanFutureMonth.Items.Clear();
                comboBoxTaiwanFutureMonth2.Items.Clear();
            }
        }

        private void CheckTIMDT(String comno)
        {
            // TIMDtY and TIMDtN are enabled only when checkBox2 is unchecked and the code is
            // exactly one of the four listed. The comparison is case-sensitive and exact, so
            // "fitx" or "FITX " disables them. With checkBox2 checked they are always disabled.
            if (checkBox2.Checked == false)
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

        private void comboBoxTaiwanFutureNameADD()
        {
            XmlNodeList xnlfbmcob;

            // 股期成分檔
            // 股票選擇權成分檔
            xnlfbmcob = XmlFbmcob.DocumentElement.SelectNodes("//fbmcob");

            //有找到符合的資料
            if (xnlfbmcob.Count > 0)
            {
                for (int i = 0; i < xnlfbmcob.Count; i++)
                {
                    comboBoxTaiwanFutureName.Items.Add(xnlfbmcob.Item(i).SelectSingleNode("comno").InnerText + " " + xnlfbmcob.Item(i).SelectSingleNode("comname").InnerText); //股票代號轉商品代號
                }
            }
        }

        private void comboBoxFutureNameADD()
        {
            String Comno;
            // The world futures combo is cleared and refilled with one item per comma-separated
            // field. Because String.Split on an empty string returns one element, an empty result
            // yields a single blank item.
            Comno = FuturecomymChk.ComboComnameXml();
            String Comnostr = Comno;
            Comnostr = Comno;
            string[] items = Comnostr.Split(',');
            comboBoxWorldFutureName.Items.Clear();
            for (int comxml = 0; comxml < items.Length; comxml++)
            {
                comboBoxWorldFutureName.Items.Add(items[comxml].ToString());
            }
        }

        private void comboBoxTWOPTNameADD()
        {
            String Comno;
            Comno = OptcomymChk.ComboComnameXml();
            String Comnostr = Comno;
            Comnostr = Comno;
            string[] items = Comnostr.Split(',');
            comboBoxOptionName.Items.Clear();
            for (int comxml = 0; comxml < items.Length; comxml++)
            {
                // Each option entry is cut to its first three characters, for example "ABCDE"
                // becomes "ABC". Substring(0, 3) therefore needs every field to be at least three
                // characters long.
                comboBoxOptionName.Items.Add(items[comxml].ToString().Substring(0, 3));
            }
        }

        private void comboBoxGLOPTNameADD()
        {
            String Comno;
            Comno = GLOPTXMLChk.ComboComnameXml();
            String Comnostr = Comno;
            Comnostr = Comno;
            string[] items = Comnostr.Split(',');
            GLOptComno.Items.Clear();
            for (int comxml = 0; comxml < items.Length; comxml++)
            {
                // Same fill pattern as the two methods above, but without truncation.
                GLOptComno.Items.Add(items[comxml].ToString());
            }
        }

        private void comboBoxTaiwanFutureName_SelectedValueChanged(object sender, EventArgs e)
        {
            // Picking from the dropdown runs the same resolution as Enter, but focus stays on the
            // product combo.
            comboBoxTaiwanFutureNameEnter();
        }

        /// <summary>
        /// Returns false only after a failed price check, in which case the price box has already
        /// been cleared and refocused. An empty price or a checked checkBox2 skips the check and
        /// returns true.
        /// </summary>
        private bool textBoxTaiwanFuturePriceEnter()
        {

            bool mychk = true;
            if (textBoxTaiwanFuturePrice.Text != "" && checkBox2.Checked == false)
            {
                try
                {
                    string TIMPriceString = "";
                    // The check result is a comma-separated string: the first field is a status
                    // code, and the second, where present, is a detail shown in the message.
                    // Convert.ToDecimal throws on text such as "12a", which is handled by the
                    // catch below.
                    TIMPriceString = TimcomymChk.TimPriceCHK(comboBoxTaiwanFutureName.Text, comboBoxTaiwanFutureMonth.Text, Convert.ToDecimal(textBoxTaiwanFuturePrice.Text));
                    string[] items = TIMPriceString.Split(',');
                    // Any status not matched by these branches leaves mychk at its initial true,
                    // so the price is accepted.
                    if (items[0] == "OK")
                    {
                        mychk = true;
                    }
                    else if (items[0] == "FailLow")
                    {
                        // The second field is appended to the message. For a result of
                        // "FailLow,15000", the message ends with 15000 and the method returns
                        // false.
                        MessageBox.Show("價格低於跌停價 " + items[1], "輸入錯誤",
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxTaiwanFuturePrice.Text = "";
                        textBoxTaiwanFuturePrice.Focus();
                        mychk = false;
                    }
                    else if (items[0] == "FailHigh")
                    {
                        MessageBox.Show("價格高於漲停價 " + items[1], "輸入錯誤",
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxTaiwanFuturePrice.Text = "";
                        textBoxTaiwanFuturePrice.Focus();
                        mychk = false;
                    }
                    else if (items[0] == "FITFError")
                    {
                        MessageBox.Show("價格末位須為偶數", "輸入錯誤",
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxTaiwanFuturePrice.Text = "";
                        textBoxTaiwanFuturePrice.Focus();
                        mychk = false;
                    }
                    else if (items[0] == "FITEError")
                    {
                        MessageBox.Show("價格末位須為0 或 5", "輸入錯誤",
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxTaiwanFuturePrice.Text = "";
                        textBoxTaiwanFuturePrice.Focus();
                        mychk = false;
                    }
                    else if (items[0] == "FIGBorFICPError")
                    {
                        MessageBox.Show("單價必須符合最小跳動點(0.005)的倍數", "輸入錯誤",
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxTaiwanFuturePrice.Text = "";
                        textBoxTaiwanFuturePrice.Focus();
                        mychk = false;
                    }
                    else if (items[0] == "DecimalError")
                    {
                        // Here the second field carries the tick size, which is inserted into the
                        // message text.
                        MessageBox.Show("單價必須符合最小跳動點(" + items[1] + ")規則", "輸入錯誤",
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                        textBoxTaiwanFuturePrice.Text = "";
                        textBoxTaiwanFuturePrice.Focus();
                        mychk = false;
                    }
                }
                catch (Exception ee)
                {
                    // 發生錯誤，顯示訊息
                    MessageBox.Show(ee.Message, "輸入錯誤",
                               MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxTaiwanFuturePrice.Text = "";
                    textBoxTaiwanFuturePrice.Focus();
                    mychk = false;
                }
            }
            else
            {
                mychk = true;
            }
            return mychk;
        }

        private void comboBoxTaiwanFutureMonth_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                comboBoxTaiwanFutureMonthEnter();
            }
        }

        private void comboBoxTaiwanFutureMonthEnter()
        {
            if (comboBoxTaiwanFutureMonth.Text != "")
            {
                // ComboClickCHK returns either "NotFound" or the month value to use, which
                // replaces what the user typed. It is called a second time with the same arguments
                // to obtain that value. An empty month text skips all of this.
                if (TimcomymChk.ComboClickCHK(comboBoxTaiwanFutureName.Text, comboBoxTaiwanFutureMonth.Text) == "NotFound")
                {
                    MessageBox.Show("商品月份錯誤", "輸入錯誤",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                    comboBoxTaiwanFutureMonth.Text = "";
                }
                else
                {
                    comboBoxTaiwanFutureMonth.Text = TimcomymChk.ComboClickCHK(comboBoxTaiwanFutureName.Text, comboBoxTaiwanFutureMonth.Text);

                    // With checkBox2 unchecked, focus goes straight to price. With it checked,
                    // focus goes to the second, far-leg month combo, and the price is cleared
                    // later by comboBoxTaiwanFutureMonthEnter2.
                    if (checkBox2.Checked == false)
                    {
                        // 下個TextBox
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

        private void comboBoxTaiwanFutureMonthEnter2()
        {

            // Far-leg counterpart of comboBoxTaiwanFutureMonthEnter. It validates
            // comboBoxTaiwanFutureMonth2 against the same product and, on success, always moves on
            // to a cleared price box.
            if (comboBoxTaiwanFutureMonth2.Text != "")
            {
                if (TimcomymChk.ComboClickCHK(comboBoxTaiwanFutureName.Text, comboBoxTaiwanFutureMonth2.Text) == "NotFound")
                {
                    MessageBox.Show("遠月商品月份錯誤", "輸入錯誤",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Clears quantity, product, the primary month list and text, price and the description. It
        /// then sets radioButtonBuy.Checked to return the side to buy and turns off the
        /// market-price box.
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
        /// Leaving the product combo trims "code name" to the code, for example "ABC Name" to
        /// "ABC", without running the XmlFbmcob lookup.
        /// </summary>
        private void comboBoxTaiwanFutureName_Leave(object sender, EventArgs e)
        {
            if (comboBoxTaiwanFutureName.Text.IndexOf(" ") != -1)
            {
                comboBoxTaiwanFutureName.Text = comboBoxTaiwanFutureName.Text.Substring(0, comboBoxTaiwanFutureName.Text.IndexOf(" "));
            }
        }

        private void comboBoxTaiwanFutureMonth_Leave(object sender, EventArgs e)
        {

        }

        private void textBoxTaiwanFuturePrice_Leave(object sender, EventArgs e)
        {

        }
        // ------------------------事件處理 End-----------------------
    }
}
