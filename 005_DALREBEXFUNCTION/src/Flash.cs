/*
 * Builds per-price order and deal totals for the product chosen in a WinForms user control,
 * reading from a shared report table. Cal_All takes the product fields from the selected comboBox3
 * item and the exchange from the quote board qb, then clears FlashHT and DetalhHT. It then runs
 * Cal_Order and Cal_Deal, which select matching rows from AllReport and add each one through
 * AddFlashEntry, before the update, trade and grid-binding steps run. Rows are told apart by
 * order-number length: five characters for exchange "TIM", six for others. GetFOI queries a
 * configured web service for an account's prior-day open interest.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace DALREBEX.FUNCTION
{
	public partial class Flash : System.Windows.Forms.UserControl
	{
		private System.Data.DataRow PrcfoundRow;
		private System.Data.DataView mView;
		private DALREBEX.Quote.tickNow QuoteObject;
		private int UserlastChoice;
		private System.Data.DataSet UserChooseList;
		private string TickCnt;
		private string ChgTickCnt;
		private string PriHigh;
		private string PriLow;
		/// <summary>
		/// Holds the rows selected by Cal_Order and Cal_Deal; each call overwrites what the
		/// previous one stored.
		/// </summary>
		private System.Data.DataRow[] trddr;
		private System.Data.DataRow[] orddr;
		private System.Data.DataRow[] deal_dr;
		private string gtick;
		private System.DateTime DealBoTime1;
		private System.DateTime DealBoTime2;
		private System.DateTime OrdBoTime1;
		private System.DateTime OrdBoTime2;
		private System.TimeSpan ts;
		private PacketFormat.Define.Response.User_Wave_Now Best5nowdata;
		private System.Data.DataTable GLprd;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Panel panel9;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel10;
		public System.Windows.Forms.Panel panel11;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Panel panel4;
		public System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.CheckBox checkBox5;
		private System.Windows.Forms.Button button11;
		private System.Windows.Forms.Button button14;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboBox9;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.ComboBox comboBox3;
		private System.Windows.Forms.Button button18;
		private System.Windows.Forms.Button button19;
		private System.Windows.Forms.ComboBox comboBox4;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.Button button20;
		private System.Windows.Forms.ComboBox comboBox5;
		private System.Windows.Forms.ComboBox comboBox6;
		private System.Windows.Forms.Button button13;
		private System.Windows.Forms.Button button12;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Button button15;
		private System.Windows.Forms.Button button9;
		private System.Windows.Forms.Timer EventTimer;
		private SourceGrid.DataGrid dataGrid2;
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.ComboBox comboBox7;
		private System.Windows.Forms.ComboBox comboBox8;
		private System.Windows.Forms.CheckBox checkBox6;
		private System.Windows.Forms.Button button10;
		private System.Windows.Forms.Timer Cal_AllTimer;
		private System.Windows.Forms.Button button16;
		private System.Windows.Forms.Button button17;

		public event FlashOrderHandler FlashOrderEvent;
		public event CancelAllOrderHandler CancelAllOrderEvent;
		public event CancelListHandler CancelListOrderEvent;

		private clsFunctions sFunctions = new clsFunctions();
		private System.Data.DataTable PrcDT = new System.Data.DataTable("Price");
		private ordFrm sordFrm = new ordFrm();
		private string comno = "";
		private string comYM = "";
		private string cp = "";
		private string stkprice = "";
		private double FUTTick = 0d;
		private double dealprice = 0d;
		private System.Collections.Hashtable htPrcDT = new System.Collections.Hashtable();
		private bool pricht = false;
		/// <summary>
		/// Quote board for the current product; Cal_All does nothing while it or its Name is null,
		/// and its Denominator sets the decimal places of every price key.
		/// </summary>
		private Jalnotec.Stocks.QuotationBoard qb = null;
		private double refprice = 0d;
		private string StkOption = "";
		private string prdName = "";
		private System.Data.DataTable newReport = new System.Data.DataTable();
		private System.Data.DataTable hisReport = new System.Data.DataTable();
		/// <summary>
		/// The report table passed to the constructor; every Select on it runs under
		/// lock(AllReport).
		/// </summary>
		private System.Data.DataTable AllReport = new System.Data.DataTable();
		/// <summary>
		/// Totals keyed "Order|Deal,Buy|Sell,comno,ym,mm,price"; a value starts as the quantity
		/// string and becomes a double once a second row adds to it.
		/// </summary>
		private System.Collections.Hashtable FlashHT = new System.Collections.Hashtable();
		/// <summary>
		/// One quantity per report row, keyed by the FlashHT key plus a row identifier; a repeated
		/// identifier overwrites the earlier entry.
		/// </summary>
		private System.Collections.Hashtable DetalhHT = new System.Collections.Hashtable();
		private infoFrm infofrm = new infoFrm();
		private System.Windows.Forms.ToolTip ttTip = new System.Windows.Forms.ToolTip();
		private bool chkrefprc = false;
		private bool sizechk = false;
		private bool reflag = false;
		private object apLock = new object();
		private bool timeflag = true;
		private cntFrm scntFrm = new cntFrm();
		private bool tcflag = false;
		private bool cal_all_flag = false;
		private bool report_cal_flag = false;
		private bool resume_flag = false;
		private double TDeal_Buy = 0d;
		private double TDeal_Sell = 0d;
		private double TOrd_Buy = 0d;
		private double TOrd_Sell = 0d;
		private double selltot = 0d;
		private double buytot = 0d;
		private bool tip_flag = false;
		private double totalavg = 0d;
		private Jalnotec.UI.PlayAlarmMusic AlarmMusic1 = new Jalnotec.UI.PlayAlarmMusic("tick.wav");
		private Jalnotec.UI.PlayAlarmMusic AlarmMusic2 = new Jalnotec.UI.PlayAlarmMusic("sound1.wav");
		private Jalnotec.UI.PlayAlarmMusic AlarmMusic3 = new Jalnotec.UI.PlayAlarmMusic("sound3.wav");
		private double BTdealcnt = 0d;
		private double BTdealadd = 0d;
		private double STdealcnt = 0d;
		private double STdealadd = 0d;
		/// <summary>
		/// Copy of qb.Denominator used to build the price format string; it is refreshed before
		/// each price is formatted.
		/// </summary>
		private double sDeator = 0d;
		private double dealprice_bk = 0d;
		private bool btn8_flag = true;
		private bool btn6_flag = true;
		private bool FirstEnter = false;
		private Jalnotec.Order.FenrenoSwitch fenrenoSwitch = new Jalnotec.Order.FenrenoSwitch("WorldFutureList.xml");
		public double upbound = 0d;
		public double downbound = 0d;
		/// <summary>
		/// When false, Cal_All returns at once without recomputing anything.
		/// </summary>
		private bool p4chg = true;
		private double selltot_bef = 0d;
		private double buytot_bef = 0d;
		private object OrdersUpdate_Lock = new object();
		private bool RPEvent = false;
		private System.Data.DataTable sUserParamDT = new System.Data.DataTable();
		private string lastprod = "";
		private int LDProd = 0;
		private Jalnotec.Stocks.FutureKey gdg = new Jalnotec.Stocks.FutureKey("TIM", "FITX", "N", "0", "0", "0");
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// comboBox1 lists the DataSet's table names, and comboBox3 lists the first column of each
		/// row of table 0, so the DataSet needs at least one table or the loop throws. comboBox9
		/// gets the client login keys and selects the first one when any exist. AllReport keeps a
		/// reference to the caller's table, so later changes to that table are seen here.
		/// </summary>
		public Flash(int uclaschoice, System.Data.DataSet ucholist, System.Data.DataTable Newreport)
		{
			reflag = false;
			InitializeComponent();
			UserlastChoice = uclaschoice;
			UserChooseList = ucholist;
			AllReport = Newreport;

			for (int i = 0; i < UserChooseList.Tables.Count; i++)
			{
				comboBox1.Items.Add(UserChooseList.Tables[i].ToString());
			}

			comboBox3.Items.Clear();
			for (int i = 0; i < UserChooseList.Tables[0].Rows.Count; i++)
			{
				comboBox3.Items.Add(UserChooseList.Tables[0].Rows[i][0]);
			}

			comboBox9.Items.Clear();
			foreach (DictionaryEntry entry in Jalnotec.Client.ClientLogin.ClientLoginList)
			{
				comboBox9.Items.Add(entry.Key.ToString());
			}
			if (comboBox9.Items.Count > 0)
			{
				comboBox9.SelectedIndex = 0;
			}

			TickCnt = "10";
			ChgTickCnt = "10";
			UserParamDT_Init();
		}

		/// <summary>
		/// Returns the first UserData node's YDayOIB when it is positive, otherwise YDayOIS
		/// negated. For example, YDayOIB 0 and YDayOIS 3 give -3, and YDayOIB 2 gives 2 whatever
		/// the sell value is. It returns 0 when result is not "Y", when no UserData node exists, or
		/// on any exception, including a missing node or a value outside the Int16 range.
		/// </summary>
		private int GetFOI(string actno, string comno, string stkprice, string cp, string comym)
		{
			try
			{
				string url = System.Configuration.ConfigurationSettings.AppSettings["QueryTradeServer01"] + "/GroupVIPQry/Xml_foi068ByAccount_Plus2.aspx?actno=" + actno.ToString().Trim()
					+ "&comno=" + comno.ToString() + "&cp=" + cp.ToString() + "&comym=" + comym.ToString();

				// DTD processing is prohibited and the document's resolver is null, so loading the
				// reply never fetches external entities.
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Prohibit;
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				using (XmlReader reader = XmlReader.Create(url, settings))
				{
					doc.Load(reader);
				}

				XmlNode root = doc.DocumentElement;
				if (root.SelectSingleNode("result").InnerText == "Y")
				{
					XmlNodeList users = root.SelectNodes("//UserData");
					if (users.Count > 0)
					{
						int buyOI = Convert.ToInt16(users.Item(0).SelectSingleNode("YDayOIB").InnerText.ToString());
						int sellOI = Convert.ToInt16(users.Item(0).SelectSingleNode("YDayOIS").InnerText.ToString());
						if (buyOI > 0)
						{
							return buyOI;
						}
						return sellOI * -1;
					}
				}
				return 0;
			}
			catch (Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteLine("GetFOI Exception : " + ex.Message);
				return 0;
			}
		}

		/// <summary>
		/// Each guard, including an empty AllReport or no comboBox3 selection, leaves the previous
		/// totals and the buttons untouched. Any exception is logged and the rest of the sequence
		/// is skipped.
		/// </summary>
		private void Cal_All()
		{
			if (!p4chg)
				return;
			if (qb == null)
				return;
			if (qb.Name == null)
				return;

			try
			{
				if (comboBox3.SelectedIndex < 0)
					return;
				if (AllReport.Rows.Count == 0)
					return;

				// The item ID must have at least seven comma-separated fields: comno, year, month,
				// cp code, strike and product name sit at indexes 1 to 6, and index 0 is not read.
				// Year and month are left-padded to two digits, so "9" becomes "09".
				string[] parts = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(new char[] { ',' });
				string comId = parts[1].ToString();
				string ym = parts[2].ToString().PadLeft(2, '0');
				string mm = parts[3].ToString().PadLeft(2, '0');
				string cpCode = parts[4].ToString();
				string strike = parts[5].ToString();
				string sop = sFunctions.getCP(cpCode);
				string prdnam = parts[6].ToString();
				string exchId = System.Text.Encoding.ASCII.GetString(qb.fKey.ExchangeID).Trim();

				// For exchanges other than "TIM", the commodity ID is taken from fenrenoSwitch for
				// qb, replacing the one parsed from the item ID.
				if (exchId != "TIM")
					comId = fenrenoSwitch.getCommodityID(qb).Trim();
				else
					comId = System.Text.Encoding.ASCII.GetString(qb.fKey.CommodityID).Trim();

				// Both tables are cleared first because AddFlashEntry adds to existing totals, so
				// a second run without clearing would double every count.
				FlashHT.Clear();
				DetalhHT.Clear();
				button6.Enabled = false;
				button7.Enabled = false;
				button8.Enabled = false;

				// Cal_Order must run before Cal_Deal, because both write trddr and both fill the
				// hashtables that the later steps and Cal_BindGrid read.
				Cal_Order(exchId, comId, ym, mm, cpCode, strike, sop, prdnam);
				Cal_Deal(exchId, comId, ym, mm, cpCode, strike, sop, prdnam);
				OrdersUpdate();
				Cal_dealTrd(exchId, comId, ym, mm, cpCode, strike, sop, prdnam);
				Cal_OrderTrd(exchId, comId, ym, mm, cpCode, strike, sop, prdnam);

				reflag = false;
				OrdBoTime2 = DateTime.Now;
				Cal_BindGrid();

				button6.Enabled = true;
				button7.Enabled = true;
				button8.Enabled = true;
			}
			catch (Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteLine("Cal_All Exception : " + ex.Message);
			}
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted DataTable.Select literal; null
		/// passes through unchanged.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		/// <summary>
		/// The price is part of the key, so rows at the same side and price are summed. For
		/// example, buy orders of 2 and 3 at 100.00 give FlashHT["Order,Buy,...,100.00"] = 5, while
		/// DetalhHT keeps the 2 and the 3 under their own detail keys.
		/// </summary>
		private void AddFlashEntry(string prefix, string comno, string comYM, string comMM, string price, string detailKey, string qty)
		{
			string key = prefix + comno + "," + comYM + "," + comMM + "," + price;
			DetalhHT[key + "," + detailKey] = qty;
			if (FlashHT[key] == null)
				FlashHT[key] = qty;
			else
				FlashHT[key] = Convert.ToDouble(FlashHT[key]) + Convert.ToDouble(qty);
		}

		/// <summary>
		/// Selects rows with closeTRD 'N', a status that does not contain the literal in the
		/// filter, and command other than '5'. "TIM" rows need a five-character ordno and other
		/// exchanges a six-character one. For C or P the strike is rounded to an integer string, so
		/// 17500.0 matches stkprice '17500'.
		/// </summary>
		private void Cal_Order(string exchID, string comno, string comYM, string comMM, string cp, string stkprice, string sop, string prdnam)
		{
			lock (AllReport)
			{
				if (exchID == "TIM")
				{
					if (cp == "C" || cp == "P")
					{
						trddr = AllReport.Select("len(ordno) = 5 and closeTRD = 'N' AND status NOT LIKE '%已結案%' AND command <>'5' AND comno='"
							+ EscapeFilterValue(comno) + "' AND comym = '" + EscapeFilterValue(comYM + comMM)
							+ "' AND stkprice = '" + string.Format("{0:0}", Convert.ToDouble(stkprice.ToString()))
							+ "' AND cp = '" + EscapeFilterValue(cp) + "' ");
					}
					else
					{
						trddr = AllReport.Select("len(ordno) = 5 and closeTRD = 'N' AND status NOT LIKE '%已結案%' AND command <>'5' AND comno='"
							+ EscapeFilterValue(comno) + "' AND comym = '" + EscapeFilterValue(comYM + comMM) + "'");
					}
				}
				else if (cp == "C" || cp == "P")
				{
					trddr = AllReport.Select("len(ordno) = 6 and closeTRD = 'N' AND status NOT LIKE '%已結案%' AND command <>'5' AND comno='"
						+ EscapeFilterValue(comno) + "' AND comym = '" + EscapeFilterValue(comYM + comMM)
						+ "' AND stkprice = '" + string.Format("{0:0}", Convert.ToDouble(stkprice.ToString()))
						+ "' AND cp = '" + EscapeFilterValue(cp) + "' ");
				}
				else
				{
					trddr = AllReport.Select("len(ordno) = 6 and closeTRD = 'N' AND status NOT LIKE '%已結案%' AND command <>'5' AND comno='"
						+ EscapeFilterValue(comno) + "' AND comym = '" + EscapeFilterValue(comYM + comMM) + "'");
				}
			}

			try
			{
				for (int i = 0; i < trddr.Length; i++)
				{
					string price;
					// The format "0." padded with zeros to Denominator+2 characters gives
					// Denominator decimals: with 2 it becomes "0.00", so 123.4 becomes "123.40".
					// Prices from exchanges other than "TIM" first pass through Rep2Price.
					sDeator = qb.Denominator;
					if (exchID != "TIM")
					{
						price = sFunctions.Rep2Price(comno, trddr[i][6].ToString());
						price = Convert.ToDouble(price).ToString("0.".PadRight((int)sDeator + 2, '0'));
					}
					else
					{
						price = Convert.ToDouble(trddr[i][6]).ToString("0.".PadRight((int)sDeator + 2, '0'));
					}

					// Column 7 is the quantity, rounded to an integer string. Column 11 is the
					// side, and rows whose side is neither "B" nor "S" are not counted.
					string qty = string.Format("{0:0}", Convert.ToDouble(trddr[i][7]));
					string detailKey = trddr[i][0].ToString() + "," + trddr[i][1].ToString();

					if (trddr[i][11].ToString().CompareTo("B") == 0)
						AddFlashEntry("Order,Buy,", comno, comYM, comMM, price, detailKey, qty);
					else if (trddr[i][11].ToString().CompareTo("S") == 0)
						AddFlashEntry("Order,Sell,", comno, comYM, comMM, price, detailKey, qty);
				}
			}
			catch (Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteLine("Cal_Order Exception : " + ex.Message);
			}
		}

		/// <summary>
		/// Selects filled rows (closeTRD 'Y') whose ordno is longer than the order-number length
		/// for the exchange. Each fill is counted under the price of its originating order, not its
		/// own fill price.
		/// </summary>
		private void Cal_Deal(string exchID, string comno, string comYM, string comMM, string cp, string stkprice, string sop, string prdnam)
		{
			try
			{
				lock (trddr)
				{
					lock (AllReport)
					{
						if (exchID == "TIM")
						{
							if (cp == "C" || cp == "P")
							{
								trddr = AllReport.Select("len(ordno) > 5 AND closeTRD = 'Y' AND comno='"
									+ EscapeFilterValue(comno) + "' AND comym = '" + EscapeFilterValue(comYM + comMM)
									+ "' AND stkprice = '" + string.Format("{0:0}", Convert.ToDouble(stkprice.ToString()))
									+ "' AND cp = '" + EscapeFilterValue(cp) + "' ");
							}
							else
							{
								trddr = AllReport.Select("len(ordno) > 5 AND closeTRD = 'Y' AND comno='"
									+ EscapeFilterValue(comno) + "' AND comym = '" + EscapeFilterValue(comYM + comMM) + "'");
							}
						}
						else if (cp == "C" || cp == "P")
						{
							trddr = AllReport.Select("len(ordno) > 6 AND closeTRD = 'Y' AND comno='"
								+ EscapeFilterValue(comno) + "' AND comym = '" + EscapeFilterValue(comYM + comMM)
								+ "' AND stkprice = '" + string.Format("{0:0}", Convert.ToDouble(stkprice.ToString()))
								+ "' AND cp = '" + EscapeFilterValue(cp) + "' ");
						}
						else
						{
							trddr = AllReport.Select("len(ordno) > 6 AND closeTRD = 'Y' AND comno='"
								+ EscapeFilterValue(comno) + "' AND comym = '" + EscapeFilterValue(comYM + comMM) + "'");
						}
					}

					for (int i = 0; i < trddr.Length; i++)
					{
						string dealPrc;
						sDeator = qb.Denominator;
						if (exchID != "TIM")
						{
							dealPrc = sFunctions.Rep2Price(comno, trddr[i][6].ToString());
							dealPrc = Convert.ToDouble(dealPrc).ToString("0.".PadRight((int)sDeator + 2, '0'));
						}
						else
						{
							// The "TIM" value is converted to double and back before the same
							// Denominator-based format used for other exchanges is applied.
							dealPrc = Convert.ToDouble(trddr[i][6]).ToString();
							dealPrc = Convert.ToDouble(dealPrc).ToString("0.".PadRight((int)sDeator + 2, '0'));
						}

						string qty = string.Format("{0:0}", Convert.ToDouble(trddr[i][7]));
						string orderPrc = "";

						// Scans every report row for the originating order. Rows whose ordno is
						// five characters long, or has a space at index 5, are compared with the
						// first five characters of the fill's column 1; other rows are compared
						// with the first six, after Rep2Price.
						for (int j = 0; j < AllReport.Rows.Count; j++)
						{
							string ordno = AllReport.Rows[j]["ordno"].ToString();
							if (ordno.Length == 5 || ordno.Substring(5, 1) == " ")
							{
								try
								{
									if (ordno.Trim() == trddr[i][1].ToString().Substring(0, 5) && ordno.Length == 5)
									{
										sDeator = qb.Denominator;
										// The value is taken from the matched order row, so the
										// "order price" is that order's own price after
										// formatting.
										orderPrc = Convert.ToDouble(AllReport.Rows[j][6]).ToString("0.".PadRight((int)sDeator + 2, '0'));
										break;
									}
									// Every row that does not match resets orderPrc to "0", so a
									// fill with no matching order ends up keyed at price "0",
									// which is not formatted.
									orderPrc = "0";
								}
								catch (Exception ex)
								{
									Jalnotec.Common.EventLogs.WriteLine("找出原委託單價格 Exception : " + ex.Message);
									// This return leaves the whole method, so the fills not yet
									// processed are not added to FlashHT.
									return;
								}
							}
							else
							{
								if (ordno.Trim() == trddr[i][1].ToString().Substring(0, 6) && ordno.Length == 6)
								{
									sDeator = qb.Denominator;
									orderPrc = sFunctions.Rep2Price(comno, AllReport.Rows[j][6].ToString());
									orderPrc = Convert.ToDouble(orderPrc).ToString("0.".PadRight((int)sDeator + 2, '0'));
									break;
								}
								orderPrc = "0";
							}
						}

						// The fill's own price follows "*" in the detail key. For example, a buy
						// fill at 101.00 against an order at 100.00 adds to "Deal,Buy,...,100.00",
						// with detail "col0,col1*101.00".
						string detailKey = trddr[i][0].ToString() + "," + trddr[i][1].ToString() + "*" + dealPrc;

						if (trddr[i][11].ToString().CompareTo("B") == 0)
							AddFlashEntry("Deal,Buy,", comno, comYM, comMM, orderPrc, detailKey, qty);
						else if (trddr[i][11].ToString().CompareTo("S") == 0)
							AddFlashEntry("Deal,Sell,", comno, comYM, comMM, orderPrc, detailKey, qty);
					}
				}
			}
			catch (Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteLine("處理買賣成交單 Exception : " + ex.Message);
			}
		}
	}
}
