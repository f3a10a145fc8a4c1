using System;
using System.Reflection;

namespace Jalnotec.Common
{
	/// <summary>
	/// 在 Console 輸入一個錯誤的訊號
	/// </summary>
	public class ConsoleMessage
	{
		#region OutputError
		/// <summary>
		/// 在 Console 輸入一個錯誤的訊號
		/// </summary>
		/// <param name="message">錯誤的訊息</param>
		/// <param name="assembly">Assembly 的資訊</param>
		public static void OutputErrorToConsole(string message, AssemblyName assembly)
		{
			// Error lines carry no timestamp, unlike the other kinds. The AssemblyName overload
			// prints FullName and throws if assembly is null.
			Console.WriteLine("[" + assembly.FullName + " - Error] : " + message);
		}//public static void OutputErrorToConsole(string message, AssemblyName assembly)

		/// <summary>
		/// 在 Console 輸入一個錯誤的訊號
		/// </summary>
		/// <param name="message">錯誤的訊息</param>
		/// <param name="assembly">Assembly 的名稱</param>
		public static void OutputErrorToConsole(string message, string assembly)
		{
			// Same format as the AssemblyName overload, but the name is printed as given.
			Console.WriteLine("[" + assembly + " - Error] : " + message);
		}//public static void OutputErrorToConsole(string message, string assembly)
		#endregion

		#region OutputNormal
		/// <summary>
		/// 在 Console 中輸出一個一般的訊號
		/// </summary>
		/// <param name="message">訊息</param>
		/// <param name="assembly">Assembly 的資訊</param>
		public static void OutputNormalToConsole(string message, AssemblyName assembly) 
		{
			string strHour, strMin, strSec, strTime;

			strHour = DateTime.Now.Hour.ToString();
			strMin = DateTime.Now.Minute.ToString();
			strSec = DateTime.Now.Second.ToString();				

			// The parts are not zero-padded, so 9:05:03 prints as 9:5:3. Each part reads
			// DateTime.Now separately, so a line built across a second boundary can mix values.
			strTime = strHour + ":" + strMin + ":" + strSec;
			// Output looks like "[name - Normal] : 9:5:3 : message".
			Console.WriteLine("[" + assembly.FullName + " - Normal] : " + strTime + " : " + message);
		}//public static void OutputNormalToConsole(string message, AssemblyName assembly) 

		/// <summary>
		/// 在 Console 中輸出一個一般的訊號
		/// </summary>
		/// <param name="message">訊息</param>
		/// <param name="assembly">Assembly 的名稱</param>
		public static void OutputNormalToConsole(string message, string assembly) 
		{
			string strHour, strMin, strSec, strTime;

			strHour = DateTime.Now.Hour.ToString();
			strMin = DateTime.Now.Minute.ToString();
			strSec = DateTime.Now.Second.ToString();				

			// Same time format as the AssemblyName overload, with no zero padding, for example
			// 14:7:9.
			strTime = strHour + ":" + strMin + ":" + strSec;
			Console.WriteLine("[" + assembly + " - Normal] : " + strTime + " : " + message);
		}//public static void OutputNormalToConsole(string message, string assembly) 
		#endregion
		
		#region OutputWarning
		/// <summary>
		/// 在 Console 輸入一個警告訊號
		/// </summary>
		/// <param name="message">警告訊息</param>
		/// <param name="assembly">Assembly 的資訊</param>
		public static void OutputWarningToConsole(string message, AssemblyName assembly)
		{
			string strHour, strMin, strSec, strTime;

			strHour = DateTime.Now.Hour.ToString();
			strMin = DateTime.Now.Minute.ToString();
			strSec = DateTime.Now.Second.ToString();				

			// Same unpadded time format, tagged Warning.
			strTime = strHour + ":" + strMin + ":" + strSec;
			Console.WriteLine("["+assembly.FullName + " - Warning] : " + strTime + " : " + message);
		}//public static void OutputWarningToConsole(string message, AssemblyName assembly)

