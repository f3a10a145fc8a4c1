/*
 * Signs a user in by sending a query URL built from the login name, the URL-encoded password, the
 * company and the local IP, then copying each child of the LOGIN element in the XML reply into
 * this object's session fields (UK, IDNO, account data, CA status, OMS credentials and the
 * feature-right list). After a successful login it copies server addresses and ports from the
 * reply's NETWORK section into the shared GlobalVInfo.Network settings. It then does the same for
 * the OMS section, but only when the SpeedyVIP right is granted. Feature rights live in a
 * per-instance Hashtable keyed by feature number and are read back as SpecFuncRightLevel values
 * through SpecFunctionRight. Static members hold the current and most recent login, a list of
 * logged-in instances keyed by LoginName that addList, removeList and Logout maintain, and an
 * order serial counter that each constructor and each Login call reset to zero.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;
using System.Windows;
using System.Net;
using DALREBEX.GALDELOR;
using GlobalVInfo = DALREBEX.GALDELOR.GlobalVInfo;
using Jalnotec.Common;
using Jalnotec.Messages;

namespace Jalnotec.Client
{
	/// <summary>
	/// 此 class 代表會員 登入
	/// </summary>
	public class ClientLogin
	{
        /// <summary>
        /// 指示目前登後用戶的資訊。在非模擬交易時，目前用戶應跟實際上的用戶是一致的。在模擬交易時，目前用戶指模擬出來的用戶。
        /// </summary>
		public static ClientLogin CurrentClientLogin = null;

        /// <summary>
        /// 最近一次登入的用戶。
        /// </summary>
        public static ClientLogin RealClientLogin = null;

		/// <summary>
		/// Backing fields for LoginURI, LoginName, LoginCompany and LoginPassword. Login reads them
		/// directly to build the request, and addList and removeList use the name as the key into
		/// ClientLoginList.
		/// </summary>
		private string mLoginURL;
		private string mLoginName;
		private string mLoginCompany;
		public string mLoginPassword;

		/// <summary>
		/// Set by the four-argument constructor to the first address DNS returns for the local host
		/// name, or to empty if that lookup throws. It stays null when the address list is empty or
		/// the parameterless constructor is used. Login sends it as the VirtualIP query value.
		/// </summary>
		public string UserIP;

        /// <summary>
        /// 用戶登入的時間。
        /// </summary>
		public string LoginTime;

		/// <summary>
		///  登後的IDNO，在登出時需要用到
		/// </summary>
		public string IDNO; 

        /// <summary>
        /// 是否重新檢查 mandate 資料
        /// </summary>
        public bool MandateCheck = false;

        /// <summary>
        /// Longer failure text paired with Message. Early failures in Login overwrite it, but the
        /// per-node, UK and outer catch paths append to it, so it can hold a DETAILMESSAGE value
        /// from the reply followed by later error text.
        /// </summary>
        public string DetailMessage;

        /// <summary>
		/// 此屬性代表用戶登入時所用的 login web. 以下範例為 <br>
		/// "http://Server_Name/CS/Login.aspx"
		/// </summary>
		public string LoginURI { 
			get { return mLoginURL; }
			set { mLoginURL = value; }
		}

		/// <summary>
		/// 此屬性代表用戶登入時所用的 Login User Name
		/// </summary>
		public string LoginName {
			get { return mLoginName; }
			set { mLoginName = value;}
		}

        /// <summary>
        /// 此屬性代表 登入公司
        /// </summary>
		public string LoginCompany {
			get { return mLoginCompany; }
			set { mLoginCompany = value;}
		}

        /// <summary>
        /// 此屬性代表用戶登入時所用的 Login User Password
        /// </summary>
		public string LoginPassword {
			get { return mLoginPassword; }
			set { mLoginPassword = value;}
		}
		
		/// <summary>
		/// 此變數紀錄在 login 後的結果內容 (萬一登入後必須顯示，所以予以關閉 )
		/// </summary>
		private string mResult;

		/// <summary>
		/// 此屬性回應 login interface 的傳回值
		/// </summary>
		public string xmlResult {
			get { return mResult; }
			set { mResult = value;}
		}

        public System.Net.WebProxy proxy = null;
        public ReportClient reportClient = null;

        /// <summary>
        /// string 的 UK 值
        /// </summary>
		private string mUK = "";

        /// <summary>
        /// 此屬性代表 UK 碼 (唯一性碼) 在每個 inteface 回應時，均要顯示
        /// </summary>
		public string xmlUK {
			get { return mUK; }
			set { mUK = value;}
		}
                
        /// <summary>
        /// Filled from the SESSIONID child of the LOGIN element.
        /// </summary>
        public string Tokenvalue; // 每次 login時Web Server 傳回的結果

        /// <summary>
        /// 客戶的戶口號碼
        /// </summary>
        public string Actno;

        /// <summary>
        /// Raw text from the ACTCLASS and ACTRIGHT children of LOGIN; the shown code stores both
        /// without parsing them.
        /// </summary>
        public string ActClass;
        public string ActRight;

        /// <summary>
        /// CA 是否已登記
        /// 如客戶已通過登記程序，CASTATUS: 'V'
        /// 如客戶尚未通過登記程序，請立即執行以下程序： 
        /// A) 如 CHECKCA: '1'，客戶須登記密碼及 CA 電腦證書， 
        /// B) 如 CHECKCA: '2' 或 ‘3' ，客戶須登記密碼。
        /// </summary>
        public string CAStatus;

        /// <summary>
        /// 是否須作 CA 之檢查
        /// N – 不作檢查
        /// 1 – 更新證書，須作 W + E 檢查
        /// 2 – 需作 W 檢查
        /// 3 – 需作 E 檢查
        /// </summary>
        public string CheckCA;

        /// <summary>
        /// 客戶類別
        /// 客戶類別：該用戶是否屬於下列 7 個類別之一，S，I，F，R，B，C，E。S
        /// / I/ F/ R/ B/ C/ E 俾客戶獲免費使用及觀看有關的行情資料。
        /// </summary>
        public string CustClass;

        /// <summary>
        /// 客戶組別
        /// </summary>
        public string ActivityCode;

        /// <summary>
        /// 客戶組別之說明
        /// </summary>
        public string ActivityCode_Message;

        /// <summary>
        /// 客戶類別之說明
        /// </summary>
        public string CustClass_Message;

        /// <summary>
        /// CA 狀態之說明
        /// </summary>
        public string CAStatus_Message;


        /// <summary>
        /// 用戶登入的類別：所有客戶均為 'F' (網絡)
        /// </summary>
        public string UserType = "F";

        /// <summary>
        /// Starts empty, and Login depends on that. If parsing leaves no UK and Message is still
        /// empty, the failure is reported as "mUK empty"; if Message holds text, that text is moved
        /// into DetailMessage instead. Every failure path in Login sets Message to 登入失敗.
        /// </summary>
        public string Message = "";

        /// <summary>
        /// Filled first from SPEEDYLOGIN and SPEEDYPSW in LOGIN, then overwritten from OMSLOGIN and
        /// OMSPSW when getOMSinfo runs. Both password sources pass through simpleEnDecryptor, so
        /// the stored password is the server's text with its characters reversed.
        /// </summary>
        public string OMS_Login = "";
        public string OMS_Password = "";
        public string Rank = "";

        /// <summary>
        /// Raw ERRTIMES text from the reply, kept as a string and never parsed here.
        /// </summary>
        public string ErrTimes;
        /// <summary>
        /// Shared by all instances, keyed by LoginName with the ClientLogin as the value. addList
        /// inserts or replaces an entry, removeList deletes one, and Logout chooses the next
        /// CurrentClientLogin from whatever entries remain.
        /// </summary>
        public static System.Collections.Hashtable ClientLoginList = new System.Collections.Hashtable();

        //以下為 server 回應的 xml 中，特殊的唯一性碼資料。此碼常用在下單等動作中
		private string mUserID = ""; //登入代號
		/// <summary>
		/// Exposed read-only through xmlCOMPANY, xmlUserName, xmlMemberType and xmlMemberRight.
		/// Login fills the company and user name from the COMPANY and USERNAME children.
		/// </summary>
		private string mCOMPANY = "";
		private string mUserName = "";
		private string mMemberType = "";
		private string mMemberRight = "";
        /// <summary>
        /// Filled from CAEXPIREDATE in the reply; it can also be replaced through the CAexpiredate
        /// property.
        /// </summary>
        private string mCAexpiredate = "";

        /// <summary>
        /// Separators for the SPECFUNCLIST value: ';' ends each entry and '|' separates the feature
        /// number from its level, as in "1009|1;1005|2".
        /// </summary>
        private char[] SpecFunc_Node_split = new char[] { ';' };
        private char[] SpecFunc_Field_split = new char[] { '|' };
        /// <summary>
        /// Both hold "N" until a reply carries MKTFLAG or STPFLAG, and both keep the server's text
        /// as it arrives.
        /// </summary>
        private string m_mktFlag = "N";
        private string m_stpFlag = "N";
        /// <summary>
        /// Per-instance map from feature number to right level, with both stored as decimal strings
        /// (key "1009", value "1"). Every add, remove and lookup turns the number into an int and
        /// then a string, so entries parsed from SPECFUNCLIST and entries added through
        /// addSpecFunction share one key format.
        /// </summary>
        private System.Collections.Hashtable SpecFunctionList = new System.Collections.Hashtable();


        /// <summary>
        /// Feature numbers the server sends in SPECFUNCLIST. Names in the aliases block reuse an
        /// earlier value, so SpeedyOrder, SF_SpeedyOrder and SpeedyVIP all look up key 1009.
        /// Because of that, ToString on an aliased value may print any of the names that share it.
        /// </summary>
        public enum SpecFunctionNo
        {
            FlashOrder = 1001,  //極速下單
            MultilAccount = 1002, //多戶口選擇
            ManualCancelNew = 1003, //取消挂單功能
            OptionSpread = 1004, //Options spread
            VIPHotKey = 1005,   //VIP Hotkey
            StopOrder = 1006, //Stop order
            OptionFunction = 1007, //Option (Stock & Tandem)
            SpecQuote = 1008, //股票報價特別功能
            SpeedyVIP = 1009, //斗指下單
            CapitalAccountWave = 1010, //異常戶口資金變化提示
            NewQuoteWave = 1012,    //最新報價變化提示功能
            SpecOrder0001 = 1013,
            RM_TISC001 = 1014,
            OptionCM_Sub = 1015,

            //============ API ==============-
            API_TANDEM = 6001,
            API_OMS = 6002,
            API_TOUCHANCE = 6003,
            //==================VIP功能=============
            VIPfunction_0001 = 3001,
            VIPfunction_0002 = 3002,
            VIPfunction_0003 = 3003,
            NewFunction = 9901,
            //============ 其他部分使用的名稱 (names the other parts use) ==============
            TMP_1005 = VIPHotKey,
            MultiAccountLogin = MultilAccount,
            MultiLogin = MultilAccount,
            StopLossOrder = StopOrder,
            SpeedyOrder = SpeedyVIP,
            SF_SpeedyOrder = SpeedyVIP,
            FinTradingClient_SpecOrderSpeedyConnect = SpeedyVIP,
            OmsOrder = API_OMS,
            OMS_Trade = API_OMS,
            TandemSend = API_TANDEM,
            /// <summary>
            /// From TEST onward the members carry their own numbers, 1101 through 1136, so each one
            /// is a separate key in SpecFunctionList.
            /// </summary>
            TEST = 1101,
            海期段刪 = 1102,
            Order_SpecRight = 1103,
            FFuncCancelOrder = 1104,
            筆數階梯修改之委託單 = 1105,
            CoverageBoard = 1106,
            單筆下單限IP = 1107,
            Order_GOpt_查詢他人委託單 = 1108,
            NewInventory = 1109,
            Monitoring = 1110,
            GLFutureOrderIsClick = 1111,
            FpAutoPatch = 1112,
            Financial = 1113,
            Certificate = 1114,
            開放鍵盤報價特殊權限 = 1115,
            擴大反白區塊下單設定特殊權限 = 1116,
            戰情室特殊權限 = 1117,
            多元條件折線圖 = 1118,
            strategy = 1119,
            futurePunching = 1120,
            futureLongEntrance = 1121,
            WaveGraphicV2 = 1122,
            WNO_SPEEDY_TIME_OPTIONORDER = 1123,
            TradingKeyboard = 1124,
            SendOrderAPI = 1125,
            ReMoveOmsLog = 1126,
            OverSeaLongEntrance = 1127,
            OptionMinOrder = 1128,
            OptionFastHand10 = 1129,
            OPTIONS_BEST_FIVE_INIT = 1130,
            MARKET_PRICE = 1131,
            FutureAndMeganet = 1132,
            FinTradingClient_RM_Check = 1133,
            CloseAndOpen = 1134,
            ChangeExchangeOrder = 1135,
            CanNotice = 1136
        };
        /// <summary>
        /// Right level taken from the second field of each SPECFUNCLIST entry. LEVEL_NULL (0) is
        /// also what SpecFunctionRight returns when a feature is absent or its stored value cannot
        /// be parsed, so a missing entry and level 0 look the same to callers. A stored number
        /// above 9 still casts to that number, but it has no name.
        /// </summary>
        public enum SpecFuncRightLevel
        {
            LEVEL_NULL = 0,
            LEVEL1 = 1,
            LEVEL2 = 2,
            LEVEL3 = 3,
            LEVEL4 = 4,
            LEVEL5 = 5,
            LEVEL6 = 6,
            LEVEL7 = 7,
            LEVEL8 = 8,
            LEVEL9 = 9,
            //============ 其他部分使用的名稱: 0 = 無權限, 1 = 允許, 2 = 限制 ==============
            NoRight = LEVEL_NULL,
            None = LEVEL_NULL,
            none = LEVEL_NULL,
            NoPrivilege = LEVEL_NULL,
            NoAssign = LEVEL_NULL,
            禁止 = LEVEL_NULL,
            FORBIDDEN = LEVEL_NULL,
            Forbid = LEVEL_NULL,
            Disable = LEVEL_NULL,
            Denied = LEVEL_NULL,
            操作允許 = LEVEL1,
            Show_Allow = LEVEL1,
            CanUse = LEVEL1,
            Full = LEVEL1,
            READ_WRITE = LEVEL1,
            OptCancel_AccUnderCtrl = LEVEL1,
            x = LEVEL1,
            Hide = LEVEL2,
            RightOff = LEVEL2,
            ReportOnly = LEVEL2,
            WatchOnly = LEVEL2,
            NothigeChange = LEVEL2,
            Level9 = LEVEL9
        };
        /// <summary>
        /// Wraps m_mktFlag; Login writes the MKTFLAG text into the backing field directly.
        /// </summary>
        public string mktFlag
        {
            get { return m_mktFlag; }
            set { m_mktFlag = value; }
        }
        public string stpFlag
        {
            get { return m_stpFlag; }
            set { m_stpFlag = value; }
        }
        /// <summary>
        /// 此屬性代表 UK 碼長度此變數紀錄在 login 後的結果內容 (萬一登入後必須顯示，所以予以關閉 )
        /// </summary>
        public byte[] xmlByteUK
        {
            get
            {
                // Builds a fixed 20-byte field: the ASCII bytes of the UK first, then spaces
                // (0x20) in the remaining positions. For example, "AB12" gives 4 data bytes
                // followed by 16 spaces.
                byte[] ReferenceByte = new byte[20];
                // Characters outside ASCII become '?'. A UK longer than 20 bytes makes the copy
                // loop index past ReferenceByte and throw IndexOutOfRangeException, so this
                // property relies on the UK fitting in 20 bytes.
                byte[] ByteUK = System.Text.Encoding.ASCII.GetBytes(mUK);
                for (int ji = 0; ji < ByteUK.Length; ji++)
                {
                    ReferenceByte[ji] = ByteUK[ji];
                }
                // Starts where the copied bytes stop. An empty UK therefore yields 20 spaces.
                for (int ji = ByteUK.Length; ji < ReferenceByte.Length; ji++)
                {
                    ReferenceByte[ji] = 0x20;
                }
                return ReferenceByte;
            }
        }

        /// <summary>
        /// 此變數紀錄在 login 後的結果內容 (萬一登入後必須顯示，所以予以關閉 )
        /// </summary>
        public string CAexpiredate
        {
            get { return mCAexpiredate; }
            set { mCAexpiredate = value; }
        }
        /// <summary>
        /// 此屬性代表會員登入者時的系統代號 (呼叫時獲得必須爲大寫)
        /// </summary>
        public string xmlUserID {
			get { return mUserID; }
		}

		/// <summary>
		/// 此屬性代表會員登入者時的公司別 
		/// </summary>
		public string xmlCOMPANY {
			get { return mCOMPANY; }
		}

		/// <summary>
		/// 此屬性代表會員登入者時的姓名
		/// </summary>
		public string xmlUserName {
			get { return mUserName; }
		}

		/// <summary>
		/// 此屬性代表會員登入者時的類別
		/// </summary>
		public string xmlMemberType {
			get { return mMemberType; }
		}

		/// <summary>
		/// 此屬性代表會員登入者時的瀏覽權限
		/// </summary>
		public string xmlMemberRight {
			get { return mMemberRight; }
		}
        /// <summary>
        /// 下單序號
        /// </summary>
        private static int _nOrderSerialNo = 0;
        /// <summary>
        /// Last serial number handed out by NextOrderSerialNo; it reads 0 right after any
        /// constructor or Login call.
        /// </summary>
        static public int nOrderSerialNo
        {
            get { return _nOrderSerialNo; }
        }
        /// <summary>
        /// Increments the shared counter before returning it, so the first call after a reset
        /// returns 1, the next returns 2, and so on. The counter is static, so all instances draw
        /// from the same sequence.
        /// </summary>
        public static int NextOrderSerialNo()
        {
            return ClientLogin._nOrderSerialNo = ClientLogin._nOrderSerialNo + 1;
        }
        /// <summary>
        /// Only resets the shared serial counter. It leaves every login field unset, including
        /// UserIP, so callers must fill LoginURI, LoginName, LoginPassword and LoginCompany through
        /// the properties before calling Login.
        /// </summary>
        public ClientLogin()
        {
            _nOrderSerialNo = 0;
        }

        /// <summary>
        /// 此 constructor 只給 LoginName 及 Password
        /// </summary>
        /// <param name="UserName">登入會員名稱</param>
        /// <param name="UserPassword">會員登入密碼</param>
        public ClientLogin(string ServerURI, string UserName, string UserPassword, string UserCompany)
        {
            // Creating any instance restarts the static serial sequence for every instance.
            _nOrderSerialNo = 0;
            mLoginURL = ServerURI;
            mLoginName = UserName;
            mLoginPassword = UserPassword;
            mLoginCompany = UserCompany;

            System.Net.IPAddress[] hips = null;
            try
            {
                // Uses the first address DNS gives for this machine's own host name; on a machine
                // with several adapters, the address taken is whichever one comes first in
                // AddressList.
                hips = System.Net.Dns.GetHostByName(System.Net.Dns.GetHostName()).AddressList;
                if (hips != null && hips.Length > 0)
                {
                    // With an empty AddressList this line is skipped and UserIP stays null, which
                    // Login then appends to the query as an empty VirtualIP value.
                    UserIP = hips[0].ToString();
                }
            } catch (Exception e)
            {
                EventLogs.WriteLine("錯誤 : 登入時無法解析 DNS/IP : " + e.Message);
                UserIP = "";
            }

        }

        /// <summary>
        /// Login 驗證
        /// </summary>
        /// <returns></returns>
        public bool Login()
        {
            // Stays false on every failure path. The success path returns true directly once the
            // RESULT check passes.
            bool _bResult = false;

            string sBuild;
            XmlDataDocument xmldoc;
            StringBuilder aaa = new StringBuilder(10);

            // Each login attempt restarts order numbering, even if it then fails.
            _nOrderSerialNo = 0;
            // Builds a URL such as LoginURI +
            // "?UserType=F&USERID=name&USERPSW=encoded&company=co&VirtualIP=ip&app=MyOption".
            // UserType is "F" unless an earlier reply replaced it.
            aaa.Append(mLoginURL);
            aaa.Append("?UserType=");
            aaa.Append(UserType);
            aaa.Append("&USERID=");
            aaa.Append(mLoginName);
            aaa.Append("&USERPSW=");
            // Only the password goes through HttpUtility.UrlEncode; the name, company and IP are
            // appended exactly as they are held.
            aaa.Append(System.Web.HttpUtility.UrlEncode(mLoginPassword));
            aaa.Append("&company=");
            aaa.Append(mLoginCompany);
            aaa.Append("&VirtualIP=");
            aaa.Append(UserIP);
            aaa.Append("&app=MyOption");
            sBuild = aaa.ToString();

            try
            {
                LoadXML mQuote = new LoadXML();
                System.Console.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.000") + "\tsend Login : " + mLoginURL);
                // LoadXML.load receives the whole query URL and returns the reply document. A null
                // result or an exception here ends the login with false before any field is
                // touched.
                xmldoc = mQuote.load(sBuild);
                System.Console.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.000") + "\tLogin response ");
                if (xmldoc == null)
                {
                    Message = "登入失敗";
                    DetailMessage = "登入失敗";
                    EventLogs.WriteLine("登入失敗 : xmldoc is null");
                    return false;
                }
            }
            catch (Exception e1)
            {
                Message = "登入失敗";
                DetailMessage = e1.Message;
                EventLogs.WriteLine("登入失敗 : Excetion : " + e1.Message);
                return false;
            }

            try
            {
                XmlNodeList rootNodeList = null;
                XmlNode anode = null;

                try
                {
                    // The XPath "//LOGIN" matches anywhere in the document, and SelectSingleNode
                    // takes the first match. Only that element's direct children are parsed below.
                    anode = xmldoc.SelectSingleNode("//LOGIN");
                    if (anode == null)
                    {
                        Message = "登入失敗";
                        DetailMessage = "登入失敗 找不到 LOGIN tag ";
                        EventLogs.WriteLine("登入失敗 找不到 LOGIN tag ");
                        return false;
                    }
                    rootNodeList = anode.ChildNodes;
                }
                catch (Exception e1)
                {
                    Message = "登入失敗";
                    DetailMessage = "錯誤: Login() LOGIN tag : " + e1.Message;
                    EventLogs.WriteLine("錯誤: Login() LOGIN tag : " + e1.Message);
                    return false;
                }

                // A LOGIN element with no children is treated as a failed login even though the
                // request succeeded.
                if (rootNodeList == null)
                {
                    Message = "登入失敗";
                    DetailMessage = "錯誤: (rootNodeList==null) ";
                    return false;
                }
                else if (rootNodeList.Count <= 0)
                {
                    Message = "登入失敗";
                    DetailMessage = "錯誤: (rootNodeList.Count<=0) ";
                    return false;
                }

                //以下 foreach 用來分析 server 端回應的 xml
                foreach (XmlNode node1 in rootNodeList)
                {
                    try
                    {
                        // Each child is handled in its own try, so one bad child sets the failure
                        // text but does not stop the rest from being read.
                        if (node1 == null) { continue; }
                        // Tag names are uppercased first, so "Uk" or "uk" still matches the "UK"
                        // case. Children whose names match no case are ignored.
                        switch (node1.Name.ToUpper())
                        {
                            case "RESULT":   //檢查是否登入成功
                                // The text is kept as a string here; after the loop it is parsed
                                // with int.Parse to decide success.
                                mResult = node1.InnerText;
                                EventLogs.WriteLine("Login RESULT : " + mResult);
                                break;
                            case "MESSAGE":		//回應訊息或是登入失敗原因
                                Message = node1.InnerText;
                                EventLogs.WriteLine("Login MESSAGE : " + Message);
                                break;
                            case "UK":  //set the xmlUK
                                mUK = node1.InnerText;
                                EventLogs.WriteLine("ClientLogin() UK=" + mUK);
                                break;

                            case "USERTYPE":
                                // Uppercased and kept, so a later Login call on the same instance
                                // sends this value as UserType instead of the default "F".
                                UserType = node1.InnerText.ToUpper();
                                break;
                            case "USERID":	//登入者代號
                                mUserID = node1.InnerText;
                                break;
                            case "IDNO":	//登入者代號
                                // Trimmed, unlike most fields, so surrounding whitespace from the
                                // reply never reaches IDNO.
                                IDNO = node1.InnerText.Trim();
                                EventLogs.WriteLine("ClientLogin() IDNO=" + IDNO);
                                break;
                            case "USERNAME":	//登入者姓名
                                mUserName = node1.InnerText;
                                break;
                            case "COMPANY": //登入公司別
                                mCOMPANY = node1.InnerText;
                                break;
                            case "ACTNO": //客戶戶口編碼
                                Actno = node1.InnerText;
                                break;
                            case "ACTCLASS": //客戶戶口類別
                                ActClass = node1.InnerText;
                                break;
                            case "ACTRIGHT": //客戶權限
                                ActRight = node1.InnerText;
                                break;
                            case "ERRTIMES": //密碼錯誤次敷
                                ErrTimes = node1.InnerText;
                                break;
                            case "SESSIONID":    //每次 login時Web Server 傳回的結果
                                Tokenvalue = node1.InnerText;
                                break;
                            case "CASTATUS":   //CA是否登錄
                                CAStatus = node1.InnerText;
                                break;
                            case "CHECKCA":   //是否須作CA之檢查
                                CheckCA = node1.InnerText;
                                break;
                            case "CUSTCLASS":   //客戶類別  S,I,F,R,B,C,E
                                CustClass = node1.InnerText;
                                break;
                            case "ACTIVITYCODE": //客戶組別
                                ActivityCode = node1.InnerText;
                                break;
                            case "ACTIVITYCODEDESC": //客戶組別之說明
                                ActivityCode_Message = node1.InnerText;
                                break;
                            case "CUSTCLASSDESC": //客戶類別之說明
                                CustClass_Message = node1.InnerText;
                                break;
                            case "CASTATUSDESC": //CA狀態之說明
                                CAStatus_Message = node1.InnerText;
                                break;
                            case "LOGINTIME":	//登入時間
                                LoginTime = node1.InnerText;
                                break;
                            case "DETAILMESSAGE":	//詳細訊息
                                DetailMessage = node1.InnerText;
                                break;
                            case "SPEEDYLOGIN":
                                OMS_Login = node1.InnerText;
                                break;
                            case "SPEEDYPSW":
                                OMS_Password = node1.InnerText;
                                // The stored password is the reply text with its characters
                                // reversed, through simpleEnDecryptor.
                                OMS_Password = simpleEnDecryptor(OMS_Password);
                                break;
                            case "CAEXPIREDATE":
                                EventLogs.WriteLine("ClientLogin() CAexpiredate=" + node1.InnerText);
                                mCAexpiredate = node1.InnerText;
                                break;
                            case "MKTFLAG":
                                EventLogs.WriteLine("ClientLogin() MKTFLAG=" + node1.InnerText);
                                m_mktFlag = node1.InnerText;
                                break;
                            case "STPFLAG":
                                EventLogs.WriteLine("ClientLogin() STPFLAG=" + node1.InnerText);
                                m_stpFlag = node1.InnerText;
                                break;
                            case "SPECFUNCLIST":
                                // Parses text such as "1009|1;1005|2;" into SpecFunctionList.
                                // Splitting on ';' gives "1009|1", "1005|2" and a trailing empty
                                // entry; the empty entry is skipped, and each of the other two
                                // becomes one map entry.
                                string value_SPECFUNCLIST = "";
                                try
                                {
                                    value_SPECFUNCLIST = node1.InnerText;
                                    value_SPECFUNCLIST = value_SPECFUNCLIST.Trim();
                                    if (value_SPECFUNCLIST == "")
                                    {
                                        // Here continue leaves the switch and moves the foreach on
                                        // to the next child node, so an empty or whitespace-only
                                        // SPECFUNCLIST adds nothing.
                                        continue;
                                    }
                                    string[] str_nodes = value_SPECFUNCLIST.Split(SpecFunc_Node_split);
                                    if (str_nodes.Length > 0)
                                    {
                                        string v = "";
                                        string[] tempFunc;
                                        int SpecFuncNo;
                                        int SpecFuncLevel;
                                        for (int i = 0; i < str_nodes.Length; i++)
                                        {
                                            try
                                            {
                                                v = str_nodes[i];
                                                if (v.Trim() == "")
                                                {
                                                    continue;
                                                }
                                                tempFunc = v.Split(SpecFunc_Field_split);
                                                // Entries without exactly one '|' are logged and
                                                // skipped. For example, "1009" or "1009|1|2" adds
                                                // nothing.
                                                if (tempFunc.Length == 2)
                                                {
                                                    // The leading "0" lets an empty field parse as 0, so
                                                    // "1009|" stores level 0. It also makes a negative
                                                    // field such as "-1" unparsable ("0-1"), which
                                                    // throws and is logged by the per-entry catch.
                                                    SpecFuncNo = Convert.ToInt32("0" + tempFunc[0]);
                                                    SpecFuncLevel = Convert.ToInt32("0" + tempFunc[1]);
                                                    // Round-tripping through int normalizes the text, so
                                                    // "01009|01" is stored as key "1009" with value "1".
                                                    // That matches the keys SpecFunctionRight builds
                                                    // from the enum, and a repeated feature number
                                                    // overwrites the earlier level.
                                                    addSpecFunction(SpecFuncNo.ToString(), SpecFuncLevel.ToString());
                                                }
                                                else
                                                {
                                                    EventLogs.WriteLine("ClientLogin() tempFunc.length!=2 : " + str_nodes[i]);
                                                }
                                            }
                                            catch (Exception e3)
                                            {
                                                // A failure in one entry is logged with its index
                                                // and does not affect the entries around it.
                                                EventLogs.WriteLine("ClientLogin() case \"SPECFUNCLIST\" : i=" + i.ToString() + "\t" + e3.ToString());
                                            }
                                        }
                                    }
                                }
                                catch (Exception e2)
                                {
                                    EventLogs.WriteLine("ClientLogin() SPECFUNCLIST=" + value_SPECFUNCLIST + "\nexception : " + e2.ToString());
                                }
                                break;
                            case "NetWork":
                                value_SPECFUNCLIST = node1.OuterXml;
                                break;
                        }
                    }
                    catch (Exception e1)
                    {
                        // This sets Message to the failure text, but the loop continues, and a
                        // later MESSAGE child can overwrite Message again. The UK checks below
                        // treat any non-empty Message as an explanation for a missing UK.
                        Message = "登入失敗";
                        DetailMessage = DetailMessage + "\t錯誤: Login() foreach : " + e1.Message;
                        EventLogs.WriteLine("錯誤: Login() foreach : " + e1.Message);
                        _bResult = false;
                    }
                }

                // Both UK checks apply only when no UK arrived; a present UK skips them entirely.
                // This first check covers a reply that gave neither a UK nor a message.
                if (mUK == "" || mUK == null)
                {

                    if (Message == "")
                    {
                        Message = "登入失敗";
                        DetailMessage += "錯誤: mUK empty";
                        return false;
                    }

                }


                // No UK but a message from the server or from a parse error: the message text is
                // appended to DetailMessage, and Message is replaced by the generic failure text.
                if (mUK == "" || mUK == null)
                {                    

                    if (Message != "")
                    {
                        DetailMessage = DetailMessage + "錯誤:" + Message;
                        Message = "登入失敗";
                        _bResult = false;
                        return false;
                    }
                }
                // Zero or a positive RESULT counts as success, for example "0" or "1"; a negative
                // one such as "-1" fails. If RESULT was missing or not a number, int.Parse throws
                // and the outer catch handles it.
                if (int.Parse(mResult) >= 0)
                {
                    _bResult = true;
                }
                else
                {
                    _bResult = false;
                    return false;

                }
                // Only the success branch reaches this point, because the negative branch has
                // already returned.
                if (_bResult)
                {
                    try
                    {
                        // Exceptions from the NETWORK and OMS parsing are only logged. The login
                        // still returns true even if those settings were not applied.
                        getNetWorkInfo(xmldoc);
                        // OMS settings are read only when SpecFunctionList holds a non-zero level
                        // for feature 1009. This depends on SPECFUNCLIST having been parsed in the
                        // loop above.
                        if (SpecFunctionRight(SpecFunctionNo.SpeedyVIP) != SpecFuncRightLevel.LEVEL_NULL)
                        {
                            getOMSinfo(xmldoc);
                        }
                    }
                    catch (Exception e1)
                    {
                        EventLogs.WriteLine(e1.ToString());
                    }
                    return true;
                }
            }
            catch (Exception e1)
            {
                // Unlike the other failure paths, this one does not return false. It sets the
                // failure text and rethrows, so callers must handle exceptions from Login as well
                // as a false result.
                Message = "登入失敗";
                DetailMessage = DetailMessage + "\t錯誤:" + e1.Message;

                _bResult = false;
                throw (e1);
            }
            return _bResult;
        }
        /// <summary>
        /// Copies server endpoints from the first NETWORK element anywhere in the reply into the
        /// shared GlobalVInfo.Network settings. Each child tag sets one setting, and every IP tag
        /// fills both the DOMAIN and the IP setting of its server. A missing NETWORK element only
        /// writes to the console and leaves the existing settings unchanged.
        /// </summary>
        private void getNetWorkInfo(XmlDataDocument root)
        {
            XmlNodeList NodeList = null;
            XmlNode TagNode = null;
            try
            {
                TagNode = null;
                NodeList = null;
                
                TagNode = root.SelectSingleNode("//NETWORK");
                if(TagNode!=null)
                {
                    NodeList = TagNode.ChildNodes;
                }
                else
                {
                    Console.WriteLine("登入, 找不到 NetWork tag ");
                    return;
                }
               
            }
            catch (Exception e1)
            {
                EventLogs.WriteLine("錯誤: Login() NetWork tag : " + e1.ToString());
                return;
            }
            // A NETWORK element with no children leaves every network setting as it was.
            if (NodeList == null) { return; }
            if (NodeList.Count <= 0) { return; }

            //以下 foreach 用來分析 server 端回應的 xml
            string value_SPECFUNCLIST;
            foreach (XmlNode node1 in NodeList)
            {
                try
                {
                    if (node1 == null) { continue; }
                    switch (node1.Name.ToUpper())
                    {
                        // Each case wraps its assignment in its own try, so a failure on one
                        // server's value is logged and the remaining tags are still applied.
                        case "STOCKSERVER_IP":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                // The same text, whether a host name or an address, goes into both
                                // the DOMAIN and the IP setting.
                                GlobalVInfo.Network.StockServer_DOMAIN = value_SPECFUNCLIST;
                                GlobalVInfo.Network.StockServer_IP = value_SPECFUNCLIST;
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                        case "STOCKSERVER_PORT":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                value_SPECFUNCLIST = value_SPECFUNCLIST.Trim();
                                // The value is trimmed and prefixed with "0", so "8080" parses as
                                // "08080", which is 8080, and an empty tag gives port 0. Text that
                                // is not a number throws, is logged, and leaves the previous port
                                // in place.
                                GlobalVInfo.Network.StockServer_PORT = int.Parse("0" + value_SPECFUNCLIST);
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                        case "WORLDFUTURESERVER_IP":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                GlobalVInfo.Network.WorldFutureServer_DOMAIN = value_SPECFUNCLIST;
                                GlobalVInfo.Network.WorldFutureServer_IP = value_SPECFUNCLIST;
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                        case "WORLDFUTURESERVER_PORT":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                value_SPECFUNCLIST = value_SPECFUNCLIST.Trim();
                                GlobalVInfo.Network.WorldFutureServer_PORT = int.Parse("0" + value_SPECFUNCLIST);
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                        case "WORLDOPTIONSERVER_IP":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                GlobalVInfo.Network.WorldOptionServer_DOMAIN = value_SPECFUNCLIST;
                                GlobalVInfo.Network.WorldOptionServer_IP = value_SPECFUNCLIST;
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                        case "WORLDOPTIONSERVER_PORT":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                value_SPECFUNCLIST = value_SPECFUNCLIST.Trim();
                                GlobalVInfo.Network.WorldOptionServer_PORT = int.Parse("0" + value_SPECFUNCLIST);
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                        case "TAIWANFUTURESERVER_IP":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                GlobalVInfo.Network.TaiwanFutureServer_DOMAIN = value_SPECFUNCLIST;
                                GlobalVInfo.Network.TaiwanFutureServer_IP = value_SPECFUNCLIST;
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                        case "TAIWANFUTURESERVER_PORT":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                value_SPECFUNCLIST = value_SPECFUNCLIST.Trim();
                                GlobalVInfo.Network.TaiwanFutureServer_PORT = int.Parse("0" + value_SPECFUNCLIST);
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                        case "OMSSERVER_IP":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                GlobalVInfo.Network.OMSServer_DOMAIN = value_SPECFUNCLIST;
                                GlobalVInfo.Network.OMSServer_IP = value_SPECFUNCLIST;
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                        case "OMSSERVER_PORT":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                value_SPECFUNCLIST = value_SPECFUNCLIST.Trim();
                                GlobalVInfo.Network.OMSServer_PORT = int.Parse("0" + value_SPECFUNCLIST);
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                        case "REPORTSERVER_IP":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                GlobalVInfo.Network.ReportServer_DOMAIN = value_SPECFUNCLIST;
                                GlobalVInfo.Network.ReportServer_IP = value_SPECFUNCLIST;
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                        case "REPORTSERVER_PORT":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                value_SPECFUNCLIST = value_SPECFUNCLIST.Trim();
                                GlobalVInfo.Network.ReportServer_PORT = int.Parse("0" + value_SPECFUNCLIST);
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                        //ReportServer_PORT_LIST
                        case "REPORTSERVER_PORT_LIST":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                value_SPECFUNCLIST = value_SPECFUNCLIST.Trim();
                                // Kept as trimmed text rather than parsed, unlike the single
                                // REPORTSERVER_PORT value.
                                GlobalVInfo.Network.ReportServer_PORT_LIST = value_SPECFUNCLIST;
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                        // The order server gets only its address from this section; no order
                        // server port tag is read here.
                        case "ORDERSERVER_IP":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                GlobalVInfo.Network.OrderServer_DOMAIN = value_SPECFUNCLIST;
                                GlobalVInfo.Network.OrderServer_IP = value_SPECFUNCLIST;
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                    }
                }
                catch (Exception e1)
                {
                    // A failure outside the per-value try blocks changes Message to a network
                    // failure text. Login still returns true afterwards, so Message can hold this
                    // text after a successful login.
                    Message = "登入取得NetWork失敗";
                    DetailMessage = DetailMessage + "\t錯誤: Login() 取得NetWork失敗 foreach : " + e1.Message;
                    EventLogs.WriteLine("錯誤: Login() 取得NetWork失敗 foreach : " + e1.Message);
                }
            }
        }
        /// <summary>
        /// Reads the first OMS element anywhere in the reply. It overwrites OMS_Login and
        /// OMS_Password, and the OMS server address and port in GlobalVInfo.Network. Because Login
        /// calls this after getNetWorkInfo, OMS values here take precedence over those from
        /// NETWORK.
        /// </summary>
        private void getOMSinfo(XmlDataDocument root)
        {
            XmlNodeList NodeList = null;
            XmlNode TagNode = null;
            try
            {
                TagNode = null;
                NodeList = null;

                // A reply without OMS returns early and keeps the credentials that came from
                // SPEEDYLOGIN and SPEEDYPSW in the LOGIN section.
                TagNode = root.SelectSingleNode("//OMS");
                if (TagNode != null)
                {
                    NodeList = TagNode.ChildNodes;
                }
                else
                {
                    Console.WriteLine("登入, 找不到 OMS tag ");
                    return;
                }

            }
            catch (Exception e1)
            {
                EventLogs.WriteLine("錯誤: Login() OMS tag : " + e1.ToString());
                return;
            }
            if (NodeList == null) { return; }
            if (NodeList.Count <= 0) { return; }

            //以下 foreach 用來分析 server 端回應的 xml
            string value_SPECFUNCLIST;
            foreach (XmlNode node1 in NodeList)
            {
                try
                {
                    if (node1 == null) { continue; }
                    switch (node1.Name.ToUpper())
                    {
                        case "OMSLOGIN":
                            OMS_Login = node1.InnerText;
                            break;
                        case "OMSPSW":
                            OMS_Password = node1.InnerText;
                            // Reversed the same way as SPEEDYPSW, so both sources store the
                            // password in the same form.
                            OMS_Password = simpleEnDecryptor(OMS_Password);
                            break;
                        case "OMSSERVER_IP":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                // Replaces whatever OMSSERVER_IP the NETWORK section set earlier
                                // in the same login.
                                GlobalVInfo.Network.OMSServer_DOMAIN = value_SPECFUNCLIST;
                                GlobalVInfo.Network.OMSServer_IP = value_SPECFUNCLIST;
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                        case "OMSSERVER_PORT":
                            value_SPECFUNCLIST = node1.InnerText;
                            try
                            {
                                value_SPECFUNCLIST = value_SPECFUNCLIST.Trim();
                                // Parsed with the same "0" prefix as the network ports, so an
                                // empty tag gives port 0.
                                GlobalVInfo.Network.OMSServer_PORT = int.Parse("0" + value_SPECFUNCLIST);
                            }
                            catch (Exception e2)
                            {
                                EventLogs.WriteLine(node1.Name + " Exception : " + e2.ToString());
                            }
                            break;
                    }
                }
                catch (Exception e1)
                {
                    Message = "登入取得OMS失敗";
                    DetailMessage = DetailMessage + "\t錯誤: Login() 取得OMS失敗 foreach : " + e1.Message;
                    EventLogs.WriteLine("錯誤: Login() 取得OMS失敗 foreach : " + e1.Message);
                }
            }
        }

        /// <summary>
        /// 登出功能
        /// </summary>
        /// <returns></returns>
        public bool Logout()
        {
            bool result = false;
            try
            {
                EventLogs.WriteLine("ClientLogin.Logout() : " + mUserID);
                // Checked before anything changes, so RealClientLogin is cleared below only when
                // it is this instance.
                result = (this == RealClientLogin);

                // Removes the entry stored under this instance's LoginName. If a different
                // instance was later added under the same name, that entry is removed instead.
                removeList();
                if (ClientLoginList.Count > 0)
                {
                    ClientLogin cl = null;
                    // Hashtable enumeration order is not defined, so which remaining login becomes
                    // current is arbitrary. If no entries remain, CurrentClientLogin is left
                    // unchanged, even when it still points to this instance.
                    foreach (ClientLogin c in ClientLoginList.Values)
                    {
                        if (c != null)
                        {
                            cl = c;
                            break;
                        }
                    }

                    CurrentClientLogin = cl;
                }
                // Cleared only when this instance was RealClientLogin; logging out any other
                // instance leaves RealClientLogin as it was.
                if (result) { RealClientLogin = null; }
            }
            catch (Exception e0)
            {
                EventLogs.WriteLine("ClientLogin.Logout() Exception : " + e0.ToString());
            }
            // Returns true in every case, including after a logged exception, so callers cannot
            // use the result to detect a failure.
            return true;
        }

        /// <summary>
        /// 確認是否開通特定的功能，如極速、多戶口、手動取消..etc
        /// </summary>
        /// <param name="SpecFuncNo"></param>
        /// <returns></returns>
        public SpecFuncRightLevel SpecFunctionRight(SpecFunctionNo SpecFuncNo)
        {
            SpecFuncRightLevel result = SpecFuncRightLevel.LEVEL_NULL;
            try
            {
                int key = (int)SpecFuncNo;
                // Looks up the enum's number as a decimal string, so SpeedyVIP uses key "1009".
                string v = (string)SpecFunctionList[key.ToString()];
                // A missing key gives null here, and Convert.ToInt32 turns null into 0, so an
                // absent feature yields LEVEL_NULL without an exception. A non-numeric stored
                // value throws and is logged, and the result is still LEVEL_NULL.
                int v2 = Convert.ToInt32(v);
                result = (SpecFuncRightLevel)v2;
            }
            catch (Exception e1)
            {
                result = SpecFuncRightLevel.LEVEL_NULL;
                EventLogs.WriteLine("SpecFunctionRight(" + SpecFuncNo.ToString() + ") : " + e1.ToString());
            }
            return result;
        }
        /// <summary>
        /// Inserts a right level or replaces an existing one, using the same decimal-string format
        /// as the SPECFUNCLIST parser. For example, (SpeedyOrder, Hide) stores key "1009" with
        /// value "2".
        /// </summary>
        public void addSpecFunction(SpecFunctionNo SpecFuncNo, SpecFuncRightLevel level)
        {
            try
            {
                int key = (int)SpecFuncNo;
                // Converting the enum to int and then to a string keeps the value numeric, so
                // SpecFunctionRight can parse it back.
                int value_ = Convert.ToInt32(level);
                if (SpecFunctionList.ContainsKey(key.ToString()))
                {
                    SpecFunctionList[key.ToString()] = value_.ToString();
                }
                else
                {
                    SpecFunctionList.Add(key.ToString(), value_.ToString());
                }
            }
            catch (Exception e1)
            {
                EventLogs.WriteLine("SpecFunctionList.Add(" +
                    SpecFuncNo.ToString() + ", " +
                    level.ToString() +
                    ") : " + e1.ToString());
            }
        }
        /// <summary>
        /// Stores the strings exactly as given, with no normalization. Login passes values already
        /// rounded through int; other callers must pass plain decimal text such as "1009", or
        /// SpecFunctionRight will not find the entry.
        /// </summary>
        public void addSpecFunction(string SpecFuncNo, string level)
        {
            try
            {
                if (SpecFunctionList.ContainsKey(SpecFuncNo))
                {
                    SpecFunctionList[SpecFuncNo] = level;
                }
                else
                {
                    SpecFunctionList.Add(SpecFuncNo, level);
                }
            }
            catch (Exception e1)
            {
                EventLogs.WriteLine("SpecFunctionList.Add(" +
                    SpecFuncNo + ", " +
                    level +
                    ") : " + e1.ToString());
            }
        }

        /// <summary>
        /// Removes the entry for this number. Aliases share the number, so removing MultiLogin also
        /// removes MultilAccount, and a missing entry is not an error.
        /// </summary>
        public void removeSpecFunction(SpecFunctionNo SpecFuncNo)
        {
            try
            {

                int key = (int)SpecFuncNo;
                if (SpecFunctionList.ContainsKey(key.ToString()))
                {
                    SpecFunctionList.Remove(key.ToString());
                }
            }
            catch (Exception e1)
            {
                EventLogs.WriteLine("removeSpecFunction(" + SpecFuncNo.ToString() + ") : " + e1.ToString());
            }
        }
        // 以下為有登入的所有帳戶
        public void addList()
        {
            // The key is LoginName at the time of the call. A later change to LoginName leaves the
            // entry under the old name, where removeList will not find it.
            string key = LoginName;
            try
            {
                // A second login under the same name replaces the first instance in the list
                // rather than adding a duplicate. A null LoginName makes the Hashtable throw, and
                // that is only logged.
                if (ClientLoginList.Contains(key))
                {
                    ClientLoginList[key] = this;
                }
                else
                {
                    ClientLoginList.Add(key, this);
                }
            } catch(Exception e1)
            {
                EventLogs.WriteLine("AddList() 無法加入ClientLoginList (" + key + ") Exception : " + e1.ToString());
            }
        }
        /// <summary>
        /// Removes whatever instance is stored under this instance's current LoginName. Logout
        /// calls this before choosing the next current login.
        /// </summary>
        public void removeList()
        {
            string key = LoginName;
            try
            {
                if (ClientLoginList.Contains(key))
                {
                    ClientLoginList.Remove(key);
                }
            }
            catch (Exception e1)
            {
                EventLogs.WriteLine("AddList() 無法移除ClientLoginList (" + key + ") Exception : " + e1.ToString());
            }
        }

        public void DumpCustomerData()
        {           
           
               
        }
        /// <summary>
        /// Returns the characters of data in reverse order, for example "abc" gives "cba". Applying
        /// it twice returns the original text. A null input throws NullReferenceException, which
        /// Login's per-node catch turns into failure text.
        /// </summary>
        private string simpleEnDecryptor(string data)
        {
            string result = "";
            int index = 0;
            result = "";
            for (int i = 0; i < data.Length; i++)
            {
                index = (data.Length - i) - 1;
                result = result + data[index];
            }

            return result;
        }
   }
}
