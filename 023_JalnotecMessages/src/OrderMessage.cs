/*
 * Builds and parses the client's messages to a futures trading back end in two forms: fixed-layout
 * byte frames (an account and password record, a one-byte time request, and a list request whose
 * reply is decoded into future keys) and signed XML orders. The order classes share a base that
 * holds the order fields, escapes values into XML elements and picks the transport from the
 * account's registered login: connection type 4 goes through the report client over TCP, and any
 * other type posts to sendURL over HTTP. The HTTP path signs the XML through the COM signing
 * object and posts it. It then overwrites the order's own fields with the values in the reply, so
 * after a send the object holds the server's view of the order. A separate query class turns an
 * XML order listing into a DataTable with one row per fotord element, and MarginData fills missing
 * day-trade margins as halves of related figures.
 */
using System;
using System.Text;
using System.Net;
using FSCAPIATLLib;
using Jalnotec.Common;
using Jalnotec.Client;

namespace Jalnotec.Messages
{
	/// <summary>
	/// Fixed-layout frame: one id byte, three 20-byte space-padded ASCII fields, two 2-byte
	/// high-byte-first numbers and a 20-byte revision field, 85 bytes in all, followed by the memo
	/// bytes when a memo is set.
	/// </summary>
	public class RepUser
	{
		/// <summary>
		/// Written to byte 0 of every frame built by getMessageBytes; DecodeMessages does not check
		/// it.
		/// </summary>
		public const byte MsgID = 0x60;
		/// <summary>
		/// Null string fields are sent as 20 spaces by ASCIIFormat; a value longer than 20
		/// characters makes getMessageBytes throw.
		/// </summary>
		private string mAccount = null;
		private string mPassword = null;
		private string mSoftWareName = null;
		/// <summary>
		/// Major and Minor each go out as two bytes, high byte first, and values from 0 to 32767
		/// come back unchanged through DecodeMessages.
		/// </summary>
		private short mMajor = 0;
		private short mMinor = 0;
		private string mRevision = null;
		/// <summary>
		/// The memo has no fixed width: it is appended at its own length from offset 85, and
		/// DecodeMessages never reads it back.
		/// </summary>
		private string mMemo = null;

		public RepUser()
		{

		}

		/// <summary>
		/// SoftWareName has no setter, so this constructor and DecodeMessages are the only ways to
		/// fill it.
		/// </summary>
		public RepUser(string SoftWareName, short Major, short Minor)
		{
			mSoftWareName = SoftWareName;
			mMajor = Major;
			mMinor = Minor;
		}

		public string Account
		{
			set{mAccount = value;}
			get{return mAccount;}
		}

		public string Password
		{
			set{mPassword=value;}
			get{return mPassword;}
		}

		public string SoftWareName
		{
			get{return mSoftWareName;}
		}

		public short Major
		{
			set{mMajor=value;}
			get{return mMajor;}
		}

		public short Minor
		{
			set{mMinor=value;}
			get{return mMinor;}
		}
		public string Revision
		{
			set{mRevision = value;}
			get{return mRevision;}
		}

		public string Memo
		{
			set{mMemo=value;}
			get{return mMemo;}
		}

		/// <summary>
		/// Sizes the array as 85 bytes plus the memo length; for example, memo "abc" gives 88 bytes
		/// with the memo at offsets 85 to 87.
		/// </summary>
		public byte[] getMessageBytes()
		{
			byte[] bytes;
			if(mMemo==null)
			{
				bytes = new byte[1+20+20+20+2+2+20];
			}
			else
			{
				bytes = new byte[1+20+20+20+2+2+20+mMemo.Length];
			}

			bytes[0] = RepUser.MsgID;

			// Offsets 1, 21 and 41 follow from the 1-byte id and the 20-byte fields before each
			// one.
			ASCIIFormat(mAccount,20).CopyTo(bytes,1);
			ASCIIFormat(mPassword,20).CopyTo(bytes,21);
			ASCIIFormat(mSoftWareName,20).CopyTo(bytes,41);
			//mMajor
			bytes[61] = (byte)((int)mMajor/256);
			// The high byte is value/256 and the low byte is value%256: Major 258 gives 1 at
			// offset 61 and 2 at offset 62, which DecodeMessages reads back as 1*256+2.
			bytes[62] = (byte)((int)mMajor%256);
			//mMinor
			bytes[63] = (byte)((int)mMinor/256);
			bytes[64] = (byte)((int)mMinor%256);
			//mRevision
			ASCIIFormat(mRevision,20).CopyTo(bytes,65);
			// The memo is formatted to its own length, so no spaces are added and the overflow
			// check cannot trip here.
			if(mMemo!=null)
				ASCIIFormat(mMemo,mMemo.Length).CopyTo(bytes,85);

			return bytes;
		}

		/// <summary>
		/// Reads the fixed fields back without checking the id byte or the length, so an array
		/// shorter than 85 bytes makes the reads throw. The strings keep their padding: an account
		/// "abc" comes back as "abc" plus 17 spaces. The memo is not read and keeps its previous
		/// value.
		/// </summary>
		public void DecodeMessages(byte[] data)
		{
			mAccount = System.Text.Encoding.ASCII.GetString(data,1,20);
			mPassword = System.Text.Encoding.ASCII.GetString(data,21,20);
			mSoftWareName = System.Text.Encoding.ASCII.GetString(data,41,20);
			mMajor = (short)((int)data[61]*256+(int)data[62]);
			mMinor = (short)((int)data[63]*256+(int)data[64]);
			mRevision = System.Text.Encoding.ASCII.GetString(data,65,20);
		}

