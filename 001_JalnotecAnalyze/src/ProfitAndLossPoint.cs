/*
 * Builds profit-and-loss series for charts and single-price results for four option positions: buy
 * call, buy put, sell call and sell put. The constructor takes the contract multiplier from
 * OptionSetup. Each Process method returns a 43-by-2 array of price and profit pairs: a grid of 41
 * prices stepped by Gap, then the spot price and its result, then the break-even price with 0. The
 * Get methods return the integer result at a single price.
 */
using System;

namespace Jalnotec.Analyze
{
	public class ProfitAndLossPoint
	{
		private OptionSetup optionSetup;
		private int RightPriceUnit = 50;
		/// <summary>
		/// Rows 0 to 40 form the price grid, row 41 holds the spot price and row 42 holds the
		/// break-even point.
		/// </summary>
		private int PriceArrayCount = 43;

		public ProfitAndLossPoint(OptionSetup.Code code)
		{
			OptionSetup os = new OptionSetup((OptionSetup.Code)(code));
			RightPriceUnit = os.OptionMultiple;
			optionSetup=new OptionSetup((OptionSetup.Code)(code));
			RightPriceUnit=optionSetup.OptionMultiple;
		}

		public float[,] ProcessBuyCall(
            float SpotPrice, //標的現貨指數
            int Amount,   // 買權成交數量
            float OrderContractPrice, //買權成交價
            float OrderOptionMoney, //首次買入牽約價格
            float Gap) //單位
		{
			float PriceUp, PriceDown;
			// Amount times the multiplier, so 2 lots at TXO's 50 give 100 per index point.
			int UnitPrice = Amount * RightPriceUnit;

			PriceUp = OrderContractPrice + OrderOptionMoney;

            float[,] sr = new float[PriceArrayCount, 2];

            float StartPrice;
			//1.  開始，設定顯示的區間，圖表坐標中之低點和高點
			if (SpotPrice > 0)
			{
				// Starting 20 gaps below the rounded spot puts that price at row 20, the middle of
				// the grid. Without a spot price, the unrounded strike is used.
				PriceDown = GetAvgPirceSeries((SpotPrice / Gap) * Gap);
				StartPrice = PriceDown - 20 * Gap;
			}
			else
			{
               PriceDown = GetAvgPirceSeries((OrderContractPrice / Gap) * Gap);
               StartPrice = OrderContractPrice - 20 * Gap;
			}

			// When the start would be zero or negative, it becomes Gap plus the strike's
			// fractional part, so strike 50.5 with Gap 5 gives a grid of 5.5, 10.5, and so on.
			if(StartPrice<=0) //避免負數
                StartPrice = Gap + Math.Abs(OrderContractPrice-(int)OrderContractPrice);
			// The loop also fills row 41, but the spot-price step below overwrites it.
			for (int i = 0; i < PriceArrayCount - 1; i++) //開始計算坐標的 X / Y 整數值
			{
				sr[i, 0] = StartPrice + i * Gap;
				if (sr[i, 0] <= OrderContractPrice)
				{
					// Adding 0.001 before truncating keeps a float product just under a whole
					// number from losing one. For example, strike 7000, premium 100 and UnitPrice
					// 50 give -5000 here, and 5000 at 7200, since the break-even is 7100.
					sr[i, 1] = (int)(-(OrderOptionMoney * UnitPrice+0.001));
				}
				else if (sr[i, 0] > OrderContractPrice)
				{
					sr[i, 1] = (sr[i, 0] - PriceUp) * UnitPrice;
				}
			}
			//以下二行是增加現價的計算在中圖表中，
			sr[PriceArrayCount - 2, 0] = SpotPrice;
			// The spot row uses the same rule without truncation.
			if (SpotPrice <= OrderContractPrice)
			{
				sr[PriceArrayCount - 2, 1] = -OrderOptionMoney * UnitPrice;
			}
			else
			{
				sr[PriceArrayCount - 2, 1] = (SpotPrice - PriceUp) * UnitPrice;
			}

			//損益兩平位置，依此設定和最後一個設定來改變圖形中標補兩平位置值
			sr[PriceArrayCount - 1, 0] = PriceUp;
			// The break-even price strike + premium gets a profit of 0 so the chart can mark it.
			sr[PriceArrayCount - 1, 1] = 0;

            return sr;
		}

