/*
 * Builds the child controls that the main trading form hosts and ties their events back to
 * handlers on this form. Each Setup factory takes a quotation board record, or GetFirstQBRecord
 * when none is given or the argument is null, then builds a chart, technical-line, report,
 * flash-order or order-entry control, subscribes form handlers such as CallOrderBox, and hands the
 * control back. Most factories catch failures and return null, so callers must check the result
 * before docking it. quotationBoardControl_Load restores a board list's combo selection from its
 * stored index, and the F1 to F12 keys close every open form and load a saved layout file.
 */
using System;
using System.Configuration;  //AppSettingsReader
using System.Diagnostics; //Debug
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices; //觸發事件和調用組件托管
using System.Threading;  //多線程
using System.Windows.Forms;
using System.Security.Cryptography;

using static Jalnotec.Order.GroupOrder;



using Jalnotec.Common;

using static BestFive.FlashOrderUI2;
using System.Web.Services.Protocols;
using Jalnotec.Stocks;

namespace Robot
{
	public partial class RobotForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Load handler shared by quotation board lists; the stored qbc.type decides which combo
        /// box gets the saved qbc.index, and any other sender type is ignored.
        /// </summary>
        private void quotationBoardControl_Load(object sender, System.EventArgs e)
        {
            int index;

            if (!(sender is Rensaren.Browser.QuotationBoardlist))
            {
                return;
            }
            Rensaren.Browser.QuotationBoardlist myControl = (Rensaren.Browser.QuotationBoardlist)sender;

            index = myControl.qbc.index;

            try
            {
                // byIndex drives the market combo. It is only set when nothing real is chosen yet
                // (SelectedIndex of -1 or 0), so a selection made before Load is kept.
                if (myControl.qbc.type == UserDefine.QuotationBoardControl_memory.IndexbyType.byIndex)
                {
                    if (myControl.cbQBCMarket.SelectedIndex <= 0)
                    {
                        try
                        {
                            // A stored index of 0 or below falls back to entry 1, skipping entry
                            // 0; for example index 0 selects 1 and index 3 selects 3. An index
                            // past the item count makes the ComboBox throw
                            // ArgumentOutOfRangeException, which the inner catch logs so Load
                            // still finishes.
                            myControl.cbQBCMarket.SelectedIndex = (myControl.qbc.index <= 0 ? 1 : myControl.qbc.index);
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("quotationBoardControl_Load() : 1.1 " + ex.ToString());
                        }
                    }
                    else
                    {
                        // Reached when the market combo already holds a selection above 0; only a
                        // log line is written and the selection stays as it is.
                        EventLogs.WriteLine("MarketList (qlist.cbQBCMarket.SelectedIndex > 0)  沒有指定任何值");
                    }
                }

                else if (myControl.qbc.type == UserDefine.QuotationBoardControl_memory.IndexbyType.byControl)
                {
                    try
                    {
                        // byControl uses a lower floor than byIndex: only -1 or below falls back
                        // to 1, so a stored 0 selects entry 0 here.
                        myControl.cbQuotationChoose.SelectedIndex = (myControl.qbc.index <= -1 ? 1 : myControl.qbc.index);
                    }
                    catch (Exception ex)
                    {
                        EventLogs.WriteLine("quotationBoardControl_Load() 3 : " + ex.ToString());
                    }
                }

            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("quotationBoardControl_Load() : " + ex.ToString());
            }
        }

