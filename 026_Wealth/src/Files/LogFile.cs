/*
 * Appends timestamped text lines to a log file, creating the file's folder when it is missing. The
 * constructor opens one write stream that is kept until Close. Each WriteLine seeks to the end
 * before writing and then flushes, so text goes after any existing content and reaches the file at
 * once. After Close, later calls do nothing, because the closed stream no longer reports CanWrite.
 */
using System;
using System.Text;
using System.IO;

namespace Wealth.Files
{
	public class LogFile
	{
		public enum MessageType
		{
			Err,
			Wrg,
			Msg,
			Str,
			End,
			Ini
		}

		public enum MessageLevel
		{
			Normal,
			Memo,
			PS
		}

		private FileStream fs;
		private StreamWriter w;
	
		private string m_FileName = @".\LogFile.log";

		public LogFile(string FileName)
		{
			m_FileName = FileName;
			// A folder is created only when the path names one; a bare file name resolves against
			// the working directory.
			if ( !string.IsNullOrEmpty(Path.GetDirectoryName(FileName)) && !Directory.Exists(Path.GetDirectoryName(FileName)) )
				Directory.CreateDirectory(Path.GetDirectoryName(FileName));

			fs = new FileStream(m_FileName, FileMode.OpenOrCreate, FileAccess.Write );
			w = new StreamWriter(fs, Encoding.Unicode );
			w.AutoFlush = true;
		}

		public void WriteLine(MessageType type, MessageLevel level, string Log)
		{
			if ( !fs.CanWrite )
				return;

			// Msg gets three spaces, the same width as the other three-letter type names, so an
			// Err line reads like "09:15:02.250 ErrDisk full".
			string h = "   ";
			if ( type != MessageType.Msg )
				h = type.ToString();

			// OpenOrCreate starts at offset 0, so this seek is what keeps earlier lines from being
			// overwritten.
			fs.Seek(0, SeekOrigin.End);
			switch ( level )
			{
			    case MessageLevel.Normal:
				    w.WriteLine( DateTime.Now.ToString("HH:mm:ss.fff") + " " + h + Log);
				    break;

			    case MessageLevel.Memo:
				    w.WriteLine( DateTime.Now.ToString("HH:mm:ss.fff") + "    " + Log);
				    break;

			    case MessageLevel.PS:
				    w.WriteLine( DateTime.Now.ToString("HH:mm:ss.fff") + "       " + Log);
				    break;

			    // Reached only by a level value outside the three named ones, such as a cast
			    // integer.
			    default:
				    w.WriteLine( DateTime.Now.ToString("HH:mm:ss.fff") + " " + Log);
				    break;
			} //switch
			w.Flush();
		} //WriteLine

		public void WriteLine(string Log)
		{
			if ( !fs.CanWrite )
				return;

			fs.Seek(0, SeekOrigin.End);
			w.WriteLine( Log );
			w.Flush();
		} //WriteLine


		public void Close()
		{
			if ( fs.CanWrite )
			{
                w.Flush();
				w.Close();
				fs.Close();
			} //if
		} //Close

    } //class LogFile
}