		/// <summary>
		/// Fill byte for the unused tail of every fixed-width field.
		/// </summary>
		private static byte nullSpace = (byte)' ';
		/// <summary>
		/// Returns exactly limitLength bytes: the string's ASCII bytes followed by spaces, or all
		/// spaces for null. The length check counts characters, and ASCII encoding yields at most
		/// one byte per character, so the copy always fits. For example, "ab" with limit 4 gives
		/// 'a', 'b', ' ', ' '.
		/// </summary>
		private byte[] ASCIIFormat(string str,int limitLength)
		{
			byte[] output = new byte[limitLength];
			if(str!=null)
			{
				if(str.Length > limitLength)
					throw new System.Exception("Overflow!! Max length is "+limitLength);
				byte[] bytes = System.Text.Encoding.ASCII.GetBytes(str);
				bytes.CopyTo(output,0);
				for(int i=bytes.Length; i<limitLength; i++)
				{
					output[i] = nullSpace;
				}
			}
			else
			{
				for(int i=0; i<limitLength; i++)
				{
					output[i] = nullSpace;
				}
			}
			return output;
		}
	}

	/// <summary>
	/// Identifying strings plus margin amounts; updateDayTradeMargin is the only code here that
	/// acts on the amounts.
	/// </summary>
	public class MarginData
	{
		public string exh = "";
		public string comno = "";
		public string options = "";
		public string comym = "";
		public double sdim = 0;
		public double sdmm = 0;
		public double smori = 0;
		public double smorm = 0;
		public double ndim = 0;
		public double ndmm = 0;
		public double nsori = 0;
		public double nsorm = 0;
		public double value_A_I = 0;
		public double value_B_I = 0;
		public double value_A_M = 0;
		public double value_B_M = 0;
		public string mgnrule;
		public string comkind;
		public string spotmonth = "";

		public MarginData()
		{
		}
		/// <summary>
		/// Fills each of four day-trade fields that is still exactly 0 with half of its paired
		/// field, but only when the paired field is positive (sdim from smori, sdmm from smorm,
		/// ndim from nsori, ndmm from nsorm). For example, smori 10000 with sdim 0 gives sdim 5000,
		/// while an sdim already set, or a smori of 0 or below, leaves sdim as it is. Calling it
		/// again changes nothing once the fields are filled.
		/// </summary>
		public void updateDayTradeMargin()
		{
			try
			{
				if(sdim == 0 && smori > 0)
				{
					sdim = smori / 2; //一般差額保證金
				}
				if(sdmm == 0 && smorm > 0)
				{
					sdmm = smorm / 2; //維持保證金
				}
				if(ndim == 0 && nsori > 0)
				{
					ndim = nsori / 2; //原始差額保證金
				}
				if(ndmm == 0 && nsorm > 0)
				{
					ndmm = nsorm / 2; //原始維敬保證金
				}
			}
			catch(Exception e)
			{
			}
		}
	}

	/// <summary>
	/// Shared order fields and transport: each subclass supplies GetXml and the HTTP send, and
	/// SendMessage chooses TCP or HTTP from the account's login entry.
	/// </summary>
	public abstract class  BasicGLFutureOrder
	{
		
		public string ordno = "";
		public string actno = "";
		public string actname = "";
		public string login = "";
		public string ordtype = "";
		public string comno = "";
		public string comym = "";
		public string qty = "";
		public string utprice = "";
		public string ps = "";
		public string orddt = "";
		public string company = "";
		public string actip = "";
		public string T1 = "";
		public string ORD01 = "";
		public string ORD02 = "";
		public string ORD03 = "";
		public string rtn = "";
		public string Operator = "";
		public string status = "";
		public string dtover = "";//是否日交易
		public string utprice2 = "";
		public string utprice4 = "";//刪單價格
		public string utprice5 = "";//刪單 - Stop Loss 的價格
		public string utprice6 = "";//刪單 - Abort Type
		public string minprc2 = "";//刪單 - Offset
		/// <summary>
		/// GetXml implementations wrap everything between xmlStart and xmlEnd, so the payload is a
		/// single root element after the XML declaration.
		/// </summary>
		protected string xmlStart = "<?xml version='1.0'?><root>";
		protected string xmlEnd = "</root>";
		/// <summary>
		/// Name of the element that encloses the order fields; both subclasses set it to fotord in
		/// their constructors.
		/// </summary>
		public string xmlType="";
		/// <summary>
		/// When this is null or empty, SendMessage_http returns at once, without sending or logging
		/// anything.
		/// </summary>
		public string sendURL = "";
		/// <summary>
		/// Filled from the UK element of an HTTP reply.
		/// </summary>
		public string UK = "";


		public abstract string GetXml();

		public abstract void SendMessage_http();

		/// <summary>
		/// A null or empty tag yields an empty string, which drops the element entirely. Otherwise
		/// the contents are trimmed and &lt;, &gt;, &amp;, quotes and apostrophes are escaped, so
		/// FormatXML("qty", " 5 ") gives &lt;qty&gt;5&lt;/qty&gt;, and an empty value still gives
		/// &lt;qty&gt;&lt;/qty&gt;. The contents must not be null, because Trim is called on them.
		/// </summary>
		protected string FormatXML(string tag,string contents)
		{
			if((tag != null) && (tag != ""))
			{				
				System.Text.StringBuilder msg = new System.Text.StringBuilder(7);
				msg.Append("<");
				msg.Append(tag);
				msg.Append(">");
				msg.Append(System.Security.SecurityElement.Escape(contents.Trim()));
				msg.Append("</");
				msg.Append(tag);
				msg.Append(">");
				return msg.ToString();
			}
			else
			{
				return "";
			}
		}