        /// <summary>
        /// Chart factory for the first quotation board record, with the form's CallOrderBox handler
        /// attached so orders raised from the chart open the order box.
        /// </summary>
        private Rensaren.Browser.WAVEControl SetupWAVEControl()
        {
            try
            {
                // GetFirstQBRecord supplies the symbol the new chart opens on.
                Jalnotec.Stocks.QuotationBoard qb = GetFirstQBRecord();
                Rensaren.Common.CommonUIRule wv = new Rensaren.Browser.WAVEControl(qb);
                // The control is built through its CommonUIRule type and then viewed as a
                // WAVEControl so OrderEvent can be subscribed; if that view were null, the
                // dereference below throws NullReferenceException and the method returns null.
                Rensaren.Browser.WAVEControl wv2 = wv as Rensaren.Browser.WAVEControl;
                wv2.OrderEvent += new Rensaren.Order.OrderEventHandler(CallOrderBox);
                return (Rensaren.Browser.WAVEControl)wv;
            }
            catch (NullReferenceException ex)
            {
                // Only NullReferenceException is caught here; any other exception from the
                // constructor or GetFirstQBRecord reaches the caller.
                EventLogs.WriteErrorLog("取得走勢圖元件 : " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Same as the parameterless overload, but a non-null qb chooses the symbol; null falls
        /// back to the first record.
        /// </summary>
        private Rensaren.Browser.WAVEControl SetupWAVEControl(Jalnotec.Stocks.QuotationBoard qb)
        {
            try
            {
                Jalnotec.Stocks.QuotationBoard qb2;

                if (qb == null)
                {
                    qb2 = GetFirstQBRecord();
                }
                else
                {
                    qb2 = qb;
                }

                Rensaren.Common.CommonUIRule wv = new Rensaren.Browser.WAVEControl(qb2);
                Rensaren.Browser.WAVEControl wv2 = wv as Rensaren.Browser.WAVEControl;
                wv2.OrderEvent += new Rensaren.Order.OrderEventHandler(CallOrderBox);
                return (Rensaren.Browser.WAVEControl)wv;
            }
            catch (NullReferenceException ex)
            {
                EventLogs.WriteErrorLog("取得走勢圖元件 : " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Size-aware chart factory: identical to the qb overload except the requested size goes to
        /// the WAVEControl constructor.
        /// </summary>
        private Rensaren.Browser.WAVEControl SetupWAVEControl(Jalnotec.Stocks.QuotationBoard qb, System.Drawing.Size size)
        {
            try
            {
                Jalnotec.Stocks.QuotationBoard qb2;

                if (qb == null)
                {
                    qb2 = GetFirstQBRecord();
                }
                else
                {
                    qb2 = qb;
                }

                Rensaren.Common.CommonUIRule wv = new Rensaren.Browser.WAVEControl(qb2, size);
                Rensaren.Browser.WAVEControl wv2 = wv as Rensaren.Browser.WAVEControl;
                wv2.OrderEvent += new Rensaren.Order.OrderEventHandler(CallOrderBox);
                return (Rensaren.Browser.WAVEControl)wv;
            }
            catch (NullReferenceException ex)
            {
                EventLogs.WriteErrorLog("取得走勢圖元件 : " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Unlike the overload that takes a size, this one builds a QUOTEWAVEControl without a size
        /// and hooks no OrderEvent. Every exception is logged and turned into a
        /// null return.
        /// </summary>
        private Rensaren.Browser.QUOTEWAVEControl SetupQUOTEWAVEControl(Jalnotec.Stocks.QuotationBoard qb)
        {
            // Unlike the WAVEControl factories, this catch covers every exception type, not only
            // NullReferenceException.
            try
            {
                Jalnotec.Stocks.QuotationBoard qb2;

                if (qb == null)
                {
                    qb2 = GetFirstQBRecord();
                }
                else
                {
                    qb2 = qb;
                }

                Rensaren.Common.CommonUIRule wv = new Rensaren.Browser.QUOTEWAVEControl(qb2);

                return (Rensaren.Browser.QUOTEWAVEControl)wv;
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("取得新走勢圖元件 : " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Sized QUOTEWAVEControl factory; unlike the unsized overload it subscribes CallOrderBox
        /// to OrderEvent, so orders from this chart reach the form.
        /// </summary>
        private Rensaren.Browser.QUOTEWAVEControl SetupQUOTEWAVEControl(Jalnotec.Stocks.QuotationBoard qb, System.Drawing.Size size)
        {
            try
            {
                Jalnotec.Stocks.QuotationBoard qb2;

                if (qb == null)
                {
                    qb2 = GetFirstQBRecord();
                }
                else
                {
                    qb2 = qb;
                }

                Rensaren.Common.CommonUIRule wv = new Rensaren.Browser.QUOTEWAVEControl(qb2, size);
                Rensaren.Browser.QUOTEWAVEControl wv2 = wv as Rensaren.Browser.QUOTEWAVEControl;
                // The handler must be attached before the control is returned, since the caller
                // only gets the control back.
                wv2.OrderEvent += new Rensaren.Order.OrderEventHandler(CallOrderBox);

                return (Rensaren.Browser.QUOTEWAVEControl)wv;
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("取得新走勢圖元件 : " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Technical-line factory for the first quotation board record; no events are subscribed,
        /// so this control raises nothing the form listens to.
        /// </summary>
        private Rensaren.Browser.TechlineControl SetupTechline()
        {
            try
            {
                Jalnotec.Stocks.QuotationBoard qb = GetFirstQBRecord();
                Rensaren.Common.CommonUIRule tech = new Rensaren.Browser.TechlineControl(qb);
                return (Rensaren.Browser.TechlineControl)tech;
            }
            catch (NullReferenceException ex)
            {
                EventLogs.WriteErrorLog("取得技術分析元件 : " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// flag_link is passed unchanged to the TechlineControl constructor; qb falls back to the
        /// first record when null.
        /// </summary>
        private Rensaren.Browser.TechlineControl SetupTechline(Jalnotec.Stocks.QuotationBoard qb, bool flag_link)
        {
            try
            {
                Jalnotec.Stocks.QuotationBoard qb2;

                if (qb == null)
                {
                    qb2 = GetFirstQBRecord();
                }
                else
                {
                    qb2 = qb;
                }

                Rensaren.Common.CommonUIRule tech_temp = new Rensaren.Browser.TechlineControl(qb2, flag_link);
                return (Rensaren.Browser.TechlineControl)tech_temp;
            }
            catch (NullReferenceException ex)
            {
                EventLogs.WriteErrorLog("取得技術分析元件 : " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Report window factory sharing the form's report tables, with the row-click and
        /// cancel-order events routed to form handlers.
        /// </summary>
        private Rensaren.Query.ReportWindow SetupReportWindow()
        {
            try
            {
                // dtReports and dtReportsOld are passed by ref so the window works on the form's
                // own tables, and the order URL is read from the OrderSendURL app setting.
                Rensaren.Query.ReportWindow ret = new Rensaren.Query.ReportWindow(
                    ref dtReports, ref dtReportsOld, ConfigurationSettings.AppSettings["OrderSendURL"]);

                ret.ClickChangeEvent += new Rensaren.Query.ClickChangeHandler(dataGridReport_ClickChangeEvent);
                // Single-order and cancel-all requests raised in the window go to the form's API
                // handlers, so the form does the cancelling.
                ret.SendCancelOrderSingle_API_Event += new Rensaren.Query.SendCancelOrderSingle_API(reportwindow_form_SendCancelOrderSingle_API_Event);
                ret.SendCancelOrderALL_API_Event += new Rensaren.Query.SendCancelOrderALL_API(reportwindow_form_SendCancelOrderALL_API_Event);

                return ret;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Flash-order factory with no try block: a failure in GetFirstQBRecord, the constructor or
        /// a cast goes straight to the caller rather than becoming null.
        /// </summary>
        private Rensaren.Order.FlashOrder2 SetupFlashOrder2()
        {
            Jalnotec.Stocks.QuotationBoard qb = GetFirstQBRecord();

            // The control is created in EachTime mode for the first quotation board record.
            Rensaren.Common.CommonUIRule flash = new Rensaren.Order.FlashOrder2(qb, BestFive.FlashOrderUI2.FlashOrderType.EachTime);
            // SetupColor runs on the new control before any handler is attached.
            flash.SetupColor();
            // The one object is viewed as CommonRule, FlashOrderRule and CancelAllOrderRule in
            // turn, so that each view can expose its own event; all three handlers end up on the
            // same control.
            Rensaren.Order.CommonRule commonRule = flash as Rensaren.Order.CommonRule;
            commonRule.OrderEvent += new Rensaren.Order.OrderEventHandler(CallOrderBox);
            Rensaren.Order.FlashOrderRule flashOrderRule = commonRule as Rensaren.Order.FlashOrderRule;
            flashOrderRule.FlashOrderEvent += new Rensaren.Order.FlashOrderEventHandler(flash_FlashOrderEvent);
            Rensaren.Order.CancelAllOrderRule cancelAllOrderRule = commonRule as Rensaren.Order.CancelAllOrderRule;
            cancelAllOrderRule.CancelAllOrderEvent += new Rensaren.Order.CancelAllOrderEventHandler(cancel_CancelAllOrderEvent);

            // The last view returns the same object typed as FlashOrder2.
            Rensaren.Order.FlashOrder2 ret = flashOrderRule as Rensaren.Order.FlashOrder2;

            return ret;
        }

        /// <summary>
        /// Order-entry factory chosen by the logged-in user's type; only "G" and "F" build a
        /// control, and the string test is exact and case-sensitive, so any other value returns
        /// null.
        /// </summary>
        private Rensaren.Order.CommonRule SetupOrder(System.Drawing.Size size)
        {
            // 服務提供商類型 (N:一般  G:群組  F:專家  P:付費服務)

            if (Jalnotec.Client.ClientLogin.RealClientLogin.UserType == "G")
            {
                // The group order control gets dtReports by ref, so it shares the form's report
                // table; the size argument is not passed to it.
                Rensaren.Order.UCGroupOrder order = new Rensaren.Order.UCGroupOrder(ref dtReports);
                
                // Group sends are routed to UCMandate_OrderSend, the same handler the "F" branch
                // uses for SendOrderEvent.
                order.groupSendOrderEvent += new Jalnotec.Order.GroupOrder.ClickChangeHandler3(this.UCMandate_OrderSend);
                return order;
            }
            else if (Jalnotec.Client.ClientLogin.RealClientLogin.UserType == "F")
            {
                // The "F" control shares the report table and both multi-order tables by ref and
                // is the only branch that receives the requested size.
                Rensaren.Order.NormalOrder order = new Rensaren.Order.NormalOrder(ref dtReports, OrderSendURL, ref dtMutiOrder, ref dtGLMutiOrder, size);
                // Four handlers are attached: multi-order sending, single sending, and the API
                // send and cancel-all paths, all handled on the form.
                order.MultiOrderSend += new Rensaren.Order.MultiOrderSendHandler(UCMandate_MutiOrderSend);
                order.SendOrderEvent += new Rensaren.Order.SendOrderHandler(UCMandate_OrderSend);
                order.SendOrder_API_Event += new Rensaren.Order.SendOrder_API_Handler(normalorder_form_SendOrder_API_Event);
                order.SendCancelOrderALL_API_Event += new Rensaren.Order.SendCancelOrderALL_API_Handler(normalorder_form_SendCancelOrderALL_API_Event);
                return order;
            }
            return null;
        }
        /// <summary>
        /// Layout hotkeys: each of F1 to F12 runs the same three steps with a different file and
        /// icon, and every other key is ignored.
        /// </summary>
        private void RobotForm_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                //版面1
                case Keys.F1:
                    {
                        // Icons are cleared and every managed form closed before loading, so the
                        // new layout starts on an empty workspace; a null manageForms skips the
                        // close.
                        ClearStateBarIcons();
                        if (manageForms != null) manageForms.CloseAllForm();
                        LoadDefaultLayout(AppSets.ExecuteDirectory + @"\Layout\Layout01.lay");
                        // Key Fn lights panel n-1 with icon 2n+7; for example F1 gives panel 0 and
                        // icon 9, and F12 gives panel 11 and icon 31, so StateBarIcons needs at
                        // least 32 entries and sBar at least 12 panels.
                        sBar.Panels[0].Icon = StateBarIcons[9];
                    }
                    break;
                //版面2
                case Keys.F2:
                    {
                        ClearStateBarIcons();
                        if (manageForms != null) manageForms.CloseAllForm();
                        LoadDefaultLayout(AppSets.ExecuteDirectory + @"\Layout\Layout02.lay");
                        sBar.Panels[1].Icon = StateBarIcons[11];
                    }
                    break;
                //版面3
                case Keys.F3:
                    {
                        ClearStateBarIcons();
                        if (manageForms != null) manageForms.CloseAllForm();
                        LoadDefaultLayout(AppSets.ExecuteDirectory + @"\Layout\Layout03.lay");
                        sBar.Panels[2].Icon = StateBarIcons[13];
                    }
                    break;
                //版面4
                case Keys.F4:
                    {
                        ClearStateBarIcons();
                        if (manageForms != null) manageForms.CloseAllForm();
                        LoadDefaultLayout(AppSets.ExecuteDirectory + @"\Layout\Layout04.lay");
                        sBar.Panels[3].Icon = StateBarIcons[15];
                    }
                    break;
                //版面5
                case Keys.F5:
                    {
                        ClearStateBarIcons();
                        if (manageForms != null) manageForms.CloseAllForm();
                        LoadDefaultLayout(AppSets.ExecuteDirectory + @"\Layout\Layout05.lay");
                        sBar.Panels[4].Icon = StateBarIcons[17];
                    }
                    break;
                //版面6
                case Keys.F6:
                    {
                        ClearStateBarIcons();
                        if (manageForms != null) manageForms.CloseAllForm();
                        LoadDefaultLayout(AppSets.ExecuteDirectory + @"\Layout\Layout06.lay");
                        sBar.Panels[5].Icon = StateBarIcons[19];
                    }
                    break;
                //版面7
                case Keys.F7:
                    {
                        ClearStateBarIcons();
                        if (manageForms != null) manageForms.CloseAllForm();
                        LoadDefaultLayout(AppSets.ExecuteDirectory + @"\Layout\Layout07.lay");
                        sBar.Panels[6].Icon = StateBarIcons[21];
                    }
                    break;
                //版面8
                case Keys.F8:
                    {
                        ClearStateBarIcons();
                        if (manageForms != null) manageForms.CloseAllForm();
                        LoadDefaultLayout(AppSets.ExecuteDirectory + @"\Layout\Layout08.lay");
                        sBar.Panels[7].Icon = StateBarIcons[23];
                    }
                    break;
                //版面9
                case Keys.F9:
                    {
                        ClearStateBarIcons();
                        if (manageForms != null) manageForms.CloseAllForm();
                        LoadDefaultLayout(AppSets.ExecuteDirectory + @"\Layout\Layout09.lay");
                        sBar.Panels[8].Icon = StateBarIcons[25];
                    }
                    break;
                //版面10
                case Keys.F10:
                    {
                        ClearStateBarIcons();
                        if (manageForms != null) manageForms.CloseAllForm();
                        LoadDefaultLayout(AppSets.ExecuteDirectory + @"\Layout\Layout10.lay");
                        sBar.Panels[9].Icon = StateBarIcons[27];
                    }
                    break;
                //版面11
                case Keys.F11:
                    {
                        ClearStateBarIcons();
                        if (manageForms != null) manageForms.CloseAllForm();
                        LoadDefaultLayout(AppSets.ExecuteDirectory + @"\Layout\Layout11.lay");
                        sBar.Panels[10].Icon = StateBarIcons[29];
                    }
                    break;
                //版面12
                case Keys.F12:
                    {
                        ClearStateBarIcons();
                        if (manageForms != null) manageForms.CloseAllForm();
                        LoadDefaultLayout(AppSets.ExecuteDirectory + @"\Layout\Layout12.lay");
                        sBar.Panels[11].Icon = StateBarIcons[31];
                    }
                    break;
            }

        }
        /// <summary>
        /// Every call ends in SetupLayout3, whichever style is passed.
        /// </summary>
        private void ChangeLayout(LayoutStyle style)
        {
            /*
             * 1.5版，新的分割模式
             * */
            SetupLayout3();
        }
    }
}
