/*
 * Keeps one process-wide table of margin settings keyed by exchange, product code, short year,
 * month and an N/O options flag. The table is filled from two XML files fetched under the
 * OrderSendURL setting. LoadMargin_TW reads every fbmcob element as a row under exchange TIM with
 * no contract month, then adds five fixed option rows with set values. LoadMargin_GL reads every
 * fbmmgn element with its own exchange, type and month. Both build keys with getKey, so a lookup
 * must pass the same arguments to find an entry. Writes hold the table's SyncRoot lock, and a
 * reload overwrites matching keys but never removes entries.
 */
using System;
using System.Collections;
using System.Xml;
using Jalnotec.Stocks;

using Jalnotec.Client;
using Jalnotec.Common;
using System.Configuration;
using DALREBEX.GALDELOR;

namespace Jalnotec.Messages
{
    public static class MarginList
     {        
        /// <summary>
        /// Maps getKey strings to MarginData objects. Every method in this class that writes to it
        /// locks SyncRoot first.
        /// </summary>
        public static Hashtable htMarginList = new Hashtable();
        /// <summary>
        /// Builds "exh,comno,yy,mm,options" from separate year and month texts. Empty parts become
        /// 0, a four-digit year keeps only its remainder by 1000, and Int16 parsing removes leading
        /// zeros from the month. For example, ("TIM","TXO","O","2012","01") gives "TIM,TXO,12,1,O".
        /// Text that Convert.ToInt16 cannot parse throws FormatException.
        /// </summary>
        public static String getKey(String exh, String comno, String options, String y, String m)
        {
            if (y == "")
            {
                y = "0";
            }
            if (m == "")
            {
                m = "0";
            }
            Int16 yy = Convert.ToInt16(y); //yy = 2012
            Int16 mm = Convert.ToInt16(m); //mm = 01
            // Only years above 1000 are cut, so a year already given as 12 stays 12, and "2012"
            // and "12" give the same key.
            if (yy > 1000)
            {
                yy = (Int16) (yy % 1000);  //yy = 12
            }

            return exh + "," + comno + "," + yy.ToString() + "," + mm.ToString() + "," + options;
            
        }
        /**
         * 產生Key值，格式為 exh,comno,yy,mm,options
         * @param  exh
         * @param  comno
         * @param  options
         * @param  ym  201207
         * @return 
         */
        public static String getKey(String exh, String comno, String options, String ym)
        {
            // Builds the same key from yyyymm text: "201207" splits into 2012 and 07, giving yy 12
            // and mm 7. An empty ym gives 0 and 0, which is the key used by every LoadMargin_TW
            // row and every fixed option row. Non-empty text shorter than six characters throws
            // from Substring, and non-digits throw FormatException.
            Int16 yy;
            Int16 mm;
            String yyStr;
            String mmStr;
            if (ym == "")
            {
                yyStr = "0000";
                mmStr = "0";
            }
            else
            {
                yyStr = ym.Substring(0, 4);
                mmStr = ym.Substring(4, 2);
            }
            yy = Convert.ToInt16(yyStr);  //yy = 2012
            mm = Convert.ToInt16(mmStr);  //mm = 01
            // For an empty ym, "0000" parses to 0 and skips this step.
            if (yy > 1000)
            {
                yy = (Int16)(yy % 1000);  //yy = 12
            }
            return exh + "," + comno + "," + yy.ToString() + "," + mm.ToString() + "," + options;
        }

