/*
 * Holds one commodity's trading-day header (prices, session times, decimal settings, display name)
 * and fills it from two binary packet layouts. DecodePacket_Khead reads session times and the
 * reference price, and DecodePacket_LISThead reads the quote prices. Both read raw integers and
 * then divide the price fields by 10 to the power bFixPoint, so bFixPoint must be decoded before
 * that scaling. Times are kept as hour and minute shorts and combined as HHMM integers; CrossDay
 * and the name fallbacks depend on the key in PowPoint.
 */
using System;
using System.Text;
using System.IO;

namespace TechLine
{
    public class TranHead
    {
        public string stockName;
        public int Date;				// 日期〈西元 年月日〉19950101
        public int diff_time;			// 差異時間(與GMT的時差小時)
        public float ref_open;		// 前一交易日收盤價
        public float up_bound;		// 本交易日之漲停板價
        public float down_bound;		// 本交易日之跌停板價
        public float open;			// 本交易日開盤價
        public float high;			// 本交易日之最高價
        public float low;			// 本交易日之最低價
        public float settlement_price;	//本交易日之結算價
        public int open_intrest;			// 本交易日之未平倉量
        public short open_hour, open_min, close_hour, close_min;	// 開盤、收盤時間，時、分
        public short rest_hour, rest_min;							// 休盤時間茲
        public short goon_hour, goon_min;							// 續盤時間
        public short rest_hour2, rest_min2;						    // 盤中休盤時間茲
        public short goon_hour2, goon_min2;						    // 盤中續盤時間
        public int bFixPoint = 4;					// 小數點後幾位數
        public int bDenominator = 2;					// 1/2或1/4單位(1/2報2、1/4報3)
        /// <summary>
        /// HHMM form: 8 hours 45 minutes gives 845, so times compare as plain integers.
        /// </summary>
        public int OpenTime { get { return open_hour * 100 + open_min; } }
        public int CloseTime { get { return close_hour * 100 + close_min; } }
        /// <summary>
        /// 判斷此商品是否交易日需跨日
        /// </summary>
        public bool CrossDay
        {
            get
            {
                // Index products (empty exchange) and the TIM exchange never cross days. Otherwise
                // a session crosses midnight when close is not after open; for example, open 1500
                // and close 500 gives true.
                return ((PowPoint.Key.ExchangeID == "")
                    || (PowPoint.Key.ExchangeID == "TIM")
                    || ((close_hour * 100 + close_min) > (open_hour * 100 + open_min))) ? false : true;
            }
        }
        public string Name = "";
        public virtual int Rest_HourMinute() { return rest_hour * 100 + rest_min; }
        public virtual int GoOn_HourMinute() { return goon_hour * 100 + goon_min; }
        public virtual int Rest2_HourMinute() { return rest_hour2 * 100 + rest_min2; }
        public virtual int GoOn2_HourMinute() { return goon_hour2 * 100 + goon_min2; }
        public PowClass PowPoint;
        public TranHead(PowClass powPoint)
        {
            PowPoint = powPoint;
        }

