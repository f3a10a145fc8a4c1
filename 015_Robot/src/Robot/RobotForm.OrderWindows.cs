/*
 * Opens the child windows of the main robot form and routes their order and cancel events to the
 * send-order API. The window openers share one pattern. FindFormName looks for an existing window
 * by name, and an existing one is activated and restored. Otherwise a new window is built, its
 * events are wired, it is owned by this form, it reports closing to SubForm_Closing, and it is
 * registered with manageForms when that list exists. The API handlers also share one sequence:
 * create sendorderapi on first use, check readiness, send, play the optional send sound, and log.
 * The futures helpers pick, from the Taiwan and world futures tables, the first row per commodity
 * whose settlement year and month are neither 0/99 nor 0/0.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Collections.Generic;
using Rensaren.Browser;
using Rensaren.Order;
using Rensaren.Query;
using Jalnotec.UI;
using static Jalnotec.Client.ClientLogin;


using Microsoft.Win32;
using System.Configuration;
using DALREBEX.ETCLibrary;


using Microsoft.DirectX.DirectSound;
using DALREBEX.Win32;
using System.ComponentModel;
using Jalnotec.Stocks;
using Jalnotec.Common;
using Jalnotec.Order;
using Jalnotec.Client;

namespace Robot
{
	public partial class RobotForm: System.Windows.Forms.Form
	{

        /// <summary>
        /// Opens the report window, or brings an existing "ReportForm" back to normal state. The
        /// report form receives dtReports and dtReportsOld by ref, so it works on the same tables
        /// this form holds. A NullReferenceException thrown anywhere in the method is swallowed, so
        /// the window then simply does not appear.
        /// </summary>
        private void OpenReportForm(int width, int height, int left, int top)
        {
            try
            {
                
                Form sf=FindFormName("ReportForm");
                if(sf==null)
                {
                    // The order-send URL comes straight from the OrderSendURL app setting rather
                    // than from the OrderSendURL field used by the order windows.
                    Rensaren.Query.ReportWindow_Form reportwindow_form = new Rensaren.Query.ReportWindow_Form(ref dtReports, ref dtReportsOld, ConfigurationSettings.AppSettings["OrderSendURL"]);
                    //左至右、上至下的位置
                    reportwindow_form.Mainform.Location = new Point(left, top);
                    reportwindow_form.Mainform.Size = new Size(width, height);
                    //註冊回報匣按鈕事件
                    reportwindow_form.ClickChangeEvent += new Rensaren.Query.ClickChangeHandler(dataGridReport_ClickChangeEvent);
                    // Every child window opened in this file sends Closing to the same
                    // SubForm_Closing handler.
                    reportwindow_form.Mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);

                    //F送出全刪，用api方式，送出到優先交易委託書
                    reportwindow_form.SendCancelOrderALL_API_Event += new Rensaren.Query.SendCancelOrderALL_API(reportwindow_form_SendCancelOrderALL_API_Event);
                    //F送出單筆刪單，用api方式，送出到優先交易委託書
                    reportwindow_form.SendCancelOrderSingle_API_Event += new Rensaren.Query.SendCancelOrderSingle_API(reportwindow_form_SendCancelOrderSingle_API_Event);

                    // Making this form the owner keeps the report window above it and minimizes
                    // and closes it together with the main form.
                    reportwindow_form.Mainform.Owner = this;
                    reportwindow_form.Mainform.WindowState = FormWindowState.Normal;
                    // manageForms may be null; registration is then skipped and the window still
                    // works, it is just not tracked there.
                    if (manageForms != null)
                    {
                        manageForms.Add(reportwindow_form.Mainform, reportwindow_form.Mainform.Text);
                    }
                   
                }
                else
                {
                    // Reuses the one existing window instead of creating a second copy, and
                    // restores it if it was minimized or maximized.
                    sf.Activate();
                    sf.WindowState = FormWindowState.Normal;
                }
            }
            catch(NullReferenceException)
            {
                
            }
		}
        /// <summary>
        /// Sends one cancel through the API for the given KEY, ORDNO and QTY, which are passed on
        /// unchanged and logged as a comma-joined line.
        /// </summary>
        private void reportwindow_form_SendCancelOrderSingle_API_Event(string KEY, string ORDNO, string QTY)
        {
            string sErrMsg = "";
            try
            {

                // The API object is created lazily, so whichever handler runs first builds it and
                // later calls reuse it.
                if (sendorderapi == null)
                {
                    InitializeSendOrderAPI();
                }

                // When the component is not ready, the reason comes back through sErrMsg, only a
                // log line is written, and nothing is sent.
                if (!SendOrderAPI_ready(ref sErrMsg)) //檢查元件是否有工作
                {
                    EventLogs.WriteLine("下單匣送出刪單失敗 : " + KEY + "," + ORDNO + "," + QTY + "\t\t" + sErrMsg);
                    return;
                }
                sendorderapi.UCMandateRensaren_SendCancelOrderSingle(KEY, ORDNO, QTY);

                // The sound has its own try so that an audio failure is logged on its own and does
                // not skip the success log below.
                try
                {
                    //取消單子聲響新增
                    if (UserInfo.EnableAlarmAudio_SendOrder && sound_sendOrder_direct_buffer != null)
                        sound_sendOrder_direct_buffer.Play(0, BufferPlayFlags.Default);
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("reportwindow_form_SendCancelOrderSingle_API_Event(...) sound Exception : " + ex.ToString());
                }
                // Reached only when the cancel call returned without throwing. Any exception
                // before this point ends in the outer catch instead.
                EventLogs.WriteLine("下單匣送出刪單 : " + KEY + "," + ORDNO + "," + QTY);
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("觸發下單匣元件之送出全刪事件 : " + ex.ToString());
            }
        }
        /// <summary>
        /// Report-window cancel-all. It follows the same lazy-init, readiness, send, sound and log
        /// steps as the single cancel, but calls the cancel-all API with no arguments.
        /// </summary>
        private void reportwindow_form_SendCancelOrderALL_API_Event()
        {

            string sErrMsg = "";
            try
            {

                if (sendorderapi == null)
                {
                    InitializeSendOrderAPI();
                }

                if (!SendOrderAPI_ready(ref sErrMsg)) //檢查元件是否有工作
                {
                    EventLogs.WriteLine("回報匣送出全刪失敗 : \t\t" + sErrMsg);
                    return;
                }
                sendorderapi.UCMandateRensaren_SendCancelOrderAll();

                try
                {
                    //取消單子聲響新增
                    if (UserInfo.EnableAlarmAudio_SendOrder && sound_sendOrder_direct_buffer != null)
                        sound_sendOrder_direct_buffer.Play(0, BufferPlayFlags.Default);
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("reportwindow_form_SendCancelOrderALL_API_Event(...) sound Exception : " + ex.ToString());
                }
                EventLogs.WriteLine("回報匣送出全刪成功");
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("觸發回報匣元件之送出全刪事件 : " + ex.ToString());
            }

        }

        /// <summary>
        /// Supplies the default geometry to the overload below: 750 wide, 340 high, at (10, 400).
        /// </summary>
        private void OpenOMSReportForm()
		{
            OpenOMSReportForm(750, 340, 10, 400);
		}

        private void OpenOMSReportForm(int width, int height, int left, int top)
        {
		}

		//開啟警示視窗
		private void OpenAlarmForm()
		{
			// Supplies the default alarm window geometry: 420 by 270 at (400, 400).
			OpenAlarmForm(420, 270, 400, 400);
		}

        //開啟警示視窗
		private void OpenAlarmForm(int width, int height, int left, int top)
		{
                // The alarm window is assembled here as a plain Form that hosts an AlarmGrid bound
                // to dtAlarms by ref. The other windows in this file come from prebuilt wrapper
                // classes.
                Form sf = FindFormName("AlarmForm");
                if (sf == null)
				{
					//Change the windows form's parameter
                    AlarmGrid datagridAlarm = new AlarmGrid(ref dtAlarms);
                    // Order requests raised from the alarm grid are handled by
                    // AlarmGrid_AlarmOrderEvent.
                    datagridAlarm.AlarmOrderEvent += new AlarmGrid.AlarmOrderHandler(AlarmGrid_AlarmOrderEvent);
                    //產生一個警示畫面
                    datagridAlarm.Dock = DockStyle.Fill;
					sf=new Form();
					
					// This name must match the "AlarmForm" lookup above. Otherwise every call
					// would create another alarm window.
					sf.Name = "AlarmForm";
					sf.Owner = this;
					sf.Icon = Icon;
					// The title is looked up through LocalString, so it follows the current
					// language setting.
					sf.Text = LocalString.GetString("警示視窗");
					sf.ShowInTaskbar = false;

					//左至右、上至下的位置
					sf.StartPosition = FormStartPosition.Manual;
					sf.Location = new Point(left, top);
					sf.Size = new Size(width,height);
					sf.MaximizeBox = false;
					sf.WindowState = FormWindowState.Normal;

					
                    //然後把這個datagridAlarm的Control加到視窗的控制項中。
					sf.Controls.Add(datagridAlarm);
					sf.Show();

                    // The Closing handler is attached after Show. This is harmless, because both
                    // run on the UI thread and the window cannot close in between.
                    sf.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
					
					if (manageForms != null)
					{
                        manageForms.Add(sf, sf.Text);
					}
                    // Each alarm window created here is also kept in alistAlarm.
                    alistAlarm.Add(sf);
				}
			  
				else
				{
					sf.Activate();
					sf.WindowState = FormWindowState.Normal;
				}
		}
		//開啟複式單
		private void OpenMultiOrderGrid()
		{
            // Places the window relative to the primary screen's working area. For a 1920 by 1040
            // area, the left edge is 960-280=680 and the top is 520-150=370.
            Rectangle r = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
			OpenMultiOrderGrid(690,330,r.Width/2-280,r.Height/2-150);
		}

        private void OpenMultiOrderGrid(int width, int height, int left, int top)
        {
            // Only one multi-order window exists at a time: an existing "MultiOrderGrid" is
            // activated instead of being rebuilt.
            Form sf = FindFormName("MultiOrderGrid");
            if (sf == null)
            {
                // The multi-order form receives the multi-order tables and dtReports by ref, the
                // OrderSendURL setting, and the geometry in its constructor.
                IMultiOrder iMultiOrder = new MultiOrder_Form(ref dtMutiOrder, ref dtGLMutiOrder, ref dtReports, ConfigurationSettings.AppSettings["OrderSendURL"], left, top, width, height);
                // Two send paths are wired. The classic event goes to UCMandate_OrderSend, and the
                // API event goes to imultiorder_MultiSendOrder_API_Event below.
                iMultiOrder.MultiSendOrderEvent += new MultiSendOrderHandler(UCMandate_OrderSend);

                //註冊元件下單送出下單
                iMultiOrder.MultiSendOrder_API_Event += new MultiSendOrder_API_Handler(imultiorder_MultiSendOrder_API_Event);

                // The object was just constructed as MultiOrder_Form, so this cast yields it
                // rather than null.
                MultiOrder_Form sf_ = iMultiOrder as MultiOrder_Form;
                sf_.Mainform.Owner = this;

                sf_.Mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);

                if (manageForms != null)
                {
                    manageForms.Add(sf_.Mainform, sf_.Mainform.Text);

                }
                // Location and Size are set on the wrapper object here, after its Mainform was
                // already set up.
                sf_.Location = new System.Drawing.Point(left, top);
                sf_.Size = new System.Drawing.Size(width, height);
                sf_.Mainform.WindowState = FormWindowState.Normal;
            }
            else
            {
                sf.Activate();
                sf.WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Sends the order string from the multi-order window through the API unchanged. It uses
        /// the same lazy-init, readiness, sound and log steps as the cancel handlers.
        /// </summary>
        private void imultiorder_MultiSendOrder_API_Event(string Orderinfo)
        {
            string sErrMsg = "";
            try
            {

                if (sendorderapi == null)
                {
                    InitializeSendOrderAPI();
                }

                // When the component is not ready, the order text and the reason are logged and
                // the order is dropped.
                if (!SendOrderAPI_ready(ref sErrMsg)) //檢查元件是否有工作
                {
                    EventLogs.WriteLine("imultiorder_MultiSendOrder_API_Event送出下單資訊\t" + Orderinfo + "\t\t" + sErrMsg);
                    return;
                }
                // The whole Orderinfo string is handed to the API as is; this method does not
                // parse it.
                sendorderapi.UCMandateRensarenOrder(Orderinfo);

                try
                {
                    //下單聲響新增
                    if (UserInfo.EnableAlarmAudio_SendOrder && sound_sendOrder_direct_buffer != null)
                        sound_sendOrder_direct_buffer.Play(0, BufferPlayFlags.Default);
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("imultiorder_MultiSendOrder_API_Event(...) sound Exception : " + ex.ToString());
                }
                EventLogs.WriteLine("imultiorder_MultiSendOrder_API_Event送出下單資訊\t" + Orderinfo);
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("imultiorder_MultiSendOrder_API_Event下單元件之下單事件 : " + ex.ToString());
            }

        }

		//開啟下單元件視窗
        private void OpenOrderForm()
        {
            // Default order window geometry: 535 by 325 at (50, 380).
            OpenOrderForm(535, 325, 50, 380);
        }

        /// <summary>
        /// Which window is looked up depends on the user type. "G" users share the "GroupOrder"
        /// window with the small and simple openers, so any of the three openers reactivates it.
        /// Other users look for "Mandate".
        /// </summary>
        private void OpenOrderForm(int width, int height,int left, int top)
		{				
			Form sf;
            if (ClientLogin.RealClientLogin.UserType == "G")
            {
                sf = FindFormName("GroupOrder");
            }
            else
            {
                sf = FindFormName("Mandate");
            }
			if(sf==null)
			{
                // Only "G" and "F" build a window. Any other user type with no existing window
                // falls through and nothing opens.
                switch (ClientLogin.RealClientLogin.UserType)
                {
                	case "G":
			            // The group order window gets only dtReports, and its send event goes to
			            // the same UCMandate_OrderSend as the other forms.
			            Rensaren.Order.UCGroupOrder_Form gp = new Rensaren.Order.UCGroupOrder_Form(ref dtReports);                      
			            gp.Mainform.Owner = this;
			            gp.groupSendOrderEvent += new Jalnotec.Order.GroupOrder.ClickChangeHandler3(UCMandate_OrderSend);
			            gp.Mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
			            if (manageForms != null)
			            {
			                manageForms.Add(gp.Mainform, gp.Mainform.Text);
			            }

			            // The group window is lifted 120 px and reshaped. With the defaults, that
			            // is (50, 380) to (50, 260) and 535 by 325 to 385 by 425.
			            gp.Mainform.Location = new Point(left, top-120);
			            gp.Mainform.Size = new Size(width - 150, height + 100);
                       
			            gp.Mainform.WindowState = FormWindowState.Normal;

                        break;
					case "F":
						//F 下單介面
				        NormalOrder_Form ucf =new NormalOrder_Form(ref dtReports, OrderSendURL, ref dtMutiOrder, ref dtGLMutiOrder);				        
				        ucf.Mainform.Owner = this;
				        // Three outlets are wired: multi-order send, classic single send, and the
				        // API send and cancel-all handlers defined below.
				        ucf.MultiOrderSend += new MultiOrderSendHandler(UCMandate_MutiOrderSend);
				        ucf.SendOrderEvent += new SendOrderHandler(UCMandate_OrderSend);
				        ucf.Mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
	
				        ucf.SendOrder_API_Event+=new SendOrder_API_Handler(normalorder_form_SendOrder_API_Event);
				        ucf.SendCancelOrderALL_API_Event+=new SendCancelOrderALL_API_Handler(normalorder_form_SendCancelOrderALL_API_Event);
	
				        ucf.Mainform.Location = new Point(left, top);
				        ucf.Mainform.Size = new Size(width, height);
				        ucf.Mainform.WindowState = FormWindowState.Normal;
				        ucf.Name = "Mandate";
	
				        if (manageForms != null)
				        {
				            manageForms.Add(ucf.Mainform, ucf.Mainform.Text);
				        }
						break;
				
				}
			}
			else
			{
				sf.Activate();
				sf.WindowState = FormWindowState.Normal;
			}
		}

        private void OpenOrderSmallForm()
        {
            // Width and height default to 0, and the overload then leaves the size untouched, so
            // the small window keeps its own designed size.
            OpenOrderSmallForm(0, 0, 50, 180);
        }
        /// <summary>
        /// Same as OpenOrderForm, but non-"G" users get the small order window under the name
        /// "Mandate_Small".
        /// </summary>
        private void OpenOrderSmallForm(int width, int height, int left, int top)
        {
            Form sf;
            if (ClientLogin.RealClientLogin.UserType == "G")
            {
                sf = FindFormName("GroupOrder");
            }
            else
            {
                sf = FindFormName("Mandate_Small");
            }
            if (sf == null)
            {
                switch (ClientLogin.RealClientLogin.UserType)
                {
                    case "G":
                        Rensaren.Order.UCGroupOrder_Form gp = new Rensaren.Order.UCGroupOrder_Form(ref dtReports);
                        gp.Mainform.Owner = this;
                        gp.groupSendOrderEvent += new Jalnotec.Order.GroupOrder.ClickChangeHandler3(UCMandate_OrderSend);
                        gp.Mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
                        if (manageForms != null)
                        {
                            manageForms.Add(gp.Mainform, gp.Mainform.Text);
                        }

                        // For group users, the window is lifted 120 px from the requested top, as
                        // in OpenOrderForm.
                        gp.Mainform.Location = new Point(left, top-120);
                        // As in OpenSimpleOrderForm, the size is adjusted only when width and
                        // height are positive.
                        if (width > 0 && height > 0)
                        {
                            gp.Mainform.Size = new Size(width - 150, height + 100);
                        }

                        gp.Mainform.WindowState = FormWindowState.Normal;

                        break;
                    case "F":

                        //F 單式下單介面
                        NormalOrder_Small_Form ucfs = new NormalOrder_Small_Form(ref dtReports, OrderSendURL, ref dtMutiOrder, ref dtGLMutiOrder);

                        ucfs.Mainform.Owner = this;
                        ucfs.MultiOrderSend += new MultiOrderSendHandler(UCMandate_MutiOrderSend);
                        ucfs.SendOrderEvent += new SendOrderHandler(UCMandate_OrderSend);
                        ucfs.Mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);

                        // The small window uses the same API handlers as the normal window, so
                        // sends and cancels from both land in the same log lines.
                        ucfs.SendOrder_API_Event += new SendOrder_API_Handler(normalorder_form_SendOrder_API_Event);
                        ucfs.SendCancelOrderALL_API_Event += new SendCancelOrderALL_API_Handler(normalorder_form_SendCancelOrderALL_API_Event);

                        // Only the small window raises SpecOrderEvent. It is routed to
                        // SmallOrderForm_FlashOrderEvent.
                        ucfs.SpecOrderEvent += new SpecOrderHandler(SmallOrderForm_FlashOrderEvent);

                        ucfs.Mainform.Location = new Point(left, top);
                        // A size is applied only when both dimensions are positive. A call such as
                        // (0, 0, 50, 180) keeps the window's own size.
                        if (width > 0 && height > 0)
                        {
                            ucfs.Mainform.Size = new Size(width, height);
                        }
 
                        ucfs.Mainform.WindowState = FormWindowState.Normal;
                        ucfs.Name = "Mandate_Small";

                        if (manageForms != null)
                        {
                            manageForms.Add(ucfs.Mainform, ucfs.Mainform.Text);
                        }

                        break;

                }

            }
            else
            {
                sf.Activate();
                sf.WindowState = FormWindowState.Normal;
            }
        }


        /// <summary>
        /// API cancel-all raised from the normal or small order window. It repeats the
        /// report-window cancel-all steps and writes its own log text.
        /// </summary>
        void normalorder_form_SendCancelOrderALL_API_Event()
        {
            string sErrMsg = "";
            try
            {

                if (sendorderapi == null)
                {
                    InitializeSendOrderAPI();
                }

                // When the component is not ready, the failure is logged with its reason and no
                // cancel is sent.
                if (!SendOrderAPI_ready(ref sErrMsg)) //檢查元件是否有工作
                {
                    EventLogs.WriteLine("下單匣送出全刪失敗\t\t" + sErrMsg);
                    return;
                }
                sendorderapi.UCMandateRensaren_SendCancelOrderAll();

                try
                {
                    //取消單子聲響新增
                    if (UserInfo.EnableAlarmAudio_SendOrder && sound_sendOrder_direct_buffer != null)
                        sound_sendOrder_direct_buffer.Play(0, BufferPlayFlags.Default);
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("normalorder_form_SendCancelOrderALL_API_Event(...) sound Exception : " + ex.ToString());
                }
                EventLogs.WriteLine("下單匣送出全刪成功");
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("觸發下單匣元件之送出全刪事件 : " + ex.ToString());
            }
        }

        /// <summary>
        /// API order send raised from the normal or small order window. It is the same sequence as
        /// the multi-order handler, with its own log texts.
        /// </summary>
        void normalorder_form_SendOrder_API_Event(string Orderinfo)
        {
            string sErrMsg = "";
            try
            {

                if (sendorderapi == null)
                {
                    InitializeSendOrderAPI();
                }

                if (!SendOrderAPI_ready(ref sErrMsg)) //檢查元件是否有工作
                {
                    EventLogs.WriteLine("normalorder_form_SendOrder_API_Event送出下單資訊失敗\t" + Orderinfo + "\t\t" + sErrMsg);
                    return;
                }
                // The order text is passed unchanged. The success log below is written only if
                // this call does not throw.
                sendorderapi.UCMandateRensarenOrder(Orderinfo);

                try
                {
                    //下單聲響新增
                    if (UserInfo.EnableAlarmAudio_SendOrder && sound_sendOrder_direct_buffer != null)
                        sound_sendOrder_direct_buffer.Play(0, BufferPlayFlags.Default);
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("normalorder_form_SendOrder_API_Event(...) sound Exception : " + ex.ToString());
                }
                EventLogs.WriteLine("normalorder_form_SendOrder_API_Event送出下單資訊\t" + Orderinfo);
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("normalorder_form_SendOrder_API_Event下單元件之下單事件 : " + ex.ToString());
            }
        }



		//開啟最簡易的下單元件視窗
        private void OpenSimpleOrderForm()
        {
            // Default simple order window geometry: 808 by 155 at (1, 200).
            OpenSimpleOrderForm(808, 155, 1, 200);
        }
        /// <summary>
        /// For group users it reuses or creates the shared "GroupOrder" window. Other users get the
        /// single "SimpleOrder" window.
        /// </summary>
        private void OpenSimpleOrderForm(int width, int height,int left, int top)
		{

            Form sf;
            if (ClientLogin.RealClientLogin.UserType == "G")
            {
                sf = FindFormName("GroupOrder");
            }
            else
            {
                sf = FindFormName("SimpleOrder");
            }
			if(sf==null)
			{

                switch (ClientLogin.RealClientLogin.UserType)
                {
                	case "G":
                        Rensaren.Order.UCGroupOrder_Form gp = new Rensaren.Order.UCGroupOrder_Form(ref dtReports);                        
				        gp.Mainform.Owner = this;
				        gp.groupSendOrderEvent += new Jalnotec.Order.GroupOrder.ClickChangeHandler3(UCMandate_OrderSend);
				        gp.Mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
				        if (manageForms != null)
				        {
				            manageForms.Add(gp.Mainform, gp.Mainform.Text);
				        }

				        // Here the group window is lifted 150 px instead of 120. With the
				        // defaults, that places it at (1, 50).
				        gp.Mainform.Location = new Point(left, top - 150);
                        if (width > 0 && height > 0)
                        {
                            gp.Mainform.Size = new Size(width-150, height+100);
                        }
				        gp.Mainform.WindowState = FormWindowState.Normal;


						break;
					// Unlike the normal and small order windows, the simple window is given only
					// the multi-order and classic send events, with no API handlers.
					case "F":
						SimpleOrder_Form simpleorder_form = new SimpleOrder_Form(ref dtReports, OrderSendURL, ref dtMutiOrder, ref dtGLMutiOrder);
		
						simpleorder_form.Mainform.Owner = this;
						simpleorder_form.MultiOrderSend += new MultiOrderSendHandler(UCMandate_MutiOrderSend);
						simpleorder_form.SendOrderEvent += new SendOrderHandler(UCMandate_OrderSend);
						simpleorder_form.Mainform.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
						simpleorder_form.Mainform.Location = new Point(left, top);
						// The simple form is shown explicitly before it is sized. The other order
						// wrappers here are not shown by these methods.
						simpleorder_form.show();
                        if (width > 0 && height > 0)
                        {
                            simpleorder_form.Mainform.Size = new Size(width, height);
                        }
                        else
                        {
                            // Either dimension zero or negative, for example a stored width of 0,
                            // gives 800 by 170.
                            simpleorder_form.Mainform.Size = new Size(800, 170);//找不到原本長寬，則設定長800,寬170
                        }

						simpleorder_form.Mainform.WindowState = FormWindowState.Normal;
						// Left and Top are assigned again after show() and sizing, so the window
						// ends at (left, top) whatever position it had after show().
						simpleorder_form.Mainform.Left = left;
						simpleorder_form.Mainform.Top = top;
						if (manageForms != null)
						{
							manageForms.Add(simpleorder_form.Mainform, simpleorder_form.Mainform.Text);
						}
                    	break;

                }
			}
			else
			{
				sf.Activate();
				sf.WindowState = FormWindowState.Normal;
			}
		}

        
        #region taifex and world future
        
        /// <summary>
        /// 利用期貨商品表產生近月商品代號
        /// </summary>
        private Dictionary<string, FutureKey> GenCommodityHotMonth()
        {
            // Builds one dictionary from both futures tables, Taiwan first. Because later entries
            // are added only when their key is absent, a key present in both tables keeps the
            // Taiwan row.
            Dictionary<string, FutureKey> commodityList = new Dictionary<string, FutureKey>();
            GenCommodityHotMonthByDataTable(commodityList, dtTaiwanFuture);
            GenCommodityHotMonthByDataTable(commodityList, dtWorldFuture);
            return commodityList;
        }

        /// <summary>
        /// Adds, for each change of exchange and commodity in the rank-sorted rows, the first row
        /// whose settlement is neither 0/99 nor 0/0. It is stored under the ID of the same contract
        /// with settlement 0/99. For example, rows (0,99), (0,0), (Y1,M1), (Y2,M2) for one
        /// commodity store (Y1,M1) only. The first two are skipped, and after (Y1,M1) the pair is
        /// unchanged, so (Y2,M2) is skipped.
        /// </summary>
        private void GenCommodityHotMonthByDataTable(Dictionary<string, FutureKey> commodityList, DataTable dt)
        {
            DataRow[] drboard;
            string queryExpression;
            FutureKey setKey, endKey;

            try
            {
                // The empty filter selects every row of the table.
                queryExpression = "";
                // A null table leaves the dictionary untouched. An exception later in the loop is
                // swallowed and keeps whatever entries were already added.
                if (dt == null) return;

                // Rows are sorted by rank only when that column exists; otherwise table order
                // decides which row counts as first.
                if (dt.Columns["rank"] == null)
                {
                    drboard = dt.Select(queryExpression);
                }
                else
                {
                    drboard = dt.Select(queryExpression, "rank");
                }

                string oldExchangeID = ""; //舊交易所ID
                string oldCommodityID = ""; //舊商品代碼
                string excID, cmdID, settleY, settleM, options, strikePrice;  //交易所代碼，商品代碼，結算年，結算月，選擇權代碼，選擇權履約價
                for (int i = 0; i < drboard.Length; i++)
                {
                    excID = drboard[i]["ExchangeID"].ToString();
                    cmdID = drboard[i]["CommodityID"].ToString();
                    settleY = drboard[i]["SettlementY"].ToString();
                    settleM = drboard[i]["SettlementM"].ToString();
                    options = drboard[i]["options"].ToString();
                    strikePrice = drboard[i]["StrikePrice"].ToString();

                    // The previous pair is updated only when a row is accepted. Skipped 0/99 and
                    // 0/0 rows therefore do not block the next row of the same commodity.
                    if (oldExchangeID != excID || oldCommodityID != cmdID)
                    {
                        if (settleY != "0" || settleM != "99")
                        {
                            if (settleY != "0" || settleM != "0")
                            {
                                endKey = new FutureKey(excID, cmdID, options, "0", "99", strikePrice);
                                setKey = new FutureKey(excID, cmdID, options, settleY, settleM, strikePrice);

                                // The key carries the row's own options and strike price with
                                // settlement 0/99. ContainsKey prevents duplicates when a
                                // commodity appears again after another one.
                                if (!(commodityList.ContainsKey(endKey.GetID()))) commodityList.Add(endKey.GetID(), setKey);
                                oldExchangeID = excID;
                                oldCommodityID = cmdID;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Resolves a board's key to a concrete row. It filters the futures table on exchange,
        /// commodity, options and strike price, and returns a new board for the first rank-ordered
        /// row whose settlement is neither 0/99 nor 0/0. It returns null when the table is missing,
        /// nothing matches, or an exception occurs.
        /// </summary>
        private QuotationBoard GetNearMonth(QuotationBoard qb)
        {
            DataRow[] drboard;
            DataTable dtfuture;
            string queryExpression;
            QuotationBoard qb2 = null;

            try
            {
                queryExpression = "ExchangeID='" + qb.fKey.StringExchangeID + "'";
                queryExpression += " AND CommodityID='" + qb.fKey.StringCommodityID + "'"; ;
                queryExpression += " AND Options='" + qb.fKey.StringOption + "'"; ;
                // StrikePrice is appended without quotes, so the filter compares it as a value
                // rather than as text.
                queryExpression += " AND StrikePrice=" + qb.fKey.StrikePrice;

                // Only exchange "TIM" is looked up in the Taiwan table. Every other exchange uses
                // the world table.
                if (qb.fKey.StringExchangeID == "TIM")
                {
                    dtfuture = dtTaiwanFuture;
                }
                else
                {
                    dtfuture = dtWorldFuture;
                }
                if (dtfuture == null)
                {
                    return null;
                }
                if (dtfuture.Columns["rank"] == null)
                {
                    drboard = dtfuture.Select(queryExpression);
                }
                else
                {
                    drboard = dtfuture.Select(queryExpression, "rank");
                }

                for (int i = 0; i < drboard.Length; i++)
                {
                    if ((drboard[i]["SettlementY"].ToString() != "0" || drboard[i]["SettlementM"].ToString() != "99") && (drboard[i]["SettlementY"].ToString() != "0" || drboard[i]["SettlementM"].ToString() != "0"))
                    {
                        // The new board takes its name from the row's FutureName, and its key from
                        // the row's own settlement year and month.
                        qb2 = new QuotationBoard("", drboard[i]["FutureName"].ToString());
                        qb2.AddFutureKey(
                            drboard[i]["ExchangeID"].ToString(),
                            drboard[i]["CommodityID"].ToString(),
                            drboard[i]["options"].ToString(),
                            drboard[i]["SettlementY"].ToString(),
                            drboard[i]["SettlementM"].ToString(),
                            drboard[i]["StrikePrice"].ToString());

                        qb2.Name = drboard[i]["FutureName"].ToString();
                        // Stops at the first qualifying row, which is the lowest rank when the
                        // rank column exists.
                        break;
                    }

                }
            }
            catch (Exception) { }
            return qb2;
        }
        #endregion

        #region 台幣指數、價平波動監視器快速更換指定商品功能


        void QuotationBoardControl_ChangeFontEvent(float fontSize)
        {
            // Only stores the new size in AppSets; the boards themselves are not updated here.
            AppSets.QuotationBoardFontSize = fontSize;
        }

        /// <summary>
        /// 設定拖曳台幣指數到子頁面時皆為台幣指數(TIM/N)
        /// </summary>
        /// <returns></returns>
        QuotationBoard GetFirstQBRecord()
        {
            QuotationBoard qb = null;
            // Starts from the TIM/FITX/N key with settlement 0/99 and strike 0, and lets
            // GetNearMonth swap in the first qualifying row. The result is null when no row
            // qualifies.
            qb = new QuotationBoard("", "台期");
            qb.AddFutureKey("TIM", "FITX", "N", "0", "99", "0");
            qb = GetNearMonth(qb);
            return qb;
        }

        #endregion

        #region WAVEControl

        /// <summary>
        /// 開啟WAVEControl的視窗
        /// </summary>
        private void OpenWaveControlForm()
        {
            // Every call creates a new wave window, because there is no name lookup. Any exception
            // is swallowed, so a failure opens nothing and writes no log.
            try
            {
                QuotationBoard qb = null;
                qb = new QuotationBoard("", "台期");
                qb.AddFutureKey("TIM", "FITX", "N", "0", "99", "0");
                // Same resolution as GetFirstQBRecord. A null result is passed on to the
                // constructor as is.
                qb = GetNearMonth(qb);

            	WAVEControl_Form gtbf = new WAVEControl_Form(qb);
                gtbf.MainForm.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
                gtbf.MainForm.WindowState = FormWindowState.Normal;
                // Order requests from the wave window are sent to CallOrderBox.
                gtbf.OrderEvent += new OrderEventHandler(CallOrderBox);
                gtbf.MainForm.WindowState = FormWindowState.Normal;
                gtbf.MainForm.Owner = this;
                if (manageForms != null)
                {
                    manageForms.Add(gtbf.MainForm, gtbf.MainForm.Text);
                }


            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Recreates a wave window from a saved layout. The stored key and geometry go to the
        /// constructor, and the link checkbox is restored from fl.RenewButton.
        /// </summary>
        private void OpenWaveControlForm(int width, int height, int left, int top, Robot.FormLayout fl)
        {
            try
            {
                WAVEControl_Form gtbf = new WAVEControl_Form(left, top, width, height, fl.key);

                gtbf.CheckBox_Link.Checked = fl.RenewButton;

                gtbf.MainForm.Left = left;
                gtbf.MainForm.Top = top;
                gtbf.MainForm.Width = width;
                gtbf.MainForm.Height = height;
                gtbf.MainForm.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
                gtbf.OrderEvent += new OrderEventHandler(CallOrderBox);
                gtbf.MainForm.Owner = this;

                // Both sides at most 20 px count as a minimized window. For example, 16 by 18
                // restores minimized, while 16 by 300 restores normal.
                if (gtbf.MainForm.Width <= 20 && gtbf.MainForm.Height <= 20)
                {
                    gtbf.MainForm.WindowState = FormWindowState.Minimized;
                }
                else
                {
                    gtbf.MainForm.WindowState = FormWindowState.Normal;
                }

                if (manageForms != null)
                {
                    manageForms.Add(gtbf.MainForm, gtbf.MainForm.Text);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens a new quote wave window for the resolved TIM/FITX board. Unlike the wave control
        /// window, it wires no order event.
        /// </summary>
        private void OpenQuoteWaveForm()
        {
         

            try
            {
                QuotationBoard qb = null;
                qb = new QuotationBoard("", "台期");
                qb.AddFutureKey("TIM", "FITX", "N", "0", "99", "0");
                qb = GetNearMonth(qb);

                QuoteWave_Form gtbf = new QuoteWave_Form(qb);
                gtbf.MainForm.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);
                gtbf.MainForm.WindowState = FormWindowState.Normal;
                gtbf.MainForm.Owner = this;

                if (manageForms != null)
                {
                    manageForms.Add(gtbf.MainForm, gtbf.MainForm.Text);
                }
            }

            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Layout restore for the quote wave window. Unlike the wave control restore, the window is
        /// always set to Normal, whatever its stored size.
        /// </summary>
        private void OpenQuoteWaveForm(int width, int height, int left, int top, Robot.FormLayout fl
        )
        {


            try
            {

                QuoteWave_Form gtbf = new QuoteWave_Form(left, top, width, height, fl.key);

                gtbf.CheckBox_Link.Checked = fl.RenewButton;

                gtbf.MainForm.Left = left;
                gtbf.MainForm.Top = top;
                gtbf.MainForm.Width = width;
                gtbf.MainForm.Height = height;
                gtbf.MainForm.Closing += new System.ComponentModel.CancelEventHandler(SubForm_Closing);


                gtbf.MainForm.WindowState = FormWindowState.Normal;
                gtbf.MainForm.Owner = this;

                if (manageForms != null)
                {
                    manageForms.Add(gtbf.MainForm, gtbf.MainForm.Text);
                }
            }

            catch (Exception)
            {
            }


        }
        #endregion


        /// <summary>
        /// Retitles any Form passed in and gives it the main icon. Other objects are ignored
        /// without error.
        /// </summary>
        private void onwavecontrol_ChangeFormTitleEvent(string title, object obj)
        {
            if (obj is Form)
            {
                Form fr = (Form)obj;
                fr.Icon = Icon;
                fr.Text = title;
            }
        }

        private void Graph_DragEnter(object sender, DragEventArgs e)
        {
            // Any drag entering the control is accepted as a copy, whatever data it carries.
            e.Effect = DragDropEffects.Copy;
        }

        //市場委託風險預告書
		private void OpenUserMKTSign()
		{
            // The risk notice is opened only when mktFlag is "N". Each call creates a new window,
            // since there is no name lookup.
            if (ClientLogin.CurrentClientLogin.mktFlag == "N")
            {
                string url;
                WebBrowser web = new WebBrowser();
                web.Dock = DockStyle.Fill;

                // The page address is the QueryTradeServer01 setting plus a fixed path, with xmlUK
                // passed as the UK query parameter.
                url = ConfigurationManager.AppSettings["QueryTradeServer01"] + "/TandemQry/book/agtMKT.aspx?UK=" + ClientLogin.CurrentClientLogin.xmlUK;

                Form sign = new Form();

                sign.Name = "UserMKTSign";
                sign.Owner = this;
                sign.Icon = this.Icon;
                sign.Text = "市場委託風險預告書";
                sign.ShowInTaskbar = false;
                sign.Size = new Size(800, 675);
                sign.Location = new Point(30, 50);
                sign.StartPosition = FormStartPosition.Manual;


                sign.Controls.Add(web);
                sign.TopLevel = true;
                sign.Show();
                // TopMost is set after Show, so the notice stays above other windows once it is
                // visible.
                sign.TopMost = true;
                web.Navigate(url);
            }

		}

	
        //後台公告新聞
        private void OpenApInformation()
        {
            // Opens a new browser window on each call. The ApInformation setting is used as the
            // base address, with CAexpiredate appended as a query parameter.
            string url;
            WebBrowser web = new WebBrowser();
            web.Dock = DockStyle.Fill;

            url = ConfigurationManager.AppSettings["ApInformation"]+ "?CAexpiredate=" + ClientLogin.CurrentClientLogin.CAexpiredate;

            Form sign = new Form();
            sign.Name = "ApInformation";
            sign.Owner = this;
            sign.Icon = this.Icon;
            // The title is looked up through LocalString under the key "ApInformation".
            sign.Text = Jalnotec.Common.LocalString.GetString("ApInformation");
            sign.ShowInTaskbar = false;
            sign.Location = new Point(30, 75);
            sign.Size = new Size(370, 600);

            sign.Controls.Add(web);
            sign.TopLevel = true;
            sign.Show();
            web.Navigate(url);
        }
	}
}
