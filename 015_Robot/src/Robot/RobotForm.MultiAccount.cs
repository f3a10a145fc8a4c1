/*
 * Manages the flash-order and CNet sub-windows, order cancellation and report-server traffic for
 * the main robot form, and keeps the multi-account table. The Open*_Form methods build each
 * sub-window from a saved FormLayout, hook its order, flash-order and cancel events back into this
 * form, and register it with manageForms. board_orderKeyEvent maps a requested quote board to one
 * shared instance in keepQuotationBoard and subscribes it on netClient.
 * ConnectReportSever_MultiAccoun starts one ReportClient per login, and all of them report to
 * rp_callRequestEvent. The multi-account table is read by getMultiAccount and saved after
 * MultiAccountForm by menuItem4_Click, as XML that is either plain or encrypted with the login
 * name.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Configuration;
using System.Data;
using System.Runtime.Serialization.Formatters.Soap;

using System.Text;
using System.Collections.Generic;

using Jalnotec.Client;
using Jalnotec.Order;
using Jalnotec.Messages;
using Jalnotec.Common;
using Jalnotec.UI;
using Jalnotec.Stocks;
using Rensaren.Common;
using Rensaren.News;
using DALREBEX.GALDELOR.GlobalVInfo;

using DALREBEX.FUNCTION ;

namespace Robot
{
    public partial class RobotForm : System.Windows.Forms.Form
    {

        #region 閃電下單元件

        #region 閃電單 元件 停止盯價
        /// <summary>
        /// Handles StopProgEvent from each FlashOrder5 window (wired in OpenFlashOrder5_Form). It
        /// first stops the ProfitOrder_Heavy special order when specOrderProcess exists. It then
        /// walks ArrayList_Common and calls ProgStop on every FlashOrder5_Form it finds. Each stage
        /// and each list entry has its own try, so a failure on one window is logged and the loop
        /// moves on to the next. The method returns true whether or not any stop failed.
        /// </summary>
        private bool flashorder5_form_StopProgEvent()
        {
            // Declared outside the loop so the catch blocks inside and after the loop can log the
            // index that failed.
            int i = 0;  
            try
            {
                if (specOrderProcess != null)
                {
                    specOrderProcess.Stop(SpecOrderInfo.SpecOrderTypeEnum.ProfitOrder_Heavy);
                    Jalnotec.Common.EventLogs.WriteLine("StopProgEvent() 停止閃電特殊單 : " + SpecOrderInfo.SpecOrderTypeEnum.ProfitOrder_Heavy.ToString() );
                }
            }
            catch (Exception ex)
            {
                Jalnotec.Common.EventLogs.WriteLine("StopProgEvent()  停止閃電特殊單 Exception : " + ex.ToString());
            }

            try
            {
                for (i = 0; i < RobotForm.ArrayList_Common.Count; i++)
                {
                    CommonUIRule common1 = null;

                    // If the cast throws, common1 stays null, and the "is" test below is false for
                    // null, so that entry is skipped.
                    try { common1 = (CommonUIRule)RobotForm.ArrayList_Common[i]; }
                    catch (Exception exx) { EventLogs.WriteLine("flashorder5_form_StopProgEvent() get ArrayList_Common : i=" + i + "\t" + exx.Message); }
                    try
                    {
                        // Entries of any other CommonUIRule type are left untouched; only
                        // FlashOrder5 windows receive ProgStop.
                        if (common1 is Rensaren.Order.FlashOrder5_Form)
                        {    // 閃電交易
                            Rensaren.Order.FlashOrder5_Form flash = common1 as Rensaren.Order.FlashOrder5_Form;

                            try
                            {
                                flash.ProgStop();
                            }
                            catch (Exception e2) { EventLogs.WriteLine("flash5.ProgStop() Exception :  " + e2.ToString()); }                            
                        }
                    }
                    catch (Exception ex)
                    {
                        EventLogs.WriteLine("flashorder5_form_StopProgEvent() for Exception i=" + i + "\r\n" + ex.Message);
                    }
                }  
            }
            catch (Exception eError)
            {
                EventLogs.WriteErrorLog("flashorder5_form_StopProgEvent Exception : " + eError.ToString());
            }
            return true;
        }
        #endregion

        #endregion

        #region 開啟 各類視窗
        /// <summary>
        /// Opens a CNet window with default placement. It shares dtReportsOld, htStatistic_Report,
        /// netClient and keepQuotationBoard with this form, so the window works on the same report
        /// and quote-board data.
        /// </summary>
        private void OpenCNet_Form()
        {
            CommonUIRule common1 = new Rensaren.Order.CNet_Form(dtReportsOld , htStatistic_Report, netClient , keepQuotationBoard);
            common1.SetupColor();
            Rensaren.Order.CNet_Form cnet = common1 as Rensaren.Order.CNet_Form;
            // SubForm_Closing receives the close of every sub-window opened here. Because Owner is
            // this form, the window is minimized and closed together with its owner.
            cnet.Mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
            cnet.Mainform.Owner = this;
            cnet.Mainform.WindowState = FormWindowState.Normal;
            cnet.Mainform.Top = 0;
            cnet.Mainform.Left = 100;
            // manageForms is optional. When it exists, the window is registered under its title.
            if (manageForms != null)
            { manageForms.Add(cnet.Mainform, cnet.Mainform.Text); }
            cnet.Show();
            // Top and Left are applied again after Show, so the window ends at (100, 0) even if
            // showing it moved it.
            cnet.Mainform.Top = 0;
            cnet.Mainform.Left = 100;
            cnet.Mainform.Height = cnet.Mainform.Height + 20;    // 因報價顧客自動調整視窗大小 , 於此調整大於10.會出現一匹水平捲軸
        }

        /// <summary>
        /// Restores a CNet window from a saved layout. The rectangle and fl.Params are applied
        /// before Show, and the rectangle is applied again after Show so the saved position and
        /// size win over any change made while showing.
        /// </summary>
        private void OpenCNet_Form(int width, int height, int left, int top, Robot.FormLayout fl)
        {
            CommonUIRule common1 = new Rensaren.Order.CNet_Form(dtReportsOld, htStatistic_Report, netClient, keepQuotationBoard);
            common1.SetupColor();

            Rensaren.Order.CNet_Form cnet = common1 as Rensaren.Order.CNet_Form;
            cnet.Mainform.Left = left;
            cnet.Mainform.Top = top;
            cnet.Mainform.Width = width;
            cnet.Mainform.Height = height;
            cnet.UserParamDT_Set(fl.Params);
            cnet.Mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
            cnet.Mainform.Owner = this;
            cnet.Mainform.WindowState = FormWindowState.Normal;
            if (manageForms != null)
            { manageForms.Add(cnet.Mainform, cnet.Mainform.Text); }
            cnet.Show();
            cnet.Mainform.Left = left;
            cnet.Mainform.Top = top;
            cnet.Mainform.Width = width;
            cnet.Mainform.Height = height;
        }

        /// <summary>
        /// Both Asia menu handlers do the same thing: they call SetupAsia.
        /// </summary>
        private void menuItem_Asia_Click_1(object sender, System.EventArgs e)
        {
            SetupAsia();

        }

        private void menuItem_Asia_Click(object sender, System.EventArgs e)
        {
            SetupAsia();
        }

        #region 閃電下單視窗
        /// <summary>
        /// Builds a FlashOrder2 window for the layout's quote board. The "as" casts assume the form
        /// is also a CommonRule, FlashOrderRule and CancelAllOrderRule; a form that is not one of
        /// these would leave a null and throw when the event is attached. Order, flash-order and
        /// cancel-all requests from the window are routed to CallOrderBox, flash_FlashOrderEvent
        /// and cancel_CancelAllOrderEvent.
        /// </summary>
        private void OpenFlashOrder2_Form(int width, int height, int left, int top, Robot.FormLayout fl)
        {
            QuotationBoard key = fl.key;

            CommonUIRule common1 = new Rensaren.Order.FlashOrder2_Form(key, BestFive.FlashOrderUI2.FlashOrderType.Flash);
            common1.SetupColor();
            Rensaren.Order.CommonRule common = common1 as Rensaren.Order.CommonRule;
            common.OrderEvent += new Rensaren.Order.OrderEventHandler(CallOrderBox);
            Rensaren.Order.FlashOrderRule flash = common as Rensaren.Order.FlashOrderRule;
            flash.FlashOrderEvent += new Rensaren.Order.FlashOrderEventHandler(flash_FlashOrderEvent);
            Rensaren.Order.CancelAllOrderRule cancel = common as Rensaren.Order.CancelAllOrderRule;
            cancel.CancelAllOrderEvent += new Rensaren.Order.CancelAllOrderEventHandler(cancel_CancelAllOrderEvent);

            Rensaren.Order.FlashOrder2_Form sb = flash as Rensaren.Order.FlashOrder2_Form;
            sb.Mainform.Left = left; sb.Mainform.Top = top; sb.Mainform.Width = width; sb.Mainform.Height = height;

            sb.CheckBox_Link.Checked = fl.RenewButton;

            sb.Mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
            sb.Mainform.Owner = this;
            // A saved size of at most 20 in both directions restores the window minimized. For
            // example, 16x16 gives Minimized, while 16x300 gives Normal.
            if (sb.Mainform.Width <= 20 && sb.Mainform.Height <= 20)
            { sb.Mainform.WindowState = FormWindowState.Minimized; }
            else
            { sb.Mainform.WindowState = FormWindowState.Normal; }
            if (manageForms != null)
            { manageForms.Add(sb.Mainform, sb.Mainform.Text); }
        }

        /// <summary>
        /// Opens a FlashOrder5 window first, with the same rectangle and layout, and then a
        /// FlashOrder3 window over it. FlashOrder3 is wired like FlashOrder2 and also routes
        /// multi-order cancel lists to cancel_CancelListOrderEvent.
        /// </summary>
        private void OpenFlashOrder3_Form(int width, int height, int left, int top, Robot.FormLayout fl)
        {
            OpenFlashOrder5_Form(width, height, left, top, fl);

            QuotationBoard key = fl.key;
            CommonUIRule common1 = new Rensaren.Order.FlashOrder3_Form( 0 , dsUserChooseGood, MsgProcess_All.mTempDtReports);
            common1.SetupColor();
            Rensaren.Order.CommonRule common = common1 as Rensaren.Order.CommonRule;
            common.OrderEvent += new Rensaren.Order.OrderEventHandler(CallOrderBox);
            Rensaren.Order.FlashOrderRule flash = common as Rensaren.Order.FlashOrderRule;
            flash.FlashOrderEvent += new Rensaren.Order.FlashOrderEventHandler(flash_FlashOrderEvent);
            Rensaren.Order.CancelAllOrderRule cancel = common as Rensaren.Order.CancelAllOrderRule;
            cancel.CancelAllOrderEvent += new Rensaren.Order.CancelAllOrderEventHandler(cancel_CancelAllOrderEvent);
            Rensaren.Order.CancelListOrderRule cancelList = common1 as Rensaren.Order.CancelListOrderRule;
            cancelList.CancelListOrderEvent += new Rensaren.Order.CancelListHandler(cancel_CancelListOrderEvent);

            Rensaren.Order.FlashOrder3_Form sb = flash as Rensaren.Order.FlashOrder3_Form;
            sb.Mainform.Left = left; sb.Mainform.Top = top; sb.Mainform.Width = width; sb.Mainform.Height = height;
            sb.Mainform.WindowState = FormWindowState.Normal;

            sb.CheckBox_Link.Checked = fl.RenewButton;

            sb.Mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
            sb.Mainform.Owner = this;
            // Uses the same 20-pixel rule as FlashOrder2. The state is set to Normal first and
            // then possibly changed to Minimized here.
            if (sb.Mainform.Width <= 20 && sb.Mainform.Height <= 20)
            { sb.Mainform.WindowState = FormWindowState.Minimized; }
            else
            { sb.Mainform.WindowState = FormWindowState.Normal; }
            // Bad saved parameters are only logged, so the window still opens and is shown.
            try { sb.UserParamDT_Set(fl.Params); }
            catch (Exception e) { EventLogs.WriteLine("OpenFlashOrder3_Form(...) Exception : " + e.ToString()); }
            if (manageForms != null)
            { manageForms.Add(sb.Mainform, sb.Mainform.Text); }
            sb.Show();
            // The rectangle is reapplied after Show so the saved layout takes effect.
            sb.Mainform.Left = left; sb.Mainform.Top = top; sb.Mainform.Width = width; sb.Mainform.Height = height;
        }

        /// <summary>
        /// Builds a FlashOrder5 window. Besides the order and cancel events, it hooks the
        /// FlashOrder5-specific events: SetCenter, StopProg (to flashorder5_form_StopProgEvent) and
        /// FITX_FIMTX_DQty. The saved parameters are applied and the product from the layout's
        /// board key is selected before the window is shown.
        /// </summary>
        private void OpenFlashOrder5_Form(int width ,  int height , int left , int top , Robot.FormLayout fl)
        {
            QuotationBoard key = fl.key;
             CommonUIRule common1 = new Rensaren.Order.FlashOrder5_Form( 0 , dsUserChooseGood, dtReportsOld, htStatistic_Report);
            common1.SetupColor();
            Rensaren.Order.CommonRule common = common1 as Rensaren.Order.CommonRule;
            common.OrderEvent += new Rensaren.Order.OrderEventHandler(CallOrderBox);
            Rensaren.Order.FlashOrderRule flash = common as Rensaren.Order.FlashOrderRule;
            flash.FlashOrderEvent += new Rensaren.Order.FlashOrderEventHandler(flash_FlashOrderEvent);
            Rensaren.Order.CancelAllOrderRule cancel = common as Rensaren.Order.CancelAllOrderRule;
            cancel.CancelAllOrderEvent += new Rensaren.Order.CancelAllOrderEventHandler(cancel_CancelAllOrderEvent);
            Rensaren.Order.CancelListOrderRule cancelList = common1 as Rensaren.Order.CancelListOrderRule;
            cancelList.CancelListOrderEvent += cancel_CancelListOrderEvent;

            Rensaren.Order.FlashOrder5_Form flash5 = flash as Rensaren.Order.FlashOrder5_Form;

            flash5.SetCenterEvent += new DALREBEX.FUNCTION.Flash5.SetCenterHandler(flashorder5_form_SetCenterEvent);

            flash5.StopProgEvent += new DALREBEX.FUNCTION.Flash5.StopProgHandler(flashorder5_form_StopProgEvent);           //停止盯價

            flash5.FITX_FIMTX_DQty_Event += new DALREBEX.FUNCTION.Flash5.ClickChangeHandler_FITX_FIMTX_DQty(flashorder5_form_FITX_FIMTX_DQty_Event);


            flash5.Mainform.Left = left; flash5.Mainform.Top = top; flash5.Mainform.Width = width; flash5.Mainform.Height = height;

            flash5.CheckBox_Link.Checked = fl.RenewButton;

            flash5.Mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);

            flash5.Mainform.Owner = this;
            flash5.Mainform.WindowState = FormWindowState.Normal;

            try
            {
                // Both calls share one try. If UserParamDT_Set throws, ProdSelect is skipped, and
                // the window opens without the saved product.
                flash5.UserParamDT_Set(fl.Params);
                flash5.ProdSelect( key.fKey);
            }
            catch (Exception ex) { EventLogs.WriteLine("OpenFlashOrder5_Form(...) Exception : " + ex.ToString()); }
            if (manageForms != null)
            { manageForms.Add(flash5.Mainform, flash5.Mainform.Text); }
            flash5.Show();
            flash5.Mainform.Left = left; flash5.Mainform.Top = top; flash5.Mainform.Width = width; flash5.Mainform.Height = height;
            // Unlike the 20-pixel minimize rule of FlashOrder2 and 3, a saved size of at most 50
            // in both directions is replaced with a normal 300x600 window. For example, 40x30
            // becomes 300x600, while 40x400 is kept.
            if (flash5.Mainform.Width <= 50 && flash5.Mainform.Height <= 50)
            {
                flash5.Mainform.WindowState = FormWindowState.Normal;
                flash5.Mainform.Size = new Size(300, 600);
            }
        }
        #endregion

        #endregion

        #region 下單盤勢連動
        /// <summary>
        /// Returns the single shared QuotationBoard for the requested product and subscribes it on
        /// netClient. A board with no exchange ID but a non-empty ID is keyed by ID. Any other
        /// board is keyed by fKey.GetID(). The first board seen for a key is stored in
        /// keepQuotationBoard, and every later request with that key gets the stored instance, so
        /// all callers update the same object.
        /// </summary>
        private Jalnotec.Stocks.QuotationBoard board_orderKeyEvent(Jalnotec.Stocks.QuotationBoard qb)
        {
            Jalnotec.Stocks.QuotationBoard QB = null;
            if (qb.fKey.StringExchangeID == "" && qb.ID != "")
            {
                if (keepQuotationBoard.ContainsKey(qb.ID)) QB = (Jalnotec.Stocks.QuotationBoard)keepQuotationBoard[qb.ID];
                else { keepQuotationBoard.Add(qb.ID, qb); QB = qb; }
            }
            else
            {
                if (keepQuotationBoard.ContainsKey(qb.fKey.GetID())) QB = (Jalnotec.Stocks.QuotationBoard)keepQuotationBoard[qb.fKey.GetID()];
                else { keepQuotationBoard.Add(qb.fKey.GetID(), qb); QB = qb; }
            }

            // Subscription is chosen from the stored board QB, not the argument. ID-only boards
            // use Order(ID). Exchange "TIM" uses OrderFuture. Any other exchange uses
            // OrderWorldOption when StringOption is not "N" and OrderWorld when it is "N". For
            // example, an exchange other than "TIM" with option "C" goes to OrderWorldOption.
            if (QB.fKey.StringExchangeID == "" && QB.ID != "")
            {
                netClient.Order(QB.ID);
            }
            else
            {
                if (QB.fKey.StringExchangeID == "TIM") { netClient.OrderFuture(QB.fKey); }
                else if (QB.fKey.StringExchangeID != "TIM" && QB.fKey.StringOption != "N")
                {
                    netClient.OrderWorldOption(QB.fKey);
                }
                else if (QB.fKey.StringExchangeID != "TIM" && QB.fKey.StringOption == "N")
                {
                    netClient.OrderWorld(QB.fKey);
                }
            }
            return QB;
        }

        /// <summary>
        /// Dispose and ControlRemoved both remove the board from alistOptions. ArrayList.Remove
        /// does nothing for an item that is not in the list, so both events firing for one board is
        /// harmless.
        /// </summary>
        private void board_Disposed(object sender, System.EventArgs e)
        {
            alistOptions.Remove((OptionPriceBoard)sender);
        }
        private void board_ControlRemoved(object sender, System.Windows.Forms.ControlEventArgs e)
        {
            alistOptions.Remove((OptionPriceBoard)sender);
        }
        #endregion

        #region//*****拖曳區********
        private void picboxDrag_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        private void RobotForm_MinimumSizeChanged(object sender, System.EventArgs e)
        {

        }
        #endregion

        private void mItemSystemBulletin1_Click(object sender, System.EventArgs e)
        {
            OpenApInformation();
        }

        private void mItemSystemBulletin2_Click(object sender, System.EventArgs e)
        {
            OpenFutureBultin();
        }

        /// <summary>
        /// 港股保證金查詢連結
        /// </summary>
        private void mItemSystemBulletin3_Click(object sender, System.EventArgs e)
        {
            // Opens the Hong Kong stock margin query.
            OpenHKmargin_query();
        }

        private void mItemSystemBulletin4_Click(object sender, System.EventArgs e)
        {
            OpenPMFresearch();
        }

        /// <summary>
        /// The URL comes from the PMFresearch app setting. Navigation waits until the browser's
        /// handle exists. The sender must be a wWebBrowser or the cast throws.
        /// </summary>
        private void OpenPMFresearch_HandleCreated(object sender, EventArgs e)
        {
            wWebBrowser wb = (wWebBrowser)sender;
            wb.Navigate(System.Configuration.ConfigurationSettings.AppSettings["PMFresearch"]);
        }

        #region 送出全刪
        /// <summary>
        /// Sends a cancel of all orders. The order API is created lazily on first use. If
        /// SendOrderAPI_ready reports it is not ready, the reason is logged and false is returned
        /// without sending. The send-order sound plays after the send whether or not it succeeded,
        /// and sound errors are caught separately so they cannot change the result.
        /// </summary>
        private bool cancel_CancelAllOrderEvent()
        {
            bool flag = false;
            string strError = "";
            try
            {
                if (this.sendorderapi == null) this.InitializeSendOrderAPI();
                if (!SendOrderAPI_ready(ref strError))
                {
                    Jalnotec.Common.EventLogs.WriteLine("送出全刪失敗 : " + strError);
                    return false;
                }

                flag = sendorderapi.SendCancelOrderAll();
                try
                {
                    if (UserInfo.EnableAlarmAudio_SendOrder && this.sound_sendOrder_direct_buffer != null)
                    {
                        this.sound_sendOrder_direct_buffer.Play(0, Microsoft.DirectX.DirectSound.BufferPlayFlags.Default);
                    }
                }
                catch (Exception exSound) { Jalnotec.Common.EventLogs.WriteLine("cancel_CancelAllOrderEvent(...) sound Exception : " + exSound.ToString()); }

                if (flag) { Jalnotec.Common.EventLogs.WriteLine("送出全刪成功"); }
                else
                {
                    Jalnotec.Common.EventLogs.WriteLine("送出全刪失敗 " + strError);
                    // A failed cancel-all is shown to the user in a modal message box owned by
                    // this form, as well as being logged.
                    MessageBox.Show(this, "送出全刪失敗 " + strError, "錯誤");
                }
            }
            catch (Exception e)
            {
                Jalnotec.Common.EventLogs.WriteErrorLog("觸發閃電下單元件之送出全刪事件 : " + e.ToString());
            }
            // After an exception, the result is whatever flag held at that moment, so it is false
            // if the send itself threw.
            return flag;
        }
        #endregion

        #region 送出多筆
        /// <summary>
        /// Cancels the orders listed in ordnoList for account through CancelOrderByOrdno. The
        /// company argument only appears in log lines. It has the same lazy API setup, readiness
        /// gate and sound handling as cancel_CancelAllOrderEvent.
        /// </summary>
        private bool cancel_CancelListOrderEvent(string ordnoList, string account, string company)
        {
            bool flag = false;
            string strError = "";
            try
            {
                if (this.sendorderapi == null) this.InitializeSendOrderAPI();
                if (!SendOrderAPI_ready(ref strError))
                {
                    Jalnotec.Common.EventLogs.WriteLine("送出多筆刪單失敗:" + strError + "\t" + ordnoList + "\t," + account + "," + company);
                    return false;
                }

                sendorderapi.CancelOrderByOrdno(ordnoList, account);
                // Success here means only that CancelOrderByOrdno returned without throwing. Its
                // own result is not examined.
                flag = true;
                try
                {
                    if (UserInfo.EnableAlarmAudio_SendOrder && this.sound_sendOrder_direct_buffer != null)
                    {
                        this.sound_sendOrder_direct_buffer.Play(0, Microsoft.DirectX.DirectSound.BufferPlayFlags.Default);
                    }
                }
                catch (Exception exSound) { Jalnotec.Common.EventLogs.WriteLine("cancel_CancelListOrderEvent(...) sound Exception : " + exSound.ToString()); }

                if (flag) { Jalnotec.Common.EventLogs.WriteLine("送出多筆刪單:" + ordnoList); }
                else
                {
                    Jalnotec.Common.EventLogs.WriteLine("送出多筆刪單失敗:" + strError + "\t" + ordnoList);
                    MessageBox.Show(this, "送出多筆刪單失敗:" + strError, "錯誤");
                }
            }
            catch (Exception e)
            {
                Jalnotec.Common.EventLogs.WriteErrorLog("送出多筆 Exception : " + ordnoList + "\n" + e.ToString());
            }

            return flag;
        }
        #endregion

        /// <summary>
        /// Logs program exit with the sender's type name, or with nothing appended when the sender
        /// is null.
        /// </summary>
        private static void Application_ApplicationExit(object sender, System.EventArgs e)
        {
            Jalnotec.Common.EventLogs.WriteLine("GALDELOR結束!! " + (sender == null ? "" : sender.GetType().ToString()));
        }

        /// <summary>
        /// Sets the panel's Icon, not its Text.
        /// </summary>
        private static void changeStatusBarValue(System.Windows.Forms.StatusBarPanel Target, System.Drawing.Icon Value)
        {
            Target.Icon = Value;   //將取得參數指定給sbp面版的Text 屬性
        }

        /// <summary>
        /// Report clients call this from their own threads. When the status bar needs marshaling,
        /// Invoke runs updateStatusBarValue on the UI thread and waits for it. Otherwise the
        /// delegate is called directly.
        /// </summary>
        private void changeStatusBarValueInvoke(System.Windows.Forms.StatusBar source, System.Windows.Forms.StatusBarPanel Target, System.Drawing.Icon Value)
        {  //search http://msdn.microsoft.com For Control.InvokeRequired
            if (source.InvokeRequired)
            {
                source.Invoke(updateStatusBarValue, new object[] { Target, Value });
                return;
            }
            updateStatusBarValue(Target, Value);
        }

        /// <summary>
        /// Single callback for every ReportClient started in ConnectReportSever_MultiAccoun, so
        /// messages from all accounts pass through here. Connect and disconnect switch panel 17's
        /// icon. Logout and Message show text only when it is non-empty. SendAction forwards the
        /// message, and SyncTime is ignored. Any exception is logged with the request type and does
        /// not reach the client.
        /// </summary>
        private void rp_callRequestEvent(ReportClient.RequestType requsetType, object data)
        {
            MsgReport msgReport;
            string msg = "";
            string[] ss = null;
            try 
            {
                switch (requsetType)
                {
                    case ReportClient.RequestType.Connected:
                        changeStatusBarValueInvoke(sBar, sBar.Panels[17], StateBarIcons[6]);
                        try
                        {
                            msgReport = new MsgReport();
                            msgReport.ID = MsgReport.loginID;  // SendRCache 用來當做 client要求資料所用  241 要求登入回應
                            // A failed login request is logged only; the Connected icon has
                            // already been set.
                            SendReportMessage(msgReport);
                        }
                        catch (Exception ex) { EventLogs.WriteLine("SendReportMessage() MsgReport.loginID Exception : " + ex.ToString()); }
                        break;
                    case ReportClient.RequestType.Disconnect:
                        changeStatusBarValueInvoke(sBar, sBar.Panels[17], StateBarIcons[7]);
                        break;
                    case ReportClient.RequestType.Logout:
                        // The reload flag is set before Close, the same order menuItem4_Click
                        // uses.
                        isReLoad = true;
                        msg = (string)data;
                        Logout();
                        if ( msg != null && msg != "")
                        { MessageBox.Show(msg, "登出", MessageBoxButtons.OK, MessageBoxIcon.Stop); }
                        Close();
                        break;
                    case ReportClient.RequestType.Message:
                        msg = (string)data;
                        if (msg != null && msg != "")                        
                        { MessageBox.Show(msg, "訊息", MessageBoxButtons.OK, MessageBoxIcon.Information); }
                        break;
                    case ReportClient.RequestType.SendAction:
                        msgReport = (MsgReport)data;
                        SendReportMessage(msgReport);
                        break;
                    case ReportClient.RequestType.Facility:
                        msgReport = (MsgReport)data;
                        // Facility messages only sound an alarm when CheckTOAlarm accepts them.
                        if (!CheckTOAlarm(msgReport))
                        { break; }
                        Order_SoundAlarm(msgReport);
 
                        break;
                    case ReportClient.RequestType.ReportRead:
                        msgReport = (MsgReport)data;
                        // ReportRead always forwards the message. Its returned fields are added to
                        // ReportMessageList, and the alarm sounds, only when CheckTOAlarm accepts
                        // the message.
                        ss = SendReportMessage(msgReport);
                        if (!CheckTOAlarm(msgReport))
                        { break; }
                        this.ReportMessageList.Add(ss);
                        Order_SoundAlarm(msgReport);
                        break;
                    case ReportClient.RequestType.SyncTime:
                        break;
                    default:
                        Jalnotec.Common.EventLogs.WriteLine("other : " + requsetType);
                        break; 



                }
            }
            catch (Exception e) { Jalnotec.Common.EventLogs.WriteLine("rp_callRequestEvent() " + requsetType + " Exception : \t" + e.ToString()); }
        }

        /// <summary>
        /// A successful identification makes this login both the current and the real login.
        /// </summary>
        private void loginform_IdentifySuccessEvent(ClientLogin login)
        {
            ClientLogin.CurrentClientLogin = login;
            ClientLogin.RealClientLogin = login;
        }

        private void loginform_IdentifyFailEvent(ClientLogin login)
        {
            // A null login leaves both static logins unchanged. Any other failed login clears
            // both.
            if (login == null) { return; }
            ClientLogin.CurrentClientLogin = null;
            ClientLogin.RealClientLogin = null;
        }

        /// <summary>
        /// 本功能開啟從Report 來source
        /// </summary>
        private void ConnectReportSever_MultiAccoun()
        {
            // Does nothing without a real login. The real login always gets a client with a 60000
            // ms (60 s) heartbeat, and it uses the global proxy only when one is set. Extra
            // clients are started only when the real login's MultiAccountLogin right is not
            // ReportOnly and more than one login is listed. For example, the real login plus two
            // others gives three entries and two extra clients.
            ClientLogin cl = ClientLogin.RealClientLogin;
            if (cl == null) { return; }
            string domain = DALREBEX.GALDELOR.GlobalVInfo.Network.ReportServer_DOMAIN;
            string port = DALREBEX.GALDELOR.GlobalVInfo.Network.ReportServer_PORT_LIST;
            ReportClient tempReportClient = new ReportClient(domain, port, cl);
            tempReportClient.clientReportServer.heartbeat_intervalMilliseconds = 60000;
            cl.reportClient = tempReportClient;
            if (DALREBEX.GALDELOR.GlobalVInfo.Network.proxy != null)
            {
                tempReportClient.proxy = DALREBEX.GALDELOR.GlobalVInfo.Network.proxy;
            }
            tempReportClient.callRequestEvent += new ReportClient.callRequest_Event_Type(this.rp_callRequestEvent);
            tempReportClient.checkRequestEvent += rp_checkRequestEvent;

            tempReportClient.Start();

            if (ClientLogin.RealClientLogin.SpecFunctionRight(ClientLogin.SpecFunctionNo.MultiAccountLogin) != ClientLogin.SpecFuncRightLevel.ReportOnly
                && ClientLogin.ClientLoginList.Count > 1    // 有輸入多帳號  ,  ClientLogin.ClientLoginList.Count > 0 表示會含本份的 RealClientLogin
                )
            {
                ClientLogin cl2;
                foreach (DictionaryEntry de in ClientLogin.ClientLoginList)
                {
                    try
                    {
                        cl2 = (ClientLogin)de.Value;
                        // The real login already has a client, so it is skipped by reference.
                        if (cl2 == cl)
                        { continue; }
                        tempReportClient = new ReportClient(domain, port, cl2);
                        cl2.reportClient = tempReportClient;
                        // Extra clients take the form's proxy field unconditionally, unlike the
                        // real login's client, which uses the global Network.proxy.
                        tempReportClient.proxy = proxy;
                        tempReportClient.clientReportServer.heartbeat_intervalMilliseconds = 60000;
                        tempReportClient.callRequestEvent += new ReportClient.callRequest_Event_Type(this.rp_callRequestEvent);
                        tempReportClient.checkRequestEvent += rp_checkRequestEvent;
                                                
                        // Each extra account has its own try, so a failure on one is logged and
                        // the remaining accounts still connect.
                        tempReportClient.Start();
                    }
                    catch (Exception e)
                    { EventLogs.WriteLine("ConnectReportSever_MultiAccoun() 多帳號連ReportServer Exception : " + e.ToString()); }
                }
            }

           
        }

        /// <summary>
        /// Every client gets the same answer, whatever its login: requests are accepted only once
        /// the report grid is ready.
        /// </summary>
        private bool rp_checkRequestEvent(ClientLogin cl)
        {
            if (isReportGridReady) return true;
            return false;
        }

        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            // The table is always reloaded from disk before editing, so the dialog starts from the
            // saved state.
            multiAccount_dMultiAccount = getMultiAccount(true);
            try 
            {
                MultiAccountForm fMultiAccount = new MultiAccountForm(ClientLogin.RealClientLogin, multiAccount_dMultiAccount);
                if (fMultiAccount.ShowDialog(this) == DialogResult.OK)
                {
                    multiAccount_dMultiAccount = fMultiAccount.dMultiAccount;
                    try
                    {
                        // Saved encrypted with the real login's name as key, which is also the key
                        // getMultiAccount uses to read it back.
                        WriteMultiAccounFromFile_Encrypt(multiAccount_dMultiAccount, multiAccount_filename_EnCrypt, ClientLogin.RealClientLogin.LoginName);
                    }
                    catch (Exception ex)
                    { 
                        EventLogs.WriteLine("menuItem4_Click() WriteMultiAccounFromFile_Encrypt(" + multiAccount_filename + ") Exception : " + ex.ToString());
                        // A failed save is logged and the restart prompt is skipped, so the
                        // session continues with the unsaved edit.
                        return; 
                    }
                    if (MessageBox.Show("帳號資訊存檔完畢, \n請按[確定]後, 重新登入", "帳號資訊維護作業", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        // Confirming closes the form with the reload flag set, and the new
                        // accounts take effect on the next login. Cancel keeps the session
                        // running.
                        isReLoad = true;
                        Close();
                    };
                }
            }
            catch (Exception ex) { EventLogs.WriteLine("menuItem4_Click() open form Exception : " + ex.ToString()); }

        }

        /// <summary>
        /// Creates the empty account table: UserID and Password as strings and Rank as Int32.
        /// UserID is the primary key, so the DataTable rejects two rows with the same UserID.
        /// </summary>
        private System.Data.DataTable defineMultiAccount(string tableName)
        {
            System.Data.DataTable dMultiAccount = new System.Data.DataTable(tableName);
            DataColumn dc;
            dc = new DataColumn("UserID", System.Type.GetType("System.String"));
            dMultiAccount.Columns.Add(dc);
            dc = new DataColumn("Password", System.Type.GetType("System.String"));
            dMultiAccount.Columns.Add(dc);
            dc = new DataColumn("Rank", System.Type.GetType("System.Int32"));
            dMultiAccount.Columns.Add(dc);
            DataColumn[] columnPK = new DataColumn[1];
            columnPK[0] = dMultiAccount.Columns[0];
            dMultiAccount.PrimaryKey = columnPK;
            return dMultiAccount;
        }

        /// <summary>
        /// 由資料檔裡讀入 帳號表的資料
        /// </summary>
        /// <param name="reload">是否要重新自欄案裡讀入資料</param>
        private System.Data.DataTable getMultiAccount(bool reload)
        {
            // The table is named after the real login, and reads look it up by that name. The
            // encrypted file is preferred; the plain XML file is read only when no encrypted file
            // exists. When neither file yields the table, an empty table from defineMultiAccount
            // is returned, so the caller never gets null.
            System.Data.DataTable dMultiAccount = null;
            multiAccount_tableName = ClientLogin.RealClientLogin.LoginName;    // accountName

            if (multiAccount_dMultiAccount == null || reload)
            {
                if (File.Exists(multiAccount_filename_EnCrypt))
                {
                    dMultiAccount = ReadMultiAccounFromFile_EnCrypt(multiAccount_tableName, multiAccount_filename_EnCrypt
                        , ClientLogin.RealClientLogin.LoginName);
                    // Once an encrypted copy exists, the plain file is deleted. File.Delete does
                    // not throw when the file is already gone. Other delete errors are only
                    // logged.
                    try { File.Delete(multiAccount_filename); }
                    catch (Exception eDelFile) { EventLogs.WriteLine("Delete( " + multiAccount_filename + " )" + eDelFile.ToString()); }
                }
                else { dMultiAccount = ReadMultiAccounFromFile(multiAccount_tableName, multiAccount_filename); }
            }
            if (dMultiAccount == null)
            { dMultiAccount = defineMultiAccount(multiAccount_tableName); }
            return dMultiAccount;
        }


        /// <summary>
        /// Reads a plain XML DataSet and returns the table with the given name. It returns null
        /// when the file is missing, when no table has that name, or when reading throws.
        /// XmlReadMode.Auto uses an inline schema when the file has one, which is how
        /// WriteMultiAccounFromFile writes it.
        /// </summary>
        private System.Data.DataTable ReadMultiAccounFromFile(string tableName, string filename)
        {
            System.Data.DataTable dMultiAccount = null;
            System.Data.DataSet ds = new System.Data.DataSet();
            try
            {
                if (!File.Exists(filename)) { return null; }
                ds.ReadXml(filename, System.Data.XmlReadMode.Auto);
                if (ds.Tables.Count > 0)
                {
                    dMultiAccount = ds.Tables[tableName];
                }
            }
            catch (Exception e)
            { EventLogs.WriteLine("ReadMultiAccounFromFile() 讀入帳號表的資料 tableName=" + tableName + "\t" + e.ToString()); }
            return dMultiAccount;
        }

        /// <summary>
        /// Decrypts the whole file to an XML string and parses it like the plain reader. The cipher
        /// is built from key, with an IV of "IV" prepended to key. For example, key "abc" gives IV
        /// "IVabc". A wrong key, a missing file or a parse error gives null.
        /// </summary>
        private System.Data.DataTable ReadMultiAccounFromFile_EnCrypt(string tableName, string filename, string key)
        {
            System.Data.DataTable dMultiAccount = null;
            System.Data.DataSet ds = new System.Data.DataSet();
            try
            {
                if (!File.Exists(filename)) { return null; }
                DataEnDecryptor dataEnCryptor = new DataEnDecryptor(key, "IV" + key);
                string decryptString = dataEnCryptor.Decryptor(filename);
                System.IO.StringReader m = new System.IO.StringReader(decryptString);
                ds.ReadXml(m, System.Data.XmlReadMode.Auto);
                if (ds.Tables.Count > 0)
                {
                    dMultiAccount = ds.Tables[tableName];
                }
                
                
            }
            catch (Exception e)
            { EventLogs.WriteLine("ReadMultiAccounFromFile_EnCrypt() 讀入帳號表的資料 tableName=" + tableName + "\t" + e.ToString()); }
            return dMultiAccount;
        }

        /// <summary>
        /// 存入帳號表
        /// </summary>
        /// <param name="tMultiAccount"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        private bool WriteMultiAccounFromFile(System.Data.DataTable tMultiAccount, string filename)
        {
            // Writes the table with its schema so column types survive a reload. A table with no
            // DataSet is first put into a new one, because WriteXml is called through the DataSet.
            // Any failure is logged and returns false.
            try
            {
                try
                {
                    if (tMultiAccount.DataSet == null)
                    {
                        System.Data.DataSet ds = new System.Data.DataSet();
                        ds.Tables.Add(tMultiAccount);
                    }
                    tMultiAccount.DataSet.WriteXml(filename, System.Data.XmlWriteMode.WriteSchema);
                    return true;

                }
                catch (Exception e)
                { EventLogs.WriteLine("WriteMultiAccounFromFile() WriteXml(" + filename + ") Exception : " + e.ToString()); return false; }
            }
            catch (Exception e)
            { EventLogs.WriteLine("WriteMultiAccounFromFile() 存入帳號表的資料 filename=" + filename + "\t" + e.ToString()); return false; }
        }

        /// <summary>
        /// Uses the same DataSet wrapping as the plain writer, serializes the XML with its schema
        /// to a string, and encrypts it into filename. The key and IV are derived the same way as
        /// in ReadMultiAccounFromFile_EnCrypt, so that reader must be given the same key. The
        /// result is whatever Encryptor returns, or false after a logged exception.
        /// </summary>
        private bool WriteMultiAccounFromFile_Encrypt(System.Data.DataTable tMultiAccount, string filename, string key)
        {
            string encryptString = null;
            try
            {
                try
                {
                    if (tMultiAccount.DataSet == null)
                    {
                        System.Data.DataSet ds = new System.Data.DataSet();
                        ds.Tables.Add(tMultiAccount);
                    }
                    StringBuilder sb = new System.Text.StringBuilder();   //  英數 -> 中文  SB.length加一
                    System.IO.StringWriter sw = new System.IO.StringWriter(sb);
                    tMultiAccount.DataSet.WriteXml(sw, System.Data.XmlWriteMode.WriteSchema);
                    sw.Flush();
                    encryptString = sw.ToString();
                    DataEnDecryptor dataEnCryptor = new DataEnDecryptor(key, "IV" + key);
                    return dataEnCryptor.Encryptor(encryptString, filename);
                }
                catch (Exception e)
                { EventLogs.WriteLine("WriteMultiAccounFromFile_Encrypt() Encryptor(" + filename + ") \tException : " + e.ToString()); return false; }
            }
            catch (Exception e)
            { EventLogs.WriteLine("WriteMultiAccounFromFile() 存入帳號表的資料 filename=" + filename + "\tException : " + e.ToString()); return false; }
        }
    }//end class

 
}
