/*
 * Shows the option strategy combinations that SimplePloyAnalyze computes from the first table of
 * TaiwanFutureList.xml, with quotes coming through the client passed in. The constructor builds
 * the analyzer and subscribes to its two events. If the file, the client or the analyzer is
 * missing, the form still opens and shows a no-data label. Every recompute goes through
 * RefreshPloy on the UI thread. It runs when the selection changes, on the refresh button, on
 * Load, when all quotes arrive (marshalled from the quote thread with BeginInvoke), and on a 5000
 * ms timer tick, but only if a quote changed since the last run. Closing stops the timer,
 * unsubscribes both events and closes the analyzer.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Jalnotec.Analyze;
using Jalnotec.Client;
using Jalnotec.Common;

namespace Robot
{
	/// <summary>
	/// 策略分析 (期權東西軍): the option strategies of SimplePloyAnalyze (001) over the near-month
	/// TXO series of TaiwanFutureList.xml, quoted through the main quote client. A strategy is
	/// picked from the list; its combinations (legs, cost, target, break-even, probability) are
	/// recomputed when all quotes have arrived and every few seconds while quotes change.
	/// </summary>
	public class OptionCorps : System.Windows.Forms.Form
	{
		/// <summary>
		/// May be null; then no analyzer is built and the grid stays empty.
		/// </summary>
		private InformationTableClient mClient;
		private SimplePloyAnalyze mAnalyze;
		/// <summary>
		/// Set from the quote thread on each option change and cleared at the start of RefreshPloy,
		/// so any number of changes within one 5000 ms tick cause at most one recompute.
		/// </summary>
		private bool mQuoteChanged;

		/// <summary>
		/// The order is significant: RefreshPloy casts the combo's SelectedIndex straight to
		/// SimplePloyAnalyze.PloyKind, so the name at index n selects the PloyKind whose value is
		/// n.
		/// </summary>
		private static readonly string[] PloyNames = new string[] {
			"買進買權", "買進賣權", "賣出買權", "賣出賣權", "買進跨式", "賣出跨式", "買進勒式", "賣出勒式",
			"多頭買權價差", "多頭賣權價差", "空頭買權價差", "空頭賣權價差", "蝴蝶價差", "禿鷹價差" };

		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Label labelPloy;
		private System.Windows.Forms.ComboBox comboBoxPloy;
		private System.Windows.Forms.Label labelInfo;
		private System.Windows.Forms.Button buttonRefresh;
		private System.Windows.Forms.DataGridView dataGridViewPloy;
		private System.Windows.Forms.Timer timerRefresh;
		private System.ComponentModel.IContainer components = null;

		public OptionCorps(InformationTableClient client)
		{
			InitializeComponent();
			mClient = client;
			comboBoxPloy.Items.AddRange(PloyNames);
			// Null when the file is missing, unreadable or has no table.
			DataTable dtFutures = ReadTaiwanFutureTable();
			if (dtFutures != null && mClient != null)
			{
				try
				{
					mAnalyze = new SimplePloyAnalyze(mClient, dtFutures);
					mAnalyze.DataArriveEvent += new SimplePloyAnalyze.DataArriveHandler(mAnalyze_DataArriveEvent);
					mAnalyze.OptionChangeEvent += new SimplePloyAnalyze.OptionChangeHandler(mAnalyze_OptionChangeEvent);
				}
				catch (Exception ex)
				{
					// A failure here leaves mAnalyze null, so RefreshPloy returns at once and the
					// label below explains why.
					EventLogs.WriteLine("OptionCorps() SimplePloyAnalyze Exception : " + ex.ToString());
					mAnalyze = null;
				}
			}
			if (mAnalyze == null)
				labelInfo.Text = "無選擇權資料 (TaiwanFutureList.xml)";
			// Setting the index from -1 to 0 raises SelectedIndexChanged, so RefreshPloy already
			// runs once here, before Load.
			comboBoxPloy.SelectedIndex = 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelTop = new System.Windows.Forms.Panel();
			this.labelPloy = new System.Windows.Forms.Label();
			this.comboBoxPloy = new System.Windows.Forms.ComboBox();
			this.labelInfo = new System.Windows.Forms.Label();
			this.buttonRefresh = new System.Windows.Forms.Button();
			this.dataGridViewPloy = new System.Windows.Forms.DataGridView();
			this.timerRefresh = new System.Windows.Forms.Timer(this.components);
			this.panelTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewPloy)).BeginInit();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.labelPloy);
			this.panelTop.Controls.Add(this.comboBoxPloy);
			this.panelTop.Controls.Add(this.buttonRefresh);
			this.panelTop.Controls.Add(this.labelInfo);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Height = 32;
			this.panelTop.Name = "panelTop";
			// 
			// labelPloy
			// 
			this.labelPloy.Location = new System.Drawing.Point(8, 8);
			this.labelPloy.Name = "labelPloy";
			this.labelPloy.Size = new System.Drawing.Size(64, 20);
			this.labelPloy.Text = "組合策略";
			// 
			// comboBoxPloy
			// 
			this.comboBoxPloy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPloy.Location = new System.Drawing.Point(74, 5);
			this.comboBoxPloy.Name = "comboBoxPloy";
			this.comboBoxPloy.Size = new System.Drawing.Size(140, 22);
			this.comboBoxPloy.TabIndex = 0;
			this.comboBoxPloy.SelectedIndexChanged += new System.EventHandler(this.comboBoxPloy_SelectedIndexChanged);
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.Location = new System.Drawing.Point(220, 4);
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.Size = new System.Drawing.Size(64, 24);
			this.buttonRefresh.TabIndex = 1;
			this.buttonRefresh.Text = "重新計算";
			this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// labelInfo
			// 
			this.labelInfo.Location = new System.Drawing.Point(292, 8);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(480, 20);
			// 
			// dataGridViewPloy
			// 
			this.dataGridViewPloy.AllowUserToAddRows = false;
			this.dataGridViewPloy.AllowUserToDeleteRows = false;
			this.dataGridViewPloy.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewPloy.Name = "dataGridViewPloy";
			this.dataGridViewPloy.ReadOnly = true;
			this.dataGridViewPloy.RowHeadersVisible = false;
			this.dataGridViewPloy.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewPloy.TabIndex = 2;
			this.dataGridViewPloy.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridViewPloy_DataBindingComplete);
			// 
			// timerRefresh
			// 
			this.timerRefresh.Interval = 5000;
			this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
			// 
			// OptionCorps
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(800, 480);
			this.Controls.Add(this.dataGridViewPloy);
			this.Controls.Add(this.panelTop);
			this.Name = "OptionCorps";
			this.Text = "策略分析";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OptionCorps_Closing);
			this.Load += new System.EventHandler(this.OptionCorps_Load);
			this.panelTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewPloy)).EndInit();
			this.ResumeLayout(false);
		}

		private DataTable ReadTaiwanFutureTable()
		{
			DataSet ds = new DataSet();
			try
			{
				// A relative name, so it resolves against the process's current directory; Auto
				// infers the schema when the file carries none.
				ds.ReadXml("TaiwanFutureList.xml", XmlReadMode.Auto);
				if (ds.Tables.Count < 1)
					return null;
			}
			catch (Exception err)
			{
				EventLogs.WriteLine("OptionCorps 讀取 TaiwanFutureList.xml 失敗 " + err.Message);
				return null;
			}
			return ds.Tables[0];
		}

		private void OptionCorps_Load(object sender, System.EventArgs e)
		{
			timerRefresh.Start();
			RefreshPloy();
		}

		/// <summary>
		/// 依所選策略重新計算組合
		/// </summary>
		private void RefreshPloy()
		{
			// Cleared before computing, so a quote change that arrives during the computation sets
			// the flag again and is picked up on the next tick.
			mQuoteChanged = false;
			if (mAnalyze == null || comboBoxPloy.SelectedIndex < 0)
				return;
			try
			{
				// A null table means not every quote has arrived yet; the label says so and the
				// grid keeps its previous table.
				DataTable dt = mAnalyze.GetPloyData((SimplePloyAnalyze.PloyKind)comboBoxPloy.SelectedIndex);
				labelInfo.Text = "台指 : " + mAnalyze.SpotPrice.ToString("F0")
					+ "   歷史波動率 : " + (mAnalyze.HVolatility * 100).ToString("F2") + "%"
					+ "   剩餘天數 : " + mAnalyze.LastDays.ToString("F0")
					+ (dt == null ? "   (報價尚未到齊)" : "");
				if (dt != null)
					dataGridViewPloy.DataSource = dt;
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("OptionCorps.RefreshPloy() Exception : " + ex.ToString());
			}
		}

		private void dataGridViewPloy_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			// Each name is checked with Contains because the bound table may lack some of these
			// columns.
			string[] hidden = { "CheckBox", "NameList", "OrderKind", "Trend", "Memo", "Analyzer", "QuotationBoard" };
			foreach (string name in hidden)
				if (dataGridViewPloy.Columns.Contains(name))
					dataGridViewPloy.Columns[name].Visible = false;
			// Pairs of column name and header text; GetLength(0) gives the 8 pairs.
			string[,] heads = { { "Name", "組合" }, { "PreposePrice", "權利金" }, { "TargetPrice", "目標價" }, { "Cost", "成本" },
				{ "Lot", "口數" }, { "Probability", "獲利機率" }, { "Multiple", "報酬倍數" }, { "Breakeven", "損益兩平" } };
			for (int i = 0; i < heads.GetLength(0); i++)
				if (dataGridViewPloy.Columns.Contains(heads[i, 0]))
					dataGridViewPloy.Columns[heads[i, 0]].HeaderText = heads[i, 1];
		}

		private void comboBoxPloy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RefreshPloy();
		}

		private void buttonRefresh_Click(object sender, System.EventArgs e)
		{
			RefreshPloy();
		}

		private void timerRefresh_Tick(object sender, System.EventArgs e)
		{
			if (mQuoteChanged)
				RefreshPloy();
		}

		/// <summary>
		/// 所有報價到齊時 (行情執行緒) 立即計算一次
		/// </summary>
		private void mAnalyze_DataArriveEvent()
		{
			try
			{
				// The event comes on the quote thread, so the call is posted to the UI thread;
				// before the window handle exists the event is dropped and Load's own RefreshPloy
				// covers it. A handle destroyed between the check and the call throws, and that is
				// logged below.
				if (this.IsHandleCreated && !this.IsDisposed)
					this.BeginInvoke(new MethodInvoker(RefreshPloy));
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("OptionCorps DataArriveEvent Exception : " + ex.Message);
			}
		}

		private void mAnalyze_OptionChangeEvent(Jalnotec.Stocks.QuotationBoard qb)
		{
			// Only raises the flag; the timer tick does the work on the UI thread.
			mQuoteChanged = true;
		}

		private void OptionCorps_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The timer is stopped first so no tick calls into the analyzer while it is unhooked
			// and closed.
			timerRefresh.Stop();
			if (mAnalyze != null)
			{
				mAnalyze.DataArriveEvent -= new SimplePloyAnalyze.DataArriveHandler(mAnalyze_DataArriveEvent);
				mAnalyze.OptionChangeEvent -= new SimplePloyAnalyze.OptionChangeHandler(mAnalyze_OptionChangeEvent);
				mAnalyze.Close();
			}
		}
	}
}
