/*
 * Fetches account position data as XML pages from a configured server and collects it into one
 * DataSet that holds a TW table and a GL table with identical columns. The constructor reads the
 * server base address and builds the empty schema. LoadPosition then walks the client login list.
 * For each eligible account it calls one of two TW loaders and then the GL loader. Each loader
 * downloads one XML document, turns each position element into a row of its table, and reports
 * whether it got that far. LoadPosition returns the shared DataSet if any loader reported success.
 */
using System;
using System.Data;
using System.Xml;
using System.Collections;
using Jalnotec.Common;
using Jalnotec.Client;

namespace Jalnotec.UI
{
	/// <summary>
	/// Keeps one DataSet for its whole lifetime. Every load call appends rows to it, and
	/// LoadPosition hands back that same instance, so a caller sees the rows from all calls made on
	/// this object.
	/// </summary>
	public class GetOI
	{
		/// <summary>
		/// Built once by initial() and shared by all three loaders, which look up its tables by the
		/// names "TW" and "GL". Nothing in this class clears them, so calling LoadPosition twice on
		/// one instance appends a second set of rows.
		/// </summary>
		DataSet dsOI;
		/// <summary>
		/// The field initializer for OIserver runs before this body, so the configured value
		/// replaces the empty string. If the "OrderSendURL" key is absent, AppSettings yields null,
		/// and the string concatenation in the loaders treats null as empty, so the URLs start
		/// directly with the page path.
		/// </summary>
		public GetOI()
		{
			OIserver = System.Configuration.ConfigurationSettings.AppSettings["OrderSendURL"];
			// The schema must exist before any loader runs, because each loader fetches its table
			// by name.
			initial();
		}

