/*
 * Builds a futures modify-order XML message, signs it through the KENCAPIClass object, posts it
 * over HTTP, and copies fields from the XML reply back onto the same object. GetXml writes the
 * first leg's fields and adds a second-leg block only for spread "6". It then signs that content
 * and wraps it in xmlStart and xmlEnd. SendMessage_http calls GetXml, so callers set the public
 * fields, including the certificate subject parts, before sending and read the updated fields
 * afterwards.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using FSCAPIATLLib;

namespace Jalnotec.Messages
{
	/// <summary>
	/// 期貨改量價下單訊息: TaiwanOptionModifyOrder's shape for futures (no strike, no call/put on
	/// the first leg), plus the second leg of a spread (spread "6") as TaiwanFutureCancelOrder sends it.
	/// </summary>
	public class TaiwanFutureModifyOrder : BasicTaiwanFutureOrder
	{
		public KENCAPIClass Psc;
		public int CAErrorCode;

		public string batchno = "";
		public string command = "";
		public string newqty = "";
		public string opens = "";

		public string comno2 = "";
		public string comym2 = "";
		public string stkprice2 = "";
		public string cp2 = "";
		public string ps2 = "";

		/// <summary>
		/// GetXml combines FS_FLAG_CERT_ATTACHALL, FSCAPI_FLAG_SELCERT_CHECKVALID and
		/// FSCAPI_FLAG_SELCERT_AUTO into the signing flags: 0x0200 | 0x0010 | 0x0002 = 0x0212.
		/// </summary>
		public int FS_FLAG_DETACHMSG = 0x4000;
		public int FSCAPI_FLAG_SELCERT_AUTO = 0x000002;
		public int FSCAPI_FLAG_SELCERT_AFTER = 0x000004;
		public int FSCAPI_FLAG_SELCERT_CHECKVALID = 0x000010;
		public int FSCAPI_FLAG_SELCERT_MANUAL = 0x000001;
		public int FS_FLAG_CERT_ATTACHALL = 0x0200;

		/// <summary>
		/// Concatenated as PRF_CA_SUBJECT + PRF_CA_CN to form the subject string passed to
		/// FSCAPISign.
		/// </summary>
		public string PRF_CA_SUBJECT = "";
		public string PRF_CA_CN = "";

		public TaiwanFutureModifyOrder()
		{
			xmlType = "fotord";
			Psc = new KENCAPIClass();
			Psc.SetCodePage(950);   // 設定 big5
		}

		public override string GetXml()
		{
			string vara = "<content><" + xmlType + ">";
			vara += FormatXML("ordno", ordno);
			vara += FormatXML("actno", actno);
			vara += FormatXML("actname", actname);
			vara += FormatXML("ordtype", ordtype);
			vara += FormatXML("comno", comno);
			vara += FormatXML("comym", comym);
			// A futures leg has no strike, so the first leg's stkprice is written as the literal
			// "0" whatever the inherited fields hold.
			vara += FormatXML("stkprice", "0");
			vara += FormatXML("qty", qty);
			vara += FormatXML("utprice", utprice);
			vara += FormatXML("ps", ps);
			vara += FormatXML("orddt", orddt);
			vara += FormatXML("login", login);
			vara += FormatXML("operator", Operator);
			vara += FormatXML("actip", actip);
			vara += FormatXML("company", company);
			vara += FormatXML("newqty", newqty);
			vara += FormatXML("T1", T1);
			vara += FormatXML("command", command);
			vara += FormatXML("batchno", batchno);
			vara += FormatXML("dtover", dtover);
			vara += FormatXML("spread", spread);
			vara += FormatXML("opens", opens);
			// Only an exact "6" adds the second leg, nested as an <order> element after opens
			// inside the xmlType element.
			if (spread == "6")
			{
				vara += "<order>";
				vara += FormatXML("comno", comno2);
				vara += FormatXML("comym", comym2);
				vara += FormatXML("stkprice", stkprice2);
				vara += FormatXML("cp", cp2);
				vara += FormatXML("ps", ps2);
				vara += "</order>";
			}
			vara += "</" + xmlType + "></content>";
			// The signature covers only the <content> string built so far; the <sign> element and
			// the fixed CA elements appended next lie outside the signed text.
			string vsubject = PRF_CA_SUBJECT + PRF_CA_CN;
			string vsign = Psc.FSCAPISign(vara, vsubject, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
			vara = vara + "<sign>" + vsign + "</sign>";
			vara += "<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
			return xmlStart + vara + xmlEnd;
		}

		public override void SendMessage_http()
		{
			// With no URL the method returns before building or signing anything, and every field
			// keeps its value.
			if (sendURL == null || sendURL == "")
				return;
			string varstr = this.GetXml();
			HttpWebRequest hReq = (HttpWebRequest)WebRequest.Create(sendURL);
			if (DALREBEX.GALDELOR.GlobalVInfo.Network.proxy != null)
				hReq.Proxy = DALREBEX.GALDELOR.GlobalVInfo.Network.proxy;
			hReq.Method = "POST";
			// The declared length comes from GetStartStringByByte, so the bytes the writer sends
			// must match that count.
			hReq.ContentLength = GetStartStringByByte(varstr);
			StreamWriter myWriter = new StreamWriter(hReq.GetRequestStream());
			myWriter.Write(varstr);
			myWriter.Close();
			HttpWebResponse wr = (HttpWebResponse)hReq.GetResponse();
			XmlTextReader reader = new XmlTextReader(new StreamReader(wr.GetResponseStream()));
			reader.DtdProcessing = DtdProcessing.Ignore;
			// Each element whose name matches a case overwrites that field with its text, and
			// other elements are skipped. A name that appears twice leaves the last value.
			while (reader.Read())
			{
				if (reader.NodeType != XmlNodeType.Element)
					continue;
				switch (reader.Name)
				{
					case "UK": UK = reader.ReadString(); break;
					case "login": login = reader.ReadString(); break;
					case "batchno": batchno = reader.ReadString(); break;
					case "ordno": ordno = reader.ReadString(); break;
					case "actno": actno = reader.ReadString(); break;
					case "ordtype": ordtype = reader.ReadString(); break;
					case "comno": comno = reader.ReadString(); break;
					case "comym": comym = reader.ReadString(); break;
					case "qty": qty = reader.ReadString(); break;
					case "newqty": newqty = reader.ReadString(); break;
					case "utprice": utprice = reader.ReadString(); break;
					case "orddt": orddt = reader.ReadString(); break;
					case "status": status = reader.ReadString(); break;
					case "rtn": rtn = reader.ReadString(); break;
				}
			}
			reader.Close();
			wr.Close();
		}
	}
}
