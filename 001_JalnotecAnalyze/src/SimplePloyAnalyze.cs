/*
 * Builds ranked tables of candidate option strategies (single legs, spreads, straddles, strangles,
 * butterflies and condor-style "eagles") from live quotes for one settlement month, and builds a
 * summary message for a user's own position. The constructor, ChangeGoods or ChangeMonth picks
 * that month's strikes from the catalogue table, orders a quote board for each strike and for a
 * futures key used as spot, and keeps them in htInfo with their order in htInfoKeys.
 * mClient_DataArrivalEvent replaces boards and tracks the spot price under locks on both
 * collections. GetPloyData pauses that handler and calls one builder, which snapshots the boards
 * under the same locks and prices each strike combination.
 */
using System;
using System.Collections;
using System.Data;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Stocks;
using DALREBEX.GALDELOR;
using GlobalVInfo = DALREBEX.GALDELOR.GlobalVInfo;

namespace Jalnotec.Analyze
{
	/// <summary>
	/// 簡單的選擇權組合線分析
	/// </summary>
	public class SimplePloyAnalyze
	{
		/// <summary>
		/// Each of the fourteen values has its own case in GetPloyData. Buy_Straddle and
		/// Buy_Strangle differ only in whether the put and the call share one strike; Sell_Straddle
		/// and Sell_Strangle differ the same way.
		/// </summary>
		public enum PloyKind{Buy_Call,Buy_Put,Sell_Call,Sell_Put,Buy_Straddle,Sell_Straddle,Buy_Strangle,Sell_Strangle,BullCallSpread,BullPutSpread,BearCallSpread,BearPutSpread,Butterfly_Spread,Eagle_Spread};
		/// <summary>
		/// Stored in each row's OrderKind cell and in the per-leg BuyOrSell arrays handed to
		/// PloyMessage.SetDivinationOptionMoney. It also chooses which bound getTargetPrice
		/// returns: Buy gives the upper expected price and Sell gives the lower one.
		/// </summary>
		public enum BuyOrSell{Buy,Sell};
		/// <summary>
		/// Written to each row's Trend cell. In multi-leg strategies the put-side row is usually
		/// marked Bear and the call-side row Bull, whatever the strategy's overall direction.
		/// </summary>
		public enum BullOrBear{Bull,Bear};

		#region public field

		/// <summary>
		/// 年化歷史波動率
		/// </summary>
		public double HVolatility;

		#endregion

		#region private field

		/// <summary>
		/// Source of the quote boards and the three connection events. Handlers are attached to it
		/// in the constructor, ChangeGoods and ChangeMonth, and Close removes them.
		/// </summary>
		private InformationTableClient mClient;
		/// <summary>
		/// Catalogue of futures and options rows. It is only read here, through DataTable.Select on
		/// CommodityID, Org_FutureName, SettlementY, SettlementM and options, whenever a series is
		/// chosen.
		/// </summary>
		private DataTable dtFutures;
		/// <summary>
		/// Maps each FutureKey id to its latest QuotationBoard. A value is null while OrderFuture
		/// has returned no board for that key. Every builder returns null as soon as it meets such
		/// an entry, so no table can be built until every subscribed board exists.
		/// </summary>
		private Hashtable htInfo;
		/// <summary>
		/// The same keys as htInfo, in subscription order, because Hashtable keeps no order. Index
		/// 0 is always the spot key. Every method that touches both collections locks this list's
		/// SyncRoot first and htInfo's second; new code must keep that order, or two threads could
		/// deadlock.
		/// </summary>
		private ArrayList htInfoKeys;
		/// <summary>
		/// Spot level that every probability, target price and margin call is priced from. It is 0
		/// until a price arrives. The data handler updates it, and so does AtTheMoney, which copies
		/// the spot board's fill price on each call.
		/// </summary>
		private float mSpotPrice=0;
		/// <summary>
		/// Key of the spot board inside htInfo. AtTheMoney reads it on every build to find the
		/// at-the-money strike.
		/// </summary>
		private string mSpotPriceKey;
		/// <summary>
		/// Supplies OptionMultiple, ProcedureFee and Tax for the current commodity. The constructor
		/// creates it for TXO, and GetFutureKind replaces it whenever the series changes.
		/// </summary>
		private OptionSetup optionSetup;
		/// <summary>
		/// Mean strike of every selected catalogue row. AtTheMoney returns it when there is no spot
		/// board or the spot has no fill yet. For example, rows at 8300, 8400 and 8500 give 8400.
		/// </summary>
		private float mAvgStrikePrice=0;
		/// <summary>
		/// Settlement year of the selected month. It is passed to every OptionAnalyzePoints
		/// constructor together with mNearMonth.
		/// </summary>
		private int mNearYear;
		/// <summary>
		/// Settlement month of the selected series, paired with mNearYear for each analyzer.
		/// </summary>
		private int mNearMonth;
		/// <summary>
		/// Days left until the last trading day of the selected month. It feeds getTargetPrice,
		/// GetCareDays, each message's RemainDays, and the theory-price horizon in GetTheoryPrice
		/// and GetForecastPrice.
		/// </summary>
		public float LastDays;
		/// <summary>
		/// Gate for the data handler: arrivals are ignored while it is false. GetPloyData clears it
		/// for the duration of a build, and a lost connection clears it until a reconnect succeeds.
		/// </summary>
		private bool mConnectFlag;
		/// <summary>
		/// Spacing between consecutive strikes, taken as rows[2] minus rows[1]. For example, 8400
		/// minus 8300 gives 100. Every combination loop steps by it, so a gap of zero would keep
		/// those float loops from advancing.
		/// </summary>
		private float mStrikePirceGap;
		/// <summary>
		/// Commodity id that marks a quote as the spot price in the data handler, together with
		/// option flag 'N'. It starts as FITX; ChangeGoods sets it to the chosen commodity's id.
		/// </summary>
		private string mFutureName;
		/// <summary>
		/// Cast to OptionSetup.Code and FutureMargin.Code throughout. GetFutureKind sets it to 0, 1
		/// or 2 for the three known option ids and to 3 for any other id.
		/// </summary>
		public int FutureKind=0; //0:台指選 1:電子 2:金融
		/// <summary>
		/// Source of the historical volatility. A new instance is built per series, keyed by the
		/// underlying's IndexCode for commodities other than TXO.
		/// </summary>
		private HistoricalVolatility hvObj;

		#endregion
		
		/// <summary>
		/// 建構子
		/// </summary>
		/// <param name="client">客戶端的行情資訊(InformationTableClient)</param>
		/// <param name="datatableOptions">各個所有期貨與選擇權的行情資訊(DataTable)</param>
		public SimplePloyAnalyze(InformationTableClient client,DataTable datatableOptions)
		{
			// The handler is enabled before anything is ordered, so the manual call at the end of
			// construction is processed.
			mConnectFlag=true;
			mClient=client;
			// 50 is only an initial capacity; both collections grow as strikes are added.
			htInfo=new Hashtable(50);
			htInfoKeys=new ArrayList(50);
			// A reference is kept rather than a copy, because ChangeGoods and ChangeMonth query
			// this same table again later.
			dtFutures=datatableOptions;
			// Defaults to the TXO setup, which matches FutureKind's initial value of 0.
			optionSetup=new OptionSetup(OptionSetup.Code.TXO);
			mFutureName="FITX";
			//台指現貨
			QuotationBoard qbSpotPrice;
			// The spot key comes from the application's near-month futures key. The literal key
			// below is used only when that global is null.
			FutureKey fKey=GlobalVInfo.MainApplication.TWCommodity_nearMonth;
			if(fKey==null)
				fKey=new FutureKey("TIM","FITX","N","9","3","0");
			// The board returned may be null. It is stored anyway, so builders return null until a
			// quote for this key replaces it.
			qbSpotPrice=mClient.OrderFuture(fKey);	
			string key=fKey.GetID();
			mSpotPriceKey=key;
			// Hashtable.Add throws on a duplicate key. The spot key is added first, so an option
			// key equal to it would throw in the loop below.
			htInfo.Add(key,qbSpotPrice);
			htInfoKeys.Add(key);
			// Only a nonzero fill price seeds the spot here; otherwise mSpotPrice stays 0 until
			// the handler or AtTheMoney sets it.
			if(qbSpotPrice!=null)
				if(qbSpotPrice.FillPrice!=0)
					mSpotPrice=qbSpotPrice.FillPrice;
			
			// Sorting by rank, then settlement year, month and strike, makes rows[0] the month
			// that is subscribed, and makes rows 1 and 2 neighbouring strikes for the gap
			// calculation.
			DataRow[] rows=dtFutures.Select("CommodityID = 'TXO'","rank,SettlementY , SettlementM , StrikePrice");
			// With fewer than three rows construction stops here. No options are subscribed, no
			// handlers are attached, and the gap, months and LastDays keep their default of zero.
			if(rows.Length<3) return;
			mStrikePirceGap=Convert.ToSingle(rows[2]["StrikePrice"])-Convert.ToSingle(rows[1]["StrikePrice"]);
			mNearYear=Convert.ToInt32(rows[0]["SettlementY"]);
			mNearMonth=Convert.ToInt32(rows[0]["SettlementM"]);
			LastTradeDate ltd = new LastTradeDate();
			// LastTradeDate turns the selected year and month into the days remaining before
			// expiry.
			LastDays=ltd.GetTaiwanFutureSpareDays(mNearYear,mNearMonth);
			// Year and month text are joined to compare months. For example, SettlementY "24" and
			// SettlementM "3" give "243", which only rows of that same settlement month produce.
			string mSettlementYM=rows[0]["SettlementY"].ToString()+rows[0]["SettlementM"].ToString();				
			for(int i=0;i<rows.Length;i++)
			{
				// The strike sum covers every selected row, including other months, so the
				// fallback at-the-money level is the average over the whole selection.
				mAvgStrikePrice+=Convert.ToSingle(rows[i]["StrikePrice"]);
				string aaa=rows[i]["SettlementY"].ToString()+rows[i]["SettlementM"].ToString();				
				// Only TXO rows of the first row's settlement month get a quote board and a key.
				if(rows[i]["CommodityID"].ToString()=="TXO" 
					&& mSettlementYM==aaa)
				{
					FutureKey fKeyOption=new FutureKey(rows[i]["ExchangeID"].ToString(),rows[i]["CommodityID"].ToString(),rows[i]["Options"].ToString(),rows[i]["SettlementY"].ToString(),rows[i]["SettlementM"].ToString(),rows[i]["StrikePrice"].ToString());
					// qbSpotPrice is reused here. After the loop it holds the last option board
					// ordered, not the spot board.
					qbSpotPrice=mClient.OrderFuture(fKeyOption);
					string key2=fKeyOption.GetID();
					htInfo.Add(key2,qbSpotPrice);
					htInfoKeys.Add(key2);
				}
			}
			// Resetting the flag lets DataArriveEvent fire again once every board in the new set
			// has arrived.
			DataArrivalFlag=false;
			// Dividing by the row count turns the sum into a mean; rows.Length is at least 3 here,
			// so there is no division by zero.
			mAvgStrikePrice/=rows.Length;

			hvObj=new HistoricalVolatility();
			// Volatility is read once here. Later builds reuse this value until ChangeGoods or
			// ChangeMonth reloads it.
			HVolatility=hvObj.GetTaiwanFutureHistoryVolatility;

			//加入事件
			mClient.FutureDataArrivalEvent+=new InformationTableClient.FutureDataArrivalHandler(mClient_DataArrivalEvent);
			// The three handlers are attached only after htInfo and htInfoKeys are fully
			// populated, so no arrival sees a half-built key list. Close detaches exactly these
			// three.
			mClient.FutureConnectSuccessEvent+=new InformationTableClient.FutureConnectSuccessHandler(mClient_ConnectSuccessEvent);
			mClient.FutureConnectLoseEvent+=new InformationTableClient.FutureConnectLoseHandler(mClient_ConnectLoseEvent);
			//送出資訊行情的索引 
			mClient.SendFutureKey();
			//執行一次事件
			if(qbSpotPrice!=null)
			{
				// The most recently ordered board is run through the handler once, so spot
				// tracking and the arrival flag update without waiting for the first pushed quote.
				mClient_DataArrivalEvent(InformationTableClient.DataTypes.Data,qbSpotPrice);
			}
		}
		/// <summary>
		/// Private, and it only delegates to Close.
		/// </summary>
		private void Dispose()
		{
			Close();
		}
		/// <summary>
		/// 刪除該類別訂立的事件
		/// </summary>
		public void Close()
		{
			// Removing with freshly built delegates works because delegates compare equal by
			// target object and method. The boards stay in htInfo, so QuotationBoards still
			// returns the last values after Close.
			mClient.FutureDataArrivalEvent-=new InformationTableClient.FutureDataArrivalHandler(mClient_DataArrivalEvent);
			mClient.FutureConnectSuccessEvent-=new InformationTableClient.FutureConnectSuccessHandler(mClient_ConnectSuccessEvent);
			mClient.FutureConnectLoseEvent-=new InformationTableClient.FutureConnectLoseHandler(mClient_ConnectLoseEvent);
		}

		/// <summary>
		/// Raised from the data handler for every stored quote, on the thread that delivered it,
		/// while both collection locks are held.
		/// </summary>
		public event OptionChangeHandler OptionChangeEvent;
		/// <summary>
		/// Raised once per subscription set, the first time the handler finds no null board left in
		/// htInfo. ChangeGoods and ChangeMonth re-arm it.
		/// </summary>
		public event DataArriveHandler DataArriveEvent;

		/// <summary>
		/// 目前台指現貨行情
		/// </summary>
		public float SpotPrice{get {return mSpotPrice;}}
		/// <summary>
		/// Returns the live Hashtable that the data handler writes to. Readers that must not see it
		/// change mid-scan should lock its SyncRoot, as the builders do.
		/// </summary>
		public Hashtable QuotationBoards{get{return htInfo;}}
		/// <summary>
		/// Live ordered key list; index 0 is the spot key.
		/// </summary>
		public ArrayList QuotationBoardKeys{get{return htInfoKeys;}}
		#region private method

		/// <summary>
		/// 建立DataTable用來存篩選出來的選擇權組合線之Source表格
		/// </summary>
		/// <param name="table">輸入的DataTable</param>
		/// <returns>回傳的DataTable</returns>
		public DataTable CreateSourceSiftPloy(DataTable table)
		{
			
			// Adds the fifteen columns every builder fills, to a table that has none of them yet.
			// Adding them twice to the same table throws, so each builder passes a fresh
			// DataTable.
			table.Columns.Add("CheckBox",System.Type.GetType("System.Boolean"));
			table.Columns.Add("NameList",System.Type.GetType("System.Int32"));
			table.Columns.Add("Name",System.Type.GetType("System.String"));
			table.Columns.Add("PreposePrice",System.Type.GetType("System.Single"));
			table.Columns.Add("TargetPrice",System.Type.GetType("System.String"));
			table.Columns.Add("Cost",System.Type.GetType("System.Int32"));
			table.Columns.Add("Lot",System.Type.GetType("System.Int32"));
			table.Columns.Add("Probability",System.Type.GetType("System.Double"));
			table.Columns.Add("Multiple",System.Type.GetType("System.Single"));
			table.Columns.Add("OrderKind",System.Type.GetType("System.Int32"));
			table.Columns.Add("Breakeven",System.Type.GetType("System.Int32"));
			table.Columns.Add("Trend",System.Type.GetType("System.Int32"));
			// Memo holds the PloyMessage, set only on the first row of each combination. Analyzer
			// holds that row's OptionAnalyzePoints, and QuotationBoard holds the board for the
			// row's own leg.
			table.Columns.Add("Memo",System.Type.GetType("System.Object"));
			table.Columns.Add("Analyzer",System.Type.GetType("System.Object"));
			table.Columns.Add("QuotationBoard",System.Type.GetType("System.Object"));
			// The same table is returned for chaining; the builders ignore the return value and
			// keep their own reference.
			return table;
		}

		#endregion

		#region public method
		/// <summary>
		/// 由組合方式來決定要哪種組合線
		/// </summary>
		/// <param name="pkind"></param>
		/// <returns></returns>
		public DataTable GetPloyData(PloyKind pkind)
		{
			// Clearing the flag makes the handler drop quotes while a table is built, so boards
			// cannot change under the snapshot. Quotes that arrive meanwhile are not queued.
			mConnectFlag=false;
			DataTable dt=null;
			// Each builder returns a fresh table, or null when it meets a missing board.
			switch(pkind)
			{
				case PloyKind.Buy_Call:
					dt=BuyCall();
					break;
				case PloyKind.Buy_Put:
					dt=BuyPut();					
					break;
				case PloyKind.Sell_Call:
					dt=SellCall();					
					break;
				case PloyKind.Sell_Put:
					dt=SellPut();					
					break;
				case PloyKind.Buy_Straddle:
					dt=BuyStraddle();
					break;
				case PloyKind.Sell_Straddle:
					dt=SellStraddle();
					break;
				case PloyKind.BullCallSpread:
					dt=BullCallSpread();
					break;
				case PloyKind.BullPutSpread:
					dt=BullPutSpread();
					break;
				case PloyKind.BearCallSpread:
					dt=BearCallSpread();
					break;
				case PloyKind.BearPutSpread:
					dt=BearPutSpread();
					break;
				case PloyKind.Buy_Strangle:
					dt=BuyStrangles();
					break;
				case PloyKind.Sell_Strangle:
					dt=SellStrangles();
					break;
				case PloyKind.Butterfly_Spread:
					dt=ButterflySpread();
					break;
				case PloyKind.Eagle_Spread:
					dt=EagleSpread();
					break;
			}//end switch
			// Re-enables live updates once the builder returns normally.
			mConnectFlag=true;
			return dt;
		}

		#endregion

