/*
 * Declares a static IsAsia flag on the SimpleOrder control, plus four delegate types: one passes a
 * tab key string, and three take no arguments.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms; 
using Jalnotec.UI;
using Jalnotec.Client;
using C1.Win.C1FlexGrid;

namespace Jalnotec.Order
{
	public partial class SimpleOrder : System.Windows.Forms.UserControl
	{
        public static bool IsAsia = false;//判斷是否為亞太
		#region 定義
		public delegate void ClickChangeHandler(string TabKey);
        public delegate void ClickChangeHandler2();
        public delegate void ProcessOrder_CA_Check();
        public delegate void ProcessOrder_Del_Order();
		#endregion
	}
}
