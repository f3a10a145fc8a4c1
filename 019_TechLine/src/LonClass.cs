/*
 * Loads per-day margin records from a binary file fetched through WebRequest and exposes them by
 * index as LonStruct items. The constructor makes one non-history load. LoadData reads an 8-byte
 * header (base year, market-wide balance, order flag, pad byte), then 14-byte records until the
 * stream ends. It appends them or, for history loads, inserts them in file order ahead of existing
 * data. Each LonStruct turns its counts into ratios against margin_limit.
 */
using System;
using System.Net;
using System.IO;

namespace TechLine
{
    /// <summary>
    /// 資券的struct
    /// </summary>
    public class LonStruct : TDateTime
    {
       public int margin_balance;   //掛牌限額
       public int margin_limit;     //實際限額
       public int stock_balance;   //集保股數

       public LonStruct()
       { }

        #region 取得資券比及證劵比
        /// <summary>
        /// 取得資券比
        /// </summary>
        public float GetMarginRate()
       {
           // A zero limit yields 0 instead of dividing by zero; for example, 300 over a limit of
           // 1200 gives 0.25.
           if (margin_limit == 0)
               return 0;
           return (float)margin_balance / (float)margin_limit;
       }
       /// <summary>
       /// 取得證券比
       /// </summary>
       public float GetStockRate()
        {
            // Uses margin_limit as the divisor too, with the same zero guard.
            if (margin_limit == 0)
                return 0;
            return (float)stock_balance / (float)margin_limit;
        }
        #endregion
    }

    public class LonClass : DataClassBase
    {
        public int margin_stock_balance;//整體券市場券資商可賣出股數

        public LonStruct this[int index]
        {
            get
            {
                // The cast relies on each stored item being a LonStruct, which holds for every
                // item LoadData adds.
                return (LonStruct)base[index];
            }
        }

        public LonClass(string FileURL)
        {
            try
            {
                LoadData(FileURL, false);
            }
            catch (Exception excep)
            {
                Console.Out.WriteLine("歷史檔載入失敗LonClass():\t" + excep.Message);
            }
        }
        /// <summary>
        /// 解析資券檔
        /// </summary>
        protected override void LoadData(string FileURL, bool history)
        {
            try
            {
                Uri uri = new Uri(FileURL);
                if (TechLineControl.DebugMode) if (history) Console.Out.WriteLine(TechLineControl.DebugHead + "插入資券檔" + uri); else Console.Out.WriteLine(TechLineControl.DebugHead + "載入資券檔" + uri);

                //***Create and open a reader via a stream from URL.********************
                //***Web路徑都要使用URL的系統***********************
                BinaryReader reader = new BinaryReader(new BufferedStream(WebRequest.Create(uri).GetResponse().GetResponseStream()));
                //**************************************************************
                //***取得比較基準時間年份，此後檔案存的是年份差距***************
                short iBaseYear = reader.ReadInt16();
                // Values are read in BinaryReader's little-endian order with no byte swap, unlike
                // TwfClass.
                margin_stock_balance = reader.ReadInt32();
                //***若為真表示檔案自最舊時間開始排列，反之則由最新時間開始往回***
                sbyte iOldData = reader.ReadSByte();
                //***此為填充byte***********
                reader.ReadByte();
                //***********************
                m_bHaveOldData = false;
                // Any flag value other than 1 leaves m_bHaveOldData false.
                if (iOldData == 1)
                    m_bHaveOldData = true;
                //******************************************************
                int idx = 0;
                try
                {
                    // The loop stops only by exception. A record cut short by the end of the
                    // stream is dropped, because a record is added only after all four of its
                    // fields are read.
                    while (true)
                    {
                        #region 讀並存檔
                        //********* 增加一個資料 ************
                        LonStruct higtempDataFmt = new LonStruct();
                        //***********present dataformat************
                        //***年********************
                        ushort tempUnConvertDate = reader.ReadUInt16();
                        // ReadUInt16 reads exactly 2 raw bytes with no text decoding.
                        // The date is packed into 16 bits: 7
                        // bits of year offset, 4 of month and 5 of day. For example, 0x0A25 with
                        // base 2000 gives year 2005, month 1, day 5.
                        higtempDataFmt.Year = (short)(((tempUnConvertDate & 0xFE00) >> 9) + iBaseYear);
                        //***月********************
                        higtempDataFmt.Month = (short)((tempUnConvertDate & 0x01E0) >> 5);
                        //***日********************
                        higtempDataFmt.Day = (short)((tempUnConvertDate & 0x001F));
                        //***
                        higtempDataFmt.margin_balance = reader.ReadInt32();
                        higtempDataFmt.margin_limit = reader.ReadInt32();
                        higtempDataFmt.stock_balance = reader.ReadInt32();
                        // History mode inserts at an increasing index, so the loaded block keeps
                        // its file order in front of the data already in the list.
                        if (history)
                            m_DataList.Insert(idx++, higtempDataFmt);
                        else
                            m_DataList.Add(higtempDataFmt);
                        #endregion
                        continue;

                    }//while
                }
                catch (EndOfStreamException)
                {
                }
                catch (IOException)
                {}
                catch (Exception)
                {}
                // Reached after the inner catches absorb the end-of-stream or any other read
                // error, so a partial file still keeps the records read so far.
                reader.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("  Err載入失敗，" + e.Message);
            }
        }
    }
}
