/*
 * Keeps one shared ComponentManager holding the user's quotation board settings and persists them
 * with SOAP serialization to UserDefine.xml in the working directory. SaveBoardtoComponentManager
 * copies the table and font sizes into a QuotationBoardControl_memory and writes it out;
 * ReadMemorySetting loads the file back into the singleton, where GetBoardSettig returns it;
 * RestoreToDefaule_Board clears it and deletes the file. Callers obtain the instance through
 * obtainComponentManager first, since reading, restoring and fetching go through the static
 * singleton rather than the instance itself.
 */
using System;
using System.Data;
using System.Drawing;
using Jalnotec.Common;
using System.IO;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Formatters.Soap;
namespace UserDefine
{
	/// <summary>
	/// 自定義行情表組件的介紹 : 常用功能用至記憶體,並可序列化至檔案
	/// </summary>
	[Serializable]
	public class ComponentManager
	{
		/// <summary>
		/// Lazily created singleton; restore, fetch and file reading work on its quotation field.
		/// </summary>
		static private ComponentManager componentmanaget;
		QuotationBoardControl_memory quotation;

		public ComponentManager ()
		{
		}

		/// <summary>
		/// 取得元件管理者實體
		/// </summary>
		static public ComponentManager obtainComponentManager()
		{
			try
			{
				if(componentmanaget == null)
				{
					componentmanaget = new ComponentManager();

				}
				return componentmanaget;
			}
			catch(Exception )
			{
				return componentmanaget = new ComponentManager();	
			}
		}

		/// <summary>
		/// 從系統啟動程式目錄下,找出可序列化的檔關來讀取回記憶中
		/// </summary>
		public void ReadMemorySetting()
		{
			//宣告組件紀錄檔之檔名
			string filename = Directory.GetCurrentDirectory()+"\\"+"UserDefine.xml";
			
			if(File.Exists(filename))
			{
				ReadfromFile();
			}

		}

		/// <summary>
		/// 保存自定義行情表組件的動作
		/// </summary>
        public void SaveBoardtoComponentManager(DataTable dt, Font titlefont, Font contentfont,
            Font numberfont,
            QuotationBoardControl_memory.IndexbyType indextype,
            int index, QuotationBoardControl_memory.EffectStyle showEffect
        )
		{
			try
			{
				// The object is assigned before its fields, so a null argument stops part-way and
				// WritetoFile below still saves the partly filled object.
				quotation = new QuotationBoardControl_memory();

				// Copy keeps the stored table independent of later edits to the caller's table;
				// only the font sizes are kept, not family or style.
				quotation.datatable = dt.Copy();
				quotation.titleFont = titlefont.Size;
				quotation.contentFont = contentfont.Size;
				quotation.numberFont = numberfont.Size;
				quotation.DefaultType = indextype;
				quotation.index = index;
				quotation.showEffect = showEffect;

			}
			catch(System.NullReferenceException NE)
			{
				EventLogs.WriteLine("將行情表的常用的功能,存至記憶物件中 : " + NE.ToString());	
			}
			catch(Exception ex)
			{
				EventLogs.WriteLine("將行情表的常用的功能,存至記憶物件中 : " + ex.ToString());			
			}		
			WritetoFile();
		}

		/// <summary>
		/// 將自定義功能恢復成預設值
		/// </summary>
		public void RestoreToDefaule_Board()
		{
			try
			{
				quotation = null;
				// Both fields are cleared because GetBoardSettig reads the singleton's copy; a
				// null singleton throws here and is logged, and the file is then left in place.
				componentmanaget.quotation = null;
				// No saved settings is the default; a file of nothing would not read back.
				File.Delete("UserDefine.xml");
			}
			catch(System.NullReferenceException NE)
			{
				EventLogs.WriteLine("將行情表的恢復預設功能 : " + NE.ToString());	
			}
		}

		/// <summary>
		/// 取出之前自定義行情表組件的設置回傳至上一層
		/// </summary>
		public QuotationBoardControl_memory GetBoardSettig()
		{
			try
			{
				// Reads the singleton's field, not this instance's; the two agree when the caller
				// got this object through obtainComponentManager.
				quotation = componentmanaget.quotation;
				
				if(quotation != null)
				return quotation;
				return null;

			}
			catch(Exception ex)
			{
				EventLogs.WriteLine("[ Jalnotec.UI ] - 取出行情表中記憶的功能 : " + ex.ToString());
				return null;
			} 

		}

