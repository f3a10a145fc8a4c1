/*
 * Identifies one traded contract (exchange, commodity, option side, year, month and strike) and
 * renders it as a text code or as fixed-layout request bytes. An empty exchange ID switches every
 * method to a commodity-only mode that works from the padded commodity ID alone. The constructor
 * pads the IDs to fixed widths and turns a two-digit year into a full year near today. A
 * near-month flag replaces the year and month with 0 and 99. A check letter starts at 'A', is
 * written into K-line requests, is matched by CheckCode and is advanced by IncKey.
 */
using System;
using System.IO; 

namespace TechLine
{
	/// <summary>
	/// 檔案結構
	/// </summary>
	[SerializableAttribute()]
	public class FutureKey
	{
		private bool m_bNearMonth;
		public bool NealMonth{get {return m_bNearMonth;}}

		private string m_strExchangeID;
		public string ExchangeID{get {return m_strExchangeID.Trim();}}

		private string m_strCommodityID;
		public string CommodityID{get {return m_strCommodityID.Trim();}}

		private char m_cOption;//N:期貨 P:Put C:Call
		public char Option{get {return m_cOption;}}

		private int m_iYear;
		public int Year{get {return m_iYear;}}

		private int m_iMonth;
		public int Month{get {return m_iMonth;}}

		private int m_iStrikePrice;
		public int StrikePrice{get {return m_iStrikePrice;}}

		/// <summary>
		/// Letter 'A' to 'Z' written at index 22 of the K-line request and compared by CheckCode.
		/// </summary>
		private byte m_byteKeyCheck;
		public byte Key{get { return m_byteKeyCheck; }}
		
		/// <summary>
		/// Sets only the near-month flag and the check byte, so the string and number fields keep
		/// their default values.
		/// </summary>
		public FutureKey( bool bNearMonth )
		{
			m_bNearMonth = bNearMonth;
			m_byteKeyCheck = (byte)'A';
		}

		public FutureKey() : this(false){}

		public FutureKey(string strExchangeID, string strCommodityID, char cOption, int iYear, int iMonth, int iStrikePrice, bool bNearMonth)
		{
			m_bNearMonth = bNearMonth;
			m_byteKeyCheck = (byte)'A';
			// An empty exchange ID marks a commodity-only key, and in that case the option letter
			// is not validated.
			if( strExchangeID == "" )
			{
				m_strExchangeID = "";
			
				m_strCommodityID = strCommodityID.PadRight(10,' ');
			}
			else
			{
				// Fixed widths of 5 and 10 let ExportRequestHead copy the IDs to offsets 0 and 5
				// of the header.
				m_strExchangeID = strExchangeID.PadRight(5,' ');
				m_strCommodityID = strCommodityID.PadRight(10,' ');
				if(cOption != 'C' && cOption != 'P' && cOption != 'N')
				{
					throw new Exception("選擇權Call/Put值錯誤，傳入值" + cOption);
				}
			}
			
			m_cOption = cOption;
			// Near-month keys store year 0 and month 99, which ExportCode writes as "_0_99_".
			if(bNearMonth)
			{
				m_iYear = 0;
				m_iMonth = 99;
			}
			else if(iMonth == 0) //證券選擇權
			{
				// Month stays at its default 0 here, so ExportCode takes its "_0000_0_" branch.
				m_iYear = 0;
			}
			else
			{
				m_iYear = iYear;
				// A year from 0 to 99 becomes that number added to the current decade, then moves
				// ten years so it falls within three years before to eight after today; e.g. with
				// the current year 2024, 5 gives 2025 and 0 gives 2020, which is below 2021 and
				// becomes 2030.
				if((m_iYear >= 0) && (m_iYear <= 99))
				{
					int year  = System.DateTime.Today.Year;
					m_iYear = 10 * (year / 10) +m_iYear;
					if(m_iYear > year + 8)
						m_iYear -= 10;
					if(m_iYear < year - 3)
						m_iYear += 10;
				}
				// Checked only for dated contracts, because the near-month and month-0 branches
				// skip it.
				if(iMonth > 12 || iMonth < 1)
					throw new Exception("月份值不合法，傳入值" + iMonth);
				m_iMonth = iMonth;

			}
			m_iStrikePrice = iStrikePrice;
		}
		
		/// <summary>
		/// Joins the trimmed fields with underscores and does not zero-pad the month; e.g. "X",
		/// "TX", 'N', 2025, 3, 0 gives "X_TX_N_2025_3_0".
		/// </summary>
		public string ExportCode()
		{
			if(this.m_strExchangeID == "")
			{
				return CommodityID;
			}
			if(m_bNearMonth) //連續月份
			{
				return m_strExchangeID.Trim() + "_" + m_strCommodityID.Trim() + "_" + m_cOption + "_0_99_" + m_iStrikePrice;
			}
			else if(m_iMonth == 0) //證券選擇權
			{
				return m_strExchangeID.Trim() + "_" + m_strCommodityID.Trim() + "_" + m_cOption + "_0000_0_" + m_iStrikePrice;
			}
			else
			{
				return m_strExchangeID.Trim() + "_" + m_strCommodityID.Trim() + "_" + m_cOption + "_" + m_iYear + "_" + m_iMonth + "_" + m_iStrikePrice;
			}
		}
		
