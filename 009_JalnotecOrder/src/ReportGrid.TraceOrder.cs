/*
 * Cancels each order listed in POrdnoList and, when CanTrace is "1", sends a replacement order
 * priced from textBox1. For each order number it finds the newest matching row in mDtReports. The
 * row's cp, exh and Del columns pick one of three cancel messages: a GL future cancel, a TIM
 * future cancel or an option cancel. Each kind also builds its own trace XML, signs it with Psc
 * and POSTs it to a process page. Every path shares mUK, Psc and the PRF_CA_* fields. A reply
 * whose UK is "0" stops the loop, so the remaining order numbers are not handled.
 */
#undef UseDataBindingMode

using System;
using System.Data;
using System.IO;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Jalnotec.UI;

namespace Jalnotec.Order
{
	public partial class ReportGrid : System.Windows.Forms.UserControl
	{ 
		/// <summary>
		/// Expects POrdnoList, mDtReports, msendURL and textBox1 to be filled before it is called.
		/// All results go out through SendMessage calls and HTTP posts; nothing is returned.
		/// </summary>
		private void TraceOrder()
		{
			// The re-submitted orders are signed with a signing object of their own, as
			// TraceOrder2 signs its batches (the one made at construction exists for HK only).
			this.Psc = new FSCAPIATLLib.KENCAPIClass();
			// The code page is set on the fresh signer before any FSCAPISign call below uses it.
			this.Psc.SetCodePage(950);
			// The split gives one entry per comma-separated order number. A trailing comma yields
			// an empty entry, which matches no row and is skipped.
			string[] PPPP
			=POrdnoList.Split(',');
			for(int i=0;i<PPPP.Length;i++)
			{
				// Single quotes are doubled so an order number containing ' cannot break the
				// DataTable filter. Sorting by ordtime desc, then ordno desc, makes mDR[0] the
				// newest row when several share one ordno.
				DataRow[] mDR=mDtReports.Select("ordno = '"+PPPP[i].Replace("'","''")+"'", "ordtime desc,ordno desc");
				
				if(mDR.Length>0)
				{
					// The GL path needs cp of N, C or P, an exchange other than TIM and a
					// non-empty Del. Rows that fail this drop through to the TIM and option tests
					// further down.
					if (mDR[0]["cp"].ToString()=="N" ||mDR[0]["cp"].ToString()=="C" ||mDR[0]["cp"].ToString()=="P" )
					{
						if(mDR[0]["exh"].ToString() !="TIM" && mDR[0]["Del"].ToString() !="")
						{	
							// deciVal controls every price split below. "32" means the price is
							// written as whole'fraction. "4" or "8" means a decimal price is
							// turned into whole units plus counted fractions. Any other value
							// keeps the price whole.
							string deciVal=FuturecomymChk.Getminprc2(mDR[0]["symbol"].ToString());
					
							Jalnotec.Messages.GLFutureCancelOrder g=new Jalnotec.Messages.GLFutureCancelOrder();
							
							// For non-G users this check runs before PRF_CA_CN and PRF_CA_SUBJECT
							// are copied into the message, so the copy sees whatever the check
							// leaves there.
							if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType !="G")
							{
								this.CA_Check_Even2t(mDR[0]["actno"].ToString());
							}
							
							g.PRF_CA_CN=this.PRF_CA_CN;
							g.PRF_CA_SUBJECT=this.PRF_CA_SUBJECT;
							g.ordno=mDR[0]["ordno"].ToString();
					
							
							if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType !="G")
							{
								// Non-G users take UK from the login stored under this row's
								// account. G users keep the mUK value already held by the control.
								Jalnotec.Client.ClientLogin login=((Jalnotec.Client.ClientLogin)Jalnotec.Client.ClientLogin.ClientLoginList[mDR[0]["actno"].ToString()]);
								mUK =login.xmlUK;
							}
					
							g.sendURL=msendURL +"/GLProject/processGLOrderAll.aspx?UK="+mUK+"&ap=N&vip="+Jalnotec.Client.ClientLogin.CurrentClientLogin.UserIP+"&app=MyOption";

							g.command="1";
							g.actno=mDR[0]["actno"].ToString();

							// For G users both login and operator carry mLoginName. For everyone
							// else they are the fixed value "bos".
							g.actname=mUserName;
							
							g.ordtype=mDR[0]["ordtype"].ToString();
							g.comno=mDR[0]["symbol"].ToString();
							g.comym=mDR[0]["comym"].ToString();
							g.qty=mDR[0]["ordqty"].ToString();
							g.ps=mDR[0]["ps"].ToString();

							g.company=mDR[0]["company"].ToString();

							if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType =="G")
							{
								g.Operator=mLoginName;
								g.login=mLoginName;
							}
							else
							{
								g.Operator="bos";
								g.login="bos";
							}

							g.T1=System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

							// The apostrophe separator is turned into $ before splitting. Example:
							// "110'16" gives ttp = {"110","16"}, while "12.75" stays as the single
							// entry "12.75".
							string strUtp=mDR[0]["ordprice"].ToString().Replace("'","$");
							string[] ttp=strUtp.Split('$');
							
							// Market and stop orders send no limit price, so both price parts are
							// "0".
							if(g.ordtype == "MKT" || g.ordtype == "STP")
							{
								g.utprice="0";
								g.utprice2="0";
							}
							else
							{
								g.utprice=ttp[0];
								g.utprice2="0";

								// 32nds case: "110'16" gives utprice "110" and utprice2 "16". A
								// price with no apostrophe leaves utprice2 at "0".
								if(deciVal=="32")
								{

									if(ttp.Length==2  )
									{
										g.utprice2=System.Convert.ToString(System.Convert.ToDouble(ttp[1])*1);
									}
								}
								else   if(deciVal=="4"||deciVal=="8")   
								{
									// Quarter and eighth case, traced: "12.75" with deciVal "4"
									// gives utprice1 "12" and utprice2 (12.75-12)*4 = "3". A price
									// with no dot puts the whole string in utprice1 and "0" in
									// utprice2.
									if(strUtp.IndexOf('.')!=-1 )
									{
										string[] ppA= strUtp.Split('.');	
										g.utprice1=ppA[0];
										string tutprice2=System.Convert.ToString((System.Convert.ToDouble(strUtp)-System.Convert.ToInt32(ppA[0]))*System.Convert.ToInt32(deciVal));
										g.utprice2=tutprice2;
									}
									else
									{
										g.utprice1=strUtp;
										g.utprice2="0";
									}
								}
							}
							// The trigger price goes through the same apostrophe split. It is used
							// only for STP and SWL orders; for every other type utprice4 and
							// utprice5 stay "0".
							string strUtp2=mDR[0]["tprice"].ToString().Replace("'","$");
							string[] ttp2=strUtp2.Split('$');

							

							g.utprice4="0";
							g.utprice5="0";
							if(g.ordtype == "STP" || g.ordtype == "SWL")
							{
								g.utprice4=ttp2[0];
								if(deciVal=="32")
								{

									if(ttp2.Length==2  )
									{
										g.utprice5=System.Convert.ToString(System.Convert.ToDouble(ttp2[1])*1);
									}
								}
								else  if(deciVal=="4"||deciVal=="8") 
								{
									// Example: a tprice of "99.5" with deciVal "8" gives utprice4
									// "99" and utprice5 (99.5-99)*8 = "4".
									if(strUtp2.IndexOf('.')!=-1 )
									{
										string[] ppA= strUtp2.Split('.');	
										g.utprice4=ppA[0];
										string tutprice2=System.Convert.ToString((System.Convert.ToDouble(strUtp2)-System.Convert.ToInt32(ppA[0]))*System.Convert.ToInt32(deciVal));
										g.utprice5=tutprice2;
									}
									else
									{
										g.utprice4=strUtp2;
										g.utprice5="0";
									}
								}
							}

							// minprc2 and utprice6 carry the fraction base: "32", "4" or "8" when
							// deciVal is one of those, otherwise "1".
							g.utprice6="1";
							g.minprc2="1";

							if(deciVal=="32")
							{
								g.minprc2="32";
								g.utprice6="32";
							}
							else  if(deciVal=="4" || deciVal=="8")
							{
								g.minprc2=deciVal;
								g.utprice6=deciVal;
							}

							// An empty cp is sent as "N" with a strike price of "0". A non-empty
							// cp is sent together with the row's stkprice.
							if (mDR[0]["cp"].ToString()!="")
							{
								g.cp=mDR[0]["cp"].ToString();
								g.stkprice=mDR[0]["stkprice"].ToString();
							}
							else
							{
								g.cp="N";
								g.stkprice="0";
							}
					
							//							send message
							g.SendMessage();

							if(CanTrace =="1")
							{
								string xmlPara="";

								// n is set to 1 for each trace order, so sn is always 1 in this
								// single-fotord batch.
								int n=1;
								xmlPara+="<fotord>";
								xmlPara+="<ordno></ordno>";
								xmlPara+="<command>0</command>";
								xmlPara+="<actno>"+mDR[0]["actno"].ToString()+"</actno>";
								xmlPara+="<actname>"+g.actname+"</actname>";

								string p="";
								string q="";
								string px="";
								string qx="";
								string p2x="";
								string q2x="";
								string p2="";
								
								// An empty price box counts as "0". That value later selects a MKT
								// order instead of LMT.
								p=textBox1.Text;
								if(p=="")
									p="0";


								string stp=p.Replace("'","$");
								string[] ttp3=stp.Split('$');
								qx="0";
								q2x="0";

								// Splits the typed price in the same way as the cancel. Example
								// with "32": "98'05" gives px "98" and q "5" (05 read as a
								// decimal, times 1). The stop parts qx and q2x are always "0".
								if(deciVal=="32")
								{
									px=ttp3[0];
									q=ttp3.Length>1?System.Convert.ToString(System.Convert.ToDecimal(ttp3[1])*Convert.ToDecimal("1")):"0";
									p2x="32";
									p2="32";
								}
								else   if(deciVal=="4"||deciVal=="8")   
								{
									// Example with "4": "12.25" gives px "12" and q (12.25-12)*4 =
									// "1". Typing "12" gives q "0".
									string[] ppA= stp.Split('.');	
									px=ppA[0];
									string tutprice2=System.Convert.ToString((System.Convert.ToDouble(stp)-System.Convert.ToInt32(ppA[0]))*System.Convert.ToInt32(deciVal));
									q=tutprice2;
									p2x=deciVal;
									p2=deciVal;
								}
								else
								{
									px=ttp3[0];
									q="0";
									p2x="1";
									p2="1";
								}
								if(p=="0"||p=="")
								{
									xmlPara+="<ordtype>MKT</ordtype>";
								}
								else
								{
									xmlPara+="<ordtype>LMT</ordtype>";
								}
					


								xmlPara+="<comno>"+mDR[0]["symbol"].ToString()+"</comno>";
								xmlPara+="<comym>"+mDR[0]["comym"].ToString()+"</comym>";
								xmlPara+="<qty>"+mDR[0]["ordqty"].ToString()+"</qty>";
								xmlPara+="<utprice>"+px+"</utprice>";
								xmlPara+="<utprice2>"+q+"</utprice2>";
								xmlPara+="<minprc2>"+p2x+"</minprc2>";

								xmlPara+="<utprice4>"+qx+"</utprice4>";
								xmlPara+="<utprice5>"+q2x+"</utprice5>";
								xmlPara+="<utprice6>"+p2+"</utprice6>";
								xmlPara+="<ps>"+g.ps+"</ps>";
								xmlPara+="<dtover>N</dtover>";

								xmlPara+="<company>"+g.company+"</company>";
								xmlPara+="<login>"+mLoginName+"</login><operator>bos</operator><batch></batch>";
								xmlPara+="<sn>"+n.ToString()+"</sn></fotord>";
								n++;
							
								
								if(xmlPara!="")
								{
									if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType !="G")
									{
										this.CA_Check_Even2t(mDR[0]["actno"].ToString());
									}
									
									// The fotord element is wrapped as batch 1 with an empty group
									// name before the signature and CA fields are appended after
									// it.
									xmlPara="<content><groupname></groupname><batchno>1</batchno>"+xmlPara+"</content>";
									string PPPPP1=PRF_CA_SUBJECT+PRF_CA_CN;
									// The value signed is PRF_CA_SUBJECT followed by PRF_CA_CN,
									// not the XML body. The result is carried in <sign>.
									string Tp=Psc.FSCAPISign(PRF_CA_CN,PPPPP1, FS_FLAG_CERT_ATTACHALL |FSCAPI_FLAG_SELCERT_CHECKVALID|FSCAPI_FLAG_SELCERT_AUTO,0);
									xmlPara+="<sign>"+Tp+"</sign>";
									xmlPara+="<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";

		
									xmlPara="<?xml version='1.0' encoding='big5'?><root>"+xmlPara+"</root>";
			
									//Send Request
									// Create a new request to the mentioned URL.
									if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType !="G")
									{
										Jalnotec.Client.ClientLogin login=((Jalnotec.Client.ClientLogin)Jalnotec.Client.ClientLogin.ClientLoginList[mDR[0]["actno"].ToString()]);
										mUK =login.xmlUK;
									}


									string sUrl =msendURL ;
				
									// Pads the millisecond to three digits: 7 becomes "007" and 42
									// becomes "042". T01, T02 and T03 each read the clock
									// separately but share this one suffix.
									string msmicrosecond="";
									msmicrosecond=System.DateTime.Now.Millisecond.ToString();
									if(msmicrosecond.Length==1)
									{
										msmicrosecond="00"+msmicrosecond;
									}
									else  if(msmicrosecond.Length==2)
									{
										msmicrosecond="0"+msmicrosecond;
									}
									string T01=System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"."+msmicrosecond;
									string T02=System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"."+msmicrosecond;
									string T03=System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"."+msmicrosecond;
									sUrl =msendURL +"/GLProject/processGLOrderAll.aspx?UK="+mUK+"&ap=N&vip="+Jalnotec.Client.ClientLogin.CurrentClientLogin.UserIP+"&app=MyOption&T01="+T01+"&T02="+T02+"&T03="+T03;
		
									System.Net.HttpWebRequest fsrequest=(System.Net.HttpWebRequest )System.Net.HttpWebRequest.Create(sUrl);
									fsrequest.Method ="POST";
					
									// ContentLength is set before the request stream is opened, as
									// HttpWebRequest requires. The bytes written must add up to
									// exactly this length. Failures while writing happen outside
									// the try block and leave TraceOrder.
									fsrequest.ContentLength=GetStartStringByByte(xmlPara);
									System.IO.StreamWriter fsstream =new System.IO.StreamWriter(fsrequest.GetRequestStream());
									fsstream.Write(xmlPara.ToString());
									fsstream.Close();
 
 
									try{
										//接收執行結果
										System.Net.WebResponse wr=fsrequest.GetResponse();
										Stream r=wr.GetResponseStream();
										System.Text.Encoding enc=System.Text.Encoding.GetEncoding("utf-8");
										StreamReader rstream =new StreamReader(r,enc);
										Char[] read =new Char[1024];
										// Reads the reply in chunks of up to 1024 chars, decoded
										// as UTF-8, until Read returns 0, then parses the whole
										// text as XML.
										int count=rstream.Read(read,0,1024);
										String rstr=null;
										string xmlPara1="";
										while(count>0)
										{
											rstr=new String(read,0,count);
											xmlPara1+=rstr;
											count=rstream.Read(read,0,1024);
										}
										rstream.Close();
						  	
										System.Xml.XmlDataDocument xd=new System.Xml.XmlDataDocument();
										xd.LoadXml(xmlPara1);
				    
					
					    
										// A reply with no UK element makes SelectSingleNode return
										// null. That throws inside the try, the catch shows the
										// exception, and the loop goes on to the next order.
										string sUK=xd.SelectSingleNode("//UK").InnerText;
					    
										// UK "0" shows the logged-out error box and breaks out of
										// the for loop, so no later order number is cancelled.
										if (sUK=="0")
										{
											System.Windows.Forms.MessageBox.Show(""+"多筆下單失敗-您已經被別台電腦登出，請確認！","系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
											break;
										}
										string rtn1=xd.SelectSingleNode("//rtn").InnerText;
					    
					    
										System.Xml.XmlNode root1;
										System.Xml.XmlNodeList mNodeKindList;
					    
										root1=xd.DocumentElement;
					    
										mNodeKindList=root1.SelectNodes("//fotord");
					    
										int j=mNodeKindList.Count;
					    
									}catch(Exception e)
									{
										System.Windows.Forms.MessageBox.Show(e.ToString());
									}
								}
							}
							// Skips the TIM and option tests below, so a row already handled on
							// the GL path gets no second cancel.
							continue;
						}
					}
					
