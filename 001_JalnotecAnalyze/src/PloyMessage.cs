/*
 * Collects the figures of an option strategy and turns them into Chinese text for its cost, risk,
 * profit and price-forecast descriptions. Most property setters store the number and at once
 * rebuild a matching text field; the Describe properties only join those stored texts, so they
 * show whatever was set last. Exercise text depends on the qBoard legs and on the per-contract
 * fee, multiplier and tax rate of the OptionSetup built in the constructor, so qBoard must be
 * assigned before ExcercisePrice1 or ExcercisePrice2. Loss text comes from SetLossDescribe or
 * SetLossDescribeUser, which both read SpotPrice, and the option-price table comes from
 * SetDivinationOptionMoney.
 */
using System;
using Jalnotec.Stocks;

namespace Jalnotec.Analyze
{
    public class PloyMessage
    {
        /// <summary>
        /// Picks which loss-text template SetLossDescribe writes; Over and Down give the same text,
        /// and Other lists only the positive break-even points.
        /// </summary>
        public enum StateDescribe
        {
            Over,
            Down,
            Between,
            Break,
            Other
        }

		/// <summary>
		/// Numeric fields prefixed m pair with str fields holding the formatted text that their
		/// setters rebuild.
		/// </summary>
		private int mRoyalty;
		public float Royalty1,Royalty2;
		private int mMargin;
		private int mProcedureFee;
		private int mFutureTax;
		private int mExcerciseProcedureTax1;
		private int mExcerciseProcedureTax2;
		private int mCoverProcedureTax1;
		private int mCoverProcedureTax2;
		private string strRoyalty;
		private string strMargin;
		private string strProcedureFee;
		private string strFutureTax;
		private string strExcerciseProcedureTax1;
		private string strExcerciseProcedureTax2;
		private string strCoverProcedureTax1;
		private string strCoverProcedureTax2;
		public string LossDescribe;
        public string SpotpriceRangeOfTheBreakeven;
        private float mLossProbability;
		private int mMaxLossPrice;
		private string strLossProbability;
		private string strMaxLossPrice;
		private float mExceptRateOfReturn;
		private int mMaxWinPrice;
		private float mWinMultiple;
		private float mProfitToRisk1;
		private float mProfitToRisk2;
		private string strExceptRateOfReturn;
		private string strMaxWinPrice;
		private string strWinMultiple;
		private string strProfitToRisk1;
		private string strProfitToRisk2;
		private float mExceptHighPrice;
		private float mExceptLowPrice;
		private string strExceptHighPrice;
		private string strExceptLowPrice;
		private string strDivinationOptionMoney;
		public float SpotPrice;
		private float mExcercisePrice1;
		private float mExcercisePrice2;
		public float CoverPrice1;
		public float CoverPrice2;
		public float BreakEven1,
			BreakEven2;
		public double HistoryVolatility;
		public float RemainDays;
		public QuotationBoard[] qBoard;

		/// <summary>
		/// Supplies ProcedureFee, OptionMultiple and ExcerciseTax for the fee and tax texts.
		/// </summary>
		private OptionSetup oSetup;
        public PloyMessage(OptionSetup.Code code)
        {
            oSetup = new OptionSetup(code);
        }
		public int Royalty
		{
			get
			{
				return this.mRoyalty;
			}
			set
			{
				this.mRoyalty = value;
				// The sign gives the direction: positive means royalty received, negative means
				// paid, and both print the absolute value; zero leaves the text empty.
				if(value>0)
				{
					strRoyalty = "收取權利金："+Math.Abs(value).ToString("#,###")+"元";
				}
				else if(value<0)
				{
					strRoyalty = "支出權利金："+Math.Abs(value).ToString("#,###")+"元";
				}
				else
				{
					strRoyalty="";
				}
			}
		}
		public int Margin
		{
			get
			{
				return this.mMargin;
			}
			set
			{
				this.mMargin = value;
				// Zero or negative margin gives the no-margin text. The custom format "#,###"
				// would print nothing for 0, so 1234567 gives "1,234,567" but 0 gives "".
				if(mMargin>0)
					strMargin = "支付保證金："+mMargin.ToString("#,###")+"元";
                else   strMargin="無保證金需求";
			}
		}
		public int ProcedureFee
		{
			get
			{
				return mProcedureFee;
			}
			set
			{
				mProcedureFee = value;
				// The total is formatted with "#,###", so a fee of 0 shows as an empty amount; the
				// per-contract rate comes from oSetup.
				strProcedureFee = "手續費："+mProcedureFee.ToString("#,###") +"元 ("
					+this.oSetup.ProcedureFee.ToString()+"元/口)";
			}
		}
		public int FutureTax
		{
			get
			{
				return mFutureTax;
			}
			set
			{
				mFutureTax = value;
				strFutureTax = "交易稅："+mFutureTax.ToString("#,###")+"元";
			}
		}