        /// <summary>
        /// 計算Buy Put的損益兩平點
        /// </summary>
        /// <param name="SpotPrice"></param>
        /// <param name="Amount"></param>
        /// <param name="OrderContractPrice"></param>
        /// <param name="OrderOptionMoney"></param>
        /// <param name="Gap"></param>
        /// <returns></returns>
        public float[,] ProcessBuyPut(
            float SpotPrice, //標的現貨指數
            int Amount,   // 買權成交數量
            float OrderContractPrice, //買權成交價
            float OrderOptionMoney, //首次買入牽約價格
            float Gap) //單位
		{

            // 公式：跌停點(O1) (Contract Price - Option Money)
            //      漲停點(O2) (Contract Price)
            float PriceUp, PriceDown;
            float UnitPrice = (float)Amount * (float)RightPriceUnit;

            float StartPrice;


            // Break-even for a put: strike 7000 with premium 100 gives 6900, so 6800 earns 100 *
            // UnitPrice.
            PriceDown = OrderContractPrice - OrderOptionMoney;

            float[,] sr = new float[PriceArrayCount, 2];

            //1.  開始，設定顯示的區間，圖表坐標中之低點和高點
            if (SpotPrice > 0)
            {
                PriceUp = GetAvgPirceSeries((SpotPrice / Gap) * Gap);
                StartPrice = PriceUp - 20 * Gap;
            }
            else
            {
                PriceUp = GetAvgPirceSeries((OrderContractPrice / Gap) * Gap);
                StartPrice = OrderContractPrice - 20 * Gap;
            }

            if(StartPrice<=0) //避免負數
                StartPrice = Gap + Math.Abs(OrderContractPrice-(int)OrderContractPrice);
            for (int i = 0; i < PriceArrayCount - 1; i++) //開始計算坐標的 X / Y 整數值
            {
                sr[i, 0] = StartPrice + ((float)i) * Gap;
                if (sr[i, 0] <= OrderContractPrice)
                {
                    sr[i, 1] = (PriceDown - sr[i, 0]) * UnitPrice;
                }
                else if (sr[i, 0] >  OrderContractPrice)
                {
                    sr[i, 1] = (int)(-(OrderOptionMoney * UnitPrice + 0.001));
                }
            }

            //以下二行是增加現價的計算在中圖表中，
            sr[PriceArrayCount - 2, 0] = SpotPrice;
            if (SpotPrice <= OrderContractPrice)
            {
                sr[PriceArrayCount - 2, 1] = (PriceDown - SpotPrice) * UnitPrice;
            }
            else
            {
                sr[PriceArrayCount - 2, 1] = -OrderOptionMoney * UnitPrice;
            }


            // 損益兩平位置，依此設定和最後一個設定來改變圖形中標補兩平位置值
            sr[PriceArrayCount - 1, 0] = PriceDown;
            sr[PriceArrayCount - 1, 1] = 0;

            return sr;
        }


        public float[,] ProcessSellCall(float SpotPrice,int Amount,float OrderContractPrice,float OrderOptionMoney,float Gap)
        {
            //開始設定畫面，X軸XX，Y軸XX
            float PriceUp, PriceDown;
            // The mirror of ProcessBuyCall: a flat gain of the premium up to the strike, then a
            // loss growing past strike + premium.
            float UnitPrice=Amount*RightPriceUnit;

            PriceUp=OrderContractPrice+OrderOptionMoney;

            float[,] sr;
            sr=new float[PriceArrayCount,2];

            float StartPrice;
            if (SpotPrice>0)
            {
                PriceDown=GetAvgPirceSeries(SpotPrice/Gap*Gap);
                StartPrice = PriceDown - 20*Gap;
            }
            else
            {
                PriceDown=GetAvgPirceSeries(OrderContractPrice/Gap*Gap);
                StartPrice = OrderContractPrice - 20 * Gap;
            }
            if(StartPrice<=0) //避免負數
                StartPrice = Gap + Math.Abs(OrderContractPrice-(int)OrderContractPrice);
            for (int i=0;i<PriceArrayCount-1;i++)// 開始 Y / X 的單位值設定
            {
                sr[i,0]=StartPrice+i*Gap;

                if (sr[i,0]<=OrderContractPrice)
                {
                    sr[i,1]=(int)(OrderOptionMoney*UnitPrice+0.001);
                }
                else  if (sr[i,0]>OrderContractPrice)
                {
                    sr[i,1]=-((sr[i,0]-PriceUp)*UnitPrice);
                }
            }
            //以下二行是增加現價的計算在中圖表中，
            sr[PriceArrayCount-2,0]=SpotPrice;
            if (SpotPrice<=OrderContractPrice)
            {
                sr[PriceArrayCount-2,1]=OrderOptionMoney*UnitPrice;
            }
            else
            {
                sr[PriceArrayCount-2,1]=-((SpotPrice-PriceUp)*UnitPrice);
            }

            //設定最後二個值，可改變二個兩平點之位置
            sr[PriceArrayCount-1,0]=PriceUp;
            sr[PriceArrayCount-1,1]=0;



            return sr;
        }

