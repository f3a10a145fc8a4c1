/*
 * Contract for a single-order control, with five events and three methods. The events are a
 * message send, a special order, a plain send, a send that carries an order string, and a
 * cancel-all.
 */
using DALREBEX.GALDELOR.GlobalVInfo;

namespace Rensaren.Order
{
	public delegate void MultiOrderSendHandler(string message);
	/// <summary>
	/// This delegate has the same parameter list as FlashOrderEventHandler, but the two are
	/// distinct delegate types. One method can handle both events, yet an instance of one delegate
	/// type cannot be assigned to the other.
	/// </summary>
	public delegate void SpecOrderHandler(object qb,string Name,string Qty,string Opens,string NewOrder,string dayTrade,
		string account,string company,DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum specType,object condition);
	public delegate void SendOrderHandler();
    public delegate void SendOrder_API_Handler(string Orderinfo);

	public delegate void SendCancelOrderALL_API_Handler();


	/// <summary>
	/// INormalOrder 的摘要描述。
	/// </summary>
	public interface INormalOrder
	{
		event MultiOrderSendHandler MultiOrderSend;
		event SpecOrderHandler SpecOrderEvent;
		event SendOrderHandler SendOrderEvent;
        event SendOrder_API_Handler SendOrder_API_Event;
	    event SendCancelOrderALL_API_Handler SendCancelOrderALL_API_Event;

		void ChangeLanguage(string language);
		void DataGridReport_MouseUp(int key, string orderno);
		void SetInformation(Jalnotec.Stocks.QuotationBoard quotation,string ServiceType,int Qty);
	}
}
