/*
 * Sets up an order-entry user control, and saves and restores the order form's default values.
 * InitializeControls runs in three stages. It sets gDT from a server time request, falling back to
 * the local clock. It then loads product lists, account choices and radio-button defaults, doing
 * more of this when the company is Obbera. Last, it lays out the column headers of two 12-column
 * report grids. XMLOrderInfoFill and XMLOrderInfoSave share the tabOrderSelectedTab code ("1"
 * Taiwan future, "2" Taiwan option, "3" world future) and the DComno, DComym, DQTY and DStkprice
 * fields. Fill sets these from the file, and Save reads them back when writing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Imaging;
using SourceGrid2;
using SourceGrid2.Cells.Real;
using SourceGrid2.Cells.Virtual;
using SourceGrid2.Cells;
using SourceLibrary.Drawing;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.UI;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using FSCAPIATLLib;
using fsButton;

namespace Jalnotec.Order 
{
	/// <summary>
	/// Summary description for SimpleOrder.
	/// </summary>
    public partial class SimpleOrder : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The three stages are guarded separately. A time failure is logged, and a failure in the
        /// product and account setup only shows a message box. The grid header layout at the end
        /// therefore runs whichever of the earlier stages fails.
        /// </summary>
        private void InitializeControls()
        {
            XmlDocument xDocumentGLSystem = new XmlDocument();
            // This load and the parsing below sit in their own try block, so a failed request or a
            // missing Date or Time node is logged and the rest of the initialisation still runs.
            try
            {
            // The server time page is fetched synchronously from the base address in msendURL, so
            // initialisation waits for the request to finish or fail.
            xDocumentGLSystem.Load(msendURL + "/FutureGLWeb/GLAdmin/getServerTime.aspx");
            
            XmlNode xNodeDate = xDocumentGLSystem.SelectSingleNode("//Date");
            XmlNode xNodeTime = xDocumentGLSystem.SelectSingleNode("//Time");
			
            string forClass = xNodeDate.InnerText.Trim();
			string forClass1 = xNodeTime.InnerText.Trim();
            // The date text is read by fixed position: year from characters 0–3, month from 5–6
            // and day from 8–9, so the separators must sit at index 4 and 7. Time is read as hours
            // 0–1, minutes 3–4 and seconds 6–7. A shorter string or non-digits throws here, and
            // the catch below logs it.
            gDT = new DateTime(System.Convert.ToInt16(forClass.Substring(0, 4)), System.Convert.ToInt16(forClass.Substring(5, 2)), System.Convert.ToInt16(forClass.Substring(8, 2)), System.Convert.ToInt16(forClass1.Substring(0, 2)), System.Convert.ToInt16(forClass1.Substring(3, 2)), System.Convert.ToInt16(forClass1.Substring(6, 2)));
			// timer2 is started on both the success path and the fallback path, so a failed time
			// request does not leave it stopped.
			timer2.Start();
            }
            catch (Exception exTime)
            {
                // ToString gives the exception type, message and stack trace, not just the
                // message.
                WriteLogFile("getServerTime: " + exTime.ToString());
                // Orders are then stamped from the local clock rather than a zero date.
                gDT = DateTime.Now;
                timer2.Start();
            }
            
            buttonWorldFutureOrder.Name = "sendOrderGL";
			// Everything inside this block is set up only for the Obbera company, including the
			// Psc API object and both XSL transforms used later by FuturecomymChk.
			if(AppSets.Company == AppSets.Companys.Obbera)
			{
				#region - KENG -
				Psc = new FSCAPIATLLib.KENCAPIClass();//初始化宣告KENC
				// Code page 950 is the Windows Traditional Chinese (Big5) code page.
				Psc.SetCodePage(950);
              
				string XslPaths = AppSets.ExecuteDirectory + @"\Data\fbmcobkind_AP.xsl";
				XslPaths = XslPaths.Replace("\\", "/");
				XslGLWeb.Load("file:///" + XslPaths.ToString(), new System.Xml.XmlUrlResolver());//台指期
				XslGLOptWeb.Load("file:///" + XslPaths.ToString(), new System.Xml.XmlUrlResolver());//台指選
              
				TimcomymChk.InitLoadXml(this.XmlFbmcob);//台指期
				OptcomymChk.InitLoadXml(this.XmlFbmrfo);//台股選
				comboBoxTaiwanFutureNameADD();
				// Default sides are buy on both Taiwan tabs and call for options. Fill may later
				// change these from the saved record.
				radioButtonBuy.Select();
				radioButtonBuyOpt.Select();
				OptCall.Select();       
				#endregion
			}

            // If any step in this block throws, the full exception text is shown in a message box.
            // The later steps of the block, including XMLLoadChk = 1 and CheckCA, are then
            // skipped.
            try
            {
				if(AppSets.Company == AppSets.Companys.Obbera)
				{
					#region - KENG -
					FuturecomymChk.InitLoadXml(this.XmlGLWeb,this.XmlGLWeb2,this.XslGLWeb);//世界期貨
					#endregion
				}
				comboBoxFutureNameADD(); 
				// The world option product list is loaded only when IsAsia is true.
				if(IsAsia)
				{
					GLOPTXMLChk.InitLoadXml(this.XmlGLOptWeb,this.XmlGLOptWeb2,this.XslGLOptWeb);
					comboBoxGLOPTNameADD(); 
				}
				if(AppSets.Company == AppSets.Companys.Obbera)
				{
					comboBoxAccount.Text = mACTNO;
					comboBoxAccount.Items.Clear();
					// The account list is rebuilt on each call from the trimmed keys of
					// ClientLogin.ClientLoginList.
					System.Collections.IDictionaryEnumerator enumerator = ClientLogin.ClientLoginList.GetEnumerator();
					while (enumerator.MoveNext())
					{
						comboBoxAccount.Items.Add(enumerator.Key.ToString().Trim());
					} 
				}
				labelUserName.Text = mUserName;
				#region - 程序初始化時，執行鍵盤選擇區域程序 -
				radioButtonBuyWorld.Select();
				#endregion
				// Select gives the buy radio button focus, and Checked is then set explicitly so
				// buy is the starting side.
				radioButtonBuyWorld.Checked = true;
				radioPriceLMT.Select();
				radioDayTradeN.Select();
                // The second price box and the trigger-price inputs start hidden, alongside the
                // limit-price and non-day-trade defaults chosen just above.
                textBoxWorldFuturePrice2.Visible = false;
                label14.Visible = false;
                label13.Visible = false;
                textTriggerPrice.Visible = false;
                textTriggerPrice2.Visible = false;
                label17.Visible = false;
                // XMLLoadChk is set to 1 only when every earlier step of this block has succeeded.
                XMLLoadChk = 1;
                if (AppSets.Company == AppSets.Companys.Obbera)
                {
                    this.CheckCA();
                }
			}
			catch(Exception Ex)
			{
				MessageBox.Show(Ex.ToString());
			}

			#region - 委託查詢/成交查詢表格(簡易版) 開始 ---------------------------------
            ((SourceGrid2.GridVirtual)this.grid1).InvalidateCells();
            ((SourceGrid2.GridVirtual)this.grid1).Redim(1, 12);
			// Redim(1, 12) leaves a single header row over twelve columns; data rows are not
			// created here.
			this.grid1.BorderStyle = BorderStyle.FixedSingle;
			this.modelColHeader.TextAlignment = SourceLibrary.Drawing.ContentAlignment.TopCenter;
            this.modelColHeader.BackColor = Jalnotec.UI.Colors.ReplyNewCaptionBackColor;
            this.modelColHeader.ForeColor = Jalnotec.UI.Colors.ReplyNewCaptionForeColor;
            this.modelColHeader.HeaderLightColor = System.Drawing.Color.White;
            this.modelColHeader.HeaderShadowColor = Jalnotec.UI.Colors.ReplyNewCaptionBackColor;
            // One behaviour object, set to resize width, is shared by the headers of columns 1–11
            // in both grids. Column 0 gets no behaviour and an empty caption.
            SourceGrid2.BehaviorModels.ColumnHeader ColHeader = new SourceGrid2.BehaviorModels.ColumnHeader(true, null, null, SourceGrid2.BehaviorModels.Resize.ResizeWidth, SourceGrid2.BehaviorModels.Button.Default);
			grid1[0, 0] = new SourceGrid2.Cells.Real.ColumnHeader("", this.modelColHeader, null);     grid1[0, 7] = new SourceGrid2.Cells.Real.ColumnHeader("履約價", this.modelColHeader, ColHeader);
            grid1[0, 1] = new SourceGrid2.Cells.Real.ColumnHeader("單號", this.modelColHeader, ColHeader);  grid1[0, 8] = new SourceGrid2.Cells.Real.ColumnHeader("C/P", this.modelColHeader, ColHeader);
            grid1[0, 2] = new SourceGrid2.Cells.Real.ColumnHeader("日期", this.modelColHeader, ColHeader);  grid1[0, 9] = new SourceGrid2.Cells.Real.ColumnHeader("成價", this.modelColHeader, ColHeader);
            grid1[0, 3] = new SourceGrid2.Cells.Real.ColumnHeader("B/S", this.modelColHeader, ColHeader); grid1[0, 10] = new SourceGrid2.Cells.Real.ColumnHeader("計算單價", this.modelColHeader, ColHeader);
            grid1[0, 4] = new SourceGrid2.Cells.Real.ColumnHeader("口數", this.modelColHeader, ColHeader); grid1[0, 11] = new SourceGrid2.Cells.Real.ColumnHeader("損益", this.modelColHeader, ColHeader);
			grid1[0, 5] = new SourceGrid2.Cells.Real.ColumnHeader("商品", this.modelColHeader, ColHeader);
            grid1[0, 6] = new SourceGrid2.Cells.Real.ColumnHeader("年月", this.modelColHeader, ColHeader);

            ((SourceGrid2.GridVirtual)this.grid1).Rows[0].Height = 23;
            ((SourceGrid2.GridVirtual)this.grid1).Columns[0].Width = 45;
            ((SourceGrid2.GridVirtual)this.grid1).Columns[1].Width = 55;
            ((SourceGrid2.GridVirtual)this.grid1).Columns[2].Width = 60;


            ((SourceGrid2.GridVirtual)this.grid2).InvalidateCells();
            ((SourceGrid2.GridVirtual)this.grid2).Redim(1, 12);
			this.grid2.BorderStyle = BorderStyle.FixedSingle;
			// Both grids use the same modelColHeader object, so these assignments repeat the
			// values already set for grid1. A change to the model here would also restyle grid1's
			// headers.
			this.modelColHeader.TextAlignment = SourceLibrary.Drawing.ContentAlignment.TopCenter;
			this.modelColHeader.BackColor = Jalnotec.UI.Colors.ReplyNewCaptionBackColor;
			this.modelColHeader.ForeColor = Jalnotec.UI.Colors.ReplyNewCaptionForeColor;
			this.modelColHeader.HeaderLightColor = System.Drawing.Color.White;
			this.modelColHeader.HeaderShadowColor = Jalnotec.UI.Colors.ReplyNewCaptionBackColor;
			grid2[0, 0] = new SourceGrid2.Cells.Real.ColumnHeader("", this.modelColHeader, null);     grid2[0, 7] = new SourceGrid2.Cells.Real.ColumnHeader("履約價", this.modelColHeader, ColHeader);
            grid2[0, 1] = new SourceGrid2.Cells.Real.ColumnHeader("單號", this.modelColHeader, ColHeader);  grid2[0, 8] = new SourceGrid2.Cells.Real.ColumnHeader("C/P", this.modelColHeader, ColHeader);
            // grid2's captions match grid1's except column 9, which reads average price (均價)
            // instead of fill price (成價).
            grid2[0, 2] = new SourceGrid2.Cells.Real.ColumnHeader("日期", this.modelColHeader, ColHeader);  grid2[0, 9] = new SourceGrid2.Cells.Real.ColumnHeader("均價", this.modelColHeader, ColHeader);
            grid2[0, 3] = new SourceGrid2.Cells.Real.ColumnHeader("B/S", this.modelColHeader, ColHeader); grid2[0, 10] = new SourceGrid2.Cells.Real.ColumnHeader("計算單價", this.modelColHeader, ColHeader);
            grid2[0, 4] = new SourceGrid2.Cells.Real.ColumnHeader("口數", this.modelColHeader, ColHeader); grid2[0, 11] = new SourceGrid2.Cells.Real.ColumnHeader("損益", this.modelColHeader, ColHeader);
			grid2[0, 5] = new SourceGrid2.Cells.Real.ColumnHeader("商品", this.modelColHeader, ColHeader);grid2[0, 6] = new SourceGrid2.Cells.Real.ColumnHeader("年月", this.modelColHeader, ColHeader);

            ((SourceGrid2.GridVirtual)this.grid2).Rows[0].Height = 23;
			((SourceGrid2.GridVirtual)this.grid2).Columns[0].Width = 45;
			((SourceGrid2.GridVirtual)this.grid2).Columns[1].Width = 55;
			((SourceGrid2.GridVirtual)this.grid2).Columns[2].Width = 60;
            #endregion
        }

        /// <summary>
        /// The result of the save is ignored here; success or failure shows up only in the log.
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {
            XMLOrderInfoSave();
        }

        #region - 存取預設下單記錄 -
        /// <summary>
        /// The path is relative to the process working directory, not AppSets.ExecuteDirectory. The
        /// file is opened with FileShare.ReadWrite so other handles on it don't block the read.
        /// </summary>
        public void XMLOrderInfoFill()
        {
            string filePath = "";
            filePath = ".\\data\\DefaultTradeInfo_2.xml";
            try
            {
                System.IO.FileStream inputStream = new System.IO.FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                XmlTextReader reader = new XmlTextReader(inputStream);
                // With DTDs prohibited, a file containing a DOCTYPE raises an XmlException, which
                // is logged by the general catch below.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                DataSet ds = new DataSet();

                ds.Clear();
                // The file goes through a DataSet and is re-serialised into countXMLDOC. The
                // record rows are then found as DefaultTradeInfo children of the document element.
                ds.ReadXml(reader);
                reader.Close();
                inputStream.Close();

                countXMLDOC.RemoveAll();
                countXMLDOC.LoadXml(ds.GetXml());
                XmlNode oNode = countXMLDOC.DocumentElement;
                XmlNodeList nodeList = oNode.SelectNodes("DefaultTradeInfo");
                // Only the first DefaultTradeInfo record is used. A missing child element makes
                // InnerText throw, and any fields assigned before it keep their new values.
                if (nodeList.Count > 0)
                {
                    string DComtyp = nodeList.Item(0).SelectSingleNode("DComtyp").InnerText;
                    DComno = nodeList.Item(0).SelectSingleNode("DComno").InnerText;
                    DComym = nodeList.Item(0).SelectSingleNode("DComym").InnerText;
                    DStkprice = nodeList.Item(0).SelectSingleNode("DStkprice").InnerText;
                    string DCP = nodeList.Item(0).SelectSingleNode("DCP").InnerText;
                    DQTY = nodeList.Item(0).SelectSingleNode("DQTY").InnerText;
                    string DFunction = nodeList.Item(0).SelectSingleNode("DFunction").InnerText;
                    // DFunction holds two comma-separated flags: the first drives the *_Enter
                    // checkbox and the second the other checkbox. For example, "1,0" checks
                    // GLCHK_Enter and clears GLCHK. A value without a comma throws at cChecked[1].
                    string[] cChecked = DFunction.Split(',');
                    // DDEL is applied to ReportGrid.DelCHKValue before the tab check, so it is set
                    // whatever the record's tab type.
                    ReportGrid.DelCHKValue = nodeList.Item(0).SelectSingleNode("DDEL").InnerText;
                    //設定切換的tabOrder == this.tabPageWorldFuture;
                    if (DComtyp == "tabPageWorldFuture")
                    {
                        this.tabOrder.SelectedTab = this.tabPageWorldFuture;
                        this.comboBoxWorldFutureName.Text = DComno;
                        this.comboBoxWorldFutureMonth.Text = DComym;
                        this.textBoxWorldFutureQuantity.Text = DQTY;

                        if (cChecked[0] == "1")
                        {
                            GLCHK_Enter.Checked = true;
                        }
                        else
                        {
                            GLCHK_Enter.Checked = false;
                        }
                        if (cChecked[1] == "1")
                        {
                            GLCHK.Checked = true;
                        }
                        else
                        {
                            GLCHK.Checked = false;
                        }
                        this.textBoxWorldFuturePrice.Select();
                        this.textBoxWorldFuturePrice.Focus();
                        // This code later tells XMLOrderInfoSave which tab's values to write.
                        tabOrderSelectedTab = "3";
                    }
                    //設定切換的tabOrder == this.tabPageTaiwanOption;
                    else if (DComtyp == "tabPageTaiwanOption")
                    {
                        this.tabOrder.SelectedTab = this.tabPageTaiwanOption;
                        this.comboBoxOptionName.Text = DComno;
                        this.txtBoxOptionMonth1.Text = DComym;
                        this.textBoxOptionQuantity.Text = DQTY;
                        this.comboBoxStrikePrice1.Text = DStkprice;
                        // A DCP other than "C" or "P", such as the "N" written for futures, leaves
                        // both option radio buttons as they were.
                        if (DCP == "C")
                        {
                            OptCall.Checked = true;
                        }
                        else if (DCP == "P")
                        {
                            OptPut.Checked = true;
                        }
                        if (cChecked[0] == "1")
                        {
                            OCHK_Enter.Checked = true;
                        }
                        else
                        {
                            OCHK_Enter.Checked = false;
                        }
                        if (cChecked[1] == "1")
                        {
                            OCHK.Checked = true;
                        }
                        else
                        {
                            OCHK.Checked = false;
                        }
                        // Only the first three characters of the name are kept, so "ABCD" becomes
                        // "ABC". A stored name shorter than three characters throws here and is
                        // logged.
                        this.comboBoxOptionName.Text = this.comboBoxOptionName.Text.Substring(0, 3);
                        string SV_SCode = "";
                        // An empty result skips the lookup. Otherwise element 0 replaces the
                        // product name and element 1 goes to label24, so a non-empty result
                        // without a comma throws.
                        SV_SCode = OptcomymChk.ComNameString(this.comboBoxOptionName.Text.ToUpper());

                        if (SV_SCode != "")
                        {
                            string[] strArray = SV_SCode.Split(',');
                            this.comboBoxOptionName.Text = strArray[0];
                            this.label24.Text = strArray[1];
                            string mCP = "";
                            if (OptCall.Checked == true)
                            {
                                mCP = "C";
                            }
                            if (OptPut.Checked == true)
                            {
                                mCP = "P";
                            }
                            // The strike list is rebuilt from the month, call/put letter and
                            // upper-cased name. If neither radio button is checked, the letter
                            // passed is empty.
                            string Strtmp = OptcomymChk.ComboXmlString(
                                                this.txtBoxOptionMonth1.Text
                                               , mCP.Trim()
                                               , this.comboBoxOptionName.Text.ToUpper()
                                               );
                            string[] tmpArray = Strtmp.Split(',');
                            this.comboBoxStrikePrice1.Items.Clear();
                            for (int i = 0; i < tmpArray.Length; ++i)
                            {
                                this.comboBoxStrikePrice1.Items.Add(tmpArray[i].ToString());
                            }
                        }
                        // Focus moves through name, month and strike in turn and ends on the price
                        // box. Only the last Select/Focus pair decides where the cursor stays.
                        this.comboBoxOptionName.Select();
                        this.comboBoxOptionName.Focus();
                        this.txtBoxOptionMonth1.Select();
                        this.txtBoxOptionMonth1.Focus();
                        this.comboBoxStrikePrice1.Select();
                        this.comboBoxStrikePrice1.Focus();
                        this.textBoxOptionPrice.Select();
                        this.textBoxOptionPrice.Focus();
                        this.tabOrderSelectedTab = "2";
                    }
                    //設定切換的tabOrder == this.tabPageTaiwanFuture;
                    else if (DComtyp == "tabPageTaiwanFuture")
                    {
                        this.tabOrder.SelectedTab = this.tabPageTaiwanFuture;
                        this.comboBoxTaiwanFutureName.Text = DComno;
                        this.comboBoxTaiwanFutureMonth.Text = DComym;
                        this.textBoxTaiwanFutureQuantity.Text = DQTY;

                        if (cChecked[0] == "1")
                        {
                            FCHK_Enter.Checked = true;
                        }
                        else
                        {
                            FCHK_Enter.Checked = false;
                        }

                        if (cChecked[1] == "1")
                        {
                            FCHK.Checked = true;
                        }
                        else
                        {
                            FCHK.Checked = false;
                        }
                        this.textBoxTaiwanFuturePrice.Select();
                        this.textBoxTaiwanFuturePrice.Focus();
                        tabOrderSelectedTab = "1";
                    }
                }
                // This success line is also logged when the file holds no DefaultTradeInfo record.
                WriteLogFile("存取預設下單記錄成功:" + filePath);
            }
            catch (System.IO.FileNotFoundException E)
            {
                // Only a missing file lands here. A missing data folder throws
                // DirectoryNotFoundException, which goes to the general catch instead.
                WriteLogFile("預設下單記錄不存在:" + filePath);

            }
            catch (Exception ex)
            {
                WriteLogFile("預設下單記錄存取失敗:" + ex.ToString());
            }
        }

        /// <summary>
        /// The XML is built by joining strings, with control text and field values inserted as they
        /// are. It returns true after the file is written and false after any failure.
        /// </summary>
        public bool XMLOrderInfoSave()
        {
            string filePath = "";
            filePath = ".\\data\\DefaultTradeInfo_2.xml";
            try
            {
                WriteLogFile("S_DComno = " + this.DComno);
                WriteLogFile("S_DComym = " + this.DComym);
                WriteLogFile("S_DQTY = " + this.DQTY);
                WriteLogFile("S_DStkprice = " + this.DStkprice);
                WriteLogFile("S_tabOrderSelectedTab = " + tabOrderSelectedTab);
                string NewXML = "<?xml version='1.0' ?><root><DefaultTradeInfo>";
                // Any code other than "1", "2" or "3" writes a DefaultTradeInfo element with no
                // children. Fill would then fail on its first SelectSingleNode and log the
                // exception.
                if (tabOrderSelectedTab == "1")
                {
                    NewXML = NewXML + "<DComtyp>tabPageTaiwanFuture</DComtyp>";
                    NewXML = NewXML + "<DComno>" + comboBoxTaiwanFutureName.Text + "</DComno>";
                    NewXML = NewXML + "<DComym>" + comboBoxTaiwanFutureMonth.Text + "</DComym>";
                    // Futures records store strike 0 and call/put "N" so that each record has the
                    // same elements as an option record.
                    NewXML = NewXML + "<DStkprice>0</DStkprice>";
                    NewXML = NewXML + "<DCP>N</DCP>";
                    NewXML = NewXML + "<DQTY>" + textBoxTaiwanFutureQuantity.Text + "</DQTY>";
                    // The two checkbox states become the two DFunction flags in the order Fill
                    // reads them: Enter first. For example, FCHK_Enter checked with FCHK unchecked
                    // gives "1,0".
                    if (FCHK_Enter.Checked == true && FCHK.Checked == true)
                    {
                        NewXML = NewXML + "<DFunction>1,1</DFunction>";
                    }
                    else if (FCHK_Enter.Checked == true && FCHK.Checked == false)
                    {
                        NewXML = NewXML + "<DFunction>1,0</DFunction>";
                    }
                    else if (FCHK_Enter.Checked == false && FCHK.Checked == true)
                    {
                        NewXML = NewXML + "<DFunction>0,1</DFunction>";
                    }
                    else if (FCHK_Enter.Checked == false && FCHK.Checked == false)
                    {
                        NewXML = NewXML + "<DFunction>0,0</DFunction>";
                    }
                    else
                    {
                        NewXML = NewXML + "<DFunction>1,1</DFunction>";
                    }
                    NewXML = NewXML + "<DDEL>" + ReportGrid.DelCHKValue + "</DDEL>";
                }
                else if (tabOrderSelectedTab == "2")
                {
                    NewXML = NewXML + "<DComtyp>tabPageTaiwanOption</DComtyp>";
                    NewXML = NewXML + "<DComno>" + comboBoxOptionName.Text + "</DComno>";
                    NewXML = NewXML + "<DComym>" + txtBoxOptionMonth1.Text + "</DComym>";
                    NewXML = NewXML + "<DStkprice>" + comboBoxStrikePrice1.Text + "</DStkprice>";
                    if (OptCall.Checked == true)
                    {
                        NewXML = NewXML + "<DCP>C</DCP>";
                    }
                    else if (OptPut.Checked == true)
                    {
                        NewXML = NewXML + "<DCP>P</DCP>";
                    }
                    else
                    {
                        // When neither call nor put is checked, the record is written as a call.
                        NewXML = NewXML + "<DCP>C</DCP>";
                    }
                    NewXML = NewXML + "<DQTY>" + textBoxOptionQuantity.Text + "</DQTY>";
                    if (OCHK_Enter.Checked == true && OCHK.Checked == true)
                    {
                        NewXML = NewXML + "<DFunction>1,1</DFunction>";
                    }
                    else if (OCHK_Enter.Checked == true && OCHK.Checked == false)
                    {
                        NewXML = NewXML + "<DFunction>1,0</DFunction>";
                    }
                    else if (OCHK_Enter.Checked == false && OCHK.Checked == true)
                    {
                        NewXML = NewXML + "<DFunction>0,1</DFunction>";
                    }
                    else if (OCHK_Enter.Checked == false && OCHK.Checked == false)
                    {
                        NewXML = NewXML + "<DFunction>0,0</DFunction>";
                    }
                    else
                    {
                        NewXML = NewXML + "<DFunction>1,1</DFunction>";
                    }
                    NewXML = NewXML + "<DDEL>" + ReportGrid.DelCHKValue + "</DDEL>";
                }
                else if (tabOrderSelectedTab == "3")
                {
                    // Unlike the other two branches, world futures take DComno, DComym and DQTY
                    // from the fields rather than the controls. The record therefore holds
                    // whatever those fields last contained.
                    NewXML = NewXML + "<DComtyp>tabPageWorldFuture</DComtyp>";
                    NewXML = NewXML + "<DComno>" + DComno + "</DComno>";
                    NewXML = NewXML + "<DComym>" + DComym + "</DComym>";
                    NewXML = NewXML + "<DStkprice>0</DStkprice>";
                    NewXML = NewXML + "<DCP>N</DCP>";
                    NewXML = NewXML + "<DQTY>" + DQTY + "</DQTY>";
                    if (GLCHK_Enter.Checked == true && GLCHK.Checked == true)
                    {
                        NewXML = NewXML + "<DFunction>1,1</DFunction>";
                    }
                    else if (GLCHK_Enter.Checked == true && GLCHK.Checked == false)
                    {
                        NewXML = NewXML + "<DFunction>1,0</DFunction>";
                    }
                    else if (GLCHK_Enter.Checked == false && GLCHK.Checked == true)
                    {
                        NewXML = NewXML + "<DFunction>0,1</DFunction>";
                    }
                    else if (GLCHK_Enter.Checked == false && GLCHK.Checked == false)
                    {
                        NewXML = NewXML + "<DFunction>0,0</DFunction>";
                    }
                    else
                    {
                        NewXML = NewXML + "<DFunction>1,1</DFunction>";
                    }
                    NewXML = NewXML + "<DDEL>" + ReportGrid.DelCHKValue + "</DDEL>";
                }
                NewXML = NewXML + "</DefaultTradeInfo></root>";

                // The file is overwritten rather than appended to, using UTF-8 with a byte-order
                // mark.
                StreamWriter sw = new StreamWriter(filePath, false, System.Text.Encoding.UTF8);
                sw.Write(NewXML);
                sw.Flush();
                sw.Close();
                WriteLogFile("已儲存預設下單記錄 " + filePath);
                return true;
            }
            catch (Exception ex)
            {
                // On any failure the file is deleted, so the next XMLOrderInfoFill finds no file
                // and only logs that it is missing.
                System.IO.File.Delete(filePath);
                WriteLogFile("Err!儲存預設下單記錄失敗，" + ex.Message);
                return false;
            }
        }
        #endregion

	}
}
