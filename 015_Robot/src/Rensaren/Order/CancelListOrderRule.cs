/*
 * Declares an event that carries an OrdnoList string, an account and a company, and whose handler
 * returns a bool.
 */
using System.Windows.Forms;
using DALREBEX.GALDELOR.GlobalVInfo;

namespace Rensaren.Order
{
	public delegate bool CancelListHandler(string OrdnoList,string account,string company);
	/// <summary>
	/// 處理選中的取消動作的RULE
	/// </summary>
	public interface CancelListOrderRule
	{
		event CancelListHandler CancelListOrderEvent;	
	}
}
