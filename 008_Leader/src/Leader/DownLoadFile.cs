/*
 * Holds the details of one downloadable file, copied from a DataRow column by column in the
 * constructor. Every value is kept as text except the date. The ZIP name and URL are read only
 * when the caller says the row has those columns.
 */
using System;
using System.Data;

namespace Leader
{
	/// <summary>
	/// DownLoadFile 的摘要说明。
	/// </summary>
	internal class DownLoadFile
	{
		private string name;
		private string path;
		private bool isZIPCol;
		private DateTime date;
		private string size;
		private string version;
		
		private string downlaodurl;
		private string downlaodurlZIP;

		private string nameZIP;
		
		public string Name
		{
			get{return name;}
			set{name = value;}
		}
		public string Path
		{
			get{return path;}
			set{path = value;}
		}
		public DateTime Date
		{
			get{return date;}
			set{date = value;}
		}
		public string Size
		{
			get{return size;}
			set{size = value;}
		}
		public string Version
		{
			get{return version;}
			set{version = value;}
		}
		public string DownloadUrl
		{
			get{return downlaodurl;}
			set{downlaodurl = value;}
		}
		public string DownloadUrlZIP
		{
			get{return downlaodurlZIP;}
			set{downlaodurlZIP = value;}
		}
		public string NameZIP
		{
			get{return nameZIP;}
			set{nameZIP = value;}
		}
		public bool IsZIPCol
		{
			get{return isZIPCol;}
			set{isZIPCol = value;}
		}
		public DownLoadFile(DataRow dr,bool isZIPCol)
		{
			try
			{
				name = dr["Name"].ToString();
				path = dr["Path"].ToString();
				// An empty or unparseable Date value makes DateTime.Parse throw a FormatException,
				// which the catch below logs and rethrows.
				date = DateTime.Parse(dr["Date"].ToString());
				size = dr["Size"].ToString();
				version = dr["Version"].ToString();
				downlaodurl = dr["DownloadURL"].ToString();
				// The ZIP fields start as empty strings, so they are never null when the row has
				// no ZIP columns.
				downlaodurlZIP = "";
				nameZIP = "";
				// Indexing a DataRow by a column name it lacks throws an ArgumentException, so the
				// ZIP columns are read only when the caller passes true.
				if(isZIPCol)
				{
					downlaodurlZIP = dr["DownloadURLZIP"].ToString();
					nameZIP = dr["NameZIP"].ToString();
				}
			}
			catch(Exception e)
			{
				// Any failure is written to the console and then passed on to the caller, so no
				// partly filled object comes back.
				Console.WriteLine("DownLoadFile() Exception : "+e.ToString());
				throw;
			}
			
		}
	}
}
