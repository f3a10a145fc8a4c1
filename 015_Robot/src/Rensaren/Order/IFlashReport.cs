using System.Windows.Forms;

namespace Rensaren.Order
{
	/// <summary>
	/// IFlashReport 的摘要描述。
	/// </summary>
	internal interface IFlashReport
	{
		/// <summary>
		/// One overload carries an ACK and a key; the other carries nothing.
		/// </summary>
		void ReportEvent(string ACK , string Key);
		void ReportEvent();
	}
}
