/*
 * Static helpers turn text into numbers, integer arrays, token arrays and colors, and turn numbers
 * back into display text: hundredths as decimals, two-digit time parts, and prices as fixed
 * decimals or as whole'numerator fractions chosen by a denominator code. MinJumpPrice and
 * FloatSeatToString use the same codes, so a code's tick size matches the fraction it prints. The
 * stream readers take two or four bytes from a BinaryReader, reverse them and decode them with the
 * first byte as the most significant. A menu item class carries a chart type, and a small data
 * class adds three floats to TDateTime.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;
namespace TechLine
{
	internal class UserDefine
	{
		internal const  string Fianl_ServerIP   = "203.0.113.12";

		/// <summary>
		/// Mutable static settings shared by the whole process; a change made by any caller is seen
		/// by every other caller.
		/// </summary>
		public static int Language = 0;
		public static int LeftInfoSpace = 14;
		public static int RightInfoSpace = 24;

		public static bool bStockFileZipped = false;

		public static bool bVolumnMaxWithAvgInfo = true;

		#region 字串轉成整數型
		/// <summary>
		/// 字串轉成整數型
		/// </summary>
		/// <param name="str"></param>
		/// <param name="defValue"></param>
		/// <returns></returns>
		public static int StringToInt(string str, int defValue)
		{
			return StringToInt(str, 10, defValue);
		}

		/// <summary>
		/// 字串轉成整數型，依據radix的基數來做轉換
		/// </summary>
		/// <param name="str"></param>
		/// <param name="radix"></param>
		/// <param name="defValue"></param>
		/// <returns></returns>
		public static int StringToInt(string str, int radix, int defValue)
		{
			// Null or empty text returns defValue at once. Only a FormatException is caught, so an
			// overflowing value, or a radix other than 2, 8, 10 or 16, throws to the caller.
			if(str == null || str.Length == 0)
				return defValue;
		
			try
			{
				return Convert.ToInt32(str, radix);
			}
			catch(FormatException e)
			{
				Console.WriteLine(TechLineControl.DebugHead + "NumberFormatException" + e + ",Str=" + str);
			}
			return defValue;
		}
		#endregion

		#region 將Split一個字串成Number，放在nDest的數據裡
		/// <summary>
		/// 將Split一個字串成Number，放在nDest的數據裡
		/// </summary>
		/// <param name="szSource"></param>
		/// <param name="nDest"></param>
		/// <returns></returns>
		public static int SplitStringNumberToIntArray(string szSource, int[] nDest)
		{
			int index = 0;
			int comma = 0;
			int count = 0;
			int val   = 0;
			if(nDest == null)
				return 0;

			// A null source zeroes the whole array and returns its length rather than 0.
			if(szSource == null)
			{
				for(count=0;count < nDest.Length; count++)
					nDest[count] = 0;
				return count;
			}

			szSource = szSource.Trim();

			while(index < szSource.Length && count < nDest.Length)
			{
				// A field ends at the nearest ',', ';' or ' ' after index, or at the end of the
				// text, and an empty or non-numeric field stores 0. For "1, 2;3" the comma and the
				// space after it each end a field, so nDest becomes {1,0,2,3} and 4 is returned.
				comma = szSource.IndexOf(",", index);

				// ',' 及 ';'當中只取前者
				if(comma == -1 || (szSource.IndexOf(";", index) != -1 && comma > szSource.IndexOf(";", index)))
					comma = szSource.IndexOf(";", index);

				// ' '為最小分隔
				if(comma == -1 || (szSource.IndexOf(" ", index) != -1 && comma > szSource.IndexOf(" ", index)))
					comma = szSource.IndexOf(" ", index);

				
				if(comma == -1)
					comma = szSource.Length;

				val = StringToInt(szSource.Substring(index, comma - index).Trim(), 0);
				nDest[count] = val;

				count ++;
				index = (comma + 1);
			}
			// Slots after the last parsed field are zeroed so no stale values remain. The return
			// value counts only parsed fields, and once nDest is full any remaining text is
			// ignored.
			for(int i=count; i < nDest.Length; i++)
			{
				nDest[i] = 0;
			}
			return count;
		}
		#endregion

		#region 將字串轉成顏色陣列
		/// <summary>
		/// 將字串轉成顏色陣列
		/// </summary>
		/// <param name="paramValue"></param>
		/// <returns></returns>
		public static Color StringToColor(string paramValue)
		{
			return StringToColor(paramValue, Color.White);
		}

		/// <summary>
		/// 將字串轉成顏色陣列
		/// </summary>
		/// <param name="paramValue"></param>
		/// <param name="defvalue"></param>
		/// <returns></returns>
		public static Color StringToColor(string paramValue, Color defvalue)
		{
			if(paramValue == null || paramValue.Length < 6)
			{
				return defvalue;
			}

			// The first six characters are read as RRGGBB hex pairs and anything after them is
			// ignored. A pair that is not hex becomes 0, so "FF8000" gives (255,128,0) and
			// "FFzz00" gives (255,0,0).
			int nRed   = UserDefine.StringToInt(paramValue.Substring(0,2), 16, 0);
			int nGreen = UserDefine.StringToInt(paramValue.Substring(2,2), 16, 0);
			int nBlue  = UserDefine.StringToInt(paramValue.Substring(4,2), 16, 0);
			return Color.FromArgb(nRed, nGreen, nBlue);
		}

		/// <summary>
		/// 將開始Color到結束Color按百分比作分隔計算
		/// </summary>
		/// <param name="cStart"></param>
		/// <param name="cEnd"></param>
		/// <param name="ps"></param>
		/// <returns></returns>
		public static Color ColorPercent(Color cStart, Color cEnd, float ps)
		{
				// Linear blend per channel, e.g. ps 0.25 from red 0 to red 200 gives 50. A ps
				// outside 0..1 can push a channel outside 0..255, and Color.FromArgb throws for
				// such a value.
				int red   = (int)(cStart.R * (1-ps) + cEnd.R*ps) ;
				int green = (int)(cStart.G * (1-ps) + cEnd.G*ps) ;
				int blue  = (int)(cStart.B * (1-ps) + cEnd.B*ps) ;
				return Color.FromArgb(red, green, blue);
		}
		#endregion

		#region 字串分析
		/// <summary>
		/// 字串分析
		/// </summary>
		/// <param name="szSource"></param>
		/// <param name="szDest"></param>
		/// <param name="maxLen"></param>
		/// <returns></returns>
		public static int SplitData_String(string szSource, string[] szDest, int maxLen)
		{
			char c;
			int strIndex = 0;
			int refance  = 0;
			int index;

			// A token ends at ' ', ',' or ';', and two separators in a row store null. When a slot
			// remains, the text after the last separator fills it, so "12,,5" with maxLen 4 gives
			// {"12", null, "5", null} and returns 3. A trailing separator leaves an empty string
			// in that slot, not null. szSource must not be null, and szDest needs at least maxLen
			// slots.
			for(index=0; index < szSource.Length; index ++)
			{
				if(refance >= maxLen)
					break;

				c = szSource[index];
				if(c == ' ' || c == ',' || c == ';')
				{
					if(strIndex == index)
						szDest[refance] = null;
					else
						szDest[refance] = szSource.Substring(strIndex, index - strIndex);
					strIndex = index + 1;
					refance ++;
				}
			}
			if(refance < maxLen)
			{
				szDest[refance] = szSource.Substring(strIndex, index - strIndex);
				refance ++ ;
			}

			for(index=refance; index < maxLen; index++)
			{
				szDest[index] = null;
			}
			return refance;
		}
		#endregion

		#region 計算數值並且表現為小數點
		/// <summary>
		/// 計算數值並且表現為小數點
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string FixPointToString(int value)
		{
			string sRet = "";
			// value counts hundredths: 1234 gives "12.34", 5 gives "0.05", -7 gives "-0.07" and
			// 100 gives "1.00". Only zero prints with one decimal. Math.Abs throws for
			// int.MinValue.
			if(value == 0)
				sRet = "0.0";
			else
			{
				if(value < 0)
					sRet = "-";
				value = Math.Abs(value);
				string sLow = ((value % 100 < 10) ? ".0" : ".");
				sRet += Convert.ToString(value/100) + sLow + Convert.ToString(value%100);
			}
			return sRet;
		}

		/// <summary>
		/// 數值，四捨五入到小數點
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string FloatToString(float value)
		{
			// The 0.001 nudge away from zero absorbs float error, such as 1.23f*100 landing just
			// under 123. The cast then truncates, so 1.237 still gives "1.23".
			if(value < 0)
				return FixPointToString(((int)((value - 0.001f) * 100)));
			return FixPointToString(((int)((value + 0.001f) * 100)));
		}
		#endregion

		#region 時間數值轉成 時間顯示字串
		/// <summary>
		/// 時間數值轉成 時間顯示字串
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string IntToTimeMode(int value)
		{
			string sRet ="";
			// Pads 0 to 9 to two digits for clock display; 10 and above are printed unchanged.
			if(value < 10)
				sRet = "0" + value.ToString();
			else
				sRet = value.ToString();
			return sRet;
		}
		#endregion

		#region 價位單位轉成價格
		/// <summary>
		/// 價位單位轉成價格
		/// </summary>
		/// <param name="bDenominator"></param>
		/// <returns></returns>
		public static float MinJumpPrice(int bDenominator)
		{
			// Unlisted codes give ten to the power of minus the code, so 2 gives 0.01 and 0 gives
			// 1. Codes 10 to 35 are fractional ticks equal to the step FloatSeatToString prints
			// for that code. For example, 10 is 1/8, 21 is half of 1/32, and 22 and 23 are a
			// quarter of 1/32.
			float dRet = (float)Math.Pow(10, -bDenominator);

			switch(bDenominator)
			{
				case 10:dRet = 0.125f;break;
				case 15:dRet = 0.0625f;break;
				case 20:dRet = 0.03125f;break;
				case 21:dRet = 0.015625f;break;
				case 22:dRet = 0.0078125f;break;
				case 23:dRet = 0.0078125f;break;
				case 25:dRet = 0.015625f;break;
				case 26:dRet = 0.0078125f;break;
				case 30:dRet = 0.0078125f;break;
				case 35:dRet = 0.00390625f;break;

				case 99:dRet = 1.000f;break;
			}
			
			return dRet;
		}
		#endregion

		#region 價格轉成價格字串.. 依據bDenominator來轉換成相對的價格
		/// <summary>
		/// 價格轉成價格字串.. 依據bDenominator來轉換成相對的價格
		/// </summary>
		/// <param name="dFloat"></param>
		/// <param name="bDenominator"></param>
		/// <returns></returns>
		public static string FloatSeatToString(float dFloat, int bDenominator)
		{
			string strRet = "0.0";
			strRet = dFloat.ToString();
			switch(bDenominator)
			{
				// Each listed code passes its denominator and sub-division count to MakeNumerator.
				case 10:
					strRet = MakeNumerator(8,0,dFloat);
					break;
				case 15:
					strRet = MakeNumerator(16,0,dFloat);
					break;
				case 20:
					strRet = MakeNumerator(32, 0, dFloat);
					break;
				case 21:
					strRet = MakeNumerator(32, 2, dFloat);;
					break;
				case 22:
				case 23:
					strRet = MakeNumerator(32, 4, dFloat);;
					break;
				case 25:
					strRet = MakeNumerator(64,0,dFloat);
					break;
				case 26:
					strRet = MakeNumerator(64,2,dFloat);
					break;
				case 30:
					strRet = MakeNumerator(128,0,dFloat);
					break;
				case 35:
					strRet = MakeNumerator(256, 0, dFloat);
					break;

				default:
					// Any other code outside 0..9, including 99, prints four decimals. Half a unit
					// of the last digit is added to the absolute value before digits are peeled
					// off one by one. So 3.14159 with code 2 becomes 3.14659 and prints "3.14",
					// and -2.46 with code 1 prints "-2.5".
					if(bDenominator < 0 || bDenominator > 9) 
						bDenominator = 4; 
					if(bDenominator > 0)
					{
						string strSign = (dFloat < 0) ? "-" : "";
						dFloat = Math.Abs(dFloat);
						dFloat = (float)(dFloat + Math.Pow(10, -bDenominator) * 0.5);
						strRet = strSign + (int)dFloat;
						dFloat -= (int)dFloat;
						
						strRet = strRet + ".";	
						for(int c = 0; c<bDenominator; c++)
						{
							dFloat *=10;
							strRet = strRet + (int)dFloat;
							dFloat -= (int)dFloat;
						}
					}
					else
						strRet = "" + (long)(dFloat + 0.1);
					break;
			}

			return strRet;
		}

		/// <summary>
		/// 建立+制定 作講解的字串
		/// </summary>
		/// <param name="nDenominator"></param>
		/// <param name="nMoreDenom"></param>
		/// <param name="dFloat"></param>
		/// <returns></returns>
		public static string MakeNumerator(int nDenominator, int nMoreDenom, double dFloat)
		{
			// Prints whole'numerator, where numerator is the remainder in units of 1/nDenominator
			// rounded to nearest, and may be followed by a sub-tick in nMoreDenom parts. Bad
			// arguments return an error text instead of throwing.
			int      iInt    = (int)dFloat;
			double  remain  = dFloat - (double)iInt;
			int    nMoreVal = 0;

			if(nDenominator <= 0)
				return "Error: 分母 <= 0";

			if(nMoreDenom > 100)
				return "Error: 次分母 > 100";

			if(nMoreDenom > 0)
			{
				// The sub-tick is taken in hundredths of one 1/nDenominator unit and snapped to a
				// multiple of 100/nMoreDenom. For 101.515625 with (32, 2) the remainder is 16.5
				// units, so nMoreVal is 50, remain drops back to exactly 16/32, and the result is
				// "101'16.5".
				nMoreVal = (int)(remain * nDenominator * 100 + 0.01) % 100;

				int nCompN = 100 / nMoreDenom;

				nMoreVal = (int)(nMoreVal * 1.0/nCompN + 0.5) * nCompN ;
				// A sub-tick that rounds up to a whole unit wraps to 0 and is not subtracted, so
				// the rounding of rem below carries it instead.
				if(nMoreVal >= 100) nMoreVal = 0;
				remain -= (nMoreVal/100.0/(double)nDenominator);
			}

			int rem = (int)(remain * nDenominator +0.5);
			// Rounding up to a full denominator carries into the whole part: 2.99 with 8 gives rem
			// 8, which prints as "3'0".
			if(rem >= nDenominator)
			{
				rem = 0;
				iInt ++;
			}

			// nCnt sets the zero-padded width of the numerator: one digit for 8, two for 16, 32
			// and 64, and three for 128 and 256. So 5/32 prints as "05".
			int nCnt = 1;
			int tmpVal = nDenominator;
			while(tmpVal > 10)
			{
				nCnt *= 10;
				tmpVal /= 10;
			}
			string strRet = iInt + "'";

			while(nCnt > 0)
			{
				strRet = strRet + rem/nCnt ;
				rem -= (rem/nCnt * nCnt);
				nCnt /= 10;
			}

			if(nMoreDenom > 0)
			{
				string strMore = "" + nMoreVal;
				// With two parts, sub-tick 0 or 50 prints as "0" or "5". With four parts, 0, 25,
				// 50 or 75 prints as two digits, and a lone 0 becomes "00".
				if(nMoreDenom == 2)
				{
					nMoreVal = (nMoreVal) / 10 % 10;
					strMore = ""+ nMoreVal;
				}
				else if(nMoreDenom == 4)
				{
					nMoreVal = (nMoreVal) % 100;
					strMore = ""+ nMoreVal;
					if(strMore.Length == 1)
						strMore = strMore + "0";
				}
				strRet = strRet + "." + strMore;
			}
			return strRet;
		}
		#endregion

		#region 變換byte高低訂
		/// <summary>
		/// Reverses a 2- or 4-byte array in place and returns the same array, and other lengths
		/// throw. On a little-endian machine BitConverter then treats the stream's first byte as
		/// the most significant, so bytes 01 02 give short 258.
		/// </summary>
		private static byte[] ChangeHighLowByte(byte[] data)
		{
			if(data.Length == 2)
			{
				byte tmp = data[0];
				data[0] = data[1];
				data[1] = tmp;
			}
			else if(data.Length == 4)
			{
				byte tmp = data[0];
				data[0] = data[3];
				data[3] = tmp;

				tmp = data[1];
				data[1] = data[2];
				data[2] = tmp;
			}
			else
				throw new Exception("不支援長度為" + data.Length + "的轉換");
			return data;
		}
		#endregion
		/// <summary>
		/// 從OPEN的網路檔，FILE的流裡面讀出 一個SHORT (2 BYTES)
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static short GetShortFromStream(BinaryReader input)
		{
			// ReadBytes returns fewer bytes only at the end of the stream. Getting none raises
			// EndOfStreamException and a partial read raises a plain Exception; in both cases the
			// bytes read are already consumed.
			byte[] temp = input.ReadBytes(2);
			if(temp.Length == 0)
				throw new EndOfStreamException("已到資料的尾端");
			else if(temp.Length != 2)
				throw new Exception("讀出長度為" + temp.Length + "，不為指定的2");
			return BitConverter.ToInt16(ChangeHighLowByte(temp), 0);
		}

		/// <summary>
		/// 從OPEN的網路檔，FILE的流裡面讀出 一個CHAR (2 Byte)
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static char GetCharFromStream(BinaryReader input)
		{
			// Same checks as GetShortFromStream; the two reversed bytes are decoded as one UTF-16
			// code unit.
			byte[] temp = input.ReadBytes(2);
			if(temp.Length == 0)
				throw new EndOfStreamException("已到資料的尾端");
			else if(temp.Length != 2)
				throw new Exception("讀出長度為" + temp.Length + "，不為指定的2");

			return BitConverter.ToChar(ChangeHighLowByte(temp), 0);
		}

		/// <summary>
		/// 從OPEN的網路檔，FILE的流裡面讀出 一個Float (4 Bytes 32Bit)
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static float GetFloatFromStream(BinaryReader input)
		{
			// The four reversed bytes are decoded as an IEEE single-precision float.
			byte[] temp = input.ReadBytes(4);
			if(temp.Length == 0)
				throw new EndOfStreamException("已到資料的尾端");
			else if(temp.Length != 4)
				throw new Exception("讀出長度為" + temp.Length + "，不為指定的4");

			return BitConverter.ToSingle(ChangeHighLowByte(temp), 0);
		}

		/// <summary>
		/// 從OPEN的網路檔，FILE的流裡面讀出 一個 Int (4 bytes 32Bit)
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static int GetIntFromStream(BinaryReader input)
		{
			byte[] temp = input.ReadBytes(4);
			if(temp.Length == 0)
				throw new EndOfStreamException("已到資料的尾端");
			else if(temp.Length != 4)
				throw new Exception("讀出長度為" + temp.Length + "，不為指定的4");
			return BitConverter.ToInt32(ChangeHighLowByte(temp), 0);
		}

		public static string PrintByteArray(byte[] array)
		{
			StringBuilder szRet = new StringBuilder(); 
			for(int i=0; i < array.Length; i ++)
			{
				// Printable ASCII 32 to 126 appears as characters and any other byte as its
				// decimal value in brackets, so {65, 10} prints "A[10]".
				if(array[i] < 32 || array[i] >= 127)
					szRet.Append("[").Append(array[i]).Append("]");
				else
					szRet.Append((char) array[i]);
			}
			return szRet.ToString();
		}
	}

	/// <summary>
	/// 切換技術線圖種類用的選單項目
	/// "技術線圖選單清單"
	/// </summary>
	internal class TechSwitchMenuItem : System.Windows.Forms.MenuItem 
	{
		private TechTypes m_Type;
		public TechTypes Type
		{
			get
			{
				return m_Type;
			}
		}
		/// <summary>
		/// The caption comes from SonWindow.GetTechTypeName for the type. The type is kept so
		/// whoever receives the item can read it back through Type.
		/// </summary>
		public TechSwitchMenuItem(TechTypes type) : base(SonWindow.GetTechTypeName(type))
		{
			m_Type = type;
		}
	}

	public class SpeStruct : TDateTime
	{
		public float div;
		public float pri;
		public float amt;
	}
}