		//取得轉成UTF-8的byte數 (byte)
		public int GetStartStringByByte(string txt)
		{
			// Used as ContentLength. The StreamWriter that writes the body uses UTF-8 without a
			// byte order mark, so this count matches the bytes actually sent: 1 per ASCII
			// character and 3 per Chinese character.
			return System.Text.Encoding.UTF8.GetByteCount(txt);
		}

		/// <summary>
		/// The login lookup and the reportClient access run before either send, so actno must
		/// already have an entry in ClientLoginList. A TCP reply of "-1" becomes an exception; HTTP
		/// failures propagate from SendMessage_http.
		/// </summary>
		public void SendMessage()
		{
			ClientLogin login = (ClientLogin)ClientLogin.ClientLoginList[actno];
			if(login.reportClient.ConnectionType == 4)
			{
				if(SendMessage_tcp() == "-1")
					throw new Exception("SendMessage_tcp() failed : "+actno);
			}
			else
			{
				SendMessage_http();
			}
		}

		/// <summary>
		/// Returns the report client's reply to the signed XML. A missing login or report client is
		/// logged and returns an empty string, and any exception (including one from GetXml or from
		/// the first log write) is logged and returns "-1".
		/// </summary>
		public string SendMessage_tcp()
		{
			string rtnMessage = "";
			try
			{
				WriteLogFileBasic("SendMessage_TCP() called 1 : "+actno);
				string message = GetXml();
				ClientLogin login = (ClientLogin)ClientLogin.ClientLoginList[actno];
				if(login != null)
				{
					if(login.reportClient != null)
					{
						WriteLogFileBasic("SendMessage_TCP() called 2 : "+actno+DateTime.Now.ToString("dd HH:mm:ss.fff"));
						rtnMessage = login.reportClient.clientReportServer_sendOrder(message);
					}
					else
					{
						WriteLogFileBasic("SendMessage_TCP() reportClient is null : "+actno);
					}
				}
				else
				{
					WriteLogFileBasic("SendMessage_TCP() ClientLogin not found : "+actno);
				}
			}
			catch(Exception err)
			{
				WriteLogFileBasic("SendMessage_TCP() Exception : "+err.ToString());
				rtnMessage = "-1";
			}
			// This log write sits outside the try, so a failure here reaches the caller as an
			// exception instead of becoming "-1".
			WriteLogFileBasic("SendMessage_TCP() called 3 : "+actno+DateTime.Now.ToString("dd HH:mm:ss.fff"));
			return rtnMessage;
		}
		//寫檔(Log)
		private void WriteLogFileBasic(string input)
		{
			try
			{
				// Appends to log\logyyyyMMdd.txt under the current directory: OpenOrCreate keeps
				// the existing content, and the seek to the end turns each write into an append.
				// The log folder must exist; any I/O error is rethrown.
				System.IO.FileStream F = new System.IO.FileStream(@".\log\log"+DateTime.Now.ToString("yyyyMMdd")+".txt",
					System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);

				System.IO.StreamWriter sw = new System.IO.StreamWriter(F);
				sw.BaseStream.Seek(0, System.IO.SeekOrigin.End);
				sw.WriteLine("{0} {1}",DateTime.Now.ToString("HH:mm:ss.fff"),input);
				sw.Flush();
				sw.Close();
			}
			catch(Exception e)
			{
				throw e;
			}
		}
	}

	/// <summary>
	/// New-order message: builds signed fotord XML, posts it, and copies the reply's values into
	/// its own fields.
	/// </summary>
	public class GLFutureOrder: BasicGLFutureOrder
	{
		
		/// <summary>
		/// COM signing object created in the constructor and used by every GetXml call.
		/// </summary>
		public FSCAPIATLLib.KENCAPIClass Psc;

		public int CAErrorCode =0;
		public string stkprice = "";
		public string offset = "";
		public string exh = "";
		public string comtype = "0";
		public string cp = "N";
		public string rectime = "";
		public string LosMrgin = "0";
		public string newqty = "0";
		public string trdqty = "0";
		public string trdprc = "0";
		public string MQRTN = "";
		public string opens = "";
		public string utprice1 = "";
		public string utprice3 = "";
		public string triggerprice = "";
		public string code = "";
		public string closetrd = "";
		public string globex = "";
		public string command = "";
		/// <summary>
		/// GetXml ORs FS_FLAG_CERT_ATTACHALL, FSCAPI_FLAG_SELCERT_CHECKVALID and
		/// FSCAPI_FLAG_SELCERT_AUTO: 0x200 | 0x10 | 2 gives 0x212.
		/// </summary>
		public int FS_FLAG_DETACHMSG = 0x4000;
		public int FSCAPI_FLAG_SELCERT_AUTO = 2;
		public int FSCAPI_FLAG_SELCERT_AFTER = 4;
		public int FSCAPI_FLAG_SELCERT_CHECKVALID = 0x10;
		public int FSCAPI_FLAG_SELCERT_MANUAL = 1;
		public int FS_FLAG_CERT_ATTACHALL = 0x200;
		public string PRF_CA_SUBJECT = "";
		public string PRF_CA_CN = "";
		public string PRF_CA_FLAG = "";
		public string PRF_USER_CA_FLAG = "";

		/// <summary>
		/// xmlType must be set here because GetXml uses it to name the enclosing element.
		/// </summary>
		public GLFutureOrder()
		{
			xmlType = "fotord";
			Psc = new FSCAPIATLLib.KENCAPIClass();
			Psc.SetCodePage(950);
		}

