/*
 * Keeps parsed records in an ArrayList behind a bounds-checked indexer and a date lookup, and
 * subclasses fill the list through LoadData. SpeClass loads at construction: it opens a URL and
 * reads fixed 25-byte text records. Each record is parsed into a SpeStruct and appended in file
 * order. Records that fail to parse are logged and skipped, and load failures are written to the
 * console rather than thrown, so a failed load leaves a partial or empty list.
 */
using System;
using System.Net;
using System.Collections;
using System.IO;
using TechLine;

namespace TechLine
{
	/// <summary>
	///將線圖上的資料型別以DataClassBase abstract class來做實作
	///其下面有二個class, 分為Power 及 Spe
	/// </summary>
	public abstract class DataClassBase
	{
		protected System.Collections.ArrayList m_DataList;
		public int Count
		{
			get{return m_DataList.Count;}
		}


		/// <summary>
		/// LoadHistory reads only while this is true, and nothing in this class sets it.
		/// </summary>
		protected bool m_bHaveOldData;
		public bool HaveOldData { get { return m_bHaveOldData; } }
		
        public DataClassBase()
		{
			m_DataList = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Loads in history mode and logs a failure without rethrowing.
		/// </summary>
		public void LoadHistory( string FileURL )
		{
			if( m_bHaveOldData )
			{
				try
				{
					this.LoadData( FileURL, true);
				}
				catch( Exception err )
				{
					System.Console.Out.WriteLine( "歷史檔載入失敗LoadHistory():\t" + err.Message);
				}
			}
		}

		/// <summary>
		/// Returns null for any index outside the list instead of throwing.
		/// </summary>
		public virtual object this[ int index ]
		{
			get
			{
				if( index < 0 || index >= m_DataList.Count )
					return null;
				return m_DataList[ index ];
			}
		}
		/// <summary>
		/// Linear scan that returns the first record whose Date equals the date packed as yyyymmdd,
		/// e.g. 2024-03-05 gives 20240305, or -1 if none matches. Each element is cast to
		/// TDateTime, so the list must hold that type.
		/// </summary>
		public int SeekByDateTime( System.DateTime dateTime )
		{
			for( int index = 0 ; index < m_DataList.Count ; index ++ )
			{
				if( ((TechLine.TDateTime)this[index]).Date == dateTime.Year * 10000 + dateTime.Month*100 + dateTime.Day )
					return index;
			}
			return -1;
		}
		
		protected abstract void LoadData(string FileURL,bool isHistory);
	}
	
	/// <summary>
	/// 把檔案盛裝的資料從server取回轉換，
	/// 錯誤則丟一error出來。
	/// </summary>
	public class SpeClass : DataClassBase
	{
		/// <summary>
		/// Hides the base indexer with a typed cast, and an out-of-range index still gives null.
		/// </summary>
		public SpeStruct this[ int index ]
		{
			get
			{
				return (SpeStruct)base[index];
			}
		}
        public SpeClass(string FileURL)
        {
            try
            {
                this.LoadData(FileURL, false);
            }
            catch (Exception err)
            {
                System.Console.Out.WriteLine("歷史檔載入失敗SpeClass(" + FileURL + ") :\t" + err.Message);
            }
		}

        protected override void LoadData(string FileURL, bool history)
        {
            try
            {
                Uri FileUri = new Uri(FileURL);
                if (TechLineControl.DebugMode)
                    System.Console.Out.WriteLine(TechLineControl.DebugHead + "載入除權息檔" + FileUri.ToString());
                BinaryReader SepReader = new BinaryReader(new System.IO.BufferedStream(System.Net.WebRequest.Create(FileUri).GetResponse().GetResponseStream()));

                SpeStruct LastSep = null;
                try
                {
                    while (true)
                    {
                        // A final read shorter than 25 bytes ends the loop, so a trailing partial
                        // record is dropped.
                        byte[] recordBytes = SepReader.ReadBytes(25);
                        if (recordBytes.Length != 25) 
							break;
                        string record = System.Text.Encoding.Default.GetString(recordBytes, 0, recordBytes.Length);
                        try
                        {
                            SpeStruct NewSep = new SpeStruct();
                            // The two-digit year is offset by 1911, e.g. "85" gives 1996.
                            NewSep.Year = (short)(short.Parse(record.Substring(0, 2)) + 1911);
                            NewSep.Month = short.Parse(record.Substring(2, 2));
                            NewSep.Day = short.Parse(record.Substring(4, 2));
                            // The "0" prefix lets a blank field parse as 0, e.g. "  1.5 " becomes
                            // "01.5". Fields are 6, 6 and 7 characters wide, at offsets 6, 12 and
                            // 18.
                            NewSep.div = (float)float.Parse("0" + record.Substring(6, 6).Trim());
                            NewSep.pri = (float)float.Parse("0" + record.Substring(12, 6).Trim());
                            NewSep.amt = (float)float.Parse("0" + record.Substring(18, 7).Trim());
                            m_DataList.Add(NewSep);
                            LastSep = NewSep;
                        }
                        catch (FormatException err)
                        {
                            // Only this record is skipped, and reading goes on with the next 25
                            // bytes.
                            System.Console.Error.WriteLine("  Err資料解析錯誤'" + record + "'  " + err.ToString());
                        }
                    }
                }
                catch (System.IO.EndOfStreamException)
                {
                }
                catch (System.IO.IOException)
                {
                }
                catch (Exception)
                {
                }
                // Reached after any loop exit, because every exception inside the loop is
                // swallowed.
                SepReader.Close();
                if (TechLineControl.DebugMode)
                {
                    if (LastSep != null)
                        System.Console.Out.WriteLine(TechLineControl.DebugHead + "讀入Spe最後日期" + LastSep.Date + " 總筆數:" + m_DataList.Count);
                    else
                        System.Console.Out.WriteLine(TechLineControl.DebugHead + "無資料內容或資料損毀");
                }
            }
            catch (Exception err)
            {
                // Errors before reading, such as a bad URI or a failed request, are logged, and
                // the list keeps whatever was already added.
                System.Console.Error.WriteLine("  Err載入失敗，" + err.Message);
            }
        }
	}
}
