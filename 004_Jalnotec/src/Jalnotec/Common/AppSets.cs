/*
 * Holds application-wide settings. Most are static fields with built-in defaults; CloseWindowState
 * and EnableDDE are per-instance fields. GetConfigString and GetConfigInt read keys from the
 * application configuration's appSettings, falling back to the caller's default when a key is
 * absent. LoadXml streams an XML settings file, copies each recognised element's text into the
 * matching static field or into a new instance, and returns that instance. WriteXml loads the same
 * kind of file and overwrites matching children of a top-level Root element: statics come from the
 * class, while CloseWindowState and EnableDDE come from the instance passed in.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Xml;

namespace Jalnotec.Common
{
	/// <summary>
	/// 應用程式設定類別
	/// </summary>
	public class AppSets 
	{
		/// <summary>
		/// 使用公司
		/// </summary>
		public enum Companys
		{
			/// <summary>
			/// Rensaren is the first member, so it is also the enum's default (zero) value.
			/// </summary>
			Rensaren,
			// The other companies the parts test for; Company is always Rensaren (AppSets.cs, loginForm).
			Obbera,
			Gemini,
			Taiwan,
			TSS,
			豐銳,
			HF,
			凱基,
			talsalix,
			JALNOTEC,
			GlobalView,
			HOTT,
			Head,
			CP168C,
			Capital,
			HK,
			Nornera,
			TFN,
			TW,
			WG,
			WealthEVTAVIK
		};

		/// <summary>
		/// 是否使用台灣股市行情機制
		/// </summary>
		public static bool EnabledTaiwanStockMarket = false;

		/// <summary>
		/// 是否使用台灣期貨行情機制
		/// </summary>
		public static bool EnabledTaiwanFutureMarket = false;

		/// <summary>
		/// 是否使用國際期貨行情機制
		/// </summary>
		public static bool EnabledWorldFutureMarket = false;

		/// <summary>
		/// 使用公司
		/// </summary>
		public static AppSets.Companys Company = AppSets.Companys.Rensaren;		
		
		/// <summary>
		/// 語系
		/// </summary>
		public static string LanguageCulture = "zh-tw";

		/// <summary>
		/// 憑證檔位置設定
		/// </summary>
		public static bool IE_CaFileLocation = true ;
		/// <summary>
		/// Certificate file path. LoadXml fills it from the CaFileLocation element and WriteXml
		/// writes it back; it stays empty until loaded.
		/// </summary>
		public static string CaFileLocation = "";

		/// <summary>
		/// 目前工作目錄
		/// </summary>
		public static string ExecuteDirectory = "";

		/// <summary>
		/// 設定視窗縮小的狀態
		/// </summary>
		public string CloseWindowState ;

		/// <summary>
		/// 顏色設定檔名稱
		/// </summary>
		public static string ColorFileName = @"Data\Colors.xml";

		/// <summary>
		/// 報價看版文字大小
		/// </summary>
		public static float QuotationBoardFontSize = 9F;

		/// <summary>
		/// 報價看板文字字型
		/// </summary>
		public static string QuotationBoardFontName = (@"新細明體");

		/// <summary>
		/// 是否為開發模式
		/// </summary>
		public static bool DebugMode = false;

		/// <summary>
		/// DDE 開關
		/// </summary>
		public bool EnableDDE ;	

		/// <summary>
		/// 程式集名稱
		/// </summary>
		private static AssemblyName assemblyname = new AssemblyName() ;


		/// <summary>
		/// AppSets
		/// </summary>
		public AppSets()
		{
			// Every construction overwrites the shared static assembly name and resets the static
			// Company to Rensaren, so each LoadXml call, which constructs an instance, also resets
			// Company.
			AppSets.assemblyname.Name = "Jalnotec.Common" ;
			AppSets.Company = AppSets.Companys.Rensaren;
		}

		/// <summary>
		/// 取得組態檔的值
		/// </summary>
		/// <param name="indexName"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public static string GetConfigString(string indexName, string defaultValue)
		{
			try
			{
				// AppSettings returns null for a missing key, so only null selects the default; a
				// key present with an empty value returns the empty string.
				if (System.Configuration.ConfigurationSettings.AppSettings[indexName] != null)
				{
					return System.Configuration.ConfigurationSettings.AppSettings[indexName];
				}
				else
				{
					return defaultValue;
				}
			}
			catch (Exception Exc)	
			{
				// Any exception while reading the configuration is logged through EventLogs, and
				// the caller still gets the default.
				EventLogs.WriteErrorLog(Exc.ToString());
				return defaultValue ;
			}
		}

		/// <summary>
		/// 取得組態檔的值
		/// </summary>
		/// <param name="indexName"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public static int GetConfigInt(string indexName, int defaultValue)
		{	
			// Unlike GetConfigString, only an absent key yields the default. A present value that
			// is not an integer, e.g. "12a", makes int.Parse throw, and the exception reaches the
			// caller.
			if (System.Configuration.ConfigurationSettings.AppSettings[indexName] != null)
			{
				try
				{
					return int.Parse(System.Configuration.ConfigurationSettings.AppSettings[indexName]);
				}
				catch (Exception Exc)
				{
					throw Exc;
				}
			}
			else
			{
				return defaultValue;
			}			
		}

		/// <summary>
		/// 讀取XML檔
		/// </summary>
		/// <param name="fileName"></param>
		public static AppSets LoadXml(string fileName)
		{
			// The new instance starts with CloseWindowState null and EnableDDE false. Elements
			// missing from the file leave these fields and the static defaults unchanged.
			AppSets app = new AppSets() ;

			XmlTextReader xml = null;
			try
			{
				xml = new XmlTextReader(fileName);
				// With no resolver, external resources such as DTDs are not fetched while reading.
				xml.XmlResolver = null;
				
				while (xml.Read())
				{
					// Only element start nodes are matched, by name at any depth, and ReadString
					// takes the element's text. Unknown element names are ignored.
					if(xml.NodeType == XmlNodeType.Element)
					{
						switch(xml.Name)
						{
							case "IE_CaFileLocation":
								// bool.Parse accepts "True" or "False" in any letter case. Any
								// other text throws, which ends the whole read and leaves later
								// elements at their defaults.
								AppSets.IE_CaFileLocation = bool.Parse(Convert.ToString(xml.ReadString()));
								break;

							case "CaFileLocation":
								AppSets.CaFileLocation = Convert.ToString(xml.ReadString());
								break;

							//顏色設定檔名稱
							case "ColorFileName" :
								AppSets.ColorFileName = Convert.ToString(xml.ReadString());
								break ;
					
							case "CloseWindowState": 
								app.CloseWindowState = Convert.ToString(xml.ReadString()); 
								break;
							
							case "QuotationBoardFontSize" :
								// float.Parse uses the current culture's number format; e.g.
								// "10.5" gives 10.5 only where '.' is the decimal separator.
								AppSets.QuotationBoardFontSize = float.Parse(Convert.ToString(xml.ReadString()));
								break;

							case "QuotationBoardFontName" :
								AppSets.QuotationBoardFontName = Convert.ToString(xml.ReadString());
								break;

							case "EnableDDE":
								app.EnableDDE = bool.Parse(Convert.ToString(xml.ReadString()));
								break;
						}
					}
				}
			}
			catch(System.Exception Exc)
			{
				// The error is logged with the assembly name and swallowed, and the partly filled
				// instance is still returned.
				EventLogs.WriteErrorLog("讀取XML環境設定檔(AppSets.xml) : " + Exc.ToString(), AppSets.assemblyname);
			}
			finally
			{
				// Closes the reader only if it was created and is not already closed, including
				// after an exception.
				if ((xml != null) && (xml.ReadState != System.Xml.ReadState.Closed))
				{
					xml.Close();
				}
			}

			return app;
		}

		/// <summary>
		/// 寫入XML檔
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="app"></param>
		public static void WriteXml(string fileName, AppSets app)
		{
			try
			{			
				XmlDocument xml = new XmlDocument();
				xml.XmlResolver = null;
				// Load needs an existing, well-formed file; otherwise control goes to the catch
				// and nothing is saved.
				xml.Load(fileName);

					for (int i = 0; i < xml.ChildNodes.Count; i++)
					{
						// Only direct children of a top-level Root element are updated. Elements
						// absent from the file are not added, so a setting with no element in the
						// file is not saved.
						if (xml.ChildNodes[i].Name == "Root")
						{
							for (int j = 0; j < xml.ChildNodes[i].ChildNodes.Count; j++)
							{
								switch(xml.ChildNodes[i].ChildNodes[j].Name)
								{
									case "IE_CaFileLocation":
										xml.ChildNodes[i].ChildNodes[j].InnerText = IE_CaFileLocation.ToString() ;
										break;

									case "CaFileLocation":
										xml.ChildNodes[i].ChildNodes[j].InnerText = CaFileLocation ;
										break;

									//顏色設定檔名稱
									case "ColorFileName" :
										xml.ChildNodes[i].ChildNodes[j].InnerText = ColorFileName ;
										break ;

									case "CloseWindowState": 
										xml.ChildNodes[i].ChildNodes[j].InnerText = app.CloseWindowState; 
										break;

									case "QuotationBoardFontSize" :
										// float.ToString uses the current culture, matching the
										// float.Parse in LoadXml.
										xml.ChildNodes[i].ChildNodes[j].InnerText = QuotationBoardFontSize.ToString();
										break;
									
									case "QuotationBoardFontName" :
										xml.ChildNodes[i].ChildNodes[j].InnerText = QuotationBoardFontName ;
										break ;

									case "EnableDDE":
										xml.ChildNodes[i].ChildNodes[j].InnerText = app.EnableDDE.ToString(); 
										break ;

								}
							}
						}
					}
					// Rewrites the same file in place.
					xml.Save(fileName);
			}
			catch (System.Exception exc)
			{
				// Only the exception message is logged, without the stack trace.
				EventLogs.WriteErrorLog("AppSets.WriteXml" + exc.Message);
			}
		}
	}
}
