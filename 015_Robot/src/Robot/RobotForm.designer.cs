using System;
using System.Data;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Serialization;

using Jalnotec.Common;
using Jalnotec.Client;
using Rensaren.Common;

using DALREBEX.ETCLibrary;



namespace Robot {
    /// <summary>
    /// RobotForm 的摘要描述。
    /// </summary>
    /// 
    public partial class RobotForm : System.Windows.Forms.Form {

        /// <summary>
        /// 儲存版面
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="layoutState"></param>
        public void SaveLayoutData(string filename, Robot.LayoutState layoutState) {
            try {
                //儲存前先備份舊有的版面配置
                if (File.Exists("Data\\MainLayout.bin") && File.Exists("Data\\MainLayout.bin.xml")) {
                    File.Copy("Data\\MainLayout.bin", "Backup\\MainLayout.bin", true);
                    File.Copy("Data\\MainLayout.bin.xml", "Backup\\MainLayout.bin.xml", true);
                }
                //儲存新的版面配置
                Stream fsWrite = new FileStream(filename, FileMode.Create);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fsWrite, layoutState);
                fsWrite.Close();
            }
            catch (Exception e) {
                EventLogs.WriteErrorLog("儲存版面配置BIN檔案SaveLayoutData(layoutState) " + e.Message);
            }
        }

        /// <summary>
        /// 目的:讀取使用者的版面設定檔
        /// 根據輸入的Layout??去開啟,但出錯則重新開啟prerious version,
        /// 並且在開啟後按照版面進行版面配置
        /// </summary>
        /// <param name="filename"></param>
        private void LoadDefaultLayout(string filename) {
            Robot.LayoutState layoutState = null;
            RobotForm.LayoutState layoutPreState = null;
            DataSet dataSet = null;
            try {
                #region 讀取版面設定檔 新規格
                BinaryFormatter bf = new BinaryFormatter();
                FileStream fsread;

                fsread = new FileStream(filename, FileMode.Open, FileAccess.Read);
                try {
                    //讀取版面設定檔
                    layoutState = (Robot.LayoutState) bf.Deserialize(fsread);
                } catch (SerializationException e) {
                    EventLogs.WriteLine("LoadDefaultLayout() SerializationException : \t" + e.Message);
                } catch (InvalidCastException e) {
                    EventLogs.WriteLine("LoadDefaultLayout() InvalidCastException : \t" + e.Message);
                } catch (Exception e) {
                    EventLogs.WriteLine("LoadDefaultLayout() bf.Deserialize(fsread) : \t" + e.ToString());
                } finally {
                    fsread.Close();
                }
                #endregion

                #region 讀取版面設定檔 舊規格
                if (layoutState == null) {
                    EventLogs.WriteLine("讀取舊規格LayoutInput_previous ");
                    try {
                        fsread = new FileStream(filename, FileMode.Open, FileAccess.Read);
                        layoutPreState = (RobotForm.LayoutState)bf.Deserialize(fsread);
                    } catch (SerializationException e) {
                        EventLogs.WriteLine("LoadDefaultLayout() LayoutState_previous SerializationException : \t" + e.Message);
                    } catch (InvalidCastException e) {
                        EventLogs.WriteLine("LoadDefaultLayout() InvalidCastException : \t" + e.Message);
                    } catch (Exception e) {
                        EventLogs.WriteLine("LoadDefaultLayout() LayoutState_previous bf.Deserialize(fsread) : \t" + e.Message);
                    } finally {
                        fsread.Close();
                    }
                    if (layoutPreState != null) {
                        EventLogs.WriteLine("轉換舊規格LayoutInput_previous to LayoutInput");
                        try {
                            layoutState = new Robot.LayoutState(layoutPreState.Width, layoutPreState.Height, layoutPreState.Left, layoutPreState.Top);
                            foreach (RobotForm.FrameLayout vFrame in layoutPreState.FrameLayoutList) {
                                Robot.FrameLayout frame = new Robot.FrameLayout(vFrame.Name, vFrame.Width, vFrame.Height, vFrame.Left, vFrame.Top, vFrame.Father);
                                layoutState.AddFrame(frame);
                            }
                            foreach (RobotForm.FormLayout vForm in layoutPreState.FormLayoutList) {
                                Robot.FormLayout form = new Robot.FormLayout(vForm.Name, vForm.Width, vForm.Height, vForm.Left, vForm.Top);
                                layoutState.AddForm(form);
                            }
                        } catch (Exception e) {
                            EventLogs.WriteLine("LoadDefaultLayout() LayoutState_previous finally : \t" + e.ToString());
                        }
                    }
                }
                #endregion

                #region 讀取使用者的自訂行情表版面配置Layout??.xml
                try {
                    dataSet = new DataSet("Layout");
                    if (File.Exists(filename + ".xml")) {
                        dataSet.ReadXml(filename + ".xml", XmlReadMode.ReadSchema);
                    }
                } catch (Exception e) {
                    EventLogs.WriteLine("讀取使用者的自訂行情表版面配置Layout??.xml : " + e.ToString());
                }
                #endregion

                #region 配置版面
                if (layoutState != null) {
                    EventLogs.WriteLine("配置上次使用版面:" + filename);
                    SetupLayout(layoutState, dataSet);
                }
                else {
                    EventLogs.WriteLine("使用預設版面");
                    SetupLayout3();
                }
                #endregion
            } catch (Exception e) {
                EventLogs.WriteLine(e.ToString());
            }
        }

