/*
 * Writes timestamped lines to daily text logs under LogDirectory\Logs, named by day of month, so
 * the same file is appended to in every month. The public Write methods add a category word and
 * pass the text to the private WriteLog; the overloads taking an AssemblyName also echo it to the
 * console through ConsoleMessage. Before each append, a file already over 1 MB is renamed with a
 * time suffix so that a fresh file starts. The private WriteLog hands an AutoResetEvent between
 * callers to space out writes, while WriteLog(str, filename) writes to a separately named file
 * without it. The class also writes Windows event-log audit entries and dumps a DataSet's first
 * table.
 */
using System;
using System.IO ;
using System.Collections ;
using System.Data ;
using System.Diagnostics;
using System.Threading ;
using System.Reflection ;

namespace Jalnotec.Common
{
	/// <summary>
	/// Summary description for EventLogs.
	/// </summary>
	public class EventLogs
	{
        /// <summary>
        /// Captured when the class is first used; changing the current directory later does not
        /// move the logs unless this field is reassigned.
        /// </summary>
        public static string LogDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// 1024 * 1024 = 1,048,576 bytes. The size is checked before appending, so a file is rolled
        /// on the first write after it passes this limit.
        /// </summary>
        private static int mFileSize = (1024 * 1024); // 1M 
		/// <summary>
		/// Starts unsignalled, and WriteLog calls Set after each write, releasing one waiting
		/// caller.
		/// </summary>
		private static AutoResetEvent ThreadResetEvent = new AutoResetEvent(false);
		private static ArrayList LogMsgList = new ArrayList();

		/// <summary>
		/// 初始化 EventLogs 物件
		/// </summary>
		public EventLogs()
		{
		}


		/// <summary>
		/// 寫入稽核事件
		/// </summary>
		/// <param name="str"></param>
		public static void WriteSuccessAuditToWindowsEvent(string str)
		{
			try
			{
				// Creating an event source generally needs administrative rights; any failure here
				// is recorded in the text log instead.
				if (!EventLog.SourceExists("MyOption"))
				{
					EventLog.CreateEventSource("MyOption","MyOptionEvent");
				}
				EventLog.WriteEntry("MyOption", str, EventLogEntryType.SuccessAudit);
			}
			catch (Exception)
			{
				WriteLog("寫入稽核事件發生錯誤");
			}
		}

        /// <summary>
        /// 在Log中寫入一行指定字串
        /// </summary>
        /// <param name="str">欲寫入Log的字串</param>
        public static void WriteLine(string str)
        {
            WriteLog(str);
        }

		/// <summary>
		/// 寫一個錯誤的 Log
		/// </summary>
		/// <param name="str"></param>
		public static void WriteErrorLog(string str)
		{			
			WriteLog("錯誤 " + str);
		}		

		/// <summary>
		/// 寫一個錯誤的 Log
		/// </summary>
		/// <param name="str"></param>
		public static void WriteErrorLog(string str, AssemblyName assemblyname)
		{
			WriteLog("錯誤 " + str);
			ConsoleMessage.OutputErrorToConsole(str, assemblyname) ;
		}		

		/// <summary>
		/// 寫一個安全的 Log
		/// </summary>
		/// <param name="str"></param>
		public static void WriteSecurity(string str)
		{
			WriteLog("安全 " + str);
		}		

		/// <summary>
		/// 寫一個安全的 Log
		/// </summary>
		/// <param name="str"></param>
		public static void WriteSecurity(string str, AssemblyName assemblyname)
		{
			WriteLog("安全 " + str);
			ConsoleMessage.OutputSecurityToConsole(str, assemblyname) ;
		}		

		/// <summary>
		/// 寫一個警告的 Log
		/// </summary>
		/// <param name="str"></param>
		public static void WriteWarring(string str)
		{
			WriteLog("警告 " + str);
		}
		
