/*
 * An option order message built on BasicTaiwanFutureOrder. GetXml writes the order fields as an
 * fotord element, signs that XML through the KENCAPIClass component, and wraps the result in the
 * base class's xmlStart and xmlEnd. SendMessage_http posts that signed text to sendURL and copies
 * each element it knows from the XML reply into this object's fields. After a call, the same
 * instance therefore holds the server's returned values alongside what was sent. PRF_CA_SUBJECT
 * and PRF_CA_CN need to hold the wanted values before GetXml runs, because signing happens inside
 * it.
 */
using System;
using System.Xml;
using FSCAPIATLLib;
using DALREBEX.GALDELOR;
using GlobalVInfo = DALREBEX.GALDELOR.GlobalVInfo;


namespace Jalnotec.Messages
{
    public class TaiwanOptionCancelOrder : BasicTaiwanFutureOrder
    {

        //    <ORD02>asdad</ORD02>
        //    <login>Admin</login>
        //    <ordno></ordno>
        //    <actno>ACC2</actno>
        //    <ordtype>2</ordtype>
        //    <comno>MSO</comno>
        //    <comym>201310</comym>       
        //    <stkprice>92.900000</stkprice>
        //    <cp>C</cp>
        //    <qty>1</qty>
        //    <utprice>9</utprice>
        //    <ps>1</ps>
        //    <orddt>20131127103005</orddt>
        //    <company>156</company>
        //    <operator >OP1</operator>    
        //    <T1></T1>
        //    <sign>asdad</sign>
        //    <CAErrorCode>0</CAErrorCode>
        //    <CA_SUBJECT></CA_SUBJECT>
        //    <CA_CN></CA_CN>
        //    <UK></UK>

        public String stkprice;
        /// <summary>
        /// stkprice and cp are written into the request and overwritten from the reply. batchno is
        /// only sent.
        /// </summary>
        public String cp;
        public String batchno;

        //    <exh>TIM</exh>
        //    <comtype>6</comtype>
        //    <rectime>  18:59:44.046</rectime>
        //    <recttime>20160928185944</recttime>
        //    <ordtime>  18:59:44.046</ordtime>
        public String exh;  //02/03新增
        /// <summary>
        /// exh, comtype, rectime and ordtime are not part of the request. SendMessage_http fills
        /// them from the reply.
        /// </summary>
        public String rectime;
        public String comtype;  //02/03新增
        public String recttime;
        public String ordtime;

        //<MQRTN>起動成功</MQRTN>
        //<code>-1</code>
        //<closetrd>N</closetrd>
        //<trdqty>0</trdqty>
        //<trdprc>00096.35</trdprc>
        public String MQRTN;
        /// <summary>
        /// These reply fields are never sent. They are set only when the reply contains the element
        /// of the same name.
        /// </summary>
        public String code;
        public String closetrd;
        public String trdqty;
        public String trdprc;

        public String opens;   //串接時用來設flag
        public String cnt;     //串接時用來設ABY
        /// <summary>
        /// Sent in the request but not read back from the reply.
        /// </summary>
        public String command;


        /// <summary>
        /// Created once per message in the constructor. GetXml uses it to sign every payload.
        /// </summary>
        public FSCAPIATLLib.KENCAPIClass Psc;
        public int CAErrorCode;
        public int FS_FLAG_DETACHMSG = 0x00004000;   // 控制不將原始文件包含於簽章暨數位信封中
        public int FSCAPI_FLAG_SELCERT_AUTO = 0x00000002;   //自動使用憑證 base 和 subject
        public int FSCAPI_FLAG_SELCERT_AFTER = 0x00000004;   //不使用憑證 base 和 subject
        public int FSCAPI_FLAG_SELCERT_CHECKVALID = 0x00000010;  
        public int FSCAPI_FLAG_SELCERT_MANUAL = 0x00000001;  //讓使用者來選擇憑證 base 和 subject
        /// <summary>
        /// GetXml ORs FS_FLAG_CERT_ATTACHALL, FSCAPI_FLAG_SELCERT_CHECKVALID and
        /// FSCAPI_FLAG_SELCERT_AUTO into the signing mask. The other flag fields are not used in
        /// this class.
        /// </summary>
        public int FS_FLAG_CERT_ATTACHALL = 0x000000200;
        /// <summary>
        /// PRF_CA_SUBJECT and PRF_CA_CN are joined, subject first and with no separator, into the
        /// credential argument of FSCAPISign.
        /// </summary>
        public String PRF_CA_SUBJECT = "";
        public String PRF_CA_CN = "";
        public String PRF_CA_FLAG = "";
        public String PRF_USER_CA_FLAG = "";

        /// <summary>
        /// Sets the element name that GetXml wraps the fields in, and creates the signing component
        /// with code page 950.
        /// </summary>
        public TaiwanOptionCancelOrder() : base()
        {
            this.xmlType = "fotord";

            Psc = new FSCAPIATLLib.KENCAPIClass();

           Psc.SetCodePage(950);
        }