					// Reached only when the GL test above failed. A cp of N on TIM goes here. Any
					// other non-N cp, including an empty one, goes to the option branch. A cp of N
					// on another exchange with an empty Del gets neither.
					if (mDR[0]["cp"].ToString()=="N" && mDR[0]["exh"].ToString() =="TIM")
					{
						Jalnotec.Messages.TaiwanFutureCancelOrder g=new Jalnotec.Messages.TaiwanFutureCancelOrder();
						
						if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType !="G")
						{
							this.CA_Check_Even2t(mDR[0]["actno"].ToString());
						}
						
						g.PRF_CA_CN=this.PRF_CA_CN;
						g.PRF_CA_SUBJECT=this.PRF_CA_SUBJECT;
						// Only the first five characters of ordno are sent. This needs an ordno of
						// at least five characters, or Substring throws.
						g.ordno=mDR[0]["ordno"].ToString().Substring(0,5);
				
						if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType !="G")
						{
							Jalnotec.Client.ClientLogin login=((Jalnotec.Client.ClientLogin)Jalnotec.Client.ClientLogin.ClientLoginList[mDR[0]["actno"].ToString()]);
							mUK =login.xmlUK;
						}

						
						// This URL carries no vip parameter, unlike the GL cancel URL.
						g.sendURL=msendURL +"/GLProject/processTIMOrderAll.aspx?UK="+mUK+"&ap=N&app=MyOption";

						g.actno=mDR[0]["actno"].ToString();

						g.command="1";
						g.actname=mUserName;
						g.ordtype=mDR[0]["ordtype"].ToString();
						g.utprice=mDR[0]["ordprice"].ToString();
						g.comno=mDR[0]["symbol"].ToString();
						g.comym=mDR[0]["comym"].ToString();
						g.qty=mDR[0]["ordqty"].ToString();
						g.ps=mDR[0]["ps"].ToString();
						g.orddt=System.DateTime.Now.ToString("yyyy/MM/dd");
						g.company=mDR[0]["company"].ToString();

						g.actip="0";

						g.login="bos";
						g.Operator="bos";
						g.batchno="";

						// G users send batch "1" with their own login name. Others send an empty
						// batch and "bos".
						if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType =="G")
						{
							g.batchno="1";

							g.login=mLoginName;
							g.Operator=mLoginName;
						}
						
						g.T1=System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
						g.opens="0";
						g.dtover="N";

						// An ordno containing 組 marks a spread. Its second leg is read from the
						// dtReports row named by the first five characters plus " 2組". That row
						// must exist, because mDR2[0] is read without a check. The message is then
						// sent with spread "6".
						if(mDR[0]["ordno"].ToString().IndexOf("組")==-1)
						{
							g.spread="N";
						}
						else
						{
							DataRow[] mDR2=dtReports.Select("ordno = '"+mDR[0]["ordno"].ToString().Substring(0,5).Replace("'","''")+" 2組'", "ordtime desc,ordno desc");
							g.spread="6";
							g.comno2=mDR2[0]["comno"].ToString();
							g.comym2=mDR2[0]["comym"].ToString();
							g.ps2=mDR2[0]["ps"].ToString();
							g.stkprice2="";
							g.cp2="";
						}
						
						g.SendMessage();
						

						// sendOrderGL_Click runs after every TIM cancel, whether or not CanTrace
						// is "1", and before the trace order below.
						sendOrderGL_Click();

						if(CanTrace =="1")
						{
							string xmlPara="";

							int n=1;
							xmlPara+="<fotord>";
							xmlPara+="<ordno></ordno>";
							xmlPara+="<actno>"+mDR[0]["actno"].ToString()+"</actno>";
							xmlPara+="<actname>"+g.actname+"</actname>";


							string p="";
							
							p=textBox1.Text;
							if(p=="")
								p="0";

							// TIM trace orders code the type as a number: "1" when the price is
							// empty or "0", "2" otherwise. The typed text is sent unsplit as
							// utprice.
							if(p=="0"||p=="")
							{
								xmlPara+="<ordtype>1</ordtype>";
							}
							else
							{
								xmlPara+="<ordtype>2</ordtype>";
							}

							xmlPara+="<utprice>"+p+"</utprice>";
							
							xmlPara+="<comno>"+mDR[0]["symbol"].ToString()+"</comno>";
							xmlPara+="<comym>"+mDR[0]["comym"].ToString()+"</comym>";
							xmlPara+="<stkprice></stkprice>";
							xmlPara+="<cp></cp>";
							xmlPara+="<qty>"+mDR[0]["ordqty"].ToString()+"</qty>";
							xmlPara+="<ps>"+mDR[0]["ps"].ToString()+"</ps>";
							xmlPara+="<offset></offset>";
							xmlPara+="<orddt>"+System.DateTime.Now.ToString("yyyy/MM/dd")+"</orddt>";
							xmlPara+="<company>"+g.company+"</company>";
							// In this XML, login and operator always come from the current login,
							// not from mLoginName or "bos".
							xmlPara+="<login>"+Jalnotec.Client.ClientLogin.CurrentClientLogin.LoginName+"</login>";
							xmlPara+="<sn>"+n.ToString()+"</sn>";
							xmlPara+="<neworder>Y</neworder>";
							xmlPara+="<batch></batch>";
							xmlPara+="<command>0</command>";
							
							xmlPara+="<actip>0</actip>";
							xmlPara+="<operator>"+Jalnotec.Client.ClientLogin.CurrentClientLogin.LoginName+"</operator>";
							xmlPara+="<T1>"+System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"</T1>";

							xmlPara+="</fotord>";
							n++;

						
							if(xmlPara!="")
							{
								if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType !="G")
								{
									this.CA_Check_Even2t(mDR[0]["actno"].ToString());
								}
								xmlPara="<content><groupname></groupname><batchno>1</batchno>"+xmlPara+"</content>";
						
								string PPPPP2=PRF_CA_SUBJECT+PRF_CA_CN;
								string Tp=Psc.FSCAPISign(PRF_CA_CN,PPPPP2, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID|FSCAPI_FLAG_SELCERT_AUTO,0);
								xmlPara+="<sign>"+Tp+"</sign>";
								xmlPara+="<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";

								
								xmlPara="<?xml version='1.0' encoding='big5'?><root>"+xmlPara+"</root>";
				
								//Send Request
								// Create a new request to the mentioned URL.
			
								if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType !="G")
								{
									Jalnotec.Client.ClientLogin login=((Jalnotec.Client.ClientLogin)Jalnotec.Client.ClientLogin.ClientLoginList[mDR[0]["actno"].ToString()]);
									mUK =login.xmlUK;
								}

								string sUrl =msendURL ;
								
								// Each T0x value reads the clock on its own and has no millisecond
								// part. The app parameter here is MyOptionGroup.
								sUrl =msendURL+"/GLProject/ProcessTIMOrderAll.aspx?ap=N&UK="+mUK+"&vip="+Jalnotec.Client.ClientLogin.CurrentClientLogin.UserIP+"&T01="+System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"&T02="+System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"&T03="+System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"&app=MyOptionGroup";
		
								System.Net.HttpWebRequest fsrequest=(System.Net.HttpWebRequest )System.Net.HttpWebRequest.Create(sUrl);
								fsrequest.Method ="POST";
								
								fsrequest.ContentLength=GetStartStringByByte(xmlPara);
								System.IO.StreamWriter fsstream =new System.IO.StreamWriter(fsrequest.GetRequestStream());
								fsstream.Write(xmlPara.ToString());
								fsstream.Close();
 
 
								try{
									//接收執行結果
									System.Net.WebResponse wr=fsrequest.GetResponse();
									Stream r=wr.GetResponseStream();
									System.Text.Encoding enc=System.Text.Encoding.GetEncoding("utf-8");
									StreamReader rstream =new StreamReader(r,enc);
									Char[] read =new Char[1024];
				  	
									int count=rstream.Read(read,0,1024);
									String rstr=null;
									string xmlPara1="";
									while(count>0)
									{
										rstr=new String(read,0,count);
										xmlPara1+=rstr;
										count=rstream.Read(read,0,1024);
									}
									rstream.Close();
								    
									System.Xml.XmlDataDocument xd=new System.Xml.XmlDataDocument();
									xd.LoadXml(xmlPara1);
								    
									// As in the GL path, UK "0" stops the whole loop, and a
									// missing UK node only reports the exception.
									string sUK=xd.SelectSingleNode("//UK").InnerText;
								    
									if (sUK=="0")
									{
										System.Windows.Forms.MessageBox.Show(""+"多筆下單失敗-您已經被別台電腦登出，請確認！","系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
										break;
									}
								    
								}catch(Exception e)
								{
									System.Windows.Forms.MessageBox.Show(e.ToString());
								}
							}
						}
					}
					else if (mDR[0]["cp"].ToString()!="N")
					{
						// The full ordno is sent here, not the five-character prefix used for TIM
						// futures.
						Jalnotec.Messages.TaiwanOptionCancelOrder g=new Jalnotec.Messages.TaiwanOptionCancelOrder();

						g.ordno=mDR[0]["ordno"].ToString();
						
						
						
						if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType !="G")
						{
							this.CA_Check_Even2t(mDR[0]["actno"].ToString());
						}
						g.PRF_CA_CN=this.PRF_CA_CN;
						g.PRF_CA_SUBJECT=this.PRF_CA_SUBJECT;

						if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType !="G")
						{
							Jalnotec.Client.ClientLogin login=((Jalnotec.Client.ClientLogin)Jalnotec.Client.ClientLogin.ClientLoginList[mDR[0]["actno"].ToString()]);
							mUK =login.xmlUK;
						}
						
						g.sendURL=msendURL +"/GLProject/processOptOrderAll.aspx?UK="+mUK+"&ap=N&app=MyOption";

						g.command="1";
						g.actno=mDR[0]["actno"].ToString();

						g.actname=mUserName;
						g.ordtype=mDR[0]["ordtype"].ToString();
						g.utprice=mDR[0]["ordprice"].ToString();
						g.comno=mDR[0]["symbol"].ToString();
						g.comym=mDR[0]["comym"].ToString();
						g.stkprice=mDR[0]["stkprice"].ToString();
						g.cp=mDR[0]["cp"].ToString();
						g.qty=mDR[0]["ordqty"].ToString();
						g.ps=mDR[0]["ps"].ToString();
						g.orddt=System.DateTime.Now.ToString("yyyy/MM/dd");
						g.company=mDR[0]["company"].ToString();

						// There is no login field on this message. Only Operator and batchno
						// change for G users.
						g.Operator="bos";
						g.batchno="";

						if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType =="G")
						{
							g.batchno="1";
							g.Operator=mLoginName;
						}
						g.T1=System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
						
						g.SendMessage();
						
						if(CanTrace =="1")
						{
							string xmlPara="";

							int n=1;
							xmlPara+="<fotord>";
							xmlPara+="<ordno></ordno>";
							xmlPara+="<command>0</command>";
							xmlPara+="<actno>"+mDR[0]["actno"].ToString()+"</actno>";
							xmlPara+="<actname>"+g.actname+"</actname>";


							string p="";
							
							p=textBox1.Text;
							if(p=="")
								p="0";

							if(p=="0"||p=="")
							{
								xmlPara+="<ordtype>1</ordtype>";
							}
							else
							{
								xmlPara+="<ordtype>2</ordtype>";
							}

							xmlPara+="<utprice>"+p+"</utprice>";
							
							xmlPara+="<comno>"+mDR[0]["symbol"].ToString()+"</comno>";
							xmlPara+="<comym>"+mDR[0]["comym"].ToString()+"</comym>";
							// Unlike the TIM future trace order, this one carries the row's strike
							// price and cp and a fixed opens value of "0".
							xmlPara+="<stkprice>"+mDR[0]["stkprice"].ToString()+"</stkprice>";
							xmlPara+="<cp>"+mDR[0]["cp"].ToString()+"</cp>";
							xmlPara+="<opens>0</opens>";
							xmlPara+="<qty>"+mDR[0]["ordqty"].ToString()+"</qty>";
							xmlPara+="<ps>"+mDR[0]["ps"].ToString()+"</ps>";
							xmlPara+="<offset></offset>";
							xmlPara+="<orddt>"+System.DateTime.Now.ToString("yyyy/MM/dd")+"</orddt>";
							xmlPara+="<company>"+g.company+"</company>";
							xmlPara+="<login>"+Jalnotec.Client.ClientLogin.CurrentClientLogin.LoginName+"</login>";
							xmlPara+="<operator>"+Jalnotec.Client.ClientLogin.CurrentClientLogin.LoginName+"</operator>";
							xmlPara+="<actip>0</actip>";
							// neworder is "Y" only when comboBox2.Text equals the literal checked
							// here. Any other selection, including empty, sends "N".
							if(this.comboBox2.Text=="新倉")
							{
								xmlPara+="<neworder>Y</neworder>";
							}
							else
							{
								xmlPara+="<neworder>N</neworder>";
							}
							xmlPara+="<sn>"+n.ToString()+"</sn>";
							xmlPara+="<batch></batch>";
							xmlPara+="</fotord>";
							n++;

						
							if(xmlPara!="")
							{
								if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType !="G")
								{
									this.CA_Check_Even2t(mDR[0]["actno"].ToString());
								}
								
								
								xmlPara="<content><groupname></groupname><batchno>1</batchno>"+xmlPara+"</content>";
								string PPPPP3=PRF_CA_SUBJECT+PRF_CA_CN;
								string Tp=Psc.FSCAPISign(PRF_CA_CN,PPPPP3, FS_FLAG_CERT_ATTACHALL |FSCAPI_FLAG_SELCERT_CHECKVALID|FSCAPI_FLAG_SELCERT_AUTO,0);
								xmlPara+="<sign>"+Tp+"</sign>";
								xmlPara+="<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";

		
								xmlPara="<?xml version='1.0' encoding='big5'?><root>"+xmlPara+"</root>";
				
								//Send Request
								// Create a new request to the mentioned URL.
			
								if(Jalnotec.Client.ClientLogin.CurrentClientLogin.UserType !="G")
								{
									Jalnotec.Client.ClientLogin login=((Jalnotec.Client.ClientLogin)Jalnotec.Client.ClientLogin.ClientLoginList[mDR[0]["actno"].ToString()]);
									mUK =login.xmlUK;
								}


								string sUrl =msendURL ;
				
								// UK in this URL comes from the current login's xmlUK, trimmed,
								// not from the mUK set just above.
								sUrl =msendURL+"/GLProject/processOPTOrderAll.aspx?ap=N&UK="+Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK.Trim()+"&vip="+Jalnotec.Client.ClientLogin.CurrentClientLogin.UserIP+"&T01="+System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"&T02="+System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"&T03="+System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")+"&app=MyOptionGroup";
						
								//新建HttpWebRequest
								System.Net.HttpWebRequest fsrequest=(System.Net.HttpWebRequest )System.Net.HttpWebRequest.Create(sUrl);
								fsrequest.Method ="POST";
								fsrequest.ContentLength=GetStartStringByByte(xmlPara);
								System.IO.StreamWriter fsstream =new System.IO.StreamWriter(fsrequest.GetRequestStream());
								//寫需要傳送的資料XMLSan
								fsstream.Write(xmlPara.ToString());
								fsstream.Close();
 
 
								try{
									//接收執行結果
									System.Net.WebResponse wr=fsrequest.GetResponse();
									Stream r=wr.GetResponseStream();
									System.Text.Encoding enc=System.Text.Encoding.GetEncoding("utf-8");
									StreamReader rstream =new StreamReader(r,enc);
									Char[] read =new Char[1024];
				  	
									int count=rstream.Read(read,0,1024);
									String rstr=null;
									string xmlPara1="";
									while(count>0)
									{
										rstr=new String(read,0,count);
										xmlPara1+=rstr;
										count=rstream.Read(read,0,1024);
									}
									rstream.Close();
								    
									System.Xml.XmlDataDocument xd=new System.Xml.XmlDataDocument();
									xd.LoadXml(xmlPara1);
								    
						
									string sUK=xd.SelectSingleNode("//UK").InnerText;
								    
									if (sUK=="0")
									{
										System.Windows.Forms.MessageBox.Show(""+"多筆下單失敗-您已經被別台電腦登出，請確認！","系統錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
										break;
									}
									// rtn and the count of fotord nodes are read after the UK
									// check. A reply missing rtn throws into the catch below.
									string rtn1=xd.SelectSingleNode("//rtn").InnerText;
								    
								    
									System.Xml.XmlNode root1;
									System.Xml.XmlNodeList mNodeKindList;
								    
									root1=xd.DocumentElement;
								    
									mNodeKindList=root1.SelectNodes("//fotord");
								    
									int j=mNodeKindList.Count;
								    
								}catch(Exception e)
								{
									System.Windows.Forms.MessageBox.Show(e.ToString());
								}
							}
						}
					}
				}
		
			}
		}
	}
}
