
/*
 * One bar of price data on top of a TDateTime, holding open, high, low, close, reference open,
 * volume and traded money, with copying and with merging of smaller bars into a larger one.
 */
namespace TechLine
{
	//反應 1倍K 的結構
	public class UnitStruct : TDateTime
	{
		public UnitStruct()
		{
		}
		private UnitStruct(UnitStruct org) : base((TDateTime)org)
		{
			this.open = org.open;
			this.high = org.high;
			this.low = org.low;
			this.close = org.close;
			this.ref_open = org.ref_open;
			this.volumn = org.volumn;
			this.deal_money = org.deal_money;
		}

		public UnitStruct Clone()
		{
			return new UnitStruct(this);
		}

		/// <summary>
		/// Merges unit into this bar: when is_didx is above 0, deal_money is both the emptiness
		/// test and the running sum, otherwise volumn is. An empty bar copies unit's prices, and
		/// later units only widen high and low and replace close, so open stays the first one. For
		/// example, merging (10,12,9,11, vol 100) then (11,13,10,12, vol 50) into an empty bar
		/// gives (10,13,9,12, vol 150).
		/// </summary>
		public void Accumulate(UnitStruct unit, int is_didx)
		{
			if (is_didx > 0)
			{
				if (unit.deal_money == 0)
					return;
				if (this.deal_money == 0)
				{
					this.open = unit.open;
					this.high = unit.high;
					this.low = unit.low;
					this.close = unit.close;
					this.ref_open = unit.ref_open;
				}
				else
				{
					if(unit.high > this.high)
						high = unit.high;
					if(unit.low < this.low)
						low = unit.low;
					close = unit.close;
				}
				this.deal_money += unit.deal_money;
				return;
			}

			// A unit with a zero reference open is skipped entirely, including its volume.
			if (unit.ref_open == 0)
				return;
			if (this.volumn == 0)
			{
				this.open = unit.open;
				this.high = unit.high;
				this.low = unit.low;
				this.close = unit.close;
				this.ref_open = unit.ref_open;
			}
			else
			{
				if(unit.high > this.high)
					high = unit.high;
				if(unit.low < this.low)
					low = unit.low;
				close = unit.close;
			}
			this.volumn += unit.volumn;
		}

		public float open, high, low, close;
		public float ref_open;//合併資料會影響 close
		public long volumn;//類股
		public float deal_money;//大盤
		public TDateTime lastDateTime; //存最後一筆資料時間

	}

}
