/*
 * Lets the user drag a quote label off the option price board as a spreadsheet DDE-style link
 * string. Grid_MouseMove reads the dragBoxFromMouseDown field to decide when a left-button move
 * has left the drag rectangle. It then builds a cursor image for the label, composes the link text
 * from the label's quotation and runs DoDragDrop. OptionPriceBoard_GiveFeedback shows that image
 * as the cursor during the drag. Other handlers toggle an information panel against the data area,
 * reload goods when a checkbox changes, and start the network and a label-effect timer on load.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.Media;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Jalnotec.Client;

using Jalnotec.Common;

namespace Jalnotec.UI
{
	public partial class OptionPriceBoard : System.Windows.Forms.UserControl, IGrid
	{
        public delegate void ChangeGraphHandler(QuotationBoard sender);

        public delegate void LabelChooseHandler(object sender, string Name);

        /// <summary>
        /// Child control whose painting adds a 2-pixel yellow line from (1,1) to (Width,20) on top
        /// of the base painting.
        /// </summary>
        private class ChooseFrame : System.Windows.Forms.Control
		{
			System.Drawing.Pen yellowPen = new System.Drawing.Pen(new SolidBrush(System.Drawing.Color.Yellow), 2);
			System.Drawing.SolidBrush transBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Transparent);
			public ChooseFrame()
			{			
			}
			protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
			{
				base.OnPaint (e);
				e. Graphics.DrawLine(yellowPen, 1, 1, this.Width, 20);
			}
		}

		#region Option 

		public delegate QuotationBoard orderKeyHandler(QuotationBoard qb);
		#endregion

		/// <summary>
		/// Starts a drag once the left button is held and the pointer has moved outside
		/// dragBoxFromMouseDown. The sender must be a Label whose Tag is a LabelColorQuotation with
		/// a non-null qb, or the method throws or returns.
		/// </summary>
		private void Grid_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Any move without the left button disarms a pending drag, so a later move can't start
			// one without a new press.
			if (e.Button != MouseButtons.Left)
			{
				dragBoxFromMouseDown = Rectangle.Empty;
				return;
			}
			// An empty box means no drag is armed, including after one has already started during
			// this press.
			if (dragBoxFromMouseDown == Rectangle.Empty) return;
			if (dragBoxFromMouseDown != Rectangle.Empty &&
				dragBoxFromMouseDown.Contains(e.X, e.Y)) return;

			// Cleared before any work so further moves during the same press can't start a second
			// drag.
			dragBoxFromMouseDown = Rectangle.Empty;

			Label l = (Label)sender;
			LabelColorQuotation lq = (LabelColorQuotation)l.Tag;
			if(lq.qb == null)
				return;

			try
			{
				DragDropCursor = null;
				Panel pa = (Panel) l.Parent ;
				// Adds the parent panel's offset to get the label's position in this control's
				// coordinates; a panel at (10,40) and a label at (5,3) give (15,43).
				Point p = new Point(pa.Left + l.Left, pa.Top + l.Top);
				Size s;

                // The name label image spans almost the whole board width (Width - 15). Other
                // labels get padding, so a 60x18 label gives 80x62.
                if (l.Name == "labName")
                {
                    s = new Size(this.Width - 15, l.Height);
                }
                else
                {
                    s = new Size(l.Width + 20, (l.Height * 2) + 26);
                }

                if (l.Name == "labName")
                {
                    // The name label is captured as a screenshot of that region. Other labels are
                    // drawn from their text and the quotation name, and getPicture may change s
                    // through ref.
                    this.bitmapDrag = (Bitmap)ScreenImage.GetScreenshot(this.Handle, p, s);
                }
                else
                { 
                    this.bitmapDrag = this.fUI_function.getPicture(ref s, new String[] { l.Text, lq.qb.Name });
                }

                // This cursor is what OptionPriceBoard_GiveFeedback shows while the drag runs.
                this.DragDropCursor = this.fUI_function.MakePicture2Cursor(this.bitmapDrag);

			}
			catch (Exception e1)
			{
				// If the image or cursor can't be built, the drag still goes ahead without a
				// custom cursor.
				DragDropCursor = null;
			}
            string oneDDEstr = "";
            string argStr = "", argObject = "", str = "";
            QuotationBoard qbqb = null;
            qbqb = lq.qb;
            {
				// Forms the application|topic! prefix of a DDE link formula; each field then
				// becomes a quoted item after it.
				argStr =  "=MyOption" + "|" + "Stock!";
					// The item key is exchange, commodity, settlement year, settlement month,
					// option and strike, joined by commas. The strike is divided by 10000, so
					// 95000000 becomes 9500.
					argObject = 
					qbqb.fKey.StringExchangeID + "," +
					qbqb.fKey.StringCommodityID + "," + 
                    qbqb.fKey.bSettlementYear.ToString() + "," +
					qbqb.fKey.bSettlementMonth.ToString() + "," +
                    qbqb.fKey.StringOption + "," +
                    (qbqb.fKey.StrikePrice / 10000f).ToString();
            }

			if (argObject == "" || qbqb == null) return;
            // The label name picks the field. The Buy- and Sell-prefixed variants of each label
            // map to the same field as the plain one.
            switch (l.Name)
            {
                case "labName":
                    // The name label produces 13 links, Name through ChangePercent, separated by
                    // tabs, covering the whole quote row at once.
                    oneDDEstr = argStr + "'" + argObject + "@Name'\t" +
                        argStr + "'" + argObject +"@BidPrice'\t" +
                        argStr + "'" + argObject +"@AskPrice'\t" +
                        argStr + "'" + argObject +"@Price'\t" +
                        argStr + "'" + argObject +"@Volume'\t" +
                        argStr + "'" + argObject +"@CumulativeVolume'\t" +
                        argStr + "'" + argObject +"@BidVolume'\t" +
                        argStr + "'" + argObject +"@AskVolume'\t" +
                        argStr + "'" + argObject +"@Open'\t" +
                        argStr + "'" + argObject +"@High'\t" +
                        argStr + "'" + argObject +"@Low'\t" +
                        argStr + "'" + argObject +"@Change'\t" +
                        argStr + "'" + argObject +"@ChangePercent'";
                    break;
                case "labBailBuyPrice":
                case "labBuyBailBuyPrice":
                case "labSellBailBuyPrice":
                     str = qbqb.BailBuyPrice.ToString();
                    // Single-field links carry the current value after a comma inside the quoted
                    // item, for example ...@BidPrice,123.5'.
                    oneDDEstr = argStr + "'" + argObject + "@BidPrice," + str + "'";
                    break;
                   
                case "labBailSalePrice":
                case "labBuyBailSalePrice":
                case "labSellBailSalePrice":
                    str = qbqb.BailSellPrice.ToString();
                    oneDDEstr = argStr + "'" + argObject + "@AskPrice," + str + "'";
                    
                    break;
                   
                case "labFillPrice":
                case "labBuyFillPrice":
                case "labSellFillPrice":
                    str = qbqb.FillPrice.ToString();
                     oneDDEstr = argStr + "'" + argObject + "@Price," + str + "'";
                   
                    break;
                  
                case "labFillAmount":
                case "labBuyFillAmount":
                case "labSellFillAmount":
                    str =  qbqb.UnitQuantity ;
                    oneDDEstr = argStr + "'" + argObject + "@Volume," + str + "'";
                   
                    break;
                   
                case "labFillAllAmount":
                case "labBuyFillAllAmount":
                case "labSellFillAllAmount":
                    str =  qbqb.TotalQuantity ;
                     oneDDEstr = argStr + "'" + argObject + "@CumulativeVolume," + str + "'";
                   
                    break;
                   
                case "labBailBuySheet":
                case "labBuyBailBuySheet":
                case "labSellBailBuySheet":
                    str = qbqb.BailBuyQuantity.ToString();
                     oneDDEstr = argStr + "'" + argObject + "@BidVolume," + str + "'"; 
                    break;
                   
                case "labBailSaleSheet":
                case "labBuyBailSaleSheet":
                case "labSellBailSaleSheet":
                    str = qbqb.BailSellQuantity.ToString();
                     oneDDEstr = argStr + "'" + argObject + "@AskVolume," + str + "'"; 
                    break;
                   
                case "labOpeningPrice":
                case "labBuyOpeningPrice":
                case "labSellOpeningPrice":
                    str = qbqb.OpeningPrice.ToString();
                    oneDDEstr = argStr + "'" + argObject + "@Open," + str + "'"; 
                    break;
                   
                case "labMaxPrice":
                case "labBuyHighPrice":
                case "labSellHighPrice":
                    str = qbqb.TodayMaxPrice.ToString();
                     oneDDEstr = argStr + "'" + argObject + "@High," + str + "'";
                     
                    break;
                   
                case "labMinPrice":
                case "labBuyLowPrice":
                case "labSellLowPrice":
                    str = qbqb.TodayMinPrice.ToString();
                    oneDDEstr = argStr + "'" + argObject + "@Low," + str + "'";
                    
                    break;
                   
                case "labUpDownPrice":
                case "labBuyUpDownPrice":
                case "labSellUpDownPrice":
                    str = qbqb.UpDownPrice.ToString();
                     oneDDEstr =  argStr + "'" + argObject + "@Change," + str + "'";
                    break;
                   
                case "labUpDownRange":
                case "labBuyUpDownRange":
                case "labSellUpDownRange":
                    // Formatted with N2: two decimals with culture-dependent group separators.
                    str = qbqb.UpDownRange.ToString("N2");
                     oneDDEstr = argStr + "'" + argObject + "@ChangePercent," + str + "'";
                     
                    break;
                   
                case "labTime":
                case "labBuyTime":
                case "labSellTime":
                    str = qbqb.ProcessTime;
                    oneDDEstr = argStr + "'" + argObject + "@Time," + str + "'"; 
                    
                    break;
                   
                case "labSettingDate":
                case "labBuySettingDate":
                case "labSellSettingDate":
                    str = qbqb.SettingDate;
                    oneDDEstr = argStr + "'" + argObject + "@SettingDate," + str + "'";
                     
                    break;
                   
                case "labReference":
                case "labBuyReference":
                case "labSellReference":
                    str = qbqb.ReferPrice.ToString();
                    // A single quote delimits the item in the link, so any in the value is turned
                    // into a double quote to keep it from ending the item early.
                    str = str.Replace('\'', '"');
                    oneDDEstr = argStr + "'" + argObject + "@Reference," + str + "'";
                    
                    break;

                case "labProfitLossPoint":
                case "labBuyProfitLossPoint":
                case "labSellProfitLossPoint":
                    str = qbqb.ProfitLossPoint.ToString();
                    oneDDEstr = argStr + "'" + argObject + "@ProfitLossPoint," + str + "'";

                    break;

                // Labels not listed here clear the stored link and return before any drag starts.
                default:
                    oneDDEstr = "";
                    lq.DDEString = "";
                    return;
            }
            // Stored on the label's Tag object so the last dragged link stays available after this
            // handler finishes.
            lq.DDEString = oneDDEstr;

			if (oneDDEstr != "")
			{
				// isDragDroping is set before DoDragDrop, which blocks until the drop completes or
				// is cancelled. The log line therefore marks the end of the drag.
				isDragDroping = true;
				l.DoDragDrop(oneDDEstr, 
					System.Windows.Forms.DragDropEffects.All);
				EventLogs.WriteLine("OPQ after DoDragDrop() : " + System.DateTime.Now.ToString("mm:ss.fff"));
			}

			// After the drag, the cursor is restored and the drag cursor is disposed and cleared,
			// and the rectangle is cleared again.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			if (DragDropCursor != null)
				DragDropCursor.Dispose();
			DragDropCursor = null;
			dragBoxFromMouseDown = Rectangle.Empty;
		}

		/// <summary>
		/// Reloads goods using the quotation combo text and a year and month cut from the strike
		/// combo text, so "202406" gives "2024" and "06". Text shorter than six characters makes
		/// Substring throw.
		/// </summary>
		private void cxAllStrikePrice_CheckedChanged(object sender, System.EventArgs e)
		{			
			string ss = cbQuotationChoose.Text;
			string sYear = cbStrikeChoose.Text.Substring(0, 4);
			string sMonth = cbStrikeChoose.Text.Substring(4, 2);
			ChangeGoods(ss, sYear,sMonth);
		}

		private void panel_dataArea_Resize(object sender, System.EventArgs e)
		{
        }

        /// <summary>
        /// Holds a commodity id with year and month parsed to ints. int.Parse throws a
        /// FormatException on non-numeric text.
        /// </summary>
        private struct GetOpenInterestArgs
        {
            public GetOpenInterestArgs(string commodityid, string year, string month)
            {
                _CommodityID = commodityid;
                _Year = int.Parse(year); ;
                _Month = int.Parse(month);
            }
            private string _CommodityID;
            public string CommodityID { get { return _CommodityID; } }
            private int _Year;
            public int Year { get { return _Year; } }
            private int _Month;
            public int Month { get { return _Month; } }
        }

        /// <summary>
        /// pstate at height 0 counts as hidden. Showing it sets its height to 66 + 3 × BorderWidth
        /// and takes the same amount from the data area; hiding gives it back, so their combined
        /// height stays the same. With BorderWidth 2 the panel is 72 pixels.
        /// </summary>
        private void bInformation_Click(object sender, System.EventArgs e)
        {
            if (this.pstate.Height == 0)
            {
                this.pstate.Height = 66 + BorderWidth * 3;
                panel_dataArea.Height -= this.pstate.Height;
            }
            else
            {
                panel_dataArea.Height += this.pstate.Height;
                this.pstate.Height = 0;
            }
        }

        /// <summary>
        /// Turns off the default drag cursors and shows the image cursor built in Grid_MouseMove
        /// when one exists. Otherwise the current cursor is left as it is.
        /// </summary>
        private void OptionPriceBoard_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = false;
            if (DragDropCursor != null)
            {
                System.Windows.Forms.Cursor.Current = DragDropCursor;
            }
        }

        /// <summary>
        /// Starts the network for the default option, hides the information panel so
        /// bInformation_Click begins from the hidden state, and starts the label-effect timer.
        /// </summary>
        private void OptionPriceBoard_Load(object sender, System.EventArgs e)
        {
            InitializeNetwork(this.defaultOptionName);
            this.pstate.Height = 0;

            this.timerLabelEffect.Start();
        }
    }
}
