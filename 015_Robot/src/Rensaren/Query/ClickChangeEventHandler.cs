using System.Windows.Forms;

namespace Rensaren.Query
{
	/// <summary>
	/// ClickChangeEventHandler 的摘要描述。
	/// </summary>
	public delegate void ClickChangeHandler(int Key,string ordno);

}
