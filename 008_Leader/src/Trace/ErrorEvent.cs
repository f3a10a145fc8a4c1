/*
 * Holds one captured error as plain values that can be set and read: when it happened, its
 * message, the file it is written to and its log type from Normal.Logs.EventLogs.
 */
using System;
using System.Diagnostics;
using static Normal.Logs.EventLogs;

namespace Trace
{
	/// <summary>
	/// 定义捕获异常类
	/// </summary>
	public class ErrorEvent:IError
	{
		//最新的错误事件发生时间
		private DateTime errortime;
		//错误信息
		private string message;
		//错误信息存储文件
		private string errorassembly;
		//错误类型
		private LogType type;

		#region 错误发生时间
		public DateTime ErrorTime
		{
			get{return errortime;}
			set{errortime = value;}
		}
		#endregion

		#region 错误信息
		public string Message
		{
			get{return message;}
			set{message = value;}
		}
		#endregion
		#region 错误信息的输出文件
		public string ErrorAssembly
		{
			get{return errorassembly;}
			set{errorassembly = value;}
		}
		#endregion
		#region 错误类型
		/// <summary>
		/// This property is named in lower case, so callers must write logtype here, unlike LogType
		/// on ErrorEventArgs.
		/// </summary>
		public LogType logtype
		{
			get{return type;}
			set{type = value;}
		}
		#endregion
	}
}
