// 지표정보
public class T_UDEF_WAVE_INDEX
{
	public int	nTime;		
	public int	nDealSum;	
	public int	nDealQuantity;	
	public int	nDealCount;	
	public int	nNoFinance;	 
	public int	nNoFinanceRef;	 
	public int	nNoElectric;	 
	public int	nNoElectricRef;	 

	public int	nTrustBuyCount;		 
	public int	nTrustSellCount;		 
	public int	nTrustBuyQuantity;		 
	public int	nTrustSellQuantity;	 

	public int	nFundTrustBuyCount;		 
	public int	nFundTrustSellCount;		 
	public int	nFundTrustBuyQuantity;		 
	public int	nFundTrustSellQuantity;	 


	public int	nUpTrustBuyQuantity;	
	public int	nUpTrustSellQuantity;	
	public int	nDownTrustBuyQuantity;	
	public int	nDownTrustSellQuantity;	

	public int	nFixDealSum;		
	public int	nFixBuyCount;	
	public int	nFixSellCount;	
	public int	nFixBuyQuantity;	
	public int	nFixSellQuantity;	
	public int	nPrevVolume;

	/// <summary>
	/// ClearData zeroes every field declared above, so an instance can be reused as if new; a field
	/// added to the class must also be added here or it will keep its old value across reuse.
	/// </summary>
	public void ClearData()
	{
			nTime							=	0;	
			nDealSum						=	0;	
			nDealQuantity					=	0;	
			nDealCount						=	0;	
			nNoFinance						=	0;	 
			nNoFinanceRef					=	0;
			nNoElectric						=	0;	 
			nNoElectricRef					=	0;	 

			nTrustBuyCount					=	0;	 
			nTrustSellCount					=	0;	 
			nTrustBuyQuantity				=	0;	 
			nTrustSellQuantity				=	0;	 

			nFundTrustBuyCount				=	0;	 
			nFundTrustSellCount				=	0;	 
			nFundTrustBuyQuantity			=	0;	 
			nFundTrustSellQuantity			=	0;	 


			nUpTrustBuyQuantity				=	0;	
			nUpTrustSellQuantity			=	0;	
			nDownTrustBuyQuantity			=	0;	
			nDownTrustSellQuantity			=	0;	
			
			nFixDealSum						=	0;	
			nFixBuyCount					=	0;	
			nFixSellCount					=	0;	
			nFixBuyQuantity					=	0;	
			nFixSellQuantity				=	0;	
			nPrevVolume						=	0;
		
	}
}

/// <summary>
/// Unlike the two public classes in this file, this holder is internal, so code outside its
/// assembly cannot use it.
/// </summary>
internal class T_UDEF_WAVE_ADDITION
{
		public int		nTime;
		public int		nPrevVolume;		
		public int		nFixDeal;	
		public int		nFixDealVolume;		
		public int		nFixBuyVolume;	
		public int		nFixSellVolume;	
		public bool		fWarning;		
		public bool		fTake;		
		public bool		fTakeAgain;	
		public bool		fTakeFlexible;	

		public byte		bHoldTrend;	
		/// <summary>
		/// These three values are instance fields with initializers, not constants, so each object
		/// carries its own writable copies; ClearData does not touch them.
		/// </summary>
		public byte		HOLD_TREND_NONE = 0x00;
		public byte		HOLD_TREND_FALL = 0x02;
		public byte		HOLD_TREND_RISE = 0x04;

		
		public int		nRemnantDeal;
		public int		nRemnantDealShare;
		public int		nRemnantBuy;
		public int		nRemnantSell;
		

		/// <summary>
		/// ClearData sets every counter to zero and every flag to false, and sets bHoldTrend to 0,
		/// which equals the starting value of HOLD_TREND_NONE.
		/// </summary>
		public void ClearData()
		{
			nTime						=	0;
			nPrevVolume					=	0;	
			nFixDeal					=	0;	
			nFixDealVolume				=	0;	
			nFixBuyVolume				=	0;	
			nFixSellVolume				=	0;	
			fWarning					=	false;
			fTake						=	false;
			fTakeAgain					=	false;
			fTakeFlexible				=   false;
			bHoldTrend					=	0;	
			nRemnantDeal				=	0;	
			nRemnantDealShare			=	0;	
			nRemnantBuy					=	0;	
			nRemnantSell				=  0;	
			
		}
};

// User 정의 시장 정보를 한 데이터이다.
public class T_USR_MARKET_STATISTIC
{
	public int	nTime;		// 서버 시간
	public int	nPar;		// 보합
	public int	nUp;		// 상승
	public int	nDown;		// 하락
	public int	nUpBound;	// 상한
	public int	nDownBound;	// 하한
	public int	nBuy;		// 매수 호가
	public int	nSell;		// 매도 호가
	public int	nInner;		// 체결 내수
	public int	nOuter;		// 체결 외수
	/// <summary>
	/// ClearData sets all ten counters, including the server time, back to zero.
	/// </summary>
	public void ClearData()
	{
			nTime			=0;
			nPar			=0;
			nUp 			=0;
			nDown 			=0;
			nUpBound		=0;
			nDownBound		=0;
			nBuy			=0;
			nSell			=0;
			nInner			=0;
			nOuter			=0;
	}
}

namespace QuoteWave 
{
	/// <summary>
	/// None is 0x04, not zero, so a StockStyle that was never assigned, such as a default field
	/// value, reads as Stock rather than None.
	/// </summary>
	internal enum StockStyle 
	{
		Stock 		= 0x00,
		TaiwanFuture	= 0x01,
		WorldFuture 	= 0x02,
		WorldOption 	= 0x03,
		None			= 0x04
	};
}
