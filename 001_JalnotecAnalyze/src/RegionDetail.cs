namespace Jalnotec.Analyze 
{
	/// <summary>
	/// 商品單選自倉結構
	/// </summary>
	public struct RegionDetail
	{
		#region 買賣別
		/// <summary>
		/// 買賣別
		/// </summary>
		public enum BuyOrSell
		{
			/// <summary>
			/// 買
			/// </summary>
			Buy
			,
			/// <summary>
			/// 賣
			/// </summary>
			Sell
		}
		#endregion

		#region 選擇權CALL或PUT
		/// <summary>
		/// 選擇權CALL或PUT
		/// </summary>
		public enum Options
		{
			/// <summary>
			/// CALL
			/// </summary>
			Call
			,
			/// <summary>
			/// PUT
			/// </summary>
			Put
			,
			/// <summary>
			/// NONE
			/// </summary>
			None
		}
		#endregion

		/// <summary>
		/// Its value chooses the margin code in BestChoose; "TXO", "TFO", "TEO" and "StockOption"
		/// are recognised.
		/// </summary>
		private string mCommodityID;
		/// <summary>
		/// 商品代號
		/// </summary>
		public string CommodityID
		{
			get
			{
				return mCommodityID;
			}
			set
			{
				mCommodityID = value;
			}
		}

	
		/// <summary>
		/// This may be a Republic of China year or an AD year; callers convert with
		/// FutureKey.SettlementADYear.
		/// </summary>
		private int mSettlementYear;
		/// <summary>
		/// 交割年份
		/// </summary>
		public int SettlementYear
		{
			get
			{
				return mSettlementYear;
			}
			set
			{
				mSettlementYear = value;
			}
		}

		private int mSettlementMonth;
		/// <summary>
		/// 交割月份
		/// </summary>
		public int SettlementMonth
		{
			get
			{
				return mSettlementMonth;
			}
			set
			{
				mSettlementMonth = value;
			}
		}

		/// <summary>
		/// The spread and straddle margins compare these values between the two legs.
		/// </summary>
		private float mExcercisePrice;
		/// <summary>
		/// 履約價格
		/// </summary>
		public float ExcercisePrice
		{
			get
			{
				return mExcercisePrice;
			}
			set
			{
				mExcercisePrice = value;
			}
		}

		/// <summary>
		/// None marks a non-option position, which GetMarginList always charges margin for.
		/// </summary>
		private Options mOption;
		/// <summary>
		/// Call/Put
		/// </summary>
		public Options Option
		{
			get
			{
				return mOption;
			}
			set
			{
				mOption = value;
			}
		}

		/// <summary>
		/// Being a struct, copies in an array are independent, so setters on a foreach copy cannot
		/// change the array.
		/// </summary>
		private BuyOrSell mBS;
		/// <summary>
		/// 買賣別
		/// </summary>
		public BuyOrSell BS
		{
			get
			{
				return mBS;
			}
			set
			{
				mBS = value;
			}
		}

		private int mLot;
		/// <summary>
		/// 口數
		/// </summary>
		public int Lot
		{
			get
			{
				return mLot;
			}
			set
			{
				mLot = value;
			}
		}

		/// <summary>
		/// The straddle margin uses the premium of both legs.
		/// </summary>
		private float mRoyalty;
		/// <summary>
		/// 權利金
		/// </summary>
		public float Royalty
		{
			get
			{
				return mRoyalty;
			}
			set
			{
				mRoyalty = value;
			}
		}
	}
}
