/*
 * Shows a live option quote grid: call columns on the left, put columns on the right, and a middle
 * column with one row per settlement month, all for one product and one strike price. The
 * constructor builds the layout and colours, then registers the contracts to show with the
 * InformationTableClient and records them in oldList. Boards pushed by the client go through the
 * data-arrival handler, which accepts only IDs in oldList, into SetInformation. SetInformation
 * finds the row whose month label matches and writes prices, colours and break-even points.
 * Changed cells flash through two ticks of a timer, and a click on a bid or ask cell raises
 * LabelChooseEvent with a cloned board and a side. The two combo boxes clear this state and
 * rebuild the grid for another product or strike.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Jalnotec.Client;
using Jalnotec.Stocks;
using Jalnotec.Messages;
using Jalnotec.Common;

namespace Jalnotec.UI
{
	/// <summary>
	/// A UserControl whose grid is 40 rows of label cells spread over fifteen column panels: seven
	/// call columns, a month column and seven put columns. Row i of every column belongs to the
	/// same settlement month.
	/// </summary>
	public class OptionPriceBoardByPrice : System.Windows.Forms.UserControl ,IGrid
	{
		/// <summary>
		/// Signature used for LabelChooseEvent; Grid_Click passes a cloned QuotationBoard as the
		/// sender and "B" or "S" as the second argument.
		/// </summary>
		public delegate void LabelChooseHandler(object sender ,string Name);
		public delegate void ChangeGraphHandler(QuotationBoard sender);
		/// <summary>
		/// Raised only from Grid_Click, and only when the clicked cell holds a board and the chosen
		/// price differs from that board's CommodityNullValue.
		/// </summary>
		public event LabelChooseHandler LabelChooseEvent;
		public event ChangeGraphHandler ChangeGraphEvent;
		#region 取得STOCK[控制顏色]的屬性、相關字型
		/// <summary>
		/// titleFont is used for every header label and contentFont for every grid cell.
		/// </summary>
		private Font titleFont = new System.Drawing.Font("新細明體", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
		private Font contentFont = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
		private Font numberFont = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
		/// <summary>
		/// These initial values do not survive to painting, because InitializeControl sets the
		/// Default style and calls ChangeColor before any label is coloured.
		/// </summary>
		private System.Drawing.Color colorDown = System.Drawing.Color.Green;
		private System.Drawing.Color colorUp = System.Drawing.Color.Red;
		private System.Drawing.Color colorEqual = System.Drawing.Color.Black;
		private System.Drawing.Color colorContent = System.Drawing.Color.Black;
		private System.Drawing.Color colorLimitUpFont = System.Drawing.Color.White;
		private System.Drawing.Color colorLimitDownFont = System.Drawing.Color.White;
		private System.Drawing.Color colorLimitUpBackGround = System.Drawing.Color.Red;
		private System.Drawing.Color colorLimitDownBackGround = System.Drawing.Color.Green;
		/// <summary>
		/// The header, row and effect colours from here on have no initializer; ChangeColor fills
		/// them from Colors and SetupColors copies them onto the controls.
		/// </summary>
		private System.Drawing.Color titleBuyForeColor;
		private System.Drawing.Color titleBuyBackColor;
		private System.Drawing.Color titleSellForeColor;
		private System.Drawing.Color titleSellBackColor;
		private System.Drawing.Color titleDescribeForeColor;
		private System.Drawing.Color titleDescribeBackColor;
		private System.Drawing.Color headBuyForeColor;
		private System.Drawing.Color headBuyBackColor;
		private System.Drawing.Color headSellForeColor;
		private System.Drawing.Color headSellBackColor;
		private System.Drawing.Color headDescribeForeColor;
		private System.Drawing.Color headDescribeBackColor;
		private System.Drawing.Color borderColor;
		/// <summary>
		/// The odd and even names count rows from one: indexes 0, 2, 4 and so on get the odd
		/// colours in SetupColors and in the month-label loops.
		/// </summary>
		private System.Drawing.Color oddDescribeBackColor;
		private System.Drawing.Color oddDescribeForeColor;
		private System.Drawing.Color evenDescribeBackColor;
		private System.Drawing.Color evenDescribeForeColor;
		private System.Drawing.Color oddBuyForeColor;
		private System.Drawing.Color oddBuyBackColor;
		private System.Drawing.Color evenBuyForeColor;
		private System.Drawing.Color evenBuyBackColor;
		private System.Drawing.Color oddSellForeColor;
		private System.Drawing.Color oddSellBackColor;
		private System.Drawing.Color evenSellForeColor;
		private System.Drawing.Color evenSellBackColor;
		/// <summary>
		/// Highlight pair applied by Grid_MouseEnter while the pointer is over a bid or ask cell.
		/// </summary>
		private System.Drawing.Color colorChoosed = System.Drawing.Color.Yellow;
		private System.Drawing.Color mBackColor;
		private System.Drawing.Color colorChoosedFont = System.Drawing.Color.Black;
		private System.Drawing.Color colorSplitter;
		/// <summary>
		/// Flash colours: stage 1 is applied by CheckLabelChange when a cell's text changes, stage
		/// 2 by the next timer tick, and the tick after that restores the colours saved in the
		/// cell's Tag.
		/// </summary>
		private System.Drawing.Color colorEffectText1;
		private System.Drawing.Color colorEffectBack1;
		private System.Drawing.Color colorEffectText2;
		private System.Drawing.Color colorEffectBack2;
		private System.Drawing.Color ControlTitleFore;
		private System.Drawing.Color ControlTitleBack;
		private System.Drawing.Color ControlTitleLabelFore;
		private System.Drawing.Color ControlTitleLabelBack;
		private System.Drawing.Color ControlTitleComboBoxFore;
		private System.Drawing.Color ControlTitleComboBoxBack;
		#endregion

		#region 取得STOCK[控制項]高度的屬性、列高、Border、標題高
		/// <summary>
		/// Number of rows allocated per column. Every label array and the SetupColors loop use this
		/// length, so no more than 40 months can be given a row.
		/// </summary>
		private int mUserDefineCount = 40;
		/// <summary>
		/// Row pitch is mRowHeight + BorderWidth = 17 pixels, so row i sits at y = i*17, e.g. row 3
		/// at 51.
		/// </summary>
		private int mRowHeight = 15;
		private int mTitleHeight = 20;
		/// <summary>
		/// Overwritten in InitializeControl from the positions of the title panels; with the
		/// current heights it becomes 68.
		/// </summary>
		private int mColumnTop = 62;
		/// <summary>
		/// Height given to every column panel; with a 17-pixel pitch, rows from index 27 on (27*17
		/// = 459) begin below this height.
		/// </summary>
		private int mColumnHeight = 450;
		/// <summary>
		/// Gap between stacked panels and between the call, month and put column groups.
		/// </summary>
		private int BorderWidth = 2;
		#endregion

		/// <summary>
		/// Replaced by the caller's table in the constructor. The code reads ExchangeID,
		/// CommodityID, Options, SettlementY, SettlementM, StrikePrice and Org_FutureName from its
		/// rows.
		/// </summary>
		private DataTable dtOptions = new DataTable("Options");
		private InformationTableClient InfoClient;
		/// <summary>
		/// Map from fKey.GetID() to the latest QuotationBoard for each contract on screen. The
		/// arrival handler drops boards whose ID is not a key here, so this map also decides which
		/// updates reach the grid.
		/// </summary>
		private Hashtable oldList=new Hashtable(50);
		/// <summary>
		/// Month keys shown in the month column, in display order; entry i labels row i. Each key
		/// is the settlement year followed by a two-digit month.
		/// </summary>
		private ArrayList alistStrikePrice=new ArrayList(20);
		/// <summary>
		/// Drives the two-stage flash carried out in GoBackLabelEffect.
		/// </summary>
		private System.Timers.Timer timerLabelEffect;
		/// <summary>
		/// labelEffectList holds cells in flash stage 1, waiting for the next tick;
		/// labelEffectList2 holds cells in stage 2, waiting to be restored. Both are locked through
		/// SyncRoot when they are changed.
		/// </summary>
		private ArrayList labelEffectList=new ArrayList();
		private ArrayList labelEffectList2=new ArrayList();
		private System.Windows.Forms.Label labQuotationTitle;
		private System.Windows.Forms.ComboBox cbStrikeChoose;
		private System.Windows.Forms.ComboBox cbQuotationChoose;
		private System.Windows.Forms.Panel pQuotationTitle;
		/// <summary>
		/// Only DisplayStyles.Default has colours assigned in ChangeColor.
		/// </summary>
		private Jalnotec.UI.DisplayStyles mDisplayStyle;
		private HScrollBar hsBar = new HScrollBar();
		private VScrollBar vsBar = new VScrollBar();
		private System.Windows.Forms.Panel panelBuyBailBuyPrice;
		private System.Windows.Forms.Panel panelBuyBailSalePrice;
		private System.Windows.Forms.Panel panelBuyFillPrice;
		private System.Windows.Forms.Panel panelBuyUpDownPrice;
		private System.Windows.Forms.Panel panelBuyFillAmount;
		private System.Windows.Forms.Panel panelBuyFillAllAmount;
		private System.Windows.Forms.Panel panelBuyProfitLossPoint;
		private System.Windows.Forms.Panel panelName;
		private System.Windows.Forms.Panel panelSellBailBuyPrice;
		private System.Windows.Forms.Panel panelSellBailSalePrice;
		private System.Windows.Forms.Panel panelSellFillPrice;
		private System.Windows.Forms.Panel panelSellUpDownPrice;
		private System.Windows.Forms.Panel panelSellFillAmount;
		private System.Windows.Forms.Panel panelSellFillAllAmount;
		private System.Windows.Forms.Panel panelSellProfitLossPoint;
		private System.Windows.Forms.Panel panelTitle;
		private System.Windows.Forms.Panel panelTitleDescribe;
		private System.Windows.Forms.Label titleBuyBailBuyPrice;
		private System.Windows.Forms.Label titleBuyBailSalePrice;
		private System.Windows.Forms.Label titleBuyFillPrice;
		private System.Windows.Forms.Label titleBuyUpDownPrice;
		private System.Windows.Forms.Label titleBuyFillAmount;
		private System.Windows.Forms.Label titleBuyFillAllAmount;
		private System.Windows.Forms.Label titleBuyProfitLossPoint;
		private System.Windows.Forms.Label titleName;
		private System.Windows.Forms.Label titleSellBailBuyPrice;
		private System.Windows.Forms.Label titleSellBailSalePrice;
		private System.Windows.Forms.Label titleSellFillPrice;
		private System.Windows.Forms.Label titleSellUpDownPrice;
		private System.Windows.Forms.Label titleSellFillAmount;
		private System.Windows.Forms.Label titleSellFillAllAmount;
		private System.Windows.Forms.Label titleSellProfitLossPoint;
		private System.Windows.Forms.Label titleBuy;
		private System.Windows.Forms.Label titleSell;
		private System.Windows.Forms.Label titleDescribe;
		/// <summary>
		/// Parallel arrays of mUserDefineCount labels, one array per column; element i of each
		/// belongs to row i. Each label's Tag holds a LabelColorQuotation with its resting colours
		/// and, for the bid and ask cells, the board it displays.
		/// </summary>
		private System.Windows.Forms.Label[] labBuyBailBuyPrice;
		private System.Windows.Forms.Label[] labBuyBailSalePrice;
		private System.Windows.Forms.Label[] labBuyFillPrice;
		private System.Windows.Forms.Label[] labBuyUpDownPrice;
		private System.Windows.Forms.Label[] labBuyFillAmount;
		private System.Windows.Forms.Label[] labBuyFillAllAmount;
		private System.Windows.Forms.Label[] labBuyProfitLossPoint;
		private System.Windows.Forms.Label[] labName;
		private System.Windows.Forms.Label[] labSellBailBuyPrice;
		private System.Windows.Forms.Label[] labSellBailSalePrice;
		private System.Windows.Forms.Label[] labSellFillPrice;
		private System.Windows.Forms.Label[] labSellUpDownPrice;
		private System.Windows.Forms.Label[] labSellFillAmount;
		private System.Windows.Forms.Label[] labSellFillAllAmount;
		private System.Windows.Forms.Label[] labSellProfitLossPoint;
		/// <summary>
		/// Created with components as its container, which is disposed in Dispose.
		/// </summary>
		private System.Windows.Forms.ToolTip tTip;
		/// <summary> 
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.Container components = null;		
		/// <summary>
		/// Order matters here. dtOptions must be set before InitializeControl because
		/// CreateQuotationTitle reads it. InitializeControl must finish before InitializeNetwork,
		/// which writes into labName and into the label Tags that SetupColors creates.
		/// </summary>
		public OptionPriceBoardByPrice(InformationTableClient client ,DataTable datatableOptions)
		{
			InfoClient=client;
			// Both subscriptions are removed again in Dispose, so the client does not keep calling
			// into a disposed control.
			InfoClient.FutureDataArrivalEvent+=new InformationTableClient.FutureDataArrivalHandler(InfoClient_FutureDataArrivalEvent);
			InfoClient.FutureConnectSuccessEvent+=new InformationTableClient.FutureConnectSuccessHandler(InfoClient_FutureConnectSuccessEvent);
			//
			// WinForm 設計工具支援的必要項
			//
			InitializeComponent();
			// The reference is stored directly, so the caller's table and this control share one
			// DataTable.
			dtOptions=datatableOptions;
			tTip = new ToolTip(components);
			InitializeControl();
			InitializeNetwork();
		}
		/// <summary>
		/// Loads the start-up view. It takes the TXO rows at the strike of the first row after
		/// sorting by StrikePrice, gives one grid row to each settlement month, and registers each
		/// contract with the client.
		/// </summary>
		private void InitializeNetwork()
		{
			// Rows are ordered only by StrikePrice, so months within the chosen strike keep their
			// table order, and the month column follows that order.
			DataRow[] arraydr=dtOptions.Select("CommodityID = 'TXO'" ,"StrikePrice");
			// With no TXO rows nothing is registered, and the header keeps its default text.
			if(arraydr.Length<1)
			{
				return;
			}
			alistStrikePrice.Clear();
			// The comparison is on strings: only rows whose StrikePrice text equals the first
			// row's are used, e.g. with "17000" first, rows at 17100 are skipped.
			string strKey=arraydr[0]["StrikePrice"].ToString();
			for(int i=0;i<arraydr.Length;i++)
			{
				string strStrKey=arraydr[i]["StrikePrice"].ToString();
				// The CommodityID test repeats the condition of the Select filter.
				if(arraydr[i]["CommodityID"].ToString()=="TXO"&&strKey==strStrKey)
				{
					QuotationBoard info=new QuotationBoard();
					QuotationBoard lastInfo=null;
					// Builds the contract key from the row. info.fKey then serves both as the
					// oldList key and as the request passed to the client.
					info.AddFutureKey(arraydr[i]["ExchangeID"].ToString() ,arraydr[i]["CommodityID"].ToString() ,
						arraydr[i]["Options"].ToString()  ,arraydr[i]["SettlementY"].ToString() ,
						arraydr[i]["SettlementM"].ToString() ,arraydr[i]["StrikePrice"].ToString());
					// Month key such as "202403": the value from SettlementADYear followed by the
					// month padded to two digits, so a month of 3 becomes "03". A month already
					// listed, as when its call was seen before its put, is not added again.
					if(!alistStrikePrice.Contains(FutureKey.SettlementADYear(arraydr[i]["SettlementY"]).ToString()+arraydr[i]["SettlementM"].ToString().PadLeft(2,'0')))
					{
						alistStrikePrice.Add(FutureKey.SettlementADYear(arraydr[i]["SettlementY"]).ToString()+arraydr[i]["SettlementM"].ToString().PadLeft(2,'0'));
					}
					// Count-1 points at the most recently listed month. The label must be written
					// before SetInformation, because SetInformation finds its row by comparing
					// labName text with the board's SettingDate.
					int id=alistStrikePrice.Count-1;
					if(id>=0&&id<alistStrikePrice.Count)
					{
						labName[id].Text=Convert.ToSingle(alistStrikePrice[id]).ToString("F0");
					}
					// OrderFuture returns a board the client already holds, or null. In both cases
					// the contract goes into oldList, so that later updates for it are accepted.
					lastInfo=InfoClient.OrderFuture(info.fKey);
					if(lastInfo==null)
					{
						// Hashtable.Add throws ArgumentException if the same contract ID occurs
						// twice among the selected rows.
						oldList.Add(info.fKey.GetID() ,info);
					}
					else
					{
						// The indexer replaces any existing entry, and the row is then filled from
						// the client's board rather than the empty one.
						oldList[info.fKey.GetID()]=lastInfo;
						info=lastInfo;
					}
					// In the null branch the freshly created board is written, so the row shows
					// whatever values a new QuotationBoard carries until real data arrives.
					SetInformation(info);
				}
			}
			// Rewrites every month label and gives it the alternating describe colour. An index
			// past the 40-label arrays throws, and the empty catch ends the loop, leaving later
			// months without a label.
			try
			{
				for(int i=0;i<alistStrikePrice.Count;i++)
				{
					// The key is parsed and printed with F0, which gives back the same digits:
					// "202403" prints as "202403".
					labName[i].Text=Convert.ToSingle(alistStrikePrice[i]).ToString("F0");
					if(i%2==0)
					{
						labName[i].BackColor=oddDescribeBackColor;
					}
					else
					{
						labName[i].BackColor=evenDescribeBackColor;
					}
				}
			}
			catch(Exception) {}
			// Header text is the first row's product name followed by its strike without decimals.
			titleDescribe.Text=arraydr[0]["Org_FutureName"].ToString()+Convert.ToSingle(arraydr[0]["StrikePrice"]).ToString("F0");
			// Called after the loop, once every selected contract has been passed to OrderFuture.
			InfoClient.SendFutureKey();
		}
		/// <summary>
		/// Builds the whole layout in code: the quotation bar, the group header panel, the column
		/// header panel, fifteen column panels and their rows of labels. Colours are applied next,
		/// and everything is added to the control. Each position is chained from the previous
		/// panel's Top or Left plus its size, so changing one width or height shifts everything
		/// after it.
		/// </summary>
		private void InitializeControl()
		{
			//Timer for Label Effect
			timerLabelEffect=new System.Timers.Timer();
			timerLabelEffect.Enabled=true;
			// 1500 ms is the length of each flash stage.
			timerLabelEffect.Interval=1500;
			// SynchronizingObject makes Elapsed run on the thread that owns this control, so
			// GoBackLabelEffect can change label colours directly.
			timerLabelEffect.SynchronizingObject=this;
			timerLabelEffect.Elapsed+=new System.Timers.ElapsedEventHandler(timerLabelEffect_Elapsed);
			//
			this.mDisplayStyle=Jalnotec.UI.DisplayStyles.Default;
			// Must run before any control is coloured, because it fills the fields that
			// SetupColors reads.
			ChangeColor();
			// The quotation bar is built first because its height anchors the panels below it.
			Panel panelQuotationTitle=this.CreateQuotationTitle();
			this.panelTitleDescribe=new Panel();
			this.panelTitleDescribe.Name="panelTitleDescribe";
			this.panelTitleDescribe.Height=mTitleHeight;
			// With the bar at Top 0 and Height 22 this is 0 + 22 + 2 = 24.
			this.panelTitleDescribe.Top=panelQuotationTitle.Top+panelQuotationTitle.Height+BorderWidth;
			this.panelTitleDescribe.Left=BorderWidth;
			//
			this.panelTitle=new Panel();
			this.panelTitle.Name="panelTitle";
			this.panelTitle.Height=mTitleHeight;
			this.panelTitle.Location=new System.Drawing.Point(0 ,0);
			// 24 + 20 + 2 = 46.
			this.panelTitle.Top=this.panelTitleDescribe.Top+this.panelTitleDescribe.Height+BorderWidth;
			this.panelTitle.Left=BorderWidth;
			// 46 + 20 + 2 = 68, the Top shared by all column panels.
			mColumnTop=this.panelTitle.Height+this.panelTitle.Top+BorderWidth;
			//Panels For Columns
			//Panels For Buy State
			this.panelBuyBailBuyPrice=new Panel();
			this.panelBuyBailBuyPrice.Name="panelBuyBailBuyPrice";
			this.panelBuyBailBuyPrice.Width=50;
			this.panelBuyBailBuyPrice.Height=mColumnHeight;
			this.panelBuyBailBuyPrice.Top=mColumnTop;
			this.panelBuyBailBuyPrice.Left=BorderWidth;
			this.panelBuyBailBuyPrice.Resize+=new EventHandler(panel_Resize);
			this.panelBuyBailSalePrice=new Panel();
			this.panelBuyBailSalePrice.Name="panelBuyBailSalePrice";
			this.panelBuyBailSalePrice.Width=50;
			this.panelBuyBailSalePrice.Height=mColumnHeight;
			this.panelBuyBailSalePrice.Top=mColumnTop;
			this.panelBuyBailSalePrice.Left=this.panelBuyBailBuyPrice.Left+this.panelBuyBailBuyPrice.Width;
			this.panelBuyBailSalePrice.Resize+=new EventHandler(panel_Resize);
			this.panelBuyFillPrice=new Panel();
			this.panelBuyFillPrice.Name="panelBuyFillPrice";
			this.panelBuyFillPrice.Width=50;
			this.panelBuyFillPrice.Height=mColumnHeight;
			this.panelBuyFillPrice.Top=mColumnTop;
			this.panelBuyFillPrice.Left=this.panelBuyBailSalePrice.Left+this.panelBuyBailSalePrice.Width;
			this.panelBuyFillPrice.Resize+=new EventHandler(panel_Resize);
			this.panelBuyUpDownPrice=new Panel();
			this.panelBuyUpDownPrice.Name="panelBuyUpDownPrice";
			this.panelBuyUpDownPrice.Width=50;
			this.panelBuyUpDownPrice.Height=mColumnHeight;
			this.panelBuyUpDownPrice.Top=mColumnTop;
			this.panelBuyUpDownPrice.Left=this.panelBuyFillPrice.Left+this.panelBuyFillPrice.Width;
			this.panelBuyUpDownPrice.Resize+=new EventHandler(panel_Resize);
			this.panelBuyFillAmount=new Panel();
			this.panelBuyFillAmount.Name="panelBuyFillAmount";
			this.panelBuyFillAmount.Width=50;
			this.panelBuyFillAmount.Height=mColumnHeight;
			this.panelBuyFillAmount.Top=mColumnTop;
			this.panelBuyFillAmount.Left=this.panelBuyUpDownPrice.Left+this.panelBuyUpDownPrice.Width;
			this.panelBuyFillAmount.Resize+=new EventHandler(panel_Resize);
			this.panelBuyFillAllAmount=new Panel();
			this.panelBuyFillAllAmount.Name="panelBuyFillAllAmount";
			this.panelBuyFillAllAmount.Width=50;
			this.panelBuyFillAllAmount.Height=mColumnHeight;
			this.panelBuyFillAllAmount.Top=mColumnTop;
			this.panelBuyFillAllAmount.Left=this.panelBuyFillAmount.Left+this.panelBuyFillAmount.Width;
			this.panelBuyFillAllAmount.Resize+=new EventHandler(panel_Resize);
			this.panelBuyProfitLossPoint=new Panel();
			this.panelBuyProfitLossPoint.Name="panelBuyProfitLossPoint";
			this.panelBuyProfitLossPoint.Width=50;
			this.panelBuyProfitLossPoint.Height=mColumnHeight;
			this.panelBuyProfitLossPoint.Top=mColumnTop;
			this.panelBuyProfitLossPoint.Left=this.panelBuyFillAllAmount.Left+this.panelBuyFillAllAmount.Width;
			this.panelBuyProfitLossPoint.Resize+=new EventHandler(panel_Resize);
			this.panelName=new Panel();
			this.panelName.Name="panelName";
			this.panelName.Width=100;
			this.panelName.Height=mColumnHeight;
			this.panelName.Top=mColumnTop;
			// An extra BorderWidth gap sets the month column apart: 302 + 50 + 2 = 354.
			this.panelName.Left=this.panelBuyProfitLossPoint.Left+this.panelBuyProfitLossPoint.Width+BorderWidth;
			this.panelName.Resize+=new EventHandler(panel_Resize);
			this.panelSellBailBuyPrice=new Panel();
			this.panelSellBailBuyPrice.Name="panelSellBailBuyPrice";
			this.panelSellBailBuyPrice.Width=50;
			this.panelSellBailBuyPrice.Height=mColumnHeight;
			this.panelSellBailBuyPrice.Top=mColumnTop;
			// The put group starts after the month column: 354 + 100 + 2 = 456.
			this.panelSellBailBuyPrice.Left=this.panelName.Left+this.panelName.Width+BorderWidth;
			this.panelSellBailBuyPrice.Resize+=new EventHandler(panel_Resize);
			this.panelSellBailSalePrice=new Panel();
			this.panelSellBailSalePrice.Name="panelSellBailSalePrice";
			this.panelSellBailSalePrice.Width=50;
			this.panelSellBailSalePrice.Height=mColumnHeight;
			this.panelSellBailSalePrice.Top=mColumnTop;
			this.panelSellBailSalePrice.Left=this.panelSellBailBuyPrice.Left+this.panelSellBailBuyPrice.Width;
			this.panelSellBailSalePrice.Resize+=new EventHandler(panel_Resize);
			this.panelSellFillPrice=new Panel();
			this.panelSellFillPrice.Name="panelSellFillPrice";
			this.panelSellFillPrice.Width=50;
			this.panelSellFillPrice.Height=mColumnHeight;
			this.panelSellFillPrice.Top=mColumnTop;
			this.panelSellFillPrice.Left=this.panelSellBailSalePrice.Left+this.panelSellBailSalePrice.Width;
			this.panelSellFillPrice.Resize+=new EventHandler(panel_Resize);
			this.panelSellUpDownPrice=new Panel();
			this.panelSellUpDownPrice.Name="panelSellUpDownPrice";
			this.panelSellUpDownPrice.Width=50;
			this.panelSellUpDownPrice.Height=mColumnHeight;
			this.panelSellUpDownPrice.Top=mColumnTop;
			this.panelSellUpDownPrice.Left=this.panelSellFillPrice.Left+this.panelSellFillPrice.Width;
			this.panelSellUpDownPrice.Resize+=new EventHandler(panel_Resize);
			this.panelSellFillAmount=new Panel();
			this.panelSellFillAmount.Name="panelSellFillAmount";
			this.panelSellFillAmount.Width=50;
			this.panelSellFillAmount.Height=mColumnHeight;
			this.panelSellFillAmount.Top=mColumnTop;
			this.panelSellFillAmount.Left=this.panelSellUpDownPrice.Left+this.panelSellUpDownPrice.Width;
			this.panelSellFillAmount.Resize+=new EventHandler(panel_Resize);
			this.panelSellFillAllAmount=new Panel();
			this.panelSellFillAllAmount.Name="panelSellFillAllAmount";
			this.panelSellFillAllAmount.Width=50;
			this.panelSellFillAllAmount.Height=mColumnHeight;
			this.panelSellFillAllAmount.Top=mColumnTop;
			this.panelSellFillAllAmount.Left=this.panelSellFillAmount.Left+this.panelSellFillAmount.Width;
			this.panelSellFillAllAmount.Resize+=new EventHandler(panel_Resize);
			this.panelSellProfitLossPoint=new Panel();
			this.panelSellProfitLossPoint.Name="panelSellProfitLossPoint";
			this.panelSellProfitLossPoint.Width=50;
			this.panelSellProfitLossPoint.Height=mColumnHeight;
			this.panelSellProfitLossPoint.Top=mColumnTop;
			this.panelSellProfitLossPoint.Left=this.panelSellFillAllAmount.Left+this.panelSellFillAllAmount.Width;
			this.panelSellProfitLossPoint.Resize+=new EventHandler(panel_Resize);
			//Labels For Content
			this.labBuyBailBuyPrice=new Label[this.mUserDefineCount];
			this.labBuyBailSalePrice=new Label[this.mUserDefineCount];
			this.labBuyFillPrice=new Label[this.mUserDefineCount];
			this.labBuyUpDownPrice=new Label[this.mUserDefineCount];
			this.labBuyFillAmount=new Label[this.mUserDefineCount];
			this.labBuyFillAllAmount=new Label[this.mUserDefineCount];
			this.labBuyProfitLossPoint=new Label[this.mUserDefineCount];
			this.labName=new Label[this.mUserDefineCount];
			this.labSellBailBuyPrice=new Label[this.mUserDefineCount];
			this.labSellBailSalePrice=new Label[this.mUserDefineCount];
			this.labSellFillPrice=new Label[this.mUserDefineCount];
			this.labSellUpDownPrice=new Label[this.mUserDefineCount];
			this.labSellFillAmount=new Label[this.mUserDefineCount];
			this.labSellFillAllAmount=new Label[this.mUserDefineCount];
			this.labSellProfitLossPoint=new Label[this.mUserDefineCount];
			// Width given to both header panels; with fourteen 50-pixel terms, one of 100 and four
			// gaps of 2 it comes to 808.
			int totalColumnWidth=this.panelBuyBailBuyPrice.Width+
				this.panelBuyBailSalePrice.Width+
				this.panelBuyFillAllAmount.Width+
				this.panelBuyFillAmount.Width+
				this.panelBuyFillPrice.Width+
				this.panelBuyUpDownPrice.Width+
				this.panelSellProfitLossPoint.Width+
				this.panelName.Width+
				this.panelSellBailBuyPrice.Width+
				this.panelSellBailSalePrice.Width+
				this.panelSellFillAllAmount.Width+
				this.panelSellFillAmount.Width+
				this.panelSellFillPrice.Width+
				this.panelSellUpDownPrice.Width+
				this.panelSellProfitLossPoint.Width+BorderWidth*4;
			this.panelTitleDescribe.Width=totalColumnWidth;
			this.panelTitle.Width=totalColumnWidth;
			//Create Buy Title Label
			#region 標題Buy Label
			this.titleBuyBailBuyPrice=new Label();
			this.titleBuyBailBuyPrice.Name="titleBuyBailBuyPrice";
			this.titleBuyBailBuyPrice.Width=this.panelBuyBailBuyPrice.Width;
			this.titleBuyBailBuyPrice.Height=mTitleHeight;
			this.titleBuyBailBuyPrice.Top=0;
			this.titleBuyBailBuyPrice.Left=0;
			// Captions are looked up through LocalString.GetString, with the Chinese text as the
			// argument.
			this.titleBuyBailBuyPrice.Text=LocalString.GetString("委買價");
			this.titleBuyBailBuyPrice.Font=this.titleFont;
			this.titleBuyBailBuyPrice.TextAlign=ContentAlignment.MiddleRight;
			this.panelTitle.Controls.Add(this.titleBuyBailBuyPrice);
			//
			this.titleBuyBailSalePrice=new Label();
			this.titleBuyBailSalePrice.Name="titleBuyBailSalePrice";
			this.titleBuyBailSalePrice.Width=this.panelBuyBailSalePrice.Width;
			this.titleBuyBailSalePrice.Height=mTitleHeight;
			this.titleBuyBailSalePrice.Top=0;
			this.titleBuyBailSalePrice.Left=this.titleBuyBailBuyPrice.Left+this.titleBuyBailBuyPrice.Width;
			this.titleBuyBailSalePrice.Text=LocalString.GetString("委賣價");
			this.titleBuyBailSalePrice.Font=this.titleFont;
			this.titleBuyBailSalePrice.TextAlign=ContentAlignment.MiddleRight;
			this.panelTitle.Controls.Add(this.titleBuyBailSalePrice);
			//
			this.titleBuyFillPrice=new Label();
			this.titleBuyFillPrice.Name="titleBuyFillPrice";
			this.titleBuyFillPrice.Width=this.panelBuyFillPrice.Width;
			this.titleBuyFillPrice.Height=mTitleHeight;
			this.titleBuyFillPrice.Top=0;
			this.titleBuyFillPrice.Left=this.titleBuyBailSalePrice.Left+this.titleBuyBailSalePrice.Width;
			this.titleBuyFillPrice.Text=LocalString.GetString("成交價");
			this.titleBuyFillPrice.Font=this.titleFont;
			this.titleBuyFillPrice.TextAlign=ContentAlignment.MiddleRight;
			this.panelTitle.Controls.Add(this.titleBuyFillPrice);
			//
			this.titleBuyUpDownPrice=new Label();
			this.titleBuyUpDownPrice.Name="titleBuyUpDownPrice";
			this.titleBuyUpDownPrice.Width=this.panelBuyUpDownPrice.Width;
			this.titleBuyUpDownPrice.Height=mTitleHeight;
			this.titleBuyUpDownPrice.Top=0;
			this.titleBuyUpDownPrice.Left=this.titleBuyFillPrice.Left+this.titleBuyFillPrice.Width;
			this.titleBuyUpDownPrice.Text=LocalString.GetString("漲跌價");
			this.titleBuyUpDownPrice.Font=this.titleFont;
			this.titleBuyUpDownPrice.TextAlign=ContentAlignment.MiddleRight;
			this.panelTitle.Controls.Add(this.titleBuyUpDownPrice);
			//
			this.titleBuyFillAmount=new Label();
			this.titleBuyFillAmount.Name="titleBuyFillAmount";
			this.titleBuyFillAmount.Width=this.panelBuyFillAmount.Width;
			this.titleBuyFillAmount.Height=mTitleHeight;
			this.titleBuyFillAmount.Top=0;
			this.titleBuyFillAmount.Left=this.titleBuyUpDownPrice.Left+this.titleBuyUpDownPrice.Width;
			this.titleBuyFillAmount.Text=LocalString.GetString("單量");
			this.titleBuyFillAmount.Font=this.titleFont;
			this.titleBuyFillAmount.TextAlign=ContentAlignment.MiddleRight;
			this.panelTitle.Controls.Add(this.titleBuyFillAmount);
			//
			this.titleBuyFillAllAmount=new Label();
			this.titleBuyFillAllAmount.Name="titleBuyFillAllAmount";
			this.titleBuyFillAllAmount.Width=this.panelBuyFillAllAmount.Width;
			this.titleBuyFillAllAmount.Height=mTitleHeight;
			this.titleBuyFillAllAmount.Top=0;
			this.titleBuyFillAllAmount.Left=this.titleBuyFillAmount.Left+this.titleBuyFillAmount.Width;
			this.titleBuyFillAllAmount.Text=LocalString.GetString("總量");
			this.titleBuyFillAllAmount.Font=this.titleFont;
			this.titleBuyFillAllAmount.TextAlign=ContentAlignment.MiddleRight;
			this.panelTitle.Controls.Add(this.titleBuyFillAllAmount);
			//
			this.titleBuyProfitLossPoint=new Label();
			this.titleBuyProfitLossPoint.Name="titleBuyProfitLossPoint";
			this.titleBuyProfitLossPoint.Width=this.panelBuyProfitLossPoint.Width;
			this.titleBuyProfitLossPoint.Height=mTitleHeight;
			this.titleBuyProfitLossPoint.Top=0;
			this.titleBuyProfitLossPoint.Left=this.titleBuyFillAllAmount.Left+this.titleBuyFillAllAmount.Width;
			this.titleBuyProfitLossPoint.Text=LocalString.GetString("損益點");
			this.titleBuyProfitLossPoint.Font=this.titleFont;
			this.titleBuyProfitLossPoint.TextAlign=ContentAlignment.MiddleRight;
			this.panelTitle.Controls.Add(this.titleBuyProfitLossPoint);
			//
			this.titleName=new Label();
			this.titleName.Name="titleName";
			this.titleName.Width=this.panelName.Width;
			this.titleName.Height=mTitleHeight;
			this.titleName.Top=0;
			// The month header keeps the same extra BorderWidth gap that the month column has.
			this.titleName.Left=this.titleBuyProfitLossPoint.Left+this.titleBuyProfitLossPoint.Width+BorderWidth;
			this.titleName.Text=LocalString.GetString("月份");
			this.titleName.Font=this.titleFont;
			this.titleName.TextAlign=ContentAlignment.MiddleCenter;
			this.panelTitle.Controls.Add(this.titleName);
			//
			this.titleSellBailBuyPrice=new Label();
			this.titleSellBailBuyPrice.Name="titleSellBailBuyPrice";
			this.titleSellBailBuyPrice.Width=this.panelSellBailBuyPrice.Width;
			this.titleSellBailBuyPrice.Height=mTitleHeight;
			this.titleSellBailBuyPrice.Top=0;
			this.titleSellBailBuyPrice.Left=this.titleName.Left+this.titleName.Width+BorderWidth;
			this.titleSellBailBuyPrice.Text=LocalString.GetString("委買價");
			this.titleSellBailBuyPrice.Font=this.titleFont;
			this.titleSellBailBuyPrice.TextAlign=ContentAlignment.MiddleRight;
			this.panelTitle.Controls.Add(this.titleSellBailBuyPrice);
			//
			this.titleSellBailSalePrice=new Label();
			this.titleSellBailSalePrice.Name="titleSellBailSalePrice";
			this.titleSellBailSalePrice.Width=this.panelSellBailSalePrice.Width;
			this.titleSellBailSalePrice.Height=mTitleHeight;
			this.titleSellBailSalePrice.Top=0;
			this.titleSellBailSalePrice.Left=this.titleSellBailBuyPrice.Left+this.titleSellBailBuyPrice.Width;
			this.titleSellBailSalePrice.Text=LocalString.GetString("委賣價");
			this.titleSellBailSalePrice.Font=this.titleFont;
			this.titleSellBailSalePrice.TextAlign=ContentAlignment.MiddleRight;
			this.panelTitle.Controls.Add(this.titleSellBailSalePrice);
			//
			this.titleSellFillPrice=new Label();
			this.titleSellFillPrice.Name="titleSellFillPrice";
			this.titleSellFillPrice.Width=this.panelSellFillPrice.Width;
			this.titleSellFillPrice.Height=mTitleHeight;
			this.titleSellFillPrice.Top=0;
			this.titleSellFillPrice.Left=this.titleSellBailSalePrice.Left+this.titleSellBailSalePrice.Width;
			this.titleSellFillPrice.Text=LocalString.GetString("成交價");
			this.titleSellFillPrice.Font=this.titleFont;
			this.titleSellFillPrice.TextAlign=ContentAlignment.MiddleRight;
			this.panelTitle.Controls.Add(this.titleSellFillPrice);
			//
			this.titleSellUpDownPrice=new Label();
			this.titleSellUpDownPrice.Name="titleSellUpDownPrice";
			this.titleSellUpDownPrice.Width=this.panelSellUpDownPrice.Width;
			this.titleSellUpDownPrice.Height=mTitleHeight;
			this.titleSellUpDownPrice.Top=0;
			this.titleSellUpDownPrice.Left=this.titleSellFillPrice.Left+this.titleSellFillPrice.Width;
			this.titleSellUpDownPrice.Text=LocalString.GetString("漲跌價");
			this.titleSellUpDownPrice.Font=this.titleFont;
			this.titleSellUpDownPrice.TextAlign=ContentAlignment.MiddleRight;
			this.panelTitle.Controls.Add(this.titleSellUpDownPrice);
			//
			this.titleSellFillAmount=new Label();
			this.titleSellFillAmount.Name="titleSellFillAmount";
			this.titleSellFillAmount.Width=this.panelSellFillAmount.Width;
			this.titleSellFillAmount.Height=mTitleHeight;
			this.titleSellFillAmount.Top=0;
			this.titleSellFillAmount.Left=this.titleSellUpDownPrice.Left+this.titleSellUpDownPrice.Width;
			this.titleSellFillAmount.Text=LocalString.GetString("單量");
			this.titleSellFillAmount.Font=this.titleFont;
			this.titleSellFillAmount.TextAlign=ContentAlignment.MiddleRight;
			this.panelTitle.Controls.Add(this.titleSellFillAmount);
			//
			this.titleSellFillAllAmount=new Label();
			this.titleSellFillAllAmount.Name="titleSellFillAllAmount";
			this.titleSellFillAllAmount.Width=this.panelSellFillAllAmount.Width;
			this.titleSellFillAllAmount.Height=mTitleHeight;
			this.titleSellFillAllAmount.Top=0;
			this.titleSellFillAllAmount.Left=this.titleSellFillAmount.Left+this.titleSellFillAmount.Width;
			this.titleSellFillAllAmount.Text=LocalString.GetString("總量");
			this.titleSellFillAllAmount.Font=this.titleFont;
			this.titleSellFillAllAmount.TextAlign=ContentAlignment.MiddleRight;
			this.panelTitle.Controls.Add(this.titleSellFillAllAmount);
			//
			this.titleSellProfitLossPoint=new Label();
			this.titleSellProfitLossPoint.Name="titleSellProfitLossPoint";
			this.titleSellProfitLossPoint.Width=this.panelSellProfitLossPoint.Width;
			this.titleSellProfitLossPoint.Height=mTitleHeight;
			this.titleSellProfitLossPoint.Top=0;
			this.titleSellProfitLossPoint.Left=this.titleSellFillAllAmount.Left+this.titleSellFillAllAmount.Width;
			this.titleSellProfitLossPoint.Text=LocalString.GetString("損益點");
			this.titleSellProfitLossPoint.Font=this.titleFont;
			this.titleSellProfitLossPoint.TextAlign=ContentAlignment.MiddleRight;
			this.panelTitle.Controls.Add(this.titleSellProfitLossPoint);
			#endregion
			#region 標題Buy Label
			// Group captions span the column groups; titleBuy adds seven 50-pixel widths, making
			// it 350 wide.
			this.titleBuy=new Label();
			this.titleBuy.Height=mTitleHeight;
			this.titleBuy.Width=this.panelBuyBailBuyPrice.Width+
				this.panelBuyBailSalePrice.Width+
				this.panelBuyFillAllAmount.Width+
				this.panelBuyFillAmount.Width+
				this.panelBuyFillPrice.Width+
				this.panelBuyUpDownPrice.Width+
				this.panelSellProfitLossPoint.Width;
			this.titleBuy.Font=this.titleFont;
			this.titleBuy.TextAlign=ContentAlignment.MiddleCenter;
			this.titleBuy.Text=LocalString.GetString("買權");
			this.titleBuy.Left=0;
			#endregion
			#region 標題Sell Label
			// The centre caption is overwritten later with the product name by InitializeNetwork,
			// ChangeGoods and ChangeGoodsByDate.
			this.titleDescribe=new Label();
			this.titleDescribe.Text=LocalString.GetString("商品名");
			this.titleDescribe.Name="titleDescribe";
			this.titleDescribe.Width=this.panelName.Width;
			this.titleDescribe.Height=mTitleHeight;
			// 0 + 350 + 2 = 352.
			this.titleDescribe.Left=titleBuy.Left+titleBuy.Width+BorderWidth;
			this.titleDescribe.Font=this.titleFont;
			this.titleDescribe.TextAlign=ContentAlignment.MiddleCenter;
			//				
			this.titleSell=new Label();
			this.titleSell.Font=this.titleFont;
			this.titleSell.TextAlign=ContentAlignment.MiddleCenter;
			this.titleSell.Text=LocalString.GetString("賣權");
			// 352 + 100 + 2 = 454.
			this.titleSell.Left=this.titleDescribe.Left+this.titleDescribe.Width+BorderWidth;
			this.titleSell.Height=mTitleHeight;
			this.titleSell.Width=this.panelSellBailBuyPrice.Width+
				this.panelSellBailSalePrice.Width+
				this.panelSellFillAllAmount.Width+
				this.panelSellFillAmount.Width+
				this.panelSellFillPrice.Width+
				this.panelSellUpDownPrice.Width+
				this.panelSellProfitLossPoint.Width;
			#endregion
			//Grid Content
			for(int i=0;i<this.mUserDefineCount;i++)
			{
				//
				this.labBuyBailBuyPrice[i]=new Label();
				// All labels in a column share one Name. Grid_Click and Grid_MouseEnter use the
				// Name to tell which column was hit, and the array index gives the row.
				this.labBuyBailBuyPrice[i].Name="labBuyBailBuyPrice";
				this.labBuyBailBuyPrice[i].TextAlign=ContentAlignment.MiddleRight;
				this.labBuyBailBuyPrice[i].Width=this.panelBuyBailBuyPrice.Width;
				this.labBuyBailBuyPrice[i].Height=mRowHeight;
				this.labBuyBailBuyPrice[i].Font=this.contentFont;
				// Row i sits at i*mRowHeight + i*BorderWidth, e.g. 5*15 + 5*2 = 85 for row 5.
				this.labBuyBailBuyPrice[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				// Only the bid and ask columns, on both the call and the put side, get hover and
				// click handlers; the other columns only display values.
				this.labBuyBailBuyPrice[i].MouseEnter+=new EventHandler(Grid_MouseEnter);
				this.labBuyBailBuyPrice[i].MouseLeave+=new EventHandler(Grid_MouseLeave);
				this.labBuyBailBuyPrice[i].Click+=new EventHandler(Grid_Click);
				this.panelBuyBailBuyPrice.Controls.Add(this.labBuyBailBuyPrice[i]);
				this.labBuyBailSalePrice[i]=new Label();
				this.labBuyBailSalePrice[i].Name="labBuyBailSalePrice";
				this.labBuyBailSalePrice[i].TextAlign=ContentAlignment.MiddleRight;
				this.labBuyBailSalePrice[i].Width=this.panelBuyBailSalePrice.Width;
				this.labBuyBailSalePrice[i].Height=mRowHeight;
				this.labBuyBailSalePrice[i].Font=this.contentFont;
				this.labBuyBailSalePrice[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				this.labBuyBailSalePrice[i].MouseEnter+=new EventHandler(Grid_MouseEnter);
				this.labBuyBailSalePrice[i].MouseLeave+=new EventHandler(Grid_MouseLeave);
				this.labBuyBailSalePrice[i].Click+=new EventHandler(Grid_Click);
				this.panelBuyBailSalePrice.Controls.Add(this.labBuyBailSalePrice[i]);
				this.labBuyFillPrice[i]=new Label();
				this.labBuyFillPrice[i].Name="labBuyFillPrice";
				this.labBuyFillPrice[i].TextAlign=ContentAlignment.MiddleRight;
				this.labBuyFillPrice[i].Width=this.panelBuyFillPrice.Width;
				this.labBuyFillPrice[i].Height=mRowHeight;
				this.labBuyFillPrice[i].Font=this.contentFont;
				this.labBuyFillPrice[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				this.panelBuyFillPrice.Controls.Add(this.labBuyFillPrice[i]);
				this.labBuyUpDownPrice[i]=new Label();
				this.labBuyUpDownPrice[i].Name="labBuyUpDownPrice";
				this.labBuyUpDownPrice[i].TextAlign=ContentAlignment.MiddleRight;
				this.labBuyUpDownPrice[i].Width=this.panelBuyUpDownPrice.Width;
				this.labBuyUpDownPrice[i].Height=mRowHeight;
				this.labBuyUpDownPrice[i].Font=this.contentFont;
				this.labBuyUpDownPrice[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				this.panelBuyUpDownPrice.Controls.Add(this.labBuyUpDownPrice[i]);
				this.labBuyFillAmount[i]=new Label();
				this.labBuyFillAmount[i].Name="labBuyFillAmount";
				this.labBuyFillAmount[i].TextAlign=ContentAlignment.MiddleRight;
				this.labBuyFillAmount[i].Width=this.panelBuyFillAmount.Width;
				this.labBuyFillAmount[i].Height=mRowHeight;
				this.labBuyFillAmount[i].Font=this.contentFont;
				this.labBuyFillAmount[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				this.panelBuyFillAmount.Controls.Add(this.labBuyFillAmount[i]);
				this.labBuyFillAllAmount[i]=new Label();
				this.labBuyFillAllAmount[i].Name="labBuyFillAllAmount";
				this.labBuyFillAllAmount[i].TextAlign=ContentAlignment.MiddleRight;
				this.labBuyFillAllAmount[i].Width=this.panelBuyFillAllAmount.Width;
				this.labBuyFillAllAmount[i].Height=mRowHeight;
				this.labBuyFillAllAmount[i].Font=this.contentFont;
				this.labBuyFillAllAmount[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				this.panelBuyFillAllAmount.Controls.Add(this.labBuyFillAllAmount[i]);
				this.labBuyProfitLossPoint[i]=new Label();
				this.labBuyProfitLossPoint[i].Name="labBuyProfitLossPoint";
				this.labBuyProfitLossPoint[i].TextAlign=ContentAlignment.MiddleRight;
				this.labBuyProfitLossPoint[i].Width=this.panelBuyProfitLossPoint.Width;
				this.labBuyProfitLossPoint[i].Height=mRowHeight;
				this.labBuyProfitLossPoint[i].Font=this.contentFont;
				this.labBuyProfitLossPoint[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				this.panelBuyProfitLossPoint.Controls.Add(this.labBuyProfitLossPoint[i]);
				// Month labels are centred and hold the month key text that SetInformation matches
				// against.
				this.labName[i]=new Label();
				this.labName[i].Name="labName";
				this.labName[i].TextAlign=ContentAlignment.MiddleCenter;
				this.labName[i].Width=this.panelName.Width;
				this.labName[i].Height=mRowHeight;
				this.labName[i].Font=this.contentFont;
				this.labName[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				this.panelName.Controls.Add(this.labName[i]);
				this.labSellBailBuyPrice[i]=new Label();
				this.labSellBailBuyPrice[i].Name="labSellBailBuyPrice";
				this.labSellBailBuyPrice[i].TextAlign=ContentAlignment.MiddleRight;
				this.labSellBailBuyPrice[i].Width=this.panelSellBailBuyPrice.Width;
				this.labSellBailBuyPrice[i].Height=mRowHeight;
				this.labSellBailBuyPrice[i].Font=this.contentFont;
				this.labSellBailBuyPrice[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				this.labSellBailBuyPrice[i].MouseEnter+=new EventHandler(Grid_MouseEnter);
				this.labSellBailBuyPrice[i].MouseLeave+=new EventHandler(Grid_MouseLeave);
				this.labSellBailBuyPrice[i].Click+=new EventHandler(Grid_Click);
				this.panelSellBailBuyPrice.Controls.Add(this.labSellBailBuyPrice[i]);
				this.labSellBailSalePrice[i]=new Label();
				this.labSellBailSalePrice[i].Name="labSellBailSalePrice";
				this.labSellBailSalePrice[i].TextAlign=ContentAlignment.MiddleRight;
				this.labSellBailSalePrice[i].Width=this.panelSellBailSalePrice.Width;
				this.labSellBailSalePrice[i].Height=mRowHeight;
				this.labSellBailSalePrice[i].Font=this.contentFont;
				this.labSellBailSalePrice[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				this.labSellBailSalePrice[i].MouseEnter+=new EventHandler(Grid_MouseEnter);
				this.labSellBailSalePrice[i].MouseLeave+=new EventHandler(Grid_MouseLeave);
				this.labSellBailSalePrice[i].Click+=new EventHandler(Grid_Click);
				this.panelSellBailSalePrice.Controls.Add(this.labSellBailSalePrice[i]);
				this.labSellFillPrice[i]=new Label();
				this.labSellFillPrice[i].Name="labSellFillPrice";
				this.labSellFillPrice[i].TextAlign=ContentAlignment.MiddleRight;
				this.labSellFillPrice[i].Width=this.panelSellFillPrice.Width;
				this.labSellFillPrice[i].Height=mRowHeight;
				this.labSellFillPrice[i].Font=this.contentFont;
				this.labSellFillPrice[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				this.panelSellFillPrice.Controls.Add(this.labSellFillPrice[i]);
				this.labSellUpDownPrice[i]=new Label();
				this.labSellUpDownPrice[i].Name="labSellUpDownPrice";
				this.labSellUpDownPrice[i].TextAlign=ContentAlignment.MiddleRight;
				this.labSellUpDownPrice[i].Width=this.panelSellUpDownPrice.Width;
				this.labSellUpDownPrice[i].Height=mRowHeight;
				this.labSellUpDownPrice[i].Font=this.contentFont;
				this.labSellUpDownPrice[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				this.panelSellUpDownPrice.Controls.Add(this.labSellUpDownPrice[i]);
				this.labSellFillAmount[i]=new Label();
				this.labSellFillAmount[i].Name="labSellFillAmount";
				this.labSellFillAmount[i].TextAlign=ContentAlignment.MiddleRight;
				this.labSellFillAmount[i].Width=this.panelSellFillAmount.Width;
				this.labSellFillAmount[i].Height=mRowHeight;
				this.labSellFillAmount[i].Font=this.contentFont;
				this.labSellFillAmount[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				this.panelSellFillAmount.Controls.Add(this.labSellFillAmount[i]);
				this.labSellFillAllAmount[i]=new Label();
				this.labSellFillAllAmount[i].Name="labSellFillAllAmount";
				this.labSellFillAllAmount[i].TextAlign=ContentAlignment.MiddleRight;
				this.labSellFillAllAmount[i].Width=this.panelSellFillAllAmount.Width;
				this.labSellFillAllAmount[i].Height=mRowHeight;
				this.labSellFillAllAmount[i].Font=this.contentFont;
				this.labSellFillAllAmount[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				this.panelSellFillAllAmount.Controls.Add(this.labSellFillAllAmount[i]);
				this.labSellProfitLossPoint[i]=new Label();
				this.labSellProfitLossPoint[i].Name="labSellProfitLossPoint";
				this.labSellProfitLossPoint[i].TextAlign=ContentAlignment.MiddleRight;
				this.labSellProfitLossPoint[i].Width=this.panelSellProfitLossPoint.Width;
				this.labSellProfitLossPoint[i].Height=mRowHeight;
				this.labSellProfitLossPoint[i].Font=this.contentFont;
				this.labSellProfitLossPoint[i].Location=new System.Drawing.Point(0, i*mRowHeight + i*BorderWidth);
				this.panelSellProfitLossPoint.Controls.Add(this.labSellProfitLossPoint[i]);
			}
			//SetColor
			SetupColors();
			CreateStatePanel();
			this.Controls.Add(this.panelSellFillAllAmount);
			this.Controls.Add(this.panelSellFillAmount);
			this.Controls.Add(this.panelSellUpDownPrice);
			this.Controls.Add(this.panelSellFillPrice);
			this.Controls.Add(this.panelSellBailSalePrice);
			this.Controls.Add(this.panelSellBailBuyPrice);
			this.Controls.Add(this.panelSellProfitLossPoint);
			this.Controls.Add(this.panelName);
			this.Controls.Add(this.panelBuyFillAllAmount);
			this.Controls.Add(this.panelBuyFillAmount);
			this.Controls.Add(this.panelBuyUpDownPrice);
			this.Controls.Add(this.panelBuyFillPrice);
			this.Controls.Add(this.panelBuyBailSalePrice);
			this.Controls.Add(this.panelBuyBailBuyPrice);
			this.Controls.Add(this.panelBuyProfitLossPoint);
			this.Controls.Add(this.panelTitle);
			this.panelTitleDescribe.Controls.Add(this.titleSell);
			this.panelTitleDescribe.Controls.Add(this.titleDescribe);
			this.panelTitleDescribe.Controls.Add(this.titleBuy);
			this.Controls.Add(this.panelTitleDescribe);
			this.Controls.Add(panelQuotationTitle);
			// AutoScroll lets the user reach columns and rows that lie outside the control's
			// client area.
			AutoScroll=true;
		}
		/// <summary>
		/// Builds a bottom-docked panel with one caption label; the panel is created with an empty
		/// Size.
		/// </summary>
		private Panel CreateStatePanel()
		{
			Panel statePanel=new Panel();
			statePanel.Name="State";
			statePanel.Size=new Size();
			statePanel.Dock=DockStyle.Bottom;
			Label l1=new Label();l1.Location=new Point(0 ,0);
			l1.Text=LocalString.GetString("台指現貨價:");
			statePanel.Controls.Add(l1);
			return statePanel;
		}
		/// <summary>
		/// Builds the top bar: a caption, a product combo and a strike combo. The product combo
		/// lists each distinct Org_FutureName that has call rows; the strike combo is filled with
		/// the TXO call strikes. Both combos are wired to handlers that rebuild the grid.
		/// </summary>
		private Panel CreateQuotationTitle()
		{
			#region Set Layout
			this.labQuotationTitle=new Label();
			this.labQuotationTitle.Font=new System.Drawing.Font("新細明體", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.labQuotationTitle.TextAlign=ContentAlignment.MiddleLeft ;
			this.labQuotationTitle.Text=LocalString.GetString("商品");
			this.labQuotationTitle.Location=new System.Drawing.Point(0 ,0);
			this.labQuotationTitle.Dock=DockStyle.Fill;
			this.cbQuotationChoose=new ComboBox();
			this.cbQuotationChoose.Font=new System.Drawing.Font("新細明體", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			cbQuotationChoose.Width=100;
			this.cbQuotationChoose.Location=new System.Drawing.Point(50 ,0);
			// Used as a set: only the keys matter, and values are null. It skips names already
			// added to the combo.
			Hashtable hshQuotationItem=new Hashtable();
			for(int i=0;i<this.dtOptions.Rows.Count;i++)
			{
				if(this.dtOptions.Rows[i]["options"].ToString()=="C"&&!hshQuotationItem.ContainsKey(this.dtOptions.Rows[i]["Org_FutureName"]))
				{
					hshQuotationItem.Add(this.dtOptions.Rows[i]["Org_FutureName"] ,null);
					this.cbQuotationChoose.Items.Add(this.dtOptions.Rows[i]["Org_FutureName"]);
				}
			}
			// The text is preset to a localized caption, which need not match any item in the
			// list.
			cbQuotationChoose.Text=LocalString.GetString("台指權");
			cbQuotationChoose.Dock=DockStyle.Right;
			this.cbQuotationChoose.SelectedValueChanged+=new System.EventHandler(this.cbQuotationChoose_SelectedValueChanged);
			
			cbStrikeChoose=new ComboBox();
			cbStrikeChoose.Font=new System.Drawing.Font("新細明體", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			cbStrikeChoose.Width=60;
			cbStrikeChoose.Location=new System.Drawing.Point(120 ,0);
			this.cbStrikeChoose.Dock=DockStyle.Right;
			this.cbStrikeChoose.SelectedValueChanged+=new System.EventHandler(this.cbStrikeChoose_SelectedValueChanged);
			// The same set is reused for strike strings.
			hshQuotationItem.Clear();
			// Expects at least one TXO call row; arrdr[0] throws IndexOutOfRangeException
			// otherwise.
			DataRow[] arrdr=this.dtOptions.Select("CommodityID = 'TXO' and options = 'C'","StrikePrice");
			cbStrikeChoose.Text=Convert.ToSingle(arrdr[0]["StrikePrice"]).ToString("F0");
			for(int i=0;i<arrdr.Length;i++)
			{
				// Duplicates are found by the raw StrikePrice text, while the combo shows the
				// value without decimals through F0.
				if(!hshQuotationItem.ContainsKey(arrdr[i]["StrikePrice"].ToString()))
				{
					hshQuotationItem.Add(arrdr[i]["StrikePrice"].ToString() ,null);
					this.cbStrikeChoose.Items.Add(Convert.ToSingle(arrdr[i]["StrikePrice"]).ToString("F0"));
				}
			}
			this.pQuotationTitle=new Panel();
			this.pQuotationTitle.BorderStyle =System.Windows.Forms.BorderStyle.FixedSingle;
			// Fixed 22-pixel height; InitializeControl stacks the other panels under the bar using
			// this value.
			this.pQuotationTitle.Height=22;
			this.pQuotationTitle.Location=new System.Drawing.Point(0 ,0);
			this.pQuotationTitle.Dock=DockStyle.Top;
			this.pQuotationTitle.Controls.Add(this.labQuotationTitle);
			this.pQuotationTitle.Controls.Add(this.cbQuotationChoose);
			this.pQuotationTitle.Controls.Add(this.cbStrikeChoose);
			#endregion
			return this.pQuotationTitle;
		}
		/// <summary>
		/// Detaches from the client before the base dispose. Using -= with a new delegate removes
		/// the earlier subscription because delegates compare equal by target and method.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The handlers are removed whether disposing is true or false.
			if(InfoClient!=null)
			{
				InfoClient.FutureDataArrivalEvent-=new InformationTableClient.FutureDataArrivalHandler(InfoClient_FutureDataArrivalEvent);
				InfoClient.FutureConnectSuccessEvent-=new InformationTableClient.FutureConnectSuccessHandler(InfoClient_FutureConnectSuccessEvent);
			}
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 設計工具產生的程式碼
		/// <summary> 
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
		/// <summary>
		/// Writes one board into the row whose month label text equals Info.SettingDate. Option "C"
		/// fills the call columns and "P" the put columns. A board whose date matches no label, or
		/// whose option is neither letter, changes nothing, and only the first matching row is
		/// written.
		/// </summary>
		private void SetInformation(QuotationBoard Info)
		{
			for(int i=0;i<this.labName.Length;i++)
			{
				if(this.labName[i].Text==Info.SettingDate)
				{
					if(Info.fKey.StringOption=="C")//Call's
					{
						// The bid and ask cells keep a reference to the board so that Grid_Click
						// can build an order from it; the updated value is stored back into Tag.
						LabelColorQuotation tgyBuyBailBuyPrice=(LabelColorQuotation)this.labBuyBailBuyPrice[i].Tag;
						tgyBuyBailBuyPrice.qb=Info;
						this.labBuyBailBuyPrice[i].Tag=tgyBuyBailBuyPrice;
						LabelColorQuotation tgyBuyBailSalePrice=(LabelColorQuotation)this.labBuyBailSalePrice[i].Tag;
						tgyBuyBailSalePrice.qb=Info;
						this.labBuyBailSalePrice[i].Tag=tgyBuyBailSalePrice;
						// CompareReferPrice must run before CheckLabelChange. It saves the price
						// colour into the Tag, CheckLabelChange then paints the flash colour over
						// it, and the timer later restores the saved colour.
						CompareReferPrice(this.labBuyBailBuyPrice[i] ,Info.BailBuyPrice ,Info.ReferPrice,Info.LimitHighPrice,Info.LimitLowPrice);
						// N2 gives two decimals with group separators, e.g. 1234.5 prints as
						// "1,234.50" under an en-US culture.
						CheckLabelChange(this.labBuyBailBuyPrice[i] ,Info.BailBuyPrice.ToString("N2"));
						CompareReferPrice(this.labBuyBailSalePrice[i] ,Info.BailSellPrice ,Info.ReferPrice,Info.LimitHighPrice,Info.LimitLowPrice);
						CheckLabelChange(this.labBuyBailSalePrice[i] ,Info.BailSellPrice.ToString("N2"));
						CompareReferPrice(this.labBuyFillPrice[i],Info.FillPrice,Info.ReferPrice,Info.LimitHighPrice,Info.LimitLowPrice);
						CheckLabelChange(this.labBuyFillPrice[i],Info.FillPrice.ToString("N2"));
						// FormatUpDownPrice runs first, as an argument, so the direction colour is
						// already in the Tag when the flash starts.
						CheckLabelChange(this.labBuyUpDownPrice[i],FormatUpDownPrice(this.labBuyUpDownPrice[i],Info.UpDownPrice,Info.FixPoint ,Info.Denominator ));
						// Volume colour comes from RecallBuy rather than from price, and the two
						// quantities are written without flashing.
						CompareAmount(this.labBuyFillAmount[i],Info);
						this.labBuyFillAmount[i].Text=Info.UnitQuantity;
						this.labBuyFillAllAmount[i].Text=Info.TotalQuantity;
						// The break-even price is the fill price when positive, otherwise the
						// settlement price when positive, otherwise the reference price. For a
						// call it is strike plus that price, e.g. strike 17000 and fill 120 give
						// "17120.00".
						if(Info.FillPrice<=0)
						{
							if(Info.SettlementPrice<=0)
							{
								this.labBuyProfitLossPoint[i].Text=((float)(Info.ReferPrice+Info.StrikePrice)).ToString("F2");
							}
							else
							{
								this.labBuyProfitLossPoint[i].Text=((float)(Info.SettlementPrice+Info.StrikePrice)).ToString("F2");
							}
						}
						else
						{
							this.labBuyProfitLossPoint[i].Text=((float)(Info.FillPrice+Info.StrikePrice)).ToString("F2");
						}
					}
					else if(Info.fKey.StringOption=="P")
					{
						LabelColorQuotation tgySellBailBuyPrice=(LabelColorQuotation)this.labSellBailBuyPrice[i].Tag;
						tgySellBailBuyPrice.qb=Info;
						this.labSellBailBuyPrice[i].Tag=tgySellBailBuyPrice;
						LabelColorQuotation tgySellBailSalePrice=(LabelColorQuotation)this.labSellBailSalePrice[i].Tag;
						tgySellBailSalePrice.qb=Info;
						this.labSellBailSalePrice[i].Tag=tgySellBailSalePrice;
						CompareReferPrice(this.labSellBailBuyPrice[i] ,Info.BailBuyPrice ,Info.ReferPrice,Info.LimitHighPrice,Info.LimitLowPrice);
						CheckLabelChange(this.labSellBailBuyPrice[i] ,Info.BailBuyPrice.ToString("N2"));
						CompareReferPrice(this.labSellBailSalePrice[i] ,Info.BailSellPrice ,Info.ReferPrice,Info.LimitHighPrice,Info.LimitLowPrice);
						CheckLabelChange(this.labSellBailSalePrice[i] ,Info.BailSellPrice.ToString("N2"));
						CompareReferPrice(this.labSellFillPrice[i],Info.FillPrice,Info.ReferPrice,Info.LimitHighPrice,Info.LimitLowPrice);
						CheckLabelChange(this.labSellFillPrice[i],Info.FillPrice.ToString("N2"));
						CheckLabelChange(this.labSellUpDownPrice[i],FormatUpDownPrice(this.labSellUpDownPrice[i],Info.UpDownPrice,Info.FixPoint ,Info.Denominator));
						CompareAmount(this.labSellFillAmount[i],Info);
						this.labSellFillAmount[i].Text=Info.UnitQuantity;
						this.labSellFillAllAmount[i].Text=Info.TotalQuantity;
						if(Info.FillPrice<=0)
						{
							if(Info.SettlementPrice<=0)
							{
								// For a put the break-even is strike minus price, e.g. strike
								// 17000 and fill 120 give "16880.00".
								this.labSellProfitLossPoint[i].Text=((float)(Info.StrikePrice-Info.ReferPrice)).ToString("F2");
							}
							else
							{
								this.labSellProfitLossPoint[i].Text=((float)(Info.StrikePrice-Info.SettlementPrice)).ToString("F2");
							}
						}
						else
						{
							this.labSellProfitLossPoint[i].Text=((float)(Info.StrikePrice-Info.FillPrice)).ToString("F2");
						}
					}
					// Stops at the first row whose label matches.
					break;
				}
			}
		}
		/// <summary>
		/// 當正常時進行的事件
		/// </summary>
		private void InfoClient_FutureDataArrivalEvent(InformationTableClient.DataTypes type, QuotationBoard qb)
		{
			// Serialises updates with any other code that locks oldList.SyncRoot. Boards for
			// contracts not in oldList, such as those of a product the user has switched away
			// from, are dropped.
			lock(oldList.SyncRoot)
			{
				if(oldList.ContainsKey(qb.fKey.GetID()))
				{
					// The stored board is replaced before the row is redrawn, so oldList holds the
					// latest board for each contract that was accepted.
					oldList[qb.fKey.GetID()]=qb;
					SetInformation(qb);
				}
			}
		}
		/// <summary>
		/// 當連線成功時進行的事件
		/// </summary>
		private void InfoClient_FutureConnectSuccessEvent()
		{
			// Sends the registered key set again after each successful connection.
			InfoClient.SendFutureKey();
		}
		/// <summary>
		/// Colours the single-volume cell by RecallBuy: 1 gives the down colour, 2 the up colour,
		/// and any other value the equal colour. Unlike the price cells, this result is not saved
		/// into the Tag.
		/// </summary>
		private void CompareAmount(Label lab,QuotationBoard info)
		{
			if(info.RecallBuy==1)
			{
				lab.ForeColor=colorDown;
			}
			else if(info.RecallBuy==2)
			{
				lab.ForeColor=colorUp;
			}
			else
			{
				lab.ForeColor=colorEqual;
			}
		}

		/// <summary>
		/// Colours a price cell by comparing source with refer and saves the result in the Tag as
		/// the cell's resting colours. With refer 50 and limits 55 and 45: 55 gives the limit-up
		/// pair, 52 the up colour on the row background, 50 or 0 the equal colour, 48 the down
		/// colour, and 45 the limit-down pair.
		/// </summary>
		private void CompareReferPrice(Label sourceLabel ,float source ,float refer,float limitUp,float limitDown)
		{
			LabelColorQuotation tgy=(LabelColorQuotation)sourceLabel.Tag;
			// The greater-than test comes first, so a source of 0 reaches the equal branch only
			// when refer is 0 or more.
			if(source>refer)
			{
				if(source==limitUp)
				{
					sourceLabel.ForeColor=colorLimitUpFont;
					sourceLabel.BackColor=colorLimitUpBackGround;
				}
				else
				{
					sourceLabel.ForeColor=this.colorUp;
					sourceLabel.BackColor=tgy.InitBackColor;
				}
			}
			else if(source== refer || source==0)
			{
				sourceLabel.ForeColor=colorEqual;
				sourceLabel.BackColor=tgy.InitBackColor;
			}
			else if(source<refer)
			{
				if(source==limitDown)
				{
					sourceLabel.ForeColor=this.colorLimitDownFont;
					sourceLabel.BackColor=colorLimitDownBackGround;
				}
				else
				{
					sourceLabel.ForeColor=this.colorDown;
					sourceLabel.BackColor=tgy.InitBackColor;
				}
			}
			// GoBackLabelEffect and Grid_MouseLeave return the cell to these saved colours after a
			// flash or a hover.
			tgy.ForeColor=sourceLabel.ForeColor;
			tgy.BackColor=sourceLabel.BackColor;
			sourceLabel.Tag=tgy;
		}
		/// <summary>
		/// Starts a flash only when the text actually changes: it sets the new text, applies the
		/// stage-1 colours and queues the cell for the timer. When the text is equal, the colours
		/// stay as the caller set them.
		/// </summary>
		private void CheckLabelChange(Label source ,string dest)
		{
			if(source.Text!=dest)
			{
				source.Text=dest;
				source.ForeColor=colorEffectText1;
				source.BackColor=colorEffectBack1;
				// The queue is locked because the timer handler also reads and clears it.
				lock(this.labelEffectList.SyncRoot)
				{
					this.labelEffectList.Add(source);
				}
			}
		}
		private void timerLabelEffect_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			GoBackLabelEffect();
		}
		/// <summary>
		/// Moves every flashing cell on by one stage per tick. Stage-2 cells are first restored to
		/// the colours in their Tag and dropped from the list. Stage-1 cells then get the stage-2
		/// colours and move to the stage-2 list. A change therefore shows stage 1 until the next
		/// tick and stage 2 until the tick after.
		/// </summary>
		private void GoBackLabelEffect()
		{
			// Does nothing when both lists are empty.
			if(this.labelEffectList.Count>0||labelEffectList2.Count>0)
			{
				try
				{
					// The stage-2 list is restored before it receives new cells. In the other
					// order, cells just moved in would be restored at once and never show stage 2.
					lock(this.labelEffectList2.SyncRoot)
					{
						LabelColorQuotation tgy;
						for(int i=0;i<labelEffectList2.Count;i++)
						{
							Label l=(Label)labelEffectList2[i];
							tgy=(LabelColorQuotation)l.Tag;
							l.ForeColor=tgy.ForeColor;
							l.BackColor=tgy.BackColor;
						}
					}
					lock(this.labelEffectList2.SyncRoot)
					{
						labelEffectList2.Clear();
					}
					lock(this.labelEffectList.SyncRoot)
					{
						for(int i=0;i<labelEffectList.Count;i++)
						{
							Label l=(Label)labelEffectList[i];
							l.ForeColor=this.colorEffectText2;
							l.BackColor=this.colorEffectBack2;
							this.labelEffectList2.Add(l);
						}
					}
					lock(this.labelEffectList.SyncRoot)
					{
						labelEffectList.Clear();
					}
				}
				catch(Exception)
				{
					// On any error both lists are emptied, and the cells keep whatever colours
					// they had at that moment.
					this.labelEffectList2.Clear();
					this.labelEffectList.Clear();
				}
			}
		}
		/// <summary>
		/// Returns the change text and colours the cell by the sign of num. Positive gives "▲" and
		/// the up colour, negative gives "▼" and the down colour, and zero gives "--" and the equal
		/// colour. The absolute value is formatted by Display.FixPointToString with the board's
		/// FixPoint and Denominator and left-padded to seven characters. Only the fore colour is
		/// saved to the Tag.
		/// </summary>
		private string FormatUpDownPrice(Label sourceLabel ,float num,int fix,int deno)
		{
			LabelColorQuotation tgy=(LabelColorQuotation)sourceLabel.Tag;
			string strResult;
			float price=Math.Abs(num);
			if(num>0)
			{
				sourceLabel.ForeColor=colorUp;
				strResult="▲"+Display.FixPointToString(price ,fix,deno).PadLeft(7,' ');
			}
			else if(num<0)
			{
				sourceLabel.ForeColor=colorDown;
				strResult="▼"+Display.FixPointToString(price ,fix,deno).PadLeft(7 ,' ');
			}
			else
			{
				sourceLabel.ForeColor=colorEqual;
				strResult="--";
			}
			tgy.ForeColor=sourceLabel.ForeColor;
			sourceLabel.Tag=tgy;
			return strResult;
		}
		#region 取得顯示個別屬性的參數
		/// <summary>
		/// The setter only reloads the colour fields; ChangeDisplayColors is what applies them to
		/// the controls.
		/// </summary>
		public Jalnotec.UI.DisplayStyles DisplayStyle
		{
			get
			{
				return mDisplayStyle;
			}
			set
			{
				mDisplayStyle=value;
				ChangeColor();
			}
		}
		#endregion
		/// <summary>
		/// Copies palette entries from Colors into the fields for the current style. Only Default
		/// has a case, so any other value leaves the fields unchanged.
		/// </summary>
		private void ChangeColor()
		{
			switch(mDisplayStyle)
			{
				case Jalnotec.UI.DisplayStyles.Default:
					//Stocks Color
					this.colorDown=Colors.DownText;
					this.colorUp=Colors.UpText;
					this.colorEqual=Colors.OptionText;
					this.colorContent=Colors.OptionText;
					this.colorLimitUpFont=Colors.MaxUpLimitText;
					this.colorLimitDownFont=Colors.MaxDownLimitText;
					this.colorLimitUpBackGround=Colors.MaxUpLimitBack;
					this.colorLimitDownBackGround=Colors.MaxDownLimitBack;
					//Option Board Color
					this.titleBuyForeColor=Colors.OptionTitleBuyFore;
					this.titleBuyBackColor=Colors.OptionTitleBuyBack;
					this.titleSellForeColor=Colors.OptionTitleSellFore;
					this.titleSellBackColor=Colors.OptionTitleSellBack;
					this.titleDescribeForeColor=Colors.OptionTitleDescriptionFore;
					this.titleDescribeBackColor=Colors.OptionTitleDescriptionBack;
					this.headBuyForeColor=Colors.OptionHeadBuyFore;
					this.headBuyBackColor=Colors.OptionHeadBuyBack;
					this.headSellForeColor=Colors.OptionHeadSellFore;
					this.headSellBackColor=Colors.OptionHeadSellBack;
					this.headDescribeForeColor=Colors.OptionHeadDescriptionFore;
					this.headDescribeBackColor=Colors.OptionHeadDescriptionBack;
					this.borderColor=Colors.OptionBorder;
					this.evenDescribeBackColor=Colors.OptionCenterEvenDescribeBack;
					this.evenDescribeForeColor=Colors.OptionCenterEvenDescribeFore;
					this.oddDescribeBackColor=Colors.OptionCenterOddDescribeBack;
					this.oddDescribeForeColor=Colors.OptionCenterOddDescribeFore;
					this.oddBuyForeColor=Colors.OptionRowOddBuyFore;
					this.oddBuyBackColor=Colors.OptionRowOddBuyBack;
					this.evenBuyForeColor=Colors.OptionRowEvenBuyFore;
					this.evenBuyBackColor=Colors.OptionRowEvenBuyBack;
					this.oddSellForeColor=Colors.OptionRowOddSellFore;
					this.oddSellBackColor=Colors.OptionRowOddSellBack;
					this.evenSellForeColor=Colors.OptionRowEvenSellFore;
					this.evenSellBackColor=Colors.OptionRowEvenSellBack;
					this.mBackColor=Colors.OptionBack;
					this.colorChoosed=Colors.OptionOverBack;
					this.colorChoosedFont=Colors.OptionOverText;
					this.colorSplitter=Colors.OptionSplitter;
					this.colorEffectText1=Colors.EffectText1;
					this.colorEffectBack1=Colors.EffectBack1;
					this.colorEffectText2=Colors.EffectText2;
					this.colorEffectBack2=Colors.EffectBack2;
					//Stocks Color,Proper coordinate with ColorEffect
					this.ControlTitleFore=Colors.ControlTitleFore;
					this.ControlTitleBack=Colors.ControlTitleBack;
					this.ControlTitleLabelFore=Colors.ControlTitleLabelFore;
					this.ControlTitleLabelBack=Colors.ControlTitleLabelBack;
					this.ControlTitleComboBoxFore=Colors.ControlTitleComboBoxFore;
					this.ControlTitleComboBoxBack=Colors.ControlTitleComboBoxBack;
					break;
			}
		}
		/// <summary>
		/// Applies the colour fields to every header and cell, and gives each cell a new
		/// LabelColorQuotation Tag holding its resting colours and a null board. This must happen
		/// before any board arrives, because SetInformation, CompareReferPrice and ClearLabels cast
		/// the Tag. Replacing the Tags also drops the boards held by bid and ask cells, so clicks
		/// are ignored until the next update for that row.
		/// </summary>
		private void SetupColors()
		{
			this.labQuotationTitle.ForeColor=this.ControlTitleLabelFore;
			this.labQuotationTitle.BackColor=this.ControlTitleLabelBack;
			this.cbQuotationChoose.BackColor=this.ControlTitleComboBoxBack;
			this.cbQuotationChoose.ForeColor=this.ControlTitleComboBoxFore;
			this.cbStrikeChoose.BackColor=this.ControlTitleComboBoxBack;
			this.cbStrikeChoose.ForeColor=this.ControlTitleComboBoxFore;
			this.pQuotationTitle.BackColor=this.ControlTitleBack;
			this.BackColor=this.mBackColor;
			this.panelTitleDescribe.BackColor=this.mBackColor;
			this.panelTitle.BackColor=this.mBackColor;
			this.panelName.BackColor=this.mBackColor;
			this.titleBuyBailBuyPrice.BackColor=this.headBuyBackColor;
			this.titleBuyBailBuyPrice.ForeColor=this.headBuyForeColor;
			this.titleBuyBailSalePrice.BackColor=this.headBuyBackColor;
			this.titleBuyBailSalePrice.ForeColor=this.headBuyForeColor;
			this.titleBuyFillPrice.BackColor=this.headBuyBackColor;
			this.titleBuyFillPrice.ForeColor=this.headBuyForeColor;
			this.titleBuyUpDownPrice.BackColor=this.headBuyBackColor;
			this.titleBuyUpDownPrice.ForeColor=this.headBuyForeColor;
			this.titleBuyFillAmount.BackColor=this.headBuyBackColor;
			this.titleBuyFillAmount.ForeColor=this.headBuyForeColor;
			this.titleBuyFillAllAmount.BackColor=this.headBuyBackColor;
			this.titleBuyFillAllAmount.ForeColor=this.headBuyForeColor;
			this.titleBuyProfitLossPoint.BackColor=this.headBuyBackColor;
			this.titleBuyProfitLossPoint.ForeColor=this.headBuyForeColor;
			this.titleName.BackColor=this.headDescribeBackColor;
			this.titleName.ForeColor=this.headDescribeForeColor;
			this.titleSellBailBuyPrice.BackColor=this.headSellBackColor;
			this.titleSellBailBuyPrice.ForeColor=this.headSellForeColor;
			this.titleSellBailSalePrice.BackColor=this.headSellBackColor;
			this.titleSellBailSalePrice.ForeColor=this.headSellForeColor;
			this.titleSellFillPrice.BackColor=this.headSellBackColor;
			this.titleSellFillPrice.ForeColor=this.headSellForeColor;
			this.titleSellUpDownPrice.BackColor=this.headSellBackColor;
			this.titleSellUpDownPrice.ForeColor=this.headSellForeColor;
			this.titleSellFillAmount.BackColor=this.headSellBackColor;
			this.titleSellFillAmount.ForeColor=this.headSellForeColor;
			this.titleSellFillAllAmount.BackColor=this.headSellBackColor;
			this.titleSellFillAllAmount.ForeColor=this.headSellForeColor;
			this.titleSellProfitLossPoint.BackColor=this.headSellBackColor;
			this.titleSellProfitLossPoint.ForeColor=this.headSellForeColor;
			this.titleBuy.BackColor=this.titleBuyBackColor;
			this.titleBuy.ForeColor=this.titleBuyForeColor;
			this.titleDescribe.BackColor=this.titleDescribeBackColor;
			this.titleDescribe.ForeColor=this.titleDescribeForeColor;
			this.titleSell.BackColor=this.titleSellBackColor;
			this.titleSell.ForeColor=this.titleSellForeColor;
			// Even indexes take the odd palette, because index 0 is the first row when counting
			// from one.
			for(int i=0;i<this.mUserDefineCount;i++)
			{
				if(i%2==0)
				{
					this.labBuyBailBuyPrice[i].BackColor=this.oddBuyBackColor;
					this.labBuyBailBuyPrice[i].ForeColor=this.oddBuyForeColor;
					this.labBuyBailBuyPrice[i].Tag=new LabelColorQuotation(this.oddBuyForeColor,this.oddBuyBackColor,null);
					this.labBuyBailSalePrice[i].BackColor=this.oddBuyBackColor;
					this.labBuyBailSalePrice[i].ForeColor=this.oddBuyForeColor;
					this.labBuyBailSalePrice[i].Tag=new LabelColorQuotation(this.oddBuyForeColor,this.oddBuyBackColor,null);
					this.labBuyFillPrice[i].BackColor=this.oddBuyBackColor;
					this.labBuyFillPrice[i].ForeColor=this.oddBuyForeColor;
					this.labBuyFillPrice[i].Tag=new LabelColorQuotation(this.oddBuyForeColor,this.oddBuyBackColor,null);
					this.labBuyUpDownPrice[i].BackColor=this.oddBuyBackColor;
					this.labBuyUpDownPrice[i].ForeColor=this.oddBuyForeColor;
					this.labBuyUpDownPrice[i].Tag=new LabelColorQuotation(this.oddBuyForeColor,this.oddBuyBackColor,null);
					this.labBuyFillAmount[i].BackColor=this.oddBuyBackColor;
					this.labBuyFillAmount[i].ForeColor=this.oddBuyForeColor;
					this.labBuyFillAmount[i].Tag=new LabelColorQuotation(this.oddBuyForeColor,this.oddBuyBackColor,null);
					this.labBuyFillAllAmount[i].BackColor=this.oddBuyBackColor;
					this.labBuyFillAllAmount[i].ForeColor=this.oddBuyForeColor;
					this.labBuyFillAllAmount[i].Tag=new LabelColorQuotation(this.oddBuyForeColor,this.oddBuyBackColor,null);
					this.labBuyProfitLossPoint[i].BackColor=this.oddBuyBackColor;
					this.labBuyProfitLossPoint[i].ForeColor=this.oddBuyForeColor;
					this.labBuyProfitLossPoint[i].Tag=new LabelColorQuotation(this.oddBuyForeColor,this.oddBuyBackColor,null);
					this.labName[i].BackColor=this.oddDescribeBackColor;
					this.labName[i].ForeColor=this.oddDescribeForeColor;
					this.labName[i].Tag=new LabelColorQuotation(this.oddDescribeForeColor,this.oddDescribeBackColor,null);
					this.labSellBailBuyPrice[i].BackColor=this.oddSellBackColor;
					this.labSellBailBuyPrice[i].ForeColor=this.oddSellForeColor;
					this.labSellBailBuyPrice[i].Tag=new LabelColorQuotation(this.oddSellForeColor,this.oddSellBackColor,null);
					this.labSellBailSalePrice[i].BackColor=this.oddSellBackColor;
					this.labSellBailSalePrice[i].ForeColor=this.oddSellForeColor;
					this.labSellBailSalePrice[i].Tag=new LabelColorQuotation(this.oddSellForeColor,this.oddSellBackColor,null);
					this.labSellFillPrice[i].BackColor=this.oddSellBackColor;
					this.labSellFillPrice[i].ForeColor=this.oddSellForeColor;
					this.labSellFillPrice[i].Tag=new LabelColorQuotation(this.oddSellForeColor,this.oddSellBackColor,null);
					this.labSellUpDownPrice[i].BackColor=this.oddSellBackColor;
					this.labSellUpDownPrice[i].ForeColor=this.oddSellForeColor;
					this.labSellUpDownPrice[i].Tag=new LabelColorQuotation(this.oddSellForeColor,this.oddSellBackColor,null);
					this.labSellFillAmount[i].BackColor=this.oddSellBackColor;
					this.labSellFillAmount[i].ForeColor=this.oddSellForeColor;
					this.labSellFillAmount[i].Tag=new LabelColorQuotation(this.oddSellForeColor,this.oddSellBackColor,null);
					this.labSellFillAllAmount[i].BackColor=this.oddSellBackColor;
					this.labSellFillAllAmount[i].ForeColor=this.oddSellForeColor;
					this.labSellFillAllAmount[i].Tag=new LabelColorQuotation(this.oddSellForeColor,this.oddSellBackColor,null);
					this.labSellProfitLossPoint[i].BackColor=this.oddSellBackColor;
					this.labSellProfitLossPoint[i].ForeColor=this.oddSellForeColor;
					this.labSellProfitLossPoint[i].Tag=new LabelColorQuotation(this.oddSellForeColor,this.oddSellBackColor,null);
				}
				else
				{
					this.labBuyBailBuyPrice[i].BackColor=this.evenBuyBackColor;
					this.labBuyBailBuyPrice[i].ForeColor=this.evenBuyForeColor;
					this.labBuyBailBuyPrice[i].Tag=new LabelColorQuotation(this.evenBuyForeColor,this.evenBuyBackColor,null);
					this.labBuyBailSalePrice[i].BackColor=this.evenBuyBackColor;
					this.labBuyBailSalePrice[i].ForeColor=this.evenBuyForeColor;
					this.labBuyBailSalePrice[i].Tag=new LabelColorQuotation(this.evenBuyForeColor,this.evenBuyBackColor,null);
					this.labBuyFillPrice[i].BackColor=this.evenBuyBackColor;
					this.labBuyFillPrice[i].ForeColor=this.evenBuyForeColor;
					this.labBuyFillPrice[i].Tag=new LabelColorQuotation(this.evenBuyForeColor,this.evenBuyBackColor,null);
					this.labBuyUpDownPrice[i].BackColor=this.evenBuyBackColor;
					this.labBuyUpDownPrice[i].ForeColor=this.evenBuyForeColor;
					this.labBuyUpDownPrice[i].Tag=new LabelColorQuotation(this.evenBuyForeColor,this.evenBuyBackColor,null);
					this.labBuyFillAmount[i].BackColor=this.evenBuyBackColor;
					this.labBuyFillAmount[i].ForeColor=this.evenBuyForeColor;
					this.labBuyFillAmount[i].Tag=new LabelColorQuotation(this.evenBuyForeColor,this.evenBuyBackColor,null);
					this.labBuyFillAllAmount[i].BackColor=this.evenBuyBackColor;
					this.labBuyFillAllAmount[i].ForeColor=this.evenBuyForeColor;
					this.labBuyFillAllAmount[i].Tag=new LabelColorQuotation(this.evenBuyForeColor,this.evenBuyBackColor,null);
					this.labBuyProfitLossPoint[i].BackColor=this.evenBuyBackColor;
					this.labBuyProfitLossPoint[i].ForeColor=this.evenBuyForeColor;
					this.labBuyProfitLossPoint[i].Tag=new LabelColorQuotation(this.evenBuyForeColor,this.evenBuyBackColor,null);
					this.labBuyFillAllAmount[i].BackColor=this.evenBuyBackColor;
					this.labBuyFillAllAmount[i].ForeColor=this.evenBuyForeColor;
					this.labBuyFillAllAmount[i].Tag=new LabelColorQuotation(this.evenBuyForeColor,this.evenBuyBackColor,null);
					this.labName[i].BackColor=this.evenDescribeBackColor;
					this.labName[i].ForeColor=this.evenDescribeForeColor;
					this.labName[i].Tag=new LabelColorQuotation(this.evenDescribeForeColor,this.evenDescribeBackColor,null);
					this.labSellBailBuyPrice[i].BackColor=this.evenSellBackColor;
					this.labSellBailBuyPrice[i].ForeColor=this.evenSellForeColor;
					this.labSellBailBuyPrice[i].Tag=new LabelColorQuotation(this.evenSellForeColor,this.evenSellBackColor,null);
					this.labSellBailSalePrice[i].BackColor=this.evenSellBackColor;
					this.labSellBailSalePrice[i].ForeColor=this.evenSellForeColor;
					this.labSellBailSalePrice[i].Tag=new LabelColorQuotation(this.evenSellForeColor,this.evenSellBackColor,null);
					this.labSellFillPrice[i].BackColor=this.evenSellBackColor;
					this.labSellFillPrice[i].ForeColor=this.evenSellForeColor;
					this.labSellFillPrice[i].Tag=new LabelColorQuotation(this.evenSellForeColor,this.evenSellBackColor,null);
					this.labSellUpDownPrice[i].BackColor=this.evenSellBackColor;
					this.labSellUpDownPrice[i].ForeColor=this.evenSellForeColor;
					this.labSellUpDownPrice[i].Tag=new LabelColorQuotation(this.evenSellForeColor,this.evenSellBackColor,null);
					this.labSellFillAmount[i].BackColor=this.evenSellBackColor;
					this.labSellFillAmount[i].ForeColor=this.evenSellForeColor;
					this.labSellFillAmount[i].Tag=new LabelColorQuotation(this.evenSellForeColor,this.evenSellBackColor,null);
					this.labSellFillAllAmount[i].BackColor=this.evenSellBackColor;
					this.labSellFillAllAmount[i].ForeColor=this.evenSellForeColor;
					this.labSellFillAllAmount[i].Tag=new LabelColorQuotation(this.evenSellForeColor,this.evenSellBackColor,null);
					this.labSellProfitLossPoint[i].BackColor=this.evenSellBackColor;
					this.labSellProfitLossPoint[i].ForeColor=this.evenSellForeColor;
					this.labSellProfitLossPoint[i].Tag=new LabelColorQuotation(this.evenSellForeColor,this.evenSellBackColor,null);
				}
			}
		}
		/// <summary>
		/// Public entry point for a palette change: it reloads the fields, then reapplies them. The
		/// order matters because SetupColors reads the fields.
		/// </summary>
		public void ChangeDisplayColors()
		{			
			ChangeColor();
			SetupColors();
		}
		private void panel_Resize(object sender, System.EventArgs e)
		{
		}
		#region "改變行情商品事件"
		/// <summary>
		/// Refills the strike combo with the distinct strikes of the chosen product's call rows,
		/// sorted by settlement year and month, then rebuilds the grid for that product. At least
		/// one call row must exist for the chosen name, since arrdr[0] is read.
		/// </summary>
		private void cbQuotationChoose_SelectedValueChanged(object sender, System.EventArgs e)
		{
			cbStrikeChoose.Items.Clear();
			Hashtable hshQuotationItem=new Hashtable();
			// Single quotes in the name are doubled so the DataTable filter expression stays a
			// valid string literal.
			DataRow[] arrdr=this.dtOptions.Select("Org_FutureName = '"+this.cbQuotationChoose.Text.Replace("'","''")+"' and options = 'C'","SettlementY,SettlementM");
			cbStrikeChoose.Text=Convert.ToSingle(arrdr[0]["StrikePrice"]).ToString("F0");
			for(int i=0;i<arrdr.Length;i++)
			{
				if(!hshQuotationItem.ContainsKey(arrdr[i]["StrikePrice"].ToString()))
				{
					hshQuotationItem.Add(arrdr[i]["StrikePrice"].ToString() ,null);
					this.cbStrikeChoose.Items.Add(Convert.ToSingle(arrdr[i]["StrikePrice"]).ToString("F0"));
				}
			}
			ChangeGoods();
		}
		/// <summary>
		/// Rebuilds the grid for the product in cbQuotationChoose. All state is cleared, the rows
		/// sharing the strike of the first sorted row are registered in oldList and listed by
		/// month, and the client is asked for data again.
		/// </summary>
		private void ChangeGoods()
		{
			// Cells, month keys and the contract map are cleared first, so from here on the
			// arrival handler drops updates for the previous product.
			ClearLabels();
			alistStrikePrice.Clear();
			oldList.Clear();
			// Sorting by year, month and strike makes the first row the lowest strike of the
			// earliest month, and that strike is the one shown.
			DataRow[] arraydr=dtOptions.Select("Org_FutureName = '"+this.cbQuotationChoose.Text.Replace("'","''")+"'" ,"SettlementY , SettlementM , StrikePrice");
			if(arraydr.Length<1)
			{
				return;
			}
			string strKey=arraydr[0]["StrikePrice"].ToString();
			for(int i=0;i<arraydr.Length;i++)
			{
				string strStrKey=arraydr[i]["StrikePrice"].ToString();
				if(arraydr[i]["Org_FutureName"].ToString()==this.cbQuotationChoose.Text&&strKey==strStrKey)
				{
					QuotationBoard info=new QuotationBoard();
					QuotationBoard lastInfo=null;
					info.AddFutureKey(arraydr[i]["ExchangeID"].ToString() ,arraydr[i]["CommodityID"].ToString() ,arraydr[i]["Options"].ToString() ,
						arraydr[i]["SettlementY"].ToString() ,arraydr[i]["SettlementM"].ToString() ,arraydr[i]["StrikePrice"].ToString());
					// Registered before OrderFuture, so an arrival for this contract is accepted
					// even when the client holds nothing for it yet.
					oldList.Add(info.fKey.GetID() ,info);
					lastInfo=InfoClient.OrderFuture(info.fKey);
					if(lastInfo!=null)
					{
						info=lastInfo;
						oldList[info.fKey.GetID()]=info;
						SetInformation(info);
					}
					// Only call rows add a month, so a month appears once when it has a single
					// call at this strike.
					if(arraydr[i]["Options"].ToString()=="C")	//比對是否為CALL
					{
						alistStrikePrice.Add(FutureKey.SettlementADYear(arraydr[i]["SettlementY"]).ToString()+arraydr[i]["SettlementM"].ToString().PadLeft(2 ,'0'));
					}
				}
			}
			try
			{
				for(int i=0;i<alistStrikePrice.Count;i++)
				{
					this.labName[i].Text=Convert.ToSingle(alistStrikePrice[i]).ToString("F0");
					if(i%2==0)
					{
						this.labName[i].BackColor=this.oddDescribeBackColor;
					}
					else
					{
						this.labName[i].BackColor=this.evenDescribeBackColor;
					}
				}
			}
			catch(Exception ex) 
			{
				Console.WriteLine(ex.Message);
			}
			// Unlike the start-up view, the header holds only the product name here.
			this.titleDescribe.Text=arraydr[0]["Org_FutureName"].ToString();
			InfoClient.SendFutureKey();
			// ReLoadFuture is called only on a product switch, after the key set has been sent.
			InfoClient.ReLoadFuture();
		}
		/// <summary>
		/// A strike change rebuilds the grid for the current product at the chosen strike.
		/// </summary>
		private void cbStrikeChoose_SelectedValueChanged(object sender, System.EventArgs e)
		{
			ChangeGoodsByDate();
		}
		/// <summary>
		/// Rebuilds the grid for the current product at the strike in cbStrikeChoose, with one row
		/// per settlement month showing its call and put.
		/// </summary>
		private void ChangeGoodsByDate()
		{
			ClearLabels();
			alistStrikePrice.Clear();
			oldList.Clear();
			// An empty strike shows a message and leaves the grid cleared.
			if(cbStrikeChoose.Text.Length==0)
			{
				MessageBox.Show(LocalString.GetString("字串不能為空白"));
				return;
			}
			// Both combo texts are quote-escaped before they go into the filter.
			DataRow[] arraydr=this.dtOptions.Select("Org_FutureName = '"+this.cbQuotationChoose.Text.Replace("'","''")+"' and StrikePrice = '"+this.cbStrikeChoose.Text.Replace("'","''")+"'" ,"StrikePrice");
			if(arraydr.Length<1)
			{
				return;
			}
			for(int i=0;i<arraydr.Length;i++)
			{
				QuotationBoard info=new QuotationBoard();
				QuotationBoard lastInfo=null;
				info.AddFutureKey(arraydr[i]["ExchangeID"].ToString() ,arraydr[i]["CommodityID"].ToString() ,
					arraydr[i]["Options"].ToString() ,arraydr[i]["SettlementY"].ToString() ,
					arraydr[i]["SettlementM"].ToString() ,arraydr[i]["StrikePrice"].ToString());
				if(!alistStrikePrice.Contains(FutureKey.SettlementADYear(arraydr[i]["SettlementY"]).ToString()+arraydr[i]["SettlementM"].ToString().PadLeft(2 ,'0')))
				{
					alistStrikePrice.Add(FutureKey.SettlementADYear(arraydr[i]["SettlementY"]).ToString()+arraydr[i]["SettlementM"].ToString().PadLeft(2 ,'0'));
				}
				// The row is labelled before SetInformation for the same reason as in
				// InitializeNetwork: the row is found by its month text.
				int id=alistStrikePrice.Count-1;
				if(id>=0 && id<alistStrikePrice.Count)
				{
					labName[id].Text=Convert.ToSingle(alistStrikePrice[id]).ToString("F0");
				}
				// Hashtable.Add throws on a duplicate contract ID; when the client returns a
				// board, the indexer below replaces the entry with it.
				oldList.Add(info.fKey.GetID() ,info);
				lastInfo=InfoClient.OrderFuture(info.fKey);
				if(lastInfo!=null)
				{
					oldList[info.fKey.GetID()]=lastInfo;
					info=lastInfo;
					SetInformation(info);
				}
			}
			try
			{
				for(int i=0;i<alistStrikePrice.Count;i++)
				{
					this.labName[i].Text=Convert.ToSingle(alistStrikePrice[i]).ToString("F0");
					if(i%2==0)
					{
						this.labName[i].BackColor=this.oddDescribeBackColor;
					}
					else
					{
						this.labName[i].BackColor=this.evenDescribeBackColor;
					}
				}
			}
			catch(Exception ex) 
			{
				Console.WriteLine(ex.Message);
			}
			this.titleDescribe.Text=arraydr[0]["Org_FutureName"].ToString();
			InfoClient.SendFutureKey();
		}
		/// <summary>
		/// Empties every cell's text and drops the board reference from the four clickable columns,
		/// so Grid_Click ignores those rows until new data arrives. Colours, including those saved
		/// in the Tags, are left as they were.
		/// </summary>
		private void ClearLabels()
		{
			for(int i=0;i<this.labName.Length;i++)
			{
				LabelColorQuotation tgyBuyBailBuyPrice=(LabelColorQuotation)this.labBuyBailBuyPrice[i].Tag;
				tgyBuyBailBuyPrice.qb=null;
				this.labBuyBailBuyPrice[i].Tag=tgyBuyBailBuyPrice;
				LabelColorQuotation tgyBuyBailSalePrice=(LabelColorQuotation)this.labBuyBailSalePrice[i].Tag;
				tgyBuyBailSalePrice.qb=null;
				this.labBuyBailSalePrice[i].Tag=tgyBuyBailSalePrice;
				LabelColorQuotation tgySellBailBuyPrice=(LabelColorQuotation)this.labSellBailBuyPrice[i].Tag;
				tgySellBailBuyPrice.qb=null;
				this.labSellBailBuyPrice[i].Tag=tgySellBailBuyPrice;
				LabelColorQuotation tgySellBailSalePrice=(LabelColorQuotation)this.labSellBailSalePrice[i].Tag;
				tgySellBailSalePrice.qb=null;
				this.labSellBailSalePrice[i].Tag=tgySellBailSalePrice;
				this.labBuyBailBuyPrice[i].Text="";
				this.labBuyBailSalePrice[i].Text="";
				this.labBuyFillAllAmount[i].Text="";
				this.labBuyFillAmount[i].Text="";
				this.labBuyUpDownPrice[i].Text="";
				this.labBuyFillPrice[i].Text="";
				this.labBuyProfitLossPoint[i].Text="";
				this.labName[i].Text="";
				this.labSellBailBuyPrice[i].Text="";
				this.labSellBailSalePrice[i].Text="";
				this.labSellFillAllAmount[i].Text="";
				this.labSellFillAmount[i].Text="";
				this.labSellFillPrice[i].Text="";
				this.labSellUpDownPrice[i].Text="";
				this.labSellProfitLossPoint[i].Text="";
			}
		}
		#endregion
		#region 處理Grids Label事件
		/// <summary>
		/// Highlights the cell under the pointer; the Tag still holds the resting colours that
		/// Grid_MouseLeave puts back. A tooltip is set only when the label's Name equals one of the
		/// case strings.
		/// </summary>
		private void Grid_MouseEnter(object sender ,EventArgs e)
		{
			Label source=(Label)sender;
			source.ForeColor=this.colorChoosedFont;
			source.BackColor=this.colorChoosed;
			switch(source.Name)
			{
				case "labName":
					tTip.SetToolTip(source ,LocalString.GetString("技術線圖"));
					break;
				case "labBailBuyPrice":
					tTip.SetToolTip(source ,LocalString.GetString("買進"));
					break;
				case "labBailSalePrice":
					tTip.SetToolTip(source ,LocalString.GetString("賣出"));
					break;
			}
		}
		/// <summary>
		/// Restores the colours saved last by CompareReferPrice or SetupColors.
		/// </summary>
		private void Grid_MouseLeave(object sender ,EventArgs e)
		{
			Label source=(Label)sender;
			LabelColorQuotation tgy=(LabelColorQuotation)source.Tag;
			source.ForeColor=tgy.ForeColor;
			source.BackColor=tgy.BackColor;
		}
		/// <summary>
		/// Turns a click on a bid or ask cell into an order request. A bid cell gives side "S"
		/// priced at the bid, and an ask cell gives side "B" priced at the ask. Nothing is raised
		/// when the cell holds no board or the chosen price equals CommodityNullValue.
		/// </summary>
		private void Grid_Click(object sender ,EventArgs e)
		{
			//
			Label source=(Label)sender;
			LabelColorQuotation tgy=(LabelColorQuotation)source.Tag;
			if(tgy.qb==null)
			{
				return;
			}
			// Only the clone receives the order price; the board held in the Tag is not written to
			// here.
			QuotationBoard info=tgy.qb.Clone();
			string strBuyOrSell=null;
			if(source.Name=="labBuyBailBuyPrice"||source.Name=="labSellBailBuyPrice")
			{
				strBuyOrSell="S";
				info.dOrderPrice=info.BailBuyPrice;
				// OrderPrice is the string form of dOrderPrice.
				info.OrderPrice=info.dOrderPrice.ToString();
			}
			else if(source.Name=="labBuyBailSalePrice"||source.Name=="labSellBailSalePrice")
			{
				strBuyOrSell="B";
				info.dOrderPrice=info.BailSellPrice;
				info.OrderPrice=info.dOrderPrice.ToString();
			}
			else
			{
				return;
			}
			if(strBuyOrSell=="B"&&info.BailSellPrice==info.CommodityNullValue)
			{
				return;
			}
			else if(strBuyOrSell=="S"&&info.BailBuyPrice==info.CommodityNullValue)
			{
				return;
			}
			if(this.LabelChooseEvent!=null)
			{
				// The clone is passed as the sender argument, and the side as the second argument.
				this.LabelChooseEvent(info ,strBuyOrSell);
			}
		}
		#endregion
	}
}
