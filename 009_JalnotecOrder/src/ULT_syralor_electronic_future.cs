/*
 * Answers product and exchange lookups from XML documents, maps quote keys to codes through two
 * DataSets, exchanges length-framed messages over a TCP socket, and gives order classes shared XML
 * helpers. One of the InitLoad methods must run before any lookup, because a new XmlDocument has
 * no DocumentElement. InitLoadXml also runs an XSLT transform into fbmcobkind, and ComboComnameXml
 * later copies that DataSet back into initxmldoc. Most lookups take a "comno abbr" string and use
 * the text before the first space in an XPath query. They return an empty string when nothing
 * matches.
 */
namespace Jalnotec.Order
{
    using System;
    using System.Resources;
    using System.Net.Sockets;
    using System.Text;

    /// <summary>憑證設定</summary>
    public class CERT
    {
        /// <summary>憑證顯示數</summary>
        public int Count;
        /// <summary>未知</summary>
        public int KeySpec;
        /// <summary>檢查條件</summary>
        public int Criterion;
    }

    /// <summary>公免轉檔輸出資料格式</summary>
    public class clsGLOPTXMLChk
    {
        /// <summary>初始讀取資料</summary>
        public System.Xml.XmlDocument initxmldoc = new System.Xml.XmlDocument();
        /// <summary>初始讀取資料</summary>
        public System.Xml.XmlDocument initxmldoc1 = new System.Xml.XmlDocument();
        /// <summary>讀取 XML 轉檔設定</summary>
        public System.Data.DataSet fbmcobkind = new System.Data.DataSet();
        /// <summary>轉檔設定讀取</summary>
        public System.Xml.XmlReader reader;
        /// <summary>轉檔完成</summary>
        public int ReadTime;

        /// <summary>初始化資料轉檔</summary>
        /// <param name="xmldoc">行情</param>
        /// <param name="xmldoc1">商品</param>
        /// <param name="xsltrn">公式</param>
        public void InitLoadXml(System.Xml.XmlDocument xmldoc, System.Xml.XmlDocument xmldoc1, System.Xml.Xsl.XslTransform xsltrn)
        {
            // Every exception is written to the console and swallowed, so the caller learns of a
            // failed load only through ReadTime.
            try 
            {
                // ReadTime is cleared first and set to 1 only after ReadXml succeeds, so a failure
                // anywhere in the block leaves it at 0.
                ReadTime = 0;
                // The caller's documents are stored by reference. ComboComnameXml later calls
                // LoadXml on initxmldoc, which replaces the contents of the caller's own document.
                initxmldoc = xmldoc;
                initxmldoc1 = xmldoc1;

                System.Xml.Xsl.XslTransform xslt   = xsltrn;
                // The resolver is passed to Transform so that URIs named by the stylesheet can be
                // resolved during the transform.
                System.Xml.XmlUrlResolver   resolver = new System.Xml.XmlUrlResolver (  );

                // The transform reads only the first document, with no argument list, and returns
                // an XmlReader over its output, which is consumed on the next line.
                reader = xslt.Transform(initxmldoc.CreateNavigator ( ), null, resolver);

                // ReadXml infers tables from the transform output, so the elements the stylesheet
                // emits decide which tables and columns fbmcobkind holds.
                fbmcobkind.ReadXml(reader);
                ReadTime = 1;
            }
            catch(System.Xml.Xsl.XsltCompileException er) 
            {
                // A stylesheet compile error prints the full exception text, while any other error
                // prints only its message.
                System.Console.WriteLine("Exception: {0}", er.ToString());
                return;
            }
            catch(System.Exception er)
            {
                System.Console.WriteLine(er.Message);
                return;
            }
        }

        /// <summary>初始化資料轉檔(資料盤後檔)</summary>
        /// <param name="xmldoc">資料盤後檔</param>
        /// <param name="xmldoc1">商品</param>
        public void InitLoadXml2(System.Xml.XmlDocument xmldoc, System.Xml.XmlDocument xmldoc1)
        {
            // Only stores the two documents, with no transform, so fbmcobkind keeps whatever an
            // earlier InitLoadXml call put there.
            try
            {
                ReadTime = 0;
                initxmldoc = xmldoc;
                initxmldoc1 = xmldoc1;
                ReadTime = 1;
            }
            catch (System.Xml.Xsl.XsltCompileException er)
            {
                System.Console.WriteLine("Exception: {0}", er.ToString());
                return;
            }
            catch (System.Exception er)
            {
                System.Console.WriteLine(er.Message);
                return;
            }
        }