		/// <summary>
		/// 序列化操作將機件內容紀錄至應用程式本機的檔案中
		/// </summary>
		private void WritetoFile()
		{
			//Serializing 
			FileStream fs = new FileStream( "UserDefine.xml", FileMode.Create, FileAccess.Write );    
			// FileMode.Create truncates any earlier file before Serialize runs, so a failure
			// leaves it empty or partial; the finally closes the stream on every path.
			try
			{    
				//序列化先設定所需的序列工具方法
				SoapFormatter formatter = new SoapFormatter();    

				//序列化 ( 寫入至檔 )
				formatter.Serialize(fs,quotation);      
			}     
			catch (System.Security.SecurityException exception)    
			{        
				EventLogs.WriteErrorLog( "序列化至檔案 : " + exception.Message);    
			}    
			catch(System.UnauthorizedAccessException exception)    
			{        
				EventLogs.WriteErrorLog("序列化至檔案 : " + exception.Message);    
			}    
			catch(Exception exception)    
			{        
				EventLogs.WriteErrorLog("序列化至檔案 : " + exception.Message);    
			}    
			finally    
			{       
				fs.Close();    
			} 
		}

		/// <summary>
		/// Any read or format failure clears the stored settings, so defaults apply, rather than leaving
		/// the old one.
		/// </summary>
		private void ReadfromFile()
		{
			FileStream fs;
			QuotationBoardControl_memory obj = null;
			//De-serializing 
			
			if( File.Exists( "UserDefine.xml" ) )    
			{        
				//讀取檔案
				fs = new FileStream( "UserDefine.xml", FileMode.Open, FileAccess.Read );        

 				//序列化先設定所需的序列工具方法
				SoapFormatter formatter = new SoapFormatter(); 

                try
                {
                    //反序列化( 從檔案 - > 正常格式 )
                    obj = (QuotationBoardControl_memory)formatter.Deserialize(fs);

                    // A successful read replaces the singleton's settings; a null result leaves
                    // the previous value untouched.
                    if (obj != null)
                    {
                        componentmanaget.quotation = obj;
                    }
                }
                catch (ArgumentException exception)
                {
                    obj = null;
                    componentmanaget.quotation = obj;
                    EventLogs.WriteErrorLog("從檔案反序列化 : " + exception.Message);
                }
                catch (System.Reflection.TargetInvocationException exception)
                {
                    obj = null;
                    componentmanaget.quotation = obj;
                    EventLogs.WriteErrorLog("從檔案反序列化 : " + exception.ToString());
                }
                catch (Exception exception)
                {
                    obj = null;
                    componentmanaget.quotation = obj;
                    EventLogs.WriteErrorLog("從檔案反序列化 : " + exception.ToString());
                }
                finally
                {
                    fs.Close();
                }
			} 
		}
	}

	/// <summary>
	///　* 在自訂的行情組件中可以用記憶體紀錄目前行情表的狀態(常用功能),
	///　* 以提供使用者的可彈性操作的介面.
	/// </summary>
	[Serializable]
	public class QuotationBoardControl_memory
	{
		//1. DataSet的成員
		public DataTable datatable;

		//2. Font的相關成員
		public float titleFont;
		public float contentFont;
		public float numberFont;
		/// <summary>
		/// Rebuilds a font from the stored size alone, passing the field's name as the family name,
		/// so the original family and style are not restored.
		/// </summary>
		public Font GettitleFont()
		{
			return new Font("titleFont",titleFont);
		}
		public Font GetcontentFont()
		{
			return new Font("contentFont",contentFont);
		}
		public Font GetnumberFont()
		{
			return new Font("numberFont",numberFont);
		}

		public int index;
		/// <summary>
		/// Every alias shares the value 0 or 1, so any of them compares equal to its base name;
		/// turning such a value into text may give any of its aliases.
		/// </summary>
		public enum IndexbyType{FavoriteList = 0, MarketList = 1,//自選 加權...輔助判斷
			// Names the other parts use for the same two lists.
			自選 = FavoriteList, ByChoose = FavoriteList, byControl = FavoriteList, IndexbySelfDefine = FavoriteList,
			userChoose = FavoriteList, UserDefine = FavoriteList,
			Normal = MarketList, ByMarket = MarketList, byIndex = MarketList, IndexbyMarket = MarketList,
			Bystock = MarketList, outright = MarketList};
		/// <summary>
		/// A new object starts on the market list; showEffect starts at NoEffect, the zero value.
		/// </summary>
		public IndexbyType DefaultType = IndexbyType.MarketList ;
		
		public enum EffectStyle{NoEffect = 0, Boder = 1, Line = 2};
		public EffectStyle showEffect;
	}
}
