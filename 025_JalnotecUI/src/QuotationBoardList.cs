/*
 * Builds a quote board panel: a title strip at the top holding a label and two drop-downs, and a
 * QuotationBoardControl filling the rest. The favorites drop-down lists the table names of a
 * DataSet, either read from UserChooseList.xml or passed in. The market drop-down lists MarketItem
 * entries from FutureMarkets. Picking an entry sets the board control's type, index and Hot
 * values, then raises StockList_SelectedValueChangedEvent or MarketList_SelectedValueChangedEvent;
 * for markets it also passes a row filter string. Events raised by the board control are re-raised
 * on this control. Each constructor sets the DataSet before CreateQuotationTitle runs and before
 * the board is created.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Jalnotec.Stocks;
using Jalnotec.Common;


namespace Jalnotec.UI
{
	public class QuotationBoardList : System.Windows.Forms.UserControl
	{
		//--------------------------------------
		private Panel panel_title;
		/// <summary>
		/// Public so owners can reach the inner board directly; each constructor creates it after
		/// the title strip and docks it into panel_list.
		/// </summary>
		public QuotationBoardControl qbc;
		/// <summary>
		/// Each table is one favorites list; its TableName becomes a drop-down entry, and table 0
		/// gives the initial title text.
		/// </summary>
		private DataSet dsUserChooseGood;
		private Panel panel_list;

		/// <summary>
		/// 必要的設計工具變數。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public event LoadCompleteHandler LoadCompleteEvent;
		/// <summary>
		/// Re-raises the board control's event with the original sender, so owners can subscribe
		/// here instead of on qbc. The null check skips the call when nobody listens; the handlers
		/// below follow the same pattern.
		/// </summary>
		private void qbc_LoadCompleteEvent(object sender)
		{
			if (LoadCompleteEvent != null)
				LoadCompleteEvent(sender);

		}
		
		public event LabelChooseHandler LabelChooseEvent;
		private void qbc_LabelChooseEvent(object sender, string Name)
		{
			if (LabelChooseEvent != null)
				LabelChooseEvent(sender, Name);
		}

		public event LabelChooseHandler OrderBoxEvent;
		private void qbc_OrderBoxEvent(object sender, string Name)
		{
			if (OrderBoxEvent != null)
				OrderBoxEvent(sender, Name);
		}

		public event UpdateAlarmHandler UpdateAlarmEvent;
		private void qbc_UpdateAlarmEvent(QuotationBoard qb)
		{
			if (UpdateAlarmEvent != null)
				UpdateAlarmEvent(qb);
		}

		public event ChangeFontSizeHandler ChangeFontEvent;
		private void qbc_ChangeFontEvent(float fontSize)
		{
			if (ChangeFontEvent != null)
				ChangeFontEvent(fontSize);
		}
		#region public change color 更改表頭上方顏色
		/// <summary>
		/// Reapplies the current Colors palette to the title label and both drop-downs, then asks
		/// the board to do the same. It needs CreateQuotationTitle to have run, since those
		/// controls are created there.
		/// </summary>
		public void SetupDisplayColor()
		{
			labQuotationTitle.BackColor = Colors.ControlTitleLabelBack;
			labQuotationTitle.ForeColor = Colors.ControlTitleLabelFore;

			cbQBCMarket.BackColor = Colors.ControlTitleComboBoxBack;
			cbQBCMarket.ForeColor = Colors.ControlTitleComboBoxFore;

			cbQuotationChoose.BackColor = Colors.ControlTitleComboBoxBack;
			cbQuotationChoose.ForeColor = Colors.ControlTitleComboBoxFore;
			qbc.ChangeDisplayColors();
		}
		#endregion
		/// <summary>
		/// These nested delegates type this control's own events; the subscriptions on qbc use
		/// QuotationBoardControl's own delegate types with matching signatures.
		/// </summary>
		public delegate void ChangeFontSizeHandler(float fontSize);
		public delegate void LabelChooseHandler(object sender, string Name);
		public delegate void LoadCompleteHandler(object sender);
		public delegate void MarketList_SelectedValueChangedHandler(QuotationBoardControl qbc, string str, bool Hot);
		public delegate void StockList_SelectedValueChangedHandler(object obj, int index);
		public delegate void UpdateAlarmHandler(QuotationBoard qb);

		public QuotationBoardList()
		{
			// 此為 Windows.Forms Form 設計工具支援所必須的呼叫。
			InitializeComponent();
			//--------------------------
			if (dsUserChooseGood == null)
			{
				dsUserChooseGood = new DataSet();
			}
			// Reads the favorites lists, schema included, from UserChooseList.xml relative to the
			// current directory; a missing or unreadable file throws out of the constructor.
			dsUserChooseGood.ReadXml("UserChooseList.xml", XmlReadMode.ReadSchema);
			// Must follow the load, because the title strip reads table 0 of the DataSet.
			CreateQuotationTitle();
			qbc = new QuotationBoardControl();
			qbc.UserDefineCount = 1000;
			qbc.LoadCompleteEvent += new QuotationBoardControl.LoadCompleteHandler(qbc_LoadCompleteEvent);
			qbc.LabelChooseEvent += new QuotationBoardControl.LabelChooseHandler(qbc_LabelChooseEvent);
			qbc.OrderBoxEvent += new QuotationBoardControl.LabelChooseHandler(qbc_OrderBoxEvent);
			qbc.UpdateAlarmEvent += new QuotationBoardControl.UpdateAlarmHandler(qbc_UpdateAlarmEvent);
			qbc.ChangeFontEvent += new QuotationBoardControl.ChangeFontSizeHandler(qbc_ChangeFontEvent);
			qbc.Dock = DockStyle.Fill;

			this.panel_list.Controls.Add(qbc);

		}


		/// <summary>
		/// Uses a DataSet and DataTable supplied by the caller instead of the XML file; Size is
		/// applied before panel_list.Size is read and handed to the board control.
		/// </summary>
		public QuotationBoardList(DataTable dt,Size size,DataSet ds)
		{
			// 此為 Windows.Forms Form 設計工具支援所必須的呼叫。
			InitializeComponent();
			//---------------------------
			this.Size = size;
			dsUserChooseGood = ds;
			CreateQuotationTitle();
			qbc = new QuotationBoardControl(dt,panel_list.Size);
			qbc.UserDefineCount = 1000;
			qbc.LoadCompleteEvent += new QuotationBoardControl.LoadCompleteHandler(qbc_LoadCompleteEvent);
			qbc.LabelChooseEvent += new QuotationBoardControl.LabelChooseHandler(qbc_LabelChooseEvent);
			qbc.OrderBoxEvent += new QuotationBoardControl.LabelChooseHandler(qbc_OrderBoxEvent);
			qbc.UpdateAlarmEvent += new QuotationBoardControl.UpdateAlarmHandler(qbc_UpdateAlarmEvent);
			qbc.ChangeFontEvent += new QuotationBoardControl.ChangeFontSizeHandler(qbc_ChangeFontEvent);
			qbc.Dock = DockStyle.Fill;
			this.panel_list.Controls.Add(qbc);

		}


		/// <summary>
		/// Builds the control in the same steps as the three-argument constructor.
		/// </summary>
		public QuotationBoardList(DataTable dt, Size size, DataSet ds,string MarketName)
		{
			// 此為 Windows.Forms Form 設計工具支援所必須的呼叫。
			InitializeComponent();
			//---------------------------
			this.Size = size;
			dsUserChooseGood = ds;
			CreateQuotationTitle();
			qbc = new QuotationBoardControl(dt, panel_list.Size);
			qbc.UserDefineCount = 1000;
			qbc.LoadCompleteEvent += new QuotationBoardControl.LoadCompleteHandler(qbc_LoadCompleteEvent);
			qbc.LabelChooseEvent += new QuotationBoardControl.LabelChooseHandler(qbc_LabelChooseEvent);
			qbc.OrderBoxEvent += new QuotationBoardControl.LabelChooseHandler(qbc_OrderBoxEvent);
			qbc.UpdateAlarmEvent += new QuotationBoardControl.UpdateAlarmHandler(qbc_UpdateAlarmEvent);
			qbc.ChangeFontEvent += new QuotationBoardControl.ChangeFontSizeHandler(qbc_ChangeFontEvent);
			qbc.Dock = DockStyle.Fill;
			this.panel_list.Controls.Add(qbc);

		}

		private Label labQuotationTitle;
		public ComboBox cbQuotationChoose;
		public ComboBox cbQBCMarket;
		/// <summary>
		/// Builds the title strip in panel_title: a label filling the space, with the favorites and
		/// market drop-downs docked to the right. It requires dsUserChooseGood to hold at least one
		/// table, because Tables[0] is read before the guarded loop.
		/// </summary>
		private void CreateQuotationTitle()
		{
			//==================================
			labQuotationTitle = new Label();
			labQuotationTitle.Name = "label";
			labQuotationTitle.BackColor = Colors.ControlTitleLabelBack;
			labQuotationTitle.Font = new Font("細明體", 10, FontStyle.Regular, GraphicsUnit.Point, (0x88));
			labQuotationTitle.TextAlign = ContentAlignment.TopLeft;
			labQuotationTitle.ForeColor = Colors.ControlTitleLabelFore;

			labQuotationTitle.Text = dsUserChooseGood.Tables[0].TableName;

			labQuotationTitle.Location = new Point(0, 0);
			labQuotationTitle.Dock = DockStyle.Fill;
			// cbQuotationChoose
			cbQuotationChoose = new ComboBox();
			cbQuotationChoose.Name = "combobox";
			cbQuotationChoose.Font = new Font("細明體", 10, FontStyle.Regular, GraphicsUnit.Point, (0x88));
			cbQuotationChoose.BackColor = Colors.ControlTitleComboBoxBack;
			cbQuotationChoose.ForeColor = Colors.ControlTitleComboBoxFore;
			cbQuotationChoose.Text = dsUserChooseGood.Tables[0].TableName;
			cbQuotationChoose.Width = 100;
			cbQuotationChoose.MaxDropDownItems = 50;
			cbQuotationChoose.Location = new Point(60, 0);
			cbQuotationChoose.Dock = DockStyle.Right;
			
			// Index 0 is this fixed entry, so table i appears at index i + 1; with tables A and B
			// the items are the fixed entry, then A, then B.
			string str = "自選商品";
			cbQuotationChoose.Items.Add(str);
			try
			{
				if (dsUserChooseGood != null)
				{
					// Every table in the data set is listed after the fixed entry.
					for (int i = 0; i < dsUserChooseGood.Tables.Count; i++)
					{
							cbQuotationChoose.Items.Add(dsUserChooseGood.Tables[i].TableName);
					}
				}
			}
			catch (Exception e)
			{
				EventLogs.WriteLine("CreateQuotationTitle() dsUserChooseGood Exception : " + e.ToString());
			}
			// Selecting index 0 before the handler is attached means building the strip raises no
			// selection event; the same order is used for cbQBCMarket.
			cbQuotationChoose.SelectedIndex = 0;
			cbQuotationChoose.SelectedValueChanged += new EventHandler(cbQuotationChoose_SelectedValueChanged);
			// cbQBCMarket

			cbQBCMarket = new ComboBox();
			cbQBCMarket.Name = "cbQBCMarket";
			cbQBCMarket.Font = new Font("細明體", 10, FontStyle.Regular, GraphicsUnit.Point, (0x88));
			cbQBCMarket.BackColor = Colors.ControlTitleComboBoxBack;
			cbQBCMarket.ForeColor = Colors.ControlTitleComboBoxFore;
			cbQBCMarket.Width = 180;
			cbQBCMarket.MaxDropDownItems = 50;
			cbQBCMarket.Location = new Point(90, 0);

			// Index 0 is the localized ByExchange heading; the change handler returns early when
			// it is selected.
			str = Common.LocalString.GetString("ByExchange");
			cbQBCMarket.Items.Add(str);
			for (int i = 0; i < FutureMarkets.Items.Count; i++)
			{
				MarketItem mItem = (MarketItem)FutureMarkets.Items[i];
				// Entries whose names contain these category texts are listed only when
				// EnabledTaiwanStockMarket is set. Every listed entry also needs a non-null ID
				// array whose first element is not empty.
				if (mItem.Name.Contains("上市分類") || mItem.Name.Contains("上櫃分類") || mItem.Name.Contains("加權指數"))
				{
					if (Common.AppSets.EnabledTaiwanStockMarket)
					{
						if (mItem.ID != null && mItem.ID[0] != "")
						{
							cbQBCMarket.Items.Add(FutureMarkets.Items[i]);
						}
					}
				}
				else
				{
				if (mItem.ID != null && mItem.ID[0] != "") {
					cbQBCMarket.Items.Add(FutureMarkets.Items[i]);
				}
			}
			}

			cbQBCMarket.Dock = DockStyle.Right;
			cbQBCMarket.SelectedIndex = 0;
			cbQBCMarket.SelectedValueChanged += new EventHandler(cbQBCMarket_SelectedValueChanged);

			// Height 22 overrides the 32 pixels set in InitializeComponent.
			panel_title.Name = "QuotationTitle";
			panel_title.Height = 22;


			panel_title.Location = new Point(0, 0);
			panel_title.Dock = DockStyle.Top;
			// The label is added first, so it is Controls[0] of panel_title; both change handlers
			// rely on this to update the title text.
			panel_title.Controls.Add(labQuotationTitle);
			panel_title.Controls.Add(cbQuotationChoose);
			panel_title.Controls.Add(cbQBCMarket);

			// Tag exposes the favorites drop-down to code that only holds the panel.
			panel_title.Tag = cbQuotationChoose;
		}

		public event StockList_SelectedValueChangedHandler StockList_SelectedValueChangedEvent;
		/// <summary>
		/// Copies the chosen text to the title label and points the board at favorites list
		/// SelectedIndex, where 0 is the fixed entry. It then passes the board and the index to
		/// subscribers. Any exception, including one thrown by a subscriber, is swallowed.
		/// </summary>
		private void cbQuotationChoose_SelectedValueChanged(object sender, EventArgs e)
		{
			ComboBox sObj = (ComboBox)sender;
			try
			{
				((Panel)sObj.Parent).Controls[0].Text = sObj.Text;
				qbc.type = UserDefine.QuotationBoardControl_memory.IndexbyType.FavoriteList;
				qbc.index = sObj.SelectedIndex;
				if (StockList_SelectedValueChangedEvent != null) 
				{
					StockList_SelectedValueChangedEvent(qbc, sObj.SelectedIndex);
				}


			}
			catch (NullReferenceException)
			{
				;
			}
			catch (Exception)
			{
				;
			}


		}

		public event MarketList_SelectedValueChangedHandler MarketList_SelectedValueChangedEvent;
		private void cbQBCMarket_SelectedValueChanged(object sender, EventArgs e)
		{
			ComboBox sObj = (ComboBox)sender;
			MarketItem mItem = null;
			string str = "";
			try
			{
				// The ByExchange heading is a string, not a MarketItem, so it is skipped before
				// the cast; a failed cast is logged and ends the handler.
				if (sObj.Text == Common.LocalString.GetString("ByExchange"))
					return;
				mItem = (MarketItem)sObj.SelectedItem;

			}
			catch (Exception excep)
			{
				EventLogs.WriteLine("cbQBCMarket_SelectedValueChanged(" + sObj.SelectedIndex + ") Exception : " + excep.ToString());
				return;
			}
			
			// Builds a row filter from the item's ID list; str stays empty when ID is null or
			// empty.
			if (mItem.ID != null && mItem.ID.Length > 0)
			{
				if (mItem.ID[0] == "ASIA")
				{
					// ASIA uses a fixed filter of OR-ed ExchangeID and CommodityID conditions
					// instead of the ID list.
					str = " (ExchangeID ='16s' and CommodityID='NKN'   and options='N' )  OR (ExchangeID ='16s' and CommodityID='NKNPM' and options='N')  OR (ExchangeID ='FFr' and CommodityID='18' and options='N')  OR (ExchangeID ='FFr' and CommodityID='19' and options='N')  OR (ExchangeID ='16z' and CommodityID='TWY' and settlementY='0' and settlementM='0' and options='N' and strikePrice='0')  OR (ExchangeID ='16s' and CommodityID='TWN' and options='N')  OR (ExchangeID ='16s' and CommodityID='TWNPM' and options='N')  OR (ExchangeID ='FFt' and CommodityID='HSI' and settlementY='0' and settlementM='0' and options='N' and strikePrice='0')  OR (ExchangeID ='FFu' and CommodityID='HSI' and options='N') ";
				}
				else if (mItem.ID[0] == "TIM" && mItem.Hot == true)
				{ // 只有TIM

					// Both TIM branches build the same text, so IDs {TIM, X} give "(ExchangeID
					// ='TIM' OR ExchangeID ='X') AND CommType=0"; Hot only changes what is passed
					// on below.
					str = "(ExchangeID ='" + mItem.ID[0] + "'";
					for (int i = 1; i < mItem.ID.Length; i++)
					{
						str += " OR ExchangeID ='" + mItem.ID[i] + "'";
					}
					str += ") AND CommType=0";
				}
				else if (mItem.ID[0] == "TIM" && mItem.Hot == false)
				{	// 只有TIM
					str = "(ExchangeID ='" + mItem.ID[0] + "'";
					for (int i = 1; i < mItem.ID.Length; i++)
					{
						str += " OR ExchangeID ='" + mItem.ID[i] + "'";
					}
					str += ") AND CommType=0";
				}
				else if (mItem.ID[0] == "STOCKFUTURE")
				{	// 個股期
					// Stock futures are chosen by CommType=1 and split on SettlementY: below 9
					// here, above 9 for STOCKFUTURESP, so a value of exactly 9 matches neither.
					str = " CommType=1 AND SettlementY < 9";
				}
				else if (mItem.ID[0] == "STOCKFUTURESP")
				{
					str = " CommType=1 AND SettlementY > 9";
				}
				else
				{
					// Other markets OR their IDs without parentheses, so {A, B} gives "ExchangeID
					// ='A' OR ExchangeID ='B'".
					str = "ExchangeID ='" + mItem.ID[0] + "'";
					for (int i = 1; i < mItem.ID.Length; i++)
					{
						str += " OR ExchangeID ='" + mItem.ID[i] + "'";
					}
				}

			}
			((Panel)sObj.Parent).Controls[0].Text = sObj.Text;
			// Board state is set before the event is raised, so subscribers find the market list
			// type, index and Hot flag already in qbc.
			qbc.type = UserDefine.QuotationBoardControl_memory.IndexbyType.MarketList;
			qbc.index = sObj.SelectedIndex;
			qbc.Hot = mItem.Hot;
			if (MarketList_SelectedValueChangedEvent != null)
			{
				MarketList_SelectedValueChangedEvent(qbc, str, mItem.Hot);

			}
		}

		
		/// <summary>
		/// The board is disposed in its own try so a failure there still lets the base disposal
		/// run; failures in the base disposal are logged and not rethrown.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			//==================================
			try
			{
			qbc.Dispose();
			}
			catch(Exception)
			{
			}
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
			catch (Exception e)
			{
				Common.EventLogs.WriteLine("Jalnotec.UI.QuotationBoardList.Dispose() : " + e.Message);
			}
		}

		#region 元件設計工具產生的程式碼
		/// <summary> 
		/// 此為設計工具支援所必須的方法 - 請勿使用程式編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.panel_title = new System.Windows.Forms.Panel();
			this.panel_list = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panel_title
			// 
			this.panel_title.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel_title.Location = new System.Drawing.Point(0, 0);
			this.panel_title.Name = "panel_title";
			this.panel_title.Size = new System.Drawing.Size(744, 32);
			this.panel_title.TabIndex = 0;
			// 
			// panel_list
			// 
			this.panel_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel_list.Location = new System.Drawing.Point(0, 32);
			this.panel_list.Name = "panel_list";
			this.panel_list.Size = new System.Drawing.Size(744, 256);
			this.panel_list.TabIndex = 1;
			// 
			// QuotationBoardList
			// 
			this.Controls.Add(this.panel_list);
			this.Controls.Add(this.panel_title);
			this.Name = "QuotationBoardList";
			this.Size = new System.Drawing.Size(744, 288);
			this.ResumeLayout(false);

		}
		#endregion
	};
}