        /// <summary>初始化資料轉檔(現股)</summary>
        /// <param name="xmldoc">現股外匯定存檔</param>
        /// <param name="xmldoc1">商品</param>
        public void InitLoadXmlCapital(System.Xml.XmlDocument xmldoc, System.Xml.XmlDocument xmldoc1)
        {
            // The body matches InitLoadXml2 step for step; only the method name differs.
            try
            {
                ReadTime = 0;
                initxmldoc = xmldoc;
                initxmldoc1 = xmldoc1;
                ReadTime = 1;
            }
            catch (System.Xml.Xsl.XsltCompileException er)
            {
                System.Console.WriteLine("Exception: {0}", er.ToString());
                return;
            }
            catch (System.Exception er)
            {
                System.Console.WriteLine(er.Message);
                return;
            }
        }

        /// <summary>
        /// 連結初始資料
        /// </summary>
        public string Test()
        {
            string utprice = "";
                        
            return utprice;
        }

        /// <summary>
        /// 國內商品
        /// </summary>
        /// <returns>string</returns>
        public string ComboComnameXml()
        {
            string utprice = "";

            System.Xml.XmlNodeList nodes1;
            System.Xml.XmlNode root1;

            // Rebuilds initxmldoc from the DataSet's XML. After this, initxmldoc holds the
            // transformed data rather than the document passed to InitLoadXml.
            initxmldoc.LoadXml(fbmcobkind.GetXml().ToString());

           root1 = initxmldoc.DocumentElement;        
           // Selects every fbmcob element at any depth whose tradeflag and comtype children are
           // both '1'.
           nodes1 = root1.SelectNodes("//fbmcob[tradeflag='1' and comtype = '1']");            
           if (nodes1.Count > 0)
            {
                for (int i = 0; i < nodes1.Count; i++)
                {
                    // Each match adds "comno abbr,". For example, matches (A1, X) and (B2, Y)
                    // build "A1 X,B2 Y," before the last comma is dropped.
                    utprice = utprice + nodes1.Item(i).SelectSingleNode("comno").InnerText + " " + nodes1.Item(i).SelectSingleNode("abbr").InnerText + ",";                    
                }
                // Runs only when something matched, so an empty result returns "" instead of
                // calling Substring with length -1.
                utprice = utprice.Substring(0, (utprice.Length - 1));
            }

            return utprice;
        }

        /// <summary>
        /// 商品全名
        /// </summary>
        public string ComFullname(string comname)
        {
            string utprice = "";
            string[] tmpComname;
            System.Xml.XmlNodeList nodes1;
            System.Xml.XmlNode root1;
            // Split always returns at least one element, so [0] is safe. A string with no space is
            // used whole as the comno.
            tmpComname = comname.Split(' ');

            root1 = initxmldoc.DocumentElement;        
            nodes1 = root1.SelectNodes("//fbmcob[comno='" + tmpComname[0] + "' and comtype = '1']");
            if(nodes1.Count > 0)
            {
                // Only the first match is used. The matched element needs a comname child, or
                // SelectSingleNode returns null and reading InnerText throws.
                utprice = nodes1.Item(0).SelectSingleNode("comname").InnerText;
            }
            return utprice;        
        }

        /// <summary>
        /// 商品交易所
        /// </summary>
        public string ComExhname(string comname)
        {
            string utprice = "";
            string[] tmpComname;
            System.Xml.XmlNodeList nodes1;
            System.Xml.XmlNodeList nodes2;
            System.Xml.XmlNode root1;
            System.Xml.XmlNode root2;

            tmpComname = comname.Split(' ');

            root1 = initxmldoc.DocumentElement;
            // The product element comes from initxmldoc and the exchange element from initxmldoc1,
            // so both documents must be loaded.
            root2 = initxmldoc1.DocumentElement;

            nodes1 = root1.SelectNodes("//fbmcob[comno='" + tmpComname[0] + "' and comtype = '1']");
            if (nodes1.Count > 0)
            {
                // Joins the two documents on the product's exh text.
                nodes2 = root2.SelectNodes("//fomexh[exh='" + nodes1.Item(0).SelectSingleNode("exh").InnerText + "']");
                // Set only when both lookups match. The result has the form "trddt exh currency
                // country", for example "D E C K".
                if (nodes2.Count > 0)
                utprice = nodes2.Item(0).SelectSingleNode("trddt").InnerText 
                        + " " + nodes1.Item(0).SelectSingleNode("exh").InnerText + " "
                        + nodes1.Item(0).SelectSingleNode("currency").InnerText + " "
                        + nodes1.Item(0).SelectSingleNode("country").InnerText;
            }
            return utprice;
        }

