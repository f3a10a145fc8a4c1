/*
 * Carries the same four values as ErrorEvent (time, message, log type and output file) inside an
 * EventArgs, so they can be passed along with a .NET event.
 */
using System;
using static Normal.Logs.EventLogs;

namespace Trace
{
	/// <summary>
	/// Summary description for ErrorEventArgs.
	/// </summary>
	public class ErrorEventArgs:EventArgs
	{
		//最新的错误事件发生时间
		private DateTime happenedtime;
		//错误信息
		private string message;
		//记录的日志类型
		private LogType logtype;
		//错误信息输出文件
		private string errorassembly;

		#region 错误发生时间的属性
		/// <summary>
		/// Nothing sets defaults, so an unassigned HappenedTime is DateTime.MinValue and an
		/// unassigned LogType is the enum's zero value.
		/// </summary>
		public DateTime HappenedTime
		{
			get{return happenedtime;}
			set{happenedtime = value;}
		}
		#endregion

		#region 错误信息的属性
		public string Message
		{
			get{return message;}
			set{message = value;}
		}
		#endregion

		#region 错误信息的保存类型
		public LogType LogType
		{
			get{return logtype;}
			set{logtype = value;}
		}
		#endregion

		#region 错误信息的输出文件
		public string ErrorAssembly
		{
			get{return errorassembly;}
			set{errorassembly = value;}
		}
		#endregion
	}
}
