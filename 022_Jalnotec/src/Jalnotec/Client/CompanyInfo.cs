using System;
using System.Drawing;

namespace Jalnotec.Client
{
	/// <summary>
	/// 使用公司資訊: the company name set at login (AppSets.Company) and the logo the update
	/// package brings.
	/// </summary>
	public class CompanyInfo
	{
		public static string CompanyName = Jalnotec.Common.AppSets.Company.ToString();
		public static Image UpdateLogo = null;
	}
}