        /// <summary>
        /// Fields are written in a fixed order through FormatXML, and the signature covers exactly
        /// the &lt;content&gt; string built here. The sign, CAErrorCode (always "0" in this text),
        /// CA_SUBJECT and CA_CN elements are appended after signing, so they are outside the signed
        /// text.
        /// </summary>
        public override string GetXml()
        {
            //base方法以下為實做
            String strxml = "";

            strxml = "<content><" + this.xmlType + ">";
            strxml = strxml + this.FormatXML("ordno", this.ordno);
            strxml = strxml + this.FormatXML("actno", this.actno);
            strxml = strxml + this.FormatXML("actname", this.actname);
            strxml = strxml + this.FormatXML("ordtype", this.ordtype);
            strxml = strxml + this.FormatXML("comno", this.comno);
            strxml = strxml + this.FormatXML("comym", this.comym);
            strxml = strxml + this.FormatXML("stkprice", this.stkprice);
            strxml = strxml + this.FormatXML("cp", this.cp);
            strxml = strxml + this.FormatXML("qty", this.qty);
            strxml = strxml + this.FormatXML("utprice", this.utprice);
            strxml = strxml + this.FormatXML("ps", this.ps);
            strxml = strxml + this.FormatXML("orddt", this.orddt);
            strxml = strxml + this.FormatXML("company", this.company);
            strxml = strxml + this.FormatXML("operator", this.Operator);
            strxml = strxml + this.FormatXML("T1", this.T1);
            strxml = strxml + this.FormatXML("command", this.command);
            strxml = strxml + this.FormatXML("batchno", this.batchno);

            strxml = strxml + "</" + this.xmlType + "></content>";

            String strcred = PRF_CA_SUBJECT + PRF_CA_CN;
            // Any change to strxml after this point would not be covered by signStr.
            String signStr = Psc.FSCAPISign(strxml, strcred, (FS_FLAG_CERT_ATTACHALL | FSCAPI_FLAG_SELCERT_CHECKVALID
                        | FSCAPI_FLAG_SELCERT_AUTO), 0);

            strxml = strxml + "<sign>" + signStr + "</sign>" +
            "<CAErrorCode>0</CAErrorCode><CA_SUBJECT></CA_SUBJECT><CA_CN></CA_CN>";
            strxml = xmlStart + strxml + xmlEnd;
            return strxml;
        }

        /// <summary>
        /// Does nothing when sendURL is null or empty. Failures while sending or reading the reply
        /// reach the caller as exceptions, and fields already copied from the reply before a
        /// failure keep their new values.
        /// </summary>
        public override void SendMessage_http() 
        {
            if (this.sendURL == null || this.sendURL == "")
            {
                return;
            }

            String senddata = GetXml();
            System.Net.HttpWebRequest myRequest = null;
            try
            {
                myRequest = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(this.sendURL);
                if (GlobalVInfo.Network.proxy != null)
                {
                    myRequest.Proxy = GlobalVInfo.Network.proxy;
                }
                myRequest.Method = "POST";

                // ContentLength has to equal the number of bytes the StreamWriter writes, which is
                // UTF-8 by default. A mismatch makes the write or the request fail.
                myRequest.ContentLength = this.GetStartStringByByte(senddata);


                // Write the request parameters to the request:					
                System.IO.StreamWriter writer = new System.IO.StreamWriter(myRequest.GetRequestStream());
                writer.Write(senddata);
                // Closing the writer closes the request stream, which has to happen before
                // GetResponse.
                writer.Close();

                // Execute the request and get the response:
                System.Net.HttpWebResponse myResponse = (System.Net.HttpWebResponse)myRequest.GetResponse();
                System.IO.StreamReader endResponse = new System.IO.StreamReader(myResponse.GetResponseStream());
                System.Xml.XmlTextReader recview = new XmlTextReader(endResponse);
                // With no resolver, external references in the reply are not fetched.
                recview.XmlResolver = null;
                while (recview.Read())
                {
                    if ((recview.NodeType == XmlNodeType.Element))
                    {
                        // Each recognized element copies its text content into the field of the
                        // same name, with operator going into Operator. Unknown elements are
                        // ignored, and fields the reply leaves out keep their current values.
                        switch (recview.Name)
                        {
                            case "UK":
                                UK = recview.ReadString();
                                break;
                            case "ORD02":
                                ORD02 = recview.ReadString();
                                break;
                            case "login":
                                login = recview.ReadString();
                                break;
                            case "ordno":
                                ordno = recview.ReadString();
                                break;
                            case "actno":
                                actno = recview.ReadString();
                                break;
                            case "ordtype":
                                ordtype = recview.ReadString();
                                break;
                            case "comno":
                                comno = recview.ReadString();
                                break;
                            case "comym":
                                comym = recview.ReadString();
                                break;
                            case "qty":
                                qty = recview.ReadString();
                                break;
                            case "utprice":
                                utprice = recview.ReadString();
                                break;
                            case "ps":
                                ps = recview.ReadString();
                                break;
                            case "orddt":
                                orddt = recview.ReadString();
                                break;
                            case "exh":
                                exh = recview.ReadString();
                                break;
                            case "comtype":
                                comtype = recview.ReadString();
                                break;
                            case "stkprice":
                                stkprice = recview.ReadString();
                                break;
                            case "cp":
                                cp = recview.ReadString();
                                break;
                         

                            case "company":
                                company = recview.ReadString();
                                break;
                            case "status":
                                status = recview.ReadString();
                                break;
                            case "rtn":
                                rtn = recview.ReadString();
                                break;
                            case "operator":
                                Operator = recview.ReadString();
                                break;
                            case "rectime":
                                rectime = recview.ReadString();
                                break;
                            case "ordtime":
                                ordtime = recview.ReadString();
                                break;
                            case "MQRTN":
                                MQRTN = recview.ReadString();
                                break;
                            case "code":
                                code = recview.ReadString();
                                break;    
                            case "closetrd":
                                closetrd = recview.ReadString();
                                break;
                            case "trdqty":
                                trdqty = recview.ReadString();
                                break;
                            case "trdprc":
                                trdprc = recview.ReadString();
                                break;
                            case "opens":
                                opens = recview.ReadString();
                                break;
                            case "cnt":
                                cnt = recview.ReadString();
                                break;
                        }
                    }
                }
                recview.Close();
                myResponse.Close();
            }
            catch (Exception e)
            {
                // Any failure is passed on to the caller.
                throw e;
            }
        }



    }
}
