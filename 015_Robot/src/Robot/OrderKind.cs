namespace Robot
{
	/// <summary>
	/// 自選商品警示觸發時的下單方式 (UnderPrice/OverPrice/BigAmountOrderKind 欄位): 0 市價, 1 閃電下單, 2 五檔下單
	/// </summary>
	public enum OrderKind
	{
		Market = 0,
		Flash = 1,
		BestFive = 2
	}
}
