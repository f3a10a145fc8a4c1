/*
 * Builds the column layout of the quotation board control. InitializeControls sizes the per-row
 * arrays, then creates one header panel per quote field. Each panel gets a default width, a
 * localized caption in Tag and the shared Panel_Resize handler, and sits just to the right of the
 * panel before it. It then adds the vertical and horizontal scroll bars. The saved layout table
 * mDtPanelLayout, or a fixed default list if that table is missing or too short, decides which
 * panels are added and at what width. RelocationPanel runs last, once every chosen panel is in
 * Controls.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Jalnotec.Client;
using Jalnotec.Analyze;
using Jalnotec.Common;
using Jalnotec.Messages;
using Jalnotec.Stocks;

namespace Jalnotec.UI
{
    public partial class QuotationBoardControl : System.Windows.Forms.UserControl ,IGrid
    {
        /// <summary>
        /// Sets up the board in a fixed order: arrays, panel objects, InitialLabels, scroll bars,
        /// then the panels added to Controls. InitialLabels and the layout switch both use the
        /// panel fields, so every panel is created before either runs.
        /// </summary>
        private void InitializeControls()
        {
            //重设大小按钮
            picboxResize.Height = this.Height;
            // The row buffer and the contrast array are both sized by mUserDefineCount, so index i
            // in one matches index i in the other. Calling this method again replaces both arrays
            // and drops any rows already held.
            mQuotationList = new struct_QuotationBoard[mUserDefineCount];
            aContrastList = new int[mUserDefineCount];

            // The name column is always the first column at Left 0. Later panels chain their Left
            // from it, so its default width of 100 moves every column after it.
            panelName = new Panel();
            panelName.Name = "Name";
            panelName.Width = 100;
            // Each column is 15 pixels shorter than the control, which is the height given to the
            // horizontal scroll bar docked at the bottom below.
            panelName.Height = this.Height - 15;
            panelName.Left = 0;
            panelName.Top = 0;
            // Tag carries the localized header caption rather than Name. Name stays a fixed key,
            // and it is the same string the layout table uses in its first column.
            panelName.Tag = LocalString.GetString("GridName");
            // Every column shares Panel_Resize, so one handler sees width changes on any column.
            panelName.Resize += new EventHandler(Panel_Resize);

            panelBailBuyPrice = new Panel();
            panelBailBuyPrice.Name = "BailBuyPrice";
            panelBailBuyPrice.Width = 70;
            panelBailBuyPrice.Height = this.Height - 15;
            // Left is chained as previous Left plus previous Width. With the defaults, Name covers
            // 0–100 and BailBuyPrice starts at 100, BailSalePrice at 170 and FillPrice at 240.
            panelBailBuyPrice.Left = panelName.Left + panelName.Width;
            panelBailBuyPrice.Top = 0;
            panelBailBuyPrice.Tag = LocalString.GetString("BidPrice");
            panelBailBuyPrice.Resize += new EventHandler(Panel_Resize);

            panelBailSalePrice = new Panel();
            panelBailSalePrice.Name = "BailSalePrice";
            panelBailSalePrice.Width = 70;
            panelBailSalePrice.Height = this.Height - 15;
            panelBailSalePrice.Left = panelBailBuyPrice.Left + panelBailBuyPrice.Width;
            panelBailSalePrice.Top = 0;
            panelBailSalePrice.Tag = LocalString.GetString("AskPrice");
            panelBailSalePrice.Resize += new EventHandler(Panel_Resize);

            panelFillPrice = new Panel();
            panelFillPrice.Name = "FillPrice";
            panelFillPrice.Width = 70;
            panelFillPrice.Height = this.Height - 15;
            panelFillPrice.Left = panelBailSalePrice.Left + panelBailSalePrice.Width;
            panelFillPrice.Top = 0;
            panelFillPrice.Tag = LocalString.GetString("MatchPrice");
            panelFillPrice.Resize += new EventHandler(Panel_Resize);

            // FillAmount defaults to 60 wide, narrower than the usual 70, so UpDownPrice starts at
            // 310 + 60 = 370.
            panelFillAmount = new Panel();
            panelFillAmount.Name = "FillAmount";
            panelFillAmount.Width = 60;
            panelFillAmount.Height = this.Height - 15;
            panelFillAmount.Left = panelFillPrice.Left + panelFillPrice.Width;
            panelFillAmount.Top = 0;
            panelFillAmount.Tag = LocalString.GetString("MatchCount");
            panelFillAmount.Resize += new EventHandler(Panel_Resize);

            panelUpDownPrice = new Panel();
            panelUpDownPrice.Name = "UpDownPrice";
            panelUpDownPrice.Width = 70;
            panelUpDownPrice.Height = this.Height - 15;
            panelUpDownPrice.Left = panelFillAmount.Left + panelFillAmount.Width;
            panelUpDownPrice.Top = 0;
            panelUpDownPrice.Tag = LocalString.GetString("ChangePrice");
            panelUpDownPrice.Resize += new EventHandler(Panel_Resize);

            panelUpDownRange = new Panel();
            panelUpDownRange.Name = "UpDownRange";
            panelUpDownRange.Width = 70;
            panelUpDownRange.Height = this.Height - 15;
            panelUpDownRange.Left = panelUpDownPrice.Left + panelUpDownPrice.Width;
            panelUpDownRange.Top = 0;
            panelUpDownRange.Tag = LocalString.GetString("ChangePercent");
            panelUpDownRange.Resize += new EventHandler(Panel_Resize);


            // Both sheet columns default to 66 wide. BailBuySheet therefore starts at 510 and
            // BailSaleSheet at 576.
            panelBailBuySheet = new Panel();
            panelBailBuySheet.Name = "BailBuySheet";
            panelBailBuySheet.Width = 66;
            panelBailBuySheet.Height = this.Height - 15;
            panelBailBuySheet.Left = panelUpDownRange.Left + panelUpDownRange.Width;
            panelBailBuySheet.Top = 0;
            panelBailBuySheet.Tag = LocalString.GetString("BidVolume");
            panelBailBuySheet.Resize += new EventHandler(Panel_Resize);

            panelBailSaleSheet = new Panel();
            panelBailSaleSheet.Name = "BailSaleSheet";
            panelBailSaleSheet.Width = 66;
            panelBailSaleSheet.Height = this.Height - 15;
            panelBailSaleSheet.Left = panelBailBuySheet.Left + panelBailBuySheet.Width;
            panelBailSaleSheet.Top = 0;
            panelBailSaleSheet.Tag = LocalString.GetString("AskVolume");
            panelBailSaleSheet.Resize += new EventHandler(Panel_Resize);

            // FillAllAmount defaults to 75, and the layout switch below never lets it go narrower.
            // With the defaults it starts at 642, which moves OpeningPrice to 717.
            panelFillAllAmount = new Panel();
            panelFillAllAmount.Name = "FillAllAmount";
            panelFillAllAmount.Width = 75;
            panelFillAllAmount.Height = this.Height - 15;
            panelFillAllAmount.Left = panelBailSaleSheet.Left + panelBailSaleSheet.Width;
            panelFillAllAmount.Top = 0;
            panelFillAllAmount.Tag = LocalString.GetString("TotalVolume");
            panelFillAllAmount.Resize += new EventHandler(Panel_Resize);

            panelOpeningPrice = new Panel();
            panelOpeningPrice.Name = "OpeningPrice";
            panelOpeningPrice.Width = 70;
            panelOpeningPrice.Height = this.Height - 15;
            panelOpeningPrice.Left = panelFillAllAmount.Left + panelFillAllAmount.Width;
            panelOpeningPrice.Top = 0;
            panelOpeningPrice.Tag = LocalString.GetString("OpenPrice");
            panelOpeningPrice.Resize += new EventHandler(Panel_Resize);

            panelMaxPrice = new Panel();
            panelMaxPrice.Name = "MaxPrice";
            panelMaxPrice.Width = 70;
            panelMaxPrice.Height = this.Height - 15;
            panelMaxPrice.Left = panelOpeningPrice.Left + panelOpeningPrice.Width;
            panelMaxPrice.Top = 0;
            panelMaxPrice.Tag = LocalString.GetString("HighPrice");
            panelMaxPrice.Resize += new EventHandler(Panel_Resize);

            panelMinPrice = new Panel();
            panelMinPrice.Name = "MinPrice";
            panelMinPrice.Width = 70;
            panelMinPrice.Height = this.Height - 15;
            panelMinPrice.Left = panelMaxPrice.Left + panelMaxPrice.Width;
            panelMinPrice.Top = 0;
            panelMinPrice.Tag = LocalString.GetString("LowPrice");
            panelMinPrice.Resize += new EventHandler(Panel_Resize);

            panelTime = new Panel();
            panelTime.Name = "Time";
            panelTime.Width = 70;
            panelTime.Height = this.Height - 15;
            panelTime.Left = panelMinPrice.Left + panelMinPrice.Width;
            panelTime.Top = 0;
            panelTime.Tag = LocalString.GetString("Time");
            panelTime.Resize += new EventHandler(Panel_Resize);

            // StrikePrice is the only column after Time with a 60 default, so MandateKind starts
            // at 997 + 60 = 1057.
            panelStrikePrice = new Panel();
            panelStrikePrice.Name = "StrikePrice";
            panelStrikePrice.Width = 60;
            panelStrikePrice.Height = this.Height - 15;
            panelStrikePrice.Left = panelTime.Left + panelTime.Width;
            panelStrikePrice.Top = 0;
            panelStrikePrice.Tag = LocalString.GetString("StrikePrice");
            panelStrikePrice.Resize += new EventHandler(Panel_Resize);

            panelMandateKind = new Panel();
            panelMandateKind.Name = "MandateKind";
            panelMandateKind.Width = 70;
            panelMandateKind.Height = this.Height - 15;
            panelMandateKind.Left = panelStrikePrice.Left + panelStrikePrice.Width;
            panelMandateKind.Top = 0;
            panelMandateKind.Tag = LocalString.GetString("MandateKind");
            panelMandateKind.Resize += new EventHandler(Panel_Resize);

            panelSettingDate = new Panel();
            panelSettingDate.Name = "SettingDate";
            panelSettingDate.Width = 70;
            panelSettingDate.Height = this.Height - 15;
            panelSettingDate.Left = panelMandateKind.Left + panelMandateKind.Width;
            panelSettingDate.Top = 0;
            panelSettingDate.Tag = LocalString.GetString("SettingDate");
            panelSettingDate.Resize += new EventHandler(Panel_Resize);

            panelSettlementPrice = new Panel();
            panelSettlementPrice.Name = "SettlementPrice";
            panelSettlementPrice.Width = 70;
            panelSettlementPrice.Height = this.Height - 15;
            panelSettlementPrice.Left = panelSettingDate.Left + panelSettingDate.Width;
            panelSettlementPrice.Top = 0;
            panelSettlementPrice.Tag = LocalString.GetString("SettlementPrice");
            panelSettlementPrice.Resize += new EventHandler(Panel_Resize);

            panelOpenInterest = new Panel();
            panelOpenInterest.Name = "OpenInterest";
            panelOpenInterest.Width = 70;
            panelOpenInterest.Height = this.Height - 15;
            panelOpenInterest.Left = panelSettlementPrice.Left + panelSettlementPrice.Width;
            panelOpenInterest.Top = 0;
            panelOpenInterest.Tag = LocalString.GetString("OpenInterest");
            panelOpenInterest.Resize += new EventHandler(Panel_Resize);

            panelDiffTime = new Panel();
            panelDiffTime.Name = "DiffTime";
            panelDiffTime.Width = 70;
            panelDiffTime.Height = this.Height - 15;
            panelDiffTime.Left = panelOpenInterest.Left + panelOpenInterest.Width;
            panelDiffTime.Top = 0;
            panelDiffTime.Tag = LocalString.GetString("DiffTime");
            panelDiffTime.Resize += new EventHandler(Panel_Resize);

            // AfterQuantity is the last column created. With every default width it starts at 1407
            // and ends at 1477, the full width the horizontal scroll bar has to reach.
            panelAfterQuantity = new Panel();
            panelAfterQuantity.Name = "AfterQuantity";
            panelAfterQuantity.Width = 70;
            panelAfterQuantity.Height = this.Height - 15;
            panelAfterQuantity.Left = panelDiffTime.Left + panelDiffTime.Width;
            panelAfterQuantity.Top = 0;
            panelAfterQuantity.Tag = LocalString.GetString("AfterQuantity");
            panelAfterQuantity.Resize += new EventHandler(Panel_Resize);

            // Runs only after all panel fields exist, because the labels are built from those
            // panels.
            InitialLabels();

            // The vertical bar sits 15 pixels wide against the right edge and stops 15 pixels
            // short of the bottom, like the columns, so it does not overlap the horizontal bar.
            vsBar.Width = 15;
            vsBar.Minimum = 0;
            // Maximum starts at 0, so no scrolling is possible until later code raises it.
            // LargeChange is the number of visible rows, so one page step moves by a full screen
            // of rows.
            vsBar.Maximum = 0;
            vsBar.Height = this.Height - 15;
            vsBar.Left = this.Width - vsBar.Width;
            vsBar.Top = 0;
            vsBar.SmallChange = 1;
            // mDisplayCount must already be set before this method runs. Otherwise the page size
            // is taken from whatever value it holds now.
            vsBar.LargeChange = mDisplayCount;
            vsBar.Scroll += new ScrollEventHandler(vsBar_Scroll);

            this.Controls.Add(vsBar);

            // The horizontal bar scrolls in pixels: one arrow click moves 50 and one page step
            // moves 100. Its Maximum is not set here.
            hsBar.Height = 15;
            hsBar.Minimum = 0;
            hsBar.SmallChange = 50;
            hsBar.LargeChange = 100;
            hsBar.Dock = DockStyle.Bottom;
            hsBar.Scroll += new ScrollEventHandler(hsBar_Scroll);
            this.Controls.Add(hsBar);
            // Layout is suspended only after the two scroll bars are added. The column panels
            // added next, which may be up to 21, do not trigger a layout pass each until
            // ResumeLayout.
            this.SuspendLayout();

            // The name column is added unconditionally and before any other panel. A layout table
            // cannot hide it; a Name row only changes its width.
            this.Controls.Add(panelName);


            // This block only writes the layout table's state to the event log. Any exception
            // while reading it is logged and swallowed, so it never stops initialization.
            try
            {
                if (mDtPanelLayout != null)
                {
                    EventLogs.WriteLine("mDtPanelLayout.Rows.Count = " + mDtPanelLayout.Rows.Count);
                }
                else
                {
                    EventLogs.WriteLine("mDtPanelLayout==null");
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("show mDtPanelLayout exception : " + ex.ToString());
            }
            // The saved layout is used only when the table has at least two rows. A null table, an
            // empty one or a table with a single row falls through to the default list in the else
            // branch.
            if (mDtPanelLayout != null && mDtPanelLayout.Rows.Count > 1)
            {
                // Rows are read in table order, so the order of rows decides the order in which
                // panels enter Controls. Only panels named in some row are added; a column whose
                // name does not appear stays created but is not shown.
                for (int i = 0; i < mDtPanelLayout.Rows.Count; i++)
                {
                    // Column 0 holds the panel key, compared case-sensitively against the Name
                    // values set above. A row with an unknown key matches no case and is ignored.
                    switch (mDtPanelLayout.Rows[i][0].ToString())
                    {
                        case "Name":
                        {
                            // Column 1 is unboxed straight to int. It must hold a boxed Int32; a
                            // null or DBNull, or another numeric type such as long or decimal,
                            // throws InvalidCastException, and nothing here catches it. The Name
                            // case sets only the width, because panelName was already added above.
                            panelName.Width = (int) mDtPanelLayout.Rows[i][1];
                            break;
                        }
                        case "BailBuyPrice":
                        {
                            panelBailBuyPrice.Width = (int) mDtPanelLayout.Rows[i][1];
                            // The width is applied before the panel joins Controls. If the same
                            // key appears in two rows, the later row's width is the one that
                            // stays.
                            this.Controls.Add(panelBailBuyPrice);
                            break;
                        }
                        case "BailSalePrice":
                        {
                            panelBailSalePrice.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelBailSalePrice);
                            break;
                        }
                        case "FillPrice":
                        {
                            panelFillPrice.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelFillPrice);
                            break;
                        }
                        case "FillAmount":
                        {
                            panelFillAmount.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelFillAmount);
                            break;
                        }
                        case "UpDownPrice":
                        {
                            panelUpDownPrice.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelUpDownPrice);
                            break;
                        }
                        case "UpDownRange":
                        {
                            panelUpDownRange.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelUpDownRange);
                            break;
                        }
                        case "BailBuySheet":
                        {
                            panelBailBuySheet.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelBailBuySheet);
                            break;
                        }
                        case "BailSaleSheet":
                        {
                            panelBailSaleSheet.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelBailSaleSheet);
                            break;
                        }
                        case "FillAllAmount":
                        {
                            // Only this column has a lower bound on its width. A stored 60 becomes
                            // 75, a stored 90 stays 90, and 75 itself is kept as is.
                            int iSide = (int) mDtPanelLayout.Rows[i][1];
                            if (iSide < 75)
                            {
                                panelFillAllAmount.Width = 75;
                            }
                            else
                            {
                                panelFillAllAmount.Width = iSide;
                            }
                            this.Controls.Add(panelFillAllAmount);
                            break;
                        }
                        case "OpeningPrice":
                        {
                            panelOpeningPrice.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelOpeningPrice);
                            break;
                        }
                        case "MaxPrice":
                        {
                            panelMaxPrice.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelMaxPrice);
                            break;
                        }
                        case "MinPrice":
                        {
                            panelMinPrice.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelMinPrice);
                            break;
                        }
                        case "Time":
                        {
                            panelTime.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelTime);
                            break;
                        }
                        case "StrikePrice":
                        {
                            panelStrikePrice.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelStrikePrice);
                            break;
                        }
                        case "MandateKind":
                        {
                            panelMandateKind.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelMandateKind);
                            break;
                        }
                        case "SettingDate":
                        {
                            panelSettingDate.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelSettingDate);
                            break;
                        }
                        case "SettlementPrice":
                        {
                            panelSettlementPrice.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelSettlementPrice);
                            break;
                        }
                        case "OpenInterest":
                        {
                            panelOpenInterest.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelOpenInterest);
                            break;
                        }
                        case "DiffTime":
                        {
                            panelDiffTime.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelDiffTime);
                            break;
                        }
                        case "AfterQuantity":
                        {
                            panelAfterQuantity.Width = (int) mDtPanelLayout.Rows[i][1];
                            this.Controls.Add(panelAfterQuantity);
                            break;
                        }
                    }
                }


            }
            else
            {
                // Default set when no usable layout exists: all 20 non-name columns are added in
                // creation order at their default widths. Their Left values then follow the chain
                // built above, ending at 1477.
                this.Controls.Add(panelBailBuyPrice);
                this.Controls.Add(panelBailSalePrice);
                this.Controls.Add(panelFillPrice);
                this.Controls.Add(panelFillAmount);
                this.Controls.Add(panelUpDownPrice);
                this.Controls.Add(panelUpDownRange);
                this.Controls.Add(panelBailBuySheet);
                this.Controls.Add(panelBailSaleSheet);
                this.Controls.Add(panelFillAllAmount);
                this.Controls.Add(panelOpeningPrice);
                this.Controls.Add(panelMaxPrice);
                this.Controls.Add(panelMinPrice);
                this.Controls.Add(panelTime);
                this.Controls.Add(panelStrikePrice);
                this.Controls.Add(panelMandateKind);
                this.Controls.Add(panelSettingDate);
                this.Controls.Add(panelSettlementPrice);
                this.Controls.Add(panelOpenInterest);
                this.Controls.Add(panelDiffTime);
                this.Controls.Add(panelAfterQuantity);
            }
            // The event line is kept 23 pixels narrower than the control, so an 800-pixel-wide
            // control gives it 777.
            picEventLine.Width = this.Width - 23;
            // Layout resumes only after every chosen column is in Controls.
            this.ResumeLayout();
            // The Left chain above was computed from the default widths and is not recomputed in
            // this method. Layout widths and skipped columns are applied by this final call, made
            // after all panels are in place.
            RelocationPanel();
        }
    }
}
