/*
 * Looks up product and exchange data in two XML documents and returns it as space- or
 * comma-separated strings. One of the three Init methods must run first to set initxmldoc and
 * initxmldoc1. Only InitLoadXml also runs the given XSLT over initxmldoc into the fbmcobkind
 * DataSet, which ComboComnameXml later loads back into initxmldoc. Most lookups take a string
 * whose first space-separated token is a comno, read child elements of the first matching fbmcob,
 * fbmcom or fomexh node, and return "" when nothing matches.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.Xsl;
using Microsoft.VisualBasic;
using System.Windows.Forms;

namespace Jalnotec.Order {
	public class clsFuturecomymChk {


        /// <summary>
        /// Replaced by the caller's document in each Init method, and replaced again by the
        /// DataSet's XML in ComboComnameXml. ComFullname, ComExhname and Getminprc2 search it.
        /// </summary>
        public XmlDocument initxmldoc = new XmlDocument();
        /// <summary>
        /// Holds the fomexh and fbmcob/fbmcom entries that most lookups search; ComExhname reads it
        /// alongside initxmldoc.
        /// </summary>
        public XmlDocument initxmldoc1 = new XmlDocument();

        /// <summary>
        /// Filled from the XSLT output in InitLoadXml. ComboComnameXml serializes it with GetXml.
        /// </summary>
        public DataSet fbmcobkind = new DataSet();
        public XmlReader reader;
        /// <summary>
        /// Each Init method sets this to 0 first. InitLoadXml sets it to 1 only after the transform
        /// and ReadXml both succeed. InitLoadXmlCapital sets it to 1 unconditionally, and
        /// InitLoadXml2 leaves it at 0.
        /// </summary>
        public int ReadTime;
        public void InitLoadXml(XmlDocument xmldoc, XmlDocument xmldoc1, XslTransform xsltrn) {
            try {
                ReadTime = 0;
                initxmldoc = xmldoc;
                initxmldoc1 = xmldoc1;

                XslTransform xslt = xsltrn;

                XmlUrlResolver resolver = new XmlUrlResolver();

                // A null argument list passes no parameters to the stylesheet. The resolver
                // handles documents the stylesheet loads.
                reader = xslt.Transform(initxmldoc.CreateNavigator(), null, resolver);
                fbmcobkind.ReadXml(reader);
                // If Transform or ReadXml throws, the catch writes the error to the console and
                // the method returns normally with ReadTime still 0.
                ReadTime = 1;
            } catch (XsltCompileException e) {
                Console.WriteLine("Exception: {0}", e.ToString());
            } catch (Exception e) {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Only swaps in the two documents. fbmcobkind is left as it was.
        /// </summary>
        public void InitLoadXml2(XmlDocument xmldoc, XmlDocument xmldoc1) {
            try {
                ReadTime = 0;
                initxmldoc = xmldoc;
                initxmldoc1 = xmldoc1;
            } catch (XsltCompileException e) {
                Console.WriteLine("Exception: {0}", e.ToString());
            } catch (Exception e) {
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Same as InitLoadXml2, except that it ends with ReadTime at 1.
        /// </summary>
        public void InitLoadXmlCapital(XmlDocument xmldoc, XmlDocument xmldoc1) {
            try {
                ReadTime = 0;
                initxmldoc = xmldoc;
                initxmldoc1 = xmldoc1;
                ReadTime = 1;
            } catch (XsltCompileException e) {
                Console.WriteLine("Exception: {0}", e.ToString());
            } catch (Exception e) {
                Console.WriteLine(e.Message);
            }
        }

        public string Test() {
            string strxml = "";
            
            return strxml;
        }

        public string ComboComnameXml() {
            string strxml="";

            // Overwrites initxmldoc with the DataSet's XML, so later calls to ComFullname,
            // ComExhname and Getminprc2 search the transformed data, not the document given to the
            // Init method.
            initxmldoc.LoadXml(fbmcobkind.GetXml().ToString());
            XmlNode root=initxmldoc.DocumentElement;
            // Selects fbmcob elements at any depth whose tradeflag child is "1".
            XmlNodeList nodelist=root.SelectNodes( "//fbmcob[tradeflag='1']");
            if (nodelist.Count > 0) {
                for (int i=0; i < nodelist.Count; i++) {
                    // For example, nodes with comno C1/abbr X and comno C2/abbr Y build "C1 X,C2
                    // Y," here.
                    strxml=strxml+nodelist.Item(i).SelectSingleNode("comno").InnerText+" "+nodelist.Item(i).SelectSingleNode("abbr").InnerText+",";
                }
                // Drops the trailing comma, giving "C1 X,C2 Y". With no matches the loop never
                // runs and "" is returned.
                strxml=strxml.Substring(0,strxml.Length-1);
            }

            return strxml;
        }

        public string ComFullname(string comname) {
            string strxml = "";

            // Takes the comno from a "comno abbr" entry: "C1 X" gives "C1". A string without a
            // space is used whole.
            string[] pferrors = comname.Split(' ');

            XmlNode root = initxmldoc.DocumentElement;
            // If several fbmcob elements share the comno, only the first one is used.
            XmlNodeList nodelist = root.SelectNodes("//fbmcob[comno='" + pferrors[0] + "']"); 
            
            if (nodelist.Count > 0) {
                strxml = nodelist.Item(0).SelectSingleNode("comname").InnerText;
            }

            return strxml;
        }

        public string ComExhname(string comname) {
            string strxml = "";

            string[] pferrors = comname.Split(' ');

            XmlNode root = initxmldoc.DocumentElement;
            XmlNode root1 = initxmldoc1.DocumentElement;
            XmlNodeList nodelist = root.SelectNodes("//fbmcob[comno='" + pferrors[0] + "']");
            if (nodelist.Count > 0) {
                // Matches the fomexh entry in the second document by the exh value of the first
                // matching product in initxmldoc.
                XmlNodeList nodelist1 = root1.SelectNodes("//fomexh[exh='" + nodelist.Item(0).SelectSingleNode("exh").InnerText + "']");
                // Returns "trddt exh currency country" separated by spaces. A product whose exh
                // has no fomexh entry in initxmldoc1 gives "".
                if (nodelist1.Count > 0) {
                    strxml = nodelist1.Item(0).SelectSingleNode("trddt").InnerText + " " + nodelist.Item(0).SelectSingleNode("exh").InnerText + " " + nodelist.Item(0).SelectSingleNode("currency").InnerText
                        + " " + nodelist.Item(0).SelectSingleNode("country").InnerText;
                }
            }

            return strxml;
        }

        public string Getminprc2(string comname) {
            string strxml = "";

            string[] pferrors = comname.Split(' ');

            XmlNode root = initxmldoc.DocumentElement;
            XmlNodeList nodelist = root.SelectNodes("//fbmcob[comno='" + pferrors[0] + "']");
            
            if (nodelist.Count > 0) {
                strxml = nodelist.Item(0).SelectSingleNode("minprc2").InnerText;
            } 

            return strxml;
        }

        public string ComYmList(string comname) {
            string strxml="";

            string[] pferrors=comname.Split(' ');

            XmlNode root=initxmldoc1.DocumentElement;
            // Selects every fbmcom under an fbmcob with this comno, in document order.
            XmlNodeList nodelist=root.SelectNodes( "//fbmcob/fbmcom[comno='"+pferrors[0]+"']");
            if (nodelist.Count > 0) {
                for (int i=0; i < nodelist.Count; i++) {
                    // Produces, for example, "A,B," from comym values A and B; the Substring below
                    // removes the last comma.
                    strxml=strxml+nodelist.Item(i).SelectSingleNode("comym").InnerText+",";
                }
                strxml=strxml.Substring(0,strxml.Length-1);
            }

            return strxml;
        }


        public string Getwarndt(string comname, string comym) {
            string strxml = "";

            string[] pferrors = comname.Split(' ');

            XmlNode root = initxmldoc1.DocumentElement;
            // The comym argument is used as given, not split. Both comno and comym must match.
            XmlNodeList nodelist = root.SelectNodes("//fbmcob/fbmcom[comno='" + pferrors[0] + "' and comym = '" + comym + "']");
            if (nodelist.Count > 0) {
                strxml = nodelist.Item(0).SelectSingleNode("warndt").InnerText;
            }

            return strxml;
        }


        public string ComstpflagtChk(string comname) {
            string strxml = "";
            string comexh = "";

            string[] pferrors = comname.Split(' ');

            XmlNode root = initxmldoc1.DocumentElement;
            // The first step finds the product's exh in initxmldoc1. If no product matches, comexh
            // stays "".
            XmlNodeList nodelist = root.SelectNodes("//fbmcob[comno='" + pferrors[0] + "']");
            if (nodelist.Count > 0) {
                comexh = nodelist.Item(0).SelectSingleNode("exh").InnerText;
            }

            XmlNode rootfomexh = initxmldoc1.DocumentElement;
            // The exh is trimmed before matching here; RefcoGLComnoOrdtyp matches it untrimmed.
            XmlNodeList nodelistfomexh = rootfomexh.SelectNodes("//fomexh[exh='" + comexh.Trim() + "']");
            if (nodelistfomexh.Count > 0) {
                // Result order is exh,stpflag,swlflag,dtoverflag.
                strxml = nodelistfomexh.Item(0).SelectSingleNode("exh").InnerText
                    + "," + nodelistfomexh.Item(0).SelectSingleNode("stpflag").InnerText
                    + "," + nodelistfomexh.Item(0).SelectSingleNode("swlflag").InnerText
                    + "," + nodelistfomexh.Item(0).SelectSingleNode("dtoverflag").InnerText;
            }
            return strxml;

        }



        /// <summary>
        /// Takes a bare comno and does not split it. It matches only products with tradeflag "1"
        /// and returns "comno abbr", the same format as a ComboComnameXml entry, so the result can
        /// be passed to the other lookups.
        /// </summary>
        public string GLComNameSwitch(string glcomno) {
            string vTmp = "";
            XmlNode vRoot = this.initxmldoc1.DocumentElement;
            XmlNodeList vXmlNodeList = null;
            vXmlNodeList = vRoot.SelectNodes("//fbmcob[comno='" + glcomno + "' and tradeflag='1']");
            if (vXmlNodeList.Count > 0) {
                vTmp = vXmlNodeList.Item(0).SelectSingleNode("comno").InnerText + " " + vXmlNodeList.Item(0).SelectSingleNode("abbr").InnerText;
            } else {
                vTmp = "";
            }
            return vTmp;
        }


        /// <summary>
        /// Returns the ordtype text of the first fbmcob in initxmldoc1 with the given comno, or "".
        /// </summary>
        public string GLComnoOrdtyp(string glcomno) {
            string[] pferrors = glcomno.Split(' ');

            string vTmp = "";
            XmlNode vRoot = this.initxmldoc1.DocumentElement;
            XmlNodeList vXmlNodeList = null;

            vXmlNodeList = vRoot.SelectNodes("//fbmcob[comno='" + pferrors[0] + "']");
            if (vXmlNodeList.Count > 0) {
                vTmp = vXmlNodeList.Item(0).SelectSingleNode("ordtype").InnerText;
            } else {
                vTmp = "";
            }
            return vTmp;
        }

        /// <summary>
        /// Follows the same two-step path as ComstpflagtChk: comno gives exh, and exh gives the
        /// fomexh entry.
        /// </summary>
        public string RefcoGLComnoOrdtyp(string glcomno) {
            string ordtype = "";
            string exhcode = "";

            string[] pferrors = glcomno.Split(' ');

            XmlNode root = initxmldoc1.DocumentElement;
            XmlNodeList nodelist = root.SelectNodes("//fbmcob[comno='" + pferrors[0] + "']");
            if (nodelist.Count > 0) {
                exhcode = nodelist.Item(0).SelectSingleNode("exh").InnerText;
            }

            XmlNode rootfomexh = initxmldoc1.DocumentElement;
            XmlNodeList nodelistfomexh = rootfomexh.SelectNodes("//fomexh[exh='" + exhcode + "']");
            if (nodelistfomexh.Count > 0) {
                // Result order is lmtflag,mktflag,swlflag,stpflag,dtoverflag. Callers that split
                // on commas depend on this order.
                ordtype = nodelistfomexh.Item(0).SelectSingleNode("lmtflag").InnerText
                    + "," + nodelistfomexh.Item(0).SelectSingleNode("mktflag").InnerText
                    + "," + nodelistfomexh.Item(0).SelectSingleNode("swlflag").InnerText
                    + "," + nodelistfomexh.Item(0).SelectSingleNode("stpflag").InnerText
                    + "," + nodelistfomexh.Item(0).SelectSingleNode("dtoverflag").InnerText;
            } else {
                ordtype = "";
            }
            return ordtype;

        }


        /// <summary>
        /// Reads dtover from the product node in initxmldoc1, unlike Getminprc2, which reads
        /// initxmldoc.
        /// </summary>
        public string GetComnoDTOver(string comname) {
            string strxml = "";

            string[] pferrors = comname.Split(' ');

            XmlNode root = initxmldoc1.DocumentElement;
            XmlNodeList nodelist = root.SelectNodes("//fbmcob[comno='" + pferrors[0] + "']"); 
            
            if (nodelist.Count > 0) {
                strxml = nodelist.Item(0).SelectSingleNode("dtover").InnerText;
            }

            return strxml;
        }
  
    }
}