        public float ExcercisePrice1
        {
            get { return mExcercisePrice1; }
            set
            {
                mExcercisePrice1 = value;
                int tax = 0;
                int procedureFee = 0; 
                // foreach throws on a null qBoard, so the legs must be set first. Each leg that
                // would be exercised at this price adds its tax and one procedure fee.
                foreach (QuotationBoard qb in qBoard)
                {
                    tax += CheckExcerciseTax(qb, mExcercisePrice1);
                    procedureFee += CheckExcerciseFee(qb, mExcercisePrice1); 

				}
				// When no leg is exercised, the earlier text is left unchanged rather than
				// cleared.
				if (tax > 0)
				{
                    this.strExcerciseProcedureTax1 = this.strExcerciseProcedureTax1 =
                        "在" + this.ExcercisePrice1.ToString("#,###")
                        + "點履約需要繳交\n   手續費：" + procedureFee.ToString("#,###")
                        + "元      交易稅：" + tax.ToString("#,###") + "元";

				}
			}

        }
		public float ExcercisePrice2
		{
            get { return mExcercisePrice2; }
            set
            {
                mExcercisePrice2 = value;
                int tax = 0;
                int procedureFee = 0;
                foreach (QuotationBoard qb in qBoard)
                {
                    tax += CheckExcerciseTax(qb, mExcercisePrice2);
                    procedureFee += CheckExcerciseFee(qb, mExcercisePrice2); 
                }
                if (tax > 0)
				{
                    this.strExcerciseProcedureTax2 =
                        "在" + this.ExcercisePrice2.ToString("#,###")
                        + "點履約需要繳交\n   手續費：" + procedureFee.ToString("#,###") + "元      交易稅："
						+tax.ToString("#,###")+"元";

				}
			}
		}

        /// <summary>
        /// A call counts when the price is above its strike and a put when the price is below it.
        /// Tax = price × OptionMultiple × ExcerciseTax, truncated to int; with multiplier 50 and
        /// rate 0.00002, price 8000 gives 400000 × 0.00002 = 8.
        /// </summary>
        private int CheckExcerciseTax( QuotationBoard qb, float excercisePirce)
        {

            if (qb.fKey.bOption == 'C')
            {
                if (excercisePirce > qb.StrikePrice)
                    return (int)(excercisePirce * this.oSetup.OptionMultiple * this.oSetup.ExcerciseTax);

            }
            else
            {
                if (excercisePirce < qb.StrikePrice)
                    return (int)(excercisePirce * this.oSetup.OptionMultiple * this.oSetup.ExcerciseTax);
            }
            return 0;
        }

        /// <summary>
        /// Uses the same exercise test as CheckExcerciseTax, but returns the flat per-contract fee
        /// instead of a price-based amount.
        /// </summary>
        private int CheckExcerciseFee(QuotationBoard qb, float excercisePirce)
        {
            if (qb.fKey.bOption == 'C')
            {
                if (excercisePirce > qb.StrikePrice)
                {
                    return this.oSetup.ProcedureFee;
                }

            }
            else
            {
                if (excercisePirce < qb.StrikePrice)
                {
                    return this.oSetup.ProcedureFee;
                }

            }
            return 0;
        }

        public int ExcerciseProcedureTax1
        {
            get { return this.mExcerciseProcedureTax1; }
            set
            {
                mExcerciseProcedureTax1 = value;
                // Writes the same text field as the ExcercisePrice1 setter, so whichever of the
                // two runs last decides the text; zero keeps the older text.
                if (mExcerciseProcedureTax1 != 0)
                    this.strExcerciseProcedureTax1 =
                        "在" + this.ExcercisePrice1.ToString("#,###")
                        + "點履約需要繳交" + mExcerciseProcedureTax1.ToString("#,###") + "元交易稅";
            }
        }