        /// <summary>
        /// 新訂單
        /// </summary>
        /// <returns></returns>
		public override string GetXml()
		{
			string retString = "";

			// The order of these calls is the element order the receiver gets; comym is written
			// twice, after comno and again after stkprice.
			retString =  "<content><" + xmlType + ">";
			retString += FormatXML("ordno",ordno);
			retString += FormatXML("actno",actno);
			retString += FormatXML("company",company);
			retString += FormatXML("actname",actname);
			retString += FormatXML("login",login);
			retString += FormatXML("ordtype",ordtype);
			retString += FormatXML("comno",comno);
			retString += FormatXML("comym",comym);
			retString += FormatXML("cp",cp);
			retString += FormatXML("stkprice",stkprice);
			retString += FormatXML("comym",comym);
			retString += FormatXML("qty",qty);
			retString += FormatXML("utprice",utprice);
			retString += FormatXML("utprice2", utprice2);
			retString += FormatXML("minprc2", minprc2);
			retString += FormatXML("utprice4", utprice4);
			retString += FormatXML("utprice5", utprice5);
			retString += FormatXML("utprice6", utprice6);
			retString += FormatXML("ps",ps);
			retString += FormatXML("operator", Operator);
			retString += FormatXML("dtover", dtover);
			retString += FormatXML("T1", T1);
			retString += FormatXML("command", command);
			
			retString += "</" + xmlType + "></content>";
			// The signing call passes PRF_CA_CN first and the concatenation of PRF_CA_SUBJECT and
			// PRF_CA_CN second, so the order XML itself is not an argument; GLFutureCancelOrder
			// passes its XML first instead.
			string signXML = PRF_CA_SUBJECT + PRF_CA_CN;//增加之前那串XML需於加密完成後再加入中郵數位簽章證明(文件編號:BP-1-4-2)
			string result = Psc.FSCAPISign(PRF_CA_CN, signXML, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
			// The signature text goes in unescaped after </content>. The CA trailer is fixed text
			// with error code 0 and empty subject and CN elements, whatever the CAErrorCode field
			// holds.
			retString += "<sign>"+ result+"</sign>";
			retString+="<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
			// Final shape: <?xml
			// version='1.0'?><root><content><fotord>…</fotord></content><sign>…</sign><CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN></root>.
			retString = xmlStart + retString + xmlEnd;
			return retString;
		}
               
        /// <summary>
        /// 送出訂單
        /// </summary>
        /// <returns></returns>
		public override void SendMessage_http()
		{
			if(sendURL == null || sendURL == "")
			{
				return;
			}
			Jalnotec.Common.EventLogs.WriteLog("SendMessage_http() begin", "OrderSend");
			// GetXml runs before the try, so a signing failure propagates without the exception
			// log entry.
			string message = GetXml();
			System.Net.HttpWebResponse response = null;
			System.Net.HttpWebRequest request = null;
			Jalnotec.Common.EventLogs.WriteLog(message, "Order");
			Jalnotec.Common.EventLogs.WriteLog("SendMessage_http() send begin ", "OrderSend");
			try
			{
				//發送訂單
				request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sendURL);
				// Redirects are followed, and no proxy is set here, unlike in GLFutureCancelOrder.
				request.AllowAutoRedirect = true;
				request.Method = "POST";
				request.ContentLength = GetStartStringByByte(message);

				// Closing the writer flushes and closes the request stream, which has to happen
				// before GetResponse is called.
				System.IO.StreamWriter requestWriter = new System.IO.StreamWriter(request.GetRequestStream());
				requestWriter.Write(message);
				requestWriter.Close();

				//取得回傳訂單
				response = (System.Net.HttpWebResponse)request.GetResponse();
				System.IO.StreamReader responsereader = new System.IO.StreamReader(response.GetResponseStream());
				System.Xml.XmlTextReader Xmlreader = new System.Xml.XmlTextReader(responsereader);
				Xmlreader.DtdProcessing = System.Xml.DtdProcessing.Ignore;
				// Each element whose name has a case overwrites that field with its text, so
				// fields the server echoes replace what was sent. Unknown elements are skipped,
				// fields absent from the reply keep their sent values, and if an element repeats,
				// the last one wins.
				while(Xmlreader.Read())
				{
					if(Xmlreader.NodeType==System.Xml.XmlNodeType.Element)
					{
						switch(Xmlreader.Name)
						{
							case "UK":
								UK = Xmlreader.ReadString();
								break;
							case "ORD03":
								ORD03 = Xmlreader.ReadString();
								break;
							case "ordno":
								ordno = Xmlreader.ReadString();
								break;
							case "orddt":
								orddt = Xmlreader.ReadString();
								break;
							case "actno":
								actno = Xmlreader.ReadString();
								break;
							case "actname":
								actname = Xmlreader.ReadString();
								break;
							case "ordtype":
								ordtype = Xmlreader.ReadString();
								break;
							case "comno":
								comno = Xmlreader.ReadString();
								break;
							case "comym":
								comym = Xmlreader.ReadString();
								break;
							case "qty":
								qty = Xmlreader.ReadString();
								break;
							case "utprice":
								utprice = Xmlreader.ReadString();
								break;
							case "ps":
								ps = Xmlreader.ReadString();
								break;
							case "exh":
								exh = Xmlreader.ReadString();
								break;
							case "comtype":
								comtype = Xmlreader.ReadString();
								break;
							case "stkprice":
								stkprice = Xmlreader.ReadString();
								break;
							case "cp":
								cp = Xmlreader.ReadString();
								break;
							case "operator":
								Operator = Xmlreader.ReadString();
								break;
							case "rectime":
								rectime = Xmlreader.ReadString();
								break;
							case "LosMrgin":
								LosMrgin = Xmlreader.ReadString();
								break;
							case "newqty":
								newqty = Xmlreader.ReadString();
								break;
							case "trdqty":
								trdqty = Xmlreader.ReadString();
								break;
							case "trdprc":
								trdprc = Xmlreader.ReadString();
								break;
							case "MQRTN":
								MQRTN = Xmlreader.ReadString();
								break;
							case "rtn":
								rtn = Xmlreader.ReadString();
								break;
							case "company":
								company = Xmlreader.ReadString();
								break;
							case "utprice1":
								utprice1 = Xmlreader.ReadString();
								break;
							case "utprice2":
								utprice2 = Xmlreader.ReadString();
								break;
							case "utprice3":
								utprice3 = Xmlreader.ReadString();
								break;
							case "utprice4":
								utprice4 = Xmlreader.ReadString();
								break;
							case "utprice5":
								utprice5 = Xmlreader.ReadString();
								break;
							case "utprice6":
								utprice6 = Xmlreader.ReadString();
								break;
							case "triggerprice":
								triggerprice = Xmlreader.ReadString();
								break;
							case "code":
								code = Xmlreader.ReadString();
								break;
							case "closetrd":
								closetrd = Xmlreader.ReadString();
								break;
							case "globex":
								globex = Xmlreader.ReadString();
								break;
							case "status":
								status = Xmlreader.ReadString();
								break;
							default:
								break;
						}

					}
				}
				// The reader and the response are closed only on this path; an exception goes to
				// the catch, which logs it and rethrows it.
				Xmlreader.Close();
				response.Close();
			}
			catch(Exception e)
			{
				Jalnotec.Common.EventLogs.WriteLine("SendMessage_http() end exception : "+e.ToString());
				throw e;
			}
			Jalnotec.Common.EventLogs.WriteLog("SendMessage_http() send end ", "OrderSend");
		}

