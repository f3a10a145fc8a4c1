/*
 * Appends raw byte buffers to a file through one stream held until Close. When InsertNewPageCode
 * is set, each buffer is followed by a form-feed byte (0x0C).
 */
using System.IO;

namespace Wealth.Files
{
	public class RawDataFile
	{
		private FileStream fs;
		private string m_FileName = @".\RawData.log";

        public bool InsertNewPageCode = false;

		public RawDataFile(string FileName)
		{
			m_FileName = FileName;
			fs = new FileStream(m_FileName, FileMode.OpenOrCreate, FileAccess.Write );
		}

		public void WriteBytes(byte[] buffer)
		{
			// OpenOrCreate starts writing at offset 0, so seeking to the end is what keeps earlier
			// content.
			fs.Seek(0, SeekOrigin.End);
			fs.Write(buffer, 0, buffer.Length);

			if ( InsertNewPageCode )
				fs.WriteByte(0x0C);
		}

		public void Close()
		{
			fs.Close();
		}
    } //class RawDataFile
}