        public int ExcerciseProcedureTax2
        {
            get { return mExcerciseProcedureTax2; }
            set
            {
                mExcerciseProcedureTax2 = value;
                if(mExcerciseProcedureTax2!=0)
                this.strExcerciseProcedureTax2 =
                    "在" + this.ExcercisePrice2.ToString("#,###")
                    + "點履約需要繳交" + mExcerciseProcedureTax2.ToString("#,###") + "元交易稅";
            }
        }

        public int CoverProcedureTax1
        {
            get { return mCoverProcedureTax1; }
            set
            {
                mCoverProcedureTax1 = value;
                // Uses ExcercisePrice1 as the price in the text, so that price should be set
                // before this.
                if(mCoverProcedureTax1!=0)
                this.strCoverProcedureTax1 =
                    "在" + this.ExcercisePrice1.ToString("#,###")
                    + "點履約需要繳交" + mCoverProcedureTax1.ToString("#,###") + "元交易稅";
            }
        }

        public int CoverProcedureTax2
        {
            get { return mCoverProcedureTax2; }
            set
            {
                mCoverProcedureTax2 = value;
                if(mCoverProcedureTax2!=0)
                this.strCoverProcedureTax2 =
                    "在" + this.ExcercisePrice2.ToString("#,###")
                    + "點履約需要繳交" + mCoverProcedureTax2.ToString("#,###") + "元交易稅";
            }
        }
		
        /// <summary>
        /// The parameters hide the public BreakEven1 and BreakEven2 fields, so only the passed
        /// values are used. Distances are taken only for positive break-evens and are relative to
        /// the break-even: spot 8200 and break-even 8000 give 200 points and 200/8000 = 0.025,
        /// shown as about 2.50% by "P".
        /// </summary>
        public void SetLossDescribe(float BreakEven1,float BreakEven2,StateDescribe state)
		{
			float diff1=0,diff2=0,diffP1=0,diffP2=0;

				if(BreakEven1> 0)
				{
					diff1 = Math.Abs(SpotPrice-BreakEven1);
                    diffP1 = (float)diff1 / BreakEven1;
				}
				if(BreakEven2> 0)
				{
					diff2 = Math.Abs(SpotPrice-BreakEven2);
                    diffP2 = (float)diff2 / BreakEven2;
				}
			// A state outside the five enum values leaves LossDescribe unchanged.
			switch(state)
			{
				case StateDescribe.Over:
                    
                   
					this.LossDescribe = "此部位損益兩平點為 "
						+BreakEven1.ToString("#,###")
						+"\n目前現貨價是 "+ SpotPrice.ToString("#,###")
						+"點，兩者差距為 "+diff1.ToString("#,###")
						+"點("+diffP1.ToString("P")+")";
					break;
				case StateDescribe.Down:
					this.LossDescribe = "此部位損益兩平點為 "
						+BreakEven1.ToString("#,###")
						+"\n目前現貨價是 "
						+ SpotPrice.ToString("#,###")
						+"點，兩者差距為 "
						+diff1.ToString("#,###")
						+"點("+diffP1.ToString("P")+")";
					break;
				case StateDescribe.Between:
					this.LossDescribe ="此部位發生損失區間介於 "
						+BreakEven1.ToString("#,###")
						+"點以及 "+BreakEven2.ToString("#,###")+"點之間，\n目前現貨價是 "
						+ SpotPrice.ToString("#,###")
						+"點，與左肩的差距為 "+diff1.ToString("#,###")
						+"點("+diffP1.ToString("P")+")\n與右肩的差距為 "
						+diff2.ToString("#,###")
						+"點("+diffP2.ToString("P")+")";
					break;
				case StateDescribe.Break:
					this.LossDescribe = "此部位發生損失區間在小於 "
						+BreakEven1.ToString("#,###")
						+"點以及大於 "+BreakEven2.ToString("#,###")
						+"點時，\n目前現貨價是 "
						+ SpotPrice.ToString("#,###")
						+"點，與左肩的差距為 "
						+diff1.ToString("#,###")+"點("+diffP1.ToString("P")
						+")\n與右肩的差距為 "
						+diff2.ToString("#,###")+"點("+diffP2.ToString("P")+")";
					break;
                case StateDescribe.Other:
                    this.LossDescribe = "損益兩平點 = ";
                    // Non-positive break-evens are left out; the spot price uses the default float
                    // format, without thousands separators.
                    if(BreakEven1>0)
						this.LossDescribe += BreakEven1.ToString("#,###");
					if(BreakEven2>0)
						this.LossDescribe+=  " \t, "+BreakEven2.ToString("#,###");
						// Runs for every Other case, whatever the break-even values.
						this.LossDescribe = this.LossDescribe+"\n目前現貨價是 "+SpotPrice.ToString()+"點";
                    break;
			}	
		}

