/*
 * Lays out quotation-board columns as panels of labels and refreshes them from a list of quotation
 * entries on timer ticks. It also handles the column-visibility menu, font sizing, drag-feedback
 * painting and a modal alarm-settings dialog. Refresh runs from displayTimer_Tick or
 * displayTimer_Elapsed into displayQuotation, which walks aContrastList to map display rows to
 * indices in mQuotationList and redraws only visible, changed entries, one at a time through
 * displayResetEvent. PauseFlag is checked at every stage, and DebugTimer_Tick restarts
 * displayTimer if it stays disabled. LabelColorQuotation pairs a board with label colors, and
 * AlarmGrid shows a shared alarm DataTable and raises AlarmOrderEvent when its first column is
 * clicked.
 */
namespace Jalnotec.UI
{
	using System;
	using System.Drawing;
	using System.Timers;
	using System.Data;
	using System.Threading;
	using System.Windows.Forms;
	using System.Runtime.Serialization;
	using Jalnotec.Common;
	using Jalnotec.Client;
	using Jalnotec.Analyze;
	using Jalnotec.Messages;
	using Jalnotec.Stocks;

	/// <summary>
	/// This control contains a Quotation Board,
	///  whenever user change either the kind of board or board list.
	///  this object will get new quotation data, to display itself.
	/// 
	///  Usually this object needs to be hosted to eather form or table.
	/// </summary>
	public partial class QuotationBoardControl : UserControl , IGrid
	{
		/// <summary>
		/// Stock is pinned to 0, so by C# enum numbering the others follow as 1 to 4.
		/// </summary>
		public enum QuotationBoardKind
		{
			Stock = 0,
			FutureHead,
			FutureData,
			WorldHead,
			WorldData,
		}

		public delegate void MaxFormHandler( QuotationBoardControl qbc );
		/// <summary>
		/// btnOK_Click raises UpdateAlarmEvent with this signature, passing the board whose alarm
		/// it has just saved.
		/// </summary>
		public delegate void UpdateAlarmHandler( QuotationBoard qb );
		public delegate void LabelChooseHandler( object sender, string Name);
		public delegate void LoadCompleteHandler( object sender );

		#region //事件
		/// <summary>
		/// Takes a point size in the same form that the FontSize setter and FontSize_Click pass to
		/// ChangeFontEvent.
		/// </summary>
		public delegate void ChangeFontSizeHandler(float fontSize);
		#endregion

		#region //拖拽部分
		/// <summary>
		/// timerLabelEffect_Tick acts only when showEffect is Boder.
		/// </summary>
		private enum EffectStyle
		{
			NoEffect,
			Boder,
			Line,
		}
		#endregion

		#region 庫存股票部分
		/// <summary>
		/// Exchanges the two referenced entries in place through a temporary, so both caller slots
		/// change.
		/// </summary>
		private void SwapQuotation( ref struct_QuotationBoard s, ref struct_QuotationBoard d )
		{
			struct_QuotationBoard temp = s;
			s = d;
			d = temp;
		}

		private void SwapLocation( ref int s, ref int d )
		{
			int temp = s;
			s = d;
			d = temp;
		}


		#endregion

		#region 更新報價版

		/// <summary>
		/// Loops i from 0 through mNowDataCount inclusive, so mNowDataCount is the last row index,
		/// not a count. aContrastList[i] picks entry k and rows with no info are skipped. A key
		/// whose first three ExchangeID bytes are all zero goes to SetQuotationBoard. Any other key
		/// goes to both world-future setters. Every call gets the row index i, not k.
		/// </summary>
		private void ReloadMessages()
		{
			QuotationBoard quotation;
			int k;

			for( int i = 0; i <= mNowDataCount; i++ )
			{
				k = aContrastList[i];
				quotation = mQuotationList[k].info;
				if( quotation == null )
				{
					continue;
				}
				if( quotation.fKey.ExchangeID[0] == 0
					&& quotation.fKey.ExchangeID[1] == 0
					&& quotation.fKey.ExchangeID[2] == 0 )
				{
					SetQuotationBoard( quotation, i );
				}
				else 
				{
					SetQuotationBoardByWorldFutureHead( quotation, i );
					SetQuotationBoardByWorldFutureData( quotation, i );
				}
			}
		}

