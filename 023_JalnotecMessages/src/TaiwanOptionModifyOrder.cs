/*
 * Builds a signed XML order from the message's public fields, posts it over HTTP, and copies named
 * elements from the reply back onto those same fields. The constructor creates the signing
 * component and sets its code page. GetXml then formats the order fields, signs them with the
 * certificate chosen by PRF_CA_SUBJECT and PRF_CA_CN, and wraps the result in the base class's
 * xmlStart and xmlEnd. SendMessage_http calls GetXml on every send, so the fields must be filled
 * and the CA names set before sending. After a reply, the fields hold the server's values where
 * the reply named them.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;

using Jalnotec.Stocks;
using DALREBEX.GALDELOR;
using GlobalVInfo = DALREBEX.GALDELOR.GlobalVInfo;

namespace Jalnotec.Messages
{
    /// <summary>
    /// 選擇權序改量價下單訊息
    /// </summary>
    public class TaiwanOptionModifyOrder : BasicTaiwanFutureOrder
    {
        /// <summary>
        /// 履約價
        /// </summary>
        public string stkprice;
        /// <summary>
        /// 買賣權 c= 買權 p= 賣權
        /// </summary>
        public string cp;
        /// <summary>
        /// 交易所原始編號
        /// </summary> 
        public string batchno;

        /// <summary>
        /// 市場別  TFE=期交所 TAIFEX=期交所  N=新加坡
        /// </summary> 
        public string exh;
        /// <summary>
        /// 異動後口數
        /// </summary>
        public string newqty;
        /// <summary>
        /// 回報時間
        /// </summary>
        public string rectime;
        /// <summary>
        /// Most of the fields from here through cnt are filled only by SendMessage_http from reply
        /// elements of the same name; opens is also written into the order by GetXml.
        /// </summary>
        public string comtype;
        public string recttime;
        public string ordtime;
        public string MQRTN;
        public string code;
        public string closetrd;
        public string trdqty;
        public string trdprc;
        public string opens;
        public string cnt;
        /// <summary>
        /// Written into the order by GetXml but never read back from the reply.
        /// </summary>
        public string command;
        /// <summary>
        /// 簽章元件
        /// </summary>
        public FSCAPIATLLib.KENCAPIClass Psc;
        public int CAErrorCode;
        public string neworder = "";
        /// <summary>
        /// 簽章與內容分離旗標
        /// </summary>
        public int FS_FLAG_DETACHMSG = 16384;
        /// <summary>
        /// Allow User auto select a certificate for Signing
        /// </summary>
        public int FSCAPI_FLAG_SELCERT_AUTO = 2;
        /// <summary>
        /// Allow User select a certificate for Signing
        /// </summary>
        public int FSCAPI_FLAG_SELCERT_AFTER = 4;

        /// <summary>
        /// Only offer valid certificates for Signing
        /// </summary>
        public int FSCAPI_FLAG_SELCERT_CHECKVALID = 16;

        /// <summary>
        /// Allow User Manual select a certificates for Signing
        ///</summary>
        public int FSCAPI_FLAG_SELCERT_MANUAL = 1;
        /// <summary>
        /// User Signed Document & Add My Certificate
        /// </summary>
        public int FS_FLAG_CERT_ATTACHALL = 512;
        /// <summary>
        /// ca識別用
        /// </summary>
        public string PRF_CA_SUBJECT = "";
        /// <summary>
        /// ca識別用
        /// </summary>
        public string PRF_CA_CN = "";
        /// <summary>
        /// ca識別用
        /// </summary>
        public string PRF_CA_FLAG = "";
        /// <summary>
        /// ca識別用
        /// </summary>
        public string PRF_USER_CA_FLAG = "";

        /// <summary>
        /// 建構子
        /// </summary>
        public TaiwanOptionModifyOrder()
        {
            // Names the element inside content, so GetXml produces
            // <content><fotord>…</fotord></content>.
            xmlType = "fotord";
            // One signing component per message object; GetXml uses it each time it runs.
            Psc = new FSCAPIATLLib.KENCAPIClass();
            // Code page 950 is the Windows Traditional Chinese (Big5) page; it is set here, before
            // any call to GetXml.
            Psc.SetCodePage(950);
        }

        /// <summary>
        /// Returns the whole request document: the order content, then its signature and the CA
        /// elements, all between xmlStart and xmlEnd.
        /// </summary>
        public override string GetXml()
        {
            string tmpCont = "";
            // Elements are appended in a fixed order; FormatXML from the base class renders each
            // name and value pair.
            tmpCont = "<content><" + xmlType + ">";
            tmpCont += FormatXML("ordno", ordno);
            tmpCont += FormatXML("actno", actno);
            tmpCont += FormatXML("actname", actname);
            tmpCont += FormatXML("ordtype", ordtype);
            tmpCont += FormatXML("comno", comno);
            tmpCont += FormatXML("comym", comym);
            tmpCont += FormatXML("stkprice", stkprice);
            tmpCont += FormatXML("cp", cp);
            tmpCont += FormatXML("qty", qty);
            tmpCont += FormatXML("utprice", utprice);
            tmpCont += FormatXML("ps", ps);
            tmpCont += FormatXML("orddt", orddt);
            tmpCont += FormatXML("company", company);
            tmpCont += FormatXML("operator", Operator);
            tmpCont += FormatXML("newqty", newqty);
            tmpCont += FormatXML("T1", T1);
            tmpCont += FormatXML("command", command);
            tmpCont += FormatXML("batchno", batchno);
            tmpCont += FormatXML("dtover", dtover);
            tmpCont += FormatXML("spread", spread);
            tmpCont += FormatXML("opens", opens);
            tmpCont += "</" + xmlType + "></content>";
            // Subject and CN are joined with no separator and passed as one string to pick the
            // signing certificate.
            string szSubjectCN = PRF_CA_SUBJECT + PRF_CA_CN;
            // The flags combine to 512 | 16 | 2 = 530: attach the certificate, offer only valid
            // certificates, and select one automatically. The signature covers tmpCont exactly as
            // it stands here, from <content> to </content>.
            string szSign = Psc.FSCAPISign(tmpCont, szSubjectCN, FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID | FSCAPI_FLAG_SELCERT_AUTO, 0);
            // The sign element sits after </content>, so it and everything appended later fall
            // outside the signed text.
            tmpCont = tmpCont + "<sign>" + szSign + "</sign>";

            // These elements are fixed text: CAErrorCode is always 0 and the subject and CN
            // elements are empty, whatever the fields hold.
            tmpCont += "<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
            // xmlStart and xmlEnd come from the base class and enclose both the content and its
            // signature.
            tmpCont = xmlStart + tmpCont + xmlEnd;
            return tmpCont;
        }

        /// <summary>
        /// 送交易訊息內文另外的格式
        /// </summary>
        public override void SendMessage_http()
        {
            // With no URL the method returns quietly, without building or signing anything.
            if (sendURL == null || sendURL == "")
                return;

            // Built anew on each send, so each call signs the content again.
            string xml = GetXml();
            HttpWebRequest http = null;

            try
            {
                http = (HttpWebRequest)HttpWebRequest.Create(sendURL);
                // A proxy is used only when one is set globally; otherwise the request keeps its
                // default.
                if (GlobalVInfo.Network.proxy != null)
                {                    
                    http.Proxy = (IWebProxy)GlobalVInfo.Network.proxy;
                }
                http.Method = "POST";
                // The length comes from the base helper GetStartStringByByte; the bytes written to
                // the body must equal it, or the request fails.
                http.ContentLength = GetStartStringByByte(xml);
                StreamWriter sw = new StreamWriter(http.GetRequestStream());
                sw.Write(xml);
                // Closing the writer flushes and ends the body; this has to happen before
                // GetResponse.
                sw.Close();
                HttpWebResponse response = (HttpWebResponse)http.GetResponse();
                StreamReader sr = new StreamReader(response.GetResponseStream());

                XmlTextReader tr = new XmlTextReader(sr);
                // With no resolver, the reader does not fetch external resources named in the
                // reply.
                tr.XmlResolver = null;

                // Each element whose name matches a field overwrites that field with its text;
                // other elements are skipped. If a name repeats, the last one wins. Fields absent
                // from the reply keep the values they were sent with.
                while (tr.Read())
                {
                    if (tr.NodeType == XmlNodeType.Element)
                    {
                        // Names are compared case-sensitively, so "UK" and "MQRTN" must match the
                        // reply exactly.
                        if (tr.Name == "UK")
                            UK = tr.ReadString();
                        else if (tr.Name == "ORD02")
                            ORD02 = tr.ReadString();
                        else if (tr.Name == "login")
                            login = tr.ReadString();
                        else if (tr.Name == "ordno")
                            ordno = tr.ReadString();
                        else if (tr.Name == "actno")
                            actno = tr.ReadString();
                        else if (tr.Name == "actname")
                            actname = tr.ReadString();
                        else if (tr.Name == "ordtype")
                            ordtype = tr.ReadString();
                        else if (tr.Name == "comno")
                            comno = tr.ReadString();
                        else if (tr.Name == "comym")
                            comym = tr.ReadString();
                        else if (tr.Name == "qty")
                            qty = tr.ReadString();
                        else if (tr.Name == "utprice")
                            utprice = tr.ReadString();
                        else if (tr.Name == "ps")
                            ps = tr.ReadString();
                        else if (tr.Name == "orddt")
                            orddt = tr.ReadString();
                        else if (tr.Name == "exh")
                            exh = tr.ReadString();
                        else if (tr.Name == "comtype")
                            comtype = tr.ReadString();
                        else if (tr.Name == "stkprice")
                            stkprice = tr.ReadString();
                        else if (tr.Name == "cp")
                            cp = tr.ReadString();
                        else if (tr.Name == "company")
                            company = tr.ReadString();
                        else if (tr.Name == "status")
                            status = tr.ReadString();
                        else if (tr.Name == "rtn")
                            rtn = tr.ReadString();
                        else if (tr.Name == "operator")
                            Operator = tr.ReadString();
                        else if (tr.Name == "rectime")
                            rectime = tr.ReadString();
                        else if (tr.Name == "ordtime")
                            ordtime = tr.ReadString();
                        else if (tr.Name == "MQRTN")
                            MQRTN = tr.ReadString();
                        else if (tr.Name == "newqty")
                            newqty = tr.ReadString();
                        else if (tr.Name == "code")
                            code = tr.ReadString();
                        else if (tr.Name == "closetrd")
                            closetrd = tr.ReadString();
                        else if (tr.Name == "trdqty")
                            trdqty = tr.ReadString();
                        else if (tr.Name == "trdprc")
                            trdprc = tr.ReadString();
                        else if (tr.Name == "opens")
                            opens = tr.ReadString();
                        else if (tr.Name == "cnt")
                            cnt = tr.ReadString();

                    }
                }
                // Readers and the response are closed only when parsing finishes without an
                // exception.
                tr.Close();
                response.Close();
            }
            catch (Exception e)
            {
                // Errors from the request, the response or the parsing reach the caller. Fields
                // already read from the reply before the failure keep their new values.
                throw e;
            }
        }
    }
}
