/*
 * Part of the Flash user control that turns order and fill rows into per-product totals and keeps
 * the control's product selection and quote subscription in step. Cal_OrderTrd and Cal_dealTrd
 * filter the AllReport table for the current product and store quantity sums in the FlashHT
 * hashtable. Cal_DealCnt then copies some of those sums, plus buy and sell averages and counts,
 * into summary rows of PrcDT, whose columns DTSet defines. TabInit, TabChange and prodload fill
 * comboBox3 from UserChooseList, build a new QuotationBoard into qb and call Cal_All and
 * PriceUpdate. GetOI and GLProdFind look up a signed position value for that product.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;

using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.Messages;
using Jalnotec.UI; 
using Jalnotec.Order;
using System.Timers;
using DevAge.Windows.Forms;
using SourceGrid;
using DevAge.Drawing;
using DevAge.ComponentModel;


namespace DALREBEX.FUNCTION
{
	public partial class Flash : System.Windows.Forms.UserControl
	{
        #region P4成交對作
        /// <summary>
        /// Shows the buy-minus-sell fill count in label6 and a sign in label7, then rewrites three
        /// summary rows of PrcDT. Each row is found by a LIKE match on the 商品價格 column, and only
        /// the first match is written. The method stops at the first missing row, so rows after it
        /// keep their old values. Cell indexes follow the column order set in DTSet, for example 1
        /// is 買委, 7 is 賣委, 2 is 委託買 and 6 is 委託賣.
        /// </summary>
        private void Cal_DealCnt()
        {
            try
            {
                string BAvg = "";
                string SAvg = "";
                // The magnitude and the sign are shown separately. For example, 5 buys and 8 sells
                // give "3" in label6, and the sign label is set by the branches below.
                label6.Text = Convert.ToString(Math.Abs(BTdealcnt - STdealcnt));
                if (BTdealcnt - STdealcnt == 0)
                {
                    label7.Text = "";
                    label6.Text = "";
                    label6.ForeColor = Color.Black;
                    label7.ForeColor = Color.Black;
                }
                if (BTdealcnt - STdealcnt > 0)
                {
                    label7.Text = "+";
                    label6.ForeColor = Color.Red;
                    label7.ForeColor = Color.Red;
                }
                else
                {
                    label7.Text = "-";
                    label6.ForeColor = Color.DarkGreen;
                    label7.ForeColor = Color.DarkGreen;
                }
                lock (apLock)
                {
                    // orddr is a shared field, and it is replaced by each of the three Select
                    // calls in this method.
                    orddr = PrcDT.Select("商品價格 like '%小計%'");
                }
                if (orddr.Length == 0) { return; }

                // The count check avoids dividing by zero. When the count is zero, BAvg stays ""
                // and the average cell is written blank.
                if (BTdealcnt > 0)
                {
                    BAvg = Convert.ToString(BTdealadd / BTdealcnt);
                    // Round-trips through a string so the value can be formatted to two decimals;
                    // for example a quotient of 333.3333 becomes "333.33".
                    BAvg = String.Format("{0:0.00}", Convert.ToDouble(BAvg));
                }
                if (STdealcnt > 0)
                {
                    SAvg = Convert.ToString(STdealadd / STdealcnt);
                    SAvg = String.Format("{0:0.00}", Convert.ToDouble(SAvg));
                }
                // These keys are filled by Cal_OrderTrd. If they have not been set yet, the
                // subtotal cells keep their previous text.
                if (FlashHT["TOrd_Buy"] != null) orddr[0][1] = FlashHT["TOrd_Buy"].ToString() ?? "";
                if (FlashHT["TOrd_Sell"] != null) orddr[0][7] = FlashHT["TOrd_Sell"].ToString() ?? "";

                // Commits the edits so the rows go back to the Unchanged state before the next
                // Select.
                PrcDT.AcceptChanges();

                lock (apLock)
                {
                    orddr = PrcDT.Select("商品價格 like '%均價%'");
                }
                if (orddr.Length == 0) { return; }

                orddr[0][0] = "";
                orddr[0][1] = "";
                orddr[0][2] = BAvg ?? "";
                orddr[0][6] = SAvg ?? "";
                orddr[0][7] = "";
                orddr[0][8] = " ";

                PrcDT.AcceptChanges();

                lock (apLock)
                {
                    orddr = PrcDT.Select("商品價格 like '%成交%'");
                }
                if (orddr.Length == 0) { return; }

                orddr[0][0] = "";
                orddr[0][1] = "";
                orddr[0][2] = "" + BTdealcnt;
                orddr[0][6] = "" + STdealcnt;
                orddr[0][7] = "";
                orddr[0][8] = "";
                PrcDT.AcceptChanges();
            }
            catch (Exception e)
            {
                // Any failure in this method, including a missing label or column, is logged and
                // not rethrown.
                EventLogs.WriteLine("[Flash]err.Cal_DealCnt error." + e.ToString());
            }
        }

        /// <summary>
        /// Recomputes the summary rows only while p4chg is set and comboBox3 has a selected
        /// product.
        /// </summary>
        private void Cal_BindGrid()
        {
            if (!p4chg) return;
            if (comboBox3.SelectedIndex < 0) return;
            Cal_DealCnt();
        }
        #endregion
        #region Cal_Dealtrd
        /// <summary>
        /// Sums fill quantities from AllReport for one product into FlashHT["TDeal"],
        /// FlashHT["TDeal_Buy"] and FlashHT["TDeal_Sell"]. It also sets totalavg to the
        /// quantity-weighted buy price. Rows qualify when their ordno is longer than 5 characters
        /// and closeTRD is 'Y'. exchID, sop and prdname do not affect the filters.
        /// </summary>
        private void Cal_dealTrd(string exchID,string comno, string comYM, string comMM, string cp, string stkprice,
                                string sop, string prdname)
        {
            double temp = 0;
            int i;
            double t1;
            lock (AllReport)
            {
                // Option rows ("C" or "P") are also matched on strike price and call/put. Any
                // other cp value matches on product and month only.
                if (cp == "C" || cp == "P")
                {//選擇權
                    trddr = AllReport.Select("len(ordno) > 5 AND closeTRD = 'Y' AND comno='" + comno + "' AND comym = '" + comYM + comMM
                                                       + "' AND stkprice = '" + String.Format("{0:0}", Convert.ToDouble(stkprice.ToString())) + "' AND cp = '" + cp + "' ");
                }
                else
                {//期貨
                    trddr = AllReport.Select("len(ordno) > 5 AND closeTRD = 'Y' AND comno='" + comno + "' AND comym = '" + comYM + comMM + "'");
                }
            }
            temp = 0;
            for (i = 0; i < trddr.Length; i++)
            {
                // Column 7 is summed as the quantity. For a future, every buy and sell fill row of
                // that month counts toward TDeal.
                temp = Convert.ToDouble(trddr[i][7]) + temp;
            }
            FlashHT["TDeal"] = System.Convert.ToString(temp);
            lock (AllReport)
            {
                if (cp == "C" || cp == "P")
                {
                    trddr = AllReport.Select("len(ordno) > 5 AND closeTRD = 'Y' AND ps = 'B' AND comno='" + comno + "' AND comym = '" + comYM + comMM
                                                             + "' AND stkprice = '" + String.Format("{0:0}", Convert.ToDouble(stkprice.ToString())) + "' AND cp = '" + cp + "' ");
                }
                else
                {
                    trddr = AllReport.Select("len(ordno) > 5 AND closeTRD = 'Y' AND ps = 'B' AND comno='" + comno + "' AND comym = '" + comYM + comMM + "'");
                }
            }
            // totalavg is reset here, so it stays 0 when there are no buy fills.
            temp = 0; t1 = 0; totalavg = 0;
            for (i = 0; i < trddr.Length; i++)
            {
                temp = Convert.ToDouble(trddr[i][7]) + temp;
                // Accumulates price (column 6) times quantity (column 7). For example, fills of 2
                // at 100 and 1 at 110 give temp 3 and t1 310, so totalavg is about 103.33.
                t1 += Convert.ToDouble(trddr[i][6]) * Convert.ToDouble(trddr[i][7]);
            }

            if (temp > 0)
                totalavg = t1 / temp;

            FlashHT["TDeal_Buy"] = System.Convert.ToString(temp);
            lock (AllReport)
            {
                if (cp == "C" || cp == "P")
                {
                    trddr = AllReport.Select("len(ordno) > 5 AND closeTRD = 'Y'  AND ps = 'S' AND comno='" + comno + "' AND comym = '" + comYM + comMM
                                                             + "' AND stkprice = '" + String.Format("{0:0}", Convert.ToDouble(stkprice.ToString())) + "' AND cp = '" + cp + "' ");
                }
                else
                {
                    trddr = AllReport.Select("len(ordno) > 5 AND closeTRD = 'Y'  AND ps = 'S' AND comno='" + comno + "' AND comym = '" + comYM + comMM + "'");
                }
            }
            temp = 0;
            for (i = 0; i < trddr.Length; i++)
            {
                temp = Convert.ToDouble(trddr[i][7]) + temp;
            }
            FlashHT["TDeal_Sell"] = System.Convert.ToString(temp);
        }
        #endregion

        #region Cal_OrderTrd
        /// <summary>
        /// Sums open order quantities (column 7) for one product into FlashHT["TOrd"],
        /// FlashHT["TOrd_Buy"] and FlashHT["TOrd_Sell"]. Cal_DealCnt later copies the buy and sell
        /// values into the subtotal row. Every query excludes command '5' and requires closeTRD
        /// 'N'.
        /// </summary>
        private void Cal_OrderTrd(string exchID,string comno, string comYM, string comMM, string cp, string stkprice,string sop, string prdname)
        {
            double temp = 0;
            int i;
            lock (AllReport)
            {
                // The exchID argument is overwritten from the current quote board key. All three
                // queries below use this value.
                exchID = Encoding.ASCII.GetString(qb.fKey.ExchangeID).Trim();
                // For "TIM", order numbers are exactly 5 characters long and status is not
                // checked. For any other exchange, they are exactly 6 characters long and rows
                // whose status contains 已結案 are left out.
                if (exchID == "TIM")
                {
                    if (cp == "C" || cp == "P")
                    {
                        trddr = AllReport.Select("len(ordno) = 5 AND closeTRD = 'N' AND command <>'5' AND comno='" + comno + "' "
                                        + "AND comym = '" + comYM + comMM + "' AND stkprice = '"
                                        + String.Format("{0:0}", Convert.ToDouble(stkprice.ToString())) + "' AND cp = '" + cp + "' ");
                    }
                    else
                    {//期貨
                        trddr = AllReport.Select("len(ordno) = 5 AND closeTRD = 'N' AND command <>'5' AND comno='" + comno + "' AND comym = '" + comYM + comMM + "'");
                    }
                }
                else
                {
                    if (cp == "C" || cp == "P")
                    {
                        trddr = AllReport.Select("len(ordno) = 6 and closeTRD = 'N' AND status NOT LIKE '%已結案%' AND command <>'5' AND comno='" + comno + "' AND comym = '" + comYM + comMM
                                        + "' AND stkprice = '" + String.Format("{0:0}", Convert.ToDouble(stkprice.ToString())) + "' AND cp = '" + cp + "' ");
                    }
                    else
                    {//期貨
                        trddr = AllReport.Select("len(ordno) = 6 and closeTRD = 'N' AND status NOT LIKE '%已結案%' AND command <>'5' AND comno='" + comno + "' AND comym = '" + comYM + comMM + "'");
                    }
                }
            }
            temp = 0;
            for (i = 0; i < trddr.Length; i++)
            {
                temp = Convert.ToDouble(trddr[i][7]) + temp;
            }
            FlashHT["TOrd"] = System.Convert.ToString(temp);


            // Repeats the filter of the first query with ps = 'B', so TOrd_Buy counts buy orders
            // only.
            lock (AllReport)
            {
                if (exchID == "TIM")
                {
                    if (cp == "C" || cp == "P")
                    {
                        trddr = AllReport.Select("len(ordno) = 5 AND closeTRD = 'N' AND command <>'5' AND ps = 'B' AND comno='" + comno + "' "
                                          + "AND comym = '" + comYM + comMM + "' AND stkprice = '"
                                          + String.Format("{0:0}", Convert.ToDouble(stkprice.ToString())) + "' AND cp = '" + cp + "' ");
                    }
                    else
                    {//期貨
                        trddr = AllReport.Select("len(ordno) = 5 AND closeTRD = 'N' AND command <>'5' AND ps = 'B' AND comno='" + comno + "' AND comym = '" + comYM + comMM + "'");
                    }
                }
                else
                {
                    if (cp == "C" || cp == "P")
                    {
                        trddr = AllReport.Select("len(ordno) = 6 and closeTRD = 'N' AND ps = 'B' AND status NOT LIKE '%已結案%' AND command <>'5' AND comno='" + comno + "' AND comym = '" + comYM + comMM
                                        + "' AND stkprice = '" + String.Format("{0:0}", Convert.ToDouble(stkprice.ToString())) + "' AND cp = '" + cp + "' ");
                    }
                    else
                    {//期貨
                        trddr = AllReport.Select("len(ordno) = 6 and closeTRD = 'N' AND ps = 'B' AND status NOT LIKE '%已結案%' AND command <>'5' AND comno='" + comno + "' AND comym = '" + comYM + comMM + "'");
                    }
                }
            }
            temp = 0;
            for (i = 0; i < trddr.Length; i++)
            {
                temp = Convert.ToDouble(trddr[i][7]) + temp;
            }
            FlashHT["TOrd_Buy"] = System.Convert.ToString(temp);

            // Same filter with ps = 'S'. TOrd_Buy plus TOrd_Sell equals TOrd only when every
            // matched row has ps of 'B' or 'S'.
            lock (AllReport)
            {
                if (exchID == "TIM")
                {
                    if (cp == "C" || cp == "P")
                    {
                        trddr = AllReport.Select("len(ordno) = 5 AND closeTRD = 'N' AND command <>'5' AND ps = 'S' AND comno='" + comno + "' "
                                          + "AND comym = '" + comYM + comMM + "' AND stkprice = '" + String.Format("{0:0}", Convert.ToDouble(stkprice.ToString())) + "' AND cp = '" + cp + "' ");
                    }
                    else
                    {//期貨
                        trddr = AllReport.Select("len(ordno) = 5 AND closeTRD = 'N' AND command <>'5' AND ps = 'S' AND comno='" + comno + "' AND comym = '" + comYM + comMM + "'");
                    }
                }
                else
                {
                    if (cp == "C" || cp == "P")
                    {
                        trddr = AllReport.Select("len(ordno) = 6 and closeTRD = 'N'  AND ps = 'S' AND status NOT LIKE '%已結案%' AND command <>'5' AND comno='" + comno + "' AND comym = '" + comYM + comMM
                                        + "' AND stkprice = '" + String.Format("{0:0}", Convert.ToDouble(stkprice.ToString())) + "' AND cp = '" + cp + "' ");
                    }
                    else
                    {//期貨
                        trddr = AllReport.Select("len(ordno) = 6 and closeTRD = 'N'  AND ps = 'S' AND status NOT LIKE '%已結案%' AND command <>'5' AND comno='" + comno + "' AND comym = '" + comYM + comMM + "'");
                    }
                }
            }
            temp = 0;
            for (i = 0; i < trddr.Length; i++)
            {
                temp = Convert.ToDouble(trddr[i][7]) + temp;
            }
            FlashHT["TOrd_Sell"] = System.Convert.ToString(temp);
        }
        #endregion
        #region Sound
        /// <summary>
        /// Restarts AlarmMusic1 from the beginning. If its flag is set, it is stopped first, and
        /// the flag is cleared before playing. ClickSound and DeleteSound follow the same pattern
        /// for AlarmMusic2 and AlarmMusic3.
        /// </summary>
        private void ReportSound()
        {
            try
            {
                if (AlarmMusic1.flag)
                    AlarmMusic1.StopPlay();
                AlarmMusic1.flag = false;
                AlarmMusic1.StartPlay();
            }
            catch (Exception ex)
            {
                // Playback errors are logged with the message only and are not rethrown, so a
                // sound failure does not stop the caller.
                EventLogs.WriteLine("音效功能 Exception : " + ex.Message);
            }
        }

        public void ClickSound()
        {
            try
            {
                if (AlarmMusic2.flag)
                    AlarmMusic2.StopPlay();
                AlarmMusic2.flag = false;
                AlarmMusic2.StartPlay();
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("音效功能 Exception : " + ex.Message);
            }
        }

        public void DeleteSound()
        {
            try
            {
                if (AlarmMusic3.flag)
                    AlarmMusic3.StopPlay();
                AlarmMusic3.flag = false;
                AlarmMusic3.StartPlay();
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("音效功能 Exception : " + ex.Message);
            }
        }

        public void RunSound(string sound)
        {
        }
        #endregion
        #region 回報事件做更新
        /// <summary>
        /// Only marks that a report arrived and records the local time of that report; no
        /// recalculation happens here.
        /// </summary>
        public void ReportEvent()
        {
            RPEvent = true;
            OrdBoTime2 = DateTime.Now;//記錄目前回報時間
        }
        #endregion
        #region Tab表格初始化
        /// <summary>
        /// Picks a table of UserChooseList with rows, lists its products in comboBox3 and opens a
        /// quote for either lastprod or the first item. Rows whose columns 4 and 5 are both "0" are
        /// skipped. The method returns early, leaving qb unchanged, if there is no usable table or
        /// every row was skipped.
        /// </summary>
        private void TabInit()
        {
            string[] splitStr;
            string comno="";
            string comYM="";
            string comMM="";
            string stkprice="";
            string cp="", sop="";
            sizechk = false;
            comboBox3.Items.Clear();
            string tmpchk="";
            string tmpvalue="";
            int tabindex = 0;

            // tabindex counts empty tables wherever they appear in the list, not just the leading
            // ones. If every table is empty, tabindex equals Tables.Count and the method
            // returns.
            for (int i = 0; i < UserChooseList.Tables.Count; i++)
            {
                if (UserChooseList.Tables[tabindex].Rows.Count == 0)
                {//看看有沒有商品,有了就把這個TABpage設定為目前頁面,資料的輸入
                    tabindex++;
                }
            }
            if (tabindex >= UserChooseList.Tables.Count) { return; }

            for(int i = 0; i < UserChooseList.Tables[tabindex].Rows.Count; i++)
            {
                if (UserChooseList.Tables[tabindex].Rows[i][4].ToString() == "0" && UserChooseList.Tables[tabindex].Rows[i][5].ToString() == "0")
                    continue;
                // Builds seven comma fields in this order: column 1, column 2, column 4 padded to
                // 2 digits, column 5 padded to 2 digits, column 3, column 6, column 7. A later
                // split reads fields 0 to 5 as comno, comYM, comMM, stkprice, cp and sop, so
                // changing this order changes what those names receive.
                tmpchk = UserChooseList.Tables[tabindex].Rows[i][1].ToString() + "," + UserChooseList.Tables[tabindex].Rows[i][2].ToString() 
                            + "," + UserChooseList.Tables[tabindex].Rows[i][4].ToString().PadLeft(2, '0') + "," + UserChooseList.Tables[tabindex].Rows[i][5].ToString().PadLeft(2,'0')
                            + "," + UserChooseList.Tables[tabindex].Rows[i][3].ToString() + "," + UserChooseList.Tables[tabindex].Rows[i][6].ToString() 
                            + "," + UserChooseList.Tables[tabindex].Rows[i][7].ToString();
                tmpvalue = UserChooseList.Tables[tabindex].Rows[i][0].ToString() + UserChooseList.Tables[tabindex].Rows[i][7].ToString();
                ListItem item = new ListItem(tmpchk, tmpvalue);
                comboBox3.Items.Add(item);
            }
            if (comboBox3.Items.Count == 0) { return; }
            comboBox1.SelectedIndex = tabindex;//設定目前顯示頁面
            // A non-empty lastprod is reloaded through prodload, which also calls GetOI. Otherwise
            // the first item is opened here, and GetOI is not called.
            if (lastprod != "")
            {
                prodload(lastprod);
            }
            else
            {
                comboBox3.SelectedIndex = 0;
                splitStr = ((ListItem)this.comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(',');
                comno = splitStr[0].ToString();
                comYM = splitStr[1].ToString();
                comMM = splitStr[2].ToString();
                stkprice = splitStr[3].ToString();
                cp = splitStr[4].ToString();
                sop = splitStr[5].ToString();

                string getcp = sFunctions.getCP(cp);
                EventLogs.WriteLine("[Flash]QuotationBoard Init.");

                try
                {
                    // A new board and tickNow are created on every call. SetQuoteob must receive
                    // them before Cal_All and PriceUpdate run.
                    qb = new QuotationBoard();
                    qb.AddFutureKey(comno, comYM, getcp, comMM, stkprice, sop);
                    QuoteObject = new DALREBEX.Quote.tickNow(qb, "RobotWave");
                    // Products numbered "TIM" use the user key "Price5", and all others use
                    // "RobotWave".
                    if (comno == "TIM")
                        QuoteObject.UserKey = "Price5";
                    else
                        QuoteObject.UserKey = "RobotWave";


                    SetQuoteob(qb, QuoteObject);
                    Cal_All();
                    PriceUpdate();
                }

                catch (Exception ex)
                {
                    EventLogs.WriteLine("[Flash]err. QuotationBoard Init." + ex);
                    return;
                }
                EventLogs.WriteLine("[Flash]QuotationBoard end.");
                checkBox4.Checked = false;
            }
            // This runs after either branch, so LDProd ends at 0 even when prodload has just set
            // it through GetOI.
            LDProd = 0;
            gdg = qb.fKey;
        }


        /// <summary>
        /// Stores a signed value for the current product in LDProd. It uses the account text in
        /// comboBox9 and fields of gdg, so gdg must already be assigned.
        /// </summary>
        public void GetOI()
        {
            string prodNo = fenrenoSwitch.getCommodityID(qb).Trim();
            string prodSP = "0";

            if (gdg.StringOption.ToString().Trim() != "N")
            {
                // Divides the stored strike by 10000; for example, 175000000 becomes "17500". When
                // the option flag is "N", the strike stays "0".
                prodSP = Convert.ToString(Convert.ToDouble(gdg.StrikePrice) / 10000);
            }
            // The year becomes four digits by prefixing "20"; for example, 24 gives "2024" and
            // month 3 gives "03".
            LDProd = GLProdFind(comboBox9.Text.ToString(), prodNo.ToString().Trim(), prodSP, gdg.StringOption.ToString().Trim(),
                                    "20"+gdg.bSettlementYear.ToString().PadLeft(2,'0'), gdg.bSettlementMonth.ToString().PadLeft(2,'0'));
        }

        /// <summary>
        /// Returns the first aggregated value if it is positive. Otherwise it returns the second
        /// value negated; for example, 0 and 3 give -3. No dataset, no matching row, or any
        /// exception gives 0, so 0 cannot tell a failure apart from an empty result. The actno
        /// argument is not part of the filter.
        /// </summary>
        private int GLProdFind(string actno, string comno, string stkprice, string cp, string comy, string comm)
        {
            try
            {
                if (DALREBEX.GALDELOR.GlobalVInfo.ReferenceData.dsOI == null)
                    return 0;

                // "TIM" reads table 0 of dsOI and any other exchange reads table 1.
                if (gdg.StringExchangeID.ToString() == "TIM")
                {
                    GLprd = DALREBEX.GALDELOR.GlobalVInfo.ReferenceData.dsOI.Tables[0];
                }
                else
                {
                    GLprd = DALREBEX.GALDELOR.GlobalVInfo.ReferenceData.dsOI.Tables[1];
                }

                System.Data.DataSet ds = new DataSet();
                DataSetHelper dsHelper1 = new DataSetHelper(ref ds);
                string TableName = "GL";
                // Groups the matching rows by COMNO and takes the maximum of BSOPTQTY and
                // SSOPTQTY. The product, year, month, call/put and strike are compared as strings,
                // so the strike text must match exactly; for example, "17500" does not match
                // "17500.0".
                System.Data.DataTable dtGL = dsHelper1.SelectGroupByInto(TableName, GLprd, "max(BSOPTQTY),max(SSOPTQTY) ",
     "COMNO = '" + comno.ToString() + "' and COMYear = '" + comy.ToString() + "' and COMMonth = '" + comm.ToString() + "' and CALLPUT = '" + cp.ToString() + "' and STKPRC = '" + stkprice.ToString() + "'", "COMNO");

                if (dtGL.Rows.Count > 0)
                {
                    int temp = 0;
                    // Convert.ToInt16 throws for values outside -32768 to 32767. The catch block
                    // then logs the error and returns 0.
                    temp = Convert.ToInt16(dtGL.Rows[0][0].ToString().Trim());
                    int temp2 = 0;
                    temp2 = Convert.ToInt16(dtGL.Rows[0][1].ToString().Trim());
                    if (temp > 0)
                        return temp;
                    else
                        return temp2 * -1;

                }
                return 0;
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("GLProdFind Exception : " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Selects a product from a saved comma string and opens a quote for it, then refreshes gdg
        /// and LDProd. prod needs at least seven fields, and field 6 must match an item in
        /// comboBox3. Setting Text selects a matching item; if none matches, SelectedIndex is -1
        /// and the indexer below throws, because this line is outside the try.
        /// </summary>
        private void prodload(string prod)
        {
            string[] prodsp = prod.ToString().Split(',');
            this.comboBox3.Text = prodsp[6].ToString();
            string[] splitStr = ((ListItem)this.comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(',');
            string comno = splitStr[0].ToString();
            string comYM = splitStr[1].ToString();
            string comMM = splitStr[2].ToString();
            string stkprice = splitStr[3].ToString();
            string cp = splitStr[4].ToString();
            string sop = splitStr[5].ToString();
            string getcp = sFunctions.getCP(cp);
            try
            {
                qb = new QuotationBoard();
                qb.AddFutureKey(comno,comYM,getcp,comMM,stkprice,sop);
                QuoteObject = new DALREBEX.Quote.tickNow(qb, "RobotWave");
                if (comno == "TIM")
                    QuoteObject.UserKey = "Price5";
                else
                    QuoteObject.UserKey = "RobotWave";

                // The same setup as in TabInit: the board is registered, then Cal_All and
                // PriceUpdate run against it.
                SetQuoteob(qb, QuoteObject);
                Cal_All();
                PriceUpdate();
            }

            catch (Exception ex)
            {
                EventLogs.WriteLine("[Flash]err. QuotationBoard Init." + ex);
                // On failure, gdg and LDProd are not refreshed, because the return skips the lines
                // below.
                return;
            }
            EventLogs.WriteLine("[Flash]QuotationBoard end.");
            checkBox4.Checked = false;
            gdg = qb.fKey;
            GetOI();
        }
        #endregion
        #region Tab Change Function
        /// <summary>
        /// Rebuilds comboBox3 from the table chosen in comboBox1 and selects its first item. tcflag
        /// is true only during the rebuild and is cleared on every exit path. It is cleared before
        /// SelectedIndex is set, so code reacting to that change sees it false. An empty table
        /// leaves the previous comboBox3 items in place.
        /// </summary>
        private void TabChange()
        {
            tcflag = true;
            sizechk = false;
            int tabindex = comboBox1.SelectedIndex;

            if (UserChooseList.Tables[tabindex].Rows.Count == 0)
            {
                tcflag = false;
                return;
            }
            comboBox3.Items.Clear();
            string tmpchk="";
            string tmpvalue="";
            for (int i = 0; i < UserChooseList.Tables[tabindex].Rows.Count; i++)
            {
                // The skip rule and the field layout match TabInit, so items built here split the
                // same way.
                if (UserChooseList.Tables[tabindex].Rows[i][4].ToString() == "0" && UserChooseList.Tables[tabindex].Rows[i][5].ToString() == "0")
                    continue;
                tmpchk = UserChooseList.Tables[tabindex].Rows[i][1].ToString() + "," + UserChooseList.Tables[tabindex].Rows[i][2].ToString()
                            + "," + UserChooseList.Tables[tabindex].Rows[i][4].ToString().PadLeft(2, '0') + "," + UserChooseList.Tables[tabindex].Rows[i][5].ToString().PadLeft(2, '0')
                            + "," + UserChooseList.Tables[tabindex].Rows[i][3].ToString() + "," + UserChooseList.Tables[tabindex].Rows[i][6].ToString()
                            + "," + UserChooseList.Tables[tabindex].Rows[i][7].ToString();
                tmpvalue = UserChooseList.Tables[tabindex].Rows[i][0].ToString() + UserChooseList.Tables[tabindex].Rows[i][7].ToString();
                ListItem item = new ListItem(tmpchk, tmpvalue);
                comboBox3.Items.Add(item);
            }

            if (comboBox3.Items.Count == 0){
                tcflag = false;
                return; 
            }
            tcflag = false;
            comboBox3.SelectedIndex = 0;
        }
        #endregion
        #region table datatable schema
        /// <summary>
        /// Defines the PrcDT columns. Cal_DealCnt and the other writers address the first nine
        /// columns by index, so inserting or reordering columns shifts those writes. 檔位 is the
        /// primary key, so adding a second row with the same 檔位 throws. The default view sorts by
        /// the numeric 價格數字 column, highest first.
        /// </summary>
        private void DTSet()
        {
            this.PrcDT.Columns.Add("買成", typeof(string));
            this.PrcDT.Columns.Add("買委", typeof(string));
            this.PrcDT.Columns.Add("委託買", typeof(string));
            this.PrcDT.Columns.Add("買", typeof(string));
            this.PrcDT.Columns.Add("商品價格", typeof(string));//名稱存放處
            this.PrcDT.Columns.Add("賣", typeof(string));
            this.PrcDT.Columns.Add("委託賣", typeof(string));
            this.PrcDT.Columns.Add("賣委", typeof(string));
            this.PrcDT.Columns.Add("賣成", typeof(string));
            this.PrcDT.Columns.Add("檔位", typeof(string));//商品名稱存放處
            this.PrcDT.Columns.Add("商品", typeof(string));//商品 有BUY,SELL; AA BB CC 紀錄處，用來做append的判斷
            this.PrcDT.Columns.Add("順序", typeof(string));

            this.PrcDT.Columns.Add("價格數字", typeof(double));
            this.PrcDT.PrimaryKey = new DataColumn[] { this.PrcDT.Columns["檔位"] };
            this.PrcDT.DefaultView.Sort = "價格數字 desc";
        }
        #endregion
        #region 資訊面板使用
        /// <summary>
        /// Gives column 0 an image model and then assigns one shared view object to every column of
        /// infofrm.dataGrid2. A later change to vs therefore affects all columns. The boundList
        /// argument is not used.
        /// </summary>
        private void CreateColumns_info(IBoundList boundList)
        {
            SourceGrid.Cells.Views.Cell ya = new SourceGrid.Cells.Views.Cell();
            ya.ForeColor = Color.DarkGreen;
            infofrm.dataGrid2.Columns[0].DataCell.Model.AddModel(new SourceGrid.Cells.Models.Image((System.Drawing.Image)Properties.Resources.buy));

            DevAge.Drawing.RectangleBorder border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(Color.Gray), new DevAge.Drawing.BorderLine(Color.Gray));
            SourceGrid.Cells.Views.Cell vs = new SourceGrid.Cells.Views.Cell();
            vs.Border = border;
            vs.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            vs.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            for (int i = 0; i < this.infofrm.dataGrid2.Columns.Count; i++)//依欄位增加程動態數量。
            {
                this.infofrm.dataGrid2.Columns[i].DataCell.View = vs;
            }

        }
        #endregion
    }
}
