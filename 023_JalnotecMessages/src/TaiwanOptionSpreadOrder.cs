/*
 * Builds a signed XML order for an option spread, posts it over HTTP and copies the reply's fields
 * back onto the same object. GetXml serialises the order fields and the first leg, and adds a
 * second leg only when spread is not "N". It then signs the serialised content with the Psc object
 * and appends the signature. SendMessage_http calls GetXml, sends the result by POST to sendURL
 * and walks the reply element by element. The same instance therefore holds both the outgoing
 * order and, after a send, the server's answer.
 */
using System;
using FSCAPIATLLib;

namespace Jalnotec.Messages
{
	/// <summary>
	/// TaiwanOptionSpreadOrder 的摘要描述。
	/// </summary>
	public class TaiwanOptionSpreadOrder:BasicTaiwanFutureOrder
	{
		public KENCAPIClass Psc;
		public int CAErrorCode = 0;

		public string stkprice="";  
		public string opens = "";
		public string offset = "";
		public string exh = "TIM";
		public string comtype = "0";
		public string cp = "N";
		public string rectime = "";
		

		public string LosMrgin = "0";
		public string newqty = "0";
		public string trdqty = "0";
		public string trdprc = "0";
		public string MQRTN = "";
		public string ordtime = "";
		public string spreadtype = "";
		public string command = "";
		public string spread = "";
		public string neworder = "0";

		/// <summary>
		/// Fields ending in 1 describe the first leg and fields ending in 2 the second. GetXml
		/// writes quantity, order type and unit price only for the first leg.
		/// </summary>
		public string comno1 = "";
		public string comno2 = "";
		public string comym1 = "";
		public string comym2 = "";
		public string stkprice1 = "";
		public string stkprice2 = "";
		public string cp1 = "";
		public string cp2 ="";
		public string ps1 = "";
		public string ps2 = "";
		public string qty1 = "";
		public string qty2 = "";
		public string ordtype1 = "";
		public string ordtype2 = "";
		public string utprice1 = "";
		public string utprice2 = "";
		
		public int FS_FLAG_DETACHMSG = 0x00004000;
		public int FSCAPI_FLAG_SELCERT_AUTO   = 2;
		public int FSCAPI_FLAG_SELCERT_AFTER	 = 4;
		public int FSCAPI_FLAG_SELCERT_CHECKVALID = 16; //檢查有效性
		public int FSCAPI_FLAG_SELCERT_MANUAL	 = 1;
		public int FS_FLAG_CERT_ATTACHALL = 512; //附上憑證

		/// <summary>
		/// PRF_CA_SUBJECT and PRF_CA_CN are joined to form the certificate selector passed to
		/// FSCAPISign.
		/// </summary>
		public string PRF_CA_SUBJECT = ""; 
		public string PRF_CA_CN = "";
		public string PRF_CA_FLAG = ""; //使用憑證
		public string PRF_USER_CA_FLAG = "";

		public TaiwanOptionSpreadOrder()
		{
			this.xmlType = "fotord";

			this.Psc = new KENCAPIClass();

			// The code page is set once here, before GetXml signs any text.
			this.Psc.SetCodePage(950);
		}
		
		public override string  GetXml()
		{
			string message = "";
			message  = "<content><" + this.xmlType + ">";
			
			message+= this.FormatXML("ordno",this.ordno);
			message+= this.FormatXML("company",this.company);
			message+= this.FormatXML("actno",this.actno);
			message+= this.FormatXML("actname",this.actname);
			message+= this.FormatXML("opens",this.opens);
			message+= this.FormatXML("command",this.command);

			message+= this.FormatXML("comno",this.comno1);
			message+= this.FormatXML("comym",this.comym1);
			message+= this.FormatXML("stkprice",this.stkprice1);
			message+= this.FormatXML("cp",this.cp1);
			message+= this.FormatXML("ps",this.ps1);
			message+= this.FormatXML("qty",this.qty1);
		
			message+= this.FormatXML("ordtype",this.ordtype1);
			message+= this.FormatXML("utprice",this.utprice1);
			message+= this.FormatXML("neworder",this.neworder);

			message+= this.FormatXML("spread",this.spread);
			message+= this.FormatXML("neworder",this.neworder);
			// Any value other than exactly "N", including the empty default, adds the second leg
			// inside an order element.
			if(this.spread!="N")
			{
				message+= "<order>";
				message+= this.FormatXML("comno",this.comno2);
				message+= this.FormatXML("comym",this.comym2);
				message+= this.FormatXML("stkprice",this.stkprice2);
				message+= this.FormatXML("cp",this.cp2);
				message+= this.FormatXML("ps",this.ps2);
				message+= "</order>";
			}

			message+= this.FormatXML("operator",this.Operator);
			message+= this.FormatXML("orddt",this.orddt);
			message+= this.FormatXML("offset",this.offset);
			message+= this.FormatXML("login",this.login);

			message += "</" + this.xmlType + "></content>";
			// The selector is the subject text followed directly by the CN text.
			string message2 = (this.PRF_CA_SUBJECT + this.PRF_CA_CN);
			//根據當前usr id (cn=xxxx) 選擇證書
			//FS_FLAG_CERT_ATTACHALL	512 	附上所有憑證（正常情況下，只有一張憑證， 有鏈需求者，會有兩張憑證）
			//FSCAPI_FLAG_SELCERT_CHECKVALID 16 //檢查有效性
			//FSCAPI_FLAG_SELCERT_AUTO	 =2 	自動選擇
			string message7 = this.Psc.FSCAPISign(message,message2,
				this.FS_FLAG_CERT_ATTACHALL|
				this.FSCAPI_FLAG_SELCERT_CHECKVALID|
				this.FSCAPI_FLAG_SELCERT_AUTO,0);
			// Only the content element built above is signed; the sign element and the CA elements
			// after it fall outside the signed text. The three flags combine to 530.
			message = message + "<sign>" + message7 + "</sign>";
			message += "<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
			// xmlStart and xmlEnd come from the base class and wrap the whole message.
			message = this.xmlStart + message + this.xmlEnd;
			return message;
		}

