/*
 * Compares two option chains side by side. Each half of the form picks a product, a settlement
 * month, call or put, and one indicator, then plots one bar per strike in its own BarChart. Load
 * reads the product table and fills the combo boxes. ChangeOption and ChangeOption2 then rebuild
 * each chart's strike axis and subscribe quotes for every strike plus a near-month future, which
 * supplies the spot price. Arriving quotes are cached in UpTable or DownTable and turned into bar
 * values by GetUpValue or GetDownValue, and a one-second timer redraws both charts. Paired flags
 * keep events and quotes from touching a half while it is being rebuilt. The open-interest-change
 * indicator takes its values from PowerOI instead of live quotes.
 */
namespace Robot
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Data;
	using System.ComponentModel;
    using System.Windows.Forms;

	using System.Threading;
	using System.Timers;

	using Jalnotec.UI;
	using Jalnotec.Analyze;
	using Jalnotec.Client;
	using Jalnotec.Stocks;
	using Jalnotec.Common;


	/// <summary>
	/// The upper half uses the Up-prefixed fields, UpTable, groupBox1 and bChart1, and the lower
	/// half uses the 2-suffixed fields, DownTable, groupBox2 and bChart2. The halves share mClient,
	/// dtOptions, poi, the cursor and the redraw timer.
	/// </summary>
	public class OptionAnalyzeForm : System.Windows.Forms.Form
	{
        private BarChart bChart1;
        private BarChart bChart2;
        private InformationTableClient mClient;
		
		private string			CommodityID;	
		/// <summary>
		/// Zero until the first near-month future quote arrives, and reset to zero by ChangeOption.
		/// While it is zero or below, GetUpValue returns 0 for every bar.
		/// </summary>
		private float           UpSpotPrice = 0;
		private float           UpRemainDays = 0;
		/// <summary>
		/// UpMonth and UpYear are parsed from the month combo text. UpYear is later converted by
		/// FutureKey.SettlementADYear before it is passed to OptionAnalyzePoints and PowerOI.
		/// </summary>
		private int             UpMonth;
		private int             UpYear;
		/// <summary>
		/// Also compared with each PowerOI row's Options column in poi1_DataArrivedEvent.
		/// </summary>
		private char            Option;				//用來算理論價位，判斷是call還是put

		private string			CommodityID2;	
		private float           SpotPrice2 = 0;
		private float           RemainDays2 = 0;
		private int             Month2;
		private int             Year2;
		private char            Option2;				//用來算理論價位，判斷是call還是put


		/// <summary>
		/// Cleared while the upper chart is rebuilt and while index 10 (open interest change) is
		/// shown, so live quotes cannot overwrite those values.
		/// </summary>
		private bool            NetWorkUpdateFlag = false;			//網路連線的訊息是否要更新
		/// <summary>
		/// Also gates the timer redraw of bChart1. It is false from the start of ChangeOption until
		/// its finally block, so SelectedIndexChanged events raised while combos are filled do
		/// nothing.
		/// </summary>
		private bool            UpdateTableFlag = false;			//兩個combobox等是否要更新，是用來避免UI反應過強時的跳動用
		
		private bool            NetWorkUpdateFlag2 = false;	        //網路連線的訊息2是否要更新
		private bool			UpdateFlagNo2 = false;				//兩個combobox2等是否要更新，是用來避免UI反應過強時的跳動用

        /// <summary>
        /// Keys are FutureKey.GetID() strings. UpTable holds the latest QuotationBoard for each
        /// key, or null until one arrives. UpTableKey holds the bar index i, or "N" for the spot
        /// future. Both are cleared and refilled together.
        /// </summary>
        private System.Collections.Hashtable UpTable = new Hashtable(25);			    //搜集報價板，給程式用
		private System.Collections.Hashtable UpTableKey = new Hashtable(25);		    //搜集key，給程式用
		/// <summary>
		/// DownTable and DownTableKey follow the same layout as the upper tables, for bChart2.
		/// </summary>
		private System.Collections.Hashtable DownTable = new Hashtable(25);		        //搜集報價板，給程式用
		private System.Collections.Hashtable DownTableKey = new Hashtable(25);			//搜集key，給程式用

		/// <summary>
		/// The first table read from TaiwanFutureList.xml. The columns used are Org_FutureName,
		/// options, CommodityID, SettlementY, SettlementM, StrikePrice and ExchangeID.
		/// </summary>
		private DataTable   dtOptions;                      //台灣商品檔

		/// <summary>
		/// Elapsed runs on the form's thread because SynchronizingObject is the form. The timer is
		/// only enabled at the end of Load.
		/// </summary>
		private System.Timers.Timer ReflashTimer;			//主畫面重畫timer

		/// <summary>
		/// Holds one PowerOI instance for both halves. Each GetDeltaOI call replaces it, and both
		/// arrival handlers read this field.
		/// </summary>
		private PowerOI poi = null;

		//顯示選擇的index，兩個上排與下排
		private int SelectedIndex1 = 8;
		/// <summary>
		/// Both halves start at 8, which is the volume entry in the indicator combo list, matching
		/// the indicator text set in Load.
		/// </summary>
		private int SelectedIndex2 = 8;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxOption;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
        private ComboBox comboBoxPoints;
		private System.Windows.Forms.ComboBox comboBoxKinds;
		private System.Windows.Forms.GroupBox groupBox2;
        private ComboBox comboBoxPoints2;
        private Label label5;
        private ComboBox comboBoxKinds2;
        private Label label6;
        private Label label7;
        private ComboBox comboBoxOption2;
        private Label label8;
        private ComboBox comboBoxMonth2;
		/// <summary>
        /// 設計工具所需的變數
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The client's events are hooked here, but charts get data only after Load calls
        /// ChangeOption and ChangeOption2.
        /// </summary>
        public OptionAnalyzeForm(InformationTableClient client)
        {
            //
            // Windows Form 設計工具支援的必要項
            //
            InitializeComponent();
			
			ReflashTimer = new System.Timers.Timer();
			ReflashTimer.BeginInit();
			ReflashTimer.Interval = 1000;
			// Marshals Elapsed onto the UI thread, so BarChart.Process runs on the thread that
			// owns the chart controls.
			ReflashTimer.SynchronizingObject = this;
			ReflashTimer.Elapsed += new ElapsedEventHandler(ReflashTimer_Elapsed);

			InitialControl();
			InitializeNetwork(client);

			ReflashTimer.EndInit();
        }

		#region----初始區
		/// <summary>
		/// Adds the two charts to the form itself, not to a group box. Each is placed under its
		/// group box, at y = 72 and y = 344.
		/// </summary>
		private void InitialControl()
		{ 
			bChart1 = new BarChart();
			bChart1.Location = new System.Drawing.Point(16, 72);
			bChart1.Size = new System.Drawing.Size(550, 200);
			bChart1.BackColor = Color.Black;
			this.Controls.Add(bChart1);				

			bChart2 = new BarChart();
			bChart2.Location = new System.Drawing.Point(16, 344);
			bChart2.Size = new System.Drawing.Size(550, 200);
			bChart2.BackColor = Color.Black;
			this.Controls.Add(bChart2);				
		
		}

        //初始化網路元件
		private void InitializeNetwork(InformationTableClient client)
		{
			// The same three handlers are removed in OptionAnalyzeForm_Closing; keep the two lists
			// matched.
			mClient = client;
			mClient.FutureConnectLoseEvent += new InformationTableClient.FutureConnectLoseHandler(mClient_FutureConnectLoseEvent);
			mClient.FutureConnectSuccessEvent += new InformationTableClient.FutureConnectSuccessHandler(mClient_FutureConnectSuccessEvent);
			mClient.FutureDataArrivalEvent += new InformationTableClient.FutureDataArrivalHandler(mClient_FutureDataArrivalEvent);
		}

		#endregion----

		/// <summary>
		/// Only the designer container is disposed here. The charts and group boxes are children in
		/// Controls and go with base.Dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 設計工具產生的程式碼
        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxPoints = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxKinds = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxOption = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxMonth = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBoxPoints2 = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxKinds2 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxOption2 = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxMonth2 = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxPoints);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.comboBoxKinds);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.comboBoxOption);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBoxMonth);
            this.groupBox1.Location = new System.Drawing.Point(16, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(560, 48);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = LocalString.GetString("對照商品1");
            // 
            // comboBoxPoints
            // 
            this.comboBoxPoints.Location = new System.Drawing.Point(432, 16);
            this.comboBoxPoints.Name = "comboBoxPoints";
            this.comboBoxPoints.Size = new System.Drawing.Size(96, 20);
            this.comboBoxPoints.TabIndex = 7;
            this.comboBoxPoints.SelectedIndexChanged += new System.EventHandler(this.comboBoxPoints_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(384, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 16);
            this.label4.TabIndex = 6;
            this.label4.Text = LocalString.GetString("指標：");
            // 
            // comboBoxKinds
            // 
            this.comboBoxKinds.Location = new System.Drawing.Point(328, 16);
            this.comboBoxKinds.Name = "comboBoxKinds";
            this.comboBoxKinds.Size = new System.Drawing.Size(48, 20);
            this.comboBoxKinds.TabIndex = 5;
            this.comboBoxKinds.SelectedIndexChanged += new System.EventHandler(this.comboBoxKinds_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(288, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 16);
            this.label3.TabIndex = 4;
            this.label3.Text = LocalString.GetString("權別：");
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(160, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = LocalString.GetString("月份：");
            // 
            // comboBoxOption
            // 
            this.comboBoxOption.Location = new System.Drawing.Point(64, 16);
            this.comboBoxOption.Name = "comboBoxOption";
            this.comboBoxOption.Size = new System.Drawing.Size(88, 20);
            this.comboBoxOption.TabIndex = 1;
            this.comboBoxOption.Text = LocalString.GetString("台指權");
            this.comboBoxOption.SelectedIndexChanged += new System.EventHandler(this.comboBoxOption_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = LocalString.GetString("商品別：");
            // 
            // comboBoxMonth
            // 
            this.comboBoxMonth.Location = new System.Drawing.Point(208, 16);
            this.comboBoxMonth.Name = "comboBoxMonth";
            this.comboBoxMonth.Size = new System.Drawing.Size(72, 20);
            this.comboBoxMonth.TabIndex = 3;
            this.comboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBoxPoints2);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.comboBoxKinds2);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.comboBoxOption2);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.comboBoxMonth2);
            this.groupBox2.Location = new System.Drawing.Point(16, 288);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(560, 48);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = LocalString.GetString("對照商品2");
            // 
            // comboBoxPoints2
            // 
            this.comboBoxPoints2.Location = new System.Drawing.Point(432, 16);
            this.comboBoxPoints2.Name = "comboBoxPoints2";
            this.comboBoxPoints2.Size = new System.Drawing.Size(96, 20);
            this.comboBoxPoints2.TabIndex = 7;
            this.comboBoxPoints2.SelectedIndexChanged += new System.EventHandler(this.comboBoxPoints2_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(384, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 16);
            this.label5.TabIndex = 6;
            this.label5.Text = LocalString.GetString("指標：");
            // 
            // comboBoxKinds2
            // 
            this.comboBoxKinds2.Location = new System.Drawing.Point(328, 16);
            this.comboBoxKinds2.Name = "comboBoxKinds2";
            this.comboBoxKinds2.Size = new System.Drawing.Size(48, 20);
            this.comboBoxKinds2.TabIndex = 5;
            this.comboBoxKinds2.SelectedIndexChanged += new System.EventHandler(this.comboBoxKinds2_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(288, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 16);
            this.label6.TabIndex = 4;
            this.label6.Text = LocalString.GetString("權別：");
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(160, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 16);
            this.label7.TabIndex = 2;
            this.label7.Text = LocalString.GetString("月份：");
            // 
            // comboBoxOption2
            // 
            this.comboBoxOption2.Location = new System.Drawing.Point(64, 16);
            this.comboBoxOption2.Name = "comboBoxOption2";
            this.comboBoxOption2.Size = new System.Drawing.Size(88, 20);
            this.comboBoxOption2.TabIndex = 1;
            this.comboBoxOption2.Text = LocalString.GetString("台指權");
            this.comboBoxOption2.SelectedIndexChanged += new System.EventHandler(this.comboBoxOption2_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(16, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 16);
            this.label8.TabIndex = 0;
            this.label8.Text = LocalString.GetString("商品別：");
            // 
            // comboBoxMonth2
            // 
            this.comboBoxMonth2.Location = new System.Drawing.Point(208, 16);
            this.comboBoxMonth2.Name = "comboBoxMonth2";
            this.comboBoxMonth2.Size = new System.Drawing.Size(72, 20);
            this.comboBoxMonth2.TabIndex = 3;
            this.comboBoxMonth2.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth2_SelectedIndexChanged);
            // 
            // OptionAnalyzeForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(592, 553);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "OptionAnalyzeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = LocalString.GetString("選擇權價差分析");
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OptionAnalyzeForm_Closing);
            this.Load += new System.EventHandler(this.OptionAnalyzeForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		
		/// <summary>
		/// The order matters. The table is loaded first, then the product, month and strike lists,
		/// then the kind and indicator combos and the chart format. Both halves then subscribe, and
		/// the timer starts last. Setting combo Text here raises no rebuild, because the update
		/// flags stay false until each ChangeOption finally block sets them.
		/// </summary>
		private void OptionAnalyzeForm_Load(object sender, System.EventArgs e)
		{
            //初始台灣商品表
            dtOptions = this.ReadTaiwanFutureTable();
            // First used to list each product name once, then cleared and reused to list each
            // settlement month once.
            Hashtable tableEndMonth = new Hashtable();
            foreach(DataRow row in dtOptions.Rows)
			{
                //只列出選擇權商品
                if (!tableEndMonth.ContainsKey(row["Org_FutureName"].ToString()) && row["options"].ToString() != "N")
                {
                    // Only the first row per Org_FutureName whose options column is not "N" adds
                    // the product. Later rows for the same name are skipped.
                    tableEndMonth.Add(row["Org_FutureName"].ToString(), row);
                    comboBoxOption.Items.Add(row["Org_FutureName"].ToString());
                    comboBoxOption2.Items.Add(row["Org_FutureName"].ToString());
                }
			}
            tableEndMonth.Clear();

            //初始上排
            DataRow[] optionRow = dtOptions.Select("CommodityID = 'TXO' and options = 'C'", "SettlementY,SettlementM");
            // The rows are sorted by SettlementY and SettlementM, so row 0 is the earliest month,
            // and both month combos start on it. The text is the converted year followed by a
            // two-digit month; for example, month 6 becomes "06".
            comboBoxMonth.Text = FutureKey.SettlementADYear(optionRow[0]["SettlementY"]).ToString() + optionRow[0]["SettlementM"].ToString().PadLeft(2, '0');
            comboBoxMonth2.Text = FutureKey.SettlementADYear(optionRow[0]["SettlementY"]).ToString() + optionRow[0]["SettlementM"].ToString().PadLeft(2, '0');
            for (int i = 0; i < optionRow.Length; i++)
            {
                // The duplicate check uses the raw SettlementY, while the combo shows the
                // converted year.
                if (!tableEndMonth.ContainsKey(optionRow[i]["SettlementY"].ToString() + optionRow[i]["SettlementM"].ToString().PadLeft(2, '0')))
                {
                    tableEndMonth.Add(optionRow[i]["SettlementY"].ToString() + optionRow[i]["SettlementM"].ToString().PadLeft(2, '0'), null);
                    comboBoxMonth.Items.Add(FutureKey.SettlementADYear(optionRow[i]["SettlementY"]).ToString() + optionRow[i]["SettlementM"].ToString().PadLeft(2, '0'));
                    comboBoxMonth2.Items.Add(FutureKey.SettlementADYear(optionRow[i]["SettlementY"]).ToString() + optionRow[i]["SettlementM"].ToString().PadLeft(2, '0'));
                }
            }
			// Selects the call strikes for the earliest month, sorted by StrikePrice, and sets
			// both charts' initial X axes from them. ChangeOption and ChangeOption2 rebuild both
			// axes at the end of Load.
			optionRow = dtOptions.Select("CommodityID = 'TXO' and options = 'C' and SettlementY = '" + optionRow[0]["SettlementY"].ToString() + "' and SettlementM = '" + optionRow[0]["SettlementM"].ToString().PadLeft(2, '0') + "'", "StrikePrice");
            bChart1.XValues = new float[optionRow.Length];
			bChart2.XValues = new float[optionRow.Length];
            for (int i = 0; i < optionRow.Length; i++)
            {
                bChart1.XValues[i] = Convert.ToSingle(optionRow[i]["StrikePrice"]);
                bChart2.XValues[i] = Convert.ToSingle(optionRow[i]["StrikePrice"]);
            }
			bChart1.YValues = new double[optionRow.Length];
			bChart2.YValues = new double[optionRow.Length];
			comboBoxKinds.Text = LocalString.GetString("買權");
			comboBoxKinds.Items.Add(LocalString.GetString("買權"));
			comboBoxKinds.Items.Add(LocalString.GetString("賣權"));
			comboBoxKinds2.Text = LocalString.GetString("賣權");			//預設一買一賣
			comboBoxKinds2.Items.Add(LocalString.GetString("買權"));
			comboBoxKinds2.Items.Add(LocalString.GetString("賣權"));
			// The item order defines the indices 0 to 10 used by GetUpValue, GetDownValue and
			// AnalyzeChartDisplay, and by the == 10 checks for open interest change. Text is set
			// before the items are added, so SelectedIndex is not changed by this line.
			comboBoxPoints.Text =LocalString.GetString("成交量");
			comboBoxPoints.Items.Add(LocalString.GetString("理論價差"));
			comboBoxPoints.Items.Add(LocalString.GetString("隱含波動率"));
			comboBoxPoints.Items.Add(LocalString.GetString("Delta"));
			comboBoxPoints.Items.Add(LocalString.GetString("Gamma"));
			comboBoxPoints.Items.Add(LocalString.GetString("Vega"));
			comboBoxPoints.Items.Add(LocalString.GetString("Theta"));
			comboBoxPoints.Items.Add(LocalString.GetString("Rho"));
			comboBoxPoints.Items.Add(LocalString.GetString("Lambda"));
			comboBoxPoints.Items.Add(LocalString.GetString("成交量"));
			comboBoxPoints.Items.Add(LocalString.GetString("未平倉"));
			comboBoxPoints.Items.Add(LocalString.GetString("未平倉增減"));
			comboBoxPoints2.Text =LocalString.GetString("成交量");
			comboBoxPoints2.Items.Add(LocalString.GetString("理論價差"));
			comboBoxPoints2.Items.Add(LocalString.GetString("隱含波動率"));
			comboBoxPoints2.Items.Add(LocalString.GetString("Delta"));
			comboBoxPoints2.Items.Add(LocalString.GetString("Gamma"));
			comboBoxPoints2.Items.Add(LocalString.GetString("Vega"));
			comboBoxPoints2.Items.Add(LocalString.GetString("Theta"));
			comboBoxPoints2.Items.Add(LocalString.GetString("Rho"));
			comboBoxPoints2.Items.Add(LocalString.GetString("Lambda"));
			comboBoxPoints2.Items.Add(LocalString.GetString("成交量"));
			comboBoxPoints2.Items.Add(LocalString.GetString("未平倉"));
			comboBoxPoints2.Items.Add(LocalString.GetString("未平倉增減"));

			// Both indices are 8 here, so both charts start with whole-number labels.
			AnalyzeChartDisplay(this.SelectedIndex1, this.bChart1);
			AnalyzeChartDisplay(this.SelectedIndex2, this.bChart2);

			// Builds the strike axes and subscriptions for the current combo values and sets the
			// update flags to true in their finally blocks. Only after this do user combo changes
			// take effect.
			ChangeOption(false);
			ChangeOption2(false);
			
			// Started last, so the first redraw comes after both charts have their X and Y arrays.
			ReflashTimer.Enabled = true;
		}

        /// <summary>
        /// Returns the first table of the XML file. It returns null when the file yields no table
        /// or reading throws, and the error is logged.
        /// </summary>
        private DataTable ReadTaiwanFutureTable()
        {
            DataSet	ds = new DataSet();
			
			try
			{
                ds.ReadXml("TaiwanFutureList.xml", XmlReadMode.Auto);
                if (ds.Tables.Count < 1)
                    return null;

			}
			catch(System.Exception err)
			{
				EventLogs.WriteLine("期權東西軍初始化網路失敗" + err.Message);
				return null;
			}
            return ds.Tables[0];
        }

		/// <summary>
		/// Stops the timer first so no redraw runs during teardown. The flags are cleared so any
		/// quote still in flight is ignored, then the three handlers attached in InitializeNetwork
		/// are removed.
		/// </summary>
		private void OptionAnalyzeForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ReflashTimer.Stop();
			ReflashTimer.Close();

			NetWorkUpdateFlag = false;
			NetWorkUpdateFlag2 = false;
	
			mClient.FutureConnectLoseEvent -= new InformationTableClient.FutureConnectLoseHandler(mClient_FutureConnectLoseEvent);
			mClient.FutureConnectSuccessEvent -= new InformationTableClient.FutureConnectSuccessHandler(mClient_FutureConnectSuccessEvent);
			mClient.FutureDataArrivalEvent -= new InformationTableClient.FutureDataArrivalHandler(mClient_FutureDataArrivalEvent);

		}

		/// <summary>
		/// A product change must refill the month list before ChangeOption reads
		/// comboBoxMonth.Text.
		/// </summary>
		private void comboBoxOption_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			if(!UpdateTableFlag) 
				return;
			
			UpdateMonth();
			ChangeOption(true);
		}

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!UpdateTableFlag) 
				return;

			ChangeOption(true);
		}

		private void comboBoxKinds_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!UpdateTableFlag) 
				return;
			
			ChangeOption(true);
		}

		/// <summary>
		/// For index 10 it requests open interest data from PowerOI and keeps live updates off.
		/// poi1_DataArrivedEvent fills the bars and restores the cursor. For any other index, every
		/// bar is recomputed from the cached quotes before live updates resume.
		/// </summary>
		private void comboBoxPoints_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!UpdateTableFlag) 
				return;

			this.NetWorkUpdateFlag = false;
			SelectedIndex1 = comboBoxPoints.SelectedIndex;
			AnalyzeChartDisplay(SelectedIndex1, bChart1);
			
			if(comboBoxPoints.SelectedIndex==10)
			{
				this.Cursor = Cursors.WaitCursor;

				this.GetDeltaOI(CommodityID, UpYear, UpMonth, 0);
				this.NetWorkUpdateFlag = false;
				return;
			}

			ReLoadUpInfo();
			this.NetWorkUpdateFlag = true;
		}

		/// <summary>
		/// Recomputes every upper bar from the quotes cached in UpTable while holding its lock.
		/// Entries with no quote yet (null) and the spot future ('N') are skipped. A failure on one
		/// bar is logged and the loop continues. An InvalidOperationException from the loop or
		/// redraw is ignored without logging.
		/// </summary>
		private void ReLoadUpInfo()
		{
			try
			{
				lock(UpTable.SyncRoot)
				{
					foreach(QuotationBoard tqb in UpTable.Values)
					{
						if(tqb == null)
							continue;
						if(tqb.fKey.bOption == 'N')
							continue;

						try
						{
							// UpTableKey gives the position i assigned at subscription. That
							// position lines up with XValues, because both came from the same rows
							// sorted by StrikePrice.
							bChart1.YValues[Convert.ToInt32(UpTableKey[tqb.fKey.GetID()])] = GetUpValue(tqb, 0);
						}
						catch(System.Exception err)
						{
							EventLogs.WriteErrorLog("換上排的技術指標" + err.Message);
						}

					}
				}
				
				bChart1.Process();
			}
			catch(System.InvalidOperationException)
			{
			}
			catch(System.Exception err)
			{
				EventLogs.WriteErrorLog("換上排的技術指標" + err.Message);
			}
		}

		
		/// <summary>
		/// Refills the month list from the call rows of the selected product. The combo text is set
		/// to the earliest month, and each month is listed once.
		/// </summary>
		private void UpdateMonth()
		{
			Hashtable	noRepeat = new Hashtable();

			comboBoxMonth.Items.Clear();

			// Single quotes are doubled so a name containing an apostrophe does not break the
			// DataTable.Select filter string.
			DataRow[] optionRow = dtOptions.Select("Org_FutureName = '" + comboBoxOption.Text.Replace("'", "''") + "' and options = 'C'", "SettlementY,SettlementM");
			comboBoxMonth.Text = FutureKey.SettlementADYear(optionRow[0]["SettlementY"]).ToString() + optionRow[0]["SettlementM"].ToString().PadLeft(2,'0');
			for(int i = 0; i < optionRow.Length; i++)
			{
				if(!noRepeat.ContainsKey(optionRow[i]["SettlementY"].ToString() + optionRow[i]["SettlementM"].ToString().PadLeft(2,'0')))
				{
					noRepeat.Add(optionRow[i]["SettlementY"].ToString() + optionRow[i]["SettlementM"].ToString().PadLeft(2,'0'), null);
					comboBoxMonth.Items.Add(FutureKey.SettlementADYear(optionRow[i]["SettlementY"]).ToString() + optionRow[i]["SettlementM"].ToString().PadLeft(2,'0'));
				}
			}
		}

		/// <summary>
		/// 使用者切換商品之後，重新訂閱報價
		/// </summary>
		/// <param name="updateFlag">決定是否立即開啟是報價連線，true為立即開啟，false等待後面的程式再活動連線</param>
		private void ChangeOption (bool updateFlag)
		{
			// Live updates and combo events are turned off and the group is disabled first. Every
			// exit, including the early returns below, passes through the finally block, which
			// turns them back on.
			NetWorkUpdateFlag = false;
			UpdateTableFlag = false;
			groupBox1.Enabled = false;

			UpSpotPrice = 0;

			this.Cursor = Cursors.WaitCursor;

			try
			{

				// Any text other than the localized 買權 selects puts.
				if(comboBoxKinds.Text == LocalString.GetString("買權"))
					this.Option = 'C';
				else
					this.Option = 'P';
				
				// With no month chosen, the method ends here and the chart keeps its previous
				// axis.
				if(comboBoxMonth.Text == "")
					return;
				
				// Example: for the text "202406", Substring(2,2) gives 24 and Substring(4,2) gives
				// "06", which parses to 6.
				UpYear =  int.Parse(comboBoxMonth.Text.Substring(2,2));
				UpMonth = int.Parse(comboBoxMonth.Text.Substring(4,2));

				LastTradeDate ltd = new LastTradeDate();
				UpRemainDays = ltd.GetTaiwanFutureSpareDays(UpYear, UpMonth);
				
				//做出bChart的畫面
				DataRow[] optionRow = dtOptions.Select("Org_FutureName = '" + comboBoxOption.Text.Replace("'", "''") + "'" + " and SettlementY = '" + (UpYear%10).ToString() + "' and SettlementM = '" + UpMonth.ToString() + "' and options = '" + this.Option + "'", "StrikePrice");
				// CommodityID is taken from the first matching row and is what GetDeltaOI queries
				// with.
				if(optionRow.Length>0)
					this.CommodityID = optionRow[0]["CommodityID"].ToString().Trim();

				bChart1.XValues = new float[optionRow.Length];

				for(int i = 0; i < optionRow.Length; i++)
					bChart1.XValues[i] = Convert.ToSingle(optionRow[i]["StrikePrice"]);
				
				// A fresh array of zeros, one per strike. Bars stay at zero until a spot price and
				// the quote for that strike have arrived.
				bChart1.YValues = new double[optionRow.Length];
				bChart1.YValues.Initialize();
                // Converted only after the Select above, which needs the two-digit form. The
                // converted year feeds OptionAnalyzePoints and PowerOI.
                UpYear = FutureKey.SettlementADYear(UpYear);

				
				bChart1.ClearGraph();
				// With no matching rows the chart is left empty and no new subscription is made.
				if(optionRow.Length<1)
					return ;

				UpTable.Clear();
				UpTableKey.Clear();

				if(optionRow.Length <=0)
					return;

                // The near-month future is subscribed alongside the options to provide the spot
                // price. A built-in key is used when the global value is null.
                FutureKey key = DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TWCommodity_nearMonth;
                if (key == null)
                    key = new FutureKey("TIM", "FITX", "N", "9", "3", "0");

                mClient.OrderFuture(key);
                UpTable.Add(key.GetID(), null);
                // The "N" marker, together with bOption 'N', makes ReLoadUpInfo and the arrival
                // handler treat this entry as spot, not as a bar.
                UpTableKey.Add(key.GetID(), "N");

				//將options決定好送出
				for(int i=0;i<optionRow.Length;++i)
				{
                    // Each key is built from the row's columns and mapped to bar index i. A
                    // duplicate ID makes Hashtable.Add throw, which the catch below logs.
                    key = new FutureKey(optionRow[i]["ExchangeID"].ToString(), optionRow[i]["CommodityID"].ToString(), optionRow[i]["Options"].ToString(), optionRow[i]["SettlementY"].ToString(), optionRow[i]["SettlementM"].ToString(), (optionRow[i]["StrikePrice"].ToString()));
                    mClient.OrderFuture(key);
                    UpTable.Add(key.GetID(), null);
                    UpTableKey.Add(key.GetID(), i);
				}

				// Called once, after all OrderFuture calls for this half.
				mClient.SendFutureKey();
				// For index 10, values come from PowerOI, so NetWorkUpdateFlag stays false.
				if(SelectedIndex1 == 10)
					this.GetDeltaOI(CommodityID, UpYear, UpMonth, 0);
				else
					this.NetWorkUpdateFlag = true;
			}
			catch(System.Exception err)
			{
				EventLogs.WriteErrorLog("選擇權技術分析，換商品"+err.Message);
				// Live updates are resumed even when the rebuild failed.
				this.NetWorkUpdateFlag = true;
			}
			finally
			{
			// Always reached, so the group box, combo events and cursor are restored on every
			// path.
			UpdateTableFlag = true;
			groupBox1.Enabled = true;
			this.Cursor = Cursors.Default;
			}

		}

		/// <summary>
		/// The lower-half handlers mirror the upper ones but are gated by UpdateFlagNo2.
		/// </summary>
		private void comboBoxOption2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!UpdateFlagNo2) 
				return;
			UpdateMonth2();
			ChangeOption2(true);
		}

		private void comboBoxMonth2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!UpdateFlagNo2) 
				return;
			
			ChangeOption2(true);
		}

		private void comboBoxKinds2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!UpdateFlagNo2) 
				return;
			ChangeOption2(true);		
		}

		/// <summary>
		/// Mirrors comboBoxPoints_SelectedIndexChanged for the lower chart, using Year2, Month2 and
		/// CommodityID2. poi2_DataArrivedEvent restores the cursor.
		/// </summary>
		private void comboBoxPoints2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!UpdateFlagNo2) 
				return;

			this.NetWorkUpdateFlag2 = false;
			SelectedIndex2 = comboBoxPoints2.SelectedIndex;
			AnalyzeChartDisplay(SelectedIndex2, bChart2);

			if(comboBoxPoints2.SelectedIndex==10)
			{
				this.Cursor = Cursors.WaitCursor;

				this.GetDeltaOI(CommodityID2, this.Year2, this.Month2, 1);
				this.NetWorkUpdateFlag2 = false;
				return;
			}

			ReLoadInfo2();
			this.NetWorkUpdateFlag2 = true;

		}

		/// <summary>
		/// Called when the user changes the lower indicator. Like ReLoadUpInfo, it logs a failing
		/// bar and keeps going, but any other exception is logged here rather than ignored.
		/// </summary>
		private void ReLoadInfo2()
		{
			try
			{
				lock(DownTable.SyncRoot)
				{
					foreach(QuotationBoard tqb in DownTable.Values)
					{
						if(tqb == null)
							continue;
						if(tqb.fKey.bOption == 'N')
							continue;

                        try
                        {
						bChart2.YValues[Convert.ToInt32(DownTableKey[tqb.fKey.GetID()])] = GetDownValue(tqb, 1);
					}
						catch(System.Exception err)
						{
							EventLogs.WriteErrorLog("換下排的技術指標" + err.Message);
						}
					}
				}
				bChart2.Process();
			}
			catch(System.Exception err)
			{
				EventLogs.WriteErrorLog("換下排的技術指標" + err.Message);
			}
		}

		/// <summary>
		/// Mirrors UpdateMonth for comboBoxOption2 and comboBoxMonth2.
		/// </summary>
		private void UpdateMonth2()
		{
			Hashtable	noRepeat = new Hashtable();

			comboBoxMonth2.Items.Clear();
			
			DataRow[] optionRow = dtOptions.Select("Org_FutureName = '" + comboBoxOption2.Text.Replace("'", "''") + "' and options = 'C'", "SettlementY,SettlementM");
			comboBoxMonth2.Text = FutureKey.SettlementADYear(optionRow[0]["SettlementY"]).ToString() + optionRow[0]["SettlementM"].ToString().PadLeft(2,'0');
			for(int i = 0; i < optionRow.Length; i++)
			{
				if(!noRepeat.ContainsKey(optionRow[i]["SettlementY"].ToString() + optionRow[i]["SettlementM"].ToString().PadLeft(2,'0')))
				{
					noRepeat.Add(optionRow[i]["SettlementY"].ToString() + optionRow[i]["SettlementM"].ToString().PadLeft(2,'0'), null);
					comboBoxMonth2.Items.Add(FutureKey.SettlementADYear(optionRow[i]["SettlementY"]).ToString() + optionRow[i]["SettlementM"].ToString().PadLeft(2,'0'));
				}
			}
		}

		/// <summary>
		/// Mirrors ChangeOption, with one difference in order: when no rows match, it returns
		/// before the chart arrays or DownTable are touched.
		/// </summary>
		private void ChangeOption2 (bool updateFlag)
		{
			NetWorkUpdateFlag2 = false;
			UpdateFlagNo2 = false;
			this.groupBox2.Enabled = false;

			this.SpotPrice2 = 0;

			this.Cursor = Cursors.WaitCursor;

			try
			{

				if(this.comboBoxKinds2.Text == LocalString.GetString("買權"))
					this.Option2 = 'C';
				else
					this.Option2 = 'P';
				
				if(this.comboBoxMonth2.Text == "")
					return;
				
				// Same parsing as the upper half; for example, "202406" gives Year2 24 and Month2
				// 6.
				this.Year2 =  int.Parse(comboBoxMonth2.Text.Substring(2,2));
				this.Month2 = int.Parse(comboBoxMonth2.Text.Substring(4,2));

				LastTradeDate ltd = new LastTradeDate();
				RemainDays2 = ltd.GetTaiwanFutureSpareDays(Year2, Month2);
				
				//做出bChart的畫面
				DataRow[] optionRow = dtOptions.Select("Org_FutureName = '" + comboBoxOption2.Text.Replace("'", "''") + "'" + " and SettlementY = '" + (Year2%10).ToString() + "' and SettlementM = '" + Month2.ToString() + "' and options = '" + Option2 + "'", "StrikePrice");
				if(optionRow.Length>0)
					CommodityID2 = optionRow[0]["CommodityID"].ToString().Trim();
				else
					return;

				bChart2.XValues = new float[optionRow.Length];

				for(int i = 0; i < optionRow.Length; i++)
					bChart2.XValues[i] = Convert.ToSingle(optionRow[i]["StrikePrice"]);
				
				bChart2.YValues = new double[optionRow.Length];
				bChart2.YValues.Initialize();

                // The year is converted by adding 2000, so 24 becomes 2024, rather than through
                // FutureKey.SettlementADYear.
                this.Year2 += 2000;

				bChart2.ClearGraph();

				DownTable.Clear();
				DownTableKey.Clear();

				if(optionRow.Length <=0)
					return;

				FutureKey key = DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TWCommodity_nearMonth;
				if (key == null)
					key = new FutureKey("TIM", "FITX", "N", "9", "3", "0");

				//最近月的期貨，用來取得現貨價
				mClient.OrderFuture(key);
				DownTable.Add(key.GetID(), null);
				DownTableKey.Add(key.GetID(), "N");

				//將options決定好送出
				for(int i=0;i<optionRow.Length;++i)
				{
					key = new FutureKey(optionRow[i]["ExchangeID"].ToString(),optionRow[i]["CommodityID"].ToString(),
						optionRow[i]["Options"].ToString(),optionRow[i]["SettlementY"].ToString(),
						optionRow[i]["SettlementM"].ToString(),(optionRow[i]["StrikePrice"].ToString()));

					mClient.OrderFuture(key);
					DownTable.Add(key.GetID(), null);
					DownTableKey.Add(key.GetID(), i);
				}

				mClient.SendFutureKey();
				if(SelectedIndex2 == 10)
					this.GetDeltaOI(CommodityID2, this.Year2, this.Month2, 1);
				else
					NetWorkUpdateFlag2 = true;
			}
			catch(System.Exception err)
			{
				EventLogs.WriteErrorLog("選擇權技術分析2，換商品"+err.Message);
				NetWorkUpdateFlag2 = true;
			}
			finally
			{
			UpdateFlagNo2 = true;
			groupBox2.Enabled = true;
			this.Cursor = Cursors.Default;
			}

		}

		
		/// <summary>
		/// Called from the arrival handler when the lower spot price changes. Unlike ReLoadInfo2,
		/// it has no per-bar try block, so the first failing bar stops the loop and the error is
		/// logged once.
		/// </summary>
		private void ReLoadDownInfo()
		{
			try
			{
				lock(DownTable.SyncRoot)
				{
					foreach(QuotationBoard tqb in DownTable.Values)
					{
						if(tqb == null)
							continue;
						if(tqb.fKey.bOption == 'N')
							continue;
											
											bChart2.YValues[Convert.ToInt32(DownTableKey[tqb.fKey.GetID()])] =GetDownValue(tqb, 1);
										}
									}
				bChart2.Process();
										}
			catch(System.Exception err)
										{
				EventLogs.WriteErrorLog("換上排的技術指標"+err.Message);
										}
										}

		/// <summary>
		/// 顯示要使用哪一種技術指標，按下拉action_list更變顯示
		/// </summary>
		/// <param name="index">選擇的技術指標</param>
		/// <param name="chart">要設定的圖</param>
		private void AnalyzeChartDisplay(int index, BarChart chart)
		{
			//成交量、未平倉、未平倉增減
			if(index >= 8)
			{
				// Indices 8 to 10 are counts (volume, open interest, open interest change). They
				// use a smaller font and "F0", which shows 1234.0 as "1234". All other indicators
				// use "N2", two decimals with group separators.
				chart.TextFont = new Font("新細明體",8);
				chart.FormatString = "F0";
				return;
			}
			chart.TextFont = new Font("新細明體",9);
			chart.FormatString = "N2";
		}

		#region---網路連線程式感應區

		/// <summary>
		/// 當網路池的元件連線結束後發生此事件
		/// </summary>
		private void mClient_FutureConnectLoseEvent()
		{
			
		}
		/// <summary>
		/// Connection loss and connection success do nothing here; the charts keep their last
		/// values.
		/// </summary>
		private void mClient_FutureConnectSuccessEvent()
		{
			
		}


		#endregion

		/// <summary>
		/// 報價到達時，更新所屬的圖
		/// </summary>
		private void mClient_FutureDataArrivalEvent(InformationTableClient.DataTypes type, QuotationBoard qb)
		{
			//看一下此版報價板是不是屬於目前顯示的兩個商品系列
			if(NetWorkUpdateFlag == true && UpTable.Contains(qb.fKey.GetID()))
			{
				// A spot quote uses the fill price, or the reference price when the fill price is
				// not positive. Every indicator depends on the spot price, so the whole row is
				// recomputed rather than one bar.
				if(qb.fKey.bOption == 'N')										//當指數點轉變的時候
				{
					if(qb.FillPrice>0)
					UpSpotPrice = qb.FillPrice;
					else
						UpSpotPrice = qb.ReferPrice;
					// ReLoadUpInfo takes the same lock again. Monitor locks are re-entrant on one
					// thread, so this nesting does not block.
					lock(UpTable.SyncRoot)
					{
						UpTable[qb.fKey.GetID()] = qb;
						ReLoadUpInfo();
					}
				}
				else
				{
					// An option quote updates only its own bar. The redraw is left to the timer.
					UpTable[qb.fKey.GetID()] = qb;
					bChart1.YValues[Convert.ToInt32(UpTableKey[qb.fKey.GetID()])] =GetUpValue(qb, 0);
				}
			}
			//看一下此版報價板是不是屬於目前顯示的兩個商品系列
			if(NetWorkUpdateFlag2 == true && DownTable.Contains(qb.fKey.GetID()))
			{
				if(qb.fKey.bOption == 'N')										//當指數點轉變的時候
				{
					if(qb.FillPrice>0)
					SpotPrice2 = qb.FillPrice;
					else
						SpotPrice2 = qb.ReferPrice;
					lock(DownTable.SyncRoot)
					{
						DownTable[qb.fKey.GetID()] = qb;
						ReLoadDownInfo();
					}
				}
				else
				{
					DownTable[qb.fKey.GetID()] = qb;				
					bChart2.YValues[Convert.ToInt32(DownTableKey[qb.fKey.GetID()])] =GetDownValue(qb, 1);
				}
			}				
		}


        //傳入買權或賣權的報價，取得對應技術指標值
        private double GetUpValue(QuotationBoard qb, int index)
        {
            // Until a spot price is known, every indicator returns 0, including volume and open
            // interest. The switch reads SelectedIndex1, while index chooses which half's spot
            // price and expiry the Greeks use. Index 10 falls to the default and gives 0.
            if (UpSpotPrice <= 0)
                return 0;

            if (qb == null)
                return 0;

            try
            {
                switch (SelectedIndex1)
                {
                    case 0:		//理論價差
                        return (float)GetTheoryPrice(qb, index);
                    case 1:		//隱含波動率
                        return GetImpv(qb, index);
                    case 2:		//Delta
                        return GetDelta(qb, index);
                    case 3:		//Gamma
                        return GetGamma(qb, index);
                    case 4:		//Vega
                        return GetVega(qb, index);
                    case 5:		//Theta
                        return GetTheta(qb, index);
                    case 6:		//Rho
                        return GetRho(qb, index);
                    case 7:		//Lambda
                        return GetLambda(qb, index);
                    case 8:		//成交量
                        // TotalQuantity and OpenInterest are strings. A null volume gives 0, and
                        // any parse failure is caught below and also gives 0.
                        if (qb.TotalQuantity == null)
                            return 0;
                        return Double.Parse(qb.TotalQuantity);
                    case 9:		//未平倉
                        return Double.Parse(qb.OpenInterest);
                    default:
                        return 0;
                }
            }
            catch (System.Exception err)
            {
                Console.WriteLine("選擇權比較圖1中，取得技術分析時發生錯誤" + err.Message);
                return 0;
            }
        }

        //傳入買權或賣權的報價，取得對應技術指標值
        private double GetDownValue(QuotationBoard qb, int index)		//bChart2
        {
            // Mirrors GetUpValue, but uses SpotPrice2 and SelectedIndex2.
            if (this.SpotPrice2 <= 0)
                return 0;

            if (qb == null)
                return 0;

            try
            {
                switch (SelectedIndex2)
                {
                    case 0:		//理論價差
                        return (float)GetTheoryPrice(qb, index);
                    case 1:		//隱含波動率
                        return GetImpv(qb, index);
                    case 2:		//Delta
                        return GetDelta(qb, index);
                    case 3:		//Gamma
                        return GetGamma(qb, index);
                    case 4:		//Vega
                        return GetVega(qb, index);
                    case 5:		//Theta
                        return GetTheta(qb, index);
                    case 6:		//Rho
                        return GetRho(qb, index);
                    case 7:		//Lambda
                        return GetLambda(qb, index);
                    case 8:		//成交量
                        if (qb.TotalQuantity == null)
                            return 0;
                        return Double.Parse(qb.TotalQuantity);
                    case 9:		//未平倉
                        return Double.Parse(qb.OpenInterest);
                    default:
                        return 0;
                }
            }
            catch (System.Exception err)
            {
                Console.WriteLine("選擇權比較圖2中，取得技術分析時發生錯誤" + err.Message);
                return 0;
            }
        }

		#region---技術指標
		/// <summary>
		/// Creates a PowerOI for the product, AD year and month, and routes its DataArrivedEvent to
		/// the upper handler for index 0 and the lower handler for any other index. If construction
		/// throws, the error is printed and the cursor keeps the wait state set by the caller.
		/// </summary>
		private void GetDeltaOI(string commodityID, int year, int month, int index)
		{
			try
			{
				this.poi = new PowerOI(commodityID,year,month);
				if(index == 0)
					poi.DataArrivedEvent += new PowerOI.DataArrivedHandler(poi1_DataArrivedEvent);
				else
					poi.DataArrivedEvent += new PowerOI.DataArrivedHandler(poi2_DataArrivedEvent);
			}
			catch(System.Exception err)
			{
				Console.WriteLine(err.Message);
			}
		}

		/// <summary>
		/// Each of these Greek getters builds a new OptionAnalyzePoints from the half's spot price
		/// and expiry. Calls are chosen by bOption 'C', and any other value is read as a put. Vega
		/// and Gamma return one value for both kinds.
		/// </summary>
		private double GetLambda(QuotationBoard qb, int index)
		{
			if(qb == null)
				return 0;
			OptionAnalyzePoints	oap = InitOptionAnalyzePoints(qb, index);
			if(qb.fKey.bOption == 'C')
				return oap.CallLambda;
			else
				return oap.PutLambda;
		}
		private double GetRho(QuotationBoard qb, int index)
		{
			if(qb == null)
				return 0;
			OptionAnalyzePoints	oap = InitOptionAnalyzePoints(qb, index);
			if(qb.fKey.bOption == 'C')
				return oap.CallRhoDisplay;
			else
				return oap.PutRhoDisplay;
 
		}
		private double GetTheta(QuotationBoard qb, int index)
		{
			if(qb == null)
				return 0;
			OptionAnalyzePoints	oap = InitOptionAnalyzePoints(qb, index);
			if(qb.fKey.bOption == 'C')
				return oap.CallThetaDisplay;
			else
				return oap.PutThetaDisplay;
		}
		private double GetVega(QuotationBoard qb, int index)
		{
			if(qb == null)
				return 0;
			OptionAnalyzePoints	oap = InitOptionAnalyzePoints(qb, index);
			return oap.VegaDisplay;
		}
		private double GetGamma(QuotationBoard qb, int index)
		{
			if(qb == null)
				return 0;			
			OptionAnalyzePoints	oap = InitOptionAnalyzePoints(qb, index);
			return oap.GammaDisplay;
		}
		private double GetDelta(QuotationBoard qb, int index)
		{
			if(qb == null)
				return 0;
			OptionAnalyzePoints	oap = InitOptionAnalyzePoints(qb, index);
			if(qb.fKey.bOption == 'C')
				return oap.CallDelta;
			else
				return oap.PutDelta;

		}
		/// <summary>
		/// The price fed to the solver is the fill price, or the reference price when the fill
		/// price is zero or below. The result is scaled to a percentage, so 0.235 becomes 23.5. A
		/// solver error leaves the result at 0.
		/// </summary>
		private double GetImpv(QuotationBoard qb, int index)
		{
			if(qb == null)
				return 0;
			
			float spotPrice;
			switch(index)
			{
				case 0:
					spotPrice =  this.UpSpotPrice;
					break;
				case 1:
					spotPrice =  this.SpotPrice2;
					break;
				default:
					spotPrice =  this.UpSpotPrice;
					break;
			}

			double result = 0;
			try
			{
				OptionAnalyzePoints	oap = InitOptionAnalyzePoints(qb, index);

				//使用隱含波動率的方法 來算看看
				if(qb.FillPrice <=0)
				{
					if(qb.fKey.bOption == 'C')
						result = oap.GetImpv(spotPrice,qb.StrikePrice,qb.ReferPrice,
							OptionAnalyzePoints.CallOrPut.Call);
					else				//put的情況
						result = oap.GetImpv(spotPrice,qb.StrikePrice,qb.ReferPrice,
							OptionAnalyzePoints.CallOrPut.Put);
                	}
				else
				{
					if(qb.fKey.bOption == 'C')
						result = oap.GetImpv(spotPrice,qb.StrikePrice,qb.FillPrice,
							OptionAnalyzePoints.CallOrPut.Call);
					else				//put的情況
						result = oap.GetImpv(spotPrice,qb.StrikePrice,qb.FillPrice,
							OptionAnalyzePoints.CallOrPut.Put);
				}
			}
			catch(System.Exception err)
			{
				EventLogs.WriteErrorLog("取得隱含波動率" + err.Message);
			}
			result *= 100;		//百分位的表示方法
			return result;
		}

		/// <summary>
		/// Returns the market price minus the theoretical price, using the fill price or else the
		/// reference price. For example, a fill price of 120 against a theoretical 110 gives 10.
		/// There is no null check here; GetUpValue and GetDownValue check before calling.
		/// </summary>
		public double GetTheoryPrice(QuotationBoard qb, int index)
		{
			OptionAnalyzePoints	oap = InitOptionAnalyzePoints(qb, index);

			if(qb.fKey.bOption == 'C')
			{
				if(qb.FillPrice>0)
					return qb.FillPrice - oap.CallTheoryPrice;
				else
					return qb.ReferPrice - oap.CallTheoryPrice;
			}
			else
			{
				if(qb.FillPrice>0)
					return qb.FillPrice - oap.PutTheoryPrice;
				else
					return qb.ReferPrice - oap.PutTheoryPrice;
			}
		}

		/// <summary>
		/// 取得分析出來的屬性
		/// </summary>
		/// <param name="qb">報價版</param>
		/// <param name="index">指示這版是上還是下</param>
		/// <returns></returns>
		private OptionAnalyzePoints InitOptionAnalyzePoints(QuotationBoard qb, int index)
		{
			// Index 0 uses the upper expiry and spot price, index 1 the lower, and any other value
			// falls back to the upper. A new object is built and processed on every call, so each
			// bar value does its own calculation.
			OptionAnalyzePoints oap;

			switch(index)
			{
				case 0:
					oap = new OptionAnalyzePoints(UpYear, UpMonth);
					oap.Process(UpSpotPrice,qb.StrikePrice);
					break;
				case 1:
					oap = new OptionAnalyzePoints(Year2, Month2);
					oap.Process(SpotPrice2,qb.StrikePrice);
					break;
				default:
					oap = new OptionAnalyzePoints(UpYear, UpMonth);
					oap.Process(UpSpotPrice,qb.StrikePrice);
					break;
			}
			return oap;
		}

		#endregion

		/// <summary>
		/// 圖要重畫，由於Process會卡畫面，所以讓他獨立出來
		/// </summary>
		private void ReflashTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
		
			// The timer is disabled while drawing so a slow Process cannot overlap the next tick.
			// Each chart is redrawn only while its half is not being rebuilt. The timer is
			// re-enabled even after an error.
			ReflashTimer.Enabled = false;
			try
				{
				if(this.UpdateTableFlag==true)
					bChart1.Process();
				
				if(this.UpdateFlagNo2==true)
					bChart2.Process();
			}
			catch(System.Exception err)
				{
				Console.WriteLine("選擇權技術分析圖，重畫時發生錯誤"+err.Message);
				}
				
			ReflashTimer.Enabled = true;

		}

		/// <summary>
		/// 將後台的未平倉增減寫到圖上
		/// </summary>
		private void poi1_DataArrivedEvent()
		{
			// When the table is still null, the user is told the data is being calculated.
			// Otherwise each row is matched to a bar by exact float equality of StrikePrice and by
			// the Options character equal to Option, and its DeltaOI is written. Bars with no
			// matching row keep whatever value they already held.
			try
			{
				if(poi != null)
				{
					if(poi.PowerOITable == null)
					{
						MessageBox.Show(LocalString.GetString("後台的未平倉資料計算中"));
					}
					else
					{
						foreach(DataRow dr in poi.PowerOITable.Rows)
						{
							for(int i = 0 ;i <bChart1.XValues.Length ;i++)
							{
								if(Convert.ToSingle(dr["StrikePrice"]) == bChart1.XValues[i]
									&& Convert.ToChar(dr["Options"]) == Option)
								{
									bChart1.YValues[i] = Convert.ToSingle(dr["DeltaOI"]);
								}
							}
						}
						bChart1.Process();
					}
				}
			}
			catch(System.Exception err)
			{
				Console.WriteLine(err.Message);
			}
			// Restores the cursor set in comboBoxPoints_SelectedIndexChanged, whether or not data
			// was written.
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// 將後台的未平倉增減寫到圖上
		/// </summary>
		private void poi2_DataArrivedEvent()
		{
			// Mirrors poi1_DataArrivedEvent for bChart2, matching rows against Option2.
			try
			{
				if(poi != null)
				{
					if(poi.PowerOITable == null)
					{
						MessageBox.Show(LocalString.GetString("後台的未平倉資料計算中"));
					}
					else
					{
						foreach(DataRow dr in poi.PowerOITable.Rows)
						{
							for(int i = 0 ;i <bChart2.XValues.Length ;i++)
							{
								if(Convert.ToSingle(dr["StrikePrice"]) == bChart2.XValues[i]
									&& Convert.ToChar(dr["Options"]) == Option2)
								{
									bChart2.YValues[i] = Convert.ToSingle(dr["DeltaOI"]);
								}
							}
						}
						bChart2.Process();
					}
				}
			}
			catch(System.Exception err)
			{
				Console.WriteLine(err.Message);
			}
			this.Cursor = Cursors.Default;
		}
	}

}
