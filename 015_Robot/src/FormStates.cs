using System.Windows.Forms;
using DALREBEX.GALDELOR;


/// <summary>
/// FormStates 的摘要描述。
/// </summary>
public enum FormStates
{
	/// <summary>
	/// Values start at 1, so default(FormStates), which is 0, matches no named state.
	/// </summary>
	Connecting = 1,
		Connected = 2
};
