/*
 * Converts futures prices between numbers and display text in which the fraction may be written as
 * ticks of a power-of-two denominator, as in 2000'1. A denominator code chooses the format. Codes
 * 10, 15, 20, 25, 30 and 35 stand for eighths up to 256ths, and 21, 22 and 26 add a sub-tick
 * suffix. Any other code is a count of plain decimal places. The formatting overloads turn the
 * value into a positive number by scaling with 10^bFixPoint and removing the sign, then pass the
 * fraction to MakeNumerator for tick output or to their own digit loop for decimals. The parsing
 * methods go the other way and return 0 instead of throwing on text they cannot read.
 */
using System;

namespace Jalnotec.Messages
{
	/// <summary>
	/// 顯示資料
	/// </summary>
	public class Display
	{
		public Display()
		{
		}

        /// <summary>
        /// Parses text such as "2000'1" by taking the part after the apostrophe as a tick count and
        /// multiplying it by the base denominator for the code. The product is then appended as
        /// decimal digits: with Denominator 10 the tick 1 becomes 8 and the method parses "2000.8".
        /// Text without an apostrophe is parsed as a plain float. Null or empty text, and any parse
        /// failure, give 0. Codes outside the switch leave the tick count as written.
        /// </summary>
        public static float FixStringToFloat(string FixValue, int Denominator)
        {
            if (FixValue == null || FixValue == "")
                return 0;

            // Only the first two tokens are used, so anything after a second apostrophe is
            // ignored.
            String[] token = FixValue.Split(char.Parse("'"));

            try
            {
                if (token.Length < 2)
                {
                    return float.Parse(FixValue);
                }

                float nFixValue = float.Parse(token[0]);
                
                int nValueToken = int.Parse(token[1]);
                switch (Denominator)
                {
                    case 10:
                        nValueToken *= 8;
                        break;

                    case 15:
                        nValueToken *= 16;
                        break;

                    case 20:
                        nValueToken *= 32;
                        break;

                    case 25:
                        nValueToken *= 64;
                        break;

                    case 30:
                        nValueToken *= 128;
                        break;

                    case 35:
                        nValueToken *= 256;
                        break;
                }

                return float.Parse(nFixValue.ToString() + "." + nValueToken.ToString());
            }
            catch (Exception)
            {
            }

            return 0;
        }
         /// <summary>
        /// 取得次分母
        /// </summary>
        /// <param name="m_iDenominator"></param>
        /// <returns></returns>
        public static int GetBaseDenominator(int m_iDenominator)
        {
           
            // Maps a denominator code to the number of ticks in one whole unit: 10→8, 15→16,
            // 20/21/22→32, 25/26→64, 30→128 and 35→256. Any other code gives 0, which
            // FixStringToFloat_Flash10 treats as plain decimal text.
            switch (m_iDenominator)
            {
                case 10:
                    m_iDenominator = 8;
                    break;

                case 15:
                    m_iDenominator = 16;
                    break;

                case 20:
                    m_iDenominator = 32;
                    break;

                case 21:
                    m_iDenominator = 32;
                    break;

                case 22:
                    m_iDenominator = 32;
                    break;

                case 25:
                    m_iDenominator = 64;
                    break;
                case 26:
                    m_iDenominator = 64;
                    break;

                case 30:
                    m_iDenominator = 128;
                    break;

                case 35:
                    m_iDenominator = 256;
                    break;
                default:
                    m_iDenominator = 0;
                    break;
            }
            return m_iDenominator;
        }
        /// <summary>
        /// 將字串內容2000'1轉換為2000.03125
        /// </summary>
        /// <param name="sFixValue">價格</param>
        /// <param name="iDenominator">分母</param>
        /// <returns></returns>
       
        public static double FixStringToFloat_Flash10(string sFixValue, Int32 iDenominator)
        {
            double m_fValue = 0;
            double m_dValue = 0;
            double m_dValueToken = 0;
            bool isStringToken = false;
            try
            {
                iDenominator = GetBaseDenominator(iDenominator);
                if ((iDenominator > 0))
                {
                    String[] arrToken = sFixValue.Split('\'');
                    if ((arrToken.Length == 2) && (arrToken[0] != "") && (arrToken[1] != ""))
                    {
                        isStringToken = true;
                        m_dValue = Convert.ToDouble(arrToken[0]);
                        m_dValueToken = Convert.ToDouble(arrToken[1]);
                        m_dValueToken = m_dValueToken / iDenominator;
                        m_fValue = m_dValue + m_dValueToken;
                    }
                }
                if (isStringToken == false)
                {
                    m_fValue = Convert.ToDouble(sFixValue);
                }
            }
            catch (Exception exc)
            {
            }
            return m_fValue;

        }
         