        /// <summary>
        /// Returns false when the download gives no document, the file has no fbmcob element, or
        /// the row loop fails outside its per-row handlers. A row that fails to parse or store is
        /// logged and skipped, so true can still mean that some or all file rows were left out.
        /// </summary>
        public static Boolean LoadMargin_TW()  
        {
            //讀取 OrderSendURL + /evnevelTW/TWAdmin/initdatatw.xml 其中:
            //◎讀取<fbmcob>裡的所有商品保證金
            String URL = ConfigurationManager.AppSettings["OrderSendURL"];
            URL = URL + "/evnevelTW/TWAdmin/initdatatw.xml";
            XmlElement root;
            try
            {
                LoadXML load = new LoadXML();
                XmlDocument doc = load.load(URL);
                // A null document and an exception both return false before the table is touched,
                // so earlier entries remain usable.
                if (doc == null)
                {
                    return false;
                }
                root = doc.DocumentElement;
            }
            catch (Exception e)
            {
                 Jalnotec.Common.EventLogs.WriteLine("loadMarign_TW() 查詢Margin發生錯誤：" + e.ToString());
                 return false;
            }

                    
            // "//fbmcob" matches these elements at any depth, not only as children of the root.
            XmlNodeList lnRoot = root.SelectNodes("//fbmcob");
            if (lnRoot.Count <= 0)
            {
                Jalnotec.Common.EventLogs.WriteLine("loadMarign_TW() ：\t查無margin data");
                return false;
            }


            String key;
            // The lock covers the whole loop, so other writers that lock SyncRoot wait until every
            // file row is stored.
            lock (htMarginList.SyncRoot)
            {
                try
                {
                    for (int i = 0; i < lnRoot.Count; i++)
                    {
                        // Exchange, options flag and month are fixed for every row here, so each
                        // row's key is "TIM,<comno>,0,0,N". Rows with the same comno replace one
                        // another, and the last one wins.
                        String exh = "TIM";
                        String comno = "";//csv中index=1
                        String options = "N" ;//csv中index=2
                        String comym = "";//csv中index=6
                        double nsori = 0, nsorm = 0, smori = 0, smorm = 0;
                        String mgnrule, comkind;
                        try
                        {
                            // A failure while reading fields skips only this row through continue.
                            // The variables are declared inside the loop, so no value carries over
                            // from the previous row.
                            XmlNode xn = lnRoot[i];
                            XmlNode node;
                            //0 	big5	comtype	券商分公司類別（6：台期；7：國外期貨）
                            //1 	big5	comno	商品代碼
                            //2 	big5	comkind	商品種類別 （I：Intraday）
                            //6 	big5	comym	月份

                            //nsori 	big5	商結算保證金	原始保證金
                            node = xn.SelectSingleNode("comno");
                            comno = (node != null ? node.InnerText : "");
                            node = xn.SelectSingleNode("nsori");
                            // getNode_double turns a missing node, empty text or starred text into
                            // 0 instead of failing the row.
                            nsori = getNode_double(node);
                            node = xn.SelectSingleNode("nsorm");
                            nsorm = getNode_double(node);
                            //smori 	big5	商結算保證金	原始保證金
                            node = xn.SelectSingleNode("smori");
                            smori = getNode_double(node);
                            node = xn.SelectSingleNode("smorm");
                            smorm = getNode_double(node);
                            node = xn.SelectSingleNode("mgnrule");
                            // mgnrule and comkind fall back to "1" and "I" when the node is
                            // missing or its text is blank.
                            mgnrule =  (node != null ? node.InnerText.Trim() : "1");
                            if (mgnrule == "")
                            {
                                mgnrule = "1";
                            }
                            node = xn.SelectSingleNode("comkind");
                            comkind = (node != null ? node.InnerText.Trim() : "I");
                            if (comkind == "")
                            {
                                comkind = "I";
                            }
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteErrorLog("loadMarign_TW() 產生錯誤 parse loop : " + ex.ToString());
                            continue;
                        }
                        
                        // Building and storing have their own try, so a failure there, including
                        // one from updateDayTradeMargin, is logged and the loop moves on to the
                        // next row.
                        try
                        {
                            MarginData item = new MarginData();
                            item.exh = exh;
                            item.comno = comno;
                            item.options = options;
                            item.comym = comym;
                            item.nsori = nsori;
                            item.nsorm = nsorm;
                            item.smori = smori;
                            item.smorm = smorm;
                            item.updateDayTradeMargin();

                            key = getKey(exh, comno, options, comym);
                            // The indexer adds or replaces an entry and does not throw on an
                            // existing key, unlike Hashtable.Add.
                            htMarginList[key] = item;
                        }
                        catch(Exception ex)
                        {
                            EventLogs.WriteErrorLog("loadMarign_TW() 載入產生錯誤 add row loop：" + ex.ToString());
                        }
                        
                        
                    }

                }
                catch (Exception ex)
                {
                    // Reached only for errors outside the per-row tries. Rows stored before the
                    // error stay in the table.
                    EventLogs.WriteErrorLog("loadMarign_TW() 載入產生錯誤 main loop：" + ex.ToString());
                    return false;
                }
            }

            //============================================
            //選擇權--TWN
            //============================================
            //TXO
            try
            {
                // These five products get fixed margin values instead of file data. Each is in its
                // own try and lock, so one failure does not stop the others. Keys such as
                // "TIM,TXO,0,0,O" replace whatever an earlier load stored.
                String exh = "TIM";
                String comno = "TXO";
                String options = "O";
                String comym = "";//csv中index=6

                MarginData itemOption = new MarginData();
                itemOption.exh = exh;
                itemOption.comno = comno;
                itemOption.options = options;
                itemOption.comym = comym;
                itemOption.value_A_I = 19000;
                itemOption.value_B_I = 10000;
                itemOption.value_A_M = 15000;
                itemOption.value_B_M = 8000;

                key = getKey(exh, comno, options, comym);
                // Each fixed row takes the lock on its own, after the file loop has released it.
                lock (htMarginList.SyncRoot) { htMarginList[key] = itemOption; }
            }
            catch(Exception ex)
            {
                EventLogs.WriteErrorLog("loadMarign_TW() 產生option TXO錯誤 add row loop：" + ex.ToString());
            }
            //TEO
            try
            {
                String exh = "TIM";
                String comno = "TEO";
                String options = "O";
                String comym = "";//csv中index=6

                MarginData itemOption = new MarginData();
                itemOption.exh = exh;
                itemOption.comno = comno;
                itemOption.options = options;
                itemOption.comym = comym;
                itemOption.value_A_I = 15000;
                itemOption.value_B_I = 8000;
                itemOption.value_A_M = 12000;
                itemOption.value_B_M = 6000;

                key = getKey(exh, comno, options, comym);
                lock (htMarginList.SyncRoot) { htMarginList[key] = itemOption; }


            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("loadMarign_TW() 產生option TEO錯誤 add row loop：" + ex.ToString());
            }
            //TFO
            try
            {
                String exh = "TIM";
                String comno = "TFO";
                String options = "O";
                String comym = "";//csv中index=6

                MarginData itemOption = new MarginData();
                itemOption.exh = exh;
                itemOption.comno = comno;
                itemOption.options = options;
                itemOption.comym = comym;
                itemOption.value_A_I = 15000;
                itemOption.value_B_I = 8000;
                itemOption.value_A_M = 12000;
                itemOption.value_B_M = 6000;

                key = getKey(exh, comno, options, comym);
                lock (htMarginList.SyncRoot) { htMarginList[key] = itemOption; }


            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("loadMarign_TW() 產生option TFO錯誤 add row loop：" + ex.ToString());
            }
            //MSO
            try
            {
                String exh = "TIM";
                String comno = "MSO";
                String options = "O";
                String comym = "";//csv中index=6

                MarginData itemOption = new MarginData();
                itemOption.exh = exh;
                itemOption.comno = comno;
                itemOption.options = options;
                itemOption.comym = comym;
                itemOption.value_A_I = 270;
                itemOption.value_B_I = 140;
                itemOption.value_A_M = 210;
                itemOption.value_B_M = 110;

                key = getKey(exh, comno, options, comym);
                lock (htMarginList.SyncRoot) { htMarginList[key] = itemOption; }


            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("loadMarign_TW() 產生option MSO錯誤 add row loop：" + ex.ToString());
            }
            //XIO
            try
            {
                String exh = "TIM";
                String comno = "XIO";
                String options = "O";
                String comym = "";//csv中index=6

                MarginData itemOption = new MarginData();
                itemOption.exh = exh;
                itemOption.comno = comno;
                itemOption.options = options;
                itemOption.comym = comym;
                itemOption.value_A_I = 11000;
                itemOption.value_B_I = 6000;
                itemOption.value_A_M = 9000;
                itemOption.value_B_M = 5000;

                key = getKey(exh, comno, options, comym);
                lock (htMarginList.SyncRoot) { htMarginList[key] = itemOption; }


            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("loadMarign_TW() 產生option XIO錯誤 add row loop：" + ex.ToString());
            }
          
            
            // Reached even when every file row was skipped, so true only means the file was read
            // and contained fbmcob elements.
            return true;
        }