        /// <summary>
        /// 最小下單單位
        /// </summary>
        public string Getminprc2(string comname)
        {
            string utprice = "";
            string[] tmpComname;
            System.Xml.XmlNodeList nodes1;
            System.Xml.XmlNode root1;
            tmpComname = comname.Split(' ');

            root1 = initxmldoc.DocumentElement;
            nodes1 = root1.SelectNodes("//fbmcob[comno='" + tmpComname[0] + "' and comtype = '1']");
            if (nodes1.Count > 0)
            {
                // The minprc2 text is returned as it stands, with no numeric parsing.
                utprice = nodes1.Item(0).SelectSingleNode("minprc2").InnerText;
            }
            return utprice;
        }

        /// <summary>
        /// 商品年月
        /// </summary>
        public string ComYmList(string comname)
        {
            string utprice = "";
            string tmp = "";
            string tmpym = "";
            string[] tmpComname;
            System.Xml.XmlNodeList nodes1;
            System.Xml.XmlNode root1;
            
            tmpComname = comname.Split(' ');
            // Unlike the lookups above, this one reads initxmldoc1 and returns fbmcom children of
            // the matching fbmcob whose cp is 'C'.
            root1 = initxmldoc1.DocumentElement;
            nodes1 = root1.SelectNodes("//fbmcob[comtype = '1' and comno = '" + tmpComname[0] + "']/fbmcom[comno='" + tmpComname[0] + "' and cp = 'C']");
                
            if (nodes1.Count > 0)
            {
                for (int i = 0; i < nodes1.Count; i++)
                {
                    tmp = nodes1.Item(i).SelectSingleNode("comym").InnerText;
                    // Compares against the previous node only, so just adjacent repeats collapse.
                    // For comym values 2401, 2401, 2402, 2401 the result is "2401,2402,2401".
                    if (tmp != tmpym)
                    {
                        utprice = utprice + nodes1.Item(i).SelectSingleNode("comym").InnerText + ",";
                    }
                    tmpym = nodes1.Item(i).SelectSingleNode("comym").InnerText;
                }
                utprice = utprice.Substring(0, (utprice.Length - 1));
            }
            return utprice;
        }

        /// <summary>
        /// 履約價
        /// </summary>
        public string StkpriceList(string comname)
        {
            string utprice = "";
            string[] tmpComname;
            System.Xml.XmlNodeList nodes1;
            System.Xml.XmlNode root1;
            tmpComname = comname.Split(' ');
            
            root1 = initxmldoc1.DocumentElement;
            // Uses the same node set as ComYmList but with no de-duplication, so every fbmcom node
            // adds one stkprc in document order.
            nodes1 = root1.SelectNodes("//fbmcob[comtype = '1' and comno = '" + tmpComname[0] + "']/fbmcom[comno='" + tmpComname[0] + "' and cp = 'C']");
            if (nodes1.Count > 0)
            {
                for (int i = 0; i < nodes1.Count; i++)
                {
                    utprice = utprice + nodes1.Item(i).SelectSingleNode("stkprc").InnerText + ",";
                }
                utprice = utprice.Substring(0, (utprice.Length - 1));
            }
            return utprice;
        }