        /// <summary>
        /// Formats a price held as an integer scaled by 10^bFixPoint; for example, 10050 with
        /// bFixPoint 2 means 100.50. Zero returns "0" at once. A negative value is formatted by its
        /// magnitude, and "-" is added at the end. int.MinValue makes Math.Abs throw
        /// OverflowException.
        /// </summary>
        public static string FixPointToString(int nFixValue, int bFixPoint,
				int bDenominator)
		{
			if (nFixValue == 0)
				return "0";

			bool bMinusValue = false;
			if (nFixValue < 0)
			{
				bMinusValue = true;
				nFixValue = Math.Abs(nFixValue);
			}
			string sRet = "0.0";
			double dValue = nFixValue;
			dValue /= Math.Pow(10, bFixPoint);

			// A zero or negative bFixPoint scales the integer up instead of down: 123 with
			// bFixPoint -2 prints "12300". In this case the denominator code is ignored.
			if (bFixPoint <= 0)
			{
                sRet = ((int)(nFixValue *
                    ((int)(Math.Pow(10, -bFixPoint))))).ToString();
			}
			else
			{
				// Tick codes choose the ticks per unit and the sub-tick count: 21 is 32nds with
				// halves, 22 is 32nds with quarters, and 26 is 64ths with halves.
				switch (bDenominator)
				{
					case 10:
						sRet = MakeNumerator(8 , 0 , dValue);
						break;
					case 15:
						sRet = MakeNumerator(16 , 0 , dValue);
						break;
					case 20:
 						sRet = MakeNumerator(32 , 0 , dValue);
						break;
					case 21:
 						sRet = MakeNumerator(32 , 2 , dValue);
						break;
					case 22:
 						sRet = MakeNumerator(32 , 4 , dValue);
						break;
					case 25:
 						sRet = MakeNumerator(64 , 0 , dValue);
						break;
					case 26:
 						sRet = MakeNumerator(64 , 2, dValue);
						break;
					case 30:
 						sRet = MakeNumerator(128 , 0 , dValue);
						break;
					case 35:
 						sRet = MakeNumerator(256 , 0 , dValue);
						break;
					default:
						// Any other code is read as a number of decimal places, and codes outside
						// 0..9 are forced to 4.
						if (bDenominator < 0 || bDenominator > 9 )
							bDenominator = 4;
				
						// Adding half a unit of the last place before truncating lets the whole
						// part carry. With 4 places, 1.99996 becomes 2.00001, which prints "2",
						// and the digit loop then gives 10000 % 10000 = 0, so the result is
						// "2.0000".
						if (bDenominator > 0)
							sRet = ((int)(dValue + 5.0 / Math.Pow( 10, bDenominator + 1))).ToString();
						else
							sRet = ((int)(dValue + 0.5)).ToString();
						if (bDenominator > 0)
						{
							dValue -= (int)dValue;
							sRet += ".";

							// nTemp starts as the place value of the first digit, 10^(d-1). The
							// modulo drops a whole unit that rounding carried into nValue. The
							// loop always emits exactly d digits with leading zeros, so 0.05 with
							// 4 places gives nValue 500 and prints ".0500".
							int nValue = (int)(dValue * Math.Pow(10, bDenominator) + 0.5);
							int nTemp = (int)(Math.Pow(10 , bDenominator - 1) + 0.5);

							nValue %= (nTemp * 10);

							for (int i = 0 ; i < bDenominator ; i++)
							{
								sRet += (nValue/nTemp).ToString();
								nValue -= nValue/nTemp * nTemp;
								nTemp /= 10;
							}
						}
						break;
				}
			}
			if (bMinusValue)
				sRet = "-" + sRet;

			return sRet;
		}
        /// <summary>
        /// Scales a double price to the integer form the int overload expects and formats it. Zero
        /// therefore prints "0" here, not the "--" of the float overload.
        /// </summary>
        public static string FixPointToStringPrice(double FixValue, int bFixPoint,
        int bDenominator)
        {
            // Moving 0.1 away from zero before truncating makes up for binary rounding, so a value like 99.95
            // times 100 does not end up as 9994.
            int nFixValue = (int)(((double)FixValue * Math.Pow(10, bFixPoint)) + (FixValue < 0 ? -0.1 : 0.1));

            String sRet_Price = Display.FixPointToString(nFixValue, bFixPoint, bDenominator);
            if (sRet_Price == "--")
            {
                sRet_Price = "0";      
            }
            return sRet_Price;
        }
		/// <param name="FixValue">就是直接傳過來的value</param>
		/// <param name="bFixPoint">就當成小數點第幾位</param>
		/// <param name="bDenominator">分母</param>
		/// <returns></returns>
		public static string FixPointToString(float FixValue, int bFixPoint,
				int bDenominator)
		{			
			// Works like the int overload but takes an unscaled float. Zero returns "--", and
			// bFixPoint and bDenominator both 0 return the float's own ToString. Any exception
			// during formatting returns "ERROR".
			if (FixValue == 0.0)
                return "--";
            if (bFixPoint == 0 && bDenominator == 0)
                return FixValue.ToString();            
			int nFixValue =(int) (FixValue * Math.Pow(10, bFixPoint) + (FixValue < 0 ? -0.1 : 0.1));
			

			bool bMinusValue = false;
			if (nFixValue < 0)
			{
				bMinusValue = true;
				nFixValue = Math.Abs(nFixValue);
			}
			string sRet = "0.0";
			double dValue = nFixValue;
			dValue /= Math.Pow(10, bFixPoint);
            try
            {
                if (bFixPoint <= 0)
                {
                    sRet = ((int)(nFixValue *
                        ((int)(Math.Pow(10, -bFixPoint))))).ToString();
                }
                else
                {
                    switch (bDenominator)
                    {
                        case 10:
                            sRet = MakeNumerator(8, 0, dValue);
                            break;
                        case 15:
                            sRet = MakeNumerator(16, 0, dValue);
                            break;
                        case 20:
                            sRet = MakeNumerator(32, 0, dValue);
                            break;
                        case 21:
                            sRet = MakeNumerator(32, 2, dValue);
                            break;
                        case 22:
                            sRet = MakeNumerator(32, 4, dValue);
                            break;
                        case 25:
                            sRet = MakeNumerator(64, 0, dValue);
                            break;
                        case 26:
                            sRet = MakeNumerator(64, 2, dValue);
                            break;
                        case 30:
                            sRet = MakeNumerator(128, 0, dValue);
                            break;
                        case 35:
                            sRet = MakeNumerator(256, 0, dValue);
                            break;
                        default:
                            if (bDenominator < 0 || bDenominator > 9)
                                bDenominator = 4;

                            // With zero places this adds 5/10 = 0.5, so it rounds the same way as
                            // the int overload's separate 0.5 branch.
                            sRet =
                                ((int)(dValue +5.0/ Math.Pow(10, bDenominator + 1))).ToString();

                            if (bDenominator > 0)
                            {
                                dValue -= (int)dValue;
                                sRet += ".";

                                int nValue = (int)(dValue * Math.Pow(10, bDenominator) + 0.5);
                                int nTemp = (int)(Math.Pow(10, bDenominator - 1) + 0.5);

                                nValue %= (nTemp * 10);

                                for (int i = 0; i < bDenominator; i++)
                                {
                                    sRet += (nValue / nTemp).ToString();
                                    nValue -= nValue / nTemp * nTemp;
                                    nTemp /= 10;
                                }
                            }
                            break;
                    }
                }
                if (bMinusValue)
                    sRet = "-" + sRet;

                return sRet;
            }
            catch(Exception e)
            {
                return "ERROR";
            }
        }
	

