/*
 * Cancels a comma-separated batch of orders from POrdnoList, reading each order's newest row from
 * dtReports and sending it by one of three routes. TIM-exchange rows with cp "N" go into one
 * signed XML post, and non-TIM rows with cp N, C or P and a non-empty Del go into a second. Rows
 * whose cp is not "N" are each sent through a TaiwanOptionCancelOrder. CA_Check_Even2t refreshes
 * the shared mUK and PRF_CA_CN from the account's ClientLogin before each signing or send. The
 * rest of the class handles order-panel UI: button reset on a timer, day-trade radio syncing,
 * F5–F12 quantity hotkeys, and mirroring input fields into DQTY, DComym, DStkprice and DComno.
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
    public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Runs three passes over the same order list, each re-querying dtReports. The first pass
        /// builds and posts the TIM batch, the second builds and posts the non-TIM batch, and the
        /// third sends individual cancels. A UK of "0" in either batch response ends the method, so
        /// later passes are skipped.
        /// </summary>
        private void TraceOrder2()
        {
            // POrdnoList is flattened to text and split on commas, so each element must be an
            // ordno exactly as stored in dtReports.
            string OrdNoList = POrdnoList.ToString();
            string[] OrdNoListArray = OrdNoList.Split(',');
            string OrdNoAll = "";
            // mActno1 and mActno2 end up holding the account of the last row added to each batch.
            // That one account alone picks the certificate CN and the UK used for the whole batch.
            string mActno1="";
            string mActno2 = "";
            DataRow[] ChangeRows=null ;
            XmlDataDocument xmldoc;
            int i;
            for(i =0 ;i<OrdNoListArray.Length;i++ )
            {
                // Sorting by ordtime descending, then ordno descending, makes ChangeRows[0] the
                // newest row for this order number.
                ChangeRows = dtReports.Select("ordno = '"+OrdNoListArray[i].ToString()+"'"  ,"ordtime desc,ordno desc"); 
                // The length test comes first and && short-circuits, so ChangeRows[0] is read only
                // when a row exists.
                if ( ChangeRows.Length > 0  && ChangeRows[0]["cp"].ToString()=="N" )
                {
                    if (ChangeRows[0]["exh"].ToString() == "TIM")
                    {
                        mActno1 = ChangeRows[0]["actno"].ToString();
                        OrdNoAll = OrdNoAll + "<fotord>";
                        // Only the first five characters of the order number are sent. An ordno
                        // shorter than five characters makes Substring throw here, and no try
                        // surrounds this loop.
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
                        // UserType "G" sends its own login name as login and operator, while every
                        // other type sends the fixed value "bos".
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
                        // An order number containing "組" is treated as a spread. The second leg is
                        // looked up by the first five characters plus " 2組", so for example "A1234
                        // 1組" looks up "A1234 2組". ChangeRows is overwritten with that leg, which
                        // must exist or ChangeRows[0] throws.
                        if (ChangeRows[0]["ordno"].ToString().IndexOf("組") == -1)
                        {
                            OrdNoAll = OrdNoAll + "<spread>N</spread>";
                        }
                        else
                        {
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

            // The batch is signed and posted only when at least one row qualified in the loop
            // above.
            if (OrdNoAll != "")
            {
                // UserType "O" skips the refresh, so the signature and URL use whatever PRF_CA_CN
                // and mUK were already set.
                if (ClientLogin.CurrentClientLogin.UserType != "O")
                {
                    CA_Check_Even2t(mActno1);
                }
                OrdNoAll = "<content>" + OrdNoAll + "</content>";
                // The signed text is PRF_CA_SUBJECT followed by PRF_CA_CN, not the order content.
                // Code page 950 is set on a new signer before FSCAPISign is called.
                string tempstr = PRF_CA_SUBJECT + PRF_CA_CN;
                Psc = new FSCAPIATLLib.KENCAPIClass();
                Psc.SetCodePage(950);
                string signStr = Psc.FSCAPISign(PRF_CA_CN, tempstr, FS_FLAG_CERT_ATTACHALL |
                                    FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0x00000000);
                // The signature and CA fields are appended after </content>, so they sit as
                // siblings of it inside <root>.
                OrdNoAll = OrdNoAll + "<sign>" + signStr + "</sign>";
                OrdNoAll = OrdNoAll + "<CAErrorCode>" + "0" + "</CAErrorCode>";
                OrdNoAll = OrdNoAll + "<CA_SUBJECT>" + "</CA_SUBJECT>" + "<CA_CN>" + "</CA_CN>";
                // The header names big5, but the body is written by a StreamWriter with its
                // default UTF-8 encoding. ContentLength is counted from the same UTF-8 bytes, so
                // the two stay in agreement only while both use UTF-8.
                OrdNoAll = @"<?xml version='1.0' encoding='big5'?><root>" + OrdNoAll + "</root>";
                
                string sURL = msendURL;
                // Users other than "G" take the UK from the ClientLogin of mActno1, while "G"
                // users keep the current mUK.
                if (ClientLogin.CurrentClientLogin.UserType != "G")
                {
                    ClientLogin CurUser = (Jalnotec.Client.ClientLogin)ClientLogin.ClientLoginList[mActno1];
                    mUK = CurUser.xmlUK;
                }
                string sendmessageURL;
                // T01, T02 and T03 each take a fresh DateTime.Now in the same format, so they
                // normally match to the second.
                sendmessageURL = sURL + "/GLProject/ProcessTIMOrderAll.aspx?ap=N&UK=" + mUK + "&vip=" + ClientLogin.CurrentClientLogin.UserIP +
                    "&T01=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&T02=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") +
                    "&T03=" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "&app=MyOption";

                // The request stream is opened and written outside the try, so a connection
                // failure here is not caught by the handler below.
                HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(sendmessageURL);
                myReq.Method = "POST";
                myReq.ContentLength = GetStartStringByByte(OrdNoAll);
                StreamWriter sw = new StreamWriter(myReq.GetRequestStream());
                sw.Write(OrdNoAll.ToString());
                sw.Close();

                try
                {
                    // The response is decoded as UTF-8 and read in 1024-character chunks until
                    // Read returns 0. The chunks are concatenated into one string before being
                    // parsed as XML.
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
                    // If the reply has no UK element, SelectSingleNode returns null and the
                    // resulting exception is shown by the catch below. A value of "0" shows the
                    // logged-out error and returns.
                    string mUKer = xmldoc.SelectSingleNode("//UK").InnerText;

                    if (mUKer == "0")
                    {
                        MessageBox.Show("多筆刪單失敗-您已經被別台電腦登出，請確認！", "系統錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch (Exception ee)
                {
                    // Any failure in reading or parsing the reply is only displayed, after which
                    // the method continues to the next pass.
                    MessageBox.Show(ee.ToString());

                }

            }

            // The buffer is reset so the second batch starts empty; mActno2 tracks its account
            // separately.
            OrdNoAll = "";
            for (i = 0; i < OrdNoListArray.Length; i++)
            {
                ChangeRows = dtReports.Select("ordno = '" + OrdNoListArray[i].ToString() + "'", "ordtime desc,ordno desc");
                // This pass accepts futures (N) and options (C, P). Only non-TIM rows whose Del
                // column is non-empty are added below.
                if (ChangeRows.Length > 0 && (ChangeRows[0]["cp"].ToString() == "N" || ChangeRows[0]["cp"].ToString() == "C" || ChangeRows[0]["cp"].ToString() == "P"))
                {
                    if (ChangeRows[0]["exh"].ToString() != "TIM" && ChangeRows[0]["Del"].ToString()!="")
                    {
                        mActno2 = ChangeRows[0]["actno"].ToString();
                        // minprc2 selects the price encoding. "32" means the price is written with
                        // an apostrophe fraction, "4" or "8" means a decimal price converted to
                        // that many parts, and any other value is treated as 1.
                        string minprc2 = FuturecomymChk.Getminprc2(ChangeRows[0]["symbol"].ToString());
                        OrdNoAll = OrdNoAll + "<fotord>";
                        OrdNoAll = OrdNoAll + "<command>1</command>";
                        OrdNoAll = OrdNoAll + "<ordno>" + ChangeRows[0]["ordno"].ToString() + "</ordno>";
                        OrdNoAll = OrdNoAll + "<actno>" + ChangeRows[0]["actno"].ToString() + "</actno>";
                        OrdNoAll = OrdNoAll + "<actname>" + mUserName + "</actname>";
                        OrdNoAll = OrdNoAll + "<ordtype>" + ChangeRows[0]["ordtype"].ToString()+ "</ordtype>";
                        OrdNoAll = OrdNoAll + "<comno>" + ChangeRows[0]["symbol"].ToString() + "</comno>";
                        OrdNoAll = OrdNoAll + "<comym>" + ChangeRows[0]["comym"].ToString() + "</comym>";
                        OrdNoAll = OrdNoAll + "<qty>" + ChangeRows[0]["ordqty"].ToString() + "</qty>";
                        // An apostrophe in the price is turned into "$" and split, so "105'16"
                        // gives the parts "105" and "16".
                        string utprice = ChangeRows[0]["ordprice"].ToString().Replace("'", "$");
                        string[] utpricesplit = utprice.Split('$');
                        // MKT and STP orders send 0 for both price parts instead of the stored
                        // price.
                        if (ChangeRows[0]["ordtype"].ToString() == "MKT" || ChangeRows[0]["ordtype"].ToString() == "STP")
                        {
                            OrdNoAll = OrdNoAll + "<utprice>0</utprice>";
                            OrdNoAll = OrdNoAll + "<utprice2>0</utprice2>";
                        }
                        else
                            if (minprc2 == "32")
                            {
                                OrdNoAll = OrdNoAll + "<utprice>" + utpricesplit[0] + "</utprice>";
                                OrdNoAll = OrdNoAll + "<utprice2>" + Convert.ToString(Convert.ToDouble(utpricesplit[1]) * 1) + "</utprice2>";
                            }
                            else
                                if (minprc2 == "4" || minprc2 == "8")
                                {
                                    // For a decimal price with denominator 4 or 8, the whole part
                                    // is sent and the remainder is scaled. For example, "12.75"
                                    // with minprc2 "4" sends utprice 12 and utprice2 (12.75 − 12)
                                    // × 4 = 3.
                                    if (utprice.IndexOf('.') != -1)
                                    {
                                        string[] prcarr = utprice.Split('.');
                                        OrdNoAll = OrdNoAll + "<utprice>" + prcarr[0] + "</utprice>";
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
                                    // Any other encoding sends the text before the first
                                    // apostrophe unchanged, so a plain "1.5" is sent whole with
                                    // utprice2 0.
                                    OrdNoAll = OrdNoAll + "<utprice>" + utpricesplit[0] + "</utprice>";
                                    OrdNoAll = OrdNoAll + "<utprice2>0</utprice2>";
                                }


                        // The trigger price tprice is encoded only for STP and SWL orders, using
                        // the same split on apostrophes.
                        string utprice3 = ChangeRows[0]["tprice"].ToString().Replace("'", "$");
                        string[] utpricesplit3 = utprice3.Split('$');
                        if (ChangeRows[0]["ordtype"].ToString() == "STP" || ChangeRows[0]["ordtype"].ToString() == "SWL")
                        {
                            if (minprc2 == "32")
                            {
                                OrdNoAll = OrdNoAll + "<utprice4>" + utpricesplit3[0] + "</utprice4>";
                                // Unlike utprice2, the fraction here is doubled, so "105'16" sends
                                // utprice4 105 and utprice5 32.
                                OrdNoAll = OrdNoAll + "<utprice5>" + Convert.ToString(Convert.ToDouble(utpricesplit3[1]) * 2) + "</utprice5>";
                            }
                            else
                                if (minprc2 == "4" || minprc2 == "8")
                                {
                                    if (utprice3.IndexOf('.') != -1)
                                    {
                                        string[] prcarr1 = utprice3.Split('.');
                                        OrdNoAll = OrdNoAll + "<utprice4>" + prcarr1[0] + "</utprice4>";
                                        // Same scaling as the order price: "7.5" with minprc2 "8"
                                        // gives utprice4 7 and utprice5 4.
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

                        // Both minprc2 and utprice6 carry the denominator, which is 32, 4 or 8,
                        // and 1 for every other value.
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
                        // Both branches send "bos" as operator and login, so UserType does not
                        // change this batch's credentials.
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
                        // cp is always sent as "N" here, even for rows whose cp is C or P.
                        OrdNoAll = OrdNoAll + "<cp>N</cp>";
                        OrdNoAll = OrdNoAll + "<stkprice>0</stkprice>";
                        OrdNoAll = OrdNoAll + "</fotord>";
                    }
                }
            }

            if (OrdNoAll != "")
            {
                // Same signing and posting sequence as the TIM batch, but keyed to mActno2 and
                // posted to processGLOrderAll.aspx.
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
                // As in the first batch, non-"G" users take the UK from the ClientLogin of the
                // batch's last account.
                if (ClientLogin.CurrentClientLogin.UserType != "G")
                {
                    ClientLogin CurUser = (Jalnotec.Client.ClientLogin)ClientLogin.ClientLoginList[mActno2];
                    mUK = CurUser.xmlUK;
                }
                string sendmessageURL;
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

                    // A UK of "0" returns before the third pass, so no individual option cancels
                    // are sent.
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


            // The third pass sends each row whose cp is anything but "N" as its own cancel. It has
            // no batch and signs nothing here, but copies the current CA values onto the order
            // object instead.
            for (i = 0; i < OrdNoListArray.Length; i++)
            {
                ChangeRows = dtReports.Select("ordno = '" + OrdNoListArray[i].ToString() + "'", "ordtime desc,ordno desc");
                if (ChangeRows.Length > 0 && ChangeRows[0]["cp"].ToString() != "N")
                {
                    TaiwanOptionCancelOrder myTaiwanFutureOrder = new TaiwanOptionCancelOrder();
                    myTaiwanFutureOrder.ordno = ChangeRows[0]["ordno"].ToString();

                    // Here the CA refresh is skipped for "G" users, whereas the batch passes skip
                    // it only for "O".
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

                    // This URL carries the UK but not the vip and T01–T03 parameters used by the
                    // batch posts.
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
                    myTaiwanFutureOrder.Operator = "bos";
                    myTaiwanFutureOrder.batchno = "";
                    // "G" users send batchno "1" with their own login as operator. Others keep the
                    // empty batchno and "bos".
                    if (ClientLogin.CurrentClientLogin.UserType == "G")
                    {
                        myTaiwanFutureOrder.batchno = "1";
                        myTaiwanFutureOrder.Operator = mLoginName;
                    }
                    myTaiwanFutureOrder.T1 = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    // Each qualifying row is sent as soon as it is built, so a failure partway
                    // leaves earlier rows already sent.
                    myTaiwanFutureOrder.SendMessage();
                }
            }
        }

        /// <summary>
        /// Looks up the account's ClientLogin and sets the shared mUK and PRF_CA_CN that the
        /// signing code reads next. It must therefore run before FSCAPISign for a given account.
        /// </summary>
        private void CA_Check_Even2t(string actno)
        {
            ClientLogin CurUser = (Jalnotec.Client.ClientLogin)ClientLogin.ClientLoginList[actno];

            mUK = CurUser.xmlUK;
            try
            {
                // The subject must match this literal exactly, newlines included. A match gives
                // "CN = " plus IDNO, and any other subject gives "CN = TW" plus IDNO plus the
                // fixed suffix.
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
        /// Works only when checkBoxOptionMin is ticked. It fills the option quantity, then moves
        /// focus to the price box and selects all its text so the next keystrokes replace it.
        /// </summary>
        private void QTY_Fill(string Qty)
        {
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
        /// Restores every order button that is still disabled, along with its paired fsButton, to
        /// the enabled "下單" state. It then stops OrderTimer so the reset happens once per start.
        /// </summary>
        private void timer3_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // 國內
            if (btnOrder.Enabled == false)
            {
                // Only the domestic futures button pair writes a log line when it is reset.
                WriteLogFile("timer3_Elapsed True 國內");
                btnOrder.Text = "下單";
                btnOrder.Enabled = true;

                this.fsButton3.Text = "下單";
                this.fsButton3.Enabled = true;
            }

            if (buttonWorldFutureOrder.Enabled == false)
            {
                buttonWorldFutureOrder.Text = "下單";
                buttonWorldFutureOrder.Enabled = true;
                this.fsButton13.Text = "下單";
                this.fsButton13.Enabled = true;
            }

            //選擇權
            if (buttonOptionOrder.Enabled == false)
            {
                buttonOptionOrder.Text = "下單";
                buttonOptionOrder.Enabled = true;
                this.fsButton8.Text = "下單";
                this.fsButton8.Enabled = true;
            }

            OrderTimer.Stop();
        }

        /// <summary>
        /// The checkbox drives the day-trade radios only while both radios are enabled. When they
        /// are disabled, their current choice is left alone.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioDayTradeY.Enabled == true && radioDayTradeN.Enabled == true)
            {
                if (checkBox3.Checked == true)
                    radioDayTradeY.Checked = true;
                else
                    radioDayTradeN.Checked = true;
            }

        }

        /// <summary>
        /// Maps the selected tab caption to "1", "2" or "3". Any other caption leaves
        /// tabOrderSelectedTab at its previous value.
        /// </summary>
        private void tabOrder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (tabOrder.SelectedTab.Text == "期貨")
                tabOrderSelectedTab = "1";
            else if (tabOrder.SelectedTab.Text == "選擇權")
                tabOrderSelectedTab = "2";
            else if (tabOrder.SelectedTab.Text == "國際期貨")
                tabOrderSelectedTab = "3";
        }

        private void button9_Click(object sender, System.EventArgs e)
        {
           ShowMargin();
        }

        private void ShowMargin()
        {

        }


        /// <summary>
        /// First lets base.ProcessKeyEventArgs handle the message. If it does not, a pending hotkey
        /// flag from OnKeyDown swallows the key before the normal preview runs.
        /// </summary>
        protected override bool ProcessKeyPreview(ref System.Windows.Forms.Message m)
        {
            if (base.ProcessKeyEventArgs(ref m))  //控制項處理過的
                return true;

            // ProcessKeyEventArgsTemp stays true until OnKeyDown sees a key outside F5–F12 and
            // clears it in the default case.
            if (ProcessKeyEventArgsTemp)
                return true;

            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// F5–F12 write one quantity into all three quantity boxes, but only when the real login
        /// holds Level9 for TMP_1005. The mapping is F5→6, F6→7, F7→8, F8→9, F9→1, F10→2, F11→3 and
        /// F12→5.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // The key is matched by its Keys name string, so "F5" here is Keys.F5.ToString().
                switch (e.KeyCode.ToString())
                {
                    case "F5":

                        if (   ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TMP_1005) == ClientLogin.SpecFuncRightLevel.Level9)
                        {

                            textBoxTaiwanFutureQuantity.Text = "6";
                            textBoxOptionQuantity.Text = "6";
                            textBoxWorldFutureQuantity.Text = "6";
                            ProcessKeyEventArgsTemp = true;
                        }
                        // Without the permission the case only breaks, so the hotkey flag keeps
                        // whatever value it had.
                        break;

                    case "F6":

                        if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TMP_1005) == ClientLogin.SpecFuncRightLevel.Level9)
                        {

                            textBoxTaiwanFutureQuantity.Text = "7";
                            textBoxOptionQuantity.Text = "7";
                            textBoxWorldFutureQuantity.Text = "7";
                            ProcessKeyEventArgsTemp = true;
                        }
                        break;

                    case "F7":

                        if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TMP_1005) == ClientLogin.SpecFuncRightLevel.Level9)
                        {

                            textBoxTaiwanFutureQuantity.Text = "8";
                            textBoxOptionQuantity.Text = "8";
                            textBoxWorldFutureQuantity.Text = "8";
                            ProcessKeyEventArgsTemp = true;
                        }
                        break;

                    case "F8":

                        if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TMP_1005) == ClientLogin.SpecFuncRightLevel.Level9)
                        {

                            textBoxTaiwanFutureQuantity.Text = "9";
                            textBoxOptionQuantity.Text = "9";
                            textBoxWorldFutureQuantity.Text = "9";
                            ProcessKeyEventArgsTemp = true;
                        }
                        break;

                    case "F9":

                        if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TMP_1005) == ClientLogin.SpecFuncRightLevel.Level9)
                        {
                            textBoxTaiwanFutureQuantity.Text = "1";
                            textBoxOptionQuantity.Text = "1";
                            textBoxWorldFutureQuantity.Text = "1";
                            ProcessKeyEventArgsTemp = true;
                        }
                        break;

                    case "F10":

                        if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TMP_1005) == ClientLogin.SpecFuncRightLevel.Level9)
                        {
                            textBoxTaiwanFutureQuantity.Text = "2";
                            textBoxOptionQuantity.Text = "2";
                            textBoxWorldFutureQuantity.Text = "2";
                            ProcessKeyEventArgsTemp = true;
                        }
                        break;

                    case "F11":
                        if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TMP_1005) == ClientLogin.SpecFuncRightLevel.Level9)
                        {
                            textBoxTaiwanFutureQuantity.Text = "3";
                            textBoxOptionQuantity.Text = "3";
                            textBoxWorldFutureQuantity.Text = "3";
                            ProcessKeyEventArgsTemp = true;
                        }
                        break;

                    case "F12":

                        if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.TMP_1005) == ClientLogin.SpecFuncRightLevel.Level9)
                        {
                            textBoxTaiwanFutureQuantity.Text = "5";
                            textBoxOptionQuantity.Text = "5";
                            textBoxWorldFutureQuantity.Text = "5";
                            ProcessKeyEventArgsTemp = true;
                        }
                        break;

                    // Any other key clears the flag, so the next previewed key is processed
                    // normally again.
                    default:
                        ProcessKeyEventArgsTemp = false;
                        break;

                }
            }
            catch (System.Exception)
            {

            }

        }

        /// <summary>
        /// Same rule as checkBox3, applied to the TIM day-trade radios.
        /// </summary>
        private void checkBox4_CheckedChanged(object sender, System.EventArgs e)
        {
            if (TIMDtY.Enabled == true && TIMDtN.Enabled == true)
            {
                if (checkBox4.Checked == true)
                    TIMDtY.Checked = true;
                else
                    TIMDtN.Checked = true;
            }
        }

        /// <summary>
        /// Finds the fbmcom entry in XmlFbmcob whose comno and comym match the two combo boxes. Its
        /// monthsn decides whether the TIM day-trade choice is offered.
        /// </summary>
        private void comboBoxTaiwanFutureMonth_SelectedValueChanged(object sender, System.EventArgs e)
        {

            XmlNode root = XmlFbmcob.DocumentElement;
            XmlNode node1 = root;
            XmlNodeList xmlnode;
            xmlnode = node1.SelectNodes( "//fbmcom[comno='" + comboBoxTaiwanFutureName.Text + "' and comym='" + comboBoxTaiwanFutureMonth.Text +"']");
            // When no entry matches, the radios keep their previous enabled and checked state.
            if (xmlnode.Count > 0)
            {
                string monthsn =  xmlnode.Item(0).SelectSingleNode("monthsn").InnerText.ToString();

                // A monthsn of "0" or "1" enables the radios and syncs them to checkBox4. Any
                // other value disables them and forces the N choice.
                if (monthsn == "0" || monthsn == "1")
                {
                    TIMDtY.Enabled = true;
                    TIMDtN.Enabled = true;
                    if (checkBox4.Checked == true)
                        TIMDtY.Checked = true;
                    else
                        TIMDtN.Checked = true;
                }
                else
                {
                    TIMDtY.Enabled = false;
                    TIMDtN.Enabled = false;
                    TIMDtN.Checked = true;
                }
            }
        }

        /// <summary>
        /// Returns the UTF-8 byte length, which is used as the POST ContentLength. For example, "組"
        /// counts as 3 bytes, not 1 character.
        /// </summary>
        public int GetStartStringByByte(string txt)
        {
            return Encoding.UTF8.GetByteCount(txt);
        }

        /// <summary>
        /// DQTY is shared by three quantity boxes, so it holds whichever one was edited last.
        /// </summary>
        private void textBoxTaiwanFutureQuantity_TextChanged(object sender, System.EventArgs e)
        {
            DQTY = textBoxTaiwanFutureQuantity.Text;
        }
        /// <summary>
        /// DComym is likewise shared with comboBoxWorldFutureMonth, and the last edit wins.
        /// </summary>
        private void comboBoxTaiwanFutureMonth_TextChanged(object sender, System.EventArgs e)
        {
            DComym = comboBoxTaiwanFutureMonth.Text;
        }
        private void textBoxOptionQuantity_TextChanged(object sender, System.EventArgs e)
        {

            DQTY = textBoxOptionQuantity.Text;
        }
        private void comboBoxStrikePrice1_TextChanged(object sender, System.EventArgs e)
        {
            DStkprice = comboBoxStrikePrice1.Text;
        }

 
        private void textBoxWorldFutureQuantity_TextChanged(object sender, System.EventArgs e)
        {
            DQTY = textBoxWorldFutureQuantity.Text;
        }
        private void comboBoxWorldFutureName_TextChanged(object sender, System.EventArgs e)
        {
            DComno = comboBoxWorldFutureName.Text;
        }
        private void comboBoxWorldFutureMonth_TextChanged(object sender, System.EventArgs e)
        {
            DComym = comboBoxWorldFutureMonth.Text;
        }
        /// <summary>
        /// Selecting this option unticks market price and clears and hides the stop price, so no
        /// stale stop value remains.
        /// </summary>
        private void radioButton4_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton4.Checked == true)
            {
                checkBoxTaiwanFutureMarketPrice.Checked = false;
                label22.Visible = false;
                FutureStopPrice.Text = "";
                FutureStopPrice.Visible = false;
            }
        }

        /// <summary>
        /// Selecting this option ticks market price and also clears and hides the stop price.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton2.Checked == true)
            {
                checkBoxTaiwanFutureMarketPrice.Checked = true;
                FutureStopPrice.Text = "";
                label22.Visible = false;
                FutureStopPrice.Visible = false;
            }
        }

 
    }
}
