/*
 * Contract for a multi-order control. It exposes its MutiOrderGrid and raises two parameterless
 * events plus one that carries an order string. It also takes a language change and a
 * SetInformation call, either as a message or as a board with a service type and quantity.
 */
using DALREBEX.GALDELOR.GlobalVInfo;

namespace Rensaren.Order
{	
	public delegate void MultiSendOrderHandler();
    public delegate void MultiSendOrder_API_Handler(string Orderinfo);
	public delegate void MultiSendCancelOrderALL_API_Handler();

	/// <summary>
	/// IMultiOrder 的摘要描述。
	/// </summary>
	public interface IMultiOrder
	{		
		/// <summary>
		/// Read-write, so the grid the control works on can be replaced from outside.
		/// </summary>
		Jalnotec.Order.MutiOrderGrid MultiOrderGrid
		{
			get;set;
		}
		event MultiSendOrderHandler MultiSendOrderEvent;
        event MultiSendOrder_API_Handler MultiSendOrder_API_Event;
	    event MultiSendCancelOrderALL_API_Handler MultiSendCancelOrderALL_API_Event;		
		
		void ChangeLanguae(string language);
		void SetInformation(string message);
		void SetInformation(Jalnotec.Stocks.QuotationBoard quotation,string ServiceType,int Qty);
	}
}
