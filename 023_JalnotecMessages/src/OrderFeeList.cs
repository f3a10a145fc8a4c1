/*
 * Keeps one process-wide table of per-account order fees and tax settings, filled by three loaders
 * that fetch XML from URLs built from app settings. LoadOrderFee_TW and LoadOrderTax_TW write to
 * the same keys (exchange "TIM"), and each keeps the part the other stored (tax or fee) when it
 * replaces a record, so they may run in either order. LoadOrderFee_GL writes records with an empty
 * exchange and options "N", keyed by the account number found in the XML. Every loader writes its
 * whole batch while holding the table's SyncRoot lock, and printList dumps the table to a log
 * file.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Xml;
using Jalnotec.Common;
using Jalnotec.Client;

namespace Jalnotec.Messages
{
	/// <summary>
	/// OrderFeeList 的摘要描述。
	/// </summary>
	public static class OrderFeeList
	{
		/// <summary>
		/// Values are OrderFee records and keys come from getKey; loaders replace records but
		/// nothing here removes them.
		/// </summary>
		public static Hashtable htOrderFeeList = new Hashtable();

		/// <summary>
		/// Joins the four fields with commas, e.g. ("A1","TIM","TXO","O") gives "A1,TIM,TXO,O".
		/// </summary>
		public static string getKey(string actno, string exh, string comno, string options)
		{
			return actno + ","+ exh + "," + comno + "," + options ;
		}
		/// <summary>
		/// load 台期手續費
		/// </summary>
		/// <param name="request_actno"></param>
		/// <returns></returns>
		public static bool LoadOrderFee_TW(string request_actno)
		{
			string fname;
			string actno = "";
		


			// The query URL is the QueryTradeServer01 setting plus the fee page path, with the
			// requested account appended.
			fname = ConfigurationManager.AppSettings["QueryTradeServer01"];
			fname += "/TandemQry/xml_getfee.aspx?actno=";
			fname += request_actno;
			
			XmlElement root;
			try
			{
				LoadXML ld = new LoadXML();
				XmlDocument doc = ld.load(fname);

				// A null document means the load failed; the method returns false and leaves the
				// table untouched.
				if (doc == null) return false;

				root = doc.DocumentElement;
			}
			catch(Exception ex)
			{
				EventLogs.WriteLine("LoadOrderFee_TW() 查詢TW fee發生錯誤："+ex.ToString());
				return false;
			}
				
			XmlNode node; 
			string key;

			//******************
			// result
			//******************
			node = root.SelectSingleNode("result");
			// The response must carry a result child whose text is exactly "Y"; otherwise nothing
			// is loaded.
			if (node == null || node.InnerText != "Y")
			{
				EventLogs.WriteLine("LoadOrderFee_TW() ：\t查無fee data, result=N");
				return false;
			}
				
			//******************
			// fee
			//******************
			XmlNode nfee; 

			// "//fee" searches the whole document and takes the first fee element; each child of
			// it is one commodity, whose element name becomes comno and whose text is the fee.
			nfee = root.SelectSingleNode("//fee");
			if (nfee == null)
			{
				EventLogs.WriteLine("LoadOrderFee_TW() ：\t查無fee data");
				return false;
			}
			
			string company = "";
			string exh;
			string comno = "";
			string options;
			double fee = 0;
	
			// The key uses the requested account, not an account number from the XML as in
			// LoadOrderFee_GL.
			actno = request_actno;

			lock ( htOrderFeeList.SyncRoot ) 
			{
				try
				{
					foreach (XmlNode n in nfee)
					{
						try
						{
							exh = "TIM";
							comno = n.Name;
							// The listed option commodity codes get options "O" and every other
							// code gets "N"; LoadOrderTax_TW uses the same list, and the two must
							// match so fee and tax land under one key.
							if ( comno == "TXO" || comno == "TEO" || comno == "TFO" 
								|| comno == "GTO" || comno == "XIO" || comno == "TGO" 
								|| comno == "STOCKOPT" || comno == "MSO")          
							{          
								options = "O";
							}
							else
							{
								options = "N";
							}


							string number = n.InnerText;
						
							// Text that is not a number throws here; the catch logs it and skips
							// only this commodity.
							fee = Convert.ToDouble(number);
						}
						catch(Exception ex)
						{
							EventLogs.WriteErrorLog("loadMarign_TW() 產生錯誤 parse loop : " + ex.ToString());
							continue;
						}
						
						try
						{
							//*******************
							// 裝入htOrderFeeList
							//*******************
							OrderFee detail = new OrderFee();
							detail.company = company;
							detail.actno = actno;
							detail.exh = exh;
							detail.comno = comno;
							detail.options = options;
							detail.fee = fee;

							//*******************
							// 稅金
							//*******************
							key = getKey(actno, exh, comno, options);
							// Carries over tax_include and taxrate that LoadOrderTax_TW may
							// already have stored; without this a fee reload would reset them to
							// OrderFee defaults.
							OrderFee taxrecord = (OrderFee)htOrderFeeList[key];
							if (taxrecord != null)
							{
								detail.tax_include = taxrecord.tax_include;
								detail.taxrate = taxrecord.taxrate;
							}
							
							// Overwrites any record under the key, so a commodity repeated in the
							// XML keeps its last fee.
							htOrderFeeList[key] = detail;
						}
						catch (Exception ex)
						{
							EventLogs.WriteErrorLog("loadMarign_TW() 載入產生錯誤 add row loop：" + ex.ToString());
						}
					} //endloop
				}
				catch (Exception ex)
				{
					EventLogs.WriteErrorLog("loadMarign_TW() 載入產生錯誤 main loop：" + ex.ToString());
					// Records written before the failure stay in the table even though false is
					// returned.
					return false;
				}
			}
				
			return true;
		}
		/// <summary>
		/// LoadOrderFee_GL 入國外期貨fee
		/// </summary>
		/// <param name="request_actno"></param>
		/// <returns></returns>
		public static bool LoadOrderFee_GL(string request_actno)
		{
			string fname;
			string company = "";
			string actno = "";
			bool tax_include = true;
			double taxrate = 0;

			// If request_actno has no entry in ClientLoginList, clogin is null and reading xmlUK
			// throws to the caller, as this line is outside any try block.
			ClientLogin clogin = (ClientLogin)ClientLogin.ClientLoginList[request_actno];
			fname = ConfigurationManager.AppSettings["OrderSendURL"];
			fname += "/FutureGLWeb/getfeetax.aspx?UK=";
			fname += clogin.xmlUK;

			XmlElement root;
			try
			{
				LoadXML ld = new LoadXML();
				XmlDocument doc = ld.load(fname);

				if (doc == null) return false;

				root = doc.DocumentElement;
			}
			catch(Exception ex)
			{
				EventLogs.WriteLine("LoadOrderFee_GL() 查詢fee發生錯誤："+ex.ToString());
				return false;
			}

			//*************
			//company
			//*************
			XmlNode node = root.SelectSingleNode("company");
			if (node != null)
			{
				company = node.InnerText;
			}

			//*************
			//actno
			//*************
			node = root.SelectSingleNode("actno");
			// The account for the keys comes from the XML and stays empty if the node is missing.
			if (node != null)
			{
				actno = node.InnerText;
			}

			//*************
			//taxio
			//*************
			node = root.SelectSingleNode("taxio");
			if (node != null)
			{
				// Tax counts as included only when taxio is exactly "I"; a missing node also means
				// not included.
				tax_include = (node.InnerText == "I");
			}
			else
			{
				tax_include = false;
			}

			node = root.SelectSingleNode("taxrate");
			if (node != null)
			{
				// A taxrate that is not a number throws to the caller, since no try block covers
				// this.
				taxrate = Convert.ToDouble( node.InnerText.Trim() );
			}

			//*************
			//company
			//*************
			node = root.SelectSingleNode("company");
			if (node != null)
			{
				company = node.InnerText;
			}

			XmlNode nfee; 

			nfee = root.SelectSingleNode("//fee");
			if (nfee == null)
			{
				EventLogs.WriteLine("LoadOrderFee_GL() ：\t查無fee data");
				return false;
			}
			
			string exh;
			string comno = "";
			string options;
			double fee = 0;
			
			string key;

			lock ( htOrderFeeList.SyncRoot ) 
			{
				try
				{
					foreach (XmlNode n in nfee)
					{
						try
						{
							// Exchange is empty and options always "N", so keys look like
							// "A1,,CODE,N" and never match the "TIM" keys of the TW loaders.
							exh = "";
							comno = n.Name;
							options = "N";


							string number = n.InnerText;
						
							fee = Convert.ToDouble(number);
						}
						catch(Exception ex)
						{
							EventLogs.WriteErrorLog("LoadOrderFee_GL() 產生錯誤 parse loop : " + ex.ToString());
							continue;
						}
						
						try
						{
							//*******************
							// 裝入htOrderFeeList
							//*******************
							OrderFee detail = new OrderFee();
							detail.company = company;
							detail.actno = actno;
							detail.exh = exh;
							detail.comno = comno;
							detail.options = options;
							detail.fee = fee;
							// Every commodity in the document gets the same document-level tax
							// settings.
							detail.tax_include = tax_include;
							detail.taxrate = taxrate;

							
							key = getKey(actno, exh, comno, options);
							
							htOrderFeeList[key] = detail;
						}
						catch (Exception ex)
						{
							EventLogs.WriteErrorLog("LoadOrderFee_GL() 載入產生錯誤 add row loop：" + ex.ToString());
						}
					} //endloop
				}
				catch (Exception ex)
				{
					EventLogs.WriteErrorLog("LoadOrderFee_GL() 載入產生錯誤 main loop：" + ex.ToString());
					return false;
				}
			}
				
			return true;
		}

		/// <summary>
		/// LoadOrderTax_TW 台期fee稅金
		/// </summary>
		/// <param name="request_actno"></param>
		/// <returns></returns>
		public static bool LoadOrderTax_TW(string request_actno)
		{
			string fname;
			string actno = "";
			bool tax_include = true;
			double taxrate = 0;
		


			fname = ConfigurationManager.AppSettings["QueryTradeServer01"];
			// The rate page takes no account parameter; the rates it returns are filed under
			// request_actno.
			fname += "/TandemQry/xml_taxrate.aspx";
			
			XmlElement root;
			try
			{
				LoadXML ld = new LoadXML();
				XmlDocument doc = ld.load(fname);

				if (doc == null) return false;

				root = doc.DocumentElement;
			}
			catch(Exception ex)
			{
				EventLogs.WriteLine("LoadOrderTax_TW() 查詢TW fee發生錯誤："+ex.ToString());
				return false;
			}
				
			XmlNode node; 
			string key;

			//******************
			// result
			//******************
			node = root.SelectSingleNode("result");
			if (node == null || node.InnerText != "Y")
			{
				EventLogs.WriteLine("LoadOrderTax_TW() ：\t查無fee data, result=N");
				return false;
			}
				
			//******************
			// fee rate
			//******************
			XmlNode nfee; 

			nfee = root.SelectSingleNode("//rate");
			if (nfee == null)
			{
				EventLogs.WriteLine("LoadOrderTax_TW() ：\t查無rate data");
				return false;
			}
			
			string company = "";
			string exh;
			string comno = "";
			string options;
			
			// TW tax records are always stored with tax_include false.
			tax_include = false;
			
			actno = request_actno;

			lock ( htOrderFeeList.SyncRoot ) 
			{
				try
				{
					foreach (XmlNode n in nfee)
					{
						try
						{
							exh = "TIM";
							comno = n.Name;
							if (comno == "TXO" || comno == "TEO" || comno == "TFO"
								|| comno == "GTO" || comno == "XIO" || comno == "TGO"
								|| comno == "STOCKOPT" || comno == "MSO")
							{          
								options = "O";
							}
							else
							{
								options = "N";
							}


							string number = n.InnerText;
						
							// A rate that is not a number is logged and that commodity is skipped.
							taxrate = Convert.ToDouble(number);
						}
						catch(Exception ex)
						{
							EventLogs.WriteErrorLog("LoadOrderTax_TW() 產生錯誤 parse loop : " + ex.ToString());
							continue;
						}
						
						try
						{
							//*******************
							// 裝入htOrderFeeList
							//*******************
							OrderFee detail = new OrderFee();
							detail.company = company;
							detail.actno = actno;
							detail.exh = exh;
							detail.comno = comno;
							detail.options = options;
							detail.tax_include = tax_include;
							detail.taxrate = taxrate;

							//*******************
							// 手續費
							//*******************
							key = getKey(actno, exh, comno, options);
							// Keeps the fee from an earlier LoadOrderFee_TW; if the tax load runs
							// first, fee stays at its default until the fee loader later copies
							// these tax fields into its own record.
							OrderFee feerecord = (OrderFee)htOrderFeeList[key];
							if (feerecord != null)
							{
								detail.fee = feerecord.fee;
							}

							// Replaces the record, so a fee record loaded earlier survives only
							// through the copy above.
							htOrderFeeList[key] = detail;
						}
						catch (Exception ex)
						{
							EventLogs.WriteErrorLog("LoadOrderTax_TW() 載入產生錯誤 add row loop：" + ex.ToString());
						}
					} //endloop
				}
				catch (Exception ex)
				{
					EventLogs.WriteErrorLog("LoadOrderTax_TW() 載入產生錯誤 main loop：" + ex.ToString());
					return false;
				}
			}
				
			return true;
		}

		/// <summary>
		/// printList
		/// </summary>
		public static void printList()
		{
			// Writes a header and then one line per record to OrderFeeList.dat, fields separated
			// by a tab and semicolon.
			string line = "";
			try
			{
				line = "key\t\t";

				line+= "\t;actno";
				line+= "\t;exh";
				line+= "\t;comno";
				line+= "\t;options";

                line+= "\t;tax_include";
                line+= "\t;taxrate";
                line+= "\t;fee";
                EventLogs.WriteLog(line, "OrderFeeList.dat");

                OrderFee detail;
                
                foreach ( string key in htOrderFeeList.Keys )
                {
                    detail = (OrderFee)htOrderFeeList[key];
                        
                    line = key + "\t\t";
                        
                    line+= "\t;" + detail.actno;
                    line+= "\t;" + detail.exh;
                    line+= "\t;" + detail.comno;
                    line+= "\t;" + detail.options;

                    line+= "\t;" + detail.tax_include;
                    line+= "\t;" + detail.taxrate; 
                    line+= "\t;" + detail.fee; 

					EventLogs.WriteLog(line, "OrderFeeList.dat");
				}
			}
			catch (Exception  ex)
			{
				// Any exception while building or writing lines is logged and ends the dump early.
				EventLogs.WriteLine("OrderFeeList.printList() Exception : "+ex.ToString());
			}
		}
	}
}