        /// <summary>
        /// 交易所可不可停損單及洗價單
        /// </summary>
        public string ComstpflagtChk(string comname)
        {
            string utprice = "";
            string tmpexh = "";
            string[] tmpComname;
            System.Xml.XmlNodeList nodes1;
            System.Xml.XmlNode root1;
            System.Xml.XmlNodeList nodes2;
            System.Xml.XmlNode root2;
            
            tmpComname = comname.Split(' ');

            root1 = initxmldoc1.DocumentElement;
            // Reads fbmcob from initxmldoc1, not initxmldoc.
            nodes1 = root1.SelectNodes("//fbmcob[comno='" + tmpComname[0] + "' and comtype = '1']");
            if (nodes1.Count > 0)
            {
                tmpexh = nodes1.Item(0).SelectSingleNode("exh").InnerText;
            }

            // root2 is the same document as root1, so the fomexh lookup also reads initxmldoc1.
            root2 = initxmldoc1.DocumentElement;
            // If no product matched, tmpexh is still "" and the query looks for a fomexh whose exh
            // is empty.
            nodes2 = root2.SelectNodes("//fomexh[exh='" + tmpexh.Trim() + "']");
            if (nodes2.Count > 0)
            {
				// Returns "exh,stpflag,swlflag". Callers that split on commas depend on this
				// order, which differs from RefcoGLComnoOrdtyp.
				utprice = nodes2.Item(0).SelectSingleNode("exh").InnerText + "," 
                        + nodes2.Item(0).SelectSingleNode("stpflag").InnerText + "," 
                        + nodes2.Item(0).SelectSingleNode("swlflag").InnerText;
            }

            return utprice;
        }

        /// <summary>
        /// 公免交易所類型
        /// </summary>
        public string GLComNameSwitch(string glcomno)
        {
            string comname = "";
            System.Xml.XmlNodeList nodes1;
            System.Xml.XmlNode root1;
            root1 = initxmldoc1.DocumentElement;
            nodes1 = null;
            // Takes a bare comno with no split and applies the same tradeflag and comtype filter
            // as ComboComnameXml. It returns the same "comno abbr" form, which the other lookups
            // accept.
            nodes1 = root1.SelectNodes("//fbmcob[comno='" + glcomno + "' and tradeflag='1' and comtype = '1']");

            if (nodes1.Count > 0)
            {
                comname = nodes1.Item(0).SelectSingleNode("comno").InnerText + " " + nodes1.Item(0).SelectSingleNode("abbr").InnerText;
            }
            else
            {
                comname = "";
            }
            return comname;
        }

        /// <summary>
        /// 公免委託種類
        /// </summary>
        public string GLComnoOrdtyp(string glcomno)
        {
            string[] comname;
            string comype;
            System.Xml.XmlNodeList nodes1;
            System.Xml.XmlNode root1;
            comname = glcomno.Split(' ');
            comype = "";

            root1 = initxmldoc1.DocumentElement;
            nodes1 = null;
            // There is no comtype or tradeflag filter here, so the first fbmcob with that comno is
            // used whatever its type.
            nodes1 = root1.SelectNodes("//fbmcob[comno='" + comname[0] + "']");

             if (nodes1.Count > 0)
             {
                 comype = nodes1.Item(0).SelectSingleNode("ordtype").InnerText;
             }
            else
            {
                comype = "";
            }

            return comype;
        }

        /// <summary>
        /// 可不可改刪換
        /// </summary>
        public string RefcoGLComnoOrdtyp(string glcomno)
        {
            string comype = "";
            string tmpexh = "";
            string[] tmpComname;
            System.Xml.XmlNodeList nodes1;
            System.Xml.XmlNode root1;
            tmpComname = glcomno.Split(' ');

            root1 = initxmldoc1.DocumentElement;
            nodes1 = root1.SelectNodes("//fbmcob[comno='" + tmpComname[0] + "' and comtype = '1']");
            if (nodes1.Count > 0)
            {
                tmpexh = nodes1.Item(0).SelectSingleNode("exh").InnerText;
            }

            // nodes1 is reused for the exchange query on the same document. An unmatched product
            // leaves tmpexh "" as in ComstpflagtChk.
            nodes1 = root1.SelectNodes("//fomexh[exh='" + tmpexh + "']");
            if (nodes1.Count > 0)
            {
                // Five flags are joined in a fixed order: lmtflag, mktflag, swlflag, stpflag,
                // dtoverflag. For example "Y,Y,N,Y,N".
                comype = nodes1.Item(0).SelectSingleNode("lmtflag").InnerText + "," + nodes1.Item(0).SelectSingleNode("mktflag").InnerText + "," + nodes1.Item(0).SelectSingleNode("swlflag").InnerText + "," + nodes1.Item(0).SelectSingleNode("stpflag").InnerText + "," + nodes1.Item(0).SelectSingleNode("dtoverflag").InnerText;
            }
            else
            {
                comype = "";
            }

            return comype;
        }