		/// <summary>
		/// Base address put in front of every page URL; each loader appends its own path and then
		/// the account's UK value.
		/// </summary>
		private string OIserver="";
		/// <summary>
		/// Builds the GL and TW tables with the same 38 columns in the same order, then adds both
		/// to the DataSet. Quantity columns are Int16, prices and the ...QTY2 columns are Single,
		/// and identifiers are strings. Loaders write doubles and ints into these columns, so the
		/// row setter converts them to the column types. Columns that a loader never sets hold
		/// DBNull.
		/// </summary>
		private void initial()
		{
			DataTable dtGL = new DataTable("GL");
			dtGL.Columns.Add("COMPANY",System.Type.GetType("System.String"));
			dtGL.Columns.Add("ACTNO",System.Type.GetType("System.String"));
			dtGL.Columns.Add("EXH",System.Type.GetType("System.String"));
			dtGL.Columns.Add("COMNO",System.Type.GetType("System.String"));
			dtGL.Columns.Add("COMYear",System.Type.GetType("System.String"));
			dtGL.Columns.Add("COMMonth",System.Type.GetType("System.String"));
			dtGL.Columns.Add("CALLPUT",System.Type.GetType("System.String"));
			dtGL.Columns.Add("STKPRC",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("COMYM",System.Type.GetType("System.String"));
			dtGL.Columns.Add("MKTPRC",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("BSOPTQTY",System.Type.GetType("System.Int16"));
			dtGL.Columns.Add("SSOPTQTY",System.Type.GetType("System.Int16"));
			dtGL.Columns.Add("BORDQTY",System.Type.GetType("System.Int16"));
			dtGL.Columns.Add("SORDQTY",System.Type.GetType("System.Int16"));
			dtGL.Columns.Add("BTRDQTY",System.Type.GetType("System.Int16"));
			dtGL.Columns.Add("BTRDPRC",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("STRDQTY",System.Type.GetType("System.Int16"));
			dtGL.Columns.Add("STRDPRC",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("BOSTQTY",System.Type.GetType("System.Int16"));
			dtGL.Columns.Add("SOSTQTY",System.Type.GetType("System.Int16"));
			dtGL.Columns.Add("BCOPTQTY",System.Type.GetType("System.Int16"));
			dtGL.Columns.Add("SCOPTQTY",System.Type.GetType("System.Int16"));
			dtGL.Columns.Add("BCOPTPRC1",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("BCOPTPRC2",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("BCOPTPRC3",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("SCOPTPRC1",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("SCOPTPRC2",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("SCOPTPRC3",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("BPRTLOS",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("SPRTLOS",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("BTRDQTY2",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("STRDQTY2",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("BSOPTPRC",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("SSOPTPRC",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("BSOPTPRC2",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("SSOPTPRC2",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("BSOPTPRC3",System.Type.GetType("System.Single"));
			dtGL.Columns.Add("SSOPTPRC3",System.Type.GetType("System.Single"));
			
			// Same column set as GL above. The TW loaders never set BSOPTPRC2, SSOPTPRC2,
			// BSOPTPRC3 or SSOPTPRC3, so those stay DBNull in TW rows.
			DataTable dtTW = new DataTable("TW");
			dtTW.Columns.Add("COMPANY",System.Type.GetType("System.String"));
			dtTW.Columns.Add("ACTNO",System.Type.GetType("System.String"));
			dtTW.Columns.Add("EXH",System.Type.GetType("System.String"));
			dtTW.Columns.Add("COMNO",System.Type.GetType("System.String"));
			dtTW.Columns.Add("COMYear",System.Type.GetType("System.String"));
			dtTW.Columns.Add("COMMonth",System.Type.GetType("System.String"));
			dtTW.Columns.Add("CALLPUT",System.Type.GetType("System.String"));
			dtTW.Columns.Add("STKPRC",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("COMYM",System.Type.GetType("System.String"));
			dtTW.Columns.Add("MKTPRC",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("BSOPTQTY",System.Type.GetType("System.Int16"));
			dtTW.Columns.Add("SSOPTQTY",System.Type.GetType("System.Int16"));
			dtTW.Columns.Add("BORDQTY",System.Type.GetType("System.Int16"));
			dtTW.Columns.Add("SORDQTY",System.Type.GetType("System.Int16"));
			dtTW.Columns.Add("BTRDQTY",System.Type.GetType("System.Int16"));
			dtTW.Columns.Add("BTRDPRC",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("STRDQTY",System.Type.GetType("System.Int16"));
			dtTW.Columns.Add("STRDPRC",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("BOSTQTY",System.Type.GetType("System.Int16"));
			dtTW.Columns.Add("SOSTQTY",System.Type.GetType("System.Int16"));
			dtTW.Columns.Add("BCOPTQTY",System.Type.GetType("System.Int16"));
			dtTW.Columns.Add("SCOPTQTY",System.Type.GetType("System.Int16"));
			dtTW.Columns.Add("BCOPTPRC1",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("BCOPTPRC2",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("BCOPTPRC3",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("SCOPTPRC1",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("SCOPTPRC2",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("SCOPTPRC3",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("BPRTLOS",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("SPRTLOS",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("BTRDQTY2",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("STRDQTY2",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("BSOPTPRC",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("SSOPTPRC",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("BSOPTPRC2",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("SSOPTPRC2",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("BSOPTPRC3",System.Type.GetType("System.Single"));
			dtTW.Columns.Add("SSOPTPRC3",System.Type.GetType("System.Single"));

			// TW is added first and GL second, so by index TW is Tables[0] and GL is Tables[1];
			// the loaders themselves use only the names.
			dsOI = new DataSet("OI");
			dsOI.Tables.Add(dtTW);
			dsOI.Tables.Add(dtGL);
		}

		/// <summary>
		/// Walks every entry in the static client login list and, for each account whose company
		/// code starts with "F021", loads TW positions and then GL positions. Returns the shared
		/// DataSet if at least one loader reported success, otherwise null. One true result from
		/// any account is enough, even if every other account failed. Rows added before a failure
		/// stay in the tables either way.
		/// </summary>
		public DataSet LoadPosition()
		{
			bool bTWloaded = false; 
			bool bGLloaded = false; 
			Jalnotec.Client.ClientLogin cl;
			// Entries are DictionaryEntry pairs whose values are cast to ClientLogin. A value of
			// any other type throws InvalidCastException inside the try, and only that entry is
			// skipped.
			foreach(System.Collections.DictionaryEntry ce in Jalnotec.Client.ClientLogin.ClientLoginList)
			{
				try
				{
					cl = (Jalnotec.Client.ClientLogin)ce.Value;

					EventLogs.WriteLine("GET 昨日OI--->"+cl.Actno);

					// Substring(0,4) throws when the company code is shorter than four characters,
					// and a null code throws as well. Both cases land in the catch below, so such
					// accounts are logged and skipped rather than stopping the loop.
					if(cl.xmlCOMPANY.Substring(0,4)!="F021")
						continue;

					// Company "F021009" takes the flat-document loader, and other F021 accounts
					// use the grouped loader. Both write into the same TW table.
					if(cl.xmlCOMPANY=="F021009" || cl.xmlCOMPANY=="Evnevel")
					{
						bTWloaded |= LoadTW_FenrenoPosition(cl);
					}
					else
					{
						// The |= keeps the flag true once any account has succeeded; a false
						// result from a later account cannot reset it.
						bTWloaded |= LoadTWPosition(cl);
					}
					// The GL load runs after the TW load whatever the TW result was. However, an
					// exception that escapes the TW loader jumps straight to the catch and skips
					// GL for that account.
					bGLloaded |= LoadGLPosition(cl);
				}
				catch (Exception ex)
				{
					// Catching per entry keeps one bad account from stopping the remaining
					// accounts.
					Jalnotec.Common.EventLogs.WriteLine("LoadPosition() loop Exception :" + ex.ToString());
				}
			}

			// The DataSet is returned whenever either flag is set, and null otherwise. Both flags
			// accumulate across accounts.
			if(bTWloaded || bGLloaded)
				return dsOI;
			else
				return null;
		}

		/// <summary>
		/// Downloads the grouped TW position document for one account and appends one TW row per
		/// position element. Returns false when the download or parse fails, when no group element
		/// exists, or when a group-level exception occurs; otherwise returns true, even if every
		/// row was skipped for bad data. COMPANY is written as an empty string because groups here
		/// are read only for actno.
		/// </summary>
		private bool LoadTWPosition(Jalnotec.Client.ClientLogin cl)
		{
			// The UK value is the only per-account part of the address.
			string url = OIserver+"/refcotw/foi068_tandem_new.aspx?UK=";
			url += cl.xmlUK;

			XmlDocument xd;
			XmlElement xmlRoot;
			try
			{
				xd = new XmlDocument();
				XmlReaderSettings xrs = new XmlReaderSettings();
				// Ignore makes the reader skip any DOCTYPE declaration instead of throwing, which
				// the default Prohibit setting would do. XmlReader.Create fetches the URL itself,
				// so network errors also land in the catch below.
				xrs.DtdProcessing = DtdProcessing.Ignore;
				using(XmlReader xr = XmlReader.Create(url, xrs))
					xd.Load(xr);
				xmlRoot = xd.DocumentElement;
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("LoadTWPosition() 查詢部位產生錯誤："+ex.ToString());
				return false;
			}

			// "//foi068s" finds group elements at any depth, and each group's ".//foi068"
			// descendants become rows. An empty result is treated as no positions and returns
			// false without touching the table.
			XmlNodeList groupNodes = xmlRoot.SelectNodes("//foi068s");
			if(groupNodes.Count <= 0)
			{
				EventLogs.WriteLine("LoadTWPosition() 帳號："+Jalnotec.Client.ClientLogin.RealClientLogin.xmlUserID+"\t查無部位");
				return false;
			}

         
			DataTable dtTW = dsOI.Tables["TW"];
			// BeginLoadData suspends notifications, index upkeep and constraint checks while rows
			// are added; EndLoadData at the end restores them.
			dtTW.BeginLoadData();
			for(int j=0;j<groupNodes.Count;j++)
			{
				try
				{
					XmlNode groupNode = groupNodes[j];
					// A group with no position elements is skipped rather than failing the load.
					XmlNodeList tranNodes = groupNode.SelectNodes(".//foi068");
					if(tranNodes.Count <= 0)
						continue;
					string xCOMPANY = "";
					// SelectSingleNode returns null when a group has no actno child, and reading
					// InnerText then throws. That lands in the group-level catch, which returns
					// false and abandons the remaining groups, while rows from earlier groups stay
					// in the table.
					string xACTNO=groupNode.SelectSingleNode("actno").InnerText;
					for(int i=0;i<tranNodes.Count;i++)
					{
						string xEXH, xCOMNO, xCOMYM, xCOMYear, xCOMMonth, xCALLPUT;
						double xSTKPRC, xMKTPRC;
						int xBSOPTQTY, xSSOPTQTY, xBORDQTY, xSORDQTY, xBTRDQTY;
						double xBTRDPRC;
						int xSTRDQTY;
						double xSTRDPRC;
						int xBOSTQTY, xSOSTQTY, xBCOPTQTY, xSCOPTQTY;
						double xBCOPTPRC1, xBCOPTPRC2, xBCOPTPRC3, xSCOPTPRC1, xSCOPTPRC2, xSCOPTPRC3;
						double xBPRTLOS, xSPRTLOS, xBTRDQTY2, xSTRDQTY2, xBSOPTPRC, xSSOPTPRC;
						try
						{
							xEXH=tranNodes.Item(i).SelectSingleNode("EXH").InnerText;
							xCOMNO=tranNodes.Item(i).SelectSingleNode("COMNO").InnerText;
							xCOMYM=tranNodes.Item(i).SelectSingleNode("COMYM").InnerText;
							// COMYM must have at least six characters: the first four become
							// COMYear and the next two become COMMonth. A shorter value throws
							// ArgumentOutOfRangeException, and only this position is skipped.
							xCOMYear=xCOMYM.Substring(0,4);
							xCOMMonth=xCOMYM.Substring(4,2);
							xCALLPUT=tranNodes.Item(i).SelectSingleNode("CALLPUT").InnerText;
							xSTKPRC=Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("STKPRC").InnerText);
							xMKTPRC=0;
							xBSOPTQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("BSOPTQTY").InnerText);
							xSSOPTQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("SSOPTQTY").InnerText);
							xBORDQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("BORDQTY").InnerText);
							xSORDQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("SORDQTY").InnerText);
							xBTRDQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("BTRDQTY").InnerText);
							xBTRDPRC=Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("BTRDPRC").InnerText);
							xSTRDQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("STRDQTY").InnerText);
							xSTRDPRC=Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("STRDPRC").InnerText);
							xBOSTQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("BOSTQTY").InnerText);
							xSOSTQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("SOSTQTY").InnerText);
							xBCOPTQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("BCOPTQTY").InnerText);
							xSCOPTQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("SCOPTQTY").InnerText);
							// These fields are not read from this document and are written as
							// zero; MKTPRC above is likewise fixed at zero.
							xBCOPTPRC1 = 0.00;
							xBCOPTPRC2 = 0.00;
							xBCOPTPRC3 = 0.00;
							xSCOPTPRC1 = 0.00;
							xSCOPTPRC2 = 0.00;
							xSCOPTPRC3 = 0.00;
							xBPRTLOS = 0.00;
							xSPRTLOS = 0.00;
							xBTRDQTY2 = 0.00;
							xSTRDQTY2 = 0.00;
							xBSOPTPRC = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("BSOPTPRC").InnerText);
							xSSOPTPRC = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("SSOPTPRC").InnerText);

							// Turns the traded price into a per-unit average when more than one
							// unit traded: BTRDPRC 300 with BTRDQTY 3 becomes 100. With a quantity
							// of 0 or 1, or a price of zero, the value is kept as read, so no
							// division by zero occurs.
							if (xBTRDPRC != 0 && xBTRDQTY > 1)
								xBTRDPRC = xBTRDPRC/xBTRDQTY;
							if(xSTRDPRC != 0 && xSTRDQTY >1)
								xSTRDPRC = xSTRDPRC/xSTRDQTY;
						}
						catch(Exception pex)
						{
							// A parse failure skips only the current position; the loop carries on
							// with the next one.
							EventLogs.WriteErrorLog("LoadTWPosition() 載入TW部位產生錯誤 parse loop : "+pex.ToString());
							continue;
						}

						try
						{
							// Row building has its own try, so a failed row write or Rows.Add is
							// logged without stopping later positions.
							DataRow dr = dtTW.NewRow();
							dr["COMPANY"]=xCOMPANY;
							dr["ACTNO"]=xACTNO;
							dr["EXH"]=xEXH;
							dr["COMNO"]=xCOMNO;
							dr["COMYear"]=xCOMYear;
							dr["COMMonth"]=xCOMMonth;
							dr["COMYM"]=xCOMYM;
							dr["CALLPUT"]=xCALLPUT;
							dr["STKPRC"]=xSTKPRC;
							dr["MKTPRC"]=xMKTPRC;
							dr["BSOPTQTY"]=xBSOPTQTY;
							dr["SSOPTQTY"]=xSSOPTQTY;
							dr["BORDQTY"]=xBORDQTY;
							dr["SORDQTY"]=xSORDQTY;
							dr["BTRDQTY"]=xBTRDQTY;
							dr["BTRDPRC"]=xBTRDPRC;
							dr["STRDQTY"]=xSTRDQTY;
							dr["STRDPRC"]=xSTRDPRC;
							dr["BOSTQTY"]=xBOSTQTY;
							dr["SOSTQTY"]=xSOSTQTY;
							dr["BCOPTQTY"]=xBCOPTQTY;
							dr["SCOPTQTY"]=xSCOPTQTY;
							dr["BCOPTPRC1"]=xBCOPTPRC1;
							dr["BCOPTPRC2"]=xBCOPTPRC2;
							dr["BCOPTPRC3"]=xBCOPTPRC3;
							dr["SCOPTPRC1"]=xSCOPTPRC1;
							dr["SCOPTPRC2"]=xSCOPTPRC2;
							dr["SCOPTPRC3"]=xSCOPTPRC3;
							dr["BPRTLOS"]=xBPRTLOS;
							dr["SPRTLOS"]=xSPRTLOS;
							dr["BTRDQTY2"]=xBTRDQTY2;
							dr["STRDQTY2"]=xSTRDQTY2;
							dr["BSOPTPRC"]=xBSOPTPRC;
							dr["SSOPTPRC"]=xSSOPTPRC;
							dtTW.Rows.Add(dr);
						}
						catch(Exception exc)
						{
							EventLogs.WriteErrorLog("LoadTWPosition() 載入TW部位產生錯誤 add row loop："+exc.ToString());
						}
					}
				}
				catch(Exception e)
				{
					EventLogs.WriteErrorLog("LoadTWPosition() 載入TW部位產生錯誤 main loop："+e.ToString());
					return false;
				}
			}
			// Reached only after every group was processed, and returns true whether or not any
			// row was actually added.
			dtTW.EndLoadData();
			return true;
		}

		/// <summary>
		/// Loads the flat TW position document used for company F021009. Position elements can sit
		/// anywhere under the root, and company and actno are read once from the root's direct
		/// children and copied into every row. Unlike the grouped loader, it reads MKTPRC from the
		/// document, sets EXH to the fixed value "TIM", and writes zero for BSOPTPRC and SSOPTPRC.
		/// </summary>
		private bool LoadTW_FenrenoPosition(Jalnotec.Client.ClientLogin cl)
		{
			string url = OIserver+"/refcotw/foi068.aspx?UK=";
			url += cl.xmlUK;

			XmlDocument xd;
			XmlElement xmlRoot;
			try
			{
				xd = new XmlDocument();
				XmlReaderSettings xrs = new XmlReaderSettings();
				xrs.DtdProcessing = DtdProcessing.Ignore;
				using(XmlReader xr = XmlReader.Create(url, xrs))
					xd.Load(xr);
				if(xd==null)
					return false;
				else
					xmlRoot = xd.DocumentElement;
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("查詢部位產生錯誤："+ex.ToString());
				return false;
			}

			// Here "//foi068" matches the position elements themselves, with no group level. If
			// none are found, the method returns false and the table is left untouched.
			XmlNodeList groupNodes = xmlRoot.SelectNodes("//foi068");
			if(groupNodes.Count <= 0)
			{
				EventLogs.WriteLine("LoadTW_FenrenoPosition() 帳號："+Jalnotec.Client.ClientLogin.RealClientLogin.xmlUserID+"\t查無部位");
				return false;
			}
         
			// These reads sit outside any try in this method. A root without a company or actno
			// child therefore throws out to LoadPosition's catch, which then skips the GL load for
			// this account.
			string xCOMPANY=xmlRoot.SelectSingleNode("company").InnerText;
			string xACTNO=xmlRoot.SelectSingleNode("actno").InnerText;
         
			// A single try wraps the whole loop, so any exception not caught per position returns
			// false and leaves the earlier rows in the table.
			try
			{
				DataTable dtTW = dsOI.Tables["TW"];
				dtTW.BeginLoadData();
				for(int i=0;i<groupNodes.Count;i++)
				{
					string xEXH, xCOMNO, xCOMYM, xCOMYear, xCOMMonth, xCALLPUT;
					double xSTKPRC, xMKTPRC;
					int xBSOPTQTY, xSSOPTQTY, xBORDQTY, xSORDQTY, xBTRDQTY;
					double xBTRDPRC;
					int xSTRDQTY;
					double xSTRDPRC;
					int xBOSTQTY, xSOSTQTY, xBCOPTQTY, xSCOPTQTY;
					double xBCOPTPRC1, xBCOPTPRC2, xBCOPTPRC3, xSCOPTPRC1, xSCOPTPRC2, xSCOPTPRC3;
					double xBPRTLOS, xSPRTLOS, xBTRDQTY2, xSTRDQTY2, xBSOPTPRC, xSSOPTPRC;
					try
					{
						// EXH is not read from this document; every row from this loader gets
						// "TIM".
						xEXH="TIM";
						xCOMNO=groupNodes.Item(i).SelectSingleNode("COMNO").InnerText;
						xCOMYM=groupNodes.Item(i).SelectSingleNode("COMYM").InnerText;
						xCOMYear=xCOMYM.Substring(0,4);
						// The same six-character COMYM rule as in the grouped loader applies; a
						// shorter value skips the position.
						xCOMMonth=xCOMYM.Substring(4,2);
						xCALLPUT=groupNodes.Item(i).SelectSingleNode("CALLPUT").InnerText;
						xSTKPRC=Convert.ToDouble(groupNodes.Item(i).SelectSingleNode("STKPRC").InnerText);
						xMKTPRC=Convert.ToDouble(groupNodes.Item(i).SelectSingleNode("MKTPRC").InnerText);
						xBSOPTQTY=Convert.ToInt16(groupNodes.Item(i).SelectSingleNode("BSOPTQTY").InnerText);
						xSSOPTQTY=Convert.ToInt16(groupNodes.Item(i).SelectSingleNode("SSOPTQTY").InnerText);
						xBORDQTY=Convert.ToInt16(groupNodes.Item(i).SelectSingleNode("BORDQTY").InnerText);
						xSORDQTY=Convert.ToInt16(groupNodes.Item(i).SelectSingleNode("SORDQTY").InnerText);
						xBTRDQTY=Convert.ToInt16(groupNodes.Item(i).SelectSingleNode("BTRDQTY").InnerText);
						xBTRDPRC=Convert.ToDouble(groupNodes.Item(i).SelectSingleNode("BTRDPRC").InnerText);
						xSTRDQTY=Convert.ToInt16(groupNodes.Item(i).SelectSingleNode("STRDQTY").InnerText);
						xSTRDPRC=Convert.ToDouble(groupNodes.Item(i).SelectSingleNode("STRDPRC").InnerText);
						xBOSTQTY=Convert.ToInt16(groupNodes.Item(i).SelectSingleNode("BOSTQTY").InnerText);
						xSOSTQTY=Convert.ToInt16(groupNodes.Item(i).SelectSingleNode("SOSTQTY").InnerText);
						xBCOPTQTY=Convert.ToInt16(groupNodes.Item(i).SelectSingleNode("BCOPTQTY").InnerText);
						xSCOPTQTY=Convert.ToInt16(groupNodes.Item(i).SelectSingleNode("SCOPTQTY").InnerText);
						xBCOPTPRC1 = 0.00;
						xBCOPTPRC2 = 0.00;
						xBCOPTPRC3 = 0.00;
						xSCOPTPRC1 = 0.00;
						xSCOPTPRC2 = 0.00;
						xSCOPTPRC3 = 0.00;
						xBPRTLOS = 0.00;
						xSPRTLOS = 0.00;
						xBTRDQTY2 = 0.00;
						xSTRDQTY2 = 0.00;
						// Unlike the grouped loader, BSOPTPRC and SSOPTPRC are not read here and
						// are stored as zero.
						xBSOPTPRC = 0.00;
						xSSOPTPRC = 0.00;

						// Same averaging as before: STRDPRC 50 with STRDQTY 2 becomes 25, and a
						// quantity of 0 or 1 leaves the price unchanged.
						if (xBTRDPRC != 0 && xBTRDQTY > 1)
							xBTRDPRC = xBTRDPRC/xBTRDQTY;
						if(xSTRDPRC != 0 && xSTRDQTY >1)
							xSTRDPRC = xSTRDPRC/xSTRDQTY;
					}
					catch(Exception pex)
					{
						EventLogs.WriteErrorLog("LoadTW_FenrenoPosition() 載入部位產生錯誤 parse loop : "+pex.ToString());
						continue;
					}

					try
					{
						DataRow dr = dtTW.NewRow();
						dr["COMPANY"]=xCOMPANY;
						dr["ACTNO"]=xACTNO;
						dr["EXH"]=xEXH;
						dr["COMNO"]=xCOMNO;
						dr["COMYear"]=xCOMYear;
						dr["COMMonth"]=xCOMMonth;
						dr["COMYM"]=xCOMYM;
						dr["CALLPUT"]=xCALLPUT;
						dr["STKPRC"]=xSTKPRC;
						dr["MKTPRC"]=xMKTPRC;
						dr["BSOPTQTY"]=xBSOPTQTY;
						dr["SSOPTQTY"]=xSSOPTQTY;
						dr["BORDQTY"]=xBORDQTY;
						dr["SORDQTY"]=xSORDQTY;
						dr["BTRDQTY"]=xBTRDQTY;
						dr["BTRDPRC"]=xBTRDPRC;
						dr["STRDQTY"]=xSTRDQTY;
						dr["STRDPRC"]=xSTRDPRC;
						dr["BOSTQTY"]=xBOSTQTY;
						dr["SOSTQTY"]=xSOSTQTY;
						dr["BCOPTQTY"]=xBCOPTQTY;
						dr["SCOPTQTY"]=xSCOPTQTY;
						dr["BCOPTPRC1"]=xBCOPTPRC1;
						dr["BCOPTPRC2"]=xBCOPTPRC2;
						dr["BCOPTPRC3"]=xBCOPTPRC3;
						dr["SCOPTPRC1"]=xSCOPTPRC1;
						dr["SCOPTPRC2"]=xSCOPTPRC2;
						dr["SCOPTPRC3"]=xSCOPTPRC3;
						dr["BPRTLOS"]=xBPRTLOS;
						dr["SPRTLOS"]=xSPRTLOS;
						dr["BTRDQTY2"]=xBTRDQTY2;
						dr["STRDQTY2"]=xSTRDQTY2;
						dr["BSOPTPRC"]=xBSOPTPRC;
						dr["SSOPTPRC"]=xSSOPTPRC;
						dtTW.Rows.Add(dr);
					}
					catch(Exception exc)
					{
						EventLogs.WriteErrorLog("LoadTW_FenrenoPosition() 載入部位產生錯誤 add row loop："+exc.ToString());
					}
				}
				dtTW.EndLoadData();
			}
			catch(Exception e)
			{
				EventLogs.WriteErrorLog("LoadTW_FenrenoPosition() 載入部位產生錯誤："+e.ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Loads the grouped GL document for one account into the GL table; this is the only loader
		/// that fills all 38 columns. Company and actno come from each group, so rows from one
		/// document can carry different company values. For contract codes US, TY, TU and FV, the
		/// MKTPRC, BTRDPRC, STRDPRC, BCOPTPRC, SCOPTPRC, BSOPTPRC and SSOPTPRC fields are set to
		/// zero without reading their elements. For W, C, S and O, only MKTPRC is set to zero.
		/// </summary>
		private bool LoadGLPosition(Jalnotec.Client.ClientLogin cl)
		{
			//GL部位
			string url = OIserver+"/FutureGLWeb/foi068.aspx?flg=Y&UK=";
			url += cl.xmlUK;

			XmlDocument xd;
			XmlElement xmlRoot;
			try
			{
				xd = new XmlDocument();
				XmlReaderSettings xrs = new XmlReaderSettings();
				xrs.DtdProcessing = DtdProcessing.Ignore;
				using(XmlReader xr = XmlReader.Create(url, xrs))
					xd.Load(xr);
				if(xd==null)
					return false;
				else
					xmlRoot = xd.DocumentElement;
			}
			catch (Exception ex)
			{
				EventLogs.WriteLine("LoadGLPosition() 查詢部位產生錯誤："+ex.ToString());
				return false;
			}

			// Same grouped layout as the TW document: group elements at any depth, with position
			// elements below each one.
			XmlNodeList groupNodes = xmlRoot.SelectNodes("//foi068s");
			if(groupNodes.Count <= 0)
			{
				EventLogs.WriteLine("LoadGLPosition() 帳號："+Jalnotec.Client.ClientLogin.RealClientLogin.xmlUserID+"\t查無部位");
				return false;
			}
         
			DataTable dtGL = dsOI.Tables["GL"];
			dtGL.BeginLoadData();
			for(int j=0;j<groupNodes.Count;j++)
			{
				try
				{
					XmlNode groupNode = groupNodes[j];
					XmlNodeList tranNodes = groupNode.SelectNodes(".//foi068");
					if(tranNodes.Count <= 0)
						continue;
					// Both reads sit in the group-level try, so a missing child returns false and
					// abandons the remaining groups.
					string xCOMPANY=groupNode.SelectSingleNode("company").InnerText;
					string xACTNO=groupNode.SelectSingleNode("actno").InnerText;
					for(int i=0;i<tranNodes.Count;i++)
					{
						string xEXH, xCOMNO, xCOMYM, xCOMYear, xCOMMonth, xCALLPUT;
						double xSTKPRC, xMKTPRC;
						int xBSOPTQTY, xSSOPTQTY, xBORDQTY, xSORDQTY, xBTRDQTY;
						double xBTRDPRC;
						int xSTRDQTY;
						double xSTRDPRC;
						int xBOSTQTY, xSOSTQTY, xBCOPTQTY, xSCOPTQTY;
						double xBCOPTPRC1;
						double xBCOPTPRC2;
						double xBCOPTPRC3;
						double xSCOPTPRC1;
						double xSCOPTPRC2;
						double xSCOPTPRC3;
						double xBPRTLOS, xSPRTLOS, xBTRDQTY2, xSTRDQTY2;
						double xBSOPTPRC;
						double xBSOPTPRC2;
						double xBSOPTPRC3;
						double xSSOPTPRC;
						double xSSOPTPRC2;
						double xSSOPTPRC3;
						try
						{
							xEXH=tranNodes.Item(i).SelectSingleNode("EXH").InnerText;
							// Trim matters because the code checks below compare exact strings.
							// Without it, " US" would not match "US" and would fall through to
							// reading every price element.
							xCOMNO=tranNodes.Item(i).SelectSingleNode("COMNO").InnerText.Trim();
							xCOMYM=tranNodes.Item(i).SelectSingleNode("COMYM").InnerText;
							xCOMYear=xCOMYM.Substring(0,4);
							xCOMMonth=xCOMYM.Substring(4,2);
							xCALLPUT=tranNodes.Item(i).SelectSingleNode("CALLPUT").InnerText;
							xSTKPRC=Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("STKPRC").InnerText);
							xMKTPRC=0;
							// Three-way choice for MKTPRC. Both listed code groups get zero and
							// never read the element. Any other code reads it, so a missing MKTPRC
							// element there skips the position.
							if(xCOMNO=="US" || xCOMNO=="TY" || xCOMNO=="TU" || xCOMNO=="FV")
							{
								xMKTPRC=0;
							}
							else if (xCOMNO=="W" || xCOMNO=="C" || xCOMNO=="S" || xCOMNO=="O")
								xMKTPRC=0;
							else 
								xMKTPRC=Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("MKTPRC").InnerText);
							xBSOPTQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("BSOPTQTY").InnerText);
							xSSOPTQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("SSOPTQTY").InnerText);
							xBORDQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("BORDQTY").InnerText);
							xSORDQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("SORDQTY").InnerText);
							xBTRDQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("BTRDQTY").InnerText);
							// For the four codes the traded prices stay zero, so the averaging
							// step at the end leaves them at zero.
							if(xCOMNO=="US" || xCOMNO=="TY" || xCOMNO=="TU" || xCOMNO=="FV")
								xBTRDPRC=0;
							else
								xBTRDPRC=Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("BTRDPRC").InnerText);
							xSTRDQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("STRDQTY").InnerText);
							if(xCOMNO=="US" || xCOMNO=="TY" || xCOMNO=="TU" || xCOMNO=="FV")
								xSTRDPRC=0;
							else
								xSTRDPRC=Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("STRDPRC").InnerText);
							xBOSTQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("BOSTQTY").InnerText);
							xSOSTQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("SOSTQTY").InnerText);
							xBCOPTQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("BCOPTQTY").InnerText);
							xSCOPTQTY=Convert.ToInt16(tranNodes.Item(i).SelectSingleNode("SCOPTQTY").InnerText);
							// Leg prices are zeroed for the four codes. Every other code needs all
							// six elements present and numeric.
							if(xCOMNO=="US" || xCOMNO=="TY"|| xCOMNO=="TU" || xCOMNO=="FV")
							{
								xBCOPTPRC1 = 0.00;
								xBCOPTPRC2 = 0.00;
								xBCOPTPRC3 = 0.00;
								xSCOPTPRC1 = 0.00;
								xSCOPTPRC2 = 0.00;
								xSCOPTPRC3 = 0.00;
							}
							else
							{
								xBCOPTPRC1 = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("BCOPTPRC1").InnerText);
								xBCOPTPRC2 = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("BCOPTPRC2").InnerText);
								xBCOPTPRC3 = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("BCOPTPRC3").InnerText);
								xSCOPTPRC1 = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("SCOPTPRC1").InnerText);
								xSCOPTPRC2 = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("SCOPTPRC2").InnerText);
								xSCOPTPRC3 = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("SCOPTPRC3").InnerText);
							}
							// These four values are read for every code, including US, TY, TU and
							// FV, so their elements must always be present or the position is
							// skipped.
							xBPRTLOS = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("BPRTLOS").InnerText);
							xSPRTLOS = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("SPRTLOS").InnerText);
							xBTRDQTY2 = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("BTRDQTY2").InnerText);
							xSTRDQTY2 = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("STRDQTY2").InnerText);

							// The BSOPTPRC and SSOPTPRC families follow the same four-code rule as
							// the leg prices above.
							if(xCOMNO=="US" || xCOMNO=="TY" || xCOMNO=="TU" || xCOMNO=="FV")
							{
								xBSOPTPRC = 0.00;
								xBSOPTPRC2 = 0.00;
								xBSOPTPRC3 = 0.00;
								xSSOPTPRC = 0.00;
								xSSOPTPRC2 = 0.00;
								xSSOPTPRC3 = 0.00;
							}
							else
							{
								xBSOPTPRC = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("BSOPTPRC").InnerText);
								xBSOPTPRC2 = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("BSOPTPRC2").InnerText);
								xBSOPTPRC3 = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("BSOPTPRC3").InnerText);
								xSSOPTPRC = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("SSOPTPRC").InnerText);
								xSSOPTPRC2 = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("SSOPTPRC2").InnerText);
								xSSOPTPRC3 = Convert.ToDouble(tranNodes.Item(i).SelectSingleNode("SSOPTPRC3").InnerText);
							}

							// Averaging as in the TW loaders: BTRDPRC 900 with BTRDQTY 4 becomes
							// 225.
							if (xBTRDPRC != 0 && xBTRDQTY > 1)
								xBTRDPRC = xBTRDPRC/xBTRDQTY;
							if(xSTRDPRC != 0 && xSTRDQTY >1)
								xSTRDPRC = xSTRDPRC/xSTRDQTY;
						}
						catch(Exception pex)
						{
							EventLogs.WriteErrorLog("LoadGLPosition() 載入GL部位產生錯誤 parse loop : "+pex.ToString());
							continue;
						}

