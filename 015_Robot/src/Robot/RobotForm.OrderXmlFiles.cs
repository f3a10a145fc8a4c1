/*
 * Prepares the three XmlDataDocument fields that the order boxes use. A background thread creates
 * any missing document, loads them through ReadOrderXmlFile, sets DownloadOrderXMLFilesFlag and
 * removes itself from list_thread. DownloadOrderxml loads each document from its configured source
 * and saves it into Data\, logging each file's success or failure on its own.
 */
using System;
using System.Xml;
using Jalnotec.Common;

namespace Robot
{
	public partial class RobotForm : System.Windows.Forms.Form
	{
		#region 下單所需的xml檔
		/// <summary>
		/// 背景讀取下單匣所需的xml檔 (不存在時先下載)
		/// </summary>
		private void DownloadOrderXMLFiles()
		{
			if (FutureOrderXML == null) FutureOrderXML = new XmlDataDocument();
			if (OptionOrderXML == null) OptionOrderXML = new XmlDataDocument();
			if (FutureGLOrderXML == null) FutureGLOrderXML = new XmlDataDocument();
			ReadOrderXmlFile();
			// Set only after ReadOrderXmlFile returns.
			DownloadOrderXMLFilesFlag = true;
			// Removes the calling thread, so this must run as the body of a thread held in
			// list_thread.
			this.list_thread.Remove(System.Threading.Thread.CurrentThread);
		}

		/// <summary>
		/// 下載期貨、期貨GL及選擇權的定單檔到 Data\
		/// </summary>
		private void DownloadOrderxml()
		{
			DownloadOrderxml(System.Configuration.ConfigurationSettings.AppSettings["FutureOrderXMLPath"], "Data\\fbmcob.xml", FutureOrderXML);
			DownloadOrderxml(System.Configuration.ConfigurationSettings.AppSettings["FutureGLOrderXMLPath"], "Data\\InitData.xml", FutureGLOrderXML);
			DownloadOrderxml(System.Configuration.ConfigurationSettings.AppSettings["OptionOrderXMLPath"], "Data\\fbmrfo.xml", OptionOrderXML);
		}

		private void DownloadOrderxml(string sourceFileName, string destinationFilename, XmlDataDocument xmldoc)
		{
			try
			{
				// With no resolver, DTDs and external resources in the source are not fetched.
				xmldoc.XmlResolver = null;
				xmldoc.Load(sourceFileName);
				xmldoc.Save(destinationFilename);
				EventLogs.WriteLine("下載成功 : " + sourceFileName);
			}
			catch (Exception exc)
			{
				EventLogs.WriteErrorLog("下載失敗 : " + sourceFileName + " " + exc.Message, this.assemblyname);
			}
		}
		#endregion
	}
}
