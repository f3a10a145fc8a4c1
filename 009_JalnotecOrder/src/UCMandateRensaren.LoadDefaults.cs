/*
 * Builds the order-entry control when it loads and restores or saves the user's default order. The
 * Load handler starts a one-second timer and removes tabs according to region, company and account
 * class. It then calls InitializeControls, which reads the server clock, loads the product lists,
 * fills the account list and sets up the headers of the two grids. Last it calls XMLOrderInfoFill,
 * which reads .\data\DefaultTradeInfo.xml and puts its product, month, strike price, quantity and
 * checkbox values back on the matching tab. XMLOrderInfoSave writes that file from the DComno,
 * DComym, DStkprice and DQTY fields and from the tab code "1", "2" or "3" in tabOrderSelectedTab,
 * which Fill also sets, so a saved file loads back onto the same tab.
 */
using System;

namespace Jalnotec.Order
{
    public partial class UCMandateRensaren : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The order of steps matters: tabs are removed and radio states are set first, then
        /// InitializeControls loads the product checkers, and only then does XMLOrderInfoFill run,
        /// because its option branch looks names and strike prices up through OptcomymChk.
        /// </summary>
        private void UCMandateRensaren_Load(object sender, System.EventArgs e)
        {
            // Both strike price combos start with a Tag of 0. XMLOrderInfoFill raises
            // comboBoxStrikePrice1.Tag to 1 only while it writes the saved strike price, then sets
            // it back to 0.
            this.comboBoxStrikePrice1.Tag = 0;
            this.comboBoxStrikePrice2.Tag = 0;

            // The timer is created here rather than in the designer, and it runs secTimer_Tick
            // every 1000 ms from now until the control is gone.
            this.secTimer = new System.Windows.Forms.Timer();
            this.secTimer.Interval = 1000;
            this.secTimer.Tick += new System.EventHandler(this.secTimer_Tick);
            this.secTimer.Enabled = true;

            // The global options tab and GLOPTXMLChk go together: InitializeControls loads that
            // checker only when IsAsia is true, and this line removes the tab in every other case.
            if (!IsAsia)
            {
                this.tabOrder.Controls.Remove(this.tabPageGLOpt);
            }

            this.FCHK_Enter.Visible = true;
            this.OCHK_Enter.Visible = true;
            this.GLCHK_Enter.Visible = true;

            // The minimum-order checkbox shows unless the login's right level for OptionMinOrder
            // is None. The company-code check below can only turn it on, so for that one code it
            // is visible whatever the right level.
            if (Jalnotec.Client.ClientLogin.RealClientLogin.SpecFunctionRight(Jalnotec.Client.ClientLogin.SpecFunctionNo.OptionMinOrder) == Jalnotec.Client.ClientLogin.SpecFuncRightLevel.None)
            {
                this.checkBoxOptionMin.Visible = false;
            }
            else
            {
                this.checkBoxOptionMin.Visible = true;
            }

            if (Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlCOMPANY == "F021009")
            {
                this.checkBoxOptionMin.Visible = true;
            }

            // Under TSS the account class decides which tabs stay. D and P remove all four order
            // tabs and show ShowOrder. G keeps only world futures and global options. T keeps only
            // the two Taiwan tabs. Any other class keeps every tab left by the IsAsia check.
            if (Jalnotec.Common.AppSets.Company == Jalnotec.Common.AppSets.Companys.TSS)
            {
                if (this.mActClass == "D" || this.mActClass == "P")
                {
                    this.tabOrder.Controls.Remove(this.tabPageTaiwanFuture);
                    this.tabOrder.Controls.Remove(this.tabPageTaiwanOption);
                    this.tabOrder.Controls.Remove(this.tabPageWorldFuture);
                    this.tabOrder.Controls.Remove(this.tabPageGLOpt);
                    this.ShowOrder.Visible = true;

                    // The radio buttons come in pairs (1,2), (4,5) and (6,7), each with its own
                    // button (9, 10, 11). D and P disable and uncheck both buttons of every pair,
                    // so no choice is left selected.
                    this.radioButton1.Enabled = false;
                    this.radioButton2.Enabled = false;
                    this.radioButton1.Checked = false;
                    this.radioButton2.Checked = false;
                    this.button9.Enabled = false;

                    this.radioButton4.Enabled = false;
                    this.radioButton5.Enabled = false;
                    this.radioButton4.Checked = false;
                    this.radioButton5.Checked = false;
                    this.button10.Enabled = false;

                    this.radioButton6.Enabled = false;
                    this.radioButton7.Enabled = false;
                    this.radioButton6.Checked = false;
                    this.radioButton7.Checked = false;
                    this.button11.Enabled = false;
                }
                else if (this.mActClass == "G")
                {
                    this.tabOrder.Controls.Remove(this.tabPageTaiwanFuture);
                    this.tabOrder.Controls.Remove(this.tabPageTaiwanOption);

                    // For G every pair is forced onto its second button, and T below forces the
                    // first, so the choice always points at the tab group that remains.
                    this.radioButton1.Enabled = false;
                    this.radioButton1.Checked = false;
                    this.radioButton2.Enabled = true;
                    this.radioButton2.Checked = true;

                    this.radioButton4.Enabled = false;
                    this.radioButton4.Checked = false;
                    this.radioButton5.Enabled = true;
                    this.radioButton5.Checked = true;

                    this.radioButton6.Enabled = false;
                    this.radioButton6.Checked = false;
                    this.radioButton7.Enabled = true;
                    this.radioButton7.Checked = true;

                    this.tabOrder.SelectedTab = this.tabPageWorldFuture;
                }
                else if (this.mActClass == "T")
                {
                    this.tabOrder.Controls.Remove(this.tabPageWorldFuture);
                    this.tabOrder.Controls.Remove(this.tabPageGLOpt);

                    this.radioButton1.Enabled = true;
                    this.radioButton1.Checked = true;
                    this.radioButton2.Enabled = false;
                    this.radioButton2.Checked = false;

                    this.radioButton4.Enabled = true;
                    this.radioButton4.Checked = true;
                    this.radioButton5.Enabled = false;
                    this.radioButton5.Checked = false;

                    this.radioButton6.Enabled = true;
                    this.radioButton6.Checked = true;
                    this.radioButton7.Enabled = false;
                    this.radioButton7.Checked = false;

                    this.tabOrder.SelectedTab = this.tabPageTaiwanFuture;
                }
            }

            // InitializeControls has to finish before XMLOrderInfoFill, because Fill uses the
            // option checker and the month lists that it loads.
            InitializeControls();
            XMLOrderInfoFill();
        }

