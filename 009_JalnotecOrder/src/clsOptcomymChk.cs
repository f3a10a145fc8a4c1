/*
 * Answers lookups against one XML document of contract records and returns comma-joined strings
 * for the order form, with an empty string meaning no match. Product records are fbmcob nodes;
 * series records are fbmcom nodes with comno, comym, cp and stkprc children. InitLoadXml must be
 * called first. Until then initxmldoc is empty, its DocumentElement is null, and every lookup
 * except ComNameString throws.
 */
using System;
using System.Xml;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace Jalnotec.Order
{
	/// <summary>
	/// Summary description for clsOptcomymChk.
	/// </summary>
	public class clsOptcomymChk
	{
		public XmlDocument initxmldoc = new XmlDocument();
		
		/// <summary>
		/// Goes from 0 to 1 once InitLoadXml has stored the document; this class never reads it.
		/// </summary>
		public int ReadTime;
	
		public clsOptcomymChk()
		{
		}
		public void InitLoadXml(XmlDocument xmldoc)
		{
			try
			{
			
				ReadTime = 0;
                initxmldoc = xmldoc;
                ReadTime = 1;
			}
			catch(Exception ex)
			{
				throw ex;	
			}
		}
		
		
		

		
		/// <summary>
		/// Each fbmcob node adds "comno abbr,", and the last comma is cut. For example, two nodes
		/// give "A1 x,B2 y". Zero nodes return an empty string.
		/// </summary>
		public string ComboComnameXml()
		{
						
			string CHKydtxt = "";
			XmlNode root;		
			root = initxmldoc.DocumentElement;
			XmlNodeList nodes;
			nodes = root.SelectNodes(@"//fbmcob");			
			if(nodes.Count > 0)
			{
				for(int i=0;i<nodes.Count;i++)
				{			

					CHKydtxt = CHKydtxt+nodes.Item(i).SelectSingleNode("comno").InnerText
						     + " "+nodes.Item(i).SelectSingleNode("abbr").InnerText+",";
				}
				CHKydtxt = CHKydtxt.Substring(0,CHKydtxt.Length-1);
				
			}
			
						
			return CHKydtxt;
		
		}
		
	  /// <summary>
	  /// Collects distinct comym values, in document order, from series with this cp whose comno
	  /// starts with the given three characters. Duplicates are found by re-splitting the text
	  /// built so far. Substring(0,3) throws on a stored comno shorter than three characters.
	  /// </summary>
	  public string ComYMXmlString(string comno,string cp)
		{
						
			string CHKymtxt = "";
			XmlNode root;		
			root = initxmldoc.DocumentElement;
			XmlNodeList nodes;
			nodes = root.SelectNodes(@"//fbmcom[cp = '"+cp+"']");			
			if(nodes.Count > 0)
			{
				
				for(int i=0;i<nodes.Count;i++)
				{	
					if(nodes.Item(i).SelectSingleNode("comno").InnerText.Substring(0,3)==comno)
					{						
						string comym = nodes.Item(i).SelectSingleNode("comym").InnerText;

						if(CHKymtxt=="")
							CHKymtxt = CHKymtxt + comym +",";
						else{
							// For example, "202401,202402," becomes "202401,202402", which splits
							// into two entries that are compared to the new comym.
							string[] tmp = CHKymtxt.Substring(0,(CHKymtxt.Length-1)).Split(',');
							bool exits = false;
							for(int s=0;s<tmp.Length;s++)
							{
								if(tmp[s].ToString()==comym) 
								{
									exits=true;
									break;
								}
							}
							if(!exits)
								CHKymtxt = CHKymtxt + comym +",";
						}
					}

				}
				if(CHKymtxt.Length > 0)
					CHKymtxt = CHKymtxt.Substring(0,CHKymtxt.Length-1);
				
			}
						
			return CHKymtxt;
		}

		/// <summary>
		/// Returns "comno,comname" from the first matching fbmcob node. Errors are written to the
		/// console and give an empty string.
		/// </summary>
		public string ComNameString(string comno)
		{
		
			
			string CHKClassStr = "";
            try
            {
                XmlNode root;
                root = initxmldoc.DocumentElement;
                XmlNodeList nodes;
                nodes = root.SelectNodes(@"//fbmcob[comno='" + comno + "']");
                if (nodes.Count > 0)
                {
                    CHKClassStr = nodes.Item(0).SelectSingleNode("comno").InnerText + "," + nodes.Item(0).SelectSingleNode("comname").InnerText;

                }
            }
            catch (Exception Err) { Console.WriteLine(Err.Message); }
			return CHKClassStr;
		
		}
		
		  /// <summary>
		  /// Any length other than 6 is read as a month number; a single digit is zero-padded and a
		  /// year is prefixed. A month earlier than the current one rolls to next year. For
		  /// example, input "3" in October gives next year plus "03". A non-numeric month throws.
		  /// The stored comym of the first matching series is returned, or an empty string.
		  /// </summary>
		  public string ComYmClickCHK(string mm)
		{
			string CHKYm="";
			if(mm.Length != 6)
			{
				if(mm.Length == 1)
					mm = "0"+mm;
				int yy = Convert.ToInt16(DateTime.Now.Year);
				int iM = Convert.ToInt16(DateTime.Now.Month);
				if(Convert.ToInt16(mm)< iM)
				{
					yy = yy + 1;
					mm = yy.ToString() + mm.ToString();
				}
				else				
					mm = yy.ToString() + mm.ToString();				

				XmlNode root;		
				root = initxmldoc.DocumentElement;
				XmlNodeList nodes;
				nodes = root.SelectNodes(@"//fbmcom[comym='"+mm+"']");			
				if(nodes.Count > 0)
				{
					CHKYm = nodes.Item(0).SelectSingleNode("comym").InnerText;				
				}
			}
			else
			{
				XmlNode root;		
				root = initxmldoc.DocumentElement;
				XmlNodeList nodes;
				nodes = root.SelectNodes(@"//fbmcom[comym='"+mm+"']");			
				if(nodes.Count > 0)
				{
					CHKYm = nodes.Item(0).SelectSingleNode("comym").InnerText;				
				}
			}
			
				return CHKYm;
		}

		/// <summary>
		/// Lists stkprc for every series matching comym and cp whose comno starts with comname;
		/// repeated prices are kept.
		/// </summary>
		public string ComboXmlString(string comym,string cp,string comname)		
		{
			XmlNode root;
			
			
			string CHKydtxt = "";
			root = initxmldoc.DocumentElement;
			XmlNodeList nodes;
			nodes = root.SelectNodes(@"//fbmcom[comym='"+comym+"' and cp = '"+cp+"']");			
			if(nodes.Count > 0)
			{
				
				for(int i=0;i<nodes.Count;i++)
				{			
					if(nodes.Item(i).SelectSingleNode("comno").InnerText.Substring(0,3)==comname)
					{
						CHKydtxt = CHKydtxt+nodes.Item(i).SelectSingleNode("stkprc").InnerText+",";						
					}
				}

				if(CHKydtxt.Length > 0)
					CHKydtxt = CHKydtxt.Substring(0,CHKydtxt.Length-1);
			}
			
						
			return CHKydtxt;
		
		}

		/// <summary>
		/// Echoes the stored stkprc when an exact text match exists, so "100" and "100.0" do not
		/// match each other.
		/// </summary>
		public string StkprcChk(string comym,string cp,string STK)
		{
			string CHKydtxt = "";
			XmlNode root;
			root = initxmldoc.DocumentElement;
			XmlNodeList nodes;
			nodes = root.SelectNodes(@"//fbmcom[comym='"+comym+"' and cp = '"+cp+"' and stkprc = '"+STK+"']");			
			if(nodes.Count > 0)
			{
				CHKydtxt = nodes.Item(0).SelectSingleNode("stkprc").InnerText;
						
			}
			return CHKydtxt;
		}

	}
}
