/*
 * Styles and paints the futures quote grid _flex, and looks up product names and prior-day open
 * positions for it. FGColorSet rebuilds named cell styles from the setup form's colour pickers and
 * font, and _flex_OwnerDrawCell picks one of those names for each cell by row, column, price text
 * and mouse focus, so the styles must exist before the grid is owner-drawn. Product names come
 * from WorldFProdGroup or TWFProdGroup, chosen by whether the exchange ID is "TIM"; an empty name
 * means no match. GLProdFind fills the gYDayOI* fields that label6_MouseEnter shows in a tooltip,
 * and button4_Click_1 switches the shown product through a price dialog.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using Jalnotec.UI;
using Jalnotec.Messages;
using Jalnotec.Common;
using Jalnotec.Stocks;
using DALREBEX.GALDELOR.GlobalVInfo;

namespace DALREBEX.FUNCTION
{
    /// <summary>
    /// Futures 五檔不報價頁面
    /// </summary>
    public partial class Flash5 : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Adds one combo entry for a contract, but only when a product name is found for it;
        /// unmatched contracts are silently skipped.
        /// </summary>
        private void combAdd(FutureKey dg)
        {

            // The year byte is widened to four digits by SettlementADYear (the padded string is
            // parsed back to a number, so the padding does not change the value), and only the
            // last two digits of that result go into the key.
            string strAdYear = SettlementADYear(System.Convert.ToInt16(dg.bSettlementYear.ToString().PadLeft(2, '0')), System.Convert.ToInt16(dg.bSettlementMonth.ToString()));
            // The key is six comma-separated fields: exchange, commodity, option flag, two-digit
            // year, zero-padded month and strike divided by 10000. For example, month 3 with a
            // stored strike of 1850000 gives the fields "03" and "185".
            string tmp = System.Text.Encoding.ASCII.GetString(dg.ExchangeID).Trim() + "," +
                               System.Text.Encoding.ASCII.GetString(dg.CommodityID).Trim() + "," +
                               dg.StringOption.ToString().Trim() + "," +
                               strAdYear.ToString().Substring(2, 2) + "," +
                               dg.bSettlementMonth.ToString().PadLeft(2, '0') + "," +
                               System.Convert.ToString(System.Convert.ToDouble(dg.StrikePrice.ToString().Trim()) / 10000);

            string tmpName = "";
            // Exchange "TIM" contracts are looked up in the Taiwan table, which also matches on
            // strike; all other exchanges use the world table, which ignores strike.
            if (dg.StringExchangeID.ToString().Trim() != "TIM")
            {
                tmpName = WorldFProdGroup(dg.StringCommodityID, dg.bSettlementYear.ToString(), dg.bSettlementMonth.ToString(), dg.StringOption.ToString());
            }
            else
            {
                // The strike is scaled by 10000 the same way as in the key, so the lookup compares
                // against the same text, for example "185".
                tmpName = TWFProdGroup(dg.StringCommodityID, dg.bSettlementYear.ToString(), dg.bSettlementMonth.ToString(), dg.StringOption.ToString(), System.Convert.ToString(System.Convert.ToDouble(dg.StrikePrice.ToString().Trim()) / 10000));
            }

            // Both lookup methods return "" on no match, so an empty name is the only signal that
            // the contract is unknown.
            if (tmpName != "")
            {
                // The comma key and the display name are paired in one ListItem.
                ListItem LI = new ListItem(tmp, tmpName);
                comboBox3.Items.Add(LI);
            }
        }
        /// <summary>
        /// Builds the tooltip for label6 from the prior-day position fields set by GLProdFind. Each
        /// average is the summed price divided by the quantity; for example, a price sum of 300
        /// over 4 lots gives 75.
        /// </summary>
        private void label6_MouseEnter(object sender, EventArgs e)
        {
            string tmpB = "0";
            // The division is done only for a positive quantity, so a zero quantity shows "0"
            // instead of dividing by zero.
            if (gYDayOIB > 0)
            {
                double AVGB;
                AVGB = (gYDayOIBPrc / gYDayOIB);
                double dAVGB = System.Convert.ToDouble(AVGB);
                // The "#.##" format keeps at most two decimals and prints no leading zero, so an
                // average of 0.5 shows as ".5".
                tmpB = dAVGB.ToString("#.##");
            }
            string tmpS = "0";
            if (gYDayOIS > 0)
            {
                double AVGS;
                AVGS = (gYDayOISPrc / gYDayOIS);
                double dAVGS = System.Convert.ToDouble(AVGS);
                tmpS = dAVGS.ToString("#.##");
            }

            ttTip.ToolTipTitle = "淨部位說明";
            ttTip.ForeColor = Color.Blue;
            ttTip.SetToolTip(this.label6, "昨日買成: " + gYDayOIB.ToString() + "(  " + tmpB.ToString() + "  )  昨日賣成: " + gYDayOIS.ToString() + "( " + tmpS.ToString() + " )");
        }
        /// <summary>
        /// Inverts each RGB channel to get a contrasting colour; for example, (255, 200, 0) becomes
        /// (0, 55, 255). The alpha of the input is dropped, so the result is opaque.
        /// </summary>
        private Color ColorContrast(Color clTmp)
        {
            int G = 255 - clTmp.R;
            int F = 255 - clTmp.G;
            int S = 255 - clTmp.B;
            return Color.FromArgb(G, F, S);
        }
        /// <summary>
        /// Recreates every named style the owner-draw handler looks up. Because Styles.Clear runs
        /// first, each call rebuilds the styles from the current setup colours and font, and a name
        /// that is not re-added here would be missing when a cell is painted.
        /// </summary>
        private void FGColorSet()
        {
            if (_flex.Rows == null)
            {
                return;
            }

            if (_flex.Rows.Count.ToString().IndexOf("例外") >= 0)
            {
                return;
            }

            // Owner-draw mode is what makes the grid raise _flex_OwnerDrawCell, where these styles
            // are assigned.
            _flex.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            _flex.Styles.Clear();

            _flex.Styles.Normal.Border.Color = Color.Gray;
            C1.Win.C1FlexGrid.CellStyle StyBn = _flex.Styles.Add("委買");

            StyBn.BackColor = sfrmSetup.colorPickerCombo3.SelectedColor;
            StyBn.ForeColor = sfrmSetup.colorPickerCombo4.SelectedColor;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;

            // Each "mouse" style is the ColorContrast inverse of its base style, so the focused
            // order cell stands out against the colours the user picked.
            StyBn = _flex.Styles.Add("委買mouse");
            StyBn.BackColor = ColorContrast(sfrmSetup.colorPickerCombo3.SelectedColor);
            StyBn.ForeColor = ColorContrast(sfrmSetup.colorPickerCombo4.SelectedColor);
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;

            StyBn = _flex.Styles.Add("買委");
            StyBn.BackColor = sfrmSetup.colorPickerCombo1.SelectedColor;
            StyBn.ForeColor = sfrmSetup.colorPickerCombo2.SelectedColor;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;

            StyBn = _flex.Styles.Add("買委mouse");
            StyBn.BackColor = ColorContrast(sfrmSetup.colorPickerCombo1.SelectedColor);
            StyBn.ForeColor = ColorContrast(sfrmSetup.colorPickerCombo2.SelectedColor);
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;


            StyBn = _flex.Styles.Add("委賣");
            StyBn.BackColor = sfrmSetup.colorPickerCombo7.SelectedColor;
            StyBn.ForeColor = sfrmSetup.colorPickerCombo8.SelectedColor;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;

            StyBn = _flex.Styles.Add("委賣mouse");
            StyBn.BackColor = ColorContrast(sfrmSetup.colorPickerCombo7.SelectedColor);
            StyBn.ForeColor = ColorContrast(sfrmSetup.colorPickerCombo8.SelectedColor);
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;


            StyBn = _flex.Styles.Add("賣委");
            StyBn.BackColor = sfrmSetup.colorPickerCombo9.SelectedColor;
            StyBn.ForeColor = sfrmSetup.colorPickerCombo10.SelectedColor;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;

            StyBn = _flex.Styles.Add("賣委mouse");
            StyBn.BackColor = ColorContrast(sfrmSetup.colorPickerCombo9.SelectedColor);
            StyBn.ForeColor = ColorContrast(sfrmSetup.colorPickerCombo10.SelectedColor);
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;

            StyBn = _flex.Styles.Add("價格");
            StyBn.BackColor = sfrmSetup.colorPickerCombo5.SelectedColor;
            StyBn.ForeColor = sfrmSetup.colorPickerCombo6.SelectedColor;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            // The fill and trade styles from here through the smart-order styles use fixed
            // colours; only the font follows the setup form.
            StyBn = _flex.Styles.Add("買成");
            StyBn.BackColor = Color.Pink;
            StyBn.ForeColor = Color.Black;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;


            StyBn = _flex.Styles.Add("賣成");
            StyBn.BackColor = Color.LightGreen;
            StyBn.ForeColor = Color.Black;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;

            StyBn = _flex.Styles.Add("智慧單-買");
            StyBn.BackColor = Color.LavenderBlush;
            StyBn.ForeColor = Color.Black;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;

            StyBn = _flex.Styles.Add("智慧單-賣");
            StyBn.BackColor = Color.MintCream;
            StyBn.ForeColor = Color.Black;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;

            StyBn = _flex.Styles.Add("智慧單-無效區");
            StyBn.BackColor = Color.LightGray;
            StyBn.ForeColor = Color.Black;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;

            // The title row uses the setup font face and style but a fixed size of 10 points.
            StyBn = _flex.Styles.Add("Title");
            StyBn.BackColor = sfrmSetup.colorPickerCombo11.SelectedColor;
            StyBn.ForeColor = sfrmSetup.colorPickerCombo12.SelectedColor;
            StyBn.Font = new Font(sfrmSetup.fd1.Font.Name, 10.0f, sfrmSetup.fd1.Font.Style);
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            StyBn = _flex.Styles.Add("TOTAL");
            StyBn.BackColor = sfrmSetup.colorPickerCombo13.SelectedColor;
            StyBn.ForeColor = sfrmSetup.colorPickerCombo14.SelectedColor;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            StyBn = _flex.Styles.Add("CLOSE");
            StyBn.BackColor = Color.DarkOrange;
            StyBn.ForeColor = Color.White;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;


            StyBn = _flex.Styles.Add("DEAL");
            StyBn.BackColor = sfrmSetup.colorPickerCombo15.SelectedColor;
            StyBn.ForeColor = sfrmSetup.colorPickerCombo16.SelectedColor;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            // This style mixes the price background with the deal foreground.
            StyBn = _flex.Styles.Add("FITXtoFIMTX");
            StyBn.BackColor = sfrmSetup.colorPickerCombo5.SelectedColor;
            StyBn.ForeColor = sfrmSetup.colorPickerCombo16.SelectedColor;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            StyBn = _flex.Styles.Add("BBETTER");
            StyBn.BackColor = sfrmSetup.colorPickerCombo21.SelectedColor;
            StyBn.ForeColor = sfrmSetup.colorPickerCombo19.SelectedColor;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            StyBn = _flex.Styles.Add("SBETTER");
            StyBn.BackColor = sfrmSetup.colorPickerCombo22.SelectedColor;
            StyBn.ForeColor = sfrmSetup.colorPickerCombo23.SelectedColor;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            StyBn = _flex.Styles.Add("UPBOUND");
            StyBn.BackColor = Color.Red;
            StyBn.ForeColor = Color.White;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            StyBn = _flex.Styles.Add("DOWNBOUND");
            StyBn.BackColor = Color.DarkGreen;
            StyBn.ForeColor = Color.White;
            StyBn.Font = sfrmSetup.fd1.Font;
            StyBn.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
        }

        /// <summary>
        /// Chooses the style for each non-empty cell as it is painted. Row 0 gets Title, row 1 gets
        /// TOTAL, and other rows are styled by column index, with prices matched as formatted text.
        /// A focused order cell then has its style replaced by the mouse variant. Any exception is
        /// logged and swallowed, so one bad cell does not stop painting.
        /// </summary>
        private void _flex_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            try
            {
                if (_flex.Cols[e.Col][e.Row] != null)
                {
                    if (e.Row == 0)
                    {
                        e.Style = _flex.Styles["Title"];
                    }
                    else
                        if (e.Row == 1)
                        {
                            e.Style = _flex.Styles["TOTAL"];
                        }
                        else
                        {
                            // Columns are matched by fixed index, so moving or inserting grid
                            // columns changes which style each column gets.
                            switch (e.Col)
                            {
                                case 4://買方成交量
                                    e.Style = _flex.Styles["買成"];
                                    break;
                                case 5://買方成交筆
                                    // Filled counts on the buy side are shown only in rows above
                                    // the deal-price row i_Grid_dealprice; that row and the rows
                                    // below it get the greyed-out style.
                                    if (e.Row < i_Grid_dealprice)
                                    {
                                        e.Style = _flex.Styles["買成"];
                                    }
                                    else
                                    {
                                        e.Style = _flex.Styles["智慧單-無效區"];
                                    }
                                    break;
                                case 6://委託買進數量
                                    e.Style = _flex.Styles["買成"];
                                    break;
                                case 7://委託買進筆數
                                    e.Style = _flex.Styles["買委"];
                                    break;
                                case 8://委託買進價格
                                    e.Style = _flex.Styles["委買"];

                                    break;
                                case 10://價格
                                    string strPR = _flex.Cols[e.Col][e.Row].ToString();
                                    // Builds a numeric format with sDeator decimals. "{0:0." is
                                    // five characters long, so padding to sDeator+5 adds sDeator
                                    // zeros; for example, sDeator 2 gives "{0:0.00}".
                                    string PR = "{0:0.".ToString().PadRight((int)sDeator + 5, '0') + "}";
                                    string tmpB = "";
                                    string tmpS = "";
                                    string tmp = "";
                                    // The limit and deal prices are formatted the same way the
                                    // price column was filled, because the cell match below is a
                                    // plain string comparison.
                                    if (bGetBaseDenominator)
                                    {
                                        tmpB = Display.FixPointToString((float)upbound, Board.FixPoint, Board.Denominator);
                                        tmpS = Display.FixPointToString((float)downbound, Board.FixPoint, Board.Denominator);
                                        tmp = Display.FixPointToString((float)dealprice, Board.FixPoint, Board.Denominator);
                                    }
                                    else
                                    {
                                        tmpB = String.Format(PR, System.Convert.ToDouble(upbound));
                                        tmpS = String.Format(PR, System.Convert.ToDouble(downbound));
                                        tmp = String.Format(PR, System.Convert.ToDouble(dealprice));
                                    }

                                    // The checks run in a fixed order: deal price first, then the
                                    // upper limit, then the lower limit, then the "成交" row. A
                                    // price equal to both the deal and a limit therefore shows as
                                    // DEAL.
                                    if (strPR == tmp)
                                    { e.Style = _flex.Styles["DEAL"]; break; }

                                    if (strPR == tmpB)
                                    { e.Style = _flex.Styles["UPBOUND"]; break; }

                                    if (strPR == tmpS)
                                    { e.Style = _flex.Styles["DOWNBOUND"]; break; }

                                    // The row holding this marker text is stored in CLOSE_pos
                                    // while it is painted.
                                    if (strPR == "成交")
                                    { e.Style = _flex.Styles["CLOSE"]; CLOSE_pos = e.Row; break; }


                                    e.Style = _flex.Styles["價格"];


                                    // The better-price highlight applies only when BeterTick is
                                    // non-zero; otherwise the cell keeps the plain price style.
                                    if (BeterTick == 0)
                                        break;

                                    string BBT = "";
                                    string SBT = "";
                                    if (bGetBaseDenominator)
                                    {
                                        BBT = Display.FixPointToString((float)System.Convert.ToDouble(BBeter), Board.FixPoint, Board.Denominator);
                                        SBT = Display.FixPointToString((float)System.Convert.ToDouble(SBeter), Board.FixPoint, Board.Denominator);
                                    }
                                    else
                                    {
                                        BBT = String.Format(PR, System.Convert.ToDouble(BBeter));
                                        SBT = String.Format(PR, System.Convert.ToDouble(SBeter));
                                    }

                                    // The buy-side better price is checked before the sell-side
                                    // one, so if both format to the same text, BBETTER is used.
                                    if (strPR == BBT)
                                    {
                                        e.Style = _flex.Styles["BBETTER"]; break;
                                    }

                                    if (strPR == SBT)
                                    {
                                        e.Style = _flex.Styles["SBETTER"]; break;
                                    }
                                    break;
                                case 12://委託賣出價格
                                    e.Style = _flex.Styles["委賣"];
                                    break;
                                case 13://委託賣出筆數
                                    e.Style = _flex.Styles["賣委"];
                                    break;
                                case 14://委託賣出數量
                                    e.Style = _flex.Styles["賣成"];
                                    break;
                                case 15://賣方成交筆
                                    // This mirrors column 5: sell-side filled counts are shown
                                    // only in rows below the deal-price row, and the others are
                                    // greyed out.
                                    if (e.Row > i_Grid_dealprice)
                                    {
                                        e.Style = _flex.Styles["賣成"]; break;
                                    }
                                    else
                                    {
                                        e.Style = _flex.Styles["智慧單-無效區"]; break;
                                    }
                                case 16://賣方成交量
                                    e.Style = _flex.Styles["賣成"];
                                    break;
                            }
                        }
                    //mouse
                    if (bMoveFocusRec)
                        if (iFocusRow != -1 && iFocusCol != -1)
                            if (e.Row == iFocusRow && e.Col == iFocusCol)
                            {
                                if (_flex.Cols[e.Col].Name == "買委")
                                {
                                    e.Style = _flex.Styles["買委mouse"];
                                }
                                if (_flex.Cols[e.Col].Name == "委買")
                                {
                                    e.Style = _flex.Styles["委買mouse"];
                                }
                                if (_flex.Cols[e.Col].Name == "委賣")
                                {
                                    e.Style = _flex.Styles["委賣mouse"];
                                }
                                if (_flex.Cols[e.Col].Name == "賣委")
                                {
                                    e.Style = _flex.Styles["賣委mouse"];
                                }
                            }

                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("[Flash5]_flex_OwnerDrawCell Exception : " + ex.Message);

            }
        }
        /// <summary>
        /// Builds the same sDeator-decimal format string used for the price column and passes it to
        /// GridCenter.
        /// </summary>
        public void GridSetCenter()
        {
            string pmtFormat = "{0:0.".ToString().PadRight((int)sDeator + 5, '0') + "}";
            GridCenter(pmtFormat);
        }

        /// <summary>
        /// After a row is resized, every row's pixel Top is written into column 1, starting below
        /// the title row, so the stored offsets match the new row heights.
        /// </summary>
        private void _flex_AfterResizeRow(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            for (int i = 1; i < _flex.Rows.Count; i++)
            {
                _flex[i, 1] = _flex.Rows[i].Top;
            }
        }
        private void button21_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The target row index is derived from the current selection; its Top, minus the
                // Top of the first scrollable row (after the fixed and frozen rows), gives the
                // pixel distance to scroll, and that distance is assigned negated as the scroll
                // position.
                int half = (_flex.RowSel - 36) / 2;
                int half1 = _flex.Rows.Fixed + _flex.Rows.Frozen;
                int newtop = (int)(_flex.Rows[half].Top - _flex.Rows[half1].Top);
                _flex.ScrollPosition = new Point(0, -newtop);
            }
            catch (Exception ex)
            {
                // A failed scroll, for example a derived index outside the row range, is only
                // logged.
                EventLogs.WriteLine("[Flash5]button21_Click Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// Opens the price dialog, switches the shown product when the user confirms, then renames
        /// the parent window and resets the grid timing state.
        /// </summary>
        private void button4_Click_1(object sender, System.EventArgs e)
        {
            // Object.ToString returns the type name unless a type overrides it, so this returns
            // when the arguments are exactly a plain EventArgs and continues for derived argument
            // types.
            if (e.ToString() == "System.EventArgs")
            {
                return;
            }


            DataSet ds = new DataSet();
            DataSetHelper Helper = new DataSetHelper(ref ds);

            TPriceReport.TPrice priceForm = new TPriceReport.TPrice(ReferenceData.dtTaiwanFuture, PublicFutureKey);
            FutureKey selectKey = PublicFutureKey;
            if (selectKey == null)
            {
                // When no product is selected yet, the dialog starts on a default "TIM"/"FITX"
                // key.
                selectKey = new FutureKey("TIM", "FITX", "N", "0", "0", "0");
            }
            priceForm.ChangKey(selectKey);
            priceForm.ShowDialog();

            // Only a confirmed dialog calls ProdSelect and replaces PublicFutureKey; the window
            // title below is still rebuilt from the dialog's key in either case.
            if (priceForm.DiaResult == DialogResult.OK)
            {
                FutureKey newKey = priceForm.fkey;
                ProdSelect(newKey);
                PublicFutureKey = newKey;
            }

            if (priceForm.fkey.StringExchangeID.ToString().Trim() != "TIM")
            {
                if (this.Parent != null)
                {
                    // The title is the looked-up product name followed by a dash and comboBox9's
                    // text; for "TIM" the strike is scaled by 10000, as in combAdd.
                    this.Parent.Text = WorldFProdGroup(priceForm.fkey.StringCommodityID, priceForm.fkey.bSettlementYear.ToString(), priceForm.fkey.bSettlementMonth.ToString(), priceForm.fkey.StringOption.ToString());
                    this.Parent.Text = this.Parent.Text + "-" + comboBox9.Text;
                }
            }
            else
            {
                if (this.Parent != null)
                {
                    this.Parent.Text = TWFProdGroup(priceForm.fkey.StringCommodityID, priceForm.fkey.bSettlementYear.ToString(), priceForm.fkey.bSettlementMonth.ToString(), priceForm.fkey.StringOption.ToString(), System.Convert.ToString(System.Convert.ToDouble(priceForm.fkey.StrikePrice) / 10000));
                    this.Parent.Text = this.Parent.Text + "-" + comboBox9.Text;
                }
            }
            // The composed title is kept in bPrdname.
            bPrdname = this.Parent.Text;

            // Unlocks the grid, zeroes the tick counter and restarts DealBoTime1 from now, so the
            // new product starts from a fresh timing state.
            GridLock = false;
            cal_tick = 0;
            DealBoTime1 = System.DateTime.Now;
            _flex.Focus();
        }

        /// <summary>
        /// Returns the product name from the world futures table for a commodity, settlement year,
        /// month and option flag, or "" when nothing matches. Rows are grouped by CommodityID and
        /// max(FutureName) is taken, so duplicate matches collapse to one name.
        /// </summary>
        private string WorldFProdGroup(string CommodityID, string SettlementY, string SettlementM, string StringOption)
        {
            gworld = ReferenceData.dtWorldFuture;
            DataSet ds = new DataSet();
            DataSetHelper Helper = new DataSetHelper(ref ds);
            string TABLE_New = "WorldFutureInfo";

            EventLogs.WriteLine("[Flash5] WorldFProdGroup info : " + CommodityID.ToString() + "," + SettlementY.ToString() + "," + SettlementM.ToString() + "," + StringOption.ToString());

            // Every value is compared as a quoted string, so the year and month must be in the
            // same text form as the table, for example "3" and not "03".
            DataTable dt = Helper.SelectGroupByInto(TABLE_New, gworld, "max(FutureName) ",
                                    "CommodityID = '" +
                                    CommodityID.ToString() + "' and SettlementY = '" +
                                    SettlementY.ToString() + "' and SettlementM = '" +
                                    SettlementM.ToString() + "' and Options = '" +
                                    StringOption.ToString() + "' ",
                                    "CommodityID");
            if (dt.Rows.Count == 0)
            {
                EventLogs.WriteLine("[Flash5] WorldFProdGroup Exception : 未找到商品資訊檔: " + CommodityID.ToString() + "," + SettlementY.ToString() + "," + SettlementM.ToString() + "," + StringOption.ToString());
                return "";
            }
            return dt.Rows[0][0].ToString().Trim();
        }
        /// <summary>
        /// Works like WorldFProdGroup but uses the Taiwan futures table and also requires
        /// StrikePrice to equal the given text, which callers pass as the strike divided by 10000.
        /// </summary>
        private string TWFProdGroup(string CommodityID, string SettlementY, string SettlementM, string StringOption, string StrikePrice)
        {
            twprd = ReferenceData.dtTaiwanFuture;
            DataSet ds = new DataSet();
            DataSetHelper Helper = new DataSetHelper(ref ds);
            string TABLE_New = "TaiwanFutureInfo";
            DataTable dt = Helper.SelectGroupByInto(TABLE_New, twprd, "max(FutureName) ",
                                    "CommodityID = '" +
                                    CommodityID.ToString() + "' and SettlementY = '" +
                                    SettlementY.ToString() + "' and SettlementM = '" +
                                    SettlementM.ToString() + "' and Options = '" +
                                    StringOption.ToString() + "' and StrikePrice = '" +
                                    StrikePrice.ToString() + "'",
                                    "CommodityID");
            if (dt.Rows.Count == 0)
            {
                EventLogs.WriteLine("[Flash5] TWFProdGroup Exception : 未找到商品資訊檔: " + CommodityID.ToString() + "," + SettlementY.ToString() + "," + SettlementM.ToString() + "," + StringOption.ToString() + "," + StrikePrice.ToString());

                return "";
            }
            return dt.Rows[0][0].ToString().Trim();
        }

        /// <summary>
        /// Looks up the account's prior-day open position for one contract and returns a signed lot
        /// count: the buy quantity when it is positive, otherwise the sell quantity negated. For
        /// example, buy 0 and sell 3 gives -3, and buy 2 and sell 5 gives 2. No match, no data and
        /// errors all return 0.
        /// </summary>
        private int GLProdFind(string actno, string comno, string stkprice, string cp, string comy, string comm)
        {



            // The four prior-day fields are zeroed first, so a missing table or no match leaves
            // the tooltip showing zeros rather than the previous contract's values.
            gYDayOIB = 0;
            gYDayOIS = 0;
            gYDayOIBPrc = 0;
            gYDayOISPrc = 0;
            try
            {
                if (ReferenceData.dsOI == null)
                    return 0;
                // The table is chosen from ActiveFutureKey's exchange, not from the arguments:
                // table 0 for "TIM", table 1 otherwise.
                if (ActiveFutureKey.StringExchangeID.ToString() == "TIM")
                { GLprd = ReferenceData.dsOI.Tables[0]; }
                else
                { GLprd = ReferenceData.dsOI.Tables[1]; }
                DataSet ds = new DataSet();
                DataSetHelper Helper = new DataSetHelper(ref ds);
                string TABLE_New = "GL";
                // STKPRC is compared without quotes, so stkprice must be numeric text; the other
                // fields are compared as strings.
                DataTable dt = Helper.SelectGroupByInto(TABLE_New, GLprd, "max(BSOPTQTY),max(SSOPTQTY) ,max(BSOPTPRC),max(SSOPTPRC)",
                                        "actno = '" +
                                        actno + "' and COMNO = '" +
                                        comno.ToString() + "' and COMYear = '" +
                                        comy.ToString() + "' and COMMonth = '" +
                                        comm.ToString() + "' and CALLPUT = '" +
                                        cp.ToString() + "' and STKPRC = " +
                                        stkprice.ToString(),
                                        "COMNO");
                if (dt.Rows.Count > 0)
                {
                    int iB = 0;
                    // Convert.ToInt16 throws on a value outside the Int16 range or on non-numeric
                    // text; the catch then returns 0. If the throw comes after the quantities are
                    // stored, they stay set while the prices stay 0.
                    iB = System.Convert.ToInt16(dt.Rows[0][0].ToString().Trim());
                    int iS = 0;
                    iS = System.Convert.ToInt16(dt.Rows[0][1].ToString().Trim());
                    gYDayOIB = iB;
                    gYDayOIS = iS;

                    double PIB = 0;
                    PIB = System.Convert.ToDouble(dt.Rows[0][2].ToString().Trim());
                    double PIS = 0;
                    PIS = System.Convert.ToDouble(dt.Rows[0][3].ToString().Trim());
                    gYDayOIBPrc = PIB;
                    gYDayOISPrc = PIS;

                    if (iB > 0)
                        return iB;
                    else
                        return (iS * -1);
                }
                else
                    return 0;


            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("[Flash5]err. GLProdFind Exception : " + ex.Message);

                return 0;
            }
        }

        #region 此程式是用來計算西元年後兩位而用的---Start
        /// <summary>
        /// 此程式是用來計算西元年後兩位而用的
        /// </summary>
        /// <param name="bSettlementYear">來源是最後兩位的年</param>
        /// <param name="bSettlementMonth">月份</param>
        /// <returns></returns>
        public string SettlementADYear(int bSettlementYear, int bSettlementMonth)
        {
            // Widens a settlement year digit to a full year in the current decade or the next one.
            // (0, 0) and (0, 13) return "0".
            int CurrADYear = 0;
            int NextADYear = 0;
            if (bSettlementYear == 0 && bSettlementMonth == 0)
                return "0";
            if (bSettlementYear == 0 && bSettlementMonth == 13)
                return "0";
            CurrADYear = DateTime.Now.Year;
            // The year is added to the start of the current decade; for example, with a current
            // year ending in 7 and a digit of 5, the decade start plus 5 is below the current
            // year, so 10 is added and the decade start plus 15 is returned.
            NextADYear = ((CurrADYear / 10) * 10) + bSettlementYear;
            if (CurrADYear > NextADYear)
                NextADYear = NextADYear + 10;
            return NextADYear.ToString();
        }
        #endregion

    }
}
