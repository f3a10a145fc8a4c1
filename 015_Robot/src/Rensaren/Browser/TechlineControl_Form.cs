/*
 * Hosts a chart control in its own pop-up window and points it at the right data server for
 * whatever commodity it is asked to show. Each constructor picks the starting board, sizes the
 * window, wires the load handlers, adds the control to the window and shows it. When the control
 * loads, it adds itself to the shared RobotForm.ArrayList_Common list and passes the current board
 * through ExchangeCommodity. ExchangeCommodity sets the server IP, port and chart-data URL from
 * the board's type and key, and may swap some futures keys for a spot index board. Close and
 * Dispose remove the control from the shared list again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using TechLine;
using Jalnotec.Stocks;
using Rensaren.Common;
using DALREBEX.GALDELOR.GlobalVInfo;
using Jalnotec.Common;
using Robot;

namespace Rensaren.Browser
{
	public class TechlineControl_Form : TechLineControl,CommonUIRule
	{
		/// <summary>
		/// The window is created when the field is set up, so every constructor configures and
		/// shows this same instance. The MainForm setter can swap it later, but the handlers
		/// attached in the constructor stay on the first window.
		/// </summary>
		Form form = new Form();
        public Jalnotec.Stocks.QuotationBoard CurrentTrade
        {
            get
            {
                return currenttrade;
            }
            set
            {
                currenttrade = value;
            }
        }
		
		public System.Windows.Forms.Form MainForm
		{
			get
			{
				return form;
			}
		 	set
		 	{
		 		form = value;
		 	}
		}
        /// <summary>
        /// Backing field for the board on screen. It changes only in a constructor, through the
        /// setter, or when ChangeCommodity succeeds in ExchangeCommodity.
        /// </summary>
        private Jalnotec.Stocks.QuotationBoard currenttrade;

        public delegate void ChangeCommodityEventHandler(object Techline);
        public event TechlineControl.ChangeCommodityEventHandler ChangeCommodityEvent;

		/// <summary>
		/// Uses the base default constructor and always starts on the built-in near-month board.
		/// </summary>
		public TechlineControl_Form()
		{
			this.Dock = DockStyle.Fill;
			QuotationBoard tmpqb = new QuotationBoard("","台指近月");
			tmpqb.AddFutureKey("TIM","FITX","N","0","99","0");
			currenttrade = tmpqb;
			this.Load+=new EventHandler(TechlineControl_Load);
			form.Load+=new EventHandler(form_Load);
			form.Deactivate+=new EventHandler(form_Deactivate);
			form.Location=new Point(100,100);
			form.Size=new Size(640,480);
			form.ShowInTaskbar=false;
			form.Controls.Add(this);
			// Show comes after the handlers are attached and the control is added, so form_Load
			// and the control's Load handler are already in place when the window first loads.
			form.Show();
		}

		void form_Deactivate(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Unlike the other board overloads, this one takes qb exactly as given, with no fallback
		/// board.
		/// </summary>
		public TechlineControl_Form(QuotationBoard qb, bool flag) : base(qb, flag)
		{
			this.Dock = DockStyle.Fill;
			currenttrade = qb;
			this.Load+=new EventHandler(TechlineControl_Load);
			form.Load+=new EventHandler(form_Load);
			form.Deactivate+=new EventHandler(form_Deactivate);
			form.Location=new Point(100,100);
			form.Size=new Size(640,480);
			form.ShowInTaskbar=false;
			form.Controls.Add(this);
			form.Show();
		}
		public TechlineControl_Form(QuotationBoard qb)
		{
			// A null board or a Note board is replaced with the same default board the
			// parameterless constructor uses.
			if (qb == null || qb.CommodityType == QuotationBoard.enumCommodityType.Note)
			{
				qb = new QuotationBoard("", "台指近月");
				qb.AddFutureKey("TIM", "FITX", "N", "0", "99", "0");
			}
			this.Dock = DockStyle.Fill;
			currenttrade = qb;
			this.Load+=new EventHandler(TechlineControl_Load);
			form.Load+=new EventHandler(form_Load);
			form.Deactivate+=new EventHandler(form_Deactivate);
			form.Location=new Point(100,100);
			form.Size=new Size(640,480);
			form.ShowInTaskbar=false;
			form.Controls.Add(this);
			form.Show();
		}

		/// <summary>
		/// Same as the overload above, but the window position and size come from the caller. The
		/// base constructor still receives the original qb before any fallback replaces it.
		/// </summary>
		public TechlineControl_Form(int left, int top, int width,int heigh,QuotationBoard qb, bool flag) : base(qb, flag) 
		{
			if (qb == null || qb.CommodityType == QuotationBoard.enumCommodityType.Note)
			{
				qb = new QuotationBoard("", "台指近月");
				qb.AddFutureKey("TIM", "FITX", "N", "0", "99", "0");
			}
			this.Dock = DockStyle.Fill;
			form.Location=new Point(left,top);
			form.Size=new Size(width,heigh);
			form.ShowInTaskbar=false;
			currenttrade = qb;
			this.Load+=new EventHandler(TechlineControl_Load);
			form.Load+=new EventHandler(form_Load);
			form.Deactivate+=new EventHandler(form_Deactivate);
			form.Controls.Add(this);
			form.Show();
		}

		#region //--Close()--Regedit()--ChangeCommodity()--
		/// <summary>
		/// Hides the base Close. It removes this instance from the shared list, then calls the base
		/// class's Dispose(true) directly, skipping the Dispose override at the end of this class.
		/// </summary>
		new public void Close()
		{
			UnRegedit(RobotForm.ArrayList_Common);
            base.Dispose(true);
		}

		public void Regedit(ArrayList list)
		{
			// The Contains check keeps at most one entry per instance, so loading twice does not
			// register twice.
			if (!list.Contains(this))
			{
				list.Add(this);
			}
		}
		public void UnRegedit(ArrayList list)
		{
			if (list.Contains(this))
			{
				list.Remove(this);
			}
		}
		#endregion

		#region SetupColor()
		public void SetupColor()
		{
			try
			{
				this.Refresh();
			}
			catch(Exception ex)
			{
				// A failed repaint is swallowed, so a colour change never throws to the caller.
				ex = null;
			}
		}
		#endregion

		#region ExchangeCommodity()
		/// <summary>
		/// Returns false for anything that is not a QuotationBoard and for Note boards. Otherwise
		/// it picks a server and a board and returns whatever ChangeCommodity returns. For example,
		/// a key with exchange "TIM", commodity "FITX", option "N" and settlement year and month 0
		/// becomes a new I1001 board on the stock server, and the window title becomes "技術分析 -
		/// 台指現貨".
		/// </summary>
		public bool ExchangeCommodity(object obj)
		{
			if(!(obj is QuotationBoard))
			{
				return false;
			}
			QuotationBoard qb,ChangedQuotationBoard;
			qb = (QuotationBoard)obj;
			
			if (qb.CommodityType == QuotationBoard.enumCommodityType.Note )
			{
				return false;
			}
			
			try
			{
				ChangedQuotationBoard  = qb.Clone();

				if (qb.CommodityType == QuotationBoard.enumCommodityType.Stock )
				{
					// Stock boards go to the stock server and keep the caller's own board.
					this.ServerIP = Network.StockServer_DOMAIN;
					this.ServerPort = Network.StockServer_PORT;
					this.TechDataURL = "http://" + Network.StockServer_DOMAIN + "/WebData/TechData/";
					ChangedQuotationBoard = qb;
				}
				else if (qb.fKey.StringExchangeID == "TIM" || qb.fKey.StringExchangeID.Trim() == "")
				{
					// 台指現貨
					if ((qb.fKey.StringCommodityID == "FITX" && qb.fKey.StringOption == "N" && qb.fKey.bSettlementYear == 0 && qb.fKey.bSettlementMonth == 0)
						|| (qb.fKey.StringCommodityID == "FIMTX" && qb.fKey.StringOption == "N" && qb.fKey.bSettlementYear == 0 && qb.fKey.bSettlementMonth == 0)
						|| qb.fKey.StringCommodityID == "I1001")
					{
						// FITX or FIMTX with option N and no settlement year or month, or I1001
						// given directly, all end on the same new I1001 spot board. That board's
						// exchange field is all blanks.
						QuotationBoard qb_New = new QuotationBoard("I1001", "台指現貨");
						qb_New.AddFutureKey("     ","I1001","N","0","0","0");
						this.ServerIP = Network.StockServer_DOMAIN;
						this.ServerPort = Network.StockServer_PORT;
						this.TechDataURL = "http://" + Network.StockServer_DOMAIN + "/WebData/TechData/";
						ChangedQuotationBoard = qb_New;
					}
						// 櫃買現貨
					else if ((qb.fKey.StringCommodityID == "GTF" && qb.fKey.StringOption == "N" && qb.fKey.bSettlementYear == 0 && qb.fKey.bSettlementMonth == 0)
						|| qb.fKey.StringCommodityID == "O1001")
					{
						// The branches below follow the same pattern: one futures ID with option N
						// and no settlement year or month, or the spot ID itself, maps to a fresh
						// spot board on the stock server.
						QuotationBoard qb_New = new QuotationBoard("O1001", "櫃買現貨");
						qb_New.AddFutureKey("     ","O1001","N","0","0","0");
						this.ServerIP = Network.StockServer_DOMAIN;
						this.ServerPort = Network.StockServer_PORT;
						this.TechDataURL = "http://" + Network.StockServer_DOMAIN + "/WebData/TechData/";
						ChangedQuotationBoard = qb_New;
					}
						// 非金電現貨
					else if ((qb.fKey.StringCommodityID == "XIF" && qb.fKey.StringOption == "N" && qb.fKey.bSettlementYear == 0 && qb.fKey.bSettlementMonth == 0)
						|| qb.fKey.StringCommodityID == "I1006")
					{
						QuotationBoard qb_New = new QuotationBoard("I1006", "非金電現貨");
						qb_New.AddFutureKey("     ","I1006","N","0","0","0");
						this.ServerIP = Network.StockServer_DOMAIN;
						this.ServerPort = Network.StockServer_PORT;
						this.TechDataURL = "http://" + Network.StockServer_DOMAIN + "/WebData/TechData/";
						ChangedQuotationBoard = qb_New;
					}
						// 電子現貨
					else if ((qb.fKey.StringCommodityID == "FITE" && qb.fKey.StringOption == "N" && qb.fKey.bSettlementYear == 0 && qb.fKey.bSettlementMonth == 0)
						|| qb.fKey.StringCommodityID == "I2023")
					{
						QuotationBoard qb_New = new QuotationBoard("I2023", "電子現貨");
						qb_New.AddFutureKey("     ","I2023","N","0","0","0");
						this.ServerIP = Network.StockServer_DOMAIN;
						this.ServerPort = Network.StockServer_PORT;
						this.TechDataURL = "http://" + Network.StockServer_DOMAIN + "/WebData/TechData/";
						ChangedQuotationBoard = qb_New;
					}
						// 金融現貨
					else if ((qb.fKey.StringCommodityID == "FITF" && qb.fKey.StringOption == "N" && qb.fKey.bSettlementYear == 0 && qb.fKey.bSettlementMonth == 0)
						|| qb.fKey.StringCommodityID == "I2028")
					{
						QuotationBoard qb_New = new QuotationBoard("I2028", "金融現貨");
						qb_New.AddFutureKey("     ","I2028","N","0","0","0");
						this.ServerIP = Network.StockServer_DOMAIN;
						this.ServerPort = Network.StockServer_PORT;
						this.TechDataURL = "http://" + Network.StockServer_DOMAIN + "/WebData/TechData/";
						ChangedQuotationBoard = qb_New;
					}
					else
					{
						// Any other key on TIM or a blank exchange stays a Taiwan futures board
						// and keeps the caller's board.
						this.ServerIP = Network.TaiwanFutureServer_DOMAIN;
						this.ServerPort = Network.TaiwanFutureServer_PORT;
					    this.TechDataURL = "http://" + Network.TaiwanFutureServer_DOMAIN + "/WebData/TechData/";
						ChangedQuotationBoard = qb;
					}
				}
				else
				{
					// A non-stock board on any other exchange goes to the world futures server.
					this.ServerIP = Network.WorldFutureServer_DOMAIN;
					this.ServerPort = Network.WorldFutureServer_PORT;
				    this.TechDataURL = "http://" + Network.WorldFutureServer_DOMAIN + "/WebData/TechData/";
					ChangedQuotationBoard = qb;
				}

				// The server settings are already changed at this point. If ChangeCommodity
				// returns false they stay changed, while currenttrade and the window title keep
				// their old values.
				if(this.ChangeCommodity(ChangedQuotationBoard))
				{
		 			currenttrade = ChangedQuotationBoard;
					form.Text= "技術分析 - " +currenttrade.Name;
					return true;
				}
				else
				{
					return false;
				}
		 		
			}
			catch(System.NullReferenceException exn)
			{
				// A null fKey or exchange ID would end up here. The exception is logged and the
				// method returns false.
				EventLogs.WriteErrorLog("技術分析更換商品事件 : " + exn.ToString());
				return false;
			}

			catch(Exception ex)
			{
				EventLogs.WriteErrorLog("技術分析更換商品事件 : " + ex.ToString());
				return false;
			}
		}

		#endregion

		#region TechlineControl_Load
		void TechlineControl_Load(object sender, EventArgs e)
		{
		 	try
		 	{
		 		try
		 		{
		 			// Day, week and month time types turn on the toolbar's history view. This has
		 			// its own try so that a failure here still lets registration and the commodity
		 			// load below run.
		 			if(this.TimeType == 'D' || this.TimeType == 'W' || this.TimeType == 'M')
		 			{
		 				this.ToolBar.ShowHistory = true;
		 			}
		 		}
            catch (Exception)
            {
            }
		 		Regedit(RobotForm.ArrayList_Common);
		 		// Loads the starting board. This may swap currenttrade for a spot board and change
		 		// the title that form_Load set.
		 		ExchangeCommodity(this.currenttrade);
		 	}
            catch (Exception)
            {
            }
		}
		#endregion

		#region form_Load
		private void form_Load(object sender, EventArgs e)
		{
            // The title comes from the board chosen in the constructor. A later successful
            // ExchangeCommodity rewrites it.
            form.Text = "技術分析 - " + currenttrade.Name;
			//--更改左上角的icon
			form.Name = "TechcontrolForm";
			form.Icon = RobotForm.ZenrilinIcon;
		}
		#endregion
		
        protected override void Dispose(bool disposing)
        {
			// Calls Close first so that disposing also removes the control from the shared list.
			// Close already disposes the base once, and then the base Dispose runs again here.
			Close();
            base.Dispose(disposing);
        }
	}
}
