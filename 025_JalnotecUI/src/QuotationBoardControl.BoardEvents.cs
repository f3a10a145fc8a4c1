/*
 * Runs the quote board's interaction layer: clearing rows, laying out and scrolling the column
 * panels, building the right-click menu on load, applying colors, and handling mouse hover, click
 * and drag on row labels. Every row label carries a LabelColorQuotation tag whose qb field holds
 * the commodity shown on that row. The mouse handlers read that field and return early when it is
 * null, which is how an emptied row goes inert. MouseDown records the pressed button and a drag
 * box. MouseMove either starts a drag, which sets mUpdateAnalyzePoint false so the following Click
 * does not also raise LabelChooseEvent, or does nothing. Clear and vsBar_Scroll use PauseFlag,
 * flagStop and displayResetEvent to keep the timer-driven redraw out while they reset or move the
 * visible window.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Jalnotec.Client;
using Jalnotec.Stocks;
using Jalnotec.Common;
using Jalnotec.Messages;
using UserDefine;

namespace Jalnotec.UI
{
	/// <summary>
	/// 行情報價表
	/// </summary>
	/// <remarks>
	/// └> MyOption.QuotationBoardControl
	/// 
	/// GUI.exe └> MyOption.QuotationBoardControl
	/// </remarks>
	public partial class QuotationBoardControl : System.Windows.Forms.UserControl, IGrid
	{
		#region 清除報價表資料。
		/*
		---------------------------------------------------

		╭清除報價表資料。
		│
		╰清除報價表的所有資料。(僅在未顯示關閉時執行)

		---------------------------------------------------
		*/

		/// <summary>
		/// 清除報價表的所有資料。(僅在未顯示關閉時執行)
		/// </summary>
		public void Clear()
		{
			// Before the Load handler has built the rows and menus there is nothing to clear, so
			// the call is ignored.
			if (!LoadCompleted)
			{ return; }

			// Both flags stop the display loop before any shared list or label is touched below.
			this.PauseFlag = true;
			this.flagStop = true;

			//跳出ReloadMessages()。
			displayResetEvent.WaitOne(3000, false);

			// A failure while dropping the label effects is only logged, so the rest of the reset
			// still runs.
			try 
			{
				labelEffectList.Clear();
				this.GoBackLabelEffect();
			}
			catch(Exception) 
			{
				EventLogs.WriteErrorLog(" Clear(),labelEffectList.Clear()", this.assemblyname); 
			}				
			
			// Emptying oldList also makes Click ignore every row, because its row index is checked
			// against oldList.Count.
			oldList.Clear();

			//清除內部版本號。
			for (int i = 0; i < this.mQuotationList.Length; i++)
			{
				// Resetting info and both timestamps to DateTime.MinValue, and the contrast entry
				// to 0, makes every slot look never filled, so the next data for it is treated as
				// new.
				mQuotationList[i].info = null;
				mQuotationList[i].dataTime = DateTime.MinValue;
				mQuotationList[i].displayTime = DateTime.MinValue;
				aContrastList[i] = 0;
			}
	
			// The visible window returns to the top: with mDisplayCount 18 it covers slots 0 to
			// 17.
			mNowDataCount = 0;
			mDisplayStart = 0;
			mDisplayEnd = mDisplayCount - 1;

			//清除顯示。
			for (int i = 1; i <= this.mDisplayCount; i++)
			{
				// Label arrays are indexed from 1 to mDisplayCount, so each visible row i is
				// blanked column by column.
				this.labName[i].Text = "";
				this.labBailBuyPrice[i].Text = "";
				this.labBailSalePrice[i].Text = "";
				this.labFillPrice[i].Text = "";
				this.labFillAmount[i].Text = "";
				this.labUpDownPrice[i].Text = "";
				this.labUpDownRange[i].Text = "";
				this.labBailBuySheet[i].Text = "";
				this.labBailSaleSheet[i].Text = "";
				this.labFillAllAmount[i].Text = "";
				this.labOpeningPrice[i].Text = "";
				this.labMaxPrice[i].Text = "";
				this.labMinPrice[i].Text = "";
				this.labTime[i].Text = "";
				this.labStrikePrice[i].Text = "";
				this.labMandateKind[i].Text = "";
				this.labSettingDate[i].Text = "";
				this.labSettlementPrice[i].Text = "";
				this.labOpenInterest[i].Text = "";
				this.labDiffTime[i].Text = "";
				this.labAfterQuantity[i].Text = "";
				// An emptied row keeps no commodity for its menu, drag or click.
				foreach (Label[] column in new Label[][] { labName, labFillPrice, labUpDownPrice, labUpDownRange, labOpeningPrice, labMaxPrice, labMinPrice, labFillAmount, labFillAllAmount, labBailBuyPrice, labBailSalePrice, labBailBuySheet, labBailSaleSheet, labTime })
					((LabelColorQuotation)column[i].Tag).qb = null;
			}

			// Restyles the now empty rows, then collapses the vertical scroll bar, since no data
			// remains to scroll through.
			ChangeDisplayStyle();

			vsBar.Value = 0;
			vsBar.Maximum = 0;
			// Signals displayResetEvent and lowers both flags only after the reset is complete, so
			// the display loop never sees a half-cleared board.
			displayResetEvent.Set();

			this.PauseFlag = false;
			this.flagStop = false;
		}
		#endregion

		#region 重新安排Panel配置。
		/*
		---------------------------------------------------

		╭重新安排Panel配置。
		│
		├RelocationPanel()
		├update_mDtPanelLayout
		╰update_mDtPanelLayoutPanel()

		---------------------------------------------------
		*/

		/// <summary>
		/// 重新定位Panel的位置並記錄排序。
		/// </summary>
		/// <remarks>
		/// ╭重新安排Panel配置。
		/// │清除DataTable內容。
		/// │新增panelName的資料。
		/// │ｌ└> 加入DataTable內容。
		/// │╭處理Controls(All)
		/// ││檢查資料型態是Panel。
		/// ││且資料名稱不是PanelName。
		/// │├> 重新定位Panel的位置。
		/// ││新增T的資料。
		/// │└> 加入DataTable內容。
		/// │
		/// │╭處理Controls(All)
		/// ││檢查資料型態是Panel。
		/// ││且資料名稱不是PanelName。
		/// │└> 重置Panel的左位置。
		/// │
		/// ╰重新設定hsBar的最大值。
		/// </remarks>
		private void RelocationPanel()
		{
			//清除。
			mDtPanelLayout.Rows.Clear();

			// The fixed name panel is always written first, so row 0 of mDtPanelLayout is the name
			// column no matter where it sits in Controls.
			DataRow drow = mDtPanelLayout.NewRow();
			drow[0] = panelName.Name;
			drow[1] = panelName.Width;
			mDtPanelLayout.Rows.Add(drow);

			// Each data panel is placed right after the control before it in the Controls
			// collection. The result therefore follows collection order, and the name and width
			// rows are written in that same order.
			for (int j = 0; j < this.Controls.Count; j++)
			{
				if (this.Controls[j] is Panel && this.Controls[j].Name != panelName.Name)
				{
					// For example, a previous control at Left 100 with Width 80 puts this panel at
					// Left 180.
					this.Controls[j].Left = this.Controls[j-1].Left + this.Controls[j-1].Width;
					DataRow T = mDtPanelLayout.NewRow();
					T[0] = this.Controls[j].Name;
					T[1] = this.Controls[j].Width;
					mDtPanelLayout.Rows.Add(T);
				}
			}

			// After packing from the unscrolled origin, every data panel is shifted left by the
			// current horizontal scroll value. With hsBar.Value 40, a panel packed at 180 ends at
			// 140.
			for (int i = 0; i < this.Controls.Count; i++)
			{
				//參數過濾。
				if (this.Controls[i].GetType() == panelName.GetType() && this.Controls[i] != panelName)
				{
					this.Controls[i].Left -= hsBar.Value;
				}
			}
			// Column widths may have changed, so the scroll range is recomputed last.
			ReSetHsBarMax();
		}
		/// <summary>
		/// 更新mDtPanelLayout的內容。
		/// </summary>
		/// <remarks>
		/// ╭更新mDtPanelLayout的內容。
		/// │清除DataTable內容。
		/// |
		/// │╭處理Controls(All)
		/// ││檢查資料型態是Panel。
		/// ││新增資料。
		/// │└> 加入DataTable內容。
		/// ╰
		/// </remarks>
		private void update_mDtPanelLayoutPanel()
		{			
			//清除。
			mDtPanelLayout.Rows.Clear();

			// Unlike RelocationPanel, this only records each panel's name and width without moving
			// anything. It includes the name panel, at its own place in Controls order.
			for (int i = 0; i < this.Controls.Count; i++)
			{
				if (this.Controls[i].GetType() == panelName.GetType())
				{
					DataRow drow = mDtPanelLayout.NewRow();
					drow[0] = this.Controls[i].Name;
					drow[1] = this.Controls[i].Width;
					mDtPanelLayout.Rows.Add(drow);
				}
			}
		}
		#endregion

		#region 在報價表Load時，執行的動作。
		/*
		---------------------------------------------------

		╭在報價表Load時，執行的動作
		│
		╰QuotationBoardControl_Load()

		---------------------------------------------------
		*/
		/// <summary>
		/// 在報價表Load時，所需執行的功能。
		/// </summary>
		private void QuotationBoardControl_Load(object sender, System.EventArgs e)
		{
			//設定顏色。
			SetupColors();
			//取得報價表有幾行。
			SetupDisplayCount();
			//初始化控制項。
			InitializeControls();

			//以下為右鍵菜單設定
			//設定row1右鍵方式
				MenuItem menuItem_row1 = new MenuItem(LocalString.GetString("SetupAlarm"));
				// The alarm item handler, mi_Click, relies on the row that MouseDown recorded.
				// MouseDown records it for both left and right presses.
				menuItem_row1.Click += new EventHandler(mi_Click);
				contextMenuPanel.MenuItems.Add(menuItem_row1);	//加入row1方式

			//設定row2右鍵方式
				miSetupColumn = new MenuItem(LocalString.GetString("SetupColumn"));
				// One checked sub-item is created per data panel, labelled with that panel's Tag,
				// and all share contextMenuPanel_Click. The panel Tag must therefore be non-null.
				contextMenuPanel.MenuItems.Add(miSetupColumn);
				//>設定TableColumn右鍵方式
					//根據Controls的Count數看有幾個Panel
					for (int i = 0; i < this.Controls.Count; i++)
					{
						//參數過濾。
						if (this.Controls[i].GetType() == panelName.GetType() && this.Controls[i] != panelName)
						{
							//設立子MenuItem。
							MenuItem cmNameItem = new MenuItem(this.Controls[i].Tag.ToString());

							//註冊事件。
							cmNameItem.Checked = true;
							cmNameItem.Click += new EventHandler(contextMenuPanel_Click);

							//加入row2方式
							miSetupColumn.MenuItems.Add(cmNameItem);
						}
					}
			//設定row3右鍵方式
				MenuItem menuItem_row3 = new MenuItem(LocalString.GetString("FontSize"));
				// The loop runs seven times from 8, giving font size items 8 through 14, all
				// handled by FontSize_Click.
				contextMenuPanel.MenuItems.Add(menuItem_row3);
				//字型大小由8到14
				int fontsize_count = 8;
				for(int i = 0 ; i < 7 ;i++)
				{
					MenuItem cmNameTemp = new MenuItem(fontsize_count.ToString());

					//註冊事件。
					cmNameTemp.Click += new EventHandler(FontSize_Click);

					//加入row3方式
					menuItem_row3.MenuItems.Add(cmNameTemp);
					fontsize_count++;
				}

			//設定預設索引
				//設立子MenuItem。
				MenuItem menuitem_defaulsetindex = new MenuItem("預設索引");

				// These two items are kept as fields so item_defaultindex can keep exactly one of
				// them checked. The favorites list starts checked.
				item_market = new MenuItem("市場清單");

				item_commodity = new MenuItem("自選清單");
				item_commodity.Checked = true;

				item_market.Click += new EventHandler(item_defaultindex);
				item_commodity.Click += new EventHandler(item_defaultindex);

				menuitem_defaulsetindex.MenuItems.Add(item_market);
				menuitem_defaulsetindex.MenuItems.Add(item_commodity);


				//加入面板
				this.contextMenuPanel.MenuItems.Add(menuitem_defaulsetindex);

				//加入儲存預設值表格 MenuItem
				MenuItem tag_savemenu = new MenuItem("儲存為預設值");
				// Saving snapshots the current column layout, fonts, index type and effect style.
				// Clearing resets the stored values.
				tag_savemenu.Click += new EventHandler(this.SavetoMemory);
				//加入清除預設值 MenuItem
				MenuItem tag_clearmemory = new MenuItem("清除預設值");
				tag_clearmemory.Click += new EventHandler(this.RestoreDefaule);

                // The line-effect toggle starts checked only when the current effect style is
                // Line.
                MenuItem tag_showlinemenu = new MenuItem("顯示水平線");
                tag_showlinemenu.Click += new EventHandler(this.mi_EffectLine_Click);
                tag_showlinemenu.Checked = showEffect == EffectStyle.Line;

				this.contextMenuPanel.MenuItems.Add(tag_savemenu);
				this.contextMenuPanel.MenuItems.Add(tag_clearmemory);
				this.contextMenuPanel.MenuItems.Add(tag_showlinemenu);
			//以上為右鍵菜單設定

			LoadCompleted = true;		

			// LoadCompleted is set before the event is raised, so a listener can already call
			// Clear.
			if ( this.LoadCompleteEvent != null ) 
			{
				this.LoadCompleteEvent(this);
			}

			// The display timer drives the redraw and is started only once, even if Load somehow
			// runs again.
			if (!displayTimer.Enabled)
			{
				displayTimer.Start();
			}
			//開始绘制测试时间。计时器
			DebugTimer.Start();
		}

		//使effect事件平線事件的選項開/關
		private void mi_EffectLine_Click(object sender, System.EventArgs e)
		{
			// Toggling the check also switches the effect style, showing the event line picture
			// for Line and hiding it for NoEffect.
			MenuItem menu = (MenuItem)sender;

			//Menu設為核取後為開
			menu.Checked = !menu.Checked;

			if (menu.Checked)
			{
				showEffect = EffectStyle.Line;
				picEventLine.Visible = true;
			}
			else
			{
				showEffect = EffectStyle.NoEffect;
				picEventLine.Visible = false;
			}
		}

		/// <summary>
		/// Chooses between the market list and the favorites list by the clicked item's text. The
		/// two checks stay mutually exclusive. Any other text leaves everything unchanged.
		/// </summary>
		private void item_defaultindex(object sender,System.EventArgs e)
		{
			MenuItem tempmenu = (MenuItem)sender;

			try
			{
				switch(tempmenu.Text)
				{
					case "市場清單":
						this.type = UserDefine.QuotationBoardControl_memory.IndexbyType.MarketList;
						this.item_market.Checked = true;
						this.item_commodity.Checked = false;
						break;

					case "自選清單":
						this.type = UserDefine.QuotationBoardControl_memory.IndexbyType.FavoriteList;
						this.item_commodity.Checked = true;
						this.item_market.Checked = false;
						break;
				}
			}
			catch(IndexOutOfRangeException)
			{
			}
		}

		/// <summary>
		/// Raised by mitem_max_Click with this control as the argument, and only when a listener is
		/// attached.
		/// </summary>
		public event MaxFormHandler MaxFormEvent;
		private void mitem_max_Click(object sender, System.EventArgs e)
		{
			if ( MaxFormEvent != null )
			{
				this.MaxFormEvent(this);
			}
		}

		//將資料存檔。
		private void SavetoMemory(object sender, System.EventArgs e)
		{
			// DataTable.Copy copies both structure and rows, so the saved layout is unaffected
			// when mDtPanelLayout is later cleared and refilled.
			DataTable temp_panel = mDtPanelLayout.Copy();

			// The board's effect style is cast to the storage type's own EffectStyle enum before
			// saving.
			componentmanager.SaveBoardtoComponentManager(temp_panel,titleFont,contentFont,numberFont,type,index,(UserDefine.QuotationBoardControl_memory.EffectStyle)showEffect);
		}

		//清除存檔。
		private void RestoreDefaule(object sender, System.EventArgs e)
		{
			componentmanager.RestoreToDefaule_Board();
		}

		#region 設定顏色。
		/*
		---------------------------------------------------

		╭設定顏色。
		│
		╰SetupColors()

		---------------------------------------------------
		*/
		/// <summary>
		/// 設定報價表顏色。
		/// </summary>
		private void SetupColors()
		{
			// Layout is suspended so the many color changes below apply in one pass before
			// ResumeLayout.
			this.SuspendLayout();
			
			//設定背景顏色
			switch(showEffect)
			{
				// Border style hides the line picture and restores the label effects.
				case EffectStyle.Boder:
					this.picEventLine.Visible = false;

					GoBackLabelEffect();

					break;

				// For Line, resetting ispicEventLinePainted and refreshing makes the line picture
				// draw itself again. Other styles just hide it.
				case EffectStyle.Line:

					this.ispicEventLinePainted = false;

					this.picEventLine.Visible = true;
					this.picEventLine.Refresh();

					break;

				default:
					this.picEventLine.Visible = false;
					break;
			}
			
			// All row and title colors are copied from the shared Colors settings into fields that
			// the row drawing reads later. Changing Colors therefore takes effect only after this
			// runs again.
			this.BackColor = Colors.RowEvenBack;
				
			mBackColor = Colors.RowEvenBack;
				
			colorDown = Colors.DownText;
			colorUp = Colors.UpText;
			colorEqual = Colors.EqualText;
			colorChoosed = Colors.OverTextBack;

			titleForeColor = Colors.TitleFore;
			titleBackColor = Colors.TitleBack;
				
			oddForeColor = Colors.RowOddFore;
			oddBackColor = Colors.RowOddBack;
			evenForeColor = Colors.RowEvenFore;
			evenBackColor = Colors.RowEvenBack;
			descriptionForeColor = Colors.RowDescriptionFore;
			descriptionBackColor = Colors.RowDescriptionBack;
				
			// The title panel, when present, gets one color pair for labels and another for combo
			// boxes. Other child controls keep their colors.
			if ( mPanelTitle != null )
			{
				mPanelTitle.ForeColor = Colors.ControlTitleFore;
				mPanelTitle.BackColor = Colors.ControlTitleBack;

				for (int i = 0; i < mPanelTitle.Controls.Count; i++)
				{
					if (mPanelTitle.Controls[i] is Label)
					{
						mPanelTitle.Controls[i].ForeColor = Colors.ControlTitleLabelFore;
						mPanelTitle.Controls[i].BackColor = Colors.ControlTitleLabelBack;
					}
					else if ( mPanelTitle.Controls[i] is ComboBox )
					{
						mPanelTitle.Controls[i].ForeColor = Colors.ControlTitleComboBoxFore;
						mPanelTitle.Controls[i].BackColor = Colors.ControlTitleComboBoxBack;
					}
				}
			}
				
			this.ResumeLayout();
		}

		#endregion

		/// <summary>
		/// 設定報價表顏色。
		/// </summary>
		public void ChangeDisplayColors()
		{
			// Colors are reloaded first so that ChangeDisplayStyle repaints the rows with the new
			// values.
			SetupColors();
			ChangeDisplayStyle();
		}
		#endregion

		#region 取得報價表有幾行。
		/*
		---------------------------------------------------

		╭取得報價表有幾行。
		│
		╰SetupDisplayCount()

		---------------------------------------------------

		*/
		/// <summary>
		/// 取得報價表有幾行。
		/// </summary>
		private void SetupDisplayCount()
		{
			// One row height is reserved (the -1), and a leftover under 15 pixels costs another
			// row. Height 400 with row height 20 gives 19, then 18, because 400 % 20 is 0. Height
			// 415 keeps 19, because 415 % 20 is 15.
			mDisplayCount = this.Height / mRowHeight - 1;

			// When the control is too short to fit any row, a default of 10 rows is used.
			if (mDisplayCount <= 0)
				mDisplayCount = 10;

			if (this.Height % mRowHeight < 15)
				mDisplayCount -=1;
			

			// The visible window starts at slot 0, so its last slot is mDisplayCount - 1.
			mDisplayStart = 0;
			mDisplayEnd = mDisplayCount - 1;
		}
		#endregion

		#region 水平捲軸捲動事件。
		/*
		---------------------------------------------------

		╭當捲動水平捲軸時
		│
		╰hsBar_Scroll()

		---------------------------------------------------
		*/
		/// <summary>
		/// 捲動水平捲軸的事件。
		/// </summary>
		private void hsBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			//開始捲動
			stateScroll = true;

			// nLeft is the change in scroll position. Moving from 30 to 50 shifts every data panel
			// 20 pixels left, while the name panel stays fixed.
			HScrollBar hsb = (HScrollBar)sender;
			
			//取得新位置
			int nLeft = e.NewValue - hsb.Value;

			for (int i = 0; i < this.Controls.Count; i++)
			{
				//參數過濾。
				if (this.Controls[i].GetType() == panelName.GetType() && this.Controls[i] != panelName)
				{
					this.Controls[i].Left -= nLeft;
				}
			}	

			stateScroll = false;
		}

		/// <summary>
		/// 重新設定hsbar的大小。
		/// </summary>
		private void ReSetHsBarMax()
		{
			// The total covers every panel, including the name panel.
			mControlsWidth = 0;
			for (int i = 0; i < this.Controls.Count; i++)
			{
				//參數過濾。
				if (this.Controls[i].GetType() == panelName.GetType())
				{
					mControlsWidth += this.Controls[i].Width;
				}
			}

			// If everything fits within the control's width, the bar is hidden.
			if (this.Width >= mControlsWidth)
			{
				//資料行寬加總若小於控制項總寬，則不顯示捲軸。
				this.hsBar.Hide();
			}
			else
			{
				//資料行寬加總若大於控制項總寬，則顯示捲軸。
				this.hsBar.Show();
				// Example: panels totalling 900 with a 100-wide name panel on a 600-wide control
				// give a Maximum of 900 + 100 - 600 + 15 = 415.
				this.hsBar.Maximum = mControlsWidth + panelName.Width - this.Width + 15;
			}
			//調整捲軸的寬度
			this.hsBar.Width = this.Width - 15;
		}
		#endregion

		#region 垂直捲軸瞎版事件。
		/*
		---------------------------------------------------

		╭當捲動垂直捲軸時
		│
		╰vsBar_Scroll()

		---------------------------------------------------
		*/
		/// <summary>
		/// 捲動垂直捲軸的事件。
		/// </summary>
		private void vsBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// A scroll that does not change the value is ignored, so no needless reload happens.
			VScrollBar vsb = (VScrollBar)sender;

			if (e.NewValue == vsb.Value)
			return;
			
			// stateScroll marks the scroll as in progress until the reload finishes or fails.
			stateScroll = true;
			try
			{
				// The window bounds are changed with PauseFlag raised, so the display loop does
				// not use a start and end that do not yet match.
				this.PauseFlag = true;
				mDisplayStart = e.NewValue;
				mDisplayEnd = mDisplayStart + mDisplayCount;
				this.PauseFlag = false;
				// ReloadMessages refills the visible rows from the new start. Any exception is
				// logged instead of escaping the scroll event.
				this.ReloadMessages();
			}
			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("垂直捲軸事件 : " + ex.ToString());
			}
					
				
			stateScroll = false;
		}
		#endregion

		#region 滑鼠移過Label時。
		/*
		---------------------------------------------------

		╭滑鼠移過Label時
		│
		╰QuotationBoardControl_MouseEnter()

		---------------------------------------------------
		*/
		/// <summary>
		/// 當滑鼠經過Label時。
		/// </summary>
		private void QuotationBoardControl_MouseEnter(object sender, System.EventArgs e)
		{
			// Hover help is given only on rows that hold a commodity, since Clear nulls qb on
			// emptied rows.
			Label mLabel = null;
			LabelColorQuotation labelcq = null;

			// The sender is cast directly, so this handler must be attached only to Label
			// controls.
			mLabel = (Label)sender;

			if (mLabel==null || mLabel.Tag == null)
			{
				return;
			}

			// The tag must be a LabelColorQuotation, because the cast throws on any other type.
			labelcq = (LabelColorQuotation)mLabel.Tag;
			if (labelcq==null || labelcq.qb==null)
			{
				return;
			}		

			// Only the name, bid and ask columns get a tooltip and hand cursor. Other columns
			// leave both as they are.
			switch (mLabel.Name)
			{
				case "labName"://繪制技術線
					tTip.SetToolTip(mLabel, LocalString.GetString("TechLine"));
                    Cursor = Cursors.Hand;
					break;
					
				case "labBailBuyPrice":
					// For one specific company name, the buy and sell tooltips on the bid and ask
					// columns are swapped. Everywhere else the bid column says Buy and the ask
					// column says Sell.
					if (CompanyInfo.CompanyName=="Rensaren")
					{
						tTip.SetToolTip( mLabel,LocalString.GetString("Sell"));
					}
					else
					{
						tTip.SetToolTip( mLabel,LocalString.GetString("Buy"));
					}										
                    Cursor = Cursors.Hand;
					break;
					
				case "labBailSalePrice":
					if (CompanyInfo.CompanyName=="Rensaren")
					{
						tTip.SetToolTip( mLabel,LocalString.GetString("Buy"));
					}
					else
					{
						tTip.SetToolTip(mLabel, LocalString.GetString("Sell"));
					}															
                    Cursor = Cursors.Hand;
					break;
			}

		}
		#endregion

		#region 滑鼠離開Label時
		/*
		---------------------------------------------------

		╭滑鼠離開Label時
		│
		╰QuotationBoardControl_MouseLeave()

		---------------------------------------------------
		*/
		/// <summary>
		/// 滑鼠離開Label時
		/// </summary>
		private void QuotationBoardControl_MouseLeave(object sender, System.EventArgs e)
		{
			// Restores the cursor that MouseEnter may have set to a hand.
			this.Cursor= Cursors.Default;				
		}
		#endregion

		#region 報價表Label點選事件。
		/*
		---------------------------------------------------

		╭報價表Label點選事件：QuotationBoardControl_Click()
		│
		╰當選中報價表的Label(Query商品基本資料,分析畫面動作.)

		QuotationBoardControl                          └> MyOption.QuotationBoardControl
		└> QuotationBoardControl_Click()

		---------------------------------------------------
		*/

		/// <summary>
		/// 當選中報價表的Label後，應執行的動作。
		/// </summary>
		private void QuotationBoardControl_Click(object sender, System.EventArgs e)
		{
			// Click acts only on a row that holds a commodity and only after a left press.
			Label mLabel = null;
			LabelColorQuotation labelcq = null;

			mLabel = (Label)sender;

			if (mLabel==null || mLabel.Tag == null)
			{
				return;
			}

			labelcq = (LabelColorQuotation)mLabel.Tag;
			if (labelcq==null || labelcq.qb==null)
			{
				return;
			}		

			try
			{
				//設定執行物件e
				if(e.GetType()==typeof(MouseEventArgs))
				{
					// When the event carries mouse data, a non-left button ends the click.
					MouseEventArgs me = (MouseEventArgs)e;

					if(me.Button != MouseButtons.Left)
						return;
				}

				// MouseDownButton, recorded in MouseDown, must also be left, so a right press
				// never opens an order or analysis.
				if (this.MouseDownButton != MouseButtons.Left)
					return;

				// Row 0 of the label grid is not a data row. A label at Top 60 with row height 20
				// is row 2, and with mDisplayStart 5 it maps to slot 7.
				int toppos = mLabel.Top / mRowHeight - 1;
				toppos += mDisplayStart;

				// A slot beyond oldList.Count has no data, so the click is ignored.
				if(toppos >= this.oldList.Count)
					return;						

				QuotationBoard qboard = mQuotationList[toppos].info;
				if (qboard == null)
					return;

				// A fresh QuotationBoard is built from the row's key and prices and passed on,
				// rather than the live row object. The strike price is divided by 10000, so 185000
				// is passed as 18.5.
				QuotationBoard qbClone = new QuotationBoard();
				qbClone.AddFutureKey(qboard.fKey.StringExchangeID, 
					qboard.fKey.StringCommodityID, 
					qboard.fKey.StringOption,
					qboard.fKey.bSettlementYear.ToString(),
					qboard.fKey.bSettlementMonth.ToString(),
					(qboard.fKey.StrikePrice / 10000F).ToString());
						
				qbClone.ID = qboard.ID;
				qbClone.Name = qboard.Name;
				qbClone.SettingDate = qboard.SettingDate;
				qbClone.BailBuyPrice = qboard.BailBuyPrice;
				qbClone.BailSellPrice = qboard.BailSellPrice;
				qbClone.FillPrice = qboard.FillPrice;
				qbClone.FixPoint = qboard.FixPoint;
				qbClone.Denominator = qboard.Denominator;

				//點選委買價或委賣價
				if (mLabel.Name == "labBailSalePrice" || mLabel.Name == "labBailBuyPrice")
				{
					// A key whose settlement year and month are both zero is not ordered from bid
					// or ask, and neither is a side whose price equals the null value.
					if (qbClone.fKey.bSettlementYear == 0 && qbClone.fKey.bSettlementMonth == 0)
					{
						return;
					}

					if (mLabel.Name == "labBailSalePrice" && qbClone.BailSellPrice == qbClone.CommodityNullValue)
					{
						return;
					}

					if (mLabel.Name == "labBailBuyPrice" && qbClone.BailBuyPrice == qbClone.CommodityNullValue)
					{
						return;
					}

					// Clicking the ask price produces trade type B at the ask, and clicking the
					// bid produces S at the bid. The label's text is kept as the display price.
					string strTradeType = null;				
					if (mLabel.Name=="labBailSalePrice")
					{
						strTradeType = "B";
						qbClone.OrderPrice = mLabel.Text;
						qbClone.dOrderPrice = qbClone.BailSellPrice;
					}
					else if (mLabel.Name=="labBailBuyPrice")
					{
						strTradeType = "S";
						qbClone.OrderPrice = mLabel.Text;
						qbClone.dOrderPrice = qbClone.BailBuyPrice;
					}

					//傳送eQuotationLabelClick事件
					if (OrderBoxEvent!=null && strTradeType !=null)
					{
						OrderBoxEvent( qbClone,strTradeType);
					}
				}
				//傳送telnetQuotationLabelClick事件
				else if (LabelChooseEvent!=null && mUpdateAnalyzePoint)//若mUpdateAnalyzePoint=false則不修改
				{
					LabelChooseEvent( qbClone,mLabel.Name);
				}
				else
				{
					//解決滑鼠按下時呼叫兩次的問題
					mUpdateAnalyzePoint = true;
				}
			}
			catch(Exception ex)
			{
				// Any failure while handling the click is logged instead of escaping the event.
				EventLogs.WriteErrorLog("按下行情表中的商品 : " + ex.ToString());
			}
				
		}
		#endregion

		#region 滑鼠在行情中按下的動作。
		/*
		---------------------------------------------------

		╭滑鼠在行情中按下的動作
		│
		╰QuotationBoardControl_MouseDown()

		---------------------------------------------------
		*/
		/// <summary>
		/// 滑鼠在行情報價表裡按下後執行的動作。
		/// </summary>
		private void QuotationBoardControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//確定滑鼠目前的事件
			this.MouseDownButton = e.Button;

			// The right button too picks the row that the menu's 警示設定 then sets up.
			if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)
				return;

			//設定拖放的範圍大小
			Size dragSize = SystemInformation.DragSize;
			// The drag box is centered on the press point with the system drag size. A 4x4 drag
			// size at (100, 50) gives the rectangle from (98, 48), 4 wide and 4 high. Moving
			// outside it starts a drag.
			dragBoxFromMouseDown = new System.Drawing.Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)),dragSize);

			Label mLabel = null;
			LabelColorQuotation labelcq = null;

			//設定Label名稱
			mLabel = (Label)sender;
			// A non-null tag must be a LabelColorQuotation, or the cast throws before the check
			// below is reached.
			labelcq = (LabelColorQuotation)mLabel.Tag;
			if (mLabel.Tag == null || mLabel.Tag.GetType() != typeof(LabelColorQuotation) || labelcq.qb == null)
			{
				return;
			}
			
			//目前滑鼠是按著Labe1l傳進來的參數
			this.CurrentLabel = mLabel;

			// CurrentLabel and CurrentQuotationBoard identify the pressed row for later menu and
			// drag actions. Both keep their old values when the press lands on an empty row.
			this.CurrentQuotationBoard = null;
			this.CurrentQuotationBoard = labelcq.qb;
		}
		#endregion

		#region 滑鼠移動時。
    /*
	---------------------------------------------------

	╭滑鼠移動時
	│
	╰QuotationBoardControl_MouseMove()

	---------------------------------------------------
	*/
		/// <summary>
		/// 當滑鼠移動時。
		/// </summary>
		private void QuotationBoardControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            //檢查鼠標左鍵按下時移動後，確保拖動並非誤判意圖
            if (e.Button != MouseButtons.Left)
            {
                // Any move without the left button cancels a pending drag.
                this.dragBoxFromMouseDown = Rectangle.Empty;
                return;
            }
            // With no drag box, either there was no valid press or this press already produced a
            // drag, so at most one drag starts per press.
            if (this.dragBoxFromMouseDown == Rectangle.Empty)
            {
                return;
            }
            // Movement that stays inside the drag box is treated as jitter and does not start a
            // drag.
            if (this.dragBoxFromMouseDown != Rectangle.Empty &&
                this.dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
				return;
			}

			// The box is cleared before dragging. mUpdateAnalyzePoint is set false so the click
			// that follows the press does not also raise LabelChooseEvent.
			this.dragBoxFromMouseDown = Rectangle.Empty;
			//解決滑鼠按下時呼叫兩次的問題
			this.mUpdateAnalyzePoint = false;

			Label mLabel = null;
			LabelColorQuotation labelcq = null;

			//考慮到滑鼠可能同時按下別的鍵，故使用try來確定參數合法
			try
			{
				// The current label and row are looked up again here. A failure is logged and the
				// drag is abandoned.
				mLabel = (Label)sender;

				if (mLabel==null || mLabel.Tag == null)
				{
					return;
				}

				//目前滑鼠是按著Labe1l傳進來的參數
				this.CurrentLabel = mLabel;

				this.CurrentQuotationBoard = null;

				//檢查label是否為null，不為空或相同類別來確定参数合法
				labelcq = (LabelColorQuotation)mLabel.Tag;				
				if (mLabel.Tag == null || mLabel.Tag.GetType() != typeof(LabelColorQuotation) || labelcq.qb == null)
				{
					return;
				}
				//設定拖放值
				this.CurrentQuotationBoard = (QuotationBoard)labelcq.qb;
			}
			catch(Exception err)
			{
				EventLogs.WriteLine("QuotationBoardControl_MouseMove() : getLabel : " + err.Message);
				return;
			}

				//設定截圖物件
				try
				{
					// Builds the drag cursor image. The name column uses a screenshot one row high
					// spanning the control width, and other columns get a generated picture of the
					// label text and commodity name. Any failure leaves a null cursor, and the
					// drag proceeds without it.
					this.DragDropCursor = null;
					Panel temppanel_3 = (Panel)mLabel.Parent;
					Point temp_location = new Point(temppanel_3.Left+mLabel.Left,temppanel_3.Top+mLabel.Top);

					Size temp_rectsize;
					if (mLabel.Name == "labName")
					{
						temp_rectsize = new Size(this.Width - 15, mLabel.Height);
					}
					else
						temp_rectsize = new Size(mLabel.Width+14, mLabel.Height*2+20);					

					if (mLabel.Name == "labName")
					{
						this.bitmapDrag = (Bitmap)ScreenImage.GetScreenshot(this.Handle, temp_location, temp_rectsize);
					}
					else
						this.bitmapDrag = this.fUI_function.getPicture(ref temp_rectsize, mLabel.Text,labelcq.qb.Name);

					this.DragDropCursor = this.fUI_function.MakePicture2Cursor(this.bitmapDrag);
				}
				catch(Exception)
				{
					this.DragDropCursor = null;
				}		

			//設定移動截圖顯示
			string str_value1="",str_value2="",strSetString = "",strCutList="\t",temp_DDEString = "";
			// The link text is built from a fixed prefix and the quoted key fields, with the
			// strike price divided by 10000 as in Click.
			QuotationBoard qb = null;

			qb = labelcq.qb;
			str_value1 = "=MyOption|Stock!";
			str_value2 = "'" + qb.fKey.StringExchangeID + "," 
				+ qb.fKey.StringCommodityID + ","
				+ qb.fKey.bSettlementYear + ","
				+ qb.fKey.bSettlementMonth + ","
                + qb.fKey.StringOption + "," 
				+ (qb.fKey.StrikePrice / 10000F) + "";
			if (str_value2 == "" || qb == null)
			{
				return;
			}
										
            // The name column drags 13 tab-separated links, one per field. Every other supported
            // column drags a single link with its current value appended after a comma. Single
            // quotes in that value are turned into double quotes because the whole link is wrapped
            // in single quotes.
            switch (mLabel.Name)
			{
				case "labName":
					strSetString = str_value1 + str_value2 + "@Name'" + strCutList +
						str_value1 + str_value2 + "@BidPrice'" + strCutList +
						str_value1 + str_value2 + "@AskPrice'" + strCutList +
						str_value1 + str_value2 + "@Price'" + strCutList +
						str_value1 + str_value2 + "@Volume'" + strCutList +
						str_value1 + str_value2 + "@CumulativeVolume'" + strCutList +
						str_value1 + str_value2 + "@BidVolume'" + strCutList +
						str_value1 + str_value2 + "@AskVolume'" + strCutList +
						str_value1 + str_value2 + "@Open'" + strCutList +
						str_value1 + str_value2 + "@High'" + strCutList +
						str_value1 + str_value2 + "@Low'" + strCutList +
						str_value1 + str_value2 + "@Change'" + strCutList +
						str_value1 + str_value2 + "@ChangePercent'";
					break;
				case "labBailBuyPrice":
					temp_DDEString = this.displayValue(qb,qb.BailBuyPrice);
					temp_DDEString = temp_DDEString.Replace('\'','"');
					strSetString = str_value1 + str_value2 + "@BidPrice,"+ temp_DDEString +"'";
					break;
				case "labBailSalePrice":
					temp_DDEString = this.displayValue(qb,qb.BailSellPrice);
					temp_DDEString = temp_DDEString.Replace('\'','"');
					strSetString = str_value1 + str_value2 + "@AskPrice,"+ temp_DDEString +"'";
					break;
				case "labFillPrice":
					temp_DDEString = this.displayValue(qb,qb.FillPrice);
					temp_DDEString = temp_DDEString.Replace('\'','"');
					strSetString = str_value1 + str_value2 + "@Price,"+ temp_DDEString +"'";
					break;
				case "labFillAmount":
					temp_DDEString = qb.UnitQuantity;
					strSetString = str_value1 + str_value2 + "@Volume,"+ temp_DDEString +"'";
					break;
				case "labFillAllAmount":
					temp_DDEString = qb.TotalQuantity;
					strSetString = str_value1 + str_value2 + "@CumulativeVolume,"+ temp_DDEString +"'";
					break;
				case "labBailBuySheet":
					temp_DDEString = qb.BailBuyQuantity.ToString();
					strSetString = str_value1 + str_value2 + "@BidVolume,"+ temp_DDEString +"'";
					break;
				case "labBailSaleSheet":
					temp_DDEString = qb.BailSellQuantity.ToString();
					strSetString = str_value1 + str_value2 + "@AskVolume,"+ temp_DDEString +"'";
					break;
				case "labOpeningPrice":
					temp_DDEString = this.displayValue(qb,qb.OpeningPrice);
					temp_DDEString = temp_DDEString.Replace('\'','"');
					strSetString = str_value1 + str_value2 + "@Open,"+ temp_DDEString +"'";
					break;
				case "labMaxPrice":
					temp_DDEString = this.displayValue(qb,qb.TodayMaxPrice);
					temp_DDEString = temp_DDEString.Replace('\'','"');
					strSetString = str_value1 + str_value2 + "@High,"+ temp_DDEString +"'";
					break;
				case "labMinPrice":
					temp_DDEString = this.displayValue(qb,qb.TodayMinPrice);
					temp_DDEString = temp_DDEString.Replace('\'','"');
					strSetString = str_value1 + str_value2 + "@Low,"+ temp_DDEString +"'";
					break;
				case "labUpDownPrice":
					temp_DDEString = this.displayValue(qb,qb.UpDownPrice);
					temp_DDEString = temp_DDEString.Replace('\'','"');
					strSetString = str_value1 + str_value2 + "@Change,"+ temp_DDEString +"'";
					break;
				case "labUpDownRange":
					temp_DDEString = qb.UpDownRange.ToString("N2");
					strSetString = str_value1 + str_value2 + "@ChangePercent,"+ temp_DDEString +"'";
					break;
				case "labTime":
					temp_DDEString = qb.ProcessTime;
					strSetString = str_value1 + str_value2 + "@Time,"+ temp_DDEString +"'";
					break;
				case "labSettingDate":
					temp_DDEString = qb.SettingDate;
					strSetString = str_value1 + str_value2 + "@SettingDate,"+ temp_DDEString +"'";
					break;
				case "labReference":
					temp_DDEString = this.displayValue(qb,qb.ReferPrice);
					temp_DDEString = temp_DDEString.Replace('\'','"');
					strSetString = str_value1 + str_value2 + "@Reference,"+ temp_DDEString +"'";
					break;
				// An unrecognized column yields an empty string, so no drag starts for it.
				default:
					strSetString = "";
					break;
			}

			// The built text is also stored on the label's tag, so it stays available after the
			// drag ends.
			labelcq.DDEString = strSetString;

			// DoDragDrop blocks until the drop completes or is cancelled, so the cleanup below
			// runs only after the drag has ended.
			if (strSetString != "")
			{
				isDragDroping = true;
                Cursor.Current = this.DragDropCursor as Cursor;
                mLabel.DoDragDrop(strSetString, DragDropEffects.All);	//只有在DoDragDrop()事件結束後才跑到這裡[DragDropEffects.All|DragDropEffects.Link]，
				EventLogs.WriteLine("QBC after DoDragDrop() : " + DateTime.Now.ToString("mm:ss.fff"));
			}

            // The default cursor is restored, and the drag cursor is disposed and dropped, so a
            // new one is built for each drag.
            Cursor.Current = Cursors.Default;
			
			if (this.DragDropCursor != null)
				this.DragDropCursor.Dispose();
			this.DragDropCursor = null;

			// Clearing the box and setting mUpdateAnalyzePoint back to true lets the next press
			// start fresh. When a drag was started, the click that follows may still have reset
			// the flag already.
			this.dragBoxFromMouseDown = Rectangle.Empty;
			//解決滑鼠按下時呼叫兩次的問題
			this.mUpdateAnalyzePoint = true;
		}
		#endregion
	}
}