        public float[,] ProcessSellPut(float SpotPrice,int Amount,float OrderContractPrice,float OrderOptionMoney,float Gap)
        {
            float PriceUp, PriceDown;
            float UnitPrice=Amount*RightPriceUnit;

            PriceDown=OrderContractPrice-OrderOptionMoney;

            float[,] sr;
            sr=new float[PriceArrayCount,2];

            float StartPrice;
            if (SpotPrice>0)
            {
                PriceUp=GetAvgPirceSeries(SpotPrice/Gap*Gap);
                StartPrice = PriceUp - 20*Gap;
            }
            else
            {
                PriceUp=GetAvgPirceSeries(OrderContractPrice/Gap*Gap);
                StartPrice = OrderContractPrice - 20 * Gap;
            }
            if(StartPrice<=0) //避免負數
                StartPrice = Gap + Math.Abs(OrderContractPrice-(int)OrderContractPrice);
            for (int i=0;i<PriceArrayCount-1;i++)// 開始 Y / X 的單位值設定
            {
                sr[i,0]=StartPrice+i*Gap;

                // The boundary uses a strict less-than, but at the strike both branches give
                // premium * UnitPrice, so only the truncation differs.
                if (sr[i,0]<OrderContractPrice)
                {
                    sr[i,1]=(sr[i,0]-PriceDown)*UnitPrice;
                }
                else  if (sr[i,0]>=OrderContractPrice)
                {
                    sr[i,1]=(int)(OrderOptionMoney*UnitPrice+0.001);
                }
            }
            //以下二行是增加現價的計算在中圖表中，
            sr[PriceArrayCount-2,0]=SpotPrice;
            if (SpotPrice< OrderContractPrice)
            {
                sr[PriceArrayCount-2,1]=(SpotPrice-PriceDown)*UnitPrice;
            }
            else
            {
                sr[PriceArrayCount-2,1]=OrderOptionMoney*UnitPrice;
            }

            //設定最後二個值，可改變二個兩平點之位置
            sr[PriceArrayCount-1,0]=PriceDown;
            sr[PriceArrayCount-1,1]=0;



            return sr;
        }

        /// <summary>
        /// Rounds down to a step of 100 above 1000, 50 above 500 and 10 above 100, then truncates:
        /// 7234.5 becomes 7200, 732 becomes 700, 101.7 becomes 100 and 80.6 becomes 80.
        /// </summary>
        private float GetAvgPirceSeries(float price)
        {
            if (price>1000)
                price -= price % 100;
            else if (price>500) 
                price -= price % 50;
            else if (price>100) 
                price -= price % 10;

            return (int) price;
        }

        //計算買方今損益
        //合約價108
        //保證金100
        //數量10，口數等於10/50=0.2
        //指數109              100
        //指數1 * 0.2 = 0.2
        public int GetBuyCallValue(float SpotPrice,int Amount,float OrderContractPrice,float OrderOptionMoney)
        {
            // The premium cost is truncated to an integer. Example: strike 7000, premium 100 and 2
            // TXO lots give 100 units and a cost of 10000; a spot of 7150 returns 150 * 100 -
            // 10000 = 5000.
            int contractNum=Amount*RightPriceUnit;	//口數
            int priceOfMargin=(int)(contractNum*OrderOptionMoney);	//保證金
            if (SpotPrice<=OrderContractPrice)
            {
                return -priceOfMargin;
            }
            else
            {
                return (int)((SpotPrice-OrderContractPrice)*contractNum-priceOfMargin);

            }
        }

        public int GetBuyPutValue(float SpotPrice,int Amount,float OrderContractPrice,float OrderOptionMoney)
        {
            int contractNum=Amount*RightPriceUnit;	//口數
            int priceOfMargin=(int)(contractNum*OrderOptionMoney);	//保證金
            if(SpotPrice>=OrderContractPrice)
            {
                return -priceOfMargin;
            }
            else
            {
                return (int)((OrderContractPrice-SpotPrice)*contractNum-priceOfMargin);
            }
        }

        public int GetSellCallValue(float SpotPrice,int Amount,float OrderContractPrice,float OrderOptionMoney)
        {
            int contractNum=Amount*RightPriceUnit;	//口數
            int priceOfMargin=(int)(contractNum*OrderOptionMoney);	//保證金
            if (SpotPrice<=OrderContractPrice)
            {
                return priceOfMargin;
            }
            else
            {
                // Strike 7000, premium 100 and 100 units: a spot of 7150 returns 10000 - 15000 =
                // -5000.
                return (int)(priceOfMargin-(SpotPrice-OrderContractPrice)*contractNum);
            }
        }

        public int GetSellPutValue(float SpotPrice,int Amount,float OrderContractPrice,float OrderOptionMoney)
        {
            int contractNum=Amount*RightPriceUnit;	//口數
            int priceOfMargin=(int)(contractNum*OrderOptionMoney);	//保證金
            if (SpotPrice>=OrderContractPrice)
            {
                return priceOfMargin;
            }
            else
            {
                // Strike 7000, premium 100 and 100 units: a spot of 6950 returns -5000 + 10000 =
                // 5000.
                return (int)((SpotPrice-OrderContractPrice)*contractNum+priceOfMargin);

            }
            }
    }
}
