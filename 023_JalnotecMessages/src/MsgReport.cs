/*
 * Encodes and decodes the byte frames exchanged between the front end, the back end and the order
 * host. The first byte of each frame is its message ID, taken from the constants below. Static
 * builders return fresh arrays for the resend, OK, exist and heartbeat frames. getLoginMessage
 * builds its frame from instance fields. getOrderMessage puts a serial number from a static
 * counter and the send time in front of an XML order. Decode methods read fixed offsets from a
 * received array into the public fields of one instance, so a single MsgReport reflects whatever
 * was last decoded or generated into it. Order reports also turn their result code into
 * ReportMessage through getReportMessage, which DecodeMessages and GenOrderReportMessages each
 * call as their last step.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Jalnotec.Messages
{
    #region MsgReport

	/// <summary>
	/// One instance holds the fields of one decoded or generated report plus the values
	/// getLoginMessage and getOrderMessage need. The frame builders that use no instance data are
	/// static.
	/// </summary>
	public class MsgReport
	{
        #region Messages Type
        // 回補報告
		public const byte existID		= 0xf0;      //開啟連線
		public const byte loginID		= 0xf1;   
		public const byte kickID		= 0xf2;
		/// <summary>
		/// getOrderMessage puts orderID (0xFD) first in every order frame it builds.
		/// </summary>
		public const byte msgID			= 0xf3;      //留言
		public const byte strikeID		= 0xf4;      //撤銷
		public const byte trustID		= 0xf5;      //委託
		public const byte resetID		= 0xf7;      //重設
		public const byte beginID		= 0xf8;      //回補開始
		public const byte endID			= 0xf9;
		/// <summary>
		/// getResendMessage writes resendID as byte 0.
		/// </summary>
		public const byte resendID		= 0xfa;      //要求重傳
		/// <summary>
		/// Both getOKMessage overloads write okID as byte 0.
		/// </summary>
		public const byte okID			= 0xfb;
        // 主機往後台
		public const byte orderID		= 0xfd;      //FIX訊息
        public const byte ErrorReportID = 0xEF;
        public const byte LoginResponseID = 0xEE;
        //心跳
        public const byte HeartbeatID = 0x01;
        #endregion
        #region  KEY DEFINE
        //USR_EXIST 用
        public enum USR_EXIST_FIELD2
        {
            /// <summary>
            /// These values are written as byte 1 of the exist frame built by getExitsMessage.
            /// </summary>
            USR_EXIST_REQUEST = 1,
            USR_EXIST_RESPONSE = 2,
            /// <summary>
            /// 240 is 0xF0, the same value as existID, so a normal exist frame begins with two 0xF0
            /// bytes.
            /// </summary>
            USR_EXIST_NORMAL = 240
        };
        //HEARTBEAT 用
        public enum HEARTBEAT_FIELD2
        {
            /// <summary>
            /// These values are written as byte 1 of the heartbeat frame built by
            /// getHeartbeatMessage.
            /// </summary>
            HEARTBEAT_REQUEST = 1,
            HEARTBEAT_RESPONSE = 2,
            HEARTBEAT_NORMAL = 240
        };
        #endregion
        #region member

        /// <summary>
        /// Holds byte 0 of the last decoded frame, or the ID passed to GenOrderReportMessages or
        /// GenBeginEndMessages.
        /// </summary>
        public byte ID;						/*** 0xFD*/
		/// <summary>
		/// Holds byte 1 of begin/end, exist and heartbeat frames, that is, the kind or the
		/// request/response/normal type.
		/// </summary>
		public byte ID1;					/*** 前一個MESSAGE ID*/
		/// <summary>
		/// Parsed from six ASCII digits in a begin/end frame, or set directly by
		/// GenBeginEndMessages.
		/// </summary>
		public int rec_counter;				/*** 回補筆數*/
		/// <summary>
		/// Written as the single byte at offset 13 of the login frame, right after the key.
		/// </summary>
		public byte usertype;				/*** 0x00:一般客戶 0x01:管理者  0x02:營業員  0x03:業務*/
        /// <summary>
        /// Set by getReportMessage after an order report is decoded or generated. It is blank until
        /// then.
        /// </summary>
        public string ReportMessage { get { return mReportMessage; } set { mReportMessage = value; } }			/*** 回覆訊息中文描述 */
		/// <summary>
		/// Copied whole into the login frame from offset 1. The 152-byte layout assumes the key
		/// stays 12 bytes long; a longer key would move every later field.
		/// </summary>
		public byte[] key = new byte[12];	/*** 客戶帳號(12 bytes)*/
		/// <summary>
		/// At most 15 bytes are copied into the login frame. A shorter address leaves zero bytes in
		/// the rest of its slot.
		/// </summary>
		public byte[] laddr = new byte[15];	/*** 源位址(15 bytes)	xxx.xxx.xxx.xxx*/
		/// <summary>
		/// When this is null, getLoginMessage skips it and the version and environment fields after
		/// it, so bytes 29 to 151 of the frame stay zero.
		/// </summary>
		public byte[] bClientAPNo;
		public byte[] bClientAPVersion;
		public byte[] bClientEnv;			/* 預留 */
        // 委託主機回覆至後台
		public string odrdt;				/*** 委託單日期(YYYYMMDD)+委託單時間(HH:MM:SS:MMM)非回補時不判斷此欄位*/
        public string ordno;				/*** 委託書編號(0001-9999)非回補時不判斷此欄位*/
        public string qty;					/*** 委託單口數 單張委託 0-999 ; 組合委託 0-99*/
        public string trdprc;				/*** 委託價格*/
        public string code;					/*** 回覆代碼 0000 : 成功 , 9999 處理中 , XXXX : 失敗代碼定義*/
        public string ordtype;				/*** ROD/FOK/IOC/MKT/MTL/S+數字/B+數字*/
		public string comtype;				/*** 0:一般 1:區間組合 2:跨月組合*/
		public string ps;					/*** N:新倉 C:平倉*/
		public string exh;					/*** TIM/IEC 等交易所代碼*/
        public string comno;				/*** 合約名稱(第1隻)*/
		public string comYM;				/*** 合約年月(第1隻)YYYYMM 或 YYYYMMWX*/
        public string STKPrice;				/*** 履約價格(第1隻)*/
        public string cp;					/*** 買賣權別 1:買權 2:賣權 N:不適用*/ 
        public string TRDTimes;				/*** 成交時間(HH:MM:SS) 非回補時不判斷此欄位*/
        public string TRDqty;				/*** 成交量*/
        public string userid;				/*** 委託人主機ID(mis id) 非回補時不判斷此欄位*/
		public string closeTRD;				/*** 平倉可沖銷方式: A:平倉以成本均價沖銷 F:平倉以First in First out沖銷 N:非平倉部分*/
        public string timenow;				/*** 委託主機系統時間 YYYYMMDD HH:MM:SS:fff*/
        public string linesno;				/*** 委託項數*/
        public string spread;				/*** 委託單價差格式 0:期貨 1:買高月 2:買低月 3:賣高月 4:賣低月 5:雙開價差 6:跨商品價差*/
        public string opens;				/*** 外盤/內盤委託 "":一般 "IN":內盤 "UP":外盤*/
        public string TPrice;				/*** 跨商品組合時之跨商品參考平均價*/
        public string Operator;				/*** 業務ID*/
        public string CNT;					/*** 第六碼為 Y 時，表選擇權部位不沖消；第六碼為 N(或其他)，表選擇權部位沖消 */
        public string Company;				/*** 公司ID*/
        public char ENTTYPE;
        public string REMARK;				/*** 備註*/
        public string spreadtype;			/*** 只支援5:雙開價差 6:跨商品價差 7:Box Spread*/
        public DateTime serverTime;			/*** 0xF0 <anser> 伺服器目前時間*/
        public byte RUserType;				/*** 0x01:一般客戶 0x02:一般營業員*/
        public DateTime LoginServerTime;	/*** 0xEE 一般營業員 登入回覆之伺服器時間*/
        // 客戶委託單用
		public string dayTrade = "N";		/*** 是否當沖 N or Y or ""空白字元 */
		public string newOrder = "Y";		/*** 前後台溝通用格式  Y :新倉 N :平倉*/
		/// <summary>
		/// Read from bytes 154 to 173 of an order report only when the frame is longer than 154
		/// bytes. Otherwise it keeps its previous value.
		/// </summary>
		public string SerialNo = "";		/*** 因為不同電腦所以會有重號，SerialNo 改為 YYYYMMDDhhmmss.nnnXXXXXXXXXX 內含得亂數時間xxxxxxxxxx*/
		public string Reference = "";		/*** 下單時給客戶的單號，這個 委託交易系統(內放)主機 會把它放在回覆給客戶的交易中心主機中，交易中心主機 會把它放在回覆給客戶的內容裡面*/
		public string Note = "";			/*** 下單時給客戶的備註，這個 委託交易系統(內放)主機會把它放在回覆 給客戶的交易中心主機裡面，交易中心主機 會把它放在回覆給客戶的內容裡面*/
		/// <summary>
		/// Overwritten from byte 1 of a login response frame by DecodeLoginResponseMessages.
		/// </summary>
		public byte LoginStatus = 0X02;		/*** Login Up Status  客戶登入主機用*/
		public string UserKey = "";			/*** 0XEE <anser> 唯一碼*/
		public string ServerIP = "";		/*** 0XEE <anser> Quote Server IP*/
		public string ServerPort = "";		/*** 0XEE <anser> Quote Server Port*/
		/// <summary>
		/// Read from bytes 1 to 3 of a reset frame by resetMessages. Trailing spaces are trimmed.
		/// </summary>
		public string reset_exh = "";		/*** 0xf7 前後臺都會用到*/
		public string reset_date = "";		/*** 0xf7 前後臺都會用到*/
		/// <summary>
		/// Backing store for ReportMessage. Because it is public, code can also write it directly
		/// without going through the property.
		/// </summary>
		public string mReportMessage = "";
		/// <summary>
		/// Shared by all instances. It starts at 0 and only NextOrderSerialNo changes it, so the
		/// first serial handed out is 1.
		/// </summary>
		private static int _nOrderSerialNo;
		#endregion

		public MsgReport()
		{
		}
		// Front ====>  Back
		#region LoginMessages 客戶登入
		/// <summary>
		/// 取得要發出的登入封包
		/// 客戶登入主機用，前台 ===> 後台
		/// </summary>
		/// <returns>要發出的封包</returns>
		public byte[] getLoginMessage()
		{
			// The running offset i tracks the next free byte as each fixed-width field is written.
			int i = 0;

			// Only laddr is checked here, and the exception is raised before any buffer is
			// allocated.
			if (laddr == null)
			{
				throw new Exception("laddr is null");
			}

			// 152 bytes = 1 ID + 12 key + 1 usertype + 15 address + 3 AP number + 20 AP version +
			// 100 environment.
			byte[] rByte = new byte[152];

			i = 0;
			rByte[i] = MsgReport.loginID;
			i++;
			Array.Copy(key, 0, rByte, i, key.Length);
			i = i + key.Length;
			rByte[i] = usertype;
			i++;
			// Copies at most 15 bytes but always advances the offset by 15. This keeps the
			// following fields at fixed offsets even when the address is shorter.
			Array.Copy(laddr, 0, rByte, i, laddr.Length < 15 ? laddr.Length : 15);
			i = i + 15;

			// The three trailing fields are written only when an AP number is present. Version and
			// environment are optional within that block, but their 20- and 100-byte slots are
			// reserved either way.
			if (bClientAPNo != null)
			{
				Array.Copy(bClientAPNo, 0, rByte, i, bClientAPNo.Length < 3 ? bClientAPNo.Length : 3);
				i = i + 3;
				if (bClientAPVersion != null)
				{
					Array.Copy(bClientAPVersion, 0, rByte, i, bClientAPVersion.Length < 20 ? bClientAPVersion.Length : 20);
				}
				i = i + 20;
				if (bClientEnv != null)
				{
					Array.Copy(bClientEnv, 0, rByte, i, bClientEnv.Length < 100 ? bClientEnv.Length : 100);
				}
				// After this step i is 152, the full frame length.
				i = i + 100;
			}

			// The array is 152 bytes whichever branch ran. Any slot that was not filled is zero.
			return rByte;
		}
		#endregion

        #region getResendMessage 取得要發出的重送封包
        /// <summary>
		/// 取得要發出的重送封包
		/// </summary>
		/// <param name="kind">重送訊息種類:0xfd交易報告;0xf9交易命令</param>
		/// <returns></returns>
		public static byte[] getResendMessage(byte kind)
		{
			// The frame is two bytes: resendID, then the kind to resend. For example, kind 0xFD
			// gives FA FD.
			byte[] rByte = new byte[2];

			rByte[0] = MsgReport.resendID;
			rByte[1] = kind;

			return rByte;
		}
        #endregion
        #region getOKMessage
        /// <summary>
        /// 取得要發出的交易準備好封包
        /// </summary>
        /// <param name="kind">交易訊息種類:0xfd交易報告;0xf9交易命令</param>
        /// <returns></returns>
        public static byte[] getOKMessage(byte kind)
        {
            // Same two-byte shape as the resend frame but with okID first, so kind 0xFD gives FB
            // FD.
            byte[] rByte = new byte[2];
            rByte[0] = MsgReport.okID;
            rByte[1] = kind;
            return rByte;
        }

		/// <summary>
		/// 依照客戶帳號回傳對應的封包
		/// </summary>
		/// <param name="kind">交易訊息種類:0xfd交易報告;0xf9交易命令</param>
		/// <param name="qty">口數</param>
		/// <param name="message">訊息內容</param>
		/// <returns></returns>
		public static byte[] getOKMessage(byte kind, int qty, string message)
		{
            // Layout: okID at 0, kind at 1, a 20-character timestamp at 2 to 21, a six-digit
            // quantity at 22 to 27, and message text from 28.
            byte[] rByte = new byte[128];
            int textcount = 0;
            // A null message fails here, before any byte of the frame is filled.
            textcount = message.Length;
            // The text is capped at 100 characters, so it can reach index 127, the last byte of
            // the 128-byte frame.
            if (textcount >= 100) textcount = 100;

			rByte[0] = MsgReport.okID;
			rByte[1] = kind;
            //此為時間格式8+12=20個bytes
            System.Text.Encoding.ASCII.GetBytes(System.DateTime.Now.ToString("yyyyMMddHH:mm:ss.fff"), 0, 20, rByte, 2);
            //換掉超過六個字的output
            System.Text.Encoding.ASCII.GetBytes(qty.ToString("D6"), 0, 6, rByte, 22);
            // ASCII encoding writes one byte per character and replaces non-ASCII characters with
            // '?'. That keeps the byte count equal to the capped character count.
            System.Text.Encoding.ASCII.GetBytes(message, 0, textcount, rByte, 28);
            // Spaces (32) fill from the end of the text up to index 99. Example: a 10-character
            // message fills 28 to 37, spaces fill 38 to 99, and 100 to 127 stay zero.
            if (textcount < 100)
                for (int i = 28 + textcount; i < 100; i++)
                {
                    rByte[i] = 32;
                }
			return rByte;
		}
		#endregion

        #region ExistsMessages 回補 開啟/關閉連線 
        /// <summary>
        /// Sends the normal (0xF0) type.
        /// </summary>
        public static byte[] getExitsMessage()
        {
            return getExitsMessage(USR_EXIST_FIELD2.USR_EXIST_NORMAL);
        }
        /*** 
        * 開啟/關閉連線，連線時，以20秒為單位送出封包，送出時間以前台為主
        */
        public static byte[] getExitsMessage(USR_EXIST_FIELD2 command)
        {
            // 19 bytes: existID, the command byte, then 17 ASCII digits of the current time
            // starting at offset 2.
            byte[] ret = new byte[19];
            ret[0] = MsgReport.existID;
            ret[1] = (byte)command; //Connection 0xF0
            // The 17-character time string fills bytes 2 to 18 exactly, and the loop copies it
            // byte by byte.
            byte[] data = System.Text.Encoding.ASCII.GetBytes(System.DateTime.Now.ToString("yyyyMMddhhmmssfff"));
            for (int i = 0; i < data.Length; i++) ret[i + 2] = data[i];
            return ret;
        }
        #endregion
        #region HeartbeatMessages 回補 心跳
        /*** 
        * 心跳
        * 區別 Request 0x01 , Response 0x02 , Normal 0xF0
        * 20 秒取回下送一個封包，每個封包會記錄發出封包主機的目前時間，以心跳時間來看，
        * 每次與前次相差不能大於 5 秒，若大於 5 秒則 主機會回噴 5 秒以後到第 10、15 秒會自同步一次
        */
        public static byte[] getHeartbeatMessage(HEARTBEAT_FIELD2 command, DateTime sourceTime)
        {
            // Same 19-byte layout as the exist frame, with HeartbeatID as byte 0 and the
            // request/response/normal type as byte 1.
            byte[] ret = new byte[19];
            ret[0] = MsgReport.HeartbeatID;
            ret[1] = (byte)command;
            byte[] data = System.Text.Encoding.ASCII.GetBytes(System.DateTime.Now.ToString("yyyyMMddhhmmssfff"));
            System.Array.Copy(data, 0, ret, 2, data.Length);
            data = System.Text.Encoding.ASCII.GetBytes(sourceTime.ToString("yyyyMMddHHmmssfff"));
            // This copy also starts at offset 2, so it replaces the local time written above. The
            // frame goes out carrying sourceTime in 24-hour form.
            System.Array.Copy(data, 0, ret, 2, data.Length);
            return ret;
        }
        #endregion
        #region DecodeMessages OrderReportMessages  B_Send
        // 主機回覆給後台
        /// <summary>
        /// 解析主機回覆的訊息
        /// </summary>
        /// <param name="data">主機回覆的訊息</param>
        /// <returns></returns>
        public void DecodeMessages(byte[] data)
        {
            try
            {
                // Fields are read at fixed offsets with Encoding.Default and trimmed, so padding
                // spaces are dropped. The base fields span bytes 0 to 135, so the frame needs at
                // least 136 bytes.
                ID = data[0];
                odrdt = System.Text.Encoding.Default.GetString(data, 1, 16).Trim();
                ordno = System.Text.Encoding.Default.GetString(data, 17, 8).Trim();
                qty = System.Text.Encoding.Default.GetString(data, 25, 6).Trim();
                trdprc = System.Text.Encoding.Default.GetString(data, 31, 12).Trim();
                // The result code at bytes 43 to 46 is what getReportMessage maps to text at the
                // end of this method.
                code = System.Text.Encoding.Default.GetString(data, 43, 4).Trim();
                ordtype = System.Text.Encoding.Default.GetString(data, 47, 3).Trim();
                comtype = System.Text.Encoding.Default.GetString(data, 50, 1).Trim();
                ps = System.Text.Encoding.Default.GetString(data, 51, 1).Trim();
                exh = System.Text.Encoding.Default.GetString(data, 52, 3).Trim();
                comno = System.Text.Encoding.Default.GetString(data, 55, 7).Trim();
                comYM = System.Text.Encoding.Default.GetString(data, 62, 6).Trim();
                STKPrice = System.Text.Encoding.Default.GetString(data, 68, 12).Trim();
                cp = System.Text.Encoding.Default.GetString(data, 80, 1).Trim();
                TRDTimes = System.Text.Encoding.Default.GetString(data, 81, 6).Trim();
                TRDqty = System.Text.Encoding.Default.GetString(data, 87, 6).Trim();
                userid = System.Text.Encoding.Default.GetString(data, 93, 10).Trim();
                closeTRD = System.Text.Encoding.Default.GetString(data, 103, 1).Trim();
                // timenow occupies bytes 104 to 119, and the one-byte linesno and spread fields
                // follow at 120 and 121.
                timenow = System.Text.Encoding.Default.GetString(data, 104, 16).Trim();
                linesno = System.Text.Encoding.Default.GetString(data, 120, 1).Trim();
                spread = System.Text.Encoding.Default.GetString(data, 121, 1).Trim();
                opens = System.Text.Encoding.Default.GetString(data, 122, 2).Trim();
                TPrice = System.Text.Encoding.Default.GetString(data, 124, 12).Trim();
                // Longer frames carry Operator, CNT and Company at bytes 136 to 153. These three
                // are not trimmed, so any padding stays in the strings.
                if (data.Length > 136)
                {
                    Operator = System.Text.Encoding.Default.GetString(data, 136, 5);
                    CNT = System.Text.Encoding.Default.GetString(data, 141, 6);
                    Company = System.Text.Encoding.Default.GetString(data, 147, 7);
                    // Frames longer than 154 bytes also carry SerialNo, Reference and Note, 20
                    // bytes each, up to byte 213. When they are absent, those fields keep their
                    // earlier values.
                    if (data.Length > 154) //從舊的封包來看沒有長度
                    {
                        SerialNo = System.Text.Encoding.Default.GetString(data, 154, 20);
                        Reference = System.Text.Encoding.Default.GetString(data, 174, 20);
                        Note = System.Text.Encoding.Default.GetString(data, 194, 20);
                    }
                }
                // Runs last so that ReportMessage matches the code just decoded.
                this.ReportMessage = getReportMessage(this.code);
            }
            catch (Exception ex)
            {
                // If a read fails, for example on an offset past the end of a short frame, the
                // exception is rethrown. Fields assigned before the failure keep their new values.
                throw ex;
            }
        }

        /// <summary>
        /// 產生後台 回報訊息給 前台用
        /// Function Code 	合約代號 	買賣別 	委託量 	委託價格 	
        /// 委託日期 	委託時間 	委託 單號 	狀態 	下單狀態 	
        /// 新平倉 	自訂單號 	自訂備註	預留欄位
        /// </summary>
        public void GenOrderReportMessages
            (
            byte _ID
            , string _odrdt
            , string _ordno
            , string _qty
            , string _trdprc
            , string _code
            , string _ordtype
            , string _comtype
            , string _ps
            , string _exh
            , string _comno
            , string _comYM
            , string _STKPrice
            , string _cp
            , string _TRDTimes
            , string _TRDqty
            , string _userid
            , string _closeTRD
            , string _timenow
            , string _linesno
            , string _spread
            , string _opens
            , string _TPrice
            , string _Operator
            , string _CNT
            , string _Company
            , char _ENTTYPE
            , string _REMARK
            )
        {
            try
            {
                // Fills the same fields DecodeMessages reads, using values already in hand, and
                // derives ReportMessage the same way. No bytes are built, and SerialNo, Reference
                // and Note are left unchanged.
                this.ID = _ID;
                this.odrdt = _odrdt;
                this.ordno = _ordno;
                this.qty = _qty;
                this.trdprc = _trdprc;
                this.code = _code;
                this.ordtype = _ordtype;
                this.comtype = _comtype;
                this.ps = _ps;
                this.exh = _exh;
                this.comno = _comno;
                this.comYM = _comYM;
                this.STKPrice = _STKPrice;
                this.cp = _cp;
                this.TRDTimes = _TRDTimes;
                this.TRDqty = _TRDqty;
                this.userid = _userid;
                this.closeTRD = _closeTRD;
                this.timenow = _timenow;
                this.linesno = _linesno;
                this.spread = _spread;
                this.opens = _opens;
                this.TPrice = _TPrice;
                this.Operator = _Operator;
                this.CNT = _CNT;
                this.Company = _Company;
                this.ENTTYPE = _ENTTYPE;
                this.REMARK = _REMARK;
                // Derived after code is assigned. For example, _code "9921" sets ReportMessage to
                // 失敗,價位錯誤.
                this.ReportMessage = getReportMessage(this.code);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region DecodeBeginEndMessages   開始或停止回補
        /// <summary>
        /// 開始或停止回補
        /// 數據：0xF8+回補種類(1)+回補數量(6)
        /// </summary>
        /// <param name="data"></param>
        public void DecodeBeginEndMessages(byte[] data)
        {
            try
            {
                // Byte 0 is the frame ID and byte 1 is the kind being replayed.
                ID = data[0];
                ID1 = data[1];
                // Six ASCII digits at bytes 2 to 7, so "000125" gives 125. Non-numeric content
                // makes int.Parse throw, and the exception is rethrown below.
                rec_counter = int.Parse(System.Text.Encoding.ASCII.GetString(data, 2, 6));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 開始或停止回補
        /// 數據：0xF8+回補種類(1)+回補數量(6)
        /// </summary>
        public void GenBeginEndMessages(byte begin_end_ID, byte type, int count)
        {
            try
            {
                // Stores the three values only. No frame bytes are produced here.
                ID = begin_end_ID;
                ID1 = type;
                rec_counter = count;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion


        #region DecodeExistMessages 開啟/關閉連線
        /// <summary>
        /// 區別 Request 0x01 , Response 0x02 , Normal 0xF0
        /// F0+型態(1)+時間(17)
        /// </summary>
        /// <param name="data"></param>
        public void DecodeExistMessages(byte[] data)
        {
            try
            {
                this.ID = data[0];
                this.ID1 = data[1];
                // Bytes 2 to 18 hold the time as digits: year 2 to 5, month 6 to 7, day 8 to 9,
                // hour 10 to 11, minute 12 to 13, second 14 to 15, millisecond 16 to 18. An
                // out-of-range part, such as month 13, makes the DateTime constructor throw.
                this.serverTime = new DateTime(
                    int.Parse(System.Text.Encoding.ASCII.GetString(data, 2, 4)),
                    int.Parse(System.Text.Encoding.ASCII.GetString(data, 6, 2)),
                    int.Parse(System.Text.Encoding.ASCII.GetString(data, 8, 2)),
                    int.Parse(System.Text.Encoding.ASCII.GetString(data, 10, 2)),
                    int.Parse(System.Text.Encoding.ASCII.GetString(data, 12, 2)),
                    int.Parse(System.Text.Encoding.ASCII.GetString(data, 14, 2)),
                    int.Parse(System.Text.Encoding.ASCII.GetString(data, 16, 3))
                    );
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion
        #region DecodeHeartBeatMessages 心跳訊息回認
        /// <summary>
        /// 區別 Request 0x01 , Response 0x02 , Normal 0xF0
        /// 0x01+型態(1)+時間(17)
        /// </summary>
        /// <param name="data"></param>
        public void DecodeHeartBeatMessages(byte[] data)
        {
            try
            {
                this.ID = data[0];
                this.ID1 = data[1];
                // Uses the same offsets as DecodeExistMessages and also writes serverTime. A
                // heartbeat and an exist frame decoded into one instance therefore overwrite each
                // other's time.
                this.serverTime = new DateTime(
                    int.Parse(System.Text.Encoding.ASCII.GetString(data, 2, 4)),
                    int.Parse(System.Text.Encoding.ASCII.GetString(data, 6, 2)),
                    int.Parse(System.Text.Encoding.ASCII.GetString(data, 8, 2)),
                    int.Parse(System.Text.Encoding.ASCII.GetString(data, 10, 2)),
                    int.Parse(System.Text.Encoding.ASCII.GetString(data, 12, 2)),
                    int.Parse(System.Text.Encoding.ASCII.GetString(data, 14, 2)),
                    int.Parse(System.Text.Encoding.ASCII.GetString(data, 16, 3))
                    );
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion
        #region LoginResponseMessages   0XEE <anser> 一般營業員
        /// <summary>
        /// 一般營業員
        /// 
        /// 3.3.1 登入狀態 [byte] 0x00 登入失敗 , 0x01 登入成功 , 0x02 同一營業員已登入
        /// </summary>
        public void DecodeLoginResponseMessages(byte[] data)
        {
            // Reads in order with a running offset, so whether the optional port field is present
            // changes where the time is read.
            int i = 0;

            try
            {
                i = 0;

                this.ID = data[i];
                i++;
                this.LoginStatus = data[i];	// 3.3.1 登入狀態 [byte] 0x00 登入失敗 , 0x01 登入成功 , 0x02 同一營業員已登入
                i++;
                // UserKey is bytes 2 to 13, RUserType is byte 14 and ServerIP is bytes 15 to 29.
                // None of these strings are trimmed.
                UserKey = System.Text.Encoding.ASCII.GetString(data, i, 12);
                i = i + 12;
                RUserType = data[i];
                i++;
                ServerIP = System.Text.Encoding.ASCII.GetString(data, i, 15);
                i += 15;

                // Frames longer than 50 bytes carry a 6-byte port at 30 to 35, which moves the
                // time to 36 to 52 (53 bytes in total). Shorter frames have their time at 30 to 46
                // (47 bytes), and ServerPort keeps its previous value.
                if (data.Length > 50) //舊的送30就過去
                {
                    ServerPort = System.Text.Encoding.ASCII.GetString(data, i, 6);
                    i += 6;
                }

                //時間
                string year = System.Text.Encoding.ASCII.GetString(data, i, 4);
                i += 4;
                string month = System.Text.Encoding.ASCII.GetString(data, i, 2);
                i += 2;
                string day = System.Text.Encoding.ASCII.GetString(data, i, 2);
                i += 2;
                string hour = System.Text.Encoding.ASCII.GetString(data, i, 2);
                i += 2;
                string minute = System.Text.Encoding.ASCII.GetString(data, i, 2);
                i += 2;
                string second = System.Text.Encoding.ASCII.GetString(data, i, 2);
                i += 2;
                string millisecond = System.Text.Encoding.ASCII.GetString(data, i, 3);

                int intyear = int.Parse(year);
                int intmonth = int.Parse(month);
                int intday = int.Parse(day);
                int inthour = int.Parse(hour);
                int intminute = int.Parse(minute);
                int intsecond = int.Parse(second);
                int intmillisecond = int.Parse(millisecond);
                // A parse or range failure throws before LoginServerTime is set, but the fields
                // read earlier have already been updated.
                LoginServerTime = new DateTime(intyear, intmonth, intday, inthour, intminute, intsecond, intmillisecond);

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        // Back ====> Trading Server
        // 交易主機回覆=======>b主機
        /// <summary>
        /// nOrderSerialNo; 依照順序取得委託的單號
        /// </summary>
        public static string nOrderSerialNo { get { return _nOrderSerialNo.ToString("D20"); } }
        /// <summary>
        /// 取得下一個委託序號
        /// </summary>
        /// <returns>傳回下一個委託序號</returns>
        public static string NextOrderSerialNo()
        {
            // The counter is incremented before formatting, so the first call returns
            // 00000000000000000001. D20 zero-pads any non-negative int to 20 digits, which keeps
            // the serial field in the order frame 20 bytes wide.
            _nOrderSerialNo++;
            return _nOrderSerialNo.ToString("D20");
        }
        #region OrderSendMessages    委託主機交易中心主機
        /// <summary>
        /// 前台主機委託交易中心主機
        /// </summary>
        /// <returns></returns>
        public byte[] getOrderMessage(string orderXML, ref string resultSerialNo)
        {
            // Null or empty XML throws before a serial number is consumed. resultSerialNo is set
            // to "-1" first, so callers see it even when they catch the exception.
            if (orderXML == null || orderXML == "")
            {
                resultSerialNo = "-1";
                throw new Exception("orderXML  is null");
            }

            byte[] rByte;
            try
            {
                // The serial is consumed here, so a failure later in this block still advances the
                // shared counter.
                string strt = NextOrderSerialNo();			//序號不重複
                byte[] bytOrderSerialNo = System.Text.Encoding.ASCII.GetBytes(strt);		//委託單號
                // This format always yields 23 characters.
                byte[] dataFrontTime = System.Text.Encoding.ASCII.GetBytes(System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"));		//前台時間
                byte[] rCxmlData = System.Text.Encoding.Default.GetBytes(orderXML);		//要委託的實際內容轉成 xml
                // Frame = orderID + 20-digit serial + 23-character time + XML bytes. For example,
                // XML that encodes to 300 bytes gives 1 + 20 + 23 + 300 = 344 bytes, with the XML
                // starting at offset 44.
                rByte = new byte[1 + bytOrderSerialNo.Length + dataFrontTime.Length + rCxmlData.Length];

                rByte[0] = MsgReport.orderID;
                System.Array.Copy(bytOrderSerialNo, 0, rByte, 1, bytOrderSerialNo.Length);//委託單號
                System.Array.Copy(dataFrontTime, 0, rByte, 1 + bytOrderSerialNo.Length, dataFrontTime.Length);
                System.Array.Copy(rCxmlData, 0, rByte, 1 + dataFrontTime.Length + bytOrderSerialNo.Length, rCxmlData.Length);

                // Set only after every copy succeeds, so a returned frame always comes with its
                // serial.
                resultSerialNo = strt;
            }
            catch (Exception)
            {
                // Other failures are not rethrown. The caller receives null and a serial of "-1"
                // instead.
                resultSerialNo = "-1";
                rByte = null;
            }

            return rByte;
        }
        #endregion
        #region ResendMessages   要求回報
        public void resetMessages(byte[] data)
        {
            try
            {
                // Byte 0 is not stored. The exchange code comes from bytes 1 to 3 and the date
                // from bytes 4 to 11, and both are trimmed.
                reset_exh = System.Text.Encoding.Default.GetString(data, 1, 3).Trim();
                reset_date = System.Text.Encoding.Default.GetString(data, 4, 8).Trim();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region StringgToBytes
        public byte[] StringgToBytes(string str, int destlength)
        {
            // Each character becomes one byte and the remainder is padded with spaces. For
            // example, ("AB", 4) gives 65 66 32 32. Characters beyond destlength are dropped.
            byte[] data = new byte[destlength];
            try
            {
                for (int i = 0; i < destlength; i++)
                {
                    if (i < str.Length)
                    {
                        // Convert.ToByte throws OverflowException for a character above 255. The
                        // empty catch below swallows it, leaving the bytes copied so far followed
                        // by zeros.
                        data[i] = Convert.ToByte(str[i]);
                    }
                    else
                    {
                        data[i] = 32;
                    }
                }
            }
            catch (Exception)
            {

            }

            // A null str or an out-of-range character ends the loop early, but the array is still
            // returned at the requested length.
            return data;
        }
        #endregion

        #region GetReportMessage
        /// <summary>
        /// Maps a result code to display text using exact, case-sensitive string matching. Several
        /// codes share one text, for example 9860, 9960 and E260. Any unlisted code, including
        /// null, reaches default.
        /// </summary>
        private string getReportMessage(string _reportMessage)
        {
            string returnMessage = "";
            string Code = _reportMessage;
            switch (Code)
            {
                case "0000":
                    //成功
                    returnMessage = "委託成功";
                    break;
                case "s001":
                    returnMessage = "處理中";
                    break;
                case "9999":
                    returnMessage = "處理中";
                    break;
                case "9860":
                    //委託失敗
                    returnMessage = "失敗,保證金不足";
                    break;
                case "9861":
                    //委託失敗
                    returnMessage = "失敗,部位超過上限";
                    break;
                case "9862":
                    //委託失敗
                    returnMessage = "失敗,無此客戶";
                    break;
                case "9868":
                    //委託失敗
                    returnMessage = "失敗,平倉口數錯誤";
                    break;
                case "9870":
                    //委託失敗
                    returnMessage = "失敗,不得委託當沖單";
                    break;
                case "9901":
                    //委託失敗
                    returnMessage = "失敗,(交易時間已結束)";
                    break;
                case "9902":
                    //委託失敗
                    returnMessage = "失敗,(尚未開始接受委託)";
                    break;
                case "9903":
                    returnMessage = "撮合中, 稍待再查詢";
                    break;
                case "9904":
                    returnMessage = "處理中,請稍後再委託";
                    break;
                case "9905":
                    //委託失敗
                    returnMessage = "失敗,無此委託書編號";
                    break;
                case "9906":
                    //委託失敗
                    returnMessage = "失敗,委託已完全成交";
                    break;
                case "9907":
                    //委託失敗
                    returnMessage = "失敗,原委託已取消";
                    break;
                case "9911":
                    //委託失敗
                    returnMessage = "失敗,FUNCTION-CODE錯誤";
                    break;
                case "9912":
                    //委託失敗
                    returnMessage = "失敗,期貨商代號錯誤";
                    break;
                case "9913":
                    //委託失敗
                    returnMessage = "失敗,分公司代號錯誤";
                    break;
                case "9914":
                    //委託失敗
                    returnMessage = "失敗,投資人帳號錯誤";
                    break;
                case "9915":
                    //委託失敗
                    returnMessage = "失敗,投資人身分碼錯誤";
                    break;
                case "9917":
                    //委託失敗
                    returnMessage = "失敗,委託書編號重覆";
                    break;
                case "9918":
                    //委託失敗
                    returnMessage = "失敗,委託書編號錯誤";
                    break;
                case "9920":
                    //委託失敗
                    returnMessage = "失敗,商品代號錯誤";
                    break;
                case "9921":
                    //委託失敗
                    returnMessage = "失敗,價位錯誤";
                    break;
                case "9922":
                    //委託失敗
                    returnMessage = "失敗,委託數量錯誤";
                    break;
                case "9924":
                    //委託失敗
                    returnMessage = "失敗,買賣錯誤";
                    break;
                case "9925":
                    //委託失敗
                    returnMessage = "失敗,委託種類錯誤";
                    break;
                case "9926":
                    //委託失敗
                    returnMessage = "失敗,委託種類與價位不符";
                    break;
                case "9930":
                    //委託失敗
                    returnMessage = "失敗,商品已過期";
                    break;
                case "9941":
                    //委託失敗
                    returnMessage = "失敗,交割年月錯誤";
                    break;
                case "9942":
                    //委託失敗
                    returnMessage = "失敗,履約價格錯誤";
                    break;
                case "9943":
                    //委託失敗
                    returnMessage = "失敗,結算會員代號錯誤";
                    break;
                case "9960":
                    //委託失敗
                    returnMessage = "失敗,保證金不足";
                    break;
                case "E260":
                    //委託失敗
                    returnMessage = "失敗,保證金不足";
                    break;
                case "E163":
                    //委託失敗
                    returnMessage = "失敗,交易時間已結束";
                    break;
                case "9961":
                    //委託失敗
                    returnMessage = "失敗,部位超過上限";
                    break;
                case "9962":
                    //委託失敗
                    returnMessage = "失敗,無此客戶";
                    break;
                case "9963":
                    //委託失敗
                    returnMessage = "失敗,暫停交易";
                    break;
                case "9964":
                    //委託失敗
                    returnMessage = "失敗,減量口數大於未成交口數";
                    break;
                case "9965":
                    //委託失敗
                    returnMessage = "失敗,交易日期錯誤";
                    break;
                case "9968":
                    //委託失敗
                    returnMessage = "失敗,平倉口數錯誤";
                    break;
                case "9969":
                    //委託失敗
                    returnMessage = "失敗,只能交易平倉單";
                    break;
                case "9970":
                    //委託失敗
                    returnMessage = "失敗,MiddleWare未連線9970";
                    break;
                case "9971":
                    //委託失敗
                    returnMessage = "失敗,委託逾時9971";
                    break;
                case "9972":
                    //委託失敗
                    returnMessage = "失敗,MiddleWare未連線9972";
                    break;
                case "9973":
                    //委託失敗
                    returnMessage = "失敗,失敗,無此商品合約";
                    break;
                case "9974":
                    returnMessage = "失敗,上游交易所連線中斷9974";
                    break;
                case "9975":
                    returnMessage = "失敗,強制退單";
                    break;
                case "9976":
                    //委託失敗
                    returnMessage = "失敗,尚未認證成功";
                    break;
                case "9977":
                    //委託失敗
                    returnMessage = "失敗,無商品下單權限";
                    break;
                case "9978":
                    //委託失敗
                    returnMessage = "失敗,組合類型錯誤";
                    break;
                // 99XX and 99xx are compared as literal strings, not as patterns. Because matching
                // is case-sensitive, both spellings are listed.
                case "99XX":
                    //委託失敗
                    returnMessage = "失敗,MidGateway PVC斷線";
                    break;
                case "99xx":
                    //委託失敗
                    returnMessage = "失敗,MidGateway PVC斷線";
                    break;
                case "9989":
                    //委託失敗
                    returnMessage = "失敗,錯誤超過次數";
                    break;
                case "9990":
                    //委託失敗
                    returnMessage = "失敗,網路下單關閉";
                    break;
                case "9991":
                    //委託失敗
                    returnMessage = "失敗,IP位置不允許";
                    break;
                case "W080":
                    //委託失敗
                    returnMessage = "失敗,PVC斷線";
                    break;
                case "A001":
                    //委託失敗
                    returnMessage = "失敗,開盤前四分鐘不可下單";
                    break;
                // Codes E001 to E114 return English text. E260 and E163 above return Chinese text.
                case "E001":
                    returnMessage = "Order absent";
                    break;
                case "E002":
                    returnMessage = "Order not acknowledged";
                    break;
                case "E003":
                    returnMessage = "Mnemonic code incorrect";
                    break;
                case "E004":
                    returnMessage = "Internal reference incorrect";
                    break;
                case "E005":
                    returnMessage = "Stock code (sicovam,ISIN,...) incorrect";
                    break;
                case "E006":
                    returnMessage = "Stock not authorised";
                    break;
                case "E007":
                    returnMessage = "Incorrect quantity";
                    break;
                case "E008":
                    returnMessage = "Incorrect price";
                    break;
                case "E009":
                    returnMessage = "Incorrect validity";
                    break;
                case "E010":
                    returnMessage = "Minimum quantity incorrect";
                    break;
                case "E011":
                    returnMessage = "Hidden quantity incorrect";
                    break;
                case "E012":
                    returnMessage = "Logical connection with Stock Exchange not established";
                    break;
                case "E013":
                    returnMessage = "Physical connection with Stock Exchange not established";
                    break;
                case "E014":
                    returnMessage = "Userid code error";
                    break;
                case "E015":
                    returnMessage = "Buy/Sell direction incorrect";
                    break;
                case "E016":
                    returnMessage = "Incorrect command type";
                    break;
                case "E017":
                    returnMessage = "Buy/Sell direction incorrect";
                    break;
                case "E018":
                    returnMessage = "Price type incorrect";
                    break;
                case "E019":
                    returnMessage = "Class of order incorrect";
                    break;
                case "E020":
                    returnMessage = "Request number unknown";
                    break;
                case "E021":
                    returnMessage = "Sequence number not identified";
                    break;
                case "E022":
                    returnMessage = "Incompatible status with command type";
                    break;
                case "E023":
                    returnMessage = "Problem sending to Stock Exchange";
                    break;
                case "E032":
                    returnMessage = "Operation not possible";
                    break;
                case "E040":
                    returnMessage = "Selector absent";
                    break;
                case "E050":
                    returnMessage = "Care order does not exist";
                    break;
                case "E060":
                    returnMessage = "Userid does not exist";
                    break;
                case "E061":
                    returnMessage = "Userid not authorised";
                    break;
                case "E062":
                    returnMessage = "Stock not known";
                    break;
                case "E063":
                    returnMessage = "Stock not authorised";
                    break;
                case "E064":
                    returnMessage = "Maximum capital per order exceeded";
                    break;
                case "E065":
                    returnMessage = "Incorrect price with respect to maximum upper limit";
                    break;
                case "E066":
                    returnMessage = "Incorrect price with respect to closing price";
                    break;
                case "E067":
                    returnMessage = "Market not authorised";
                    break;
                case "E068":
                    returnMessage = "Place of trading not authorised";
                    break;
                case "E069":
                    returnMessage = "Execution price type not authorised";
                    break;
                case "E070":
                    returnMessage = "Capital per day exceeded";
                    break;
                case "E071":
                    returnMessage = "Stock group not authorised";
                    break;
                case "E072":
                    returnMessage = "Capital per order exceeded for stock group";
                    break;
                case "E073":
                    returnMessage = "Incorrect price with respect to maximum upper limit";
                    break;
                case "E074":
                    returnMessage = "Incorrect price with respect to closing price";
                    break;
                case "E075":
                    returnMessage = "Order capital too high";
                    break;
                case "E076":
                    returnMessage = "Order flow too high";
                    break;
                case "E077":
                    returnMessage = "Order quantity for stock exceeded";
                    break;
                case "E078":
                    returnMessage = "Not possible to evaluate a price";
                    break;
                case "E099":
                    returnMessage = "Error. Not possible to decode message";
                    break;
                case "E101":
                    returnMessage = "List of messages in waiting status has reached a maximum";
                    break;
                case "E102":
                    returnMessage = "Data received determined by regulation of feed";
                    break;
                case "E103":
                    returnMessage = "Not possible to send order, problem on CV";
                    break;
                case "E104":
                    returnMessage = "Problem with allocation of list of events";
                    break;
                case "E105":
                    returnMessage = "Problem with assigning an event";
                    break;
                case "E106":
                    returnMessage = "Initialisation FI event table not completed";
                    break;
                case "E107":
                    returnMessage = "Data not resent following opening of session";
                    break;
                case "E108":
                    returnMessage = "Data in waiting status rejected due to stock suspension";
                    break;
                case "E109":
                    returnMessage = "Session not established: Not possible to send order";
                    break;
                case "E110":
                    returnMessage = "FI communication stopped";
                    break;
                case "E111":
                    returnMessage = "Restrained session";
                    break;
                case "E112":
                    returnMessage = "No available session";
                    break;
                case "E113":
                    returnMessage = "Invalid month field in GL application message";
                    break;
                case "E114":
                    returnMessage = "Problem reading configuration file";
                    break;
                // The default case returns the code appended to 失敗, so an unknown code 1234 yields
                // 失敗1234.
                default:
                    //委託失敗
                    returnMessage = "失敗" + Code;
                    break;
            }

            return returnMessage;
        }
        #endregion 
	}
	#endregion
}