        /// <summary>
        /// Each element is cast to DivideObject, so any other element type throws
        /// InvalidCastException. Entries whose DivideString is 0 are skipped, and the separator is
        /// added only after the first printed value.
        /// </summary>
        public void SetLossDescribeUser(System.Collections.ArrayList ArrayBreakeven)
        {
            string strSplit = "";
            this.LossDescribe = "損益兩平點 = ";
            for (int i = 0; i < ArrayBreakeven.Count; ++i)
            {
                Jalnotec.UI.ProfitLossGraph.DivideObject divdEv = (Jalnotec.UI.ProfitLossGraph.DivideObject)ArrayBreakeven[i];
                if (divdEv.DivideString == 0)
                    continue;
                this.LossDescribe += strSplit + divdEv.DivideString.ToString();
                strSplit=" \t, ";
            }
            this.LossDescribe = this.LossDescribe + "\n目前現貨價是 " + SpotPrice.ToString() + "點";

        }

		public float LossProbability
		{
			get
			{return this.mLossProbability;}
			set
			{
				this.mLossProbability =value;
				this.strLossProbability ="發生虧損的機率為"+mLossProbability.ToString("P");
			}
		}
		public int MaxLossPrice
		{
			get{return 0;}
			set
			{
				mMaxLossPrice = value;
				// 0 clears the text, and int.MaxValue prints the label with no amount.
				if(value==0)
				{
					this.strMaxLossPrice = "";
				}
				else if(value==int.MaxValue)			
					this.strMaxLossPrice = "最大損失";
				
				else
					this.strMaxLossPrice = "最大損失為"+mMaxLossPrice.ToString("#,###")+"元";
			}
		}

		public float ExceptRateOfReturn
		{
			get
			{return this.mExceptRateOfReturn;}
			set
			{
				this.mExceptRateOfReturn=value;
				this.strExceptRateOfReturn = "預期報酬率為："+mExceptRateOfReturn.ToString("P");
			}
		}
		public int MaxWinPrice
		{
			get{return 0;}
			set
			{
				this.mMaxWinPrice= value;
				if(value==0)
					this.strMaxWinPrice="";
				else if(this.mMaxWinPrice==int.MaxValue)
					 this.strMaxWinPrice=  "最大獲利：無限";		
					else
					this.strMaxWinPrice = "最大獲利："+mMaxWinPrice.ToString("#,###");
					
			}
		}