        /// <summary>
        /// Runs in four stages: server time, product lists, default controls, grid headers. The
        /// first two stages each sit in their own try block, so a failure in one still lets the
        /// grids be built. A failed time read is only logged, while a failure in the product stage
        /// is shown in a message box.
        /// </summary>
        private void InitializeControls()
        {

            System.Xml.XmlDocument tmpxml = new System.Xml.XmlDocument();
            System.Xml.XmlReaderSettings tmpSettings = new System.Xml.XmlReaderSettings();
            // DTDs in the server's reply are ignored, not processed.
            tmpSettings.DtdProcessing = System.Xml.DtdProcessing.Ignore;
            // The server clock is read before anything else, in its own try block, so a failed
            // request or reply is logged and the rest of the initialisation still runs.
            try
            {
            // The request URL is msendURL with a fixed page path appended. XmlReader.Create
            // fetches and parses that reply, and the using block closes the reader once the
            // document is loaded.
            using (System.Xml.XmlReader tmpReader = System.Xml.XmlReader.Create(this.msendURL + @"/FutureGLWeb/GLAdmin/getServerTime.aspx", tmpSettings))
            {
                tmpxml.Load(tmpReader);
            }
            // SelectSingleNode returns null when the Date or Time element is missing. InnerText
            // then throws, and the catch below handles it the same way as a failed request.
            string gDT_Date = tmpxml.SelectSingleNode("//Date").InnerText.Trim();
            string gDT_Time = tmpxml.SelectSingleNode("//Time").InnerText.Trim();

            // Fixed character positions are assumed: Date as yyyy?MM?dd (year at 0–3, month at
            // 5–6, day at 8–9) and Time as HH?mm?ss (0–1, 3–4, 6–7). A shorter string throws here,
            // and the catch below logs it.
            gDT = new DateTime(Convert.ToInt16(gDT_Date.Substring(0, 4)),
                                     Convert.ToInt16(gDT_Date.Substring(5, 2)),
                                     Convert.ToInt16(gDT_Date.Substring(8, 2)),
                                     Convert.ToInt16(gDT_Time.Substring(0, 2)),
                                     Convert.ToInt16(gDT_Time.Substring(3, 2)),
                                     Convert.ToInt16(gDT_Time.Substring(6, 2))
                                     );


            // timer2 is started on both the success path and the failure path, so it runs whether
            // gDT came from the server or from the local clock.
            this.timer2.Start();
            }
            catch (Exception exTime)
            {
                WriteLogFile("getServerTime: " + exTime.ToString());
                // Orders are then stamped from the local clock rather than a zero date.
                gDT = DateTime.Now;
                timer2.Start();
            }




            this.buttonWorldFutureOrder.Name = "sendOrderGL";






            // The month checker reads the futures file for every company: the product hot keys, the
            // month box, a quote's order click and the saved defaults look months up through it.
            TimcomymChk.InitLoadXml(XmlFbmcob);
            // Only TSS creates the Psc object, loads the XSL files and fills the Taiwan futures
            // and options lists. Psc uses code page 950, the Windows Traditional Chinese code
            // page.
            if (Jalnotec.Common.AppSets.Company == Jalnotec.Common.AppSets.Companys.TSS)
            {
                Psc = new FSCAPIATLLib.KENCAPIClass();
                Psc.SetCodePage(950);

                string slocalFN = Jalnotec.Common.AppSets.ExecuteDirectory + @"\Data\" + "fbmcobkind_AP" + ".xsl";
                slocalFN = slocalFN.Replace(@"\", @"/");
                this.XslGLWeb.Load(@"file:///" + slocalFN.ToString(), new System.Xml.XmlUrlResolver());

                this.XslGLOptWeb.Load(@"file:///" + slocalFN.ToString(), new System.Xml.XmlUrlResolver());


                comboBoxTaiwanFutureNameADD();

                // The option checker is loaded just before the option name list is filled. In the
                // TSS case XMLOrderInfoFill later looks option names and strike prices up through
                // it.
                OptcomymChk.InitLoadXml(XmlFbmrfo);
                comboBoxTWOPTNameADD();

                radioButtonBuy.Select();
                radioButtonBuyOpt.Select();
                OptCall.Select();
            }
            
            try
            {
                // XslGLWeb is loaded only in the TSS block above, and this call uses the same
                // condition, so the stylesheet is always loaded before it is passed in.
                if (Jalnotec.Common.AppSets.Company == Jalnotec.Common.AppSets.Companys.TSS)//只有國內要用
                {
                    FuturecomymChk.InitLoadXml(XmlGLWeb, XmlGLWeb2, XslGLWeb);
                }
                // The world-future name list is filled for every company, whichever checkers were
                // loaded.
                comboBoxFutureNameADD();



                if (IsAsia == true)//只有亞洲期貨要用
                {
                    GLOPTXMLChk.InitLoadXml(XmlGLOptWeb, XmlGLOptWeb2, XslGLOptWeb);
                    comboBoxGLOPTNameADD();
                }





                // The account box shows the current account number, and its list holds every key
                // of ClientLoginList, trimmed, in the dictionary's enumeration order.
                if (Jalnotec.Common.AppSets.Company == Jalnotec.Common.AppSets.Companys.TSS)
                {
                    //帳戶
                    comboBoxAccount.Text = this.mACTNO;
                    comboBoxAccount.Items.Clear();

                    System.Collections.IDictionaryEnumerator ide = Jalnotec.Client.ClientLogin.ClientLoginList.GetEnumerator();
                    while (ide.MoveNext())
                    {
                        this.comboBoxAccount.Items.Add(ide.Key.ToString().Trim());
                    }
                }



                labelUserName.Text = this.mUserName;




                // World-future defaults are buy, limit price and day trade N. The second price
                // box, both trigger price boxes and their three labels are hidden, so only the
                // single-price fields show.
                radioButtonBuyWorld.Select();
                radioButtonBuyWorld.Checked = true;

                radioPriceLMT.Select();
                radioDayTradeN.Select();
                this.textBoxWorldFuturePrice2.Visible = false;
                this.label14.Visible = false;
                this.label13.Visible = false;
                this.textTriggerPrice.Visible = false;
                this.textTriggerPrice2.Visible = false;
                this.label17.Visible = false;

                // XMLLoadChk is set to 1 only after every step above has succeeded. If one throws,
                // the catch shows the exception and the flag is not set here.
                XMLLoadChk = 1;
                if (Jalnotec.Common.AppSets.Company == Jalnotec.Common.AppSets.Companys.TSS)
                {

                    CheckCA();

                }

            }
            catch (System.Exception be)
            {
                // Unlike the time read, failures here are shown to the user in a message box and
                // not logged. Grid setup below still runs, because it sits outside this try block.
                System.Windows.Forms.MessageBox.Show(be.ToString());
            }
            #region//預設下單初始化
            // Redim(1, 12) leaves one header row and twelve columns. Column 0 gets an empty header
            // with no behavior. Columns 1 to 11 share one clickSortBehavior, which sorts on click
            // and lets the user resize width. Only the first three widths are set.
            this.grid1.InvalidateCells();
            this.grid1.Redim(1, 12);
            this.grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.modelColHeader.TextAlignment = SourceLibrary.Drawing.ContentAlignment.TopCenter;
            this.modelColHeader.BackColor = Jalnotec.UI.Colors.ReplyNewCaptionBackColor;
            this.modelColHeader.ForeColor = Jalnotec.UI.Colors.ReplyNewCaptionForeColor;
            this.modelColHeader.HeaderLightColor = System.Drawing.Color.White;
            this.modelColHeader.HeaderShadowColor = Jalnotec.UI.Colors.ReplyNewCaptionBackColor;
            SourceGrid2.BehaviorModels.ColumnHeader clickSortBehavior = new SourceGrid2.BehaviorModels.ColumnHeader(true, null, null, SourceGrid2.BehaviorModels.Resize.ResizeWidth, SourceGrid2.BehaviorModels.Button.Default);

            // grid1[row, column] is used here, so each assignment fills one header cell in row 0.
            this.grid1[0, 0] = new SourceGrid2.Cells.Real.ColumnHeader("", modelColHeader, null);
            this.grid1[0, 1] = new SourceGrid2.Cells.Real.ColumnHeader("單號", modelColHeader, clickSortBehavior);
            this.grid1[0, 2] = new SourceGrid2.Cells.Real.ColumnHeader("日期", modelColHeader, clickSortBehavior);
            this.grid1[0, 3] = new SourceGrid2.Cells.Real.ColumnHeader("B/S", modelColHeader, clickSortBehavior);
            this.grid1[0, 4] = new SourceGrid2.Cells.Real.ColumnHeader("口數", modelColHeader, clickSortBehavior);
            this.grid1[0, 5] = new SourceGrid2.Cells.Real.ColumnHeader("商品", modelColHeader, clickSortBehavior);
            this.grid1[0, 6] = new SourceGrid2.Cells.Real.ColumnHeader("年月", modelColHeader, clickSortBehavior);
            this.grid1[0, 7] = new SourceGrid2.Cells.Real.ColumnHeader("履約價", modelColHeader, clickSortBehavior);
            this.grid1[0, 8] = new SourceGrid2.Cells.Real.ColumnHeader("C/P", modelColHeader, clickSortBehavior);
            this.grid1[0, 9] = new SourceGrid2.Cells.Real.ColumnHeader("成價", modelColHeader, clickSortBehavior);
            this.grid1[0, 10] = new SourceGrid2.Cells.Real.ColumnHeader("計算單價", modelColHeader, clickSortBehavior);
            this.grid1[0, 11] = new SourceGrid2.Cells.Real.ColumnHeader("損益", modelColHeader, clickSortBehavior);

            this.grid1.Rows[0].Height = 23;

            this.grid1.Columns[0].Width = 45;
            this.grid1.Columns[1].Width = 55;
            this.grid1.Columns[2].Width = 60;

            #endregion 預設下單初始化

            #region//預設下單初始化2
            // grid2 reuses modelColHeader and clickSortBehavior from grid1, so both grids share
            // one header style. They differ only in the text of column 9.
            this.grid2.InvalidateCells();
            this.grid2.Redim(1, 12);
            this.grid2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.modelColHeader.TextAlignment = SourceLibrary.Drawing.ContentAlignment.TopCenter;
            this.modelColHeader.BackColor = Jalnotec.UI.Colors.ReplyNewCaptionBackColor;
            this.modelColHeader.ForeColor = Jalnotec.UI.Colors.ReplyNewCaptionForeColor;
            this.modelColHeader.HeaderLightColor = System.Drawing.Color.White;

            this.modelColHeader.HeaderShadowColor = Jalnotec.UI.Colors.ReplyNewCaptionBackColor;


            this.grid2[0, 0] = new SourceGrid2.Cells.Real.ColumnHeader("", modelColHeader, null);
            this.grid2[0, 1] = new SourceGrid2.Cells.Real.ColumnHeader("單號", modelColHeader, clickSortBehavior);
            this.grid2[0, 2] = new SourceGrid2.Cells.Real.ColumnHeader("日期", modelColHeader, clickSortBehavior);
            this.grid2[0, 3] = new SourceGrid2.Cells.Real.ColumnHeader("B/S", modelColHeader, clickSortBehavior);
            this.grid2[0, 4] = new SourceGrid2.Cells.Real.ColumnHeader("口數", modelColHeader, clickSortBehavior);
            this.grid2[0, 5] = new SourceGrid2.Cells.Real.ColumnHeader("商品", modelColHeader, clickSortBehavior);
            this.grid2[0, 6] = new SourceGrid2.Cells.Real.ColumnHeader("年月", modelColHeader, clickSortBehavior);
            this.grid2[0, 7] = new SourceGrid2.Cells.Real.ColumnHeader("履約價", modelColHeader, clickSortBehavior);
            this.grid2[0, 8] = new SourceGrid2.Cells.Real.ColumnHeader("C/P", modelColHeader, clickSortBehavior);
            this.grid2[0, 9] = new SourceGrid2.Cells.Real.ColumnHeader("均價", modelColHeader, clickSortBehavior);
            this.grid2[0, 10] = new SourceGrid2.Cells.Real.ColumnHeader("計算單價", modelColHeader, clickSortBehavior);
            this.grid2[0, 11] = new SourceGrid2.Cells.Real.ColumnHeader("損益", modelColHeader, clickSortBehavior);


            this.grid2.Rows[0].Height = 23;
            this.grid2.Columns[0].Width = 45;
            this.grid2.Columns[1].Width = 55;
            this.grid2.Columns[2].Width = 60;

            #endregion 預設下單初始化
        }

        /// <summary>
        /// The boolean result is not used here. On failure XMLOrderInfoSave has already deleted the
        /// file and logged the error.
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {
            this.XMLOrderInfoSave();
        }

        /// <summary>
        /// Reads the saved default order and applies it to one of three tabs. If the file is
        /// missing or anything fails, the Taiwan future tab is opened through fsButton1_Click and
        /// the cause is logged. Because the file opens with ReadWrite sharing, it can be read while
        /// another handle has it open.
        /// </summary>
        public void XMLOrderInfoFill()
        {
            string xmlpath = @"";
            xmlpath = @".\data\DefaultTradeInfo.xml";
            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(xmlpath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(fs);
                reader.DtdProcessing = System.Xml.DtdProcessing.Ignore;
                System.Data.DataSet ds = new System.Data.DataSet();
                ds.Clear();
                // The file goes through a DataSet first and is then reloaded into countXMLDOC from
                // ds.GetXml(). XMLOrderInfoSave writes a root element holding one DefaultTradeInfo
                // element, so the select below finds that element under the document element.
                ds.ReadXml(reader);
                reader.Close();
                fs.Close();
                // RemoveAll empties countXMLDOC, so nothing from an earlier load is left when it
                // is reloaded.
                countXMLDOC.RemoveAll();
                countXMLDOC.LoadXml(ds.GetXml());
                System.Xml.XmlNode root = this.countXMLDOC.DocumentElement;
                System.Xml.XmlNodeList nl = root.SelectNodes("DefaultTradeInfo");
                // Only the first DefaultTradeInfo node is read. An empty list leaves every control
                // as it was, and the success message below is still logged.
                if (nl.Count > 0)
                {
                    // Each child must exist: a missing node makes SelectSingleNode return null and
                    // InnerText throw, which ends in the general catch. DFunction holds two flags,
                    // for example "1,0": DFArr[0] drives the Enter checkbox and DFArr[1] the plain
                    // checkbox. A value without a comma makes DFArr[1] throw.
                    string DComtyp = nl.Item(0).SelectSingleNode("DComtyp").InnerText;//分頁
                    this.DComno = nl.Item(0).SelectSingleNode("DComno").InnerText;//商品
                    this.DComym = nl.Item(0).SelectSingleNode("DComym").InnerText;//年月
                    this.DStkprice = nl.Item(0).SelectSingleNode("DStkprice").InnerText;//履約價
                    string DCP = nl.Item(0).SelectSingleNode("DCP").InnerText;//C/P
                    this.DQTY = nl.Item(0).SelectSingleNode("DQTY").InnerText;//口數
                    string DFunction = nl.Item(0).SelectSingleNode("DFunction").InnerText;//價格
                    string[] DFArr = DFunction.Split(',');

                    // DDEL is copied before the page is chosen, so ReportGrid.DelCHKValue is
                    // restored even for an unknown DComtyp, and XMLOrderInfoSave writes it back
                    // unchanged.
                    ReportGrid.DelCHKValue = nl.Item(0).SelectSingleNode("DDEL").InnerText;

                    // These three page names are the ones XMLOrderInfoSave writes. Each branch
                    // also sets the matching tabOrderSelectedTab code, so a later save writes the
                    // same page name again. Any other name restores only the fields read above.
                    if (DComtyp == "tabPageWorldFuture")
                    {
                        // The handler is called directly with null sender and arguments. If it
                        // throws, the general catch opens the Taiwan future tab instead.
                        fsButton11_Click(null, null);

                        this.tabOrder.SelectedTab = this.tabPageWorldFuture;
                        this.comboBoxWorldFutureName.Text = this.DComno;

                        this.comboBoxWorldFutureMonth.Text = this.DComym;





                        this.textBoxWorldFutureQuantity.Text = this.DQTY;



                        if (DFArr[0] == "1")
                        {
                            this.GLCHK_Enter.Checked = true;
                        }
                        else
                        {
                            this.GLCHK_Enter.Checked = false;
                        }

                        if (DFArr[1] == "1")
                        {
                            this.GLCHK.Checked = true;
                        }
                        else
                        {
                            this.GLCHK.Checked = false;
                        }

                        // Focus goes to the price box last, so that is where the user starts
                        // typing.
                        this.textBoxWorldFuturePrice.Select();
                        this.textBoxWorldFuturePrice.Focus();

                        this.tabOrderSelectedTab = "3";

                    }
                    else if (DComtyp == "tabPageTaiwanOption")
                    {
                        fsButton6_Click(null, null);

                        this.tabOrder.SelectedTab = this.tabPageTaiwanOption;

                        // While Tag is 1, the saved strike price is written into the combo. Tag
                        // goes back to 0 right after, before the strike list is rebuilt below.
                        this.comboBoxStrikePrice1.Tag = 1;


                        this.comboBoxOptionName.Text = this.DComno;
                        this.comboBoxOptionMonth1.Text = this.DComym;



                        this.textBoxOptionQuantity.Text = this.DQTY;

                        this.comboBoxStrikePrice1.Text = this.DStkprice;

                        this.comboBoxStrikePrice1.Tag = 0;



                        // A DCP other than C or P, such as the N written for futures, leaves the
                        // Call and Put buttons as they were.
                        if (DCP == "C")
                        {
                            this.OptCall.Checked = true;
                        }
                        else if (DCP == "P")
                        {
                            this.OptPut.Checked = true;
                        }


                        if (DFArr[0] == "1")
                        {
                            this.OCHK_Enter.Checked = true;
                        }
                        else
                        {
                            this.OCHK_Enter.Checked = false;
                        }

                        if (DFArr[1] == "1")
                        {
                            this.OCHK.Checked = true;
                        }
                        else
                        {
                            this.OCHK.Checked = false;
                        }

                        // Only the first three characters of the name are looked up: a saved
                        // "ABCDE" becomes "ABC". ComNameString returns an empty string when
                        // nothing matches. In that case the strike list and label24 are not
                        // touched.
                        if (this.comboBoxOptionName.Text.Length > 3)
                        {
                            this.comboBoxOptionName.Text = this.comboBoxOptionName.Text.Substring(0, 3);
                        }
                        string cParCname = "";
                        cParCname = this.OptcomymChk.ComNameString(this.comboBoxOptionName.Text.ToUpper());
                        if (cParCname != "")
                        {
                            // The lookup result is split on commas: the first part replaces the
                            // name text and the second goes to label24. A result with no comma
                            // makes ArComname[1] throw into the general catch.
                            string[] ArComname = cParCname.Split(',');
                            this.comboBoxOptionName.Text = ArComname[0];
                            this.label24.Text = ArComname[1];
                            // Put is tested last, so it wins if both are somehow checked. If
                            // neither is checked, an empty type is passed to ComboXmlString.
                            string pc_ins = "";
                            if (this.OptCall.Checked)
                            {
                                pc_ins = "C";
                            }
                            if (this.OptPut.Checked)
                            {
                                pc_ins = "P";
                            }
                            // The strike list is rebuilt from the comma-separated prices for this
                            // month, type and name. Every entry, even an empty one, becomes an
                            // item.
                            string cpar = this.OptcomymChk.ComboXmlString(this.comboBoxOptionMonth1.Text, pc_ins.Trim(), this.comboBoxOptionName.Text.ToUpper());
                            string[] ArPar = cpar.Split(',');

                            this.comboBoxStrikePrice1.Items.Clear();
                            for (int iaa = 0; iaa < ArPar.Length; iaa += 1)
                            {
                                this.comboBoxStrikePrice1.Items.Add(ArPar[iaa].ToString());
                            }
                        }






                        // Each Select and Focus pair moves focus in turn through name, month and
                        // strike price, and the pair on the price box comes last. Focus therefore
                        // ends on the price box after passing through the other three.
                        this.comboBoxOptionName.Select();
                        this.comboBoxOptionName.Focus();

                        this.comboBoxOptionMonth1.Select();
                        this.comboBoxOptionMonth1.Focus();


                        this.comboBoxStrikePrice1.Select();
                        this.comboBoxStrikePrice1.Focus();



                        this.textBoxOptionPrice.Select();
                        this.textBoxOptionPrice.Focus();

                        this.tabOrderSelectedTab = "2";
                    }
                    else if (DComtyp == "tabPageTaiwanFuture")
                    {
                        // The same handler opens the Taiwan future tab in both catch blocks, so
                        // this tab is also what the user gets when no usable file exists.
                        fsButton1_Click(null, null);

                        this.tabOrder.SelectedTab = this.tabPageTaiwanFuture;
                        this.comboBoxTaiwanFutureName.Text = this.DComno;

                        // The month list has to be filled for the product before the saved month
                        // text is applied. Filling it selects the first month, whose text change
                        // overwrites DComym, so the saved month is kept aside first.
                        string savedComym = this.DComym;
                        this.AddComym(this.DComno);
                        this.AddComym(this.DComno);
                        this.comboBoxTaiwanFutureMonth.Text = savedComym;

                        this.textBoxTaiwanFutureQuantity.Text = this.DQTY;

                        if (DFArr[0] == "1")
                        {
                            this.FCHK_Enter.Checked = true;
                        }
                        else
                        {
                            this.FCHK_Enter.Checked = false;
                        }

                        if (DFArr[1] == "1")
                        {
                            this.FCHK.Checked = true;
                        }
                        else
                        {
                            this.FCHK.Checked = false;
                        }

                        this.textBoxTaiwanFuturePrice.Select();
                        this.textBoxTaiwanFuturePrice.Focus();

                        this.tabOrderSelectedTab = "1";
                    }

                }

                // Success is logged whenever nothing throws, including the cases where no node or
                // no known page name was found.
                WriteLogFile("存取預設下單記錄成功:" + xmlpath);
                return;
            }
            catch (System.IO.FileNotFoundException)
            {
                this.fsButton1_Click(null, null);
                WriteLogFile("預設下單記錄不存在:" + xmlpath);
            }
            catch (System.Exception exp)
            {
                this.fsButton1_Click(null, null);
                WriteLogFile("預設下單記錄存取失敗:" + exp.ToString());
            }
            return;


        }

        /// <summary>
        /// Builds the XML text by string concatenation from the D fields and the tab code, writes
        /// it as UTF-8 and replaces the file, then returns true. The relative path is resolved
        /// against the process's current directory. If the tab code is not "1", "2" or "3", an
        /// empty DefaultTradeInfo element is written, and the next XMLOrderInfoFill then fails on
        /// the missing DComtyp and falls back to the Taiwan future tab.
        /// </summary>
        public bool XMLOrderInfoSave()
        {
            string xmlpath = @"";
            xmlpath = @".\data\DefaultTradeInfo.xml";
            try
            {
                // The values about to be saved are logged first, so the log still shows them if
                // the write then fails.
                WriteLogFile("DComno = " + this.DComno);//商品
                WriteLogFile("DComym = " + this.DComym);//年月
                WriteLogFile("DQTY = " + this.DQTY);//口數                    
                WriteLogFile("DStkprice = " + this.DStkprice);
                WriteLogFile("tabOrderSelectedTab = " + this.tabOrderSelectedTab);

                string xmlstr = "<?xml version='1.0' ?><root><DefaultTradeInfo>";


                if (this.tabOrderSelectedTab == "1")
                {
                    xmlstr += "<DComtyp>tabPageTaiwanFuture</DComtyp>";

                    xmlstr += "<DComno>" + this.DComno + "</DComno>";
                    xmlstr += "<DComym>" + this.DComym + "</DComym>";

                    // Futures save a strike price of 0 and a C/P of N. XMLOrderInfoFill's futures
                    // branches never read either value.
                    xmlstr += "<DStkprice>0</DStkprice>";
                    xmlstr += "<DCP>N</DCP>";

                    xmlstr += "<DQTY>" + this.DQTY + "</DQTY>";

                    // The Enter checkbox is written first and the plain checkbox second, matching
                    // DFArr[0] and DFArr[1] in XMLOrderInfoFill. For example, Enter on and FCHK
                    // off gives "1,0".
                    if (this.FCHK_Enter.Checked == true && this.FCHK.Checked == true)
                    {
                        xmlstr += "<DFunction>1,1</DFunction>";
                    }
                    else if (this.FCHK_Enter.Checked == true && this.FCHK.Checked == false)
                    {
                        xmlstr += "<DFunction>1,0</DFunction>";
                    }
                    else if (this.FCHK_Enter.Checked == false && this.FCHK.Checked == true)
                    {
                        xmlstr += "<DFunction>0,1</DFunction>";
                    }
                    else if (this.FCHK_Enter.Checked == false && this.FCHK.Checked == false)
                    {
                        xmlstr += "<DFunction>0,0</DFunction>";
                    }
                    else
                    {
                        xmlstr += "<DFunction>1,1</DFunction>";
                    }

                    xmlstr += "<DDEL>" + ReportGrid.DelCHKValue + "</DDEL>";


                }
                else if (this.tabOrderSelectedTab == "2")
                {
                    xmlstr += "<DComtyp>tabPageTaiwanOption</DComtyp>";

                    xmlstr += "<DComno>" + this.DComno + "</DComno>";
                    xmlstr += "<DComym>" + this.DComym + "</DComym>";

                    xmlstr += "<DStkprice>" + this.DStkprice + "</DStkprice>";
                    // When neither Call nor Put is checked, C is saved, so the next load checks
                    // Call.
                    if (this.OptCall.Checked == true)
                    {
                        xmlstr += "<DCP>C</DCP>";
                    }
                    else if (this.OptPut.Checked == true)
                    {
                        xmlstr += "<DCP>P</DCP>";
                    }
                    else
                    {
                        xmlstr += "<DCP>C</DCP>";
                    }
                    xmlstr += "<DQTY>" + this.DQTY + "</DQTY>";

                    if (this.OCHK_Enter.Checked == true && this.OCHK.Checked == true)
                    {
                        xmlstr += "<DFunction>1,1</DFunction>";
                    }
                    else if (this.OCHK_Enter.Checked == true && this.OCHK.Checked == false)
                    {
                        xmlstr += "<DFunction>1,0</DFunction>";
                    }
                    else if (this.OCHK_Enter.Checked == false && this.OCHK.Checked == true)
                    {
                        xmlstr += "<DFunction>0,1</DFunction>";
                    }
                    else if (this.OCHK_Enter.Checked == false && this.OCHK.Checked == false)
                    {
                        xmlstr += "<DFunction>0,0</DFunction>";
                    }
                    else
                    {
                        xmlstr += "<DFunction>1,1</DFunction>";
                    }

                    xmlstr += "<DDEL>" + ReportGrid.DelCHKValue + "</DDEL>";


                }
                else if (this.tabOrderSelectedTab == "3")
                {
                    xmlstr += "<DComtyp>tabPageWorldFuture</DComtyp>";

                    xmlstr += "<DComno>" + this.DComno + "</DComno>";
                    xmlstr += "<DComym>" + this.DComym + "</DComym>";

                    xmlstr += "<DStkprice>0</DStkprice>";
                    xmlstr += "<DCP>N</DCP>";

                    xmlstr += "<DQTY>" + this.DQTY + "</DQTY>";

                    if (this.GLCHK_Enter.Checked == true && this.GLCHK.Checked == true)
                    {
                        xmlstr += "<DFunction>1,1</DFunction>";
                    }
                    else if (this.GLCHK_Enter.Checked == true && this.GLCHK.Checked == false)
                    {
                        xmlstr += "<DFunction>1,0</DFunction>";
                    }
                    else if (this.GLCHK_Enter.Checked == false && this.GLCHK.Checked == true)
                    {
                        xmlstr += "<DFunction>0,1</DFunction>";
                    }
                    else if (this.GLCHK_Enter.Checked == false && this.GLCHK.Checked == false)
                    {
                        xmlstr += "<DFunction>0,0</DFunction>";
                    }
                    else
                    {
                        xmlstr += "<DFunction>1,1</DFunction>";
                    }

                    xmlstr += "<DDEL>" + ReportGrid.DelCHKValue + "</DDEL>";

                }

                xmlstr += "</DefaultTradeInfo></root>";



                // Passing false replaces the whole file, so it always holds exactly the one record
                // built above.
                System.IO.StreamWriter sw = new System.IO.StreamWriter(xmlpath, false, System.Text.Encoding.UTF8);
                sw.Write(xmlstr);
                sw.Flush();
                sw.Close();

                WriteLogFile("已儲存預設下單記錄 " + xmlpath);


                return true;

            }
            catch (System.Exception exp)
            {
                // Any failure deletes the default file, even one that existed before this save.
                // The next XMLOrderInfoFill then takes the file-not-found path and opens the
                // Taiwan future tab.
                System.IO.File.Delete(xmlpath);
                WriteLogFile("Err!儲存預設下單記錄失敗，" + exp.Message);
                return false;

            }
        }
    }

}
