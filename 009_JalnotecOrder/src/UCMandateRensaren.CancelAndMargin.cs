/*
 * Cancels the selected orders and shows margin figures for this order-entry control. TraceOrder2
 * splits the comma list POrdnoList, finds each order's newest row in dtReports and cancels in
 * three passes: one batched, signed XML post for cp "N" rows on exchange "TIM", one batched post
 * for other-exchange rows with a Del value, and one TaiwanOptionCancelOrder per row whose cp is
 * not "N". Before posting, CA_Check_Even2t refreshes the shared mUK and PRF_CA_CN from the
 * account's ClientLogin. ShowMargin starts an asynchronous query chosen by the radio buttons.
 * myCallback or myCallback2 parses the reply and calls UpdateControl2, which moves to the UI
 * thread to fill four labels. ShowMargin_DO_Flaq stays "1" until a callback clears it, which
 * blocks overlapping queries.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Net;
using System.IO;
using System.Timers;
using System.Resources;
using System.Text;
using Jalnotec.UI;
using Jalnotec.Client;
using Jalnotec.Order;
using Jalnotec.Messages;
using Jalnotec.Stocks;

namespace Jalnotec.Order
{
	/// <summary>
	/// UCMandateRensaren 的摘要描述。
	/// </summary>
	public partial class UCMandateRensaren : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// 刪單（期貨+選擇權）
		/// </summary>
		private void TraceOrder2()
		{
			// Each comma-separated entry must match an ordno exactly. Sorting by ordtime and ordno
			// descending makes row 0 the newest row for that order number, and entries with no row
			// are skipped.
			string POrdnoListO = POrdnoList;
			string[] POrdnoListArrO = POrdnoListO.Split(',');
			string messageO="";
			string acntO = "";
			DataRow[] drO = null;

			for(int ix=0;ix<POrdnoListArrO.Length;ix++) {
				drO = dtReports.Select("ordno = '" + POrdnoListArrO[ix] + "'", "ordtime desc,ordno desc");
				if(drO.Length > 0) {
					// acntO is overwritten for every matching row, so the account of the last
					// matched row is the one later used for the CA check and the UK lookup.
					if(drO[0]["cp"].ToString() == "N" && (drO[0]["exh"].ToString() == "TIM")) {
						acntO = drO[0]["actno"].ToString();
						string lclCompanyO = drO[0]["company"].ToString();
						messageO = messageO + "<fotord>";
						// Only the first five characters of ordno are sent, and Substring throws
						// if ordno is shorter than five.
						messageO = messageO + "<ordno>" + drO[0]["ordno"].ToString().Substring(0,5) + "</ordno>";
						messageO = messageO + "<actno>" + drO[0]["actno"].ToString() + "</actno>";
						messageO = messageO + "<actname>" + mUserName + "</actname>";
						messageO = messageO + "<ordtype>" + drO[0]["ordtype"].ToString() + "</ordtype>";
						messageO = messageO + "<comno>" + drO[0]["symbol"].ToString() + "</comno>";
						messageO = messageO + "<comym>" + drO[0]["comym"].ToString() + "</comym>";
						messageO = messageO + "<stkprice>0</stkprice>";
						messageO = messageO + "<qty>" + drO[0]["ordqty"].ToString() + "</qty>";
						messageO = messageO + "<utprice>" + drO[0]["ordprice"].ToString() + "</utprice>";
						messageO = messageO + "<ps>" + drO[0]["ps"].ToString() + "</ps>";
						messageO = messageO + "<orddt>" + System.DateTime.Now.ToString("yyyy/MM/dd") + "</orddt>";
						messageO = messageO + "<company>" + drO[0]["company"].ToString() + "</company>";
						messageO = messageO + "<actip>0</actip>";
						// UserType "G" sends its own login name as both login and operator. Every
						// other user type sends the fixed value "bos".
						if(ClientLogin.CurrentClientLogin.UserType == "G") {
							messageO = messageO + "<login>" + mLoginName + "</login>";
							messageO = messageO + "<operator>" + mLoginName + "</operator>";
						} else {
							messageO = messageO + "<login>bos</login>";
							messageO = messageO + "<operator>bos</operator>";
						}
						messageO = messageO + "<T1>" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "</T1>";
						messageO = messageO + "<command>1</command>";
						messageO = messageO + "<dtover>N</dtover>";
						messageO = messageO + "<opens>0</opens>";
						// An ordno without "組" is a single-leg order. Otherwise the second leg is
						// looked up as the first five characters plus " 2組", so "AB123 1組" leads
						// to "AB123 2組". drO is reused for that leg, and a missing leg makes
						// drO[0] throw.
						if(drO[0]["ordno"].ToString().IndexOf("組") == -1) {
							messageO = messageO + "<spread>N</spread>";
						} else {
							drO = dtReports.Select("ordno = '" + POrdnoListArrO[ix].ToString().Substring(0,5) + " 2組'", "ordtime desc,ordno desc");
							messageO = messageO + "<spread>6</spread>";
							messageO = messageO + "<order>";
							messageO = messageO + "<comno>" + drO[0]["symbol"].ToString() + "</comno>";
							messageO = messageO + "<comym>" + drO[0]["comym"].ToString() + "</comym>";
							messageO = messageO + "<stkprice>0</stkprice>";
							messageO = messageO + "<cp>N</cp>";
							messageO = messageO + "<ps>" + drO[0]["ps"].ToString() + "</ps>";
							messageO = messageO + "</order>";
						}
						messageO = messageO + "</fotord>";
					}
				}
			}
			// When no row matched, nothing is signed or posted for this pass.
			if(messageO != "") {
				// UserType "O" skips CA_Check_Even2t, so PRF_CA_CN and mUK keep whatever values
				// they already held.
				if(ClientLogin.CurrentClientLogin.UserType != "O")
				{	// 一般使用者使用
					CA_Check_Even2t(acntO);
				}

				messageO = "<content>" + messageO + "</content>";
				string CA_PlainText_ex = PRF_CA_SUBJECT+PRF_CA_CN;
				// The signature covers only subject plus CN, not the order XML. Each pass makes
				// a new signing object.
				Psc = new FSCAPIATLLib.KENCAPIClass();
				// Code page 950 is Big5, the encoding the XML declaration below names.
				Psc.SetCodePage(950);
				// The three flags are combined with bitwise OR into one option value for the
				// signing call.
				string RtnValue_ex = Psc.FSCAPISign(PRF_CA_CN,CA_PlainText_ex,FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO,0);
				messageO = messageO + "<sign>" + RtnValue_ex + "</sign>";
				messageO = messageO + "<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
				messageO = "<?xml version='1.0' encoding='big5'?><root>" + messageO + "</root>";
				// Non-"G" users take the UK from acntO's ClientLogin, while "G" users keep the
				// current mUK.
				if(ClientLogin.CurrentClientLogin.UserType != "G") {
					ClientLogin clientLoginO = (ClientLogin)ClientLogin.ClientLoginList[acntO];
					mUK = clientLoginO.xmlUK;
				}
				// T01, T02 and T03 all carry the same current time in one format.
				string sendURLO = msendURL + "/GLProject/ProcessTIMOrderAll.aspx?ap=N&UK=" + mUK
					+ "&vip=" + ClientLogin.CurrentClientLogin.UserIP
					+ "&T01=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")
					+ "&T02=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")
					+ "&T03=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")
					+ "&app=MyOption";
				HttpWebRequest requestO = (HttpWebRequest)HttpWebRequest.Create(sendURLO);
				requestO.Method = "POST";
				// HttpWebRequest requires the bytes written to equal ContentLength, so this count
				// and the StreamWriter's output must agree or the write or close throws.
				requestO.ContentLength = GetStartStringByByte(messageO);
				// The request stream is opened and written outside the try, so a connection
				// failure here propagates out of TraceOrder2.
				StreamWriter swO = new StreamWriter(requestO.GetRequestStream());
				swO.Write(messageO.ToString());
				swO.Close();

				try
				{	
					// The whole reply is read as UTF-8 in 1024-character chunks and concatenated
					// before it is parsed.
					WebResponse responseO = requestO.GetResponse();
					Stream dataStreamO = responseO.GetResponseStream();
					Encoding encode6 = System.Text.Encoding.GetEncoding("utf-8");						
					StreamReader readerO = new StreamReader(dataStreamO,encode6);
					Char[] read = new Char[1024];						
					int countO = readerO.Read (read, 0, 1024);
					string strO=null;
					string resultO="";
					while (0 < countO)					
					{
						strO = new String(read, 0, countO);
						resultO += strO;
						countO = readerO.Read (read, 0, 1024);
					}
					readerO.Close();
					XmlDataDocument xXDoc3O = new XmlDataDocument();
					// With a null resolver, external DTDs and entities in the reply are not
					// fetched.
					xXDoc3O.XmlResolver = null;
					xXDoc3O.LoadXml(resultO);
					string xmlPathO = "//UK";
					// UK "0" means the session was logged out from another computer. The return
					// then ends TraceOrder2 and skips the remaining passes. A reply without a UK
					// node throws, and the catch shows the error and lets the next pass run.
					string ukO = xXDoc3O.SelectSingleNode(xmlPathO).InnerText;
					if(ukO == "0") {
						MessageBox.Show("多筆刪單失敗-您已經被別台電腦登出，請確認！","系統錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
						return;
					}
				}
				catch(Exception ex)
				{
					// Any other failure while reading or parsing is shown as raw exception text,
					// and execution continues with the second pass.
					MessageBox.Show(ex.ToString());	
				}
			}

			// The second pass parses POrdnoList again.
			string POrdnoListI = POrdnoList;
			string[] POrdnoListArrI = POrdnoListI.Split(',');
			string messageI="";
			DataRow[] drI = null;
			for(int ix=0;ix<POrdnoListArrI.Length;ix++) {
				drI = dtReports.Select("ordno = '" + POrdnoListArrI[ix] + "'", "ordtime desc,ordno desc");
				if(drI.Length > 0) {
					if(drI[0]["cp"].ToString() == "N" || drI[0]["cp"].ToString() == "C" || drI[0]["cp"].ToString() == "P" ) {
						// This pass excludes "TIM" rows and requires a non-empty Del column.
						if(drI[0]["exh"].ToString() != "TIM" && drI[0]["Del"].ToString() != "") {
							// minprc2 selects how prices are split: "32", "4" and "8" get
							// fractional handling, and any other value is treated as a denominator
							// of 1.
							string minprc2 = FuturecomymChk.Getminprc2(drI[0]["symbol"].ToString());
							messageI = messageI + "<fotord>";
							messageI = messageI + "<command>1</command>";
							messageI = messageI + "<ordno>" + drI[0]["ordno"].ToString() + "</ordno>";
							messageI = messageI + "<actno>" + drI[0]["actno"].ToString() + "</actno>";
							messageI = messageI + "<actname>" + mUserName + "</actname>";
							messageI = messageI + "<ordtype>" + drI[0]["ordtype"].ToString() + "</ordtype>";
							messageI = messageI + "<comno>" + drI[0]["symbol"].ToString() + "</comno>";
							messageI = messageI + "<comym>" + drI[0]["comym"].ToString() + "</comym>";
							messageI = messageI + "<qty>" + drI[0]["ordqty"].ToString() + "</qty>";

							// An apostrophe is turned into "$" and used as the split point, so
							// "105'16" becomes utprice 105 with parts[1] "16".
							string utprice = drI[0]["ordprice"].ToString().Replace("'", "$");
							string[] utpriceParts = utprice.Split('$');
							// MKT and STP orders send both price fields as 0.
							if(drI[0]["ordtype"].ToString() == "MKT" || drI[0]["ordtype"].ToString() == "STP") {
								messageI = messageI + "<utprice>0</utprice>";
								messageI = messageI + "<utprice2>0</utprice2>";
							} else if(minprc2 == "32") {
								messageI = messageI + "<utprice>" + utpriceParts[0] + "</utprice>";
								// For 32nds, utprice2 is parts[1] as a number, so "105'16" sends
								// 16. A price without an apostrophe has no parts[1], and this line
								// throws.
								messageI = messageI + "<utprice2>" + System.Convert.ToString(System.Convert.ToDouble(utpriceParts[1]) * 1d) + "</utprice2>";
							} else if(minprc2 == "4" || minprc2 == "8") {
								// For 4ths and 8ths, the decimal fraction is scaled by the
								// denominator. "12.75" with minprc2 4 sends utprice 12 and
								// utprice2 (12.75 - 12) * 4 = 3.
								if(utprice.IndexOf('.') != -1) {
									string[] utpriceDec = utprice.Split('.');
									messageI = messageI + "<utprice>" + utpriceDec[0] + "</utprice>";
									string utprice2 = System.Convert.ToString((System.Convert.ToDouble(utprice) - System.Convert.ToInt32(utpriceDec[0])) * System.Convert.ToInt32(minprc2));
									messageI = messageI + "<utprice2>" + utprice2 + "</utprice2>";
								} else {
									messageI = messageI + "<utprice>" + utpriceParts[0] + "</utprice>";
									messageI = messageI + "<utprice2>0</utprice2>";
								}
							} else {
								messageI = messageI + "<utprice>" + utpriceParts[0] + "</utprice>";
								messageI = messageI + "<utprice2>0</utprice2>";
							}

							// The trigger price tprice goes through the same apostrophe split and
							// is sent as utprice4/utprice5, but only for STP and SWL orders.
							string tprice = drI[0]["tprice"].ToString().Replace("'", "$");
							string[] tpriceParts = tprice.Split('$');
							if(drI[0]["ordtype"].ToString() == "STP" || drI[0]["ordtype"].ToString() == "SWL") {
								if(minprc2 == "32") {
									messageI = messageI + "<utprice4>" + tpriceParts[0] + "</utprice4>";
									messageI = messageI + "<utprice5>" + System.Convert.ToString(System.Convert.ToDouble(tpriceParts[1]) * 2d) + "</utprice5>";
								} else if(minprc2 == "4" || minprc2 == "8") {
									// With minprc2 8, "98.5" sends utprice4 98 and utprice5 (98.5
									// - 98) * 8 = 4.
									if(tprice.IndexOf('.') != -1) {
										string[] tpriceDec = tprice.Split('.');
										messageI = messageI + "<utprice4>" + tpriceDec[0] + "</utprice4>";
										string utprice5 = System.Convert.ToString((System.Convert.ToDouble(tprice) - System.Convert.ToInt32(tpriceDec[0])) * System.Convert.ToInt32(minprc2));
										messageI = messageI + "<utprice5>" + utprice5 + "</utprice5>";
									} else {
										messageI = messageI + "<utprice4>" + tpriceParts[0] + "</utprice4>";
										messageI = messageI + "<utprice5>0</utprice5>";
									}
								} else {
									messageI = messageI + "<utprice4>" + tpriceParts[0] + "</utprice4>";
									messageI = messageI + "<utprice5>0</utprice5>";
								}
							} else {
								messageI = messageI + "<utprice4>0</utprice4>";
								messageI = messageI + "<utprice5>0</utprice5>";
							}

							// minprc2 and utprice6 both carry the denominator used above, and 1
							// stands for every denominator other than 32, 4 or 8.
							if(minprc2 == "32") {
								messageI = messageI + "<minprc2>32</minprc2>";
								messageI = messageI + "<utprice6>32</utprice6>";
							} else if(minprc2 == "4" || minprc2 == "8") {
								messageI = messageI + "<minprc2>" + minprc2 + "</minprc2>";
								messageI = messageI + "<utprice6>" + minprc2 + "</utprice6>";
							} else {
								messageI = messageI + "<minprc2>1</minprc2>";
								messageI = messageI + "<utprice6>1</utprice6>";
							}
							messageI = messageI + "<company>" + drI[0]["company"].ToString() + "</company>";
							if(ClientLogin.CurrentClientLogin.UserType == "G")
							{
								messageI = messageI + "<operator>bos</operator>";
								messageI = messageI + "<login>bos</login>";
							} else {
								messageI = messageI + "<operator>bos</operator>";
								messageI = messageI + "<login>bos</login>";
							}
							messageI = messageI + "<ps>" + drI[0]["ps"].ToString() + "</ps>";
							messageI = messageI + "<T1>" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "</T1>";
							// cp and stkprice are sent as "N" and 0 for every row in this batch,
							// whatever the row's own cp.
							messageI = messageI + "<cp>N</cp>";
							messageI = messageI + "<stkprice>0</stkprice>";
							messageI = messageI + "</fotord>";
						}
					}
				}	
			}
			// The signing, wrapping and posting mirror the first pass, but the batch goes to
			// processGLOrderAll.aspx.
			if(messageI != "") {
				if(ClientLogin.CurrentClientLogin.UserType != "O")
				{	// 一般使用者使用
					CA_Check_Even2t(drI[0]["actno"].ToString());
				}
				
				messageI = "<content>" + messageI + "</content>";
				string CA_PlainText_ex = PRF_CA_SUBJECT+PRF_CA_CN;
				Psc = new FSCAPIATLLib.KENCAPIClass();
				Psc.SetCodePage(950);
				string RtnValue_ex = Psc.FSCAPISign(PRF_CA_CN,CA_PlainText_ex,FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO,0);		
				messageI = messageI + "<sign>" + RtnValue_ex + "</sign>";
				messageI = messageI + "<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
				messageI = "<?xml version='1.0' encoding='big5'?><root>" + messageI + "</root>";
				if(ClientLogin.CurrentClientLogin.UserType != "G") {
					ClientLogin clientLoginI = (ClientLogin)ClientLogin.ClientLoginList[drI[0]["actno"].ToString()];
					mUK = clientLoginI.xmlUK;
				}
				string sendURLI = msendURL + "/GLProject/processGLOrderAll.aspx?ap=N&UK=" + mUK
					+ "&vip=" + ClientLogin.CurrentClientLogin.UserIP
					+ "&T01=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")
					+ "&T02=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")
					+ "&T03=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")
					+ "&app=MyOption";
				HttpWebRequest requestI = (HttpWebRequest)HttpWebRequest.Create(sendURLI);
				requestI.Method = "POST";
				requestI.ContentLength = GetStartStringByByte(messageI);
				StreamWriter swI = new StreamWriter(requestI.GetRequestStream());
				swI.Write(messageI.ToString());
				swI.Close();

				try
				{	
					WebResponse responseI = requestI.GetResponse();
					Stream dataStreamI = responseI.GetResponseStream();
					Encoding encode6 = System.Text.Encoding.GetEncoding("utf-8");						
					StreamReader readerI = new StreamReader(dataStreamI,encode6);
					Char[] read = new Char[1024];						
					int countI = readerI.Read (read, 0, 1024);
					string strI=null;
					string resultI="";
					while (0 < countI)					
					{
						strI = new String(read, 0, countI);
						resultI += strI;
						countI = readerI.Read (read, 0, 1024);
					}
					readerI.Close();
					XmlDataDocument xXDoc3I = new XmlDataDocument();
					xXDoc3I.XmlResolver = null;
					xXDoc3I.LoadXml(resultI);
					string xmlPathI = "//UK";
					// A UK of "0" returns here too, which skips the option pass.
					string ukI = xXDoc3I.SelectSingleNode(xmlPathI).InnerText;
					if(ukI == "0") {
						MessageBox.Show("多筆刪單失敗-您已經被別台電腦登出，請確認！","系統錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
						return;
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.ToString());	
				}
			}

			// The third pass sends each row whose cp is not "N" as its own request, not as one
			// batch.
			string POrdnoListC = POrdnoList;
			string[] POrdnoListArrC = POrdnoListC.Split(',');
			for(int iz=0;iz<POrdnoListArrC.Length;iz++) {
				DataRow[] drsC = dtReports.Select("ordno = '" + POrdnoListArrC[iz] + "'", "ordtime desc,ordno desc");
				if(drsC.Length > 0 && drsC[0]["cp"].ToString() != "N") {
					TaiwanOptionCancelOrder psend = new TaiwanOptionCancelOrder();
					psend.ordno = drsC[0]["ordno"].ToString();
					// In this pass the CA check is skipped for "G" users, while the two batch
					// passes skip it for "O" users.
					if(ClientLogin.CurrentClientLogin.UserType != "G")
					{	// 一般使用者使用
						CA_Check_Even2t(drsC[0]["actno"].ToString());
					}					
					psend.PRF_CA_CN = PRF_CA_CN;
					psend.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
					if(ClientLogin.CurrentClientLogin.UserType != "G") {
						ClientLogin clientLoginC = (ClientLogin)ClientLogin.ClientLoginList[drsC[0]["actno"].ToString()];
						mUK = clientLoginC.xmlUK;
					}

					// This URL carries only UK, ap and app, with no timestamps or IP.
					psend.sendURL = msendURL + "/GLProject/processOptOrderAll.aspx?UK=" + mUK + "&ap=N&app=MyOption";
					psend.command = "1";
					psend.actno = drsC[0]["actno"].ToString();
					psend.actname = mUserName;
					psend.ordtype = drsC[0]["ordtype"].ToString();
					psend.utprice = drsC[0]["ordprice"].ToString();
					psend.comno = drsC[0]["symbol"].ToString();
					psend.comym = drsC[0]["comym"].ToString();
					psend.stkprice = drsC[0]["stkprice"].ToString();
					psend.cp = drsC[0]["cp"].ToString();
					psend.qty = drsC[0]["ordqty"].ToString();
					psend.ps = drsC[0]["ps"].ToString();
					psend.orddt = System.DateTime.Now.ToString("yyyy/MM/dd");
					psend.company = drsC[0]["company"].ToString();
					psend.Operator = "bos";
					psend.batchno = "";
					// "G" users send batchno "1" and their login name as operator. Other users
					// send an empty batchno and operator "bos".
					if(ClientLogin.CurrentClientLogin.UserType == "G") {
						psend.batchno = "1";
						psend.Operator = mLoginName;
					}
					psend.T1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
					// SendMessage is called once per order, and nothing here examines its result.
					psend.SendMessage();
				}
			}
		}

		/// <summary>
		/// Sets mUK and PRF_CA_CN from the ClientLogin stored for actno. The lookup runs before the
		/// try, so an unknown account throws to the caller. The catch repeats the same assignments
		/// as the try.
		/// </summary>
		private void CA_Check_Even2t(string actno)
		{
			//按下下單，判斷需不需要為下一代憑證

			ClientLogin clientLogin = (ClientLogin)ClientLogin.ClientLoginList[(string)actno];
			mUK = clientLogin.xmlUK;

			try
			{
				// The comparison is an exact string match, newlines included. A match gives "CN =
				// " plus IDNO, and any other subject gives "CN = TW" plus IDNO plus " Obbera".
				if (PRF_CA_SUBJECT == "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n")
				{
					PRF_CA_CN = "CN = "+clientLogin.IDNO;
				}
				else
				{
					PRF_CA_CN = "CN = TW"+clientLogin.IDNO+" Obbera";
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				if (PRF_CA_SUBJECT == "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n")
				{
					PRF_CA_CN = "CN = "+clientLogin.IDNO;
				}
				else
				{
					PRF_CA_CN = "CN = TW"+clientLogin.IDNO+" Obbera";
				}
			}
		}

		/// <summary>
		/// for 2码 快码签写数量
		/// </summary>
		/// <param name="Qty">數量</param>
		private void QTY_Fill(string Qty)
		{
			// Runs only when checkBoxOptionMin is checked. It fills the quantity, moves focus to
			// the price box and selects its whole text so typing replaces it, then highlights both
			// boxes yellow.
			if(checkBoxOptionMin.Checked)
			{
				textBoxOptionQuantity.Text = Qty;
				textBoxOptionPrice.Focus();
				textBoxOptionPrice.Select(0,textBoxOptionPrice.Text.Length);
				textBoxOptionPrice.BackColor=System.Drawing.Color.Yellow;
				textBoxOptionQuantity.BackColor=System.Drawing.Color.Yellow;
			}
		}

		/// <summary>
		/// Each pair of order buttons is restored only when its main button is disabled. The paired
		/// fsButton is then reset regardless of its own state.
		/// </summary>
		private void timer3_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			//逾時還原
			if(!this.btnOrder.Enabled)	//國內
			{
				// Only the domestic branch writes a log line.
				WriteLogFile("timer3_Elapsed True 國內");
				btnOrder.Text = "直接送出";
				btnOrder.Enabled = true;
				this.fsButton3.Text="直接送出";
				this.fsButton3.Enabled = true;
			}
			
			if(!this .buttonWorldFutureOrder.Enabled) //國外
			{
				buttonWorldFutureOrder.Text = "直接送出";
				buttonWorldFutureOrder.Enabled = true;
				this.fsButton13.Text="直接送出";
				this.fsButton13.Enabled = true;
			}

			if(!this .buttonOptionOrder.Enabled) //選擇權
			{
				buttonOptionOrder.Text = "直接送出";
				buttonOptionOrder.Enabled = true;
				this.fsButton8.Text="直接送出";
				this.fsButton8.Enabled = true;
			}

			// OrderTimer is stopped after every elapse, so each restore happens once until the
			// timer is started again.
			OrderTimer.Stop();		//計時器停止
		}

		#region ++++++保證金顯示---start+++++
		/// <summary>
		/// 保證金下拉
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tabOrder_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The margin tab starts a query, and the two position tabs refresh their grids.
			if(this.tabOrder.SelectedTab.Text=="保證金")
			{

				ShowMargin();
			}else if(this.tabOrder.SelectedTab.Text=="未平倉")
			{
				this.SetDataToGrid();
			}
			else if(this.tabOrder.SelectedTab.Text=="彙倉")
			{
				this.SetDataToGrid2();
			}


			// tabOrderSelectedTab records "1", "2" or "3" for the futures, options and
			// international-futures tabs. Any other tab leaves the previous value in place.
			if(this.tabOrder.SelectedTab.Text == "期貨")
			{
				tabOrderSelectedTab="1";
			}
			else if(this.tabOrder.SelectedTab.Text == "選擇權")
			{
				tabOrderSelectedTab="2";
			}
			else if(this.tabOrder.SelectedTab.Text == "國際期貨")
			{
				tabOrderSelectedTab = "3";
			}
		}
		/// <summary>
		/// 查詢按鈕
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button9_Click(object sender, EventArgs e)
		{
			ShowMargin();
		}
		/// <summary>
		/// 顯示保證金
		/// </summary>
		private void ShowMargin()
		{
			// The flag is set to "1" here and cleared only by myCallback or myCallback2, so a
			// second query waits for the first reply.
			if(ShowMargin_DO_Flaq=="1") return;
			ShowMargin_DO_Flaq="1";
			String strURL = msendURL;
			// The labels show 0.00 while the query is pending.
			label50.Text="0.00";
			label51.Text="0.00";
			label52.Text="0.00";
			label53.Text="0.00";
			#region 複委託保證金
			// The foreign path needs radioButton2 both enabled and checked. It shows the currency
			// box and sends its text, and the reply arrives in myCallback2 through the request
			// field.
			if(radioButton2.Enabled==true && radioButton2.Checked==true)
			{
				try
				{
				
					label54.Visible = true;
					comboBox1.Visible = true;

					label46.Text="淨值(約值台幣)";
					label47.Text="現有留倉保證金(原幣)";
					label48.Text="可用保證金(約值台幣)";
					label49.Text="現有維持保證金(原幣)";
				
					strURL = strURL + "/FutureGLWeb/fbscus3.aspx?UK=" + mUK + "&actno=" + mACTNO+"&currency="+comboBox1.Text;
					request = (HttpWebRequest)WebRequest.Create(strURL);
					// The state argument is null, so the callback reads the request field itself.
					// The flag keeps that field from being replaced before the reply comes back.
					request.BeginGetResponse(new AsyncCallback(myCallback2), null);
				}
				catch(Exception ex)
				{
					MessageBox.Show("查詢失敗！" + ex.Message,"系統錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				}
			}
			else if(radioButton1.Enabled==true && radioButton1.Checked==true)
			{
			#region 國內期貨保證金
				try
				{	
					label54.Visible = false;
					comboBox1.Visible = false;

					label46.Text="台幣淨值";
					label47.Text="現有留倉保證金";
					label48.Text="下單可用保證金";
					label49.Text="現有維持保證金";
			
					#region 期貨保證金
					// mCompany picks the domestic endpoint. Both endpoints use request2 and are
					// answered in myCallback.
					if(mCompany != "F021009")
					{
						strURL = strURL + "/FutureGLWeb/fbscus3_tandem.aspx?UK=" + mUK + "&actno=" + mACTNO+"&Version=C";
						request2 = (HttpWebRequest)WebRequest.Create(strURL);
						request2.BeginGetResponse(new AsyncCallback(myCallback), null);
					}
						#endregion
						#region 匯立期貨保證金
					else if(mCompany == "F021009")
					{
						strURL = strURL + "/EvnevelTW/fbscus.aspx?UK=" + mUK + "&actno=" + mACTNO+"&Version=C";
						request2 = (HttpWebRequest)WebRequest.Create(strURL);
						request2.BeginGetResponse(new AsyncCallback(myCallback), null);
					}
						#endregion
									
				}
				catch(Exception ex)
				{
					MessageBox.Show("查詢失敗！" + ex.Message,"系統錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				}
				#endregion
			}
			#endregion
		}
		/// <summary>
		/// 當ＯＫ以後響應的主要函數
		/// </summary>
		private void UpdateControl2(Control c, XmlDocument initxmldoc,string F_or_G)
		{	
			// When called off the UI thread, the method re-invokes itself synchronously through
			// Invoke with the same arguments and does the work on the UI thread.
			if (this.InvokeRequired)
			{
				UpdateControlCallback2 d = new UpdateControlCallback2(UpdateControl2);
				this.Invoke(d, new object[] {c, initxmldoc,F_or_G});
			}else
			{			
				// "G" replies read ntexcess1 without removing commas. "F" replies read tmexcess1
				// and strip commas from every value before conversion.
				if(F_or_G=="G")
				{
					label50.Text = Convert.ToDecimal(initxmldoc.SelectSingleNode("//ntval").InnerText).ToString("#,###,###");
					label51.Text = Convert.ToDecimal(initxmldoc.SelectSingleNode("//ntexcess1").InnerText).ToString("#,###,###");
					label52.Text = Convert.ToDecimal(initxmldoc.SelectSingleNode("//tmiamt").InnerText).ToString("#,###,###");
					label53.Text = Convert.ToDecimal(initxmldoc.SelectSingleNode("//tmmamt").InnerText).ToString("#,###,###");
					// The format "#,###,###" has no zero placeholder, so a value of 0 formats as
					// "" and becomes "0.00" here. Fractions are rounded, so 1234.6 shows as
					// "1,235".
					if(label50.Text=="0" || label50.Text=="" ) {label50.Text =  "0.00";}
					if(label51.Text=="0" || label51.Text=="" ) {label51.Text =  "0.00";}
					if(label52.Text=="0" || label52.Text=="" ) {label52.Text =  "0.00";}
					if(label53.Text=="0" || label53.Text=="" ) {label53.Text =  "0.00";}
				}
				else
				{
					label50.Text = Convert.ToDecimal(initxmldoc.SelectSingleNode("//ntval").InnerText.Replace(",","")).ToString("#,###,###");
					label51.Text = Convert.ToDecimal(initxmldoc.SelectSingleNode("//tmexcess1").InnerText.Replace(",","")).ToString("#,###,###");
					label52.Text = Convert.ToDecimal(initxmldoc.SelectSingleNode("//tmiamt").InnerText.Replace(",","")).ToString("#,###,###");
					label53.Text = Convert.ToDecimal(initxmldoc.SelectSingleNode("//tmmamt").InnerText.Replace(",","")).ToString("#,###,###");
					if(label50.Text=="0" || label50.Text=="" ) {label50.Text =  "0.00";}
					if(label51.Text=="0" || label51.Text=="" ) {label51.Text =  "0.00";}
					if(label52.Text=="0" || label52.Text=="" ) {label52.Text =  "0.00";}
					if(label53.Text=="0" || label53.Text=="" ) {label53.Text =  "0.00";}
				}
			}
		}

		/// <summary>
		/// 國內期貨回傳
		/// </summary>
		/// <param name="ar"></param>
		private void myCallback(System.IAsyncResult ar)
		{
			try
			{
				// EndGetResponse is called on request2, the request ShowMargin created for the
				// domestic query.
				HttpWebResponse myResponse = (HttpWebResponse)request2.EndGetResponse(ar);
				StreamReader rr = new StreamReader(myResponse.GetResponseStream());
				XmlTextReader XMLR = new XmlTextReader(rr);
				XMLR.XmlResolver = null;
				XmlDocument xml = new XmlDocument();
				xml.Load(XMLR);													
				// The response is closed only after the XML has been fully loaded from its stream.
				myResponse.Close();
				UpdateControl2(label50 ,xml,"F");
				// The flag is cleared on success and in the catch, so a failed query does not
				// block later ones.
				ShowMargin_DO_Flaq="0";
			}
			catch(Exception ex)
			{
				// A failed request or parse shows the message and puts all four labels back to
				// 0.00.
				MessageBox.Show("保證金查詢失敗！" + ex.Message,"系統錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				label50.Text="0.00";
				label51.Text="0.00";
				label52.Text="0.00";
				label53.Text="0.00";
				ShowMargin_DO_Flaq="0";
			}
		}
		/// <summary>
		/// 國外期貨回傳
		/// </summary>
		/// <param name="ar"></param>
		private void myCallback2(System.IAsyncResult ar)
		{
			try
			{
				// EndGetResponse is called on request, the field used by the foreign query.
				HttpWebResponse myResponse = (HttpWebResponse)request.EndGetResponse(ar);
				StreamReader rr = new StreamReader(myResponse.GetResponseStream());
				XmlTextReader XMLR = new XmlTextReader(rr); 
				XMLR.XmlResolver = null;
				XmlDocument xml = new XmlDocument();
				xml.Load(XMLR);
				myResponse.Close();
				UpdateControl2(label50 ,xml,"G");
				ShowMargin_DO_Flaq="0";
			}
			catch(Exception ex)
			{
				MessageBox.Show("保證金查詢失敗！" + ex.Message,"系統錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				label50.Text="0.00";
				label51.Text="0.00";
				label52.Text="0.00";
				label53.Text="0.00";
				ShowMargin_DO_Flaq="0";
			}
		}
		/// <summary>
		/// 國內複委託
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires both when a button is checked and when it is unchecked. Only
			// the newly checked button queries, so switching between them sends one query.
			if(radioButton1.Checked == true)
			{			
				ShowMargin();			
			}
		}
		/// <summary>
		/// 國外期貨
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			// Mirrors radioButton1: only the button that becomes checked starts a margin query.
			if(radioButton2.Checked == true)
			{
				ShowMargin();				
			}
		}

		#endregion


		/// <summary>
		/// radioDayTradeY radioDayTradeN 聯動
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBox3_CheckedChanged(object sender, System.EventArgs e)
		{
			// check framework ready
			if (!(radioDayTradeY.Enabled && radioDayTradeN.Enabled)) {return;}

			// Runs only when both day-trade radios are enabled. Checking the box selects
			// radioDayTradeY, and clearing it selects radioDayTradeN.
			if(checkBox3.Checked)
			{
				radioDayTradeY.Checked = true;
			}
			else
			{
				radioDayTradeN.Checked = true;
			}
		}
	}
}
