using DALREBEX.GALDELOR.GlobalVInfo;

namespace Rensaren.Order
{
	public delegate void OrderEventHandler(object obj,string name, int index , int Qty , string account);

	/// <summary>
	/// CommonRule 的摘要描述。
	/// </summary>
	public interface CommonRule
	{
		/// <summary>
		/// Not the same type as Rensaren.Browser.CommonRule; only the namespace tells them apart.
		/// </summary>
		event OrderEventHandler OrderEvent;
	}
}
