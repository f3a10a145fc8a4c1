/*
 * Internal contract for a report grid. It exposes a replaceable ReportGrid and raises
 * click-change, cancel-all and single-cancel events. It also takes a language change and a
 * SendOrderGL_Click call.
 */
using System.Windows.Forms;

using DALREBEX.GALDELOR.GlobalVInfo;

using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Jalnotec.UI;

namespace Rensaren.Query
{	
	public delegate void SendCancelOrderALL_API();
	/// <summary>
	/// A single cancel carries its KEY, ORDNO and QTY values as strings.
	/// </summary>
	public delegate void SendCancelOrderSingle_API(string KEY,string ORDNO,string QTY);

	/// <summary>
	/// IReportGrid 的摘要描述。
	/// </summary>
	internal interface IReportGrid
	{
		Jalnotec.Order.ReportGrid Report
		{
			get;set;
		}
		/// <summary>
		/// The handler receives an int key and an order number, the same pair taken by
		/// DataGridReport_MouseUp on the order interfaces.
		/// </summary>
		event ClickChangeHandler ClickChangeEvent;		
		event SendCancelOrderALL_API SendCancelOrderALL_API_Event;
		event SendCancelOrderSingle_API SendCancelOrderSingle_API_Event;
		
		void ChangeLanguage(string langusge);		
		void SendOrderGL_Click();
	}
}
