/*
 * Models quotes, alarm rules and the fixed 22-byte commodity key for stocks, futures, options and
 * spreads. Whenever a QuotationBoard's FutureKey changes, the board reclassifies the commodity. It
 * then recomputes the spread year/month pair and the null-price value, in that order, because both
 * of those read the type. RelationAlarm compares the latest fill price and unit quantity against
 * configured thresholds and returns AlarmMessage objects. FutureMarkets loads a static market list
 * from XML. OperateStock turns rows of two caller-supplied DataTables into FutureKey arrays,
 * showing failures in a message box and returning null.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Jalnotec.Stocks
{
	/// <summary>
	/// One triggered alarm. State holds the numeric code that RelationAlarm passes, which follows
	/// the States order: 0 for over price, 1 for under price, 2 for big amount. OrderURL and
	/// OrderKind are not set by the constructor.
	/// </summary>
	public class AlarmMessage
	{
		public enum States
		{
			OverPrice,
			UnderPrice,
			BigAmount
		}

		public DateTime AlarmTime;

		public string Name;

		public string Message;

		public float Price;

		public int State;

		public string OrderURL;

		public string OrderKind;

		/// <summary>
		/// The board that raised the alarm. RelationAlarm passes itself, so this is a reference to
		/// the live board, and later quote updates on that board are visible through it.
		/// </summary>
		public QuotationBoard LowData;

		/// <summary>
		/// Lot size copied from the board's matching UnderPriceLot, OverPriceLot or BigAmountLot
		/// field.
		/// </summary>
		public int Lot;

		public AlarmMessage(int state, string name, string msg, float price, int lot, QuotationBoard qb)
		{
			this.State = state;
			// Local clock time at construction, not the exchange time of the quote.
			this.AlarmTime = DateTime.Now;
			this.Name = name;
			this.Message = msg;
			this.Price = price;
			this.LowData = qb;
			this.Lot = lot;
		}
	}
	/// <summary>
	/// Quote snapshot plus alarm configuration for one commodity. Prices are floats, while several
	/// quantities are kept as strings and parsed only when needed.
	/// </summary>
	[Serializable]
	public class QuotationBoard
	{
		public string ID;

		public string mName;

		public byte Arert;

		public float BailBuyPrice;

		public float BailSellPrice;

		public float BailBuyQuantity;

		public float BailSellQuantity;

		public float FillPrice;

		public float UpDownPrice;

		public float UpDownRange;

		public float ReferPrice;

		public string TotalQuantity;

		public float OpeningPrice;

		public float LimitHighPrice;

		public float LimitLowPrice;

		public float StrikePrice;

		public string ProcessTime;

		public string MandateKind;

		public string SettingDate;

		public float SettlementPrice;

		public string UnitQuantity;

		public string OpenInterest;

		public string DiffTime;

		public string AfterQuantity;

		public float TodayMaxPrice;

		public float TodayMinPrice;

		public string FillAllPrice;

		public string DataDate;

		/// <summary>
		/// Number of decimal places in prices. Write it through FixPoint so the spread null value
		/// is recomputed.
		/// </summary>
		private byte _FixPoint;

		public byte Denominator;

		public int CID;

		public float ProfitLossPoint;

		public int RecallBuy;

		public bool UnderPriceEnable;

		public float UnderPrice;

		public int UnderPriceOrderKind;

		public int UnderPriceLot;

		public bool OverPriceEnable;

		public float OverPrice;

		public int OverPriceOrderKind;

		public int OverPriceLot;

		public bool BigAmountEnable;

		public float BigAmount;

		public int BigAmountOrderKind;

		public int BigAmountLot;

		public byte StatusCode;

		public string OrderPrice;

		public float dOrderPrice;

		public byte TQFixPoint;

		public float DerivedBuyPrice;

		public float DerivedBuyQuantity;

		public float DerivedSellPrice;

		public float DerivedSellQuantity;

		/// <summary>
		/// Written only by setCommodityType and Clone. It is exposed read-only through
		/// CommodityType.
		/// </summary>
		private QuotationBoard.enumCommodityType _CommodityType;

		/// <summary>
		/// Price that stands for "no value". It is 0 for every type except Spread, where it is
		/// spreadNull scaled down by FixPoint.
		/// </summary>
		public float CommodityNullValue;

		public FutureKey fKey = new FutureKey();

		private QuotationBoard.struc_spreadYMKey _SpreadYMKey = default(QuotationBoard.struc_spreadYMKey);

		/// <summary>
		/// Raw integer null value for spreads, before scaling by the number of decimal places.
		/// </summary>
		public int spreadNull = -999999999;

		/// <summary>
		/// The setter recomputes CommodityNullValue right away. Example: a spread with FixPoint 2
		/// gets -999999999 / 100 = -9999999.99, rounded to float precision.
		/// </summary>
		public byte FixPoint
		{
			get
			{
				return this._FixPoint;
			}
			set
			{
				this._FixPoint = value;
				this.setCommodityNullValue();
			}
		}

		public QuotationBoard.enumCommodityType CommodityType
		{
			get
			{
				return this._CommodityType;
			}
		}

		public QuotationBoard.struc_spreadYMKey SpreadYMKey
		{
			get
			{
				return this._SpreadYMKey;
			}
		}

		/// <summary>
		/// Adds up the ExchangeID bytes and returns true only when every byte is zero. A key padded
		/// with spaces (byte 32), as the defaults and setFutureKey(string...) produce, counts as
		/// non-null.
		/// </summary>
		public bool IsNullFutureKeyExchangeID
		{
			get
			{
				int num = 0;
				for (int i = 0; i < this.fKey.ExchangeID.Length; i++)
				{
					num += (int)this.fKey.ExchangeID[i];
				}
				if (num > 0)
				{
					return false;
				}
				return true;
			}
		}

		public string Name
		{
			get
			{
				return this.mName;
			}
			set
			{
				this.mName = value;
			}
		}

		/// <summary>
		/// Reads CommodityType, so it must run after setCommodityType.
		/// </summary>
		private void setCommodityNullValue()
		{
			if (this.CommodityType == QuotationBoard.enumCommodityType.Spread)
			{
				this.CommodityNullValue = (float)((double)this.spreadNull / Math.Pow(10.0, (double)this._FixPoint));
				return;
			}
			this.CommodityNullValue = 0f;
		}

		/// <summary>
		/// A blank, TSE or OTC exchange means Stock; in that case an empty ID is filled from the
		/// commodity code. Other exchanges are classified by the option byte. N is Future, upgraded
		/// to Spread when the settlement-year byte exceeds 9 because that byte then packs a year
		/// and a month. C or P is Option. Anything else is Stock.
		/// </summary>
		private void setCommodityType()
		{
			if (this.fKey.StringExchangeID == "" || this.fKey.StringExchangeID == "TSE" || this.fKey.StringExchangeID == "OTC")
			{
				this._CommodityType = QuotationBoard.enumCommodityType.Stock;
				if (this.ID == null || this.ID == "")
				{
					if (this.fKey.StringCommodityID != "")
					{
						this.ID = this.fKey.StringCommodityID;
						return;
					}
				}
			}
			else
			{
				if (this.fKey.StringOption == "N")
				{
					this._CommodityType = QuotationBoard.enumCommodityType.Future;
					if (this.fKey.bSettlementYear > 9)
					{
						this._CommodityType = QuotationBoard.enumCommodityType.Spread;
					}
				}
				else
				{
					if (this.fKey.StringOption == "C" || this.fKey.StringOption == "P")
					{
						this._CommodityType = QuotationBoard.enumCommodityType.Option;
					}
					else
					{
						this._CommodityType = QuotationBoard.enumCommodityType.Stock;
					}
				}
				this.setSpreadYMKey();
			}
		}

		/// <summary>
		/// The default key has a space-padded exchange code, which trims to "". A new board
		/// therefore starts as Stock, with a zero spread key and a null value of 0.
		/// </summary>
		public QuotationBoard()
		{
			this.setCommodityType();
			this.setSpreadYMKey();
			this.setCommodityNullValue();
		}

		/// <summary>
		/// Same classification as the default constructor. Because ID is set first, the Stock
		/// branch does not replace it with the commodity code.
		/// </summary>
		public QuotationBoard(string id, string cName, int cid)
		{
			this.ID = id;
			this.mName = cName;
			this.CID = cid;
			this.setCommodityType();
			this.setSpreadYMKey();
			this.setCommodityNullValue();
		}

		public QuotationBoard(string id, string cName)
		{
			this.ID = id;
			this.mName = cName;
			this.setCommodityType();
			this.setSpreadYMKey();
			this.setCommodityNullValue();
		}

		/// <summary>
		/// Loads the key, then refreshes the type, spread key and null value in dependency order,
		/// and stores the settlement text in SettingDate. Any exception is swallowed, and the steps
		/// that already ran stay in effect.
		/// </summary>
		public void AddFutureKey(byte[] fk_bytes)
		{
			try
			{
				this.fKey.setFutureKey(fk_bytes);
				this.setCommodityType();
				this.setSpreadYMKey();
				this.setCommodityNullValue();
				this.SettingDate = this.fKey.transferSettlement();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Same refresh sequence as the byte overload, copying from an existing key.
		/// </summary>
		public void AddFutureKey(FutureKey fk)
		{
			try
			{
				this.fKey.setFutureKey(fk);
				this.setCommodityType();
				this.setSpreadYMKey();
				this.setCommodityNullValue();
				this.SettingDate = this.fKey.transferSettlement();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Same refresh sequence, building the key from text fields.
		/// </summary>
		public void AddFutureKey(string eID, string cID, string option, string sYear, string sMonth, string sPrice)
		{
			try
			{
				this.fKey.setFutureKey(eID, cID, option, sYear, sMonth, sPrice);
				this.setCommodityType();
				this.setSpreadYMKey();
				this.setCommodityNullValue();
				this.SettingDate = this.fKey.transferSettlement();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Compares every key byte, including the four strike bytes. NearMonthFlag is not compared.
		/// The loops use this key's array lengths, so cFKey's arrays must be at least as long.
		/// </summary>
		public bool CompareFutureKey(FutureKey cFKey)
		{
			int num;
			for (num = 0; num < this.fKey.ExchangeID.Length; num++)
			{
				if ((int)this.fKey.ExchangeID[num] != (int)cFKey.ExchangeID[num])
				{
					return false;
				}
			}
			for (num = 0; num < this.fKey.CommodityID.Length; num++)
			{
				if ((int)this.fKey.CommodityID[num] != (int)cFKey.CommodityID[num])
				{
					return false;
				}
			}
			if ((int)this.fKey.bOption != (int)cFKey.bOption)
			{
				return false;
			}
			if ((int)this.fKey.bSettlementYear != (int)cFKey.bSettlementYear)
			{
				return false;
			}
			if ((int)this.fKey.bSettlementMonth != (int)cFKey.bSettlementMonth)
			{
				return false;
			}
			for (num = 0; num < this.fKey.bStrikePrice.Length; num++)
			{
				if ((int)this.fKey.bStrikePrice[num] != (int)cFKey.bStrikePrice[num])
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Copies all twelve alarm settings from qb onto this board, then checks each enabled rule
		/// against qb's thresholds. Several alarms can fire together, listed in the order under,
		/// over, big amount. Example: FillPrice 50 with UnderPrice 52 enabled and OverPrice 48
		/// enabled gives two messages.
		/// </summary>
		public ArrayList RelationAlarm(QuotationBoard qb)
		{
			this.UnderPriceEnable = qb.UnderPriceEnable;
			this.UnderPrice = qb.UnderPrice;
			this.UnderPriceOrderKind = qb.UnderPriceOrderKind;
			this.UnderPriceLot = qb.UnderPriceLot;
			this.OverPriceEnable = qb.OverPriceEnable;
			this.OverPrice = qb.OverPrice;
			this.OverPriceOrderKind = qb.OverPriceOrderKind;
			this.OverPriceLot = qb.OverPriceLot;
			this.BigAmountEnable = qb.BigAmountEnable;
			this.BigAmount = qb.BigAmount;
			this.BigAmountOrderKind = qb.BigAmountOrderKind;
			this.BigAmountLot = qb.BigAmountLot;
			ArrayList arrayList = new ArrayList();
			// A fill price of zero or less returns an empty list, though the settings above have
			// already been copied.
			if (this.FillPrice > 0f)
			{
				if (qb.UnderPriceEnable && this.FillPrice <= qb.UnderPrice)
				{
					AlarmMessage value = new AlarmMessage(1, this.mName, string.Concat(new string[]
					{
						"目前價位 ",
						this.FillPrice.ToString(),
						" 小於設定價位 ",
						qb.UnderPrice.ToString()
					}), this.FillPrice, this.UnderPriceLot, this);
					arrayList.Add(value);
				}
				if (qb.OverPriceEnable && this.FillPrice >= qb.OverPrice)
				{
					AlarmMessage value2 = new AlarmMessage(0, this.mName, string.Concat(new string[]
					{
						"價位 ",
						this.FillPrice.ToString(),
						" 大於設定價位 ",
						qb.OverPrice.ToString()
					}), this.FillPrice, this.OverPriceLot, this);
					arrayList.Add(value2);
				}
				// A null or empty UnitQuantity is skipped. Non-numeric text makes int.Parse throw
				// out of this method. The parsed int is compared against the float threshold.
				if (qb.BigAmountEnable && this.UnitQuantity != null && this.UnitQuantity != "" && int.Parse(this.UnitQuantity) >= qb.BigAmount)
				{
					AlarmMessage value3 = new AlarmMessage(2, this.mName, string.Concat(new string[]
					{
						"瞬間鉅量，目前單量 ",
						this.UnitQuantity,
						" 大於設定鉅量 ",
						qb.BigAmount.ToString()
					}), this.FillPrice, this.BigAmountLot, this);
					arrayList.Add(value3);
				}
			}
			return arrayList;
		}

		/// <summary>
		/// Creates a fresh board and loads the key through AddFutureKey, which reclassifies it and
		/// sets SettingDate. It then copies every field, overwriting the derived ones with this
		/// board's values. _FixPoint is assigned directly, bypassing the setter, so
		/// CommodityNullValue is copied explicitly. If an exception occurs, the partly filled copy
		/// is still returned.
		/// </summary>
		public QuotationBoard Clone()
		{
			QuotationBoard result = null;
			try
			{
				result = new QuotationBoard();
				result.AddFutureKey(this.fKey);
				result.ID = this.ID;
				result.mName = this.mName;
				result.Arert = this.Arert;
				result.BailBuyPrice = this.BailBuyPrice;
				result.BailSellPrice = this.BailSellPrice;
				result.BailBuyQuantity = this.BailBuyQuantity;
				result.BailSellQuantity = this.BailSellQuantity;
				result.FillPrice = this.FillPrice;
				result.UpDownPrice = this.UpDownPrice;
				result.UpDownRange = this.UpDownRange;
				result.ReferPrice = this.ReferPrice;
				result.TotalQuantity = this.TotalQuantity;
				result.OpeningPrice = this.OpeningPrice;
				result.LimitHighPrice = this.LimitHighPrice;
				result.LimitLowPrice = this.LimitLowPrice;
				result.StrikePrice = this.StrikePrice;
				result.ProcessTime = this.ProcessTime;
				result.MandateKind = this.MandateKind;
				result.SettingDate = this.SettingDate;
				result.SettlementPrice = this.SettlementPrice;
				result.UnitQuantity = this.UnitQuantity;
				result.OpenInterest = this.OpenInterest;
				result.DiffTime = this.DiffTime;
				result.AfterQuantity = this.AfterQuantity;
				result.TodayMaxPrice = this.TodayMaxPrice;
				result.TodayMinPrice = this.TodayMinPrice;
				result.FillAllPrice = this.FillAllPrice;
				result.DataDate = this.DataDate;
				result._FixPoint = this._FixPoint;
				result.Denominator = this.Denominator;
				result.CID = this.CID;
				result.ProfitLossPoint = this.ProfitLossPoint;
				result.RecallBuy = this.RecallBuy;
				result.UnderPriceEnable = this.UnderPriceEnable;
				result.UnderPrice = this.UnderPrice;
				result.UnderPriceOrderKind = this.UnderPriceOrderKind;
				result.UnderPriceLot = this.UnderPriceLot;
				result.OverPriceEnable = this.OverPriceEnable;
				result.OverPrice = this.OverPrice;
				result.OverPriceOrderKind = this.OverPriceOrderKind;
				result.OverPriceLot = this.OverPriceLot;
				result.BigAmountEnable = this.BigAmountEnable;
				result.BigAmount = this.BigAmount;
				result.BigAmountOrderKind = this.BigAmountOrderKind;
				result.BigAmountLot = this.BigAmountLot;
				result.StatusCode = this.StatusCode;
				result.OrderPrice = this.OrderPrice;
				result.dOrderPrice = this.dOrderPrice;
				result.TQFixPoint = this.TQFixPoint;
				result.DerivedBuyPrice = this.DerivedBuyPrice;
				result.DerivedBuyQuantity = this.DerivedBuyQuantity;
				result.DerivedSellPrice = this.DerivedSellPrice;
				result.DerivedSellQuantity = this.DerivedSellQuantity;
				result._CommodityType = this._CommodityType;
				result._SpreadYMKey = this._SpreadYMKey;
				result.CommodityNullValue = this.CommodityNullValue;
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// For spreads, each settlement byte packs a year digit in the ones place and a month in
		/// the tens. Example: bSettlementYear 112 gives year1 2 and month1 11; bSettlementMonth 13
		/// gives year2 3 and month2 1. For other types all four fields are zero.
		/// </summary>
		private void setSpreadYMKey()
		{
			if (this._CommodityType != QuotationBoard.enumCommodityType.Spread)
			{
				this._SpreadYMKey.year1 = 0;
				this._SpreadYMKey.month1 = 0;
				this._SpreadYMKey.year2 = 0;
				this._SpreadYMKey.month2 = 0;
				return;
			}
			this._SpreadYMKey.year1 = (int)(this.fKey.bSettlementYear % 10);
			this._SpreadYMKey.month1 = (int)(this.fKey.bSettlementYear / 10);
			this._SpreadYMKey.year2 = (int)(this.fKey.bSettlementMonth % 10);
			this._SpreadYMKey.month2 = (int)(this.fKey.bSettlementMonth / 10);
		}

		public enum enumCommodityType
		{
			Stock,
			Future,
			Option,
			Spread,
			// Kinds setCommodityType never gives; the names below are the ones other parts use.
			Index,
			USEquity,
			ctGroupID,
			NULL,
			國際期貨,
			TWFutureOption,
			STOCK = Stock,
			fSTOCK = Stock,
			TWEquity = Stock,
			StockIndex = Stock,
			ctCommodity = Stock,
			OPT = Option,
			enuOption = Option,
			CT_Option = Option,
			SpreadYM = Spread,
			CommoditySpread = Spread,
			OtherType = Spread,
			INDEX = Index,
			enuIndex = Index,
			IndexTaiex = Index,
			StockClassification = Index,
			Unknown = Index,
			Commodity = Index,
			Note = NULL
		}

		/// <summary>
		/// A value type, so the SpreadYMKey property hands callers a copy rather than the board's
		/// own key.
		/// </summary>
		[Serializable]
		public struct struc_spreadYMKey
		{
			public int year1;

			public int month1;

			public int year2;

			public int month2;
		}
	}

	/// <summary>
	/// Items is static, so every caller shares one market list.
	/// </summary>
	public class FutureMarkets
	{
		public static ArrayList Items;

		public FutureMarkets()
		{
		}

		/// <summary>
		/// Creates or empties the shared list first, so after a failure Items may be empty or
		/// partly filled. It throws if Data\Market.xml is missing under the working directory, then
		/// reads the file at location. Errors are written to the event log and rethrown.
		/// </summary>
		public static void ReadXml(string location)
		{
			if (FutureMarkets.Items == null)
			{
				FutureMarkets.Items = new ArrayList();
			}
			else
			{
				FutureMarkets.Items.Clear();
			}
			try
			{
				if (!System.IO.File.Exists("Data\\Market.xml"))
				{
					throw new Exception("Data\\Market.xml不存在");
				}
				XmlTextReader xmlTextReader = new XmlTextReader(location);
				// Setting the resolver to null stops external DTDs and entities from being fetched
				// while reading.
				xmlTextReader.XmlResolver = null;
				string[] array = null;
				while (xmlTextReader.Read())
				{
					if (xmlTextReader.NodeType == XmlNodeType.Element)
					{
						string name;
						switch (name = xmlTextReader.Name)
						{
						// The IDs from an ID element stay pending and apply to each following Name
						// until the next ID element appears.
						case "ID":
							array = xmlTextReader.ReadString().Split(",".ToCharArray());
							break;
						case "Name":
							// If no ID element came before this Name, the item gets a null ID
							// array.
							FutureMarkets.Items.Add(new MarketItem(array, xmlTextReader.ReadString()));
							break;
						// Sets Hot on the most recently added item, so hot must follow its Name.
						// If hot appears before any Name, indexing at -1 throws. bool.Parse
						// accepts only "true" or "false", ignoring case.
						case "hot":
							((MarketItem)FutureMarkets.Items[FutureMarkets.Items.Count - 1]).Hot = bool.Parse(xmlTextReader.ReadString());
							break;
						}
					}
				}
				xmlTextReader.Close();
			}
			catch (Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteErrorLog(ex.ToString());
				throw ex;
			}
		}
	}

	/// <summary>
	/// ToString returns Name, so list controls that display objects through ToString show the
	/// market name.
	/// </summary>
	public class MarketItem
	{
		public string[] ID;

		public string Name;

		public bool Hot;

		public MarketItem(string[] id, string name)
		{
			this.ID = id;
			this.Name = name;
		}

		public override string ToString()
		{
			return this.Name;
		}
	}
	/// <summary>
	/// Plain holder for one stock's name, code and daily opening, high and low prices.
	/// </summary>
	public class Stock
	{
		private string mStockName;

		private string mStockID;

		private float mTodayOpeningPrice;

		private float mTodayMaxPrice;

		private float mTodayMinPrice;

		public string StockName
		{
			get
			{
				return this.mStockName;
			}
			set
			{
				this.mStockName = value;
			}
		}

		public string StockID
		{
			get
			{
				return this.mStockID;
			}
			set
			{
				this.mStockID = value;
			}
		}

		public float TodayOpeningPrice
		{
			get
			{
				return this.mTodayOpeningPrice;
			}
			set
			{
				this.mTodayOpeningPrice = value;
			}
		}

		public float TodayMaxPrice
		{
			get
			{
				return this.mTodayMaxPrice;
			}
			set
			{
				this.mTodayMaxPrice = value;
			}
		}

		public float TodayMinPrice
		{
			get
			{
				return this.mTodayMinPrice;
			}
			set
			{
				this.mTodayMinPrice = value;
			}
		}
	}
	/// <summary>
	/// Plain holder pairing an exchange code and stock code with a time.
	/// </summary>
	public class TodayStockPriceInfo
	{
		public string ExchangeID;

		public string StockID;

		public DateTime ExchangeTime;
	}
}

namespace Robot.Stock
{
	using Jalnotec.Stocks;

	/// <summary>
	/// Looks up commodity keys in two DataTables supplied through the Setup methods. Both start as
	/// empty tables with no columns, so a query before setup fails inside its try block and ends in
	/// a message box and null.
	/// </summary>
	public class OperateStock
	{
		private DataTable dtTaiwanFuture = new DataTable("TaiwanFuture");

		private DataTable dtWorldFuture = new DataTable("WorldFuture");

		public OperateStock()
		{
		}

		/// <summary>
		/// Doubles single quotes so the value stays inside a quoted filter literal. Only quotes are
		/// changed, so % or * in a LIKE value keep their pattern meaning.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			if (value == null)
			{
				return null;
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Stores the caller's table by reference; later changes to it by the caller are seen here.
		/// </summary>
		public void SetupTaiwanFuture(DataTable dtTaiwanFuture)
		{
			this.dtTaiwanFuture = dtTaiwanFuture;
		}

		public void SetupWorldFuture(DataTable dtWorldFuture)
		{
			this.dtWorldFuture = dtWorldFuture;
		}

		/// <summary>
		/// Every row whose ExchangeID equals MarketName becomes a key, in table order, through the
		/// six-string FutureKey constructor. Finding no rows is treated as an error. Any exception
		/// shows a message box and returns null, so callers must check for null.
		/// </summary>
		public FutureKey[] GetWorldFutureKeysByMarketName(string MarketName)
		{
			FutureKey[] array;
			try
			{
				DataRow[] array2 = this.dtWorldFuture.Select("ExchangeID = '" + OperateStock.EscapeFilterValue(MarketName) + "'");
				if (array2.Length > 0)
				{
					array = new FutureKey[array2.Length];
					for (int i = 0; i < array2.Length; i++)
					{
						array[i] = new FutureKey(array2[i]["ExchangeID"].ToString(), array2[i]["CommodityID"].ToString(), array2[i]["Options"].ToString(), array2[i]["SettlementY"].ToString(), array2[i]["SettlementM"].ToString(), array2[i]["StrikePrice"].ToString());
					}
				}
				else
				{
					throw new Exception("無法取得" + MarketName + "市場資料");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("取得國際期貨商品 : " + ex.Message);
				array = null;
			}
			return array;
		}

		/// <summary>
		/// Same lookup as the world-market version, against the Taiwan table.
		/// </summary>
		public FutureKey[] GetTaiwanFutureKeysByMarketName(string MarketName)
		{
			FutureKey[] array;
			try
			{
				DataRow[] array2 = this.dtTaiwanFuture.Select("ExchangeID = '" + OperateStock.EscapeFilterValue(MarketName) + "'");
				if (array2.Length > 0)
				{
					array = new FutureKey[array2.Length];
					for (int i = 0; i < array2.Length; i++)
					{
						array[i] = new FutureKey(array2[i]["ExchangeID"].ToString(), array2[i]["CommodityID"].ToString(), array2[i]["Options"].ToString(), array2[i]["SettlementY"].ToString(), array2[i]["SettlementM"].ToString(), array2[i]["StrikePrice"].ToString());
					}
				}
				else
				{
					throw new Exception("無法取得" + MarketName + "市場資料");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("取得台灣期貨商品 : " + ex.Message);
				array = null;
			}
			return array;
		}

		/// <summary>
		/// Each entry has the form "prefix,index". Rows whose FutureName starts with the prefix are
		/// sorted, and the index picks one of them. Example: "ABC,1" takes the second row of that
		/// sorted set. An index past the end, or a negative one, shows the message and returns null
		/// at once. A missing index part or non-numeric index is caught by the outer handler.
		/// </summary>
		public FutureKey[] GetWorldFutureKeysByStringArray(string[] stockarray)
		{
			FutureKey[] array = new FutureKey[stockarray.Length];
			FutureKey[] result;
			try
			{
				for (int i = 0; i < stockarray.Length; i++)
				{
					string[] array2 = stockarray[i].Split(new char[]
					{
						','
					});
					// The sort order defines what each index means. Changing it changes which key
					// every stored entry picks.
					DataRow[] array3 = this.dtWorldFuture.Select("FutureName like '" + OperateStock.EscapeFilterValue(array2[0]) + "%'", "Options Asc,SettlementY Asc");
					int num = int.Parse(array2[1]);
					try
					{
						if (num >= array3.Length)
						{
							throw new IndexOutOfRangeException("要求的資料超出索引陣列");
						}
						array[i] = new FutureKey(array3[num]["ExchangeID"].ToString(), array3[num]["CommodityID"].ToString(), array3[num]["Options"].ToString(), array3[num]["SettlementY"].ToString(), array3[num]["SettlementM"].ToString(), array3[num]["StrikePrice"].ToString());
					}
					catch (IndexOutOfRangeException ex)
					{
						MessageBox.Show(ex.Message);
						FutureKey[] array4 = null;
						result = array4;
						return result;
					}
				}
				// The array length equals the input length, so this branch is reached only for an
				// empty input array.
				if (array.Length <= 0)
				{
					throw new Exception("無法取得商品");
				}
				result = array;
			}
			catch (Exception ex2)
			{
				MessageBox.Show("取得國期商品陣列錯誤 : " + ex2.Message);
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Same parsing and selection as the world-market version, against the Taiwan table.
		/// </summary>
		public FutureKey[] GetTaiwanFutureKeysByStringArray(string[] stockarray)
		{
			FutureKey[] array = new FutureKey[stockarray.Length];
			FutureKey[] result;
			try
			{
				for (int i = 0; i < stockarray.Length; i++)
				{
					string[] array2 = stockarray[i].Split(new char[]
					{
						','
					});
					DataRow[] array3 = this.dtTaiwanFuture.Select("FutureName like '" + OperateStock.EscapeFilterValue(array2[0]) + "%'", "Options Asc,SettlementY Asc");
					int num = int.Parse(array2[1]);
					try
					{
						if (num >= array3.Length)
						{
							throw new IndexOutOfRangeException("要求的資料超出索引陣列");
						}
						array[i] = new FutureKey(array3[num]["ExchangeID"].ToString(), array3[num]["CommodityID"].ToString(), array3[num]["Options"].ToString(), array3[num]["SettlementY"].ToString(), array3[num]["SettlementM"].ToString(), array3[num]["StrikePrice"].ToString());
					}
					catch (IndexOutOfRangeException ex)
					{
						MessageBox.Show(ex.Message);
						FutureKey[] array4 = null;
						result = array4;
						return result;
					}
				}
				if (array.Length <= 0)
				{
					throw new Exception("無法取得商品");
				}
				result = array;
			}
			catch (Exception ex2)
			{
				MessageBox.Show("取得台期商品陣列錯誤 : " + ex2.Message);
				result = null;
			}
			return result;
		}

		public ArrayList GetFutureKeysByStringArray(string[] stockarray)
		{
			new ArrayList();
			return null;
		}
	}
}

namespace Jalnotec.Stocks
{
	/// <summary>
	/// Fixed 22-byte key layout: a 5-byte exchange code, a 10-byte commodity code, an option byte,
	/// a settlement-year byte, a settlement-month byte, and a 4-byte little-endian strike. Text
	/// fields are ASCII, padded with spaces.
	/// </summary>
	[Serializable]
	public class FutureKey
	{
		/// <summary>
		/// Static and mutable. getMessageBytes sizes its buffer from it, and that buffer is filled
		/// up to offset 21.
		/// </summary>
		public static int Length = 22;

		public byte[] ExchangeID = new byte[]
		{
			32,
			32,
			32,
			32,
			32
		};

		public byte[] CommodityID = new byte[]
		{
			32,
			32,
			32,
			32,
			32,
			32,
			32,
			32,
			32,
			32
		};

		/// <summary>
		/// Defaults to a space, so StringOption returns " " until an option is set.
		/// </summary>
		public byte bOption = 32;

		/// <summary>
		/// A single digit for ordinary contracts. Above 9, the byte packs a year digit and a month
		/// for spreads.
		/// </summary>
		public byte bSettlementYear = 0;

		public byte bSettlementMonth = 0;

		/// <summary>
		/// Little-endian copy of mStrikePrice. The StrikePrice setter and putStrikePrice keep the
		/// two in step.
		/// </summary>
		public byte[] bStrikePrice = new byte[4];

		private int mStrikePrice;

		/// <summary>
		/// Read only by ExportCode. It is not part of the byte message and is not copied by any
		/// setFutureKey overload.
		/// </summary>
		public bool NearMonthFlag = false;

		public int StrikePrice
		{
			get
			{
				return this.mStrikePrice;
			}
			// Splits the value into little-endian bytes. Example: 123.45 scaled to 1234500
			// (0x0012D644) gives bytes 68, 214, 18, 0.
			set
			{
				this.mStrikePrice = value;
				this.bStrikePrice[0] = (byte)(value & 255);
				this.bStrikePrice[1] = (byte)((value & 65280) >> 8);
				this.bStrikePrice[2] = (byte)((value & 16711680) >> 16);
				// The long mask isolates bits 24–31 even for negative values, so the shifted
				// result always fits a byte.
				this.bStrikePrice[3] = (byte)((value & 4278190080L) >> 24);
			}
		}

		public string StringExchangeID
		{
			get
			{
				// Trim removes the space padding, so an all-space code becomes "".
				return Encoding.ASCII.GetString(this.ExchangeID).Trim();
			}
		}

		public string StringCommodityID
		{
			get
			{
				return Encoding.ASCII.GetString(this.CommodityID).Trim();
			}
		}

		public string StringOption
		{
			get
			{
				return ((char)this.bOption).ToString();
			}
		}

		public FutureKey()
		{
		}

		public FutureKey(string eID, string cID, string option, string sYear, string sMonth, string sPrice)
		{
			this.setFutureKey(eID, cID, option, sYear, sMonth, sPrice);
		}

		/// <summary>
		/// Copies eID and cID into the fixed arrays, cutting longer text and padding shorter text
		/// with spaces. The option keeps its first byte, or becomes a space when empty. A year
		/// below 10 is kept as is. A year of 10 to 999 is stored whole, and Convert.ToByte throws
		/// above 255. A year of 1000 or more keeps only its last digit, so 1234 becomes 4. Any
		/// failure stops the remaining steps silently.
		/// </summary>
		public void setFutureKey(string eID, string cID, string option, string sYear, string sMonth, string sPrice)
		{
			try
			{
				byte[] bytes = Encoding.ASCII.GetBytes(eID);
				for (int i = 0; i < this.ExchangeID.Length; i++)
				{
					if (i < bytes.Length)
					{
						this.ExchangeID[i] = bytes[i];
					}
					else
					{
						this.ExchangeID[i] = 32;
					}
				}
				bytes = Encoding.ASCII.GetBytes(cID);
				for (int j = 0; j < this.CommodityID.Length; j++)
				{
					if (j < bytes.Length)
					{
						this.CommodityID[j] = bytes[j];
					}
					else
					{
						this.CommodityID[j] = 32;
					}
				}
				bytes = Encoding.ASCII.GetBytes(option);
				if (bytes.Length >= 1)
				{
					this.bOption = bytes[0];
				}
				else
				{
					this.bOption = 32;
				}
				short num = 0;
				num = short.Parse(sYear);
				if (num < 10)
				{
					this.bSettlementYear = Convert.ToByte(num);
				}
				else
				{
					if (num < 1000)
					{
						this.bSettlementYear = Convert.ToByte(num % 1000);
					}
					else
					{
						this.bSettlementYear = Convert.ToByte(num % 10);
					}
				}
				this.bSettlementMonth = byte.Parse(sMonth);
				// A leading "0" lets empty text parse as 0. The price is scaled by 10000, so
				// "12.5" becomes 125000, and Convert.ToInt32 rounds the float result to the
				// nearest integer.
				this.StrikePrice = Convert.ToInt32(float.Parse("0" + sPrice.Trim()) * 10000f);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Copies every field and rebuilds the integer strike from the bytes. Arrays longer than
		/// this key's make Array.Copy throw, and the exception is swallowed.
		/// </summary>
		public void setFutureKey(FutureKey fk)
		{
			try
			{
				Array.Copy(fk.ExchangeID, this.ExchangeID, fk.ExchangeID.Length);
				Array.Copy(fk.CommodityID, this.CommodityID, fk.CommodityID.Length);
				this.bOption = fk.bOption;
				this.bSettlementYear = fk.bSettlementYear;
				this.bSettlementMonth = fk.bSettlementMonth;
				this.putStrikePrice(fk.bStrikePrice);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Uses the same offsets that getMessageBytes writes. Input shorter than 22 bytes throws
		/// partway through, leaving the earlier fields updated.
		/// </summary>
		public void setFutureKey(byte[] fk_bytes)
		{
			try
			{
				this.ExchangeID[0] = fk_bytes[0];
				this.ExchangeID[1] = fk_bytes[1];
				this.ExchangeID[2] = fk_bytes[2];
				this.ExchangeID[3] = fk_bytes[3];
				this.ExchangeID[4] = fk_bytes[4];
				this.CommodityID[0] = fk_bytes[5];
				this.CommodityID[1] = fk_bytes[6];
				this.CommodityID[2] = fk_bytes[7];
				this.CommodityID[3] = fk_bytes[8];
				this.CommodityID[4] = fk_bytes[9];
				this.CommodityID[5] = fk_bytes[10];
				this.CommodityID[6] = fk_bytes[11];
				this.CommodityID[7] = fk_bytes[12];
				this.CommodityID[8] = fk_bytes[13];
				this.CommodityID[9] = fk_bytes[14];
				this.bOption = fk_bytes[15];
				this.bSettlementYear = fk_bytes[16];
				this.bSettlementMonth = fk_bytes[17];
				this.putStrikePrice(fk_bytes[18], fk_bytes[19], fk_bytes[20], fk_bytes[21]);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Rebuilds the integer from little-endian bytes. The default unchecked context wraps, so a
		/// top byte of 128 or more gives a negative value, matching how the setter splits
		/// negatives.
		/// </summary>
		public void putStrikePrice(byte byte1, byte byte2, byte byte3, byte byte4)
		{
			this.bStrikePrice[0] = byte1;
			this.bStrikePrice[1] = byte2;
			this.bStrikePrice[2] = byte3;
			this.bStrikePrice[3] = byte4;
			this.mStrikePrice = (int)byte1 + (int)byte2 * 256 + (int)byte3 * 65536 + (int)byte4 * 16777216;
		}

		/// <summary>
		/// Arrays shorter than four bytes are ignored, and the strike stays unchanged.
		/// </summary>
		public void putStrikePrice(byte[] pStrikePrice)
		{
			if (pStrikePrice.Length >= 4)
			{
				this.bStrikePrice[0] = pStrikePrice[0];
				this.bStrikePrice[1] = pStrikePrice[1];
				this.bStrikePrice[2] = pStrikePrice[2];
				this.bStrikePrice[3] = pStrikePrice[3];
				this.mStrikePrice = (int)this.bStrikePrice[0] + (int)this.bStrikePrice[1] * 256 + (int)this.bStrikePrice[2] * 65536 + (int)this.bStrikePrice[3] * 16777216;
			}
		}

		/// <summary>
		/// Builds comma-joined text in the order exchange, commodity, year byte, month byte,
		/// option, strike. Example: "ABC", "XY", 5, 3, 'C', 125000 gives "ABC,XY,5,3,C,125000".
		/// </summary>
		public string GetID()
		{
			StringBuilder stringBuilder = new StringBuilder(11);
			stringBuilder.Append(this.StringExchangeID);
			stringBuilder.Append(",");
			stringBuilder.Append(this.StringCommodityID);
			stringBuilder.Append(",");
			stringBuilder.Append(this.bSettlementYear.ToString());
			stringBuilder.Append(",");
			stringBuilder.Append(this.bSettlementMonth.ToString());
			stringBuilder.Append(",");
			stringBuilder.Append(this.StringOption);
			stringBuilder.Append(",");
			stringBuilder.Append(this.StrikePrice.ToString());
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Inverse of setFutureKey(byte[]). A round trip restores every key field except
		/// NearMonthFlag.
		/// </summary>
		public byte[] getMessageBytes()
		{
			byte[] array = new byte[FutureKey.Length];
			array[0] = this.ExchangeID[0];
			array[1] = this.ExchangeID[1];
			array[2] = this.ExchangeID[2];
			array[3] = this.ExchangeID[3];
			array[4] = this.ExchangeID[4];
			array[5] = this.CommodityID[0];
			array[6] = this.CommodityID[1];
			array[7] = this.CommodityID[2];
			array[8] = this.CommodityID[3];
			array[9] = this.CommodityID[4];
			array[10] = this.CommodityID[5];
			array[11] = this.CommodityID[6];
			array[12] = this.CommodityID[7];
			array[13] = this.CommodityID[8];
			array[14] = this.CommodityID[9];
			array[15] = this.bOption;
			array[16] = this.bSettlementYear;
			array[17] = this.bSettlementMonth;
			array[18] = this.bStrikePrice[0];
			array[19] = this.bStrikePrice[1];
			array[20] = this.bStrikePrice[2];
			array[21] = this.bStrikePrice[3];
			return array;
		}

		/// <summary>
		/// For a year byte of 9 or less, returns the four-digit resolved year followed by the
		/// two-digit month. For spreads, each byte becomes its ones digit followed by its two-digit
		/// tens. Example: year byte 112 and month byte 13 give "2" + "11" + "3" + "01" = "211301".
		/// </summary>
		public string transferSettlement()
		{
			if (this.bSettlementYear <= 9)
			{
				return FutureKey.SettlementADYear((int)this.bSettlementYear).ToString("0000") + this.bSettlementMonth.ToString("00");
			}
			string result;
			try
			{
				int num = (int)(this.bSettlementYear % 10);
				int num2 = (int)(this.bSettlementYear / 10);
				string text = num.ToString("0") + num2.ToString("00");
				num = (int)(this.bSettlementMonth % 10);
				num2 = (int)(this.bSettlementMonth / 10);
				text += num.ToString("0");
				text += num2.ToString("00");
				result = text;
			}
			catch (Exception)
			{
				result = "      ";
			}
			return result;
		}

		/// <summary>
		/// Resolves the year digit to the first year at or after the current year that ends in that
		/// digit. Example: if the current year ends in 7 and the digit is 5, the decade base plus 5
		/// is earlier, so 10 is added. A year byte of 0 with month 0 or 13 returns 0. Spread bytes
		/// use only their ones digit.
		/// </summary>
		public int SettlementADYear()
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			num2 = (int)this.bSettlementYear;
			if (this.bSettlementYear == 0 && this.bSettlementMonth == 0)
			{
				return 0;
			}
			if (this.bSettlementYear == 0 && this.bSettlementMonth == 13)
			{
				return 0;
			}
			if (this.bSettlementYear > 9)
			{
				num2 %= 10;
			}
			num = DateTime.Now.Year;
			num3 = num / 10 * 10 + num2;
			if (num > num3)
			{
				num3 += 10;
			}
			return num3;
		}

		/// <summary>
		/// Converts through ToString, so a null argument throws.
		/// </summary>
		public static int SettlementADYear(object paramYear)
		{
			return FutureKey.SettlementADYear(paramYear.ToString());
		}

		/// <summary>
		/// Convert.ToInt32 returns 0 for a null string, which then resolves like the digit 0.
		/// </summary>
		public static int SettlementADYear(string paramYear)
		{
			return FutureKey.SettlementADYear(Convert.ToInt32(paramYear));
		}

		/// <summary>
		/// Values of 2000 or more are returned unchanged. Other values are reduced to their ones
		/// digit and resolved against the current decade, as in the instance method. Unlike the
		/// instance method, 0 has no special case.
		/// </summary>
		public static int SettlementADYear(int paramYear)
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			num2 = paramYear;
			if (num2 >= 2000)
			{
				return num2;
			}
			if (num2 > 9)
			{
				num2 %= 10;
			}
			if (num2 > 9)
			{
				num2 %= 10;
			}
			num = DateTime.Now.Year;
			num3 = num / 10 * 10 + num2;
			if (num > num3)
			{
				num3 += 10;
			}
			return num3;
		}

		/// <summary>
		/// A blank exchange returns the commodity code alone. Otherwise it joins exchange,
		/// commodity, option character, a settlement part and the strike integer with underscores.
		/// The settlement part is "0_99" when NearMonthFlag is set, "0000_0" when both settlement
		/// bytes are zero, and otherwise the four-digit resolved year plus the two-digit month.
		/// Example: exchange ABC, commodity XY, option F, month 3, strike 0 gives
		/// "ABC_XY_F_&lt;year&gt;_03_0".
		/// </summary>
		public string ExportCode()
		{
			if (this.StringExchangeID == "")
			{
				return this.StringCommodityID;
			}
			int currentYear = DateTime.Now.Year;
			int settlementYear = currentYear / 10 * 10 + (int)this.bSettlementYear;
			if (currentYear > settlementYear)
			{
				settlementYear += 10;
			}
			int settlementMonth = (int)this.bSettlementMonth;
			string result;
			if (this.NearMonthFlag)
			{
				result = string.Concat(new object[]
				{
					this.StringExchangeID,
					"_",
					this.StringCommodityID,
					"_",
					(char)this.bOption,
					"_0_99_",
					this.StrikePrice.ToString()
				});
			}
			else if (this.bSettlementYear == 0 && this.bSettlementMonth == 0)
			{
				result = string.Concat(new object[]
				{
					this.StringExchangeID,
					"_",
					this.StringCommodityID,
					"_",
					(char)this.bOption,
					"_0000_0_",
					this.StrikePrice.ToString()
				});
			}
			else
			{
				result = string.Concat(new object[]
				{
					this.StringExchangeID,
					"_",
					this.StringCommodityID,
					"_",
					(char)this.bOption,
					"_",
					settlementYear.ToString("0000"),
					"_",
					settlementMonth.ToString("00"),
					"_",
					this.StrikePrice.ToString()
				});
			}
			return result;
		}
	}
}