		#region Private method
		/// <summary>
		/// Lists one-leg long calls at or above the money. Each row is priced against the upper
		/// expected price over the remaining days and kept only if it can profit there.
		/// </summary>
		private DataTable BuyCall()
		{
			// The at-the-money level is the spot rounded down to whole hundreds, or the average
			// strike when there is no spot fill.
			float txoATM=AtTheMoney();
			int NameCount=1;

			DataTable dtSourceSiftPloy = new DataTable();
			CreateSourceSiftPloy(dtSourceSiftPloy);
			QuotationBoard qb = null;
			
			// Both locks are held for the whole scan, so every row uses boards from one consistent
			// moment.
			lock(htInfoKeys.SyncRoot)
			{
				lock(htInfo.SyncRoot)
				{
					foreach(string key in htInfoKeys)
					{
						qb=(QuotationBoard)htInfo[key];
						// Any null board, even for an unrelated strike, makes the whole method
						// return null instead of a table.
						if(qb==null) return null;
						// Only call boards ('C') at or above the at-the-money strike are
						// candidates.
						if(qb.fKey.bOption=='C' && qb.StrikePrice>=txoATM)
						{
							// A board needs a fill or reference price of at least one point;
							// unpriced strikes are skipped.
							if(qb.FillPrice>=1 || qb.ReferPrice>=1)
							{					
								// Each candidate gets its own analyzer, processed at its strike
								// and stored in the row, so the row keeps that strike's Greeks.
								OptionAnalyzePoints opAnalyzePoints = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
								opAnalyzePoints.Process(mSpotPrice,qb.StrikePrice);
								DataRow dr=dtSourceSiftPloy.NewRow();
								// NameCount rises only when a row is accepted, so the first
								// accepted row is the one pre-ticked.
								dr["CheckBox"]=CheckNumberOneRow(NameCount);
								dr["NameList"]=NameCount;
								dr["Name"]=InputName(BuyOrSell.Buy,qb);
								// The target is getTargetPrice's upper bound. For example, spot
								// 8000, volatility 0.25 and 16 days give about 8516.
								float forecastPoints = getTargetPrice((int)SpotPrice,LastDays,BuyOrSell.Buy);
								dr["TargetPrice"]=forecastPoints.ToString("F0")+"以上";
						
								// Without a fill, the reference price stands in for the displayed
								// price, the cost and the breakeven.
								if(qb.FillPrice==0)
								{
									dr["PreposePrice"]=qb.ReferPrice;
									dr["Cost"]=qb.ReferPrice*optionSetup.OptionMultiple;
									// A long call breaks even at strike plus premium. For example,
									// strike 8500 with premium 120 gives 8620.
									dr["Breakeven"]=(int)(qb.StrikePrice+qb.ReferPrice);
								}
								else
								{
									dr["PreposePrice"]=qb.FillPrice;
									dr["Cost"]=qb.FillPrice*optionSetup.OptionMultiple;
									dr["Breakeven"]=(int)(qb.StrikePrice+qb.FillPrice);
								}
							
								dr["Lot"]=1;
								// Probability comes from the analyzer for the spot finishing
								// beyond the upper target.
								dr["Probability"]=opAnalyzePoints.GetCallWinProbability(mSpotPrice,forecastPoints);
								// Multiple is the payoff at the target over the cost. For example,
								// target 8800, strike 8500, fill 120 and a multiplier of 50 give
								// (180×50)/6000 = 1.5. It uses the fill price even when Cost came
								// from the reference price.
								dr["Multiple"]=((forecastPoints-qb.StrikePrice-qb.FillPrice)*optionSetup.OptionMultiple/Convert.ToSingle(dr["Cost"]));
								dr["OrderKind"]=BuyOrSell.Buy;
								dr["Trend"]=BullOrBear.Bull;
								dr["QuotationBoard"]=qb;
								dr["Analyzer"]=opAnalyzePoints;

								QuotationBoard[] qba=new QuotationBoard[1];
								qba[0]=qb;
								PloyMessage msg=new PloyMessage((OptionSetup.Code)FutureKind);
								msg.qBoard=qba;
								msg.SpotPrice=SpotPrice;
								// Royalty is negative for premium paid and positive for premium
								// received; every builder keeps this sign convention.
								msg.Royalty=-Convert.ToInt32(dr["Cost"]);
								msg.Royalty1=qb.FillPrice;
								msg.Margin=0;
								msg.ProcedureFee=optionSetup.ProcedureFee;
								// The tax is fill × multiplier × tax rate, truncated to whole
								// money units. The closing-tax field uses the same figure.
								msg.FutureTax=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
								msg.ExcercisePrice1=forecastPoints;
								msg.CoverProcedureTax1=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
								msg.SetLossDescribe(Convert.ToSingle(dr["Breakeven"]),0,PloyMessage.StateDescribe.Down);
								msg.LossProbability=1-Convert.ToSingle(dr["Probability"]);
								msg.MaxLossPrice=Convert.ToInt32(dr["Cost"]);
								msg.ExceptRateOfReturn=Convert.ToSingle(dr["Multiple"]);
								// int.MaxValue marks an unbounded maximum gain.
								msg.MaxWinPrice=int.MaxValue;
								msg.CoverPrice1=forecastPoints;
								msg.ProfitToRisk1=Convert.ToSingle(dr["Multiple"]);
								msg.ExceptHighPrice=forecastPoints;
								msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
								msg.HistoryVolatility=HVolatility;
								msg.RemainDays=(int)LastDays;
								double[] TheoryFluctuation = new double[1];
								BuyOrSell[] bsarrys = new BuyOrSell[1];
								// Forecasts look at most three days ahead; see GetCareDays.
								int days= GetCareDays();
								// Projects the option's value over the care window from the
								// current spot.
								TheoryFluctuation[0]=opAnalyzePoints.GetForecastPrice(SpotPrice,SpotPrice,qb.StrikePrice,qb.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
								bsarrys[0]=BuyOrSell.Buy;
								QuotationBoard[] qba2=new QuotationBoard[1];
								qba2[0]=qb;						
								// The last argument is the days still left after the care window.
								// For example, LastDays 10 and days 3 give 7.
								msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
								dr["Memo"]=msg;

								// A row is kept only if its probability exceeds 1%, its strike is
								// below the target and its payoff multiple is positive.
								if(Convert.ToSingle(dr["Probability"])>0.01f && qb.StrikePrice<forecastPoints && Convert.ToSingle(dr["Multiple"])>0)
								{
									dtSourceSiftPloy.Rows.Add(dr);
									NameCount++;
								}
							}
						}
					}
				}
			}
			return dtSourceSiftPloy;
		}

		/// <summary>
		/// Lists short puts at or above the money. Each row's cost is the exchange margin, not the
		/// premium.
		/// </summary>
		private DataTable SellPut()
		{
			float txoATM=AtTheMoney();
			int NameCount=1;

			DataTable dtSourceSiftPloy = new DataTable();
			CreateSourceSiftPloy(dtSourceSiftPloy);
			QuotationBoard qb;			
			// The margin rules are chosen by FutureKind, so they follow the series selected by
			// ChangeGoods or ChangeMonth.
			FutureMargin margin = new FutureMargin((FutureMargin.Code)FutureKind);
			lock(htInfoKeys.SyncRoot)
			{
				lock(htInfo.SyncRoot)
				{
					for(int i=0;i<htInfoKeys.Count;i++)
					{
						qb=(QuotationBoard)htInfo[htInfoKeys[i].ToString()];
						if(qb==null) return null;
						// Only put boards ('P') at or above the at-the-money strike are
						// candidates.
						if(qb.fKey.bOption=='P' && qb.StrikePrice>=txoATM)
						{
							if(qb.FillPrice>=1 || qb.ReferPrice>=1)
							{					
								OptionAnalyzePoints opAnalyzePoints = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
								opAnalyzePoints.Process(mSpotPrice,qb.StrikePrice);
								DataRow dr=dtSourceSiftPloy.NewRow();
								dr["CheckBox"]=CheckNumberOneRow(NameCount);
								dr["NameList"]=NameCount;
								dr["Name"]=InputName(BuyOrSell.Sell,qb);
								// The target text reads "strike or above", which is where the
								// short put keeps its premium.
								dr["TargetPrice"]=qb.StrikePrice.ToString("F0")+"以上";
								if(qb.FillPrice==0)
								{
									// Cost is the margin that GetSellPutMargin computes from spot,
									// strike and premium.
									dr["Cost"]=margin.GetSellPutMargin(SpotPrice,qb.StrikePrice,qb.ReferPrice);
									dr["PreposePrice"]=qb.ReferPrice;
									// A short put breaks even at strike minus premium. For
									// example, 8400 minus 90 gives 8310.
									dr["Breakeven"]=(int)(qb.StrikePrice-qb.ReferPrice);
								}
								else
								{
									dr["Cost"]=margin.GetSellPutMargin(SpotPrice,qb.StrikePrice,qb.FillPrice);
									dr["PreposePrice"]=qb.FillPrice;
									dr["Breakeven"]=(int)(qb.StrikePrice-qb.FillPrice);
								}
								dr["Lot"]=1;
								dr["Probability"]=opAnalyzePoints.GetCallWinProbability(mSpotPrice,qb.StrikePrice);						
								// Multiple is strike divided by margin. For example, 8400 over a
								// margin of 42000 gives 0.2.
								dr["Multiple"]=(qb.StrikePrice/Convert.ToSingle(dr["Cost"]));
								dr["QuotationBoard"]=qb;
								dr["OrderKind"]=BuyOrSell.Sell;
								dr["Trend"]=BullOrBear.Bull;
								dr["Analyzer"]=opAnalyzePoints;

								QuotationBoard[] qba=new QuotationBoard[1];
								qba[0]=qb;
								PloyMessage msg = new PloyMessage((OptionSetup.Code)FutureKind);
								msg.qBoard=qba;
								msg.SpotPrice=SpotPrice;
								// Premium received is positive, truncated to whole money units.
								msg.Royalty=(int)(qb.FillPrice*optionSetup.OptionMultiple);
								msg.Royalty1=qb.FillPrice;
								msg.Margin=(int)dr["Cost"];
								msg.ProcedureFee=optionSetup.ProcedureFee;
								msg.FutureTax=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
								msg.ExcercisePrice1=qb.StrikePrice;
								msg.CoverProcedureTax1=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
								msg.SetLossDescribe(Convert.ToSingle(dr["Breakeven"]),0,PloyMessage.StateDescribe.Down);
								msg.LossProbability=1-Convert.ToSingle(dr["Probability"]);
								// int.MaxValue marks an unbounded maximum loss.
								msg.MaxLossPrice=int.MaxValue;
								msg.ExceptRateOfReturn=Convert.ToSingle(dr["Multiple"]);
								// The most a short option can gain is the premium collected.
								msg.MaxWinPrice=msg.Royalty;
								msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
								msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
								msg.CoverPrice1=qb.StrikePrice;
								// Premium in points over the distance from strike to the upper
								// expected price. This is float division, so equal values give
								// infinity rather than an exception.
								msg.ProfitToRisk1=qb.FillPrice/(msg.ExceptHighPrice-qb.StrikePrice);
								msg.HistoryVolatility=HVolatility;
								msg.RemainDays=(int)LastDays;
								int days=GetCareDays();
								double[] TheoryFluctuation = new double[1];
								BuyOrSell[] bsarrys = new BuyOrSell[1];
								TheoryFluctuation[0]=opAnalyzePoints.GetForecastPrice(
									SpotPrice,
									SpotPrice,
									qb.StrikePrice,
									qb.FillPrice,
									0, //計算波動點數
									days,
									OptionAnalyzePoints.CallOrPut.Put);
								bsarrys[0]=BuyOrSell.Sell;
								QuotationBoard[] qba2=new QuotationBoard[1];
								qba2[0]=qb;						
								msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
								dr["Memo"]=msg;
							
								// A row is kept if its probability exceeds 1% and its multiple is
								// positive.
								if(Convert.ToSingle(dr["Probability"])>0.01f && Convert.ToSingle(dr["Multiple"])>0)
								{
									dtSourceSiftPloy.Rows.Add(dr);
									NameCount++;
								}
							}
						}
					}
				}
			}
			return dtSourceSiftPloy;
		}

		/// <summary>
		/// Enumerates bull call spreads: long the lower call, short a higher call. Both are taken
		/// from a five-strike window starting one gap below the money. Each accepted pair adds two
		/// rows, and pairs are ranked by probability at the end.
		/// </summary>
		private DataTable BullCallSpread()
		{	
			// The window starts one gap below the money and ends three gaps above. For example,
			// at-the-money 8400 with gap 100 gives 8300 through 8700.
			float txoATM=AtTheMoney() - mStrikePirceGap;
			float lessStrikePrice=txoATM+4*mStrikePirceGap;
			OptionAnalyzePoints opPoints = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
			DataTable dtSourceSiftPloy = new DataTable();
			CreateSourceSiftPloy(dtSourceSiftPloy);
			QuotationBoard qb=null;
			// A scratch map from strike text to call board, filled under the locks so the pairing
			// loops run without holding them.
			Hashtable mtmp = new Hashtable(htInfoKeys.Count);
			lock(htInfoKeys.SyncRoot)
			{
				lock(htInfo.SyncRoot)
				{
					for(int i=0;i<htInfoKeys.Count;i++)
					{
						qb=(QuotationBoard)htInfo[htInfoKeys[i].ToString()];
						if(qb == null) return null;
						if(qb.StrikePrice>=txoATM && qb.StrikePrice<=lessStrikePrice
							&& qb.fKey.bOption=='C')
						{
							// Keys use whole-number "F0" text. Add throws on a duplicate, so the
							// window must hold one call board per strike.
							mtmp.Add(qb.StrikePrice.ToString("F0"),qb);
						}
					}
				}
			}

			// Lookups use float.ToString, which matches the "F0" keys only while strikes and the
			// gap are whole numbers. A missing lower strike ends the whole search.
			for(float st1=txoATM;st1<lessStrikePrice;st1+=mStrikePirceGap)
			{
				QuotationBoard st1QB=(QuotationBoard)mtmp[st1.ToString()];
				if(st1QB==null) break;
				for(float st2=st1+mStrikePirceGap;st2<=lessStrikePrice;st2+=mStrikePirceGap)
				{
					qb=(QuotationBoard)mtmp[st2.ToString()];
					// A missing upper strike makes the whole method return null.
					if(qb==null) return null;
					//加入買進,賣出的DataRow
					DataRow drBuy=dtSourceSiftPloy.NewRow();
					DataRow drSell=dtSourceSiftPloy.NewRow();
					OptionAnalyzePoints opAnalyzePointsSell = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opAnalyzePointsSell.Process(mSpotPrice,qb.StrikePrice);
					OptionAnalyzePoints opAnalyzePointsBuy = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opAnalyzePointsBuy.Process(mSpotPrice,st1QB.StrikePrice);
					// The lower strike is the long leg and the upper strike the short leg.
					PloyInfo info = GetBullCallSpreadInfo(1,st1QB.StrikePrice,st1QB.FillPrice,qb.StrikePrice,qb.FillPrice);
					int MaxProfit=info.MaxProfit;
					// Pairs whose net cost uses up the full strike width earn nothing and are
					// skipped.
					if(MaxProfit>0)
					{
						drBuy["CheckBox"]=false;
						drBuy["Name"]=InputName(BuyOrSell.Buy,st1QB);
						drBuy["TargetPrice"]=qb.StrikePrice.ToString("F0")+"以上";			
						
						if(st1QB.FillPrice<= 0)
						{
							// Cost is the net debit times the multiplier. For example, 150 minus
							// 60 at a multiplier of 50 gives 4500.
							drBuy["Cost"]=(st1QB.ReferPrice-qb.ReferPrice)*optionSetup.OptionMultiple;
							drBuy["PreposePrice"]=st1QB.ReferPrice;
						}
						else
						{
							drBuy["Cost"]=(st1QB.FillPrice-qb.FillPrice)*optionSetup.OptionMultiple;
							drBuy["PreposePrice"]=st1QB.FillPrice;
						}

						drBuy["Lot"]=1;
						drBuy["Probability"]=opPoints.GetCallWinProbability(mSpotPrice,qb.StrikePrice);
						// Multiple is maximum profit over cost. For example, 5500 over 4500 is
						// about 1.22.
						drBuy["Multiple"]=(MaxProfit/Convert.ToSingle(drBuy["Cost"]));
						drBuy["QuotationBoard"]=st1QB;
						drBuy["Breakeven"]=info.BreakEven;
						drBuy["Trend"]=BullOrBear.Bull;
						drBuy["OrderKind"]=BuyOrSell.Buy;
						drBuy["Analyzer"]=opAnalyzePointsSell;

						drSell["CheckBox"]=false;
						drSell["Name"]=InputName(BuyOrSell.Sell,qb);
						// The short leg's row copies the shared figures so both rows sort
						// together.
						drSell["TargetPrice"]=drBuy["TargetPrice"];			
						drSell["Cost"]=drBuy["Cost"];
						if(qb.FillPrice<= 0)
						{							
							drSell["PreposePrice"]=qb.ReferPrice;
						}
						else
						{							
							drSell["PreposePrice"]=qb.FillPrice;
						}
						drSell["Lot"]=1;						
						drSell["Probability"]=drBuy["Probability"];
						drSell["Multiple"]=drBuy["Multiple"];
						drSell["QuotationBoard"]=qb;
						drSell["Breakeven"]=info.BreakEven;
						drSell["Trend"]=BullOrBear.Bull;
						drSell["OrderKind"]=BuyOrSell.Sell;
						drSell["Analyzer"]=opAnalyzePointsBuy;

						QuotationBoard[] qba=new QuotationBoard[2];
						qba[0]=st1QB;
						qba[1]=qb;
						PloyMessage msg = new PloyMessage((OptionSetup.Code)FutureKind);
						msg.qBoard=qba;
						msg.SpotPrice=SpotPrice;
						// Royalty holds the spread's maximum profit here, not a premium.
						msg.Royalty=MaxProfit;
						msg.Royalty1=qb.FillPrice;
						msg.Margin=0;
						// Two legs mean two handling fees.
						msg.ProcedureFee=optionSetup.ProcedureFee*2;
						msg.FutureTax=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(st1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
						msg.ExcercisePrice1=qb.StrikePrice;
						msg.CoverProcedureTax1=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(st1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
						msg.SetLossDescribe(Convert.ToSingle(drBuy["Breakeven"]),0,PloyMessage.StateDescribe.Down);
						msg.LossProbability=1-Convert.ToSingle(drBuy["Probability"]);
						msg.MaxLossPrice=(int)drBuy["Cost"];
						msg.ExceptRateOfReturn=Convert.ToSingle(drBuy["Multiple"]);
						msg.MaxWinPrice=msg.Royalty;
						msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
						msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
						msg.CoverPrice1=qb.StrikePrice;
						msg.ProfitToRisk1=msg.ExceptRateOfReturn;
						msg.HistoryVolatility=HVolatility;
						msg.RemainDays=(int)LastDays;
						
						double[] TheoryFluctuation = new double[2];
						int days=GetCareDays();
						TheoryFluctuation[0]=opAnalyzePointsSell.GetForecastPrice(SpotPrice,SpotPrice,st1QB.StrikePrice,st1QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
						TheoryFluctuation[1]=opAnalyzePointsBuy.GetForecastPrice(SpotPrice,SpotPrice,qb.StrikePrice,qb.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
						BuyOrSell[] bsarrys = new BuyOrSell[2];
						bsarrys[0]=BuyOrSell.Buy;
						bsarrys[1]=BuyOrSell.Sell;
						QuotationBoard[] qba2=new QuotationBoard[2];
						qba2[0]=st1QB;
						qba2[1]=qb;
						msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
						// Only the long leg's row carries the message; consumers read it from the
						// first row of a pair.
						drBuy["Memo"]=msg;

						// Both rows are added together or not at all, so the table always holds an
						// even number of rows.
						if(Convert.ToSingle(drBuy["Probability"])>0.01f && Convert.ToSingle(drBuy["Multiple"])>0)
						{
							dtSourceSiftPloy.Rows.Add(drBuy);
							dtSourceSiftPloy.Rows.Add(drSell);
						}
					}
				}
			}

			// Sorting by probability descending lists the best pairs first. The table's own row
			// order is unchanged, so the rank is written into NameList and the top pair is ticked.
			// It relies on a pair's two rows staying adjacent after sorting.
			DataRow[] rows1 = dtSourceSiftPloy.Select("","Probability DESC,NameList");
			for(int i=0;i<rows1.Length;i=i+2)
			{
				if(i==0) 
				{
					// The highest-probability pair is ticked; other CheckBox values are left as
					// they are.
					rows1[i]["CheckBox"] = true;
					rows1[i+1]["CheckBox"] = true;
				}
				// A rank is written per pair. For example, six sorted rows get 1,1,2,2,3,3.
				rows1[i]["NameList"]=(i/2)+1;
				rows1[i+1]["NameList"]=rows1[i]["NameList"];
			}
			return dtSourceSiftPloy;
		}

		/// <summary>
		/// Enumerates bull put spreads: long the lower put, short a higher put, over the same
		/// five-strike window as the call version. Each pair's cost is the spread margin.
		/// </summary>
		private DataTable BullPutSpread()
		{
			// Same window as the bull call spread: from one gap below the money to three gaps
			// above.
			float txoATM=AtTheMoney() - mStrikePirceGap;
			float lessStrikePrice=txoATM+4*mStrikePirceGap;
			OptionAnalyzePoints opPoints = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
			DataTable dtSourceSiftPloy = new DataTable();
			CreateSourceSiftPloy(dtSourceSiftPloy);
			QuotationBoard qb=null;
			Hashtable mtmp = new Hashtable(htInfoKeys.Count);
			lock(htInfoKeys.SyncRoot)
			{
				lock(htInfo.SyncRoot)
				{
					for(int i=0;i<htInfoKeys.Count;i++)
					{
						qb=(QuotationBoard)htInfo[htInfoKeys[i].ToString()];
						if(qb == null) return null;
						if(qb.StrikePrice>=txoATM && qb.StrikePrice<=lessStrikePrice
							&& qb.fKey.bOption=='P')
						{
							mtmp.Add(qb.StrikePrice.ToString("F0"),qb);
						}
					}
				}
			}

			FutureMargin fmargin = new FutureMargin((FutureMargin.Code)FutureKind);
			for(float st1=txoATM;st1<lessStrikePrice;st1+=mStrikePirceGap)
			{
				QuotationBoard st1QB=(QuotationBoard)mtmp[st1.ToString()];
				if(st1QB==null) break;
				for(float st2=st1+mStrikePirceGap;st2<=lessStrikePrice;st2+=mStrikePirceGap)
				{
					qb=(QuotationBoard)mtmp[st2.ToString()];
					// A missing upper strike ends the inner loop for this lower strike only.
					if(qb==null) break;
					//加入買進,賣出的DataRow
					DataRow drBuy=dtSourceSiftPloy.NewRow();
					DataRow drSell=dtSourceSiftPloy.NewRow();
					// Example: long 8300 put at 40, short 8500 put at 110, multiplier 50. This
					// gives maximum profit 3500, maximum loss −6500 and breakeven 8430.
					PloyInfo info = GetBullPutSpreadInfo(1,st1QB.StrikePrice,st1QB.FillPrice,qb.StrikePrice,qb.FillPrice);
					int MaxProfit=info.MaxProfit;
					if(MaxProfit>0)
					{
						// Analyzers are built only for pairs that can profit.
						OptionAnalyzePoints opAnalyzePointsSell = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
						opAnalyzePointsSell.Process(mSpotPrice,qb.StrikePrice);
						OptionAnalyzePoints opAnalyzePointsBuy = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
						opAnalyzePointsBuy.Process(mSpotPrice,st1QB.StrikePrice);
						drBuy["CheckBox"]=false;
						drBuy["Name"]=InputName(BuyOrSell.Buy,st1QB);
						drBuy["TargetPrice"]=qb.StrikePrice.ToString("F0")+"以上";						
						// Cost is the spread margin for the two strikes, rounded to an integer.
						drBuy["Cost"]=Convert.ToInt32(fmargin.GetSpreadMargin(SpotPrice,st1QB.StrikePrice,qb.StrikePrice));
						if(st1QB.FillPrice<= 0)
						{
							drBuy["PreposePrice"]=st1QB.ReferPrice;
						}
						else
						{
							drBuy["PreposePrice"]=st1QB.FillPrice;
						}
						drBuy["Lot"]=1;
						drBuy["Probability"]=opPoints.GetCallWinProbability(mSpotPrice,qb.StrikePrice);
						drBuy["Multiple"]=(MaxProfit/Convert.ToSingle(drBuy["Cost"]));
						drBuy["QuotationBoard"]=st1QB;
						drBuy["OrderKind"]=BuyOrSell.Buy;
						drBuy["Breakeven"]=info.BreakEven;
						drBuy["Trend"]=BullOrBear.Bull;
						drBuy["Analyzer"]=opAnalyzePointsSell;

						drSell["CheckBox"]=false;
						drSell["Name"]=InputName(BuyOrSell.Sell,qb);
						drSell["TargetPrice"]=drBuy["TargetPrice"];
						drSell["Cost"]=drBuy["Cost"];
						if(qb.FillPrice<= 0)
						{							
							drSell["PreposePrice"]=qb.ReferPrice;
						}
						else
						{
							drSell["PreposePrice"]=qb.FillPrice;
						}
						drSell["Lot"]=1;						
						drSell["Probability"]=drBuy["Probability"];
						drSell["Multiple"]=drBuy["Multiple"];
						drSell["QuotationBoard"]=qb;	
						drSell["OrderKind"]=BuyOrSell.Sell;
						drSell["Breakeven"]=info.BreakEven;
						drSell["Trend"]=BullOrBear.Bull;
						drSell["Analyzer"]=opAnalyzePointsBuy;

						QuotationBoard[] qba=new QuotationBoard[2];
						qba[0]=qb;
						qba[1]=st1QB;
						PloyMessage msg = new PloyMessage((OptionSetup.Code)FutureKind);
						msg.qBoard=qba;
						msg.SpotPrice=SpotPrice;
						msg.Royalty=MaxProfit;
						msg.Royalty1=qb.FillPrice;
						// Margin matches the row's cost.
						msg.Margin=(int)drBuy["Cost"];
						msg.ProcedureFee=optionSetup.ProcedureFee*2;
						msg.FutureTax=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(st1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
						msg.ExcercisePrice1=qb.StrikePrice;
						msg.CoverProcedureTax1=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(st1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
						msg.SetLossDescribe(Convert.ToSingle(drBuy["Breakeven"]),0,PloyMessage.StateDescribe.Down);
						msg.LossProbability=1-Convert.ToSingle(drBuy["Probability"]);
						// The loss is stored as a positive amount.
						msg.MaxLossPrice=Math.Abs(info.MaxLoss);
						msg.ExceptRateOfReturn=Convert.ToSingle(drBuy["Multiple"]);
						msg.MaxWinPrice=msg.Royalty;
						msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
						msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
						msg.CoverPrice1=qb.StrikePrice;
						// Ratio of maximum profit to maximum loss. In the example, 3500 over 6500
						// is about 0.54.
						msg.ProfitToRisk1=Math.Abs((float)info.MaxProfit/(float)info.MaxLoss);
						msg.HistoryVolatility=HVolatility;
						msg.RemainDays=(int)LastDays;
						double[] TheoryFluctuation = new double[2];
						int days=GetCareDays();
						TheoryFluctuation[0]=opAnalyzePointsSell.GetForecastPrice(SpotPrice,SpotPrice,qb.StrikePrice,qb.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
						TheoryFluctuation[1]=opAnalyzePointsBuy.GetForecastPrice(SpotPrice,SpotPrice,st1QB.StrikePrice,st1QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
						BuyOrSell[] bsarrys = new BuyOrSell[2];
						bsarrys[0]=BuyOrSell.Sell;
						bsarrys[1]=BuyOrSell.Buy;
						QuotationBoard[] qba2=new QuotationBoard[2];
						qba2[0]=qb;
						qba2[1]=st1QB;
						msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
						drBuy["Memo"]=msg;

						if(Convert.ToSingle(drBuy["Probability"])>0.01f && Convert.ToSingle(drBuy["Multiple"])>0)
						{
							dtSourceSiftPloy.Rows.Add(drBuy);
							dtSourceSiftPloy.Rows.Add(drSell);
						}
					}
				}
			}
			DataRow[] rows1 = dtSourceSiftPloy.Select("","Probability DESC,NameList");
			for(int i=0;i<rows1.Length;i=i+2)
			{
				if(i==0) 
				{
					rows1[i]["CheckBox"] = true;
					rows1[i+1]["CheckBox"] = true;
				}
				rows1[i]["NameList"]=(i/2)+1;
				rows1[i+1]["NameList"]=rows1[i]["NameList"];
			}

			return dtSourceSiftPloy;
		}

		/// <summary>
		/// Lists one-leg long puts at or below one gap above the money. Each row is priced against
		/// the lower expected price.
		/// </summary>
		private DataTable BuyPut()
		{		
			// Puts up to one gap above the money are included, so a strike just above the spot
			// still appears.
			float txoATM=AtTheMoney()+mStrikePirceGap;
			int NameCount=1;

			DataTable dtSourceSiftPloy = new DataTable();
			CreateSourceSiftPloy(dtSourceSiftPloy);
			QuotationBoard qb = null;
		
			lock(htInfoKeys.SyncRoot)
			{
				lock(htInfo.SyncRoot)
				{
					// Keys are walked from last to first, the reverse of subscription order, and
					// NameCount follows that reversed order.
					for(int i=htInfoKeys.Count-1;i>=0;i--)
					{
						qb=(QuotationBoard)htInfo[htInfoKeys[i].ToString()];
						if(qb==null) return null;
						if(qb.fKey.bOption=='P' && qb.StrikePrice<=txoATM)
						{
							if(qb.FillPrice>=1 || qb.ReferPrice>=1)
							{					
								OptionAnalyzePoints opAnalyzePoints = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
								opAnalyzePoints.Process(mSpotPrice,qb.StrikePrice);
								DataRow dr=dtSourceSiftPloy.NewRow();
								dr["CheckBox"]=CheckNumberOneRow(NameCount);
								dr["NameList"]=NameCount;
								dr["Name"]=InputName(BuyOrSell.Buy,qb);
								// The target is getTargetPrice's lower bound over the remaining
								// days.
								float forecastPoints = getTargetPrice((int)SpotPrice,LastDays,BuyOrSell.Sell);
								// The target text reads "this level or below".
								dr["TargetPrice"]=forecastPoints.ToString("F0")+"以下";
								if(qb.FillPrice==0)
								{
									dr["Cost"]=qb.ReferPrice*optionSetup.OptionMultiple;
									dr["PreposePrice"]=qb.ReferPrice;
									// A long put breaks even at strike minus premium. For example,
									// 8400 minus 100 gives 8300.
									dr["Breakeven"]=(int)(qb.StrikePrice-qb.ReferPrice);
								}
								else
								{
									dr["Cost"]=qb.FillPrice*optionSetup.OptionMultiple;
									dr["PreposePrice"]=qb.FillPrice;
									dr["Breakeven"]=(int)(qb.StrikePrice-qb.FillPrice);
								}
								dr["Lot"]=1;
								// Probability of the spot finishing below the lower target.
								dr["Probability"]=opAnalyzePoints.GetPutWinProbability(mSpotPrice,forecastPoints);
								// Payoff at the target over the cost. For example, strike 8400,
								// target 7900, multiplier 50 and cost 5000 give (500×50)/5000 = 5.
								dr["Multiple"]=((qb.StrikePrice-forecastPoints)*optionSetup.OptionMultiple/Convert.ToSingle(dr["Cost"]));
								dr["QuotationBoard"]=qb;
								dr["OrderKind"]=BuyOrSell.Buy;
								dr["Trend"]=BullOrBear.Bear;
								dr["Analyzer"]=opAnalyzePoints;


								QuotationBoard[] qba=new QuotationBoard[1];
								qba[0]=qb;
								PloyMessage msg = new PloyMessage((OptionSetup.Code)FutureKind);
								msg.qBoard=qba;
								msg.SpotPrice=SpotPrice;
								msg.Royalty=-Convert.ToInt32(dr["Cost"]);
								msg.Royalty1=qb.FillPrice;
								msg.Margin=0;
								msg.ProcedureFee=optionSetup.ProcedureFee;
								msg.FutureTax=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
								msg.ExcercisePrice1=forecastPoints;
								msg.CoverProcedureTax1=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
								// Over describes the losing side as above the breakeven, the
								// mirror of the long call's Down.
								msg.SetLossDescribe(Convert.ToSingle(dr["Breakeven"]),0,PloyMessage.StateDescribe.Over);
								msg.LossProbability=1-Convert.ToSingle(dr["Probability"]);
								msg.MaxLossPrice=Convert.ToInt32(dr["Cost"]);
								msg.ExceptRateOfReturn=Convert.ToSingle(dr["Multiple"]);
								msg.MaxWinPrice=int.MaxValue;
								msg.CoverPrice1=forecastPoints;
								msg.ProfitToRisk1=Convert.ToSingle(dr["Multiple"]);
								msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
								msg.ExceptLowPrice=forecastPoints;
								msg.HistoryVolatility=HVolatility;
								msg.RemainDays=(int)LastDays;
								double[] TheoryFluctuation = new double[1];
								BuyOrSell[] bsarrys = new BuyOrSell[1];
								int days=GetCareDays();
								TheoryFluctuation[0]=opAnalyzePoints.GetForecastPrice(SpotPrice,SpotPrice,qb.StrikePrice,qb.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
								bsarrys[0]=BuyOrSell.Buy;
								QuotationBoard[] qba2=new QuotationBoard[1];
								qba2[0]=qb;						
								msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
								dr["Memo"]=msg;
							

								// A row is kept only if its strike is above the target, its
								// probability exceeds 1% and its multiple is positive.
								if(Convert.ToSingle(dr["Probability"])>0.01f && qb.StrikePrice>forecastPoints && Convert.ToSingle(dr["Multiple"])>0)
								{
									dtSourceSiftPloy.Rows.Add(dr);
									NameCount++;
								}
							}
						}
					}
				}
			}
			return dtSourceSiftPloy;
		}

		/// <summary>
		/// Lists short calls at or above the money, each costed at the call-writing margin.
		/// </summary>
		private DataTable SellCall()
		{
			float txoATM=AtTheMoney();
			int NameCount=1;

			DataTable dtSourceSiftPloy = new DataTable();
			CreateSourceSiftPloy(dtSourceSiftPloy);
			QuotationBoard qb=null;
			FutureMargin margin = new FutureMargin((FutureMargin.Code)FutureKind);
			lock(htInfoKeys.SyncRoot)
			{
				lock(htInfo.SyncRoot)
				{
					for(int i=0;i<htInfoKeys.Count;i++)
					{
						qb=(QuotationBoard)htInfo[htInfoKeys[i].ToString()];
						if(qb == null) return null;
						// Call boards at or above the at-the-money strike only.
						if(qb.fKey.bOption=='C' && qb.StrikePrice>=txoATM)
						{
							if(qb.FillPrice>=1 || qb.ReferPrice>=1)
							{					
								OptionAnalyzePoints opAnalyzePoints = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
								opAnalyzePoints.Process(mSpotPrice,qb.StrikePrice);
								DataRow dr=dtSourceSiftPloy.NewRow();
								dr["CheckBox"]=CheckNumberOneRow(NameCount);
								dr["NameList"]=NameCount;
								dr["Name"]=InputName(BuyOrSell.Sell,qb);
								// The target text reads "strike or below", where the short call
								// keeps its premium.
								dr["TargetPrice"]=qb.StrikePrice.ToString("F0")+"以下";
								if(qb.FillPrice==0)
								{
									// Cost is GetSellCallMargin's margin from spot, strike and
									// premium.
									dr["Cost"]=margin.GetSellCallMargin(SpotPrice,qb.StrikePrice,qb.ReferPrice);
									dr["PreposePrice"]=qb.ReferPrice;
									// A short call breaks even at strike plus premium. For
									// example, 8600 plus 50 gives 8650.
									dr["Breakeven"]=(int)(qb.StrikePrice+qb.ReferPrice);
								}
								else
								{
									dr["Cost"]=margin.GetSellCallMargin(SpotPrice,qb.StrikePrice,qb.FillPrice);
									dr["PreposePrice"]=qb.FillPrice;
									dr["Breakeven"]=(int)(qb.StrikePrice+qb.FillPrice);
								}
								dr["Lot"]=1;
								// Probability of the spot finishing below the strike.
								dr["Probability"]=opAnalyzePoints.GetPutWinProbability(mSpotPrice,qb.StrikePrice);
								// Strike over margin, the same measure SellPut uses.
								dr["Multiple"]=(qb.StrikePrice/Convert.ToSingle(dr["Cost"]));
								dr["QuotationBoard"]=qb;
								dr["OrderKind"]=BuyOrSell.Sell;
								dr["Trend"]=BullOrBear.Bear;
								dr["Analyzer"]=opAnalyzePoints;

								QuotationBoard[] qba=new QuotationBoard[1];
								qba[0]=qb;
								PloyMessage msg = new PloyMessage((OptionSetup.Code)FutureKind);
								msg.qBoard=qba;
								msg.SpotPrice=SpotPrice;
								// Premium received is positive.
								msg.Royalty=(int)(qb.FillPrice*optionSetup.OptionMultiple);
								msg.Royalty1=qb.FillPrice;
								msg.Margin=(int)dr["Cost"];
								msg.ProcedureFee=optionSetup.ProcedureFee;
								msg.FutureTax=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
								msg.ExcercisePrice1=qb.StrikePrice;
								msg.CoverProcedureTax1=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
								msg.SetLossDescribe(Convert.ToSingle(dr["Breakeven"]),0,PloyMessage.StateDescribe.Over);
								msg.LossProbability=1-Convert.ToSingle(dr["Probability"]);
								// Loss is unbounded above the breakeven.
								msg.MaxLossPrice=int.MaxValue;
								msg.ExceptRateOfReturn=Convert.ToSingle(dr["Multiple"]);
								msg.MaxWinPrice=msg.Royalty;
								msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
								msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
								msg.CoverPrice1=qb.StrikePrice;
								// Premium points over the distance from strike to the upper
								// expected price.
								msg.ProfitToRisk1=qb.FillPrice/(msg.ExceptHighPrice-qb.StrikePrice);
								msg.HistoryVolatility=HVolatility;
								msg.RemainDays=(int)LastDays;
								int days=GetCareDays();
								double[] TheoryFluctuation = new double[1];
								BuyOrSell[] bsarrys = new BuyOrSell[1];

								TheoryFluctuation[0]=opAnalyzePoints.GetForecastPrice(
									SpotPrice,
									SpotPrice,
									qb.StrikePrice,
									qb.FillPrice,
									0, //計算波動點數
									days,
									OptionAnalyzePoints.CallOrPut.Call);
								bsarrys[0]=BuyOrSell.Sell;
								QuotationBoard[] qba2=new QuotationBoard[1];
								qba2[0]=qb;						
								msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
								dr["Memo"]=msg;
							
								if(Convert.ToSingle(dr["Probability"])>0.01f && Convert.ToSingle(dr["Multiple"])>0)
								{
									dtSourceSiftPloy.Rows.Add(dr);
									NameCount++;
								}
							}
						}
					}
				}
			}
			return dtSourceSiftPloy;
		}

		/// <summary>
		/// Enumerates bear call spreads: short the lower call, long a higher call, with higher
		/// strikes walked first. Pairs are numbered as built and then re-ranked by probability.
		/// </summary>
		private DataTable BearCallSpread()
		{
			// The window runs from one gap below the money to three gaps above.
			float txoATM=AtTheMoney() - mStrikePirceGap;
			float mostStrikePrice=txoATM+4*mStrikePirceGap;
			DataTable dtSourceSiftPloy = new DataTable();
			CreateSourceSiftPloy(dtSourceSiftPloy);
			QuotationBoard qb = null;
			Hashtable mtmp = new Hashtable(htInfoKeys.Count);
			lock(htInfoKeys.SyncRoot)
			{
				lock(htInfo.SyncRoot)
				{
					for(int i=0;i<htInfoKeys.Count;i++)
					{
						qb=(QuotationBoard)htInfo[htInfoKeys[i].ToString()];
						if(qb == null) return null;
						if(qb.StrikePrice>=txoATM && qb.StrikePrice<=mostStrikePrice
							&& qb.fKey.bOption=='C')
						{
							mtmp.Add(qb.StrikePrice.ToString("F0"),qb);
						}
					}
				}
			}

			FutureMargin margin = new FutureMargin((FutureMargin.Code)FutureKind);
			int NameCount=1;
			// Walks downward from the top strike; the loop stops before reaching the window's
			// bottom.
			for(float st = mostStrikePrice;st>txoATM;st-=mStrikePirceGap)
			{
				QuotationBoard st1QB=(QuotationBoard)mtmp[st.ToString()];
				if(st1QB==null) break;
				// The short leg is every strike below the long one, down to the bottom of the
				// window.
				for(float st2=st-mStrikePirceGap;st2>=txoATM;st2-=mStrikePirceGap)
				{
					qb=(QuotationBoard)mtmp[st2.ToString()];
					if(qb==null) return null;
					//加入買進,賣出的DataRow
					DataRow drBuy=dtSourceSiftPloy.NewRow();
					DataRow drSell=dtSourceSiftPloy.NewRow();
					OptionAnalyzePoints opAnalyzePointsSell = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opAnalyzePointsSell.Process(mSpotPrice,qb.StrikePrice);
					OptionAnalyzePoints opAnalyzePointsBuy = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opAnalyzePointsBuy.Process(mSpotPrice,st1QB.StrikePrice);
					// Example: short 8400 call at 100, long 8600 call at 30, multiplier 50. This
					// gives maximum profit 3500, maximum loss −6500 and breakeven 8470.
					PloyInfo info = GetBearCallSpreadInfo(1,qb.StrikePrice,qb.FillPrice,st1QB.StrikePrice,st1QB.FillPrice);
					int MaxProfit=info.MaxProfit;
					if(MaxProfit>0)
					{
						
						// The first accepted pair is pre-ticked. The re-rank below ticks the
						// top-probability pair without clearing this one.
						if(NameCount==1)
						{
							drBuy["CheckBox"]=true;
							drSell["CheckBox"]=true;
						}
						else
						{
							drBuy["CheckBox"]=false;
							drSell["CheckBox"]=false;
						}
						drBuy["NameList"]=NameCount;
						drBuy["Name"]=InputName(BuyOrSell.Buy,st1QB);
						drBuy["TargetPrice"]=qb.StrikePrice.ToString("F0")+"以下";
						// Cost is the spread margin between the two strikes.
						drBuy["Cost"]=Convert.ToInt32(margin.GetSpreadMargin(SpotPrice,st1QB.StrikePrice,qb.StrikePrice));
						if(st1QB.FillPrice<= 0)
						{							
							drBuy["PreposePrice"]=st1QB.ReferPrice;
						}
						else
						{
							drBuy["PreposePrice"]=st1QB.FillPrice;
						}
						drBuy["Lot"]=1;
						// Probability of the spot staying below the short strike.
						drBuy["Probability"]=opAnalyzePointsSell.GetPutWinProbability(mSpotPrice,qb.StrikePrice);
						drBuy["Multiple"]=(MaxProfit/Convert.ToSingle(drBuy["Cost"]));						
						drBuy["QuotationBoard"]=st1QB;
						drBuy["Breakeven"]=info.BreakEven;
						drBuy["Trend"]=BullOrBear.Bull;
						drBuy["OrderKind"]=BuyOrSell.Buy;
						drBuy["Analyzer"]=opAnalyzePointsSell;

						drSell["NameList"]=NameCount;
						drSell["Name"]=InputName(BuyOrSell.Sell,qb);
						drSell["TargetPrice"]=drBuy["TargetPrice"];			
						drSell["Cost"]=drBuy["Cost"];
						if(qb.FillPrice<= 0)
						{							
							drSell["PreposePrice"]=qb.ReferPrice;
						}
						else
						{
							drSell["PreposePrice"]=qb.FillPrice;
						}
						drSell["Lot"]=1;						
						drSell["Probability"]=drBuy["Probability"];
						drSell["Multiple"]=drBuy["Multiple"];
						drSell["QuotationBoard"]=qb;	
						drSell["OrderKind"]=BuyOrSell.Sell;
						drSell["Breakeven"]=info.BreakEven;
						drSell["Trend"]=BullOrBear.Bull;
						drSell["Analyzer"]=opAnalyzePointsBuy;

						QuotationBoard[] qba=new QuotationBoard[2];
						qba[0]=qb;
						qba[1]=st1QB;
						PloyMessage msg = new PloyMessage((OptionSetup.Code)FutureKind);
						msg.qBoard=qba;
						msg.SpotPrice=SpotPrice;
						msg.Royalty=MaxProfit;
						msg.Royalty1=qb.FillPrice;
						msg.Margin=(int)drBuy["Cost"];
						msg.ProcedureFee=optionSetup.ProcedureFee*2;
						msg.FutureTax=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(st1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
						msg.ExcercisePrice1=qb.StrikePrice;
						msg.CoverProcedureTax1=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(st1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
						msg.SetLossDescribe(Convert.ToSingle(drBuy["Breakeven"]),0,PloyMessage.StateDescribe.Down);
						msg.LossProbability=1-Convert.ToSingle(drBuy["Probability"]);
						// Maximum loss is stored as GetBearCallSpreadInfo returns it, a negative
						// amount.
						msg.MaxLossPrice=info.MaxLoss;
						msg.ExceptRateOfReturn=Convert.ToSingle(drBuy["Multiple"]);
						msg.MaxWinPrice=msg.Royalty;
						msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
						msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
						msg.CoverPrice1=qb.StrikePrice;
						msg.ProfitToRisk1=Math.Abs((float)info.MaxProfit/(float)info.MaxLoss);
						msg.HistoryVolatility=HVolatility;
						msg.RemainDays=(int)LastDays;
						double[] TheoryFluctuation = new double[2];
						int days=GetCareDays();
						TheoryFluctuation[0]=opAnalyzePointsSell.GetForecastPrice(SpotPrice,SpotPrice,st1QB.StrikePrice,st1QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
						TheoryFluctuation[1]=opAnalyzePointsBuy.GetForecastPrice(SpotPrice,SpotPrice,qb.StrikePrice,qb.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
						BuyOrSell[] bsarrys = new BuyOrSell[2];
						bsarrys[0]=BuyOrSell.Buy;
						bsarrys[1]=BuyOrSell.Sell;
						QuotationBoard[] qba2=new QuotationBoard[2];
						qba2[0]=st1QB;
						qba2[1]=qb;	
						msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
						drBuy["Memo"]=msg;

						if(Convert.ToSingle(drBuy["Probability"])>0.01f && Convert.ToSingle(drBuy["Multiple"])>0)
						{
							dtSourceSiftPloy.Rows.Add(drBuy);
							dtSourceSiftPloy.Rows.Add(drSell);
							// NameCount counts accepted pairs only.
							NameCount++;
						}
					}
				}
			}

			// Re-ranks pairs by probability, as the other spread builders do.
			DataRow[] rows1 = dtSourceSiftPloy.Select("","Probability DESC,NameList");
			for(int i=0;i<rows1.Length;i=i+2)
			{
				if(i==0) 
				{
					rows1[i]["CheckBox"] = true;
					rows1[i+1]["CheckBox"] = true;
				}
				rows1[i]["NameList"]=(i/2)+1;
				rows1[i+1]["NameList"]=rows1[i]["NameList"];
			}
			return dtSourceSiftPloy;
		}

		/// <summary>
		/// Enumerates bear put spreads: long the higher put, short a lower put. Each pair's cost is
		/// the net debit.
		/// </summary>
		private DataTable BearPutSpread()
		{
			// The window runs from one gap below the money to three gaps above.
			float txoATM=AtTheMoney() - mStrikePirceGap;
			float mostStrikePrice=txoATM+4*mStrikePirceGap;
			OptionAnalyzePoints opPoints = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
			DataTable dtSourceSiftPloy = new DataTable();
			CreateSourceSiftPloy(dtSourceSiftPloy);
			QuotationBoard qb=null;
			Hashtable mtmp = new Hashtable(htInfoKeys.Count);
			lock(htInfoKeys.SyncRoot)
			{
				lock(htInfo.SyncRoot)
				{
					for(int i=0;i<htInfoKeys.Count;i++)
					{
						qb=(QuotationBoard)htInfo[htInfoKeys[i].ToString()];
						if(qb == null) return null;
						if(qb.StrikePrice>=txoATM && qb.StrikePrice<=mostStrikePrice
							&& qb.fKey.bOption=='P')
						{
							mtmp.Add(qb.StrikePrice.ToString("F0"),qb);
						}
					}
				}
			}

			FutureMargin margin = new FutureMargin((FutureMargin.Code)FutureKind);
			int NameCount=1;
			for(float st = mostStrikePrice;st>txoATM;st-=mStrikePirceGap)
			{
				QuotationBoard st1QB=(QuotationBoard)mtmp[st.ToString()];
				if(st1QB==null) break;
				for(float st2=st-mStrikePirceGap;st2>=txoATM;st2-=mStrikePirceGap)
				{
					qb=(QuotationBoard)mtmp[st2.ToString()];
					// A missing lower strike ends the inner loop for this upper strike only.
					if(qb==null) break;
					//加入買進,賣出的DataRow
					DataRow drBuy=dtSourceSiftPloy.NewRow();
					DataRow drSell=dtSourceSiftPloy.NewRow();
					OptionAnalyzePoints opAnalyzePointsSell = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opAnalyzePointsSell.Process(mSpotPrice,qb.StrikePrice);
					OptionAnalyzePoints opAnalyzePointsBuy = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opAnalyzePointsBuy.Process(mSpotPrice,st1QB.StrikePrice);
					// Example: short 8400 put at 80, long 8600 put at 180, multiplier 50. This
					// gives maximum profit 5000, maximum loss −5000 and breakeven 8500.
					PloyInfo info = GetBearPutSpreadInfo(1,qb.StrikePrice,qb.FillPrice,st1QB.StrikePrice,st1QB.FillPrice);
					int MaxProfit=info.MaxProfit;
					if(MaxProfit>0)
					{
						drBuy["CheckBox"]=false;						
						drBuy["NameList"]=NameCount;
						drBuy["Name"]=InputName(BuyOrSell.Buy,st1QB);
						drBuy["TargetPrice"]=qb.StrikePrice.ToString("F0")+"以下";
						// The point debit is truncated before scaling. For example, 99.5 points
						// becomes 99, giving 4950 at a multiplier of 50.
						drBuy["Cost"]=Convert.ToInt32((st1QB.FillPrice-qb.FillPrice))*optionSetup.OptionMultiple;
						if(st1QB.FillPrice<= 0)
						{							
							drBuy["PreposePrice"]=st1QB.ReferPrice;
						}
						else
						{
							drBuy["PreposePrice"]=st1QB.FillPrice;
						}
						drBuy["Lot"]=1;
						// Probability of the spot finishing below the short strike.
						drBuy["Probability"]=opPoints.GetPutWinProbability(mSpotPrice,qb.StrikePrice);
						drBuy["Multiple"]=(MaxProfit/Convert.ToSingle(drBuy["Cost"]));						
						drBuy["QuotationBoard"]=st1QB;
						drBuy["OrderKind"]=BuyOrSell.Buy;
						drBuy["Breakeven"]=info.BreakEven;
						drBuy["Trend"]=BullOrBear.Bull;
						drBuy["Analyzer"]=opAnalyzePointsSell;

						drSell["CheckBox"]=false;
						drSell["NameList"]=NameCount;
						drSell["Name"]=InputName(BuyOrSell.Sell,qb);
						drSell["TargetPrice"]=drBuy["TargetPrice"];
						drSell["Cost"]=drBuy["Cost"];
						if(qb.FillPrice<= 0)
						{							
							drSell["PreposePrice"]=qb.ReferPrice;
						}
						else
						{
							drSell["PreposePrice"]=qb.FillPrice;
						}
						drSell["Lot"]=1;						
						drSell["Probability"]=drBuy["Probability"];
						drSell["Multiple"]=drBuy["Multiple"];
						drSell["QuotationBoard"]=qb;	
						drSell["OrderKind"]=BuyOrSell.Sell;
						drSell["Breakeven"]=info.BreakEven;
						drSell["Trend"]=BullOrBear.Bull;
						drSell["Analyzer"]=opAnalyzePointsBuy;

						QuotationBoard[] qba=new QuotationBoard[2];
						qba[0]=qb;
						qba[1]=st1QB;
						PloyMessage msg = new PloyMessage((OptionSetup.Code)FutureKind);
						msg.qBoard=qba;
						msg.SpotPrice=SpotPrice;
						// The debit paid is recorded as a negative royalty.
						msg.Royalty=-Convert.ToInt32(drBuy["Cost"]);
						msg.Royalty1=qb.FillPrice;
						msg.Margin=0;
						msg.ProcedureFee=optionSetup.ProcedureFee*2;
						msg.FutureTax=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(st1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
						msg.ExcercisePrice1=qb.StrikePrice;
						msg.CoverProcedureTax1=(int)(qb.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(st1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
						msg.SetLossDescribe(Convert.ToSingle(drBuy["Breakeven"]),0,PloyMessage.StateDescribe.Down);
						msg.LossProbability=1-Convert.ToSingle(drBuy["Probability"]);
						msg.MaxLossPrice=Convert.ToInt32(drBuy["Cost"]);
						msg.ExceptRateOfReturn=Convert.ToSingle(drBuy["Multiple"]);
						// Maximum gain comes straight from the spread calculation.
						msg.MaxWinPrice=info.MaxProfit;
						msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
						msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
						msg.CoverPrice1=qb.StrikePrice;
						msg.ProfitToRisk1=Math.Abs((float)info.MaxProfit/(float)info.MaxLoss);
						msg.HistoryVolatility=HVolatility;
						msg.RemainDays=(int)LastDays;
						double[] TheoryFluctuation = new double[2];
						int days=GetCareDays();
						TheoryFluctuation[0]=opAnalyzePointsSell.GetForecastPrice(SpotPrice,SpotPrice,st1QB.StrikePrice,st1QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
						TheoryFluctuation[1]=opAnalyzePointsBuy.GetForecastPrice(SpotPrice,SpotPrice,qb.StrikePrice,qb.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
						BuyOrSell[] bsarrys = new BuyOrSell[2];
						bsarrys[0]=BuyOrSell.Buy;
						bsarrys[1]=BuyOrSell.Sell;
						QuotationBoard[] qba2=new QuotationBoard[2];
						qba2[0]=st1QB;
						qba2[1]=qb;						
						msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
						drBuy["Memo"]=msg;

						if(Convert.ToSingle(drBuy["Probability"])>0.01f && Convert.ToSingle(drBuy["Multiple"])>0)
						{
							dtSourceSiftPloy.Rows.Add(drBuy);
							dtSourceSiftPloy.Rows.Add(drSell);
							NameCount++;
						}
					}
				}
			}
			DataRow[] rows1 = dtSourceSiftPloy.Select("","Probability DESC,NameList");
			for(int i=0;i<rows1.Length;i=i+2)
			{
				if(i==0) 
				{
					rows1[i]["CheckBox"] = true;
					rows1[i+1]["CheckBox"] = true;
				}
				rows1[i]["NameList"]=(i/2)+1;
				rows1[i+1]["NameList"]=rows1[i]["NameList"];
			}
			return dtSourceSiftPloy;
		}

		/// <summary>
		/// Caps the forecast window: over 3 days gives 3, 0 to 3 days is truncated, and a negative
		/// value gives 0. For example, 2.7 becomes 2.
		/// </summary>
		private int GetCareDays()
		{
			if(LastDays>3) return 3;
			else if(LastDays>=0)return (int)LastDays;
			else return 0;
		}

		/// <summary>
		/// Enumerates long straddles: a put and a call bought at the same strike, for each strike
		/// in the window, stopping at the first strike that lacks either side.
		/// </summary>
		private DataTable BuyStraddle()
		{
			// The window starts one gap below the money, and the loop stops before its top. For
			// example, 8300 through 8600 at gap 100.
			float txoATM=AtTheMoney() - mStrikePirceGap;
			float maxStrikePrice=txoATM+4*mStrikePirceGap;
			
			DataTable dtSourceSiftPloy = new DataTable();
			CreateSourceSiftPloy(dtSourceSiftPloy);
			QuotationBoard qb = null;
			Hashtable mtmp = new Hashtable(htInfoKeys.Count);
			lock(htInfoKeys.SyncRoot)
			{
				lock(htInfo.SyncRoot)
				{
					for(int i=0;i<htInfoKeys.Count;i++)
					{
						qb=(QuotationBoard)htInfo[htInfoKeys[i].ToString()];
						if(qb == null) return null;
						if(qb.StrikePrice>=txoATM && qb.StrikePrice<=maxStrikePrice)
						{
							// The key is the strike text plus the option side letter. Lookups
							// below append "P" or "C", so they match only if StringOption yields
							// those letters.
							mtmp.Add(qb.StrikePrice.ToString("F0")+qb.fKey.StringOption,qb);
						}
					}
				}
			}
			int NameCount=1;
			for(float price=txoATM;price<maxStrikePrice;price+=mStrikePirceGap)
			{
				// Both sides must exist at a strike; the first strike missing either one ends the
				// search.
				QuotationBoard putQB=(QuotationBoard)mtmp[price.ToString()+"P"];
				if(putQB==null) break;
				QuotationBoard callQB=(QuotationBoard)mtmp[price.ToString()+"C"];
				if(callQB==null) break;
				OptionAnalyzePoints opPoints = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
				//加入買進,賣出的DataRow
				DataRow drPut=dtSourceSiftPloy.NewRow();
				DataRow drCall=dtSourceSiftPloy.NewRow();
				// Equal strikes take the strangle calculation's first branch. Example: put 90 plus
				// call 110 at 8400 gives breakevens 8200 and 8600 and a maximum loss of 200 points
				// times the multiplier.
				PloyInfo info = GetBuyStranglesInfo(1,putQB.StrikePrice,putQB.FillPrice,callQB.StrikePrice,callQB.FillPrice);
				drPut["CheckBox"]=false;
				drPut["NameList"]=NameCount;
				drPut["Name"]=InputName(BuyOrSell.Buy,putQB);
				// The put leg's target is the lower expected price.
				float putRisk=getTargetPrice((int)SpotPrice,LastDays,BuyOrSell.Sell);
				drPut["TargetPrice"]=putRisk.ToString("F0")+"以下";
				// Cost is both fill prices times the multiplier, shared by both rows.
				drPut["Cost"]=(putQB.FillPrice+callQB.FillPrice)*optionSetup.OptionMultiple;
				if(putQB.FillPrice<= 0)
				{					
					drPut["PreposePrice"]=putQB.ReferPrice;
				}
				else
				{
					drPut["PreposePrice"]=putQB.FillPrice;
				}
				drPut["Breakeven"]=info.PutBreakEven;
				drPut["Lot"]=1;
				// Put payoff at the lower target over cost. For example, breakeven 8200 and target
				// 7600 at multiplier 50 over a cost of 10000 gives 3.
				drPut["Multiple"]=(((info.PutBreakEven-putRisk)*optionSetup.OptionMultiple)/Convert.ToSingle(drPut["Cost"]));
				drPut["Trend"]=BullOrBear.Bear;
				drPut["QuotationBoard"]=putQB;
				drPut["OrderKind"]=BuyOrSell.Buy;
				drPut["Analyzer"]=opPoints;


				drCall["CheckBox"]=false;
				drCall["NameList"]=NameCount;
				drCall["Name"]=InputName(BuyOrSell.Buy,callQB);
				float callRisk=getTargetPrice((int)SpotPrice,LastDays,BuyOrSell.Buy);
				drCall["TargetPrice"]=callRisk.ToString("F0")+"以上";
				drCall["Cost"]=drPut["Cost"];
				if(callQB.FillPrice<= 0)
				{					
					drCall["PreposePrice"]=callQB.ReferPrice;
				}
				else
				{
					drCall["PreposePrice"]=callQB.FillPrice;
				}
				drCall["Breakeven"]=info.CallBreakEven;
				drCall["Lot"]=1;
				// Call payoff at the upper target, beyond its breakeven, over the same cost.
				drCall["Multiple"]=(((callRisk-info.CallBreakEven)*optionSetup.OptionMultiple)/Convert.ToSingle(drCall["Cost"]));
				drCall["QuotationBoard"]=callQB;
				drCall["Trend"]=BullOrBear.Bull;
				drCall["OrderKind"]=BuyOrSell.Buy;
				drCall["Analyzer"]=opPoints;

				// Adds the chances of finishing below the put breakeven and above the call
				// breakeven. The two cannot both happen, so the sum is the chance of reaching
				// either one.
				double prob=opPoints.GetPutWinProbability(mSpotPrice,info.PutBreakEven)+opPoints.GetCallWinProbability(mSpotPrice,info.CallBreakEven);
				drPut["Probability"]=prob;
				drCall["Probability"]=prob;
				QuotationBoard[] qba=new QuotationBoard[2];
				qba[0]=putQB;
				qba[1]=callQB;
				PloyMessage msg = new PloyMessage((OptionSetup.Code)FutureKind);
				msg.qBoard=qba;
				msg.SpotPrice=SpotPrice;
				msg.Royalty=-Convert.ToInt32(drPut["Cost"]);
				msg.Royalty1=putQB.FillPrice;
				msg.Royalty2=callQB.FillPrice;
				msg.Margin=0;
				msg.ProcedureFee=optionSetup.ProcedureFee*2;
				msg.FutureTax=(int)(callQB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(putQB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
				msg.ExcercisePrice1=putRisk;
				// Closing tax is tracked per leg: put in slot 1 and call in slot 2.
				msg.CoverProcedureTax1=(int)(putQB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
				msg.ExcercisePrice2=callRisk;
				msg.CoverProcedureTax2=(int)(callQB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
				// Between marks the losing zone as lying between the two breakevens.
				msg.SetLossDescribe(Convert.ToSingle(drPut["Breakeven"]),Convert.ToSingle(drCall["Breakeven"]),PloyMessage.StateDescribe.Between);
				msg.LossProbability=1-Convert.ToSingle(drPut["Probability"]);
				msg.MaxLossPrice=(int)drPut["Cost"];
				// The better side's multiple is reported as the expected return.
				msg.ExceptRateOfReturn=(float)Math.Max(Convert.ToDouble(drPut["Multiple"]),Convert.ToDouble(drCall["Multiple"]));
				msg.MaxWinPrice=info.MaxProfit;
				msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
				msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
				msg.CoverPrice1=putRisk;
				msg.CoverPrice2=callRisk;
				// Each side's target price is divided by the absolute maximum loss.
				msg.ProfitToRisk1=putRisk/Math.Abs(info.MaxLoss);
				msg.ProfitToRisk2=callRisk/Math.Abs(info.MaxLoss);
				msg.HistoryVolatility=HVolatility;
				msg.RemainDays=(int)LastDays;
				double[] TheoryFluctuation = new double[2];
				int days=GetCareDays();
				TheoryFluctuation[0]=opPoints.GetForecastPrice(SpotPrice,SpotPrice,putQB.StrikePrice,putQB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
				TheoryFluctuation[1]=opPoints.GetForecastPrice(SpotPrice,SpotPrice,callQB.StrikePrice,callQB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
				BuyOrSell[] bsarrys = new BuyOrSell[2];
				bsarrys[0]=BuyOrSell.Buy;
				bsarrys[1]=BuyOrSell.Buy;
				QuotationBoard[] qba2=new QuotationBoard[2];
				qba2[0]=putQB;
				qba2[1]=callQB;
				msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
				drPut["Memo"]=msg;

				// Both legs must pass the 1% probability and positive-multiple checks.
				if(Convert.ToSingle(drPut["Probability"])>0.01f && Convert.ToSingle(drCall["Probability"])>0.01f
					&& Convert.ToSingle(drPut["Multiple"])>0 && Convert.ToSingle(drCall["Multiple"])>0)
				{
					dtSourceSiftPloy.Rows.Add(drPut);
					dtSourceSiftPloy.Rows.Add(drCall);
					NameCount++;
				}
			}
			DataRow[] rows1=dtSourceSiftPloy.Select("","Probability DESC,NameList");
			for(int i=0;i<rows1.Length;i=i+2)
			{
				if(i==0) 
				{
					rows1[i]["CheckBox"] = true;
					rows1[i+1]["CheckBox"] = true;
				}
				rows1[i]["NameList"]=(i/2)+1;
				rows1[i+1]["NameList"]=rows1[i]["NameList"];
			}
			return dtSourceSiftPloy;
		}

		/// <summary>
		/// Enumerates long strangles: a put bought at one strike and a call bought at any higher
		/// strike in the window.
		/// </summary>
		private DataTable BuyStrangles()
		{
			// The window runs from two gaps below the money to three gaps above. For example, 8200
			// through 8700.
			float txoATM=AtTheMoney() - 2*mStrikePirceGap;
			float maxStrikePrice=txoATM+5*mStrikePirceGap;
			DataTable dtSourceSiftPloy = new DataTable();
			CreateSourceSiftPloy(dtSourceSiftPloy);
			QuotationBoard qb = null;
			Hashtable mtmp = new Hashtable(htInfoKeys.Count);
			lock(htInfoKeys.SyncRoot)
			{
				lock(htInfo.SyncRoot)
				{
					for(int i=0;i<htInfoKeys.Count;i++)
					{
						qb=(QuotationBoard)htInfo[htInfoKeys[i].ToString()];
						if(qb == null) return null;
						if(qb.StrikePrice>=txoATM && qb.StrikePrice<=maxStrikePrice)
						{
							mtmp.Add(qb.StrikePrice.ToString("F0")+qb.fKey.StringOption,qb);
						}
					}
				}
			}
			int NameCount=1;
			
			// Puts are taken from the lower strikes and paired with calls strictly above them.
			for(float st1=txoATM;st1<maxStrikePrice;st1+=mStrikePirceGap)
			{

				QuotationBoard st1QB=(QuotationBoard)mtmp[st1.ToString()+"P"];
				if(st1QB==null) break;
				for(float st2=st1+mStrikePirceGap;st2<=maxStrikePrice;st2+=mStrikePirceGap)
				{
					QuotationBoard st2QB=(QuotationBoard)mtmp[st2.ToString()+"C"];
					if(st2QB==null) break;
					//加入買進,賣出的DataRow
					DataRow drPut=dtSourceSiftPloy.NewRow();
					DataRow drCall=dtSourceSiftPloy.NewRow();
					// Example: put 8200 at 40 and call 8500 at 50 give breakevens 8110 and 8590,
					// and a maximum loss of 90 points times the multiplier.
					PloyInfo info = GetBuyStranglesInfo(1,st1QB.StrikePrice,st1QB.FillPrice,st2QB.StrikePrice,st2QB.FillPrice);
					OptionAnalyzePoints opPointsPut = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPointsPut.Process(mSpotPrice,st1QB.StrikePrice);
					OptionAnalyzePoints opPointsCall = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPointsCall.Process(mSpotPrice,st2QB.StrikePrice);
					drPut["CheckBox"]=false;
					drPut["NameList"]=NameCount;
					drPut["Name"]=InputName(BuyOrSell.Buy,st1QB);
					// The put leg's target is the lower expected price.
					float putRisk=getTargetPrice((int)(st1QB.StrikePrice-(st1QB.FillPrice+st2QB.FillPrice)),LastDays,BuyOrSell.Sell);
					drPut["TargetPrice"]=putRisk.ToString("F0")+"以下";
					drPut["Cost"]=(st1QB.FillPrice+st2QB.FillPrice)*optionSetup.OptionMultiple;
					if(st1QB.FillPrice<= 0)
					{					
						drPut["PreposePrice"]=st1QB.ReferPrice;
					}
					else
					{
						drPut["PreposePrice"]=st1QB.FillPrice;
					}
					drPut["Lot"]=1;
					drPut["Multiple"]=(((info.PutBreakEven-putRisk)*optionSetup.OptionMultiple)/Convert.ToSingle(drPut["Cost"]));
					drPut["QuotationBoard"]=st1QB;
					drPut["Breakeven"]=info.PutBreakEven;
					drPut["Trend"]=BullOrBear.Bear;
					drPut["OrderKind"]=BuyOrSell.Buy;
					drPut["Analyzer"]=opPointsPut;

					drCall["CheckBox"]=false;
					drCall["NameList"]=NameCount;
					drCall["Name"]=InputName(BuyOrSell.Buy,st2QB);
					float callRisk=getTargetPrice((int)(st2QB.StrikePrice+(st1QB.FillPrice+st2QB.FillPrice)),LastDays,BuyOrSell.Buy);
					drCall["TargetPrice"]=callRisk.ToString("F0")+"以上";
					drCall["Cost"]=drPut["Cost"];
					if(st2QB.FillPrice<= 0)
					{					
						drCall["PreposePrice"]=st2QB.ReferPrice;
					}
					else
					{
						drCall["PreposePrice"]=st2QB.FillPrice;
					}
					drCall["Lot"]=1;
					drCall["Multiple"]=(((callRisk-info.PutBreakEven)*optionSetup.OptionMultiple)/Convert.ToSingle(drPut["Cost"]));
					drCall["QuotationBoard"]=st2QB;
					drCall["Breakeven"]=info.CallBreakEven;
					drCall["Trend"]=BullOrBear.Bull;
					drCall["OrderKind"]=BuyOrSell.Buy;
					drCall["Analyzer"]=opPointsCall;
					// The chances of ending beyond either breakeven are added, as in BuyStraddle.
					double prob=(opPointsPut.GetPutWinProbability(mSpotPrice,info.PutBreakEven))+(opPointsCall.GetCallWinProbability(mSpotPrice,info.CallBreakEven));
					drPut["Probability"]=prob;
					drCall["Probability"]=prob;
					QuotationBoard[] qba=new QuotationBoard[2];
					qba[0]=st1QB;
					qba[1]=st2QB;
					PloyMessage msg = new PloyMessage((OptionSetup.Code)FutureKind);
					msg.qBoard=qba;
					msg.SpotPrice=SpotPrice;
					msg.Royalty=-Convert.ToInt32(drPut["Cost"]);
					msg.Royalty1=st1QB.FillPrice;
					msg.Royalty2=st2QB.FillPrice;
					msg.Margin=0;
					msg.ProcedureFee=optionSetup.ProcedureFee*2;
					msg.FutureTax=(int)(st2QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(st1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.ExcercisePrice1=putRisk;
					msg.CoverProcedureTax1=(int)(st1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.ExcercisePrice2=callRisk;
					msg.CoverProcedureTax2=(int)(st2QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.SetLossDescribe(Convert.ToSingle(drPut["Breakeven"]),Convert.ToSingle(drCall["Breakeven"]),PloyMessage.StateDescribe.Between);
					msg.LossProbability=1-Convert.ToSingle(drPut["Probability"]);
					msg.MaxLossPrice=(int)drPut["Cost"];
					msg.ExceptRateOfReturn=(float)Math.Max(Convert.ToDouble(drPut["Multiple"]),Convert.ToDouble(drCall["Multiple"]));
					msg.MaxWinPrice=info.MaxProfit;
					msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
					msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
					msg.CoverPrice1=putRisk;
					msg.CoverPrice2=callRisk;
					msg.ProfitToRisk1=putRisk/Math.Abs(info.MaxLoss);
					msg.ProfitToRisk2=callRisk/Math.Abs(info.MaxLoss);
					msg.HistoryVolatility=HVolatility;
					msg.RemainDays=(int)LastDays;
					double[] TheoryFluctuation = new double[2];
					int days=GetCareDays();
					TheoryFluctuation[0]=opPointsPut.GetForecastPrice(SpotPrice,SpotPrice,st1QB.StrikePrice,st1QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
					TheoryFluctuation[1]=opPointsCall.GetForecastPrice(SpotPrice,SpotPrice,st2QB.StrikePrice,st2QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
					BuyOrSell[] bsarrys = new BuyOrSell[2];
					bsarrys[0]=BuyOrSell.Buy;
					bsarrys[1]=BuyOrSell.Buy;
					QuotationBoard[] qba2=new QuotationBoard[2];
					qba2[0]=st1QB;
					qba2[1]=st2QB;						
					msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
					drPut["Memo"]=msg;

					// Both legs must pass the probability and multiple checks.
					if(Convert.ToSingle(drPut["Probability"])>0.01f && Convert.ToSingle(drCall["Probability"])>0.01f
						&& Convert.ToSingle(drPut["Multiple"])>0 && Convert.ToSingle(drCall["Multiple"])>0)
					{
						dtSourceSiftPloy.Rows.Add(drPut);
						dtSourceSiftPloy.Rows.Add(drCall);
						NameCount++;
					}
				}
			}
			DataRow[] rows1=dtSourceSiftPloy.Select("","Probability DESC,NameList");
			for(int i=0;i<rows1.Length;i=i+2)
			{
				if(i==0) 
				{
					rows1[i]["CheckBox"] = true;
					rows1[i+1]["CheckBox"] = true;
				}
				rows1[i]["NameList"]=(i/2)+1;
				rows1[i+1]["NameList"]=rows1[i]["NameList"];
			}
			return dtSourceSiftPloy;
		}

		/// <summary>
		/// Enumerates short straddles: a put and a call sold at the same strike, each pair costed
		/// at the strangle margin.
		/// </summary>
		private DataTable SellStraddle()
		{
			// The window runs from two gaps below the money, and the loop stops before its top.
			// For example, 8200 through 8600.
			float txoATM=AtTheMoney() - 2*mStrikePirceGap;
			float maxStrikePrice=txoATM+5*mStrikePirceGap;
			
			DataTable dtSourceSiftPloy = new DataTable();
			CreateSourceSiftPloy(dtSourceSiftPloy);
			QuotationBoard qb = null;
			Hashtable mtmp = new Hashtable(htInfoKeys.Count);
			lock(htInfoKeys.SyncRoot)
			{
				lock(htInfo.SyncRoot)
				{
					for(int i=0;i<htInfoKeys.Count;i++)
					{
						qb=(QuotationBoard)htInfo[htInfoKeys[i].ToString()];
						if(qb == null) return null;
						if(qb.StrikePrice>=txoATM && qb.StrikePrice<=maxStrikePrice)
						{
							mtmp.Add(qb.StrikePrice.ToString("F0")+qb.fKey.StringOption,qb);
						}
					}
				}
			}
			FutureMargin margin = new FutureMargin((FutureMargin.Code)FutureKind);
			int NameCount=1;
			for(float price=txoATM;price<maxStrikePrice;price+=mStrikePirceGap)
			{
				QuotationBoard putQB=(QuotationBoard)mtmp[price.ToString()+"P"];
				if(putQB==null) break;
				QuotationBoard callQB=(QuotationBoard)mtmp[price.ToString()+"C"];
				if(callQB==null) break;
				OptionAnalyzePoints opPoints = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
				// One analyzer, processed at the shared strike, serves both rows.
				opPoints.Process(mSpotPrice,putQB.StrikePrice);
				//加入賣出的DataRow
				DataRow drPut=dtSourceSiftPloy.NewRow();
				DataRow drCall=dtSourceSiftPloy.NewRow();
				// Equal strikes take the first branch. Example: 90 plus 110 at 8400 gives maximum
				// profit 200 points times the multiplier, breakevens 8200 and 8600, and an
				// unbounded loss.
				PloyInfo info = GetSellStranglesInfo(1,putQB.StrikePrice,putQB.FillPrice,callQB.StrikePrice,callQB.FillPrice);
				drPut["CheckBox"]=false;
				drPut["NameList"]=NameCount;
				drPut["Name"]=InputName(BuyOrSell.Sell,putQB);
				// The target is the strike itself, where both options expire worthless.
				drPut["TargetPrice"]=putQB.StrikePrice.ToString("F0")+"點";
				// The margin takes call strike, put strike, call premium and put premium, in that
				// order.
				drPut["Cost"]=margin.GetStrangleMargin(SpotPrice,callQB.StrikePrice,putQB.StrikePrice,callQB.FillPrice,putQB.FillPrice);
				drPut["Lot"]=1;
				if(putQB.FillPrice<= 0)
				{
					drPut["PreposePrice"]=putQB.ReferPrice;
				}
				else
				{
					drPut["PreposePrice"]=putQB.FillPrice;
				}
				// Maximum profit over margin.
				drPut["Multiple"]=((float)info.MaxProfit / Convert.ToSingle(drPut["Cost"]));
				drPut["QuotationBoard"]=putQB;
				drPut["Breakeven"]=info.PutBreakEven;
				drPut["Trend"]=BullOrBear.Bear;
				drPut["OrderKind"]=BuyOrSell.Sell;
				drPut["Analyzer"]=opPoints;


				drCall["CheckBox"]=false;
				drCall["NameList"]=NameCount;
				drCall["Name"]=InputName(BuyOrSell.Sell,callQB);
				drCall["TargetPrice"]=callQB.StrikePrice.ToString("F0")+"點";
				drCall["Cost"]=drPut["Cost"];
				if(callQB.FillPrice<= 0)
				{					
					drCall["PreposePrice"]=callQB.ReferPrice;
				}
				else
				{
					drCall["PreposePrice"]=callQB.FillPrice;
				}
				drCall["Lot"]=1;
				drCall["Multiple"]=drPut["Multiple"];				
				drCall["QuotationBoard"]=callQB;
				drCall["Breakeven"]=info.CallBreakEven;
				drCall["Trend"]=BullOrBear.Bull;
				drCall["OrderKind"]=BuyOrSell.Sell;
				drCall["Analyzer"]=opPoints;

				// One minus the two tail chances. For example, 0.20 below and 0.15 above give
				// 0.65.
				double prob=1-(opPoints.GetPutWinProbability(mSpotPrice,putQB.StrikePrice-putQB.FillPrice)+opPoints.GetCallWinProbability(mSpotPrice,callQB.StrikePrice+callQB.FillPrice));
				drPut["Probability"]=prob;
				drCall["Probability"]=prob;
				QuotationBoard[] qba=new QuotationBoard[2];
				qba[0]=putQB;
				qba[1]=callQB;
				PloyMessage msg = new PloyMessage((OptionSetup.Code)FutureKind);
				msg.qBoard=qba;
				msg.SpotPrice=SpotPrice;
				msg.Royalty=info.MaxProfit;
				msg.Royalty1=putQB.FillPrice;
				msg.Royalty2=callQB.FillPrice;
				msg.Margin=Convert.ToInt32(drPut["Cost"]);
				msg.ProcedureFee=optionSetup.ProcedureFee*2;
				msg.FutureTax=(int)(callQB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(putQB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
				msg.ExcercisePrice1=putQB.StrikePrice;
				msg.CoverProcedureTax1=(int)(putQB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
				// Break marks the losing zones as lying outside the two breakevens.
				msg.SetLossDescribe(Convert.ToSingle(drPut["Breakeven"]),Convert.ToSingle(drCall["Breakeven"]),PloyMessage.StateDescribe.Break);
				msg.LossProbability=1-Convert.ToSingle(drPut["Probability"]);
				// Short both sides, so the loss is unbounded.
				msg.MaxLossPrice=int.MaxValue;
				msg.ExceptRateOfReturn=Convert.ToSingle(drPut["Multiple"]);
				msg.MaxWinPrice=info.MaxProfit;
				msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
				msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
				msg.CoverPrice1=putQB.StrikePrice;
				msg.ProfitToRisk1=Convert.ToSingle(drPut["Multiple"]);
				msg.HistoryVolatility=HVolatility;
				msg.RemainDays=(int)LastDays;
				double[] TheoryFluctuation = new double[2];
				int days=GetCareDays();
				TheoryFluctuation[0]=opPoints.GetForecastPrice(SpotPrice,SpotPrice,putQB.StrikePrice,putQB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
				TheoryFluctuation[1]=opPoints.GetForecastPrice(SpotPrice,SpotPrice,callQB.StrikePrice,callQB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
				BuyOrSell[] bsarrys = new BuyOrSell[2];
				bsarrys[0]=BuyOrSell.Sell;
				bsarrys[1]=BuyOrSell.Sell;
				QuotationBoard[] qba2=new QuotationBoard[2];
				qba2[0]=putQB;
				qba2[1]=callQB;
				msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
				drPut["Memo"]=msg;

				// Only the put row is tested; both rows hold the same probability and multiple.
				if(Convert.ToSingle(drPut["Probability"])>0.01f && Convert.ToSingle(drPut["Multiple"])>0)
				{
					dtSourceSiftPloy.Rows.Add(drPut);	
					dtSourceSiftPloy.Rows.Add(drCall);
					NameCount++;
				}
			}
			DataRow[] rows1=dtSourceSiftPloy.Select("","Probability DESC,NameList");
			for(int i=0;i<rows1.Length;i=i+2)
			{
				if(i==0) 
				{
					rows1[i]["CheckBox"] = true;
					rows1[i+1]["CheckBox"] = true;
				}
				rows1[i]["NameList"]=(i/2)+1;
				rows1[i+1]["NameList"]=rows1[i]["NameList"];
			}
			return dtSourceSiftPloy;
		}

		/// <summary>
		/// Enumerates short strangles: a put sold at one strike and a call sold at any higher
		/// strike in the window.
		/// </summary>
		private DataTable SellStrangles()
		{
			float txoATM=AtTheMoney() - 2*mStrikePirceGap;
			float maxStrikePrice=txoATM+5*mStrikePirceGap;
			
			DataTable dtSourceSiftPloy = new DataTable();
			CreateSourceSiftPloy(dtSourceSiftPloy);
			QuotationBoard qb = null;
			Hashtable mtmp = new Hashtable(htInfoKeys.Count);
			lock(htInfoKeys.SyncRoot)
			{
				lock(htInfo.SyncRoot)
				{
					for(int i=0;i<htInfoKeys.Count;i++)
					{
						qb=(QuotationBoard)htInfo[htInfoKeys[i].ToString()];
						if(qb == null) return null;
						if(qb.StrikePrice>=txoATM && qb.StrikePrice<=maxStrikePrice)
						{
							mtmp.Add(qb.StrikePrice.ToString("F0")+qb.fKey.StringOption,qb);
						}
					}
				}
			}
			
			FutureMargin margin = new FutureMargin((FutureMargin.Code)FutureKind);
			int NameCount=1;
			for(float st1=txoATM;st1<maxStrikePrice;st1+=mStrikePirceGap)
			{
				QuotationBoard st1QB=(QuotationBoard)mtmp[st1.ToString()+"P"];
				if(st1QB==null) break;
				for(float st2=st1+mStrikePirceGap;st2<=maxStrikePrice;st2+=mStrikePirceGap)
				{
					QuotationBoard st2QB=(QuotationBoard)mtmp[st2.ToString()+"C"];
					if(st2QB==null) break;
					//加入賣出的DataRow
					DataRow drPut=dtSourceSiftPloy.NewRow();
					DataRow drCall=dtSourceSiftPloy.NewRow();
					PloyInfo info = GetSellStranglesInfo(1,st1QB.StrikePrice,st1QB.FillPrice,st2QB.StrikePrice,st2QB.FillPrice);
					OptionAnalyzePoints opPointsPut = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPointsPut.Process(mSpotPrice,st1QB.StrikePrice);
					OptionAnalyzePoints opPointsCall = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPointsCall.Process(mSpotPrice,st2QB.StrikePrice);
					drPut["CheckBox"]=false;
					drPut["NameList"]=NameCount;
					drPut["Name"]=InputName(BuyOrSell.Sell,st1QB);
					// The profitable zone is shown as "between the two strikes".
					drPut["TargetPrice"]=st1QB.StrikePrice.ToString("F0")+"與"+st2QB.StrikePrice.ToString("F0")+"之間";
					drPut["Cost"]=margin.GetStrangleMargin(SpotPrice,st2QB.StrikePrice,st1QB.StrikePrice,st2QB.FillPrice,st1QB.FillPrice);
					if(st1QB.FillPrice<= 0)
					{
						drPut["PreposePrice"]=st1QB.ReferPrice;
					}
					else
					{
						drPut["PreposePrice"]=st1QB.FillPrice;
					}
					drPut["Lot"]=1;
					drPut["Multiple"]=((float)info.MaxProfit/Convert.ToSingle(drPut["Cost"]));
					drPut["QuotationBoard"]=st1QB;
					drPut["Breakeven"]=info.PutBreakEven;
					drPut["Trend"]=BullOrBear.Bear;
					drPut["OrderKind"]=BuyOrSell.Sell;
					drPut["Analyzer"]=opPointsPut;


					drCall["CheckBox"]=false;
					drCall["NameList"]=NameCount;
					drCall["Name"]=InputName(BuyOrSell.Sell,st2QB);
					drCall["TargetPrice"]=st1QB.StrikePrice.ToString("F0")+"與"+st2QB.StrikePrice.ToString("F0")+"之間";
					drCall["Cost"]=drPut["Cost"];
					if(st2QB.FillPrice<= 0)
					{					
						drCall["PreposePrice"]=st2QB.ReferPrice;
					}
					else
					{
						drCall["PreposePrice"]=st2QB.FillPrice;
					}
					drCall["Lot"]=1;
					drCall["Multiple"]=drPut["Multiple"];				
					drCall["QuotationBoard"]=st2QB;
					drCall["Breakeven"]=info.CallBreakEven;
					drCall["Trend"]=BullOrBear.Bull;
					drCall["OrderKind"]=BuyOrSell.Sell;
					drCall["Analyzer"]=opPointsCall;

					// The tails are measured at the strikes themselves, not at the breakevens.
					double prob=1-(opPointsPut.GetPutWinProbability(mSpotPrice,st1QB.StrikePrice)+opPointsCall.GetCallWinProbability(mSpotPrice,st2QB.StrikePrice));
					drPut["Probability"]=prob;
					drCall["Probability"]=prob;
					QuotationBoard[] qba=new QuotationBoard[2];
					qba[0]=st1QB;
					qba[1]=st2QB;
					PloyMessage msg = new PloyMessage((OptionSetup.Code)FutureKind);
					msg.qBoard=qba;
					msg.SpotPrice=SpotPrice;
					msg.Royalty=info.MaxProfit;
					msg.Royalty1=st1QB.FillPrice;
					msg.Royalty2=st2QB.FillPrice;
					msg.Margin=Convert.ToInt32(drPut["Cost"]);
					msg.ProcedureFee=optionSetup.ProcedureFee*2;
					msg.FutureTax=(int)(st2QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(st1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.ExcercisePrice1=st1QB.StrikePrice;
					msg.CoverProcedureTax1=(int)(st1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.SetLossDescribe(Convert.ToSingle(drPut["Breakeven"]),Convert.ToSingle(drCall["Breakeven"]),PloyMessage.StateDescribe.Break);
					msg.LossProbability=1-Convert.ToSingle(drPut["Probability"]);
					msg.MaxLossPrice=int.MaxValue;
					msg.ExceptRateOfReturn=Convert.ToSingle(drPut["Multiple"]);
					msg.MaxWinPrice=info.MaxProfit;
					msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
					msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
					msg.CoverPrice1=st1QB.StrikePrice;
					msg.ProfitToRisk1=Convert.ToSingle(drPut["Multiple"]);
					msg.HistoryVolatility=HVolatility;
					msg.RemainDays=(int)LastDays;
					double[] TheoryFluctuation = new double[2];
					int days=GetCareDays();
					TheoryFluctuation[0]=opPointsPut.GetForecastPrice(SpotPrice,SpotPrice,st1QB.StrikePrice,st1QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
					TheoryFluctuation[1]=opPointsCall.GetForecastPrice(SpotPrice,SpotPrice,st2QB.StrikePrice,st2QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
					BuyOrSell[] bsarrys = new BuyOrSell[2];
					bsarrys[0]=BuyOrSell.Sell;
					bsarrys[1]=BuyOrSell.Sell;
					QuotationBoard[] qba2=new QuotationBoard[2];
					qba2[0]=st1QB;
					qba2[1]=st2QB;					
					msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
					drPut["Memo"]=msg;

					// The multiple must exceed 0.01 here, where the other builders only require it
					// to be positive.
					if(Convert.ToSingle(drPut["Probability"])>0.01f && Convert.ToSingle(drPut["Multiple"])>0.01f)
					{
						dtSourceSiftPloy.Rows.Add(drPut);	
						dtSourceSiftPloy.Rows.Add(drCall);

						NameCount++;
					}
				}
			}

			DataRow[] rows1=dtSourceSiftPloy.Select("","Probability DESC,NameList");
			for(int i=0;i<rows1.Length;i=i+2)
			{
				if(i==0) 
				{
					rows1[i]["CheckBox"] = true;
					rows1[i+1]["CheckBox"] = true;
				}
				rows1[i]["NameList"]=(i/2)+1;
				rows1[i+1]["NameList"]=rows1[i]["NameList"];
			}

			return dtSourceSiftPloy;
		}

		/// <summary>
		/// Enumerates long butterflies with calls and then with puts. Each has a long lower wing,
		/// two short middle options and a long upper wing two gaps or more apart, and adds three
		/// rows per combination.
		/// </summary>
		private DataTable ButterflySpread()
		{
			// The window runs from two gaps below the money to two gaps above.
			float txoATM=AtTheMoney() - 2*mStrikePirceGap;
			float maxStrikePrice=txoATM+4*mStrikePirceGap;
			
			DataTable dtSourceSiftPloy = new DataTable();
			CreateSourceSiftPloy(dtSourceSiftPloy);
			QuotationBoard qb = null;
			Hashtable mtmp = new Hashtable(htInfoKeys.Count);
			lock(htInfoKeys.SyncRoot)
			{
				lock(htInfo.SyncRoot)
				{
					for(int i=0;i<htInfoKeys.Count;i++)
					{
						qb=(QuotationBoard)htInfo[htInfoKeys[i].ToString()];
						if(qb == null) return null;
						if(qb.StrikePrice>=txoATM && qb.StrikePrice<=maxStrikePrice)
						{
							mtmp.Add(qb.StrikePrice.ToString("F0")+qb.fKey.StringOption,qb);
						}
					}
				}
			}
			FutureMargin margin = new FutureMargin((FutureMargin.Code)FutureKind);
			int NameCount=1;
			// The wings sit at least two gaps apart, so the midpoint falls on a listed strike.
			float gap=mStrikePirceGap*2;

			for(float s1=txoATM;s1<maxStrikePrice;s1+=mStrikePirceGap)
			{
				QuotationBoard s1QB=(QuotationBoard)mtmp[s1.ToString()+"C"];
				if(s1QB==null) break;
				// With at-the-money 8400 and gap 100, the combinations are 8200/8300/8400,
				// 8200/8400/8600, 8300/8400/8500 and 8400/8500/8600.
				for(float s2=s1+gap;s2<=maxStrikePrice;s2+=gap)
				{
					// The variable names are crossed: s3QB is the upper wing at s2, and s2QB is
					// the middle strike at s3.
					float s3=(s1+s2)/2;
					QuotationBoard s3QB=(QuotationBoard)mtmp[s2.ToString()+"C"];
					if(s3QB==null) break;
					QuotationBoard s2QB=(QuotationBoard)mtmp[s3.ToString()+"C"];
					if(s2QB==null) break;
					OptionAnalyzePoints opPoints = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPoints.Process(mSpotPrice,s1QB.StrikePrice);
					OptionAnalyzePoints opPoints2 = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPoints2.Process(mSpotPrice,s2QB.StrikePrice);
					// Doubles the middle analyzer's Greeks to match the middle row's lot count of
					// 2.
					opPoints2.CallDelta+=opPoints2.CallDelta;
					opPoints2.CallGamma+=opPoints2.CallGamma;
					opPoints2.CallLambda+=opPoints2.CallLambda;
					opPoints2.CallRho+=opPoints2.CallRho;
					opPoints2.CallTheta+=opPoints2.CallTheta;
					opPoints2.CallVega+=opPoints2.CallVega;
					OptionAnalyzePoints opPoints3 = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPoints3.Process(mSpotPrice,s3QB.StrikePrice);
					DataRow dr=dtSourceSiftPloy.NewRow();
					DataRow dr2=dtSourceSiftPloy.NewRow();
					DataRow dr1=dtSourceSiftPloy.NewRow();
					
					// Strikes run lower, middle, upper. Example: calls at 260, 190 and 130 give a
					// net debit of 10 points, maximum profit 4500 and maximum loss −500 at
					// multiplier 50, and breakevens 8210 and 8390.
					PloyInfo info = GetButterflyInfo(1,s1QB.StrikePrice,s2QB.StrikePrice,s3QB.StrikePrice,s1QB.FillPrice,s2QB.FillPrice,s3QB.FillPrice);
					dr["CheckBox"]=false;
					dr["NameList"]=NameCount;
					dr["Name"]=InputName(BuyOrSell.Buy,s1QB);
					dr["TargetPrice"]=s2QB.StrikePrice.ToString("F0")+"點";
					// Cost is both wing premiums plus the call-writing margin on the middle
					// strike.
					dr["Cost"]=s1QB.FillPrice*optionSetup.OptionMultiple+s3QB.FillPrice*optionSetup.OptionMultiple+margin.GetSellCallMargin(SpotPrice,s2QB.StrikePrice,s2QB.FillPrice);
					dr["Lot"]=1;
					if(s1QB.FillPrice<= 0)
					{
						dr["PreposePrice"]=s1QB.ReferPrice;
					}
					else
					{
						dr["PreposePrice"]=s1QB.FillPrice;
					}
					// One minus the chances of ending below the lower breakeven or above the upper
					// one.
					dr["Probability"]=1 - opPoints.GetPutWinProbability(mSpotPrice,info.PutBreakEven) - opPoints3.GetCallWinProbability(mSpotPrice,info.CallBreakEven);
					dr["Multiple"]=(info.MaxProfit / Convert.ToSingle(dr["Cost"]));
					dr["QuotationBoard"]=s1QB;
					dr["OrderKind"]=BuyOrSell.Buy;
					dr["Breakeven"]=info.PutBreakEven;
					dr["Trend"]=BullOrBear.Bear;
					dr["Analyzer"]=opPoints;

					dr1["CheckBox"]=false;
					dr1["NameList"]=NameCount;
					dr1["Name"]=InputName(BuyOrSell.Sell,s2QB);
					dr1["TargetPrice"]=dr["TargetPrice"];
					dr1["Cost"]=dr["Cost"];
					// The middle strike is sold twice.
					dr1["Lot"]=2;
					if(s2QB.FillPrice<= 0)
					{
						dr1["PreposePrice"]=s2QB.ReferPrice;
					}
					else
					{
						dr1["PreposePrice"]=s2QB.FillPrice;
					}
					dr1["Probability"]=dr["Probability"];
					dr1["Multiple"]=dr["Multiple"];
					dr1["QuotationBoard"]=s2QB;
					dr1["OrderKind"]=BuyOrSell.Sell;
					dr1["Analyzer"]=opPoints2;

					dr2["CheckBox"]=false;
					dr2["NameList"]=NameCount;
					dr2["Name"]=InputName(BuyOrSell.Buy,s3QB);
					dr2["TargetPrice"]=dr["TargetPrice"];
					dr2["Cost"]=dr["Cost"];
					dr2["Lot"]=1;
					if(s3QB.FillPrice<= 0)
					{
						dr2["PreposePrice"]=s3QB.ReferPrice;
					}
					else
					{
						dr2["PreposePrice"]=s3QB.FillPrice;
					}
					dr2["Probability"]=dr["Probability"];
					dr2["Multiple"]=dr["Multiple"];
					dr2["QuotationBoard"]=s3QB;
					dr2["OrderKind"]=BuyOrSell.Buy;
					dr2["Breakeven"]=info.CallBreakEven;
					dr2["Trend"]=BullOrBear.Bull;
					dr2["Analyzer"]=opPoints3;

					QuotationBoard[] qba=new QuotationBoard[3];
					qba[0]=s1QB;
					qba[1]=s2QB;
					qba[2]=s3QB;
					PloyMessage msg = new PloyMessage((OptionSetup.Code)FutureKind);
					msg.qBoard=qba;
					msg.SpotPrice=SpotPrice;
					// Net premium for two sold middles against two bought wings; negative means a
					// debit.
					msg.Royalty=(int)(s2QB.FillPrice*optionSetup.OptionMultiple*2-s1QB.FillPrice*optionSetup.OptionMultiple-s3QB.FillPrice*optionSetup.OptionMultiple);
					msg.Royalty1=s1QB.FillPrice;
					msg.Royalty2=s3QB.FillPrice;
					msg.Margin=(int)margin.GetSellCallMargin(SpotPrice,s2QB.StrikePrice,s2QB.FillPrice);
					// Four contracts mean four handling fees.
					msg.ProcedureFee=optionSetup.ProcedureFee*4;
					// The middle premium is taxed twice.
					msg.FutureTax=(int)(s3QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(s1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(s2QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax*2);
					msg.ExcercisePrice1=s2QB.StrikePrice;
					msg.CoverProcedureTax1=(int)(s1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.CoverProcedureTax2=(int)(s3QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.SetLossDescribe(Convert.ToSingle(dr["Breakeven"]),Convert.ToSingle(dr2["Breakeven"]),PloyMessage.StateDescribe.Break);
					msg.LossProbability=1-Convert.ToSingle(dr["Probability"]);
					msg.MaxLossPrice=Math.Abs(info.MaxLoss);
					msg.ExceptRateOfReturn=Convert.ToSingle(dr["Multiple"]);
					msg.MaxWinPrice=info.MaxProfit;
					msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
					msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
					msg.CoverPrice1=s1QB.StrikePrice;
					msg.ProfitToRisk1=Convert.ToSingle(dr["Multiple"]);
					msg.HistoryVolatility=HVolatility;
					msg.RemainDays=(int)LastDays;
					double[] TheoryFluctuation = new double[3];
					int days=GetCareDays();
					TheoryFluctuation[0]=opPoints.GetForecastPrice(SpotPrice,SpotPrice,s1QB.StrikePrice,s1QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
					TheoryFluctuation[1]=opPoints2.GetForecastPrice(SpotPrice,SpotPrice,s3QB.StrikePrice,s3QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
					TheoryFluctuation[2]=opPoints3.GetForecastPrice(SpotPrice,SpotPrice,s2QB.StrikePrice,s2QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
					BuyOrSell[] bsarrys = new BuyOrSell[3];
					bsarrys[0]=BuyOrSell.Buy;
					bsarrys[1]=BuyOrSell.Buy;
					bsarrys[2]=BuyOrSell.Sell;
					QuotationBoard[] qba2=new QuotationBoard[3];
					qba2[0]=s1QB;
					qba2[1]=s3QB;
					qba2[2]=s2QB;
					msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
					dr["Memo"]=msg;

					if(Convert.ToSingle(dr["Probability"])>0.01f && Convert.ToSingle(dr["Multiple"])>0)
					{
						// Three rows per combination, lower wing first. The final re-rank steps by
						// three.
						dtSourceSiftPloy.Rows.Add(dr);
						dtSourceSiftPloy.Rows.Add(dr1);	
						dtSourceSiftPloy.Rows.Add(dr2);
						NameCount++;
					}
				}
			}

			// Repeats the butterfly search with puts. NameCount carries on, so put butterflies are
			// numbered after the call ones.
			for(float s1=txoATM;s1<maxStrikePrice;s1+=mStrikePirceGap)
			{
				QuotationBoard s1QB=(QuotationBoard)mtmp[s1.ToString()+"P"];
				if(s1QB==null) break;
				for(float s2=s1+gap;s2<=maxStrikePrice;s2+=gap)
				{
					float s3=(s1+s2)/2;
					QuotationBoard s3QB=(QuotationBoard)mtmp[s2.ToString()+"P"];
					if(s3QB==null) break;
					QuotationBoard s2QB=(QuotationBoard)mtmp[s3.ToString()+"P"];
					if(s2QB==null) break;
					OptionAnalyzePoints opPoints = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPoints.Process(mSpotPrice,s1QB.StrikePrice);
					OptionAnalyzePoints opPoints2 = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPoints2.Process(mSpotPrice,s2QB.StrikePrice);
					// Doubles the put Greeks of the middle strike, as the call pass does for call
					// Greeks.
					opPoints2.PutDelta+=opPoints2.PutDelta;
					opPoints2.PutGamma+=opPoints2.PutGamma;
					opPoints2.PutLambda+=opPoints2.PutLambda;
					opPoints2.PutRho+=opPoints2.PutRho;
					opPoints2.PutTheta+=opPoints2.PutTheta;
					opPoints2.PutVega+=opPoints2.PutVega;
					OptionAnalyzePoints opPoints3 = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPoints3.Process(mSpotPrice,s3QB.StrikePrice);
					//加入買進,賣出的DataRow
					DataRow dr=dtSourceSiftPloy.NewRow();
					DataRow dr2=dtSourceSiftPloy.NewRow();
					DataRow dr1=dtSourceSiftPloy.NewRow();
					
					PloyInfo info = GetButterflyInfo(1,s1QB.StrikePrice,s2QB.StrikePrice,s3QB.StrikePrice,s1QB.FillPrice,s2QB.FillPrice,s3QB.FillPrice);
					dr["CheckBox"]=false;
					dr["NameList"]=NameCount;
					dr["Name"]=InputName(BuyOrSell.Buy,s1QB);
					dr["TargetPrice"]=s2QB.StrikePrice.ToString("F0")+"點";
					// The middle strike uses the put-writing margin in this pass.
					dr["Cost"]=s1QB.FillPrice*optionSetup.OptionMultiple+s3QB.FillPrice*optionSetup.OptionMultiple+margin.GetSellPutMargin(SpotPrice,s2QB.StrikePrice,s2QB.FillPrice);
					dr["Lot"]=1;
					if(s1QB.FillPrice<= 0)
					{
						dr["PreposePrice"]=s1QB.ReferPrice;
					}
					else
					{
						dr["PreposePrice"]=s1QB.FillPrice;
					}
					dr["Probability"]=1 - opPoints.GetPutWinProbability(mSpotPrice,info.PutBreakEven) - opPoints3.GetCallWinProbability(mSpotPrice,info.CallBreakEven);
					dr["Multiple"]=(info.MaxProfit / Convert.ToSingle(dr["Cost"]));
					dr["QuotationBoard"]=s1QB;
					dr["OrderKind"]=BuyOrSell.Buy;
					dr["Breakeven"]=info.PutBreakEven;
					dr["Trend"]=BullOrBear.Bear;
					dr["Analyzer"]=opPoints;


					dr1["CheckBox"]=false;
					dr1["NameList"]=NameCount;
					dr1["Name"]=InputName(BuyOrSell.Sell,s2QB);
					dr1["TargetPrice"]=dr["TargetPrice"];
					dr1["Cost"]=dr["Cost"];
					dr1["Lot"]=2;
					if(s2QB.FillPrice<= 0)
					{
						dr1["PreposePrice"]=s2QB.ReferPrice;
					}
					else
					{
						dr1["PreposePrice"]=s2QB.FillPrice;
					}
					dr1["Probability"]=dr["Probability"];
					dr1["Multiple"]=dr["Multiple"];
					dr1["QuotationBoard"]=s2QB;
					dr1["OrderKind"]=BuyOrSell.Sell;
					dr1["Analyzer"]=opPoints2;


					dr2["CheckBox"]=false;
					dr2["NameList"]=NameCount;
					dr2["Name"]=InputName(BuyOrSell.Buy,s3QB);
					dr2["TargetPrice"]=dr["TargetPrice"];
					dr2["Cost"]=dr["Cost"];
					dr2["Lot"]=1;
					if(s3QB.FillPrice<= 0)
					{
						dr2["PreposePrice"]=s3QB.ReferPrice;
					}
					else
					{
						dr2["PreposePrice"]=s3QB.FillPrice;
					}
					dr2["Probability"]=dr["Probability"];
					dr2["Multiple"]=dr["Multiple"];
					dr2["QuotationBoard"]=s3QB;
					dr2["OrderKind"]=BuyOrSell.Buy;
					dr2["Breakeven"]=info.CallBreakEven;
					dr2["Trend"]=BullOrBear.Bull;
					dr2["Analyzer"]=opPoints3;
					
					QuotationBoard[] qba=new QuotationBoard[3];
					qba[0]=s1QB;
					qba[1]=s2QB;
					qba[2]=s3QB;
					PloyMessage msg = new PloyMessage((OptionSetup.Code)FutureKind);
					msg.qBoard=qba;
					msg.SpotPrice=SpotPrice;
					msg.Royalty=(int)(s2QB.FillPrice*optionSetup.OptionMultiple*2-s1QB.FillPrice*optionSetup.OptionMultiple-s3QB.FillPrice*optionSetup.OptionMultiple);
					msg.Royalty1=s1QB.FillPrice;
					msg.Royalty2=s3QB.FillPrice;
					msg.Margin=(int)margin.GetSellPutMargin(SpotPrice,s2QB.StrikePrice,s2QB.FillPrice);
					msg.ProcedureFee=optionSetup.ProcedureFee*4;
					msg.FutureTax=(int)(s3QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(s1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(s2QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax*2);
					msg.ExcercisePrice1=s2QB.StrikePrice;
					msg.CoverProcedureTax1=(int)(s1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.CoverProcedureTax2=(int)(s3QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.SetLossDescribe(Convert.ToSingle(dr["Breakeven"]),Convert.ToSingle(dr2["Breakeven"]),PloyMessage.StateDescribe.Break);
					msg.LossProbability=1-Convert.ToSingle(dr["Probability"]);
					msg.MaxLossPrice=Math.Abs(info.MaxLoss);
					msg.ExceptRateOfReturn=Convert.ToSingle(dr["Multiple"]);
					msg.MaxWinPrice=info.MaxProfit;
					msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
					msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
					msg.CoverPrice1=s1QB.StrikePrice;
					msg.ProfitToRisk1=Convert.ToSingle(dr["Multiple"]);
					msg.HistoryVolatility=HVolatility;
					msg.RemainDays=(int)LastDays;
					double[] TheoryFluctuation = new double[3];
					int days=GetCareDays();
					TheoryFluctuation[0]=opPoints.GetForecastPrice(SpotPrice,SpotPrice,s1QB.StrikePrice,s1QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
					TheoryFluctuation[1]=opPoints2.GetForecastPrice(SpotPrice,SpotPrice,s3QB.StrikePrice,s3QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
					TheoryFluctuation[2]=opPoints3.GetForecastPrice(SpotPrice,SpotPrice,s2QB.StrikePrice,s2QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
					BuyOrSell[] bsarrys = new BuyOrSell[3];
					bsarrys[0]=BuyOrSell.Buy;
					bsarrys[1]=BuyOrSell.Buy;
					bsarrys[2]=BuyOrSell.Sell;
					QuotationBoard[] qba2=new QuotationBoard[3];
					qba2[0]=s1QB;
					qba2[1]=s3QB;
					qba2[2]=s2QB;
					msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
					dr["Memo"]=msg;

					if(Convert.ToSingle(dr["Probability"])>0.01f && Convert.ToSingle(dr["Multiple"])>0)
					{
						dtSourceSiftPloy.Rows.Add(dr);
						dtSourceSiftPloy.Rows.Add(dr1);	
						dtSourceSiftPloy.Rows.Add(dr2);
						NameCount++;
					}
				}
			}

			// Ranks triples by probability and numbers them. For example, nine sorted rows get
			// 1,1,1,2,2,2,3,3,3.
			DataRow[] rows1=dtSourceSiftPloy.Select("","Probability DESC,NameList");
			for(int i=0;i<rows1.Length;i=i+3)
			{
				if(i==0) 
				{
					rows1[i]["CheckBox"] = true;
					rows1[i+1]["CheckBox"] = true;
					rows1[i+2]["CheckBox"] = true;
				}
				rows1[i]["NameList"]=(i/3)+1;
				rows1[i+1]["NameList"]=rows1[i]["NameList"];
				rows1[i+2]["NameList"]=rows1[i]["NameList"];
			}
			return dtSourceSiftPloy;
		}

		/// <summary>
		/// Enumerates four-strike condor-style ("eagle") positions with calls and then with puts:
		/// long the outer strikes and short the two inner ones, on consecutive strikes.
		/// </summary>
		private DataTable EagleSpread()
		{
			// The window runs from three gaps below the money to two gaps above. For example, 8100
			// through 8600.
			float txoATM=AtTheMoney() - 3*mStrikePirceGap;
			float maxStrikePrice=txoATM+5*mStrikePirceGap;
			
			DataTable dtSourceSiftPloy = new DataTable();
			CreateSourceSiftPloy(dtSourceSiftPloy);
			QuotationBoard qb = null;
			Hashtable mtmp = new Hashtable(htInfoKeys.Count);
			lock(htInfoKeys.SyncRoot)
			{
				lock(htInfo.SyncRoot)
				{
					for(int i=0;i<htInfoKeys.Count;i++)
					{
						qb=(QuotationBoard)htInfo[htInfoKeys[i].ToString()];
						if(qb == null) return null;
						if(qb.StrikePrice>=txoATM && qb.StrikePrice<=maxStrikePrice)
						{
							mtmp.Add(qb.StrikePrice.ToString("F0")+qb.fKey.StringOption,qb);
						}
					}
				}
			}
			FutureMargin margin = new FutureMargin((FutureMargin.Code)FutureKind);
			int NameCount=1;
			// The outer strikes sit three gaps apart.
			float gap=mStrikePirceGap*3;
			
			for(float s1=txoATM;s1<maxStrikePrice;s1+=mStrikePirceGap)
			{

				QuotationBoard s1QB=(QuotationBoard)mtmp[s1.ToString()+"C"];
				if(s1QB==null) break;
				// The window spans five gaps, so each lower strike gets at most one combination.
				// For example, 8100 through 8400 and 8200 through 8500.
				for(float s2=s1+gap;s2<=maxStrikePrice;s2+=gap)
				{
					// The two short strikes are always the next two strikes above the lower wing.
					float s201=s1+mStrikePirceGap;
					float s202=s1+2*mStrikePirceGap;
					QuotationBoard s2QB=(QuotationBoard)mtmp[s2.ToString()+"C"];
					if(s2QB==null) break;
					QuotationBoard s201QB=(QuotationBoard)mtmp[s201.ToString()+"C"];
					if(s201QB==null) break;
					QuotationBoard s202QB=(QuotationBoard)mtmp[s202.ToString()+"C"];
					if(s202QB==null) break;
					OptionAnalyzePoints opPoints = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPoints.Process(mSpotPrice,s1QB.StrikePrice);
					OptionAnalyzePoints opPoints2 = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPoints2.Process(mSpotPrice,s201QB.StrikePrice);
					OptionAnalyzePoints opPoints3 = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPoints3.Process(mSpotPrice,s202QB.StrikePrice);
					OptionAnalyzePoints opPoints4 = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPoints4.Process(mSpotPrice,s2QB.StrikePrice);
					DataRow dr=dtSourceSiftPloy.NewRow();
					DataRow dr2=dtSourceSiftPloy.NewRow();
					DataRow dr3=dtSourceSiftPloy.NewRow();
					DataRow dr4=dtSourceSiftPloy.NewRow();
					// Example: strikes 8100, 8200, 8300 and 8400 priced 320, 250, 190 and 140 give
					// a debit of 20 points. That is maximum profit 4000 and maximum loss −1000 at
					// multiplier 50, breakevens 8120 and 8380, and a center of 8250.
					PloyInfo info = GetEagleInfo(1,s1QB.StrikePrice,s201QB.StrikePrice,s202QB.StrikePrice,s2QB.StrikePrice,s1QB.FillPrice,s201QB.FillPrice,s202QB.FillPrice,s2QB.FillPrice);
					dr["CheckBox"]=false;
					dr["NameList"]=NameCount;
					dr["Name"]=InputName(BuyOrSell.Buy,s1QB);
					dr["TargetPrice"]=s201QB.StrikePrice.ToString("F0")+"與"+s202QB.StrikePrice.ToString("F0")+"之間";
					// Cost is the sum of the two spread margins, each pairing a wing with its
					// neighbouring short strike.
					dr["Cost"]=margin.GetSpreadMargin(SpotPrice,s201QB.StrikePrice,s1QB.StrikePrice)+margin.GetSpreadMargin(SpotPrice,s202QB.StrikePrice,s2QB.StrikePrice);
					dr["Lot"]=1;
					if(s1QB.FillPrice<= 0)
					{
						dr["PreposePrice"]=s1QB.ReferPrice;
					}
					else
					{
						dr["PreposePrice"]=s1QB.FillPrice;
					}
					// One minus the two tail chances beyond the breakevens.
					dr["Probability"]=1 - opPoints.GetPutWinProbability(mSpotPrice,info.PutBreakEven) -opPoints4.GetCallWinProbability(mSpotPrice,info.CallBreakEven);
					dr["Multiple"]=(info.MaxProfit / Convert.ToSingle(dr["Cost"]));
					dr["QuotationBoard"]=s1QB;
					dr["OrderKind"]=BuyOrSell.Buy;
					dr["Breakeven"]=info.PutBreakEven;
					dr["Trend"]=BullOrBear.Bear;
					dr["Analyzer"]=opPoints;


					dr2["CheckBox"]=false;
					dr2["NameList"]=NameCount;
					dr2["Name"]=InputName(BuyOrSell.Sell,s201QB);
					dr2["TargetPrice"]=dr["TargetPrice"];
					dr2["Cost"]=dr["Cost"];
					dr2["Lot"]=1;
					if(s201QB.FillPrice<= 0)
					{
						dr2["PreposePrice"]=s201QB.ReferPrice;
					}
					else
					{
						dr2["PreposePrice"]=s201QB.FillPrice;
					}
					dr2["Probability"]=dr["Probability"];
					dr2["Multiple"]=dr["Multiple"];
					dr2["QuotationBoard"]=s201QB;
					dr2["OrderKind"]=BuyOrSell.Sell;
					dr2["Analyzer"]=opPoints2;

					dr3["CheckBox"]=false;
					dr3["NameList"]=NameCount;
					dr3["Name"]=InputName(BuyOrSell.Sell,s202QB);
					dr3["TargetPrice"]=dr["TargetPrice"];
					dr3["Cost"]=dr["Cost"];
					dr3["Lot"]=1;
					if(s202QB.FillPrice<= 0)
					{
						dr3["PreposePrice"]=s202QB.ReferPrice;
					}
					else
					{
						dr3["PreposePrice"]=s202QB.FillPrice;
					}
					dr3["Probability"]=dr["Probability"];
					dr3["Multiple"]=dr["Multiple"];
					dr3["QuotationBoard"]=s202QB;
					dr3["OrderKind"]=BuyOrSell.Sell;
					dr3["Analyzer"]=opPoints3;

					dr4["CheckBox"]=false;
					dr4["NameList"]=NameCount;
					dr4["Name"]=InputName(BuyOrSell.Buy,s2QB);
					dr4["TargetPrice"]=dr["TargetPrice"];
					dr4["Cost"]=dr["Cost"];
					dr4["Lot"]=1;
					if(s2QB.FillPrice<= 0)
					{
						dr4["PreposePrice"]=s2QB.ReferPrice;
					}
					else
					{
						dr4["PreposePrice"]=s2QB.FillPrice;
					}
					dr4["Probability"]=dr["Probability"];
					dr4["Multiple"]=dr["Multiple"];
					dr4["QuotationBoard"]=s2QB;
					dr4["OrderKind"]=BuyOrSell.Buy;
					dr4["Breakeven"]=info.CallBreakEven;
					dr4["Trend"]=BullOrBear.Bull;
					dr4["Analyzer"]=opPoints4;
					QuotationBoard[] qba=new QuotationBoard[4];
					qba[0]=s1QB;
					qba[1]=s201QB;
					qba[2]=s202QB;
					qba[3]=s2QB;
					PloyMessage msg=new PloyMessage((OptionSetup.Code)FutureKind);
					msg.qBoard=qba;
					msg.SpotPrice=SpotPrice;
					// Premium from the two short strikes minus the two long wings; negative means
					// a debit.
					msg.Royalty=(int)(s201QB.FillPrice*optionSetup.OptionMultiple+s202QB.FillPrice*optionSetup.OptionMultiple-s1QB.FillPrice*optionSetup.OptionMultiple-s2QB.FillPrice*optionSetup.OptionMultiple);
					msg.Royalty1=s1QB.FillPrice;
					msg.Royalty2=s2QB.FillPrice;
					msg.Margin=(int)margin.GetSellCallMargin(SpotPrice,s201QB.StrikePrice,s202QB.FillPrice);
					msg.ProcedureFee=optionSetup.ProcedureFee*4;
					msg.FutureTax=(int)(s2QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(s1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(s201QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(s202QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.ExcercisePrice1=s201QB.StrikePrice;
					msg.ExcercisePrice2=s202QB.StrikePrice;
					msg.CoverProcedureTax1=(int)(s201QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.CoverProcedureTax2=(int)(s202QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.SetLossDescribe(Convert.ToSingle(dr["Breakeven"]),Convert.ToSingle(dr4["Breakeven"]),PloyMessage.StateDescribe.Break);
					msg.LossProbability=1-Convert.ToSingle(dr["Probability"]);
					msg.MaxLossPrice=Math.Abs(info.MaxLoss);
					msg.ExceptRateOfReturn=Convert.ToSingle(dr["Multiple"]);
					msg.MaxWinPrice=info.MaxProfit;
					msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
					msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
					msg.CoverPrice1=s1QB.StrikePrice;
					msg.ProfitToRisk1=Convert.ToSingle(dr["Multiple"]);
					msg.HistoryVolatility=HVolatility;
					msg.RemainDays=(int)LastDays;
					
					double[] TheoryFluctuation = new double[4];
					int days=GetCareDays();
					TheoryFluctuation[0]=opPoints.GetForecastPrice(SpotPrice,SpotPrice,s1QB.StrikePrice,s1QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
					TheoryFluctuation[1]=opPoints2.GetForecastPrice(SpotPrice,SpotPrice,s2QB.StrikePrice,s2QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
					TheoryFluctuation[2]=opPoints3.GetForecastPrice(SpotPrice,SpotPrice,s201QB.StrikePrice,s201QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
					TheoryFluctuation[3]=opPoints3.GetForecastPrice(SpotPrice,SpotPrice,s202QB.StrikePrice,s202QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
					BuyOrSell[] bsarrys = new BuyOrSell[4];
					bsarrys[0]=BuyOrSell.Buy;
					bsarrys[1]=BuyOrSell.Buy;
					bsarrys[2]=BuyOrSell.Sell;
					bsarrys[3]=BuyOrSell.Sell;
					QuotationBoard[] qba2=new QuotationBoard[4];
					qba2[0]=s1QB;
					qba2[1]=s2QB;
					qba2[2]=s201QB;
					qba2[3]=s202QB;					
					msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
					dr["Memo"]=msg;

					if(Convert.ToSingle(dr["Probability"])>0.01f && Convert.ToSingle(dr["Multiple"])>0)
					{
						dtSourceSiftPloy.Rows.Add(dr);
						dtSourceSiftPloy.Rows.Add(dr2);					
						dtSourceSiftPloy.Rows.Add(dr3);
						dtSourceSiftPloy.Rows.Add(dr4);
						NameCount++;
					}
				}
			}
			// Repeats the search with puts, continuing the shared NameCount.
			for(float s1=txoATM;s1<maxStrikePrice;s1+=mStrikePirceGap)
			{
				QuotationBoard s1QB=(QuotationBoard)mtmp[s1.ToString()+"P"];
				if(s1QB==null) break;
				for(float s2=s1+gap;s2<=maxStrikePrice;s2+=gap)
				{
					float s201=s1+mStrikePirceGap;
					float s202=s1+2*mStrikePirceGap;
					QuotationBoard s2QB=(QuotationBoard)mtmp[s2.ToString()+"P"];
					if(s2QB==null) break;
					QuotationBoard s201QB=(QuotationBoard)mtmp[s201.ToString()+"P"];
					if(s201QB==null) break;
					QuotationBoard s202QB=(QuotationBoard)mtmp[s202.ToString()+"P"];
					if(s202QB==null) break;
					OptionAnalyzePoints opPoints = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPoints.Process(mSpotPrice,s1QB.StrikePrice);
					OptionAnalyzePoints opPoints2 = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPoints2.Process(mSpotPrice,s201QB.StrikePrice);
					OptionAnalyzePoints opPoints3 = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPoints3.Process(mSpotPrice,s202QB.StrikePrice);
					OptionAnalyzePoints opPoints4 = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
					opPoints4.Process(mSpotPrice,s2QB.StrikePrice);
					DataRow dr=dtSourceSiftPloy.NewRow();
					DataRow dr2=dtSourceSiftPloy.NewRow();
					DataRow dr3=dtSourceSiftPloy.NewRow();
					DataRow dr4=dtSourceSiftPloy.NewRow();
					PloyInfo info = GetEagleInfo(1,s1QB.StrikePrice,s201QB.StrikePrice,s202QB.StrikePrice,s2QB.StrikePrice,s1QB.FillPrice,s201QB.FillPrice,s202QB.FillPrice,s2QB.FillPrice);
					dr["CheckBox"]=false;
					dr["NameList"]=NameCount;
					dr["Name"]=InputName(BuyOrSell.Buy,s1QB);
					dr["TargetPrice"]=s201QB.StrikePrice.ToString("F0")+"與"+s202QB.StrikePrice.ToString("F0")+"之間";
					dr["Cost"]=margin.GetSpreadMargin(SpotPrice,s201QB.StrikePrice,s1QB.StrikePrice)+margin.GetSpreadMargin(SpotPrice,s202QB.StrikePrice,s2QB.StrikePrice);
					dr["Lot"]=1;
					if(s1QB.FillPrice<= 0)
					{
						dr["PreposePrice"]=s1QB.ReferPrice;
					}
					else
					{
						dr["PreposePrice"]=s1QB.FillPrice;
					}
					dr["Probability"]=1 - opPoints.GetPutWinProbability(mSpotPrice,info.PutBreakEven) -opPoints4.GetCallWinProbability(mSpotPrice,info.CallBreakEven);
					dr["Multiple"]=(info.MaxProfit / Convert.ToSingle(dr["Cost"]));
					dr["QuotationBoard"]=s1QB;
					dr["OrderKind"]=BuyOrSell.Buy;
					dr["Breakeven"]=info.PutBreakEven;
					dr["Trend"]=BullOrBear.Bear;
					dr["Analyzer"]=opPoints;


					dr2["CheckBox"]=false;
					dr2["NameList"]=NameCount;
					dr2["Name"]=InputName(BuyOrSell.Sell,s201QB);
					dr2["TargetPrice"]=dr["TargetPrice"];
					dr2["Cost"]=dr["Cost"];
					dr2["Lot"]=1;
					if(s201QB.FillPrice<= 0)
					{
						dr2["PreposePrice"]=s201QB.ReferPrice;
					}
					else
					{
						dr2["PreposePrice"]=s201QB.FillPrice;
					}
					dr2["Probability"]=dr["Probability"];
					dr2["Multiple"]=dr["Multiple"];
					dr2["QuotationBoard"]=s201QB;
					dr2["OrderKind"]=BuyOrSell.Sell;
					dr2["Analyzer"]=opPoints2;

					dr3["CheckBox"]=false;
					dr3["NameList"]=NameCount;
					dr3["Name"]=InputName(BuyOrSell.Sell,s202QB);
					dr3["TargetPrice"]=dr["TargetPrice"];
					dr3["Cost"]=dr["Cost"];
					dr3["Lot"]=1;
					if(s202QB.FillPrice<= 0)
					{
						dr3["PreposePrice"]=s202QB.ReferPrice;
					}
					else
					{
						dr3["PreposePrice"]=s202QB.FillPrice;
					}
					dr3["Probability"]=dr["Probability"];
					dr3["Multiple"]=dr["Multiple"];
					dr3["QuotationBoard"]=s202QB;
					dr3["OrderKind"]=BuyOrSell.Sell;
					dr3["Analyzer"]=opPoints3;

					dr4["CheckBox"]=false;
					dr4["NameList"]=NameCount;
					dr4["Name"]=InputName(BuyOrSell.Buy,s2QB);
					dr4["TargetPrice"]=dr["TargetPrice"];
					dr4["Cost"]=dr["Cost"];
					dr4["Lot"]=1;
					if(s2QB.FillPrice<= 0)
					{
						dr4["PreposePrice"]=s2QB.ReferPrice;
					}
					else
					{
						dr4["PreposePrice"]=s2QB.FillPrice;
					}
					dr4["Probability"]=dr["Probability"];
					dr4["Multiple"]=dr["Multiple"];
					dr4["QuotationBoard"]=s2QB;
					dr4["OrderKind"]=BuyOrSell.Buy;
					dr4["Breakeven"]=info.CallBreakEven;
					dr4["Trend"]=BullOrBear.Bull;
					dr4["Analyzer"]=opPoints4;
					
					QuotationBoard[] qba=new QuotationBoard[4];
					qba[0]=s1QB;
					qba[1]=s201QB;
					qba[2]=s202QB;
					qba[3]=s2QB;
					PloyMessage msg=new PloyMessage((OptionSetup.Code)FutureKind);
					msg.qBoard=qba;
					msg.SpotPrice=SpotPrice;
					msg.Royalty=(int)(s201QB.FillPrice*optionSetup.OptionMultiple+s202QB.FillPrice*optionSetup.OptionMultiple-s1QB.FillPrice*optionSetup.OptionMultiple-s2QB.FillPrice*optionSetup.OptionMultiple);
					msg.Royalty1=s1QB.FillPrice;
					msg.Royalty2=s2QB.FillPrice;
					msg.Margin=(int)margin.GetSellCallMargin(SpotPrice,s201QB.StrikePrice,s202QB.FillPrice);
					msg.ProcedureFee=optionSetup.ProcedureFee*4;
					msg.FutureTax=(int)(s2QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(s1QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(s201QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax)+(int)(s202QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.ExcercisePrice1=s201QB.StrikePrice;
					msg.ExcercisePrice2=s202QB.StrikePrice;
					msg.CoverProcedureTax1=(int)(s201QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.CoverProcedureTax2=(int)(s202QB.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					msg.SetLossDescribe(Convert.ToSingle(dr["Breakeven"]),Convert.ToSingle(dr4["Breakeven"]),PloyMessage.StateDescribe.Break);
					msg.LossProbability=1-Convert.ToSingle(dr["Probability"]);
					msg.MaxLossPrice=Math.Abs(info.MaxLoss);
					msg.ExceptRateOfReturn=Convert.ToSingle(dr["Multiple"]);
					msg.MaxWinPrice=info.MaxProfit;
					msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
					msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
					msg.CoverPrice1=s1QB.StrikePrice;
					msg.ProfitToRisk1=Convert.ToSingle(dr["Multiple"]);
					msg.HistoryVolatility=HVolatility;
					msg.RemainDays=(int)LastDays;
					
					double[] TheoryFluctuation = new double[4];
					int days=GetCareDays();
					TheoryFluctuation[0]=opPoints.GetForecastPrice(SpotPrice,SpotPrice,s1QB.StrikePrice,s1QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
					TheoryFluctuation[1]=opPoints2.GetForecastPrice(SpotPrice,SpotPrice,s2QB.StrikePrice,s2QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
					TheoryFluctuation[2]=opPoints3.GetForecastPrice(SpotPrice,SpotPrice,s201QB.StrikePrice,s201QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
					TheoryFluctuation[3]=opPoints3.GetForecastPrice(SpotPrice,SpotPrice,s202QB.StrikePrice,s202QB.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
					BuyOrSell[] bsarrys = new BuyOrSell[4];
					bsarrys[0]=BuyOrSell.Buy;
					bsarrys[1]=BuyOrSell.Buy;
					bsarrys[2]=BuyOrSell.Sell;
					bsarrys[3]=BuyOrSell.Sell;
					QuotationBoard[] qba2=new QuotationBoard[4];
					qba2[0]=s1QB;
					qba2[1]=s2QB;
					qba2[2]=s201QB;
					qba2[3]=s202QB;					
					msg.SetDivinationOptionMoney(qba2,TheoryFluctuation,bsarrys,(int)(LastDays-days));
					dr["Memo"]=msg;

					if(Convert.ToSingle(dr["Probability"])>0.01f && Convert.ToSingle(dr["Multiple"])>0)
					{
						dtSourceSiftPloy.Rows.Add(dr);
						dtSourceSiftPloy.Rows.Add(dr2);					
						dtSourceSiftPloy.Rows.Add(dr3);
						dtSourceSiftPloy.Rows.Add(dr4);
						NameCount++;
					}
				}
			}
			DataRow[] rows1=dtSourceSiftPloy.Select("","Probability DESC,NameList");
			// Ranks the four-row groups by probability, as the other multi-leg builders do.
			for(int i=0;i<rows1.Length;i=i+4)
			{
				if(i==0) 
				{
					rows1[i]["CheckBox"] = true;
					rows1[i+1]["CheckBox"] = true;
					rows1[i+2]["CheckBox"] = true;
					rows1[i+3]["CheckBox"] = true;
				}
				rows1[i]["NameList"]=(i/4)+1;
				rows1[i+1]["NameList"]=rows1[i]["NameList"];
				rows1[i+2]["NameList"]=rows1[i]["NameList"];
				rows1[i+3]["NameList"]=rows1[i]["NameList"];
			}
			return dtSourceSiftPloy;
		}

		/// <summary>
		/// Summarises a user-chosen set of legs (rows with Lot, QuotationBoard, Analyzer and
		/// OrderKind cells) into one PloyMessage. Each row is read in its own try block, so a bad
		/// row is logged and skipped while the rest are still summed.
		/// </summary>
		public PloyMessage userPosition_PloyMessage(DataRow[] rows,OptionRegion[] optionRegion,DataTable dtProfitLossTable)
		{
			PloyMessage msg=new PloyMessage((OptionSetup.Code)FutureKind);
			FutureMargin margin = new FutureMargin((FutureMargin.Code)FutureKind);
			PloyInfo points=this.GetUserPositionPloyInfo(optionRegion,dtProfitLossTable);
			// One slot per row. Slots of rows skipped before assignment stay null.
			QuotationBoard[] qb = new QuotationBoard[rows.Length];
			msg.SpotPrice=SpotPrice;
			int days=GetCareDays();
			DataRow dr;
			QuotationBoard qb1=null;
			int lot=0;
			int defaultLot=1;
			// One forecast value and one side per row, in row order, passed together to
			// SetDivinationOptionMoney.
			double[] iterativeFluctuation = new double[rows.Length];
			BuyOrSell[] bsarrys = new BuyOrSell[rows.Length];
			BuyOrSell  bs;
			OptionAnalyzePoints opPoint;
			float minExcercise=float.MinValue;
			float maxExcercise=float.MaxValue;
			// Premium paid accumulates as a negative number and premium received as a positive
			// number.
			int buyCost=0;
			int sellCost=0;
			object cell;
			int totalLot=0;
			int i=0;
			for(i=0;i<rows.Length;i++)
			{	
				try
				{
					dr=rows[i];
					// Lot must hold a boxed int. Any other type throws, and the row is logged and
					// skipped.
					lot=(int)dr["Lot"];
					totalLot+=lot;
					cell=rows[i]["QuotationBoard"];
					// A row without a board is skipped before it adds anything beyond its lot
					// count.
					if(cell==null) continue;
					try
					{
						qb1=(QuotationBoard)cell;
					}
					catch(Exception ex)
					{
						EventLogs.WriteLine(ex.ToString());
					}
					cell=dr["Analyzer"];
					if(cell==null) continue;
					opPoint=(OptionAnalyzePoints)cell;
					// A row counts as a buy only when its OrderKind text is the buy label 買進; any
					// other text is treated as a sell.
					bs=(dr["OrderKind"].ToString()=="買進")?BuyOrSell.Buy:BuyOrSell.Sell;
					qb[i] = qb1;
					
					if(bs==BuyOrSell.Sell)
					{
						if(qb1.fKey.StrikePrice/10000>maxExcercise)
						{
							maxExcercise=qb1.fKey.StrikePrice/10000;
						}
						if(qb1.fKey.StrikePrice/10000<minExcercise)
						{
							minExcercise=qb1.fKey.StrikePrice/10000;
						}
					}
					else
					{
						// A bought call sets the upper exercise level to the upper expected price,
						// and a bought put sets the lower level to the lower expected price.
						if(qb1.fKey.bOption=='C')
							maxExcercise=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
						else
							minExcercise=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
					}
				
					if(qb1.fKey.bOption=='C')
					{
						if(bs==BuyOrSell.Buy)
						{
							defaultLot=-1;
						}
						else
						{
							defaultLot=1;
						}			
					}
					else
					{
						if(bs==BuyOrSell.Buy)
						{
							defaultLot=-1;
						}
						else
						{
							defaultLot=-1;
						}			
					}
					// Each bought leg subtracts its premium times the multiplier once, whatever
					// its lot count.
					if(bs==BuyOrSell.Buy)
					{
						buyCost-=(int)(qb1.FillPrice*optionSetup.OptionMultiple);
					}
					else
					{
						sellCost+=(int)(qb1.FillPrice*optionSetup.OptionMultiple);
						// Margin is charged per lot on sold legs, using the call or put margin
						// rule.
						if(qb1.fKey.bOption=='C')
							msg.Margin+=lot*(int)margin.GetSellCallMargin(SpotPrice,qb1.StrikePrice,qb1.FillPrice);
						else
							msg.Margin+=lot*(int)margin.GetSellPutMargin(SpotPrice,qb1.StrikePrice,qb1.FillPrice);	
					}
					// Fees and tax scale with the lot count.
					msg.ProcedureFee+=optionSetup.ProcedureFee*lot;
					msg.FutureTax+=lot*(int)(qb1.FillPrice*optionSetup.OptionMultiple*optionSetup.Tax);
					// Each leg's value is projected over the care window with its own analyzer.
					if(qb1.fKey.bOption=='C')
						iterativeFluctuation[i] = opPoint.GetForecastPrice(SpotPrice,SpotPrice,qb1.StrikePrice,qb1.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Call);
					else
						iterativeFluctuation[i] = opPoint.GetForecastPrice(SpotPrice,SpotPrice,qb1.StrikePrice,qb1.FillPrice,0,days,OptionAnalyzePoints.CallOrPut.Put);
					bsarrys[i]=bs;
				}
				catch(Exception e)
				{
					EventLogs.WriteLine("userPosition_PloyMessage() for Exception : "+e.ToString());
				}
			}
			msg.qBoard=qb;
			msg.HistoryVolatility=HVolatility;
			msg.RemainDays=(int)LastDays;
			msg.MaxWinPrice=0;
			msg.MaxLossPrice=0;
			msg.Royalty=buyCost;
			msg.Royalty1=sellCost;
			// The total outlay is margin plus premium paid, fees and tax. For example, margin
			// 40000, premium paid 3000, fees 100 and tax 20 give 43120.
			int TotalPrice=msg.Margin;
			if(msg.Royalty<0)
				TotalPrice+=-1*msg.Royalty;			
			if(msg.ProcedureFee>0)
				TotalPrice+=msg.ProcedureFee;
			if(msg.FutureTax>0)
				TotalPrice+=msg.FutureTax;
			if(msg.MaxWinPrice!=0 && msg.MaxWinPrice<1073741823)
			{
				msg.ExceptRateOfReturn=(float)msg.MaxWinPrice/(float)TotalPrice;
			}
			msg.ExceptHighPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Buy);
			msg.ExceptLowPrice=getTargetPrice(SpotPrice,LastDays,BuyOrSell.Sell);
			// Only set levels are copied. For example, lower 8200 and upper 8600 fill Price1 and
			// Price2; an upper level alone goes to Price1.
			if(minExcercise!=float.MinValue && minExcercise>0)
				msg.ExcercisePrice1=minExcercise;
			if(maxExcercise!=float.MaxValue && maxExcercise>0)
			{
				if(minExcercise==float.MinValue)
					msg.ExcercisePrice1=maxExcercise;
				else
					msg.ExcercisePrice2=maxExcercise;
			}
			int min=0,max=0;
			i=0;
			// Finds the profit-or-loss point whose contract price exactly equals each exercise
			// level; no match leaves 0.
			for(;i<optionRegion.Length;i++)
			{
				if(optionRegion[i].OrderContractPrice == minExcercise)
					min = (int)optionRegion[i].ProfitLossPoint;
				if(optionRegion[i].OrderContractPrice == maxExcercise)
					max = (int)optionRegion[i].ProfitLossPoint;
			}
			msg.CoverProcedureTax1=0;
			msg.CoverProcedureTax2=0;
			// The two matched profit-or-loss points bound the losing zones.
			msg.SetLossDescribe(min,max,PloyMessage.StateDescribe.Break);		
			
			// The day count passed is what remains after the care window.
			msg.SetDivinationOptionMoney(qb,iterativeFluctuation,bsarrys,(int)(LastDays-days));
			return msg;
		}//Ploy Message

		/// <summary>
		/// Prefixes the board's name with the buy label 買進 or the sell label 賣出 for display.
		/// </summary>
		private string InputName(BuyOrSell bs,QuotationBoard qb)
		{
			if(bs==BuyOrSell.Buy)
				return "買進"+qb.Name;
			else
				return "賣出"+qb.Name;
		}

		/// <summary>
		/// True only for 1, so the first accepted single-leg row starts ticked.
		/// </summary>
		private bool CheckNumberOneRow(int count)
		{
			if(count==1)
				return true;
			else
				return false;
		}

		/// <summary>
		/// 取得價平的履約價
		/// </summary>
		private float AtTheMoney()
		{
			// Also refreshes mSpotPrice from the spot board's fill on every call, even when that
			// fill is 0.
			QuotationBoard qb=(QuotationBoard)htInfo[mSpotPriceKey];
			if(qb==null) return mAvgStrikePrice;
			mSpotPrice=qb.FillPrice;
			// Rounds down to whole hundreds. For example, 8437 becomes 8400. With no board or no
			// positive fill, the average strike is returned instead.
			if(qb.FillPrice<=0) return mAvgStrikePrice;
			else return (int)(qb.FillPrice/100)*100;
		}

		/// <summary>
		/// 依歷史波動率與剩餘天數推算的預期上下限價格
		/// </summary>
		private float getTargetPrice(float targetPoint,float remainDays,BuyOrSell bc)
		{
			// Returns SpotPrice × exp(±volatility × √(LastDays/256)). For example, spot 8000,
			// volatility 0.25 and 16 days give about 8516 for Buy and 7515 for Sell.
			if(bc==BuyOrSell.Buy)
				return (float)(SpotPrice*Math.Exp(HVolatility*Math.Sqrt((double)(LastDays/256f))));
			else
				return (float)(SpotPrice*Math.Exp(-1.0*HVolatility*Math.Sqrt((double)(LastDays/256f))));
		}

		#region 取得各組合線類別的作圖之相關的計算情況
		/// <summary>
		/// Lower strike long, upper strike short. Example: 8300 at 150 and 8500 at 60 give maximum
		/// profit (200−90)×50 = 5500 and breakeven 8390. The (int) cast truncates the point figure
		/// before the multiplier is applied.
		/// </summary>
		private PloyInfo GetBullCallSpreadInfo(int Amount,float LowOrderContractPrice,float LowOrderOptionMoney
			,float HighOrderContractPrice,float HighOrderOptionMoney)
		{
			PloyInfo info = new PloyInfo();
			info.MaxLoss=-(int)(LowOrderContractPrice-HighOrderContractPrice)*optionSetup.OptionMultiple*Amount;
			info.MaxProfit=(int)(HighOrderContractPrice-LowOrderContractPrice-(LowOrderOptionMoney-HighOrderOptionMoney))*optionSetup.OptionMultiple*Amount;
			info.BreakEven=(int)(LowOrderContractPrice+(LowOrderOptionMoney-HighOrderOptionMoney));
			return info;
		}
		/// <summary>
		/// Lower strike long, upper strike short. Maximum profit is the net credit. Maximum loss is
		/// the strike width less the credit, as a negative amount. Breakeven is the upper strike
		/// minus the credit.
		/// </summary>
		private PloyInfo GetBullPutSpreadInfo(int Amount,float LowOrderContractPrice,float LowOrderOptionMoney
			,float HighOrderContractPrice,float HighOrderOptionMoney)
		{
			PloyInfo info = new PloyInfo();
			info.MaxProfit=(int)(HighOrderOptionMoney - LowOrderOptionMoney)*optionSetup.OptionMultiple*Amount;
			info.MaxLoss=-(int)(HighOrderContractPrice-LowOrderContractPrice-(HighOrderOptionMoney -LowOrderOptionMoney))*optionSetup.OptionMultiple*Amount;
			info.BreakEven=(int)(HighOrderContractPrice-(HighOrderOptionMoney -LowOrderOptionMoney));
			return info;
		}
		/// <summary>
		/// Short leg at the lower strike, long leg at the higher one. Example: 8400 at 100 and 8600
		/// at 30 give 3500 profit and −6500 loss at multiplier 50, and breakeven 8470.
		/// </summary>
		private PloyInfo GetBearCallSpreadInfo(int Amount,float LowOrderContractPrice,float LowOrderOptionMoney
			,float HighOrderContractPrice,float HighOrderOptionMoney)
		{
			PloyInfo info = new PloyInfo();
			info.MaxProfit=(int)(LowOrderOptionMoney-HighOrderOptionMoney)*optionSetup.OptionMultiple*Amount;
			info.MaxLoss=-(int)(HighOrderContractPrice-LowOrderContractPrice-(LowOrderOptionMoney-HighOrderOptionMoney))*optionSetup.OptionMultiple*Amount;
			info.BreakEven=(int)(LowOrderContractPrice+(LowOrderOptionMoney-HighOrderOptionMoney));
			return info;
		}
		/// <summary>
		/// Short leg at the lower strike, long leg at the higher one. The net debit sets both the
		/// loss and the breakeven. Example: 80 and 180 give profit 5000, loss −5000 and breakeven
		/// 8500.
		/// </summary>
		private PloyInfo GetBearPutSpreadInfo(int Amount,float LowOrderContractPrice,float LowOrderOptionMoney
			,float HighOrderContractPrice,float HighOrderOptionMoney)
		{
			PloyInfo info = new PloyInfo();
			info.MaxProfit=(int)(HighOrderContractPrice-LowOrderContractPrice-(HighOrderOptionMoney-LowOrderOptionMoney))*optionSetup.OptionMultiple*Amount;
			info.MaxLoss=-(int)(HighOrderOptionMoney-LowOrderOptionMoney)*optionSetup.OptionMultiple*Amount;
			info.BreakEven=(int)(HighOrderContractPrice-(HighOrderOptionMoney-LowOrderOptionMoney));
			return info;
		}
		/// <summary>
		/// With the call strike at or above the put strike, the breakevens lie each total premium
		/// beyond its strike, and the loss is the total premium. The other branch handles a call
		/// strike below the put strike.
		/// </summary>
		private PloyInfo GetBuyStranglesInfo(int Amount,float PutOrderContractPrice,float PutOrderOptionMoney
			,float CallOrderContractPrice,float CallOrderOptionMoney)
		{
			PloyInfo info=new PloyInfo();
			if(CallOrderContractPrice>=PutOrderContractPrice)
			{
				info.MaxProfit=int.MaxValue;
				info.MaxLoss=-(int)(CallOrderOptionMoney+PutOrderOptionMoney)*optionSetup.OptionMultiple*Amount;
				info.CallBreakEven=(int)(CallOrderContractPrice+(CallOrderOptionMoney+PutOrderOptionMoney));
				info.PutBreakEven=(int)(PutOrderContractPrice-(CallOrderOptionMoney+PutOrderOptionMoney));
			}
			else//高執價兩端的價差時
			{
				info.MaxProfit=int.MaxValue;
				info.MaxLoss=-(int)(CallOrderOptionMoney+PutOrderOptionMoney-(PutOrderContractPrice-CallOrderContractPrice))*optionSetup.OptionMultiple*Amount;
				info.CallBreakEven=(int)(PutOrderContractPrice+Math.Abs(info.MaxLoss));
				info.PutBreakEven=(int)(CallOrderContractPrice-Math.Abs(info.MaxLoss));
			}
			return info;
		}
		/// <summary>
		/// Short put and call. Profit is the total premium, and MaxLoss uses int.MinValue to mark
		/// an unbounded loss. Breakevens are computed as in GetBuyStranglesInfo's first branch.
		/// </summary>
		private PloyInfo GetSellStranglesInfo(int Amount,float PutOrderContractPrice,float PutOrderOptionMoney
			,float CallOrderContractPrice,float CallOrderOptionMoney)
		{
			PloyInfo info=new PloyInfo();
			if(CallOrderContractPrice>=PutOrderContractPrice)
			{
				info.MaxProfit=(int)(CallOrderOptionMoney+PutOrderOptionMoney)*optionSetup.OptionMultiple*Amount;
				info.MaxLoss=int.MinValue;
				info.CallBreakEven=(int)(CallOrderContractPrice+(CallOrderOptionMoney+PutOrderOptionMoney));
				info.PutBreakEven=(int)(PutOrderContractPrice-(CallOrderOptionMoney+PutOrderOptionMoney));
			}
			else//高執價兩端的價差時
			{
				info.MaxProfit=(int)(CallOrderOptionMoney+PutOrderOptionMoney-(PutOrderContractPrice-CallOrderContractPrice))*optionSetup.OptionMultiple*Amount;
				info.MaxLoss=int.MinValue;
				info.CallBreakEven=(int)(PutOrderContractPrice+CallOrderOptionMoney);
				info.PutBreakEven=(int)(CallOrderContractPrice-PutOrderOptionMoney);
			}
			return info;
		}
		/// <summary>
		/// R is the net debit: the two wings minus twice the middle. Profit peaks at the middle
		/// strike, at the middle-to-lower width minus R. The breakevens lie R inside each wing.
		/// </summary>
		private PloyInfo GetButterflyInfo(int Amount,float K1,float K2,float K3
			,float R1,float R2,float R3)
		{
			PloyInfo info = new PloyInfo();
			float R=R1+R3-R2*2;	//For 3KEY
			info.MaxProfit=(int)(K2-K1-R)*optionSetup.OptionMultiple*Amount;
			info.MaxLoss=(int)(-1.0*R)*optionSetup.OptionMultiple*Amount;
			info.PutBreakEven=(int)(K1+R);
			info.CallBreakEven=(int)(K3-R);
			info.BreakEven=(int)K2;
			return info;
		}
		/// <summary>
		/// R is the net debit: the two outer legs minus the two inner ones. Profit uses the
		/// inner-strike width minus R. The breakevens lie R inside each outer strike, and the
		/// center is the inner strikes' midpoint.
		/// </summary>
		private PloyInfo GetEagleInfo(int Amount,float K1,float K2,float K3
			,float K4,float R1,float R2,float R3,float R4)
		{
			PloyInfo info = new PloyInfo();
			float R=R1+R4-R2-R3;	//For 4KEY
			info.MaxProfit=(int)(K3-K2-R)*optionSetup.OptionMultiple*Amount;
			info.MaxLoss=(int)(-1.0*R)*optionSetup.OptionMultiple*Amount;
			info.PutBreakEven=(int)(K1+R);
			info.CallBreakEven=(int)(K4-R);
			info.BreakEven=(int)((K2+K3)/2.0);
			return info;
		}

		/// <summary>
		/// Scans the second column of the profit-and-loss table for the largest positive and the
		/// smallest negative value. Example: 3000, −2000, 5000 and −7000 give 5000 and −7000. With
		/// no positive or no negative value, the start values int.MinValue or int.MaxValue stay in
		/// place.
		/// </summary>
		private PloyInfo GetUserPositionPloyInfo(OptionRegion[] optionRegion,DataTable dtProfitLossTable)
		{
			PloyInfo info = new PloyInfo();
			info.MaxProfit=0;
			info.MaxLoss=0;
			info.BreakEven=0;
			info.CallBreakEven=0;
			info.PutBreakEven=0;
			DataRow[] rows=dtProfitLossTable.Select();
			DataRow r;
			int pl;
			int maxp=int.MinValue;
			int minl=int.MaxValue;
			for(int i=0;i<rows.Length;i++)
			{
				r=rows[i];
				// The second column must hold boxed ints, or the cast throws.
				pl=(int)r[1];
				if(pl<int.MaxValue && pl>0)
					if(maxp<pl)
						maxp=pl;
				if(pl>int.MinValue && pl<0)
					if(minl>pl)
						minl=pl;
			}
			
			info.MaxProfit=maxp;
			info.MaxLoss=minl;
			// Results past these limits are treated as unbounded and snapped to the int extremes.
			if(info.MaxProfit>1073741823)
				info.MaxProfit=int.MaxValue;
			if(info.MaxLoss<-1073741824)
				info.MaxLoss=int.MinValue;
			return info;
		}
		#endregion
		/// <summary>
		/// Theory price of an option "days" from now, evaluated over the days that would then
		/// remain. For example, LastDays 10 and days 4 price with 6 days. Asking past expiry
		/// returns 0.
		/// </summary>
		public double  GetTheoryPrice(float days,float price,float StrikePrice,byte OptionType)
		{
			if(LastDays<days) return 0;
			float tempDays=LastDays-days;
			OptionAnalyzePoints op = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
			op.Process(price,StrikePrice,tempDays);
			if(OptionType=='C') return op.CallTheoryPrice;
			else return op.PutTheoryPrice;
		}

		/// <summary>
		/// Like GetTheoryPrice, but returns the analyzer's projected price for the given premium
		/// and volatility shift. 'C' selects a call and any other byte a put.
		/// </summary>
		public double GetForecastPrice(float days,float price,float StrikePrice,float OptionMoney,float Volatility,byte OptionType)
		{
			if(LastDays<days) return 0;
			float tempDays=LastDays-days;
			OptionAnalyzePoints op = new OptionAnalyzePoints(mNearYear,mNearMonth,HVolatility);
			op.Process(price,StrikePrice,tempDays);
			if(OptionType=='C')
				return op.GetForecastPrice(mSpotPrice,price,StrikePrice,OptionMoney,Volatility,days,OptionAnalyzePoints.CallOrPut.Call);
			else
				return op.GetForecastPrice(mSpotPrice,price,StrikePrice,OptionMoney,Volatility,days,OptionAnalyzePoints.CallOrPut.Put);
		}

		#endregion

		#region Events
		#region client method
		/// <summary>
		/// 用戶端事件，發生於獲得行情資訊
		/// </summary>
		/// <param name="type"></param>
		/// <param name="qb"></param>
		private void mClient_DataArrivalEvent(InformationTableClient.DataTypes type, QuotationBoard qb)
		{
			// Quotes are ignored while a table is being built or after the connection drops.
			if(!mConnectFlag) return;
			//取行情的索引
			string key=qb.fKey.GetID();
			// Only subscribed keys are processed; quotes for other instruments are dropped here.
			if(!htInfoKeys.Contains(key)) return;

			try
			{
				// The same lock order as the builders, so an update never interleaves with a
				// snapshot.
				lock(htInfoKeys.SyncRoot)
				{
					lock(htInfo.SyncRoot)
					{
						//取得現貨價格
						if(qb.fKey.StringCommodityID.Trim()==mFutureName && qb.fKey.bOption=='N')
						{
							// The spot follows the fill price when it is positive, and the
							// reference price otherwise.
							if(qb.FillPrice>0) 
							{
								mSpotPrice=qb.FillPrice;
							}
							else mSpotPrice=qb.ReferPrice;
						}
						//事件，當資訊行情都到達後執行
						if(!DataArrivalFlag)
						{
							// This check runs before the current quote is stored, so it sees the
							// table as it was before this arrival.
							if(!htInfo.ContainsValue(null))
							{
								// Set once per subscription set, so DataArriveEvent fires a single
								// time until ChangeGoods or ChangeMonth re-arms it.
								DataArrivalFlag=true;
								if(DataArriveEvent!=null) DataArriveEvent();
							}
						}
						//設定目前價格
						if(htInfo.ContainsKey(key))
						{
							// Replaces the stored board with the newest one.
							htInfo[key] = qb;
							// Subscribers run inside both locks.
							if(OptionChangeEvent!=null) OptionChangeEvent(qb);
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Exceptions are written to the console and swallowed, so one bad quote does not
				// stop later ones.
				System.Console.WriteLine("處理即時的資訊行情"+ex.ToString());
			}
		}
		/// <summary>
		/// 用戶端事件，發生於網路斷掉時
		/// </summary>
		private void mClient_ConnectLoseEvent()
		{
			// Incoming data is ignored until the connect-success handler re-enables it.
			mConnectFlag=false;
		}
		/// <summary>
		/// 用戶端事件，發生於當連線到用戶端時
		/// </summary>
		private void mClient_ConnectSuccessEvent()
		{
			// The keys are sent again before updates are re-enabled, so the server knows the
			// subscriptions first.
			mClient.SendFutureKey();
			mConnectFlag=true;
		}
		#endregion
		#endregion
		#region for CG result
		/// <summary>
		/// 連續兩個履約價之間的價差
		/// </summary>
		public float StrikePriceGap{get{return mStrikePirceGap;}}
	
		#endregion
		
		#region private struc
		/// <summary>
		/// Money results of one strategy calculation. Negative MaxLoss means a loss. int.MaxValue
		/// and int.MinValue mark unbounded profit and loss. BreakEven is used by spreads, and the
		/// Call and Put breakevens by two-sided strategies.
		/// </summary>
		private struct PloyInfo
		{
			/// <summary>
			/// Maximum gain in money for the position; int.MaxValue when the gain has no bound.
			/// </summary>
			public int MaxProfit;
			/// <summary>
			/// Maximum loss in money, usually negative; int.MinValue when the loss has no bound.
			/// </summary>
			public int MaxLoss;
			/// <summary>
			/// Single breakeven of a spread, or the center strike of a butterfly or eagle.
			/// </summary>
			public int BreakEven;
			/// <summary>
			/// Upper breakeven of a two-sided position.
			/// </summary>
			public int CallBreakEven;
			/// <summary>
			/// Lower breakeven of a two-sided position.
			/// </summary>
			public int PutBreakEven;
		}
		#endregion

		#region for change goods
		/// <summary>
		/// Switches to another option series by name. It drops the old subscriptions, re-selects
		/// the near month's strikes, re-subscribes, and reloads volatility and the commodity setup.
		/// </summary>
		public void ChangeGoods(string name)
		{
			// Detaches handlers first, so no arrival touches the collections while they are
			// rebuilt.
			this.Close();
			
			this.htInfo.Clear();
			this.htInfoKeys.Clear();
			
			mAvgStrikePrice=0;

			// Doubling single quotes keeps a name with an apostrophe valid inside the Select
			// filter string; a null name becomes an empty filter value.
			string filterName=(name==null)?"":name.Replace("'","''");
			QuotationBoard qbSpotPrice;
			// Selects option rows only (options not 'N'), sorted as in the constructor so rows[0]
			// is the month to subscribe.
			DataRow[] rows=dtFutures.Select("Org_FutureName = '"+filterName+"' and options<>'N' ","rank,SettlementY , SettlementM , StrikePrice");
			// With fewer than three rows the method returns after Close and Clear, leaving no
			// boards and no handlers attached.
			if(rows.Length<3) return;
			// Resets FutureKind and optionSetup for the chosen commodity before any pricing.
			GetFutureKind(rows[0]["CommodityID"].ToString().Trim().ToUpper());
			// From here on, spot updates in the handler match this commodity id.
			mFutureName=rows[0]["CommodityID"].ToString();
			//台指現貨
			FutureKey fKey=GlobalVInfo.MainApplication.TWCommodity_nearMonth;
			if(fKey==null)
				fKey=new FutureKey("TIM","FITX","N","9","3","0");
			qbSpotPrice=mClient.OrderFuture(fKey);
			string key=fKey.GetID();
			mSpotPriceKey=key;
			htInfo.Add(key,qbSpotPrice);
			htInfoKeys.Add(key);
			if(qbSpotPrice!=null)
			{
				mClient_DataArrivalEvent(InformationTableClient.DataTypes.Data,qbSpotPrice);
			}
			mStrikePirceGap=Convert.ToSingle(rows[2]["StrikePrice"])-Convert.ToSingle(rows[1]["StrikePrice"]);
			// The settlement year is offset by 2000 before it is stored here.
			mNearYear=Convert.ToInt32(rows[0]["SettlementY"])+2000;
			mNearMonth=Convert.ToInt32(rows[0]["SettlementM"]);
			LastTradeDate ltd = new LastTradeDate();
			LastDays=ltd.GetTaiwanFutureSpareDays(mNearYear,mNearMonth);
			// Only rows of the first row's settlement month are subscribed, as in the constructor.
			string mSettlementYM=rows[0]["SettlementY"].ToString()+rows[0]["SettlementM"].ToString();
			for(int i=0;i<rows.Length;i++)
			{
				
				mAvgStrikePrice+=Convert.ToSingle(rows[i]["StrikePrice"]);
				string aaa=rows[i]["SettlementY"].ToString()+rows[i]["SettlementM"].ToString();	
				if(rows[i]["CommodityID"].ToString()==mFutureName 
					&& mSettlementYM==aaa)
				{
				
					FutureKey fKeyOption=new FutureKey(rows[i]["ExchangeID"].ToString(),rows[i]["CommodityID"].ToString(),rows[i]["Options"].ToString(),rows[i]["SettlementY"].ToString(),rows[i]["SettlementM"].ToString(),rows[i]["StrikePrice"].ToString());
					qbSpotPrice=mClient.OrderFuture(fKeyOption);
					string key2=fKeyOption.GetID();
					htInfo.Add(key2,qbSpotPrice);
					htInfoKeys.Add(key2);

				}
				
			}
			// Re-arms DataArriveEvent for the new set of boards.
			DataArrivalFlag=false;
			mAvgStrikePrice/=rows.Length;

			//加入事件
			mClient.FutureDataArrivalEvent+=new InformationTableClient.FutureDataArrivalHandler(mClient_DataArrivalEvent);
			mClient.FutureConnectSuccessEvent+=new InformationTableClient.FutureConnectSuccessHandler(mClient_ConnectSuccessEvent);
			mClient.FutureConnectLoseEvent+=new InformationTableClient.FutureConnectLoseHandler(mClient_ConnectLoseEvent);
			//送出資訊行情的索引 
			mClient.SendFutureKey();

			// TXO keeps the default volatility source; other series look up their underlying's
			// IndexCode.
			if(mFutureName=="TXO")
			{
				hvObj=new HistoricalVolatility();
				HVolatility=hvObj.GetTaiwanFutureHistoryVolatility;
			}
			else
			{
				// Re-queries without the option filter to find a row that carries IndexCode.
				rows=dtFutures.Select("Org_FutureName = '"+filterName+"'","rank,SettlementY , SettlementM , StrikePrice");
				if(rows.Length>=1)
				{
					string hvKey=rows[0]["IndexCode"].ToString();
					hvObj=new HistoricalVolatility(hvKey);
					HVolatility=hvObj.GetTaiwanFutureHistoryVolatility;
				}
			}
		}

		/// <summary>
		/// Switches to a given settlement month. date is read as characters 2–3 for the year and
		/// 4–5 for the month. For example, "202403" gives year "24" and month "3".
		/// </summary>
		public void ChangeMonth(string name,string date)
		{

			this.Close();
			
			this.htInfo.Clear();
			this.htInfoKeys.Clear();
			mAvgStrikePrice=0;
			// Too short a date returns after Close and Clear, leaving nothing subscribed.
			if(date.Length<6) return;
			QuotationBoard qbSpotPrice;
			string rightStr=date.Substring(2,2);
			// Parsing and re-printing drops a leading zero, so "03" becomes "3" to match
			// SettlementM text.
			string monthstr=int.Parse(date.Substring(4,2)).ToString();
			LastTradeDate ltd = new LastTradeDate();
			// LastDays is updated before the rows are checked, so it changes even if the month has
			// too few rows.
			LastDays=ltd.GetTaiwanFutureSpareDays(int.Parse(rightStr),int.Parse(monthstr));
		
			string filterName=(name==null)?"":name.Replace("'","''");
			// The filter matches name, year and month exactly, keeping option rows only, sorted by
			// strike.
			DataRow[] rows=dtFutures.Select("Org_FutureName = '"+filterName+"' and SettlementY = '"+rightStr+"' and SettlementM = '"+monthstr+"' and options<>'N' ","StrikePrice");
			// With fewer than three strikes the method stops, leaving no boards and no handlers
			// attached.
			if(rows.Length<3) return;
			GetFutureKind(rows[0]["CommodityID"].ToString().Trim().ToUpper());
			mStrikePirceGap=Convert.ToSingle(rows[2]["StrikePrice"])-Convert.ToSingle(rows[1]["StrikePrice"]);
			// The year is stored as given in the date string, with no offset.
			mNearYear=int.Parse(rightStr);
			mNearMonth=int.Parse(monthstr);
			//台指現貨
			FutureKey fKey=GlobalVInfo.MainApplication.TWCommodity_nearMonth;
			if(fKey==null)
				fKey=new FutureKey("TIM","FITX","N","9","3","0");
			qbSpotPrice=mClient.OrderFuture(fKey);
			string key=fKey.GetID();
			mSpotPriceKey=key;
			htInfo.Add(key,qbSpotPrice);
			htInfoKeys.Add(key);
			if(qbSpotPrice!=null)
			{
				mClient_DataArrivalEvent(InformationTableClient.DataTypes.Data,qbSpotPrice);
			}
			for(int i=0;i<rows.Length;i++)
			{
				mAvgStrikePrice+=Convert.ToSingle(rows[i]["StrikePrice"]);
				FutureKey fKeyOption=new FutureKey(rows[i]["ExchangeID"].ToString(),rows[i]["CommodityID"].ToString(),rows[i]["Options"].ToString(),rows[i]["SettlementY"].ToString(),rows[i]["SettlementM"].ToString(),rows[i]["StrikePrice"].ToString());
				qbSpotPrice=mClient.OrderFuture(fKeyOption);
				string key2=fKeyOption.GetID();
				htInfo.Add(key2,qbSpotPrice);
				htInfoKeys.Add(key2);
			}
			// Re-arms DataArriveEvent for the new boards.
			DataArrivalFlag=false;
			mAvgStrikePrice/=rows.Length;

			//加入事件
			mClient.FutureDataArrivalEvent+=new InformationTableClient.FutureDataArrivalHandler(mClient_DataArrivalEvent);
			mClient.FutureConnectSuccessEvent+=new InformationTableClient.FutureConnectSuccessHandler(mClient_ConnectSuccessEvent);
			mClient.FutureConnectLoseEvent+=new InformationTableClient.FutureConnectLoseHandler(mClient_ConnectLoseEvent);
			//送出資訊行情的索引 
			mClient.SendFutureKey();

			// Volatility reloads as in ChangeGoods, but the non-TXO lookup appends 現貨 to the name.
			if(mFutureName=="TXO")
			{
				hvObj=new HistoricalVolatility();
				HVolatility=hvObj.GetTaiwanFutureHistoryVolatility;
			}
			else
			{
				// Finds the underlying's spot row by name plus 現貨 to read its IndexCode.
				rows=dtFutures.Select("Org_FutureName = '"+filterName+"現貨'","rank,SettlementY , SettlementM , StrikePrice");
				if(rows.Length>=1)
				{
					string hvKey=rows[0]["IndexCode"].ToString();
					hvObj=new HistoricalVolatility(hvKey);
					HVolatility=hvObj.GetTaiwanFutureHistoryVolatility;
				}
			}
		}

		/// <summary>
		/// Maps an option commodity id to FutureKind: TEO gives 1, TFO gives 2, TXO gives 0 and
		/// anything else gives 3. It then rebuilds optionSetup, so multipliers, fees and tax follow
		/// the new code.
		/// </summary>
		private void GetFutureKind(string commodityid)
		{
			if(commodityid=="TEO")
				FutureKind=1;
			else if(commodityid=="TFO")
				FutureKind=2;
			else if(commodityid=="TXO")
				FutureKind=0;
			else 
				FutureKind=3;
			optionSetup=new OptionSetup((OptionSetup.Code)FutureKind);
		}

		#endregion
		/// <summary>
		/// Signature of OptionChangeEvent: receives each stored board.
		/// </summary>
		public delegate void OptionChangeHandler(QuotationBoard qb);
		/// <summary>
		/// Signature of DataArriveEvent: carries no data and fires once per subscription set.
		/// </summary>
		public delegate void DataArriveHandler();
		/// <summary>
		/// False until the handler first finds every board present. The constructor, ChangeGoods
		/// and ChangeMonth reset it.
		/// </summary>
		private bool DataArrivalFlag=false;
	}
}
