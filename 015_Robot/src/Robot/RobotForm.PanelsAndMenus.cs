/*
 * Builds, tears down and recolors the views hosted in the main form's panels, relabels its menus
 * when the language changes, links multi-order sending to open report views, and sets the system
 * clock from time servers. Panel names act as keys: isPanelLayout says which names are layout
 * panels, AddPanelLayout builds the matching view from a FrameLayout record and a DataTable, and
 * RemoveControls recursively closes and disposes whatever a container holds. RenewColors and
 * ChangeLanguage first load new settings into shared static holders (Colors,
 * TechLine.ColorSettings, LocalString, AppSets) and then walk the form's lists of open views so
 * that each one picks them up. runNTPClient tries servers in order until one connects, and it sets
 * the clock only when the measured offset is within one hour.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;
using Jalnotec.UI;
using Jalnotec.Client;
using Jalnotec.Common;
using System.IO;
using System.Web;
using DALREBEX.Win32;
using Microsoft.DirectX.DirectSound;


using Rensaren.Common;
using Rensaren.Browser;
using Rensaren.Order;
using Rensaren.Query;
using Rensaren.News;
using TPriceReport;
using System.Configuration;

namespace Robot
{
    public partial class RobotForm : System.Windows.Forms.Form
    {
        #region Process ChildForm List

        /// <summary>
        /// Empties a container by always taking its first child until none remain. Each branch must
        /// take the child out of control.Controls, or the while loop would pick the same child
        /// again. CommonUIRule children are closed, other non-panel controls are disposed, and
        /// nested panels are emptied recursively before they are removed and disposed. A failure on
        /// one child is logged and the loop moves on. Only an exception outside the per-child
        /// handlers ends the loop, and that one is logged at error level.
        /// </summary>
        private void RemoveControls(Control control)
        {
            // The name is captured once, so every log line identifies the outer container even
            // while its children are being removed.
            string panel = control.Name;
            try
            {
                Control c = null;

                while (control.Controls.Count > 0)
                {
                    c = control.Controls[0];

                    if (c == null)
                    {
                        try
                        {
                            panelCenter.Controls.RemoveAt(0);
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("RemoveControls() CommonUIRule (ControlObj==null) : Panel.Name = " + panel + "\n" + ex.ToString());
                        }
                        continue;
                    }

                    // CommonUIRule views get Close() rather than a bare Dispose, which lets them
                    // run their own shutdown before they are detached.
                    if (c is CommonUIRule)
                    {
                        try
                        {
                            CommonUIRule control1 = (CommonUIRule)c;
                            control1.Close();
                            // Removal is guarded by Contains because the child may already be out
                            // of the collection after Close(). If it were left in, the next pass
                            // would take it again as Controls[0].
                            if (control.Controls.Contains(c))
                            {
                                control.Controls.Remove(c);
                            }
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("RemoveControls() CommonUIRule : panel.Name=" + panel + "\n" + ex.ToString());
                            // The child is removed even when Close() throws, so the loop still
                            // advances past it.
                            if (control.Controls.Contains(c))
                                control.Controls.Remove(c);
                        }
                        continue;
                    }
                    // This branch covers plain controls. Disposing comes first, and the
                    // conditional removal then makes sure the next iteration sees a different
                    // first child.
                    if (!(c is CommonUIRule) && !(c is Panel))
                    {
                        try
                        {
                            c.Dispose();
                            if (control.Controls.Contains(c))
                            {
                                control.Controls.Remove(c);
                            }
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("RemoveControls() genernal object : .Name=" + panel + "\n" + ex.ToString());
                            if (control.Controls.Contains(c))
                                control.Controls.Remove(c);
                        }
                        continue;
                    }

                    // A nested Panel is emptied depth-first before it is removed itself. The
                    // recursion changes only c's own children, so c is still at index 0
                    // afterwards.
                    if (c is Panel)
                        RemoveControls(c);

                    try
                    {
                        // RemoveAt(0) relies on c still being the first child. Disposal follows
                        // the removal, so the container no longer lists a disposed control.
                        control.Controls.RemoveAt(0);
                        c.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // The log line carries both the container name and the failing child's
                        // name.
                        EventLogs.WriteLine("RemoveControls() Panel or another : panel.Name=" + panel + "\t" + c.Name + "\n" + ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("遞迴移除控制項 : " + ex.ToString());
            }
        }

        /// <summary>
        /// Builds the view for a layout panel, chosen by panel.Name, and adds it to that panel.
        /// Most cases create the view, add it and return. panelKline breaks out of the switch into
        /// the chart setup below, and an unknown name adds nothing. fl supplies the size, key and
        /// saved chart settings. dt is passed only to the quotation board.
        /// </summary>
        private void AddPanelLayout(Panel panel, Robot.FrameLayout fl, DataTable dt)
        {
            switch (panel.Name)
            {
                case "panelQuotation":
                case "panelQuotationBoard":
                    // The quotation board is sized from the layout record, not from the panel's
                    // current size.
                    QuotationBoardList qualist = SetupQuotationBoardList(new Size(fl.Width, fl.Height), dt, fl);
                    panel.Controls.Add(qualist);
                    return;

                case "panelKline":
                    break;
                case "panelWave":
                    if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.多元條件折線圖) != ClientLogin.SpecFuncRightLevel.None)
                    {
                        QUOTEWAVEControl quotewave = SetupQUOTEWAVEControl(fl.key, new Size(fl.Width, fl.Height));
                        // RenewButton from the saved layout restores the state of the link
                        // checkbox.
                        quotewave.CheckBox_Link.Checked = fl.RenewButton;
                        panel.Controls.Add(quotewave);
                        return;
                    }

                    WAVEControl wave = SetupWAVEControl(fl.key, new Size(fl.Width, fl.Height));
                    wave.CheckBox_Link.Checked = fl.RenewButton;
                    panel.Controls.Add(wave);


                    return;
                case "panelOrder":
                case "panelGroupOrderBox":
                    // The order box, unlike the quotation and wave views, is sized from the
                    // panel's own Size.
                    panel.Controls.Add((Control)SetupOrder(panel.Size));
                    return;
                case "panelMultiOrderGrid":
                    panel.Controls.Add((Control)SetupMultiOrder());
                    return;
                case "panelReport":
                    panel.Controls.Add(SetupReportWindow());
                    return;
                case "panelNews":
                    RensarenNews ct = SetupPanelNews();
                    panel.Controls.Add(ct);
                    // Navigation starts only after the browser control has been added to the
                    // panel. It goes to the control's own UrlAddress.
                    ct.Navigate(ct.UrlAddress);
                    return;
                case "panelOptionQuotation":
                    panel.Controls.Add(SetupOptionPriceBoard(new Size(fl.Width, fl.Height)));
                    panel.Name = "panelOptionQuotation";
                    return;
                case "panelOptionQuotationByPrice":
                    panel.Controls.Add(CreateOptionQuotationByPrice());
                    panel.Name = "panelOptionQuotationByPrice";
                    return;
                case "panelOptionOpens":
                    panel.Controls.Add(CreateOptionOpens());
                    panel.Name = "panelOptionOpens";
                    return;
                case "panelOptionAnalyze":
                    panel.Controls.Add(CreateOptionAnalyze());
                    panel.Name = "panelOptionAnalyze";
                    return;
                case "panelQueryTrade":
                    wWebBrowser wb = CreateQueryTrade();
                    panel.Controls.Add(wb);
                    // The query-trade browser follows the same pattern: it is added first and then
                    // navigated to its own UrlAddress.
                    wb.Navigate(wb.UrlAddress);
                    panel.Name = "panelQueryTrade";
                    return;
                case "panelFlashOrder2":
                    panel.Controls.Add(SetupFlashOrder2());
                    panel.Name = "panelFlashOrder2";
                    return;
                default:
                    return;
            }

            // Only panelKline reaches this point. Each saved setting in fl is applied only when it
            // is present or within range, so a missing or bad value leaves the default from
            // SetupTechline in place.
            Rensaren.Browser.TechlineControl kline = SetupTechline(fl.key, fl.RenewButton);

            if (fl.techtype != null)
                kline.SonWindows = fl.techtype;

            if (fl.techpara != null)
            {
                kline.GetTechLineParameter = fl.techpara;

                // A Bollinger parameter with one entry or fewer is replaced by the three values
                // 20, 2, 2. For example, a saved array {20} becomes {20, 2, 2}, while a saved {26,
                // 3, 3} is kept.
                if (kline.GetTechLineParameter.BollingerBands.Length <= 1)
                {
                    kline.GetTechLineParameter.BollingerBands = new short[] { 20, 2, 2 };
                }
            }

            if (!fl.SonWindowsCount.Equals(null))
            {
                // The number of sub-windows is accepted only from 0 to 3. A saved 5 is ignored and
                // the chart keeps its own count.
                if (fl.SonWindowsCount >= 0 && fl.SonWindowsCount <= 3)
                {
                    kline.SonWindowsCount = fl.SonWindowsCount;
                }
            }

            if (!fl.Interval.Equals(null))
            {
                // The interval is accepted only from 1 to 60. A saved 0 or 90 leaves the chart's
                // interval unchanged.
                if (fl.Interval >= 1 && fl.Interval <= 60)
                {
                    kline.Interval = fl.Interval;
                }
            }

            if (!fl.TimeType.Equals(null))
            {
                // Only the period letters D, W, M and T are applied. Any other character leaves
                // TimeType as SetupTechline set it.
                if (fl.TimeType == 'D' || fl.TimeType == 'W' || fl.TimeType == 'M' || fl.TimeType == 'T')
                {
                    kline.TimeType = fl.TimeType;
                }
            }

            // A width of zero means no saved bar width, so the chart's own width stays.
            if (fl.TechWidth != 0)
                kline.mTechBarWidth = fl.TechWidth;

            // A saved technical-line list replaces the main chart window's list manager wholesale.
            if (fl.techLineList != null)
                kline.MainWin.TechListManager = fl.techLineList;

            // The chart is added only after all saved settings have been applied to it.
            panel.Controls.Add(kline);
        }

        /// <summary>
        /// Returns true for exactly the fifteen names that AddPanelLayout handles with a case
        /// label, so both lists must change together. Any other name returns false.
        /// </summary>
        private bool isPanelLayout(string Name)
        {

            switch (Name)
            {
                case ("panelQuotation"):
                case ("panelQuotationBoard"):
                case ("panelKline"):
                case ("panelWave"):
                case ("panelOrder"):
                case ("panelGroupOrderBox"):
                case ("panelMultiOrderGrid"):
                case ("panelReport"):
                case ("panelNews"):
                case ("panelOptionQuotation"):
                case ("panelOptionQuotationByPrice"):
                case ("panelOptionOpens"):
                case ("panelOptionAnalyze"):
                case ("panelQueryTrade"):
                case ("panelFlashOrder2"):
                    return true;
                default:
                    return false;
            }
        }
        #endregion

        #region Menu Event
        /// <summary>
        /// Opens the layout chooser modally with a reference to this form. After it closes, the
        /// chosen currentLayoutState is applied only when PanelLayout was set; the second argument
        /// to SetupLayout is null here.
        /// </summary>
        private void mItemViewLayoutSetupUserDefine_Click(object sender, System.EventArgs e)
        {
            ChooseLayoutForm clf = new ChooseLayoutForm();
            //設定圖示
            clf.Icon = this.Icon;
            clf.Robot = this;
            // ShowDialog blocks until the chooser is dismissed, so PanelLayout is read only after
            // the user has finished with it.
            clf.ShowDialog();
            if (clf != null)
            {
                if (clf.PanelLayout != null)
                {
                    SetupLayout(clf.currentLayoutState, null);
                }
                clf.Close();
            }

        }

        /// <summary>
        /// Reloads colors from the fixed relative path under Data.
        /// </summary>
        private void menuItemRenewColor_Click(object sender, System.EventArgs e)
        {
            RenewColors(@"Data\Colors.xml");
        }

        /// <summary>
        /// Reads a color file into Colors, then copies the chart colors into the static
        /// TechLine.ColorSettings. After that it asks every open view, option board and alarm grid
        /// to repaint, and recolors the toolbar and clock. The file name is stored in AppSets only
        /// as the last step, so it is not recorded if reading or any later step throws.
        /// </summary>
        private void RenewColors(string FileLocation)
        {
            Colors.ReadInformations(FileLocation);

            // The chart colors are static, and they are set before the views refresh so that the
            // charts repaint with the new values.
            TechLine.ColorSettings.ColorDateTimeTextInner = Colors.kline_DateFontEx;
            TechLine.ColorSettings.ColorDateTimeTextOuter = Colors.kline_DateFontEx2;
            TechLine.ColorSettings.ColorPriceMarkLine = Colors.kline_TrueLine;
            TechLine.ColorSettings.ColorPriceMarkText = Colors.kline_MarkFont;
            TechLine.ColorSettings.ColorSineLine = Colors.kline_sine;
            TechLine.ColorSettings.ColorTitleBackgroundRealTime = Colors.kline_LogoBackRT;
            TechLine.ColorSettings.ColorTitleBackground = Colors.kline_LogoBack;
            TechLine.ColorSettings.ColorSonTitleText = Colors.kline_SonWindowLogo;
            TechLine.ColorSettings.ColorBackground = Colors.kline_AppletBack;
            TechLine.ColorSettings.ColorCrossCursor = Colors.kline_Cross;
            TechLine.ColorSettings.ColorDateTimeLine = Colors.kline_DateLine;
            TechLine.ColorSettings.ColorDateTimeText = Colors.kline_DateFont;
            TechLine.ColorSettings.ColorInfoText = Colors.wave_colorcompany;
            TechLine.ColorSettings.ColorPriceDown = Colors.DownText;
            TechLine.ColorSettings.ColorPriceEqual = Colors.EqualText;
            TechLine.ColorSettings.ColorPriceHigh = Colors.MaxUpLimitText;
            TechLine.ColorSettings.ColorPriceLow = Colors.MaxDownLimitText;
            TechLine.ColorSettings.ColorWaveBackground = Colors.kline_PictureFrame;

            // Each open CommonUIRule view re-reads the colors through its own SetupColor.
            foreach (CommonUIRule control in ArrayList_Common)
            {
                control.SetupColor();
            }

            for (int i = 0; i < alistOptions.Count; i++)
            {
                if (alistOptions[i] != null)
                {
                    // Option boards are matched by their full type name. Null entries, and any
                    // type not listed here, are skipped without a recolor.
                    switch (alistOptions[i].GetType().ToString())
                    {
                        case "Jalnotec.UI.OptionPriceBoard":
                            ((OptionPriceBoard)alistOptions[i]).ChangeDisplayColors();
                            break;
                        case "Jalnotec.UI.OptionPriceBoardByPrice":
                            ((OptionPriceBoardByPrice)alistOptions[i]).ChangeDisplayColors();
                            break;
                        case "Jalnotec.UI.OptionOIBoard":
                            ((OptionOIBoard)alistOptions[i]).ChangeDisplayColors();
                            break;
                        case "Jalnotec.UI.OptionAnalyzeGrid":
                            ((OptionAnalyzeGrid)alistOptions[i]).ChangeDisplayColors();
                            break;

                    }
                }
            }


            // Each alarm form is assumed to hold an AlarmGrid as its first control; the cast
            // throws for any other control.
            foreach (Form alarmForm in alistAlarm)
            {
                ((AlarmGrid)alarmForm.Controls[0]).ChangeDisplayColors();
            }

            this.panelToolBar.BackColor = Colors.ToolBarBack;
            this.panelToolBar.ForeColor = Colors.ToolBarFore;

            // Only ToolBarButton children take the toolbar colors. Any other toolbar child keeps
            // its own colors.
            for (int i = 0; i < this.panelToolBar.Controls.Count; i++)
            {
                // 改為用類行做判斷
                if (this.panelToolBar.Controls[i] is ToolBarButton)
                {
                    this.panelToolBar.Controls[i].ForeColor = Colors.ToolBarFore;
                    this.panelToolBar.Controls[i].BackColor = Colors.ToolBarBack;
                }
            }

            this.lbClock.ForeColor = Colors.ToolBarFore;
            this.lbClock.BackColor = Colors.ToolBarBack;

            // The file name is recorded only after every recolor step has succeeded.
            AppSets.ColorFileName = FileLocation;
        }

        /// <summary>
        /// 切換語系
        /// </summary>
        /// <param name="location"></param>
        private void ChangeLanguage(string location)
        {
            // The culture name is taken from between the first "(" and the final character. For
            // "English (en-US)", which has 15 characters, "(" is at index 8, so startIndex is 9
            // and Substring(9, 15 - 9 - 1 = 5) gives "en-US". Without any "(", startIndex is 0 and
            // only the last character is dropped, so "abc" gives "ab".
            int startIndex = location.IndexOf("(") + 1;

            location = location.Substring(startIndex, location.Length - startIndex - 1);

            // For "en-US" this path is Language\en-US.resources, relative to the working
            // directory.
            string SourceFile = "Language\\" + location + ".resources";

            LocalString.ReadRobotString(SourceFile);

            // The culture is stored in lower case, so "en-US" is saved as "en-us".
            AppSets.LanguageCulture = location.ToLower();

            // The menus are relabeled only after the new strings have been loaded; before that,
            // GetString would still return the old language.
            UpdateMainMenuTest();

            // Only quotation board lists are told to re-process the language here. Other open
            // views keep their current text.
            foreach (CommonUIRule control in ArrayList_Common)
            {
                if (control is Rensaren.Browser.QuotationBoardlist)
                {
                    Rensaren.Browser.QuotationBoardlist tmp = control as Rensaren.Browser.QuotationBoardlist;
                    tmp.qbc.ProcessLanguage();
                }
            }
        }

        /// <summary>
        /// 換語系
        /// </summary>
        private void UpdateMainMenuTest()
        {
            // Sets each menu item's text from LocalString by key, so it must run after
            // ReadRobotString has loaded the strings. The key, not the field name, decides what
            // each item shows.
            this.mItemFile.Text = LocalString.GetString("File");
            this.mItemLoadLayout.Text = LocalString.GetString("Load_Layout");
            this.mItemSaveLayout.Text = LocalString.GetString("Save_Layout");
            this.mItemExitSaveLayout.Text = LocalString.GetString("Exit_Save_Layout");
            //功能	關閉所有視窗	F6		
            this.mItemCloseAllForm.Text = LocalString.GetString("Close_All_SubWindows");

            menuItemExit.Text = LocalString.GetString("Exit");

            //即時資訊	盤中快報	F01	訊息標
            this.mItemImmediatelyInformation.Text = LocalString.GetString("RealTimeInformation");
            //行情看板	即時狀況看盤	F02		
            this.mItemQuotationBoard.Text = LocalString.GetString("QuotationBoard");

            //技術指標	技術線圖	F03		
            this.mItemAnalyzeGraph.Text = LocalString.GetString("TechLine");

            //行情看板	輕薄短小	F05		
            this.mItemLightWave.Text = LocalString.GetString("LightWave");
            this.mItemNews.Text = LocalString.GetString("News");
            //交易工具	單檔監視	F08		
            this.mItemAlarmForm.Text = LocalString.GetString("AlarmForm");
            //交易資訊	交易回報	F04		
            this.mItemOrder.Text = LocalString.GetString("OrderReport");
            this.mItemOrderBar.Text = LocalString.GetString("OrderBar");
            this.mItemMultiOrderBar.Text = LocalString.GetString("MultiOrderBar");
            this.mItemReportGrid.Text = LocalString.GetString("ReportGrid");

            this.mItemGroupOrder.Text = LocalString.GetString("GroupOrder");
            this.mItemGroupManage.Text = LocalString.GetString("GroupManage");

            menuItemFuture.Text = LocalString.GetString("Options");
            this.menuItemOptionQuotation.Text = LocalString.GetString("OptionQuotationByMonth");

            this.menuItemOptionQuotationByPrice.Text = LocalString.GetString("QuotationByPrice");

            this.menuItemOptionOpens.Text = LocalString.GetString("OptionOpens");

            this.menuItemOptionAnalyze.Text = LocalString.GetString("OptionAnalyze");

            this.mItemBulletinAnalyze.Text = LocalString.GetString("BulletinAnalyze");


            this.mItemSingleStock.Text = LocalString.GetString("SingleStock");

            this.mItemBulletin.Text = LocalString.GetString("Bulletin");

            this.mItemAnalyze.Text = LocalString.GetString("AfterAnalyze");

            this.mItemReview.Text = LocalString.GetString("StockReview");

            this.mItemStockInformation.Text = LocalString.GetString("StockInformation");


            this.mItemDividend.Text = LocalString.GetString("Dividend");
            this.mItemManagementShare.Text = LocalString.GetString("ManagementShare");
            this.mItemIncomeStatement.Text = LocalString.GetString("IncomeStatement");
            this.mItemOutOfBusiness.Text = LocalString.GetString("OutOfBusiness");
            this.mItemFinancialAffairs.Text = LocalString.GetString("FinancialAffairs");
            this.mItemSurplus.Text = LocalString.GetString("Surplus");
            this.mItemResults.Text = LocalString.GetString("Results");
            this.mItemInvest.Text = LocalString.GetString("Invest");
            this.mItemForeignCapital.Text = LocalString.GetString("ForeignCapital");
            this.mItemLegal.Text = LocalString.GetString("Legal");
            this.mItemHotStock.Text = LocalString.GetString("HotStock");
            this.mItemRank30.Text = LocalString.GetString("Rank30");
            this.mItemRank.Text = LocalString.GetString("Rank");

            this.mItemMargin.Text = LocalString.GetString("Margin");
            this.mItemDocumentOfTitle.Text = LocalString.GetString("DocumentOfTitle");

            this.mItemBulletin1.Text = LocalString.GetString("Bulletin1");
            this.mItemBulletin2.Text = LocalString.GetString("Bulletin2");
            this.mItemBulletin3.Text = LocalString.GetString("Bulletin3");
            this.mItemBulletin4.Text = LocalString.GetString("Bulletin4");
            this.mItemBulletin5.Text = LocalString.GetString("Bulletin5");
            this.mItemBulletin6.Text = LocalString.GetString("Bulletin6");

            this.mItemAnalyze1.Text = LocalString.GetString("Analyze1");
            this.mItemAnalyze2.Text = LocalString.GetString("Analyze2");
            this.mItemAnalyze3.Text = LocalString.GetString("Analyze3");
            this.mItemAnalyze4.Text = LocalString.GetString("Analyze4");
            this.mItemAnalyze5.Text = LocalString.GetString("Analyze5");
            this.mItemAnalyze6.Text = LocalString.GetString("Analyze6");
            this.mItemAnalyze7.Text = LocalString.GetString("Analyze7");
            this.mItemAnalyze8.Text = LocalString.GetString("Analyze8");
            this.mItemAnalyze9.Text = LocalString.GetString("Analyze9");
            this.mItemAnalyze10.Text = LocalString.GetString("Analyze10");
            this.mItemAnalyze11.Text = LocalString.GetString("Analyze11");
            this.mItemAnalyze12.Text = LocalString.GetString("Analyze12");

            this.mItemPloy.Text = LocalString.GetString("Ploy");
            this.mItemPloyEastWest.Text = LocalString.GetString("PloyEastWest");

            //期貨	期權	F10		
            this.mItemOptionAnalyze.Text = LocalString.GetString("OptionPloyAnalyze");
            //帳務查詢	帳戶管理	F12		
            this.mItemManageAccount.Text = LocalString.GetString("ManageAccount");
            this.mItemQueryTrade.Text = LocalString.GetString("QueryTrade");
            this.mItemManagePosition.Text = LocalString.GetString("ManagePosition");

            //系統設定	系統設置	Ctrl+F5		
            this.mItemSetup.Text = LocalString.GetString("Setup");
            //自訂設定	組成條件		
            this.mItemSetupUserDefine.Text = LocalString.GetString("SetupUserDefine");
            //自訂設定	檢視版面		
            this.mItemViewLayoutSetupUserDefine.Text = LocalString.GetString("ViewLayoutSetupUserDefine");
            //條件設定	警示訊息	Ctrl+F6		
            this.mItemAlarm.Text = LocalString.GetString("SetupAlarm");
            //系統設定	代理人設置		
            this.menuItemSetupProxy.Text = LocalString.GetString("SetupProxy");
            //系統設定	交易參數設置		
            this.mItemTradeParamater.Text = LocalString.GetString("TradeParamater");
            //系統設定	憑證轉置
            this.mItemCAManage.Text = LocalString.GetString("CAManage");

            //檢視	顯示風格		
            this.mItemView.Text = LocalString.GetString("View");
            this.mItemViewDisplayStyle.Text = LocalString.GetString("ViewDisplayStyle");
            // The two items named BlueWhite and BlackWhite take their text from the
            // DisplayStyleYellow and DisplayStyleBlue keys.
            this.mItemViewDisplayStyleBlueWhite.Text = LocalString.GetString("DisplayStyleYellow");
            this.mItemViewDisplayStyleBlackWhite.Text = LocalString.GetString("DisplayStyleBlue");
            this.mItemViewDisplayStyleRed.Text = LocalString.GetString("DisplayStyleRed");
            this.mItemViewDisplayStylePurple.Text = LocalString.GetString("DisplayStylePurple");
            this.mItemViewDisplayStyleGreen.Text = LocalString.GetString("DisplayStyleGreen");
            this.mItemViewDisplayStyleBlack.Text = LocalString.GetString("DisplayStyleBlack");
            //檢視	版面配置
            this.mItemViewLayoutSetup1.Text = LocalString.GetString("ViewLayoutSetupDefault");
            this.mItemViewLayoutSetup2.Text = LocalString.GetString("ViewLayoutSetupSmall");
            //檢視	停用管理介面
            this.menuItemManageFormInterface.Text = LocalString.GetString("DisableManageInterface");

            //關於	軟體版本		
            this.mItemAbout.Text = LocalString.GetString("About");
            this.mItemSoftWareVersion.Text = LocalString.GetString("SoftWareVersion");
            //檢視	EnableDDE
            this.mItemDDE.Text = LocalString.GetString("EnableDDE");
            //檢視	開放ApInformation
            this.mItemApInformat.Text = LocalString.GetString("ApInformation");
            //檢視	風控
            this.mItemTableOI.Text = LocalString.GetString("RisksControl");

            this.mItemSystemBulletin.Text = LocalString.GetString("SystemBulletin");
            // This item uses the same ApInformation key as mItemApInformat, so both show the same
            // text.
            this.mItemSystemBulletin1.Text = LocalString.GetString("ApInformation");
            this.mItemSystemBulletin2.Text = LocalString.GetString("FutureBulletin");

            this.mItemSystemBulletin3.Text = LocalString.GetString("HKMargin_query");
        }
        #endregion

        #region indicator timer 1

        /// <summary>
        /// Creates a multi-order view over the form's shared order and report tables, which are
        /// passed by ref, using the OrderSendURL app setting. Its send event is wired to
        /// UCMandate_OrderSend so that report views act when orders go out. On failure it logs and
        /// returns null.
        /// </summary>
        private Rensaren.Order.IMultiOrder SetupMultiOrder()
        {
            try
            {
                Rensaren.Order.IMultiOrder multiOrder = new Rensaren.Order.MultiOrder(ref dtMutiOrder, ref dtGLMutiOrder, ref dtReports, ConfigurationSettings.AppSettings["OrderSendURL"]);

                // Without this subscription, sending from the multi-order view would not reach any
                // open report window.
                multiOrder.MultiSendOrderEvent += new MultiSendOrderHandler(UCMandate_OrderSend);

                return multiOrder;
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("建立多筆下單 : " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// 回報下單資訊 帶 TabKey
        /// </summary>
        private void UCMandate_MutiOrderSend(string TabKey)
        {
            // Passes TabKey to every open multi-order view. If there are none, it opens one and
            // repeats the pass, which reaches only views that are then present in
            // ArrayList_Common.
            bool find = false;

            // 找看看是否已開啟多筆

            foreach (CommonUIRule control in ArrayList_Common)
            {
                if (control is Rensaren.Order.IMultiOrder)
                {
                    Rensaren.Order.IMultiOrder frm = control as Rensaren.Order.IMultiOrder;
                    frm.SetInformation(TabKey);

                    find = true;
                }
            }

            // When at least one view already took the key, no new grid is opened.
            if (find)
                return;

            OpenMultiOrderGrid();

            foreach (CommonUIRule control in ArrayList_Common)
            {
                if (control is Rensaren.Order.IMultiOrder)
                {
                    Rensaren.Order.IMultiOrder frm = control as Rensaren.Order.IMultiOrder;
                    frm.SetInformation(TabKey);

                    find = true;
                }
            }
        }

        /// <summary>
        /// 多筆直接下單
        /// </summary>
        private void UCMandate_OrderSend()
        {
            // Calls sendOrderGL_Click on the Report of every open report view, whether that view
            // sits in a panel (ReportWindow) or in its own form (ReportWindow_Form). Because a
            // single try surrounds the loop, an exception stops the loop for the remaining
            // windows, and it is logged.
            try
            {
                foreach (CommonUIRule control in ArrayList_Common)
                {
                    //找看看有沒有開啟回報
                    if (control is Rensaren.Query.ReportWindow)
                    {
                        Rensaren.Query.ReportWindow window = control as Rensaren.Query.ReportWindow;

                        window.Report.sendOrderGL_Click();
                    }
                    else if (control is Rensaren.Query.ReportWindow_Form)
                    {
                        Rensaren.Query.ReportWindow_Form window = control as Rensaren.Query.ReportWindow_Form;
                        window.Report.sendOrderGL_Click();
                    }

                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("UCMandate_OrderSend() Step1 : Exception " + ex.ToString());
            }
        }

        private void runNTPClient()
        {
            // Candidate time servers, tried in this order.
            string[] arrNTP = { "time.stdtime.gov.tw", "clock.stdtime.gov.tw", "tick.stdtime.gov.tw", "tock.stdtime.gov.tw", "watch.stdtime.gov.tw", "time-a.nist.gov", "time-b.nist.gov", "tick.usno.navy.mil", "tock.usno.navy.mil", "10.6.64.63" };
            bool connected = false;

            try
            {

                // 使用 user define 來取得節點
                string ntp_from_config = System.Configuration.ConfigurationSettings.AppSettings["NTP"];
                // A non-empty NTP app setting is placed in front of the list so that it is tried
                // first. With the ten built-in entries the list grows to eleven, and the
                // configured server sits at index 0. A missing or empty setting leaves the list as
                // it is.
                if (ntp_from_config != null && ntp_from_config != "")
                {
                    string[] newNTP = new string[arrNTP.Length + 1];
                    Array.Copy(arrNTP, 0, newNTP, 1, arrNTP.Length);
                    newNTP[0] = ntp_from_config;
                    arrNTP = newNTP;
                }

            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("校對時間開始 userdefine : " + ex.ToString());
            }

            EventLogs.WriteLine("校對時間開始");
            try
            {

                // The client is built with the first entry, and Connect is then called for each
                // entry in turn until one succeeds.
                DALREBEX.ETCLibrary.NTPClient nptClient = new DALREBEX.ETCLibrary.NTPClient(arrNTP[0]);

                for (int ntp_no = 0; ntp_no < arrNTP.Length; ntp_no++)
                {
                    // An exception from one server counts as a failed connection, and the loop
                    // moves on to the next one.
                    try
                    {
                        EventLogs.WriteLine("Connecting time server : " + arrNTP[ntp_no]);
                        connected = nptClient.Connect(arrNTP[ntp_no]);
                        EventLogs.WriteLine("time server : " + arrNTP[ntp_no] + "\t" + ((connected) ? "connected" : "not connect"));
                        if (connected)
                            break;
                    }
                    catch (Exception)
                    {

                    }
                }

                // When every server fails, the method logs this and returns early, without writing
                // the closing log line.
                if (!connected)
                {
                    EventLogs.WriteLine("無法與較校主機立連線"); return;
                }

                double ms = 0;
                // RequestTime reports the clock offset in milliseconds through ms. If it returns
                // false, nothing is changed.
                bool bResult = nptClient.RequestTime(out ms);

                if (bResult)
                {
                    System.Console.WriteLine(ms.ToString() + "ms");

                    // The limit is 60 * 60 * 1000 = 3,600,000 ms. Because Math.Abs is applied,
                    // offsets of both +4,000,000 and -4,000,000 are refused, while 1,500 ms is
                    // adjusted.
                    if (Math.Abs(ms) > (60 * 60 * 1000))
                    {
                        EventLogs.WriteLine("時間差超過 1Hour 不調整系統時間 : " + ms.ToString() + "ms");
                        EventLogs.WriteLine("校對時間結束"); return;
                    }

                    // The local time is captured before the change so that the log can show how
                    // far the clock moved.
                    DateTime oldDT = DateTime.Now;
                    EventLogs.WriteLine("調整前時間 : " + oldDT.ToString("yyyy/MM/dd HH:mm:ss.fff"));

                    // The clock is set to the server's transmit timestamp. The difference logged
                    // afterwards is DateTime.Now minus the earlier reading, so it includes the
                    // small time spent in between.
                    if (DALREBEX.Win32.Time.SetTime(nptClient.TransmitTimestamp) == true)
                    {
                        TimeSpan ts = DateTime.Now - oldDT;
                        EventLogs.WriteLine("調整後時間 : " + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"));

                        EventLogs.WriteLine("時間差 : " + ts.ToString());
                    }
                    else
                    {
                        EventLogs.WriteLine("調整系統時間失敗");
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("runNTPClient() Exception: " + ex.ToString());
            }
            // The closing line is logged after a normal run and after a caught exception. The
            // one-hour branch writes its own closing line before returning.
            EventLogs.WriteLine("校對時間結束");
        }
        #endregion
    }
}
