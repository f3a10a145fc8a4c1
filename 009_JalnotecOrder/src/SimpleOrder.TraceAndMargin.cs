/*
 * Cancels a batch of listed orders, fills the option quantity on a quick pick, and fetches and
 * shows the account's margin figures. TraceOrder2 splits POrdnoList into order numbers and makes
 * three passes over the newest dtReports row for each number. The first pass sends a signed XML
 * batch of TIM rows, the second a signed XML batch of rows from other exchanges, and the third one
 * TaiwanOptionCancelOrder for each row whose cp is not "N". CA_Check_Even2t sets mUK and PRF_CA_CN
 * for an account before signing. ShowMargin starts an asynchronous HTTP query; its callback parses
 * the XML reply and passes it to UpdateControl2, which moves the label update to the UI thread.
 */
#define TRACE
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Jalnotec;
using Jalnotec.Messages;
using Jalnotec.Client;
using Jalnotec.Order;
using System.Xml;
using System.Data;
using System.Net;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net.Sockets;

namespace Jalnotec.Order
{
    /// <summary>
    /// SimpleOrder's cancel-selected, quick-fill and margin members, as its sibling order boxes hold them.
    /// </summary>
    public partial class SimpleOrder : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Each pass picks rows on its own cp and exh test, so one row can qualify for more than
        /// one pass. A reply of UK "0" to either batch ends the method before any later pass runs.
        /// </summary>
        private void TraceOrder2()
        {
            // Split on commas with no trimming, so "12345,67890" gives two entries that must match
            // ordno exactly. An empty list gives one empty entry.
            string OrdNoList = POrdnoList.ToString();
            string[] OrdNoListArray = OrdNoList.Split(',');
            string OrdNoAll = "";
            // Each holds the account of the last row added to its batch. That single account
            // supplies the UK and the CA identity for the whole batch it is sent with.
            string mActno1="";
            string mActno2 = "";
            DataRow[] ChangeRows=null ;
            XmlDataDocument xmldoc;
            int i;
            for(i =0 ;i<OrdNoListArray.Length;i++ )
            {
                // The sort puts the latest ordtime first, so ChangeRows[0] is the newest report
                // row for that order number.
                ChangeRows = dtReports.Select("ordno = '"+OrdNoListArray[i].ToString()+"'"  ,"ordtime desc,ordno desc"); 
                // First pass: the row must have cp "N" and exchange "TIM".
                if ( ChangeRows.Length > 0  && ChangeRows[0]["cp"].ToString()=="N" )
                {
                    if (ChangeRows[0]["exh"].ToString() == "TIM")
                    {
                        mActno1 = ChangeRows[0]["actno"].ToString();
                        OrdNoAll = OrdNoAll + "<fotord>";
                        // Only the first five characters of the order number are sent. A shorter
                        // ordno makes Substring throw ArgumentOutOfRangeException.
                        OrdNoAll = OrdNoAll + "<ordno>" + ChangeRows[0]["ordno"].ToString().Substring(0, 5) + "</ordno>";
                        OrdNoAll = OrdNoAll + "<actno>" + ChangeRows[0]["actno"].ToString() + "</actno>";
                        OrdNoAll = OrdNoAll + "<actname>" + mUserName + "</actname>";
                        OrdNoAll = OrdNoAll + "<ordtype>" + ChangeRows[0]["ordtype"].ToString() + "</ordtype>";
                        OrdNoAll = OrdNoAll + "<comno>" + ChangeRows[0]["symbol"].ToString() + "</comno>";
                        OrdNoAll = OrdNoAll + "<comym>" + ChangeRows[0]["comym"].ToString() + "</comym>";
                        OrdNoAll = OrdNoAll + "<stkprice>0</stkprice>";
                        OrdNoAll = OrdNoAll + "<qty>" + ChangeRows[0]["ordqty"].ToString() + "</qty>";
                        OrdNoAll = OrdNoAll + "<utprice>" + ChangeRows[0]["ordprice"].ToString() + "</utprice>";
                        OrdNoAll = OrdNoAll + "<ps>" + ChangeRows[0]["ps"].ToString() + "</ps>";
                        OrdNoAll = OrdNoAll + "<orddt>" + System.DateTime.Now.ToString("yyyy/MM/dd") + "</orddt>";
                        OrdNoAll = OrdNoAll + "<company>" + ChangeRows[0]["company"].ToString() + "</company>";
                        OrdNoAll = OrdNoAll + "<actip>0</actip>";
                        // UserType "G" sends its own login name as both login and operator; every
                        // other user type sends the fixed "bos".
                        if (ClientLogin.CurrentClientLogin.UserType == "G")
                        {
                            OrdNoAll = OrdNoAll + "<login>" + mLoginName + "</login>";
                            OrdNoAll = OrdNoAll + "<operator>" + mLoginName + "</operator>";
                        }
                        else
                        {
                            OrdNoAll = OrdNoAll + "<login>bos</login>";
                            OrdNoAll = OrdNoAll + "<operator>bos</operator>";
                        }
                        OrdNoAll = OrdNoAll + "<T1>" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "</T1>";
                        OrdNoAll = OrdNoAll + "<command>1</command>";
                        OrdNoAll = OrdNoAll + "<dtover>N</dtover>";
                        OrdNoAll = OrdNoAll + "<opens>0</opens>";
                        // An ordno containing 組 is sent with spread 6 and a nested <order> leg.
                        // The leg comes from the row whose ordno is the first five characters plus
                        // " 2組".
                        if (ChangeRows[0]["ordno"].ToString().IndexOf("組") == -1)
                        {
                            OrdNoAll = OrdNoAll + "<spread>N</spread>";
                        }
                        else
                        {
                            // ChangeRows is replaced here, so the leg fields below come from the
                            // second row. If no such row exists, ChangeRows[0] throws
                            // IndexOutOfRangeException, and no try surrounds this call.
                            ChangeRows = dtReports.Select("ordno = '" + OrdNoListArray[i].ToString().Substring(0, 5) + " 2組'", "ordtime desc,ordno desc");
                            OrdNoAll = OrdNoAll + "<spread>6</spread>";
                            OrdNoAll = OrdNoAll + "<order>";
                            OrdNoAll = OrdNoAll + "<comno>" + ChangeRows[0]["symbol"].ToString() + "</comno>";
                            OrdNoAll = OrdNoAll + "<comym>" + ChangeRows[0]["comym"].ToString() + "</comym>";
                            OrdNoAll = OrdNoAll + "<stkprice>0</stkprice>";
                            OrdNoAll = OrdNoAll + "<cp>N</cp>";
                            OrdNoAll = OrdNoAll + "<ps>" + ChangeRows[0]["ps"].ToString() + "</ps>";
                            OrdNoAll = OrdNoAll + "</order>";
                        }
                        OrdNoAll = OrdNoAll + "</fotord>";
                    }
                }
            }

            // Nothing is signed or posted when no row passed the TIM test.
            if (OrdNoAll != "")
            {
                // UserType "O" skips the CA refresh, so mUK and PRF_CA_CN keep whatever values
                // they already held.
                if (ClientLogin.CurrentClientLogin.UserType != "O")
                {
                    CA_Check_Even2t(mActno1);
                }
                OrdNoAll = "<content>" + OrdNoAll + "</content>";
                // The signed text is PRF_CA_SUBJECT followed directly by PRF_CA_CN, and PRF_CA_CN
                // also names the certificate. The code page is set to 950 on the new component
                // before signing.
                string tempstr = PRF_CA_SUBJECT + PRF_CA_CN;
                Psc = new FSCAPIATLLib.KENCAPIClass();
                Psc.SetCodePage(950);
                string signStr = Psc.FSCAPISign(PRF_CA_CN, tempstr, FS_FLAG_CERT_ATTACHALL |
                                    FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0x00000000);
                // The signature sits after </content> as a sibling inside <root>. CAErrorCode is
                // fixed at 0, and the subject and CN elements are sent empty.
                OrdNoAll = OrdNoAll + "<sign>" + signStr + "</sign>";
                OrdNoAll = OrdNoAll + "<CAErrorCode>" + "0" + "</CAErrorCode>";
                OrdNoAll = OrdNoAll + "<CA_SUBJECT>" + "</CA_SUBJECT>" + "<CA_CN>" + "</CA_CN>";
                OrdNoAll = @"<?xml version='1.0' encoding='big5'?><root>" + OrdNoAll + "</root>";
                
                string sURL = msendURL;
                // Users other than "G" reload mUK from the batch account's login entry. "G" users
                // keep the current mUK.
                if (ClientLogin.CurrentClientLogin.UserType != "G")
                {
                    ClientLogin CurUser = (Jalnotec.Client.ClientLogin)ClientLogin.ClientLoginList[mActno1];
                    mUK = CurUser.xmlUK;
                }
                string sendmessageURL;
                // T01, T02 and T03 each read the clock while the URL is built. The query also
                // carries the UK and the user's IP.
                sendmessageURL = sURL + "/GLProject/ProcessTIMOrderAll.aspx?ap=N&UK=" + mUK + "&vip=" + ClientLogin.CurrentClientLogin.UserIP +
                    "&T01=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T02=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") +
                    "&T03=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&app=MyOption";

                HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(sendmessageURL);
                myReq.Method = "POST";
                // The stated length comes from GetStartStringByByte. HttpWebRequest expects the
                // body the StreamWriter writes to match this byte count exactly.
                myReq.ContentLength = GetStartStringByByte(OrdNoAll);
                // Opening and writing the request stream sit outside the try, so a connection
                // failure here leaves TraceOrder2 as an exception rather than as a message box.
                StreamWriter sw = new StreamWriter(myReq.GetRequestStream());
                sw.Write(OrdNoAll.ToString());
                sw.Close();

                try
                {
                    WebResponse wr = myReq.GetResponse();
                    Stream receiveStream = wr.GetResponseStream();
                    Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
                    StreamReader sr = new StreamReader(receiveStream, encode);
                    Char[] read = new Char[1024];
                    // Reads the whole reply as UTF-8 in chunks of up to 1024 characters until Read
                    // returns 0.
                    int count = sr.Read(read, 0, 1024);
                    string tempstr1 = null;
                    string str = "";
                    while (count > 0)
                    {
                        tempstr1 = new String(read, 0, count);
                        str += tempstr1;
                        count = sr.Read(read, 0, 1024);
                    }
                    sr.Close();
                    xmldoc = new XmlDataDocument();
                    xmldoc.LoadXml(str);
                    // The reply must contain a UK element. If it is missing, SelectSingleNode
                    // returns null, and the NullReferenceException lands in the catch below.
                    string mUKer = xmldoc.SelectSingleNode("//UK").InnerText;

                    // UK "0" shows the sign-in error and returns, which skips every remaining
                    // pass.
                    if (mUKer == "0")
                    {
                        MessageBox.Show("多筆刪單失敗-您已經被別台電腦登出，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch (Exception ee)
                {
                    // Any failure shows the full exception text, and execution then goes on to the
                    // next pass.
                    MessageBox.Show(ee.ToString());

                }

            }

            // The buffer is cleared so the second batch starts empty; mActno1 is not reused.
            OrdNoAll = "";
            for (i = 0; i < OrdNoListArray.Length; i++)
            {
                ChangeRows = dtReports.Select("ordno = '" + OrdNoListArray[i].ToString() + "'", "ordtime desc,ordno desc");
                // Second pass: cp must be N, C or P, exh must not be TIM, and the Del column must
                // be non-empty.
                if (ChangeRows.Length > 0 && (ChangeRows[0]["cp"].ToString() == "N" || ChangeRows[0]["cp"].ToString() == "C" || ChangeRows[0]["cp"].ToString() == "P"))
                {
                    if (ChangeRows[0]["exh"].ToString() != "TIM" && ChangeRows[0]["Del"].ToString()!="")
                    {
                        mActno2 = ChangeRows[0]["actno"].ToString();
                        // The code treats the returned text "32", "4" or "8" as a price fraction
                        // denominator. Any other value is handled as whole or decimal prices and
                        // sent as denominator 1.
                        string minprc2 = FuturecomymChk.Getminprc2(ChangeRows[0]["symbol"].ToString());
                        OrdNoAll = OrdNoAll + "<fotord>";
                        OrdNoAll = OrdNoAll + "<command>1</command>";
                        // This pass sends the full order number, not the five-character prefix the
                        // TIM pass uses.
                        OrdNoAll = OrdNoAll + "<ordno>" + ChangeRows[0]["ordno"].ToString() + "</ordno>";
                        OrdNoAll = OrdNoAll + "<actno>" + ChangeRows[0]["actno"].ToString() + "</actno>";
                        OrdNoAll = OrdNoAll + "<actname>" + mUserName + "</actname>";
                        OrdNoAll = OrdNoAll + "<ordtype>" + ChangeRows[0]["ordtype"].ToString()+ "</ordtype>";
                        OrdNoAll = OrdNoAll + "<comno>" + ChangeRows[0]["symbol"].ToString() + "</comno>";
                        OrdNoAll = OrdNoAll + "<comym>" + ChangeRows[0]["comym"].ToString() + "</comym>";
                        OrdNoAll = OrdNoAll + "<qty>" + ChangeRows[0]["ordqty"].ToString() + "</qty>";
                        // A ' in the price becomes $ before splitting, so "110'16" gives
                        // ["110","16"]. A price with no ' gives a single element.
                        string utprice = ChangeRows[0]["ordprice"].ToString().Replace("'", "$");
                        string[] utpricesplit = utprice.Split('$');
                        // MKT and STP orders send 0 for both price parts, whatever ordprice holds.
                        if (ChangeRows[0]["ordtype"].ToString() == "MKT" || ChangeRows[0]["ordtype"].ToString() == "STP")
                        {
                            OrdNoAll = OrdNoAll + "<utprice>0</utprice>";
                            OrdNoAll = OrdNoAll + "<utprice2>0</utprice2>";
                        }
                        else
                            if (minprc2 == "32")
                            {
                                // For 32nds, "110'16" sends utprice 110 and utprice2 16;
                                // multiplying by 1 only turns the numerator into number text. A
                                // price with no ' has no utpricesplit[1] and throws
                                // IndexOutOfRangeException.
                                OrdNoAll = OrdNoAll + "<utprice>" + utpricesplit[0] + "</utprice>";
                                OrdNoAll = OrdNoAll + "<utprice2>" + Convert.ToString(Convert.ToDouble(utpricesplit[1]) * 1) + "</utprice2>";
                            }
                            else
                                if (minprc2 == "4" || minprc2 == "8")
                                {
                                    // For quarters and eighths the decimal part becomes a count of
                                    // fractions.
                                    if (utprice.IndexOf('.') != -1)
                                    {
                                        string[] prcarr = utprice.Split('.');
                                        OrdNoAll = OrdNoAll + "<utprice>" + prcarr[0] + "</utprice>";
                                        // Example with minprc2 "8": "98.375" gives utprice 98 and
                                        // utprice2 (98.375 − 98) × 8 = 3.
                                        string sta = Convert.ToString(((Convert.ToDouble(utprice)) - Convert.ToInt32(prcarr[0])) * Convert.ToInt32(minprc2));      
                                        OrdNoAll = OrdNoAll + "<utprice2>" + sta + "</utprice2>";
                                    }
                                    else
                                    {
                                        OrdNoAll = OrdNoAll + "<utprice>" + utpricesplit[0] + "</utprice>";
                                        OrdNoAll = OrdNoAll + "<utprice2>0</utprice2>";
                                    }
                                }
                                else
                                {
                                    // Other denominators send everything before any ' unchanged,
                                    // so "9850" or "1.25" goes out whole with utprice2 0.
                                    OrdNoAll = OrdNoAll + "<utprice>" + utpricesplit[0] + "</utprice>";
                                    OrdNoAll = OrdNoAll + "<utprice2>0</utprice2>";
                                }


                        // tprice is split the same way as ordprice, but only STP and SWL orders
                        // use it; all other types send 0 for both parts.
                        string utprice3 = ChangeRows[0]["tprice"].ToString().Replace("'", "$");
                        string[] utpricesplit3 = utprice3.Split('$');
                        if (ChangeRows[0]["ordtype"].ToString() == "STP" || ChangeRows[0]["ordtype"].ToString() == "SWL")
                        {
                            if (minprc2 == "32")
                            {
                                OrdNoAll = OrdNoAll + "<utprice4>" + utpricesplit3[0] + "</utprice4>";
                                // Here the 32nds numerator is doubled: "101'08" gives utprice4 101
                                // and utprice5 16, while the ordprice numerator above is
                                // multiplied by 1.
                                OrdNoAll = OrdNoAll + "<utprice5>" + Convert.ToString(Convert.ToDouble(utpricesplit3[1]) * 2) + "</utprice5>";
                            }
                            else
                                if (minprc2 == "4" || minprc2 == "8")
                                {
                                    if (utprice3.IndexOf('.') != -1)
                                    {
                                        string[] prcarr1 = utprice3.Split('.');
                                        OrdNoAll = OrdNoAll + "<utprice4>" + prcarr1[0] + "</utprice4>";
                                        // Same decimal-to-fraction step as for ordprice; for
                                        // example "97.5" with minprc2 "4" gives 97 and 2.
                                        string sta1 = Convert.ToString(((Convert.ToDouble(utprice3)) - Convert.ToInt32(prcarr1[0])) * Convert.ToInt32(minprc2));
                                        OrdNoAll = OrdNoAll + "<utprice5>" + sta1 + "</utprice5>";
                                    }
                                    else
                                    {
                                        OrdNoAll = OrdNoAll + "<utprice4>" + utpricesplit3[0] + "</utprice4>";
                                        OrdNoAll = OrdNoAll + "<utprice5>0</utprice5>";
                                    }
                                }
                                else
                                {
                                    OrdNoAll = OrdNoAll + "<utprice4>" + utpricesplit3[0] + "</utprice4>";
                                    OrdNoAll = OrdNoAll + "<utprice5>0</utprice5>";
                                }
                        }
                        else
                        {
                            OrdNoAll = OrdNoAll + "<utprice4>0</utprice4>";
                            OrdNoAll = OrdNoAll + "<utprice5>0</utprice5>";
                        }

                        // minprc2 and utprice6 both carry the denominator: 32, 4 or 8 as given,
                        // and 1 for any other value.
                        if (minprc2 == "32")
                        {
                            OrdNoAll = OrdNoAll + "<minprc2>32</minprc2>";
                            OrdNoAll = OrdNoAll + "<utprice6>32</utprice6>";
                        }
                        else
                            if (minprc2 == "4" || minprc2 == "8")
                            {
                                OrdNoAll = OrdNoAll + "<minprc2>" + minprc2 + "</minprc2>";
                                OrdNoAll = OrdNoAll + "<utprice6>" + minprc2 + "</utprice6>";
                            }
                            else
                            {
                                OrdNoAll = OrdNoAll + "<minprc2>1</minprc2>";
                                OrdNoAll = OrdNoAll + "<utprice6>1</utprice6>";
                            }
                        OrdNoAll = OrdNoAll + "<company>" + ChangeRows[0]["company"].ToString()  + "</company>";
                        // Both branches send "bos" for operator and login, so in this batch
                        // UserType does not change them.
                        if (ClientLogin.CurrentClientLogin.UserType == "G")
                        {
                            OrdNoAll = OrdNoAll + "<operator>bos</operator>";
                            OrdNoAll = OrdNoAll + "<login>bos</login>";
                        }
                        else
                        {
                            OrdNoAll = OrdNoAll + "<operator>bos</operator>";
                            OrdNoAll = OrdNoAll + "<login>bos</login>";
                        }
                        OrdNoAll = OrdNoAll + "<ps>" + ChangeRows[0]["ps"].ToString()  + "</ps>";
                        OrdNoAll = OrdNoAll + "<T1>" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "</T1>";
                        // cp is sent as N even for rows whose cp is C or P.
                        OrdNoAll = OrdNoAll + "<cp>N</cp>";
                        OrdNoAll = OrdNoAll + "<stkprice>0</stkprice>";
                        OrdNoAll = OrdNoAll + "</fotord>";
                    }
                }
            }

            if (OrdNoAll != "")
            {
                // As in the TIM batch, UserType "O" keeps the current mUK and PRF_CA_CN.
                if (ClientLogin.CurrentClientLogin.UserType != "O")
                {
                    CA_Check_Even2t(mActno2);
                }
                OrdNoAll = "<content>" + OrdNoAll + "</content>";

                string tempstr = PRF_CA_SUBJECT + PRF_CA_CN;
                Psc = new FSCAPIATLLib.KENCAPIClass();
                Psc.SetCodePage(950);
                string signStr = Psc.FSCAPISign(PRF_CA_CN, tempstr, FS_FLAG_CERT_ATTACHALL |
                                    FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0x00000000);
                OrdNoAll = OrdNoAll + "<sign>" + signStr + "</sign>";
                OrdNoAll = OrdNoAll + "<CAErrorCode>" + "0" + "</CAErrorCode>";
                OrdNoAll = OrdNoAll + "<CA_SUBJECT>" + "</CA_SUBJECT>" + "<CA_CN>" + "</CA_CN>";
                OrdNoAll = @"<?xml version='1.0' encoding='big5'?><root>" + OrdNoAll + "</root>";

                string sURL = msendURL;
                // The UK comes from the last non-TIM row's account unless the user type is "G".
                if (ClientLogin.CurrentClientLogin.UserType != "G")
                {
                    ClientLogin CurUser = (Jalnotec.Client.ClientLogin)ClientLogin.ClientLoginList[mActno2];
                    mUK = CurUser.xmlUK;
                }
                string sendmessageURL;
                // The same query shape as the TIM batch, posted to the general order endpoint.
                sendmessageURL = sURL + "/GLProject/processGLOrderAll.aspx?ap=N&UK=" + mUK + "&vip=" + ClientLogin.CurrentClientLogin.UserIP + "&T01=" +
                    System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T02=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T03=" +
                    System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&app=MyOption";

                HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(sendmessageURL);
                myReq.Method = "POST";
                myReq.ContentLength = GetStartStringByByte(OrdNoAll);
                StreamWriter sw = new StreamWriter(myReq.GetRequestStream());
                sw.Write(OrdNoAll.ToString());
                sw.Close();

                try
                {
                    WebResponse wr = myReq.GetResponse();
                    Stream receiveStream = wr.GetResponseStream();
                    Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
                    StreamReader sr = new StreamReader(receiveStream, encode);
                    Char[] read = new Char[1024];
                    int count = sr.Read(read, 0, 1024);
                    string tempstr1 = null;
                    string str = "";
                    while (count > 0)
                    {
                        tempstr1 = new String(read, 0, count);
                        str += tempstr1;
                        count = sr.Read(read, 0, 1024);
                    }
                    sr.Close();
                    xmldoc = new XmlDataDocument();
                    xmldoc.LoadXml(str);
                    string mUKer = xmldoc.SelectSingleNode("//UK").InnerText;

                    if (mUKer == "0")
                    {
                        MessageBox.Show("多筆刪單失敗-您已經被別台電腦登出，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.ToString());

                }

            }


            // Third pass: every row whose cp is not "N" is sent alone. C or P rows from non-TIM
            // exchanges that have a Del value also went into the second batch.
            for (i = 0; i < OrdNoListArray.Length; i++)
            {
                ChangeRows = dtReports.Select("ordno = '" + OrdNoListArray[i].ToString() + "'", "ordtime desc,ordno desc");
                if (ChangeRows.Length > 0 && ChangeRows[0]["cp"].ToString() != "N")
                {
                    TaiwanOptionCancelOrder myTaiwanFutureOrder = new TaiwanOptionCancelOrder();
                    myTaiwanFutureOrder.ordno = ChangeRows[0]["ordno"].ToString();

                    // This pass refreshes the CA identity for each order's own account. It skips
                    // the refresh only for "G", not for "O" as the batch passes do.
                    if (ClientLogin.CurrentClientLogin.UserType != "G")
                    {
                        CA_Check_Even2t(ChangeRows[0]["actno"].ToString());
                    }
                    myTaiwanFutureOrder.PRF_CA_CN = PRF_CA_CN;
                    myTaiwanFutureOrder.PRF_CA_SUBJECT = PRF_CA_SUBJECT;
                    if (ClientLogin.CurrentClientLogin.UserType != "G")
                    {
                        ClientLogin CurUser = (Jalnotec.Client.ClientLogin)ClientLogin.ClientLoginList[ChangeRows[0]["actno"].ToString()];
                        mUK = CurUser.xmlUK;
                    }

                    // This URL carries only UK, ap and app, with no IP or timestamps, and the
                    // cancel object posts it itself.
                    myTaiwanFutureOrder.sendURL = msendURL + "/GLProject/processOptOrderAll.aspx?UK=" + mUK + "&ap=N&app=MyOption";
                    myTaiwanFutureOrder.command = "1";
                    myTaiwanFutureOrder.actno = ChangeRows[0]["actno"].ToString();
                    myTaiwanFutureOrder.actname = mUserName;
                    myTaiwanFutureOrder.ordtype = ChangeRows[0]["ordtype"].ToString();
                    myTaiwanFutureOrder.utprice = ChangeRows[0]["ordprice"].ToString();
                    myTaiwanFutureOrder.comno = ChangeRows[0]["symbol"].ToString();
                    myTaiwanFutureOrder.comym = ChangeRows[0]["comym"].ToString();

                    myTaiwanFutureOrder.stkprice = ChangeRows[0]["stkprice"].ToString();
                    myTaiwanFutureOrder.cp = ChangeRows[0]["cp"].ToString();
                    myTaiwanFutureOrder.qty = ChangeRows[0]["ordqty"].ToString();
                    myTaiwanFutureOrder.ps = ChangeRows[0]["ps"].ToString();
                    myTaiwanFutureOrder.orddt = System.DateTime.Now.ToString("yyyy/MM/dd");
                    myTaiwanFutureOrder.company = ChangeRows[0]["company"].ToString();
                    // Defaults are operator "bos" and an empty batchno; "G" users send batchno "1"
                    // and their own login name.
                    myTaiwanFutureOrder.Operator = "bos";
                    myTaiwanFutureOrder.batchno = "";
                    if (ClientLogin.CurrentClientLogin.UserType == "G")
                    {
                        myTaiwanFutureOrder.batchno = "1";
                        myTaiwanFutureOrder.Operator = mLoginName;
                    }
                    myTaiwanFutureOrder.T1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    // SendMessage runs once for each qualifying order, so N option rows make N
                    // separate requests.
                    myTaiwanFutureOrder.SendMessage();
                }
            }
        }

        /// <summary>
        /// Sets the shared mUK and PRF_CA_CN from the given account's login entry. Both batch
        /// passes and the option pass rely on these values being set before they sign.
        /// </summary>
        private void CA_Check_Even2t(string actno)
        {
            // The lookup and the mUK assignment sit outside the try, so only the CN step is
            // covered by the catch.
            ClientLogin CurUser = (Jalnotec.Client.ClientLogin)ClientLogin.ClientLoginList[actno];

            mUK = CurUser.xmlUK;
            try
            {
                // The CN form depends on an exact match with this subject text, newlines included.
                // With IDNO "ID", a match gives "CN = ID" and any other subject gives "CN = TWID
                // Obbera".
                if (PRF_CA_SUBJECT == "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n")
                {
                    PRF_CA_CN = "CN = " + CurUser.IDNO;
                }
                else
                {
                    PRF_CA_CN = "CN = TW" + CurUser.IDNO + " Obbera";
                }
            }
            catch (System.Exception ex)
            {
                // The catch writes the message to the console and then makes the same CN choice,
                // so PRF_CA_CN ends up set the same way either way.
                System.Console.WriteLine(ex.Message);
                if (PRF_CA_SUBJECT == "C=TW\nO=TaiCA Secure CA\nO=Certification Service Provider\nOU=RA-PRF888RA\nOU=ESTOCK\n")
                {
                    PRF_CA_CN = "CN = " + CurUser.IDNO;
                }
                else
                {
                    PRF_CA_CN = "CN = TW" + CurUser.IDNO + " Obbera";
                }
                
            }
        }

        /// <summary>
        /// Does nothing unless checkBoxOptionMin is checked.
        /// </summary>
        private void QTY_Fill(string Qty)
        {
            // Moves focus to the price box and selects its whole text, so the next keystrokes
            // replace the price. Both boxes turn yellow to show they were filled.
            if (checkBoxOptionMin.Checked)
            {
                textBoxOptionQuantity.Text = Qty;
                textBoxOptionPrice.Focus();
                textBoxOptionPrice.Select(0, textBoxOptionPrice.Text.Length);
                textBoxOptionPrice.BackColor = System.Drawing.Color.Yellow;
                textBoxOptionQuantity.BackColor = System.Drawing.Color.Yellow;
            }

        }

		/// <summary>
		/// "1" while a margin query is in flight. ShowMargin sets it, and either callback clears it
		/// to "0" on success or failure.
		/// </summary>
		private string ShowMargin_DO_Flaq = "0";
		/// <summary>
		/// Holds the currency query's request; myCallback2 ends the response on this field.
		/// </summary>
		private HttpWebRequest request;
		/// <summary>
		/// Holds the domestic query's request; myCallback ends the response on this field.
		/// </summary>
		private HttpWebRequest request2;
		/// <summary>
		/// Matches UpdateControl2 so the method can pass itself to Control.Invoke.
		/// </summary>
		private delegate void UpdateControlCallback2(Control c, XmlDocument str, string F_or_G);
		/// <summary>
		/// 顯示保證金
		/// </summary>
		private void ShowMargin()
		{
			// A second call while a reply is pending returns at once instead of starting another
			// request.
			if(ShowMargin_DO_Flaq=="1") return;
			ShowMargin_DO_Flaq="1";
			String strURL = msendURL;
			// The four value labels are reset before the query so old figures do not stay on
			// screen while the reply is awaited.
			label50.Text="0.00";
			label51.Text="0.00";
			label52.Text="0.00";
			label53.Text="0.00";
			#region 複委託保證金
			// The radioButton2 query shows the currency picker and sends comboBox1's text as the
			// currency. Its reply is parsed by myCallback2 in "G" mode.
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
					// BeginGetResponse returns at once, and the reply is handled later on a
					// thread-pool thread. This catch covers only errors raised while creating or
					// starting the request.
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
					// The company code picks the endpoint. Both branches use request2 and
					// myCallback, so the reply is parsed in "F" mode either way.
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
			// The callbacks run off the UI thread, so the method re-enters itself through Invoke.
			// Invoke blocks until the labels are set and passes any exception back to the
			// callback.
			if (this.InvokeRequired)
			{
				UpdateControlCallback2 d = new UpdateControlCallback2(UpdateControl2);
				this.Invoke(d, new object[] {c, initxmldoc,F_or_G});
			}else
			{			
				// "G" replies read ntexcess1 and parse the text as is. Other replies strip commas
				// first and read tmexcess1.
				if(F_or_G=="G")
				{
					// The format drops decimals and groups thousands, so 1234567.8 shows
					// "1,234,568". A zero value formats as an empty string, which the checks below
					// turn into "0.00".
					label50.Text = Convert.ToDecimal(initxmldoc.SelectSingleNode("//ntval").InnerText).ToString("#,###,###");
					label51.Text = Convert.ToDecimal(initxmldoc.SelectSingleNode("//ntexcess1").InnerText).ToString("#,###,###");
					label52.Text = Convert.ToDecimal(initxmldoc.SelectSingleNode("//tmiamt").InnerText).ToString("#,###,###");
					label53.Text = Convert.ToDecimal(initxmldoc.SelectSingleNode("//tmmamt").InnerText).ToString("#,###,###");
					if(label50.Text=="0" || label50.Text=="" ) {label50.Text =  "0.00";}
					if(label51.Text=="0" || label51.Text=="" ) {label51.Text =  "0.00";}
					if(label52.Text=="0" || label52.Text=="" ) {label52.Text =  "0.00";}
					if(label53.Text=="0" || label53.Text=="" ) {label53.Text =  "0.00";}
				}
				else
				{
					// Removing commas first lets "1,234,567" parse the same in any culture. A
					// missing element gives a NullReferenceException, which reaches the callback's
					// catch.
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
				// Completes the request that ShowMargin started on request2. An HTTP error status
				// throws WebException and lands in the catch.
				HttpWebResponse myResponse = (HttpWebResponse)request2.EndGetResponse(ar);
				StreamReader rr = new StreamReader(myResponse.GetResponseStream());
				XmlTextReader XMLR = new XmlTextReader(rr);
				// With no resolver, the reader does not fetch any DTD or external entity the reply
				// names.
				XMLR.XmlResolver = null;
				XmlDocument xml = new XmlDocument();
				xml.Load(XMLR);													
				UpdateControl2(label50 ,xml,"F");
				// The flag is cleared only after UpdateControl2 returns, because Invoke waits for
				// the UI update to finish.
				ShowMargin_DO_Flaq="0";
			}
			catch(Exception ex)
			{
				// Any failure here, whether network, XML or a missing element, shows a message,
				// puts all four labels back to "0.00", and clears the flag so the next ShowMargin
				// call runs.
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
				// Completes the currency query started on request. Its failures go to the catch
				// below, the same as in myCallback.
				HttpWebResponse myResponse = (HttpWebResponse)request.EndGetResponse(ar);
				StreamReader rr = new StreamReader(myResponse.GetResponseStream());
				XmlTextReader XMLR = new XmlTextReader(rr); 
				XMLR.XmlResolver = null;
				XmlDocument xml = new XmlDocument();
				xml.Load(XMLR);
				// "G" selects the ntexcess1 element and parsing without comma removal in
				// UpdateControl2.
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
    }
}