		/// <summary>
		/// Redraws only entries whose list index lies in mDisplayStart..mDisplayEnd and whose data
		/// is newer than their last display. Each redraw is serialised through displayResetEvent
		/// and per-row exceptions are logged, so one bad row does not stop the pass.
		/// </summary>
		private void displayQuotation()
		{
			if( PauseFlag )
			{
				return;
			}
			
			struct_QuotationBoard quotationStruct;
			QuotationBoard quotationObject;
			int k;

            // Counts rows skipped because displayResetEvent was not signalled within 200 ms during
            // this pass.
            int failed_count = 0;
			for( int i = 0; i <= mNowDataCount; i++ )
			{
				if( PauseFlag )
				{
					break;
				}

				try
				{
					k = aContrastList[i];
					if( k < mDisplayStart || k > mDisplayEnd )
					{
						continue;
					}
					quotationStruct = mQuotationList[k];
					quotationObject = quotationStruct.info;
					if( quotationObject == null )
					{
						continue;
					}

					// dataDiffSpan is how much newer the data is than its last display, and
					// systemDiffSpan is how long ago that display happened.
					TimeSpan dataDiffSpan = quotationStruct.dataTime - quotationStruct.displayTime;
					TimeSpan systemDiffSpan = DateTime.Now.Subtract(quotationStruct.displayTime);

					// Example: data 50 ms newer with the last display 150 ms ago redraws, while
					// the same data displayed 30 ms ago waits for a later tick. A gap of 0 or over
					// 100 ms always redraws, and a negative gap never does.
					if( dataDiffSpan.TotalMilliseconds == 0
						|| dataDiffSpan.TotalMilliseconds > 100
						|| ( dataDiffSpan.TotalMilliseconds > 0
						&& systemDiffSpan.TotalMilliseconds > 100 ) )
					{
						// Waits up to 200 ms for the event to be signalled and otherwise counts a
						// failure and moves on to the next row.
						if( this.displayResetEvent.WaitOne( 200, false ) )
						{
							// displayTime is stamped before each draw call, so the next pass
							// measures from the moment drawing started.
							mQuotationList[k].displayTime = DateTime.Now;
							displayQuotationBoardByWorldFutureHead(
								quotationObject, k );

							mQuotationList[k].displayTime = DateTime.Now;
							displayQuotationBoardByWorldFutureData(
								quotationObject, k );

							// A pause raised while drawing ends the pass here, after the event is
							// signalled again.
							if( PauseFlag )
							{
                                this.displayResetEvent.Set();
								break;
							}
                            
                            this.displayResetEvent.Set();
						}
						else
						{
							failed_count++;
							continue;
						}
					}

					if( PauseFlag )
					{
						break;
					}
				}
				catch( Exception exp )
				{
					EventLogs.WriteLine( "displayQuotation() for : " + exp.Message );
				}
                finally
                {
                    // Runs on every exit from an iteration, including continue and break, so the
                    // event is always signalled again before the next row waits on it.
                    displayResetEvent.Set();
                }
			}

            // Leaves the event signalled even when the loop ran no iterations.
            displayResetEvent.Set();

            // Logs only when more than 20 rows in a single pass timed out.
            if (failed_count > 20)
            {
                EventLogs.WriteLine("displayQuotation() displayQuotationBoardByWorldFutureData() cannot Reset()  count=" + failed_count.ToString());
            }
		}
		#endregion