        /// <summary>
        /// 非價格檔杳詢商品dtover
        /// </summary>
        public string GetComnoDTOver(string comname)
        {
            string utprice = "";
            string[] tmpComname;
            System.Xml.XmlNodeList nodes1;
            System.Xml.XmlNode root1;
            tmpComname = comname.Split(' ');

            root1 = initxmldoc1.DocumentElement;
            // Like GLComnoOrdtyp, there is no comtype filter, so the first fbmcob with that comno
            // is used.
            nodes1 = root1.SelectNodes("//fbmcob[comno='" + tmpComname[0] + "']");
            if (nodes1.Count > 0)
            {
                utprice = nodes1.Item(0).SelectSingleNode("dtover").InnerText;
            }
            return utprice;
        }
        public clsGLOPTXMLChk()
        {
        }
    }

    /// <summary>
    /// Maps a quote key to a fenreno_code by searching the first table of the world DataSet and
    /// then, only if needed, the first table of the Taiwan DataSet.
    /// </summary>
    public class FenrenoSwitch
    {
        System.Data.DataSet dsWorldFuture;
        System.Data.DataSet dsTaiwanFuture;

        /// <summary>
        /// Each DataSet loads in its own try block, so one failed file leaves the other usable. A
        /// failed load leaves a DataSet with zero tables. The second file is a fixed relative name,
        /// resolved against the process's current directory.
        /// </summary>
        public FenrenoSwitch(string dbLocation)
        {
            try
            {
                dsWorldFuture = new System.Data.DataSet();
                dsWorldFuture.ReadXml(dbLocation, System.Data.XmlReadMode.Auto);
            }
            catch (System.Exception er)
            {
                Jalnotec.Common.EventLogs.WriteErrorLog("讀取國際期貨資料庫錯誤"+er.Message);
            }

            try
            {
                dsTaiwanFuture = new System.Data.DataSet(); 
                dsTaiwanFuture.ReadXml("TaiwanFutureList.xml" , System.Data.XmlReadMode.Auto);
            }
            catch (System.Exception er)
            {
                Jalnotec.Common.EventLogs.WriteErrorLog("讀取台灣期貨資料庫錯誤"+er.Message);
            }
        }

        public string getCommodityID(Jalnotec.Stocks.QuotationBoard qb)
        {
            string rtn;
            string StPrice="";
            // With no world table, the method returns "" at once, and the Taiwan set is not
            // consulted.
            if (dsWorldFuture.Tables.Count <= 0)
                return "";

            // The filter matches exchange, commodity, option, settlement year and month, and
            // strike price. ExchangeID and CommodityID are trimmed but the option is not. The
            // strike is divided by 10000, so a StrikePrice of 125000 is compared as 12.5.
            rtn = "ExchangeID = '" + qb.fKey.StringExchangeID.Trim() + "' And CommodityID = '" + qb.fKey.StringCommodityID.Trim() + "' And Options = '" + qb.fKey.StringOption + "' And SettlementY = " + qb.fKey.bSettlementYear.ToString() + " And SettlementM = " + qb.fKey.bSettlementMonth.ToString() + " And StrikePrice = " + (qb.fKey.StrikePrice / 10000d).ToString();
            // Only the first table is searched, and only the first matching row is used.
            System.Data.DataRow[] rows = dsWorldFuture.Tables[0].Select(rtn);
            if (rows.Length > 0)
                StPrice = rows[0]["fenreno_code"].ToString();

            // If the Taiwan set has no table, the world result, possibly "", is the answer.
            if (dsTaiwanFuture.Tables.Count <= 0)
                return StPrice;

            if (StPrice == "")
            {
                // The same filter is reused against the Taiwan table. This fallback runs only when
                // the world lookup gave no row or an empty code.
                rows = dsTaiwanFuture.Tables[0].Select(rtn); 
                if (rows.Length > 0)
                    StPrice = rows[0]["fenreno_code"].ToString();
            }

            return StPrice;
        }
    }

    /// <summary>
    /// State Object for receiving data from remote device.
    /// </summary>
    public class StateObject
    {
        // Size of receive buffer.
        public const int BufferSize = 8192;

