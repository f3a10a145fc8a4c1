using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web;
using System.Web.Services;
using System.Threading;
using System.Net.Sockets;
using Microsoft.DirectX;
using System.Timers;
using Jalnotec.UI;
using Jalnotec.Messages;
using Jalnotec.Client;
using TPriceReport;
using Timer=System.Timers.Timer;

namespace Robot
{
    /// <summary>
    /// RobotForm 的摘要描述。
    /// </summary>
    public partial class RobotForm : System.Windows.Forms.Form
    {
        #region Windows 表單設計工具產生的程式碼
        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RobotForm));
            this.sBar = new System.Windows.Forms.StatusBar();
            this.timerAlarm = new System.Timers.Timer();
            this.mMenu = new System.Windows.Forms.MainMenu(this.components);
            this.mItemFile = new System.Windows.Forms.MenuItem();
            this.mItemLoadLayout = new System.Windows.Forms.MenuItem();
            this.mItemSaveLayout = new System.Windows.Forms.MenuItem();
            this.mItemExitSaveLayout = new System.Windows.Forms.MenuItem();
            this.mItem_UserChoose = new System.Windows.Forms.MenuItem();
            this.mItemUserchooseRestore = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItemRenewColor = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mItemCloseAllForm = new System.Windows.Forms.MenuItem();
            this.menuItem_ReLogin = new System.Windows.Forms.MenuItem();
            this.menuItemExit = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mItemImmediatelyInformation = new System.Windows.Forms.MenuItem();
            this.mItemQuotationBoard = new System.Windows.Forms.MenuItem();
            this.mItemAnalyzeGraph = new System.Windows.Forms.MenuItem();
            this.mItemLightWave = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.mItemNews = new System.Windows.Forms.MenuItem();
            this.mItemAlarmForm = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.mItemRuterNews = new System.Windows.Forms.MenuItem();
            this.mItemOrder = new System.Windows.Forms.MenuItem();
            this.mItemOrderBar = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.mItemMultiOrderBar = new System.Windows.Forms.MenuItem();
            this.mItemReportGrid = new System.Windows.Forms.MenuItem();
            this.menuItem_FlashOrder = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem_FlashOrder2 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.menuItemLine = new System.Windows.Forms.MenuItem();
            this.mItemGroupOrder = new System.Windows.Forms.MenuItem();
            this.mItemGroupManage = new System.Windows.Forms.MenuItem();
            this.menuItemFuture = new System.Windows.Forms.MenuItem();
            this.menuItemOptionQuotation = new System.Windows.Forms.MenuItem();
            this.menuItemOptionQuotationByPrice = new System.Windows.Forms.MenuItem();
            this.menuItemOptionOpens = new System.Windows.Forms.MenuItem();
            this.menuItemOptionAnalyze = new System.Windows.Forms.MenuItem();
            this.mItemPloyEastWest = new System.Windows.Forms.MenuItem();
            this.mItemBulletinAnalyze = new System.Windows.Forms.MenuItem();
            this.mItemSingleStock = new System.Windows.Forms.MenuItem();
            this.mItemReview = new System.Windows.Forms.MenuItem();
            this.mItemStockInformation = new System.Windows.Forms.MenuItem();
            this.mItemDividend = new System.Windows.Forms.MenuItem();
            this.mItemManagementShare = new System.Windows.Forms.MenuItem();
            this.mItemIncomeStatement = new System.Windows.Forms.MenuItem();
            this.mItemOutOfBusiness = new System.Windows.Forms.MenuItem();
            this.mItemFinancialAffairs = new System.Windows.Forms.MenuItem();
            this.mItemSurplus = new System.Windows.Forms.MenuItem();
            this.mItemResults = new System.Windows.Forms.MenuItem();
            this.mItemInvest = new System.Windows.Forms.MenuItem();
            this.mItemForeignCapital = new System.Windows.Forms.MenuItem();
            this.mItemLegal = new System.Windows.Forms.MenuItem();
            this.mItemHotStock = new System.Windows.Forms.MenuItem();
            this.mItemRank30 = new System.Windows.Forms.MenuItem();
            this.mItemRank = new System.Windows.Forms.MenuItem();
            this.mItemMargin = new System.Windows.Forms.MenuItem();
            this.mItemDocumentOfTitle = new System.Windows.Forms.MenuItem();
            this.mItemBulletin = new System.Windows.Forms.MenuItem();
            this.mItemBulletin1 = new System.Windows.Forms.MenuItem();
            this.mItemBulletin2 = new System.Windows.Forms.MenuItem();
            this.mItemBulletin3 = new System.Windows.Forms.MenuItem();
            this.mItemBulletin4 = new System.Windows.Forms.MenuItem();
            this.mItemBulletin5 = new System.Windows.Forms.MenuItem();
            this.mItemBulletin6 = new System.Windows.Forms.MenuItem();
            this.mItemAnalyze = new System.Windows.Forms.MenuItem();
            this.mItemAnalyze1 = new System.Windows.Forms.MenuItem();
            this.mItemAnalyze2 = new System.Windows.Forms.MenuItem();
            this.mItemAnalyze3 = new System.Windows.Forms.MenuItem();
            this.mItemAnalyze4 = new System.Windows.Forms.MenuItem();
            this.mItemAnalyze5 = new System.Windows.Forms.MenuItem();
            this.mItemAnalyze6 = new System.Windows.Forms.MenuItem();
            this.mItemAnalyze7 = new System.Windows.Forms.MenuItem();
            this.mItemAnalyze8 = new System.Windows.Forms.MenuItem();
            this.mItemAnalyze9 = new System.Windows.Forms.MenuItem();
            this.mItemAnalyze10 = new System.Windows.Forms.MenuItem();
            this.mItemAnalyze11 = new System.Windows.Forms.MenuItem();
            this.mItemAnalyze12 = new System.Windows.Forms.MenuItem();
            this.mItemApInformat = new System.Windows.Forms.MenuItem();
            this.mItemPloy = new System.Windows.Forms.MenuItem();
            this.mItemOptionAnalyze = new System.Windows.Forms.MenuItem();
            this.mItemManageAccount = new System.Windows.Forms.MenuItem();
            this.mItemQueryTrade = new System.Windows.Forms.MenuItem();
            this.mItem_InOutMoney = new System.Windows.Forms.MenuItem();
            this.mItemMoney_Intra = new System.Windows.Forms.MenuItem();
            this.mItemMoney_National = new System.Windows.Forms.MenuItem();
            this.mItemManagePosition = new System.Windows.Forms.MenuItem();
            this.mItemTableOI = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.mItemSetup = new System.Windows.Forms.MenuItem();
            this.mItemSetupUserDefine = new System.Windows.Forms.MenuItem();
            this.mItemViewLayoutSetupUserDefine = new System.Windows.Forms.MenuItem();
            this.mItemAlarm = new System.Windows.Forms.MenuItem();
            this.menuItemSetupProxy = new System.Windows.Forms.MenuItem();
            this.mItemTradeParamater = new System.Windows.Forms.MenuItem();
            this.mItemCAManage = new System.Windows.Forms.MenuItem();
            this.mItemDDE = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.mItemView = new System.Windows.Forms.MenuItem();
            this.mItemViewDisplayStyle = new System.Windows.Forms.MenuItem();
            this.mItemViewDisplayStyleBlueWhite = new System.Windows.Forms.MenuItem();
            this.mItemViewDisplayStyleBlackWhite = new System.Windows.Forms.MenuItem();
            this.mItemViewDisplayStyleRed = new System.Windows.Forms.MenuItem();
            this.mItemViewDisplayStylePurple = new System.Windows.Forms.MenuItem();
            this.mItemViewDisplayStyleGreen = new System.Windows.Forms.MenuItem();
            this.mItemViewDisplayStyleBlack = new System.Windows.Forms.MenuItem();
            this.mItemViewDisplayStylePink = new System.Windows.Forms.MenuItem();
            this.mItemViewLayoutSetup1 = new System.Windows.Forms.MenuItem();
            this.menuItem_Asia = new System.Windows.Forms.MenuItem();
            this.mItemViewLayoutSetup2 = new System.Windows.Forms.MenuItem();
            this.menuItemManageFormInterface = new System.Windows.Forms.MenuItem();
            this.menuItemLanguage = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mItemSystemBulletin = new System.Windows.Forms.MenuItem();
            this.mItemSystemBulletin1 = new System.Windows.Forms.MenuItem();
            this.mItemSystemBulletin2 = new System.Windows.Forms.MenuItem();
            this.mItemSystemBulletin3 = new System.Windows.Forms.MenuItem();
            this.mItemSystemBulletin4 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.mItemAbout = new System.Windows.Forms.MenuItem();
            this.mItemSoftWareVersion = new System.Windows.Forms.MenuItem();
            this.menuItem_SendMail = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem_ReCover = new System.Windows.Forms.MenuItem();
            this.timerReport = new System.Timers.Timer();
            this.panelCenter = new System.Windows.Forms.Panel();
            this.panelToolBar = new System.Windows.Forms.Panel();
            this.notifyIconRobot = new System.Windows.Forms.NotifyIcon(this.components);
            this.timerMessageShow = new System.Timers.Timer();
            this.m_Item_Oversea = new System.Windows.Forms.MenuItem();
            this.m_Item_Internal = new System.Windows.Forms.MenuItem();
            this.picboxDrag = new System.Windows.Forms.PictureBox();
            this.timer_main = new System.Timers.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.timerAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timerReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timerMessageShow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picboxDrag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timer_main)).BeginInit();
            this.SuspendLayout();
            // 
            // sBar
            // 
            this.sBar.Location = new System.Drawing.Point(0, 533);
            this.sBar.Name = "sBar";
            this.sBar.ShowPanels = true;
            this.sBar.Size = new System.Drawing.Size(802, 22);
            this.sBar.TabIndex = 3;
            this.sBar.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(this.sBar_PanelClick);
            // 
            // timerAlarm
            // 
            this.timerAlarm.Interval = 800;
            this.timerAlarm.SynchronizingObject = this;
            this.timerAlarm.Elapsed += new System.Timers.ElapsedEventHandler(this.timerAlarm_Elapsed);
            // 
            // mMenu
            // 
            this.mMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                  this.mItemFile,
                                                                                  this.mItemImmediatelyInformation,
                                                                                  this.mItemOrder,
                                                                                  this.menuItemFuture,
                                                                                  this.mItemBulletinAnalyze,
                                                                                  this.mItemPloy,
                                                                                  this.mItemManageAccount,
                                                                                  this.mItemSetup,
                                                                                  this.mItemView,
                                                                                  this.mItemSystemBulletin,
                                                                                  this.mItemAbout});
            // 
            // mItemFile
            // 
            this.mItemFile.Index = 0;
            this.mItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.mItemLoadLayout,
                                                                                      this.mItemSaveLayout,
                                                                                      this.mItemExitSaveLayout,
                                                                                      this.mItem_UserChoose,
                                                                                      this.mItemUserchooseRestore,
                                                                                      this.menuItem4,
                                                                                      this.menuItemRenewColor,
                                                                                      this.menuItem1,
                                                                                      this.mItemCloseAllForm,
                                                                                      this.menuItem_ReLogin,
                                                                                      this.menuItemExit,
                                                                                      this.menuItem5});
            this.mItemFile.Text = "檔案";
            // 
            // mItemLoadLayout
            // 
            this.mItemLoadLayout.Index = 0;
            this.mItemLoadLayout.Text = "載入畫面配置";
            this.mItemLoadLayout.Click += new System.EventHandler(this.mItemLoadLayout_Click);
            // 
            // mItemSaveLayout
            // 
            this.mItemSaveLayout.Index = 1;
            this.mItemSaveLayout.Text = "儲存畫面配置";
            this.mItemSaveLayout.Click += new System.EventHandler(this.mItemSaveLayout_Click);
            // 
            // mItemExitSaveLayout
            // 
            this.mItemExitSaveLayout.Checked = true;
            this.mItemExitSaveLayout.Index = 2;
            this.mItemExitSaveLayout.Text = "離開儲存畫面";
            this.mItemExitSaveLayout.Click += new System.EventHandler(this.mItemExitSaveLayout_Click);
            // 
            // mItem_UserChoose
            // 
            this.mItem_UserChoose.Index = 3;
            this.mItem_UserChoose.Text = "匯出自選設定";
            this.mItem_UserChoose.Click += new System.EventHandler(this.mItem_UserChoose_Click);
            // 
            // mItemUserchooseRestore
            // 
            this.mItemUserchooseRestore.Index = 4;
            this.mItemUserchooseRestore.Text = "匯入自選設定";
            this.mItemUserchooseRestore.Click += new System.EventHandler(this.mItemUserchooseRestore_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 5;
            this.menuItem4.Text = "帳號維護作業";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItemRenewColor
            // 
            this.menuItemRenewColor.Index = 6;
            this.menuItemRenewColor.Text = "更新顏色配置";
            this.menuItemRenewColor.Visible = false;
            this.menuItemRenewColor.Click += new System.EventHandler(this.menuItemRenewColor_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 7;
            this.menuItem1.Text = "-";
            // 
            // mItemCloseAllForm
            // 
            this.mItemCloseAllForm.Index = 8;
            this.mItemCloseAllForm.Text = "關閉所有子視窗";
            this.mItemCloseAllForm.Click += new System.EventHandler(this.mItemCloseAllForm_Click);
            // 
            // menuItem_ReLogin
            // 
            this.menuItem_ReLogin.Index = 9;
            this.menuItem_ReLogin.Text = "重新登入";
            this.menuItem_ReLogin.Click += new System.EventHandler(this.menuItem_ReLogin_Click);
            // 
            // menuItemExit
            // 
            this.menuItemExit.Index = 10;
            this.menuItemExit.Text = "離開";
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 11;
            this.menuItem5.Text = "記憶體回收";
            this.menuItem5.Visible = false;
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // mItemImmediatelyInformation
            // 
            this.mItemImmediatelyInformation.Index = 1;
            this.mItemImmediatelyInformation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                        this.mItemQuotationBoard,
                                                                                                        this.mItemAnalyzeGraph,
                                                                                                        this.mItemLightWave,
                                                                                                        this.menuItem11,
                                                                                                        this.mItemNews,
                                                                                                        this.mItemAlarmForm,
                                                                                                        this.menuItem16,
                                                                                                        this.mItemRuterNews});
            this.mItemImmediatelyInformation.Text = "即時資訊";
            // 
            // mItemQuotationBoard
            // 
            this.mItemQuotationBoard.Index = 0;
            this.mItemQuotationBoard.Text = "行情表";
            this.mItemQuotationBoard.Click += new System.EventHandler(this.mItemQuotationBoard_Click);
            // 
            // mItemAnalyzeGraph
            // 
            this.mItemAnalyzeGraph.Index = 1;
            this.mItemAnalyzeGraph.Text = "技術線圖";
            this.mItemAnalyzeGraph.Click += new System.EventHandler(this.mItemAnalyzeGraph_Click);
            // 
            // mItemLightWave
            // 
            this.mItemLightWave.Index = 2;
            this.mItemLightWave.Text = "走勢圖";
            this.mItemLightWave.Click += new System.EventHandler(this.mItemLightWave_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 3;
            this.menuItem11.Text = "走勢圖-2";
            this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
            // 
            // mItemNews
            // 
            this.mItemNews.Index = 4;
            this.mItemNews.Text = "即時新聞";
            this.mItemNews.Click += new System.EventHandler(this.mItemNews_Click);
            // 
            // mItemAlarmForm
            // 
            this.mItemAlarmForm.Index = 5;
            this.mItemAlarmForm.Text = "警示視窗";
            this.mItemAlarmForm.Click += new System.EventHandler(this.mItemAlarmForm_Click);
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 6;
            this.menuItem16.Text = "大盤資訊";
            this.menuItem16.Click += new System.EventHandler(this.menuItem16_Click);
            // 
            // mItemRuterNews
            // 
            this.mItemRuterNews.Index = 7;
            this.mItemRuterNews.Text = "路透新聞";
            this.mItemRuterNews.Click += new System.EventHandler(this.mItemRuterNews_Click);
            // 
            // mItemOrder
            // 
            this.mItemOrder.Index = 2;
            this.mItemOrder.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.mItemOrderBar,
                                                                                       this.menuItem10,
                                                                                       this.menuItem14,
                                                                                       this.mItemMultiOrderBar,
                                                                                       this.mItemReportGrid,
                                                                                       this.menuItem_FlashOrder,
                                                                                       this.menuItem9,
                                                                                       this.menuItem_FlashOrder2,
                                                                                       this.menuItem8,
                                                                                       this.menuItem7,
                                                                                       this.menuItem17,
                                                                                       this.menuItemLine,
                                                                                       this.mItemGroupOrder,
                                                                                       this.mItemGroupManage});
            this.mItemOrder.Text = "下單回報";
            // 
            // mItemOrderBar
            // 
            this.mItemOrderBar.Index = 0;
            this.mItemOrderBar.Text = "下單匣";
            this.mItemOrderBar.Click += new System.EventHandler(this.mItemOrderBar_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 1;
            this.menuItem10.Text = "簡易下單匣";
            this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
            // 
            // menuItem14
            // 
            this.menuItem14.Index = 2;
            this.menuItem14.Text = "小型下單匣";
            this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
            // 
            // mItemMultiOrderBar
            // 
            this.mItemMultiOrderBar.Index = 3;
            this.mItemMultiOrderBar.Text = "多筆下單匣";
            this.mItemMultiOrderBar.Click += new System.EventHandler(this.mItemMultiOrderBar_Click);
            // 
            // mItemReportGrid
            // 
            this.mItemReportGrid.Index = 4;
            this.mItemReportGrid.Text = "即時回報";
            this.mItemReportGrid.Click += new System.EventHandler(this.mItemReportGrid_Click);
            // 
            // menuItem_FlashOrder
            // 
            this.menuItem_FlashOrder.Index = 5;
            this.menuItem_FlashOrder.Text = "閃電下單1";
            this.menuItem_FlashOrder.Visible = false;
            this.menuItem_FlashOrder.Click += new System.EventHandler(this.menuItem_FlashOrder_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 6;
            this.menuItem9.Text = "閃電下單2";
            this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
            // 
            // menuItem_FlashOrder2
            // 
            this.menuItem_FlashOrder2.Index = 7;
            this.menuItem_FlashOrder2.Text = "閃電下單5檔";
            this.menuItem_FlashOrder2.Click += new System.EventHandler(this.menuItem_FlashOrder2_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 8;
            this.menuItem8.Text = "即時部位";
            this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 9;
            this.menuItem7.Text = "觸價停損委託";
            this.menuItem7.Visible = false;
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            // 
            // menuItem17
            // 
            this.menuItem17.Index = 10;
            this.menuItem17.Text = "特殊單監控";
            this.menuItem17.Visible = false;
            this.menuItem17.Click += new System.EventHandler(this.menuItem17_Click);
            // 
            // menuItemLine
            // 
            this.menuItemLine.Index = 11;
            this.menuItemLine.Text = "-";
            this.menuItemLine.Visible = false;
            // 
            // mItemGroupOrder
            // 
            this.mItemGroupOrder.Index = 12;
            this.mItemGroupOrder.Text = "群組下單";
            this.mItemGroupOrder.Visible = false;
            this.mItemGroupOrder.Click += new System.EventHandler(this.mItemGroupOrder_Click);
            // 
            // mItemGroupManage
            // 
            this.mItemGroupManage.Index = 13;
            this.mItemGroupManage.Text = "群組管理";
            this.mItemGroupManage.Visible = false;
            this.mItemGroupManage.Click += new System.EventHandler(this.mItemGroupManage_Click);
            // 
            // menuItemFuture
            // 
            this.menuItemFuture.Index = 3;
            this.menuItemFuture.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                           this.menuItemOptionQuotation,
                                                                                           this.menuItemOptionQuotationByPrice,
                                                                                           this.menuItemOptionOpens,
                                                                                           this.menuItemOptionAnalyze,
                                                                                           this.mItemPloyEastWest});
            this.menuItemFuture.Text = "選擇權";
            // 
            // menuItemOptionQuotation
            // 
            this.menuItemOptionQuotation.Index = 0;
            this.menuItemOptionQuotation.Text = "選擇權月份報價";
            this.menuItemOptionQuotation.Click += new System.EventHandler(this.menuItemOptionQuotation_Click);
            // 
            // menuItemOptionQuotationByPrice
            // 
            this.menuItemOptionQuotationByPrice.Index = 1;
            this.menuItemOptionQuotationByPrice.Text = "選擇權履約價報價";
            this.menuItemOptionQuotationByPrice.Click += new System.EventHandler(this.menuItemOptionQuotationByPrice_Click);
            // 
            // menuItemOptionOpens
            // 
            this.menuItemOptionOpens.Index = 2;
            this.menuItemOptionOpens.Text = "選擇權量能分析";
            this.menuItemOptionOpens.Visible = false;
            this.menuItemOptionOpens.Click += new System.EventHandler(this.menuItemOptionOpens_Click);
            // 
            // menuItemOptionAnalyze
            // 
            this.menuItemOptionAnalyze.Index = 3;
            this.menuItemOptionAnalyze.Text = "選擇權技術分析";
            this.menuItemOptionAnalyze.Click += new System.EventHandler(this.menuItemOptionAnalyze_Click);
            // 
            // mItemPloyEastWest
            // 
            this.mItemPloyEastWest.Index = 4;
            this.mItemPloyEastWest.Text = "選擇權策略分析";
            this.mItemPloyEastWest.Click += new System.EventHandler(this.mItemPloyEastWest_Click);
            // 
            // mItemBulletinAnalyze
            // 
            this.mItemBulletinAnalyze.Index = 4;
            this.mItemBulletinAnalyze.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                 this.mItemSingleStock,
                                                                                                 this.mItemBulletin,
                                                                                                 this.mItemAnalyze,
                                                                                                 this.mItemApInformat});
            this.mItemBulletinAnalyze.Text = "公告/盤後分析";
            this.mItemBulletinAnalyze.Visible = false;
            // 
            // mItemSingleStock
            // 
            this.mItemSingleStock.Index = 0;
            this.mItemSingleStock.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                             this.mItemReview,
                                                                                             this.mItemStockInformation,
                                                                                             this.mItemDividend,
                                                                                             this.mItemManagementShare,
                                                                                             this.mItemIncomeStatement,
                                                                                             this.mItemOutOfBusiness,
                                                                                             this.mItemFinancialAffairs,
                                                                                             this.mItemSurplus,
                                                                                             this.mItemResults,
                                                                                             this.mItemInvest,
                                                                                             this.mItemForeignCapital,
                                                                                             this.mItemLegal,
                                                                                             this.mItemHotStock,
                                                                                             this.mItemRank30,
                                                                                             this.mItemRank,
                                                                                             this.mItemMargin,
                                                                                             this.mItemDocumentOfTitle});
            this.mItemSingleStock.Text = "個股";
            // 
            // mItemReview
            // 
            this.mItemReview.Index = 0;
            this.mItemReview.Text = "個股速覽";
            this.mItemReview.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemStockInformation
            // 
            this.mItemStockInformation.Index = 1;
            this.mItemStockInformation.Text = "個股基本資料";
            this.mItemStockInformation.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemDividend
            // 
            this.mItemDividend.Index = 2;
            this.mItemDividend.Text = "股東會及除權息資料";
            this.mItemDividend.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemManagementShare
            // 
            this.mItemManagementShare.Index = 3;
            this.mItemManagementShare.Text = "董監持股狀況";
            this.mItemManagementShare.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemIncomeStatement
            // 
            this.mItemIncomeStatement.Index = 4;
            this.mItemIncomeStatement.Text = "資產負債表及損益表";
            this.mItemIncomeStatement.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemOutOfBusiness
            // 
            this.mItemOutOfBusiness.Index = 5;
            this.mItemOutOfBusiness.Text = "業外分析表";
            this.mItemOutOfBusiness.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemFinancialAffairs
            // 
            this.mItemFinancialAffairs.Index = 6;
            this.mItemFinancialAffairs.Text = "財務比率表";
            this.mItemFinancialAffairs.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemSurplus
            // 
            this.mItemSurplus.Index = 7;
            this.mItemSurplus.Text = "營收盈餘資料";
            this.mItemSurplus.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemResults
            // 
            this.mItemResults.Index = 8;
            this.mItemResults.Text = "經營績效表";
            this.mItemResults.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemInvest
            // 
            this.mItemInvest.Index = 9;
            this.mItemInvest.Text = "轉投資事業及重要資產";
            this.mItemInvest.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemForeignCapital
            // 
            this.mItemForeignCapital.Index = 10;
            this.mItemForeignCapital.Text = "集保外資融資融券";
            this.mItemForeignCapital.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemLegal
            // 
            this.mItemLegal.Index = 11;
            this.mItemLegal.Text = "三大法人買賣超";
            this.mItemLegal.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemHotStock
            // 
            this.mItemHotStock.Index = 12;
            this.mItemHotStock.Text = "熱門股進出表";
            this.mItemHotStock.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemRank30
            // 
            this.mItemRank30.Index = 13;
            this.mItemRank30.Text = "券商進出前30名";
            this.mItemRank30.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemRank
            // 
            this.mItemRank.Index = 14;
            this.mItemRank.Text = "券商進出排名";
            this.mItemRank.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemMargin
            // 
            this.mItemMargin.Index = 15;
            this.mItemMargin.Text = "融資融券餘額";
            this.mItemMargin.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemDocumentOfTitle
            // 
            this.mItemDocumentOfTitle.Index = 16;
            this.mItemDocumentOfTitle.Text = "權證基本資料";
            this.mItemDocumentOfTitle.Click += new System.EventHandler(this.mItemStock_Click);
            // 
            // mItemBulletin
            // 
            this.mItemBulletin.Index = 1;
            this.mItemBulletin.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                          this.mItemBulletin1,
                                                                                          this.mItemBulletin2,
                                                                                          this.mItemBulletin3,
                                                                                          this.mItemBulletin4,
                                                                                          this.mItemBulletin5,
                                                                                          this.mItemBulletin6});
            this.mItemBulletin.Text = "股市公告";
            // 
            // mItemBulletin1
            // 
            this.mItemBulletin1.Index = 0;
            this.mItemBulletin1.Text = "近一個月股東會一覽表";
            this.mItemBulletin1.Click += new System.EventHandler(this.mItemBulletin_Click);
            // 
            // mItemBulletin2
            // 
            this.mItemBulletin2.Index = 1;
            this.mItemBulletin2.Text = "近一個月除權除息一覽表";
            this.mItemBulletin2.Click += new System.EventHandler(this.mItemBulletin_Click);
            // 
            // mItemBulletin3
            // 
            this.mItemBulletin3.Index = 2;
            this.mItemBulletin3.Text = "業績簡訊";
            this.mItemBulletin3.Click += new System.EventHandler(this.mItemBulletin_Click);
            // 
            // mItemBulletin4
            // 
            this.mItemBulletin4.Index = 3;
            this.mItemBulletin4.Text = "證交所盤中公告";
            this.mItemBulletin4.Click += new System.EventHandler(this.mItemBulletin_Click);
            // 
            // mItemBulletin5
            // 
            this.mItemBulletin5.Index = 4;
            this.mItemBulletin5.Text = "櫃檯中心盤中公告";
            this.mItemBulletin5.Click += new System.EventHandler(this.mItemBulletin_Click);
            // 
            // mItemBulletin6
            // 
            this.mItemBulletin6.Index = 5;
            this.mItemBulletin6.Text = "期交所盤中公告";
            this.mItemBulletin6.Click += new System.EventHandler(this.mItemBulletin_Click);
            // 
            // mItemAnalyze
            // 
            this.mItemAnalyze.Index = 2;
            this.mItemAnalyze.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.mItemAnalyze1,
                                                                                         this.mItemAnalyze2,
                                                                                         this.mItemAnalyze3,
                                                                                         this.mItemAnalyze4,
                                                                                         this.mItemAnalyze5,
                                                                                         this.mItemAnalyze6,
                                                                                         this.mItemAnalyze7,
                                                                                         this.mItemAnalyze8,
                                                                                         this.mItemAnalyze9,
                                                                                         this.mItemAnalyze10,
                                                                                         this.mItemAnalyze11,
                                                                                         this.mItemAnalyze12});
            this.mItemAnalyze.Text = "盤後分析";
            // 
            // mItemAnalyze1
            // 
            this.mItemAnalyze1.Index = 0;
            this.mItemAnalyze1.Text = "近一年大盤成交值、量一覽表";
            this.mItemAnalyze1.Click += new System.EventHandler(this.mItemEndAnalyze_Click);
            // 
            // mItemAnalyze2
            // 
            this.mItemAnalyze2.Index = 1;
            this.mItemAnalyze2.Text = "近一個月三大法人買賣超金額";
            this.mItemAnalyze2.Click += new System.EventHandler(this.mItemEndAnalyze_Click);
            // 
            // mItemAnalyze3
            // 
            this.mItemAnalyze3.Index = 2;
            this.mItemAnalyze3.Text = "三大法人持股變動表排行50名";
            this.mItemAnalyze3.Click += new System.EventHandler(this.mItemEndAnalyze_Click);
            // 
            // mItemAnalyze4
            // 
            this.mItemAnalyze4.Index = 3;
            this.mItemAnalyze4.Text = "每日熱門股買賣超排行50名";
            this.mItemAnalyze4.Click += new System.EventHandler(this.mItemEndAnalyze_Click);
            // 
            // mItemAnalyze5
            // 
            this.mItemAnalyze5.Index = 4;
            this.mItemAnalyze5.Text = "融資融券使用率排行50名";
            this.mItemAnalyze5.Click += new System.EventHandler(this.mItemEndAnalyze_Click);
            // 
            // mItemAnalyze6
            // 
            this.mItemAnalyze6.Index = 5;
            this.mItemAnalyze6.Text = "融資融券增減張數排行50名";
            this.mItemAnalyze6.Click += new System.EventHandler(this.mItemEndAnalyze_Click);
            // 
            // mItemAnalyze7
            // 
            this.mItemAnalyze7.Index = 6;
            this.mItemAnalyze7.Text = "融券最後回補日一覽表";
            this.mItemAnalyze7.Click += new System.EventHandler(this.mItemEndAnalyze_Click);
            // 
            // mItemAnalyze8
            // 
            this.mItemAnalyze8.Index = 7;
            this.mItemAnalyze8.Text = "融資限額一覽表";
            this.mItemAnalyze8.Click += new System.EventHandler(this.mItemEndAnalyze_Click);
            // 
            // mItemAnalyze9
            // 
            this.mItemAnalyze9.Index = 8;
            this.mItemAnalyze9.Text = "最近一週董監大股東申報轉讓一覽表";
            this.mItemAnalyze9.Click += new System.EventHandler(this.mItemEndAnalyze_Click);
            // 
            // mItemAnalyze10
            // 
            this.mItemAnalyze10.Index = 9;
            this.mItemAnalyze10.Text = "董監設質比率排行50名";
            this.mItemAnalyze10.Click += new System.EventHandler(this.mItemEndAnalyze_Click);
            // 
            // mItemAnalyze11
            // 
            this.mItemAnalyze11.Index = 10;
            this.mItemAnalyze11.Text = "營收成長率排行50名";
            this.mItemAnalyze11.Click += new System.EventHandler(this.mItemEndAnalyze_Click);
            // 
            // mItemAnalyze12
            // 
            this.mItemAnalyze12.Index = 11;
            this.mItemAnalyze12.Text = "季營益率排行50名";
            this.mItemAnalyze12.Click += new System.EventHandler(this.mItemEndAnalyze_Click);
            // 
            // mItemApInformat
            // 
            this.mItemApInformat.Index = 3;
            this.mItemApInformat.Text = "佈告欄";
            this.mItemApInformat.Click += new System.EventHandler(this.mItemApInformat_Click);
            // 
            // mItemPloy
            // 
            this.mItemPloy.Index = 5;
            this.mItemPloy.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.mItemOptionAnalyze});
            this.mItemPloy.Text = "策略分析";
            this.mItemPloy.Visible = false;
            // 
            // mItemOptionAnalyze
            // 
            this.mItemOptionAnalyze.Index = 0;
            this.mItemOptionAnalyze.Text = "選擇權價差分析";
            this.mItemOptionAnalyze.Click += new System.EventHandler(this.mItemOptionAnalyze_Click);
            // 
            // mItemManageAccount
            // 
            this.mItemManageAccount.Index = 6;
            this.mItemManageAccount.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                               this.mItemQueryTrade,
                                                                                               this.mItem_InOutMoney,
                                                                                               this.mItemManagePosition,
                                                                                               this.mItemTableOI,
                                                                                               this.menuItem15});
            this.mItemManageAccount.Text = "帳戶管理";
            // 
            // mItemQueryTrade
            // 
            this.mItemQueryTrade.Index = 0;
            this.mItemQueryTrade.Text = "交易查詢";
            this.mItemQueryTrade.Click += new System.EventHandler(this.mItemQueryTrade_Click);
            // 
            // mItem_InOutMoney
            // 
            this.mItem_InOutMoney.Index = 1;
            this.mItem_InOutMoney.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                             this.mItemMoney_Intra,
                                                                                             this.mItemMoney_National});
            this.mItem_InOutMoney.Text = "出入金查詢";
            this.mItem_InOutMoney.Visible = false;
            // 
            // mItemMoney_Intra
            // 
            this.mItemMoney_Intra.Index = 0;
            this.mItemMoney_Intra.Text = "國內查詢";
            this.mItemMoney_Intra.Visible = false;
            this.mItemMoney_Intra.Click += new System.EventHandler(this.mItemMoney_Intra_Click);
            // 
            // mItemMoney_National
            // 
            this.mItemMoney_National.Index = 1;
            this.mItemMoney_National.Text = "國外查詢";
            this.mItemMoney_National.Visible = false;
            this.mItemMoney_National.Click += new System.EventHandler(this.mItemMoney_National_Click);
            // 
            // mItemManagePosition
            // 
            this.mItemManagePosition.Index = 2;
            this.mItemManagePosition.Text = "部位管理";
            this.mItemManagePosition.Visible = false;
            this.mItemManagePosition.Click += new System.EventHandler(this.mItemManagePosition_Click);
            // 
            // mItemTableOI
            // 
            this.mItemTableOI.Index = 3;
            this.mItemTableOI.Text = "建立未平倉Excel檔";
            this.mItemTableOI.Visible = false;
            this.mItemTableOI.Click += new System.EventHandler(this.mItemTableOI_Click);
            // 
            // menuItem15
            // 
            this.menuItem15.Index = 4;
            this.menuItem15.Text = "選擇權組合拆解";
            this.menuItem15.Visible = false;
            this.menuItem15.Click += new System.EventHandler(this.menuItem15_Click);
            // 
            // mItemSetup
            // 
            this.mItemSetup.Index = 7;
            this.mItemSetup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.mItemSetupUserDefine,
                                                                                       this.mItemViewLayoutSetupUserDefine,
                                                                                       this.mItemAlarm,
                                                                                       this.menuItemSetupProxy,
                                                                                       this.mItemTradeParamater,
                                                                                       this.mItemCAManage,
                                                                                       this.mItemDDE,
                                                                                       this.menuItem12,
                                                                                       this.menuItem13,
                                                                                       this.menuItem18});
            this.mItemSetup.Text = "設定";
            // 
            // mItemSetupUserDefine
            // 
            this.mItemSetupUserDefine.Index = 0;
            this.mItemSetupUserDefine.Text = "自選商品設定";
            this.mItemSetupUserDefine.Click += new System.EventHandler(this.mItemSetupUserDefine_Click);
            // 
            // mItemViewLayoutSetupUserDefine
            // 
            this.mItemViewLayoutSetupUserDefine.Index = 1;
            this.mItemViewLayoutSetupUserDefine.Text = "自訂版面";
            this.mItemViewLayoutSetupUserDefine.Click += new System.EventHandler(this.mItemViewLayoutSetupUserDefine_Click);
            // 
            // mItemAlarm
            // 
            this.mItemAlarm.Index = 2;
            this.mItemAlarm.Text = "警示設定";
            this.mItemAlarm.Click += new System.EventHandler(this.mItemAlarm_Click);
            // 
            // menuItemSetupProxy
            // 
            this.menuItemSetupProxy.Index = 3;
            this.menuItemSetupProxy.Text = "代理伺服器設定";
            this.menuItemSetupProxy.Click += new System.EventHandler(this.menuItemSetupProxy_Click);
            // 
            // mItemTradeParamater
            // 
            this.mItemTradeParamater.Index = 4;
            this.mItemTradeParamater.Text = "交易參數";
            this.mItemTradeParamater.Visible = false;
            this.mItemTradeParamater.Click += new System.EventHandler(this.mItemTradeParamater_Click);
            // 
            // mItemCAManage
            // 
            this.mItemCAManage.Index = 5;
            this.mItemCAManage.Text = "憑證管理";
            this.mItemCAManage.Visible = false;
            this.mItemCAManage.Click += new System.EventHandler(this.mItemCAManage_Click);
            // 
            // mItemDDE
            // 
            this.mItemDDE.Index = 6;
            this.mItemDDE.Text = "啟用DDE";
            this.mItemDDE.Click += new System.EventHandler(this.mItemDDE_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 7;
            this.menuItem12.Text = "修改密碼";
            this.menuItem12.Click += new System.EventHandler(this.menuItem12_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 8;
            this.menuItem13.Text = "送單風控";
            this.menuItem13.Visible = false;
            this.menuItem13.Click += new System.EventHandler(this.menuItem13_Click);
            // 
            // menuItem18
            // 
            this.menuItem18.Index = 9;
            this.menuItem18.Text = "台期下單管道";
            this.menuItem18.Visible = false;
            this.menuItem18.Click += new System.EventHandler(this.menuItem18_Click);
            // 
            // mItemView
            // 
            this.mItemView.Index = 8;
            this.mItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.mItemViewDisplayStyle,
                                                                                      this.mItemViewLayoutSetup1,
                                                                                      this.menuItem_Asia,
                                                                                      this.mItemViewLayoutSetup2,
                                                                                      this.menuItemManageFormInterface,
                                                                                      this.menuItemLanguage,
                                                                                      this.menuItem2});
            this.mItemView.Text = "檢視";
            // 
            // mItemViewDisplayStyle
            // 
            this.mItemViewDisplayStyle.Index = 0;
            this.mItemViewDisplayStyle.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                  this.mItemViewDisplayStyleBlueWhite,
                                                                                                  this.mItemViewDisplayStyleBlackWhite,
                                                                                                  this.mItemViewDisplayStyleRed,
                                                                                                  this.mItemViewDisplayStylePurple,
                                                                                                  this.mItemViewDisplayStyleGreen,
                                                                                                  this.mItemViewDisplayStyleBlack,
                                                                                                  this.mItemViewDisplayStylePink});
            this.mItemViewDisplayStyle.Text = "顯示風格";
            // 
            // mItemViewDisplayStyleBlueWhite
            // 
            this.mItemViewDisplayStyleBlueWhite.Index = 0;
            this.mItemViewDisplayStyleBlueWhite.Text = "優雅黃";
            this.mItemViewDisplayStyleBlueWhite.Click += new System.EventHandler(this.mItemViewDisplayStyleBlueWhite_Click);
            // 
            // mItemViewDisplayStyleBlackWhite
            // 
            this.mItemViewDisplayStyleBlackWhite.Index = 1;
            this.mItemViewDisplayStyleBlackWhite.Text = "冰炫藍";
            this.mItemViewDisplayStyleBlackWhite.Click += new System.EventHandler(this.mItemViewDisplayStyleBlackWhite_Click);
            // 
            // mItemViewDisplayStyleRed
            // 
            this.mItemViewDisplayStyleRed.Index = 2;
            this.mItemViewDisplayStyleRed.Text = "喜氣紅";
            this.mItemViewDisplayStyleRed.Click += new System.EventHandler(this.mItemViewDisplayStyleRed_Click);
            // 
            // mItemViewDisplayStylePurple
            // 
            this.mItemViewDisplayStylePurple.Index = 3;
            this.mItemViewDisplayStylePurple.Text = "夢幻紫";
            this.mItemViewDisplayStylePurple.Click += new System.EventHandler(this.mItemViewDisplayStylePurple_Click);
            // 
            // mItemViewDisplayStyleGreen
            // 
            this.mItemViewDisplayStyleGreen.Index = 4;
            this.mItemViewDisplayStyleGreen.Text = "原野綠";
            this.mItemViewDisplayStyleGreen.Click += new System.EventHandler(this.mItemViewDisplayStyleGreen_Click);
            // 
            // mItemViewDisplayStyleBlack
            // 
            this.mItemViewDisplayStyleBlack.Index = 5;
            this.mItemViewDisplayStyleBlack.Text = "沉著黑";
            this.mItemViewDisplayStyleBlack.Click += new System.EventHandler(this.mItemViewDisplayStyleBlack_Click);
            // 
            // mItemViewDisplayStylePink
            // 
            this.mItemViewDisplayStylePink.Index = 6;
            this.mItemViewDisplayStylePink.Text = "粉彩橘";
            this.mItemViewDisplayStylePink.Click += new System.EventHandler(this.mItemViewDisplayStylePink_Click);
            // 
            // mItemViewLayoutSetup1
            // 
            this.mItemViewLayoutSetup1.Index = 1;
            this.mItemViewLayoutSetup1.Text = "預設版面";
            this.mItemViewLayoutSetup1.Click += new System.EventHandler(this.mItemViewLayoutSetup1_Click);
            // 
            // menuItem_Asia
            // 
            this.menuItem_Asia.Index = 2;
            this.menuItem_Asia.Text = "亞洲通";
            this.menuItem_Asia.Visible = false;
            this.menuItem_Asia.Click += new System.EventHandler(this.menuItem_Asia_Click_1);
            // 
            // mItemViewLayoutSetup2
            // 
            this.mItemViewLayoutSetup2.Index = 3;
            this.mItemViewLayoutSetup2.Text = "小畫面版";
            this.mItemViewLayoutSetup2.Visible = false;
            // 
            // menuItemManageFormInterface
            // 
            this.menuItemManageFormInterface.Index = 4;
            this.menuItemManageFormInterface.Text = "隱藏視窗管理介面";
            this.menuItemManageFormInterface.Click += new System.EventHandler(this.menuItemManageFormInterface_Click);
            // 
            // menuItemLanguage
            // 
            this.menuItemLanguage.Index = 5;
            this.menuItemLanguage.Text = "Language";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 6;
            this.menuItem2.Text = "-";
            // 
            // mItemSystemBulletin
            // 
            this.mItemSystemBulletin.Index = 9;
            this.mItemSystemBulletin.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                this.mItemSystemBulletin1,
                                                                                                this.mItemSystemBulletin2,
                                                                                                this.mItemSystemBulletin3,
                                                                                                this.mItemSystemBulletin4,
                                                                                                this.menuItem6});
            this.mItemSystemBulletin.Text = "公告";
            // 
            // mItemSystemBulletin1
            // 
            this.mItemSystemBulletin1.Index = 0;
            this.mItemSystemBulletin1.Text = "最新消息";
            this.mItemSystemBulletin1.Click += new System.EventHandler(this.mItemSystemBulletin1_Click);
            // 
            // mItemSystemBulletin2
            // 
            this.mItemSystemBulletin2.Index = 1;
            this.mItemSystemBulletin2.Text = "台灣期貨交易所盤中公告";
            this.mItemSystemBulletin2.Click += new System.EventHandler(this.mItemSystemBulletin2_Click);
            // 
            // mItemSystemBulletin3
            // 
            this.mItemSystemBulletin3.Index = 2;
            this.mItemSystemBulletin3.Text = "香港恒生選擇權保證金查詢";
            this.mItemSystemBulletin3.Click += new System.EventHandler(this.mItemSystemBulletin3_Click);
            // 
            // mItemSystemBulletin4
            // 
            this.mItemSystemBulletin4.Index = 3;
            this.mItemSystemBulletin4.Text = "研究報告";
            this.mItemSystemBulletin4.Click += new System.EventHandler(this.mItemSystemBulletin4_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 4;
            this.menuItem6.Text = "保證金查詢";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // mItemAbout
            // 
            this.mItemAbout.Index = 10;
            this.mItemAbout.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.mItemSoftWareVersion,
                                                                                       this.menuItem_SendMail,
                                                                                       this.menuItem3,
                                                                                       this.menuItem_ReCover});
            this.mItemAbout.Text = "關於";
            // 
            // mItemSoftWareVersion
            // 
            this.mItemSoftWareVersion.Index = 0;
            this.mItemSoftWareVersion.Text = "版本";
            this.mItemSoftWareVersion.Click += new System.EventHandler(this.mItemSoftWareVersion_Click);
            // 
            // menuItem_SendMail
            // 
            this.menuItem_SendMail.Index = 1;
            this.menuItem_SendMail.Text = "錯誤回報";
            this.menuItem_SendMail.Click += new System.EventHandler(this.menuItem_SendMail_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "測試";
            this.menuItem3.Visible = false;
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem_ReCover
            // 
            this.menuItem_ReCover.Index = 3;
            this.menuItem_ReCover.Text = "版本復原";
            this.menuItem_ReCover.Click += new System.EventHandler(this.menuItem_ReCover_Click);
            // 
            // timerReport
            // 
            this.timerReport.Interval = 1000;
            this.timerReport.SynchronizingObject = this;
            this.timerReport.Elapsed += new System.Timers.ElapsedEventHandler(this.timerReport_Elapsed);
            // 
            // panelCenter
            // 
            this.panelCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCenter.Location = new System.Drawing.Point(0, 25);
            this.panelCenter.Name = "panelCenter";
            this.panelCenter.Size = new System.Drawing.Size(802, 508);
            this.panelCenter.TabIndex = 0;
            this.panelCenter.Paint += new System.Windows.Forms.PaintEventHandler(this.panelCenter_Paint);
            // 
            // panelToolBar
            // 
            this.panelToolBar.BackColor = System.Drawing.Color.Black;
            this.panelToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelToolBar.ForeColor = System.Drawing.Color.White;
            this.panelToolBar.Location = new System.Drawing.Point(0, 0);
            this.panelToolBar.Name = "panelToolBar";
            this.panelToolBar.Size = new System.Drawing.Size(802, 25);
            this.panelToolBar.TabIndex = 0;
            // 
            // notifyIconRobot
            // 
            this.notifyIconRobot.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconRobot.Icon")));
            this.notifyIconRobot.Text = "財富888AP";
            // 
            // timerMessageShow
            // 
            this.timerMessageShow.Interval = 1000;
            this.timerMessageShow.SynchronizingObject = this;
            this.timerMessageShow.Elapsed += new System.Timers.ElapsedEventHandler(this.timerMessageShow_Elapsed);
            // 
            // m_Item_Oversea
            // 
            this.m_Item_Oversea.Index = -1;
            this.m_Item_Oversea.Text = "國外下單";
            this.m_Item_Oversea.Visible = false;
            this.m_Item_Oversea.Click += new System.EventHandler(this.m_Item_Oversea_Click);
            // 
            // m_Item_Internal
            // 
            this.m_Item_Internal.Index = -1;
            this.m_Item_Internal.Text = "國內下單";
            this.m_Item_Internal.Visible = false;
            this.m_Item_Internal.Click += new System.EventHandler(this.m_Item_Internal_Click);
            // 
            // picboxDrag
            // 
            this.picboxDrag.Location = new System.Drawing.Point(0, 0);
            this.picboxDrag.Name = "picboxDrag";
            this.picboxDrag.Size = new System.Drawing.Size(100, 100);
            this.picboxDrag.TabIndex = 2;
            this.picboxDrag.TabStop = false;
            this.picboxDrag.Paint += new System.Windows.Forms.PaintEventHandler(this.picboxDrag_Paint);
            // 
            // timer_main
            // 
            this.timer_main.Interval = 500;
            this.timer_main.SynchronizingObject = this;
            this.timer_main.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_main_Elapsed);
            // 
            // RobotForm
            // 
            this.ClientSize = new System.Drawing.Size(802, 555);
            this.Controls.Add(this.panelCenter);
            this.Controls.Add(this.panelToolBar);
            this.Controls.Add(this.sBar);
            this.KeyPreview = true;
            this.Menu = this.mMenu;
            this.Name = "RobotForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GALDELOR2.0";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.MinimumSizeChanged += new System.EventHandler(this.RobotForm_MinimumSizeChanged);
            this.Activated += new System.EventHandler(this.RobotForm_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.RobotForm_Closing);
            this.Closed += new System.EventHandler(this.RobotForm_Closed);
            this.Deactivate += new System.EventHandler(this.RobotForm_Deactivate);
            this.Load += new System.EventHandler(this.Robot_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RobotForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.timerAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timerReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timerMessageShow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picboxDrag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timer_main)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