        public void SetupLayout(Robot.LayoutState LayoutInput, System.Data.DataSet dsLayout) {
            
            if (LayoutInput == null)
                return;

            try {

                this.SuspendLayout();

                ClearFrames();
                System.GC.Collect();

                this.Left = LayoutInput.Left;
                this.Top = LayoutInput.Top;
                this.Width = LayoutInput.Width;
                this.Height = LayoutInput.Height;


                panelCenter.SuspendLayout();

                for (int k = 0; k < LayoutInput.FrameLayoutList.Count; k++) {
                    
                    Robot.FrameLayout i = (Robot.FrameLayout)LayoutInput.FrameLayoutList[k];
                    if (i.Father == "" && i.Name != "") {
                        Panel panel = new Panel();
                        panel.Name = i.Name;
                        panel.Left = i.Left;
                        panel.Top = i.Top;
                        panel.Width = i.Width;
                        panel.Height = i.Height;
                        panel.Dock = i.dock;
                        panel.AutoScroll = true;
                        panel.Tag = i;

                        Splitter splitter = new Splitter();

                        if (panel.Dock != DockStyle.Fill && panel.Dock != DockStyle.None) {
                            splitter.Dock = panel.Dock;
                            panelCenter.Controls.Add(splitter);
                        }
                        panelCenter.Controls.Add(panel);
                    }//end of is father
                }

                
                for (int k = 0; k < LayoutInput.FrameLayoutList.Count; k++) {


                    Robot.FrameLayout i = (Robot.FrameLayout)LayoutInput.FrameLayoutList[k];
                    if (i.Father != "" && i.Name != "") { //is children
                        System.Windows.Forms.Panel panel = new System.Windows.Forms.Panel();

                        panel.Name = i.Name;
                        panel.Left = i.Left;
                        panel.Top = i.Top;
                        panel.Width = i.Width;
                        panel.Height = i.Height;
                        panel.Dock = i.dock;
                        panel.AutoScroll = true;
                        panel.Tag = i;

                        for (int m = 0; m < panelCenter.Controls.Count; m++) {

                            if (panelCenter.Controls[m].Name == i.Father) {
                                System.Windows.Forms.Splitter splitter = new System.Windows.Forms.Splitter();
                                if (panel.Dock != System.Windows.Forms.DockStyle.Fill && panel.Dock != System.Windows.Forms.DockStyle.None) {
                                    splitter.Dock = panel.Dock;
                                    panelCenter.Controls[m].Controls.Add(splitter);
                                }
                                panelCenter.Controls[m].Controls.Add(panel);
                                break;
                            }

                            for (int n = 0; n < panelCenter.Controls[m].Controls.Count; n++) {
                                if (panelCenter.Controls[m].Controls[n].Name == i.Father) {
                                    System.Windows.Forms.Splitter splitter = new System.Windows.Forms.Splitter();
                                    if (panel.Dock != System.Windows.Forms.DockStyle.Fill && panel.Dock != System.Windows.Forms.DockStyle.None) {
                                        splitter.Dock = panel.Dock;
                                        panelCenter.Controls[m].Controls[n].Controls.Add(splitter);
                                    }
                                    panelCenter.Controls[m].Controls[n].Controls.Add(panel);
                                    break;
                                }

                                for (int l = 0; l < panelCenter.Controls[m].Controls[n].Controls.Count; l++) {
                                    if (panelCenter.Controls[m].Controls[n].Controls[l].Name == i.Father) {
                                        System.Windows.Forms.Splitter splitter = new System.Windows.Forms.Splitter();
                                        if (panel.Dock != System.Windows.Forms.DockStyle.Fill && panel.Dock != System.Windows.Forms.DockStyle.None) {
                                            splitter.Dock = panel.Dock;
                                            panelCenter.Controls[m].Controls[n].Controls[l].Controls.Add(splitter);
                                        }
                                        panelCenter.Controls[m].Controls[n].Controls[l].Controls.Add(panel);
                                        break;
                                    }

                                    for (int o = 0; o < panelCenter.Controls[m].Controls[n].Controls[l].Controls.Count; o++) {
                                        if (panelCenter.Controls[m].Controls[n].Controls[l].Controls[o].Name == i.Father) {
                                            System.Windows.Forms.Splitter splitter = new System.Windows.Forms.Splitter();
                                            if (panel.Dock != System.Windows.Forms.DockStyle.Fill && panel.Dock != System.Windows.Forms.DockStyle.None) {
                                                splitter.Dock = panel.Dock;
                                                panelCenter.Controls[m].Controls[n].Controls[l].Controls[o].Controls.Add(splitter);
                                            }
                                            panelCenter.Controls[m].Controls[n].Controls[l].Controls[o].Controls.Add(panel);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }//end of for     --------------------end-------------------------

                panelCenter.ResumeLayout();

                Panel PanelLayout;
                Robot.FrameLayout PanelLayoutInfo;
                for (int m = 0; m < panelCenter.Controls.Count; m++) {
                    PanelLayout = null;
                    PanelLayoutInfo = null;

                    try {
                        if (panelCenter.Controls[m] is Panel) {
                            PanelLayout = (Panel)panelCenter.Controls[m];
                            if (isPanelLayout(PanelLayout.Name)) {
                                PanelLayoutInfo = (Robot.FrameLayout)PanelLayout.Tag;
                                continue;
                            }

                            //============================
                            for (int n = 0; n < panelCenter.Controls[m].Controls.Count; n++) {
                                try {
                                    if (panelCenter.Controls[m].Controls[n] is Panel) {
                                        PanelLayout = (Panel)panelCenter.Controls[m].Controls[n];
                                        if (isPanelLayout(PanelLayout.Name)) {
                                            PanelLayoutInfo = (Robot.FrameLayout)PanelLayout.Tag;
                                            continue;
                                        }

                                        //============================
                                        for (int l = 0; l < panelCenter.Controls[m].Controls[n].Controls.Count; l++) {
                                            try {
                                                if (panelCenter.Controls[m].Controls[n].Controls[l] is Panel) {
                                                    PanelLayout = (Panel)panelCenter.Controls[m].Controls[n].Controls[l];
                                                    if (isPanelLayout(PanelLayout.Name)) {
                                                        PanelLayoutInfo = (Robot.FrameLayout)PanelLayout.Tag;
                                                        continue;
                                                    }

                                                    //============================
                                                    for (int o = 0; o < panelCenter.Controls[m].Controls[n].Controls[l].Controls.Count; o++) {
                                                        try {
                                                            if (panelCenter.Controls[m].Controls[n].Controls[l].Controls[o] is Panel) {
                                                                PanelLayout = (Panel)panelCenter.Controls[m].Controls[n].Controls[l].Controls[o];
                                                                if (isPanelLayout(PanelLayout.Name)) {
                                                                    PanelLayoutInfo = (Robot.FrameLayout)PanelLayout.Tag;
                                                                    continue;
                                                                }
                                                            }
                                                        }//end of try components
                                                        catch (Exception e5) {
                                                            EventLogs.WriteLine("SetupLayout() : panel : " + m + " " + n + "  " + l + "  " + o + "   " + PanelLayout.Name + " father=" + PanelLayoutInfo.Father + "\t" + e5.ToString());
                                                        }
                                                    }
                                                }
                                            }//end of try
                                            catch (Exception e4) {
                                                EventLogs.WriteLine("SetupLayout() : panel : " + m + " " + n + "  " + l + "  " + PanelLayout.Name + " father=" + PanelLayoutInfo.Father + "\t" + e4.ToString());
                                            }
                                        }
                                    }
                                }//end of try
                                catch (Exception e3) {
                                    EventLogs.WriteLine("SetupLayout() : panel : " + m + " " + n + "  " + PanelLayout.Name + " father=" + PanelLayoutInfo.Father + "\t" + e3.ToString());
                                }
                            }
                        }//end of if  panel control
                    } catch (Exception e) {
                        EventLogs.WriteLine("SetupLayout() : panel : " + m + "   " + PanelLayout.Name + " father=" + PanelLayoutInfo.Father + "\t" + e.ToString());
                    }
                }//end of for
                panelCenter.SuspendLayout();
                for (int m = 0; m < panelCenter.Controls.Count; m++) {
                    if (panelCenter.Controls[m] is Panel) {
                        PanelLayout = null;
                        PanelLayoutInfo = null;
                        try {
                            PanelLayout = (Panel)panelCenter.Controls[m];
                            if (isPanelLayout(PanelLayout.Name)) {
                                PanelLayoutInfo = (Robot.FrameLayout)PanelLayout.Tag;
                                PanelLayoutInfo.Width = PanelLayout.Width;
                                PanelLayoutInfo.Height = PanelLayout.Height;

                                DataTable dataTable = null;
                                if (PanelLayoutInfo.QoutationBoardKey != System.Guid.Empty && dsLayout != null && dsLayout.Tables.Count > 0)
                                    dataTable = dsLayout.Tables[(PanelLayoutInfo.QoutationBoardKey).ToString()];
                                AddPanelLayout(PanelLayout, PanelLayoutInfo, dataTable);
                                continue;
                            }//isPanelLayout(PanelLayout.Name) 

                            //============================
                            for (int n = 0; n < panelCenter.Controls[m].Controls.Count; n++) {
                                try {
                                    if (panelCenter.Controls[m].Controls[n] is Panel) {
                                        PanelLayout = (Panel)panelCenter.Controls[m].Controls[n];
                                        if (isPanelLayout(PanelLayout.Name)) {
                                            PanelLayoutInfo = (Robot.FrameLayout)PanelLayout.Tag;
                                            PanelLayoutInfo.Width = PanelLayout.Width;
                                            PanelLayoutInfo.Height = PanelLayout.Height;

                                            System.Data.DataTable dataTable = null;
                                            if (PanelLayoutInfo.QoutationBoardKey != System.Guid.Empty && dsLayout != null && dsLayout.Tables.Count > 0)
                                                dataTable = dsLayout.Tables[(PanelLayoutInfo.QoutationBoardKey).ToString()];
                                            AddPanelLayout(PanelLayout, PanelLayoutInfo, dataTable);
                                            continue;
                                        }//isPanelLayout(PanelLayout.Name) 

                                        //============================
                                        for (int l = 0; l < panelCenter.Controls[m].Controls[n].Controls.Count; l++) {
                                            try {
                                                if (panelCenter.Controls[m].Controls[n].Controls[l] is Panel) {
                                                    PanelLayout = (Panel)panelCenter.Controls[m].Controls[n].Controls[l];
                                                    if (isPanelLayout(PanelLayout.Name)) {
                                                        PanelLayoutInfo = (Robot.FrameLayout)PanelLayout.Tag;
                                                        PanelLayoutInfo.Width = PanelLayout.Width;
                                                        PanelLayoutInfo.Height = PanelLayout.Height;
                                                        System.Data.DataTable dataTable = null;
                                                        if (PanelLayoutInfo.QoutationBoardKey != System.Guid.Empty && dsLayout != null && dsLayout.Tables.Count > 0)
                                                            dataTable = dsLayout.Tables[(PanelLayoutInfo.QoutationBoardKey).ToString()];
                                                        AddPanelLayout(PanelLayout, PanelLayoutInfo, dataTable);
                                                        continue;
                                                    }//isPanelLayout(PanelLayout.Name) 

                                                    //============================
                                                    for (int o = 0; o < panelCenter.Controls[m].Controls[n].Controls[l].Controls.Count; o++) {
                                                        try {
                                                            if (panelCenter.Controls[m].Controls[n].Controls[l].Controls[o] is Panel) {
                                                                PanelLayout = (Panel)panelCenter.Controls[m].Controls[n].Controls[l].Controls[o];
                                                                if (isPanelLayout(PanelLayout.Name)) {
                                                                    PanelLayoutInfo = (Robot.FrameLayout)PanelLayout.Tag;
                                                                    PanelLayoutInfo.Width = PanelLayout.Width;
                                                                    PanelLayoutInfo.Height = PanelLayout.Height;
                                                                    System.Data.DataTable dataTable = null;
                                                                    if (!PanelLayoutInfo.QoutationBoardKey.Equals(null) && dsLayout != null && dsLayout.Tables.Count > 0)
                                                                        dataTable = dsLayout.Tables[(PanelLayoutInfo.QoutationBoardKey).ToString()];
                                                                    AddPanelLayout(PanelLayout, PanelLayoutInfo, dataTable);
                                                                    continue;
                                                                }
                                                            }
                                                        }//end of try components
                                                        catch (Exception e5) {
                                                            EventLogs.WriteLine("SetupLayout() : components : " + m + " " + n + "  " + l + "  " + o + "   " + PanelLayout.Name + " father=" + PanelLayoutInfo.Father + "\t" + e5.ToString());
                                                        }
                                                    }
                                                }
                                            }//end of try
                                            catch (Exception e4) {
                                                EventLogs.WriteLine("SetupLayout() : components : " + m + " " + n + "  " + l + "  " + PanelLayout.Name + " father=" + PanelLayoutInfo.Father + "\t" + e4.ToString());
                                            }
                                        }
                                    }
                                }//end of try
                                catch (Exception e3) {
                                    EventLogs.WriteLine("SetupLayout() : components : " + m + " " + n + "  " + PanelLayout.Name + " father=" + PanelLayoutInfo.Father + "\t" + e3.ToString());
                                }

                            }//end of for -------------------------

                        }
                        catch (Exception e) {
                            EventLogs.WriteLine("SetupLayout() : components : " + m + "   " + PanelLayout.Name + " father=" + PanelLayoutInfo.Father + "\t" + e.ToString());
                        }
                    }//end of if  panel control
                }//end of for     --------------------end-----------------------
                panelCenter.ResumeLayout();

                int nextFormOffset = 0;
                try {
                    foreach (Robot.FormLayout FormState in LayoutInput.FormLayoutList) {
                        try {
                            try {

                                int oldTop = 0;
                                int oldLeft = 0;
                                int oldWidth = 0;
                                int oldHeight = 0;
                                if (System.Windows.Forms.Screen.AllScreens.Length <= 2) {
                                    string targetStr = "";
                                    oldTop = FormState.Top;
                                    oldLeft = FormState.Left;
                                    oldWidth = FormState.Width;
                                    oldHeight = FormState.Height;
                                    if (FormState.Top < -100 || FormState.Left < -100) {
                                        nextFormOffset += 50;
                                    }
                                    if (FormState.Top < -100)
                                        FormState.Top = 0;
                                    if (FormState.Left < -100)
                                        FormState.Left = nextFormOffset;

                                    if (FormState.Width < 60)
                                        FormState.Width = 300;
                                    if (FormState.Height < 60)
                                        FormState.Height = 600;
                                    if (oldTop != FormState.Top || oldLeft != FormState.Left || oldWidth != FormState.Width || oldHeight != FormState.Height) {
                                        targetStr = "SetupLayout() : " + FormState.Name + "\t\t" + oldTop + "\t," + oldLeft + "\t," + oldWidth + "\t," + oldHeight;
                                        targetStr += "\t\t" + FormState.Top + "\t," + FormState.Left + "\t," + FormState.Width + "\t," + FormState.Height;
                                        EventLogs.WriteLine(targetStr);
                                    }
                                }
                            } catch (Exception e) {
                                EventLogs.WriteLine(" SetupLayout() Exception : " + e.ToString());
                            }

                            switch (FormState.Name) {
                                case "StockIndexInfo"://指數盤勢
                                    openStockIndeInfo(FormState.Width, FormState.Height, FormState.Left, FormState.Top, FormState);
                                    break;
                                case "SpecOrderMonitor":
                                    openSpecOrderMonitor(FormState.Width, FormState.Height, FormState.Left, FormState.Top, FormState);
                                    break;
                                case "MTK334Form"://股市快報(情報)
                                    openMTK334(FormState.Left, FormState.Top, FormState.Width, FormState.Height);
                                    break;
                                case "QuotationForm"://行情
                                    OpenQuotationBoardForm(FormState, dsLayout.Tables[(FormState.QoutationBoardKey).ToString()]);
                                    break;
                                case "TechcontrolForm":
                                    OpenTechlineControlForm(FormState.Width, FormState.Height, FormState.Left, FormState.Top, FormState);
                                    break;
                                case "WavecontrolForm":
                                    OpenWaveControlForm(FormState.Width, FormState.Height, FormState.Left, FormState.Top, FormState);
                                    break;
                                case "QuoteWaveForm":
                                    OpenQuoteWaveForm(FormState.Width, FormState.Height, FormState.Left, FormState.Top, FormState);
                                    break;
                                case "News":
                                    OpenNewsForm(FormState.Width, FormState.Height, FormState.Left, FormState.Top);
                                    break;
                                case "Mandate"://下單錄入表
                                    OpenOrderForm(FormState.Width, FormState.Height, FormState.Left, FormState.Top);
                                    break;
                                case "Mandate_Small"://單一小單
                                    OpenOrderSmallForm(FormState.Width, FormState.Height, FormState.Left, FormState.Top);
                                    break;
                                case "SimpleOrder":
                                    OpenSimpleOrderForm(FormState.Width, FormState.Height, FormState.Left, FormState.Top);
                                    break;
                                case "MultiOrderGrid":
                                    OpenMultiOrderGrid(FormState.Width, FormState.Height, FormState.Left, FormState.Top);
                                    break;
                                case "ReportForm":
                                    OpenReportForm(FormState.Width, FormState.Height, FormState.Left, FormState.Top);
                                    break;
                                case "OMSReportForm":
                                    OpenOMSReportForm(FormState.Width, FormState.Height, FormState.Left, FormState.Top);
                                    break;
                                case "OptionQuotation":
                                    OpenOptionQuotation(FormState.Width, FormState.Height, FormState.Left, FormState.Top);
                                    break;
                                case "OptionPriceBoardByPrice":
                                    OpenOptionQuotationByPrice(FormState.Width, FormState.Height, FormState.Left, FormState.Top);
                                    break;
                                case "OptionOI":
                                    OpenOptionOpens(FormState.Width, FormState.Height, FormState.Left, FormState.Top);
                                    break;
                                case "OptionAnalyze":
                                    OpenOptionAnalyze(FormState.Width, FormState.Height, FormState.Left, FormState.Top);
                                    break;
                                case "AlarmForm":
                                    OpenAlarmForm(FormState.Width, FormState.Height, FormState.Left, FormState.Top);
                                    break;
                                case "FlashOrderForm2":
                                    OpenFlashOrder2_Form(FormState.Width, FormState.Height, FormState.Left, FormState.Top, FormState);
                                    break;
                                case "FlashOrderForm3":
                                    OpenFlashOrder5_Form(FormState.Width, FormState.Height, FormState.Left, FormState.Top, FormState);
                                    break;
                                case "FlashOrderForm5":
                                    OpenFlashOrder5_Form(FormState.Width, FormState.Height, FormState.Left, FormState.Top, FormState);
                                    break;
                                case "CNetForm":
                                    OpenCNet_Form(FormState.Width, FormState.Height, FormState.Left, FormState.Top, FormState);
                                    break;
                                case "QueryTrade":
                                    OpenQueryTradeForm(mItemQueryTrade.Text, FormState);
                                    break;
                            }//end of switch
                        } catch (Exception e) {
                            EventLogs.WriteLine("SetupLayout() : foreach open form : " + e.ToString());
                        }
                    }//end of foreach
                }//end of try
                catch (Exception e) {
                    EventLogs.WriteLine("SetupLayout() : foreach : " + e.ToString());
                }
            }//end of try
            catch (Exception e) {

                #region 出錯則重新配置預設版面
                try {
                    EventLogs.WriteLine("載入預設的版面配置 : " + e.ToString());
                    System.GC.Collect();
                    SetupLayout3();
                } catch (Exception e2) {
                    EventLogs.WriteErrorLog("SetupLayout(): catch error " + e2.ToString());
                }
                #endregion
            }

            this.ResumeLayout();
        }

        #region ahc baseon
        private void tSpeedyThread()
        {
            InitializeSendOrderAPI();

            while (Thread.CurrentThread.IsAlive)
            {
                Thread.Sleep(1);
                Application.DoEvents();
            }
        }

        private void ClearFrames2()
        {
            try
            {
                while (panelCenter.Controls.Count > 0)
                {
                    if (panelCenter.Controls[0] is Rensaren.Common.CommonUIRule) {
                        Rensaren.Common.CommonUIRule CU = (Rensaren.Common.CommonUIRule)panelCenter.Controls[0];
                        CU.Close();
                    }
                    if (panelCenter.Controls[0].Controls.Count > 0 && (panelCenter.Controls[0] is Panel)) {
                        RemoteControls2(panelCenter.Controls[0]);
                    }
                    panelCenter.Controls.RemoveAt(0);
                }
                panelCenter.Controls.Clear();
            }
            catch (Exception e)
            {
                Jalnotec.Common.EventLogs.WriteErrorLog("版面變更時清除Frames的控制項 : " + e.ToString());
            }
        }

        private void RemoteControls2(Control control)
        {
            try
            {
                while (control.Controls.Count > 0)
                {
                    if (control.Controls[0] is Rensaren.Common.CommonUIRule)
                    {
                        Rensaren.Common.CommonUIRule CU = (Rensaren.Common.CommonUIRule)control.Controls[0];
                        CU.Close();
                        control.Controls.Remove((Control)CU);
                    }
                    else if (control.Controls[0] is Panel)
                    {
                        RemoteControls2(control.Controls[0]);
                        control.Controls.RemoveAt(0);
                    }
                    else
                    {
                        control.Controls.RemoveAt(0);
                    }
                }
            }
            catch (Exception e)
            {
                Jalnotec.Common.EventLogs.WriteErrorLog("遞迴移除控制項 : " + e.ToString());
            }
        }

        private void ClearFrames() {
            try {
                Control con = null;
                while (panelCenter.Controls.Count > 0) {
                    con = (Control)panelCenter.Controls[0];

                    if (con == null) {
                        try {
                            panelCenter.Controls.RemoveAt(0);
                        } catch (Exception e) {
                            EventLogs.WriteLine("ClearFrames() CommonUIRule (ControlObj==null) : " + e.Message);
                        }
                        continue;
                    }
                    if (con is Rensaren.Common.CommonUIRule) {
                        try {  
                            Rensaren.Common.CommonUIRule DockControlObj = (Rensaren.Common.CommonUIRule)con;
                            DockControlObj.Close();
                            panelCenter.Controls.Remove(con);
                        } catch (Exception e) {
                            EventLogs.WriteLine("ClearFrames() CommonUIRule : " + e.Message);
                        }
                        continue;
                    } else if (con.Controls.Count > 0 && (con is Panel)) {
                        RemoveControls(con);
                    } 
                    try {
                        panelCenter.Controls.RemoveAt(0);
                    } catch (Exception e) {
                        EventLogs.WriteLine("ClearFrames() Panel or another : panel.Name=" + con.Name + "\n" + e.Message);
                    }
                }//end of while

                panelCenter.Controls.Clear();
            } catch (Exception e) {
                Jalnotec.Common.EventLogs.WriteErrorLog("版面變更時清除Frames的控制項 : " + e.ToString());
            }
        }
        #endregion

    }
}
