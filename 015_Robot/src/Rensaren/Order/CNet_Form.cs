using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Order;
using Jalnotec.Stocks;
using Robot;

namespace Rensaren.Order
{
	/// <summary>
	/// 即時部位 window (menu 即時部位, layout "CNetForm"): today's positions per account and
	/// contract from the fill statistics MsgProcess_All keeps (htStatistic: key
	/// "TIM|comno|comym|cp|strike|price|actno", value "B|working|filled|amount|S|working|filled|
	/// amount||"), netted per contract, with the last price from the quote boards and the
	/// profit or loss in points. RobotForm calls ReportEvent on each report, C1_Redraw around a
	/// batch of reports and MON395_Request to ask for the exchange's offset (MON395) figures.
	/// Mainform is named "CNetForm"; Show opens it.
	/// </summary>
	public class CNet_Form : System.Windows.Forms.UserControl, Rensaren.Common.CommonUIRule, IFlashReport
	{
		private Form form = new Form();
		private DataTable dtReportsOld;
		private Hashtable htStatistic;
		private InformationTableClient netClient;
		private Hashtable boards;

		private DataTable dtNet;
		private DataGridView grid;
		private Panel panelTool;
		private CheckBox checkBoxShowFlat;
		private Label labelTotal;
		private Timer timerPrice;
		private bool redraw = true;

		public Form Mainform
		{
			get { return form; }
			set { form = value; }
		}

		public CNet_Form(DataTable dtReportsOld, Hashtable htStatistic, InformationTableClient netClient, Hashtable boards)
		{
			this.dtReportsOld = dtReportsOld;
			this.htStatistic = htStatistic;
			this.netClient = netClient;
			this.boards = boards;

			InitializeComponent();

			MsgProcess_All.MON395_Event += new MsgProcess_All.MON395Handler(MsgProcess_All_MON395_Event);
			Regedit(RobotForm.ArrayList_Common);

			form.Name = "CNetForm";
			form.Text = LocalString.GetString("即時部位");
			form.StartPosition = FormStartPosition.Manual;
			form.Size = new Size(760, 300);
			form.ShowInTaskbar = false;
			form.Load += new EventHandler(form_Load);
			form.Controls.Add(this);

			RefreshPositions();
		}

		private void InitializeComponent()
		{
			dtNet = new DataTable("CNet");
			dtNet.Columns.Add("actno", typeof(string));
			dtNet.Columns.Add("comno", typeof(string));
			dtNet.Columns.Add("comym", typeof(string));
			dtNet.Columns.Add("cp", typeof(string));
			dtNet.Columns.Add("strike", typeof(string));
			dtNet.Columns.Add("BuyQty", typeof(int));
			dtNet.Columns.Add("BuyAvg", typeof(decimal));
			dtNet.Columns.Add("SellQty", typeof(int));
			dtNet.Columns.Add("SellAvg", typeof(decimal));
			dtNet.Columns.Add("NetQty", typeof(int));
			dtNet.Columns.Add("Working", typeof(int));
			dtNet.Columns.Add("Price", typeof(decimal));
			dtNet.Columns.Add("ProfitLoss", typeof(decimal));

			grid = new DataGridView();
			grid.Name = "grid";
			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.RowHeadersVisible = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.AutoGenerateColumns = true;
			grid.DataSource = dtNet;
			grid.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(grid_DataBindingComplete);

			checkBoxShowFlat = new CheckBox();
			checkBoxShowFlat.Name = "checkBoxShowFlat";
			checkBoxShowFlat.Text = LocalString.GetString("顯示已平倉");
			checkBoxShowFlat.Dock = DockStyle.Left;
			checkBoxShowFlat.Width = 110;
			checkBoxShowFlat.CheckedChanged += new EventHandler(checkBoxShowFlat_CheckedChanged);

			labelTotal = new Label();
			labelTotal.Name = "labelTotal";
			labelTotal.Dock = DockStyle.Fill;
			labelTotal.TextAlign = ContentAlignment.MiddleRight;

			panelTool = new Panel();
			panelTool.Name = "panelTool";
			panelTool.Dock = DockStyle.Top;
			panelTool.Height = 22;
			panelTool.Controls.Add(labelTotal);
			panelTool.Controls.Add(checkBoxShowFlat);

			timerPrice = new Timer();
			timerPrice.Interval = 1000;
			timerPrice.Tick += new EventHandler(timerPrice_Tick);
			timerPrice.Enabled = true;

			this.Name = "CNet_Form";
			this.Dock = DockStyle.Fill;
			this.Controls.Add(grid);
			this.Controls.Add(panelTool);
		}

