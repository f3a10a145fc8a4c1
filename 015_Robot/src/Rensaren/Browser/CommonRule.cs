namespace Rensaren.Browser
{
	/// <summary>
	/// 共用事件規則，更換新的商品
	/// </summary>
	public interface CommonRule
	{
		/// <summary>
		/// Returns false when the object is not taken as the new commodity.
		/// </summary>
		bool ExchangeCommodity(object obj);
	}
}