        /// <summary>Client  socket.</summary>
        public Socket workSocket = null;
        /// <summary>Receive buffer.</summary>
        public byte[] buffer = new byte[BufferSize];
        /// <summary>Receive buffer.</summary>
        public byte[] header = new byte[3];
        /// <summary>Received data string.</summary>
        public StringBuilder sb = new StringBuilder();
    }

    /// <summary>
    /// Simple TCP socket client whose messages carry a two-byte length header.
    /// </summary>
    public class SocketObject
    {
        string hostname;        // Specifies the name of the remote machine
        int portnumber;         // Port of the remote host
        string errorMsg;        // Temporary storage for Error Msgs
		string calledid;        // Remote credential Called ID
        Socket s;

        /// <summary>
        /// Returns null until Connect has run, and the closed socket after Close.
        /// </summary>
        public Socket Handler
        {
            get
            {
                return s;
            }
        }

		/// <summary>
		/// Remote Hostname
		/// </summary>
		public string Hostname
		{
			get
			{
				return hostname;
			}
			set
			{
				hostname = value;
			}
		}

		/// <summary>
		/// Remote port number
		/// </summary>
		public int PortNumber
		{
			get
			{
				return portnumber;
			}
			set
			{
				portnumber = value;
			}
		}

		/// <summary>
		/// Error message when failed to connect
		/// </summary>
		public string ErrorMsg
		{
			get
			{
				return errorMsg;
			}
			set
			{
				errorMsg = value;
			}
		}

		/// <summary>
		/// Remote credential Called ID
		/// </summary>
		public string CalledID
		{
			get
			{
				return calledid;
			}
			set
			{
				calledid = value;
			}
		}
		public SocketObject()
        {
        }

		/// <summary>
		/// Only the first resolved address is tried. Errors from name resolution happen outside the
		/// try block, so they reach the caller. errorMsg is set only when the connect itself fails.
		/// </summary>
		public bool Connect()        // Connect to the remote host
		{
			System.Net.IPHostEntry iphost = System.Net.Dns.Resolve(hostname);    // Gets remote host information
			System.Net.IPEndPoint ep = new System.Net.IPEndPoint(iphost.AddressList[0],portnumber);    // Creates a network endpoint
			s = new Socket(ep.Address.AddressFamily,SocketType.Stream,ProtocolType.Tcp);          // Create a network socket
			try { s.Connect(ep); }    // Connect to remote host
			catch(System.ArgumentNullException e)
			{ 
				errorMsg = e.ToString();
				return false; 
			}
			catch(SocketException e)
			{ 
				errorMsg = e.ToString();
				return false;
			}
			catch(System.Exception e)
			{ 
				errorMsg = e.ToString();
				return false;
			}
			// Even after Connect returns without error, the result is decided by the Connected
			// flag.
			if(!s.Connected)                                        // Verify that the connection is still alive
				return false;
			return true;
		}

        /// <summary>
        /// Makes one Send call and returns the byte count it reports. Any exception, including
        /// calling before Connect while s is null, gives -1.
        /// </summary>
        public int Send(byte[] msg) 
        {
			int i ; 	//the byte number actually sent
			try{
				i = s.Send(msg,0,msg.Length,0);
			}
			catch(System.Exception) 
			{
				return -1;
			}
            return i;
        }

		/// <summary>
		/// Reads one frame: a two-byte little-endian length that counts its own two bytes, then the
		/// body. The header goes into msg at 0 and the body from index 2. The return value counts
		/// body bytes only. A first read of 0 bytes returns 0 and leaves msg untouched.
		/// </summary>
		public int Receive(byte[] msg)
		{
			int i;
			byte[] rcvBuff=new byte[2];

			try {
				i = s.Receive(rcvBuff,0,rcvBuff.Length,0);
				// A first read may deliver one byte, so the second header byte is read separately
				// before the length is used.
				if(i==1)
					i += s.Receive(rcvBuff,1,1,0);
				if(i==2){
					Byte[] header = rcvBuff;
					// Body length is total minus the two header bytes. For example, header bytes
					// 0x2C, 0x01 give 44 + 256 = 300 total and a 298-byte body. A total below 2
					// makes a negative size, which throws and returns -1.
					rcvBuff = new byte[header[0]+header[1]*256-2];
					i = 0;
					// Loops because one Receive may return only part of the body. A read of 0 or
					// less ends early, and the return value is then below the body length.
					while(i < rcvBuff.Length){
						int n = s.Receive(rcvBuff,i,rcvBuff.Length-i,0);
						if(n<=0) break;
						i += n;
					}
					// msg must hold the whole frame, or CopyTo throws and -1 is returned. The
					// frame has already been taken off the socket by then.
					header.CopyTo(msg,0);
					rcvBuff.CopyTo(msg,2);

				}
			}
			catch(System.Exception) 
			{
				return -1;
			}
			return i;
		}

