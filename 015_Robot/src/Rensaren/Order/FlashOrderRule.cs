/*
 * Defines the delegate and event for an order request. They carry the board, Name, Qty, Opens,
 * NewOrder and dayTrade strings, the account, the company, a SpecOrderTypeEnum and an untyped
 * condition.
 */
using System.Windows.Forms;
using DALREBEX.GALDELOR.GlobalVInfo;

namespace Rensaren.Order
{
	/// <summary>
	/// FlashOrderRule 的摘要描述。
	/// </summary>
	public delegate void FlashOrderEventHandler(object qb,string Name,string Qty,string Opens,string NewOrder,string dayTrade
		,string account,string company,DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum specType,object condition);

	public interface FlashOrderRule
	{
		event FlashOrderEventHandler FlashOrderEvent;		
	}
}
