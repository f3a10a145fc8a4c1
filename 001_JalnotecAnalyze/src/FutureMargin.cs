using System;

namespace Jalnotec.Analyze
{
	/// <summary>
	/// Margin figures for option sell strategies (built from OptionSetup) and fixed amounts for
	/// futures.
	/// </summary>
	public class FutureMargin
	{
		/// <summary>
		/// Values must stay equal to OptionSetup.Code, because the constructor casts one enum to
		/// the other by number.
		/// </summary>
		public enum Code
		{
			TXO =0,	//台指選擇權
			TEO = 1,	//電子類股行權價
			TFO = 2,	//金融類股行權價
			StockOption = 3 //個股行使價
		};

		private OptionSetup optionSetup;
		public FutureMargin(FutureMargin.Code code)
		{
			optionSetup = new OptionSetup((OptionSetup.Code)(code));
		}


		/// <summary>
		/// 賣方Sell Call保證金計算
		/// </summary>
		/// <param name="spotPrice">指數</param>
		/// <param name="excercisePrice">履約價</param>
		/// <param name="royalty">權利金</param>
		/// <returns></returns>
		public double GetSellCallMargin(float spotPrice, float excercisePrice, float royalty)
		{
			//保證金=權利金*乘數+Max(19000-Max(履約價-指數,0)*乘數,10000)
			return royalty*optionSetup.OptionMultiple+Math.Max(
				optionSetup.TXO_A-Math.Max(excercisePrice-spotPrice,0)*optionSetup.OptionMultiple,
				(float)optionSetup.TXO_B);
		}
		/// <summary>
		/// 賣方Sell Put保證金計算
		/// </summary>
		/// <param name="spotPrice">指數</param>
		/// <param name="excercisePrice">履約價</param>
		/// <param name="royalty">權利金</param>
		/// <returns></returns>
		public double GetSellPutMargin(float spotPrice, float excercisePrice, float royalty)
		{
			//保證金=權利金*乘數+Max(19000-Max(指數-履約價,0)*乘數,10000)
			return royalty*optionSetup.OptionMultiple+Math.Max(
				optionSetup.TXO_A-Math.Max(spotPrice-excercisePrice,0)*optionSetup.OptionMultiple,
				(float)optionSetup.TXO_B);
		}
		/// <summary>
		/// 價差(Spread)保證金計算
		/// Sell Call("B",C1,P1.0)*1
		/// Sell Call("B",C2,P2)*1
		/// 
		/// </summary>
		/// <param name="spotPrice"></param>
		/// <param name="excercisePrice1"></param>
		/// <param name="excercisePrice2"></param>
		/// <returns></returns>
		public double GetSpreadMargin(float spotPrice, float excercisePrice1, float excercisePrice2)
		{
			//保證金=|履約價格差距|*乘數
			return Math.Abs(excercisePrice1-excercisePrice2)*optionSetup.OptionMultiple;
		}

		/// <summary>
		/// Straddle的定義「賣出相同履約價的Put與Call」-- 1996.10.4.會後修正 
		/// Straddle(”S”)保證金計算，
		/// Algorithm:比較「Sell Call保證金」與「Sell Put保證金」何者較大，再加上另一方的權利金
		/// </summary>
		/// <param name="spotPrice">指數</param>
		/// <param name="CallExcercisePrice">買權履約價</param>
		/// <param name="PutExcercisePrice">賣權履約價</param>
		/// <param name="CallRoyalty">買權權利金</param>
		/// <param name="PutRoyalty">賣權權利金</param>
		/// <returns></returns>
		public double GetStraddleMargin(float spotPrice, float CallExcercisePrice, float PutExcercisePrice, float CallRoyalty, float PutRoyalty)
		{
			// Each leg is priced as a stand-alone sell; the larger margin is kept and only the
			// premium of the other leg is added. Example (TXO, multiple 50): call margin 20000,
			// put margin 19500, put premium 40 gives 20000 + 40*50 = 22000.
			double sellCallMargin= GetSellCallMargin(spotPrice, CallExcercisePrice, CallRoyalty);
			double sellPutMargin= GetSellPutMargin(spotPrice, PutExcercisePrice, PutRoyalty);
			
			// On a tie the call side is taken; either choice gives the same total only when both
			// premiums are equal.
			if(sellCallMargin>=sellPutMargin)
			{
				return sellCallMargin+PutRoyalty*optionSetup.OptionMultiple;
			}
			else
			{
				return sellPutMargin+CallRoyalty*optionSetup.OptionMultiple;
			}
		}

		/// <summary>
		/// 	Strangle(”G”)保證金計算
		///
		///Strangle的定義如下：      
		///        Sell  Call  (履約價>目前指數)
		///    +   Sell  Put   (履約價 Algorithm:比較「Sell Call保證金」與「Sell Put保證金」何者較大，再加上另一方的權利金
		/// </summary>
		/// <param name="spotPrice">指數</param>
		/// <param name="CallExcercisePrice">買權履約價</param>
		/// <param name="PutExcercisePrice">賣權履約價</param>
		/// <param name="CallRoyalty">買權權利金</param>
		/// <param name="PutRoyalty">賣權權利金</param>
		/// <returns></returns>
		public double GetStrangleMargin(float spotPrice, float CallExcercisePrice, float PutExcercisePrice, float CallRoyalty, float PutRoyalty)
		{
			// Same rule as GetStraddleMargin; only the strikes the caller passes differ.
			double sellCallMargin= GetSellCallMargin(spotPrice, CallExcercisePrice, CallRoyalty);
			double sellPutMargin= GetSellPutMargin(spotPrice, PutExcercisePrice, PutRoyalty);
			
			if(sellCallMargin>=sellPutMargin)
			{
				return sellCallMargin+PutRoyalty*optionSetup.OptionMultiple;
			}
			else
			{
				return sellPutMargin+CallRoyalty*optionSetup.OptionMultiple;
			}
		}
		//(7)	臺股期貨(於11號刊出) “FITX”  \21,000*0.5
		public double GetFITXMargin()
		{
			// Fixed amounts that ignore the option code and any price input.
			return 21000*0.5d;
		}
		//(8)	小型臺股期貨(於11號刊出) “FIMTX”  \54,000*0.5
		public double GetFIMTXMargin()
		{
			return 54000*0.5d;
		}

		//(9)	臺灣金融期貨(指數8月12日) “FITF”  \180,000*0.5
		public double GetFITFMargin()
		{
			return 180000*0.5d;
		}

		//(10)	臺灣電子期貨(指數9月12日) “FITE   ”  \180,000*0.5
		public double GetFITEMargin()
		{
			return 180000*0.5d;
		}
	}
}
