/*
 * Encodes and decodes an 83-byte option analytics record with message ID 85. Byte 0 is the ID,
 * bytes 1 to 60 hold twelve fixed-point values of five bytes each, and bytes 61 to 82 hold the
 * futures key. Serinalize writes each value through FloatToBytes and then appends the key's own
 * bytes. DeSerinalize reads the same offsets back through BytesToFloat and fills the key byte by
 * byte. Both sides must agree on the decimal count per field, which is 7 for Gamma and 5 for every
 * other value.
 */
using System;
using Jalnotec.Stocks;

namespace Jalnotec.Messages
{
	/// <summary>
	/// OptionTechnicalAnalysis 的摘要描述。
	/// </summary>
	public class OptionTechnicalAnalysis
	{
		public const byte MsgID = 85;

        /// <summary>
        /// Each value travels as an unsigned 32-bit magnitude scaled by 10^5 (Gamma by 10^7) plus a
        /// sign byte, so magnitudes up to 42949.67295 (Gamma 429.4967295) fit in the four bytes.
        /// </summary>
        public float Lambda; //Lambda
        public float Rho; //Rho
        public float Theta; //Theta
        public float Vega; //Vega
        public float Gamma; //gamma
        public float Delta; //Delta
        public float Deviate; //偏離率
        public float TheoryPrice; //理論價
        public float FillPrice; //成交價
        public float ImpVol; //隱含波動幅度
        public float HisVol; //歷史波動幅度
        public float SpotMean;

        /// <summary>
        /// Set only by the string constructor; neither Serinalize nor DeSerinalize reads or writes
        /// it.
        /// </summary>
        public string PrimaryKey = "";

        public FutureKey fKey = new FutureKey();
		
        /// <summary>
		/// 訊息長度
		/// </summary>
		private int Lenght = 83;
		
		/// <summary>
		/// 建構式
		/// </summary>
		public OptionTechnicalAnalysis()
		{
		}
        /// <summary>
        /// 建構式
        /// </summary>
        public OptionTechnicalAnalysis(string primaryKey)
        {
            PrimaryKey = primaryKey;
        }

