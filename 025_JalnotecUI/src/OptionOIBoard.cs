/*
 * Shows an options board for one product and one settlement month: 40 fixed rows, each keyed by a
 * strike price, with call columns left of the strike column and put columns mirrored on the right.
 * After building every label, the constructor registers each call and put of the first 'TXO' month
 * in oldList and with the quote client. Arriving quotes are matched to rows by strike text,
 * colored against reference and limit prices, and changed values flash in two stages on a
 * 1.5-second timer. A PowerOI source fills the ΔOI and PowerOI columns, and two combo boxes
 * rebuild the board for another product or month.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Jalnotec.Analyze;
using Jalnotec.Client;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Jalnotec.Common;


namespace Jalnotec.UI
{
    /// <summary>
    /// A UserControl in which every cell is its own Label: 19 column panels, each holding
    /// mUserDefineCount labels stacked top to bottom, so row i of every column belongs to the
    /// strike shown in labName[i]. Labels are never recreated after construction; switching product
    /// or month rewrites their texts and the oldList subscriptions in place.
    /// </summary>
    public class OptionOIBoard : System.Windows.Forms.UserControl, IGrid
    {
        /// <summary>
        /// Designer container created in InitializeComponent; the tooltip is created with it, so
        /// Dispose(true) releases both through components.Dispose().
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// Quote source shared with the rest of the program. This control subscribes to two of its
        /// events in the constructor and removes those subscriptions in Dispose, so the client
        /// stops holding the board through its handlers.
        /// </summary>
        private Jalnotec.Client.InformationTableClient InfoClient;

        //設定使用者定義顏色(國外用)
        private System.Drawing.Color titleBuyForeColor;
        private System.Drawing.Color titleBuyBackColor;
        private System.Drawing.Color titleSellForeColor;
        private System.Drawing.Color titleSellBackColor;
        private System.Drawing.Color titleDescribeForeColor;
        private System.Drawing.Color titleDescribeBackColor;
        /// <summary>
        /// Column-heading colors for the call side, the put side and the strike column; SetupColors
        /// applies them to the per-column headings in panelTitle, while the title* colors above go
        /// to the three wide labels in panelTitleDescribe.
        /// </summary>
        private System.Drawing.Color headBuyForeColor;
        private System.Drawing.Color headBuyBackColor;
        private System.Drawing.Color headSellForeColor;
        private System.Drawing.Color headSellBackColor;
        private System.Drawing.Color headDescribeForeColor;
        private System.Drawing.Color headDescribeBackColor;
        private System.Drawing.Color borderColor;
        /// <summary>
        /// Alternating row colors. SetupColors gives row indices 0, 2, 4 … the odd* colors and
        /// indices 1, 3, 5 … the even* colors, so the first row counts as odd.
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
        private System.Drawing.Color mBackColor;
        /// <summary>
        /// Price-movement colors chosen by CompareReferPrice, CompareAmount and FormatUpDownPrice;
        /// the limit colors replace both fore and back color when a fill price equals its limit
        /// price.
        /// </summary>
        private System.Drawing.Color colorDown;
        private System.Drawing.Color colorUp;
        private System.Drawing.Color colorEqual;
        private System.Drawing.Color colorContent;
        private System.Drawing.Color colorLimitUpFont;
        private System.Drawing.Color colorLimitDownFont;
        private System.Drawing.Color colorLimitUpBackGround;
        private System.Drawing.Color colorLimitDownBackGround;
        /// <summary>
        /// Hover colors set by Grid_MouseEnter on fill-price labels and undone by Grid_MouseLeave
        /// from the label's Tag.
        /// </summary>
        private System.Drawing.Color colorChoosed;
        private System.Drawing.Color colorChoosedFont;
        private System.Drawing.Color colorSplitter;
        /// <summary>
        /// Flash colors: CheckLabelChange paints a changed label with the *1 pair, the next timer
        /// tick switches it to the *2 pair, and the tick after that restores the colors saved in
        /// its Tag.
        /// </summary>
        private System.Drawing.Color colorEffectText1;
        private System.Drawing.Color colorEffectBack1;
        private System.Drawing.Color colorEffectText2;
        private System.Drawing.Color colorEffectBack2;

        /// <summary>
        /// Colors for the product/month strip built by CreateQuotationTitle.
        /// </summary>
        private System.Drawing.Color ControlTitleFore;
        private System.Drawing.Color ControlTitleBack;
        private System.Drawing.Color ControlTitleLabelFore;
        private System.Drawing.Color ControlTitleLabelBack;
        private System.Drawing.Color ControlTitleComboBoxFore;
        private System.Drawing.Color ControlTitleComboBoxBack;
        //
        private System.Timers.Timer timerLabelEffect;
        /// <summary>
        /// Settlement-month picker. Its item text is a converted year followed by a two-digit
        /// month, and ChangeGoodsByDate parses that text by character position.
        /// </summary>
        private System.Windows.Forms.ComboBox cbStrikeChoose;
        /// <summary>
        /// Product picker filled with the distinct Org_FutureName values of call rows; a change
        /// repopulates cbStrikeChoose and reloads the board for that product's first month.
        /// </summary>
        private System.Windows.Forms.ComboBox cbQuotationChoose;
        private System.Windows.Forms.Label labQuotationTitle;
        private System.Windows.Forms.Panel pQuotationTitle;

        /// <summary>
        /// Only DisplayStyles.Default has colors assigned in ChangeColor. Set it through
        /// DisplayStyle and then call ChangeDisplayColors to see the change.
        /// </summary>
        private DisplayStyles mDisplayStyle;
        /// <summary>
        /// The initializer's empty table is replaced by the constructor argument before anything
        /// reads it; every product, month and strike list is taken from rows of that shared table.
        /// </summary>
        private DataTable dtOptions = new DataTable("OptionOI");//所有選擇權商品
        /// <summary>
        /// Subscribed quotes keyed by fKey.GetID(), holding both the call and the put keys of the
        /// board on screen. The data-arrival handler ignores any quote whose ID is absent, so
        /// clearing this table under its SyncRoot is what keeps quotes for a previous product away
        /// from the labels after a switch.
        /// </summary>
        private Hashtable oldList = new Hashtable(50);
        /// <summary>
        /// Call strike prices as strings, in the select's sort order; entry i becomes labName[i],
        /// so this list fixes the row order of the whole grid. Put strikes are not added; put
        /// quotes find their row by matching a call strike's text.
        /// </summary>
        private ArrayList alistStrikePrice = new ArrayList(20);
        /// <summary>
        /// Number of rows built per column. A strike list longer than this throws
        /// IndexOutOfRangeException at index 40 inside the try blocks that fill labName; the catch
        /// writes the message to the console and only the first 40 strikes are shown.
        /// </summary>
        private int mUserDefineCount = 40;

        /// <summary>
        /// titleFont goes to every heading label and contentFont to every grid row label.
        /// </summary>
        private Font titleFont = new Font("新細明體", 10, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(136)));
        private Font contentFont = new Font("新細明體", 9, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(136)));
        private Font numberFont = new Font("Courier New", 9, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(136)));

        #region #Layout variable#
        /// <summary>
        /// Row height in pixels; row i of every column sits at y = i * (mRowHeight + BorderWidth),
        /// so with 15 and 2, row 3 starts at 51.
        /// </summary>
        private int mRowHeight = 15;
        private int mTitleHeight = 20;
        /// <summary>
        /// Overwritten in InitializeControl with the edge derived from the heading panels, so the
        /// columns never use this initial value.
        /// </summary>
        private int mColumnTop = 62;//(mTitleHeight = 20) + 42(titleQuotation.Height)
        /// <summary>
        /// Height given to each of the 19 column panels; rows are placed at fixed offsets inside
        /// it.
        /// </summary>
        private int mColumnHeight = 450;
        /// <summary>
        /// Gap in pixels between the stacked heading panels, between rows, and on both sides of the
        /// strike column.
        /// </summary>
        private int BorderWidth = 2;
        #endregion
        /// <summary>
        /// One panel per column, left to right: nine call columns, panelName, then nine put columns
        /// in mirrored order, so fill price sits next to the strike and PowerOI is outermost on
        /// both sides.
        /// </summary>
        private System.Windows.Forms.Panel panelBuyPowerOI;
        private System.Windows.Forms.Panel panelBuyDOI;
        private System.Windows.Forms.Panel panelBuyOI;
        private System.Windows.Forms.Panel panelBuyFillAllAmount;
        private System.Windows.Forms.Panel panelBuyUnitQuantity;
        private System.Windows.Forms.Panel panelBuyBailBuyQuantity;
        private System.Windows.Forms.Panel panelBuyBailSellQuantity;
        private System.Windows.Forms.Panel panelBuyBailUpDownPrice;
        private System.Windows.Forms.Panel panelBuyBailFillPrice;
        private System.Windows.Forms.Panel panelName;
        private System.Windows.Forms.Panel panelSellPowerOI;
        private System.Windows.Forms.Panel panelSellDOI;
        private System.Windows.Forms.Panel panelSellOI;
        private System.Windows.Forms.Panel panelSellFillAllAmount;
        private System.Windows.Forms.Panel panelSellUnitQuantity;
        private System.Windows.Forms.Panel panelSellBailBuyQuantity;
        private System.Windows.Forms.Panel panelSellBailSellQuantity;
        private System.Windows.Forms.Panel panelSellBailUpDownPrice;
        private System.Windows.Forms.Panel panelSellBailFillPrice;
        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.Panel panelTitleDescribe;
        /// <summary>
        /// Per-column headings placed inside panelTitle at the x of the panel below them minus
        /// panelTitle's own left edge of BorderWidth.
        /// </summary>
        private System.Windows.Forms.Label titleBuyPowerOI;
        private System.Windows.Forms.Label titleBuyDOI;
        private System.Windows.Forms.Label titleBuyOI;
        private System.Windows.Forms.Label titleBuyFillAllAmount;
        private System.Windows.Forms.Label titleBuyUnitQuantity;
        private System.Windows.Forms.Label titleBuyBailBuyQuantity;
        private System.Windows.Forms.Label titleBuyBailSellQuantity;
        private System.Windows.Forms.Label titleBuyBailUpDownPrice;
        private System.Windows.Forms.Label titleBuyBailFillPrice;
        private System.Windows.Forms.Label titleName;
        private System.Windows.Forms.Label titleSellPowerOI;
        private System.Windows.Forms.Label titleSellDOI;
        private System.Windows.Forms.Label titleSellOI;
        private System.Windows.Forms.Label titleSellFillAllAmount;
        private System.Windows.Forms.Label titleSellUnitQuantity;
        private System.Windows.Forms.Label titleSellBailBuyQuantity;
        private System.Windows.Forms.Label titleSellBailSellQuantity;
        private System.Windows.Forms.Label titleSellBailUpDownPrice;
        private System.Windows.Forms.Label titleSellBailFillPrice;

        /// <summary>
        /// The three wide headings in panelTitleDescribe: titleBuy spans the call columns,
        /// titleDescribe sits over the strike column and shows the product name, titleSell spans
        /// the put columns.
        /// </summary>
        private System.Windows.Forms.Label titleBuy;
        private System.Windows.Forms.Label titleSell;
        private System.Windows.Forms.Label titleDescribe;

        /// <summary>
        /// Row labels per column, indexed by row; index i in every array refers to the strike in
        /// labName[i].
        /// </summary>
        private System.Windows.Forms.Label[] labBuyPowerOI;
        private System.Windows.Forms.Label[] labBuyDOI;
        private System.Windows.Forms.Label[] labBuyOI;
        private System.Windows.Forms.Label[] labBuyFillAllAmount;
        private System.Windows.Forms.Label[] labBuyUnitQuantity;
        private System.Windows.Forms.Label[] labBuyBailBuyQuantity;
        private System.Windows.Forms.Label[] labBuyBailSellQuantity;
        private System.Windows.Forms.Label[] labBuyBailUpDownPrice;
        private System.Windows.Forms.Label[] labBuyBailFillPrice;
        private System.Windows.Forms.Label[] labName;
        private System.Windows.Forms.Label[] labSellPowerOI;
        private System.Windows.Forms.Label[] labSellDOI;
        private System.Windows.Forms.Label[] labSellOI;
        private System.Windows.Forms.Label[] labSellFillAllAmount;
        private System.Windows.Forms.Label[] labSellUnitQuantity;
        private System.Windows.Forms.Label[] labSellBailBuyQuantity;
        private System.Windows.Forms.Label[] labSellBailSellQuantity;
        private System.Windows.Forms.Label[] labSellBailUpDownPrice;
        private System.Windows.Forms.Label[] labSellBailFillPrice;

        //成交價閃爍變數
        private ArrayList labelEffectList = new ArrayList();
        /// <summary>
        /// Two-stage flash queues: a label enters labelEffectList when its text changes and moves
        /// to labelEffectList2 on the next tick, from which the following tick restores it. Each
        /// list is guarded by its own SyncRoot.
        /// </summary>
        private ArrayList labelEffectList2 = new ArrayList();

        private HScrollBar hsBar = new HScrollBar();
        private VScrollBar vsBar = new VScrollBar();

        /// <summary>
        /// One tooltip shared by all hover-enabled labels; Grid_MouseEnter sets its text per label.
        /// </summary>
        private System.Windows.Forms.ToolTip tTip;
        /// <summary>
        /// Source for the ΔOI and PowerOI columns, recreated for each product or month. Its handler
        /// is detached before replacement, so an old instance no longer writes into the rows.
        /// </summary>
        private PowerOI poi;
        /// <summary>
        /// Click notification: the first argument is the QuotationBoard stored in the clicked
        /// label's Tag, not the label, and Name is that label's control name.
        /// </summary>
        public delegate void LabelChooseHandler(object sender, String Name);
        /// <summary>
        /// Raised by Grid_Click only when the clicked fill-price label already holds a quote.
        /// </summary>
        public event LabelChooseHandler LabelChooseEvent;

        /// <summary>
        /// Takes the shared quote client and the options table. Handlers are attached before any
        /// control exists. Early quotes change nothing, because the arrival handler acts only on
        /// IDs in oldList, and oldList stays empty until InitializeNetwork fills it as the last
        /// step.
        /// </summary>
        public OptionOIBoard(Jalnotec.Client.InformationTableClient client, DataTable datatableOptions)
        {
            InfoClient = client;
            InfoClient.FutureDataArrivalEvent += new Jalnotec.Client.InformationTableClient.FutureDataArrivalHandler(InfoClient_FutureDataArrivalEvent);
            InfoClient.FutureConnectSuccessEvent += new Jalnotec.Client.InformationTableClient.FutureConnectSuccessHandler(InfoClient_FutureConnectSuccessEvent);

            // 此為 Windows.Forms 設計工具所需的呼叫。
            InitializeComponent();

            // Replaces the field's placeholder table; InitializeControl reads it to fill the combo
            // boxes, so this assignment must come first.
            dtOptions = datatableOptions;

            // Created with components so it is released along with the control.
            tTip = new ToolTip(components);

            // InitializeControl must run before InitializeNetwork: the latter writes labName texts
            // and titleDescribe, and the quote handler casts label Tags that SetupColors creates
            // inside InitializeControl.
            InitializeControl();
            InitializeNetwork();
        }
        /// <summary>
        /// Loads the initial board: the earliest settlement month of commodity 'TXO'. Each call and
        /// put row of that month becomes a QuotationBoard keyed in oldList and passed to the
        /// client, call strikes become the row labels, a PowerOI source is started, and the client
        /// is then told to send keys and reload.
        /// </summary>
        private void InitializeNetwork()
        {
            // Rows come back ordered by year, then month, then strike, so drow[0] belongs to the
            // first month in that order and the rows of each month follow the strike order.
            DataRow[] drow = this.dtOptions.Select("CommodityID = 'TXO'", "SettlementY , SettlementM , StrikePrice");
            // An empty selection leaves the board blank and skips the PowerOI source and the
            // client calls entirely.
            if (drow.Length < 1) { return;}
            this.alistStrikePrice.Clear();
            // Month key is the year text joined to the month text with no padding; only rows whose
            // key equals the first row's are kept, so a single month is shown.
            string SMonth = drow[0]["SettlementY"].ToString() + drow[0]["SettlementM"].ToString();
            for (int i = 0; i < drow.Length; i++)
            {
                string  aSMonth = drow[i]["SettlementY"].ToString() + drow[i]["SettlementM"].ToString();
                // The CommodityID test repeats the select filter; the month test is what narrows
                // the rows to the first month.
                if (drow[i]["CommodityID"].ToString() == "TXO" && SMonth == aSMonth )
                {
                    QuotationBoard qb = new QuotationBoard();
                    qb.AddFutureKey(drow[i]["ExchangeID"].ToString(),
                        drow[i]["CommodityID"].ToString(), drow[i]["Options"].ToString(),
                        drow[i]["SettlementY"].ToString(), drow[i]["SettlementM"].ToString(),
                        drow[i]["StrikePrice"].ToString());

                    // Hashtable.Add throws ArgumentException on a repeated ID and nothing here
                    // catches it, so each ID must appear once among the selected rows.
                    this.oldList.Add(qb.fKey.GetID(), qb);
                    // Keys are only collected here; SendFutureKey and ReLoadFuture are called once
                    // at the end, after every key has been passed to OrderFuture.
                    this.InfoClient.OrderFuture(qb.fKey);
                    // Only call rows add a strike, so a strike shared by a call and a put appears
                    // once; the put quote later finds that same row by strike text.
                    if (drow[i]["Options"].ToString() == "C")
                    {
                        this.alistStrikePrice.Add(drow[i]["StrikePrice"].ToString());
                    }
                }
            }
            try
            {
                // Writes each strike as a whole number, so a strike stored as "9500.0" shows as
                // "9500"; this is the text SetInformation and poi_DataArrivedEvent match against.
                for (int i = 0; i < alistStrikePrice.Count; i++)
                {
                    this.labName[i].Text = System.Convert.ToSingle(this.alistStrikePrice[i]).ToString("F0");
                    // Repeats the alternation SetupColors uses for the strike column: even indices
                    // get the odd back color.
                    if (i % 2 == 0)
                    {
                        this.labName[i].BackColor = oddDescribeBackColor;
                    }
                    else
                    {
                        this.labName[i].BackColor = evenDescribeBackColor;
                    }
                }
            }
            catch (System.Exception ee)
            {
                System.Console.WriteLine(ee.Message);
            }

            //啟動政成度分析
            try
            {
                // PowerOI gets the first row's commodity, year and month as integers. A conversion
                // failure or an exception from its constructor is written to the console and poi
                // stays null, leaving the ΔOI and PowerOI columns blank.
                this.poi = new PowerOI(drow[0]["CommodityID"].ToString(), System.Convert.ToInt32(drow[0]["SettlementY"].ToString()), System.Convert.ToInt32(drow[0]["SettlementM"].ToString()));
                this.poi.DataArrivedEvent += new PowerOI.DataArrivedHandler(poi_DataArrivedEvent);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            // The middle heading shows the product name of the first selected row.
            this.titleDescribe.Text = drow[0]["Org_FutureName"].ToString();

            // Runs once, after every key of the board has been passed to OrderFuture.
            this.InfoClient.SendFutureKey();
            this.InfoClient.ReLoadFuture();
        }
        /// <summary>
        /// Builds the whole visual tree in code: timer, colors, the product/month strip, two
        /// heading rows, 19 column panels with their row labels, then colors and parenting.
        /// Positions are chained, each Left computed from the previous control's Left + Width, so
        /// changing one width shifts every column to its right.
        /// </summary>
        private void InitializeControl()
        {
            // Each tick advances every flashing label one stage, so a changed value shows the
            // first flash colors for up to 1.5 s (until the next tick), then the second flash
            // colors for a full 1.5 s, then its resting colors.
            this.timerLabelEffect = new System.Timers.Timer();
            this.timerLabelEffect.Enabled = true;
            this.timerLabelEffect.Interval = 1500;
            // With the control as SynchronizingObject, Elapsed is marshalled through the control's
            // Invoke onto its UI thread, which is what lets GoBackLabelEffect set label colors
            // directly.
            this.timerLabelEffect.SynchronizingObject = this;
            this.timerLabelEffect.Elapsed += new System.Timers.ElapsedEventHandler(this.timerLabelEffect_Elapsed);

            this.mDisplayStyle = DisplayStyles.Default;
            // ChangeColor only fills the color fields; SetupColors applies them later, once every
            // label exists.
            this.ChangeColor();

            // Built first because the heading panels below take their Top from its position and
            // height.
            Panel panelTitleQuotation = CreateQuotationTitle();

            panelTitleDescribe = new Panel();
            panelTitleDescribe.Name = "panelTitleDescribe";
            panelTitleDescribe.Height = mTitleHeight;
            // With the quotation panel still at top 0 and height 22, the description row lands at
            // 0 + 22 + 2 = 24, panelTitle at 24 + 20 + 2 = 46, and the columns at 46 + 20 + 2 =
            // 68.
            panelTitleDescribe.Top = panelTitleQuotation.Top + panelTitleQuotation.Height + this.BorderWidth;
            panelTitleDescribe.Left = this.BorderWidth;

            panelTitle = new Panel();
            panelTitle.Name = "panelTitle";
            panelTitle.Height = mTitleHeight;
            panelTitle.Location = new System.Drawing.Point(0, 0);
            panelTitle.Top = panelTitleDescribe.Top + panelTitleDescribe.Height + this.BorderWidth;
            panelTitle.Left = this.BorderWidth;
            // Every column panel below uses this as its Top, so the grid starts BorderWidth below
            // the column headings.
            mColumnTop = panelTitle.Height + panelTitle.Top + this.BorderWidth;

            // Call-side columns chain rightward from BorderWidth: PowerOI is 55 wide and the other
            // eight are 50, so the call fill-price column ends at 2 + 55 + 8 × 50 = 457.
            panelBuyPowerOI = new Panel();
            panelBuyPowerOI.Name = "panelBuyPowerOI";
            panelBuyPowerOI.Width = 55;
            panelBuyPowerOI.Height = mColumnHeight;
            panelBuyPowerOI.Top = mColumnTop;
            panelBuyPowerOI.Left = this.BorderWidth;
            panelBuyPowerOI.Resize += new EventHandler(this.panel_Resize);

            panelBuyDOI = new Panel();
            panelBuyDOI.Name = "panelBuyDOI";
            panelBuyDOI.Width = 50;
            panelBuyDOI.Height = mColumnHeight;
            panelBuyDOI.Top = mColumnTop;
            panelBuyDOI.Left = panelBuyPowerOI.Left + panelBuyPowerOI.Width;
            panelBuyDOI.Resize += new EventHandler(this.panel_Resize);

            panelBuyOI = new Panel();
            panelBuyOI.Name = "panelBuyOI";
            panelBuyOI.Width = 50;
            panelBuyOI.Height = mColumnHeight;
            panelBuyOI.Top = mColumnTop;
            panelBuyOI.Left = panelBuyDOI.Left + panelBuyDOI.Width;
            panelBuyOI.Resize += new EventHandler(this.panel_Resize);

            panelBuyFillAllAmount = new Panel();
            panelBuyFillAllAmount.Name = "panelBuyFillAllAmount";
            panelBuyFillAllAmount.Width = 50;
            panelBuyFillAllAmount.Height = mColumnHeight;
            panelBuyFillAllAmount.Top = mColumnTop;
            panelBuyFillAllAmount.Left = panelBuyOI.Left + panelBuyOI.Width;
            panelBuyFillAllAmount.Resize += new EventHandler(this.panel_Resize);

            panelBuyUnitQuantity = new Panel();
            panelBuyUnitQuantity.Name = "panelBuyUnitQuantity";
            panelBuyUnitQuantity.Width = 50;
            panelBuyUnitQuantity.Height = mColumnHeight;
            panelBuyUnitQuantity.Top = mColumnTop;
            panelBuyUnitQuantity.Left = panelBuyFillAllAmount.Left + panelBuyFillAllAmount.Width;
            panelBuyUnitQuantity.Resize += new EventHandler(this.panel_Resize);

            panelBuyBailBuyQuantity = new Panel();
            panelBuyBailBuyQuantity.Name = "panelBuyBailBuyQuantity";
            panelBuyBailBuyQuantity.Width = 50;
            panelBuyBailBuyQuantity.Height = mColumnHeight;
            panelBuyBailBuyQuantity.Top = mColumnTop;
            panelBuyBailBuyQuantity.Left = panelBuyUnitQuantity.Left + panelBuyUnitQuantity.Width;
            panelBuyBailBuyQuantity.Resize += new EventHandler(this.panel_Resize);

            panelBuyBailSellQuantity = new Panel();
            panelBuyBailSellQuantity.Name = "panelBuyBailSellQuantity";
            panelBuyBailSellQuantity.Width = 50;
            panelBuyBailSellQuantity.Height = mColumnHeight;
            panelBuyBailSellQuantity.Top = mColumnTop;
            panelBuyBailSellQuantity.Left = panelBuyBailBuyQuantity.Left + panelBuyBailBuyQuantity.Width;
            panelBuyBailSellQuantity.Resize += new EventHandler(this.panel_Resize);

            panelBuyBailUpDownPrice = new Panel();
            panelBuyBailUpDownPrice.Name = "panelBuyBailUpDownPrice";
            panelBuyBailUpDownPrice.Width = 50;
            panelBuyBailUpDownPrice.Height = mColumnHeight;
            panelBuyBailUpDownPrice.Top = mColumnTop;
            panelBuyBailUpDownPrice.Left = panelBuyBailSellQuantity.Left + panelBuyBailSellQuantity.Width;
            panelBuyBailUpDownPrice.Resize += new EventHandler(this.panel_Resize);

            panelBuyBailFillPrice = new Panel();
            panelBuyBailFillPrice.Name = "panelBuyBailFillPrice";
            panelBuyBailFillPrice.Width = 50;
            panelBuyBailFillPrice.Height = mColumnHeight;
            panelBuyBailFillPrice.Top = mColumnTop;
            panelBuyBailFillPrice.Left = panelBuyBailUpDownPrice.Left + panelBuyBailUpDownPrice.Width;
            panelBuyBailFillPrice.Resize += new EventHandler(this.panel_Resize);

            panelName = new Panel();
            panelName.Name = "panelName";
            panelName.Width = 75;
            panelName.Height = mColumnHeight;
            panelName.Top = mColumnTop;
            // The strike column is inset by BorderWidth on each side, spanning 459 to 534; these
            // two gaps are the BorderWidth * 2 counted in totalWidth.
            panelName.Left = panelBuyBailFillPrice.Left + panelBuyBailFillPrice.Width + this.BorderWidth;
            panelName.Resize += new EventHandler(this.panel_Resize);

            panelSellBailFillPrice = new Panel();
            panelSellBailFillPrice.Name = "panelSellBailFillPrice";
            panelSellBailFillPrice.Width = 50;
            panelSellBailFillPrice.Height = mColumnHeight;
            panelSellBailFillPrice.Top = mColumnTop;
            // Put-side columns mirror the call side outward from the strike column, starting at
            // 536 and ending after the 55-wide PowerOI column at 991.
            panelSellBailFillPrice.Left = panelName.Left + panelName.Width + this.BorderWidth;
            panelSellBailFillPrice.Resize += new EventHandler(this.panel_Resize);

            panelSellBailUpDownPrice = new Panel();
            panelSellBailUpDownPrice.Name = "panelSellBailUpDownPrice";
            panelSellBailUpDownPrice.Width = 50;
            panelSellBailUpDownPrice.Height = mColumnHeight;
            panelSellBailUpDownPrice.Top = mColumnTop;
            panelSellBailUpDownPrice.Left = panelSellBailFillPrice.Left + panelSellBailFillPrice.Width;
            panelSellBailUpDownPrice.Resize += new EventHandler(this.panel_Resize);

            panelSellBailSellQuantity = new Panel();
            panelSellBailSellQuantity.Name = "panelSellBailSellQuantity";
            panelSellBailSellQuantity.Width = 50;
            panelSellBailSellQuantity.Height = mColumnHeight;
            panelSellBailSellQuantity.Top = mColumnTop;
            panelSellBailSellQuantity.Left = panelSellBailUpDownPrice.Left + panelSellBailUpDownPrice.Width;
            panelSellBailSellQuantity.Resize += new EventHandler(this.panel_Resize);

            panelSellBailBuyQuantity = new Panel();
            panelSellBailBuyQuantity.Name = "panelSellBailBuyQuantity";
            panelSellBailBuyQuantity.Width = 50;
            panelSellBailBuyQuantity.Height = mColumnHeight;
            panelSellBailBuyQuantity.Top = mColumnTop;
            panelSellBailBuyQuantity.Left = panelSellBailSellQuantity.Left + panelSellBailSellQuantity.Width;
            panelSellBailBuyQuantity.Resize += new EventHandler(this.panel_Resize);

            panelSellUnitQuantity = new Panel();
            panelSellUnitQuantity.Name = "panelSellFillAmount";
            panelSellUnitQuantity.Width = 50;
            panelSellUnitQuantity.Height = mColumnHeight;
            panelSellUnitQuantity.Top = mColumnTop;
            panelSellUnitQuantity.Left = panelSellBailBuyQuantity.Left + panelSellBailBuyQuantity.Width;
            panelSellUnitQuantity.Resize += new EventHandler(this.panel_Resize);

            panelSellFillAllAmount = new Panel();
            panelSellFillAllAmount.Name = "panelSellFillAllAmount";
            panelSellFillAllAmount.Width = 50;
            panelSellFillAllAmount.Height = mColumnHeight;
            panelSellFillAllAmount.Top = mColumnTop;
            panelSellFillAllAmount.Left = panelSellUnitQuantity.Left + panelSellUnitQuantity.Width;
            panelSellFillAllAmount.Resize += new EventHandler(this.panel_Resize);

            panelSellOI = new Panel();
            panelSellOI.Name = "panelSellOI";
            panelSellOI.Width = 50;
            panelSellOI.Height = mColumnHeight;
            panelSellOI.Top = mColumnTop;
            panelSellOI.Left = panelSellFillAllAmount.Left + panelSellFillAllAmount.Width;
            panelSellOI.Resize += new EventHandler(this.panel_Resize);

            panelSellDOI = new Panel();
            panelSellDOI.Name = "panelSellDOI";
            panelSellDOI.Width = 50;
            panelSellDOI.Height = mColumnHeight;
            panelSellDOI.Top = mColumnTop;
            panelSellDOI.Left = panelSellOI.Left + panelSellOI.Width;
            panelSellDOI.Resize += new EventHandler(this.panel_Resize);

            panelSellPowerOI = new Panel();
            panelSellPowerOI.Name = "panelSellPowerOI";
            panelSellPowerOI.Width = 55;
            panelSellPowerOI.Height = mColumnHeight;
            panelSellPowerOI.Top = mColumnTop;
            panelSellPowerOI.Left = panelSellDOI.Left + panelSellDOI.Width;
            panelSellPowerOI.Resize += new EventHandler(this.panel_Resize);

            // Arrays are sized but empty here; the row loops below fill every slot, and later code
            // indexes all 19 arrays with the same row index.
            labBuyPowerOI = new Label[mUserDefineCount];
            labBuyDOI = new Label[mUserDefineCount];
            labBuyOI = new Label[mUserDefineCount];
            labBuyFillAllAmount = new Label[mUserDefineCount];
            labBuyUnitQuantity = new Label[mUserDefineCount];
            labBuyBailBuyQuantity = new Label[mUserDefineCount];
            labBuyBailSellQuantity = new Label[mUserDefineCount];
            labBuyBailUpDownPrice = new Label[mUserDefineCount];
            labBuyBailFillPrice = new Label[mUserDefineCount];
            labName = new Label[mUserDefineCount];
            labSellPowerOI = new Label[mUserDefineCount];
            labSellDOI = new Label[mUserDefineCount];
            labSellOI = new Label[mUserDefineCount];
            labSellFillAllAmount = new Label[mUserDefineCount];
            labSellUnitQuantity = new Label[mUserDefineCount];
            labSellBailBuyQuantity = new Label[mUserDefineCount];
            labSellBailSellQuantity = new Label[mUserDefineCount];
            labSellBailUpDownPrice = new Label[mUserDefineCount];
            labSellBailFillPrice = new Label[mUserDefineCount];


            // Sum of all column widths plus the two gaps around the strike column: 2 × 55 + 16 ×
            // 50 + 75 + 4 = 989, which starting from the left border of 2 reaches the right edge
            // 991 of the last column.
            int totalWidth = this.panelBuyPowerOI.Width +
                        this.panelBuyDOI.Width +
                        this.panelBuyOI.Width +
                        this.panelBuyFillAllAmount.Width +
                        this.panelBuyUnitQuantity.Width +
                        this.panelBuyBailBuyQuantity.Width +
                        this.panelBuyBailSellQuantity.Width +
                        this.panelBuyBailUpDownPrice.Width +
                        this.panelBuyBailFillPrice.Width +
                        this.panelName.Width +
                        this.panelSellPowerOI.Width +
                        this.panelSellDOI.Width +
                        this.panelSellOI.Width +
                        this.panelSellFillAllAmount.Width +
                        this.panelSellUnitQuantity.Width +
                        this.panelSellBailBuyQuantity.Width +
                        this.panelSellBailSellQuantity.Width +
                        this.panelSellBailUpDownPrice.Width +
                        this.panelSellBailFillPrice.Width +
                        this.BorderWidth * 2;

            this.panelTitleDescribe.Width = totalWidth;
            this.panelTitle.Width = totalWidth;

            //建立買入區各欄位名稱
            titleBuyPowerOI = new Label();
            // Headings are positioned relative to panelTitle, which itself starts at BorderWidth,
            // so the call PowerOI heading at 0 sits over the panel at 2 and every later heading
            // keeps that 2-pixel offset.
            titleBuyPowerOI.Name = "titleBuyPowerOI";
            titleBuyPowerOI.Width = panelBuyPowerOI.Width;
            titleBuyPowerOI.Height = mTitleHeight;
            titleBuyPowerOI.Top = 0;
            titleBuyPowerOI.Left = 0;
            titleBuyPowerOI.Text = "PowerOI";
            titleBuyPowerOI.Font = titleFont;
            titleBuyPowerOI.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleBuyPowerOI);

            titleBuyDOI = new Label();
            titleBuyDOI.Name = "titleBuyDOI";
            titleBuyDOI.Width = panelBuyDOI.Width;
            titleBuyDOI.Height = mTitleHeight;
            titleBuyDOI.Top = 0;
            titleBuyDOI.Left = titleBuyPowerOI.Left + titleBuyPowerOI.Width;
            titleBuyDOI.Text = "△OI";
            titleBuyDOI.Font = titleFont;
            titleBuyDOI.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleBuyDOI);

            titleBuyOI = new Label();
            titleBuyOI.Name = "titleBuyOI";
            titleBuyOI.Width = panelBuyOI.Width;
            titleBuyOI.Height = mTitleHeight;
            titleBuyOI.Top = 0;
            titleBuyOI.Left = titleBuyDOI.Left + titleBuyDOI.Width;
            titleBuyOI.Text = Jalnotec.Common.LocalString.GetString("未平倉");
            titleBuyOI.Font = titleFont;
            titleBuyOI.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleBuyOI);

            titleBuyFillAllAmount = new Label();
            titleBuyFillAllAmount.Name = "titleBuyUpDownPrice";
            titleBuyFillAllAmount.Width = panelBuyFillAllAmount.Width;
            titleBuyFillAllAmount.Height = mTitleHeight;
            titleBuyFillAllAmount.Top = 0;
            titleBuyFillAllAmount.Left = titleBuyOI.Left + titleBuyOI.Width;
            titleBuyFillAllAmount.Text = Jalnotec.Common.LocalString.GetString("成交量");
            titleBuyFillAllAmount.Font = titleFont;
            titleBuyFillAllAmount.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleBuyFillAllAmount);

            titleBuyUnitQuantity = new Label();
            titleBuyUnitQuantity.Name = "titleBuyUnitQuantity";
            titleBuyUnitQuantity.Width = panelBuyUnitQuantity.Width;
            titleBuyUnitQuantity.Height = mTitleHeight;
            titleBuyUnitQuantity.Top = 0;
            titleBuyUnitQuantity.Left = titleBuyFillAllAmount.Left + titleBuyFillAllAmount.Width;
            titleBuyUnitQuantity.Text = Jalnotec.Common.LocalString.GetString("單量");
            titleBuyUnitQuantity.Font = titleFont;
            titleBuyUnitQuantity.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleBuyUnitQuantity);

            titleBuyBailBuyQuantity = new Label();
            titleBuyBailBuyQuantity.Name = "titleBuyBailBuyQuantity";
            titleBuyBailBuyQuantity.Width = panelBuyBailBuyQuantity.Width;
            titleBuyBailBuyQuantity.Height = mTitleHeight;
            titleBuyBailBuyQuantity.Top = 0;
            titleBuyBailBuyQuantity.Left = titleBuyUnitQuantity.Left + titleBuyUnitQuantity.Width;
            titleBuyBailBuyQuantity.Text = Jalnotec.Common.LocalString.GetString("委買量");
            titleBuyBailBuyQuantity.Font = titleFont;
            titleBuyBailBuyQuantity.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleBuyBailBuyQuantity);

            titleBuyBailSellQuantity = new Label();
            titleBuyBailSellQuantity.Name = "titleBuyBailSellQuantity";
            titleBuyBailSellQuantity.Width = panelBuyBailSellQuantity.Width;
            titleBuyBailSellQuantity.Height = mTitleHeight;
            titleBuyBailSellQuantity.Top = 0;
            titleBuyBailSellQuantity.Left = titleBuyBailBuyQuantity.Left + titleBuyBailBuyQuantity.Width;
            titleBuyBailSellQuantity.Text = Jalnotec.Common.LocalString.GetString("委賣量");
            titleBuyBailSellQuantity.Font = titleFont;
            titleBuyBailSellQuantity.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleBuyBailSellQuantity);

            titleBuyBailUpDownPrice = new Label();
            titleBuyBailUpDownPrice.Name = "titleBuyBailUpDownPrice";
            titleBuyBailUpDownPrice.Width = panelBuyBailUpDownPrice.Width;
            titleBuyBailUpDownPrice.Height = mTitleHeight;
            titleBuyBailUpDownPrice.Top = 0;
            titleBuyBailUpDownPrice.Left = titleBuyBailSellQuantity.Left + titleBuyBailSellQuantity.Width;
            titleBuyBailUpDownPrice.Text = Jalnotec.Common.LocalString.GetString("漲跌價");
            titleBuyBailUpDownPrice.Font = titleFont;
            titleBuyBailUpDownPrice.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleBuyBailUpDownPrice);

            titleBuyBailFillPrice = new Label();
            titleBuyBailFillPrice.Name = "titleBuyBailFillPrice";
            titleBuyBailFillPrice.Width = panelBuyBailBuyQuantity.Width;
            titleBuyBailFillPrice.Height = mTitleHeight;
            titleBuyBailFillPrice.Top = 0;
            titleBuyBailFillPrice.Left = titleBuyBailUpDownPrice.Left + titleBuyBailUpDownPrice.Width;
            titleBuyBailFillPrice.Text = Jalnotec.Common.LocalString.GetString("成交價");
            titleBuyBailFillPrice.Font = titleFont;
            titleBuyBailFillPrice.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleBuyBailFillPrice);

            //建立履約價標題
            titleName = new Label();
            titleName.Name = "titleName";
            titleName.Width = panelName.Width;
            titleName.Height = mTitleHeight;
            titleName.Top = 0;
            // The extra BorderWidth reproduces the gap before panelName, placing this heading at
            // 457 inside panelTitle, that is 459 on the control.
            titleName.Left = titleBuyBailFillPrice.Left + titleBuyBailFillPrice.Width + this.BorderWidth;
            titleName.Text = Jalnotec.Common.LocalString.GetString("履約價");
            titleName.Font = titleFont;
            titleName.TextAlign = ContentAlignment.MiddleCenter;
            panelTitle.Controls.Add(titleName);

            //建立賣出區各欄位名稱
            titleSellBailFillPrice = new Label();
            titleSellBailFillPrice.Name = "titleSellBailFillPrice";
            titleSellBailFillPrice.Width = panelSellBailFillPrice.Width;
            titleSellBailFillPrice.Height = mTitleHeight;
            titleSellBailFillPrice.Top = 0;
            // Same gap after the strike column: 457 + 75 + 2 = 534 inside panelTitle, over the put
            // fill-price column at 536.
            titleSellBailFillPrice.Left = titleName.Left + titleName.Width + this.BorderWidth;
            titleSellBailFillPrice.Text = Jalnotec.Common.LocalString.GetString("成交價");
            titleSellBailFillPrice.Font = titleFont;
            titleSellBailFillPrice.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleSellBailFillPrice);

            titleSellBailUpDownPrice = new Label();
            titleSellBailUpDownPrice.Name = "titleSellBailUpDownPrice";
            titleSellBailUpDownPrice.Width = panelSellBailUpDownPrice.Width;
            titleSellBailUpDownPrice.Height = mTitleHeight;
            titleSellBailUpDownPrice.Top = 0;
            titleSellBailUpDownPrice.Left = titleSellBailFillPrice.Left + titleSellBailFillPrice.Width;
            titleSellBailUpDownPrice.Text = Jalnotec.Common.LocalString.GetString("漲跌價");
            titleSellBailUpDownPrice.Font = titleFont;
            titleSellBailUpDownPrice.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleSellBailUpDownPrice);


            titleSellBailSellQuantity = new Label();
            titleSellBailSellQuantity.Name = "titleSellBailSellQuantity";
            titleSellBailSellQuantity.Width = panelSellBailSellQuantity.Width;
            titleSellBailSellQuantity.Height = mTitleHeight;
            titleSellBailSellQuantity.Top = 0;
            titleSellBailSellQuantity.Left = titleSellBailUpDownPrice.Left + titleSellBailUpDownPrice.Width;
            titleSellBailSellQuantity.Text = Jalnotec.Common.LocalString.GetString("委賣量");
            titleSellBailSellQuantity.Font = titleFont;
            titleSellBailSellQuantity.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleSellBailSellQuantity);

            titleSellBailBuyQuantity = new Label();
            titleSellBailBuyQuantity.Name = "titleSellBailBuyQuantity";
            titleSellBailBuyQuantity.Width = panelSellBailBuyQuantity.Width;
            titleSellBailBuyQuantity.Height = mTitleHeight;
            titleSellBailBuyQuantity.Top = 0;
            titleSellBailBuyQuantity.Left = titleSellBailSellQuantity.Left + titleSellBailSellQuantity.Width;
            titleSellBailBuyQuantity.Text = Jalnotec.Common.LocalString.GetString("委買量");
            titleSellBailBuyQuantity.Font = titleFont;
            titleSellBailBuyQuantity.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleSellBailBuyQuantity);

            titleSellUnitQuantity = new Label();
            titleSellUnitQuantity.Name = "titleSellUnitQuantity";
            titleSellUnitQuantity.Width = panelSellUnitQuantity.Width;
            titleSellUnitQuantity.Height = mTitleHeight;
            titleSellUnitQuantity.Top = 0;
            titleSellUnitQuantity.Left = titleSellBailBuyQuantity.Left + titleSellBailBuyQuantity.Width;
            titleSellUnitQuantity.Text = Jalnotec.Common.LocalString.GetString("單量");
            titleSellUnitQuantity.Font = titleFont;
            titleSellUnitQuantity.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleSellUnitQuantity);

            titleSellFillAllAmount = new Label();
            titleSellFillAllAmount.Name = "titleSellFillAllAmount";
            titleSellFillAllAmount.Width = panelSellFillAllAmount.Width;
            titleSellFillAllAmount.Height = mTitleHeight;
            titleSellFillAllAmount.Top = 0;
            titleSellFillAllAmount.Left = titleSellUnitQuantity.Left + titleSellUnitQuantity.Width;
            titleSellFillAllAmount.Text = Jalnotec.Common.LocalString.GetString("成交量");
            titleSellFillAllAmount.Font = titleFont;
            titleSellFillAllAmount.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleSellFillAllAmount);

            titleSellOI = new Label();
            titleSellOI.Name = "titleSellOI";
            titleSellOI.Width = panelSellOI.Width;
            titleSellOI.Height = mTitleHeight;
            titleSellOI.Top = 0;
            titleSellOI.Left = titleSellFillAllAmount.Left + titleSellFillAllAmount.Width;
            titleSellOI.Text = Jalnotec.Common.LocalString.GetString("未平倉");
            titleSellOI.Font = titleFont;
            titleSellOI.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleSellOI);

            titleSellDOI = new Label();
            titleSellDOI.Name = "titleSellDOI";
            titleSellDOI.Width = panelSellDOI.Width;
            titleSellDOI.Height = mTitleHeight;
            titleSellDOI.Top = 0;
            titleSellDOI.Left = titleSellOI.Left + titleSellOI.Width;
            titleSellDOI.Text = Jalnotec.Common.LocalString.GetString("△OI");
            titleSellDOI.Font = titleFont;
            titleSellDOI.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleSellDOI);

            titleSellPowerOI = new Label();
            titleSellPowerOI.Name = "titleSellPowerOI";
            titleSellPowerOI.Width = panelSellPowerOI.Width;
            titleSellPowerOI.Height = mTitleHeight;
            titleSellPowerOI.Top = 0;
            titleSellPowerOI.Left = titleSellDOI.Left + titleSellDOI.Width;
            titleSellPowerOI.Text = Jalnotec.Common.LocalString.GetString("PowerOI");
            titleSellPowerOI.Font = titleFont;
            titleSellPowerOI.TextAlign = ContentAlignment.MiddleRight;
            panelTitle.Controls.Add(titleSellPowerOI);

            //建立買入區
            titleBuy = new Label();
            titleBuy.Height = mTitleHeight;
            // Spans everything left of the strike column: 459 − 4 = 455.
            titleBuy.Width = panelName.Left - this.BorderWidth * 2;
            titleBuy.Font = titleFont;
            titleBuy.TextAlign = ContentAlignment.MiddleCenter;
            titleBuy.Text = Jalnotec.Common.LocalString.GetString("買權");
            titleBuy.Left = 0;

            //建立遠近月份標題及商品名稱
            titleDescribe = new Label();
            titleDescribe.Text = Jalnotec.Common.LocalString.GetString("商品名");
            titleDescribe.Name = "titleDescribe";
            titleDescribe.Width = panelName.Width;
            titleDescribe.Height = mTitleHeight;
            // At 455 + 2 = 457 inside panelTitleDescribe, directly above the strike heading.
            titleDescribe.Left = titleBuy.Left + titleBuy.Width + this.BorderWidth;
            titleDescribe.Font = titleFont;
            titleDescribe.TextAlign = ContentAlignment.MiddleCenter;

            //建立賣出區
            titleSell = new Label();
            titleSell.Font = titleFont;
            titleSell.TextAlign = ContentAlignment.MiddleCenter;
            titleSell.Text = Jalnotec.Common.LocalString.GetString("賣權");
            titleSell.Left = titleDescribe.Left + titleDescribe.Width + this.BorderWidth;
            titleSell.Height = mTitleHeight;
            // Right edge of the put PowerOI column minus the strike column's right edge, plus 4:
            // (936 + 55) − 75 − 459 + 4 = 461.
            titleSell.Width = (panelSellPowerOI.Left + panelSellPowerOI.Width) - panelName.Width - panelName.Left + this.BorderWidth * 2;

            //設定股票買入區
            for (int i = 0; i < mUserDefineCount; i++)
            {
                // Call row labels; every column uses the same size and y formula, so the rows line
                // up across panels.
                labBuyPowerOI[i] = new Label();
                labBuyPowerOI[i].Name = "labBuyPowerOI";
                labBuyPowerOI[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyPowerOI[i].Width = panelBuyPowerOI.Width;
                labBuyPowerOI[i].Height = mRowHeight;
                labBuyPowerOI[i].Font = contentFont;
                labBuyPowerOI[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelBuyPowerOI.Controls.Add(labBuyPowerOI[i]);
                //以下八個為套用webPowerOI之欄位
                labBuyDOI[i] = new Label();
                labBuyDOI[i].Name = "labBuyDOI";
                labBuyDOI[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyDOI[i].Width = panelBuyDOI.Width;
                labBuyDOI[i].Height = mRowHeight;
                labBuyDOI[i].Font = contentFont;
                labBuyDOI[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelBuyDOI.Controls.Add(labBuyDOI[i]);

                labBuyOI[i] = new Label();
                labBuyOI[i].Name = "labBuyOI";
                labBuyOI[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyOI[i].Width = panelBuyOI.Width;
                labBuyOI[i].Height = mRowHeight;
                labBuyOI[i].Font = contentFont;
                labBuyOI[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelBuyOI.Controls.Add(labBuyOI[i]);

                labBuyFillAllAmount[i] = new Label();
                labBuyFillAllAmount[i].Name = "labBuyFillAllAmount";
                labBuyFillAllAmount[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyFillAllAmount[i].Width = panelBuyFillAllAmount.Width;
                labBuyFillAllAmount[i].Height = mRowHeight;
                labBuyFillAllAmount[i].Font = contentFont;
                labBuyFillAllAmount[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelBuyFillAllAmount.Controls.Add(labBuyFillAllAmount[i]);

                labBuyUnitQuantity[i] = new Label();
                labBuyUnitQuantity[i].Name = "labBuyUnitQuantity";
                labBuyUnitQuantity[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyUnitQuantity[i].Width = panelBuyUnitQuantity.Width;
                labBuyUnitQuantity[i].Height = mRowHeight;
                labBuyUnitQuantity[i].Font = contentFont;
                labBuyUnitQuantity[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelBuyUnitQuantity.Controls.Add(labBuyUnitQuantity[i]);

                labBuyBailBuyQuantity[i] = new Label();
                labBuyBailBuyQuantity[i].Name = "labBuyBailBuyQuantity";
                labBuyBailBuyQuantity[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyBailBuyQuantity[i].Width = panelBuyBailBuyQuantity.Width;
                labBuyBailBuyQuantity[i].Height = mRowHeight;
                labBuyBailBuyQuantity[i].Font = contentFont;
                labBuyBailBuyQuantity[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelBuyBailBuyQuantity.Controls.Add(labBuyBailBuyQuantity[i]);

                labBuyBailSellQuantity[i] = new Label();
                labBuyBailSellQuantity[i].Name = "labBuyBailSellQuantity";
                labBuyBailSellQuantity[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyBailSellQuantity[i].Width = panelBuyBailSellQuantity.Width;
                labBuyBailSellQuantity[i].Height = mRowHeight;
                labBuyBailSellQuantity[i].Font = contentFont;
                labBuyBailSellQuantity[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelBuyBailSellQuantity.Controls.Add(labBuyBailSellQuantity[i]);

                labBuyBailUpDownPrice[i] = new Label();
                labBuyBailUpDownPrice[i].Name = "labBuyBailUpDownPrice";
                labBuyBailUpDownPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyBailUpDownPrice[i].Width = panelBuyBailUpDownPrice.Width;
                labBuyBailUpDownPrice[i].Height = mRowHeight;
                labBuyBailUpDownPrice[i].Font = contentFont;
                labBuyBailUpDownPrice[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelBuyBailUpDownPrice.Controls.Add(labBuyBailUpDownPrice[i]);

                labBuyBailFillPrice[i] = new Label();
                // Both fill-price columns use this Name, so the tooltip case and the Name passed
                // with LabelChooseEvent are the same for calls and puts; the quote in the Tag is
                // what tells them apart.
                labBuyBailFillPrice[i].Name = "labBailBuyPrice";
                labBuyBailFillPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labBuyBailFillPrice[i].Width = panelBuyBailFillPrice.Width;
                labBuyBailFillPrice[i].Height = mRowHeight;
                labBuyBailFillPrice[i].Font = contentFont;
                labBuyBailFillPrice[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                // Only fill-price labels get hover and click handlers; the other columns are
                // display-only.
                labBuyBailFillPrice[i].MouseEnter += new System.EventHandler(this.Grid_MouseEnter);
                labBuyBailFillPrice[i].MouseLeave += new System.EventHandler(this.Grid_MouseLeave);
                labBuyBailFillPrice[i].Click += new System.EventHandler(this.Grid_Click);
                panelBuyBailFillPrice.Controls.Add(labBuyBailFillPrice[i]);
            }
            //設定股票標準及列表日期
            for (int i = 0; i < mUserDefineCount; i++)
            {
                // Strike labels start empty; the loaders write the strike text that every quote
                // and PowerOI row is matched against.
                labName[i] = new Label();
                labName[i].Name = "labName";
                labName[i].TextAlign = ContentAlignment.MiddleCenter;
                labName[i].Width = panelName.Width;
                labName[i].Height = mRowHeight;
                labName[i].Font = contentFont;
                labName[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelName.Controls.Add(labName[i]);
            }
            //設定股票賣出區
            for (int i = 0; i < mUserDefineCount; i++)
            {
                labSellPowerOI[i] = new Label();
                labSellPowerOI[i].Name = "labSellPowerOI";
                labSellPowerOI[i].TextAlign = ContentAlignment.MiddleRight;
                labSellPowerOI[i].Width = panelSellPowerOI.Width;
                labSellPowerOI[i].Height = mRowHeight;
                labSellPowerOI[i].Font = contentFont;
                labSellPowerOI[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelSellPowerOI.Controls.Add(labSellPowerOI[i]);


                labSellDOI[i] = new Label();
                labSellDOI[i].Name = "labSellDOI";
                labSellDOI[i].TextAlign = ContentAlignment.MiddleRight;
                labSellDOI[i].Width = panelSellDOI.Width;
                labSellDOI[i].Height = mRowHeight;
                labSellDOI[i].Font = contentFont;
                labSellDOI[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelSellDOI.Controls.Add(labSellDOI[i]);

                labSellOI[i] = new Label();
                labSellOI[i].Name = "labSellOI";
                labSellOI[i].TextAlign = ContentAlignment.MiddleRight;
                labSellOI[i].Width = panelSellOI.Width;
                labSellOI[i].Height = mRowHeight;
                labSellOI[i].Font = contentFont;
                labSellOI[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelSellOI.Controls.Add(labSellOI[i]);


                labSellFillAllAmount[i] = new Label();
                labSellFillAllAmount[i].Name = "labSellFillAllAmount";
                labSellFillAllAmount[i].TextAlign = ContentAlignment.MiddleRight;
                labSellFillAllAmount[i].Width = panelSellFillAllAmount.Width;
                labSellFillAllAmount[i].Height = mRowHeight;
                labSellFillAllAmount[i].Font = contentFont;
                labSellFillAllAmount[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelSellFillAllAmount.Controls.Add(labSellFillAllAmount[i]);

                labSellUnitQuantity[i] = new Label();
                labSellUnitQuantity[i].Name = "labSellUnitQuantity";
                labSellUnitQuantity[i].TextAlign = ContentAlignment.MiddleRight;
                labSellUnitQuantity[i].Width = panelSellUnitQuantity.Width;
                labSellUnitQuantity[i].Height = mRowHeight;
                labSellUnitQuantity[i].Font = contentFont;
                labSellUnitQuantity[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelSellUnitQuantity.Controls.Add(labSellUnitQuantity[i]);

                labSellBailBuyQuantity[i] = new Label();
                labSellBailBuyQuantity[i].Name = "labSellBailBuyQuantity";
                labSellBailBuyQuantity[i].TextAlign = ContentAlignment.MiddleRight;
                labSellBailBuyQuantity[i].Width = panelSellBailBuyQuantity.Width;
                labSellBailBuyQuantity[i].Height = mRowHeight;
                labSellBailBuyQuantity[i].Font = contentFont;
                labSellBailBuyQuantity[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelSellBailBuyQuantity.Controls.Add(labSellBailBuyQuantity[i]);

                labSellBailSellQuantity[i] = new Label();
                labSellBailSellQuantity[i].Name = "labSellBailSellQuantity";
                labSellBailSellQuantity[i].TextAlign = ContentAlignment.MiddleRight;
                labSellBailSellQuantity[i].Width = panelSellBailSellQuantity.Width;
                labSellBailSellQuantity[i].Height = mRowHeight;
                labSellBailSellQuantity[i].Font = contentFont;
                labSellBailSellQuantity[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelSellBailSellQuantity.Controls.Add(labSellBailSellQuantity[i]);

                labSellBailUpDownPrice[i] = new Label();
                labSellBailUpDownPrice[i].Name = "labSellBailUpDownPrice";
                labSellBailUpDownPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labSellBailUpDownPrice[i].Width = panelSellBailUpDownPrice.Width;
                labSellBailUpDownPrice[i].Height = mRowHeight;
                labSellBailUpDownPrice[i].Font = contentFont;
                labSellBailUpDownPrice[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                panelSellBailUpDownPrice.Controls.Add(labSellBailUpDownPrice[i]);

                labSellBailFillPrice[i] = new Label();
                labSellBailFillPrice[i].Name = "labBailBuyPrice";
                labSellBailFillPrice[i].TextAlign = ContentAlignment.MiddleRight;
                labSellBailFillPrice[i].Width = panelSellBailFillPrice.Width;
                labSellBailFillPrice[i].Height = mRowHeight;
                labSellBailFillPrice[i].Font = contentFont;
                labSellBailFillPrice[i].Location = new System.Drawing.Point(0, (i * mRowHeight) + (i * this.BorderWidth));
                labSellBailFillPrice[i].MouseEnter += new System.EventHandler(this.Grid_MouseEnter);
                labSellBailFillPrice[i].MouseLeave += new System.EventHandler(this.Grid_MouseLeave);
                labSellBailFillPrice[i].Click += new System.EventHandler(this.Grid_Click);
                panelSellBailFillPrice.Controls.Add(labSellBailFillPrice[i]);
            }


            // Must follow label creation: it colors every label and creates each label's Tag,
            // which SetInformation, the flash timer and the mouse handlers cast without null
            // checks.
            SetupColors();

            // None of these panels is docked; their fixed Top and Left place them, so this order
            // only decides z-order.
            Controls.Add(panelSellPowerOI);
            Controls.Add(panelSellDOI);
            Controls.Add(panelSellOI);
            Controls.Add(panelSellFillAllAmount);
            Controls.Add(panelSellUnitQuantity);
            Controls.Add(panelSellBailBuyQuantity);
            Controls.Add(panelSellBailSellQuantity);
            Controls.Add(panelSellBailUpDownPrice);
            Controls.Add(panelSellBailFillPrice);
            Controls.Add(panelName);
            Controls.Add(panelBuyBailFillPrice);
            Controls.Add(panelBuyBailUpDownPrice);
            Controls.Add(panelBuyBailSellQuantity);
            Controls.Add(panelBuyBailBuyQuantity);
            Controls.Add(panelBuyUnitQuantity);
            Controls.Add(panelBuyFillAllAmount);
            Controls.Add(panelBuyOI);
            Controls.Add(panelBuyDOI);
            Controls.Add(panelBuyPowerOI);
            Controls.Add(panelTitle);

            panelTitleDescribe.Controls.Add(this.titleSell);
            panelTitleDescribe.Controls.Add(this.titleDescribe);
            panelTitleDescribe.Controls.Add(this.titleBuy);
            Controls.Add(panelTitleDescribe);
            // The product/month strip is added last and is the only docked child; docked to the
            // top, it stays at the top edge while the other panels keep their absolute positions.
            Controls.Add(panelTitleQuotation);

            // Lets the control scroll to panels that lie beyond its visible area, since the grid's
            // width and column heights are fixed and do not follow the control's size.
            AutoScroll = true;
        }

        /// <summary>
        /// Builds the top strip: a caption label filling the space left of two combo boxes docked
        /// right. The product box lists distinct product names from call rows and the month box
        /// lists distinct months of 'TXO' calls. At least one 'TXO' call row is required, since
        /// drow[0] is read without a length check.
        /// </summary>
        private System.Windows.Forms.Panel CreateQuotationTitle()
        {
            this.labQuotationTitle = new System.Windows.Forms.Label();
            this.labQuotationTitle.Font = new System.Drawing.Font("新細明體", 10, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(136)));
            this.labQuotationTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labQuotationTitle.Text = Jalnotec.Common.LocalString.GetString("商品");
            this.labQuotationTitle.Location = new System.Drawing.Point(0, 0);
            this.labQuotationTitle.Dock = System.Windows.Forms.DockStyle.Fill;

            this.cbQuotationChoose = new System.Windows.Forms.ComboBox();
            this.cbQuotationChoose.Font = new System.Drawing.Font("新細明體", 10, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(136)));
            this.cbQuotationChoose.Width = 100;
            this.cbQuotationChoose.Location = new System.Drawing.Point(50, 0);

            // Names already added, so a product with many call rows appears once in the list.
            Hashtable ht = new Hashtable();
            for (int i = 0; i < this.dtOptions.Rows.Count; i++)
            {
                if (this.dtOptions.Rows[i]["options"].ToString() == "C" &&
                    ht.ContainsKey(this.dtOptions.Rows[i]["Org_FutureName"]) == false)
                {
                    ht.Add(this.dtOptions.Rows[i]["Org_FutureName"], null);
                    this.cbQuotationChoose.Items.Add(this.dtOptions.Rows[i]["Org_FutureName"]);
                }

            }
            // The handler is attached only after this initial text is set, so building the strip
            // does not trigger ChangeGoods.
            this.cbQuotationChoose.Text = Jalnotec.Common.LocalString.GetString("台指權");
            this.cbQuotationChoose.Dock = System.Windows.Forms.DockStyle.Right;
            this.cbQuotationChoose.SelectedValueChanged += new System.EventHandler(this.cbQuotationChoose_SelectedValueChanged);

            this.cbStrikeChoose = new System.Windows.Forms.ComboBox();
            this.cbStrikeChoose.Font = new System.Drawing.Font("新細明體", 10, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(136)));
            this.cbStrikeChoose.Width = 60;
            this.cbStrikeChoose.Location = new System.Drawing.Point(120, 0);
            this.cbStrikeChoose.Dock = System.Windows.Forms.DockStyle.Right;
            this.cbStrikeChoose.SelectedValueChanged += new System.EventHandler(this.cbStrikeChoose_SelectedValueChanged);

            ht.Clear();
            // Months offered at start are those of 'TXO' call rows, the same commodity
            // InitializeNetwork loads.
            DataRow[] drow = this.dtOptions.Select("CommodityID = 'TXO' and options = 'C'", "SettlementY,SettlementM");
            // Display text is the year from FutureKey.SettlementADYear followed by the month
            // padded to two digits; ChangeGoodsByDate relies on this shape when it cuts the text
            // by position.
            this.cbStrikeChoose.Text = Jalnotec.Stocks.FutureKey.SettlementADYear(drow[0]["SettlementY"]).ToString() + drow[0]["SettlementM"].ToString().PadLeft(2, '0');
            for (int i = 0; i < drow.Length; i++)
            {
                // Duplicates are detected on the raw year plus padded month, so each month appears
                // once however many strikes it has.
                if (ht.ContainsKey(drow[i]["SettlementY"].ToString() + drow[i]["SettlementM"].ToString().PadLeft(2, '0')) == false)
                {
                    ht.Add(drow[i]["SettlementY"].ToString() + drow[i]["SettlementM"].ToString().PadLeft(2, '0'), null);
                    this.cbStrikeChoose.Items.Add(Jalnotec.Stocks.FutureKey.SettlementADYear(drow[i]["SettlementY"]).ToString() + drow[i]["SettlementM"].ToString().PadLeft(2, '0'));
                }
            }

            pQuotationTitle = new System.Windows.Forms.Panel();
            pQuotationTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pQuotationTitle.Height = 22;
            this.pQuotationTitle.Location = new System.Drawing.Point(0, 0);
            this.pQuotationTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pQuotationTitle.Controls.Add(this.labQuotationTitle);
            this.pQuotationTitle.Controls.Add(this.cbQuotationChoose);
            // WinForms docks the last-added child first, so cbStrikeChoose takes the right edge,
            // cbQuotationChoose sits to its left, and the Fill label gets what remains.
            this.pQuotationTitle.Controls.Add(this.cbStrikeChoose);

            return pQuotationTitle;
        }
        /// <summary>
        /// 清理所有使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Handler removal runs before the disposing check, so the client stops calling into
            // this board on either dispose path; -= finds the handlers because delegates built
            // from the same instance and method compare equal.
            InfoClient.FutureDataArrivalEvent -= new Jalnotec.Client.InformationTableClient.FutureDataArrivalHandler(InfoClient_FutureDataArrivalEvent);
            InfoClient.FutureConnectSuccessEvent -= new Jalnotec.Client.InformationTableClient.FutureConnectSuccessHandler(InfoClient_FutureConnectSuccessEvent);
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼
        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }




        /// <summary>
        /// Paints one quote into its row. The row is found by comparing each labName text with the
        /// strike formatted as a whole number, so a quote for strike 9500 lands in the row showing
        /// "9500"; with no matching row nothing changes. Calls fill the left columns, puts the
        /// right, and any other option code ends the search unpainted.
        /// </summary>
        void SetInformation(QuotationBoard Info)
        {
            for (int i = 0; i < this.labName.Length; i++)
            {
                if (this.labName[i].Text == Info.StrikePrice.ToString("F0"))
                {
                    if (Info.fKey.StringOption == "C")
                    {

                        // Stores the latest quote in the fill-price label's Tag for Grid_Click.
                        // Reading, changing and writing the Tag back keeps the change whether
                        // LabelColorQuotation is a class or a struct, because unboxing a struct
                        // yields a copy.
                        LabelColorQuotation ws = (LabelColorQuotation)labBuyBailFillPrice[i].Tag;
                        ws.qb = Info;
                        labBuyBailFillPrice[i].Tag = ws;

                        // Order matters: CompareReferPrice picks the price colors and saves them
                        // in the Tag first, then CheckLabelChange overlays the flash colors only
                        // if the text changed. When the flash ends the timer restores those saved
                        // price colors; with the calls swapped, the flash would be painted over at
                        // once and the restore would use the previous colors.
                        this.CompareReferPrice(labBuyBailFillPrice[i],
                            Info.FillPrice, Info.ReferPrice,
                            Info.LimitHighPrice, Info.LimitLowPrice);
                        this.CheckLabelChange(this.labBuyBailFillPrice[i],
                            Info.FillPrice.ToString("N2"));


                        // FormatUpDownPrice sets the up/down color and returns the arrow text,
                        // which CheckLabelChange compares with the shown text, so a change in the
                        // move flashes like a price change.
                        this.CheckLabelChange(this.labBuyBailUpDownPrice[i],
                            FormatUpDownPrice(labBuyBailUpDownPrice[i], Info.UpDownPrice,
                            Info.FixPoint,
                            Info.Denominator));
                        // Bid and ask quantities are written directly, without the flash used for
                        // the two price columns.
                        labBuyBailSellQuantity[i].Text = Info.BailSellQuantity.ToString();
                        labBuyBailBuyQuantity[i].Text = Info.BailBuyQuantity.ToString();
                        // Colors the single-trade volume from RecallBuy before its text is
                        // replaced.
                        this.CompareAmount(labBuyUnitQuantity[i], Info);
                        labBuyUnitQuantity[i].Text = Info.UnitQuantity;
                        labBuyFillAllAmount[i].Text = Info.TotalQuantity;

                        labBuyOI[i].Text = Info.OpenInterest;

                        break;
                    }
                    else if (Info.fKey.StringOption == "P")
                    {
                        LabelColorQuotation ws = (LabelColorQuotation)labSellBailFillPrice[i].Tag;
                        ws.qb = Info;
                        labSellBailFillPrice[i].Tag = ws;

                        this.CompareReferPrice(labSellBailFillPrice[i],
                            Info.FillPrice, Info.ReferPrice,
                            Info.LimitHighPrice, Info.LimitLowPrice);
                        this.CheckLabelChange(this.labSellBailFillPrice[i],
                            Info.FillPrice.ToString("N2"));


                        this.CheckLabelChange(this.labSellBailUpDownPrice[i],
                            FormatUpDownPrice(labSellBailUpDownPrice[i], Info.UpDownPrice,
                            Info.FixPoint,
                            Info.Denominator));
                        labSellBailSellQuantity[i].Text = Info.BailSellQuantity.ToString();
                        labSellBailBuyQuantity[i].Text = Info.BailBuyQuantity.ToString();
                        this.CompareAmount(labSellUnitQuantity[i], Info);
                        labSellUnitQuantity[i].Text = Info.UnitQuantity;
                        labSellFillAllAmount[i].Text = Info.TotalQuantity;

                        labSellOI[i].Text = Info.OpenInterest;

                        break;
                    }
                    // Reached when the strike row was found but the option code is neither "C" nor
                    // "P"; the search stops without painting.
                    break;
                }
            }
        }

        /// <summary>
        /// Entry point for quotes from the client. Only IDs placed in oldList for the current board
        /// are shown; others, including quotes still arriving for a previous product, are dropped.
        /// </summary>
        private void InfoClient_FutureDataArrivalEvent(InformationTableClient.DataTypes type, QuotationBoard qb)
        {
            // The same lock ChangeGoods and ChangeGoodsByDate take while clearing oldList, so a
            // switch cannot empty the table between the ContainsKey test and the paint.
            lock (this.oldList.SyncRoot)
            {
                if (this.oldList.ContainsKey(qb.fKey.GetID()))
                {
                    // Keeps the newest board under its ID.
                    this.oldList[qb.fKey.GetID()] = qb;
                    this.SetInformation(qb);
                }
            }

        }
        /// <summary>
        /// After the client reports a successful connection, it is handed the current board's keys
        /// again.
        /// </summary>
        private void InfoClient_FutureConnectSuccessEvent()
        {
            this.InfoClient.SendFutureKey();
        }
        /// <summary>
        /// Maps RecallBuy to a color: 1 gives colorDown, 2 gives colorUp, and any other value
        /// colorEqual. Only ForeColor changes.
        /// </summary>
        private void CompareAmount(Label lab, QuotationBoard info)
        {
            if (info.RecallBuy == 1)
            {
                lab.ForeColor = colorDown;
            }
            else if (info.RecallBuy == 2)
            {
                lab.ForeColor = colorUp;
            }
            else
            {
                lab.ForeColor = colorEqual;
            }
        }
        /// <summary>
        /// Colors a fill price against its reference and limits, then records the chosen colors in
        /// the label's Tag so the flash timer and Grid_MouseLeave return to them. Limit tests are
        /// exact float equality.
        /// </summary>
        private void CompareReferPrice(Label sourceLabel, float source, float refer, float limitUp, float limitDown)
        {

            LabelColorQuotation sorceColors = (LabelColorQuotation)sourceLabel.Tag;
            // With refer 100 and limitUp 110, a fill of 105 gets colorUp on the Tag's
            // InitBackColor and a fill of exactly 110 gets both limit-up colors. Because this
            // branch is tested first, a fill of 0 reaches the equal branch only when refer is 0 or
            // more.
            if (source > refer)		// High price
            {
                if (source == limitUp)		//漲到停板
                {
                    sourceLabel.ForeColor = this.colorLimitUpFont;
                    sourceLabel.BackColor = this.colorLimitUpBackGround;
                }
                else
                {
                    sourceLabel.ForeColor = colorUp;
                    sourceLabel.BackColor = sorceColors.InitBackColor;
                }
            }
            else if (source == refer || source == 0)	// Equal price
            {
                // A fill of 0 is shown as unchanged rather than as a drop: with refer 100 and fill
                // 0 the label gets colorEqual.
                sourceLabel.ForeColor = colorEqual;
                sourceLabel.BackColor = sorceColors.InitBackColor;
            }
            else if (source < refer)	// Low price
            {
                if (source == limitDown)	//跌到停板
                {
                    sourceLabel.ForeColor = this.colorLimitDownFont;
                    sourceLabel.BackColor = this.colorLimitDownBackGround;
                }
                else
                {
                    sourceLabel.ForeColor = colorDown;
                    sourceLabel.BackColor = sorceColors.InitBackColor;
                }
            }
            // Saved after the branch so the Tag holds the colors the label shows now, before any
            // flash is layered on top.
            sorceColors.ForeColor = sourceLabel.ForeColor;
            sorceColors.BackColor = sourceLabel.BackColor;
            sourceLabel.Tag = sorceColors;

        }
        /// <summary>
        /// Writes the text only when it differs, and then paints the first flash colors and queues
        /// the label for the timer; an unchanged value keeps its colors. A label changed twice
        /// within one interval is queued twice, but both entries receive identical colors, so the
        /// duplicate has no visible effect.
        /// </summary>
        private void CheckLabelChange(Label source, String dest)
        {
            if (source.Text != dest)
            {
                source.Text = dest;
                source.ForeColor = this.colorEffectText1;
                source.BackColor = this.colorEffectBack1;

                // Locked because GoBackLabelEffect walks and clears this list under the same
                // SyncRoot.
                lock (this.labelEffectList.SyncRoot)
                {
                    this.labelEffectList.Add(source);
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread through SynchronizingObject every 1.5 s.
        /// </summary>
        private void timerLabelEffect_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            GoBackLabelEffect();
        }
        /// <summary>
        /// Advances the flash by one stage per tick. Labels in list 2 get their Tag colors back and
        /// list 2 is emptied; then labels queued since the last tick get the second flash colors
        /// and move to list 2. Restoring list 2 first means a label that changed again is restored
        /// and then repainted with its newer flash, so the latest change wins.
        /// </summary>
        private void GoBackLabelEffect()
        {
            // Nothing is flashing, so no lock is taken.
            if (this.labelEffectList.Count <= 0 && this.labelEffectList2.Count <= 0) { return; }
            try
            {
                lock (this.labelEffectList2.SyncRoot)
                {
                    for (int i = 0; i < this.labelEffectList2.Count; i++)
                    {
                        Label lab = (Label)this.labelEffectList2[i];
                        LabelColorQuotation LabTag = (LabelColorQuotation)lab.Tag;
                        lab.ForeColor = LabTag.ForeColor;
                        lab.BackColor = LabTag.BackColor;
                    }
                }
                lock (this.labelEffectList2.SyncRoot)
                {
                    this.labelEffectList2.Clear();
                }
                // Entries queued since the last tick are moved, not copied: list 1 is cleared
                // right after, so each change passes through each stage once.
                lock (this.labelEffectList.SyncRoot)
                {
                    for (int i = 0; i < this.labelEffectList.Count; i++)
                    {
                        Label lab = (Label)this.labelEffectList[i];
                        lab.ForeColor = this.colorEffectText2;
                        lab.BackColor = this.colorEffectBack2;
                        this.labelEffectList2.Add(lab);
                    }
                }
                lock (this.labelEffectList.SyncRoot)
                {
                    this.labelEffectList.Clear();
                }
            }
            catch (System.Exception)
            {
                // On any exception both lists are emptied so the next tick starts clean; labels
                // already recolored keep those colors until their text changes again or the mouse
                // leaves them.
                this.labelEffectList2.Clear();
                this.labelEffectList.Clear();
            }
        }

        /// <summary>
        /// 將漲跌價format顯示
        /// </summary>
        private string FormatUpDownPrice(Label sourceLabel, float num, int fix, int deno)
        {
            // Builds the up/down text and its color for one label. The magnitude is formatted by
            // Display.FixPointToString with the quote's fix point and denominator, left-padded to
            // 7 characters and prefixed with ▲ for a rise or ▼ for a fall, so a 3-character result
            // becomes the arrow, 4 spaces and the digits. Zero shows "--".
            LabelColorQuotation sorceColors = (LabelColorQuotation)sourceLabel.Tag;
            string aNumStr;
            // The absolute value is formatted so that the arrow alone carries the sign.
            float UpDownPrice = System.Math.Abs(num);

            if (num > 0)
            {
                sourceLabel.ForeColor = this.colorUp;
                aNumStr = "▲" + Display.FixPointToString(UpDownPrice, fix, deno).PadLeft(7, ' ');
            }
            else if (num < 0)
            {
                sourceLabel.ForeColor = this.colorDown;
                aNumStr = "▼" + Display.FixPointToString(UpDownPrice, fix, deno).PadLeft(7, ' ');
            }
            else
            {
                sourceLabel.ForeColor = this.colorEqual;
                // A zero move gets no padding, only the two dashes.
                aNumStr = "--";
            }
            // Only ForeColor is saved in the Tag; its back color stays the row color set by
            // SetupColors, which is what a flash restores.
            sorceColors.ForeColor = sourceLabel.ForeColor;
            sourceLabel.Tag = sorceColors;
            return aNumStr;
        }
        #endregion

        #region Display styles
        /// <summary>
        /// 顯示畫面顏色 Default / Black / White
        /// </summary>
        public DisplayStyles DisplayStyle
        {
            get { return mDisplayStyle; }
            // Only stores the style; nothing is recolored until ChangeDisplayColors runs.
            set { this.mDisplayStyle = value; }
        }
        /// <summary>
        /// Copies the palette for mDisplayStyle from Colors into the color fields. Only Default has
        /// a case, so for any other style the fields keep the values they already held.
        /// </summary>
        private void ChangeColor()
        {
            switch (mDisplayStyle)
            {
                case Jalnotec.UI.DisplayStyles.Default:

                    colorDown = Colors.DownText;
                    colorUp = Colors.UpText;
                    colorEqual = Colors.OptionText;
                    colorContent = Colors.OptionText;
                    colorLimitUpFont = Colors.MaxUpLimitText;
                    colorLimitDownFont = Colors.MaxDownLimitText;
                    colorLimitUpBackGround = Colors.MaxUpLimitBack;
                    colorLimitDownBackGround = Colors.MaxDownLimitBack;

                    titleBuyForeColor = Colors.OptionTitleBuyFore;
                    titleBuyBackColor = Colors.OptionTitleBuyBack;
                    titleSellForeColor = Colors.OptionTitleSellFore;
                    titleSellBackColor = Colors.OptionTitleSellBack;
                    titleDescribeForeColor = Colors.OptionTitleDescriptionFore;
                    titleDescribeBackColor = Colors.OptionTitleDescriptionBack;

                    headBuyForeColor = Colors.OptionHeadBuyFore;
                    headBuyBackColor = Colors.OptionHeadBuyBack;
                    headSellForeColor = Colors.OptionHeadSellFore;
                    headSellBackColor = Colors.OptionHeadSellBack;
                    headDescribeForeColor = Colors.OptionHeadDescriptionFore;
                    headDescribeBackColor = Colors.OptionHeadDescriptionBack;
                    borderColor = Colors.OptionBorder;

                    evenDescribeBackColor = Colors.OptionCenterEvenDescribeBack;
                    evenDescribeForeColor = Colors.OptionCenterEvenDescribeFore;
                    oddDescribeBackColor = Colors.OptionCenterOddDescribeBack;
                    oddDescribeForeColor = Colors.OptionCenterOddDescribeFore;

                    oddBuyForeColor = Colors.OptionRowOddBuyFore;
                    oddBuyBackColor = Colors.OptionRowOddBuyBack;
                    evenBuyForeColor = Colors.OptionRowEvenBuyFore;
                    evenBuyBackColor = Colors.OptionRowEvenBuyBack;
                    oddSellForeColor = Colors.OptionRowOddSellFore;
                    oddSellBackColor = Colors.OptionRowOddSellBack;
                    evenSellForeColor = Colors.OptionRowEvenSellFore;
                    evenSellBackColor = Colors.OptionRowEvenSellBack;
                    mBackColor = Colors.OptionBack;


                    colorChoosed = Colors.OptionOverBack;
                    colorChoosedFont = Colors.OptionOverText;
                    colorSplitter = Colors.OptionSplitter;

                    colorEffectText1 = Colors.EffectText1;
                    colorEffectBack1 = Colors.EffectBack1;
                    colorEffectText2 = Colors.EffectText2;
                    colorEffectBack2 = Colors.EffectBack2;

                    ControlTitleFore = Colors.ControlTitleFore;
                    ControlTitleBack = Colors.ControlTitleBack;
                    ControlTitleLabelFore = Colors.ControlTitleLabelFore;
                    ControlTitleLabelBack = Colors.ControlTitleLabelBack;
                    ControlTitleComboBoxFore = Colors.ControlTitleComboBoxFore;
                    ControlTitleComboBoxBack = Colors.ControlTitleComboBoxBack;

                    break;
            }
        }
        /// <summary>
        /// Applies the color fields to every heading and row label and gives each row label a fresh
        /// LabelColorQuotation with its resting colors. Because the Tags are replaced, fill-price
        /// labels lose their stored quote until the next update for their row, and clicks on them
        /// do nothing meanwhile.
        /// </summary>
        private void SetupColors()
        {
            this.labQuotationTitle.BackColor = ControlTitleLabelBack;
            this.labQuotationTitle.ForeColor = ControlTitleLabelFore;

            this.cbQuotationChoose.BackColor = ControlTitleComboBoxBack;
            this.cbQuotationChoose.ForeColor = ControlTitleComboBoxFore;

            this.cbStrikeChoose.BackColor = ControlTitleComboBoxBack;
            this.cbStrikeChoose.ForeColor = ControlTitleComboBoxFore;

            this.pQuotationTitle.BackColor = ControlTitleBack;
            this.pQuotationTitle.ForeColor = ControlTitleFore;


            // The control and both heading panels share this background, so the BorderWidth gaps
            // between panels and rows show this color.
            this.BackColor = mBackColor;
            this.panelTitleDescribe.BackColor = mBackColor;
            this.panelTitle.BackColor = mBackColor;

            this.titleBuyPowerOI.BackColor = headBuyBackColor;
            this.titleBuyPowerOI.ForeColor = headBuyForeColor;
            this.titleBuyDOI.BackColor = headBuyBackColor;
            this.titleBuyDOI.ForeColor = headBuyForeColor;
            this.titleBuyOI.BackColor = headBuyBackColor;
            this.titleBuyOI.ForeColor = headBuyForeColor;
            this.titleBuyFillAllAmount.BackColor = headBuyBackColor;
            this.titleBuyFillAllAmount.ForeColor = headBuyForeColor;
            this.titleBuyUnitQuantity.BackColor = headBuyBackColor;
            this.titleBuyUnitQuantity.ForeColor = headBuyForeColor;
            this.titleBuyBailBuyQuantity.BackColor = headBuyBackColor;
            this.titleBuyBailBuyQuantity.ForeColor = headBuyForeColor;
            this.titleBuyBailSellQuantity.BackColor = headBuyBackColor;
            this.titleBuyBailSellQuantity.ForeColor = headBuyForeColor;
            this.titleBuyBailUpDownPrice.BackColor = headBuyBackColor;
            this.titleBuyBailUpDownPrice.ForeColor = headBuyForeColor;
            this.titleBuyBailFillPrice.BackColor = headBuyBackColor;
            this.titleBuyBailFillPrice.ForeColor = headBuyForeColor;
            this.titleName.BackColor = headDescribeBackColor;
            this.titleName.ForeColor = headDescribeForeColor;
            this.titleSellBailFillPrice.BackColor = headSellBackColor;
            this.titleSellBailFillPrice.ForeColor = headSellForeColor;
            this.titleSellBailUpDownPrice.BackColor = headSellBackColor;
            this.titleSellBailUpDownPrice.ForeColor = headSellForeColor;
            this.titleSellBailSellQuantity.BackColor = headSellBackColor;
            this.titleSellBailSellQuantity.ForeColor = headSellForeColor;
            this.titleSellBailBuyQuantity.BackColor = headSellBackColor;
            this.titleSellBailBuyQuantity.ForeColor = headSellForeColor;
            this.titleSellUnitQuantity.BackColor = headSellBackColor;
            this.titleSellUnitQuantity.ForeColor = headSellForeColor;
            this.titleSellFillAllAmount.BackColor = headSellBackColor;
            this.titleSellFillAllAmount.ForeColor = headSellForeColor;
            this.titleSellOI.BackColor = headSellBackColor;
            this.titleSellOI.ForeColor = headSellForeColor;
            this.titleSellDOI.BackColor = headSellBackColor;
            this.titleSellDOI.ForeColor = headSellForeColor;
            this.titleSellPowerOI.BackColor = headSellBackColor;
            this.titleSellPowerOI.ForeColor = headSellForeColor;

            this.titleBuy.BackColor = this.titleBuyBackColor;
            this.titleBuy.ForeColor = this.titleBuyForeColor;
            this.titleDescribe.BackColor = this.titleDescribeBackColor;
            this.titleDescribe.ForeColor = this.titleDescribeForeColor;
            this.titleSell.BackColor = this.titleSellBackColor;
            this.titleSell.ForeColor = this.titleSellForeColor;

            // Indices 0, 2, 4 … receive the odd* colors: the alternation counts rows from one, so
            // the first row is odd.
            for (int i = 0; i < mUserDefineCount; i++)
            {
                if (i % 2 == 0)
                {

                    this.labBuyPowerOI[i].BackColor = this.oddBuyBackColor;
                    this.labBuyPowerOI[i].ForeColor = this.oddBuyForeColor;
                    // The Tag records the resting colors that CompareReferPrice, the flash timer
                    // and Grid_MouseLeave read back; SetInformation and ClearLabels later write
                    // the qb member of the fill-price Tags.
                    this.labBuyPowerOI[i].Tag = new LabelColorQuotation(this.oddBuyForeColor, this.oddBuyBackColor, null);
                    this.labBuyDOI[i].BackColor = this.oddBuyBackColor;
                    this.labBuyDOI[i].ForeColor = this.oddBuyForeColor;
                    this.labBuyDOI[i].Tag = new LabelColorQuotation(this.oddBuyForeColor, this.oddBuyBackColor, null);
                    this.labBuyOI[i].BackColor = this.oddBuyBackColor;
                    this.labBuyOI[i].ForeColor = this.oddBuyForeColor;
                    this.labBuyOI[i].Tag = new LabelColorQuotation(this.oddBuyForeColor, this.oddBuyBackColor, null);
                    this.labBuyFillAllAmount[i].BackColor = this.oddBuyBackColor;
                    this.labBuyFillAllAmount[i].ForeColor = this.oddBuyForeColor;
                    this.labBuyFillAllAmount[i].Tag = new LabelColorQuotation(this.oddBuyForeColor, this.oddBuyBackColor, null);
                    this.labBuyUnitQuantity[i].BackColor = this.oddBuyBackColor;
                    this.labBuyUnitQuantity[i].ForeColor = this.oddBuyForeColor;
                    this.labBuyUnitQuantity[i].Tag = new LabelColorQuotation(this.oddBuyForeColor, this.oddBuyBackColor, null);
                    this.labBuyBailBuyQuantity[i].BackColor = this.oddBuyBackColor;
                    this.labBuyBailBuyQuantity[i].ForeColor = this.oddBuyForeColor;
                    this.labBuyBailBuyQuantity[i].Tag = new LabelColorQuotation(this.oddBuyForeColor, this.oddBuyBackColor, null);
                    this.labBuyBailSellQuantity[i].BackColor = this.oddBuyBackColor;
                    this.labBuyBailSellQuantity[i].ForeColor = this.oddBuyForeColor;
                    this.labBuyBailSellQuantity[i].Tag = new LabelColorQuotation(this.oddBuyForeColor, this.oddBuyBackColor, null);
                    this.labBuyBailUpDownPrice[i].BackColor = this.oddBuyBackColor;
                    this.labBuyBailUpDownPrice[i].ForeColor = this.oddBuyForeColor;
                    this.labBuyBailUpDownPrice[i].Tag = new LabelColorQuotation(this.oddBuyForeColor, this.oddBuyBackColor, null);
                    this.labBuyBailFillPrice[i].BackColor = this.oddBuyBackColor;
                    this.labBuyBailFillPrice[i].ForeColor = this.oddBuyForeColor;
                    this.labBuyBailFillPrice[i].Tag = new LabelColorQuotation(this.oddBuyForeColor, this.oddBuyBackColor, null);

                    this.labName[i].BackColor = this.oddDescribeBackColor;
                    this.labName[i].ForeColor = this.oddDescribeForeColor;
                    this.labName[i].Tag = new LabelColorQuotation(this.oddDescribeForeColor, this.oddDescribeBackColor, null);

                    this.labSellPowerOI[i].BackColor = this.oddSellBackColor;
                    this.labSellPowerOI[i].ForeColor = this.oddSellForeColor;
                    this.labSellPowerOI[i].Tag = new LabelColorQuotation(this.oddSellForeColor, this.oddSellBackColor, null);
                    this.labSellDOI[i].BackColor = this.oddSellBackColor;
                    this.labSellDOI[i].ForeColor = this.oddSellForeColor;
                    this.labSellDOI[i].Tag = new LabelColorQuotation(this.oddSellForeColor, this.oddSellBackColor, null);
                    this.labSellOI[i].BackColor = this.oddSellBackColor;
                    this.labSellOI[i].ForeColor = this.oddSellForeColor;
                    this.labSellOI[i].Tag = new LabelColorQuotation(this.oddSellForeColor, this.oddSellBackColor, null);
                    this.labSellFillAllAmount[i].BackColor = this.oddSellBackColor;
                    this.labSellFillAllAmount[i].ForeColor = this.oddSellForeColor;
                    this.labSellFillAllAmount[i].Tag = new LabelColorQuotation(this.oddSellForeColor, this.oddSellBackColor, null);
                    this.labSellUnitQuantity[i].BackColor = this.oddSellBackColor;
                    this.labSellUnitQuantity[i].ForeColor = this.oddSellForeColor;
                    this.labSellUnitQuantity[i].Tag = new LabelColorQuotation(this.oddSellForeColor, this.oddSellBackColor, null);
                    this.labSellBailBuyQuantity[i].BackColor = this.oddSellBackColor;
                    this.labSellBailBuyQuantity[i].ForeColor = this.oddSellForeColor;
                    this.labSellBailBuyQuantity[i].Tag = new LabelColorQuotation(this.oddSellForeColor, this.oddSellBackColor, null);
                    this.labSellBailSellQuantity[i].BackColor = this.oddSellBackColor;
                    this.labSellBailSellQuantity[i].ForeColor = this.oddSellForeColor;
                    this.labSellBailSellQuantity[i].Tag = new LabelColorQuotation(this.oddSellForeColor, this.oddSellBackColor, null);
                    this.labSellBailUpDownPrice[i].BackColor = this.oddSellBackColor;
                    this.labSellBailUpDownPrice[i].ForeColor = this.oddSellForeColor;
                    this.labSellBailUpDownPrice[i].Tag = new LabelColorQuotation(this.oddSellForeColor, this.oddSellBackColor, null);
                    this.labSellBailFillPrice[i].BackColor = this.oddSellBackColor;
                    this.labSellBailFillPrice[i].ForeColor = this.oddSellForeColor;
                    this.labSellBailFillPrice[i].Tag = new LabelColorQuotation(this.oddSellForeColor, this.oddSellBackColor, null);

                }
                else
                {

                    this.labBuyPowerOI[i].BackColor = this.evenBuyBackColor;
                    this.labBuyPowerOI[i].ForeColor = this.evenBuyForeColor;
                    this.labBuyPowerOI[i].Tag = new LabelColorQuotation(this.evenBuyForeColor, this.evenBuyBackColor, null);
                    this.labBuyDOI[i].BackColor = this.evenBuyBackColor;
                    this.labBuyDOI[i].ForeColor = this.evenBuyForeColor;
                    this.labBuyDOI[i].Tag = new LabelColorQuotation(this.evenBuyForeColor, this.evenBuyBackColor, null);
                    this.labBuyOI[i].BackColor = this.evenBuyBackColor;
                    this.labBuyOI[i].ForeColor = this.evenBuyForeColor;
                    this.labBuyOI[i].Tag = new LabelColorQuotation(this.evenBuyForeColor, this.evenBuyBackColor, null);
                    this.labBuyFillAllAmount[i].BackColor = this.evenBuyBackColor;
                    this.labBuyFillAllAmount[i].ForeColor = this.evenBuyForeColor;
                    this.labBuyFillAllAmount[i].Tag = new LabelColorQuotation(this.evenBuyForeColor, this.evenBuyBackColor, null);
                    this.labBuyUnitQuantity[i].BackColor = this.evenBuyBackColor;
                    this.labBuyUnitQuantity[i].ForeColor = this.evenBuyForeColor;
                    this.labBuyUnitQuantity[i].Tag = new LabelColorQuotation(this.evenBuyForeColor, this.evenBuyBackColor, null);
                    this.labBuyBailBuyQuantity[i].BackColor = this.evenBuyBackColor;
                    this.labBuyBailBuyQuantity[i].ForeColor = this.evenBuyForeColor;
                    this.labBuyBailBuyQuantity[i].Tag = new LabelColorQuotation(this.evenBuyForeColor, this.evenBuyBackColor, null);
                    this.labBuyBailSellQuantity[i].BackColor = this.evenBuyBackColor;
                    this.labBuyBailSellQuantity[i].ForeColor = this.evenBuyForeColor;
                    this.labBuyBailSellQuantity[i].Tag = new LabelColorQuotation(this.evenBuyForeColor, this.evenBuyBackColor, null);
                    this.labBuyBailUpDownPrice[i].BackColor = this.evenBuyBackColor;
                    this.labBuyBailUpDownPrice[i].ForeColor = this.evenBuyForeColor;
                    this.labBuyBailUpDownPrice[i].Tag = new LabelColorQuotation(this.evenBuyForeColor, this.evenBuyBackColor, null);
                    this.labBuyBailFillPrice[i].BackColor = this.evenBuyBackColor;
                    this.labBuyBailFillPrice[i].ForeColor = this.evenBuyForeColor;
                    this.labBuyBailFillPrice[i].Tag = new LabelColorQuotation(this.evenBuyForeColor, this.evenBuyBackColor, null);

                    this.labName[i].BackColor = this.evenDescribeBackColor;
                    this.labName[i].ForeColor = this.evenDescribeForeColor;
                    this.labName[i].Tag = new LabelColorQuotation(this.evenDescribeForeColor, this.evenDescribeBackColor, null);

                    this.labSellPowerOI[i].BackColor = this.evenSellBackColor;
                    this.labSellPowerOI[i].ForeColor = this.evenSellForeColor;
                    this.labSellPowerOI[i].Tag = new LabelColorQuotation(this.evenSellForeColor, this.evenSellBackColor, null);
                    this.labSellDOI[i].BackColor = this.evenSellBackColor;
                    this.labSellDOI[i].ForeColor = this.evenSellForeColor;
                    this.labSellDOI[i].Tag = new LabelColorQuotation(this.evenSellForeColor, this.evenSellBackColor, null);
                    this.labSellOI[i].BackColor = this.evenSellBackColor;
                    this.labSellOI[i].ForeColor = this.evenSellForeColor;
                    this.labSellOI[i].Tag = new LabelColorQuotation(this.evenSellForeColor, this.evenSellBackColor, null);
                    this.labSellFillAllAmount[i].BackColor = this.evenSellBackColor;
                    this.labSellFillAllAmount[i].ForeColor = this.evenSellForeColor;
                    this.labSellFillAllAmount[i].Tag = new LabelColorQuotation(this.evenSellForeColor, this.evenSellBackColor, null);
                    this.labSellUnitQuantity[i].BackColor = this.evenSellBackColor;
                    this.labSellUnitQuantity[i].ForeColor = this.evenSellForeColor;
                    this.labSellUnitQuantity[i].Tag = new LabelColorQuotation(this.evenSellForeColor, this.evenSellBackColor, null);
                    this.labSellBailBuyQuantity[i].BackColor = this.evenSellBackColor;
                    this.labSellBailBuyQuantity[i].ForeColor = this.evenSellForeColor;
                    this.labSellBailBuyQuantity[i].Tag = new LabelColorQuotation(this.evenSellForeColor, this.evenSellBackColor, null);
                    this.labSellBailSellQuantity[i].BackColor = this.evenSellBackColor;
                    this.labSellBailSellQuantity[i].ForeColor = this.evenSellForeColor;
                    this.labSellBailSellQuantity[i].Tag = new LabelColorQuotation(this.evenSellForeColor, this.evenSellBackColor, null);
                    this.labSellBailUpDownPrice[i].BackColor = this.evenSellBackColor;
                    this.labSellBailUpDownPrice[i].ForeColor = this.evenSellForeColor;
                    this.labSellBailUpDownPrice[i].Tag = new LabelColorQuotation(this.evenSellForeColor, this.evenSellBackColor, null);
                    this.labSellBailFillPrice[i].BackColor = this.evenSellBackColor;
                    this.labSellBailFillPrice[i].ForeColor = this.evenSellForeColor;
                    this.labSellBailFillPrice[i].Tag = new LabelColorQuotation(this.evenSellForeColor, this.evenSellBackColor, null);
                }
            }
        }
        /// <summary>
        /// 改變畫面底色,請用此方法!
        /// </summary>
        public void ChangeDisplayColors()
        {
            // ChangeColor refreshes the fields and SetupColors applies them, rebuilding every row
            // Tag in the process.
            this.ChangeColor();
            this.SetupColors();
        }
        private void panel_Resize(object sender, System.EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Repopulates the month list for the newly chosen product and reloads the board for its
        /// earliest month. At least one call row with that product name is required, since drow[0]
        /// is read without a length check.
        /// </summary>
        private void cbQuotationChoose_SelectedValueChanged(object sender, System.EventArgs e)
        {
            this.cbStrikeChoose.Items.Clear();

            Hashtable ht = new Hashtable();
            // Single quotes in the name are doubled so the DataTable filter expression keeps the
            // name as one string literal.
            DataRow[] drow = this.dtOptions.Select("Org_FutureName = '" + this.cbQuotationChoose.Text.Replace("'", "''") + "' and options = 'C'", "SettlementY,SettlementM");
            // The month box shows the product's first month in sort order; ChangeGoods loads that
            // same month by taking its first selected row.
            this.cbStrikeChoose.Text = Jalnotec.Stocks.FutureKey.SettlementADYear(drow[0]["SettlementY"]).ToString() + drow[0]["SettlementM"].ToString().PadLeft(2, '0');
            for (int i = 0; i < drow.Length; i++)
            {
                if (ht.ContainsKey(drow[i]["SettlementY"].ToString() + drow[i]["SettlementM"].ToString().PadLeft(2, '0')) == false)
                {
                    ht.Add(drow[i]["SettlementY"].ToString() + drow[i]["SettlementM"].ToString().PadLeft(2, '0'), null);
                    this.cbStrikeChoose.Items.Add(Jalnotec.Stocks.FutureKey.SettlementADYear(drow[i]["SettlementY"]).ToString() + drow[i]["SettlementM"].ToString().PadLeft(2, '0'));
                }
            }
            // Runs after the month list is rebuilt, so the board and the month box describe the
            // same product.
            this.ChangeGoods();
        }
        /// <summary>
        /// Reloads the board for the selected product's earliest month with the same steps as
        /// InitializeNetwork: clear rows and subscriptions, register each call and put of that
        /// month, relabel strikes, replace the PowerOI source, then send and reload keys.
        /// </summary>
        private void ChangeGoods()
        {
            // Clearing first also drops each fill-price label's stored quote, so clicks do nothing
            // until quotes for the new product arrive.
            this.ClearLabels();
            this.alistStrikePrice.Clear();
            // Cleared under the same lock that InfoClient_FutureDataArrivalEvent takes.
            lock (this.oldList.SyncRoot)
            {
                this.oldList.Clear();
            }

            // Every row of the product is selected; the month test in the loop keeps only the
            // first month.
            DataRow[] drow = this.dtOptions.Select("Org_FutureName = '" + this.cbQuotationChoose.Text.Replace("'", "''") + "'", "SettlementY , SettlementM , StrikePrice");
            // With no rows the board stays cleared and the previous PowerOI source stays attached;
            // its rows cannot match the blank strike labels.
            if (drow.Length < 1) { return; }
            string SMonth = drow[0]["SettlementY"].ToString() + drow[0]["SettlementM"].ToString();
            for (int i = 0; i < drow.Length; i++)
            {
                string aSMonth = drow[i]["SettlementY"].ToString() + drow[i]["SettlementM"].ToString();
                // Both parts of the month key are compared as raw, unpadded text, as in
                // InitializeNetwork.
                if (drow[i]["Org_FutureName"].ToString() == this.cbQuotationChoose.Text && SMonth == aSMonth)
                {
                    QuotationBoard qb = new QuotationBoard();
                    qb.AddFutureKey(drow[i]["ExchangeID"].ToString(), drow[i]["CommodityID"].ToString(), drow[i]["Options"].ToString(),
                                    drow[i]["SettlementY"].ToString(), drow[i]["SettlementM"].ToString(), drow[i]["StrikePrice"].ToString());
                    this.oldList.Add(qb.fKey.GetID(), qb);
                    this.InfoClient.OrderFuture(qb.fKey);
                    if (drow[i]["Options"].ToString() == "C")
                    {
                        this.alistStrikePrice.Add(drow[i]["StrikePrice"].ToString());
                    }
                }
            }

            try
            {
                for (int i = 0; i < alistStrikePrice.Count; i++)
                {
                    this.labName[i].Text = System.Convert.ToSingle(this.alistStrikePrice[i]).ToString("F0");
                    if (i % 2 == 0)
                    {
                        this.labName[i].BackColor = oddDescribeBackColor;
                    }
                    else
                    {
                        this.labName[i].BackColor = evenDescribeBackColor;
                    }
                }
            }
            catch (System.Exception ee)
            {
                System.Console.WriteLine(ee.Message);
            }

            //啟動政成度分析
            try
            {
                // Detaching the old source first keeps its late data from writing ΔOI and PowerOI
                // into rows that now show another product.
                if (this.poi != null)
                {
                    this.poi.DataArrivedEvent -= new PowerOI.DataArrivedHandler(poi_DataArrivedEvent);
                }
                this.poi = new PowerOI(drow[0]["CommodityID"].ToString(), System.Convert.ToInt32(drow[0]["SettlementY"].ToString()), System.Convert.ToInt32(drow[0]["SettlementM"].ToString()));
                this.poi.DataArrivedEvent += new PowerOI.DataArrivedHandler(poi_DataArrivedEvent);
            }
            catch (System.Exception e)
            {
                // Here a failure goes to the program's error log instead of the console; poi then
                // still refers to the previous source, whose handler has already been removed.
                Jalnotec.Common.EventLogs.WriteErrorLog("呼叫PowerOI WebService時產生錯誤，" + e.Message);
            }
            this.titleDescribe.Text = drow[0]["Org_FutureName"].ToString();

            this.InfoClient.SendFutureKey();
            this.InfoClient.ReLoadFuture();
        }
        /// <summary>
        /// Reloads the board for the chosen month of the current product.
        /// </summary>
        private void cbStrikeChoose_SelectedValueChanged(object sender, System.EventArgs e)
        {
            this.ChangeGoodsByDate();
        }

        /// <summary>
        /// Loads every call and put of the current product for the month in the month box. Unlike
        /// ChangeGoods, the month is filtered in the select itself, so the loop has no month test.
        /// </summary>
        private void ChangeGoodsByDate()
        {
            this.ClearLabels();
            this.alistStrikePrice.Clear();
            lock (this.oldList.SyncRoot)
            {
                this.oldList.Clear();
            }
            // The text is cut by position below, so anything shorter than six characters is
            // rejected with a message box; the board has already been cleared and stays empty.
            if (this.cbStrikeChoose.Text.Length < 6)
            {
                MessageBox.Show(Jalnotec.Common.LocalString.GetString("日期字串錯誤"));
                return;
            }
            // Characters 2–3 are the last two digits of the displayed year and characters 4–5 the
            // padded month. For digits "47" and "09", the filter uses 47 % 10 = 7 for SettlementY
            // and "9" for SettlementM. int.Parse and Convert.ToInt32 throw on non-digits, and
            // nothing here catches that.
            string SDay = this.cbStrikeChoose.Text.Substring(2, 2);
            string SMonth = int.Parse(this.cbStrikeChoose.Text.Substring(4, 2)).ToString();
            DataRow[] drow = this.dtOptions.Select("Org_FutureName = '" + this.cbQuotationChoose.Text.Replace("'", "''") + "' and SettlementY = '" + System.Convert.ToInt32(SDay) % 10 + "' and SettlementM = '" + SMonth + "'", "StrikePrice");
            // With no rows for that month the board stays cleared and the previous PowerOI source
            // stays attached.
            if (drow.Length < 1) { return; }

            // Rows arrive sorted by StrikePrice, so call strikes fill labName in ascending order
            // as in the other loaders.
            for (int i = 0; i < drow.Length; i++)
            {
                QuotationBoard qb = new QuotationBoard();
                qb.AddFutureKey(drow[i]["ExchangeID"].ToString(), drow[i]["CommodityID"].ToString(), drow[i]["Options"].ToString(),
                                drow[i]["SettlementY"].ToString(), drow[i]["SettlementM"].ToString(), drow[i]["StrikePrice"].ToString());
                this.oldList.Add(qb.fKey.GetID(), qb);
                this.InfoClient.OrderFuture(qb.fKey);
                if (drow[i]["Options"].ToString() == "C")
                {
                    this.alistStrikePrice.Add(drow[i]["StrikePrice"].ToString());
                }
            }
            try
            {
                for (int i = 0; i < alistStrikePrice.Count; i++)
                {
                    this.labName[i].Text = System.Convert.ToSingle(this.alistStrikePrice[i]).ToString("F0");
                    if (i % 2 == 0)
                    {
                        this.labName[i].BackColor = oddDescribeBackColor;
                    }
                    else
                    {
                        this.labName[i].BackColor = evenDescribeBackColor;
                    }
                }
            }
            catch (System.Exception ee)
            {
                System.Console.WriteLine(ee.Message);
            }

            //啟動政成度分析
            try
            {
                if (this.poi != null)
                {
                    this.poi.DataArrivedEvent -= new PowerOI.DataArrivedHandler(poi_DataArrivedEvent);
                }

                this.poi = new PowerOI(drow[0]["CommodityID"].ToString(), System.Convert.ToInt32(drow[0]["SettlementY"].ToString()), System.Convert.ToInt32(drow[0]["SettlementM"].ToString()));
                this.poi.DataArrivedEvent += new PowerOI.DataArrivedHandler(poi_DataArrivedEvent);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            this.titleDescribe.Text = drow[0]["Org_FutureName"].ToString();

            this.InfoClient.SendFutureKey();
            this.InfoClient.ReLoadFuture();
        }

        /// <summary>
        /// Blanks every row label and drops the quote stored in each fill-price Tag. Colors are
        /// left alone, so rows keep their last price colors until new data repaints them.
        /// </summary>
        private void ClearLabels()
        {
            for (int i = 0; i < this.labName.Length; i++)
            {
                // Casts without a null check, so it relies on SetupColors having given every label
                // a Tag.
                LabelColorQuotation buyColors = (LabelColorQuotation)labBuyBailFillPrice[i].Tag;
                buyColors.qb = null;
                labBuyBailFillPrice[i].Tag = buyColors;
                LabelColorQuotation sellColors = (LabelColorQuotation)labSellBailFillPrice[i].Tag;
                sellColors.qb = null;
                labSellBailFillPrice[i].Tag = sellColors;

                this.labBuyPowerOI[i].Text = "";
                this.labBuyDOI[i].Text = "";
                this.labBuyOI[i].Text = "";
                this.labBuyFillAllAmount[i].Text = "";
                this.labBuyUnitQuantity[i].Text = "";
                this.labBuyBailBuyQuantity[i].Text = "";
                this.labBuyBailSellQuantity[i].Text = "";
                this.labBuyBailUpDownPrice[i].Text = "";
                this.labBuyBailFillPrice[i].Text = "";

                this.labSellPowerOI[i].Text = "";
                this.labSellDOI[i].Text = "";
                this.labSellOI[i].Text = "";
                this.labSellFillAllAmount[i].Text = "";
                this.labSellUnitQuantity[i].Text = "";
                this.labSellBailBuyQuantity[i].Text = "";
                this.labSellBailSellQuantity[i].Text = "";
                this.labSellBailUpDownPrice[i].Text = "";
                this.labSellBailFillPrice[i].Text = "";
                this.labName[i].Text = "";
            }
        }
        /// <summary>
        /// Highlights a hovered label and sets its tooltip from its control name; a name outside
        /// the three cases keeps whatever tooltip it had.
        /// </summary>
        private void Grid_MouseEnter(object sender, System.EventArgs e)
        {
            Label s = (Label)sender;
            s.ForeColor = this.colorChoosedFont;
            s.BackColor = this.colorChoosed;

            switch (s.Name)
            {
                case "labName":
                    tTip.SetToolTip(s, Jalnotec.Common.LocalString.GetString("技術線圖"));
                    break;
                case "labBailBuyPrice":
                    tTip.SetToolTip(s, Jalnotec.Common.LocalString.GetString("買進"));
                    break;
                case "labBailSalePrice":
                    tTip.SetToolTip(s, Jalnotec.Common.LocalString.GetString("賣出"));
                    break;
            }
        }

        /// <summary>
        /// Restores the resting colors saved in the Tag. During a flash this ends the flash colors
        /// early for that label; the timer still advances it on later ticks.
        /// </summary>
        private void Grid_MouseLeave(object sender, System.EventArgs e)
        {
            Label s = (Label)sender;
            LabelColorQuotation lt = (LabelColorQuotation)s.Tag;
            s.ForeColor = lt.ForeColor;
            s.BackColor = lt.BackColor;
        }
        /// <summary>
        /// Raises LabelChooseEvent with the stored quote; a label with no quote yet, or one cleared
        /// by ClearLabels or SetupColors, is ignored.
        /// </summary>
        private void Grid_Click(object sender, System.EventArgs e)
        {
            Label l = (Label)sender;
            LabelColorQuotation lt = (LabelColorQuotation)l.Tag;
            if (lt.qb == null) { return; }
            // Copied to a local so a handler removed between the null test and the call cannot
            // cause a null invocation.
            LabelChooseHandler handler = this.LabelChooseEvent;
            if (handler != null)
            {
                handler(lt.qb, l.Name);
            }
        }
        /// <summary>
        /// Fills ΔOI and PowerOI for each PowerOI row whose strike, formatted as a whole number,
        /// equals a row's strike text: call rows go to the left columns, put rows to the right, and
        /// PowerOI is shown with four decimals. Blank rows never match because a formatted number
        /// is never empty. Any exception, such as a DBNull strike, is written to the console and
        /// skips the remaining rows.
        /// </summary>
        private void poi_DataArrivedEvent()
        {
            try
            {
                if (this.poi != null)
                {
                    foreach (DataRow drow in poi.PowerOITable.Rows)
                    {
                        for (int i = 0; i < labName.Length; i++)
                        {
                            // There is no break after a match, so every row showing this strike
                            // text is updated.
                            if (System.Convert.ToSingle(drow["StrikePrice"]).ToString("F0") == labName[i].Text)
                            {
                                if (drow["Options"].ToString() == "C")
                                {
                                    this.labBuyDOI[i].Text = drow["DeltaOI"].ToString();
                                    this.labBuyPowerOI[i].Text = System.Convert.ToSingle(drow["PowerOI"]).ToString("F4");

                                }
                                else if (drow["Options"].ToString() == "P")
                                {
                                    this.labSellDOI[i].Text = drow["DeltaOI"].ToString();
                                    this.labSellPowerOI[i].Text = System.Convert.ToSingle(drow["PowerOI"]).ToString("F4");
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
    }
}