        /// <summary>
        /// Shutdown errors are ignored so the socket is still closed. The method returns true in
        /// every case and keeps s set.
        /// </summary>
        public bool Close() 
		{
			if(s!=null){
				try{
					s.Shutdown(SocketShutdown.Both);
				}
				catch(SocketException){
				}
				s.Close();
			}
            return true;
        }
    }

    /// <summary>Capital 下單基類別</summary>
    public abstract class BasicCapitalGLOrder
    {
        // 委託書號
        public string ordno = "";
        //身分證字號
        public string actno = "";
        // 戶名 
        public string actname = "";
        // 下單員代號
        public string login = "";		
        //ordtype 
        // 委託單別
        public string ordtype = "";
        // 商品代號 
        public string comno = "";		    // ***order1***
        // 商品年月
        public string comym = "";
        // 張數
        public string qty = "";
        // 委託價格(市價單價格為0) 
        public string utprice = "";		    // ***order1***
        // 超錢類型
        public string ps = "";		    // ***order2***
        // 委託日期
        public string orddt = "";		    // ***order2***
        // 往來證券商
        public string company = ""; 
        //actip 
        // 委託ip
        public string actip = "";		    // ***order3***
        // T+1交易符號
        public string T1 = "";		    // ***order3***
        // 下單憑證:交易所名稱(同Combox商品資訊中的交易所)
        public string ORD01 = "";		    // ***order3***
        // 下單憑證:下單時間(系統時間)
        public string ORD02 = "";		    // ***order3***
        // 下單憑證:確保下單憑證的保密性
        public string ORD03 = "";		    // ***order3***
        // 公免回覆碼
        public string rtn = "";
        // 下單操作
        public string Operator = "";
        
        //狀態回報
        public string status = "";

        /// <summary>最後市價單網站認證資料</summary>
        public string dtover = "";
        /// <summary>最後委託價格(市價單價格會有叼價-1010)</summary>
        public string utprice2 = "";
        /// <summary>交易所</summary>
        public string utprice4 = "";
        /// <summary>發行時間</summary>
        public string utprice5 = "";
        /// <summary>交易所開市時間</summary>
        public string utprice6 = "";
        /// <summary>最小價格單位</summary>
        public string minprc2 = "";

        /// <summary>XML開始字串</summary>
        protected string xmlStart = "<?xml version='1.0'?><root>";
        
        /// <summary>XML結束字串</summary>
        protected string xmlEnd = "</root>";

        /// <summary>XML類型</summary>
        public string xmlType = "";

        /// <summary>XML 傳輸網址</summary>
        public string sendURL = "";

        /// <summary>暫存 Login ID</summary>
        public string UK = "";

        /// <summary>公免指令類型</summary>
        public string command = "";

        /// <summary>XmlNode 轉換</summary>
        protected string FormatXML(string tag,string contents)
        {
            // An empty or null tag yields "". Contents are trimmed, so FormatXML("qty", " 5 ")
            // gives "<qty>5</qty>". Null contents throws.
            if(tag == null || tag == "") return "";
            return "<"+tag+">"+contents.Trim()+"</"+tag+">";
        }

        /// <summary>用責Capital 下單函式</summary>
        /// <returns> XML 字串 </returns>
        public abstract string GetXml();
        /// <summary>用責送出下單用 XML 字串</summary>
        public abstract void SendMessage();

        /// <summary>依編碼取得字串起始位置</summary>
        /// <returns> 起始位置</returns>
        public int GetStartStringByByte(string txt)
        {
            // Counts the string's UTF-8 bytes rather than its characters. "abc" gives 3, while
            // each of the two characters in "委託" takes 3 bytes, giving 6.
            return System.Text.Encoding.UTF8.GetByteCount(txt);
        }
    }
}