        public static Boolean LoadMargin_GL()
        {
            //讀取 OrderSendURL + /FutureGLWeb/GLAdmin/fbmmgnData.xml 其中:
            //◎讀取<fbmmgn>裡的所有國外商品保證金
            String URL = ConfigurationManager.AppSettings["OrderSendURL"];
            URL = URL + "/FutureGLWeb/GLAdmin/fbmmgnData.xml";
            XmlElement root;
            try
            {
                LoadXML load = new LoadXML();
                XmlDocument doc = load.load(URL);
                if (doc == null)
                {
                    return false;
                }
                root = doc.DocumentElement;
            }
            catch (Exception e)
            {
                EventLogs.WriteLine("LoadMargin_GL() 查詢Margin發生錯誤：" + e.ToString());
                return false;
            }


            XmlNodeList lnRoot = root.SelectNodes("//fbmmgn");
            if (lnRoot.Count <= 0)
            {
                EventLogs.WriteLine("LoadMargin_GL() ：\t查無margin data");
                return false;
            }


            String key;
            lock (htMarginList.SyncRoot)
            {
                try
                {
                    for (int i = 0; i < lnRoot.Count; i++)
                    {
                        String exh, comtype, options, comno, comym, spotmonth;
                        double sdim, sdmm, smori, smorm, ndim, ndmm, nsori, nsorm;
                        try
                        {
                            XmlNode xn = lnRoot[i];
                            comym = "";
                            XmlNode node;
                            node = xn.SelectSingleNode("exh");
                            exh = (node != null ? node.InnerText : "");
                            node = xn.SelectSingleNode("comtype");
                            comtype = (node != null ? node.InnerText : "");
                            // A comtype that is missing, empty or "0" gives options "N". Any other
                            // value gives "O", and the flag becomes the last part of the key.
                            if (comtype == "" || comtype == "0")
                            {
                                options = "N";
                            }
                            else
                            {
                                options = "O";
                            }
                            node = xn.SelectSingleNode("comno");
                            comno = (node != null ? node.InnerText : "");
                            node = xn.SelectSingleNode("comym");
                            // comym is passed to the four-argument getKey, so it has to be yyyymm
                            // text or empty. A shorter value throws when the key is built, and the
                            // add-row catch logs it and skips the row.
                            comym = (node != null ? node.InnerText : "");
                            node = xn.SelectSingleNode("sdim");
                            sdim = Convert.ToDouble(node != null ? node.InnerText.Trim() : "0");

                            node = xn.SelectSingleNode("sdmm");
                            sdmm = Convert.ToDouble(node != null ? node.InnerText.Trim() : "0");
                            node = xn.SelectSingleNode("smori");
                            smori = Convert.ToDouble(node != null ? node.InnerText.Trim() : "0");

                            node = xn.SelectSingleNode("smorm");
                            smorm = Convert.ToDouble(node != null ? node.InnerText.Trim() : "0");

                            node = xn.SelectSingleNode("ndim");
                            ndim = Convert.ToDouble(node != null ? node.InnerText.Trim() : "0");
                            node = xn.SelectSingleNode("ndmm");
                            ndmm = Convert.ToDouble(node != null ? node.InnerText.Trim() : "0");

                            node = xn.SelectSingleNode("nsori");
                            nsori = Convert.ToDouble(node != null ? node.InnerText.Trim() : "0");
                            node = xn.SelectSingleNode("nsorm");
                            nsorm = Convert.ToDouble(node != null ? node.InnerText.Trim() : "0");
                            node = xn.SelectSingleNode("wolf");

                            // spotmonth is stored as raw text and plays no part in the key.
                            node = xn.SelectSingleNode("spotmonth");
                            spotmonth = (node != null ? node.InnerText : "");
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteErrorLog("LoadMargin_GL() 產生錯誤 parse loop : " + ex.ToString());
                            continue;
                        }

                        try
                        {
                            MarginData item = new MarginData();
                            item.exh = exh;
                            item.comno = comno;
                            item.options = options;
                            item.comym = comym;
                            item.sdim = sdim;
                            item.sdmm = sdmm;
                            item.smori = smori;
                            item.smorm = smorm;
                            item.ndim = ndim;
                            item.ndmm = ndmm;
                            item.nsori = nsori;
                            item.nsorm = nsorm;
                            item.spotmonth = spotmonth;
                            item.updateDayTradeMargin();
                            
                            key = getKey(exh, comno, options, comym);
                            // As in LoadMargin_TW, a later row with the same exchange, code, flag
                            // and month replaces the earlier one.
                            htMarginList[key] = item;

                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteErrorLog("LoadMargin_GL() 載入產生錯誤 add row loop：" + ex.ToString());
                        }
                    }

                }
                catch (Exception ex)
                {
                    EventLogs.WriteErrorLog("LoadMargin_GL() 載入產生錯誤 main loop：" + ex.ToString());
                    return false;
                }
            }
            return true;
        }