		/// <summary>
		/// Unchecks every column item, then re-checks each item whose Text equals the Tag of a
		/// sibling panel of panelName's type (other than panelName) with width above 0. A column
		/// counts as visible whenever its width is positive.
		/// </summary>
		private void contextMenuPanel_Popup(object sender, EventArgs e)
		{
			for( int i = 0; i < miSetupColumn.MenuItems.Count; i++ )
			{
				miSetupColumn.MenuItems[i].Checked = false;
			}

			for( int i = 0; i < this.Controls.Count; i++ )
			{
				if( this.Controls[i].GetType() == panelName.GetType() && this.Controls[i] != panelName )
				{
					for( int j = 0; j < miSetupColumn.MenuItems.Count; j++ )
					{
						if( this.Controls[i].Tag.ToString() == miSetupColumn.MenuItems[j].Text && this.Controls[i].Width > 0 )
						{
							miSetupColumn.MenuItems[j].Checked = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Toggles a column by its checked state before the click. A checked item hides the
		/// matching panels by setting width 0. An unchecked item restores the width from the
		/// panel's first child, or uses 70 if that child's width is 0 or less. Each new width is
		/// written to the mDtPanelLayout row found by the panel's Name, which keeps the layout
		/// table in step with the screen.
		/// </summary>
		private void contextMenuPanel_Click(object sender, EventArgs e)
		{
			MenuItem mi = (MenuItem)sender;
			if( mi.Checked )
			{
				for( int i = 0; i < this.Controls.Count; i++ )
				{
					if( this.Controls[i].GetType() == panelName.GetType() && this.Controls[i] != panelName && this.Controls[i].Tag.ToString() == mi.Text )
					{
						this.Controls[i].Width = 0;
						mDtPanelLayout.Rows.Find( this.Controls[i].Name )["width"] = 0;
					}
				}
				return;
			}

			for( int i = 0; i < this.Controls.Count; i++ )
			{
				if( this.Controls[i].GetType() == panelName.GetType() && this.Controls[i] != panelName && this.Controls[i].Tag.ToString() == mi.Text )
				{
					if( this.Controls[i].Controls[0].Width <= 0 )
					{
						this.Controls[i].Width = 70;
					}
					else
					{
						this.Controls[i].Width = this.Controls[i].Controls[0].Width;
					}
					mDtPanelLayout.Rows.Find( this.Controls[i].Name )["width"] = this.Controls[i].Width;
				}
			}
		}

		private void picboxDragLocal_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Pen pen = new Pen( new SolidBrush( Color.FromArgb( 255, 200, 200, 230 ) ), 1f );
			SolidBrush brush = new SolidBrush( Color.FromArgb( 100, 200, 200, 255 ) );
			g.FillRectangle( brush, 0, 0, picboxDragLocal.Width, picboxDragLocal.Height );
			// The rectangle is shrunk by the pen width so the right and bottom edges stay inside
			// the box; a 100 by 20 box draws 0,0,99,19.
			g.DrawRectangle( pen, new Rectangle( 0, 0, picboxDragLocal.Width - (int)pen.Width, picboxDragLocal.Height - (int)pen.Width ) );
			pen.Dispose();
			brush.Dispose();
		}

		private void picboxOver_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Fills the whole box with a half-transparent grey overlay.
			SolidBrush brush = new SolidBrush( Color.FromArgb( 100, 100, 100, 100 ) );
			g.FillRectangle( brush, 0, 0, picboxOver.Width, picboxOver.Height );
			brush.Dispose();
		}

		private void picEventLine_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Pen pen = new Pen( new SolidBrush( Color.LightSkyBlue ), 1f );
			// A rectangle 1 pixel high at the top draws a thin full-width line.
			g.DrawRectangle( pen, new Rectangle( 0, 0, picEventLine.Width, 1 ) );
			pen.Dispose();
		}

		private void picboxSource_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Pen pen = new Pen( new SolidBrush( Color.FromArgb( 255, 0, 0, 0 ) ), 2f );
			SolidBrush brush = new SolidBrush( Color.FromArgb( 150, 50, 50, 50 ) );
			g.FillRectangle( brush, 0, 0, picboxSource.Width, picboxSource.Height );
			// The 2-pixel pen means the rectangle is shrunk by 2 to keep the border visible on all
			// sides.
			g.DrawRectangle( pen, new Rectangle( 0, 0, picboxSource.Width - (int)pen.Width, picboxSource.Height - (int)pen.Width ) );
			pen.Dispose();
			brush.Dispose();
		}

		/// <summary>
		/// Alarm window open
		/// </summary>
		private void mi_Click(object sender, EventArgs e)
		{
			// A fresh dialog is built on each click. The SetupAlarmControl is kept in Tag so
			// btnOK_Click can read it back. ShowDialog blocks until the OK or Cancel handler
			// closes the form.
			AlarmForm = new Form();
			AlarmForm.StartPosition = FormStartPosition.CenterParent;
			AlarmForm.MaximizeBox = false;
			AlarmForm.MinimizeBox = false;
			AlarmForm.Size = new Size(240,480);
			AlarmForm.Text = LocalString.GetString("警示設定");
			AlarmForm.ShowInTaskbar = false;

			SetupAlarmControl ctrl = new SetupAlarmControl();
			ctrl.QuotationData = CurrentQuotationBoard;
			AlarmForm.Tag = ctrl;

			Button okBtn = new Button();
			okBtn.Text = LocalString.GetString("確定");
			okBtn.Size = new Size(48,28);
			okBtn.Location = new Point(80,400);
			okBtn.Click += new EventHandler(btnOK_Click);

			Button cancelBtn = new Button();
			cancelBtn.Text = LocalString.GetString("取消");
			cancelBtn.Size = new Size(48,28);
			cancelBtn.Location = new Point(140,400);
			cancelBtn.Click += new EventHandler(btnCancel_Click);

			AlarmForm.Controls.Add(okBtn);
			AlarmForm.Controls.Add(cancelBtn);
			AlarmForm.Controls.Add(ctrl);
			AlarmForm.ShowDialog();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Relies on mi_Click having put the SetupAlarmControl into Tag before showing the
			// form.
			SetupAlarmControl ctrl = (SetupAlarmControl)AlarmForm.Tag;
			// The alarm is saved before subscribers to UpdateAlarmEvent are notified, so they see the saved
			// settings.
			ctrl.SaveAlarn(ctrl.QuotationData);
			if (UpdateAlarmEvent != null)
			{
				UpdateAlarmEvent(ctrl.QuotationData);
			}
			AlarmForm.Close();
		}
		private void btnCancel_Click(object sender, EventArgs e)
		{
			AlarmForm.Close();
		}
		#region 字體控制
		private void FontSize_Click(object sender, EventArgs e)
		{
			MenuItem mi = (MenuItem)sender;
			// The menu item's Text must parse as a number, because it becomes the point size
			// directly.
			float Size = float.Parse(mi.Text);

			// LoadFont sets FontSize, whose setter already raises ChangeFontEvent, so subscribers
			// receive the size once there and once more below.
			LoadFont( Size );

			if (ChangeFontEvent != null)
			{
				ChangeFontEvent(Size);
			}
			
		}
		/// <summary>
		/// 載入文字大小
		/// </summary>
		/// <param name="fontSize"></param>
		public void LoadFont( float fontSize )
		{
			// order is true when shrinking, because mFontSize still holds the old size until the
			// FontSize setter runs.
			bool order = false;

			if (mFontSize > fontSize)
			{
				order = true;
			}

			FontSize = fontSize;
			for (int i = 0; i < this.Controls.Count; i++)
			{
				if (this.Controls[i] is Panel)
				{
					int width = this.Controls[i].Width;
					
					if (order)
					{
						// When shrinking, width starts at -1 so the panel is resized to fit its
						// widest label. When growing, it starts at the current width so panels
						// only widen.
						width = -1;
					}

					for (int j = 0; j < this.Controls[i].Controls.Count; j++)
					{
						if (this.Controls[i].Controls[j] is Label)
						{
							// The first child label gets the title font, a label named labName
							// gets the content font and all others get the number font.
							if (j == 0)
							{
								this.Controls[i].Controls[j].Font = titleFont;
							}
							else if (this.Controls[i].Controls[j].Name == "labName")
							{
								this.Controls[i].Controls[j].Font = contentFont;
							}
							else
							{
								this.Controls[i].Controls[j].Font = numberFont;
							}


							// Example: shrinking with labels measuring 48.3 and 60.7 gives width
							// 62, and growing from 70 with a label measuring 80.2 gives 82.
							SizeF strSize = this.Controls[i].Controls[j].CreateGraphics().MeasureString(this.Controls[i].Controls[j].Text, this.Controls[i].Controls[j].Font);
							if (width != 0 && width < strSize.Width + 2)
							{
								width = (int)strSize.Width + 2;
							}
						}
					}
					// Hidden panels with width 0 are left at 0, and Controls[0].Parent is the
					// panel itself.
					if (width != 0 && this.Controls[i].Width > 0 && width > 0)
					{
						this.Controls[i].Controls[0].Parent.Width = width;
					}

				}
			}
		}		

		public float FontSize
		{
			get
			{ 
				return mFontSize;
			}
			set
			{
				mFontSize = value;
								
				// Title and content fonts are one point smaller than the number font. Each set
				// creates new Font objects and raises ChangeFontEvent.
				titleFont = new Font("Arial", mFontSize - 1, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
				contentFont = new Font("Arial", mFontSize - 1, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
				numberFont = new Font("Arial", mFontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
				
				if ( ChangeFontEvent!=null )
				{
					ChangeFontEvent(mFontSize);
				}
			}
		}
		#endregion


		//改變語系
		public void ProcessLanguage() 
		{
			// Element 0 of each label array is the column header. Each header gets the marker plus
			// the text that LocalString returns for its key.
			labName[0].Text = "▼" + LocalString.GetString("GridName");
			labBailBuyPrice[0].Text = "▼" + LocalString.GetString("BidPrice");
			labBailSalePrice[0].Text = "▼" + LocalString.GetString("AskPrice");
			labFillPrice[0].Text = "▼" + LocalString.GetString("MatchPrice");
			labFillAmount[0].Text = "▼" + LocalString.GetString("MatchCount");
			labUpDownPrice[0].Text = "▼" + LocalString.GetString("ChangePrice");
			labUpDownRange[0].Text = "▼" + LocalString.GetString("ChangePercent");
			labBailBuySheet[0].Text = "▼" + LocalString.GetString("BidVolume");
            labBailSaleSheet[0].Text = "▼" + LocalString.GetString("AskVolume");
            labFillAllAmount[0].Text = "▼" + LocalString.GetString("TotalVolume");
			labOpeningPrice[0].Text = "▼" + LocalString.GetString("OpenPrice");
			labMaxPrice[0].Text = "▼" + LocalString.GetString("HighPrice");
			labMinPrice[0].Text = "▼" + LocalString.GetString("LowPrice");
			labStrikePrice[0].Text = "▼" + LocalString.GetString("StrikePrice");
			labTime[0].Text = "▼" + LocalString.GetString("Time");
			labMandateKind[0].Text = "▼" + LocalString.GetString("MandateKind");
			labSettingDate[0].Text = "▼" + LocalString.GetString("SettingDate");
			labSettlementPrice[0].Text = "▼" + LocalString.GetString("SettlementPrice");
			labOpenInterest[0].Text = "▼" + LocalString.GetString("OpenInterest");
			labDiffTime[0].Text = "▼" + LocalString.GetString("DiffTime");
			labAfterQuantity[0].Text = "▼" + LocalString.GetString("AfterQuantity");
		}
		
		#region 容器的事件處理
		private void QuotationBoardControl_Paint(object sender, PaintEventArgs e)
		{
		
		}
		#endregion

		private delegate void changestyle(Label lab);
		private delegate void changeLableValue_TYPE(Label source, string labelValue);
		private delegate void changePictureBoxValue_TYPE(PictureBox source, Point Value);

		/// <summary>
		/// As static field initializers, these can only bind to static methods, so changeLableValue
		/// and changePictureBoxValue receive their target control as an argument.
		/// </summary>
		private static changeLableValue_TYPE updateLableValue = new changeLableValue_TYPE(changeLableValue);
		private static changePictureBoxValue_TYPE updatePictureBoxValue = new changePictureBoxValue_TYPE(changePictureBoxValue);

		#region 拖拽部分
		private void QuotationBoardControl_MouseUp(object sender, MouseEventArgs e)
		{
			MouseDownButton = MouseButtons.None;
		}

		private void displayTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// isDisplayTimerRunning skips a tick while the previous pass is still in
			// displayQuotation.
			if ( isDisplayTimerRunning )
			{
				return;
			}

			if( PauseFlag )
			{
				return;
			}

			// Redrawing is skipped while the hosting form, or that form's owner, is minimised.
			if( this.ParentForm != null )
			{
				if( this.ParentForm.WindowState == FormWindowState.Minimized )
				{
					return;
				}
				if( this.ParentForm.Owner != null )
				{
					if( this.ParentForm.Owner.WindowState == FormWindowState.Minimized )
					{
						return;
					}
				}
			}

			isDisplayTimerRunning = true;
			
			this.displayQuotation();

			isDisplayTimerRunning = false;
		}

		#region GiveFeadBack、QueryContinueDrag

		private void QuotationBoardControl_GiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			// Turns off default drag cursors and shows DragDropCursor when one is set.
			e.UseDefaultCursors=false;

			if ( DragDropCursor != null )
			{
				Cursor.Current = DragDropCursor;
			}

		}

		private void QuotationBoardControl_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			if (Cursor.Current != DragDropCursor)
			{
				string str = Cursor.Current.ToString();
			}
			if ( DragDropCursor != null )
			{
				Cursor.Current = DragDropCursor;
			}

			try
			{
				Label lb = (Label)sender;
			}
			catch ( Exception exp )
			{
				string s = exp.Message;
			}

			// Any action other than Drop or Cancel is forced to Continue, so the drag keeps going.
			if ( e.Action != DragAction.Drop && e.Action != DragAction.Cancel )
			{
				e.Action = DragAction.Continue;
			}

		}
		#endregion
		#endregion

		/// <summary>
		/// The board's CommodityNullValue marks a missing value, which is shown as "--". Other
		/// values are formatted with the board's FixPoint and Denominator.
		/// </summary>
		string displayValue(QuotationBoard qb, float data)
		{
			string labelValue;
			if( data == qb.CommodityNullValue )
			{
				labelValue = "--";
			}
			else
			{
				labelValue = Display.FixPointToString( (float)data, (int)qb.FixPoint, (int)qb.Denominator );
			}

			return labelValue;
		}

		/// <summary>
		/// Same as above, but the caller supplies the denominator instead of using the board's.
		/// </summary>
		string displayValue(QuotationBoard qb, float data, int userDefine_Denominator)
		{
			if( data == qb.CommodityNullValue )
			{
				return "--";
			}

			return Display.FixPointToString( (float)data, (int)qb.FixPoint, userDefine_Denominator );
		}


		/// <summary>
		/// Acts as a watchdog that counts consecutive ticks on which displayTimer is disabled and
		/// logs each one. On the third such tick it calls Start. The next tick that finds the timer
		/// enabled logs the final count and resets it to 0.
		/// </summary>
		private void DebugTimer_Tick(object sender, System.EventArgs e)
		{
			if( PauseFlag )
			{
				return;
			}

			if( !displayTimer.Enabled )
			{
				displayTimerDisableCounter++;
				EventLogs.WriteLine( assemblyname + "\tdisplayTimerDisableCounter="
								+ displayTimerDisableCounter.ToString() + "\t" + displayTimer.Enabled );
				if( displayTimerDisableCounter > 2 )
				{
					displayTimer.Start();
					EventLogs.WriteLine( assemblyname + "\ttry to displayTimer.Start()" );
				}
			}
			else
			{
				if( displayTimerDisableCounter > 0 )
				{
					EventLogs.WriteLine( assemblyname + "\tdisplayTimerDisableCounter="
								+ displayTimerDisableCounter.ToString() + "\t" + displayTimer.Enabled );
				}
				displayTimerDisableCounter = 0;
			}
		}

		/// <summary>
		/// Uses the same pause and minimised checks as displayTimer_Elapsed but without the
		/// re-entry flag.
		/// </summary>
		private void displayTimer_Tick(object sender, System.EventArgs e)
		{
			if( this.PauseFlag == true )
			{
				return;
			}

			if( this.ParentForm != null )
			{
				if( this.ParentForm.WindowState == FormWindowState.Minimized )
				{
					return;
				}
				if( this.ParentForm.Owner != null )
				{
					if( this.ParentForm.Owner.WindowState == FormWindowState.Minimized )
					{
						return;
					}
				}
			}

			this.displayQuotation();
		}

		private void timerLabelEffect_Tick(object sender, System.EventArgs e)
		{
			if (showEffect != EffectStyle.Boder)
			{
				return;
			}
			GoBackLabelEffect();
		}
	}