		/// <summary>
		/// 寫一個警告的 Log
		/// </summary>
		/// <param name="str"></param>
		public static void WriteWarring(string str, AssemblyName assemblyname)
		{
			WriteLog("警告 " + str);
			ConsoleMessage.OutputWarningToConsole(str, assemblyname) ;
		}

		/// <summary>
		/// 請勿使用!! 寫一個錯誤回報的 Log
		/// </summary>
		/// <param name="str"></param>
		public static void WriteReportLog(string str)
		{			
			// Goes to the two-argument overload, which writes to a file such as
			// Logs\Report_05.log.
			WriteLog(str, "Report");
		}

		/// <summary>
		/// 寫一個開發訊息的 Log
		/// </summary>
		/// <param name="str"></param>
		public static void DevelopWriteLog(string str)
		{
			WriteLog("開發 " + str);
		}

		/// <summary>
		/// 寫一個開發訊息的 Log
		/// </summary>
		/// <param name="str"></param>
		public static void DevelopWriteLog(string str, AssemblyName assemblyname)
		{
			WriteLog("開發 " + str);
			ConsoleMessage.OutputDevelopToConsole(str, assemblyname);
		}

		/// <summary>
		/// 寫入更新成功
		/// </summary>
		/// <param name="str"></param>
		public static void WriteUpdateEvent(string str)
		{
			WriteLog("下載 " + str + " 成功");
		}

		private static void WriteLog(string str)
		{
			// Example: on the 5th the path is LogDirectory\Logs\05.txt, and the same name is
			// reused on the 5th of every month.
			string tmp_file =System.DateTime.Now.Day.ToString().PadLeft(2,'0') + ".txt" ;
			tmp_file = LogDirectory + @"\Logs\" + tmp_file;

			// Waits up to one second for the previous writer's Set. On timeout it writes anyway,
			// so overlapping writers are limited but not excluded.
			try {ThreadResetEvent.WaitOne(1000, false);}
			catch (Exception) {}

			try
			{
				if (File.Exists(tmp_file)) 
				{
					FileInfo objInfo = new FileInfo(tmp_file);
					if(objInfo.Length > mFileSize)
					{
						try
						{
							string tmp_file2;
							// The rolled name appends the time to the full path; e.g. 05.txt
							// becomes 05.txt_143015123.txt.
							tmp_file2 = System.DateTime.Now.ToString("_HHmmssfff") +  ".txt";
							tmp_file2 = tmp_file + tmp_file2;
							File.Move(tmp_file, tmp_file2);
						}
						catch(System.Exception)
						{}
					}
				}

                // AppendText creates the file if it is missing. If the Logs folder does not exist,
                // the call fails and the general catch prints the message to the console.
                TextWriter sw = File.AppendText(tmp_file);
				try
				{
					sw.WriteLine(System.DateTime.Now.ToString("dd HH:mm:ss.fff") + ": " + str);
					sw.Flush();
					sw.Close();
				}
				finally
				{
					if (sw != null)
					{
						((IDisposable)sw).Dispose();
					}
				}
			}
			catch ( UnauthorizedAccessException )
			{
				// When access is denied, the read-only flag is cleared so that a later write can
				// succeed; the current line is not written.
				FileInfo objInfo = new FileInfo(tmp_file);
				if ( (objInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly )
				{
					objInfo.Attributes = FileAttributes.Normal;
				}
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.Message + "\n" + str);
			}
			// Reached after the try and either handler finish, so the next waiting caller is
			// released even when the write failed.
			ThreadResetEvent.Set();
		}