						try
						{
							// Unlike the TW loaders, this row also sets BSOPTPRC2/3 and
							// SSOPTPRC2/3, so no GL column is left DBNull.
							DataRow dr = dtGL.NewRow();
							dr["COMPANY"]=xCOMPANY;
							dr["ACTNO"]=xACTNO;
							dr["EXH"]=xEXH;
							dr["COMNO"]=xCOMNO;
							dr["COMYear"]=xCOMYear;
							dr["COMMonth"]=xCOMMonth;
							dr["COMYM"]=xCOMYM;
							dr["CALLPUT"]=xCALLPUT;
							dr["STKPRC"]=xSTKPRC;
							dr["MKTPRC"]=xMKTPRC;
							dr["BSOPTQTY"]=xBSOPTQTY;
							dr["SSOPTQTY"]=xSSOPTQTY;
							dr["BORDQTY"]=xBORDQTY;
							dr["SORDQTY"]=xSORDQTY;
							dr["BTRDQTY"]=xBTRDQTY;
							dr["BTRDPRC"]=xBTRDPRC;
							dr["STRDQTY"]=xSTRDQTY;
							dr["STRDPRC"]=xSTRDPRC;
							dr["BOSTQTY"]=xBOSTQTY;
							dr["SOSTQTY"]=xSOSTQTY;
							dr["BCOPTQTY"]=xBCOPTQTY;
							dr["SCOPTQTY"]=xSCOPTQTY;
							dr["BCOPTPRC1"]=xBCOPTPRC1;
							dr["BCOPTPRC2"]=xBCOPTPRC2;
							dr["BCOPTPRC3"]=xBCOPTPRC3;
							dr["SCOPTPRC1"]=xSCOPTPRC1;
							dr["SCOPTPRC2"]=xSCOPTPRC2;
							dr["SCOPTPRC3"]=xSCOPTPRC3;
							dr["BPRTLOS"]=xBPRTLOS;
							dr["SPRTLOS"]=xSPRTLOS;
							dr["BTRDQTY2"]=xBTRDQTY2;
							dr["STRDQTY2"]=xSTRDQTY2;
							dr["BSOPTPRC"]=xBSOPTPRC;
							dr["BSOPTPRC2"]=xBSOPTPRC2;
							dr["BSOPTPRC3"]=xBSOPTPRC3;
							dr["SSOPTPRC"]=xSSOPTPRC;
							dr["SSOPTPRC2"]=xSSOPTPRC2;
							dr["SSOPTPRC3"]=xSSOPTPRC3;
							dtGL.Rows.Add(dr);
						}
						catch(Exception exc)
						{
							EventLogs.WriteErrorLog("LoadGLPosition() 載入GL部位產生錯誤 add row loop："+exc.ToString());
						}
					}
				}
				catch(Exception e)
				{
					EventLogs.WriteErrorLog("LoadGLPosition() 載入GL部位產生錯誤 main loop："+e.ToString());
					return false;
				}
			}
			// A true result means every group was processed, not that any row was added.
			dtGL.EndLoadData();
			return true;
		}
	}
}
