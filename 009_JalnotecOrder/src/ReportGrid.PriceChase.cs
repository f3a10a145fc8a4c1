/*
 * Lets a user re-send ("chase") the orders marked for it in the report table, and turns server
 * return codes into display text. The button handler joins the marked order numbers into a
 * comma-separated list in POrdnoList, sets CanTrace, then starts a worker thread on TraceOrder and
 * the OrderTimer. The timer shows the OrderStatus text in a notification on the UI thread once it
 * is non-empty. TraceOrder2 reads the same POrdnoList and sends orders in three passes: TIM
 * futures as one signed XML batch, other marked futures as a second batch, then each option row on
 * its own. The passes share mDtReports as the source of order details and mUK as the session key
 * placed in each request URL.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using SourceGrid2;
using SourceGrid2.Cells.Views;
using C1.Win.C1FlexGrid;
using Jalnotec.Client;
using System.Net;
using System.Xml;
using Jalnotec.Messages;	
using Jalnotec.UI;		
using Jalnotec.Stocks;
using System.Text;
using System.Threading;


namespace Jalnotec.Order
{
	public partial class ReportGrid : System.Windows.Forms.UserControl
	{ 
		/// <summary>
		/// The prefix comes from orderName: "1" to "4", LMT, MKT, STP, SWL and STL give "委託"
		/// (order), CXL gives "刪單" (cancel), UPD gives "改量" (quantity change), and any other name
		/// gives no prefix. The code's text is appended with no separator. Example: ("CXL", "9905")
		/// returns "刪單失敗,無此委託書編號".
		/// </summary>
		private String getRtnMessage(string orderName,string errCode)
		{
			string returnMessage = "";
			string orderType = "";

			if(orderName == "1" || orderName == "2" || orderName == "3" || orderName == "4" || orderName =="LMT" || orderName == "MKT" || orderName == "STP" || orderName == "SWL" || orderName == "STL")
			{
				orderType = "委託";  
			}
			else if(orderName == "CXL")		
			{
				orderType = "刪單";  
			}
			else if(orderName == "UPD")
			{
				orderType = "改量";  
			}

			// Codes match exactly and case-sensitively, so "99XX" and "99xx" each need their own
			// case. Several codes share one text, such as "s001" and "9999", or "9960" and "E260".
			switch (errCode)
			{
				case "0000":		
					returnMessage = "委託成功";
					break ;

				case "s001":			
					returnMessage = "處理中";
					break;

				case "9999":				
					returnMessage = "處理中";
					break;

				case "9901":	
					returnMessage = "失敗,(交易時間已結束)";
					break ;

				case "9902":			
					returnMessage = "失敗,(尚未開始接受委託)";
					break;

				case "9903":		
					returnMessage = "撮合中, 稍待再查詢";
					break ;

				case "9904":			
					returnMessage = "處理中,請稍後再委託";
					break;

				case "9905":			
					returnMessage = "失敗,無此委託書編號";
					break;

				case "9906":			
					returnMessage = "失敗,委託已完全成交";
					break;

				case "9907":			
					returnMessage = "失敗,原委託已取消";
					break;

				case "9911":			
					returnMessage = "失敗,FUNCTION-CODE錯誤";
					break;

				case "9912":
					returnMessage = "失敗,期貨商代號錯誤";
					break;

				case "9913":
					returnMessage = "失敗,分公司代號錯誤";
					break;

				case "9914":			
					returnMessage = "失敗,投資人帳號錯誤";
					break;

				case "9915":			
					returnMessage = "失敗,投資人身分碼錯誤";
					break;

				case "9917":			
					returnMessage = "失敗,委託書編號重覆";
					break;

				case "9918":			
					returnMessage = "失敗,委託書編號錯誤";
					break;

				case "9920":			
					returnMessage = "失敗,商品代號錯誤";
					break;

				case "9921":			
					returnMessage = "失敗,價位錯誤";
					break;

				case "9922":			
					returnMessage = "失敗,委託數量錯誤";
					break;

				case "9924":			
					returnMessage = "失敗,買賣錯誤";
					break;

				case "9925":			
					returnMessage = "失敗,委託種類錯誤";
					break;

				case "9926":			
					returnMessage = "失敗,委託種類與價位不符";
					break;

				case "9930":			
					returnMessage = "失敗,商品已過期";
					break;

				case "9941":			
					returnMessage = "失敗,交割年月錯誤";
					break;

				case "9942":			
					returnMessage = "失敗,履約價格錯誤";
					break;

				case "9943":			
					returnMessage = "失敗,結算會員代號錯誤";
					break;

				case "9960":			
					returnMessage = "失敗,保證金不足";
					break;

				case "E260":			
					returnMessage = "失敗,保證金不足";
					break;

				case "E163":			
					returnMessage = "失敗,交易時間已結束";
					break;

				case "9961":			
					returnMessage = "失敗,部位超過上限";
					break;
				case "9962":			
					returnMessage = "失敗,無此客戶";
					break;

				case "9963":			
					returnMessage = "失敗,暫停交易";
					break;

				case "9964":			
					returnMessage = "失敗,減量口數大於未成交口數";
					break;
				case "9965":			
					returnMessage = "失敗,交易日期錯誤";
					break;
				case "9967":			
					returnMessage = "失敗,平倉口數錯誤";
					break;
				case "9970":			
					returnMessage = "失敗,MiddleWare未連線9970";
					break;
				case "9971":			
					returnMessage = "失敗,委託逾時!";
					break;
				case "9972":			
					returnMessage = "失敗,MiddleWare未連線9972";
					break;
				case "9973":			
					returnMessage = "失敗,無此商品合約";
					break;
				case "9974":			
					returnMessage = "失敗,上游交易所連線中斷";
					break;
				case "9975":			
					returnMessage = "委託失效,強制撤單";
					break;

				case "9978":			
					returnMessage = "失敗,組合類型錯誤";
					break;

				case "99XX":			
					returnMessage = "失敗,MidGateway PVC斷線";
					break;
				case "99xx":			
					returnMessage = "失敗,MidGateway PVC斷線";
					break;

				case "9989":			
					returnMessage = "失敗,錯誤超過次數";
					break;

				case "W080":			
					returnMessage = "失敗,PVC斷線";
					break;

				// An unknown code still reaches the user: ("LMT", "1234") returns "委託失敗1234".
				default:				
					returnMessage = "失敗" + errCode;
					break;

			}
           
			return orderType + returnMessage;
		}

		/// <summary>
		/// When OrderStatus is empty the tick does nothing and the timer keeps running. The first
		/// non-empty value is shown once, then cleared and the timer stopped, so the same text is
		/// never shown twice.
		/// </summary>
		private void OrderTimer_Tick(object sender, System.EventArgs e)
		{
			if (OrderStatus !="")
			{
				EventMessageBox emb = new EventMessageBox();
				emb.Notify("委託失敗",OrderStatus.ToString(),0);
				OrderStatus="";
				OrderTimer.Stop();
						
			}
		}

		private void fsButton4_Click(object sender, System.EventArgs e)
		{
			// The confirmation prompt is shown only while DelCHK is checked. Cancel aborts with
			// nothing sent. When the box is unchecked the chase starts at once.
			if (DelCHK.Checked)
			{
				if (MessageBox.Show("確定要開始執行追價功能！", "確認訊息視窗", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
				{
					return;
				}
			}

			string kk="";

			DataRow[] foundRows;
			// Only rows whose del column holds '刪' are chased.
			foundRows = mDtReports.Select("del = '刪'");
					
			foreach (DataRow dr in foundRows)
			{
				// Each number is prefixed with a comma, so rows A and B give ",A,B", and
				// Substring(1) below trims it to "A,B".
				kk = kk + ","+ dr["ordno"].ToString() ;
			}
					
			if (kk !="")
			{
				kk = kk.Substring(1);
				// POrdnoList and CanTrace are set before the thread starts, so the worker sees
				// them when it begins.
				POrdnoList = kk;
				CanTrace ="1";
				thdTemp = new System.Threading.Thread(new ThreadStart(this.TraceOrder));
				thdTemp.Start();
				// The timer is started together with the thread, so the worker's failure status is
				// shown on the UI thread.
				OrderTimer.Start();		
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("沒有可供追價的委託單，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			}
		}

		public int GetStartStringByByte(string txt)
		{
			// The result becomes the request ContentLength. It has to equal the bytes the
			// StreamWriter writes, and that writer's default encoding is UTF-8 without a
			// byte-order mark. Example: "A組" gives 4, because "組" takes three bytes.
			return System.Text.Encoding.UTF8.GetByteCount(txt);
		}

		/// <summary>
		/// Sends the orders in POrdnoList in three passes. Pass 1 batches TIM rows with cp "N" into
		/// one request. Pass 2 batches non-TIM rows that have a Del mark and cp N into a
		/// second request. Pass 3 sends each row whose cp is not "N" on its own as an option order.
		/// If either batch reply reports a logout, the method returns before the later passes run.
		/// </summary>
		private void TraceOrder2()
		{
			// The list is read once at the start. Each of the three passes then splits the same
			// strlist.
			string OrdnoList = this.POrdnoList;
			char[] separator = new char[]{','};
			string[] strlist = OrdnoList.Split( separator );
			string xmlMessage = "";
			string acnt="";
			DataRow[] dr1 = null;
			for (int i =0; i<strlist.Length; i++)
			{
				// Sorting by ordtime and ordno descending puts the newest row for that order
				// number in dr1[0]. Numbers with no matching row are skipped.
				dr1 = mDtReports.Select("ordno = '"+ strlist[i] +"'","ordtime desc,ordno desc");
				if (dr1.Length > 0)
				{
					if (dr1[0]["cp"].ToString() == "N")
					{
						if ( dr1[0]["exh"].ToString() == "TIM")
						{
							acnt= dr1[0]["actno"].ToString();
							xmlMessage = xmlMessage +"<fotord>";
							// Only the first five characters of the order number are sent. This
							// also drops a spread suffix such as " 1組".
							xmlMessage = xmlMessage +"<ordno>"+ dr1[0]["ordno"].ToString().Substring(0,5) +"</ordno>";
							xmlMessage = xmlMessage +"<actno>"+ dr1[0]["actno"].ToString() +"</actno>";
							xmlMessage = xmlMessage +"<actname>"+ mUserName +"</actname>";
							xmlMessage = xmlMessage +"<ordtype>"+ dr1[0]["ordtype"].ToString() +"</ordtype>";
							xmlMessage = xmlMessage +"<comno>"+ dr1[0]["symbol"].ToString() +"</comno>";
							xmlMessage = xmlMessage +"<comym>"+ dr1[0]["comym"].ToString() +"</comym>";
							xmlMessage = xmlMessage +"<stkprice>0</stkprice>";
							xmlMessage = xmlMessage +"<qty>"+ dr1[0]["ordqty"].ToString() +"</qty>";
							xmlMessage = xmlMessage +"<utprice>"+ dr1[0]["ordprice"].ToString() +"</utprice>";
							xmlMessage = xmlMessage +"<ps>"+ dr1[0]["ps"].ToString() +"</ps>";
							xmlMessage = xmlMessage +"<orddt>"+ DateTime.Now.ToString("yyyy/MM/dd") +"</orddt>";
							xmlMessage = xmlMessage +"<company>"+ dr1[0]["company"].ToString() +"</company>";
							xmlMessage = xmlMessage +"<actip>0</actip>";
							// Type "G" users send their own login name as login and operator.
							// Everyone else sends "bos".
							if (ClientLogin.CurrentClientLogin.UserType == "G" )
							{
								xmlMessage = xmlMessage +"<login>"+ this.mLoginName +"</login>";
								xmlMessage = xmlMessage +"<operator>"+ this.mLoginName +"</operator>";
							}
							else
							{
								xmlMessage = xmlMessage +"<login>bos</login>";
								xmlMessage = xmlMessage +"<operator>bos</operator>";
							}
							xmlMessage = xmlMessage +"<T1>"+ DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") +"</T1>";
							xmlMessage = xmlMessage +"<command>1</command>";
							xmlMessage = xmlMessage +"<dtover>N</dtover>";
							xmlMessage = xmlMessage +"<opens>0</opens>";
							// A "組" in the order number marks a spread. The second leg is found by
							// the first five characters plus " 2組", so "AB123 1組" looks up "AB123
							// 2組". That leg's symbol, month and ps go into a nested order element
							// with spread 6, and dr1 now points at the second leg.
							if (dr1[0]["ordno"].ToString().IndexOf("組")  == -1 )
							{
								xmlMessage = xmlMessage +"<spread>N</spread>";
							}
							else
							{
								dr1 = mDtReports.Select("ordno = '"+ strlist[i].ToString().Substring(0,5) +" 2組'","ordtime desc,ordno desc");
								xmlMessage = xmlMessage +"<spread>6</spread>";
								xmlMessage = xmlMessage +"<order>";
								xmlMessage = xmlMessage +"<comno>"+ dr1[0]["symbol"].ToString() +"</comno>";
								xmlMessage = xmlMessage +"<comym>"+ dr1[0]["comym"].ToString() +"</comym>";
								xmlMessage = xmlMessage +"<stkprice>0</stkprice>";
								xmlMessage = xmlMessage +"<cp>N</cp>";
								xmlMessage = xmlMessage +"<ps>"+ dr1[0]["ps"].ToString() +"</ps>";
								xmlMessage = xmlMessage +"</order>";
							}
							xmlMessage = xmlMessage +"</fotord>";
						}
					}
				}
			}
			
			// The TIM batch is sent only if at least one row qualified.
			if (xmlMessage != "")
			{
				if (ClientLogin.CurrentClientLogin.UserType != "G" )
				{
					// acnt holds the account of the last TIM row added. That account drives the
					// signing check and, below, the UK of the whole batch.
					this.CA_Check_Even2t(acnt);
				}
				xmlMessage = "<content>"+ xmlMessage +"</content>";
					
				string _msg = this.PRF_CA_SUBJECT + this.PRF_CA_CN;
				this.Psc =new FSCAPIATLLib.KENCAPIClass();
				this.Psc.SetCodePage(950);
				// The signature covers only the subject plus CN text, not the orders. It is placed
				// after content, and everything is then wrapped in root under an XML declaration.
				string _xml = this.Psc.FSCAPISign(this.PRF_CA_CN, _msg, this.FS_FLAG_CERT_ATTACHALL | this.FSCAPI_FLAG_SELCERT_CHECKVALID | this.FSCAPI_FLAG_SELCERT_AUTO, 0);
				xmlMessage = xmlMessage + "<sign>"+ _xml +"</sign>";
				xmlMessage = xmlMessage + "<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
				xmlMessage = "<?xml version='1.0' encoding='big5'?><root>"+ xmlMessage +"</root>";

				string strLink = this.msendURL;

				if (ClientLogin.CurrentClientLogin.UserType != "O" )
				{
					// For every user type except "O", mUK is replaced by the stored key of acnt's
					// login entry. The key is also left in mUK for later passes.
					ClientLogin CL  = (ClientLogin)ClientLogin.ClientLoginList[acnt];
					mUK = CL.xmlUK;
				}

				string strTemp;
				// All three timestamp parameters get the current time. The query also carries the
				// key, the user's IP and the app name.
				strTemp = strLink +"/GLProject/ProcessTIMOrderAll.aspx?ap=N&UK="+ this.mUK +"&vip="+ ClientLogin.CurrentClientLogin.UserIP +"&T01="+ DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") +"&T02="+ DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") +"&T03="+ DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") +"&app=MyOption";
				HttpWebRequest req = (HttpWebRequest) WebRequest.Create(strTemp);
				req.Method="POST";								
				// The request body is written inside the try below, so an exception while writing is
				// caught there.
				try
				{
					req.ContentLength = this.GetStartStringByByte(xmlMessage);
					StreamWriter sw = new StreamWriter(req.GetRequestStream());
					sw.Write(xmlMessage.ToString());
					sw.Close();
					WebResponse res = req.GetResponse();
					System.IO.Stream responseStream = res.GetResponseStream();
					System.Text.Encoding enc = Encoding.GetEncoding("utf-8");
					System.IO.StreamReader sr = new System.IO.StreamReader(responseStream, enc);

					char[] read = new char[1024];
					// The reply is read in 1024-character chunks and appended until Read returns
					// 0.
					int count = sr.Read(read, 0, 1024);
					String str =null;
					string tmp = "";
					while (count > 0) 
					{
						str = new String(read, 0, count);
						tmp = tmp + str;
						count = sr.Read(read, 0, 1024);
					}
					sr.Close();
					XmlDataDocument doc = new XmlDataDocument();
					doc.XmlResolver = null;
					doc.LoadXml(tmp);
					// A reply UK of "0" means this session was logged out from another computer.
					// The user is told and the method ends.
					string strResult = doc.SelectSingleNode("//UK").InnerText;
		
					if (strResult =="0" )
					{	
						MessageBox.Show("多筆刪單失敗-您已經被別台電腦登出，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
				}
				catch(Exception ex)
				{
					// Any failure while posting, reading or parsing, including a reply with no UK
					// element, is shown as text, and the method goes on to the next pass.
					MessageBox.Show(ex.ToString());
				}
			}


			// The buffer is cleared so the second batch holds only its own orders.
			xmlMessage = "";
			for (int i =0; i<strlist.Length; i++)
			{
				dr1 = mDtReports.Select("ordno = '"+ strlist[i] +"'","ordtime desc,ordno desc");
				if (dr1.Length > 0)
				{
					if (dr1[0]["cp"].ToString() == "N")
					{

					
						// Only marked non-TIM futures go here. TIM rows were handled in the first
						// pass.
						if (dr1[0]["exh"].ToString() != "TIM" && dr1[0]["Del"].ToString()!= "")
						{
							// minprc2, looked up from the symbol, decides how a price is split
							// into whole and fractional fields.
							string minprc2 =FuturecomymChk.Getminprc2( dr1[0]["symbol"].ToString());
							acnt= dr1[0]["actno"].ToString();
							string sUtprice;
							string sTprice;
							   
							xmlMessage = xmlMessage +"<fotord>";
							xmlMessage = xmlMessage +"<command>1</command>";
							xmlMessage = xmlMessage +"<ordno>"+ dr1[0]["ordno"].ToString() +"</ordno>";
							xmlMessage = xmlMessage +"<actno>"+ dr1[0]["actno"].ToString() +"</actno>";
							xmlMessage = xmlMessage +"<actname>"+ mUserName +"</actname>";
							xmlMessage = xmlMessage +"<ordtype>"+ dr1[0]["ordtype"].ToString() +"</ordtype>";
							xmlMessage = xmlMessage +"<comno>"+ dr1[0]["symbol"].ToString() +"</comno>";
							xmlMessage = xmlMessage +"<comym>"+ dr1[0]["comym"].ToString() +"</comym>";
							xmlMessage = xmlMessage +"<qty>"+ dr1[0]["ordqty"].ToString() +"</qty>";
							// A price in "whole'fraction" form is split at the apostrophe:
							// "101'16" gives ["101", "16"].
							sUtprice = dr1[0]["ordprice"].ToString().Replace("'","$");
							string[] utprice = sUtprice.Split('$');
							// MKT and STP orders send zero for both price fields.
							if (dr1[0]["ordtype"].ToString() == "MKT" || dr1[0]["ordtype"].ToString() == "STP")
							{
								xmlMessage = xmlMessage +"<utprice>"+ "0" +"</utprice>";
								xmlMessage = xmlMessage +"<utprice2>"+ "0" +"</utprice2>";
							}
							else if (minprc2 == "32")
							{	
								// For minprc2 "32", "101'16" gives utprice 101 and utprice2 16. A
								// price with no apostrophe gives utprice2 0.
								xmlMessage = xmlMessage +"<utprice>"+ utprice[0] +"</utprice>";
								if (utprice.Length ==2)
								{
									xmlMessage = xmlMessage +"<utprice2>"+  Convert.ToString(Convert.ToDouble(utprice[1]) *1 ) +"</utprice2>";
								}
								else
								{
									xmlMessage = xmlMessage +"<utprice2>"+  "0" +"</utprice2>";
								}

							}
							else if (minprc2 == "4" || minprc2 == "8")
							{
								// For minprc2 "4" or "8", a decimal price is split: "101.25" with
								// "8" gives utprice 101 and utprice2 (101.25 − 101) × 8 = 2. A
								// price with no decimal point gives utprice2 0.
								if (sUtprice.IndexOf('.') != -1)
								{
									string[] sPrice = sUtprice.Split('.');
									xmlMessage = xmlMessage +"<utprice>"+ sPrice[0] +"</utprice>";
									string dPrice = Convert.ToString((Convert.ToDouble(sUtprice) - Convert.ToInt32(sPrice[0])) *  Convert.ToInt32(minprc2));
									xmlMessage = xmlMessage +"<utprice2>"+ dPrice  +"</utprice2>";
								}
								else
								{
									xmlMessage = xmlMessage +"<utprice>"+ utprice[0] +"</utprice>";
									xmlMessage = xmlMessage +"<utprice2>"+ "0" +"</utprice2>";
								}
							}
							else
							{
								// Other minprc2 values send the price unsplit, so "101.25" stays
								// whole, and utprice2 is 0.
								xmlMessage = xmlMessage +"<utprice>"+ utprice[0] +"</utprice>";
								xmlMessage = xmlMessage +"<utprice2>"+ "0" +"</utprice2>";
							}


							// The trigger price is sent only for STP and SWL. It is split like the
							// order price, except that in the "32" case the fractional part is
							// doubled: "101'16" gives utprice5 32.
							sTprice = dr1[0]["tprice"].ToString().Replace("'","$");
							string[] Tprice = sTprice.Split('$');
							if (dr1[0]["ordtype"].ToString() == "STP" || dr1[0]["ordtype"].ToString() == "SWL")
							{
								if (minprc2 == "32")
								{	
									xmlMessage = xmlMessage +"<utprice4>"+ Tprice[0] +"</utprice4>";
									if (Tprice.Length ==2)
									{
										xmlMessage = xmlMessage +"<utprice5>"+  Convert.ToString(Convert.ToDouble(Tprice[1]) *2 ) +"</utprice5>";
									}
									else
									{
										xmlMessage = xmlMessage +"<utprice5>"+  "0" +"</utprice5>";
									}

								}
								else if (minprc2 == "4" || minprc2 == "8")
								{
									if (sTprice.IndexOf('.') != -1)
									{
										string[] sPrice = sTprice.Split('.');
										xmlMessage = xmlMessage +"<utprice4>"+ sPrice[0] +"</utprice4>";
										string dPrice = Convert.ToString((Convert.ToDouble(sTprice) - Convert.ToInt32(sPrice[0])) *  Convert.ToInt32(minprc2));
										xmlMessage = xmlMessage +"<utprice5>"+ dPrice  +"</utprice5>";
									}
									else
									{
										xmlMessage = xmlMessage +"<utprice4>"+ Tprice[0] +"</utprice4>";
										xmlMessage = xmlMessage +"<utprice5>"+ "0" +"</utprice5>";
									}
								}
								else
								{
									xmlMessage = xmlMessage +"<utprice4>"+ Tprice[0] +"</utprice4>";
									xmlMessage = xmlMessage +"<utprice5>"+ "0" +"</utprice5>";
								}
							}
							else
							{
								xmlMessage = xmlMessage +"<utprice4>"+ "0" +"</utprice4>";
								xmlMessage = xmlMessage +"<utprice5>"+ "0" +"</utprice5>";
							}	


							// minprc2 and utprice6 both carry the divisor. Any value other than
							// 32, 4 or 8 is sent as 1.
							if (minprc2 == "32")
							{
								xmlMessage = xmlMessage +"<minprc2>"+ "32" +"</minprc2>";
								xmlMessage = xmlMessage +"<utprice6>"+ "32" +"</utprice6>";
							}
							else if (minprc2 == "4" || minprc2 == "8")
							{
								xmlMessage = xmlMessage +"<minprc2>"+ minprc2 +"</minprc2>";
								xmlMessage = xmlMessage +"<utprice6>"+ minprc2 +"</utprice6>";
							}
							else
							{
								xmlMessage = xmlMessage +"<minprc2>"+ "1" +"</minprc2>";
								xmlMessage = xmlMessage +"<utprice6>"+ "1" +"</utprice6>";
							}

							xmlMessage = xmlMessage +"<company>"+ dr1[0]["company"].ToString() +"</company>";
							// Both branches send "bos", so in this pass the user type does not
							// change operator or login.
							if (ClientLogin.CurrentClientLogin.UserType == "G" )
							{
								xmlMessage = xmlMessage +"<operator>"+ "bos" +"</operator>";
								xmlMessage = xmlMessage +"<login>"+ "bos" +"</login>";
							}
							else
							{
								xmlMessage = xmlMessage +"<operator>"+ "bos" +"</operator>";
								xmlMessage = xmlMessage +"<login>"+ "bos" +"</login>";
							}
							xmlMessage = xmlMessage +"<ps>"+ (dr1[0]["ps"].ToString()) +"</ps>";
							xmlMessage = xmlMessage +"<T1>"+ DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") +"</T1>";
							xmlMessage = xmlMessage +"<cp>N</cp>";
							xmlMessage = xmlMessage +"<stkprice>0</stkprice>";
							xmlMessage = xmlMessage +"</fotord>";
						}
					}
				}
			}
			
			if (xmlMessage != "")
			{
				// In this pass the signing check and key lookup are skipped only for type "O". In
				// the first pass, the check is skipped only for type "G".
				if (ClientLogin.CurrentClientLogin.UserType != "O" )
				{
					// acnt holds the account of the last batched row. Its account is
					// used for the signing check and the UK of the whole batch.
					this.CA_Check_Even2t(acnt);
				}
				xmlMessage = "<content>"+ xmlMessage +"</content>";
					
				string _msg = this.PRF_CA_SUBJECT + this.PRF_CA_CN;
				// A new signing object is created with code page 950 before signing each batch.
				this.Psc =new FSCAPIATLLib.KENCAPIClass();
				this.Psc.SetCodePage(950);
				string _xml = this.Psc.FSCAPISign(this.PRF_CA_CN, _msg, this.FS_FLAG_CERT_ATTACHALL | this.FSCAPI_FLAG_SELCERT_CHECKVALID | this.FSCAPI_FLAG_SELCERT_AUTO, 0);
				xmlMessage = xmlMessage + "<sign>"+ _xml +"</sign>";
				xmlMessage = xmlMessage + "<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
				xmlMessage = "<?xml version='1.0' encoding='big5'?><root>"+ xmlMessage +"</root>";

				string sendURL = this.msendURL;
				if (ClientLogin.CurrentClientLogin.UserType != "O" )
				{
					ClientLogin CL  = (ClientLogin)ClientLogin.ClientLoginList[acnt];
					mUK = CL.xmlUK;
				}
						
				string strTemp;
				// Same request shape as the first batch, sent to the GL order endpoint.
				strTemp = sendURL +"/GLProject/processGLOrderAll.aspx?ap=N&UK="+ this.mUK +"&vip="+ ClientLogin.CurrentClientLogin.UserIP +"&T01="+ DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") +"&T02="+ DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") +"&T03="+ DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")  +"&app=MyOption";
				HttpWebRequest req = (HttpWebRequest) WebRequest.Create(strTemp);
				req.Method="POST";								
				try
				{
					req.ContentLength = this.GetStartStringByByte(xmlMessage);
					StreamWriter sw = new StreamWriter(req.GetRequestStream());
					sw.Write(xmlMessage.ToString());
					sw.Close();
					WebResponse res = req.GetResponse();
					System.IO.Stream responseStream = res.GetResponseStream();
					System.Text.Encoding enc = Encoding.GetEncoding("utf-8");
					System.IO.StreamReader sr = new System.IO.StreamReader(responseStream, enc);

					char[] read = new char[1024];
					int count = sr.Read(read, 0, 1024);
					String str =null;
					string tmp = "";
					while (count > 0) 
					{
						str = new String(read, 0, count);
						tmp = tmp + str;
						count = sr.Read(read, 0, 1024);
					}
					sr.Close();
					XmlDataDocument doc = new XmlDataDocument();
					doc.XmlResolver = null;
					doc.LoadXml(tmp);
					string strResult = doc.SelectSingleNode("//UK").InnerText;
		
					if (strResult =="0" )
					{	
						MessageBox.Show("多筆刪單失敗-您已經被別台電腦登出，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.ToString());
				}
			}
			// This pass runs over the whole list again, whether or not either batch was sent.
			for (int i =0; i<strlist.Length; i++)
			{
				dr1 = mDtReports.Select("ordno = '"+ strlist[i] +"'","ordtime desc,ordno desc");
				if (dr1.Length > 0)
				{
					// Every row whose cp is not "N" is sent here as its own option order.
					if (dr1[0]["cp"].ToString() != "N")
					{
						// Every order built here uses command "1". Its SendMessage call posts it
						// on its own, with no batching.
						Jalnotec.Messages.TaiwanOptionCancelOrder objTFT = new Jalnotec.Messages.TaiwanOptionCancelOrder();
						objTFT.ordno = dr1[0]["ordno"].ToString();
						if (ClientLogin.CurrentClientLogin.UserType != "G" )
						{
							this.CA_Check_Even2t(dr1[0]["actno"].ToString());
						}
						objTFT.PRF_CA_CN = this.PRF_CA_CN;
						objTFT.PRF_CA_SUBJECT = this.PRF_CA_SUBJECT;

						if (ClientLogin.CurrentClientLogin.UserType != "G" )
						{
							// For non-"G" users the key comes from this row's account. For "G"
							// users mUK keeps its current value, which can be one set by an
							// earlier pass.
							ClientLogin CL  = (ClientLogin)ClientLogin.ClientLoginList[dr1[0]["actno"].ToString()];
							mUK = CL.xmlUK;
						}
						objTFT.sendURL = this.msendURL +"/GLProject/processOptOrderAll.aspx?UK="+ this.mUK +"&ap=N&app=MyOption";
						objTFT.command ="1";
						objTFT.actno = dr1[0]["actno"].ToString();
						objTFT.actname = mUserName;
						objTFT.ordtype = dr1[0]["ordtype"].ToString();
						objTFT.utprice = dr1[0]["ordprice"].ToString();
						objTFT.comno = dr1[0]["symbol"].ToString();
						objTFT.comym = dr1[0]["comym"].ToString();
						objTFT.stkprice = dr1[0]["stkprice"].ToString();
						objTFT.cp = dr1[0]["cp"].ToString();
						objTFT.qty = dr1[0]["ordqty"].ToString();
						objTFT.ps = dr1[0]["ps"].ToString();
						objTFT.orddt = DateTime.Now.ToString("yyyy/MM/dd");
						objTFT.company = dr1[0]["company"].ToString();
						objTFT.Operator = "bos";
						// By default the order goes out with operator "bos" and an empty batch
						// number. "G" users send batch "1" and their own login name instead.
						objTFT.batchno = "";

						if (ClientLogin.CurrentClientLogin.UserType == "G" )
						{
							objTFT.batchno ="1";
							objTFT.Operator = mLoginName;
						}
						objTFT.T1 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
						objTFT.SendMessage();
					}
				}
			}

              
		}
	}	
}
