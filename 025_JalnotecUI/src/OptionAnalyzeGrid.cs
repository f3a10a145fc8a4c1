/*
 * Shows an option chain for one product and settlement month as a grid of label columns. Call
 * analytics and fill price are on the left, the strike is in the middle, and the mirrored put
 * columns are on the right. The constructor builds the columns, then subscribes the underlying and
 * each option of the first month through the InformationTableClient. Boards come back from
 * OrderFuture or FutureDataArrivalEvent, and SetInformation renders them, using the latest
 * underlying price with OptionAnalyzePoints. oldList decides which boards count. The combo boxes
 * rebuild the grid for another product or month, and a 1.5-second timer drives a two-stage flash
 * on changed labels.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Timers;

using DALREBEX.GALDELOR;
using GlobalVInfo = DALREBEX.GALDELOR.GlobalVInfo;
using Jalnotec.Stocks;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Analyze;
using Jalnotec.Messages;

namespace Jalnotec.UI
{
	/// <summary>
	/// OptionAnalyzeGrid 的摘要描述。
	/// </summary>
	public class OptionAnalyzeGrid : System.Windows.Forms.UserControl,IGrid
	{
		#region 宣告
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shared quote source. The constructor subscribes two of its events and Dispose removes
		/// them, so the client keeps calling into this control until it is disposed.
		/// </summary>
		private InformationTableClient InfoClient;
		
		//Buy of OptionQuotationGrid Color
		private Color titleBuyForeColor;
		private Color titleBuyBackColor;
		
		//Sell of OptionQuotationGrid Color
		private Color titleSellForeColor;
		private Color titleSellBackColor;

		//title of OptionQuotationGrid Color
		private Color titleDescribeForeColor;
		private Color titleDescribeBackColor;

		//Head of OptionQuotationGrid Color
		private Color headBuyForeColor;
		private Color headBuyBackColor;
		private Color headSellForeColor;
		private Color headSellBackColor;
		private Color headDescribeForeColor;
		private Color headDescribeBackColor;

		//Border of OptionQuotationGrid Color
		private Color borderColor;	//未使用

		//Row of OptionQuotationGrid Color
		private Color oddDescribeBackColor;
		private Color oddDescribeForeColor;
		private Color evenDescribeBackColor;
		private Color evenDescribeForeColor;
		private Color oddBuyForeColor;
		private Color oddBuyBackColor;
		private Color evenBuyForeColor;
		private Color evenBuyBackColor;
		private Color oddSellForeColor;
		private Color oddSellBackColor;
		private Color evenSellForeColor;
		private Color evenSellBackColor;
		private Color mBackColor;

		// 報價看盤價格上色顏色
		private Color colorDown;
		private Color colorUp;
		// 報價看盤一般文字顏色
		private Color colorEqual;
		private Color colorContent;

		/// <summary>
		/// Limit colors replace both the font and the back color when a fill price sits exactly on
		/// its limit price.
		/// </summary>
		private Color colorLimitUpFont;
		private Color colorLimitDownFont;
		private Color colorLimitUpBackGround;
		private Color colorLimitDownBackGround;

		/// <summary>
		/// Hover highlight colors, applied by Grid_MouseEnter to the fill-price labels.
		/// </summary>
		private Color colorChoosed;
		private Color colorChoosedFont;

		private Color colorSplitter;
		/// <summary>
		/// Stage-one and stage-two flash colors used by CheckLabelChange and GoBackLabelEffect.
		/// </summary>
		private Color colorEffectText1;
		private Color colorEffectBack1;
		private Color colorEffectText2;
		private Color colorEffectBack2;

		// 標題列顏色
		private Color ControlTitleFore;
		private Color ControlTitleBack;
		private Color ControlTitleLabelFore;
		private Color ControlTitleLabelBack;
		private Color ControlTitleComboBoxFore;
		private Color ControlTitleComboBoxBack;

		// 改變顏色的變數
		private System.Timers.Timer timerLabelEffect;
		/// <summary>
		/// Caption at the left of the top bar; SetInformation overwrites it with the underlying's
		/// name, spot price and historical volatility.
		/// </summary>
		private Label labQuotationTitle;
		/// <summary>
		/// Lists settlement months as a converted year followed by a two-digit month; its text is
		/// what ChangeGoodsByDate slices.
		/// </summary>
		private System.Windows.Forms.ComboBox cbStrikeChoose;
		/// <summary>
		/// Lists product names; a change rebuilds the month list and reloads the grid through
		/// ChangeGoods.
		/// </summary>
		private System.Windows.Forms.ComboBox cbQuotationChoose;
		private System.Windows.Forms.Panel pQuotationTitle;

		/// <summary>
		/// Raised by Grid_Click with the QuotationBoard stored in the clicked fill-price label's
		/// Tag as the first argument and a letter chosen by the label's Name as the second.
		/// </summary>
		public event LabelChooseHandler LabelChooseEvent;


		/// <summary>
		/// Shared calculator: Process stores call and put results on this object and SetInformation
		/// reads them right afterwards, so each Process-and-read sequence holds the Monitor on this
		/// instance. SetSpareDays re-points it whenever the shown month changes.
		/// </summary>
		OptionAnalyzePoints optionAnalyze;
		/// <summary>
		/// Latest underlying price, set only by boards whose option code is "N". It stays 0 until
		/// the first such board, and while it is 0 option rows get only their fill price, no
		/// analytics.
		/// </summary>
		float SpotPrice;

		/// <summary>
		/// Replaced in the constructor by the caller's table; the selections here filter it by
		/// CommodityID, Org_FutureName, options, SettlementY, SettlementM and StrikePrice, sort by
		/// rank, and read ExchangeID.
		/// </summary>
		private DataTable dtOptions=new DataTable("OptionOI");
		/// <summary>
		/// Maps a key's GetID() to the latest QuotationBoard for everything this grid has
		/// subscribed. It is empty until InitializeNetwork runs, and every product or month switch
		/// clears and refills it. Hashtable.Add throws on a duplicate ID, so one pass must never
		/// add the same key twice.
		/// </summary>
		Hashtable oldList=new Hashtable(50);
		/// <summary>
		/// Distinct strike strings of the shown month in first-seen order. Index i is the grid row,
		/// and labName[i] shows the strike with F0 formatting, which is the text SetInformation
		/// matches against.
		/// </summary>
		ArrayList alistStrikePrice= new ArrayList(20);
		/// <summary>
		/// Number of label rows built per column; strikes past this count get no row.
		/// </summary>
		int mUserDefineCount=110; //設定資料筆數

		//設定字型
		private System.Drawing.Font titleFont= new Font("新細明體", 10, System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
		private System.Drawing.Font contentFont= new Font("新細明體", 9,System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
		private System.Drawing.Font numberFont= new Font( "Courier New",9, System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
		/// <summary>
		/// Only DisplayStyles.Default is handled by ChangeColor, so any other style leaves the
		/// color fields as they were.
		/// </summary>
		private DisplayStyles mDisplayStyle;
		
		// Panel
		// Call>>
		private System.Windows.Forms.Panel panelCallLambda;
		private System.Windows.Forms.Panel panelCallRho;
		private System.Windows.Forms.Panel panelCallTheta;
		private System.Windows.Forms.Panel panelCallVega;
		private System.Windows.Forms.Panel panelCallGamma;
		private System.Windows.Forms.Panel panelCallDelta;
		private System.Windows.Forms.Panel panelCallImpv;
		private System.Windows.Forms.Panel panelCallDeviate;
		private System.Windows.Forms.Panel panelCallTheoryPrice;
		private System.Windows.Forms.Panel panelCallBailFillPrice;

		// Name
		private System.Windows.Forms.Panel panelName;

		// Put>>
		private System.Windows.Forms.Panel panelPutBailFillPrice;
		private System.Windows.Forms.Panel panelPutTheoryPrice;
		private System.Windows.Forms.Panel panelPutDeviate;
		private System.Windows.Forms.Panel panelPutImpv;
		private System.Windows.Forms.Panel panelPutDelta;
		private System.Windows.Forms.Panel panelPutGamma;
		private System.Windows.Forms.Panel panelPutVega;
		private System.Windows.Forms.Panel panelPutTheta;
		private System.Windows.Forms.Panel panelPutRho;
		private System.Windows.Forms.Panel panelPutLambda;

		private System.Windows.Forms.Panel panelTitle;
		private System.Windows.Forms.Panel panelTitleDescribe;

		// Title
		// Call>>

		private System.Windows.Forms.Label titleCallLambda;
		private System.Windows.Forms.Label titleCallRho;
		private System.Windows.Forms.Label titleCallTheta;
		private System.Windows.Forms.Label titleCallVega;
		private System.Windows.Forms.Label titleCallGamma;
		private System.Windows.Forms.Label titleCallDelta;
		private System.Windows.Forms.Label titleCallImpv;
		private System.Windows.Forms.Label titleCallDeviate;
		private System.Windows.Forms.Label titleCallTheoryPrice;
		private System.Windows.Forms.Label titleCallBailFillPrice;
		
		private System.Windows.Forms.Label titleName;

		//Put>>
		private System.Windows.Forms.Label titlePutBailFillPrice;
		private System.Windows.Forms.Label titlePutTheoryPrice;
		private System.Windows.Forms.Label titlePutDeviate;
		private System.Windows.Forms.Label titlePutImpv;
		private System.Windows.Forms.Label titlePutDelta;
		private System.Windows.Forms.Label titlePutGamma;
		private System.Windows.Forms.Label titlePutVega;
		private System.Windows.Forms.Label titlePutTheta;
		private System.Windows.Forms.Label titlePutRho;
		private System.Windows.Forms.Label titlePutLambda;

		private System.Windows.Forms.Label titleBuy;
		private System.Windows.Forms.Label titleSell;
		private System.Windows.Forms.Label titleDescribe;

		//Label
		//Call>>
		private System.Windows.Forms.Label[] labCallLambda;
		private System.Windows.Forms.Label[] labCallRho;
		private System.Windows.Forms.Label[] labCallTheta;
		private System.Windows.Forms.Label[] labCallVega;
		private System.Windows.Forms.Label[] labCallGamma;
		private System.Windows.Forms.Label[] labCallDelta;
		private System.Windows.Forms.Label[] labCallImpv;
		private System.Windows.Forms.Label[] labCallDeviate;
		private System.Windows.Forms.Label[] labCallTheoryPrice;
		private System.Windows.Forms.Label[] labCallBailFillPrice;
		private System.Windows.Forms.Label[] labName;

		//Put>>
		private System.Windows.Forms.Label[] labPutBailFillPrice;
		private System.Windows.Forms.Label[] labPutTheoryPrice;
		private System.Windows.Forms.Label[] labPutDeviate;
		private System.Windows.Forms.Label[] labPutImpv;
		private System.Windows.Forms.Label[] labPutDelta;
		private System.Windows.Forms.Label[] labPutGamma;
		private System.Windows.Forms.Label[] labPutVega;
		private System.Windows.Forms.Label[] labPutTheta;
		private System.Windows.Forms.Label[] labPutRho;
		private System.Windows.Forms.Label[] labPutLambda;		

		//MouseHover's MouseEvente's  Tooltip

		private System.Windows.Forms.ToolTip tTip;

		#region Initialized Dimension
		//單項OptionAnalyzeGrid初始設定值		
		private int mRowHeight=15;		
		private int mTitleHeight=20;
		/// <summary>
		/// The initial value is overwritten in InitializeControl by the stacked title heights; with
		/// the 22-pixel quotation bar it becomes 68.
		/// </summary>
		private int mColumnTop =62;
		private int mColumnHeight =680;
		/// <summary>
		/// Gap used between the stacked title rows, on both sides of the strike column and before
		/// the first column.
		/// </summary>
		private int BorderWidth=2;
		
		//特效Label
		private ArrayList labelEffectList=new ArrayList();
		/// <summary>
		/// labelEffectList holds the labels showing the first flash color since the last tick.
		/// labelEffectList2 holds those showing the second color, which the next tick restores.
		/// Both are locked on their SyncRoot while they change.
		/// </summary>
		private ArrayList labelEffectList2=new ArrayList();

		//卷軸使用的物件宣告
		private System.Windows.Forms.HScrollBar hsBar= new HScrollBar();
		private System.Windows.Forms.VScrollBar vsBar= new VScrollBar();

		#endregion
		#endregion

		#region 建構、初始化
		/// <summary>
		/// Order matters here. optionAnalyze must exist before InitializeControl, because
		/// CreateQuotationTitle calls SetSpareDays on it. dtOptions must be assigned before
		/// InitializeControl reads it. The label arrays built there must exist before
		/// InitializeNetwork writes strike texts into them.
		/// </summary>
		public OptionAnalyzeGrid(InformationTableClient client, DataTable datatableOptions)
		{
			// Starts from the near-month underlying's settlement year modulo 100 and its
			// settlement month; CreateQuotationTitle then calls SetSpareDays with the first listed
			// call month.
			optionAnalyze = new Jalnotec.Analyze.OptionAnalyzePoints(
				GlobalVInfo.MainApplication.TWCommodity_nearMonth.SettlementADYear()%100,
				GlobalVInfo.MainApplication.TWCommodity_nearMonth.bSettlementMonth);

			InfoClient =	client;
			// Subscribing before the grid exists is harmless: the arrival handler acts only on
			// keys already in oldList, which stays empty until InitializeNetwork.
			InfoClient.FutureDataArrivalEvent +=new InformationTableClient.FutureDataArrivalHandler(InfoClient_FutureDataArrivalEvent);
			// After each successful connection the handler asks the client to send the
			// subscription keys again.
			InfoClient.FutureConnectSuccessEvent += new InformationTableClient.FutureConnectSuccessHandler(InfoClient_FutureConnectSuccessEvent);

			InitializeComponent();
			dtOptions=datatableOptions;
			// One tooltip component serves every hovered label.
			tTip= new ToolTip();
			InitializeControl();		
			InitializeNetwork();
		}

		//把連線取得的值填入class
		private void InitializeNetwork()
		{
			// Loads the TXO option rows ordered by rank, then settlement year and month, then
			// strike; the first row's month becomes the shown month. With no rows the grid stays
			// empty and nothing is subscribed.
			DataRow[] rows = dtOptions.Select("CommodityID = 'TXO'","rank,SettlementY , SettlementM , StrikePrice");
			if(rows.Length<1)
				return;
			
			// Both lists are reset first so the later Hashtable.Add calls start from an empty map.
			alistStrikePrice.Clear();
			oldList.Clear();
			QuotationBoard wrc = new QuotationBoard();
			QuotationBoard AddedBoard = null;
			// The underlying is subscribed first so SpotPrice can be set before option rows need
			// it. A fallback key is built when the application has no near-month commodity.
			FutureKey key= GlobalVInfo.MainApplication.TWCommodity_nearMonth;
			if(key==null)key =new FutureKey("TIM" ,"FITX" ,"N" ,"9" ,"6" ,"0");
			wrc.AddFutureKey( key);
			// A placeholder board is stored under the key first. If OrderFuture returns a board at
			// once, it replaces the placeholder and is rendered immediately; otherwise the row
			// waits for FutureDataArrivalEvent.
			oldList.Add(wrc.fKey.GetID() ,wrc);
			
			AddedBoard=InfoClient.OrderFuture(wrc.fKey);
			if(AddedBoard != null)
			{
				oldList[AddedBoard.fKey.GetID()] = AddedBoard;
				SetInformation(AddedBoard);
			}

			int stkpos=-1;
			// Year and month are joined without padding, and only rows whose joined text equals
			// the first row's take part; e.g. SettlementY "4" with SettlementM "9" gives "49".
			string SettlementYM = rows[0]["SettlementY"].ToString()+rows[0]["SettlementM"].ToString();
			for(int i = 0;i<rows.Length;i++)
			{
				string YM=rows[i]["SettlementY"].ToString()+rows[i]["SettlementM"].ToString();

				if(  rows[i]["CommodityID"].ToString()=="TXO"
					&& SettlementYM == YM)
				{
					double p=Convert.ToDouble(rows[i]["StrikePrice"].ToString());
					// Calls and puts share a strike, so each strike is added once and its first
					// occurrence picks the row; a call and a put at 9000 both land on the row
					// whose labName reads "9000".
					if(alistStrikePrice.Contains(rows[i]["StrikePrice"].ToString())==false)
					{
						alistStrikePrice.Add(rows[i]["StrikePrice"].ToString());
						stkpos = alistStrikePrice.Count-1;
						// Strikes beyond mUserDefineCount stay in alistStrikePrice but get no
						// label, so their boards never find a row in SetInformation.
						if( stkpos>=0 && stkpos<labName.Length)
							labName[stkpos].Text = Convert.ToSingle(alistStrikePrice[stkpos]).ToString("F0");
					}
					// Every matching row, call or put, gets its own board and subscription keyed
					// by exchange, commodity, option code, year, month and strike.
					wrc = new QuotationBoard();
					wrc.AddFutureKey(rows[i]["ExchangeID"].ToString() ,rows[i]["CommodityID"].ToString() ,
						rows[i]["Options"].ToString() ,rows[i]["SettlementY"].ToString() ,
						rows[i]["SettlementM"].ToString() ,rows[i]["StrikePrice"].ToString() );

					
					oldList.Add(wrc.fKey.GetID(),wrc);
					
					AddedBoard=InfoClient.OrderFuture(wrc.fKey);
					if(AddedBoard != null)
					{
						oldList[AddedBoard.fKey.GetID()] = AddedBoard;
						SetInformation(AddedBoard);
					}
				}
			}

			try
			{
				// Rewrites the strike texts and the alternating strike back colors over the whole
				// list. An index past the label count throws; the catch writes it to the console,
				// and the loop stops there.
				for(int i = 0;i<alistStrikePrice.Count;i++)
				{
					labName[i].Text=Convert.ToSingle(alistStrikePrice[i]).ToString("F0");
					if(i% 2==0)
						labName[i].BackColor= oddDescribeBackColor;
					else
						labName[i].BackColor= evenDescribeBackColor;
				}
			}
			catch(Exception ex){Console.WriteLine(ex.Message);}
			
			// Shows the first selected row's product name in the middle title cell.
			titleDescribe.Text=rows[0]["Org_FutureName"].ToString();
			// Sent once, after every OrderFuture call of this pass.
			InfoClient.SendFutureKey();
		}

		private void InitializeControl()
		{
			// With SynchronizingObject set to this control, Elapsed is marshalled onto the UI
			// thread, so GoBackLabelEffect may touch labels directly. The interval is in
			// milliseconds, so a flash step runs every 1.5 seconds.
			timerLabelEffect = new System.Timers.Timer();
			timerLabelEffect.Enabled =true;
			timerLabelEffect.Interval =1500;
			timerLabelEffect.SynchronizingObject =this;
			timerLabelEffect.Elapsed +=new ElapsedEventHandler(timerLabelEffect_Elapsed);

			// Color fields must be loaded before SetupColors paints any control below.
			mDisplayStyle = DisplayStyles.Default;
			ChangeColor();

			// CreateQuotationTitle needs dtOptions set. It reads OptionsRows[0] only when at
			// least one TXO call row exists.
			Panel panelQuotationTitle= CreateQuotationTitle();
			//Size于此加上BorderWidth 讓其與其它column相等
			panelTitleDescribe=new Panel();
			panelTitleDescribe.Name="panelTitleDescribe";
			panelTitleDescribe.Height=mTitleHeight;
			// Stacks below the quotation bar: with that bar at Top 0 and Height 22, this row
			// starts at 22+2 = 24.
			panelTitleDescribe.Top=panelQuotationTitle.Top+panelQuotationTitle.Height+BorderWidth;
			panelTitleDescribe.Left=BorderWidth;

			panelTitle=new Panel();
			panelTitle.Name="panelTitle";
			panelTitle.Height=mTitleHeight;
			panelTitle.Location=new Point(0,0);
			// Column titles start at 24+20+2 = 46.
			panelTitle.Top=panelTitleDescribe.Top+panelTitleDescribe.Height+BorderWidth;
			panelTitle.Left=BorderWidth;

			// Column panels start at 46+20+2 = 68.
			mColumnTop = panelTitle.Height + panelTitle.Top+BorderWidth;
			

			// Call columns are laid out left to right, each at the previous panel's Left plus
			// Width: Lambda 2, Rho 52, Theta 92, Vega 132, Gamma 172, Delta 222, implied
			// volatility 262, deviation 312, theoretical price 362, fill price 412, right edge
			// 462.
			panelCallLambda =new Panel();
			panelCallLambda.Name="panelLambda";
			panelCallLambda.Width=50;
			panelCallLambda.Height=mColumnHeight;
			panelCallLambda.Top=mColumnTop;
			panelCallLambda.Left=BorderWidth;
			panelCallLambda.Resize +=new EventHandler(panel_Resize);

			panelCallRho=new Panel();
			panelCallRho.Name="panelCallRho";
			panelCallRho.Width=40;
			panelCallRho.Height=mColumnHeight;
			panelCallRho.Top=mColumnTop;
			panelCallRho.Left=panelCallLambda.Left+panelCallLambda.Width;
			panelCallRho.Resize +=new EventHandler(panel_Resize);

			panelCallTheta=new Panel();
			panelCallTheta.Name="panelCallTheta";
			panelCallTheta.Width=40;
			panelCallTheta.Height=mColumnHeight;
			panelCallTheta.Top=mColumnTop;
			panelCallTheta.Left=panelCallRho.Left+panelCallRho.Width;
			panelCallTheta.Resize +=new EventHandler(panel_Resize);

			panelCallVega=new Panel();
			panelCallVega.Name="panelCallVega";
			panelCallVega.Width=40;
			panelCallVega.Height=mColumnHeight;
			panelCallVega.Top=mColumnTop;
			panelCallVega.Left=panelCallTheta.Left+panelCallTheta.Width;
			panelCallVega.Resize +=new EventHandler(panel_Resize);

			panelCallGamma=new Panel();
			panelCallGamma.Name="panelCallGamma";
			panelCallGamma.Width=50;
			panelCallGamma.Height=mColumnHeight;
			panelCallGamma.Top=mColumnTop;
			panelCallGamma.Left=panelCallVega.Left+panelCallVega.Width;
			panelCallGamma.Resize +=new EventHandler(panel_Resize);

			panelCallDelta=new Panel();
			panelCallDelta.Name="panelCallDelta";
			panelCallDelta.Width=40;
			panelCallDelta.Height=mColumnHeight;
			panelCallDelta.Top=mColumnTop;
			panelCallDelta.Left=panelCallGamma.Left+panelCallGamma.Width;
			panelCallDelta.Resize +=new EventHandler(panel_Resize);


			panelCallImpv =new Panel();
			panelCallImpv.Name="panelCallImpv";
			panelCallImpv.Width=50;
			panelCallImpv.Height=mColumnHeight;
			panelCallImpv.Top=mColumnTop;
			panelCallImpv.Left=panelCallDelta.Left+panelCallDelta.Width;
			panelCallImpv.Resize +=new EventHandler(panel_Resize);

			panelCallDeviate=new Panel();
			panelCallDeviate.Name="panelCallDeviate";
			panelCallDeviate.Width=50;
			panelCallDeviate.Height=mColumnHeight;
			panelCallDeviate.Top=mColumnTop;
			panelCallDeviate.Left=panelCallImpv.Left+panelCallImpv.Width;
			panelCallDeviate.Resize +=new EventHandler(panel_Resize);

			panelCallTheoryPrice=new Panel();
			panelCallTheoryPrice.Name="panelCallTheoryPrice";
			panelCallTheoryPrice.Width=50;
			panelCallTheoryPrice.Height=mColumnHeight;
			panelCallTheoryPrice.Top=mColumnTop;
			panelCallTheoryPrice.Left=panelCallDeviate.Left+panelCallDeviate.Width;
			panelCallTheoryPrice.Resize +=new EventHandler(panel_Resize);

			panelCallBailFillPrice=new Panel();
			panelCallBailFillPrice.Name="panelCallBailFillPrice";
			panelCallBailFillPrice.Width=50;
			panelCallBailFillPrice.Height=mColumnHeight;
			panelCallBailFillPrice.Top=mColumnTop;
			panelCallBailFillPrice.Left=panelCallTheoryPrice.Left+panelCallTheoryPrice.Width;
			panelCallBailFillPrice.Resize +=new EventHandler(panel_Resize);
			
			panelName=new Panel();
			panelName.Name="panelName";
			panelName.Width=75;
			panelName.Height=mColumnHeight;
			panelName.Top=mColumnTop;
			// The strike column sits BorderWidth to the right of the call block, at 462+2 = 464.
			panelName.Left=panelCallBailFillPrice.Left+panelCallBailFillPrice.Width+BorderWidth;
			panelName.Resize +=new EventHandler(panel_Resize);


			panelPutBailFillPrice=new Panel();
			panelPutBailFillPrice.Name="panelPutBailFillPrice";
			panelPutBailFillPrice.Width=50;
			panelPutBailFillPrice.Height=mColumnHeight;
			panelPutBailFillPrice.Top=mColumnTop;
			// Put columns mirror the calls outward from the strike, starting at 464+75+2 = 541 and
			// ending with Lambda at 951, right edge 1001.
			panelPutBailFillPrice.Left=panelName.Left+panelName.Width+BorderWidth;
			panelPutBailFillPrice.Resize +=new EventHandler(panel_Resize);

			panelPutTheoryPrice=new Panel();
			panelPutTheoryPrice.Name="panelPutTheoryPrice";
			panelPutTheoryPrice.Width=50;
			panelPutTheoryPrice.Height=mColumnHeight;
			panelPutTheoryPrice.Top=mColumnTop;
			panelPutTheoryPrice.Left=panelPutBailFillPrice.Left+panelPutBailFillPrice.Width;
			panelPutTheoryPrice.Resize +=new EventHandler(panel_Resize);

			panelPutDeviate=new Panel();
			panelPutDeviate.Name="panelPutDeviate";
			panelPutDeviate.Width=50;
			panelPutDeviate.Height=mColumnHeight;
			panelPutDeviate.Top=mColumnTop;
			panelPutDeviate.Left=panelPutTheoryPrice.Left+panelPutTheoryPrice.Width;
			panelPutDeviate.Resize +=new EventHandler(panel_Resize);


			panelPutImpv =new Panel();
			panelPutImpv.Name="panelPutImpv";
			panelPutImpv.Width=50;
			panelPutImpv.Height=mColumnHeight;
			panelPutImpv.Top=mColumnTop;
			panelPutImpv.Left=panelPutDeviate.Left+panelPutDeviate.Width;
			panelPutImpv.Resize +=new EventHandler(panel_Resize);

			panelPutDelta=new Panel();
			panelPutDelta.Name="panelPutDelta";
			panelPutDelta.Width=40;
			panelPutDelta.Height=mColumnHeight;
			panelPutDelta.Top=mColumnTop;
			panelPutDelta.Left=panelPutImpv.Left+panelPutImpv.Width;
			panelPutDelta.Resize +=new EventHandler(panel_Resize);

			panelPutGamma=new Panel();
			panelPutGamma.Name="panelSellFillAmount";
			panelPutGamma.Width=50;
			panelPutGamma.Height=mColumnHeight;
			panelPutGamma.Top=mColumnTop;
			panelPutGamma.Left=panelPutDelta.Left+panelPutDelta.Width;
			panelPutGamma.Resize +=new EventHandler(panel_Resize);

			panelPutVega=new Panel();
			panelPutVega.Name="panelPutVega";
			panelPutVega.Width=40;
			panelPutVega.Height=mColumnHeight;
			panelPutVega.Top=mColumnTop;
			panelPutVega.Left=panelPutGamma.Left+panelPutGamma.Width;
			panelPutVega.Resize +=new EventHandler(panel_Resize);

			panelPutTheta=new Panel();
			panelPutTheta.Name="panelPutTheta";
			panelPutTheta.Width=40;
			panelPutTheta.Height=mColumnHeight;
			panelPutTheta.Top=mColumnTop;
			panelPutTheta.Left=panelPutVega.Left+panelPutVega.Width;
			panelPutTheta.Resize +=new EventHandler(panel_Resize);

			panelPutRho=new Panel();
			panelPutRho.Name="panelPutRho";
			panelPutRho.Width=40;
			panelPutRho.Height=mColumnHeight;
			panelPutRho.Top=mColumnTop;
			panelPutRho.Left=panelPutTheta.Left+panelPutTheta.Width;
			panelPutRho.Resize +=new EventHandler(panel_Resize);

			panelPutLambda=new Panel();
			panelPutLambda.Name="panelPutLambda";
			panelPutLambda.Width=50;
			panelPutLambda.Height=mColumnHeight;
			panelPutLambda.Top=mColumnTop;
			panelPutLambda.Left=panelPutRho.Left+panelPutRho.Width;
			panelPutLambda.Resize +=new EventHandler(panel_Resize);

			// One label per row per column; index i in every array is the same strike row.
			labCallLambda=new Label[mUserDefineCount];
			labCallRho=new Label[mUserDefineCount];
			labCallTheta=new Label[mUserDefineCount];
			labCallVega=new Label[mUserDefineCount];
			labCallGamma =new Label[mUserDefineCount];
			labCallDelta =new Label[mUserDefineCount];
			labCallImpv =new Label[mUserDefineCount];
			labCallDeviate = new Label[mUserDefineCount];
			labCallTheoryPrice=new Label[mUserDefineCount];
			labCallBailFillPrice =new Label[mUserDefineCount];
			labName = new Label[mUserDefineCount];
			labPutBailFillPrice = new Label[mUserDefineCount];
			labPutTheoryPrice = new Label[mUserDefineCount];
			labPutDeviate = new Label[mUserDefineCount];
			labPutImpv = new Label[mUserDefineCount];
			labPutDelta = new Label[mUserDefineCount];
			labPutGamma = new Label[mUserDefineCount];
			labPutVega = new Label[mUserDefineCount];
			labPutTheta = new Label[mUserDefineCount];
			labPutRho = new Label[mUserDefineCount];
			labPutLambda = new Label[mUserDefineCount];

			// Sum of all 21 column widths (460 for calls, 75 for the strike, 460 for puts) plus 12
			// pixels of gaps, giving 1007 for the two title rows.
			int totalWidth = panelCallLambda.Width+panelCallRho.Width+panelCallTheta.Width+panelCallVega.Width+panelCallGamma.Width
				+panelCallDelta.Width+panelCallImpv.Width+panelCallDeviate.Width+panelCallTheoryPrice.Width+panelCallBailFillPrice.Width
				+panelName.Width+panelPutBailFillPrice.Width+panelPutTheoryPrice.Width+panelPutImpv.Width+panelPutDeviate.Width
				+panelPutDelta.Width+panelPutGamma.Width+panelPutVega.Width+panelPutTheta.Width+panelPutRho.Width+panelPutLambda.Width
				+BorderWidth*6;

			panelTitleDescribe.Width = totalWidth;
			panelTitle.Width = totalWidth;

			titleCallLambda=new Label();
			titleCallLambda.Name="titleCallLambda";
			titleCallLambda.Width=panelCallLambda.Width;
			titleCallLambda.Height=mTitleHeight;
			// Titles are placed inside panelTitle from x 0, and panelTitle itself sits at x
			// BorderWidth, so each title lines up with its column panel. The strike title is
			// shifted by BorderWidth just like panelName: 460+2 inside the panel, 464 on the
			// control.
			titleCallLambda.Top=0;
			titleCallLambda.Left=0;
			titleCallLambda.Text = "Lambda";
			titleCallLambda.Font=titleFont;
			titleCallLambda.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titleCallLambda);

			titleCallRho = new Label();
			titleCallRho.Name="titleCallRho";
			titleCallRho.Width=panelCallRho.Width;
			titleCallRho.Height=mTitleHeight;
			titleCallRho.Top=0;
			titleCallRho.Left=titleCallLambda.Left+titleCallLambda.Width;
			titleCallRho.Text = "Rho";
			titleCallRho.Font=titleFont;
			titleCallRho.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titleCallRho);

			titleCallTheta = new Label();
			titleCallTheta.Name="titleCallTheta";
			titleCallTheta.Width=panelCallTheta.Width;
			titleCallTheta.Height=mTitleHeight;
			titleCallTheta.Top=0;
			titleCallTheta.Left=titleCallRho.Left+titleCallRho.Width;
			titleCallTheta.Text = "Theta";
			titleCallTheta.Font=titleFont;
			titleCallTheta.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titleCallTheta);

			titleCallVega = new Label();
			titleCallVega.Name="titleBuyUpDownPrice";
			titleCallVega.Width=panelCallVega.Width;
			titleCallVega.Height=mTitleHeight;
			titleCallVega.Top=0;
			titleCallVega.Left=titleCallTheta.Left+titleCallTheta.Width;
			titleCallVega.Text = "Vega";
			titleCallVega.Font=titleFont;
			titleCallVega.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titleCallVega);

			titleCallGamma =new Label();
			titleCallGamma.Name = "titleCallGamma";
			titleCallGamma.Width=panelCallGamma.Width;
			titleCallGamma.Height=mTitleHeight;
			titleCallGamma.Top=0;
			titleCallGamma.Left=titleCallVega.Left+titleCallVega.Width;
			titleCallGamma.Text = "Gamma";
			titleCallGamma.Font = titleFont;
			titleCallGamma.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titleCallGamma);

			titleCallDelta = new Label();
			titleCallDelta.Name="titleCallDelta";
			titleCallDelta.Width=panelCallDelta.Width;
			titleCallDelta.Height=mTitleHeight;
			titleCallDelta.Top=0;
			titleCallDelta.Left=titleCallGamma.Left+titleCallGamma.Width;
			titleCallDelta.Text = "Delta";
			titleCallDelta.Font = titleFont;
			titleCallDelta.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titleCallDelta);

			titleCallImpv =new Label();
			titleCallImpv.Name="titleCallImpv";
			titleCallImpv.Width=panelCallImpv.Width;
			titleCallImpv.Height=mTitleHeight;
			titleCallImpv.Top=0;
			titleCallImpv.Left=titleCallDelta.Left+titleCallDelta.Width;
			titleCallImpv.Text = LocalString.GetString("隱含波");
			titleCallImpv.Font =titleFont;
			titleCallImpv.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titleCallImpv);

			titleCallDeviate=new Label();
			titleCallDeviate.Name="titleCallDeviate";
			titleCallDeviate.Width=panelCallDeviate.Width;
			titleCallDeviate.Height=mTitleHeight;
			titleCallDeviate.Top=0;
			titleCallDeviate.Left=titleCallImpv.Left+titleCallImpv.Width;
			titleCallDeviate.Text = LocalString.GetString("偏離度");
			titleCallDeviate.Font=titleFont;
			titleCallDeviate.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titleCallDeviate);

			titleCallTheoryPrice=new Label();
			titleCallTheoryPrice.Name="titleCallTheoryPrice";
			titleCallTheoryPrice.Width=panelCallTheoryPrice.Width;
			titleCallTheoryPrice.Height=mTitleHeight;
			titleCallTheoryPrice.Top=0;
			titleCallTheoryPrice.Left=titleCallDeviate.Left+titleCallDeviate.Width;
			titleCallTheoryPrice.Text = LocalString.GetString("理論價");
			titleCallTheoryPrice.Font=titleFont;
			titleCallTheoryPrice.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titleCallTheoryPrice);

			titleCallBailFillPrice = new Label();
			titleCallBailFillPrice.Name="titleCallBailFillPrice";
			titleCallBailFillPrice.Width=panelCallBailFillPrice.Width;
			titleCallBailFillPrice.Height=mTitleHeight;
			titleCallBailFillPrice.Top=0;
			titleCallBailFillPrice.Left=titleCallTheoryPrice.Left+titleCallTheoryPrice.Width;
			titleCallBailFillPrice.Text = LocalString.GetString("成交價");
			titleCallBailFillPrice.Font=titleFont;
			titleCallBailFillPrice.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titleCallBailFillPrice);

			titleName = new Label();
			titleName.Name="titleName";
			titleName.Width=panelName.Width;
			titleName.Height=mTitleHeight;
			titleName.Top=0;
			titleName.Left=titleCallBailFillPrice.Left+titleCallBailFillPrice.Width+BorderWidth;
			titleName.Text = LocalString.GetString("履約價");
			titleName.Font=titleFont;
			titleName.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
			panelTitle.Controls.Add(titleName);

			titlePutBailFillPrice=new Label();
			titlePutBailFillPrice.Name="titlePutBailFillPrice";
			titlePutBailFillPrice.Width=panelPutBailFillPrice.Width;
			titlePutBailFillPrice.Height=mTitleHeight;
			titlePutBailFillPrice.Top=0;
			titlePutBailFillPrice.Left=titleName.Left+titleName.Width+BorderWidth;
			titlePutBailFillPrice.Text = LocalString.GetString("成交價");
			titlePutBailFillPrice.Font =titleFont;
			titlePutBailFillPrice.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titlePutBailFillPrice);


			titlePutTheoryPrice =new Label();
			titlePutTheoryPrice.Name="titlePutTheoryPrice";
			titlePutTheoryPrice.Width=panelPutTheoryPrice.Width;
			titlePutTheoryPrice.Height=mTitleHeight;
			titlePutTheoryPrice.Top=0;
			titlePutTheoryPrice.Left=titlePutBailFillPrice.Left+titlePutBailFillPrice.Width;
			titlePutTheoryPrice.Text = LocalString.GetString("理論價");
			titlePutTheoryPrice.Font=titleFont;
			titlePutTheoryPrice.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titlePutTheoryPrice);

			titlePutDeviate = new Label();
			titlePutDeviate.Name="titlePutDeviate";
			titlePutDeviate.Width=panelPutDeviate.Width;
			titlePutDeviate.Height=mTitleHeight;
			titlePutDeviate.Top=0;
			titlePutDeviate.Left=titlePutTheoryPrice.Left+titlePutTheoryPrice.Width;
			titlePutDeviate.Text = LocalString.GetString("偏離度");
			titlePutDeviate.Font=titleFont;
			titlePutDeviate.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titlePutDeviate);

			titlePutImpv=new Label();
			titlePutImpv.Name="titlePutImpv";
			titlePutImpv.Width=panelPutImpv.Width;
			titlePutImpv.Height=mTitleHeight;
			titlePutImpv.Top=0;
			titlePutImpv.Left=titlePutDeviate.Left+titlePutDeviate.Width;
			titlePutImpv.Text = LocalString.GetString("隱含波");
			titlePutImpv.Font =titleFont;
			titlePutImpv.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titlePutImpv);

			titlePutDelta =new Label();
			titlePutDelta.Name="titlePutDelta";
			titlePutDelta.Width=panelPutDelta.Width;
			titlePutDelta.Height=mTitleHeight;
			titlePutDelta.Top=0;
			titlePutDelta.Left=titlePutImpv.Left+titlePutImpv.Width;
			titlePutDelta.Text = "Delta";
			titlePutDelta.Font =titleFont;
			titlePutDelta.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titlePutDelta);

			titlePutGamma=new Label();
			titlePutGamma.Name="titlePutGamma";
			titlePutGamma.Width=panelPutGamma.Width;
			titlePutGamma.Height=mTitleHeight;
			titlePutGamma.Top=0;
			titlePutGamma.Left=titlePutDelta.Left+titlePutDelta.Width;
			titlePutGamma.Text = "Gamma";
			titlePutGamma.Font =titleFont;
			titlePutGamma.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titlePutGamma);

			titlePutVega = new Label();
			titlePutVega.Name="titlePutVega";
			titlePutVega.Width=panelPutVega.Width;
			titlePutVega.Height=mTitleHeight;
			titlePutVega.Top=0;
			titlePutVega.Left=titlePutGamma.Left+titlePutGamma.Width;
			titlePutVega.Text = "Vega";
			titlePutVega.Font =titleFont;
			titlePutVega.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titlePutVega);

			titlePutTheta=new Label();
			titlePutTheta.Name="titlePutTheta";
			titlePutTheta.Width=panelPutTheta.Width;
			titlePutTheta.Height=mTitleHeight;
			titlePutTheta.Top=0;
			titlePutTheta.Left=titlePutVega.Left+titlePutVega.Width;
			titlePutTheta.Text = "Theta";
			titlePutTheta.Font =titleFont;
			titlePutTheta.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titlePutTheta);

			titlePutRho=new Label();
			titlePutRho.Name="titlePutRho";
			titlePutRho.Width=panelPutRho.Width;
			titlePutRho.Height=mTitleHeight;
			titlePutRho.Top=0;
			titlePutRho.Left=titlePutTheta.Left+titlePutTheta.Width;
			titlePutRho.Text = "Rho";
			titlePutRho.Font =titleFont;
			titlePutRho.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titlePutRho);

			titlePutLambda=new Label();
			titlePutLambda.Name="titlePutLambda";
			titlePutLambda.Width=panelPutLambda.Width;
			titlePutLambda.Height=mTitleHeight;
			titlePutLambda.Top=0;
			titlePutLambda.Left=titlePutRho.Left+titlePutRho.Width;
			titlePutLambda.Text = "Lambda";
			titlePutLambda.Font =titleFont;
			titlePutLambda.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
			panelTitle.Controls.Add(titlePutLambda);


			titleBuy =new Label();
			titleBuy.Height=mTitleHeight;
			// The three describe labels span the call block, the strike column and the put block;
			// titleBuy is 464-4 = 460 wide at x 0.
			titleBuy.Width=panelName.Left-BorderWidth*2;
			titleBuy.Font =titleFont;
			titleBuy.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
			titleBuy.Text = LocalString.GetString("買權");
			titleBuy.Left=0;

			titleDescribe=new Label();
			titleDescribe.Text = LocalString.GetString("商品名"); 
			titleDescribe.Name="titleDescribe";
			titleDescribe.Width=panelName.Width;
			titleDescribe.Height=mTitleHeight;
			// titleDescribe starts at 462 inside panelTitleDescribe, which itself sits at x 2, so
			// it lines up with panelName at 464.
			titleDescribe.Left=panelName.Left-BorderWidth;
			titleDescribe.Font=titleFont;
			titleDescribe.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;

			titleSell=new Label();
			titleSell.Font =titleFont;
			titleSell.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
			titleSell.Text = LocalString.GetString("賣權");
			// titleSell starts at 462+75+2 = 539 and is 1001-75-464 = 462 wide, reaching the right
			// edge of the put Lambda column.
			titleSell.Left=titleDescribe.Left+titleDescribe.Width+BorderWidth;
			titleSell.Height=mTitleHeight;
			titleSell.Width=panelPutLambda.Left+panelPutLambda.Width-panelName.Width-panelName.Left;

			// Builds mUserDefineCount rows. Only the two fill-price labels of each row get mouse
			// handlers, so hover highlighting and clicks work on those columns only.
			for(int i=0;i<mUserDefineCount;i++)
			{
				//Call>>
				labCallLambda[i] =new Label();
				labCallLambda[i].Name = "labCallLambda";
				labCallLambda[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labCallLambda[i].Width=panelCallLambda.Width;
				labCallLambda[i].Height=mRowHeight;
				labCallLambda[i].Font =contentFont;
				// Row i starts at i*(mRowHeight+BorderWidth); e.g. row 3 is at 3*17 = 51.
				labCallLambda[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelCallLambda.Controls.Add(labCallLambda[i]);

				labCallRho[i]=new Label();
				labCallRho[i].Name="labCallRho";
				labCallRho[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labCallRho[i].Width=panelCallRho.Width;
				labCallRho[i].Height=mRowHeight;
				labCallRho[i].Font =contentFont;
				labCallRho[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelCallRho.Controls.Add(labCallRho[i]);

				labCallTheta[i]=new Label();
				labCallTheta[i].Name="labCallTheta";
				labCallTheta[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labCallTheta[i].Width=panelCallTheta.Width;
				labCallTheta[i].Height=mRowHeight;
				labCallTheta[i].Font =contentFont;
				labCallTheta[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelCallTheta.Controls.Add(labCallTheta[i]);

				labCallVega[i] =new Label();
				labCallVega[i].Name="labCallVega";
				labCallVega[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labCallVega[i].Width=panelCallVega.Width;
				labCallVega[i].Height=mRowHeight;
				labCallVega[i].Font =contentFont;
				labCallVega[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelCallVega.Controls.Add(labCallVega[i]);

				labCallGamma[i] = new Label();
				labCallGamma[i].Name = "labCallGamma";
				labCallGamma[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labCallGamma[i].Width=panelCallGamma.Width;
				labCallGamma[i].Height=mRowHeight;
				labCallGamma[i].Font =contentFont;
				labCallGamma[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelCallGamma.Controls.Add(labCallGamma[i]);

				labCallDelta[i] = new Label();
				labCallDelta[i].Name = "labCallDelta";
				labCallDelta[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labCallDelta[i].Width=panelCallDelta.Width;
				labCallDelta[i].Height=mRowHeight;
				labCallDelta[i].Font =contentFont;
				labCallDelta[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelCallDelta.Controls.Add(labCallDelta[i]);

				labCallImpv[i] = new Label();
				labCallImpv[i].Name = "labCallImpv";
				labCallImpv[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labCallImpv[i].Width=panelCallImpv.Width;
				labCallImpv[i].Height=mRowHeight;
				labCallImpv[i].Font =contentFont;
				labCallImpv[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelCallImpv.Controls.Add(labCallImpv[i]);

				labCallDeviate[i] =new Label();
				labCallDeviate[i].Name = "labCallDeviate";
				labCallDeviate[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labCallDeviate[i].Width=panelCallDeviate.Width;
				labCallDeviate[i].Height=mRowHeight;
				labCallDeviate[i].Font =contentFont;
				labCallDeviate[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelCallDeviate.Controls.Add(labCallDeviate[i]);

				labCallTheoryPrice[i] = new Label();
				labCallTheoryPrice[i].Name = "labCallTheoryPrice";
				labCallTheoryPrice[i].TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				labCallTheoryPrice[i].Width=panelCallTheoryPrice.Width;
				labCallTheoryPrice[i].Height=mRowHeight;
				labCallTheoryPrice[i].Font =contentFont;
				labCallTheoryPrice[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelCallTheoryPrice.Controls.Add(labCallTheoryPrice[i]);

				labCallBailFillPrice[i] = new Label();
				// The fill-price labels on both sides share this Name, and Grid_MouseEnter and
				// Grid_Click choose their tooltip and letter from it.
				labCallBailFillPrice[i].Name = "labBailBuyPrice";
				labCallBailFillPrice[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labCallBailFillPrice[i].Width=panelCallBailFillPrice.Width;
				labCallBailFillPrice[i].Height=mRowHeight;
				labCallBailFillPrice[i].Font =contentFont;
				labCallBailFillPrice[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				// Hover highlights the label, leaving restores its Tag colors, and a click raises
				// LabelChooseEvent.
				labCallBailFillPrice[i].MouseEnter +=new EventHandler(Grid_MouseEnter);
				labCallBailFillPrice[i].MouseLeave +=new EventHandler(Grid_MouseLeave);
				labCallBailFillPrice[i].Click       +=new EventHandler(Grid_Click);
				panelCallBailFillPrice.Controls.Add(labCallBailFillPrice[i]);

				labName[i] =new Label();
				labName[i].Name = "labName";
				labName[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				labName[i].Width=panelName.Width;
				labName[i].Height=mRowHeight;
				labName[i].Font =contentFont;
				labName[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelName.Controls.Add(labName[i]);

				//Put>>
				labPutBailFillPrice[i] = new Label();
				labPutBailFillPrice[i].Name = "labBailBuyPrice";
				labPutBailFillPrice[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labPutBailFillPrice[i].Width=panelPutBailFillPrice.Width;
				labPutBailFillPrice[i].Height=mRowHeight;
				labPutBailFillPrice[i].Font =contentFont;
				labPutBailFillPrice[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				labPutBailFillPrice[i].MouseEnter +=new EventHandler(Grid_MouseEnter);
				labPutBailFillPrice[i].MouseLeave +=new EventHandler(Grid_MouseLeave);
				labPutBailFillPrice[i].Click       +=new EventHandler(Grid_Click);
				panelPutBailFillPrice.Controls.Add(labPutBailFillPrice[i]);

				labPutTheoryPrice[i] =new Label();
				labPutTheoryPrice[i].Name = "labPutTheoryPrice";
				labPutTheoryPrice[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labPutTheoryPrice[i].Width=panelPutTheoryPrice.Width;
				labPutTheoryPrice[i].Height=mRowHeight;
				labPutTheoryPrice[i].Font =contentFont;
				labPutTheoryPrice[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelPutTheoryPrice.Controls.Add(labPutTheoryPrice[i]);

				labPutDeviate[i] =new Label();
				labPutDeviate[i].Name = "labPutDeviate";
				labPutDeviate[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labPutDeviate[i].Width=panelPutDeviate.Width;
				labPutDeviate[i].Height=mRowHeight;
				labPutDeviate[i].Font =contentFont;
				labPutDeviate[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelPutDeviate.Controls.Add(labPutDeviate[i]);

				labPutImpv[i] = new Label();
				labPutImpv[i].Name = "labPutImpv";
				labPutImpv[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labPutImpv[i].Width=panelPutImpv.Width;
				labPutImpv[i].Height=mRowHeight;
				labPutImpv[i].Font =contentFont;
				labPutImpv[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelPutImpv.Controls.Add(labPutImpv[i]);

				labPutDelta[i] = new Label();
				labPutDelta[i].Name = "labPutDelta";
				labPutDelta[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labPutDelta[i].Width=panelPutDelta.Width;
				labPutDelta[i].Height=mRowHeight;
				labPutDelta[i].Font =contentFont;
				labPutDelta[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelPutDelta.Controls.Add(labPutDelta[i]);

				labPutGamma[i] =new Label();
				labPutGamma[i].Name = "labPutGamma";
				labPutGamma[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labPutGamma[i].Width=panelPutGamma.Width;
				labPutGamma[i].Height=mRowHeight;
				labPutGamma[i].Font =contentFont;
				labPutGamma[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelPutGamma.Controls.Add(labPutGamma[i]);

				labPutVega[i] = new Label();
				labPutVega[i].Name = "labPutVega";
				labPutVega[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labPutVega[i].Width=panelPutVega.Width;
				labPutVega[i].Height=mRowHeight;
				labPutVega[i].Font =contentFont;
				labPutVega[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelPutVega.Controls.Add(labPutVega[i]);

				labPutTheta[i] = new Label();
				labPutTheta[i].Name = "labPutTheta";
				labPutTheta[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labPutTheta[i].Width=panelPutTheta.Width;
				labPutTheta[i].Height=mRowHeight;
				labPutTheta[i].Font =contentFont;
				labPutTheta[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelPutTheta.Controls.Add(labPutTheta[i]);

				labPutRho[i] =new Label();
				labPutRho[i].Name = "labPutRho";
				labPutRho[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labPutRho[i].Width=panelPutRho.Width;
				labPutRho[i].Height=mRowHeight;
				labPutRho[i].Font =contentFont;
				labPutRho[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelPutRho.Controls.Add(labPutRho[i]);

				labPutLambda[i] =new Label();
				labPutLambda[i].Name = "labBailBuyPrice";
				labPutLambda[i].TextAlign=System.Drawing.ContentAlignment.MiddleRight;
				labPutLambda[i].Width=panelPutLambda.Width;
				labPutLambda[i].Height=mRowHeight;
				labPutLambda[i].Font =contentFont;
				labPutLambda[i].Location=new Point(0,i*mRowHeight+i*BorderWidth);
				panelPutLambda.Controls.Add(labPutLambda[i]);

			}
			// Runs only after every label exists, because it writes each label's
			// LabelColorQuotation Tag, which the price coloring, flash and mouse code later cast
			// back.
			SetupColors();
			//Put>>
			this.Controls.Add(panelPutLambda);
			this.Controls.Add(panelPutRho);
			this.Controls.Add(panelPutTheta);
			this.Controls.Add(panelPutVega);
			this.Controls.Add(panelPutGamma);
			this.Controls.Add(panelPutDelta);
			this.Controls.Add(panelPutImpv);
			this.Controls.Add(panelPutDeviate);
			this.Controls.Add(panelPutTheoryPrice);
			this.Controls.Add(panelPutBailFillPrice);
			this.Controls.Add(panelName);
			//Call>>
			this.Controls.Add(panelCallBailFillPrice);
			this.Controls.Add(panelCallTheoryPrice);
			this.Controls.Add(panelCallDeviate);
			this.Controls.Add(panelCallImpv);
			this.Controls.Add(panelCallDelta);
			this.Controls.Add(panelCallGamma);
			this.Controls.Add(panelCallVega);
			this.Controls.Add(panelCallTheta);
			this.Controls.Add(panelCallRho);
			this.Controls.Add(panelCallLambda);
			//-----------------------------------------
			this.Controls.Add(panelTitle);
			panelTitleDescribe.Controls.Add(titleSell);
			panelTitleDescribe.Controls.Add(titleDescribe);
			panelTitleDescribe.Controls.Add(titleBuy);
			this.Controls.Add(panelTitleDescribe);
			// Docked at the top; its Height of 22 is what the stacked offsets above were built on.
			this.Controls.Add(panelQuotationTitle);


			// Lets the user scroll when the control is smaller than the 1007-pixel-wide layout.
			this.AutoScroll=true;
		}

		/// <summary>
		/// Applies the current color fields to the bar, the titles and every row. It also replaces
		/// each row label's Tag with a fresh LabelColorQuotation holding the row colors and no
		/// board. Called at construction and by ChangeDisplayColors; after data has loaded, this
		/// drops the stored boards, so Grid_Click ignores a label until its next quote arrives.
		/// </summary>
		private void SetupColors()
		{
			labQuotationTitle.BackColor = ControlTitleLabelBack;
			labQuotationTitle.ForeColor = ControlTitleLabelFore;
			cbQuotationChoose.BackColor = ControlTitleComboBoxBack;
			cbQuotationChoose.ForeColor = ControlTitleComboBoxFore;
			cbStrikeChoose.BackColor = ControlTitleComboBoxBack;
			cbStrikeChoose.ForeColor = ControlTitleComboBoxFore;
			pQuotationTitle.BackColor = ControlTitleBack;
			this.BackColor=mBackColor;
			panelTitleDescribe.BackColor=mBackColor;
			panelTitle.BackColor=mBackColor;
			panelName.BackColor=mBackColor;

			titleCallLambda.BackColor =headBuyBackColor;
			titleCallLambda.ForeColor=headBuyForeColor;

			titleCallRho.BackColor=headBuyBackColor;
			titleCallRho.ForeColor=headBuyForeColor;

			titleCallTheta.BackColor=headBuyBackColor;
			titleCallTheta.ForeColor=headBuyForeColor;

			titleCallVega.BackColor=headBuyBackColor;
			titleCallVega.ForeColor=headBuyForeColor;

			titleCallGamma.BackColor=headBuyBackColor;
			titleCallGamma.ForeColor=headBuyForeColor;

			titleCallDelta.BackColor=headBuyBackColor;
			titleCallDelta.ForeColor=headBuyForeColor;

			titleCallImpv.BackColor=headBuyBackColor;
			titleCallImpv.ForeColor=headBuyForeColor;

			titleCallDeviate.BackColor =headBuyBackColor;
			titleCallDeviate.ForeColor=headBuyForeColor;;

			titleCallTheoryPrice.BackColor=headBuyBackColor;
			titleCallTheoryPrice.ForeColor=headBuyForeColor;

			titleCallBailFillPrice.BackColor=headBuyBackColor;
			titleCallBailFillPrice.ForeColor =headBuyForeColor;
			
			titleName.BackColor=headDescribeBackColor;
			titleName.ForeColor =headDescribeForeColor;

			titlePutBailFillPrice.BackColor=headSellBackColor;
			titlePutBailFillPrice.ForeColor=headSellForeColor;

			titlePutTheoryPrice.BackColor=headSellBackColor;
			titlePutTheoryPrice.ForeColor=headSellForeColor;

			titlePutDeviate.BackColor=headSellBackColor;
			titlePutDeviate.ForeColor=headSellForeColor;

			titlePutImpv.BackColor=headSellBackColor;
			titlePutImpv.ForeColor=headSellForeColor;

			titlePutDelta.BackColor=headSellBackColor;
			titlePutDelta.ForeColor=headSellForeColor;

			titlePutGamma.BackColor=headSellBackColor;
			titlePutGamma.ForeColor=headSellForeColor;

			titlePutVega.BackColor=headSellBackColor;
			titlePutVega.ForeColor=headSellForeColor;

			titlePutTheta.BackColor=headSellBackColor;
			titlePutTheta.ForeColor=headSellForeColor;

			titlePutRho.BackColor=headSellBackColor;
			titlePutRho.ForeColor=headSellForeColor;

			titlePutLambda.BackColor=headSellBackColor;
			titlePutLambda.ForeColor =headSellForeColor;

			titleBuy.BackColor=titleBuyBackColor;
			titleBuy.ForeColor=titleBuyForeColor;

			titleDescribe.BackColor=titleDescribeBackColor;
			titleDescribe.ForeColor=titleDescribeForeColor;

			titleSell.BackColor=titleSellBackColor;
			titleSell.ForeColor =titleSellForeColor;
			
			// Index 0 is the first visible row, so even indexes take the odd-row colors and odd
			// indexes the even-row colors. The Tag keeps the colors a label returns to after a
			// flash or a hover.
			for(int i=0;i<mUserDefineCount;i++)
			{
				//單列的底色
				if(i%2==0)
				{
					//Call>>
					labCallLambda[i].BackColor =oddBuyBackColor;
					labCallLambda[i].ForeColor=oddBuyForeColor;
					labCallLambda[i].Tag=new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);;

					labCallRho[i].BackColor=oddBuyBackColor;
					labCallRho[i].ForeColor=oddBuyForeColor;
					labCallRho[i].Tag=new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);;

					labCallTheta[i].BackColor=oddBuyBackColor;
					labCallTheta[i].ForeColor=oddBuyForeColor;
					labCallTheta[i].Tag=new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					labCallVega[i].BackColor=oddBuyBackColor;
					labCallVega[i].ForeColor=oddBuyForeColor;
					labCallVega[i].Tag=new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);;

					labCallGamma[i].BackColor=oddBuyBackColor;
					labCallGamma[i].ForeColor=oddBuyForeColor;
					labCallGamma[i].Tag=new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					labCallDelta[i].BackColor=oddBuyBackColor;
					labCallDelta[i].ForeColor=oddBuyForeColor;
					labCallDelta[i].Tag=new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					labCallImpv[i].BackColor=oddBuyBackColor;
					labCallImpv[i].ForeColor=oddBuyForeColor;
					labCallImpv[i].Tag=new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					labCallDeviate[i].BackColor=oddBuyBackColor;
					labCallDeviate[i].ForeColor=oddBuyForeColor;
					labCallDeviate[i].Tag=new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					labCallTheoryPrice[i].BackColor=oddBuyBackColor;
					labCallTheoryPrice[i].ForeColor=oddBuyForeColor;
					labCallTheoryPrice[i].Tag=new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);

					labCallBailFillPrice[i].BackColor=oddBuyBackColor;
					labCallBailFillPrice[i].ForeColor=oddBuyForeColor;
					labCallBailFillPrice[i].Tag=new LabelColorQuotation(oddBuyForeColor,oddBuyBackColor,null);
					

					labName[i].BackColor=oddDescribeBackColor;
					labName[i].ForeColor=oddDescribeForeColor;
					labName[i].Tag=new LabelColorQuotation(oddDescribeForeColor,oddDescribeBackColor,null);
					
					//Put>>

					labPutBailFillPrice[i].BackColor = oddSellBackColor;
					labPutBailFillPrice[i].ForeColor=oddSellForeColor;
					labPutBailFillPrice[i].Tag=new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labPutTheoryPrice[i].BackColor=oddSellBackColor;
					labPutTheoryPrice[i].ForeColor=oddSellForeColor;
					labPutTheoryPrice[i].Tag=new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labPutDeviate[i].BackColor=oddSellBackColor;
					labPutDeviate[i].ForeColor=oddSellForeColor;
					labPutDeviate[i].Tag=new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labPutImpv[i].BackColor = oddSellBackColor;
					labPutImpv[i].ForeColor=oddSellForeColor;
					labPutImpv[i].Tag=new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labPutDelta[i].BackColor=oddSellBackColor;
					labPutDelta[i].ForeColor=oddSellForeColor;
					labPutDelta[i].Tag=new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labPutGamma[i].BackColor=oddSellBackColor;
					labPutGamma[i].ForeColor=oddSellForeColor;
					labPutGamma[i].Tag=new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labPutVega[i].BackColor=oddSellBackColor;
					labPutVega[i].ForeColor=oddSellForeColor;
					labPutVega[i].Tag=new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labPutTheta[i].BackColor=oddSellBackColor;
					labPutTheta[i].ForeColor=oddSellForeColor;
					labPutTheta[i].Tag=new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labPutRho[i].BackColor=oddSellBackColor;
					labPutRho[i].ForeColor=oddSellForeColor;
					labPutRho[i].Tag=new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);

					labPutLambda[i].BackColor =oddSellBackColor;
					labPutLambda[i].ForeColor=oddSellForeColor;
					labPutLambda[i].Tag=new LabelColorQuotation(oddSellForeColor,oddSellBackColor,null);
				}
					//雙列的底色
				else
				{
					//Call>>				
					labCallLambda[i].BackColor=evenBuyBackColor;
					labCallLambda[i].ForeColor=evenBuyForeColor;
					labCallLambda[i].Tag=new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);
			
					labCallRho[i].BackColor=evenBuyBackColor;
					labCallRho[i].ForeColor=evenBuyForeColor;
					labCallRho[i].Tag=new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);
			
					labCallTheta[i].BackColor=evenBuyBackColor;
					labCallTheta[i].ForeColor=evenBuyForeColor;
					labCallTheta[i].Tag=new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);
			
					labCallVega[i].BackColor=evenBuyBackColor;
					labCallVega[i].ForeColor=evenBuyForeColor;
					labCallVega[i].Tag=new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labCallGamma[i].BackColor=evenBuyBackColor;
					labCallGamma[i].ForeColor=evenBuyForeColor;
					labCallGamma[i].Tag=new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labCallDelta[i].BackColor=evenBuyBackColor;
					labCallDelta[i].ForeColor=evenBuyForeColor;
					labCallDelta[i].Tag=new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labCallImpv[i].BackColor=evenBuyBackColor;
					labCallImpv[i].ForeColor=evenBuyForeColor;
					labCallImpv[i].Tag=new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labCallDeviate[i].BackColor=evenBuyBackColor;
					labCallDeviate[i].ForeColor=evenBuyForeColor;
					labCallDeviate[i].Tag=new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labCallTheoryPrice[i].BackColor=evenBuyBackColor;
					labCallTheoryPrice[i].ForeColor=evenBuyForeColor;
					labCallTheoryPrice[i].Tag=new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labCallBailFillPrice[i].BackColor=evenBuyBackColor;
					labCallBailFillPrice[i].ForeColor=evenBuyForeColor;
					labCallBailFillPrice[i].Tag=new LabelColorQuotation(evenBuyForeColor,evenBuyBackColor,null);

					labName[i].BackColor=evenDescribeBackColor;
					labName[i].ForeColor=evenDescribeForeColor;
					labName[i].Tag=new LabelColorQuotation(evenDescribeBackColor,evenDescribeForeColor,null);

					//Put>>
					
					labPutBailFillPrice[i].BackColor = evenSellBackColor;
					labPutBailFillPrice[i].ForeColor=evenSellForeColor;
					labPutBailFillPrice[i].Tag=new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labPutTheoryPrice[i].BackColor=evenSellBackColor;
					labPutTheoryPrice[i].ForeColor=evenSellForeColor;
					labPutTheoryPrice[i].Tag=new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labPutDeviate[i].BackColor=evenSellBackColor;
					labPutDeviate[i].ForeColor=evenSellForeColor;
					labPutDeviate[i].Tag=new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labPutImpv[i].BackColor = evenSellBackColor;
					labPutImpv[i].ForeColor=evenSellForeColor;
					labPutImpv[i].Tag=new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labPutDelta[i].BackColor=evenSellBackColor;
					labPutDelta[i].ForeColor=evenSellForeColor;
					labPutDelta[i].Tag=new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labPutGamma[i].BackColor=evenSellBackColor;
					labPutGamma[i].ForeColor=evenSellForeColor;
					labPutGamma[i].Tag=new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labPutVega[i].BackColor=evenSellBackColor;
					labPutVega[i].ForeColor=evenSellForeColor;
					labPutVega[i].Tag=new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labPutTheta[i].BackColor=evenSellBackColor;
					labPutTheta[i].ForeColor=evenSellForeColor;
					labPutTheta[i].Tag=new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);
				
					labPutRho[i].BackColor=evenSellBackColor;
					labPutRho[i].ForeColor=evenSellForeColor;
					labPutRho[i].Tag=new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

					labPutLambda[i].BackColor =evenSellBackColor;
					labPutLambda[i].ForeColor=evenSellForeColor;
					labPutLambda[i].Tag=new LabelColorQuotation(evenSellForeColor,evenSellBackColor,null);

				}
			}
		}

		/// <summary>
		/// Builds the top bar with a caption, a product combo and a month combo, fills both from
		/// dtOptions and points optionAnalyze at the first call month; it must run after both are
		/// set.
		/// </summary>
		private Panel CreateQuotationTitle()
		{
			//股票代號
			labQuotationTitle=new Label();
			labQuotationTitle.Font = new Font("新細明體", 10, System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point, 136);
			labQuotationTitle.TextAlign=System.Drawing.ContentAlignment.MiddleLeft;
			labQuotationTitle.Text =LocalString.GetString("商品") ;
			labQuotationTitle.AutoSize=true;
			labQuotationTitle.Location=new Point(0,0);
			// Docked controls are laid out in reverse of their add order, so the caption, added
			// last, ends up leftmost, then the product combo, then the month combo; docking
			// overrides the Location values.
			labQuotationTitle.Dock=DockStyle.Left;
			//商品選擇
			cbQuotationChoose=new ComboBox();
			cbQuotationChoose.Font = new Font("新細明體", 10, FontStyle.Regular , System.Drawing.GraphicsUnit.Point, 136);
			cbQuotationChoose.Width=100;
			cbQuotationChoose.Location=new Point(100,0);
			cbQuotationChoose.Dock=DockStyle.Left;
			//fill item(select)
			// 清點
			Hashtable alreadyHas=new Hashtable();
			// Collects each distinct Org_FutureName once from call rows only, since a product's
			// calls and puts carry the same name.
			for(int i = 0;i<dtOptions.Rows.Count;i++)
			{
				if(dtOptions.Rows[i]["options"].ToString()=="C" //cp都只放一次，所以用c代表
					&&alreadyHas.ContainsKey(dtOptions.Rows[i]["Org_FutureName"])==false )
				{
					alreadyHas.Add(dtOptions.Rows[i]["Org_FutureName"],null );
					cbQuotationChoose.Items.Add(dtOptions.Rows[i]["Org_FutureName"]);
				}
			}
			// The change handler is attached after this initial text is set, so setting up the bar
			// does not trigger a reload.
			cbQuotationChoose.Text= LocalString.GetString("台指權");
			cbQuotationChoose.SelectedValueChanged +=new EventHandler(cbQuotationChoose_SelectedValueChanged);

			//選月份
			cbStrikeChoose=new ComboBox();
			cbStrikeChoose.Font = new Font("新細明體", 10, FontStyle.Regular , System.Drawing.GraphicsUnit.Point, 136);
			cbStrikeChoose.Width=60;
			cbStrikeChoose.Location=new Point(210,0);
			cbStrikeChoose.Dock=DockStyle.Left;
			cbStrikeChoose.SelectedValueChanged +=new EventHandler(cbStrikeChoose_SelectedValueChanged);

			alreadyHas.Clear();
			// Months come from TXO call rows ordered by rank, year and month, so index 0 is the
			// default month.
			DataRow[] OptionsRows =dtOptions.Select("CommodityID = 'TXO' and options = 'C'","rank,SettlementY,SettlementM");
			if(OptionsRows.Length>0)
			{
				// FutureKey.SettlementADYear converts the stored year value into the full year
				// passed to SetSpareDays and used in the combo text.
				optionAnalyze.SetSpareDays(Jalnotec.Stocks.FutureKey.SettlementADYear(OptionsRows[0]["SettlementY"]),Convert.ToInt32(OptionsRows[0]["SettlementM"]));

				// The combo text is the converted year followed by the month padded to two digits,
				// a six-character string that ChangeGoodsByDate slices.
				cbStrikeChoose.Text= Jalnotec.Stocks.FutureKey.SettlementADYear(OptionsRows[0]["SettlementY"]).ToString()+ OptionsRows[0]["SettlementM"].ToString().PadLeft(2,'0');
			}
			for(int i = 0;i<OptionsRows.Length;i++)
			{
				// Months are deduplicated on the raw year plus the padded month, e.g. "4" and "9"
				// give "409", while the item shown uses the converted year.
				if(false==alreadyHas.ContainsKey(OptionsRows[i]["SettlementY"].ToString()+ OptionsRows[i]["SettlementM"].ToString().PadLeft(2,'0')))
				{
					alreadyHas.Add(OptionsRows[i]["SettlementY"].ToString()+OptionsRows[i]["SettlementM"].ToString().PadLeft(2,'0'),null );
					cbStrikeChoose.Items.Add(Jalnotec.Stocks.FutureKey.SettlementADYear(OptionsRows[i]["SettlementY"]).ToString()+ OptionsRows[i]["SettlementM"].ToString().PadLeft(2,'0'));
				}
			}
			pQuotationTitle=new Panel();
			pQuotationTitle.BorderStyle=BorderStyle.FixedSingle;
			pQuotationTitle.Height=22;
			pQuotationTitle.Location=new Point(0,0);
			pQuotationTitle.Dock=DockStyle.Top;
			pQuotationTitle.Controls.Add(cbStrikeChoose);
			pQuotationTitle.Controls.Add(cbQuotationChoose);
			pQuotationTitle.Controls.Add(labQuotationTitle);

			this.AutoScroll=true;
			return pQuotationTitle;
		}
		#endregion

		/// <summary>
		/// Handlers are removed on every Dispose call, not only when disposing is true, so the
		/// shared client stops calling into this control.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			InfoClient.FutureDataArrivalEvent -= new Jalnotec.Client.InformationTableClient.FutureDataArrivalHandler(InfoClient_FutureDataArrivalEvent);
			InfoClient.FutureConnectSuccessEvent -= new InformationTableClient.FutureConnectSuccessHandler(InfoClient_FutureConnectSuccessEvent);
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Renders only boards whose key ID is in oldList, i.e. subscriptions of the current
		/// product and month; all other boards are dropped. The map entry is replaced under its
		/// SyncRoot lock before SetInformation runs.
		/// </summary>
		private void InfoClient_FutureDataArrivalEvent( InformationTableClient.DataTypes type, QuotationBoard qb )
		{
			if(oldList.ContainsKey(qb.fKey.GetID()))
			{
				lock( oldList.SyncRoot)
				{
					oldList[qb.fKey.GetID()] = qb;
				}

				SetInformation(qb);
			}
		}

		/// <summary>
		/// Asks the client to send its subscription keys again after each successful connection.
		/// </summary>
		private void InfoClient_FutureConnectSuccessEvent()
		{
			InfoClient.SendFutureKey();
		}

		#region set data info

		/// <summary>
		/// Routes one board. Option code "N" updates SpotPrice and the caption. "C" or "P" finds
		/// the row whose strike text equals the board's strike in F0 form and fills that side. The
		/// fill price is colored against the reference before its text changes, so the flash
		/// reverts to that color. Analytics run only when SpotPrice and the strike are both
		/// positive.
		/// </summary>
		private void SetInformation(QuotationBoard Info)
		{
			//Set Up And Down Tag

			int i;
			LabelColorQuotation tag;
			//設置特別的label及變數

			if(Info.fKey.StringOption=="N")
			{
				// Falls back to the reference price when there is no trade yet; e.g. FillPrice 0
				// with ReferPrice 9000 gives SpotPrice 9000.
				if(Info.FillPrice > 0)
				{
					SpotPrice = Info.FillPrice;
				}
				else
				{
					SpotPrice = Info.ReferPrice;
				}

				// The historical volatility uses the "P" format, so 0.185 shows as about 18.50 %.
				labQuotationTitle.Text = Info.Name+"  "+ SpotPrice+ "  , 歷史波動率="+optionAnalyze.mHistoricalVolatility.ToString("P");
			}
			else
			{
				// Linear scan over all rows. A strike of 9000.0 formats as "9000" and matches the
				// label set from the strike string "9000".
				for(i=0;i<labName.Length;i++)
				{
					if(labName[i].Text==Info.StrikePrice.ToString("F0"))
					{
						if(Info.fKey.StringOption=="C")
						{
							#region
							// 成交價
							tag=(LabelColorQuotation)labCallBailFillPrice[i].Tag;
							tag.qb=Info;
							labCallBailFillPrice[i].Tag=tag;

							// Coloring first writes the new colors into the Tag, so the flash
							// started by CheckLabelChange reverts to the price color, not the row
							// color.
							CompareReferPrice(labCallBailFillPrice[i],Info.FillPrice,Info.ReferPrice,Info.LimitHighPrice,Info.LimitLowPrice);

							CheckLabelChange(labCallBailFillPrice[i],Info.FillPrice.ToString("N2"));
				
							if(SpotPrice>0 && Info.StrikePrice>0)
								try
								{
									// The Monitor guards the shared calculator: Process writes the
									// results that the following lines read.
									System.Threading.Monitor.Enter(optionAnalyze);
									optionAnalyze.Process(SpotPrice, Info.StrikePrice);

									// Only the theoretical price flashes through CheckLabelChange;
									// the other analytics are written directly, without a flash.
									CheckLabelChange(labCallTheoryPrice[i],optionAnalyze.CallTheoryPrice.ToString("N2"));

									double impv;
									// With no trade (FillPrice 0 or below), the reference price
									// stands in for both deviation and implied volatility.
									// Deviation is the market price minus theory, e.g. 120 − 112.4
									// shows "7.6" with N1.
									if(Info.FillPrice <= 0.0f )
									{
										labCallDeviate[i].Text =((Double)(Info.ReferPrice -optionAnalyze.CallTheoryPrice)).ToString("N1");
										impv =optionAnalyze.GetImpv(SpotPrice ,Info.StrikePrice,Info.ReferPrice,OptionAnalyzePoints.CallOrPut.Call);
									}
									else
									{
										labCallDeviate[i].Text =((Double)(Info.FillPrice -optionAnalyze.CallTheoryPrice)).ToString("N1");
										impv =optionAnalyze.GetImpv(SpotPrice ,Info.StrikePrice,Info.FillPrice,OptionAnalyzePoints.CallOrPut.Call);
									}
									// A NaN result from GetImpv is shown as the literal text
									// instead of a percentage.
									if(double.IsNaN(impv))
										labCallImpv[i].Text ="NaN";
									else
										labCallImpv[i].Text =impv.ToString("P");

									// Call figures use three decimals. Gamma is multiplied by 1000
									// and Vega, Theta and Rho are divided by 100 before display;
									// e.g. a Gamma of 0.00042 shows as 0.420.
									labCallDelta[i].Text =(optionAnalyze.CallDelta).ToString("N3");
									labCallGamma[i].Text =((Double)optionAnalyze.CallGamma*1000).ToString("N3");
									labCallVega[i].Text =((Double)optionAnalyze.CallVega/100).ToString("N3");
									labCallTheta[i].Text =((Double)optionAnalyze.CallTheta/100).ToString("N3");
									labCallRho[i].Text =((Double)optionAnalyze.CallRho/100).ToString("N3");
									labCallLambda[i].Text =optionAnalyze.CallLambda.ToString("N3");
								}
								catch(Exception ex){EventLogs.WriteErrorLog("填入選擇權技術分析："+ ex.Message);}
								finally{
									// Exit in finally releases the lock even when the calculation
									// throws; the error is logged and the row keeps what it
									// already showed.
									System.Threading.Monitor.Exit(optionAnalyze);
								}
							// Stops the scan after the first matching row.
							break;
							#endregion
						}
						else if(Info.fKey.StringOption=="P")
						{
							#region
							// 成交價
							tag=(LabelColorQuotation)labPutBailFillPrice[i].Tag;
							tag.qb=Info;
							labPutBailFillPrice[i].Tag=tag;

							// Same ordering as the call side: color into the Tag first, then
							// change the text and flash.
							CompareReferPrice(labPutBailFillPrice[i],Info.FillPrice,Info.ReferPrice,Info.LimitHighPrice,Info.LimitLowPrice);

							CheckLabelChange(labPutBailFillPrice[i],Info.FillPrice.ToString("N2"));

							if(SpotPrice>0 && Info.StrikePrice>0)
								try
								{
									System.Threading.Monitor.Enter(optionAnalyze);
									optionAnalyze.Process(SpotPrice, Info.StrikePrice);
									CheckLabelChange(labPutTheoryPrice[i],optionAnalyze.PutTheoryPrice.ToString("N2"));
									double impv;
									if(Info.FillPrice <= 0.0f )
									{
										labPutDeviate[i].Text =((Double)(Info.ReferPrice -optionAnalyze.PutTheoryPrice)).ToString("N1");
										impv =optionAnalyze.GetImpv(SpotPrice ,Info.StrikePrice,Info.ReferPrice,OptionAnalyzePoints.CallOrPut.Put);
									}
									else
									{
										labPutDeviate[i].Text =((Double)(Info.FillPrice -optionAnalyze.PutTheoryPrice)).ToString("N1");
										impv =optionAnalyze.GetImpv(SpotPrice ,Info.StrikePrice,Info.FillPrice,OptionAnalyzePoints.CallOrPut.Put);
									}
									if(double.IsNaN(impv))
										labPutImpv[i].Text ="NaN";
									else
										labPutImpv[i].Text =impv.ToString("P");
									// Put figures use two decimals with the same scaling; e.g. a
									// Vega of 12.34 shows as 0.12.
									labPutDelta[i].Text =(optionAnalyze.PutDelta).ToString("N2");
									labPutGamma[i].Text =((Double)optionAnalyze.PutGamma*1000).ToString("N2");
									labPutVega[i].Text =((Double)optionAnalyze.PutVega/100).ToString("N2");
									labPutTheta[i].Text =((Double)optionAnalyze.PutTheta/100).ToString("N2");
									labPutRho[i].Text =((Double)optionAnalyze.PutRho/100).ToString("N2");
									labPutLambda[i].Text =optionAnalyze.PutLambda.ToString("N2");



								}
								catch(Exception ex){EventLogs.WriteErrorLog("填入選擇權技術分析："+ ex.Message);}
								finally{System.Threading.Monitor.Exit(optionAnalyze);}
							break;

							#endregion
						}
						else
							break;
					}
				}
			}
		}


		#endregion 

		#region  比價方法
		/// <summary>
		/// Picks only the font color from RecallBuy: 1 gives colorDown, 2 gives colorUp and
		/// anything else gives colorEqual. The back color and the Tag are left untouched.
		/// </summary>
		private void CompareAmount(Label lab, Jalnotec.Stocks.QuotationBoard info)
		{
			if(info.RecallBuy==1)
				lab.ForeColor=colorDown;
			else if(info.RecallBuy==2)
				lab.ForeColor=colorUp;
			else
				lab.ForeColor=colorEqual;
		}

		/// <summary>
		/// 參考價比較顯示方法
		/// </summary>
		private void CompareReferPrice(Label sourceLabel,float source,float refer,float limitUp,float limitDown)
		{
			// 抓存在Tag的原始色彩來改回原色，之所以不用Lab的影響顏色會被被後面的比價弄亂
			LabelColorQuotation originalColor = (LabelColorQuotation)sourceLabel.Tag;

			// Above the reference, a fill price exactly at limitUp gets the limit-up colors;
			// otherwise it gets the up font on the Tag's InitBackColor. E.g. with refer 100 and
			// limitUp 110, 105 shows as up and 110 as limit-up.
			if(source>refer)
			{
				if(source==limitUp)
				{
					sourceLabel.ForeColor=colorLimitUpFont;
					sourceLabel.BackColor=colorLimitUpBackGround;
				}
				else
				{
					sourceLabel.ForeColor=colorUp;
					sourceLabel.BackColor = originalColor.InitBackColor;
				}
			}
			else if(source==refer||source==0) 
			{
				// A price equal to the reference, or 0 for no trade, gets the neutral font on the
				// initial back color; the greater-than test runs first.
				sourceLabel.ForeColor=colorEqual;
				sourceLabel.BackColor = originalColor.InitBackColor;
			}
			else if(source<refer)
			{
				// Below the reference, a fill price exactly at limitDown gets the limit-down
				// colors; e.g. with refer 100 and limitDown 90, 95 shows as down and 90 as
				// limit-down.
				if(source==limitDown)
				{
					sourceLabel.ForeColor=colorLimitDownFont;
					sourceLabel.BackColor=colorLimitDownBackGround;
				}
				else
				{
					sourceLabel.ForeColor=colorDown;
					sourceLabel.BackColor = originalColor.InitBackColor;
				}
			}

			// 如果改色了要把顏色在Tag上變更以免改回題時變為原始色，這樣餐數才會多餘
			originalColor.ForeColor=sourceLabel.ForeColor;
			originalColor.BackColor=sourceLabel.BackColor;
			sourceLabel.Tag=originalColor;

		}


		#endregion

		#region 標籤特效和計時器

		//變更標籤文字並加入特效隊列
		private void CheckLabelChange(System.Windows.Forms.Label source,string dest)
		{
			// Only a changed text is written and flashed, so repeated identical values cause no
			// flash.
			if(source.Text!=dest)
			{
				source.Text=dest;

				// 顯示空白不要上色
				if(dest=="" ||dest =="--" || dest =="0" || dest=="0.0")
					return;

				// 假如上色隊列內容超過10則，則拋棄掉不上色以免特效堆太多好幾秒才停
				if(labelEffectList.Count>10 || labelEffectList2.Count>10)
					return;

				// First flash stage. The next tick moves the label to the second stage, and the
				// tick after that restores its Tag colors, so a flash lasts more than 1.5 and at
				// most 3 seconds.
				source.ForeColor =colorEffectText1;
				source.BackColor=colorEffectBack1;

				// Same lock as in GoBackLabelEffect.
				lock( labelEffectList.SyncRoot)
				{
					labelEffectList.Add(source);
				}
			}
		}

		private void timerLabelEffect_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			//每1.5秒timerLabelEffect會觸發此事件
			GoBackLabelEffect();
		}

		/// <summary>
		/// 還原標籤特效
		/// </summary>
		private void GoBackLabelEffect()
		{
			// Nothing to do when both stages are empty.
			if(labelEffectList.Count <=0 && labelEffectList2.Count <=0 )
				return;

			try
			{
				//先把之前的還原，如已還原至第二階段則清除此項目
				lock( labelEffectList2.SyncRoot)
				{
					// Stage two ends: each label takes back the colors in its Tag, which
					// CompareReferPrice may have changed since the flash began.
					for(int i=0;i<labelEffectList2.Count;i++)
					{
						Label tempLabel=(Label)labelEffectList2[i];
						LabelColorQuotation oldColor=(LabelColorQuotation)tempLabel.Tag;
						tempLabel.ForeColor=oldColor.ForeColor;
						tempLabel.BackColor=oldColor.BackColor;
					}
				}
				lock( labelEffectList2.SyncRoot)
				{
					labelEffectList2.Clear();
				}

				//再把剛剛加入的項目改色加入隊列二,最後再清除隊列一的容器
				lock( labelEffectList.SyncRoot)
				{
					// Stage one becomes stage two: labels flashed since the last tick take the
					// second colors and move to labelEffectList2, and then labelEffectList is
					// emptied.
					for(int i = 0;i<labelEffectList.Count;i++)
					{
						Label tempLabel=(Label)labelEffectList[i];
						tempLabel.ForeColor=colorEffectText2;
						tempLabel.BackColor=colorEffectBack2;
						labelEffectList2.Add(tempLabel);
					}
				}
				lock( labelEffectList.SyncRoot)
				{
					labelEffectList.Clear();
				}
			}
			catch(Exception )
			{
				// Any failure, such as a Tag that is not a LabelColorQuotation, drops both stages;
				// labels already recolored keep their current colors until something else recolors
				// them.
				labelEffectList2.Clear();
				labelEffectList.Clear();
			}
		}

		/// <summary>
		/// 比價法，轉換小數位數並依正負成買賣上色
		/// </summary>
		private string FormatUpDownPrice(Label sourceLabel,float num,Int32 fix,Int32 deno)
		{
			// Returns the absolute value after an arrow, padded to 7 characters after the arrow,
			// or "--" for 0; Display.FixPointToString formats the number from fix and deno. The
			// chosen font color is stored in the Tag so later restores keep it.
			LabelColorQuotation originalColor = (LabelColorQuotation)sourceLabel.Tag;
			string price;
			float tempPrice;
			tempPrice=System.Math.Abs(num);
			if(num>0)
			{
				sourceLabel.ForeColor = colorUp;
				price="▲"+Jalnotec.Messages.Display.FixPointToString(tempPrice,fix,deno).PadLeft(7,' ');}
			else if(num<0)
			{
				sourceLabel.ForeColor = colorDown;
				price="▼"+Jalnotec.Messages.Display.FixPointToString(tempPrice ,fix,deno).PadLeft(7,' ');}
			else
			{
				sourceLabel.ForeColor = colorEqual;
				price="--";
			}
			originalColor.ForeColor=sourceLabel.ForeColor;
			sourceLabel.Tag=originalColor;

			return price;
		}

		#endregion

		#region - 變更顏色等相關控制 -


		/// <summary>
		/// Setting the style only stores it; ChangeDisplayColors must be called to apply it.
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
		
		// 顯示顏色變更
		private void ChangeColor()
		{
			// Only the Default case assigns colors; any other value leaves every field unchanged.
			switch(mDisplayStyle)
			{
				case DisplayStyles.Default: // 預設就是為符合台灣習慣的報差看盤
					colorDown=Colors.DownText;
					colorUp=Colors.UpText;
					colorEqual=Colors.OptionText;
					colorContent=Colors.OptionText;
					colorLimitUpFont =Colors.MaxUpLimitText;
					colorLimitDownFont=Colors.MaxDownLimitText;
					colorLimitUpBackGround=Colors.MaxUpLimitBack;
					colorLimitDownBackGround=Colors.MaxDownLimitBack;

					titleBuyForeColor=Colors.OptionTitleBuyFore;
					titleBuyBackColor=Colors.OptionTitleBuyBack;
					titleSellForeColor=Colors.OptionTitleSellFore;
					titleSellBackColor=Colors.OptionTitleSellBack;
					titleDescribeForeColor=Colors.OptionTitleDescriptionFore;
					titleDescribeBackColor=Colors.OptionTitleDescriptionBack;
					headBuyForeColor=Colors.OptionHeadBuyFore;
					headBuyBackColor=Colors.OptionHeadBuyBack;
					headSellForeColor=Colors.OptionHeadSellFore;
					headSellBackColor=Colors.OptionHeadSellBack;
					headDescribeForeColor=Colors.OptionHeadDescriptionFore;
					headDescribeBackColor=Colors.OptionHeadDescriptionBack;
					borderColor=Colors.OptionBorder;
					evenDescribeBackColor=Colors.OptionCenterEvenDescribeBack;
					evenDescribeForeColor=Colors.OptionCenterEvenDescribeFore;
					oddDescribeBackColor=Colors.OptionCenterOddDescribeBack;
					oddDescribeForeColor=Colors.OptionCenterOddDescribeFore;
					oddBuyForeColor=Colors.OptionRowOddBuyFore;
					oddBuyBackColor=Colors.OptionRowOddBuyBack;
					evenBuyForeColor=Colors.OptionRowEvenBuyFore;
					evenBuyBackColor=Colors.OptionRowEvenBuyBack;
					oddSellForeColor=Colors.OptionRowOddSellFore;
					oddSellBackColor=Colors.OptionRowOddSellBack;
					evenSellForeColor=Colors.OptionRowEvenSellFore;
					evenSellBackColor=Colors.OptionRowEvenSellBack;
					mBackColor=Colors.OptionBack;
					colorChoosed=Colors.OptionOverBack;
					colorChoosedFont=Colors.OptionOverText;
					colorSplitter=Colors.OptionSplitter;
					colorEffectText1=Colors.EffectText1;
					colorEffectBack1=Colors.EffectBack1;
					colorEffectText2	=Colors.EffectText2;
					colorEffectBack2	=Colors.EffectBack2;

					ControlTitleFore = Jalnotec.UI.Colors.ControlTitleFore;
					ControlTitleBack = Jalnotec.UI.Colors.ControlTitleBack;
					ControlTitleLabelFore = Colors.ControlTitleLabelFore;
					ControlTitleLabelBack = Colors.ControlTitleLabelBack;
					ControlTitleComboBoxFore = Colors.ControlTitleComboBoxFore;
					ControlTitleComboBoxBack = Colors.ControlTitleComboBoxBack;
					break;
			}
		}

		/// <summary>
		/// Reloads the color fields and repaints with them; see SetupColors for what this does to
		/// the stored boards.
		/// </summary>
		public void ChangeDisplayColors()
		{
			ChangeColor();
			SetupColors();
		}
		#endregion

		#region - 其他事件 -

		private void panel_Resize(object sender, EventArgs e)
		{
		}

		#endregion


		//選擇不同種類的標的物代號時
		private void cbQuotationChoose_SelectedValueChanged(object sender, System.EventArgs e)
		{
			#region
			// Rebuilds the month list for the chosen product from its call rows and points the
			// calculator at the first month. It then reloads the grid through ChangeGoods.
			cbStrikeChoose.Items.Clear();

			Hashtable alreadyHas=new Hashtable();
			// Single quotes in the product name are doubled to keep the DataTable filter
			// expression valid.
			DataRow[] OptionsRows =dtOptions.Select("Org_FutureName = '"+cbQuotationChoose.Text.Replace("'","''")+"' and options = 'C'","rank,SettlementY,SettlementM");
			// Rows are ordered by rank, year and month, so index 0 supplies the default month.
			optionAnalyze.SetSpareDays(Jalnotec.Stocks.FutureKey.SettlementADYear(OptionsRows[0]["SettlementY"]),Convert.ToInt32(OptionsRows[0]["SettlementM"]));

			cbStrikeChoose.Text= Jalnotec.Stocks.FutureKey.SettlementADYear(OptionsRows[0]["SettlementY"]).ToString()+ OptionsRows[0]["SettlementM"].ToString().PadLeft(2,'0');


			for(int i = 0;i<OptionsRows.Length;i++)
			{
				if(false==alreadyHas.ContainsKey(OptionsRows[i]["SettlementY"].ToString()+ OptionsRows[i]["SettlementM"].ToString().PadLeft(2,'0')))
				{
					alreadyHas.Add(OptionsRows[i]["SettlementY"].ToString()+OptionsRows[i]["SettlementM"].ToString().PadLeft(2,'0'),null );
					cbStrikeChoose.Items.Add(Jalnotec.Stocks.FutureKey.SettlementADYear(OptionsRows[i]["SettlementY"]).ToString()+ OptionsRows[i]["SettlementM"].ToString().PadLeft(2,'0'));
				}
			}


			// 下面是填標的給來，拿掉了履約價
			ChangeGoods();
			#endregion
		}
		//選擇股
		private void ChangeGoods()
		{
			// Same flow as InitializeNetwork, but rows are selected by the chosen product name
			// instead of the TXO commodity. It clears the grid and subscriptions, subscribes the
			// underlying, then subscribes every row of the first month in sort order.
			ClearLabels();

			alistStrikePrice.Clear();
			oldList.Clear();
			DataRow[] rows = dtOptions.Select("Org_FutureName = '"+cbQuotationChoose.Text.Replace("'","''")+"'","rank,SettlementY , SettlementM , StrikePrice");
			if(rows.Length<1)
				return;
			QuotationBoard wrc = new QuotationBoard();
			QuotationBoard AddedBoard = null;
			FutureKey key= GlobalVInfo.MainApplication.TWCommodity_nearMonth;
			// Fallback key for when the application has no near-month commodity.
			if(key==null)key =new FutureKey("TIM" ,"FITX" ,"N" ,"9" ,"3" ,"0");
			wrc.AddFutureKey( key);

			oldList.Add(wrc.fKey.GetID() ,wrc);
			
			AddedBoard=InfoClient.OrderFuture(wrc.fKey);
			if(AddedBoard != null)
			{
				oldList[AddedBoard.fKey.GetID()] = AddedBoard;
				SetInformation(AddedBoard);
			}

			int stkpos=-1;
			// The first row in sort order fixes the month; rows of other months are skipped below.
			string SettlementYM = rows[0]["SettlementY"].ToString()+rows[0]["SettlementM"].ToString();
			for(int i = 0;i<rows.Length;i++)
			{
				string YM=rows[i]["SettlementY"].ToString()+rows[i]["SettlementM"].ToString();

				if(rows[i]["Org_FutureName"].ToString()==cbQuotationChoose.Text
					&& SettlementYM == YM)
				{
					double p=Convert.ToDouble(rows[i]["StrikePrice"].ToString());
					if(alistStrikePrice.Contains(rows[i]["StrikePrice"].ToString())==false)
					{
						alistStrikePrice.Add(rows[i]["StrikePrice"].ToString());
						stkpos = alistStrikePrice.Count-1;
						if( stkpos>=0 && stkpos<labName.Length)
							labName[stkpos].Text = Convert.ToSingle(alistStrikePrice[stkpos]).ToString("F0");
					}
					wrc = new QuotationBoard();
					wrc.AddFutureKey(rows[i]["ExchangeID"].ToString() ,rows[i]["CommodityID"].ToString() ,
						rows[i]["Options"].ToString() ,rows[i]["SettlementY"].ToString() ,
						rows[i]["SettlementM"].ToString() ,rows[i]["StrikePrice"].ToString() );

					
					oldList.Add(wrc.fKey.GetID(),wrc);
					
					AddedBoard=InfoClient.OrderFuture(wrc.fKey);
					if(AddedBoard != null)
					{
						oldList[AddedBoard.fKey.GetID()] = AddedBoard;
						SetInformation(AddedBoard);
					}
				}
			}

			try{
				// Same strike repaint as InitializeNetwork; an index past the label count ends the
				// loop through the catch.
				for(int i=0;i<alistStrikePrice.Count;i++)
				{
					labName[i].Text=Convert.ToSingle(alistStrikePrice[i]).ToString("F0");
					if(i% 2==0)
						labName[i].BackColor= oddDescribeBackColor;
					else
						labName[i].BackColor= evenDescribeBackColor;
				}
			}
			catch(Exception ex){System.Console.WriteLine(ex.Message);}
			
			titleDescribe.Text=rows[0]["Org_FutureName"].ToString();
			// Sent once after every OrderFuture call of the switch.
			InfoClient.SendFutureKey();		
		}

		//選擇到期日時
		private void cbStrikeChoose_SelectedValueChanged(object sender, System.EventArgs e)
		{
			ChangeGoodsByDate();
		}

		/// <summary>
		///  用日期、到期月來更新個股
		/// </summary>
		private void ChangeGoodsByDate()
		{
			// The grid is cleared before the text is validated, so a month text shorter than six
			// characters shows a message and leaves the grid empty, with nothing subscribed.
			ClearLabels();

			alistStrikePrice.Clear();
			oldList.Clear();
			if(cbStrikeChoose.Text.Length<6)
			{
				System.Windows.Forms.MessageBox.Show("日期字串錯誤");
				return;
			}

			// Reads the combo text as year then a two-digit month; e.g. "123409" gives yyyy "34"
			// and mm "9", so rows are filtered on SettlementY '4' (34 % 10) and SettlementM '9'.
			string yyyy= cbStrikeChoose.Text.Substring(2,2);
			string mm = int.Parse(cbStrikeChoose.Text.Substring(4 ,2)).ToString();
			optionAnalyze.SetSpareDays(int.Parse(yyyy), int.Parse(mm));
			// Both sides are ordered by StrikePrice only, so rows fill in that order regardless of
			// rank.
			DataRow[] rows = dtOptions.Select("Org_FutureName = '"+cbQuotationChoose.Text.Replace("'","''")
				+"' and SettlementY = '"+ Convert.ToInt32(yyyy)%10
				+"' and SettlementM = '"+ mm
				+"'","StrikePrice");
			// When no rows match that month, the grid stays cleared and nothing is subscribed.
			if(rows.Length<1)
				return;
			QuotationBoard wrc = new QuotationBoard();
			QuotationBoard AddedBoard = null;
			FutureKey key= GlobalVInfo.MainApplication.TWCommodity_nearMonth;
			if(key==null)key =new FutureKey("TIM" ,"FITX" ,"N" ,"9" ,"3" ,"0");
			wrc.AddFutureKey( key);

			oldList.Add(wrc.fKey.GetID() ,wrc);
			
			AddedBoard=InfoClient.OrderFuture(wrc.fKey);
			if(AddedBoard != null)
			{
				oldList[AddedBoard.fKey.GetID()] = AddedBoard;
				SetInformation(AddedBoard);
			}

			int stkpos=-1;
			// Unlike ChangeGoods, every selected row takes part, since the filter already fixed
			// the product and the month.
			for(int i = 0;i<rows.Length;i++)
			{
				double p=Convert.ToDouble(rows[i]["StrikePrice"].ToString());
				if(alistStrikePrice.Contains(rows[i]["StrikePrice"].ToString())==false)
				{
					alistStrikePrice.Add(rows[i]["StrikePrice"].ToString());
					stkpos = alistStrikePrice.Count-1;
					if( stkpos>=0 && stkpos<labName.Length)
						labName[stkpos].Text = Convert.ToSingle(alistStrikePrice[stkpos]).ToString("F0");
				}
				wrc = new QuotationBoard();
				wrc.AddFutureKey(rows[i]["ExchangeID"].ToString() ,rows[i]["CommodityID"].ToString() ,
					rows[i]["Options"].ToString() ,rows[i]["SettlementY"].ToString() ,
					rows[i]["SettlementM"].ToString() ,rows[i]["StrikePrice"].ToString() );

					
				oldList.Add(wrc.fKey.GetID(),wrc);
					
				AddedBoard=InfoClient.OrderFuture(wrc.fKey);
				if(AddedBoard != null)
				{
					oldList[AddedBoard.fKey.GetID()] = AddedBoard;
					SetInformation(AddedBoard);
				}

			}

			try{
				for(int i=0;i<alistStrikePrice.Count;i++)
				{
					labName[i].Text=Convert.ToSingle(alistStrikePrice[i]).ToString("F0");
					if(i% 2==0)
						labName[i].BackColor= oddDescribeBackColor;
					else
						labName[i].BackColor= evenDescribeBackColor;
				}
			}
			catch(Exception ex){System.Console.WriteLine(ex.Message);}
			
			titleDescribe.Text=rows[0]["Org_FutureName"].ToString();
			InfoClient.SendFutureKey();		
		}

		//清空目前版面
		private void ClearLabels()
		{
			// Detaches the stored board from both fill-price Tags so a click on a cleared row
			// raises nothing. It also blanks every text, including the strikes, so no stale row
			// can match an incoming strike; text set here does not flash.
			for(int i=0;i<labName.Length;i++)
			{
				LabelColorQuotation tempqb;
				tempqb=(LabelColorQuotation)labCallBailFillPrice[i].Tag;
				tempqb.qb=null;
				labCallBailFillPrice[i].Tag=tempqb;

				tempqb=(LabelColorQuotation)labPutBailFillPrice[i].Tag;
				tempqb.qb=null;
				labPutBailFillPrice[i].Tag=tempqb;


				labCallLambda[i].Text ="";
				labCallRho[i].Text ="";
				labCallTheta[i].Text ="";
				labCallVega[i].Text="";
				labCallGamma[i].Text="";
				labCallDelta[i].Text="";
				labCallImpv[i].Text="";
				labCallDeviate[i].Text ="";
				labCallTheoryPrice[i].Text="";
				labCallBailFillPrice[i].Text="";

				labPutBailFillPrice[i].Text="";
				labPutTheoryPrice[i].Text="";
				labPutDeviate[i].Text ="";
				labPutImpv[i].Text ="";
				labPutDelta[i].Text ="";
				labPutGamma[i].Text ="";
				labPutVega[i].Text ="";
				labPutTheta[i].Text="";
				labPutRho[i].Text="";
				labPutLambda[i].Text="";

				labName[i].Text="";
			}
		}
		
		#region mouse event
		/// <summary>
		/// Highlights the hovered label and sets a tooltip chosen by its Name; a name with no case
		/// sets no tooltip.
		/// </summary>
		private void Grid_MouseEnter(object sender, System.EventArgs e)
		{
			Label l=(Label)sender;
			l.ForeColor=colorChoosedFont;
			l.BackColor=colorChoosed;
			switch(l.Name)
			{
				case "labName"://名稱
				{
					tTip.SetToolTip(l,LocalString.GetString("技術線圖"));
					break;
				}
				case "labBailBuyPrice":
				{
					tTip.SetToolTip(l,LocalString.GetString("買進"));
					break;
				}
				case "labBailSalePrice":
				{
					tTip.SetToolTip(l,LocalString.GetString("賣出"));
					break;
				}
			}
		}

		/// <summary>
		/// Restores the colors saved in the Tag, i.e. the last price coloring or the row colors,
		/// not a flash color.
		/// </summary>
		private void Grid_MouseLeave(object sender, System.EventArgs e)
		{
			Label l=(Label)sender;
			LabelColorQuotation tag=(LabelColorQuotation)l.Tag;
			l.ForeColor=tag.ForeColor;
			l.BackColor=tag.BackColor;
		}
		#endregion


		/// <summary>
		/// Does nothing until SetInformation has stored a board in the Tag. The second argument is
		/// "B" or "S" depending on the label's Name, or null for any other name, and the event is
		/// raised only when it has subscribers.
		/// </summary>
		private void Grid_Click(object sender, System.EventArgs e)
		{
			Label lab =sender as Label;

			LabelColorQuotation Tag=(LabelColorQuotation)lab.Tag;
			if(Tag.qb==null) return;

			string Name = null;
			switch(lab.Name)
			{
				case "labBailSalePrice":
					Name = "B";
					break;
				case "labBailBuyPrice":
					Name = "S";
					break;
			}
		
			if(LabelChooseEvent  !=null)
				LabelChooseEvent(Tag.qb ,Name);
		}

		/// <summary>
		/// The first parameter receives the QuotationBoard from the clicked label, not the control.
		/// </summary>
		public delegate void 	LabelChooseHandler(object sender ,string Name);
	}
}
