/*
 * A chart control that keeps one current QuotationBoard and points its base chart at the data
 * server for that board. On Load it registers itself in the shared
 * Robot.RobotForm.ArrayList_Common list and replays the stored board through ExchangeCommodity.
 * ExchangeCommodity sets ServerIP, ServerPort and TechDataURL from the board's commodity type and
 * key, swaps some keys for a replacement board, and then asks base.ChangeCommodity to load it.
 * Close takes the control off the shared list and disposes it.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using DALREBEX.GALDELOR.GlobalVInfo;

using Jalnotec.Common;
using Jalnotec.Stocks;

namespace Rensaren.Browser
{
	/// <summary>
	/// TechlineControl 的摘要描述。
	/// </summary>
	public class TechlineControl : TechLine.TechLineControl , Rensaren.Common.CommonUIRule , CommonRule
	{

		/// <summary>
		/// The board most recently accepted by the chart. It is set by the constructors, changed by
		/// ExchangeCommodity only when base.ChangeCommodity returns true, and fed back through
		/// ExchangeCommodity on Load.
		/// </summary>
		private QuotationBoard currenttrade = null;
		private bool flag_firstlink = false;

		public delegate void ChangeCommodityEventHandler(object Techline);		
		public event ChangeCommodityEventHandler ChangeCommodityEvent;

		public QuotationBoard CurrentTrade
		{
			get{return currenttrade;}
			set{currenttrade = value;}
		}

		/// <summary>
		/// The base chart is built with its default constructor. This fixed default board reaches
		/// the chart only when Load calls ExchangeCommodity.
		/// </summary>
		public TechlineControl()
		{
			this.Dock = DockStyle.Fill;

			QuotationBoard qb = new QuotationBoard("","台指近月");
			qb.AddFutureKey("TIM","FITX","N","0","99","0");
			this.currenttrade = qb;

			this.Load +=new EventHandler(TechlineControl_Load);
		}
		/// <summary>
		/// Unlike the one-argument overload, this one does not replace a null or NULL-type board;
		/// it stores the board as given.
		/// </summary>
		public TechlineControl(QuotationBoard qb,bool flag) : base(qb,flag)
		{
			this.Dock = DockStyle.Fill;
			this.currenttrade = qb;

			this.Load +=new EventHandler(TechlineControl_Load);
		}
		/// <summary>
		/// base(qb,false) runs before this body, so the base receives the original qb even when the
		/// body swaps in the default board.
		/// </summary>
		public TechlineControl(QuotationBoard qb) : base(qb,false)
		{
			if(qb==null || qb.CommodityType == QuotationBoard.enumCommodityType.NULL)
			{
				qb = new QuotationBoard("","台指近月");
				qb.AddFutureKey("TIM","FITX","N","0","99","0");
			}
			
			this.Dock = DockStyle.Fill;
			this.currenttrade = qb;
			
			this.Load +=new EventHandler(TechlineControl_Load);
		}

		#region 實作 CommonUIRule 規則

		//關閉物件
		public void Close()
		{
			// The control leaves the shared list before it is disposed, so code that walks that
			// list no longer reaches it.
			UnRegedit(Robot.RobotForm.ArrayList_Common);
			this.Dispose(true);
		}
		//註冊到偵測列中
		public void Regedit(ArrayList list)
		{
			// The Contains check means a second call does not add this control to the list twice.
			if(!list.Contains(this))
				list.Add(this);
		}
		//取消註冊
		public void UnRegedit(ArrayList list)
		{
			if(list.Contains(this))
				list.Remove(this);
		}
		//設定顏色
		public void SetupColor()
		{
			try
			{				
				// Only repaints the control; any exception from Refresh is swallowed.
				this.Refresh();
			}
			catch(System.Exception)
			{
			}
		}

		#endregion

		#region 實作 CommonRule 規則

		// 共用事件規則，更換新的商品
		public bool ExchangeCommodity(object obj)
		{
			// A null argument also fails the is test and returns false.
			if(!(obj is QuotationBoard))
				return false;

			QuotationBoard qb = (QuotationBoard)obj;

			// A board of type NULL is refused. The chart and currenttrade stay as they were.
			if(qb.CommodityType == QuotationBoard.enumCommodityType.NULL)
				return false;
            

			try
			{
               
				QuotationBoard bd = (QuotationBoard)qb.Clone();

				// Example: a board on exchange "TIM" with commodity "FIMTX", option "N", year 0
				// and month 0 matches the first group below. The chart then loads the new "I1001"
				// board from the stock server, and currenttrade becomes that board rather than qb.
				if(qb.CommodityType == QuotationBoard.enumCommodityType.Stock)
				{
					this.ServerIP = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_DOMAIN;
					this.ServerPort =DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT;
					this.TechDataURL = "http://"+DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_DOMAIN +"/WebData/TechData/";

					bd = (QuotationBoard)qb;
				}
				else if(qb.fKey.StringExchangeID == "TIM" || qb.fKey.StringExchangeID.Trim() == "" )
				{
					// Each group matches either a key with option "N" and zero settlement year and
					// month, or the replacement's own commodity ID. A board that was already
					// mapped therefore maps to the same replacement again.
					if((qb.fKey.StringCommodityID == "FITX" && qb.fKey.StringOption=="N" && qb.fKey.bSettlementYear==0 && qb.fKey.bSettlementMonth==0) || 
						(qb.fKey.StringCommodityID == "FIMTX" && qb.fKey.StringOption=="N" && qb.fKey.bSettlementYear==0 && qb.fKey.bSettlementMonth==0) ||
						qb.fKey.StringCommodityID=="I1001" )
					{

						QuotationBoard qb2 = new QuotationBoard("I1001","台指現貨");
						qb2.AddFutureKey("     ","I1001","","0","0","0");

						this.ServerIP = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_DOMAIN;
						this.ServerPort =DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT;
						this.TechDataURL = "http://"+DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_DOMAIN +"/WebData/TechData/";

						bd = (QuotationBoard)qb2;
					}
					else if((qb.fKey.StringCommodityID == "GTF" && qb.fKey.StringOption=="N" && qb.fKey.bSettlementYear==0 && qb.fKey.bSettlementMonth==0) ||
						qb.fKey.StringCommodityID=="O1001")
					{
						QuotationBoard qb2 = new QuotationBoard("O1001","櫃買現貨");
						qb2.AddFutureKey("     ","O1001","N","0","0","0");

						this.ServerIP = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_DOMAIN;
						this.ServerPort =DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT;
						this.TechDataURL = "http://"+DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_DOMAIN +"/WebData/TechData/";

						bd = (QuotationBoard)qb2;
					}
					else if((qb.fKey.StringCommodityID == "XIF" && qb.fKey.StringOption=="N" && qb.fKey.bSettlementYear==0 && qb.fKey.bSettlementMonth==0) ||
						qb.fKey.StringCommodityID=="I1006")
					{
						QuotationBoard qb2 = new QuotationBoard("I1006","非金電現貨");
						qb2.AddFutureKey("     ","I1006","N","0","0","0");

						this.ServerIP = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_DOMAIN;
						this.ServerPort =DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT;
						this.TechDataURL = "http://"+DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_DOMAIN +"/WebData/TechData/";

						bd = (QuotationBoard)qb2;
					}
					else if((qb.fKey.StringCommodityID == "FITE" && qb.fKey.StringOption=="N" && qb.fKey.bSettlementYear==0 && qb.fKey.bSettlementMonth==0) ||
						qb.fKey.StringCommodityID=="I2023")
					{
						QuotationBoard qb2 = new QuotationBoard("I2023","電子現貨");
						qb2.AddFutureKey("     ","I2023","N","0","0","0");

						this.ServerIP = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_DOMAIN;
						this.ServerPort =DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT;
						this.TechDataURL = "http://"+DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_DOMAIN +"/WebData/TechData/";

						bd = (QuotationBoard)qb2;
					}
					else if((qb.fKey.StringCommodityID == "FITF" && qb.fKey.StringOption=="N" && qb.fKey.bSettlementYear==0 && qb.fKey.bSettlementMonth==0)
						|| qb.fKey.StringCommodityID=="I2028")
					{
						QuotationBoard qb2 = new QuotationBoard("I2028","金融現貨");
						qb2.AddFutureKey("     ","I2028","N","0","0","0");

						this.ServerIP = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_DOMAIN;
						this.ServerPort =DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT;
						this.TechDataURL = "http://"+DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_DOMAIN +"/WebData/TechData/";

						bd = (QuotationBoard)qb2;
					}
					else
					{
						// Any other key on "TIM" or a blank exchange is kept as given and read
						// from the Taiwan future server.
						this.ServerIP = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_DOMAIN ;
						this.ServerPort =DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_PORT;
						this.TechDataURL = "http://"+DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_DOMAIN +"/WebData/TechData/";

						bd = (QuotationBoard)qb;
					}
				}
				else
				{
					// Every exchange other than "TIM" or blank uses the world future server with
					// the board unchanged.
					this.ServerIP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_DOMAIN;
					this.ServerPort = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_PORT;
					this.TechDataURL = "http://"+DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_DOMAIN +"/WebData/TechData/";

					bd = (QuotationBoard)qb;
				}

				// The server settings above are already applied at this point. If the base rejects
				// the board, currenttrade keeps the previous board.
				if(base.ChangeCommodity(bd))
				{					
					this.currenttrade = bd; //換到這個商品碼
					
					return true;  //回Robot	
				}
				else
					return false;
				
			}
			catch(System.NullReferenceException Err)
			{
				// The error is logged and reported as false. currenttrade is left unchanged.
				Jalnotec.Common.EventLogs.WriteErrorLog("技術分析更換商品事件 : "+Err.ToString());
				return false;

			}
			catch(System.Exception Err)
			{
				Jalnotec.Common.EventLogs.WriteErrorLog("技術分析更換商品事件 : "+Err.ToString());
				return false;
			}
		}
		#endregion

		
		private void TechlineControl_Load(object sender, System.EventArgs e)
		{
			try
			{
				//設定按鈕列是否要有歷史K線功能

				try
				{
					// The toolbar history button is turned on only for time types 'D', 'W' and
					// 'M'. A failure here is ignored so that registration and the first switch
					// still run.
					if(this.TimeType =='D' ||this.TimeType =='W'||this.TimeType =='M')
					{
						this.ToolBar.ShowHistory = true;
					}
				}
				catch(System.Exception)
				{
				}

				// The control registers before the first switch. The outer catch swallows any
				// failure, so a failed first load raises nothing.
				this.Regedit(Robot.RobotForm.ArrayList_Common);

				this.ExchangeCommodity(this.currenttrade);
			}
			catch(System.Exception)
			{
			}
		}
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

	}
}