        /// <summary>
		/// 序號化
		/// </summary>
		/// <returns>byte陣列型態之序號化結果</returns>
		public byte[] Serinalize()
		{
			byte[] returnValue = new byte[this.Lenght];
			returnValue[0] = OptionTechnicalAnalysis.MsgID;
			this.FloatToBytes(this.Lambda,5).CopyTo(returnValue, 1);
			this.FloatToBytes(this.Rho,5).CopyTo(returnValue, 6);
			this.FloatToBytes(this.Theta,5).CopyTo(returnValue, 11);
			this.FloatToBytes(this.Vega,5).CopyTo(returnValue, 16);
			this.FloatToBytes(this.Gamma,7).CopyTo(returnValue, 21);
			this.FloatToBytes(this.Delta,5).CopyTo(returnValue, 26);
			this.FloatToBytes(this.Deviate,5).CopyTo(returnValue, 31);
			this.FloatToBytes(this.TheoryPrice,5).CopyTo(returnValue, 36);
			this.FloatToBytes(this.FillPrice,5).CopyTo(returnValue, 41);
			this.FloatToBytes(this.ImpVol,5).CopyTo(returnValue, 46);
			this.FloatToBytes(this.HisVol,5).CopyTo(returnValue, 51);
			this.FloatToBytes(this.SpotMean,5).CopyTo(returnValue, 56);
			// The key fills bytes 61 to 82, the last 22 bytes of the buffer. DeSerinalize reads
			// them back as 5 exchange bytes, 10 commodity bytes, option, settlement year,
			// settlement month and 4 strike bytes.
			this.fKey.getMessageBytes().CopyTo(returnValue, 61);
			return returnValue;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="bf">訊息</param>
		public void DeSerinalize(byte[] bf)
		{
			// Expects at least 83 bytes. Byte 0 is not compared with MsgID, and a shorter array
			// throws IndexOutOfRangeException at the first missing offset.
			this.Lambda = this.BytesToFloat(bf[1],bf[2],bf[3],bf[4],bf[5],5);
			this.Rho = this.BytesToFloat(bf[6],bf[7],bf[8],bf[9],bf[10],5);
			this.Theta = this.BytesToFloat(bf[11],bf[12],bf[13],bf[14],bf[15],5);
			this.Vega = this.BytesToFloat(bf[16],bf[17],bf[18],bf[19],bf[20],5);
			this.Gamma = this.BytesToFloat(bf[21],bf[22],bf[23],bf[24],bf[25],7);
			this.Delta = this.BytesToFloat(bf[26],bf[27],bf[28],bf[29],bf[30],5);
			this.Deviate = this.BytesToFloat(bf[31],bf[32],bf[33],bf[34],bf[35],5);
			this.TheoryPrice = this.BytesToFloat(bf[36],bf[37],bf[38],bf[39],bf[40],5);
			this.FillPrice = this.BytesToFloat(bf[41],bf[42],bf[43],bf[44],bf[45],5);
			this.ImpVol = this.BytesToFloat(bf[46],bf[47],bf[48],bf[49],bf[50],5);
			this.HisVol = this.BytesToFloat(bf[51],bf[52],bf[53],bf[54],bf[55],5);
			this.SpotMean = this.BytesToFloat(bf[56],bf[57],bf[58],bf[59],bf[60],5);
			this.fKey.ExchangeID[0] = bf[61];
			this.fKey.ExchangeID[1] = bf[62];
			this.fKey.ExchangeID[2] = bf[63];
			this.fKey.ExchangeID[3] = bf[64];
			this.fKey.ExchangeID[4] = bf[65];

			this.fKey.CommodityID[0] = bf[66];
			this.fKey.CommodityID[1] = bf[67];
			this.fKey.CommodityID[2] = bf[68];
			this.fKey.CommodityID[3] = bf[69];
			this.fKey.CommodityID[4] = bf[70];
			this.fKey.CommodityID[5] = bf[71];
			this.fKey.CommodityID[6] = bf[72];
			this.fKey.CommodityID[7] = bf[73];
			this.fKey.CommodityID[8] = bf[74];
			this.fKey.CommodityID[9] = bf[75];
			this.fKey.bOption = bf[76];
			this.fKey.bSettlementYear = bf[77];
			this.fKey.bSettlementMonth = bf[78];
			this.fKey.putStrikePrice(bf[79],bf[80],bf[81],bf[82]);
		}

		/// <summary>
		/// 將bytes轉換成帶有正負號與為數之float
		/// </summary>
		/// <returns>浮點數結果</returns>
		private float BytesToFloat(byte b1,byte b2,byte b3,byte b4,byte b5,byte b6)
		{
			float returnValue = 0;

			try
			{		
				// b4 is widened to long so the top byte cannot overflow int. Padding to b6+1
				// digits keeps a leading zero: raw 7 with 5 decimals becomes "000007" and then
				// "0.00007".
				string tmp = ((long)(b1+b2*256+b3*65536+(long)b4*16777216)).ToString().PadLeft(b6+1,'0');
				tmp = tmp.Insert(tmp.Length - b6,".");
				returnValue = float.Parse(tmp);
				// Only a sign byte of exactly 1 negates; a parse failure skips this and returns 0.
				if(b5 == 1)
				{
					returnValue = returnValue * -1;
				}
			
			}
			catch(Exception)
			{
			}
			return returnValue;
		}

		/// <summary>
		/// 將浮點數轉換成bytes
		/// </summary>
		/// <param name="fl">浮點數值</param>
		/// <param name="point">小數點位數</param>
		/// <returns>byte陣列之轉換結果</returns>
		private byte[] FloatToBytes(float fl,int point)
		{
			byte[] returnValue = new byte[5];
			// NaN and infinities encode as five zero bytes, which decode to 0.
			if(float.IsNaN(fl) || float.IsInfinity(fl))
			{
				return returnValue;
			}
			if(fl < 0)
			{
				returnValue[4] = 1;
				fl = System.Math.Abs(fl);
			}
			// Trace for -1.5 with 5 decimals: sign byte 1, text "1.50000", digits 150000, bytes
			// 240, 73, 2, 0, 1. Each byte cast keeps the low eight bits of its quotient.
			string value = fl.ToString("F"+point.ToString());
			
			try
			{
				long num = long.Parse(value.Remove(value.IndexOf("."),1));

				returnValue[0] = (byte)((num)%(256));
				returnValue[1] = (byte)((num)/(256));
				returnValue[2] = (byte)((num)/(256*256));
				returnValue[3] = (byte)((num)/(256*256*256));

			}
			catch(Exception)
			{

				// A value too large for a long, or formatted text without a '.', lands here and
				// encodes as zero.
				returnValue[0] = 0;
				returnValue[1] = 0;
				returnValue[2] = 0;
				returnValue[3] = 0;
				returnValue[4] = 0;
			}
			return returnValue;
		}
	}
}