		/// <summary>
		/// Writes to the same daily append log as WriteLogFileBasic in the base class.
		/// </summary>
		private void WriteLogFile(string input)
		{
			try
			{
				System.IO.FileStream F = new System.IO.FileStream(@".\log\log"+DateTime.Now.ToString("yyyyMMdd")+".txt",
					System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);

				System.IO.StreamWriter sw = new System.IO.StreamWriter(F);
				sw.BaseStream.Seek(0, System.IO.SeekOrigin.End);
				sw.WriteLine("{0} {1}",DateTime.Now.ToString("HH:mm:ss.fff"),input);
				sw.Flush();
				sw.Close();
			}
			catch(Exception e)
			{
				throw e;
			}
		}
	}

	/// <summary>
	/// 處理台灣交易所 擴充欄位功能---次日委託查詢的回傳訂單
	/// </summary>
	public class TaiwanFutureTodayMandateQuery
	{

		public TaiwanFutureTodayMandateQuery()
		{

		}

		/// <summary>
		/// Reads XML from url and returns one row per fotord element, with the known child elements
		/// copied into the matching columns. Parse errors are rethrown to the caller.
		/// </summary>
		public System.Data.DataTable getDataTable(string url)
		{
			System.Data.DataTable table = new System.Data.DataTable();

			// All 21 columns are strings; ordtype1 and stkprice have no matching case below, so
			// they stay DBNull in every row.
			table.Columns.Add("cancel", System.Type.GetType("System.String"));
			table.Columns.Add("modify", System.Type.GetType("System.String"));
			table.Columns.Add("ordno", System.Type.GetType("System.String"));
			table.Columns.Add("ordtype", System.Type.GetType("System.String"));
			table.Columns.Add("ordtype1", System.Type.GetType("System.String"));
			table.Columns.Add("ps", System.Type.GetType("System.String"));
			table.Columns.Add("comno", System.Type.GetType("System.String"));
			table.Columns.Add("comym", System.Type.GetType("System.String"));
			table.Columns.Add("qty", System.Type.GetType("System.String"));
			table.Columns.Add("offset", System.Type.GetType("System.String"));
			table.Columns.Add("utprice", System.Type.GetType("System.String"));
			table.Columns.Add("ordtime", System.Type.GetType("System.String"));
			table.Columns.Add("trdqty", System.Type.GetType("System.String"));
			table.Columns.Add("trdtimes", System.Type.GetType("System.String"));			
			table.Columns.Add("cp", System.Type.GetType("System.String"));
			table.Columns.Add("stkprice", System.Type.GetType("System.String"));			
			table.Columns.Add("code", System.Type.GetType("System.String"));
			table.Columns.Add("closetrd", System.Type.GetType("System.String"));
			table.Columns.Add("status", System.Type.GetType("System.String"));
			table.Columns.Add("enttype", System.Type.GetType("System.String"));
			table.Columns.Add("trdprc", System.Type.GetType("System.String"));
			System.Data.DataRow row = null;

			// XmlTextReader opens the url itself, so it accepts whatever location that reader can
			// load; DTDs are skipped.
			System.Xml.XmlTextReader Xmlreader = new System.Xml.XmlTextReader(url);
			Xmlreader.DtdProcessing = System.Xml.DtdProcessing.Ignore;
			try
			{
				while(Xmlreader.Read())
				{
					if(Xmlreader.NodeType==System.Xml.XmlNodeType.Element)
					{
						switch(Xmlreader.Name)
						{
							// Each fotord start tag begins a fresh row. A known child element that
							// comes before the first fotord finds row null and throws.
							case "fotord":
								row = table.NewRow();
								break;
							case "cancel":
								row["cancel"] = Xmlreader.ReadString();
								break;
							case "modify":
								row["modify"] = Xmlreader.ReadString();
								break;
							case "ordno":
								row["ordno"] = Xmlreader.ReadString();
								break;
							case "ordtype":
								row["ordtype"] = Xmlreader.ReadString();
								break;
							case "ps":
								row["ps"] = Xmlreader.ReadString();
								break;
							case "comno":
								row["comno"] = Xmlreader.ReadString();
								break;
							case "comym":
								row["comym"] = Xmlreader.ReadString();
								break;
							case "qty":
								row["qty"] = Xmlreader.ReadString();
								break;
							case "offset":
								row["offset"] = Xmlreader.ReadString();
								break;
							case "utprice":
								row["utprice"] = Xmlreader.ReadString();
								break;
							case "ordtime":
								row["ordtime"] = Xmlreader.ReadString();
								break;
							case "trdqty":
								row["trdqty"] = Xmlreader.ReadString();
								break;
							case "trdtimes":
								row["trdtimes"] = Xmlreader.ReadString();
								break;
							case "cp":
								row["cp"] = Xmlreader.ReadString();
								break;
							case "code":
								row["code"] = Xmlreader.ReadString();
								break;
							case "closetrd":
								row["closetrd"] = Xmlreader.ReadString();
								break;
							case "status":
								row["status"] = Xmlreader.ReadString();
								break;
							case "enttype":
								row["enttype"] = Xmlreader.ReadString();
								break;
							case "trdprc":
								row["trdprc"] = Xmlreader.ReadString();
								break;
							default:
								break;
						}

					}
					else if(Xmlreader.NodeType==System.Xml.XmlNodeType.EndElement)
					{
						switch(Xmlreader.Name)
						{
							// A row is added only at its fotord end tag. An empty <fotord/>
							// reports no end tag, so its row is never added and the next fotord
							// replaces it.
							case "fotord":
								if(row != null)
									table.Rows.Add(row);
								break;
							default:
								break;
						}

					}
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			return table;
		}
	}

	#region 刪除訂單

	/// <summary>
	/// Cancel-order message with the same fields as GLFutureOrder. It differs in GetXml's element
	/// order and signing input, and in using the global proxy for HTTP.
	/// </summary>
	public class GLFutureCancelOrder: BasicGLFutureOrder
	{
		public FSCAPIATLLib.KENCAPIClass Psc;

		public int CAErrorCode =0;
		public string stkprice = "";
		public string offset = "";
		public string exh = "";
		public string comtype = "0";
		public string cp = "N";
		public string rectime = "";
		public string LosMrgin = "0";
		public string newqty = "0";
		public string trdqty = "0";
		public string trdprc = "0";
		public string MQRTN = "";
		public string opens = "";
		public string utprice1 = "";
		public string utprice3 = "";
		public string triggerprice = "";
		public string code = "";
		public string closetrd = "";
		public string globex = "";
		public string command = "";
		public int FS_FLAG_DETACHMSG = 0x4000;
		public int FSCAPI_FLAG_SELCERT_AUTO = 2;
		public int FSCAPI_FLAG_SELCERT_AFTER = 4;
		public int FSCAPI_FLAG_SELCERT_CHECKVALID = 0x10;
		public int FSCAPI_FLAG_SELCERT_MANUAL = 1;
		public int FS_FLAG_CERT_ATTACHALL = 0x200;
		
		public string PRF_CA_SUBJECT = "";
		public string PRF_CA_CN = "";
		public string PRF_CA_FLAG = "";
		public string PRF_USER_CA_FLAG = "";

		public GLFutureCancelOrder()
		{
			xmlType = "fotord"; 
			Psc = new FSCAPIATLLib.KENCAPIClass();
			Psc.SetCodePage(950);
		}

		/// <summary>
		/// Emits comym once and has no dtover element, and it places login and company after ps, so
		/// the element order differs from GLFutureOrder.
		/// </summary>
		public override string GetXml()
		{
			string retString = "";

			retString =  "<content><" + xmlType + ">";
			retString += FormatXML("ordno",ordno);
			retString += FormatXML("actno",actno);
			retString += FormatXML("actname",actname);
			retString += FormatXML("ordtype",ordtype);
			retString += FormatXML("comno",comno);
			retString += FormatXML("comym",comym);
			retString += FormatXML("cp",cp);
			retString += FormatXML("stkprice",stkprice);
			retString += FormatXML("qty",qty);
			retString += FormatXML("utprice",utprice);
			retString += FormatXML("ps",ps);
			retString += FormatXML("login",login);
			retString += FormatXML("company",company);
			retString += FormatXML("utprice2", utprice2);
			retString += FormatXML("minprc2", minprc2);
			retString += FormatXML("utprice4", utprice4);
			retString += FormatXML("utprice5", utprice5);
			retString += FormatXML("utprice6", utprice6);
			retString += FormatXML("operator", Operator);
			retString += FormatXML("T1", T1);
			retString += FormatXML("command", command);

			retString += "</" + xmlType + "></content>";
			//簽名檔
			string result = Psc.FSCAPISign(retString, PRF_CA_SUBJECT + PRF_CA_CN, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);

			// The signature is computed with the fotord XML built so far as the first argument,
			// PRF_CA_SUBJECT plus PRF_CA_CN second, and the same 0x212 flags. The result is
			// appended unescaped, followed by the fixed CA trailer.
			retString = retString + "<sign>" + result + "</sign>";
			retString+="<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
			retString = xmlStart + retString + xmlEnd;
			return retString;
		}

		public override void SendMessage_http()
		{
			if(sendURL == null || sendURL == "")
			{
				return;
			}
			Jalnotec.Common.EventLogs.WriteLog("SendMessage_http() begin", "OrderSend");
			string message = GetXml();
			HttpWebResponse response = null;
			HttpWebRequest request = null;
			Jalnotec.Common.EventLogs.WriteLog(message, "Order");
			Jalnotec.Common.EventLogs.WriteLog("SendMessage_http() send begin ", "OrderSend");
			try
			{
				//發送訂單
				request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sendURL);
				#region 連線代理設定
				// The request uses the shared proxy only when one is configured; otherwise it
				// keeps the default.
				if (DALREBEX.GALDELOR.GlobalVInfo.Network.proxy != null)
					request.Proxy = DALREBEX.GALDELOR.GlobalVInfo.Network.proxy;
				#endregion
				request.Method = "POST";
				request.ContentLength = GetStartStringByByte(message);

				System.IO.StreamWriter requestWriter = new System.IO.StreamWriter(request.GetRequestStream());
				requestWriter.Write(message);
				requestWriter.Close();

				//取得回傳訂單
				response = (System.Net.HttpWebResponse)request.GetResponse();
				System.IO.StreamReader responsereader = new System.IO.StreamReader(response.GetResponseStream());
				System.Xml.XmlTextReader Xmlreader = new System.Xml.XmlTextReader(responsereader);
				Xmlreader.DtdProcessing = System.Xml.DtdProcessing.Ignore;
				// Uses the same field mapping as GLFutureOrder.SendMessage_http, except that
				// status is not read, so status keeps its sent value.
				while(Xmlreader.Read())
				{
					if(Xmlreader.NodeType==System.Xml.XmlNodeType.Element)
					{
						switch(Xmlreader.Name)
						{
							case "UK":
								UK = Xmlreader.ReadString();
								break;
							case "ORD03":
								ORD03 = Xmlreader.ReadString();
								break;
							case "ordno":
								ordno = Xmlreader.ReadString();
								break;
							case "orddt":
								orddt = Xmlreader.ReadString();
								break;
							case "actno":
								actno = Xmlreader.ReadString();
								break;
							case "actname":
								actname = Xmlreader.ReadString();
								break;
							case "ordtype":
								ordtype = Xmlreader.ReadString();
								break;
							case "comno":
								comno = Xmlreader.ReadString();
								break;
							case "comym":
								comym = Xmlreader.ReadString();
								break;
							case "qty":
								qty = Xmlreader.ReadString();
								break;
							case "utprice":
								utprice = Xmlreader.ReadString();
								break;
							case "ps":
								ps = Xmlreader.ReadString();
								break;
							case "exh":
								exh = Xmlreader.ReadString();
								break;
							case "comtype":
								comtype = Xmlreader.ReadString();
								break;
							case "stkprice":
								stkprice = Xmlreader.ReadString();
								break;
							case "cp":
								cp = Xmlreader.ReadString();
								break;
							case "operator":
								Operator = Xmlreader.ReadString();
								break;
							case "rectime":
								rectime = Xmlreader.ReadString();
								break;
							case "LosMrgin":
								LosMrgin = Xmlreader.ReadString();
								break;
							case "newqty":
								newqty = Xmlreader.ReadString();
								break;
							case "trdqty":
								trdqty = Xmlreader.ReadString();
								break;
							case "trdprc":
								trdprc = Xmlreader.ReadString();
								break;
							case "MQRTN":
								MQRTN = Xmlreader.ReadString();
								break;
							case "rtn":
								rtn = Xmlreader.ReadString();
								break;
							case "company":
								company = Xmlreader.ReadString();
								break;
							case "utprice1":
								utprice1 = Xmlreader.ReadString();
								break;
							case "utprice2":
								utprice2 = Xmlreader.ReadString();
								break;
							case "utprice3":
								utprice3 = Xmlreader.ReadString();
								break;
							case "utprice4":
								utprice4 = Xmlreader.ReadString();
								break;
							case "utprice5":
								utprice5 = Xmlreader.ReadString();
								break;
							case "utprice6":
								utprice6 = Xmlreader.ReadString();
								break;
							case "triggerprice":
								triggerprice = Xmlreader.ReadString();
								break;
							case "code":
								code = Xmlreader.ReadString();
								break;
							case "closetrd":
								closetrd = Xmlreader.ReadString();
								break;
							case "globex":
								globex = Xmlreader.ReadString();
								break;
							default:
								break;
						}

					}
				}
				Xmlreader.Close();
				response.Close();
			}
			catch(Exception e)
			{
				Jalnotec.Common.EventLogs.WriteLine("SendMessage_http() end exception : "+e.ToString());
				throw e;
			}
			Jalnotec.Common.EventLogs.WriteLog("SendMessage_http() send end ", "OrderSend");
		}
	}
	#endregion



