using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Jalnotec.Common;

namespace Rensaren.Order
{
	/// <summary>
	/// The product files the order boxes check orders against: the ones RobotForm holds
	/// (FutureOrderXML, OptionOrderXML, FutureGLOrderXML, FutureGLOptXML) when it is running and
	/// has them, else read from the same Data files RobotForm reads them from
	/// (Data\fbmcob.xml, Data\fbmrfo.xml, Data\InitData.xml).
	/// </summary>
	internal class OrderXmlFiles
	{
		public static XmlDocument Future
		{
			get { return Pick(Robot == null ? null : Robot.FutureOrderXML, Path.Combine("Data", "fbmcob.xml")); }
		}

		public static XmlDocument Option
		{
			get { return Pick(Robot == null ? null : Robot.OptionOrderXML, Path.Combine("Data", "fbmrfo.xml")); }
		}

		public static XmlDocument GL
		{
			get { return Pick(Robot == null ? null : Robot.FutureGLOrderXML, Path.Combine("Data", "InitData.xml")); }
		}

		/// <summary>
		/// The overseas options file has no local copy; null when RobotForm has not loaded it.
		/// </summary>
		public static XmlDocument GLOpt
		{
			get
			{
				global::Robot.RobotForm robot = Robot;
				if (robot != null && robot.FutureGLOptXML != null && robot.FutureGLOptXML.DocumentElement != null)
					return robot.FutureGLOptXML;
				return null;
			}
		}

		private static global::Robot.RobotForm Robot
		{
			get
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f is global::Robot.RobotForm)
						return (global::Robot.RobotForm)f;
				}
				return null;
			}
		}

		private static XmlDocument Pick(XmlDocument held, string fileName)
		{
			if (held != null && held.DocumentElement != null)
				return held;
			XmlDocument doc = new XmlDataDocument();
			try
			{
				if (File.Exists(fileName))
				{
					using (StreamReader sr = new StreamReader(fileName, Encoding.UTF8))
					{
						doc.Load(sr.BaseStream);
					}
				}
				else
				{
					EventLogs.WriteLine("下單匣 xml 檔案不存在 : " + fileName);
				}
			}
			catch (Exception ex)
			{
				EventLogs.WriteErrorLog("讀取下單匣 xml 檔案 " + fileName + " : " + ex.Message);
			}
			return doc;
		}
	}
}