		public override void SendMessage_http()
		{
			// Without a sendURL nothing is built or sent, so no signing happens either.
			if(this.sendURL == null || this.sendURL == "")
				return;
			
			string message = this.GetXml();
			
			System.Net.HttpWebRequest request=null;
			
			try
			{
				request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(this.sendURL);
				if(DALREBEX.GALDELOR.GlobalVInfo.Network.proxy!=null)
				{
					request.Proxy = DALREBEX.GALDELOR.GlobalVInfo.Network.proxy;
				}

				request.Method="POST";
				// HttpWebRequest requires exactly this many bytes to be written. The StreamWriter
				// below uses UTF-8, so the count must be the UTF-8 length of message, or the write
				// or GetResponse throws.
				request.ContentLength = this.GetStartStringByByte(message);

				System.IO.StreamWriter writer = new System.IO.StreamWriter(request.GetRequestStream());
				writer.Write(message);
				writer.Close();

				System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
				System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream());
				
				System.Xml.XmlTextReader xmlReader = new  System.Xml.XmlTextReader(reader);
				// A null resolver stops the reader from fetching external resources referenced by
				// the reply.
				xmlReader.XmlResolver = null;

				while(xmlReader.Read())        
				{
					if(xmlReader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// Each element whose name matches a case overwrites the field of that name
						// with its text. Other elements are skipped, and a repeated element leaves
						// its last value.
						switch(xmlReader.Name) 
						{
							case "UK" :
								this.UK = xmlReader.ReadString();
								break; 
							case "ordno" :
								this.ordno = xmlReader.ReadString();
								break; 
							case "spreadtype" :
								this.spreadtype = xmlReader.ReadString();
								break; 


							case "company" :
								this.company = xmlReader.ReadString();
								break; 

							case "actno" :
								this.actno = xmlReader.ReadString();
								break; 
							case "actname" :
								this.actname = xmlReader.ReadString();
								break; 							
							case "comno1" :
								this.comno1 = xmlReader.ReadString();
								break; 

							case "qty1" :
								this.qty1 = xmlReader.ReadString();
								break; 							
							case "ordtype1" :
								this.ordtype1 = xmlReader.ReadString();
								break; 
							case "utprice1" :
								this.utprice1 = xmlReader.ReadString();
								break; 
							case "comno2" :
								this.comno2 = xmlReader.ReadString();
								break; 

							case "offset" :
								this.offset = xmlReader.ReadString();
								break; 

							case "orddt" :
								this.orddt = xmlReader.ReadString();
								break; 
							case "status" :
								this.status = xmlReader.ReadString();
								break; 
							
							case "opens" :
								this.opens = xmlReader.ReadString();
								break; 
							
							case "login" :
								this.login = xmlReader.ReadString();
								break; 
							case "ordtime" :
								this.ordtime = xmlReader.ReadString();
								break; 
							case "rtn" :
								this.rtn = xmlReader.ReadString();
								break; 
						}
					}            
				}

				xmlReader.Close();
				response.Close();
			}
			catch(Exception eRed)
			{
				// Errors propagate to the caller; fields already read from the reply keep their
				// new values.
				throw eRed;
			}
		}
	}
}
