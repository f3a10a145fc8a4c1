namespace Rensaren.Common
{
	/// <summary>
	/// 共用資源的定位類別：程式圖示 App.ico.zenrilin.ico 內嵌於此命名空間下
	/// </summary>
	public class CommonMain
	{
	}
}
