/*
 * Fetches an XML document from a URL and parses it into an XmlDataDocument, either blocking
 * through load or in the background through load_Async, whose completion handler parses the
 * response and raises LoadCompleted. Both paths share one WebClient and apply the public proxy
 * before each request. Failures are written to the error log, shown in a message box when
 * showDialog is set, and reported as a null document.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Windows.Forms;
using DALREBEX.GALDELOR;
using GlobalVInfo = DALREBEX.GALDELOR.GlobalVInfo;
using Jalnotec.Common;
namespace Jalnotec.Client
{
	public class LoadXML
	{
		#region Private Members
		/// <summary>
		/// Single client reused by every call; it runs one request at a time, so starting a second
		/// asynchronous load before the first completes fails inside load_Async and is only logged.
		/// </summary>
		private WebClient wc;
		private Stream instream;
		#endregion

		public System.Net.WebProxy proxy;
		public bool showDialog=true;

		/// <summary>
		/// Handlers receive the client and the parsed document, or null on failure; the value a
		/// handler returns is not used by wc_OpenReadCompleted.
		/// </summary>
		public delegate XmlDataDocument LoadCompletedHander(WebClient client, XmlDataDocument xmlResult);

		private LoadCompletedHander LoadCompletedEvent;

		public event LoadCompletedHander LoadCompleted
		{
			add
			{
				LoadCompletedEvent += value;
			}
			remove
			{
				LoadCompletedEvent -= value;
			}
		}

		public LoadXML()
		{

			wc = new WebClient();//宣告一個WebClient的機件
			wc.OpenReadCompleted += new OpenReadCompletedEventHandler(wc_OpenReadCompleted);//宣告當WC下載完成時，要呼叫什麼method
            if (GlobalVInfo.Network.proxy != null)
            {
                proxy = GlobalVInfo.Network.proxy;
            }
            
        }

		/// <summary>
		/// 下載及轉換XML檔成XmlDocument物件
		/// </summary>
		/// <param name="sURL">來源XML檔URL路徑</param>
		/// <returns>XmlDataDocument物件</returns>
		public XmlDataDocument load(string sURL)
		{
			string stringResult="";
			XmlDataDocument xmlResult=null;
			// The proxy is applied on each call, so replacing the public field after construction
			// takes effect on the next load.
			if(proxy!=null)
			{
				wc.Proxy = proxy;
			}
			try
			{

                instream = wc.OpenRead(sURL); // 下載該檔
			}
            
			catch(Exception e)
			{
				EventLogs.WriteErrorLog("載入失敗\tURL="+sURL+"\n"+e.ToString());
				if(showDialog)
				{
					MessageBox.Show("載入失敗\nURL="+sURL+"\n"+e.ToString());
				}
				
				// A failed request returns here before parsing, so instream is always assigned
				// when the second try block and its finally run.
				return null;
			}
			try
			{
				xmlResult = new XmlDataDocument(); // 指定解析器
				// With no resolver, external DTDs or entities referenced by the document are not
				// fetched while loading.
				xmlResult.XmlResolver = null;
				 
				xmlResult.Load(instream);  
				instream.Close();
			}
			catch(Exception e)
			{
				EventLogs.WriteErrorLog("載入xml失敗\tURL="+sURL+"\n\tString="+stringResult+"\nException : "+e.ToString());
				if(showDialog)
				{
					MessageBox.Show("載入xml失敗\nURL="+sURL+"\n\tString="+stringResult+"\nException : "+e.ToString());
				}

				return null;									
			}
			finally
			{
				instream.Close();
			}
			if(xmlResult==null)
			{
				EventLogs.WriteErrorLog("(xmlResult==null)\t\t"+sURL);				
			}
			return xmlResult;
		}//end load

		public void load_Async(string sURL)
		{
			if(proxy!=null)
			{
				wc.Proxy = proxy;
			}
			try
			{
				wc.OpenReadAsync(new Uri(sURL));
			}
			catch(Exception e)
			{
				EventLogs.WriteErrorLog("載入失敗OpenReadAsync \tURL="+sURL+"\n"+e.ToString());
				if(showDialog)
				{
					MessageBox.Show("載入失敗 OpenReadAsync \nURL="+sURL+"\n"+e.ToString());
				}
			}
		}//end load_Async

		private void wc_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
		{
			WebClient client=null;
			Stream newStream=null;
			XmlDataDocument xmlResult=null;
			try
			{
				// e.Result throws when the request failed or was cancelled; that lands in the
				// catch, and subscribers are still called with a null document.
				client = (WebClient)sender;
				newStream = e.Result;
				xmlResult = loadFromStream(newStream);
			}
			catch(Exception ex)
			{
				xmlResult=null;
				EventLogs.WriteLine("LoadXML() : "+client+"\t Exception : "+ex.ToString());			
			}
			finally
			{				
				if(newStream != null)
					newStream.Close();	
			}
			if(LoadCompletedEvent!=null)
			{
				LoadCompletedEvent(client, xmlResult);
			}
		}

		public XmlDataDocument loadFromStream(Stream instream)
		{
			XmlDataDocument xmlResult=null;
			xmlResult = new XmlDataDocument(); // 指定解析器
			xmlResult.XmlResolver = null;
			xmlResult.Load(instream);  
			return xmlResult;
		}

		/// <summary>
		/// 取出節點文字內容
		/// </summary>
		/// <param name="node">目標節點</param>
		/// <returns>節點文字內容</returns>
		public static string getNodeValue(XmlNode node)
		{
			// A missing node yields null rather than an empty string, so callers can tell an
			// absent element from an empty one such as <a/>, which gives "".
			string result = "";
			if(node == null)
			{
				result = null;
			}
			else
			{
				result = node.InnerText;
			}
			return result;
		}

	}//end LoadXML
}
