/*
 * Sets up a small futures and options order control when it loads, and keeps one saved set of
 * order defaults in a local XML file. The Load handler starts a one-second timer and hides tabs
 * and controls by region, company, account class and function rights. It then calls
 * InitializeControls before XMLOrderInfoFill, because the fill relies on the product checkers and
 * combo lists the initializer builds. XMLOrderInfoFill restores the first saved record into the
 * matching tab and sets tabOrderSelectedTab to "1", "2" or "3". XMLOrderInfoSave, reached through
 * button3_Click, branches on that same code and writes the shared DComno, DComym, DStkprice and
 * DQTY fields back to the file.
 */
namespace Jalnotec.Order
{
    #region namespace
    using System;
    using System.Data;
    using System.Xml;
    using System.Xml.Xsl;
    using System.Windows.Forms;
    using DALREBEX.GALDELOR.GlobalVInfo;
    using Jalnotec.Common;
    using Jalnotec.Client;
    using Jalnotec.UI;
    using Jalnotec.Stocks;
    using Jalnotec.Messages;
    using System.Timers;
    using System;
    using System.Security;
    #endregion
    public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl
    {
        #region 讀檔
        //UserControl Load
        private void UCMandateRensaren_Load(object sender, System.EventArgs e)
        {

            #region 讀檔+呼叫自定義函數

            // Both strike price boxes start with Tag 0. XMLOrderInfoFill raises the first box's
            // Tag to 1 only while it writes the saved strike price, then sets it back to 0.
            comboBoxStrikePrice1.Tag = 0;
            comboBoxStrikePrice2.Tag = 0;
            // This is a WinForms timer, so secTimer_Tick runs on the UI thread once per second
            // from the moment the control loads.
            this.secTimer = new System.Windows.Forms.Timer();
            this.secTimer.Interval = 1000;                     //設定Timer事件為每秒觸發1次
            this.secTimer.Tick += new EventHandler(this.secTimer_Tick);     //註冊Timer事件
            this.secTimer.Enabled = true;   //啟動Timer


            // Outside Asia the overseas options tab is removed. InitializeControls checks the same
            // IsAsia flag and loads the overseas options list only when it is true, so the tab and
            // its data stay in step.
            if (IsAsia == false)
            {
                tabOrder.Controls.Remove(tabPageGLOpt);
            }
            // The three order-entry check boxes, one each for world futures, Taiwan options and
            // Taiwan futures, are always shown. Their checked state comes from the saved defaults
            // in XMLOrderInfoFill.
            FCHK_Enter.Visible = true;
            OCHK_Enter.Visible = true;
            GLCHK_Enter.Visible = true;

            //*** 權限控管--最佳五檔為一張匯入預設值 ***
            if (ClientLogin.RealClientLogin.SpecFunctionRight(Jalnotec.Client.ClientLogin.SpecFunctionNo.OPTIONS_BEST_FIVE_INIT) == Jalnotec.Client.ClientLogin.SpecFuncRightLevel.NoRight)
            {
                // The box is hidden only at the NoRight level; any other right level shows it.
                checkBoxOptionMin.Visible = false;
            }
            else
            {
                checkBoxOptionMin.Visible = true;
            }
            checkBoxOptionMin.Checked = false;

            //*** 特殊需求控制權限 ******************
            if (ClientLogin.CurrentClientLogin.xmlCOMPANY == "F021009")
            {
                // This company code shows the box even when the right check above hid it, so this
                // block must stay after that one.
                checkBoxOptionMin.Visible = true;
            }

            // For the Gemini company the account class decides which tabs remain. D or P removes
            // all four order tabs and shows ShowOrder. G drops the two Taiwan tabs and selects
            // world futures. T drops the world futures and overseas options tabs and selects
            // Taiwan futures. Any other class keeps every tab.
            if (Jalnotec.Common.AppSets.Company == AppSets.Companys.Gemini)
            {
                if (mActClass == "D" || mActClass == "P")
                {
                    tabOrder.Controls.Remove(tabPageTaiwanFuture);
                    tabOrder.Controls.Remove(tabPageTaiwanOption);
                    tabOrder.Controls.Remove(tabPageWorldFuture);
                    tabOrder.Controls.Remove(tabPageGLOpt);
                    ShowOrder.Visible = true;//登入畫面看不到 要點預設下單後才看的到
                }
                else if (mActClass == "G")
                {
                    tabOrder.Controls.Remove(tabPageTaiwanFuture);
                    tabOrder.Controls.Remove(tabPageTaiwanOption);
                    tabOrder.SelectedTab = tabPageWorldFuture;
                }
                else if (mActClass == "T")
                {
                    tabOrder.Controls.Remove(tabPageWorldFuture);
                    tabOrder.Controls.Remove(tabPageGLOpt);
                    tabOrder.SelectedTab = tabPageTaiwanFuture;
                }
            }

            // InitializeControls must run first, because it loads the option product checker and
            // the product lists that XMLOrderInfoFill uses to look up names and strike prices.
            InitializeControls();
            XMLOrderInfoFill();
            //*** 權限控管--市價單--隱藏市價單相關控制項 ***
            if (ClientLogin.RealClientLogin.SpecFunctionRight(Jalnotec.Client.ClientLogin.SpecFunctionNo.MARKET_PRICE) != Jalnotec.Client.ClientLogin.SpecFuncRightLevel.NoRight)
            {
                // The button is shown only when the right is something other than NoRight. There
                // is no else branch, so with NoRight the button keeps whatever visibility it had
                // before this point.
                radioButton1.Visible = true;
            }


            if (ClientLogin.CurrentClientLogin.xmlCOMPANY == "F021009" || DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.FIX)
            {
                // This removes the third entry of the new-order list by position, so the list must
                // hold at least three items when this runs.
                comboNewOrder.Items.RemoveAt(2);  //FIX下單功能關閉
            }
        }
        #endregion

        #region 初始化
        //**** 初始化 ****
        private void InitializeControls()
        {
            #region 取得主機時間
            // The server time comes from a page under msendURL. gDT is set from it, and timer2 is
            // started whether or not the request succeeds.
            XmlDocument GetServerTime = new XmlDocument();
            GetServerTime.XmlResolver = null;
            try
            {
            GetServerTime.Load(msendURL + "/FutureGLWeb/GLAdmin/getServerTime.aspx");
            // Both nodes are found anywhere in the reply through the //Date and //Time XPath. If
            // either is missing, SelectSingleNode returns null and the InnerText access throws
            // into the catch.
            string TempDate = GetServerTime.SelectSingleNode("//Date").InnerText.Trim();
            string TempTime = GetServerTime.SelectSingleNode("//Time").InnerText.Trim();
            // The server reply must carry Date as "yyyy?MM?dd" and Time as "HH?mm?ss" with single
            // separators at fixed positions; a shorter or differently laid out string throws here,
            // and the catch below logs it. For example Date "2024/03/15" gives year 2024,
            // month 03, day 15.
            gDT = new DateTime(System.Convert.ToInt16(TempDate.Substring(0, 4)),
                                System.Convert.ToInt16(TempDate.Substring(5, 2)),
                                System.Convert.ToInt16(TempDate.Substring(8, 2)),
                                System.Convert.ToInt16(TempTime.Substring(0, 2)),
                                System.Convert.ToInt16(TempTime.Substring(3, 2)),
                                System.Convert.ToInt16(TempTime.Substring(6, 2)));
            timer2.Start();
            }
            catch (Exception exTime)
            {
                WriteLogFile("getServerTime: " + exTime.ToString());
                // Orders are then stamped from the local clock rather than a zero date.
                gDT = DateTime.Now;
                timer2.Start();
            }
            #endregion

            buttonWorldFutureOrder.Name = "sendOrderGL";

            // The month checker reads the futures file for every company: the product hot keys, the
            // month box and the saved defaults look months up through it.
            TimcomymChk.InitLoadXml(XmlFbmcob);
            #region 台期資料國選資料
            if (Jalnotec.Common.AppSets.Company == AppSets.Companys.Gemini)
            {
                // Only the Gemini path creates the COM API object and sets code page 950, the
                // Traditional Chinese Big5 page, for its text.
                Psc = new FSCAPIATLLib.KENCAPIClass();
                Psc.SetCodePage(950);
                string xslpath = Jalnotec.Common.AppSets.ExecuteDirectory + "\\Data\\fbmcobkind_AP.xsl";
                xslpath = xslpath.Replace(@"\", @"/");
                XslGLWeb.Load("file:///" + xslpath.ToString(), new XmlUrlResolver());
                XslGLOptWeb.Load("file:///" + xslpath.ToString(), new XmlUrlResolver());



                #region 台期-名稱年月 (國內期)
                comboBoxTaiwanFutureNameADD();
                #endregion

                #region 台選-名稱年月履約價 (國內選)
                // The option checker is loaded before comboBoxTWOPTNameADD and before
                // XMLOrderInfoFill, since both resolve option names and strike lists through it.
                OptcomymChk.InitLoadXml(XmlFbmrfo);

                comboBoxTWOPTNameADD();
                #endregion
                //台期單選按扭(買進)
                radioButtonBuy.Select();
                //台選單選按扭(買進)
                radioButtonBuyOpt.Select();
                //台選單選按扭(買進) Call
                OptCall.Select();
            }

            #endregion

            #region 國內外資料共用資訊
            // Every step from here to CheckCA shares one try. An exception in any step skips the
            // rest, including XMLLoadChk and CheckCA, and shows the full exception text in a
            // message box.
            try
            {
                if (Jalnotec.Common.AppSets.Company == AppSets.Companys.Gemini)
                {
                    // Only Gemini loads the world futures checker with the transform, but
                    // comboBoxFutureNameADD below runs for every company.
                    FuturecomymChk.InitLoadXml(XmlGLWeb, XmlGLWeb2, XslGLWeb);
                }
                comboBoxFutureNameADD();
                if (IsAsia == true)
                {
                    // The overseas options list is loaded only for Asia, matching the Load
                    // handler, which removes the overseas options tab in every other case.
                    GLOPTXMLChk.InitLoadXml(XmlGLOptWeb, XmlGLOptWeb2, XslGLOptWeb);         // (9.3.1修改FUNCTION)
                    comboBoxGLOPTNameADD();
                }

                //從登入的預帶投資人帳號
                if (Jalnotec.Common.AppSets.Company == AppSets.Companys.Gemini)
                {
                    comboBoxAccount.Text = mACTNO;
                    // The account box shows the logged-in account. Its list is rebuilt from every
                    // key of ClientLoginList, each trimmed, in the dictionary's enumeration order.
                    comboBoxAccount.Items.Clear();
                    System.Collections.IDictionaryEnumerator enumerator = ClientLogin.ClientLoginList.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        comboBoxAccount.Items.Add(enumerator.Key.ToString().Trim());
                    }
                }

                //使用者姓名
                labelUserName.Text = mUserName;
                //國外商品買進或賣出
                radioButtonBuyWorld.Select();
                radioButtonBuyWorld.Checked = true;
                //國外市價或限價
                radioPriceLMT.Select();
                //选项 13委托类型(1.当日有效 2.本周有效 3.取消前有效 4.至时效)  --DayTradeN 
                radioDayTradeN.Select();
                //下单方式
                radioButton4.Select();


                // The second price box, both trigger price boxes and their labels start hidden,
                // whatever the designer set.
                textBoxWorldFuturePrice2.Visible = false;
                label14.Visible = false;
                label13.Visible = false;
                textTriggerPrice.Visible = false;

                textTriggerPrice2.Visible = false;
                label17.Visible = false;

                // This flag is reached only after every step above has succeeded, because any
                // exception jumps straight to the catch.
                XMLLoadChk = 1;

                if (Jalnotec.Common.AppSets.Company == AppSets.Companys.Gemini)
                {
                    //* 權限管理, 檢查是否為憑證商品 ***
                    CheckCA();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString());
            }

            #endregion

            #endregion
        }

        #endregion

        #region 手動新增預設值Click
        /// <summary>
        /// Saves whatever the shared default fields hold right now. The Boolean result of
        /// XMLOrderInfoSave is ignored, so a failed save shows up only in the log.
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {
            XMLOrderInfoSave();
        }
        #endregion

        #region XMLOrderInfoFill 讀取預設下單記錄
        #region public void XMLOrderInfoFill()
        /// <summary>
        /// 讀取預設下單記錄
        /// </summary>
        public void XMLOrderInfoFill()
        {
            String f_Filename = "";
            // This relative path resolves against the process's current directory, not necessarily
            // the executable folder. XMLOrderInfoSave uses the same path.
            f_Filename = ".\\data\\DefaultTradeInfo.xml";
            try
            {
                // ReadWrite sharing lets this open succeed while other handles that allow sharing
                // have the file open.
                System.IO.FileStream FileStreamAP = new System.IO.FileStream(f_Filename, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                System.Xml.XmlTextReader XmlTextReaderAP = new System.Xml.XmlTextReader(FileStreamAP);
                // A DOCTYPE in the file makes ReadXml throw, and the general catch below logs it.
                XmlTextReaderAP.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                System.Data.DataSet dsAP = new System.Data.DataSet();
                dsAP.Clear();
                // The DataSet infers its tables from the file, and GetXml turns them back into
                // text that countXMLDOC parses. With the layout XMLOrderInfoSave writes, each
                // record is a DefaultTradeInfo child of the root, which is what SelectNodes looks
                // for.
                dsAP.ReadXml(XmlTextReaderAP);
                XmlTextReaderAP.Close();
                FileStreamAP.Close();
                //取得XML的DataSet
                countXMLDOC.RemoveAll();
                countXMLDOC.LoadXml(dsAP.GetXml());
                System.Xml.XmlNode xnode = countXMLDOC.DocumentElement;
                System.Xml.XmlNodeList NodeData = xnode.SelectNodes("DefaultTradeInfo");

                // Only the first record is read. With no record, every control keeps what
                // InitializeControls set. If a record lacks any expected child, a
                // NullReferenceException goes to the general catch after the earlier fields were
                // already assigned.
                if (NodeData.Count > 0)
                {
                    string DComtyp = NodeData.Item(0).SelectSingleNode("DComtyp").InnerText;
                    DComno = NodeData.Item(0).SelectSingleNode("DComno").InnerText;
                    DComym = NodeData.Item(0).SelectSingleNode("DComym").InnerText;
                    DStkprice = NodeData.Item(0).SelectSingleNode("DStkprice").InnerText;
                    string DCP = NodeData.Item(0).SelectSingleNode("DCP").InnerText;
                    DQTY = NodeData.Item(0).SelectSingleNode("DQTY").InnerText;
                    string DFunction = NodeData.Item(0).SelectSingleNode("DFunction").InnerText;
                    string[] DFunctioncheckboxval;
                    // DFunction holds two flags, for example "1,0". The first flag sets the tab's
                    // order-entry check box and the second sets its other check box. Fewer than
                    // two entries throws into the general catch, and any value other than "1"
                    // counts as unchecked.
                    DFunctioncheckboxval = DFunction.Split(',');
                    //刪除單預設值
                    ReportGrid.DelCHKValue = NodeData.Item(0).SelectSingleNode("DDEL").InnerText;

                    //國外期貨
                    if (DComtyp == "tabPageWorldFuture")
                    {
                        // DComtyp names the tab page. Each branch also sets tabOrderSelectedTab,
                        // the code XMLOrderInfoSave branches on: world futures "3", Taiwan options
                        // "2", Taiwan futures "1". Any other DComtyp selects no tab and leaves
                        // tabOrderSelectedTab unchanged.
                        tabOrder.SelectedTab = tabPageWorldFuture;
                        comboBoxWorldFutureName.Text = DComno;
                        comboBoxWorldFutureMonth.Text = DComym;
                        textBoxWorldFutureQuantity.Text = DQTY;
                        if (DFunctioncheckboxval[0] == "1")
                        {
                            GLCHK_Enter.Checked = true;
                        }
                        else
                        {
                            //成交
                            GLCHK_Enter.Checked = false;
                        }
                        if (DFunctioncheckboxval[1] == "1")
                        {
                            GLCHK.Checked = true;
                        }
                        else
                        {
                            //刪單
                            GLCHK.Checked = false;
                        }

                        // Focus ends on the price box, which the saved defaults never fill.
                        textBoxWorldFuturePrice.Select();
                        textBoxWorldFuturePrice.Focus();

                        tabOrderSelectedTab = "3";
                    }
                    //國內選擇權
                    else if (DComtyp == "tabPageTaiwanOption")
                    {
                        tabOrder.SelectedTab = tabPageTaiwanOption;
                        comboBoxStrikePrice1.Tag = 1;
                        comboBoxOptionName.Text = DComno;
                        comboBoxOptionMonth1.Text = DComym;
                        textBoxOptionQuantity.Text = DQTY;
                        comboBoxStrikePrice1.Text = DStkprice;
                        comboBoxStrikePrice1.Tag = 0;
                        // A DCP value other than C or P leaves the call/put choice as it was.
                        if (DCP == "C")
                        {
                            OptCall.Checked = true;
                        }
                        else if (DCP == "P")
                        {
                            OptPut.Checked = true;
                        }

                        //重新套用多單欄位預設值
                        //預設值-必填欄位成交
                        if (DFunctioncheckboxval[0] == "1")
                        {
                            OCHK_Enter.Checked = true;
                        }
                        else
                        {
                            OCHK_Enter.Checked = false;
                        }

                        //預設值-必填欄位刪單
                        if (DFunctioncheckboxval[1] == "1")
                        {
                            OCHK.Checked = true;
                        }
                        else
                        {
                            OCHK.Checked = false;
                        }

                        #region 台選
                        //XSLT台選
                        if (comboBoxOptionName.Text.Length > 3) { comboBoxOptionName.Text = comboBoxOptionName.Text.Substring(0, 3); }
                        // The name is cut to three characters before the lookup; for example a
                        // saved "ABCD" is looked up as "ABC".
                        string temp = "";
                        // ComNameString returns "code,text" for a known name, so a reply of "A,B"
                        // puts A back in the name box and B in label24. An empty reply skips the
                        // strike list rebuild and keeps the saved strike text.
                        temp = OptcomymChk.ComNameString(comboBoxOptionName.Text.ToUpper());
                        if (temp != "")
                        {
                            string[] comNameCodestringArray;
                            comNameCodestringArray = temp.Split(',');
                            comboBoxOptionName.Text = comNameCodestringArray[0];
                            label24.Text = comNameCodestringArray[1];
                            // If neither radio button is checked, an empty call/put code is passed
                            // on.
                            string CallandPut = "";
                            if (OptCall.Checked)
                            {
                                CallandPut = "C";
                            }
                            if (OptPut.Checked)
                            {
                                CallandPut = "P";
                            }
                            // The strike list is rebuilt from the comma-separated reply for this
                            // month, call/put code and product; for example "100,200" gives two
                            // items. The saved strike text was written before this rebuild.
                            string opturl = OptcomymChk.ComboXmlString(comboBoxOptionMonth1.Text, CallandPut.Trim(), comboBoxOptionName.Text.ToUpper());
                            string[] timMonthArray;
                            timMonthArray = opturl.Split(',');
                            comboBoxStrikePrice1.Items.Clear();
                            for (int input = 0; input < timMonthArray.Length; input++)
                            {
                                comboBoxStrikePrice1.Items.Add(timMonthArray[input].ToString());
                            }

                        }
                        #endregion


                        // Each box takes focus in turn, ending on the option price box, the one
                        // field the saved defaults leave for the user.
                        comboBoxOptionName.Select();
                        comboBoxOptionName.Focus();
                        comboBoxOptionMonth1.Select();
                        comboBoxOptionMonth1.Focus();
                        comboBoxStrikePrice1.Select();
                        comboBoxStrikePrice1.Focus();
                        textBoxOptionPrice.Select();
                        textBoxOptionPrice.Focus();

                        tabOrderSelectedTab = "2";
                    }
                    //國內期貨
                    else if (DComtyp == "tabPageTaiwanFuture")
                    {
                        tabOrder.SelectedTab = tabPageTaiwanFuture;

                        comboBoxTaiwanFutureName.Text = DComno;
                        // AddComym fills the month list for this product before the saved month is
                        // written, so the month text is set after its list exists. Filling it
                        // selects the first month, whose text change overwrites DComym, so the
                        // saved month is kept aside first.
                        string savedComym = DComym;
                        AddComym(DComno);
                        CheckTIMDT(DComno);
                        comboBoxTaiwanFutureMonth.Text = savedComym;
                        textBoxTaiwanFutureQuantity.Text = DQTY;
                        if (DFunctioncheckboxval[0] == "1")
                        {
                            FCHK_Enter.Checked = true;
                        }
                        else
                        {
                            FCHK_Enter.Checked = false;
                        }
                        if (DFunctioncheckboxval[1] == "1")
                        {
                            FCHK.Checked = true;
                        }
                        else
                        {
                            FCHK.Checked = false;
                        }


                        textBoxTaiwanFuturePrice.Select();
                        textBoxTaiwanFuturePrice.Focus();

                        tabOrderSelectedTab = "1";
                    }
                }
                //讀取範例設定
                WriteLogFile("存取預設下單記錄成功:" + f_Filename);
            }
            catch (System.IO.FileNotFoundException)
            {
                //DefaultTradeInfo.xml不存在
                WriteLogFile("預設下單記錄不存在:" + f_Filename);
            }
            catch (Exception ex)
            {
                //DefaultTradeInfo.xml其他錯誤
                WriteLogFile("預設下單記錄存取失敗:" + ex.ToString());
            }
        }
        #endregion
        #endregion

        #region XMLOrderInfoSave 儲存預設下單記錄

        #region	public bool XMLOrderInfoSave()
        /// <summary>
        /// 儲存預設下單記錄
        /// </summary>
        /// <returns></returns>
        public bool XMLOrderInfoSave()
        {
            // The same relative path as XMLOrderInfoFill is used, so a save followed by a fill
            // reads back what was written.
            string f_Filename = "";
            f_Filename = ".\\data\\DefaultTradeInfo.xml";
            try
            {
                // The shared fields are logged before the file is built, so the log keeps their
                // values even when writing fails.
                WriteLogFile("DComno = " + DComno);
                WriteLogFile("DComym = " + DComym);
                WriteLogFile("DQTY = " + DQTY);
                WriteLogFile("DStkprice = " + DStkprice);
                WriteLogFile("tabOrderSelectedTab = " + tabOrderSelectedTab);
                //儲存原來的DefaultTrade值
                string fileMsg = "<?xml version='1.0' ?><root><DefaultTradeInfo>";

                //國內期-名稱年月   1 
                if (tabOrderSelectedTab == "1")
                {
                    //商品類別
                    fileMsg = fileMsg + "<DComtyp>tabPageTaiwanFuture</DComtyp>";
                    //商品
                    fileMsg = fileMsg + "<DComno>" + DComno + "</DComno>";
                    //年月
                    fileMsg = fileMsg + "<DComym>" + DComym + "</DComym>";
                    //履約價
                    fileMsg = fileMsg + "<DStkprice>0</DStkprice>";
                    //Call Put
                    fileMsg = fileMsg + "<DCP>N</DCP>";
                    //數量
                    fileMsg = fileMsg + "<DQTY>" + DQTY + "</DQTY>";
                    //預設選項
                    if (FCHK_Enter.Checked && FCHK.Checked)
                    {
                        // The two flags are written in the order XMLOrderInfoFill splits them: the
                        // order-entry box first, then the other box. For example, checked and
                        // unchecked give "1,0". This branch writes strike 0 and call/put N, which
                        // the fill ignores for Taiwan futures.
                        fileMsg = fileMsg + "<DFunction>1,1</DFunction>";
                    }
                    else if (FCHK_Enter.Checked && FCHK.Checked == false)
                    {
                        fileMsg = fileMsg + "<DFunction>1,0</DFunction>";
                    }
                    else if (FCHK_Enter.Checked == false && FCHK.Checked)
                    {
                        fileMsg = fileMsg + "<DFunction>0,1</DFunction>";
                    }
                    else if (FCHK_Enter.Checked == false && FCHK.Checked == false)
                    {
                        fileMsg = fileMsg + "<DFunction>0,0</DFunction>";
                    }
                    else
                    {
                        fileMsg = fileMsg + "<DFunction>1,1</DFunction>";
                    }
                    //刪除單
                    fileMsg = fileMsg + "<DDEL>" + ReportGrid.DelCHKValue + "</DDEL>";
                }

                //國內選-名稱年月履約價   2 
                else if (tabOrderSelectedTab == "2")
                {
                    //商品類別
                    fileMsg = fileMsg + "<DComtyp>tabPageTaiwanOption</DComtyp>";
                    //商品
                    fileMsg = fileMsg + "<DComno>" + DComno + "</DComno>";
                    //年月
                    fileMsg = fileMsg + "<DComym>" + DComym + "</DComym>";
                    //履約價
                    fileMsg = fileMsg + "<DStkprice>" + DStkprice + "</DStkprice>";
                    //Call Put
                    if (this.OptCall.Checked)
                    {
                        // If neither radio button is checked, the else below also writes C.
                        fileMsg = fileMsg + "<DCP>C</DCP>";
                    }
                    else if (this.OptPut.Checked)
                    {
                        fileMsg = fileMsg + "<DCP>P</DCP>";
                    }
                    else
                        fileMsg = fileMsg + "<DCP>C</DCP>";
                    //數量
                    fileMsg = fileMsg + "<DQTY>" + DQTY + "</DQTY>";

                    //預設選項
                    if (OCHK_Enter.Checked && OCHK.Checked)
                    {
                        fileMsg = fileMsg + "<DFunction>1,1</DFunction>";
                    }
                    else if (OCHK_Enter.Checked && OCHK.Checked == false)
                    {
                        fileMsg = fileMsg + "<DFunction>1,0</DFunction>";
                    }
                    else if (OCHK_Enter.Checked == false && OCHK.Checked)
                    {
                        fileMsg = fileMsg + "<DFunction>0,1</DFunction>";
                    }
                    else if (OCHK_Enter.Checked == false && OCHK.Checked == false)
                    {
                        fileMsg = fileMsg + "<DFunction>0,0</DFunction>";
                    }
                    else
                    {
                        fileMsg = fileMsg + "<DFunction>1,1</DFunction>";
                    }
                    //刪除單
                    fileMsg = fileMsg + "<DDEL>" + ReportGrid.DelCHKValue + "</DDEL>";
                }

                //國外期貨   3 
                else if (tabOrderSelectedTab == "3")
                {
                    //商品類別
                    fileMsg = fileMsg + "<DComtyp>tabPageWorldFuture</DComtyp>";
                    //商品
                    fileMsg = fileMsg + "<DComno>" + DComno + "</DComno>";
                    //年月
                    fileMsg = fileMsg + "<DComym>" + DComym + "</DComym>";
                    //履約價
                    fileMsg = fileMsg + "<DStkprice>0</DStkprice>";
                    //Call Put
                    fileMsg = fileMsg + "<DCP>N</DCP>";
                    //數量
                    fileMsg = fileMsg + "<DQTY>" + DQTY + "</DQTY>";

                    // World futures encode GLCHK_Enter and GLCHK the same way. When
                    // tabOrderSelectedTab is not "1", "2" or "3", no branch runs and only the
                    // empty DefaultTradeInfo wrapper is written.
                    if (GLCHK_Enter.Checked && GLCHK.Checked)
                    {
                        fileMsg = fileMsg + "<DFunction>1,1</DFunction>";
                    }
                    else if (GLCHK_Enter.Checked && GLCHK.Checked == false)
                    {
                        fileMsg = fileMsg + "<DFunction>1,0</DFunction>";
                    }
                    else if (GLCHK_Enter.Checked == false && GLCHK.Checked)
                    {
                        fileMsg = fileMsg + "<DFunction>0,1</DFunction>";
                    }
                    else if (GLCHK_Enter.Checked == false && GLCHK.Checked == false)
                    {
                        fileMsg = fileMsg + "<DFunction>0,0</DFunction>";
                    }
                    else
                    {
                        fileMsg = fileMsg + "<DFunction>1,1</DFunction>";
                    }
                    //刪除單
                    fileMsg = fileMsg + "<DDEL>" + ReportGrid.DelCHKValue + "</DDEL>";
                }

                //關閉
                fileMsg = fileMsg + "</DefaultTradeInfo></root>";
                //儲存New
                System.IO.StreamWriter sw = new System.IO.StreamWriter(f_Filename, false, System.Text.Encoding.UTF8);
                // Passing false overwrites any existing file, and Encoding.UTF8 writes a byte
                // order mark ahead of the text.
                sw.Write(fileMsg);
                sw.Flush();
                sw.Close();
                WriteLogFile("已儲存預設下單記錄 " + f_Filename);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure deletes the file, including a previously saved one, so the next
                // XMLOrderInfoFill logs it as missing. If the delete itself throws, that exception
                // leaves this method.
                System.IO.File.Delete(f_Filename);
                WriteLogFile("Err!儲存預設下單記錄失敗，" + ex.Message);
                return false;
            }
        }

        #endregion
        #endregion
    }
}
