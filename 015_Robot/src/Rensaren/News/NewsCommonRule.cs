namespace Rensaren.News
{
	/// <summary>
	/// NewsCommonRule 的摘要描述。
	/// </summary>
	public interface NewsCommonRule
	{
		/// <summary>
		/// Receives a URL path for the news view to browse.
		/// </summary>
		void BrowseWeb(string Urlpath);
	}
}
