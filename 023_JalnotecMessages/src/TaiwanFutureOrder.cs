/*
 * Represents one futures order sent to the order host. GetXml writes the fields into an fotord XML
 * document, adds a signature string and certificate fields, and wraps the result with xmlStart and
 * xmlEnd. SendMessage_http posts that text to sendURL and then, through myCallback, reads each
 * element of the XML reply into the field of the same name. One instance therefore ends up holding
 * both the order sent and the reply received. The signing component is created and given its code
 * page in the constructor, before GetXml can call it.
 */
using System;
using System.Net;
using System.IO;
using Jalnotec.Common;
using System.Xml;
namespace Jalnotec.Messages
{
	/// <summary>
	/// 這是讓交易下單主機的下單 Message 的定義
	/// </summary>
	public class TaiwanFutureOrder : BasicTaiwanFutureOrder
	{
		/// <summary>
		/// Created in the constructor. GetXml calls its FSCAPISign to produce the content of the
		/// sign element.
		/// </summary>
		public FSCAPIATLLib.KENCAPIClass Psc;
		public int CAErrorCode;

		#region  額外的成員定義
		/// <summary>
		/// Kept as a field so that myCallback can finish the request that SendMessage_http started.
		/// </summary>
		HttpWebRequest req;
		public string stkprice = "";
		public string offset = "";
		/// <summary>
		/// Defaults apply until a reply element of the same name overwrites them in myCallback.
		/// </summary>
		public string exh = "TIM";
		public string comtype = "0";
		public string cp = "N";
		public string rectime = "";
		public string LosMrgin = "0";
		public string newqty = "0";
		public string trdqty = "0";
		public string trdprc = "0";
		public string MQRTN = "";
		public string opens = "";
		public string command = "";
		public string neworder = "";

		/// <summary>
		/// Second-leg fields. They are written into a nested order element only when spread is "6".
		/// </summary>
		public string comno2 = "";
		public string comym2 = "";
		public string stkprice2 = "";
		public string cp2 = "";
        public string ps2 = "";

        /// <summary>
        /// Flag bits for the FSCAPISign call in GetXml. Only ATTACHALL, CHECKVALID and AUTO are
        /// combined there, with bitwise OR.
        /// </summary>
        public int FS_FLAG_DETACHMSG = 0x4000;
        public int FSCAPI_FLAG_SELCERT_AUTO = 0x0002;
        public int FSCAPI_FLAG_SELCERT_AFTER = 0x0004;
        public int FSCAPI_FLAG_SELCERT_CHECKVALID = 0x0010;
        public int FSCAPI_FLAG_SELCERT_MANUAL = 0x0001;
        public int FS_FLAG_CERT_ATTACHALL = 0x0200;

        /// <summary>
        /// Subject and CN are joined to form the text that is signed, and they are also echoed into
        /// the CA_SUBJECT and CA_CN elements.
        /// </summary>
        public string PRF_CA_SUBJECT = "";
        public string PRF_CA_CN = "";
        public string PRF_CA_FLAG = "";
        public string PRF_USER_CA_FLAG = "";