	/// <summary>
	/// The Init colors come from the same constructor arguments as ForeColor and BackColor, so they
	/// still hold the starting colors after those fields are reassigned. DDEString and DDEField are
	/// left unset by the constructor.
	/// </summary>
	public class LabelColorQuotation
	{
		public Color ForeColor;
		public Color BackColor;
		public Color InitForeColor;
		public Color InitBackColor;
		public Jalnotec.Stocks.QuotationBoard qb;
		public string DDEString;
		public string DDEField;

		public LabelColorQuotation(Color fore, Color back, Jalnotec.Stocks.QuotationBoard board)
		{
			InitForeColor = fore;
			InitBackColor = back;
			this.ForeColor = fore;
			this.BackColor = back;
			qb = board;
		}

	}

	#region 警示訊息的用DataGrid

	/// <summary>
	/// Shows the alarm DataTable that the caller passes in by reference, so rows added to that
	/// table elsewhere appear in the grid.
	/// </summary>
	public class AlarmGrid : System.Windows.Forms.UserControl, IGrid
	{
		public delegate void AlarmOrderHandler(AlarmMessage msg);
		private AlarmOrderHandler alarmOrderHandler;

		/// <summary>
		/// Subscribing and unsubscribing are lock-free. Each pass builds a new delegate from a
		/// snapshot and installs it only if the field still holds that snapshot, otherwise it
		/// retries with the current value. This is needed because delegates are immutable.
		/// </summary>
		public event AlarmOrderHandler AlarmOrderEvent
		{
			add
			{
				AlarmOrderHandler delegateEvent = alarmOrderHandler;
				AlarmOrderHandler priorDelegate;
				do
				{
					priorDelegate = delegateEvent;
					AlarmOrderHandler newDelegate = 
						(AlarmOrderHandler) Delegate.Combine(priorDelegate, value);
					delegateEvent = 
						System.Threading.Interlocked.CompareExchange
						(ref alarmOrderHandler, newDelegate, priorDelegate);
				} while (delegateEvent != priorDelegate);
			}
			remove
			{
				AlarmOrderHandler delegateEvent = alarmOrderHandler;
				AlarmOrderHandler priorDelegate;
				do
				{
					priorDelegate = delegateEvent;
					AlarmOrderHandler newDelegate = 
						(AlarmOrderHandler) Delegate.Remove(priorDelegate, value);
					delegateEvent = 
						System.Threading.Interlocked.CompareExchange
						(ref alarmOrderHandler, newDelegate, priorDelegate);
				} while (delegateEvent != priorDelegate);
			}
		}