		/// <summary>
		/// Same rolling and appending as WriteLog, but the file name gets the given prefix and a
		/// .log extension, e.g. Report_05.log, and there is no AutoResetEvent hand-off. A rolled
		/// file becomes e.g. Report_05.log_143015123.txt.
		/// </summary>
		public static void WriteLog(string str, string filename)
		{
			string tmp_file;
			tmp_file =System.DateTime.Now.Day.ToString().PadLeft(2,'0') + ".log" ;
			tmp_file = LogDirectory + @"\Logs\" +  filename + "_" + tmp_file;

			try
			{
				if (File.Exists(tmp_file)) 
				{
					FileInfo objInfo = new FileInfo(tmp_file);
					if(objInfo.Length > mFileSize)
					{
						try
						{
							string tmp_file2;
							tmp_file2 = System.DateTime.Now.ToString("_HHmmssfff") +  ".txt";
							tmp_file2 = tmp_file + tmp_file2;
							File.Move(tmp_file, tmp_file2);
						}
						catch(System.Exception)
						{}
					}
				}

                TextWriter sw = File.AppendText(tmp_file);
				try
				{
					sw.WriteLine(System.DateTime.Now.ToString("dd HH:mm:ss.fff") + ": " + str);
					sw.Flush();
					sw.Close();
				}
				finally
				{
					if (sw != null)
					{
						((IDisposable)sw).Dispose();
					}
				}
			}
			catch ( UnauthorizedAccessException )
			{
				FileInfo objInfo = new FileInfo(tmp_file);
				if ( (objInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly )
				{
					objInfo.Attributes = FileAttributes.Normal;
				}
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
		
		public static void WriteLogLock_Wolf(string str)
		{
			string tmp_file;
			tmp_file =System.DateTime.Now.Day.ToString().PadLeft(2,'0') + ".log" ;
			tmp_file = LogDirectory + @"\Logs\" + tmp_file;

			try
			{
				if (File.Exists(tmp_file)) 
				{
					FileInfo objInfo = new FileInfo(tmp_file);
					if(objInfo.Length > mFileSize)
					{
						try
						{
							string tmp_file2;
							tmp_file2 = System.DateTime.Now.ToString("_HHmmssfff") +  ".txt";
							tmp_file2 = tmp_file + tmp_file2;
							File.Move(tmp_file, tmp_file2);
						}
						catch(System.Exception)
						{
						}
					}
				}

				TextWriter sw = File.AppendText(tmp_file);
				try
				{
					sw.WriteLine(System.DateTime.Now.ToString("dd HH:mm:ss.fff") + ": " + str);
					sw.Flush();
					for (int i = 0; i<1000000000; i++)
					{
						System.Threading.Thread.Sleep(10);
					}
					sw.Close();
				}
				finally
				{
					if (sw != null)
					{
						((IDisposable)sw).Dispose();
					}
				}
			}
			catch ( UnauthorizedAccessException )
			{
				FileInfo objInfo = new FileInfo(tmp_file);
				if ( (objInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly )
				{
					objInfo.Attributes = FileAttributes.Normal;
				}
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}

		public static void UpdateFilelog(DataSet ds)
		{			
			try
			{
				if (ds != null)
				{
					// The path is relative to the current directory and the day is not
					// zero-padded, e.g. Logs\5.txt rather than WriteLog's 05.txt. Only Tables[0]
					// is written: each column name on its own line, then each row's values
					// separated by tabs.
					FileStream fs = new FileStream(@"Logs\" + System.DateTime.Now.Day.ToString()+".txt" ,FileMode.Append);
					StreamWriter sw = new StreamWriter(fs);
					sw.Write(System.DateTime.Now.ToLongTimeString() + "-------RobotUpdate.xml 清單內容--------");
					sw.WriteLine("\n");
					for(int i=0 ; i < ds.Tables[0].Columns.Count ; i++)
					{
						sw.Write(ds.Tables[0].Columns[i].ToString() + "\t\n"); 
					}
					for (int x=0 ; x< ds.Tables[0].Rows.Count ; x++)
					{
						for (int y=0 ; y< ds.Tables[0].Columns.Count ; y++)
						{						
							sw.Write(ds.Tables[0].Rows[x][y].ToString() + "\t");					
						}
						sw.Write("\n");
					}
					sw.Flush();
					fs.Close();
				}
			}
			catch(Exception Exc)
			{
				Console.Write ( Exc.ToString()) ;
			}
		}

	}//public class EventLogs
}//Jalnotec.Common
