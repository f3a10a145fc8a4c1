/*
 * Keeps the quote board's state current as head and tick packets arrive, builds the 27-column
 * price ladder grid and its order-entry combo boxes when the control loads, and reacts to the host
 * form's activate, deactivate and closing events. Flash_Load lays out the grid, calls GridSet,
 * optionally loads user parameters from Flash.xml, and fills and selects the combos. It then
 * constructs the ZoomCell order area, starts the background workers, applies permission-based
 * visibility, and hooks the parent form's events. Head arrivals set the reference price and raise
 * dpGet, while tick arrivals store the five-level snapshot and stamp the time fields. displayValue
 * turns raw integer quote fields into display strings using the board's FixPoint and Denominator.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Jalnotec.Stocks;
using PacketFormat.Define.Response;
using C1.Win.C1FlexGrid;
using Jalnotec.Messages;
using Jalnotec.Common;
using Jalnotec.Client;
using System.IO;

namespace DALREBEX.FUNCTION
{
    public partial class Flash5 : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Each tick packet replaces Best5nowdata before SetFivePRice runs, so the five-level
        /// refresh reads the newest snapshot. DealBoTime1 and dataTime are then stamped with the
        /// arrival time.
        /// </summary>
        private void QuoteObject_DataArrivedEvent(QuotationBoard senderQB, User_Wave_Now nowdata)
        {
            
            Best5nowdata = nowdata;
            SetFivePRice();//刷新五档

            DealBoTime1 = DateTime.Now ;
         
            dataTime = DateTime.Now;
        }


        private void QuoteObject_HeadArrivedEvent(QuotationBoard senderQB, User_Wave_Head headdata)
        {
            try
            {
                // displayValue scales the raw head field by the board's FixPoint and returns "0"
                // when the formatter yields "--". In that case refprice becomes 0 rather than
                // throwing.
                refprice = Convert.ToDouble(this.displayValue(Board, headdata.refprice));
                EventLogs.WriteLine("[Flash5] " + this.Parent.Text + ", 昨日參考價:" + refprice.ToString());
                EventLogs.WriteLine("[Flash5] " + fenrenoSwitch.getCommodityID(this.Board).Trim());
                
                // The CenterGrid handler is attached only for the FIMTX commodity, and only while
                // checkBox24 on the setup form is unchecked. It is attached on each head arrival
                // that meets this condition.
                if (fenrenoSwitch.getCommodityID(this.Board).Trim() == "FIMTX" && sfrmSetup.checkBox24.Checked==false)
                {
                    EventLogs.WriteLine("[Flash5] 小台以大台成交價置中事件綁定:");
                    
                    FITXtoFIMTX_Center_Event += new FITXtoFIMTX_Center(CenterGrid);
                }
                
                // The head is stored before dpGet is raised, so whatever reads dpGet finds the
                // matching sheaddata already in place.
                sheaddata = headdata;
                // A head arrives after each (re)connect, so the disconnect marker is taken off
                // the caption.
                if (this.Parent != null && this.Parent.Text.IndexOf("連線中斷!!") >= 0)
                    this.Parent.Text = this.Parent.Text.Replace("連線中斷!!", "");
                // dpGet is raised only when the grid isn't locked; with GridLock true the flag
                // keeps its previous value.
                if (GridLock == false)
                    dpGet = true;
            }
            catch (Exception e1)
            {
                // Any failure in this handler is logged and swallowed. Steps after the failing
                // line are skipped, so sheaddata and dpGet may keep their previous values.
                EventLogs.WriteLine("[Flash5]QuoteObject_HeadArrivedEvent Exception : " + e1.Message + "-" + e1.ToString());
            }

        }

        private void button7_Click(object sender, System.EventArgs e)
        {
           
        }


        /// <summary>
        /// Load order matters here. Columns must exist before GridSet hides them and writes the
        /// total row. User parameters are read before the combos are selected from the gl_comboBox
        /// indices they set. The ZoomCell is built before the workers start and the permission
        /// checks run.
        /// </summary>
        private void Flash_Load(object sender, System.EventArgs e)
        {
            this.lab_TimePrice.Width = 94;//關閉週期選單無法在設計視窗中修改
            this.lab_TimePrice.Visible = false;//透視畫面不顯示
            
            _flex.Rows.DefaultSize=20;
            _flex.Styles.Normal.WordWrap = true;
            _flex.DoubleBuffer = true;
            _flex.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Columns; //允許欄位大小調整
         
            // Columns 0–8 are the buy side, 9–11 form the centre (bid, price, ask), 12–20 mirror
            // the buy side for sells, and 21–26 are helper columns that GridSet hides.
            _flex.Cols.Count = 27;

            _flex.Cols[0].Name = "備２買";
            _flex.Cols[1].Name = "備１買";
            _flex.Cols[2].Name = "利買";
            _flex.Cols[3].Name = "損買";
            _flex.Cols[4].Name = "Ｏ買";
            _flex.Cols[5].Name = "觸買";
            _flex.Cols[6].Name = "買成";
            _flex.Cols[7].Name = "買委";
            _flex.Cols[8].Name = "委買";
           
            _flex.Cols[9].Name = "買";
            _flex.Cols[10].Name = "價格";
            _flex.Cols[11].Name = "賣";

            _flex.Cols[12].Name = "委賣";
            _flex.Cols[13].Name = "賣委";
            _flex.Cols[14].Name = "賣成";
            _flex.Cols[15].Name = "觸賣";
            _flex.Cols[16].Name = "Ｏ賣";
            _flex.Cols[17].Name = "損賣";
            _flex.Cols[18].Name = "利賣";
            _flex.Cols[19].Name = "備１賣";
            _flex.Cols[20].Name = "備２賣";

            _flex.Cols[21].Name = "檔位";
            _flex.Cols[22].Name = "商品";
            _flex.Cols[23].Name = "順序";
            _flex.Cols[24].Name = "價格數字";
            _flex.Cols[25].Name = "買價均";
            _flex.Cols[26].Name = "賣價均";

            // Fixed column Title Name 寫入(第「0」row直橫寫入)
            _flex[0, 0] = "備２買";
            // Row 0 is the fixed header row; each caption repeats the name given to the same
            // column above.
            _flex[0, 1] = "備１買";
            _flex[0, 2] = "利買";
            _flex[0, 3] = "損買";
            _flex[0, 4] = "Ｏ買";
            _flex[0, 5] = "觸買";
            _flex[0, 6] = "買成";
            _flex[0, 7] = "買委";
            _flex[0, 8] = "委買";

            _flex[0, 9] = "買";
            _flex[0, 10] = "價格";
            _flex[0, 11] = "賣";

            _flex[0, 12] = "委賣";
            _flex[0, 13] = "賣委";
            _flex[0, 14] = "賣成";
            _flex[0, 15] = "觸賣";
            _flex[0, 16] = "Ｏ賣";
            _flex[0, 17] = "損賣";
            _flex[0, 18] = "利賣";
            _flex[0, 19] = "備１賣";
            _flex[0, 20] = "備２賣";

            _flex[0, 21] = "檔位";
            _flex[0, 22] = "商品";
            _flex[0, 23] = "順序";
            _flex[0, 24] = "價格數字";
            _flex[0, 25] = "買價均";
            _flex[0, 26] = "賣價均";

            // GridSet runs after the names are assigned because it addresses columns by index and
            // fills the summary row 1.
            this.GridSet();


            // When UserParamDT_Set_Enter_flag is already set, Flash.xml is skipped entirely. The
            // flag is cleared afterwards in either case, so only this load is affected. If the
            // file is absent, the existing defaults stay.
            if (!this.UserParamDT_Set_Enter_flag)
            {
                DataSet userParamDataSet = new DataSet();

                string userParamXmlPath = AppDomain.CurrentDomain.BaseDirectory + "Flash.xml";
                userParamDataSet.Clear();
                if (System.IO.File.Exists(userParamXmlPath))
                {
                    // Do_Flashxml_flag is true only for the duration of UserParamDT_Set, so that
                    // routine can tell it is being fed from the XML file. Only the first table of
                    // the file is used.
                    this.Do_Flashxml_flag = true;
                    userParamDataSet.ReadXml(userParamXmlPath);
                    this.UserParamDT_Set(userParamDataSet.Tables[0]);
                    this.Do_Flashxml_flag = false;
                }
            }
            this.UserParamDT_Set_Enter_flag = false;

            DTSet();
            this.FlagChk();
            this.tipSet();
            this.KeyChk();


            // The same ListItem instance is added to both comboBox4 and comboBox5, so both combos
            // list the open, close and auto choices with values Y, N and A in the same order.
            ListItem li = new ListItem("Y", "新倉");
            this.comboBox4.Items.Add(li);
            this.comboBox5.Items.Add(li);

            li = new ListItem("N", "平倉");
            this.comboBox4.Items.Add(li);
            this.comboBox5.Items.Add(li);

            li = new ListItem("A", "自動");
            this.comboBox4.Items.Add(li);
            this.comboBox5.Items.Add(li);

            li = null;

            // comboBox2 and comboBox6 share the ROD, FOK and IOC items with values 0, 1 and 2.
            // Their order matches the indices used by the switches below.
            li = new ListItem("0", "ROD");
            this.comboBox2.Items.Add(li);
            this.comboBox6.Items.Add(li);

            li = new ListItem("1", "FOK");
            this.comboBox2.Items.Add(li);
            this.comboBox6.Items.Add(li);

            li = new ListItem("2", "IOC");
            this.comboBox2.Items.Add(li);
            this.comboBox6.Items.Add(li);

            li = null;


            // SaveParam_Flaq stays true while the combo texts are set from the saved indices and
            // is cleared again once the last combo is set.
            SaveParam_Flaq = true;
			
            EventLogs.WriteLine("[Flash5]Buy_comboBox2 =" + this.gl_comboBox2.ToString());

			Rectangle Dbar_W;

            // A saved index of 0, 1 or 2 selects ROD, FOK or IOC. Any other value leaves
            // comboBox2's text unchanged.
            switch (this.gl_comboBox2)
            {
                case 0:
                    this.comboBox2.Text = "ROD";
                    break;
                case 1:
                    this.comboBox2.Text = "FOK";
                    break;
                case 2:
                    this.comboBox2.Text = "IOC";
                    break;
            }
            EventLogs.WriteLine("[Flash5]Buy_comboBox4 =" + this.gl_comboBox4.ToString());
            // Here 0, 1 and 2 select 新倉, 平倉 and 自動 for the buy side; comboBox5 below uses the same
            // mapping for the sell side.
            switch (this.gl_comboBox4)
            {
                case 0:
                    this.comboBox4.Text = "新倉";
                    break;
                case 1:
                    this.comboBox4.Text = "平倉";
                    break;
                case 2:
                    this.comboBox4.Text = "自動";
                    break;
            }

            EventLogs.WriteLine("[Flash5]Sell_comboBox5 =" + this.gl_comboBox5.ToString());
            switch (this.gl_comboBox5)
            {
                case 0:
                    this.comboBox5.Text = "新倉";
                    break;
                case 1:
                    this.comboBox5.Text = "平倉";
                    break;
                case 2:
                    this.comboBox5.Text = "自動";
                    break;
            }
            EventLogs.WriteLine("[Flash5]Sell_comboBox6 =" + this.gl_comboBox6.ToString());

            // For the listed company code or the old TaiFex order channel, a saved 自動 choice
            // (index 2) is forced back to 新倉 (index 0). The stored index is changed as well, so
            // later reads of gl_comboBox4 agree with the combo.
            if (ClientLogin.CurrentClientLogin.xmlCOMPANY == "F021009"  ||DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.舊通路 )
            {
                if (this.gl_comboBox4 == 2)
                {
                    this.comboBox4.Text = "新倉";
                    this.gl_comboBox4 = 0;
                }
            }

            if (ClientLogin.CurrentClientLogin.xmlCOMPANY == "F021009" || DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.舊通路)
            {
                if (this.gl_comboBox5 == 2)
                {
                    this.comboBox5.Text = "新倉";
                    this.gl_comboBox5 = 0;
                }
            }

            // The sell-side time-in-force follows the same 0/1/2 to ROD/FOK/IOC mapping as
            // comboBox2.
            switch (this.gl_comboBox6)
            {
                case 0:
                    this.comboBox6.Text = "ROD";
                    break;
                case 1:
                    this.comboBox6.Text = "FOK";
                    break;
                case 2:
                    this.comboBox6.Text = "IOC";
                    break;
            }

            SaveParam_Flaq = false;
			
			
            // The host form is stretched to the full working-area height of the screen that holds
            // this control, excluding the taskbar.
            Dbar_W = System.Windows.Forms.Screen.GetWorkingArea(this);
            
            if (this.Parent != null)
                this.Parent.Height = Dbar_W.Height;

            // 保持小時、分、秒
            this.DealBoTime2 = DateTime.Now;
            // DealBoTime1 starts 200 ms after DealBoTime2. On every tick arrival it is overwritten
            // with the actual arrival time.
            this.DealBoTime1 = DateTime.Now.AddMilliseconds(200);
            this.FGColorSet();
			            
            // 清單式下單區
            zoomCell = new ZoomCell(_flex, comboBox3, textBox1, comboBox5, comboBox6, checkBox1, this.sfrmSetup.checkBox2, flashOrderCallback, Board,
                comboBox9, comboBox4, comboBox2, DetalhHT, cancelListCallback, htOrder,
                this._flex, this.PriceTable, this.BTdealcnt, this.STdealcnt, this.fenrenoSwitch, this.GridClick_flag, 
                this.sfrmSetup.checkBox21, this.checkBox2, this.textBox4 , this.sfrmSetup.checkBox22);
      
            // Each DoWork handler is attached before its worker is started. bgwWorker_Smart is
            // started here with progress reporting and cancellation enabled; no handler is
            // attached to it in this method.
            this.bgwWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwWorker_DoWork);
            this.bgwWorker.RunWorkerAsync();

            this.ClickQueWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ClickQueWorker1_DoWork);
            this.ClickQueWorker1.RunWorkerAsync();

            this.bgwWorker_Smart.WorkerReportsProgress = true;
            this.bgwWorker_Smart.WorkerSupportsCancellation = true;
            this.bgwWorker_Smart.RunWorkerAsync();

            // These flags are reset after the workers start; Pricingtimer_flag is set to true.
            DrawCell_flag = false;
            PriUpdate_flag = false;
            bfFiveEnter = false;
            this.Pricingtimer_flag = true;

           
                // This check uses RealClientLogin, while the next one uses CurrentClientLogin. The
                // later check sets flex1, groupBox18, tab 2's caption, button36, groupBox16,
                // groupBox17 and checkBox21 again, so its result decides those controls'
                // visibility.
                if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.開放鍵盤報價特殊權限) == 0)
                {
                    this.textBox4.Visible = false;
                    this.checkBox2.Visible = false;
                    this.button11.Visible = false;
                    this.label4.Visible = false;
                    this.sfrmSetup.checkBox15.Visible = false;
                    this.sfrmSetup.groupBox14.Visible = false;
                    this.sfrmSetup.groupBox13.Visible = false;
                    this.sfrmSetup.flex1.Visible = false;
                    this.sfrmSetup.groupBox18.Visible = false;
                    this.sfrmSetup.tabControl1.TabPages[2].Text = "";
                    this.button36.Visible = false;
                    this.sfrmSetup.groupBox16.Visible = false;
                    this.sfrmSetup.groupBox17.Visible = false;
                    this.sfrmSetup.checkBox21.Visible = false;
                }
                else
                {
                    this.textBox4.Visible = true;
                    this.checkBox2.Visible = true;
                    this.button11.Visible = true;
                    this.label4.Visible = true;
                    this.sfrmSetup.checkBox15.Visible = true;
                    this.sfrmSetup.groupBox14.Visible = true;
                    this.sfrmSetup.groupBox13.Visible = true;
                }

           
                //戰情加權權限，鍵盤下單權限請參考開放鍵盤報價權限進行restrict
                if (ClientLogin.CurrentClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.戰情室特殊權限) != 0)
                {
                    this.sfrmSetup.flex1.Visible = true;
                    this.sfrmSetup.groupBox18.Visible = true;
                    this.sfrmSetup.tabControl1.TabPages[2].Text = "鍵盤下單設定";
                    this.button36.Visible = true;
                    this.sfrmSetup.groupBox16.Visible = true;
                    this.sfrmSetup.groupBox17.Visible = true;
                    this.sfrmSetup.checkBox21.Visible = true;

                        // With this permission the window opens blocked: button36 shows 禁,
                        // StopAllInput_flag is set and the grid is disabled. Existing 已啟動熱鍵- or
                        // 輸入失效- prefixes are removed before 輸入失效- is added, so repeated loads
                        // don't stack prefixes.
                        this.button36.Text = "禁";
                        this.StopAllInput_flag = true;
                        this.button36.BackColor = System.Drawing.Color.Black;
                        this.button36.ForeColor = System.Drawing.Color.Yellow;
                        this._flex.Enabled = false;
                      
                        this.Parent.Text = this.Parent.Text.Replace("已啟動熱鍵-", "");
                        this.Parent.Text = this.Parent.Text.Replace("輸入失效-", "");
                        this.CanlBefOrder_String = "輸入失效-";

                        this.Parent.Text = this.CanlBefOrder_String + this.Parent.Text;
                        // bPrdname keeps the prefixed caption; the caption itself is overwritten
                        // at the end of this method.
                        this.bPrdname = this.Parent.Text; 
                    
                   
                }
                else
                {
                    this.sfrmSetup.flex1.Visible = false;
                    this.sfrmSetup.groupBox18.Visible = false;
                    this.sfrmSetup.tabControl1.TabPages[2].Text = "";
                    this.button36.Visible = false;
                    this.sfrmSetup.groupBox16.Visible = false;
                    this.sfrmSetup.groupBox17.Visible = false;
                    this.sfrmSetup.checkBox21.Visible = false;

                    // Without the permission, rows 1–12 of the key-binding grid are reset to their
                    // defaults, mostly 關閉, so hidden keyboard-order settings cannot stay active.
                    this.sfrmSetup.flex1[1, 1] = "關閉";
                    this.sfrmSetup.flex1[2, 1] = "關閉";
                    this.sfrmSetup.flex1[3, 1] = "關閉";
                    this.sfrmSetup.flex1[4, 1] = "關閉";
                    this.sfrmSetup.flex1[5, 1] = "Enter鍵";
                    this.sfrmSetup.flex1[6, 1] = "關閉";
                    this.sfrmSetup.flex1[7, 1] = "關閉";
                    this.sfrmSetup.flex1[8, 1] = "關閉";
                    this.sfrmSetup.flex1[9, 1] = "關閉";
                    this.sfrmSetup.flex1[10, 1] = "關閉";
                    this.sfrmSetup.flex1[11, 1] = "滑鼠右鍵並切換到口數位置";
                    this.sfrmSetup.flex1[12, 1] = "數字鍵";
                }

                if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.擴大反白區塊下單設定特殊權限) != 0)
                {
                    // checkBox25 is shown only when the RealClientLogin permission for the
                    // enlarged highlight-area ordering is nonzero.
                    this.sfrmSetup.checkBox25.Visible = true;
                }
                else
                {
                    this.sfrmSetup.checkBox25.Visible = false;
                }

                // 視窗關閉中將檢查觸價單是否已完全執行
                ((Form)this.Parent).Activated += new EventHandler(Flash5_Activated);
                ((Form)this.Parent).Deactivate += new EventHandler(Flash5_Deactivate);
                ((Form)this.Parent).FormClosing += new FormClosingEventHandler(Flash5_FormClosing);
            

             
            // The caption becomes comboBox3's text, a dash, and comboBox9's text, replacing any
            // prefix written above.
            if (this.Parent != null)
            {
                Parent.Text = comboBox3.Text + "-" + comboBox9.Text;
            }
            
        }


        /// <summary>
        /// A non-empty smart-order queue always cancels the close. Pending MIT or OCO orders each
        /// raise a Yes/No prompt, with No selected by default, and answering No cancels the close.
        /// Both prompts can appear; Yes on the second does not undo a cancel from the first. For
        /// example, with 2 MIT buys and 0 sells the first prompt reads 買：2筆，賣：0筆.
        /// </summary>
        private void Flash5_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 最後一次觸發還沒結束前關閉視窗
            if (this.Smart_Order_Que.Count != 0)
            {
                MessageBox.Show("智慧單　正在下單中，請稍候再關閉！（尚有" + this.Smart_Order_Que.Count.ToString() + "筆　未完成）", "系統警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }
            if (MIT_B_SortDic.Count != 0 || MIT_S_SortDic.Count != 0)
            {
                DialogResult result = MessageBox.Show("觸價單　尚有預掛單（買：" + MIT_B_SortDic.Count.ToString() + "筆，賣：" + MIT_S_SortDic.Count.ToString() + "筆）。" + "\r\n\r\n關閉視窗將取消觸價下單功能及設定，您確定關閉！？",
                                 "系統警告", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
            if (OCO_B_SortDic.Count != 0 || OCO_S_SortDic.Count != 0)
            {
                DialogResult result = MessageBox.Show("ＯＣＯ　尚有預掛單（買：" + OCO_B_SortDic.Count.ToString() + "筆，賣：" + OCO_S_SortDic.Count.ToString() + "筆）。" + "\r\n\r\n關閉視窗將取消ＯＣＯ下單功能及設定，您確定關閉！？",
                                 "系統警告", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Losing focus stops and disables the DownCunt timer, clears NumDownCunt and resets the
        /// input and panel colours. It also drops the host form's TopMost.
        /// </summary>
        private void Flash5_Deactivate(object sender, EventArgs e)
        {
            
            this.DownCunt.Stop();
            this.DownCunt.Enabled = false;
            this.NumDownCunt = false;

            this.textBox1.BackColor = System.Drawing.Color.White;//強制失去輸入框【口】的焦點時，移除輸入框【口】的背景焦點顏色
            this.textBox1.ForeColor = System.Drawing.Color.Black; //強制失去輸入框【口】的焦點時，移除輸入框【口】的前景焦點顏色
            this.numericUpDown1.BackColor = System.Drawing.Color.White;//強制失去輸入框【口】的焦點時，移除輸入框【口】的背景焦點顏色
            this.numericUpDown1.ForeColor = System.Drawing.Color.Black; //強制失去輸入框【口】的焦點時，移除輸入框【口】的前景焦點顏色
            this.panel20.BackColor = System.Drawing.Color.LightGray;
            this.panel21.BackColor = System.Drawing.Color.LightGray;
            this.panel22.BackColor = System.Drawing.Color.LightGray;
            this.panel23.BackColor = System.Drawing.Color.LightGray;
            ((Form)this.Parent).TopMost = false;
        }

        /// <summary>
        /// On activation the four panels take the colour of textBox11 on the setup form, unless
        /// checkBox23 there is checked.
        /// </summary>
        private void Flash5_Activated(object sender, EventArgs e)
        {
           
            if (this.sfrmSetup.checkBox23.Checked == false)
            {
                this.panel20.BackColor = this.sfrmSetup.textBox11.BackColor;
                this.panel21.BackColor = this.sfrmSetup.textBox11.BackColor;
                this.panel22.BackColor = this.sfrmSetup.textBox11.BackColor;
                this.panel23.BackColor = this.sfrmSetup.textBox11.BackColor;
            }
        }
		
        /// <summary>
        /// FlagChk runs first, and all column indices here must match the names assigned in
        /// Flash_Load. Hidden are the spare, profit and loss columns on both sides, the helper
        /// columns 21–26, and the bid/ask columns 9 and 11.
        /// </summary>
        private void GridSet()
        {
            FlagChk();

            this._flex.Cols[0].Visible = false;//備２
            this._flex.Cols[1].Visible = false;//備１
            this._flex.Cols[19].Visible = false;
            this._flex.Cols[20].Visible = false;
            this._flex.Cols[2].Visible = false;//利
            this._flex.Cols[3].Visible = false;//損
            this._flex.Cols[17].Visible = false;
            this._flex.Cols[18].Visible = false;
            this._flex.Cols[21].Visible = false;//檔位
            this._flex.Cols[22].Visible = false;
            this._flex.Cols[23].Visible = false;
            this._flex.Cols[24].Visible = false;
            this._flex.Cols[25].Visible = false;
            this._flex.Cols[26].Visible = false;

            this._flex.Cols[9].Visible = false;
            this._flex.Cols[11].Visible = false;

            this._flex.ExtendLastCol = true;
            this._flex.Focus();
            // Row 1 is the summary row. The price cell reads TOTAL, the order, working and filled
            // counts start at 0, and the trigger and O columns on both sides show 全刪.
            this._flex[1, 10] = "TOTAL";
            this._flex[1, 7] = "0";
            this._flex[1, 13] = "0";
            this._flex[1, 8] = "0";
            this._flex[1, 12] = "0";
            this._flex[1, 6] = "0";
            this._flex[1, 14] = "0";
            this._flex[1, 5] = "全刪";
            this._flex[1, 15] = "全刪";
            this._flex[1, 4] = "全刪";
            this._flex[1, 16] = "全刪";
        }

        /// <summary>
        /// These tooltip settings apply to every tip shown through ttTip; AutoPopDelay is 5000 ms.
        /// </summary>
        private void tipSet()
        {
            this.ttTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.ttTip.ForeColor = System.Drawing.Color.Blue;
            this.ttTip.BackColor = System.Drawing.Color.LightGray;
            this.ttTip.AutoPopDelay = 5000;
            this.ttTip.ToolTipTitle = "訊息";
        }

        /// <summary>
        /// The raw integer is divided by 10 to the FixPoint before formatting. With FixPoint 2, a
        /// value of 12345 becomes 123.45 and is passed as a float to the formatter.
        /// </summary>
        private string displayValue(QuotationBoard qb, double data)
        {

            data = data / Math.Pow(10, qb.FixPoint);
            string s = Display.FixPointToString((float)data, qb.FixPoint,
                (int)qb.Denominator);
            if (s == "--")
                return "0";

            else
            {
                // An apostrophe means the formatter used fractional notation for the Denominator.
                // The string is turned back into a decimal and formatted with FixPoint decimals;
                // for FixPoint 2 the pattern is "0.".PadRight(4,'0'), which gives 0.00.
                if (s.IndexOf("'") >= 0)
                {
                    double tttt = Display.FixStringToFloat_Flash10(s, (int)qb.Denominator);
                    s = tttt.ToString();
                    s = Convert.ToDouble(s).ToString("0.".PadRight(qb.FixPoint + 2, '0'));                   
                }
                return s;
            }
        }
		
		//----傳入舊值傳個新值格式---
        private static string FixStringToFixString2(string sFixPrice)
        {
            string sRetFixPrice = sFixPrice;
            string[] tmpPriceArray = sFixPrice.Split('\'');
            string tmpInt = "";
            string tmpFrac = "";
            if (tmpPriceArray.Length == 2)
            {
                tmpInt = tmpPriceArray[0];
                tmpFrac = tmpPriceArray[1];

                if (tmpInt != "" && tmpFrac != "")
                {
                    tmpFrac = Convert.ToDouble(tmpFrac).ToString();
                    if (tmpFrac == "0")
                        sRetFixPrice = tmpInt;
                    else
                        sRetFixPrice = tmpInt + "'" + tmpFrac;
                }
            }

            return sRetFixPrice;
        }
    }
}
