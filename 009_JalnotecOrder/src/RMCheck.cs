using System;
using System.IO;
using System.Net;
using System.Xml;

namespace DALREBEX.GALDELOR.RM
{
	/// <summary>
	/// 送單風控: the order risk check (function TISC001) asked before an order goes out, against the
	/// risk server at ZALMETOR_RM_URL. The order boxes and the multi-order grid use needRMCheck and
	/// CheckOrderRight_TISC001; the start-up side (LoadXml, initRM) is the other half of this
	/// partial class (015 DALREBEX/RMCheck.Setup.cs).
	/// </summary>
	public static partial class RMCheck
	{
		/// <summary>True while orders must pass the risk check before they are sent.</summary>
		public static bool needRMCheck = false;

		/// <summary>Address of the risk server (setting RMCheckURL).</summary>
		public static string ZALMETOR_RM_URL = "";

		/// <summary>
		/// Asks the risk server whether this order may be sent. The reply is XML whose &lt;rtn&gt;
		/// is "0" when the order passes; otherwise &lt;msg&gt; holds the reason, returned in reject.
		/// A failed request counts as a rejection.
		/// </summary>
		public static bool CheckOrderRight_TISC001(string account, string sub_account, string product_id, string contract_month,
			string qty, string price, string bs_flag, string type, string is_day_trade, ref string reject)
		{
			reject = "";
			if (ZALMETOR_RM_URL == null || ZALMETOR_RM_URL == "")
			{
				reject = "RMCheckURL 未設定";
				return false;
			}
			try
			{
				string url = ZALMETOR_RM_URL + (ZALMETOR_RM_URL.IndexOf('?') < 0 ? "?" : "&") + "func=TISC001"
					+ "&account=" + Uri.EscapeDataString(account ?? "")
					+ "&sub_account=" + Uri.EscapeDataString(sub_account ?? "")
					+ "&product_id=" + Uri.EscapeDataString(product_id ?? "")
					+ "&contract_month=" + Uri.EscapeDataString(contract_month ?? "")
					+ "&qty=" + Uri.EscapeDataString(qty ?? "")
					+ "&price=" + Uri.EscapeDataString(price ?? "")
					+ "&bs_flag=" + Uri.EscapeDataString(bs_flag ?? "")
					+ "&type=" + Uri.EscapeDataString(type ?? "")
					+ "&is_day_trade=" + Uri.EscapeDataString(is_day_trade ?? "");
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
				req.Timeout = 5000;
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
				using (StreamReader sr = new StreamReader(res.GetResponseStream()))
				{
					doc.LoadXml(sr.ReadToEnd());
				}
				XmlNode rtn = doc.SelectSingleNode("//rtn");
				XmlNode msg = doc.SelectSingleNode("//msg");
				if (rtn != null && rtn.InnerText.Trim() == "0")
					return true;
				reject = msg != null ? msg.InnerText : "風控檢核未通過";
				return false;
			}
			catch (Exception ex)
			{
				reject = ex.Message;
				return false;
			}
		}
	}
}