		/// <summary>
		/// 在 Console 輸入一個警告訊號
		/// </summary>
		/// <param name="message">警告訊息</param>
		/// <param name="assembly">Assembly 的名稱</param>
		public static void OutputWarningToConsole(string message, string assembly)
		{
			string strHour, strMin, strSec, strTime;

			strHour = DateTime.Now.Hour.ToString();
			strMin = DateTime.Now.Minute.ToString();
			strSec = DateTime.Now.Second.ToString();				

			// Same unpadded time format, tagged Warning, with the name printed as given.
			strTime = strHour + ":" + strMin + ":" + strSec;
			Console.WriteLine("[" + assembly + " - Warning] : " + strTime + " : " + message);
		}//public static void OutputWarningToConsole(string message, string assembly)
		#endregion

		#region OutputSecurity
		/// <summary>
		/// 在 Console 中輸入一個 Security 的訊號
		/// </summary>
		/// <param name="message">訊息</param>
		/// <param name="assembly">Assembly 的資訊</param>
		public static void OutputSecurityToConsole(string message, AssemblyName assembly)
		{
			string strHour, strMin, strSec, strTime;

			strHour = DateTime.Now.Hour.ToString();
			strMin = DateTime.Now.Minute.ToString();
			strSec = DateTime.Now.Second.ToString();				

			// Same unpadded time format, tagged Security.
			strTime = strHour + ":" + strMin + ":" + strSec;
			Console.WriteLine("[" + assembly.FullName + " - Security] : " + strTime + " : " + message);
		}//public static void OutputSecurityToConsole(string message, AssemblyName assembly)

		/// <summary>
		/// 在 Console 中輸入一個 Security 的訊號
		/// </summary>
		/// <param name="message">訊息</param>
		/// <param name="assembly">Assembly 的名稱</param>
		public static void OutputSecurityToConsole(string message, string assembly)
		{
			string strHour, strMin, strSec, strTime;

			strHour = DateTime.Now.Hour.ToString();
			strMin = DateTime.Now.Minute.ToString();
			strSec = DateTime.Now.Second.ToString();				

			// Same unpadded time format, tagged Security, with the name printed as given.
			strTime = strHour + ":" + strMin + ":" + strSec;
			Console.WriteLine("[" + assembly + " - Security] : " + strTime + " : " + message);
		}//public static void OutputSecurityToConsole(string message, string assembly)
		#endregion
		
		#region OutputDevelop
		/// <summary>
		/// 在 Console 中輸出 Develop 的訊號
		/// </summary>
		/// <param name="message">訊息</param>
		/// <param name="assembly">Assembly 的資訊</param>
		public static void OutputDevelopToConsole(string message, AssemblyName assembly)
		{
			string strHour, strMin, strSec, strTime;

			strHour = DateTime.Now.Hour.ToString();
			strMin = DateTime.Now.Minute.ToString();
			strSec = DateTime.Now.Second.ToString();				

			// Same unpadded time format, tagged Develop.
			strTime = strHour + ":" + strMin + ":" + strSec;
			Console.WriteLine("[" + assembly.FullName + " - Develop] : " + strTime + " : " + message);
		}//public static void OutputDevelopToConsole(string message, AssemblyName assembly)

		/// <summary>
		/// 在 Console 中輸出 Develop 的訊號
		/// </summary>
		/// <param name="message">訊息</param>
		/// <param name="assembly">Assembly 的名稱</param>
		public static void OutputDevelopToConsole(string message, string assembly)
		{
			string strHour, strMin, strSec, strTime;

			strHour = DateTime.Now.Hour.ToString();
			strMin = DateTime.Now.Minute.ToString();
			strSec = DateTime.Now.Second.ToString();				

			// Same unpadded time format, tagged Develop, with the name printed as given.
			strTime = strHour + ":" + strMin + ":" + strSec;
			Console.WriteLine("[" + assembly + " - Develop] : " + strTime + " : " + message);
		}//public static void OutputDevelopToConsole(string message, string assembly)
		#endregion
	}
}