        /**
         * 列印保證金資訊
         */
        public static void printList()
        {
         
            // Writes a header and then one line per table entry, with fields separated by tab and
            // semicolon, to "MarginList.dat" through EventLogs.WriteLog. Entries come in Hashtable
            // enumeration order, which is not sorted by key. Any exception ends the listing and is
            // logged.
            String line = "";            

	        try
	        {
                line = "key\t\t" ;
                line += "\t;exh";
                line += "\t;comno";
                line += "\t;options";
                line += "\t;comym";
                line += "\t;sdim" ;
                line += "\t;sdmm" ;
                line += "\t;smori" ;
                line += "\t;smorm" ;
                line += "\t;ndim" ;
                line += "\t;ndmm" ;
                line += "\t;nsori" ;
                line += "\t;nsorm" ;
                line += "\t;spotmonth" ;
                line += "\t;value_A_I" ;
                line += "\t;value_B_I";
                line += "\t;value_A_M";
                line += "\t;value_B_M";               
                EventLogs.WriteLog(line, "MarginList.dat");
                MarginData item;
                foreach (String key in htMarginList.Keys)
                {
                    item = (MarginData)htMarginList[key];
                    line = key + "\t\t"  ;
                    line = line + "\t;" + item.exh;
                    line = line + "\t;" + item.comno;
                    line = line + "\t;" + item.options;
                    line = line + "\t;" + item.comym;
                    line = line + "\t;" + item.sdim   ;
                    line = line + "\t;" + item.sdmm   ;
                    line = line + "\t;" + item.smori  ;
                    line = line + "\t;" + item.smorm  ;
                    line = line + "\t;" + item.ndim   ;
                    line = line + "\t;" + item.ndmm   ;
                    line = line + "\t;" + item.nsori  ;
                    line = line + "\t;" + item.nsorm  ;
                    line = line + "\t;" + item.spotmonth;
                    line = line + "\t;" + item.value_A_I;
                    line = line + "\t;" + item.value_B_I;
                    line = line + "\t;" + item.value_A_M;
                    line = line + "\t;" + item.value_B_M;
                    EventLogs.WriteLog(line, "MarginList.dat");
                }
	        }
	        catch (Exception ex)
	        {
                EventLogs.WriteLine("MarginList.printList() Exception : " + ex.ToString());
	        }
        }

        public static double getNode_double(XmlNode node)
        {
            String line="0";
            double res = 0;
            try
            {
                if (node != null && node.InnerText != "" && !node.InnerText.Contains("*"))
                {
                    line = node.InnerText;
                }

                res = Convert.ToDouble(line);
            }
	        catch (Exception ex)
	        {
                Console.WriteLine("getNode_double() Exception : " + ex.ToString());
	        }
            return res;   
        }

    }
}