        public TranHead Clone()
        {
            // The copy shares the same PowPoint reference while the other header fields are copied
            // one by one, so any new field must be added here too.
            TranHead T = new TranHead(PowPoint);
            T.stockName = this.stockName;
            T.Date = this.Date;
            T.diff_time = this.diff_time;
            T.ref_open = this.ref_open;
            T.up_bound = this.up_bound;
            T.down_bound = this.down_bound;
            T.open = this.open;
            T.high = this.high;
            T.low = this.low;
            T.settlement_price = this.settlement_price;
            T.open_intrest = this.open_intrest;
            T.open_hour = this.open_hour;
            T.open_min = this.open_min;
            T.close_hour = this.close_hour;
            T.close_min = this.close_min;
            T.rest_hour = this.rest_hour;
            T.rest_min = this.rest_min;
            T.goon_hour = this.goon_hour;
            T.goon_min = this.goon_min;
            T.rest_hour2 = this.rest_hour2;
            T.rest_min2 = this.rest_min2;
            T.goon_hour2 = this.goon_hour2;
            T.goon_min2 = this.goon_min2;
            T.bFixPoint = this.bFixPoint;
            T.bDenominator = this.bDenominator;
            T.Name = this.Name;
            return T;
        }
        /// <summary>
        /// SKO001回傳K線時間訊息
        /// </summary>
        /// <param name="data"></param>
        public virtual bool DecodePacket_Khead(byte[] data)
        {
            bool bFinish = true;
            BinaryReader reader = new BinaryReader(new MemoryStream(data));
            try
            {
                    // Layout: 2 skipped bytes, a 4-byte price, a 1-byte offset, a 4-byte date and
                    // eight 1-byte time fields make 19 bytes. The 20-byte name and two decimal
                    // bytes therefore end at 41, and the four second-break bytes end at 45.
                    reader.ReadBytes(2);
                    ref_open = reader.ReadInt32();
                    diff_time = reader.ReadSByte();
                    Date = reader.ReadInt32();
                    open_hour = reader.ReadByte();
                    open_min = reader.ReadByte();
                    close_hour = reader.ReadByte();
                    close_min = reader.ReadByte();
                    rest_hour = reader.ReadByte();
                    rest_min = reader.ReadByte();
                    goon_hour = reader.ReadByte();
                    goon_min = reader.ReadByte();
                    if (data.Length >= 41)
                    {
                        char[] resultName = new char[10];
                        for (int x = 0; x < 20; x++)
                            resultName[x / 2] |= (char)((reader.ReadByte() & 0xFF) << (8 * (x % 2)));
                        string name = new string(resultName).Trim();
                        // A non-blank decoded name is used only when Language.Type is 0. Otherwise
                        // the name is built from the key, with year and month added for non-index
                        // commodities.
                        if (name != "" && (int)Language.Type == 0)
                        {
                            Name =  name;
                        }
                        else if (PowPoint.Key.ExchangeID.CompareTo("") == 0)
                        {
                            Name = PowPoint.Key.CommodityID;
                        }
                        else
                        {
                            Name = PowPoint.Key.CommodityID + PowPoint.Key.Year.ToString() + PowPoint.Key.Month.ToString();
                        }
                        bFixPoint = reader.ReadByte();
                        bDenominator = reader.ReadByte();
                    }
                    else
                    {
                        // Shorter packets carry no name or decimals; Name keeps its previous value
                        // and the defaults of 4 decimals and 2 apply.
                        bFixPoint = 4;
                        bDenominator = 2;
                    }
                    if (data.Length >= 45)
                    {
                        rest_hour2 = reader.ReadByte();
                        rest_min2 = reader.ReadByte();
                        goon_hour2 = reader.ReadByte();
                        goon_min2 = reader.ReadByte();
                    }
                    else
                    {
                        // Without second-break fields, the break is placed at the close, so it
                        // spans no time.
                        rest_hour2 = close_hour;
                        rest_min2 = close_min;
                        goon_hour2 = close_hour;
                        goon_min2 = close_min;
                    }
                }//try
                catch (EndOfStreamException)
                {
                    bFixPoint = 4;//查一下byte小數點後幾位
                    bDenominator = 2;//1/2
                    // A truncated packet keeps the fields read before the end, falls back to the
                    // default decimals and reports false.
                    bFinish = false;
                }
                catch (IOException)
                {
                    bFixPoint = 4;//查一下byte小數點後幾位
                    bDenominator = 2;//1/2
                    bFinish = false;
                }
            // The raw integer becomes the price here; for example, 1234500 with 4 decimals gives
            // 123.45. The division is done in float because ref_open is a float.
            ref_open /= (int)Math.Pow(10, bFixPoint);
            return bFinish;
        }
        /// <summary>
        /// SKO002回傳報價訊息
        /// </summary>
        /// <param name="data"></param>
        public void DecodePacket_LISThead(byte[] data)
        {
            // Nothing here catches read errors, so a packet shorter than the layout it selects
            // throws EndOfStreamException to the caller.
            BinaryReader reader = new BinaryReader(new MemoryStream(data));
            // Index products use a shorter layout: 8 skipped bytes, a 4-char UTF-16 name and 3
            // more skipped bytes, then six prices, with a fixed 2 decimals.
            if(PowPoint.Key.ExchangeID == "")//指數類商品
            {
                reader.ReadBytes(8);
                string name = System.Text.Encoding.Unicode.GetString(reader.ReadBytes(8), 0, 8).Trim();
                if (name!= "" && (int)Language.Type == 0)
                {
                    Name = name;
                }
                else
                {
                    Name = name;
                }
                System.Console.Out.WriteLine(TechLineControl.DebugHead+"取得商品名稱" + Name);
                reader.ReadBytes(3);
                diff_time = 48;//加減半小時存48;
                ref_open = reader.ReadInt32();
                up_bound = reader.ReadInt32();
                down_bound = reader.ReadInt32();
                open = reader.ReadInt32();
                high = reader.ReadInt32();
                low = reader.ReadInt32();
                bFixPoint = 2;
                bDenominator = 2;
            }
            else
            {
                // Other products: 23 skipped bytes, a 10-char name, a 1-byte offset and nine
                // 4-byte fields fill 80 bytes, so the two decimal bytes are present only from 82
                // bytes on.
                reader.ReadBytes(23);
                string name = System.Text.Encoding.Unicode.GetString(reader.ReadBytes(20), 0, 20).Trim();
                if (name != "" && (int)Language.Type == 0)
                {
                    Name = name;
                }
                else
                {
                    Name = PowPoint.Key.CommodityID + PowPoint.Key.Year.ToString() + PowPoint.Key.Month.ToString();
                }
                diff_time = reader.ReadSByte();
                ref_open = reader.ReadInt32();
                up_bound = reader.ReadInt32();
                down_bound = reader.ReadInt32();
                open = reader.ReadInt32();
                high = reader.ReadInt32();
                low = reader.ReadInt32();
                settlement_price = reader.ReadInt32();
                open_intrest = reader.ReadInt32();
                Date = reader.ReadInt32();
                if (data.Length >= 82)
                {
                    bFixPoint = reader.ReadByte();
                    bDenominator = reader.ReadByte();
                }
                else
                {
                    bFixPoint = 4;
                    bDenominator = 2;
                }
            }
            // Seven price fields are scaled; open_intrest and Date stay as read.
            ref_open /= (int)Math.Pow(10, bFixPoint);
            up_bound /= (int)Math.Pow(10, bFixPoint);
            down_bound /= (int)Math.Pow(10, bFixPoint);
            open /= (int)Math.Pow(10, bFixPoint);
            high /= (int)Math.Pow(10, bFixPoint);
            low /= (int)Math.Pow(10, bFixPoint);
            settlement_price /= (int)Math.Pow(10, bFixPoint);
        }//LISTHead
    }//Class TranHead
}
