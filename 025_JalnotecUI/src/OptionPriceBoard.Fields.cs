/*
 * Holds and builds the state of the option month board: fonts, price colours, per-column panels,
 * title labels and label arrays, the option tables, the strike range and the drag state. Every
 * constructor follows the same order. It attaches the same eight InformationTableClient handlers,
 * runs InitializeComponent, replaces the default DataTables only with non-null arguments, creates
 * the tooltip and then calls InitializeControl; the sized constructor also sets the product name
 * and Size before that last call. InitializeNetwork picks the product through SetOptionName and
 * falls back to the first combo entry. MakeOptionImage draws the small call and put icons kept in
 * two fields.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Jalnotec.Client;
using Jalnotec.Stocks;

namespace Jalnotec.UI
{
	/// <summary>
	/// 選擇權月份報價版：欄位、建構子與事件（其餘部分見 OptionPriceBoard.cs 與其他 OptionPriceBoard.*.cs）。
	/// </summary>
	public partial class OptionPriceBoard : System.Windows.Forms.UserControl, IGrid
	{
		public event LabelChooseHandler LabelChooseEvent;
		public event ChangeGraphHandler ChangeGraphEvent;
		public event orderKeyHandler orderKeyEvent;

		/// <summary>
		/// Each board creates its own two Font objects; the final argument is the GDI character set
		/// given to the font.
		/// </summary>
		private Font titleFont = new System.Drawing.Font("新細明體", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
		private Font contentFont = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
		/// <summary>
		/// Rises default to red, falls to green and unchanged prices to black; limit-up and
		/// limit-down cells use white text on a red or green background instead of coloured text.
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
		/// Colours declared without a value start as default(Color), which is Color.Empty, not
		/// black; they hold no usable colour until something assigns them.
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
		/// The chosen row defaults to black text on a yellow background.
		/// </summary>
		private System.Drawing.Color colorChoosed = System.Drawing.Color.Yellow;
		private System.Drawing.Color mBackColor;
		private System.Drawing.Color colorChoosedFont = System.Drawing.Color.Black;
		private System.Drawing.Color colorSplitter;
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
		private int mUserDefineCount = 40;
		private int mRowHeight = 15;
		private int mTitleHeight = 20;
		private int mColumnTop = 62;
		private int mColumnHeight = 450;
		private int BorderWidth = 2;
		/// <summary>
		/// The constructors swap this empty table for the caller's table only when the argument is
		/// non-null, so a null argument leaves an empty table named Options rather than a null
		/// field.
		/// </summary>
		private DataTable dtOptions = new DataTable("Options");
		private InformationTableClient InfoClient;
		/// <summary>
		/// 50 here and 20 below are initial capacities only; both collections grow past them as
		/// entries are added.
		/// </summary>
		private Hashtable oldList=new Hashtable(50);
		private ArrayList alistStrikePrice=new ArrayList(20);
		/// <summary>
		/// A System.Timers.Timer raises Elapsed on a thread-pool thread unless its
		/// SynchronizingObject is set, so any code it runs that touches the labels must marshal to
		/// the UI thread.
		/// </summary>
		private System.Timers.Timer timerLabelEffect;
		private ArrayList labelEffectList=new ArrayList();
		private ArrayList labelEffectList2=new ArrayList();
		private System.Windows.Forms.Label labQuotationTitle;
		private System.Windows.Forms.ComboBox cbStrikeChoose;
		private System.Windows.Forms.ComboBox cbQuotationChoose;
		private System.Windows.Forms.Panel pQuotationTitle;
		private Jalnotec.UI.DisplayStyles mDisplayStyle;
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
		private System.Windows.Forms.ToolTip tTip;
		private System.ComponentModel.Container components = null;
		private System.Drawing.Color putcallTitleForeColor;
		private System.Drawing.Color putcallTitleBackColor;
		private System.Drawing.Color putcallForeColor;
		private System.Drawing.Color putcallBackColor;

		/// <summary>
		/// The same rule as dtOptions applies: only a non-null constructor argument replaces this
		/// empty GlOptions table.
		/// </summary>
		private DataTable dtGlOptions = new DataTable("GlOptions");
		private ArrayList list_qbcall = new ArrayList(20);
		private ArrayList list_qbput = new ArrayList(20);
		private float baseStrikePrice = 0;
		private float baseLowStrikePrice = 0;
		private float baseHighStrikePrice = 9999999;
		/// <summary>
		/// 以基準價上下各幾檔履約價顯示
		/// </summary>
		private int baseTickCount = 10;
		private int totalWidth = 0;
		private int GoBackLabelEffect_error_counter = 0;
		private bool isEvent_cbStrikeChoose = false;
		// Set while DrawQuotationTable shows the underlying's months: their quotes then move the
		// base strike but do not draw the table again from inside the drawing.
		private bool isDrawingBaseFuture = false;
		/// <summary>
		/// The five-argument constructor replaces this with its optionName when that is non-empty;
		/// the three- and four-argument constructors keep 台指權.
		/// </summary>
		private string defaultOptionName = "台指權";

		private System.Windows.Forms.ContextMenu contextMenuOptionPanel;
		private System.Windows.Forms.Panel panelGoods;
		private System.Windows.Forms.Panel panel_dataArea;
		private System.Windows.Forms.Panel pstate;
		private System.Windows.Forms.Label labGoodsIndex;
		private System.Windows.Forms.Label labUpDownName;
		private System.Windows.Forms.Label labUpDownValue;
		private System.Windows.Forms.Label labTime;
		private System.Windows.Forms.CheckBox cxAllStrikePrice;
		private System.Windows.Forms.Button bInformation;
		private System.Windows.Forms.Panel panelBuyHighPrice;
		private System.Windows.Forms.Panel panelBuyLowPrice;
		private System.Windows.Forms.Panel panelBuyChangeStock;
		private System.Windows.Forms.Panel panelSellHighPrice;
		private System.Windows.Forms.Panel panelSellLowPrice;
		private System.Windows.Forms.Panel panelSellChangeStock;
		private System.Windows.Forms.Label titleBuyHighPrice;
		private System.Windows.Forms.Label titleBuyLowPrice;
		private System.Windows.Forms.Label titleBuyChangeStock;
		private System.Windows.Forms.Label titleSellHighPrice;
		private System.Windows.Forms.Label titleSellLowPrice;
		private System.Windows.Forms.Label titleSellChangeStock;
		private System.Windows.Forms.Label[] labBuyHighPrice;
		private System.Windows.Forms.Label[] labBuyLowPrice;
		private System.Windows.Forms.Label[] labSellHighPrice;
		private System.Windows.Forms.Label[] labSellLowPrice;
		private System.Windows.Forms.Label[] labelCall;
		private System.Windows.Forms.Label[] labelPut;
		/// <summary>
		/// Built once per board by the static MakeOptionImage during field initialisation, before
		/// any constructor body runs: a red line for calls and a green line for puts.
		/// </summary>
		private System.Drawing.Image optioncallimage = MakeOptionImage(System.Drawing.Color.Red);
		private System.Drawing.Image optionputimage = MakeOptionImage(System.Drawing.Color.Green);

		#region 拖拽部分
		private UI_function fUI_function = new UI_function();
		private System.Drawing.Bitmap bitmapDrag;
		/// <summary>
		/// Rectangle is a value type, so before any mouse-down this holds Rectangle.Empty rather
		/// than null.
		/// </summary>
		private System.Drawing.Rectangle dragBoxFromMouseDown;
		private System.Windows.Forms.MouseButtons MouseDownButton;
		private System.Windows.Forms.Cursor DragDropCursor;
		private bool isDragDroping = false;
		#endregion

		/// <summary>
		/// This constructor attaches the handlers and takes the tables but leaves Size as
		/// InitializeComponent set it; use the sized overload when the data area must fit a given
		/// Size.
		/// </summary>
		public OptionPriceBoard(InformationTableClient client, DataTable datatableOptions, DataTable datatableGlOptions)
		{
			// client must not be null, because the first += below dereferences it and would throw
			// NullReferenceException.
			InfoClient = client;
			// Dispose detaches the same eight handlers.
			InfoClient.FutureDataArrivalEvent		+= new InformationTableClient.FutureDataArrivalHandler(this.InfoClient_FutureDataArrivalEvent);
			InfoClient.WorldDataArrivalEvent		+= new InformationTableClient.WorldDataArrivalHandler(this.InfoClient_WorldDataArrivalEvent);
			InfoClient.WorldOptionDataArrivalEvent	+= new InformationTableClient.WorldOptionDataArrivalHandler(this.InfoClient_WorldOptionDataArrivalEvent);
			InfoClient.StockDataArrivalEvent		+= new InformationTableClient.StockDataArrivalHandler(this.InfoClient_StockDataArrivalEvent);
			InfoClient.FutureConnectSuccessEvent	+= new InformationTableClient.FutureConnectSuccessHandler(this.InfoClient_FutureConnectSuccessEvent);
			InfoClient.WorldConnectSuccessEvent		+= new InformationTableClient.WorldConnectSuccessHandler(this.InfoClient_WorldConnectSuccessEvent);
			InfoClient.WorldOptionConnectSuccessEvent += new InformationTableClient.WorldOptionConnectHandler(this.InfoClient_WorldOptionConnectSuccessEvent);
			InfoClient.StockConnectSuccessEvent		+= new InformationTableClient.StockConnectSuccessHandler(this.InfoClient_StockConnectSuccessEvent);

			InitializeComponent();
			// The tables must be set before InitializeControl, whose title combo boxes read them.
			if (datatableOptions != null) dtOptions = datatableOptions;
			if (datatableGlOptions != null) dtGlOptions = datatableGlOptions;
			// components starts null and ToolTip(IContainer) throws on a null container, so this
			// line relies on InitializeComponent having set it; the tooltip is then disposed
			// together with that container.
			tTip = new ToolTip(components);
			InitializeControl();
		}

		/// <summary>
		/// Passes a null name, so the five-argument constructor keeps defaultOptionName at 台指權.
		/// </summary>
		public OptionPriceBoard(InformationTableClient client, DataTable datatableOptions, DataTable datatableGlOptions, Size sSize)
			: this(client, datatableOptions, datatableGlOptions, null, sSize)
		{
		}

		/// <summary>
		/// This does not chain to the three-argument constructor but repeats its eight
		/// subscriptions, so a handler added to one list must also be added to the other and to
		/// Dispose.
		/// </summary>
		public OptionPriceBoard(InformationTableClient client, DataTable datatableOptions, DataTable datatableGlOptions, string optionName, Size sSize)
		{
			InfoClient = client;
			InfoClient.FutureDataArrivalEvent		+= new InformationTableClient.FutureDataArrivalHandler(this.InfoClient_FutureDataArrivalEvent);
			InfoClient.WorldDataArrivalEvent		+= new InformationTableClient.WorldDataArrivalHandler(this.InfoClient_WorldDataArrivalEvent);
			InfoClient.WorldOptionDataArrivalEvent	+= new InformationTableClient.WorldOptionDataArrivalHandler(this.InfoClient_WorldOptionDataArrivalEvent);
			InfoClient.StockDataArrivalEvent		+= new InformationTableClient.StockDataArrivalHandler(this.InfoClient_StockDataArrivalEvent);
			InfoClient.FutureConnectSuccessEvent	+= new InformationTableClient.FutureConnectSuccessHandler(this.InfoClient_FutureConnectSuccessEvent);
			InfoClient.WorldConnectSuccessEvent		+= new InformationTableClient.WorldConnectSuccessHandler(this.InfoClient_WorldConnectSuccessEvent);
			InfoClient.WorldOptionConnectSuccessEvent += new InformationTableClient.WorldOptionConnectHandler(this.InfoClient_WorldOptionConnectSuccessEvent);
			InfoClient.StockConnectSuccessEvent		+= new InformationTableClient.StockConnectSuccessHandler(this.InfoClient_StockConnectSuccessEvent);

			InitializeComponent();
			if (datatableOptions != null) dtOptions = datatableOptions;
			if (datatableGlOptions != null) dtGlOptions = datatableGlOptions;
			// A null or empty optionName keeps the default product name.
			if (optionName != null && optionName != "") defaultOptionName = optionName;
			tTip = new ToolTip(components);
			// The data area is sized from the control, so the size is set before it is built.
			this.Size = sSize;
			InitializeControl();
		}

		/// <summary>
		/// 選定商品並向報價主機訂閱該商品的報價（Load 時呼叫）
		/// </summary>
		/// <param name="optionName">選擇權商品名稱，如 台指權</param>
		private void InitializeNetwork(string optionName)
		{
			// Choosing the product fires cbQuotationChoose_SelectedValueChanged, which lists its
			// months and draws the first one; DrawQuotationTable sends the keys.
			SetOptionName(optionName);
			// SetOptionName can leave no item selected, for example when the name is not in the
			// list. The board then falls back to the first product; with an empty list nothing is
			// chosen.
			if (cbQuotationChoose.SelectedIndex < 0 && cbQuotationChoose.Items.Count > 0)
			{
				cbQuotationChoose.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// 畫出買權/賣權欄的小走勢圖示
		/// </summary>
		private static System.Drawing.Image MakeOptionImage(System.Drawing.Color lineColor)
		{
			// The icon is 12 by 12 pixels, and DrawRectangle(0, 0, 11, 11) outlines its outermost
			// pixels because a pen rectangle covers its width plus one.
			Bitmap bmp = new Bitmap(12, 12);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				// A new Bitmap made this way is 32bpp ARGB, so clearing it to Transparent keeps
				// the icon's background see-through.
				g.Clear(System.Drawing.Color.Transparent);
				using (Pen pen = new Pen(lineColor, 1))
				{
					// Pens.Gray is a shared system pen and is not disposed; only the coloured pen
					// sits in the using block.
					g.DrawRectangle(Pens.Gray, 0, 0, 11, 11);
					// Screen y grows downward, so the polyline (1,9), (4,5), (7,7), (10,2) climbs,
					// dips and climbs again, all inside the gray border.
					g.DrawLines(pen, new Point[] { new Point(1, 9), new Point(4, 5), new Point(7, 7), new Point(10, 2) });
				}
			}
			// The Graphics is already disposed here; the caller owns the returned bitmap, which
			// here is one of the two image fields.
			return bmp;
		}
	}
}