		private DataGrid mGrid = new DataGrid();
		private ContextMenu mMenu = new ContextMenu();
		private DataTable mDtAlarm = null;
		private System.Timers.Timer checkTimer;
		private DataGridTableStyle dgts;
		private DisplayStyles mDisplayStyle;
		private System.ComponentModel.Container components;

		public AlarmGrid(ref DataTable dataTable)
		{
			mDtAlarm = dataTable;			
			InitializeComponent();
			InitializeControl();
			// The 5-second timer is created and wired here but not started.
			checkTimer = new System.Timers.Timer(5000);
			checkTimer.Elapsed +=new ElapsedEventHandler(checkTimer_Elapsed);
		}

		/// <summary>
		/// Several grid properties are assigned twice, and the later assignments win, so the grid
		/// ends with a 9-point font and no border.
		/// </summary>
		private void InitializeControl()
		{

			this.mGrid.CaptionText = LocalString.GetString("警示視窗");
			this.mGrid.DataSource = mDtAlarm;
			this.mGrid.Location = new System.Drawing.Point(0);
			this.mGrid.Dock = DockStyle.Fill;
			this.mGrid.BorderStyle = BorderStyle.FixedSingle;
			this.mGrid.CaptionFont = new System.Drawing.Font("新細明體", 10F, System.Drawing.FontStyle.Regular);

			this.mGrid.DataMember = "";
			this.mGrid.Dock = DockStyle.Fill;
			this.mGrid.FlatMode = true;
			this.mGrid.Font = new System.Drawing.Font("新細明體", 8F);
			this.mGrid.HeaderFont = new System.Drawing.Font("新細明體", 10F);
			this.mGrid.Location = new System.Drawing.Point(0, 0);
			this.mGrid.Name = "dataGridReport";
			this.mGrid.Font = new System.Drawing.Font("新細明體", 9F);
			this.mGrid.ReadOnly = true;
			this.mGrid.RowHeadersVisible = false;
			this.mGrid.BorderStyle = BorderStyle.None;
			this.mGrid.Size = new System.Drawing.Size(375, 250);
			this.mGrid.AllowSorting = false;
			this.mGrid.MouseUp +=new MouseEventHandler(mGrid_MouseUp);
			this.mGrid.ContextMenu = mMenu;

			dgts = new DataGridTableStyle();
			dgts.AllowSorting = false;
			DataGridColorColumn cs0 = new DataGridColorColumn();
			cs0.Alignment = HorizontalAlignment.Center;
			cs0.NullText = LocalString.GetString("下單");
			cs0.Width = 35;
			cs0.HeaderText = LocalString.GetString("下單");
			cs0.MappingName = "Order";
			// This later assignment overrides 35, so the Order column ends at width 0.
			cs0.Width = 0;

			DataGridColorColumn cs1 = new DataGridColorColumn();
			cs1.Alignment = HorizontalAlignment.Center;
			cs1.NullText = "";
			cs1.Width = 75;
			cs1.HeaderText = LocalString.GetString("時間");
			cs1.MappingName = "ReportTime";

			DataGridColorColumn cs2 = new DataGridColorColumn();
			cs2.Alignment = HorizontalAlignment.Left;
			cs2.NullText = "";
			cs2.Width = 100;
			cs2.HeaderText = LocalString.GetString("商品名");
			cs2.MappingName = "Name";

			DataGridColorColumn cs3 = new DataGridColorColumn();
			cs3.Alignment = HorizontalAlignment.Left;
			cs3.NullText = "";
			cs3.Width = 150;
			cs3.HeaderText = LocalString.GetString("警示訊息");
			cs3.MappingName = "Message";

			DataGridColorColumn cs4 = new DataGridColorColumn();
			cs4.Alignment = HorizontalAlignment.Right;
			cs4.NullText = "";
			cs4.Width = 50;
			cs4.HeaderText = LocalString.GetString("成交價");
			cs4.MappingName = "FillPrice";

			dgts.GridColumnStyles.Add(cs0);
			dgts.GridColumnStyles.Add(cs1);
			dgts.GridColumnStyles.Add(cs2);
			dgts.GridColumnStyles.Add(cs3);
			dgts.GridColumnStyles.Add(cs4);
			dgts.RowHeadersVisible = false;
			// A DataGrid table style only applies when MappingName equals the bound table's
			// TableName.
			dgts.MappingName = "AlarmsReports";
			dgts.HeaderFont = new System.Drawing.Font("新細明體", 10F);
			dgts.DataGrid = this.mGrid;

			this.mGrid.TableStyles.Add(dgts);

			SetupColors();
			
			Button cbtn = new Button();
			cbtn.Size = new Size(100,24);
			cbtn.Location = new Point(0, 0);
			cbtn.FlatStyle = FlatStyle.Popup;
			cbtn.Text = LocalString.GetString("重新啟動警示");
			// Empties the shared alarm table, which also clears the grid bound to it.
			cbtn.Click += new EventHandler(ClearAll_Click);
			this.Controls.Add(cbtn);
			this.Controls.Add(this.mGrid);
		}
		private void ClearAll_Click(object sender, EventArgs e)
		{
			mDtAlarm.Clear();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{	
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Acts only on clicks in a data row of column 0. Because sorting is off, the grid row
		/// index matches the table row, whose AlarmObject cell holds the AlarmMessage passed to
		/// subscribers.
		/// </summary>
		private void mGrid_MouseUp(object sender, MouseEventArgs e)
		{
			DataGrid.HitTestInfo hitTest = mGrid.HitTest(e.X, e.Y);
			if (hitTest.Row < 0 || hitTest.Column != 0)//點打在非委託狀態欄位？
			{
				return;
			}
			//取得警示資訊
			AlarmMessage message = (AlarmMessage)mDtAlarm.DefaultView.Table.Rows[hitTest.Row]["AlarmObject"];
			if(alarmOrderHandler != null)
			{
				alarmOrderHandler(message);
			}
		}

		private void checkTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Switching Enabled off and on restarts the 5-second interval.
			checkTimer.Enabled = false;
			checkTimer.Enabled = true;
		}

		/// <summary>
		/// Reads the shared Colors values and must run after dgts exists, because it styles that
		/// table style too. ChangeDisplayColors reapplies it after a color change.
		/// </summary>
		private void SetupColors()
		{
			mGrid.AlternatingBackColor = Colors.RowEvenBack;
			mGrid.BackColor = Colors.RowOddBack;
			mGrid.BackgroundColor = Colors.RowOddBack;
			mGrid.HeaderForeColor = Colors.TitleFore;
			mGrid.LinkColor = Color.Black;
			mGrid.ForeColor = Color.Black;
			mGrid.GridLineColor = Color.Black;
			mGrid.HeaderBackColor = Colors.TitleBack;
			mGrid.CaptionBackColor = Colors.ControlTitleLabelBack;
			mGrid.CaptionForeColor = Colors.ControlTitleLabelFore;
			mGrid.SelectionBackColor = Color.Blue;
			mGrid.SelectionForeColor = Color.Black;
			dgts.HeaderBackColor = Colors.TitleBack;
			dgts.HeaderForeColor = Colors.TitleFore;
			dgts.GridLineColor = Colors.ControlBack;
		}

		public void ChangeDisplayColors()
		{
			SetupColors();
		}

		/// <summary>
		/// Only stores the value, and nothing else in AlarmGrid reads it.
		/// </summary>
		public DisplayStyles DisplayStyle
		{
			get
			{
				return mDisplayStyle;
			}
			set
			{
				mDisplayStyle = value;
			}
		}
	}

	#endregion
}