		/// <summary>
		/// Writes a positive value as whole'ticks[.sub]. The fraction is rounded to the nearest
		/// tick of nDenominator, and a tick count that rounds up to a full unit carries into the
		/// whole part. Ticks are zero-padded to the digit count of nDenominator: one digit for 8,
		/// two for 16 to 64, three for 128 and 256. Example: 100.515625 with 32 and 2 gives 50
		/// hundredths of a tick, which leaves 0.5 = 16 ticks and prints "100'16.5". An exception
		/// returns an empty string.
		/// </summary>
		private static String MakeNumerator(int nDenominator , int nMoreDenom , double dFloat)
		{
			int datai = (int)dFloat;
			double dloat2 = dFloat - datai;
			
			int num;
			int moreNum = 0;

			if (nDenominator <= 0)
				return "Error: 分母 <= 0";

			if (nMoreDenom > 100)
				return "Error: 次分母 > 100";

			string sRet = "";

			try
			{
				if (nMoreDenom > 0)
				{
					// moreNum is hundredths of a tick (0..99). It is rounded to the nearest
					// multiple of ni, which is 50 for halves and 25 for quarters. A result that
					// reaches 100 is set to 0.
					moreNum = (int)(dloat2 * nDenominator * 100) % 100;
                    int ni = 100 / nMoreDenom;
                    moreNum = (int)((double)moreNum / (double)ni+0.5) *ni ;

                    if (moreNum >= 100)
							moreNum = 0;

					// The sub-tick part is removed before the tick rounding below, so it is not
					// counted twice.
					dloat2 -= ((double)moreNum / 100 / nDenominator);
				}

				num = (int)(dloat2 * nDenominator + 0.5);
				
				if (num >= nDenominator)
				{
					num = 0;
					datai++;
				}

				int nTemp = 1;

				int nTemp2 = nDenominator;
				// Counts the digits of nDenominator: 32 leaves nTemp at 10, so the loop below
				// prints two digits, as in "05".
				while (nTemp2 > 10)
				{
					nTemp *= 10;
					nTemp2 /= 10;
				}

				sRet = datai + "'";

				while (nTemp > 0)
				{
					sRet += (num/nTemp).ToString();
					num -= num/nTemp*nTemp;
					nTemp /= 10;
				}

				if (nMoreDenom > 0)
				{
					String temp = moreNum.ToString();
					// Halves print one digit (50 becomes "5") and quarters print two (0 becomes
					// "00", 25 stays "25"). Any other sub-denominator prints the rounded
					// hundredths unchanged.
					if (nMoreDenom == 2)
					{
						moreNum /= 10;
						moreNum %= 10;
						temp = moreNum.ToString() ;
					}
					else if (nMoreDenom == 4)
					{
						moreNum %= 100;
						temp = moreNum.ToString() ;

						if (temp.Length == 1)
							temp = "0" + temp;
					}
					sRet += "." + temp;
				}

			}
			catch (Exception e)
			{
			}
			return sRet;
		}
	}
}