		#endregion
        public TaiwanFutureOrder()
        {
            // xmlType names the root element GetXml writes, giving fotord.
            xmlType = "fotord";
            Psc = new FSCAPIATLLib.KENCAPIClass();
            // The code page is set once here, before any FSCAPISign call.
            Psc.SetCodePage(950);           
        }
		public override string GetXml()
		{
            #region Memo
/*<fotord>
    <ordno>委託單號</ordno>
    <actno>客戶帳號</actno>
    <actname>客戶姓名</actname>
    <ordtype>委託類別</ordtype>
    <comno>商品代號</comno>
    <comym>契約月份 YYYYMM 或 YYYYMMWX</comym>
    <stkprice>履約價格</stkprice>
    <qty>委託口數</qty>
    <utprice>委託價格</utprice>
    <ps>新平倉</ps>
    <offset>當沖註記</offset>
    <orddt>委託日期</orddt>
    <company>CA簽章註記</company>
    <actip>委託IP</actip>
    <login>codenbind CA</login>
    <operator>營業員</operator>
	<T1>T1代號代表階梯五檔</T1>
	<command>Quote上面功能表</command>
	<neworder>
	購買=Y
	賣出=N
	</neworder>
    <dtover>預留欄位為 Y 表選擇權部位不沖消，為其他值，表選擇權部位沖消</dtover>
    <spread>
        0:期貨
        1:買高月（只有月價差時）
        2:買低月
        3:賣高月
        4:賣低月
        5:雙開
        6:組合下單
        7:Box Spread
    </spread>
    <opens>
         (UP= 外盤 IN= 內盤， 預留欄位無其他值時，外盤=強制內盤)
    </opens>
    <order>
        <comno>商品代號</comno>
        <comym>契約月份 YYYYMM 或 YYYYMMWX</comym>
        <stkprice>履約價格</stkprice>
        <cp>1=買權 , 2=賣權</cp>
        <ps>N=>新倉 , C=平倉</ps>
    </order>
</fotord>
*/
            #endregion

            string xmldata = "";
			// The order content sits inside a content element, and the signature and CA elements
			// are appended after it closes.
			xmldata = "<content><" + xmlType + ">";
			xmldata += FormatXML("ordno",ordno);
			xmldata += FormatXML("actno",actno);
			xmldata += FormatXML("actname",actname);
			xmldata += FormatXML("ordtype",ordtype);
			
			xmldata += FormatXML("comno",comno);
			xmldata += FormatXML("comym",comym);
			xmldata += FormatXML("stkprice",stkprice);
            xmldata += FormatXML("qty",qty);
			xmldata += FormatXML("utprice",utprice);
			xmldata += FormatXML("ps",ps);
			xmldata += FormatXML("offset",offset);
			xmldata += FormatXML("orddt",orddt);
			xmldata += FormatXML("company",company);
			xmldata += FormatXML("actip",actip);
			xmldata += FormatXML("login",login);
            xmldata += FormatXML("operator", Operator);
            xmldata += FormatXML("T1", T1);
			xmldata += FormatXML("command",command);
			xmldata += FormatXML("neworder",neworder);
			xmldata += FormatXML("dtover",dtover);
            xmldata += FormatXML("spread", spread);
            xmldata += FormatXML("opens",opens);

			// Only spread "6" adds the second leg. Other spread values send the first leg alone.
			if(spread=="6")
			{
				xmldata += "<order>";
				xmldata += FormatXML("comno",comno2);
				xmldata += FormatXML("comym",comym2);
				xmldata += FormatXML("stkprice",stkprice2);
				xmldata += FormatXML("cp",cp2);
				xmldata += FormatXML("ps",ps2);
				xmldata += "</order>";
			}
            xmldata = xmldata + "</" + xmlType + "></content>";

            // The signed text is PRF_CA_SUBJECT followed by PRF_CA_CN, not the order XML.
            string sToBeSigned = PRF_CA_SUBJECT + PRF_CA_CN;

            string Signature = Psc.FSCAPISign(PRF_CA_CN, sToBeSigned, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
            xmldata = xmldata + "<sign>" + Signature + "</sign>";

            // CAErrorCode is written as the literal 0. The CAErrorCode field is not read here.
            xmldata = xmldata + "<CAErrorCode>0</CAErrorCode><CA_SUBJECT>" + PRF_CA_SUBJECT + "</CA_SUBJECT><CA_CN>" + PRF_CA_CN + "</CA_CN>";

            xmldata = xmlStart + xmldata + xmlEnd;

			return xmldata;
		}

		private void WriteLogFile(string input)
		{
			try
			{
				// Writes one file per day under .\log, named log plus the yyyyMMdd date. The
				// directory must already exist, or the open fails and the exception is rethrown.
				FileStream fs = new FileStream(".\\log\\log"
					+DateTime.Now.ToString("yyyyMMdd")+".txt",
					FileMode.OpenOrCreate,System.IO.FileAccess.ReadWrite);
				StreamWriter sw = new StreamWriter(fs);
				// OpenOrCreate positions the stream at the start of the file, so seeking to the
				// end makes this write append instead of overwriting earlier lines.
				sw.BaseStream.Seek(0,SeekOrigin.End);
				sw.WriteLine("{0} {1}",
					DateTime.Now.ToString("HH:mm:ss.fff"),input);
				sw.Flush();
				sw.Close();
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		
		private void myCallback(IAsyncResult ar)
		{
			// Next we need to get an HttpWebResponse object from the request
			HttpWebResponse resp = (HttpWebResponse)req.EndGetResponse(ar);
			StreamReader respStreamReader = 
				new StreamReader(resp.GetResponseStream());
			//Reads the XML Document response
			XmlTextReader xr = new XmlTextReader(respStreamReader);
			// With XmlResolver set to null, the reader does not fetch external resources
			// referenced by the reply.
			xr.XmlResolver = null;
			while(xr.Read())
			{
				if(xr.NodeType==XmlNodeType.Element)
				{
					// Element names are matched case-sensitively. Unlisted names are skipped, and
					// a repeated name overwrites the earlier value.
					switch(xr.Name)
					{
						case "UK":UK = xr.ReadString();break;
						case "ORD01":ORD01=xr.ReadString();break;
						case "ordno":ordno=xr.ReadString();break;
						case "orddt":orddt=xr.ReadString();break;
						case "actno":actno=xr.ReadString();break;
						case "actname":actname=xr.ReadString();break;
						case "ordtype":ordtype=xr.ReadString();break;
						case "comno":comno=xr.ReadString();break;
						case "qty":qty=xr.ReadString();break;
						case "utprice":utprice=xr.ReadString();break;
						case "exh":exh=xr.ReadString();break;
						case "comtype":comtype=xr.ReadString();break;
						case "stkprice":stkprice=xr.ReadString();break;
						case "company":company=xr.ReadString();break;
						case "rtn":rtn=xr.ReadString();break;
						case "operator":Operator=xr.ReadString();break;
						case "rectime":rectime=xr.ReadString();break;
						case "LosMrgin":LosMrgin=xr.ReadString();break;
						case "newqty":newqty=xr.ReadString();break;
						case "trdqty":trdqty=xr.ReadString();break;
						case "trdprc":trdprc=xr.ReadString();break;
						case "MQRTN":MQRTN=xr.ReadString();break;
						case "status":status=xr.ReadString();break;
						case "actip":actip=xr.ReadString();break;
						case "opens":opens=xr.ReadString();break;
					}
				}
			}
			//Closes open connections
			xr.Close();
			EventLogs.WriteLog("Alex_SendMessage_http() send end ", "OrderSend");	
		}
		
		public override void SendMessage_http()
		{
			// An empty or null URL returns without logging or sending anything.
			if(sendURL==null || sendURL=="")
			{
				return;
			}
			EventLogs.WriteLog("SendMessage_http() begin", "OrderSend");
			// GetXml runs here, so the signing call happens on every send.
			string strPostData = GetXml();
            EventLogs.WriteLog(strPostData, "Order");
			EventLogs.WriteLog("SendMessage_http() send begin ", "OrderSend");

			try
			{
				req = (HttpWebRequest)WebRequest.Create(sendURL);
				req.AllowAutoRedirect = true;
				// Uses the global proxy when one is set. Otherwise the proxy is cleared, so no
				// default proxy is applied.
				if(DALREBEX.GALDELOR.GlobalVInfo.Network.proxy!=null)
				{
					req.Proxy = (System.Net.IWebProxy) DALREBEX.GALDELOR.GlobalVInfo.Network.proxy;
				}
				else
				{
					req.Proxy = null;
				}

				//Next we need to specify the POST method
				req.Method="POST";
				//Specify the length of the content that we are POSTing
				req.ContentLength = GetStartStringByByte(strPostData);
				//Wrap the request stream with a stream writer and write the POST data
				//Requests do not actually get sent until the GetResponse Method is called
				StreamWriter wrStreamWriter = new StreamWriter(req.GetRequestStream());
				wrStreamWriter.Write(strPostData);
				// Closing the writer also closes the request stream, which has to happen before
				// the response is requested.
				wrStreamWriter.Close();

				//This is an asynchronous callback
				myCallback(req.BeginGetResponse(null, null));
			}
			catch (Exception ex)
			{
				// Failures are logged and then rethrown, so the final log line below is skipped.
				EventLogs.WriteLine("SendMessage_http() end exception : "+ex.ToString());
				throw ex;
			}
			
			// myCallback receives the IAsyncResult directly and calls EndGetResponse, so it waits
			// for the reply. This line runs only after the reply has been parsed into the fields.
			EventLogs.WriteLog("SendMessage_http() send end ", "OrderSend");

		}

	}
}
