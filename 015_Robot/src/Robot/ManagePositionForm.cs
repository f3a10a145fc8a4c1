/*
 * Shows futures positions from an XML file in a read-only grid and keeps each row's live price and
 * profit current from the quote client. On load the data set is read from disk, or built empty; it
 * is then bound to the grid, totalled, and each row's contract is subscribed with the client.
 * Quotes for subscribed contract IDs are queued as they arrive. A 30-second timer drains the
 * queue, recomputes the matching rows and the totals, and closing the form writes the data set
 * back with its schema.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Threading;
using System.Data;
using System.Windows.Forms;
using Jalnotec.UI;
using Jalnotec.Stocks;
using Jalnotec.Client;
using Jalnotec.Common;

namespace Robot
{
	/// <summary>
	/// 顯示現在部位狀況畫面
	/// </summary>
	public class ManagePositionForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Relative path, so it is resolved against the process's current directory; both the load
		/// and the save on close use it.
		/// </summary>
		private string	mFileLocation	= @"Data\Position.xml";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		private InformationTableClient	mClient = null;	//定義INfoClient
		private System.Windows.Forms.DataGrid dataGridFutures;
		//TradeList:記錄所有交易過的商品 Key:Id, Value:在dataGridFture的索引
		private Hashtable					TradeList;
		/// <summary>
		/// Holds arriving QuotationBoard objects until the timer drains them in UpdateData, so
		/// arrival and grid updates are decoupled.
		/// </summary>
		private Queue						TempQueue;

		private System.Data.DataSet dsPosition;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyleFutures;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnFuturesBuyOrSell;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnFuturesDescription;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnFuturesLot;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnFuturesProfitAndLoss;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnAverageStrikePrice;
		private System.Windows.Forms.Button buttonRenew;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnFuturesPositionPrice;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnImmediatelyPrice;
		private System.Timers.Timer timerUpdate;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelPercent;
		private Jalnotec.UI.EventMessageBox EventBox;
		public ManagePositionForm( InformationTableClient client )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// TradeList keeps the first row index seen for each contract ID; a later row with the
			// same ID is not added, but it still gets updated because UpdateData selects rows by
			// ID.
			TradeList		= new Hashtable(100);	
			TempQueue		= new Queue(100);

			EventBox	= new Jalnotec.UI.EventMessageBox();
			mClient		= client;
			// Subscribed before the form loads, but the handler checks TradeList, which stays
			// empty until RegisterTrade runs, so earlier quotes are dropped.
			mClient.FutureDataArrivalEvent +=new InformationTableClient.FutureDataArrivalHandler(mClient_FutureDataArrivalEvent);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dataGridFutures = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyleFutures = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumnFuturesBuyOrSell = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnFuturesDescription = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnFuturesLot = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnFuturesPositionPrice = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnFuturesProfitAndLoss = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnAverageStrikePrice = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnImmediatelyPrice = new System.Windows.Forms.DataGridTextBoxColumn();
			this.buttonRenew = new System.Windows.Forms.Button();
			this.timerUpdate = new System.Timers.Timer();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.labelPercent = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGridFutures)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timerUpdate)).BeginInit();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridFutures
			// 
			this.dataGridFutures.AllowSorting = false;
			this.dataGridFutures.AlternatingBackColor = System.Drawing.Color.Lavender;
			this.dataGridFutures.BackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridFutures.BackgroundColor = System.Drawing.Color.LightGray;
			this.dataGridFutures.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGridFutures.CaptionBackColor = System.Drawing.Color.LightSteelBlue;
			this.dataGridFutures.CaptionForeColor = System.Drawing.Color.MidnightBlue;
			this.dataGridFutures.CaptionText = LocalString.GetString("部位資訊");
			this.dataGridFutures.DataMember = "";
			this.dataGridFutures.FlatMode = true;
			this.dataGridFutures.Font = new System.Drawing.Font("Tahoma", 8F);
			this.dataGridFutures.ForeColor = System.Drawing.Color.MidnightBlue;
			this.dataGridFutures.GridLineColor = System.Drawing.Color.Gainsboro;
			this.dataGridFutures.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dataGridFutures.HeaderBackColor = System.Drawing.Color.MidnightBlue;
			this.dataGridFutures.HeaderFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.dataGridFutures.HeaderForeColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridFutures.LinkColor = System.Drawing.Color.Teal;
			this.dataGridFutures.Location = new System.Drawing.Point(16, 40);
			this.dataGridFutures.Name = "dataGridFutures";
			this.dataGridFutures.ParentRowsBackColor = System.Drawing.Color.Gainsboro;
			this.dataGridFutures.ParentRowsForeColor = System.Drawing.Color.MidnightBlue;
			this.dataGridFutures.ReadOnly = true;
			this.dataGridFutures.SelectionBackColor = System.Drawing.Color.CadetBlue;
			this.dataGridFutures.SelectionForeColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridFutures.Size = new System.Drawing.Size(440, 248);
			this.dataGridFutures.TabIndex = 0;
			this.dataGridFutures.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																										this.dataGridTableStyleFutures});
			// 
			// dataGridTableStyleFutures
			// 
			this.dataGridTableStyleFutures.AllowSorting = false;
			this.dataGridTableStyleFutures.AlternatingBackColor = System.Drawing.Color.Lavender;
			this.dataGridTableStyleFutures.BackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyleFutures.DataGrid = this.dataGridFutures;
			this.dataGridTableStyleFutures.ForeColor = System.Drawing.Color.MidnightBlue;
			this.dataGridTableStyleFutures.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																														this.dataGridTextBoxColumnFuturesBuyOrSell,
																														this.dataGridTextBoxColumnFuturesDescription,
																														this.dataGridTextBoxColumnFuturesLot,
																														this.dataGridTextBoxColumnFuturesPositionPrice,
																														this.dataGridTextBoxColumnFuturesProfitAndLoss,
																														this.dataGridTextBoxColumnAverageStrikePrice,
																														this.dataGridTextBoxColumnImmediatelyPrice});
			this.dataGridTableStyleFutures.GridLineColor = System.Drawing.Color.Gainsboro;
			this.dataGridTableStyleFutures.HeaderBackColor = System.Drawing.Color.MidnightBlue;
			this.dataGridTableStyleFutures.HeaderForeColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyleFutures.LinkColor = System.Drawing.Color.Teal;
			this.dataGridTableStyleFutures.MappingName = "Futures";
			this.dataGridTableStyleFutures.SelectionBackColor = System.Drawing.Color.CadetBlue;
			this.dataGridTableStyleFutures.SelectionForeColor = System.Drawing.Color.WhiteSmoke;
			// 
			// dataGridTextBoxColumnFuturesBuyOrSell
			// 
			this.dataGridTextBoxColumnFuturesBuyOrSell.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dataGridTextBoxColumnFuturesBuyOrSell.Format = "";
			this.dataGridTextBoxColumnFuturesBuyOrSell.FormatInfo = null;
			this.dataGridTextBoxColumnFuturesBuyOrSell.HeaderText = LocalString.GetString("買賣別");
			this.dataGridTextBoxColumnFuturesBuyOrSell.MappingName =  LocalString.GetString("BuyOrSell");
			this.dataGridTextBoxColumnFuturesBuyOrSell.NullText = "";
			this.dataGridTextBoxColumnFuturesBuyOrSell.Width = 40;
			// 
			// dataGridTextBoxColumnFuturesDescription
			// 
			this.dataGridTextBoxColumnFuturesDescription.Format = "";
			this.dataGridTextBoxColumnFuturesDescription.FormatInfo = null;
			this.dataGridTextBoxColumnFuturesDescription.HeaderText = LocalString.GetString("商品描述");
			this.dataGridTextBoxColumnFuturesDescription.MappingName =  LocalString.GetString("Description");
			this.dataGridTextBoxColumnFuturesDescription.NullText = "";
			this.dataGridTextBoxColumnFuturesDescription.Width = 101;
			// 
			// dataGridTextBoxColumnFuturesLot
			// 
			this.dataGridTextBoxColumnFuturesLot.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.dataGridTextBoxColumnFuturesLot.Format = "";
			this.dataGridTextBoxColumnFuturesLot.FormatInfo = null;
			this.dataGridTextBoxColumnFuturesLot.HeaderText = LocalString.GetString("口數");
			this.dataGridTextBoxColumnFuturesLot.MappingName = "Lot";
			this.dataGridTextBoxColumnFuturesLot.NullText = "";
			this.dataGridTextBoxColumnFuturesLot.Width = 40;
			// 
			// dataGridTextBoxColumnFuturesPositionPrice
			// 
			this.dataGridTextBoxColumnFuturesPositionPrice.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.dataGridTextBoxColumnFuturesPositionPrice.Format = "";
			this.dataGridTextBoxColumnFuturesPositionPrice.FormatInfo = null;
			this.dataGridTextBoxColumnFuturesPositionPrice.HeaderText =  LocalString.GetString("現值");
			this.dataGridTextBoxColumnFuturesPositionPrice.MappingName = "PositionPrice";
			this.dataGridTextBoxColumnFuturesPositionPrice.NullText = "";
			this.dataGridTextBoxColumnFuturesPositionPrice.Width = 60;
			// 
			// dataGridTextBoxColumnFuturesProfitAndLoss
			// 
			this.dataGridTextBoxColumnFuturesProfitAndLoss.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.dataGridTextBoxColumnFuturesProfitAndLoss.Format = "";
			this.dataGridTextBoxColumnFuturesProfitAndLoss.FormatInfo = null;
			this.dataGridTextBoxColumnFuturesProfitAndLoss.HeaderText =  LocalString.GetString("損益");
			this.dataGridTextBoxColumnFuturesProfitAndLoss.MappingName = "ProfitAndLoss";
			this.dataGridTextBoxColumnFuturesProfitAndLoss.NullText = "";
			this.dataGridTextBoxColumnFuturesProfitAndLoss.Width = 60;
			// 
			// dataGridTextBoxColumnAverageStrikePrice
			// 
			this.dataGridTextBoxColumnAverageStrikePrice.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.dataGridTextBoxColumnAverageStrikePrice.Format = "";
			this.dataGridTextBoxColumnAverageStrikePrice.FormatInfo = null;
			this.dataGridTextBoxColumnAverageStrikePrice.HeaderText = LocalString.GetString("平均成本");
			this.dataGridTextBoxColumnAverageStrikePrice.MappingName = "AverageStrikePrice";
			this.dataGridTextBoxColumnAverageStrikePrice.NullText = "";
			this.dataGridTextBoxColumnAverageStrikePrice.Width = 50;
			// 
			// dataGridTextBoxColumnImmediatelyPrice
			// 
			this.dataGridTextBoxColumnImmediatelyPrice.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.dataGridTextBoxColumnImmediatelyPrice.Format = "";
			this.dataGridTextBoxColumnImmediatelyPrice.FormatInfo = null;
			this.dataGridTextBoxColumnImmediatelyPrice.HeaderText = LocalString.GetString("即時價");
			this.dataGridTextBoxColumnImmediatelyPrice.MappingName = "ImmediatelyPrice";
			this.dataGridTextBoxColumnImmediatelyPrice.NullText = "";
			this.dataGridTextBoxColumnImmediatelyPrice.Width = 50;
			// 
			// buttonRenew
			// 
			this.buttonRenew.Location = new System.Drawing.Point(400, 8);
			this.buttonRenew.Name = "buttonRenew";
			this.buttonRenew.Size = new System.Drawing.Size(64, 24);
			this.buttonRenew.TabIndex = 1;
			this.buttonRenew.Text = LocalString.GetString("更新");
			// 
			// timerUpdate
			// 
			this.timerUpdate.Enabled = true;
			this.timerUpdate.Interval = 30000;
			this.timerUpdate.SynchronizingObject = this;
			this.timerUpdate.Elapsed += new System.Timers.ElapsedEventHandler(this.timerUpdate_Elapsed);
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.labelPercent);
			this.panelBottom.Controls.Add(this.label3);
			this.panelBottom.Controls.Add(this.label2);
			this.panelBottom.Controls.Add(this.label1);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 309);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(464, 32);
			this.panelBottom.TabIndex = 2;
			// 
			// labelPercent
			// 
			this.labelPercent.Dock = System.Windows.Forms.DockStyle.Left;
			this.labelPercent.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.labelPercent.Location = new System.Drawing.Point(328, 0);
			this.labelPercent.Name = "labelPercent";
			this.labelPercent.Size = new System.Drawing.Size(136, 32);
			this.labelPercent.TabIndex = 3;
			this.labelPercent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Dock = System.Windows.Forms.DockStyle.Left;
			this.label3.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.label3.Location = new System.Drawing.Point(240, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 32);
			this.label3.TabIndex = 2;
			this.label3.Text = LocalString.GetString("損益比：");
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Left;
			this.label2.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.label2.Location = new System.Drawing.Point(96, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(144, 32);
			this.label2.TabIndex = 1;
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Left;
			this.label1.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = LocalString.GetString("總損益：");
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ManagePositionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(464, 341);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.buttonRenew);
			this.Controls.Add(this.dataGridFutures);
			this.Name = "ManagePositionForm";
			this.Text = LocalString.GetString("部位管理");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ManagePositionForm_Closing);
			this.Load += new System.EventHandler(this.ManagePositionForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridFutures)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timerUpdate)).EndInit();
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Order matters: dsPosition must exist before it is bound and totalled, and subscription
		/// comes last so that TradeList reflects the loaded rows.
		/// </summary>
		private void ManagePositionForm_Load(object sender, System.EventArgs e)
		{
			this.ReadDataBase();
			this.FormatDataGrid();
			this.ComputTotalInformation();
			this.RegisterTrade();
		}

		private void ReadDataBase()
		{
			//讀入已在資料庫中記錄的交易
			dsPosition = new DataSet("Position");
			
			// A missing file and an unreadable file both end with the same empty Futures and
			// Alarms tables, so later code can always index Tables["Futures"].
			if (System.IO.File.Exists(mFileLocation))
			{
				try
				{
					dsPosition.ReadXml(mFileLocation, XmlReadMode.Auto);
				}
				catch(System.Exception)
				{
					CreateNewFutureTable();
				}
			}
			else
			{
				CreateNewFutureTable();
			}
		}

		/// <summary>
		/// The column types must match the casts in UpdateData and ComputTotalInformation: Lot,
		/// PositionPrice and ProfitAndLoss are unboxed as int, and AverageStrikePrice as float.
		/// </summary>
		private void CreateNewFutureTable()
		{
			DataTable TableFutures				= new DataTable("Futures");
			TableFutures.Columns.Add("ID",					System.Type.GetType("System.String"));
			TableFutures.Columns.Add("ExchangeID",			System.Type.GetType("System.String"));
			TableFutures.Columns.Add("CommodityID",			System.Type.GetType("System.String"));
			TableFutures.Columns.Add("Options",				System.Type.GetType("System.String"));
			TableFutures.Columns.Add("SettlementY",			System.Type.GetType("System.String"));
			TableFutures.Columns.Add("SettlementM",			System.Type.GetType("System.String"));
			TableFutures.Columns.Add("StrikePrice",			System.Type.GetType("System.String"));
			TableFutures.Columns.Add("BuyOrSell",			System.Type.GetType("System.String"));
			TableFutures.Columns.Add("Description",			System.Type.GetType("System.String"));
			TableFutures.Columns.Add("Lot",					System.Type.GetType("System.Int32"));
			TableFutures.Columns.Add("PositionPrice",		System.Type.GetType("System.Int32"));
			TableFutures.Columns.Add("ProfitAndLoss",		System.Type.GetType("System.Int32"));
			TableFutures.Columns.Add("AverageStrikePrice",	System.Type.GetType("System.Single"));
			TableFutures.Columns.Add("ImmediatelyPrice",	System.Type.GetType("System.Single"));
			dsPosition.Tables.Add(TableFutures);
			
			DataTable TableAlarms				= new DataTable("Alarms");
			TableAlarms.Columns.Add("Kind",		System.Type.GetType("System.String"));			
			dsPosition.Tables.Add(TableAlarms);			
		}

		private void FormatDataGrid()
		{
			dataGridFutures.DataSource	= dsPosition.Tables["Futures"];
		}

		/// <summary>
		/// 將須更新的行情註冊到mClient中
		/// </summary>
		private void RegisterTrade()
		{
			// Clearing first lets this be run again without duplicate keys.
			TradeList.Clear();
			//將資料庫中所紀錄的交易，向mClient訂閱行情，並記錄到TradeList
			foreach (DataTable	dt in	dsPosition.Tables)
			{
				for(int i=0; i<dt.Rows.Count; i++)
				{
					DataRow		DataRowTemp	= dt.Rows[i];

					// Builds a future key from the row's six identifying columns; its GetID value
					// is what TradeList and the ID column are matched on.
					QuotationBoard qbTemp	= new QuotationBoard();
					qbTemp.AddFutureKey(	DataRowTemp["ExchangeID"].ToString(),
						DataRowTemp["CommodityID"].ToString(),
						DataRowTemp["Options"].ToString(),
						DataRowTemp["SettlementY"].ToString(),
						DataRowTemp["SettlementM"].ToString(),
						DataRowTemp["StrikePrice"].ToString()
						);

					// Each row's contract is queued with the client; SendFutureKey and
					// ReLoadFuture then run once per table after its rows are processed.
					this.mClient.OrderFuture(qbTemp.fKey);

					if(!this.TradeList.Contains(qbTemp.fKey.GetID()))
					{
						this.TradeList.Add(qbTemp.fKey.GetID(), i);						
					}
				}
				//註冊交易
				this.mClient.SendFutureKey();
				
				//更新一次table
				this.mClient.ReLoadFuture();
			}

		}

		/// <summary>
		/// Written with the schema so the Int32 and Single column types come back on the next
		/// ReadXml, which the unboxing casts depend on.
		/// </summary>
		private void ManagePositionForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.dsPosition.WriteXml(mFileLocation, XmlWriteMode.WriteSchema);
		}
		
		/// <summary>
		/// 收到行情時，若為TradeList中對應的交易，便加入到TempQueue
		/// </summary>
		/// <param name="type"></param>
		/// <param name="qb"></param>
		private void mClient_FutureDataArrivalEvent(InformationTableClient.DataTypes type, QuotationBoard	qb)
		{
			//若TradeList中有資料才加入到TempQueue
			if (this.TradeList.Contains(qb.fKey.GetID()))
			{				
				// Only queues the board; no row is touched here, and the queue is read later on
				// the timer's thread.
				this.TempQueue.Enqueue(qb);
			}
		}


		/// <summary>
		/// 取得行情後，開始更新dataGridFutures數個欄位
		/// </summary>
		private void UpdateData()
		{
			// An empty queue returns at once and leaves the timer running.
			if (TempQueue.Count<=0)		
				 return;

			// The timer is stopped while the queue drains so that no further Elapsed call starts
			// mid-update; it is turned back on at the end.
			timerUpdate.Enabled	= false;
			this.dataGridFutures.SuspendLayout();
			
			while(TempQueue.Count>0)
			{
				QuotationBoard	qb	= (QuotationBoard) TempQueue.Dequeue();

				// Rows are found by the ID column. The quote is only escaped by doubling single
				// quotes so that it stays one literal in the Select filter.
				if (this.TradeList.Contains(qb.fKey.GetID()))
				{					
					//由交易商品決定搜尋那個DataTable
					DataRow[] DataRowTemp= dsPosition.Tables["Futures"].Select("ID = '" + qb.fKey.GetID().Replace("'", "''") + "'");		

					// Worked example with FillPrice 100, Lot 2 and AverageStrikePrice 95:
					// PositionPrice is 100*2*50 = 10000. A buy row gets 10000 - 95*2*50 = 500, and
					// a sell row gets 9500 - 10000 = -500. Rows whose BuyOrSell matches neither
					// localized string are left unchanged.
					foreach (DataRow dr in DataRowTemp)
					{
						//如果是買單
						if (dr["BuyOrSell"].ToString() == LocalString.GetString("買進"))
						{					
							//更新現價
							dr["ImmediatelyPrice"]	= qb.FillPrice;
							//部位現值 = 即時價 * 口數 * 50
							dr["PositionPrice"]		= (int) (qb.FillPrice * (int)dr["Lot"] * 50);
							//損益 = 部位現值 - 平均成本型態 * 口數 * 50
							dr["ProfitAndLoss"]		= (int) dr["PositionPrice"] - (int)((float)dr["AverageStrikePrice"]*(int)dr["Lot"]*50);
						}
						else if(dr["BuyOrSell"].ToString() == LocalString.GetString("賣出"))
						{
							//更新現價
							dr["ImmediatelyPrice"]	= qb.FillPrice;
							//部位現值 = 即時價 * 口數 * 50
							dr["PositionPrice"]		= (int)(qb.FillPrice * (int)dr["Lot"] * 50);
							//損益 = 平均成本型態 * 口數 * 50 - 部位現值
							dr["ProfitAndLoss"]		= (int)((float)dr["AverageStrikePrice"]*(int)dr["Lot"]*50) - (int)dr["PositionPrice"];
						}
					}
					// Commits the edited rows, so the table no longer carries them as pending
					// changes.
					dsPosition.Tables["Futures"].AcceptChanges();
				}
			}
			this.ComputTotalInformation();
			dataGridFutures.ResumeLayout();
			timerUpdate.Enabled = true;
		}
		/// <summary>
		/// 計算總損益
		/// </summary>
		private void  ComputTotalInformation()
		{
			// TotalPositionPrice sums cost (Lot * AverageStrikePrice * 50) and TotalNowPrice sums
			// ProfitAndLoss. For example, cost 9500 and profit -600 give per = -0.063, shown as a
			// percentage.
			int TotalPositionPrice		= 0;
			int TotalNowPrice			= 0;

			foreach(DataRow dr in this.dsPosition.Tables["Futures"].Rows)
			{
				TotalPositionPrice		+= (int)( (int)dr["Lot"] * (float)dr["AverageStrikePrice"] * 50);
				TotalNowPrice			+= (int)dr["ProfitAndLoss"];
			}
			if (TotalNowPrice > 0)
			{
				// Profit is drawn in red and loss in green.
				this.label2.ForeColor		= Color.Red;
			}
			else if (TotalNowPrice < 0)
			{
				this.label2.ForeColor		= Color.Green;
			}
			else
			{
				this.label2.ForeColor		= Color.Black;
			}
			// With no rows both totals are 0, so per is NaN. Neither comparison is then true, the
			// label turns black and no alert is raised.
			float per=(float)TotalNowPrice/(float)TotalPositionPrice;
			if (per > 0)
			{
				this.labelPercent.ForeColor=Color.Red;
			}
			else if (per < 0)
			{
				this.labelPercent.ForeColor = Color.Green;
			}
			else
			{
				this.labelPercent.ForeColor	= Color.Black;
			}
			this.label2.Text		= TotalNowPrice.ToString("N0");
			this.labelPercent.Text	= per.ToString("P");
			// Any ratio below -1% raises a new notification box on every call, so it repeats on
			// each timer pass while the loss stays under that level.
			if (per < -0.01f)
			{
				this.EventBox	= new Jalnotec.UI.EventMessageBox();
				EventBox.Notify("警訊：", per.ToString(), 0);	
			}
		}

		
		/// <summary>
		/// SynchronizingObject is this form, so Elapsed is marshalled to the UI thread and the grid
		/// and labels can be touched directly.
		/// </summary>
		private void timerUpdate_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			try
			{
				this.UpdateData();
			}
			catch(System.Exception)
			{
				// An exception can leave the timer disabled from UpdateData; re-enabling it here
				// keeps periodic updates going.
				this.timerUpdate.Enabled	= true;
			}
		}
	}

}
