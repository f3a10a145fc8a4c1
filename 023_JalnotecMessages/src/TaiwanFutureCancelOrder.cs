/*
 * Builds a cancel-order request as XML, signs it through Psc, posts it over HTTP, and reads the
 * reply back into the same object's fields. GetXml writes the order fields inside content and
 * xmlType tags. When spread is "6", it also adds a second leg in an order element. It signs that
 * block using a subject joined from PRF_CA_SUBJECT and PRF_CA_CN, then wraps everything in
 * xmlStart and xmlEnd. SendMessage_http posts that text and copies recognised reply elements into
 * same-named fields, so the request fields must be set before the call and hold reply values after
 * it.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using FSCAPIATLLib;

namespace Jalnotec.Messages
{
	public class TaiwanFutureCancelOrder:BasicTaiwanFutureOrder
	{
		public KENCAPIClass Psc;
		public int CAErrorCode; 

		/// <summary>
		/// groupname and batchno are sent with the request and then overwritten by any same-named
		/// reply elements.
		/// </summary>
		public string groupname="";
		public string batchno="";
		public string command="";
		public string neworder="";
		public string opens="";//OP平倉序號

		/// <summary>
		/// These second-leg values are written only when spread is "6", using the stkprice and cp
		/// tags.
		/// </summary>
		public string comno2="";
		public string comym2="";
		public string stkprice2="";
		public string cp2="";
		public string ps2="";

		/// <summary>
		/// Filled only from the reply; GetXml never writes it.
		/// </summary>
		public string tablename="";

		/// <summary>
		/// GetXml ORs three of these together (0x0200, 0x10, 0x2), and these three values share no
		/// bits.
		/// </summary>
		public int FS_FLAG_DETACHMSG = 0x4000;
		public int FSCAPI_FLAG_SELCERT_AUTO = 0x000002;
		public int FSCAPI_FLAG_SELCERT_AFTER = 0x000004;
		public int FSCAPI_FLAG_SELCERT_CHECKVALID = 0x000010;
		public int FSCAPI_FLAG_SELCERT_MANUAL=0x000001;
		public int FS_FLAG_CERT_ATTACHALL = 0x0200;

		public string PRF_CA_SUBJECT="";
		public string PRF_CA_CN="";
		public string PRF_CA_FLAG="";
		public string PRF_USER_CA_FLAG="";

		public TaiwanFutureCancelOrder()
		{
			// xmlType names the element that wraps the order fields in GetXml.
			xmlType="fotord";
			Psc = new KENCAPIClass(); 
			Psc.SetCodePage(950) ;   // 設定 big5
		}
		public override string GetXml()
		{
			string vara = "";
			vara="<content><"+xmlType+">";
			vara+=FormatXML("ordno",ordno);
			vara+=FormatXML("actno",actno);
			vara+=FormatXML("actname",actname);
			vara+=FormatXML("ordtype",ordtype);
			vara+=FormatXML("comno",comno);
			vara+=FormatXML("comym",comym);
			vara+=FormatXML("qty",qty);
			vara+=FormatXML("utprice",utprice);
			vara+=FormatXML("ps",ps);
			vara+=FormatXML("orddt",orddt);
			vara+=FormatXML("login",login);
			vara+=FormatXML("operator",Operator);
			vara+=FormatXML("groupname",groupname);
			vara+=FormatXML("actip",actip);
			vara+=FormatXML("company",company);
			vara+=FormatXML("T1",T1);
			vara+=FormatXML("command",command);
			vara+=FormatXML("batchno",batchno);
			vara+=FormatXML("neworder",neworder);
			vara+=FormatXML("dtover",dtover);
			vara+=FormatXML("spread",spread);
			vara+=FormatXML("opens",opens);//平倉單號
			// For spread "6", the nested order element carries the second leg after the main
			// fields.
			if(spread=="6")
			{
				vara+="<order>";
				vara+=FormatXML("comno",comno2);
				vara+=FormatXML("comym",comym2);
				vara+=FormatXML("stkprice",stkprice2);
				vara+=FormatXML("cp",cp2);
				vara+=FormatXML("ps",ps2);
				vara+="</order>";
			}
			vara+="</"+xmlType+"></content>";
			string vsubject=PRF_CA_SUBJECT+PRF_CA_CN;
			// The signature covers only the content block built so far. The tags appended after it
			// are not signed.
			string vsign = Psc.FSCAPISign(vara,vsubject,FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO,0);
			vara=vara+"<sign>"+vsign+"</sign>";
			// These tags are fixed text and do not use the CAErrorCode, PRF_CA_SUBJECT or
			// PRF_CA_CN fields.
			vara+="<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
			vara=xmlStart+vara+xmlEnd;
			return vara;
		}
		public override void SendMessage_http()
		{
			// With a null or empty sendURL, the method returns without sending anything or
			// changing any field.
			if(sendURL==null||sendURL=="")
				return;
			string varstr=this.GetXml();
#region 使用HTTP連線前置作業
			HttpWebRequest hReq=null;
#endregion
			try
			{
#region 使用HTTP連線直接Send Message
				hReq=(HttpWebRequest)WebRequest.Create( sendURL );

				// If the shared network setting holds a proxy, the request goes through it;
				// otherwise HttpWebRequest's default proxy handling applies.
				if(DALREBEX.GALDELOR.GlobalVInfo.Network.proxy!=null)
					hReq.Proxy=DALREBEX.GALDELOR.GlobalVInfo.Network.proxy;

				hReq.Method="POST";
				// HttpWebRequest requires the body to be exactly ContentLength bytes, so
				// GetStartStringByByte must count the bytes this StreamWriter emits. By default it
				// writes UTF-8 with no byte-order mark.
				hReq.ContentLength=GetStartStringByByte(varstr);
				System.IO.StreamWriter myWriter=null;
				myWriter=new System.IO.StreamWriter(hReq.GetRequestStream());
				myWriter.Write(varstr);
				// Closing the writer closes the request stream, which must happen before
				// GetResponse.
				myWriter.Close();
#endregion
				HttpWebResponse wr=(HttpWebResponse)hReq.GetResponse() ;
				Stream    receiveStream    = wr.GetResponseStream() ;
				StreamReader sr= new StreamReader(receiveStream);
				XmlTextReader reader = new XmlTextReader(sr); 		
				reader.DtdProcessing = DtdProcessing.Ignore;
			
				// Names are matched at any depth in the reply, later duplicates overwrite earlier
				// ones, and unlisted elements such as comym are ignored.
				while(reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						switch (reader.Name)
						{
							case "UK":
								UK=reader.ReadString();
								break;
							case "ORD01":
								ORD01=reader.ReadString();
								break;
							case "login":
								login=reader.ReadString();
								break;
							case "batchno":
								batchno=reader.ReadString();
								break;
							case "groupname":
								groupname=reader.ReadString();
								break;
							
							case "tablename":
								tablename=reader.ReadString();
								break;
								
							
							case "ordno":
								ordno=reader.ReadString();
								break;
							case "actno":
								actno=reader.ReadString();
								break;
							case "ordtype":
								ordtype=reader.ReadString();
								break;
							case "comno":
								comno=reader.ReadString();
								break;
							case "qty":
								qty=reader.ReadString();
								break;
							case "utprice":
								utprice=reader.ReadString();
								break;
							case "orddt":
								orddt=reader.ReadString();
								break;
							case "status":
								status=reader.ReadString();
								break;
							case "rtn":
								rtn=reader.ReadString();
								break;
							
							
						}
					}
				}
				reader.Close();
				wr.Close();
			}
			catch(Exception e)
			{
				throw e;
			}
		}
	}
}
