/*
 * Loads daily foreign-investor open-interest records from a binary file fetched through WebRequest
 * and finds the record for a given date. LoadData reads a 4-byte header (base year, order flag,
 * pad byte), then 6-byte big-endian records of a packed date plus a count, converting each value
 * with NetworkToHostOrder. A normal load replaces the list, while a history load inserts ahead of
 * it. SeekByDateTime scans the list, which it expects in ascending date order.
 */
using System;

using System.Net;
using System.IO;

namespace TechLine
{
    public class TwfClass : DataClassBase
    {
        public TwfStruct this[int index]
        {
            get { return (TwfStruct)base[index]; }
        }
        public TwfClass(string FileURL)
        {
            try
            {
                LoadData(FileURL, false);
            }
            catch (Exception excep)
            {
                Console.Out.WriteLine("歷史檔載入失敗TwfClass(" + FileURL + ") :\t" + excep.Message);
            }
        }
        /// <summary>
        /// 解析TWF
        /// </summary>
        protected override void LoadData(string FileURL, bool history)
        {
            try
            {
                Uri uri = new Uri(FileURL);
                if (TechLineControl.DebugMode) if (history) Console.Out.WriteLine(TechLineControl.DebugHead + "插入外資(未平倉)" + uri); else Console.Out.WriteLine(TechLineControl.DebugHead + "載入外資(未平倉)" + uri);
                // The list is cleared first unless this is a history load, which inserts older
                // records before the existing data.
                if (!history)
                    m_DataList.Clear();

                //***Create and open a reader via a stream from URL.********************
                //***Web路徑都要使用URL的系統***********************
                BinaryReader reader = new BinaryReader(new BufferedStream(WebRequest.Create(uri).GetResponse().GetResponseStream()));
                //**************************************************************
                //***取得比較基準時間年份，此後檔案存的是年份差距***************
                short iBaseYear = IPAddress.NetworkToHostOrder(reader.ReadInt16());
               //***若為真表示檔案自最舊時間開始排列，反之則由最新時間開始往回***
                sbyte iOldData = (sbyte)reader.ReadByte();
                //***此為填充byte***********
                reader.ReadByte();
                //***********************
                m_bHaveOldData = false;
                if (iOldData == 1)
                    m_bHaveOldData = true;
                //******************************************************
                TwfStruct tempReportFmt = null;
                // idx advances with each inserted record, so a history block keeps its file order
                // ahead of existing data; tempReportFmt above tracks the last record only for the
                // debug summary.
                int idx = 0;
                try
                {
                    while (true)
                    {
                        #region 讀並存檔
                        //********* 增加一個資料 ************
                        TwfStruct higtempDataFmt = new TwfStruct();
                        //***********present dataformat************
                        //***年********************
                        short tempUnConvertDate = reader.ReadInt16();
                        // File values are big-endian, and swapping them before masking makes, for
                        // example, stored bytes 0A 25 decode as year offset 5, month 1, day 5.
                        short hosttempUnConvertDate = IPAddress.NetworkToHostOrder(tempUnConvertDate);
                        short temp1 = (short)((hosttempUnConvertDate & 0xFE00) >> 9);
                        higtempDataFmt.Year = (short)(temp1 + iBaseYear);
                        //***月********************
                        short temp2 = (short)((hosttempUnConvertDate & 0x01E0) >> 5);
                        higtempDataFmt.Month = temp2;
                        //***日********************
                        short temp3 = (short)(hosttempUnConvertDate & 0x001F);
                        higtempDataFmt.Day = temp3;
                        //***
                        int temp4 = reader.ReadInt32();
                        higtempDataFmt.twfHoldStock = IPAddress.NetworkToHostOrder(temp4);

                        if (history)
                            m_DataList.Insert(idx++, higtempDataFmt);
                        else 
                            m_DataList.Add(higtempDataFmt);
                        tempReportFmt = higtempDataFmt;
                        #endregion
                        continue;

                    }//while
                }
                catch (EndOfStreamException){}
                catch (IOException){}
                catch (Exception ec) { Console.WriteLine("LoadData(" + FileURL+") while Exception : " + ec.ToString()); }
                // Reached after the read loop ends by any exception, so records read before a
                // truncated or failing stream are kept.
                reader.Close();
                if (TechLineControl.DebugMode)
                {
                    // A null last record means not one full record was read.
                    if (tempReportFmt != null)
                        Console.Out.WriteLine(TechLineControl.DebugHead + "讀入Twf最後日期" + tempReportFmt.Date + " 總筆數:" + m_DataList.Count);
                    else
                        Console.Out.WriteLine(TechLineControl.DebugHead + "無資料內容或資料損毀");
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("  Err載入失敗，" + e.Message);
            }
        }
        //***取得該時間之歷史資訊*******
        //***大於該時間回傳此index取得最後時間比近該時間值****//
        //***查詢歷史最後一筆****//
        public int SeekByDateTime(DateTime dateTime)
        {
            // Returns the index just before the first record whose After(dateTime) is true. For
            // example, with dates Jan 1, Jan 5 and Jan 9 and a query of Jan 6, i is 2 and the
            // result is 1.
            for (int i = 0; i < m_DataList.Count; i++)
            {
                TDateTime tempCmpTime = (TDateTime)m_DataList[i];
                if (tempCmpTime.After(dateTime))
                {
                    // A query earlier than the first record still returns 0 rather than a
                    // not-found value.
                    if (i == 0)
                        return i;
                    else
                        return i - 1;
                }
            }
            // When no record is later, the last index is returned; an empty list gives -1, which
            // callers must check before indexing.
            return m_DataList.Count - 1;
        }
    }
}