		public float WinMultiple
		{
			get
			{return mWinMultiple;}
			set
			{
				this.mWinMultiple=value;
				this.strWinMultiple = "獲利倍數："+mWinMultiple.ToString("P");
			}
		}
		public float ProfitToRisk1
		{
			get
			{return mProfitToRisk1;}
			set
			{
				this.mProfitToRisk1 = value;
				// Reads CoverPrice1 when the value is set, so CoverPrice1 must be assigned first.
				this.strProfitToRisk1="在 "+CoverPrice1.ToString()+"點履約，其利潤風險比："+mProfitToRisk1.ToString("P");
			}
		}
		public float ProfitToRisk2
		{
			get
			{return mProfitToRisk2;}
			set
			{
				this.mProfitToRisk2 = value;
				// Reads CoverPrice2 when the value is set, so CoverPrice2 must be assigned first.
				this.strProfitToRisk2="在 "+CoverPrice2.ToString()+"點履約，其利潤風險比："+mProfitToRisk2.ToString("P");
			}
		}
		public float ExceptHighPrice
		{
			get{return this.mExceptHighPrice;}
			set{this.mExceptHighPrice = value;
				   this.strExceptHighPrice = "預期現貨價格最高漲至 "+mExceptHighPrice.ToString("#,###")+"點";
			}
		}
		public float ExceptLowPrice
		{
			get{return this.mExceptLowPrice;}
			set{this.mExceptLowPrice = value;
				   this.strExceptLowPrice = "預期最低跌至 "+mExceptLowPrice.ToString("#,###")+"點";
			}
		}
		/// <summary>
		/// qbArray drives the loop, so divPrice and saleKind must have at least as many items; the
		/// strings are parallel by index. Each row gives the index, buy or sell, strike, call or
		/// put, expected price, current FillPrice and their absolute gap. For example, expected
		/// 120.0 and fill 100.5 give 19.5.
		/// </summary>
		public void SetDivinationOptionMoney(QuotationBoard[] qbArray,double[] divPrice,
            SimplePloyAnalyze.BuyOrSell[] saleKind,int days)
		{
			double totalDiv=0;
			this.strDivinationOptionMoney =  "  契約描述         預期    目前   差距\n";

			for(int i =0;i<qbArray.Length;++i)
			{
				QuotationBoard qb = qbArray[i];
				this.strDivinationOptionMoney += (i+1).ToString()+".";
				if(saleKind[i]== SimplePloyAnalyze.BuyOrSell.Buy)
				{
					this.strDivinationOptionMoney+="買進";
				}
				else
				{
					this.strDivinationOptionMoney+="賣出";
				}

				
				this.strDivinationOptionMoney+=qb.StrikePrice.ToString("F0");
				
				if(qb.fKey.bOption== 'C')
				{
					this.strDivinationOptionMoney+="買權";
				}
				else
				{
					this.strDivinationOptionMoney+="賣權";
				}
				this.strDivinationOptionMoney+=" "+divPrice[i].ToString("F1").PadLeft(8)
					+qb.FillPrice.ToString("F1").PadLeft(8)+
					(Math.Abs(divPrice[i]-qb.FillPrice)).ToString("F1").PadLeft(7)+"\n";
				// Gaps are summed as absolute values, so overpriced and underpriced legs do not
				// cancel.
				totalDiv += Math.Abs(divPrice[i]-qb.FillPrice);
			}
			this.strDivinationOptionMoney +="------------------------------------\n"+
				"小計："+totalDiv.ToString("F1").PadLeft(31);

			
		}

		/// <summary>
		/// Cost = margin + royalty paid (negative Royalty only) + positive fee + positive tax; for
		/// example 50000 + 3000 + 100 + 10 = 53110. Royalty received is not subtracted.
		/// </summary>
		public string DescribeCost
		{get{
				int cost =Margin;
            if (Royalty<0)
                cost += -1 * Royalty;
				if(ProcedureFee>0)
				cost+=ProcedureFee;
				if(FutureTax >0)
				cost+=FutureTax;
				return "\n※建倉交易成本\n        "+this.strRoyalty+"\n        "+strMargin
				+"\n        "+strProcedureFee
				+"\n        "+strFutureTax	+"\n總成本= "+cost.ToString("#,###")
				+"\n\n\n※持有到期交易成本\n   "+strExcerciseProcedureTax1
				+"\n\n   "+this.strExcerciseProcedureTax2;
		}
		}

		public string DescribeRisk
		{
			get
			{
				// Shows whatever loss text was last produced by SetLossDescribe or
				// SetLossDescribeUser, so one of them should run first.
				return "\n"+LossDescribe+"\n\n"+strLossProbability+"\n"+strMaxLossPrice;
			}
		}

		public string DescribeProfit
		{
			get
			{
				return "\n"+strExceptRateOfReturn
					+"\n"+this.strMaxWinPrice
					+"\n"+this.strProfitToRisk1
					+"\n"+this.strProfitToRisk2;
			}
		}
		public string DescribeDivinationPoint
		{
			get
			{return "\n依目前的歷史波動率 "+HistoryVolatility.ToString("P")
					+"\n以及剩餘 "+RemainDays+"天來分析\n"
					+strExceptHighPrice
					+"\n"+ strExceptLowPrice;
			}
		}

		public string DescribeDivinationOptionMoney
		{
			get
			{
				return this.strDivinationOptionMoney;
			}
		}

		public string[] Describes
		{
			get
			{
				// A new empty array is returned on every read.
				string[] str =new string[0];
				return str;
			}
		}
	}
}
