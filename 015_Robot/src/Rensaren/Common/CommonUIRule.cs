using System.Collections;

namespace Rensaren.Common
{
	/// <summary>
	/// 共用介面規則
	/// </summary>
	public interface CommonUIRule
	{
		//設定顏色
		void SetupColor();
		//註冊到偵測列中
		void Regedit(ArrayList list);
		//取消註冊
		void UnRegedit(ArrayList list);
		//關閉物件
		void Close();
	}
}