		private void grid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			string[] heads = { "帳號", "商品", "月份", "買賣權", "履約價", "買進口數", "買進均價", "賣出口數", "賣出均價", "淨部位", "未成交", "成交價", "損益點數" };
			for (int i = 0; i < heads.Length && i < grid.Columns.Count; i++)
				grid.Columns[i].HeaderText = LocalString.GetString(heads[i]);
		}

		private void form_Load(object sender, EventArgs e)
		{
			form.Icon = RobotForm.ZenrilinIcon;
		}

		/// <summary>
		/// Opens the positions window.
		/// </summary>
		public new void Show()
		{
			form.Show();
		}

		#region 部位計算
		/// <summary>
		/// Nets the fill statistics per account and contract (the price part of the key is
		/// dropped) and fills the grid; rows with nothing open are shown only when asked for.
		/// </summary>
		private void RefreshPositions()
		{
			if (!redraw)
				return;
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(RefreshPositions));
				return;
			}
			try
			{
				Hashtable net = new Hashtable();
				ArrayList order = new ArrayList();
				if (htStatistic != null)
				{
					object[] keys;
					lock (htStatistic.SyncRoot)
					{
						keys = new object[htStatistic.Count];
						htStatistic.Keys.CopyTo(keys, 0);
					}
					Array.Sort(keys);
					foreach (object k in keys)
					{
						string key = k.ToString();
						object v = htStatistic[k];
						if (v == null)
							continue;
						string[] kf = key.Split('|');
						string[] vf = v.ToString().Split('|');
						if (kf.Length < 7 || vf.Length < 8)
							continue;
						string actno = kf[6];
						string id = actno + "|" + kf[1] + "|" + kf[2] + "|" + kf[3] + "|" + kf[4];
						decimal[] sum = (decimal[])net[id];
						if (sum == null)
						{
							// buy filled, buy amount, sell filled, sell amount, working
							sum = new decimal[5];
							net[id] = sum;
							order.Add(id);
						}
						sum[0] += ToDecimal(vf[2]);
						sum[1] += ToDecimal(vf[3]);
						sum[2] += ToDecimal(vf[6]);
						sum[3] += ToDecimal(vf[7]);
						sum[4] += ToDecimal(vf[1]) + ToDecimal(vf[5]);
					}
				}

				decimal total = 0;
				dtNet.BeginLoadData();
				dtNet.Rows.Clear();
				foreach (string id in order)
				{
					decimal[] sum = (decimal[])net[id];
					int netQty = (int)(sum[0] - sum[2]);
					if (netQty == 0 && sum[4] == 0 && !checkBoxShowFlat.Checked)
						continue;
					string[] f = id.Split('|');
					DataRow row = dtNet.NewRow();
					row["actno"] = f[0];
					row["comno"] = f[1];
					row["comym"] = f[2];
					row["cp"] = f[3];
					row["strike"] = f[4];
					row["BuyQty"] = (int)sum[0];
					row["BuyAvg"] = sum[0] == 0 ? 0 : Math.Round(sum[1] / sum[0], 2);
					row["SellQty"] = (int)sum[2];
					row["SellAvg"] = sum[2] == 0 ? 0 : Math.Round(sum[3] / sum[2], 2);
					row["NetQty"] = netQty;
					row["Working"] = (int)sum[4];
					QuotationBoard qb = FindBoard(f[1], f[2], f[3], f[4]);
					if (qb != null && qb.FillPrice > 0)
					{
						decimal last = (decimal)qb.FillPrice;
						row["Price"] = last;
						// Realised on the closed lots plus open lots marked at the last price.
						decimal pl = (sum[3] - sum[1]) + netQty * last;
						row["ProfitLoss"] = Math.Round(pl, 2);
						total += pl;
					}
					dtNet.Rows.Add(row);
				}
				dtNet.EndLoadData();
				labelTotal.Text = LocalString.GetString("損益點數") + " : " + Math.Round(total, 2).ToString();
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("CNet_Form.RefreshPositions() : " + ex.ToString());
			}
		}

		/// <summary>
		/// The quote board of a contract: same commodity code, call/put and strike and, for a
		/// yyyymm month, the same settlement year and month.
		/// </summary>
		private QuotationBoard FindBoard(string comno, string comym, string cp, string strike)
		{
			if (boards == null)
				return null;
			int month = -1, year = -1;
			string ym = comym.Trim();
			if (ym.Length >= 6)
			{
				try { month = Convert.ToInt32(ym.Substring(4, 2)); year = Convert.ToInt32(ym.Substring(0, 4)) % 10; }
				catch (Exception) { month = -1; }
			}
			int strikeKey = (int)(ToDecimal(strike) * 10000);
			lock (boards.SyncRoot)
			{
				foreach (object o in boards.Values)
				{
					QuotationBoard qb = o as QuotationBoard;
					if (qb == null || qb.fKey == null)
						continue;
					if (qb.fKey.StringCommodityID.Trim() != comno.Trim())
						continue;
					if (month > 0 && (qb.fKey.bSettlementMonth != month || qb.fKey.bSettlementYear != year))
						continue;
					if (qb.fKey.StringOption != cp || qb.fKey.StrikePrice != strikeKey)
						continue;
					return qb;
				}
			}
			return null;
		}

		private static decimal ToDecimal(string s)
		{
			try
			{
				return s == null || s.Trim() == "" ? 0 : Convert.ToDecimal(s);
			}
			catch (Exception)
			{
				return 0;
			}
		}

		private void timerPrice_Tick(object sender, EventArgs e)
		{
			RefreshPositions();
		}

		private void checkBoxShowFlat_CheckedChanged(object sender, EventArgs e)
		{
			RefreshPositions();
		}
		#endregion

		#region 回報與 MON395
		/// <summary>
		/// A report (ACK "ADD"/"UPD" with its statistics key) changed the positions.
		/// </summary>
		public void ReportEvent(string ACK, string Key)
		{
			RefreshPositions();
		}

		public void ReportEvent()
		{
			RefreshPositions();
		}

		/// <summary>
		/// Redraw off (false) while a batch of reports is processed, on (true) after it.
		/// </summary>
		public void C1_Redraw(bool Doit)
		{
			redraw = Doit;
			if (Doit)
				RefreshPositions();
		}

		/// <summary>
		/// Asks for the exchange's offset figures (MON395); the positions are redrawn when they
		/// come back.
		/// </summary>
		public void MON395_Request()
		{
			MsgProcess_All.Read_MON395();
		}

		private void MsgProcess_All_MON395_Event(bool result)
		{
			if (result)
				RefreshPositions();
		}
		#endregion

		#region 版面參數
		/// <summary>
		/// The window's own settings for a layout: whether closed positions are shown and the
		/// grid's font size.
		/// </summary>
		public DataTable UserParamDT_Save()
		{
			DataTable dt = new DataTable("CNetParam");
			dt.Columns.Add("Name", typeof(string));
			dt.Columns.Add("Value", typeof(string));
			dt.Rows.Add(new object[] { "ShowFlat", checkBoxShowFlat.Checked.ToString() });
			dt.Rows.Add(new object[] { "FontSize", grid.Font.Size.ToString(System.Globalization.CultureInfo.InvariantCulture) });
			return dt;
		}

		public void UserParamDT_Set(DataTable SetParamDT)
		{
			if (SetParamDT == null || !SetParamDT.Columns.Contains("Name") || !SetParamDT.Columns.Contains("Value"))
				return;
			try
			{
				foreach (DataRow row in SetParamDT.Rows)
				{
					string value = row["Value"].ToString();
					switch (row["Name"].ToString())
					{
						case "ShowFlat":
							checkBoxShowFlat.Checked = Convert.ToBoolean(value);
							break;
						case "FontSize":
							grid.Font = new Font(grid.Font.FontFamily, Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture));
							break;
					}
				}
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("CNet_Form.UserParamDT_Set() : " + ex.Message);
			}
		}
		#endregion

		#region 實作 CommonUIRule 規則
		public void SetupColor()
		{
			try
			{
				// Before Robot has read its colours the theme colour is empty, and the grid keeps its own.
				if (Jalnotec.UI.Colors.ControlBack != Color.Empty)
					grid.BackgroundColor = Jalnotec.UI.Colors.ControlBack;
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("CNet_Form.SetupColor() : " + ex.Message);
			}
		}

		public void Regedit(ArrayList list)
		{
			if (!list.Contains(this))
				list.Add(this);
		}

		public void UnRegedit(ArrayList list)
		{
			if (list.Contains(this))
				list.Remove(this);
		}

		public void Close()
		{
			this.Dispose();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			UnRegedit(RobotForm.ArrayList_Common);
			MsgProcess_All.MON395_Event -= new MsgProcess_All.MON395Handler(MsgProcess_All_MON395_Event);
			if (disposing && timerPrice != null)
			{
				timerPrice.Enabled = false;
				timerPrice.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