	/// <summary>
	/// Message sent from the report gateway to the client, sends the stock list
	/// Message ID : 240, Request ID : 5.
	/// </summary>
	public class StockList
	{
		public const byte MsgID = 0xF0;
		//傳送的請求
		private static byte mUdefReqList = 0x04;
		/// <summary>
		/// Format code that byte 1 of a reply must carry before DeCodeMessage will parse it;
		/// requests carry mUdefReqList instead.
		/// </summary>
		private static byte mUdeFutureList = 0x05;

		// The following data is used for parsing the message send from the server
		private byte mTransCode;
		private byte mFormatCode;
		private int mTotalList;
		private int mListNo;
		/// <summary>
		/// Number of keys packed into this message; it sizes mFutureKey and bounds the decode loop.
		/// </summary>
		private int mPackedKey;
		private Jalnotec.Stocks.FutureKey[] mFutureKey;


		public StockList()
		{
		}

		/// <summary>
		/// Decode and parse the presendo define message send by server
		/// </summary>
		/// <param name="data"></param>
		public void DeCodeMessage(byte[] data)
		{
			// Only a 2-byte minimum is checked here, but the header reads below need at least 8
			// bytes.
			if(data.Length < 2)
				throw new System.Exception("Format error");

			// Frames with any other id or format code are ignored and leave the previously decoded
			// keys in place.
			if(data[0]==MsgID&&data[1]==mUdeFutureList)
			{
				mTransCode = data[0];
				mFormatCode = data[1];
				// Header counts are 16-bit low byte first: bytes 0x03 0x01 give 3 + 1*256 = 259.
				// This is the opposite byte order to RepUser's version fields.
				mTotalList = (int)data[2]+((int)data[3]*0x100);
				mListNo = (int)data[4]+((int)data[5]*0x100);
				mPackedKey = (int)data[6]+((int)data[7]*0x100);
				mFutureKey = new Jalnotec.Stocks.FutureKey[this.mPackedKey];
				// Key i starts at offset 8 + i*FutureKey.Length, and 22 bytes are read from it: 5
				// exchange bytes, 10 commodity bytes, then the option, year and month bytes and 4
				// strike-price bytes. data must hold all mPackedKey keys, or the indexing throws.
				for(int i=0; i<mPackedKey; i++)
				{
					mFutureKey[i] = new Jalnotec.Stocks.FutureKey();
					mFutureKey[i].ExchangeID[0] = data[i*Jalnotec.Stocks.FutureKey.Length+8];
					mFutureKey[i].ExchangeID[1] = data[i*Jalnotec.Stocks.FutureKey.Length+9];
					mFutureKey[i].ExchangeID[2] = data[i*Jalnotec.Stocks.FutureKey.Length+10];
					mFutureKey[i].ExchangeID[3] = data[i*Jalnotec.Stocks.FutureKey.Length+11];
					mFutureKey[i].ExchangeID[4] = data[i*Jalnotec.Stocks.FutureKey.Length+12];
					mFutureKey[i].CommodityID[0] = data[i*Jalnotec.Stocks.FutureKey.Length+13];
					mFutureKey[i].CommodityID[1] = data[i*Jalnotec.Stocks.FutureKey.Length+14];
					mFutureKey[i].CommodityID[2] = data[i*Jalnotec.Stocks.FutureKey.Length+15];
					mFutureKey[i].CommodityID[3] = data[i*Jalnotec.Stocks.FutureKey.Length+16];
					mFutureKey[i].CommodityID[4] = data[i*Jalnotec.Stocks.FutureKey.Length+17];
					mFutureKey[i].CommodityID[5] = data[i*Jalnotec.Stocks.FutureKey.Length+18];
					mFutureKey[i].CommodityID[6] = data[i*Jalnotec.Stocks.FutureKey.Length+19];
					mFutureKey[i].CommodityID[7] = data[i*Jalnotec.Stocks.FutureKey.Length+20];
					mFutureKey[i].CommodityID[8] = data[i*Jalnotec.Stocks.FutureKey.Length+21];
					mFutureKey[i].CommodityID[9] = data[i*Jalnotec.Stocks.FutureKey.Length+22];
					mFutureKey[i].bOption = data[i*Jalnotec.Stocks.FutureKey.Length+23];
					mFutureKey[i].bSettlementYear = data[i*Jalnotec.Stocks.FutureKey.Length+24];
					mFutureKey[i].bSettlementMonth = data[i*Jalnotec.Stocks.FutureKey.Length+25];
					mFutureKey[i].bStrikePrice[0] = data[i*Jalnotec.Stocks.FutureKey.Length+26];
					mFutureKey[i].bStrikePrice[1] = data[i*Jalnotec.Stocks.FutureKey.Length+27];
					mFutureKey[i].bStrikePrice[2] = data[i*Jalnotec.Stocks.FutureKey.Length+28];
					mFutureKey[i].bStrikePrice[3] = data[i*Jalnotec.Stocks.FutureKey.Length+29];
				}
			}
		}

		/// <summary>
		/// Get the message to be sent to the server to request the list.
		/// </summary>
		public  byte[] SendMessage
		{
			// Builds a new 2-byte request on every read: the message id followed by request code
			// 0x04. DeCodeMessage accepts only replies carrying format code 0x05.
			get
			{
				byte[] message = new byte[2];
				message[0] = MsgID;
				message[1] = mUdefReqList;
				return message;
			}
		}

		/// <summary>
		/// 取得所有年月代碼
		/// </summary>
		public Jalnotec.Stocks.FutureKey[] getFutureKeys
		{
			// Null until a matching frame has been decoded. It returns the internal array itself,
			// so a caller's changes show up in later reads.
			get
			{
				return mFutureKey;
			}
		}

	}

	/// <summary>
	/// Message sent from the client to the report gateway, request for the time on the server
	/// Message ID : 80.
	/// </summary>
	public class ReqTime
	{
		public const byte MsgID = 0x50;

		/// <summary>
		/// The time request is just the id byte, with no payload.
		/// </summary>
		public static byte[] getMessageBytes()
		{
			byte[] bytes;
			bytes = new byte[1];
			bytes[0]=MsgID;
			return bytes;
		}
	}
}
