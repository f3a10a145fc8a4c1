using System;
using System.IO;
using System.Xml;

namespace DALREBEX.GALDELOR.RM
{
	/// <summary>
	/// 送單風控 start-up side: the risk-server settings kept in Data\RMCheck.xml (LoadXml/SaveXml),
	/// and initRM, which Robot calls at start for the company whose risk check applies. The check
	/// itself (CheckOrderRight_TISC001, needRMCheck, ZALMETOR_RM_URL) is the other half of this
	/// partial class (009 RMCheck.cs).
	/// </summary>
	public static partial class RMCheck
	{
		/// <summary>風控檢核適用的公司別</summary>
		public enum Company
		{
			None = 0,
			Fin = 1
		}

		/// <summary>目前的風控公司別 (initRM 設定)</summary>
		public static Company RM_Company = Company.None;

		/// <summary>風控設定檔</summary>
		public static string XmlFileName = System.IO.Path.Combine("Data", "RMCheck.xml");

		/// <summary>
		/// Reads Data\RMCheck.xml (&lt;RMCheck&gt;&lt;URL/&gt;&lt;Company/&gt;&lt;/RMCheck&gt;) when it exists; a missing
		/// file keeps the current values. The RMCheckURL setting, applied after this by Robot, wins.
		/// </summary>
		public static void LoadXml()
		{
			try
			{
				if (!File.Exists(XmlFileName))
					return;
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(XmlFileName);
				XmlNode url = doc.SelectSingleNode("/RMCheck/URL");
				if (url != null && url.InnerText.Trim() != "")
					ZALMETOR_RM_URL = url.InnerText.Trim();
				XmlNode company = doc.SelectSingleNode("/RMCheck/Company");
				if (company != null && Enum.IsDefined(typeof(Company), company.InnerText.Trim()))
					RM_Company = (Company)Enum.Parse(typeof(Company), company.InnerText.Trim());
			}
			catch (Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteLine("RMCheck.LoadXml() Exception : " + ex.ToString());
			}
		}

		/// <summary>寫入 Data\RMCheck.xml</summary>
		public static bool SaveXml()
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				XmlElement root = doc.CreateElement("RMCheck");
				doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
				doc.AppendChild(root);
				XmlElement url = doc.CreateElement("URL");
				url.InnerText = ZALMETOR_RM_URL == null ? "" : ZALMETOR_RM_URL;
				root.AppendChild(url);
				XmlElement company = doc.CreateElement("Company");
				company.InnerText = RM_Company.ToString();
				root.AppendChild(company);
				doc.Save(XmlFileName);
				return true;
			}
			catch (Exception ex)
			{
				Jalnotec.Common.EventLogs.WriteLine("RMCheck.SaveXml() Exception : " + ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// Opens the risk check for company: true when the risk server address is a usable http(s)
		/// URL, so orders can be checked against it; false leaves the check off.
		/// </summary>
		public static bool initRM(Company company)
		{
			RM_Company = company;
			Uri uri;
			if (ZALMETOR_RM_URL == null || !Uri.TryCreate(ZALMETOR_RM_URL.Trim(), UriKind.Absolute, out uri))
				return false;
			return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
		}
	}
}
