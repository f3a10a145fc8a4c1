/*
 * Paints the option quotation board's title bar, column headers and per-row cells from the
 * control's colour fields. It lays out the columns again when a context-menu item is toggled, and
 * rebuilds the settlement year-month list when a commodity is picked. ChangeDisplayColors runs
 * ChangeColor and then SetupColors. SetupColors also stores each cell's colours in its Tag as a
 * LabelColorQuotation. m_Click maps the k-th item of contextMenuOptionPanel to the k-th column and
 * places the visible columns side by side. cbQuotationChoose_SelectedValueChanged fills
 * cbStrikeChoose from dtOptions or dtGlOptions and then hands the first year-month to ChangeGoods,
 * which resets the board's lists and calls DrawQuotationTable.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using Jalnotec.Client;
using Jalnotec.Stocks;
using Jalnotec.Messages;
using Jalnotec.Common;

namespace Jalnotec.UI
{
	/// <summary>
	/// 選擇權報價版
	/// </summary>
	public partial class OptionPriceBoard : System.Windows.Forms.UserControl, IGrid
	{
		/// <summary>
		/// 主要方法，設定顯示的顏色。
		/// </summary>
		private void SetupColors()
		{
			// The title-bar labels all take the title-label fore and back colours, so the bar
			// reads as one strip.
			labQuotationTitle.ForeColor = ControlTitleLabelFore;
			labQuotationTitle.BackColor = ControlTitleLabelBack;
			labGoodsIndex.ForeColor = ControlTitleLabelFore;
			labGoodsIndex.BackColor = ControlTitleLabelBack;
			labUpDownName.ForeColor = ControlTitleLabelFore;
			labUpDownName.BackColor = ControlTitleLabelBack;
			labUpDownValue.ForeColor = ControlTitleLabelFore;
			labUpDownValue.BackColor = ControlTitleLabelBack;
			// The Tag keeps a LabelColorQuotation built from the title-label colours of Colors,
			// not from this control's fields; the third argument is null, as for every Tag this
			// method writes.
			labUpDownValue.Tag = new LabelColorQuotation(Colors.ControlTitleLabelFore,Colors.ControlTitleLabelBack,null);
			labTime.ForeColor = ControlTitleLabelFore;
			labTime.BackColor = ControlTitleLabelBack;
		
			cbQuotationChoose.BackColor = ControlTitleComboBoxBack;
			cbQuotationChoose.ForeColor = ControlTitleComboBoxFore;
			cbStrikeChoose.BackColor = ControlTitleComboBoxBack;
			cbStrikeChoose.ForeColor = ControlTitleComboBoxFore;
			cxAllStrikePrice.BackColor = ControlTitleComboBoxBack;
			cxAllStrikePrice.ForeColor = ControlTitleComboBoxFore;

			bInformation.ForeColor = ControlTitleComboBoxFore;
			// The information button's back colour is fixed to silver and does not follow the
			// colour fields.
			bInformation.BackColor = System.Drawing.Color.Silver;

			pQuotationTitle.BackColor = ControlTitleBack;
			pQuotationTitle.ForeColor = ControlTitleFore;
			// The control's own background takes oddSellBackColor; panelTitleDescribe copies
			// this.BackColor two lines down, so this assignment must come first.
			this.BackColor = oddSellBackColor;
			// pQuotationTitle.BackColor was set to ControlTitleBack just above; this later
			// assignment is the one the panel keeps.
			pQuotationTitle.BackColor = ControlTitleLabelBack;
			panelTitleDescribe.BackColor = this.BackColor;
			panelTitle.BackColor = oddSellBackColor;
			// Every column container panel, on the buy side, the name column and the sell side,
			// gets mBackColor; the cells inside are coloured row by row in the loop below.
			panelBuyBailBuyPrice.BackColor = mBackColor;
			panelBuyBailSalePrice.BackColor = mBackColor;
			panelBuyFillPrice.BackColor = mBackColor;
			panelBuyUpDownPrice.BackColor = mBackColor;
			panelBuyFillAmount.BackColor = mBackColor;
			panelBuyFillAllAmount.BackColor = mBackColor;
			panelBuyHighPrice.BackColor = mBackColor;
			panelBuyLowPrice.BackColor = mBackColor;
			panelBuyProfitLossPoint.BackColor = mBackColor;
			panelBuyChangeStock.BackColor = mBackColor;

			panelName.BackColor = mBackColor;

			panelSellChangeStock.BackColor = mBackColor;
			panelSellBailBuyPrice.BackColor = mBackColor;
			panelSellBailSalePrice.BackColor = mBackColor;
			panelSellFillPrice.BackColor = mBackColor;
			panelSellUpDownPrice.BackColor = mBackColor;
			panelSellFillAmount.BackColor = mBackColor;
			panelSellFillAllAmount.BackColor = mBackColor;
			panelSellHighPrice.BackColor = mBackColor;
			panelSellLowPrice.BackColor = mBackColor;
			panelSellProfitLossPoint.BackColor = mBackColor;
			pstate.BackColor = mBackColor;

			// Column headers use three palettes: headBuy for the ten buy columns, headDescribe for
			// the name column and headSell for the ten sell columns.
			titleBuyBailBuyPrice.BackColor = headBuyBackColor;
			titleBuyBailBuyPrice.ForeColor = headBuyForeColor;

			titleBuyBailSalePrice.BackColor = headBuyBackColor;
			titleBuyBailSalePrice.ForeColor = headBuyForeColor;

			titleBuyFillPrice.BackColor = headBuyBackColor;
			titleBuyFillPrice.ForeColor = headBuyForeColor;

			titleBuyUpDownPrice.BackColor = headBuyBackColor;
			titleBuyUpDownPrice.ForeColor = headBuyForeColor;

			titleBuyFillAmount.BackColor = headBuyBackColor;
			titleBuyFillAmount.ForeColor = headBuyForeColor;

			titleBuyFillAllAmount.BackColor = headBuyBackColor;
			titleBuyFillAllAmount.ForeColor = headBuyForeColor;

			titleBuyHighPrice.BackColor = headBuyBackColor;
			titleBuyHighPrice.ForeColor = headBuyForeColor;

			titleBuyLowPrice.BackColor = headBuyBackColor;
			titleBuyLowPrice.ForeColor = headBuyForeColor;

			titleBuyProfitLossPoint.BackColor = headBuyBackColor;
			titleBuyProfitLossPoint.ForeColor = headBuyForeColor;

			titleBuyChangeStock.BackColor = headBuyBackColor;
			titleBuyChangeStock.ForeColor = headBuyForeColor;

			titleName.BackColor = headDescribeBackColor;
			titleName.ForeColor = headDescribeForeColor;

			titleSellBailBuyPrice.BackColor = headSellBackColor;
			titleSellBailBuyPrice.ForeColor = headSellForeColor;

			titleSellChangeStock.BackColor = headSellBackColor;
			titleSellChangeStock.ForeColor = headSellForeColor;

			titleSellBailSalePrice.BackColor = headSellBackColor;
			titleSellBailSalePrice.ForeColor = headSellForeColor;

			titleSellFillPrice.BackColor = headSellBackColor;
			titleSellFillPrice.ForeColor = headSellForeColor;

			titleSellUpDownPrice.BackColor = headSellBackColor;
			titleSellUpDownPrice.ForeColor = headSellForeColor;

			titleSellFillAmount.BackColor = headSellBackColor;
			titleSellFillAmount.ForeColor = headSellForeColor;

			titleSellFillAllAmount.BackColor = headSellBackColor;
			titleSellFillAllAmount.ForeColor = headSellForeColor;

			titleSellHighPrice.BackColor = headSellBackColor;
			titleSellHighPrice.ForeColor = headSellForeColor;

			titleSellLowPrice.BackColor = headSellBackColor;
			titleSellLowPrice.ForeColor = headSellForeColor;

			titleSellProfitLossPoint.BackColor = headSellBackColor;
			titleSellProfitLossPoint.ForeColor = headSellForeColor;

			// The three group headers that span the buy, name and sell blocks get their own title
			// colours.
			titleBuy.BackColor = titleBuyBackColor;
			titleBuy.ForeColor = titleBuyForeColor;
			titleDescribe.BackColor = titleDescribeBackColor;
			titleDescribe.ForeColor = titleDescribeForeColor;
			titleSell.BackColor = titleSellBackColor;
			titleSell.ForeColor = titleSellForeColor;

			// Walks the mUserDefineCount rows; every label array indexed here must hold at least
			// that many entries, or the indexer throws.
			for(int i=0;i<mUserDefineCount;i++)
			{
				// Index 0 is the first row on screen, so i even picks the odd palette: i=0 gives
				// odd, i=1 gives even, i=2 gives odd again, which stripes the rows.
				if(i%2==0)
				{
					labBuyBailBuyPrice[i].BackColor = this.oddBuyBackColor;
					labBuyBailBuyPrice[i].ForeColor = this.oddBuyForeColor;
					// The Tag records the same fore and back pair just applied, in (fore, back,
					// null) order, so code that reads the Tag sees the row's base colours.
					labBuyBailBuyPrice[i].Tag = new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					labBuyBailSalePrice[i].BackColor = this.oddBuyBackColor;
					labBuyBailSalePrice[i].ForeColor = this.oddBuyForeColor;
					labBuyBailSalePrice[i].Tag = new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);
					
					labBuyFillPrice[i].BackColor = this.oddBuyBackColor;
					labBuyFillPrice[i].ForeColor = this.oddBuyForeColor;
					labBuyFillPrice[i].Tag = new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					labBuyUpDownPrice[i].BackColor = this.oddBuyBackColor;
					labBuyUpDownPrice[i].ForeColor = this.oddBuyForeColor;
					labBuyUpDownPrice[i].Tag = new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					labBuyFillAmount[i].BackColor = this.oddBuyBackColor;
					labBuyFillAmount[i].ForeColor = this.oddBuyForeColor;
					labBuyFillAmount[i].Tag = new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					labBuyFillAllAmount[i].BackColor = this.oddBuyBackColor;
					labBuyFillAllAmount[i].ForeColor = this.oddBuyForeColor;
					labBuyFillAllAmount[i].Tag = new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					labBuyHighPrice[i].BackColor = this.oddBuyBackColor;
					labBuyHighPrice[i].ForeColor = this.oddBuyForeColor;
					labBuyHighPrice[i].Tag = new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					labBuyLowPrice[i].BackColor = this.oddBuyBackColor;
					labBuyLowPrice[i].ForeColor = this.oddBuyForeColor;
					labBuyLowPrice[i].Tag = new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					labBuyProfitLossPoint[i].BackColor = this.oddBuyBackColor;
					labBuyProfitLossPoint[i].ForeColor = this.oddBuyForeColor;
					labBuyProfitLossPoint[i].Tag = new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					// The call label takes the buy palette, the name label the describe palette
					// and the put label the sell palette, matching the side each sits on.
					labelCall[i].BackColor = this.oddBuyBackColor;
					labelCall[i].ForeColor = this.oddBuyForeColor;
					labelCall[i].Tag = new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					labName[i].BackColor = this.oddDescribeBackColor;
					labName[i].ForeColor = this.oddDescribeForeColor;
					labName[i].Tag = new LabelColorQuotation(oddDescribeForeColor,oddDescribeBackColor,null);

					labelPut[i].BackColor = this.oddSellBackColor;
					labelPut[i].ForeColor = this.oddSellForeColor;
					labelPut[i].Tag = new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labSellBailBuyPrice[i].BackColor = this.oddSellBackColor;
					labSellBailBuyPrice[i].ForeColor = this.oddSellForeColor;
					labSellBailBuyPrice[i].Tag = new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labSellBailSalePrice[i].BackColor = this.oddSellBackColor;
					labSellBailSalePrice[i].ForeColor = this.oddSellForeColor;
					labSellBailSalePrice[i].Tag = new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labSellFillPrice[i].BackColor = this.oddSellBackColor;
					labSellFillPrice[i].ForeColor = this.oddSellForeColor;
					labSellFillPrice[i].Tag = new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labSellUpDownPrice[i].BackColor = this.oddSellBackColor;
					labSellUpDownPrice[i].ForeColor = this.oddSellForeColor;
					labSellUpDownPrice[i].Tag = new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labSellFillAmount[i].BackColor = this.oddSellBackColor;
					labSellFillAmount[i].ForeColor = this.oddSellForeColor;
					labSellFillAmount[i].Tag = new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labSellFillAllAmount[i].BackColor = this.oddSellBackColor;
					labSellFillAllAmount[i].ForeColor = this.oddSellForeColor;
					labSellFillAllAmount[i].Tag = new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labSellHighPrice[i].BackColor = this.oddSellBackColor;
					labSellHighPrice[i].ForeColor = this.oddSellForeColor;
					labSellHighPrice[i].Tag = new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labSellLowPrice[i].BackColor = this.oddSellBackColor;
					labSellLowPrice[i].ForeColor = this.oddSellForeColor;
					labSellLowPrice[i].Tag = new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labSellProfitLossPoint[i].BackColor = this.oddSellBackColor;
					labSellProfitLossPoint[i].ForeColor = this.oddSellForeColor;
					labSellProfitLossPoint[i].Tag = new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					
				}
				else
				{
					// This branch mirrors the one above label for label, with the even palette in
					// place of the odd one.
					labBuyBailBuyPrice[i].BackColor = this.evenBuyBackColor;
					labBuyBailBuyPrice[i].ForeColor = this.evenBuyForeColor;
					labBuyBailBuyPrice[i].Tag = new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labBuyBailSalePrice[i].BackColor = this.evenBuyBackColor;
					labBuyBailSalePrice[i].ForeColor = this.evenBuyForeColor;
					labBuyBailSalePrice[i].Tag = new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labBuyFillPrice[i].BackColor = this.evenBuyBackColor;
					labBuyFillPrice[i].ForeColor = this.evenBuyForeColor;
					labBuyFillPrice[i].Tag = new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labBuyUpDownPrice[i].BackColor = this.evenBuyBackColor;
					labBuyUpDownPrice[i].ForeColor = this.evenBuyForeColor;
					labBuyUpDownPrice[i].Tag = new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labBuyFillAmount[i].BackColor = this.evenBuyBackColor;
					labBuyFillAmount[i].ForeColor = this.evenBuyForeColor;
					labBuyFillAmount[i].Tag = new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labBuyFillAllAmount[i].BackColor = this.evenBuyBackColor;
					labBuyFillAllAmount[i].ForeColor = this.evenBuyForeColor;
					labBuyFillAllAmount[i].Tag = new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labBuyHighPrice[i].BackColor = this.evenBuyBackColor;
					labBuyHighPrice[i].ForeColor = this.evenBuyForeColor;
					labBuyHighPrice[i].Tag = new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labBuyLowPrice[i].BackColor = this.evenBuyBackColor;
					labBuyLowPrice[i].ForeColor = this.evenBuyForeColor;
					labBuyLowPrice[i].Tag = new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labBuyProfitLossPoint[i].BackColor = this.evenBuyBackColor;
					labBuyProfitLossPoint[i].ForeColor = this.evenBuyForeColor;
					labBuyProfitLossPoint[i].Tag = new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labelCall[i].BackColor = this.evenBuyBackColor;
					labelCall[i].ForeColor = this.evenBuyForeColor;
					labelCall[i].Tag = new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labName[i].BackColor = this.evenDescribeBackColor;
					labName[i].ForeColor = this.evenDescribeForeColor;
					labName[i].Tag = new LabelColorQuotation(evenDescribeForeColor,evenDescribeBackColor,null);

					labelPut[i].BackColor = this.evenSellBackColor;
					labelPut[i].ForeColor = this.evenSellForeColor;
					labelPut[i].Tag = new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labSellBailBuyPrice[i].BackColor = this.evenSellBackColor;
					labSellBailBuyPrice[i].ForeColor = this.evenSellForeColor;
					labSellBailBuyPrice[i].Tag = new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labSellBailSalePrice[i].BackColor = this.evenSellBackColor;
					labSellBailSalePrice[i].ForeColor = this.evenSellForeColor;
					labSellBailSalePrice[i].Tag = new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labSellFillPrice[i].BackColor = this.evenSellBackColor;
					labSellFillPrice[i].ForeColor = this.evenSellForeColor;
					labSellFillPrice[i].Tag = new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labSellUpDownPrice[i].BackColor = this.evenSellBackColor;
					labSellUpDownPrice[i].ForeColor = this.evenSellForeColor;
					labSellUpDownPrice[i].Tag = new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labSellFillAmount[i].BackColor = this.evenSellBackColor;
					labSellFillAmount[i].ForeColor = this.evenSellForeColor;
					labSellFillAmount[i].Tag = new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labSellFillAllAmount[i].BackColor = this.evenSellBackColor;
					labSellFillAllAmount[i].ForeColor = this.evenSellForeColor;
					labSellFillAllAmount[i].Tag = new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labSellHighPrice[i].BackColor = this.evenSellBackColor;
					labSellHighPrice[i].ForeColor = this.evenSellForeColor;
					labSellHighPrice[i].Tag = new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labSellLowPrice[i].BackColor = this.evenSellBackColor;
					labSellLowPrice[i].ForeColor = this.evenSellForeColor;
					labSellLowPrice[i].Tag = new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labSellProfitLossPoint[i].BackColor = this.evenSellBackColor;
					labSellProfitLossPoint[i].ForeColor = this.evenSellForeColor;
					labSellProfitLossPoint[i].Tag = new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					
				}
			}
		}

		/// <summary>
		/// 改變顯示的顏色。
		/// </summary>
		public void ChangeDisplayColors()
		{
			// SetupColors runs last, so the colours it writes are the ones the controls keep for
			// every property it touches.
			this.ChangeColor();
			this.SetupColors();
		}

		private void panel_Resize(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// 開啟/關閉Option面板上各行的事件，主要為改變顯示選項
		/// </summary>
	
		private void m_Click(object sender, System.EventArgs e)
		{
			// The counter i ends as the number of items in contextMenuOptionPanel; with no items,
			// the division that uses it throws, and the catch below reports it.
			int i=0;
			MenuItem m = (MenuItem) sender;
			// The data area is scrolled back to its left edge before any column's Left is
			// recomputed from zero.
			panel_dataArea.AutoScrollPosition=new Point(0,panel_dataArea.AutoScrollPosition.Y);
			try
			{
				// These two menu texts leave the method before the toggle, so their Checked state
				// and the column layout stay as they were.
				if(m.Text == "履約價")
				{
					return;
				}
				else if(m.Text == "換圖")
				{
					return;
				}
				// The clicked item is toggled before the layout pass, so the loop below already
				// sees its new state.
				m.Checked = !m.Checked;
				foreach(object en in contextMenuOptionPanel.MenuItems)
				{
					MenuItem myMenuItem=(MenuItem) en;
					i++;
				}

				int width=totalWidth/i;
				int x=0;
				int k=0;
				int columnWidth=0;
				System.Windows.Forms.Label columnTitle = null;
				System.Windows.Forms.Panel columnContent=null;
				x=0;
				// The control itself is scrolled to its origin so the Left values written below
				// are measured from the first column.
				this.AutoScrollPosition=new Point(0,0);
				// The mapping is by position only: item k drives column k, with 0 to 9 the buy
				// columns, 10 the name column and 11 to 20 the sell columns. For an item past 20
				// no case matches, and the previous column is laid out again.
				foreach(MenuItem myMenuItem in contextMenuOptionPanel.MenuItems)
				{
					switch(k)
					{
						case 0:
							columnTitle = this.titleBuyBailBuyPrice;
							columnContent = this.panelBuyBailBuyPrice;
							break;
						case 1:
							columnTitle = this.titleBuyBailSalePrice;
							columnContent = this.panelBuyBailSalePrice;
							break;
						case 2:
							columnTitle = this.titleBuyFillPrice;
							columnContent = this.panelBuyFillPrice;
							break;
						case 3:
							columnTitle = this.titleBuyUpDownPrice;
							columnContent = this.panelBuyUpDownPrice;
							break;
						case 4:
							columnTitle = this.titleBuyFillAmount;
							columnContent = this.panelBuyFillAmount;
							break;
						case 5:
							columnTitle = this.titleBuyFillAllAmount;
							columnContent = this.panelBuyFillAllAmount;
							break;
						case 6:
							columnTitle = this.titleBuyHighPrice;
							columnContent = this.panelBuyHighPrice;
							break;
						case 7:
							columnTitle = this.titleBuyLowPrice;
							columnContent = this.panelBuyLowPrice;
							break;
						case 8:
							columnTitle = this.titleBuyProfitLossPoint;
							columnContent = this.panelBuyProfitLossPoint;
							break;
						case 9:
							columnTitle = this.titleBuyChangeStock;
							columnContent = this.panelBuyChangeStock;
							break;
						case 10:
							columnTitle = this.titleName;
							columnContent = this.panelName;
							break;
						case 11:
							columnTitle = this.titleSellChangeStock;
							columnContent = this.panelSellChangeStock;
							break;
						case 12:
							columnTitle = this.titleSellBailBuyPrice;
							columnContent = this.panelSellBailBuyPrice;
							break;
						case 13:
							columnTitle = this.titleSellBailSalePrice;
							columnContent = this.panelSellBailSalePrice;
							break;
						case 14:
							columnTitle = this.titleSellFillPrice;
							columnContent = this.panelSellFillPrice;
							break;
						case 15:
							columnTitle = this.titleSellUpDownPrice;
							columnContent = this.panelSellUpDownPrice;
							break;
						case 16:
							columnTitle = this.titleSellFillAmount;
							columnContent = this.panelSellFillAmount;
							break;
						case 17:
							columnTitle = this.titleSellFillAllAmount;
							columnContent = this.panelSellFillAllAmount;
							break;
						case 18:
							columnTitle = this.titleSellHighPrice;
							columnContent = this.panelSellHighPrice;
							break;
						case 19:
							columnTitle = this.titleSellLowPrice;
							columnContent = this.panelSellLowPrice;
							break;
						case 20:
							columnTitle = this.titleSellProfitLossPoint;
							columnContent = this.panelSellProfitLossPoint;
							break;
						
					}
					// A hidden column gets width 0 and its old width leaves totalWidth. A shown
					// column keeps its width, or takes PreferredWidth when it is currently 0, and
					// that width is added. For example, hiding an 80-wide column drops totalWidth
					// by 80, and showing it again restores PreferredWidth, say 75.
					columnWidth=-1;
					int current_title_width = columnTitle.Width;
					if(!myMenuItem.Checked)
					{
						totalWidth=totalWidth-columnTitle.Width;
						columnWidth=0;
					}
					else
					{
						if(columnTitle.Width!=0)
						{
							columnWidth=columnTitle.Width;
						}
						else
						{
							columnWidth=columnTitle.PreferredWidth;
						}
						totalWidth=totalWidth+columnWidth;
					}
					if(columnTitle!=null)
					{
						// Title and content panel share Left and Width so the header stays over
						// its cells; x grows by each width, so hidden columns take no room: widths
						// 60, 0, 70 give Lefts 0, 60, 60.
						columnTitle.Left = x;
						columnTitle.Width = columnWidth;
					}
					if(columnContent!=null)
					{
						columnContent.Left=x;
						columnContent.Width=columnWidth;
						// Only Label children are widened to the column width; any other child
						// control keeps its size.
						foreach(object item in columnContent.Controls)
						{
							if(item is System.Windows.Forms.Label)
								((System.Windows.Forms.Label)item).Width=columnWidth;
						}

					}
					k++;
					x=x+columnWidth;
			
				}
				// panelTitle first takes the running total, then is recomputed from the group
				// header widths a few lines down.
				panelTitle.Width=totalWidth;
				// The buy group header spans the ten buy panels less 15 pixels: buy panels summing
				// to 600 give a titleBuy of 585.
				titleBuy.Width=panelBuyBailBuyPrice.Width+panelBuyBailSalePrice.Width+panelBuyChangeStock.Width+panelBuyFillAllAmount.Width+panelBuyFillAmount.Width+panelBuyFillPrice.Width+panelBuyUpDownPrice.Width+panelBuyHighPrice.Width+panelBuyLowPrice.Width+panelBuyProfitLossPoint.Width-15;	
				// The name and sell group headers are chained to the right of titleBuy with a
				// BorderWidth gap each; titleDescribe keeps its current width.
				titleDescribe.Left=titleBuy.Left+titleBuy.Width+BorderWidth;
				titleSell.Left=titleDescribe.Left+titleDescribe.Width+BorderWidth;
				titleSell.Width = panelSellChangeStock.Width+panelSellBailBuyPrice.Width+panelSellBailSalePrice.Width+panelSellFillAllAmount.Width+panelSellFillAmount.Width+panelSellFillPrice.Width+panelSellUpDownPrice.Width+panelSellHighPrice.Width+panelSellLowPrice.Width+panelSellProfitLossPoint.Width-15;
				// The final title panel width is the three group headers plus 18, and the
				// description panel is sized to match.
				panelTitle.Width = titleBuy.Width+titleDescribe.Width+titleSell.Width+18;
				panelTitleDescribe.Width=panelTitle.Width;
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
				EventLogs.WriteErrorLog(ex.ToString());
			}
		}
		/// <summary>
		/// 換商品事件，依所選商品列出可選的年月並切換報價表。
		/// </summary>
		private void cbQuotationChoose_SelectedValueChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ComboBox sender_cb;
			DataRow[] dr;
			string selectedItem="";
			string fstYear="";
			string fstMonth="";
			string yy="";
			string mm="";

			// The type test is exact, so a ComboBox subclass also takes this path; it is logged,
			// and the method returns before the flag is raised.
			if(sender.GetType() == typeof(System.Windows.Forms.ComboBox))
			{
				sender_cb = (System.Windows.Forms.ComboBox)sender;
			}
			else
			{
				Jalnotec.Common.EventLogs.WriteLine("OptionPriceBoard, 換商品事件 cbQuotationChoose_SelectedValueChanged() : 型別不符合");
				return;
			}

			// The flag stays true for the whole rebuild, ChangeGoods included, and is lowered on
			// both exit paths below.
			isEvent_cbStrikeChoose = true;

			//檢查是否yyyymm是重複，有就跳開，OK則添加進去
			try
			{
				// The strike list is disabled and its drawing suspended while it is cleared and
				// refilled; Enabled and EndUpdate are restored on both the early return and the
				// normal path.
				cbStrikeChoose.Enabled = false;
				cbStrikeChoose.BeginUpdate();
				cbStrikeChoose.Items.Clear();

				Hashtable htStrikePrice = new Hashtable();

				selectedItem = sender_cb.Text;
				// Single quotes are doubled because the name is embedded in a quoted
				// DataTable.Select literal: a name O'X becomes 'O''X'.
				string filterItem = selectedItem.Replace("'", "''");
				// The three names listed here are looked up in dtGlOptions, all others in
				// dtOptions.
				switch(selectedItem)
				{
					case "大阪日經權":
					case "恒指權":
					case "星日經權":
                        // Rows must match the commodity, have options other than 'N' and not have
                        // both settlement year and month at 0; they are sorted by rank, then year,
                        // then month.
                        dr = dtGlOptions.Select("Org_FutureName = '" + filterItem + "' and options <> 'N' and not (SettlementY=0 and SettlementM=0) ", "rank, SettlementY,SettlementM");
						break;
					default:
                        dr = dtOptions.Select("Org_FutureName = '" + filterItem + "' and options <> 'N' and not (SettlementY=0 and SettlementM=0) ", "rank, SettlementY,SettlementM");
						break;
				}

				// With no matching rows the method returns from inside the try, so ChangeGoods after
				// the catches is skipped; the enable, EndUpdate and flag reset are done here first.
				if(dr.Length <= 0)
				{
					// This return is inside the try, so the shared re-enable code and ChangeGoods
					// after the catches never run; the list is re-enabled and the flag lowered
					// here instead.
					cbStrikeChoose.Enabled = true;
					cbStrikeChoose.EndUpdate();
					isEvent_cbStrikeChoose = false;
					return;
				}

				// The first sorted row supplies the default year and month that is selected and
				// passed to ChangeGoods.
				fstYear = FutureKey.SettlementADYear(dr[0]["SettlementY"]).ToString();
				// The month is padded to two digits, so 3 becomes "03", and each key is the year
				// text followed by that month.
				fstMonth = dr[0]["SettlementM"].ToString().PadLeft(2,'0');

				

				for(int i=0;i<dr.Length;i++)
				{
					yy = FutureKey.SettlementADYear(dr[i]["SettlementY"]).ToString();
					mm = dr[i]["SettlementM"].ToString().PadLeft(2,'0');

					// The Hashtable only filters duplicates: rows sharing a year-month add one
					// entry, and the list keeps the order of first appearance.
					if(!htStrikePrice.ContainsKey(yy+mm))
					{
						htStrikePrice.Add(yy+mm,null);
						cbStrikeChoose.Items.Add(yy+mm);
					}
				}
				// Setting Text shows the first row's year-month in the strike list.
				cbStrikeChoose.Text = fstYear+fstMonth;
			}
			catch(IndexOutOfRangeException ex)
			{
				// Errors are only logged; control continues to the shared re-enable and
				// ChangeGoods. If the failure came before fstYear was set, ChangeGoods receives
				// empty year and month strings.
				Jalnotec.Common.EventLogs.WriteLine("OptionPriceBoard, 換商品事件 cbQuotationChoose_SelectedValueChanged() IndexOutOfRangeException : "+ex.ToString());
			}
			catch(Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteLine("OptionPriceBoard, 換商品事件 cbQuotationChoose_SelectedValueChanged() Exception : "+ex.ToString());
			}

			cbStrikeChoose.Enabled = true;
			cbStrikeChoose.EndUpdate();

			// ChangeGoods runs while the flag is still true, with the commodity text and the first
			// year-month found.
			ChangeGoods(selectedItem,fstYear,fstMonth);

			isEvent_cbStrikeChoose = false;
		}
		/// <summary>
		/// 換商品
		/// </summary>
		/// <param name="sCommodityName">商品名稱</param>
		/// <param name="sYear">年份</param>
		/// <param name="sMonth">月份</param>
		private void ChangeGoods(string sCommodityName,string sYear,string sMonth)
		{
			Jalnotec.Stocks.QuotationBoard quotationboard;

			quotationboard= new Jalnotec.Stocks.QuotationBoard();

			// The old list is cleared, label effects are reverted and the labels cleared before
			// the strike and call and put lists are emptied and baseStrikePrice reset to 0.
			oldList.Clear();

			this.GoBackLabelEffect();
			this.ClearLabels();

			alistStrikePrice.Clear();
			list_qbcall.Clear();
			list_qbput.Clear();
			baseStrikePrice=0;
			// DrawQuotationTable runs last, so it builds the new table from the emptied lists and
			// the given commodity, year and month.
			this.DrawQuotationTable(sCommodityName,sYear,sMonth);
		}
	}
}
