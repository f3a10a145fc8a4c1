/*
 * Looks up entries in an XML document of fbmcom elements keyed by comno and a month code, and
 * checks an order price against that entry's tick and limit rules. InitLoadXml supplies the
 * document, and the other three methods query it with XPath filters on comno plus comym or commm.
 * ComboXmlString lists every comym for a comno, and ComboClickCHK resolves a month value to its
 * comym. TimPriceCHK returns a comma-separated status and value string.
 */
namespace Jalnotec.Order
{
    using System;
    using System.Xml;

    public class clsTimcomymChk
    {
        public XmlDocument initxmldoc = new XmlDocument();

        public string ComboClickCHK(string comno, string mm)
        {
            string str = "";
            if (mm.Length == 6)
            {
                XmlNode documentElement = this.initxmldoc.DocumentElement;
                // A six-character value is matched against comym itself, and the stored comym of
                // the first match is returned.
                XmlNodeList list2 = documentElement.SelectNodes("//fbmcom[comno='" + comno + "' and comym='" + mm + "']");
                if (list2.Count > 0)
                {
                    str = list2.Item(0).SelectSingleNode("comym").InnerText;
                    return str;
                }
                return "NotFound";
            }
            if (mm.Length == 1)
            {
                // Pads a single digit so "3" becomes "03" before it is compared with commm.
                mm = "0" + mm;
            }
            XmlNode node2 = this.initxmldoc.DocumentElement;
            // Shorter values are matched against commm instead. When several fbmcom entries share
            // that month, only the first one's comym is returned.
            XmlNodeList list = node2.SelectNodes("//fbmcom[comno='" + comno + "' and commm='" + mm + "']");
            if (list.Count > 0)
            {
                str = list.Item(0).SelectSingleNode("comym").InnerText;
                return str;
            }
            return "NotFound";
        }

        public void InitLoadXml(XmlDocument xmldoc)
        {
            try
            {
                // Only the reference is stored, so later edits to the caller's document show up in
                // every lookup.
                this.initxmldoc = xmldoc;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        public string ComboXmlString(string comno)
        {
            string str = "";
            XmlNode documentElement = this.initxmldoc.DocumentElement;
            // The result joins the comym values in document order, or is an empty string when
            // nothing matches.
            XmlNodeList list = documentElement.SelectNodes("//fbmcom[comno='" + comno + "']");
            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    str = str + list.Item(i).SelectSingleNode("comym").InnerText + ",";
                }
                // Drops the trailing comma, so "A,B," becomes "A,B".
                str = str.Substring(0, str.Length - 1);
            }
            return str;
        }

        /// <summary>
        /// Returns "" when no entry matches comno and ym. A decimal-format failure returns
        /// "DecimalError,step". Otherwise the price is bounds-checked, then given product-specific
        /// checks, ending in "OK,0".
        /// </summary>
        public string TimPriceCHK(string comno, string ym, decimal comPrice)
        {
            string str = "";
            decimal num = 0M;
            decimal num2 = 0M;
            XmlNode documentElement = this.initxmldoc.DocumentElement;
            XmlNodeList list = documentElement.SelectNodes("//fbmcom[comno='" + comno + "' and comym='" + ym + "']");
            if (list.Count > 0)
            {
                bool flag = true;
                // A decimal keeps its scale in ToString, so 12.40M yields "12.40" with two
                // fraction digits.
                string str2 = comPrice.ToString();
                int index = str2.IndexOf(".");
                switch (comno)
                {
                    case "FITF":
                        // FITF allows one even fraction digit: 12.4 passes, while 12.3, 12.25 and
                        // 12.40 return "DecimalError,0.2".
                        if (index >= 0)
                        {
                            if (str2.Substring(index + 1, (str2.Length - index) - 1).Length > 1)
                            {
                                str = "DecimalError,0.2";
                                flag = false;
                            }
                            else if ((Convert.ToInt16(str2.Substring(index + 1, (str2.Length - index) - 1)) % 2) != 0)
                            {
                                str = "DecimalError,0.2";
                                flag = false;
                            }
                        }
                        break;

                    case "FITE":
                        // Up to two decimal digits are allowed and their value must be a multiple
                        // of 5: 12.35 passes (35 % 5 == 0), while 12.33 fails. 12.3 is read as 30
                        // and passes, like 12.30.
                        if (index >= 0)
                        {
                            if (str2.Substring(index + 1, (str2.Length - index) - 1).Length > 2)
                            {
                                str = "DecimalError,0.05";
                                flag = false;
                            }
                            else if ((Convert.ToInt16((str2.Substring(index + 1, (str2.Length - index) - 1) + "0").Substring(0, 2)) % 5) != 0)
                            {
                                str = "DecimalError,0.05";
                                flag = false;
                            }
                        }
                        break;

                    // Any decimal point is rejected here, so 100.0M fails even though it is a
                    // whole number.
                    case "FITX":
                    case "FIMTX":
                        if (index >= 0)
                        {
                            str = "DecimalError,1";
                            flag = false;
                        }
                        break;
                }
                // The flag is still true for comno values without a format rule.
                if (flag)
                {
                    num = Convert.ToDecimal(list.Item(0).SelectSingleNode("riseprc").InnerText);
                    num2 = Convert.ToDecimal(list.Item(0).SelectSingleNode("fallprc").InnerText);
                    // fallprc is the lower bound and riseprc the upper, and both are inclusive.
                    // With fallprc 90, a price of 89 returns "FailLow,90".
                    if (comPrice < num2)
                    {
                        return ("FailLow," + num2);
                    }
                    if (comPrice > num)
                    {
                        return ("FailHigh," + num);
                    }
                    // Applies to FITF prices with exactly one digit after the point, returning
                    // "FITFError,0" when that digit is odd.
                    if (((comno == "FITF") && (comPrice.ToString().Substring(comPrice.ToString().Length - 2, 1) == ".")) && ((((comPrice.ToString().Substring(comPrice.ToString().Length - 1, 1) == "1") || (comPrice.ToString().Substring(comPrice.ToString().Length - 1, 1) == "3")) || (comPrice.ToString().Substring(comPrice.ToString().Length - 1, 1) == "5")) || ((comPrice.ToString().Substring(comPrice.ToString().Length - 1, 1) == "7") || (comPrice.ToString().Substring(comPrice.ToString().Length - 1, 1) == "9"))))
                    {
                        return "FITFError,0";
                    }
                    // Applies to FITE prices with exactly two fraction digits whose last digit is
                    // neither 0 nor 5.
                    if (((comno == "FITE") && (comPrice.ToString().Substring(comPrice.ToString().Length - 3, 1) == ".")) && ((comPrice.ToString().Substring(comPrice.ToString().Length - 1, 1) != "0") && (comPrice.ToString().Substring(comPrice.ToString().Length - 1, 1) != "5")))
                    {
                        return "FITEError,0";
                    }
                    if ((comno == "FIGB") || (comno == "FICP"))
                    {
                        decimal num3 = Convert.ToDecimal(comPrice);
                        decimal num4 = 0M;
                        decimal num5 = 0M;
                        // The price must be a multiple of 0.005. For 1.235, 1000 × 1.235 / 5 = 247
                        // is whole and passes, while 1.236 gives 247.2 and fails.
                        num4 = (((decimal) 1000M) * num3) / ((decimal) 5M);
                        num5 = decimal.Truncate((((decimal) 1000M) * num3) / ((decimal) 5M));
                        if (num5 != num4)
                        {
                            return "FIGBorFICPError,0";
                        }
                        return "OK,0";
                    }
                    return "OK,0";
                }
            }
            return str;
        }
    }
}
