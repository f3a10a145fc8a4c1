/*
 * Declares an event that asks for all orders to be cancelled and returns a bool result.
 */
namespace Rensaren.Order
{
	public delegate bool CancelAllOrderEventHandler();

	/// <summary>
	/// CancelAllRule 的摘要描述。
	/// </summary>
	public interface CancelAllOrderRule
	{
		event CancelAllOrderEventHandler CancelAllOrderEvent;
	}
}