		/// <summary>
		/// For keys with an exchange, always writes the near-month form whatever year and month are
		/// stored.
		/// </summary>
		public string ExportHistCode()
		{
			if(this.m_strExchangeID == "")
			{
				return CommodityID;
			} 
			return m_strExchangeID.Trim() + "_" + m_strCommodityID.Trim() + "_" + m_cOption + "_0_99_" + m_iStrikePrice; //只傳近月
		}

		/// <summary>
		/// Writes 22 bytes: exchange at 0 to 4, commodity at 5 to 14, option at 15, last year digit
		/// at 16, month at 17, and strike at 18 to 21 in BitConverter byte order; the buffer must
		/// hold at least 22 bytes.
		/// </summary>
		private void ExportRequestHead( byte[] RequestHead )
		{
			int i ;
			if(this.m_strExchangeID == "")
			{
				for(i = 0 ; i < 5 ; i ++)
					RequestHead[i] = (byte)' ';
				byte[] ba = new byte[m_strCommodityID.Length];
				System.Text.Encoding.Default.GetBytes(m_strCommodityID, 0, m_strCommodityID.Length, ba, 0);
				Array.Copy(ba, 0, RequestHead, 5, ba.Length);
				return;
			}
			byte[] ba1 = new byte[m_strExchangeID.Length];
			System.Text.Encoding.Default.GetBytes(m_strExchangeID, 0, m_strExchangeID.Length, ba1, 0);
			Array.Copy(ba1, 0, RequestHead, 0, ba1.Length);
			byte[] ba2 = new byte[m_strCommodityID.Length];
			System.Text.Encoding.Default.GetBytes(m_strCommodityID, 0, m_strCommodityID.Length, ba2, 0);
			Array.Copy(ba2, 0, RequestHead, 5, ba2.Length);
			RequestHead[15] = (byte)m_cOption;
			// Only the last digit is sent, e.g. 2025 becomes 5.
			RequestHead[16] = (byte)(this.m_iYear % 10);
			RequestHead[17] = (byte)m_iMonth;
			byte[] ba3 = System.BitConverter.GetBytes(m_iStrikePrice);
			Array.Copy(ba3, 0, RequestHead, 18, 4);
		}


		/// <summary>
		/// Commodity-only keys produce 6 bytes holding the first 6 characters of the padded
		/// commodity ID, and other keys produce the 22-byte header.
		/// </summary>
		public byte[] ExportRequestList()
		{
			byte[] list;
			if(this.m_strExchangeID == "")
			{
				list = new byte[6] ;
				System.Text.Encoding.Default.GetBytes(m_strCommodityID, 0, list.Length, list, 0);
			}
			else
			{
				list = new byte[22] ;
				this.ExportRequestHead(list);
			}
			return list;
		}

		/// <summary>
		/// The 22-byte header followed by the current check letter.
		/// </summary>
		public byte[] ExportRequestKLine()
		{
			byte[] klineKey = new byte[23] ;
			this.ExportRequestHead(klineKey);
			klineKey[22] = m_byteKeyCheck;
			return klineKey;
		}

		/// <summary>
		/// Commodity-only mode skips 2 bytes and compares the next 6, trimmed, with the commodity
		/// ID. Otherwise data[1..22] must equal a freshly built header, so the first byte and the
		/// check letter are not compared.
		/// </summary>
		public bool CheckFutureStruct( byte[] data )
		{
			if(m_strExchangeID == "")
			{
				System.IO.BinaryReader reader = new BinaryReader( new MemoryStream(data) );
				reader.ReadBytes(2);
				string str = "" ;
				char[] temp = new char[7] ; 
				for(int i = 0 ; i < 6 ; i ++ )
				{
					temp[i] = (char)reader.ReadByte();
					str += temp[i];
				}
				if(str.Trim() == m_strCommodityID.Trim())
					return true;
				return false;
			}
			if( data.Length < 23 )
				return false;
			byte[] ba = new byte[22] as byte[];
			ExportRequestHead(ba);
			for(int j = 0 ; j < ba.Length ; j++ )
			{
				if(data[j+1] != ba[j])
					return false;
			}
			return true;
		}

		public  bool CheckCode(byte byteKey)
		{
			return (byteKey == m_byteKeyCheck);
		}

		/// <summary>
		/// Stores the given key and advances it one letter, wrapping 'Z' or higher to 'A'; e.g. 'C'
		/// gives 'D' and 'Z' gives 'A'.
		/// </summary>
		public byte IncKey(byte key)
		{
			m_byteKeyCheck = key;
			if( m_byteKeyCheck >= ((byte)'Z') )
				m_byteKeyCheck = ((byte)'A');
			else
				m_byteKeyCheck ++;
			return m_byteKeyCheck;
		}
		
		/// <summary>
		/// Compares every identifying field with padding intact, but not the check letter; a null
		/// argument throws.
		/// </summary>
		public bool Equal(FutureKey pFKey)
		{
			if(	pFKey.m_bNearMonth == m_bNearMonth	&&
				pFKey.m_strExchangeID == m_strExchangeID	&&
				pFKey.m_strCommodityID == m_strCommodityID	&&
				pFKey.m_cOption == m_cOption	&&
				pFKey.m_iYear == m_iYear	&&
				pFKey.m_iMonth == m_iMonth	&&
				pFKey.m_iStrikePrice == m_iStrikePrice		)
				return true;
			return false;
			
		}
		    
	}


}
