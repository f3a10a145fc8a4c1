/*
 * Pairs option positions to find combinations, such as a call spread or a short call with a short
 * put, that qualify for a combined margin. BestChoose picks the commodity code from the first
 * position and keeps the legs that carry margin. It passes each of those legs with every other
 * position to CheckComposeType, which asks FutureMargin for the spread or straddle figure.
 */
using System;
using System.Collections;

namespace Jalnotec.Analyze
{
	/// <summary>
	/// 參考 台指、電指保證金試算-修正.doc
	/// </summary>
public class TaiwanFutureMargin
{
	/// <summary>
	/// 台指A價外方單邊保證金
	/// </summary>
	public int TXO_A_Create = 21000;
	/// <summary>
	/// 台指B價外方單邊保證金
	/// </summary>
	public int TXO_B_Create = 11000;
	/// <summary>
	/// 電指A價外方單邊保證金
	/// </summary>
	public int TEO_A_Create = 17000;
	/// <summary>
	/// 電指B價外方單邊保證金
	/// </summary>
	public int TEO_B_Create = 9000;
	/// <summary>
	/// 金指A價外方單邊保證金
	/// </summary>
	public int TFO_A_Create = 17000;
	/// <summary>
	/// 金指B價外方單邊保證金
	/// </summary>
	public int TFO_B_Create = 9000;
	#region 建構子
	/// <summary>
	/// 保證金試算
	/// </summary>
	public TaiwanFutureMargin()
	{
	}
	#endregion

	#region 估算選擇權的最佳選自倉合成方式
	/// <summary>
	/// 取最佳自倉合成方式
	/// </summary>
	/// <param name="SpotPrice">現貨價格</param>
	/// <param name="RDs">選自倉部位內容</param>
	/// <returns>自倉合成後的自倉部位</returns>
	public ArrayList BestChoose(float SpotPrice , RegionDetail[] RDs)
	{
		ArrayList alRealMargin = new ArrayList();
		if(RDs == null)
			return alRealMargin;
		if(RDs.Length <= 0)
		return alRealMargin;

		FutureMargin.Code FutureCode;
		// Only the first position's CommodityID chooses the code for the whole array, and any
		// unrecognized ID falls back to TXO.
		switch(RDs[0].CommodityID)
		{
			case "TXO" :
				FutureCode = FutureMargin.Code.TXO;
				break;
			case "TFO" :
				FutureCode = FutureMargin.Code.TFO;
				break;
			case "TEO" :
				FutureCode = FutureMargin.Code.TEO;
				break;
			case "StockOption" :
				FutureCode = FutureMargin.Code.StockOption;
				break;
			default:
				FutureCode = FutureMargin.Code.TXO;
				break;
		}

		//取得要收取保證金的部位
		ArrayList alMargin = GetMarginList(RDs);
		//繁衍配對交叉比對
		foreach(RegionDetail rd1 in alMargin)
			foreach(RegionDetail rd2 in RDs)
			{
				// RegionDetail is a struct, so Equals compares field values: a leg is skipped
				// against itself and also against any identical duplicate position.
				if(!rd1.Equals(rd2))
				{
					CheckComposeType( SpotPrice ,rd1 ,rd2 , FutureCode);
					Console.WriteLine("自己");
				}
			}
		return alRealMargin;
}
	#endregion
	
	/// <summary>
	/// 取要收單邊保證金的自倉內容
	/// </summary>
	/// <param name="RDs"></param>
	/// <returns></returns>
	private ArrayList GetMarginList(RegionDetail[] RDs)
	{
		ArrayList WillMargin = new ArrayList();
		// Sold legs and non-option positions (Option None) are the ones that take margin; bought
		// options do not.
		foreach(RegionDetail rd in RDs)
			if( rd.BS == RegionDetail.BuyOrSell.Sell || rd.Option == RegionDetail.Options.None)
				WillMargin.Add(rd);
		return WillMargin;
	}

	#region 估算保證金
	/// <summary>
	/// 將兩個單選自倉組合依現行交易模式的合成方式 , 計算其最低保證金。
	/// </summary>
	/// <param name="rd1">成份部位們中的第一個</param>
	/// <param name="rd2">成份部位們中的第二個</param>
	/// <returns>最低保證金</returns>
	private int CheckComposeType(float SpotPrice , RegionDetail rd1 , RegionDetail rd2, FutureMargin.Code FutureCode)
	{
		// Stays 0 whenever no combination applies, including when rd1 is bought.
		int Margin = 0;
		//rd1賣出只需收保證金
		if(rd1.BS != RegionDetail.BuyOrSell.Sell)
			return Margin;
		
		// A sold call with a bought call at a higher strike forms a spread, for example selling
		// 9000 and buying 9100. A sold call with a sold put forms a straddle that also uses both
		// premiums.
		if(rd1.Option == RegionDetail.Options.Call)
		{
			//CALL和CALL組成可以組成價差
			if(rd2.BS == RegionDetail.BuyOrSell.Buy)
			{
				if(rd2.Option == RegionDetail.Options.Call)
				{
					if(rd1.ExcercisePrice < rd2.ExcercisePrice)
					{
						FutureMargin fm = new FutureMargin(FutureCode);
						// The (int) cast truncates the FutureMargin result toward zero.
						Margin = (int)fm.GetSpreadMargin(SpotPrice ,rd1.ExcercisePrice ,rd2.ExcercisePrice);
					}
				}
			}
			else //CALL和PUT組成可以組成跨式
			{
				if(rd2.Option == RegionDetail.Options.Put)
				{
					FutureMargin fm = new FutureMargin(FutureCode);
					Margin = (int)fm.GetStraddleMargin(SpotPrice ,rd1.ExcercisePrice , rd2.ExcercisePrice ,rd1.Royalty ,rd2.Royalty );
				}
			}
		}
		else if(rd1.Option == RegionDetail.Options.Put)
		{
			if(rd2.BS == RegionDetail.BuyOrSell.Buy)
			{
				if(rd2.Option == RegionDetail.Options.Put)
				{
					if(rd1.ExcercisePrice > rd2.ExcercisePrice)
					{
					}
				}
			}
			else
			{
				if(rd2.Option == RegionDetail.Options.Call)
				{
				}
			}
		}
		else
		{
			
		}
		return Margin;
	}
	#endregion
}
}
