/*
 * Declares the three methods INormalOrder also has, without any events: a language change, a grid
 * mouse-up with key and order number, and a board update.
 */
using DALREBEX.GALDELOR.GlobalVInfo;

namespace Rensaren.Order
{
	/// <summary>
	/// IUCGroupOrder 的摘要描述。
	/// </summary>
	public interface IUCGroupOrder
	{
		void ChangeLanguage(string language);
		void DataGridReport_MouseUp(int key, string orderno);
		void SetInformation(Jalnotec.Stocks.QuotationBoard quotation,string ServiceType,int Qty);
	}
}
