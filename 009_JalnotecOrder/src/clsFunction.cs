/*
 * Checks a futures order price before it is sent. The constructor hands the futures XML to a
 * clsTimcomymChk and the options XML to a clsOptcomymChk. CheckTimHighLowPrice then reads the
 * comma-separated status from TimPriceCHK, shows an error box for each rejection code and returns
 * false. Callers only see the bool, because every message is shown here. The constructor must run
 * before any check, since it loads both checkers.
 */
using System;
using System.Xml;
using Jalnotec.UI;

namespace Jalnotec.Order
{
	/// <summary>
	/// Summary description for clsFunction.
	/// </summary>
	public class clsFunction
	{
		#region Xml Doc
		private XmlDocument XmlFbmcob = new XmlDocument();
		
		private XmlDocument XmlFbmrfo = new XmlDocument();
		#endregion

		clsTimcomymChk TimcomymChk = new clsTimcomymChk();
		clsOptcomymChk OptcomymChk = new clsOptcomymChk();



		/// <summary>
		/// Replaces the empty field documents with the caller's documents, so the null check in
		/// CheckTimHighLowPrice sees whatever was passed here.
		/// </summary>
		public clsFunction(XmlDocument FutureXML, XmlDocument OptXML)
		{
			XmlFbmcob = FutureXML;
			XmlFbmrfo = OptXML;

			TimcomymChk.InitLoadXml(XmlFbmcob);
			OptcomymChk.InitLoadXml(XmlFbmrfo);
			
		}

		/// <summary>
		/// Only strCP "N" is priced. "C", "P" and any other value return true unchecked, and so
		/// does a futures order whose order number contains "組".
		/// </summary>
		public bool CheckTimHighLowPrice(string strOrdno,string strCP,string strComno,string strComym,string strPrice)
		{
            Boolean Ret = true;
			
			// If either document is missing, validation is skipped and the order is accepted.
			if(XmlFbmcob == null || XmlFbmrfo == null)
				return Ret;

			try
			{
				string[] retDecimal;
                string retTIM;

				switch (strCP)
				{
                    case "N"://期貨
                        if (strOrdno.IndexOf("組") != -1)	/*SIMPLEORDER 暫時不做*/
                            Ret = true;
                        else
                        {
                            // Convert.ToDecimal throws on non-numeric text, which lands in the
                            // catch below and returns false.
                            retTIM = TimcomymChk.TimPriceCHK(strComno, strComym, Convert.ToDecimal(strPrice));
                            // The first field is a status code and the second carries detail such
                            // as the limit price or tick size. For example, "FailHigh,105" shows
                            // the upper-limit message with 105 and returns false. A code matching
                            // none of the branches leaves Ret true.
                            retDecimal = retTIM.Split(',');
                            if (retDecimal[0] == "OK")
                                Ret = true;
                            else if (retDecimal[0] == "FailLow")
                            {
                                System.Windows.Forms.MessageBox.Show("價格低於跌停價 " + retDecimal[1], "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                Ret = false;
                            }
                            else if (retDecimal[0] == "FailHigh")
                            {
                                System.Windows.Forms.MessageBox.Show("價格高於漲停價 " + retDecimal[1], "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                Ret = false;
                            }
                            else if (retDecimal[0] == "FITFError")
                            {
                                System.Windows.Forms.MessageBox.Show("價格末位須為偶數", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                Ret = false;
                            }

                            else if (retDecimal[0] == "FITEError")
                            {
                                System.Windows.Forms.MessageBox.Show("價格末位須為0 或 5", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                Ret = false;
                            }

                            else if (retDecimal[0] == "FIGBorFICPError")
                            {
                                System.Windows.Forms.MessageBox.Show("單價必須符合最小跳動點(0.005)的倍數", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                Ret = false;
                            }
                            else if (retDecimal[0] == "DecimalError")
                            {
                                System.Windows.Forms.MessageBox.Show("單價必須符合最小跳動點(" + retDecimal[1] + ")規則", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                Ret = false;
                            }
                        }
                        break;
					case "C":
					case "P":
						Ret = true;
						break;


					default :
						Ret = true;
						break;
				}
			}
			catch(Exception e)
			{
				// Any exception is shown with its own message and rejects the order. This includes
				// a failure code that arrives without a second field, because retDecimal[1] then
				// throws.
				System.Windows.Forms.MessageBox.Show(e.Message,"輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
				Ret = false;
			}

            return Ret;
        }

	}
}
