/*
 * Handles the RobotForm side of sub-windows, quote boards, order boxes and incoming order reports.
 * Helper methods open owned browser windows and clean up sub-windows by name when they close.
 * Quote-board events are passed to open order and trading controls, and an order form is opened
 * first when none is present. Each report goes through SendReportMessage to the special-order
 * process and the report processors. Order sounds are played, and three System.Timers handlers
 * empty the pop-up, alarm and report queues in batches of at most five, sharing ArrayList_Common,
 * alistPopMessages and ReportMessageList with the rest of the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Configuration;

using Microsoft.Win32;

using Jalnotec.Common;
using Jalnotec.Messages;

using Rensaren.News;
using Rensaren.Browser;
using Rensaren.Order;
using Rensaren.Query;
using DALREBEX.GALDELOR.GlobalVInfo;
using Rensaren.Common;

namespace Robot
{
	public partial class RobotForm : System.Windows.Forms.Form
	{

        #region OpenForm
        /// <summary>
        /// Opens an owned, top-level window with a browser filling it, at a fixed position of (30,
        /// 75). It then loads the URL stored in app settings under the same key as the window name.
        /// Because Owner is this form, the window stays in front of the main form and closes with
        /// it. No Closing handler is attached here, so SubForm_Closing does no name-based cleanup
        /// for it.
        /// </summary>
        private void OpenHKmargin_query()
        {
            Rensaren.News.wWebBrowser fc = new Rensaren.News.wWebBrowser();
            fc.Dock = System.Windows.Forms.DockStyle.Fill;
            Form loadform = new Form();
            loadform.Name = "HKmargin_query";
            loadform.Owner = this;
            loadform.Text = Jalnotec.Common.LocalString.GetString("HKmargin_query");
            loadform.ShowInTaskbar = false;
            loadform.Location = new Point(30, 75);
            loadform.Size = new Size(780, 700);
            loadform.StartPosition = FormStartPosition.Manual;
            loadform.Controls.Add(fc);
            loadform.TopLevel = true;
            loadform.Show();

            // Navigate runs after Show, so the browser and its window handle already exist when
            // the URL is requested.
            fc.Navigate(ConfigurationSettings.AppSettings["HKmargin_query"]);
        }
        /// <summary>
        /// Follows the same pattern as OpenHKmargin_query, with the PMFresearch settings key and a
        /// width of 860 instead of 780.
        /// </summary>
        private void OpenPMFresearch()
        {
            Rensaren.News.wWebBrowser fc = new Rensaren.News.wWebBrowser();
            fc.Dock = System.Windows.Forms.DockStyle.Fill;
            Form loadform = new Form();
            loadform.Name = "PMFresearch";
            loadform.Owner = this;
            loadform.Text = Jalnotec.Common.LocalString.GetString("PMFresearch");
            loadform.ShowInTaskbar = false;
            loadform.Location = new Point(30, 75);
            loadform.Size = new Size(860, 700);
            loadform.StartPosition = FormStartPosition.Manual;
            loadform.Controls.Add(fc);
            loadform.TopLevel = true;
            loadform.Show();

            fc.Navigate(ConfigurationSettings.AppSettings["PMFresearch"]);
        }
        /// <summary>
        /// Follows the same pattern as OpenHKmargin_query, with the FutureBultin settings key for
        /// the name, title and URL.
        /// </summary>
        private void OpenFutureBultin()
        {
            Rensaren.News.wWebBrowser fc = new Rensaren.News.wWebBrowser();
            fc.Dock = System.Windows.Forms.DockStyle.Fill;
            Form loadform = new Form();
            loadform.Name = "FutureBultin";
            loadform.Owner = this;
            loadform.Text = Jalnotec.Common.LocalString.GetString("FutureBultin");
            loadform.ShowInTaskbar = false;
            loadform.Location = new Point(30, 75);
            loadform.Size = new Size(780, 700);
            loadform.StartPosition = FormStartPosition.Manual;
            loadform.Controls.Add(fc);
            loadform.TopLevel = true;
            loadform.Show();

            fc.Navigate(ConfigurationSettings.AppSettings["FutureBultin"]);
        }

        /// <summary>
        /// As a HandleCreated handler, it casts sender to wWebBrowser, so it only works when
        /// attached to that control type, and loads the FutureBultin URL once the control's handle
        /// exists.
        /// </summary>
        private void OpenFutureBultin_HandleCreated(object sender, EventArgs e)
        {
            Rensaren.News.wWebBrowser wb = (Rensaren.News.wWebBrowser)sender;
            wb.Navigate(ConfigurationSettings.AppSettings["FutureBultin"]);
        }
        #endregion

        /// <summary>
        /// 子視窗關閉後的動作
        /// 以檢查視窗內Control有沒有要Unregeditcontrol
        /// </summary>
		private void SubForm_Closing ( object sender , System.ComponentModel.CancelEventArgs e )
		{
            // Any exception in the cleanup is logged and swallowed. e.Cancel is never set, so the
            // window still closes even when cleanup fails.
            try
            {
                CommonUIRule oCommonUIRule = null;

                Form f = (Form)sender;
                #region by name Controls[0]
                // The window's Name picks the cleanup. Most cases assume the content control is
                // Controls[0], so a window with another layout under one of these names throws an
                // invalid cast and ends up in the catch.
                switch (f.Name)
                {
                    #region UI Calss 的共同Close 方式
                    // For every name in this group, Controls[0] must be a CommonUIRule, and its
                    // own Close does the shared teardown.
                    case "MTK334":
                    case "CNetForm":
                    case "Mandate":
                    case "Mandate_Small":
                    case "SimpleOrder":
                    case "MultiOrderGrid":
                    case "ReportForm":
                    case "GroupOrder":
                    case "QueryTrade":
                    case "QuotationForm":
                    case "FlashOrderForm":
                    case "FlashOrderForm2":
                    case "FlashOrderForm3":
                    case "FlashOrderForm5":
                    case "WavecontrolForm":
                    case "QuoteWaveForm":
                    case "TechcontrolForm":
                    case "News":
                    case "GroupOrderWindow":
                        oCommonUIRule = (CommonUIRule)f.Controls[0];
                        oCommonUIRule.Close();
                        break;
                    #endregion
                    case "BestFiveUIForm":
                        BestFiveUIForm bff = (BestFiveUIForm)f;
                        bff.Close();
                        break;
                    case "Stock":
                        // Removing a newly built EventHandler for the same method drops the
                        // subscription, because delegates compare equal by target and method. The
                        // control is then taken out of alistStock so later stock updates skip it.
                        f.Controls[0].HandleCreated -= new EventHandler(Stock_HandleCreated);
                        alistStock.Remove(f.Controls[0]);
                        break;
                    case "Bulletin":
                        f.Controls[0].HandleCreated -= new EventHandler(Bulletin_HandleCreated);
                        break;
                    case "EndAnalyze":
                        f.Controls[0].HandleCreated -= new EventHandler(EndAnalyze_HandleCreated);
                        break;
                    case "OptionQuotation":
                        // The four option window names share the same cleanup: the content control
                        // is removed from alistOptions.
                        alistOptions.Remove(f.Controls[0]);
                        break;
                    case "OptionQuotationByPrice":
                        alistOptions.Remove(f.Controls[0]);
                        break;
                    case "OptionOI":
                        alistOptions.Remove(f.Controls[0]);
                        break;
                    case "OptionAnalyze":
                      alistOptions.Remove(f.Controls[0]);
                        break;
                    case "AlarmForm":
                        Jalnotec.UI.AlarmGrid OAG = (Jalnotec.UI.AlarmGrid)f.Controls[0];
                        // Alarm grids are unregistered so alarm processing stops writing to a
                        // control that is being closed.
                        UnRegeditcontrol(OAG);
                        break;
                    default:
                        break;
                }//end switch
                #endregion

                if (manageForms != null)
                {
                    // The closing window is passed to manageForms.Remote only when that manager
                    // exists.
                    this.manageForms.Remote(f);
                }
                // The Closing subscription is removed last, so the main form no longer holds a
                // handler on this window after it closes.
                f.Closing -= new System.ComponentModel.CancelEventHandler(this.SubForm_Closing);
            }
            catch ( Exception ex )
            {
                EventLogs.WriteErrorLog("移除視窗控制項時，" + ex.ToString());
            }
        }

        /// <summary>
        /// 將內嵌WebBrowser移除事件處理
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="alist"></param>
        private void CloseWebBrowser(Form frm,System.Collections.ArrayList alist)
        {
            // Only the window's direct child controls are scanned. Each one that is a WaveControl
            // is removed from alist, and nested controls are not searched.
            for ( int y=0 ; y < frm.Controls.Count ; y++ )
            {
                if ( frm.Controls[y] is WaveControl.WaveControl)
                {
                    alist.Remove(frm.Controls[y]);
                } // end if
            }
        }

		#region 創立UpdateCheckBox
		/// <summary>
		/// Builds the localized "Nojoin" checkbox. Passing Point.Empty docks it to the top instead
		/// of placing it. Passing Size.Empty keeps the default width with a height of 22; any other
		/// size is used as given.
		/// </summary>
		private System.Windows.Forms.CheckBox CreateUpdateCheckBox ( Point location , Size size )
		{
			CheckBox cb = new CheckBox ( ) ;

            if (location == Point.Empty)
                cb.Dock = DockStyle.Top;
            else
                cb.Location = location;
			// TextAlign is assigned again further down, and the BottomLeft value there is the one
			// that stays.
			cb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			cb.Text = Jalnotec.Common.LocalString.GetString("Nojoin");
            cb.Font = new System.Drawing.Font ( "新細明體" , 8f ) ;
			cb.ForeColor = Jalnotec.UI.Colors.ControlTitleLabelFore;
			cb.BackColor = Jalnotec.UI.Colors.ControlTitleLabelBack;
			cb.Appearance = Appearance.Normal;
			cb.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            if (size == Size.Empty)
                cb.Height = 22;
            else
                cb.Size = size;

			return cb;
		}
		#endregion

		#region QuotationBoard
		private void QuotationBoardControl_UpdateAlarmEvent ( Jalnotec.Stocks.QuotationBoard qb )
		{
			// The rule set from the board's 警示設定 is on the quote the row showed; quotes that came
			// in meanwhile replaced it, so the kept board takes the rule and hands it on.
			if (qb == null || qb.fKey == null)
				return;
			// The kept board is looked up first by the key's ID and then by the board's own ID.
			// For example, if no entry exists under fKey.GetID() and qb.ID is null, kept becomes
			// null and nothing is handed on.
			Jalnotec.Stocks.QuotationBoard kept = (Jalnotec.Stocks.QuotationBoard)(keepQuotationBoard[qb.fKey.GetID()] ?? (qb.ID == null ? null : keepQuotationBoard[qb.ID]));
			// When the lookup returns the same instance, no hand-off is needed, because that board
			// already holds the rule.
			if (kept != null && kept != qb)
				kept.RelationAlarm(qb);
		}

        /// <summary>
        /// The label Name is ignored. Only the chosen board is passed on to every open trading
        /// browser through ChangeOrderGraphic.
        /// </summary>
        private void quotationBoardControl_LabelChooseEvent(object sender, string Name)
        {
            if (sender == null) return;
            Jalnotec.Stocks.QuotationBoard qb = (Jalnotec.Stocks.QuotationBoard)sender;
            ChangeOrderGraphic(qb);


        }

        /// <summary>
        /// 下單匣self.cs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="Name"></param>
        /// <param name="index"></param>
        /// <param name="Qty"></param>
        private void CallOrderBox(object sender, string Name, int index, int Qty, string account)
        {
            // Nothing is sent while sender is null, while a relogin is in progress, or for users
            // of type "G".
            if (sender == null)
                return;
            if (Reloginflag)
                return;

            if(Jalnotec.Client.ClientLogin.RealClientLogin.UserType == "G")
            {
                return;
            }

            Jalnotec.Stocks.QuotationBoard qb = (Jalnotec.Stocks.QuotationBoard)sender;
            try
            {
                bool flag = false;
                // Every open INormalOrder gets the board, side name and quantity, not just the
                // first one. flag records whether at least one was found.
                foreach (Rensaren.Common.CommonUIRule cf in ArrayList_Common)
                {
                    if (cf is Rensaren.Order.INormalOrder)
                    {
                        Rensaren.Order.INormalOrder fc = (Rensaren.Order.INormalOrder)cf;
                        fc.SetInformation(qb, Name, Qty);
                        flag = true;
                    }
                }
                // When no order control is open, OpenOrderForm is expected to add one to
                // ArrayList_Common. The same loop then runs again. If the new form is still not an
                // INormalOrder, the call quietly does nothing.
                if (!flag)
                {
                    OpenOrderForm();
                    foreach (Rensaren.Common.CommonUIRule cf in ArrayList_Common)
                    {
                        if (cf is Rensaren.Order.INormalOrder)
                        {
                            Rensaren.Order.INormalOrder fc = (Rensaren.Order.INormalOrder)cf;
                            fc.SetInformation(qb, Name, Qty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("處理下單匣訂閱  錯誤 : " + ex.ToString());
            }
        }


        /// <summary>
        /// This overload reacts only to the side names "B" and "S", always sends a quantity of 0,
        /// and also fills group-order controls (IUCGroupOrder) along with normal order controls.
        /// </summary>
        private void CallOrderBox(object sender, string Name)
        {
            if (sender == null)
                return;

            if (Reloginflag)
                return;

            if (Name != "B" && Name != "S")
            {
                return;
            }
            Jalnotec.Stocks.QuotationBoard qb = (Jalnotec.Stocks.QuotationBoard)sender;
            try
            {
                bool flag = false;
                foreach (Rensaren.Common.CommonUIRule cf in ArrayList_Common)
                {
                    if (cf is Rensaren.Order.INormalOrder)
                    {
                        Rensaren.Order.INormalOrder fc = (Rensaren.Order.INormalOrder)cf;
                        fc.SetInformation(qb, Name, 0);
                        flag = true;
                    }

                    //群組下單

                    if (cf is Rensaren.Order.IUCGroupOrder)
                    {
                        Rensaren.Order.IUCGroupOrder fc = (Rensaren.Order.IUCGroupOrder)cf;
                        fc.SetInformation(qb, Name, 0);
                        flag = true;
                    }
                }
                // The fallback works as in the other overload: it opens an order form and repeats
                // the hand-off once. The flag value set in the second pass is not read afterwards.
                if (!flag)
                {
                    OpenOrderForm();
                    foreach (Rensaren.Common.CommonUIRule cf in ArrayList_Common)
                    {
                        if (cf is Rensaren.Order.INormalOrder)
                        {
                            Rensaren.Order.INormalOrder fc = (Rensaren.Order.INormalOrder)cf;
                            fc.SetInformation(qb, Name, 0);
                        }

                        if (cf is Rensaren.Order.IUCGroupOrder)
                        {
                            Rensaren.Order.IUCGroupOrder fc = (Rensaren.Order.IUCGroupOrder)cf;
                            fc.SetInformation(qb, Name, 0);
                            flag = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("處理下單匣訂閱  錯誤 : " + ex.ToString());
            }
        }



        /// <summary>
        /// 如有任何交易頁面被打開,則傳送Qb ,與其餐考商品
        /// </summary>
        /// <param name="qb"></param>
        private void ChangeOrderGraphic(Jalnotec.Stocks.QuotationBoard qb)
        {

            // Each CommonRule browser in ArrayList_Common gets the board through
            // ExchangeCommodity. Other control types in the list are skipped.
            for (int y = 0; y < ArrayList_Common.Count; y++)
            {
                if (ArrayList_Common[y] is Rensaren.Browser.CommonRule)
                {
                    Rensaren.Browser.CommonRule fc = (Rensaren.Browser.CommonRule)ArrayList_Common[y];
                    fc.ExchangeCommodity(qb);
                }
            }
        }

        /// <summary>
        /// 更改個股的顯示
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="qb"></param>
        private void ChangeStockDisplay(Rensaren.News.wWebBrowser browser, Jalnotec.Stocks.QuotationBoard qb)
        {
            // Boards without an ID are ignored. The method relies on a fixed layout in the
            // browser's parent: Controls[1] holds a caption control at index 0 and a ComboBox at
            // index 1, whose text chooses the report page that WebReport.FindURL returns.
            if (qb.ID != null)
            {
                try
                {
                    WebReport wb = new WebReport(qb.ID, qb.Name);
                    // A layout different from this one throws, and the exception is only logged,
                    // so the browser keeps its old page.
                    browser.Parent.Controls[1].Controls[0].Text = qb.ID + " " + qb.Name;
                    browser.Navigate(wb.FindURL(((ComboBox)browser.Parent.Controls[1].Controls[1]).Text));
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("更改個股的顯示" + ex.Message);
                }
            }


        }
        #endregion

        #region HotMonth

        /// <summary>
        /// Returns "1" for the current month and the month after it, else "0". AddMonths handles
        /// the year wrap, so when the current month is 12, both 12 and 1 count as hot.
        /// </summary>
        private string IsHotMonth(int m)
        {
            if (m == DateTime.Now.Month || m == DateTime.Now.AddMonths(1).Month)
            {
                return "1";
            }
            return "0";
        }

        /// <summary>
        /// Uses the row's HotMonth column instead of the calendar. Only an exact "Y" gives "1"; any
        /// other value, including an empty one, gives "0".
        /// </summary>
        private string IsHotMonth(DataRow row)
        {
            if (row["HotMonth"].ToString() == "Y")
            {
                return "1";
            }
            return "0";
        }
        #endregion

        #region Dump
        /// <summary>
        /// Appends the raw packet, decoded as ASCII, to a relative Logs\Report.&lt;day&gt; file.
        /// The day of month is the only part of the name that changes, so the same file keeps
        /// growing across months. A missing Logs folder ends in the general catch.
        /// </summary>
        private void DumpToFile(byte[] data)
        {
            try
            {
                FileStream fs = new FileStream("Logs\\Report." + DateTime.Now.Day.ToString(), FileMode.Append, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs, Encoding.ASCII);

                // The HH:mm:ss stamp is written right before the packet text, with no separator
                // between them.
                sw.WriteLine(DateTime.Now.ToString("HH:mm:ss") + Encoding.ASCII.GetString(data, 0, data.Length));
                sw.Flush();
                sw.Close();
                fs.Close();
            }
            catch (System.NullReferenceException ex)
            {
                EventLogs.WriteErrorLog("將Report封包寫入至file : " + ex.ToString());
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("將Report封包寫入至file : " + ex.ToString());
            }
        }
        #endregion




        /// <summary>
        /// Returns true when the report time is no more than 60 seconds before now. A report time
        /// in the future also gives true, because the difference is then negative.
        /// </summary>
        private bool CheckTOAlarm(MsgReport msg)
        {
            string t = msg.timenow;
            try
            {
                // The three inserts turn an eight-digit year-month-day prefix into yyyy/MM/dd
                // followed by a space before the time text. This lets Convert.ToDateTime parse it.
                // A string shorter than 10 characters or one that cannot be parsed is logged and
                // gives false.
                t = t.Insert(4, "/");
                t = t.Insert(7, "/");
                t = t.Insert(10, " ");

                DateTime nt = Convert.ToDateTime(t);

                if ((DateTime.Now - nt).TotalSeconds <= 60)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("CheckTOAlarm(" + msg.timenow.ToString() + ") " + DateTime.Now.ToString() + " Exception : " + ex.ToString());

                return false;
            }
        }

        private void Order_SoundAlarm(MsgReport msg)
        {
            try
            {
                // Report ID 244 is the execution report and 245 the order report, as marked below.
                // Every other ID plays nothing.
                switch (msg.ID)
                {
                    case 244://成交
                        if (UserInfo.EnableAlarmAudio_Execution)
                        {
                            if (sound_execution_direct_buffer != null)
                            {
                                // The preloaded DirectSound buffer is played from position 0 with
                                // default flags, so it plays once and does not loop. A null buffer
                                // means no sound.
                                sound_execution_direct_buffer.Play(0, Microsoft.DirectX.DirectSound.BufferPlayFlags.Default);
                            }
                        }
                        break;
                    case 245://委託
                        if (UserInfo.EnableAlarmAudio_NewOrder)
                        {
                            // The new-order sound plays only for a report with code "0000" whose
                            // closeTRD is not "Y". The break leaves the switch without playing.
                            if (msg.code != "0000")
                            {
                                break;
                            }
                            if (msg.closeTRD == "Y")
                            {
                                break;
                            }

                            if (sound_newOrder_direct_buffer != null)
                            {
                                sound_newOrder_direct_buffer.Play(0, Microsoft.DirectX.DirectSound.BufferPlayFlags.Default);
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("SendReportMessage() sound Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// 音效程式  : 代理實際撥放方法於安全撥放
        /// </summary>
        /// <param name="pm"></param>
        private void delegate_soundPlay_safe(Jalnotec.UI.PlayAlarmMusic pm)
        {
            // This runs on the UI thread when queued by soundPlay_safe. A null player is skipped,
            // and playback errors are logged instead of thrown.
            try
            {
                if (pm != null)
                    pm.StartPlay();
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("delegate_soundPlay_safe() Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// 安全呼叫-播放音效
        /// </summary>
        /// <param name="pm"></param>
        private void soundPlay_safe(Jalnotec.UI.PlayAlarmMusic pm)
        {
            try
            {
                if (pm == null)
                    return;
                object[] argv = new object[] { pm };
                PlaySoundHandler p = new PlaySoundHandler(delegate_soundPlay_safe);
                // BeginInvoke queues delegate_soundPlay_safe on the form's UI thread and returns
                // without waiting. It needs the form's window handle to exist; otherwise the
                // exception is caught and logged here.
                BeginInvoke(p, argv);
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("soundPlay_safe() Exception : " + ex.ToString());
            }
        }

        private string[] SendReportMessage(MsgReport msg)
        {
            // Stays null when ReportMsgProcess is absent or its AnalyzeData throws, so callers
            // must handle a null row.
            string[] sGridArray = null;

            SendReportMessage_cnt++;


            #region - 期貨特殊下單 -

            try
            {
                // Reports reach the special-order process only while it is running and still
                // tracks at least one order.
                if (specOrderProcess != null && specOrderProcess.running)
                {
                    if (specOrderProcess.SpecOrderHashList != null && specOrderProcess.SpecOrderHashList.Count > 0)
                    {
                        if (msg.ID == 245)
                        {
                            // An order report for a cancel, a closing trade, or a non-"0000" code
                            // ends tracking of that order number. Any other order report updates
                            // its trust ID under the SPREAD type.
                            if (msg.ordtype == "CXL" || msg.closeTRD == "Y" || msg.code != "0000")
                            {
                                specOrderProcess.unRegSpecOrderInfoByOrderNo(msg.ordno);
                            }
                            else
                            {
                                specOrderProcess.updateOrder_trustID(SpecOrderInfo.SpecOrderTypeEnum.SPREAD, msg);
                            }
                        }
                        else if (msg.ID == 244)
                        {
                            // Execution reports are passed to the special-order process as new
                            // fills of SPREAD orders.
                            specOrderProcess.newExecuteReport(SpecOrderInfo.SpecOrderTypeEnum.SPREAD, msg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("SendReportMessage() specOrderProcess.updateOrder(msg) Exception : " + msg.ordno + msg.timenow + "\t" + ex.ToString());
            }
            #endregion

            // Each of the three stages has its own try block, so a failure in the special-order
            // stage still lets both report processors run.
            if (ReportMsgProcess != null)
            {
                try
                {

                    sGridArray = ReportMsgProcess.AnalyzeData(msg);//處理回報
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine(SendReportMessage_cnt.ToString() + "\tSendReportMessage() ReportMsgProcess.AnalyzeData(msg) : " + msg.ordno + msg.timenow + "\t" + ex.ToString());
                }
            }
            
            if(ReportMsgProcess_All!=null)
            {
                try
                {
                
                    // The result of this second processor is discarded. Only ReportMsgProcess
                    // supplies the returned grid row.
                    ReportMsgProcess_All.AnalyzeData(msg);
                    
                }
                catch(Exception ex)
                {
                    EventLogs.WriteLine("SendReportMessage() ReportMsgProcess_All.AnalyzeData(msg) : " + msg.ordno + msg.timenow +"\t"+ ex.ToString());
                }
            }

            return sGridArray;
        }


        private void SendReportEventToFlashOrder(string ACK, string Key)
        {
            int i = 0;
            // Every entry in ArrayList_Common is checked. If the cast fails, oCommonUIRule stays
            // null and none of the type checks below match, so that entry is skipped.
            for (i = 0; i < ArrayList_Common.Count; i++)
            {
                CommonUIRule oCommonUIRule = null;

                try
                {

                    oCommonUIRule = (CommonUIRule)ArrayList_Common[i];

                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("SendReportEventToFlashOrder() get ArrayList_Common : i=" + i + "\t" + ex.Message);
                }

                try
                {
                    if (oCommonUIRule is FlashOrder3_Form)
                    {
                        FlashOrder3_Form FlashOrder3_Form;
                        FlashOrder3_Form = oCommonUIRule as FlashOrder3_Form;

                        try
                        {
                            // FlashOrder3_Form is only told that a report arrived.
                            // FlashOrder5_Form and CNet_Form below also get the ACK and Key
                            // values.
                            FlashOrder3_Form.ReportEvent();
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("SendReportEventToFlashOrder() FlashOrder3_Form ReportEvent()  " + ex.ToString());

                        }
                    }
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("SendReportEventToFlashOrder() Exception i=" + i + "\r\n" + ex.Message);
                }


                try
                {
                    if (oCommonUIRule is FlashOrder5_Form)
                    {
                        FlashOrder5_Form FlashOrder5_Form;
                        FlashOrder5_Form = oCommonUIRule as FlashOrder5_Form;

                        try
                        {
                            FlashOrder5_Form.ReportEvent(ACK, Key);
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("SendReportEventToFlashOrder() FlashOrder5_Form ReportEvent()  " + ex.ToString());

                        }
                    }
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("SendReportEventToFlashOrder() Exception i=" + i + "\r\n" + ex.Message);
                }


                try
                {
                    if (oCommonUIRule is CNet_Form)
                    {
                        CNet_Form CNet_Form;
                        CNet_Form = oCommonUIRule as CNet_Form;

                        try
                        {
                            CNet_Form.ReportEvent(ACK, Key);
                        }
                        catch (Exception ex)
                        {
                            EventLogs.WriteLine("SendReportEventToFlashOrder() CNet_Form ReportEvent()  " + ex.ToString());

                        }
                    }
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("SendReportEventToFlashOrder() Exception i=" + i + "\r\n" + ex.Message);
                }
            }
        }



        #region timerMessageShow_Elapsed
        private void timerMessageShow_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Each tick shows at most five queued pop-ups. It always reads the head of the queue
			// and removes it in the finally block, even when showing it failed.
			if ( alistPopMessages.Count > 0 )
			{
				for ( int i = 0 ; i < 5 ; i ++ )
				{
					try
					{
						#region OpenNotifyMessage
						// The index grows while the queue shrinks, so the loop stops early. For
						// example, with three messages queued, i=0 and i=1 each show one, then at
						// i=2 the count is 1 and the tick ends, leaving one for the next tick.
						if ( i >= alistPopMessages.Count )
						{
							return ;
						}
						try
						{
							Jalnotec.UI.EventMessageBoxMsg eventMessageBoxMessage = ( Jalnotec.UI.EventMessageBoxMsg ) alistPopMessages[ 0 ];
                            Jalnotec.UI.EventMessageBox msgForm = new Jalnotec.UI.EventMessageBox();
							// Passing i as the last argument gives each of the up to five
							// notifications in one tick a different index.
							msgForm.Notify ( eventMessageBoxMessage.Title , eventMessageBoxMessage.Content , i ) ;
						}
						catch ( Exception ex )
						{
							Jalnotec.Common.EventLogs.WriteLine ( "顯示通知視窗功能 Exception : " + ex.Message ) ;
						}
						finally
						{
							//需移除已顯示過的訊息
							try
							{
								if ( alistPopMessages.Count > 0 )
								{
									alistPopMessages.RemoveAt ( 0 ) ;
								}
							}
							catch ( Exception ex )
							{
								Jalnotec.Common.EventLogs.WriteLine ( "顯示通知視窗功能,移除 message Exception : i=" + i + "\tcount=" + alistPopMessages.Count + "\t" + ex.Message ) ;
							}
						}
						#endregion

						#region OpenAlarmAudio
						// When alarm audio is on, any tune already playing is stopped and the
						// status-bar icon switched. The tune then starts again for each message
						// shown, and panel 18 gets the other icon and a tooltip offering to stop
						// the sound.
						if ( UserInfo.EnableAlarmAudio )
						{
							if ( AlarmMusic.flag == true )
							{
								AlarmMusic.StopPlay ( ) ;
								sBar.Panels[18].Icon = StateBarIcons[ 35 ];
							}

							AlarmMusic.flag = false ;
                            AlarmMusic.StartPlay();
                            

							sBar.Panels[ 18 ].Icon = StateBarIcons[ 34 ] ;
							sBar.Panels[18].ToolTipText = "停止音效";

						}
						#endregion
					}
					catch ( Exception ex )
					{
						Jalnotec.Common.EventLogs.WriteLine ( "音效功能 Exception : " + ex.Message ) ;
					}
				}//FOR (5次)
			}
			else
			{
				// An empty queue turns the timer off, and it stays off until something enables it
				// again.
				timerMessageShow.Enabled = false ;
			}
		}//TIMER.Elapsed


        #endregion

        #region timerAlarm_Elapsed
        private void timerAlarm_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
            // Stopping the timer before ProcessAlarm and starting it again afterwards keeps runs
            // from overlapping, even when processing takes longer than the interval. The restart
            // also happens after an exception, because the catch swallows it.
            timerAlarm.Stop ( ) ;

			try
			{
				ProcessAlarm ( queueAlarmMessage ) ;
			}
			catch ( Exception ex )
			{
				Jalnotec.Common.EventLogs.WriteErrorLog ( "定時檢查警訊" + ex.Message ) ;

			}
			timerAlarm.Start ( );

		}
		#endregion


        #region timerReport.Elapsed
        private void timerReport_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // The timer is switched off while the queue is handled and back on afterwards, so
                // ticks do not stack up.
                if (timerReport .Enabled )
                {
                    timerReport.Enabled = false;
                }

                // More than five pending reports produce a single summary notice instead of
                // individual pop-ups. For example, 6 pending reports give one notice, while 5 give
                // five pop-ups.
                if (ReportMessageList.Count > 5)
                {
                    timerReportProcess(false);
                }
                else
                {
                    timerReportProcess(true);
                }

                if (!timerReport.Enabled)
                {
                    timerReport.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Jalnotec.Common.EventLogs.WriteErrorLog("小超人顯示 : " + ex.ToString());
            }
        }


        /// <summary>
        /// 同警訊
        /// </summary>
        /// <param name="showMessage"></param>
        private void timerReportProcess(bool showMessage)
        {
            try
            {
                // Pending reports are dropped without being shown when message boxes are turned
                // off in the user settings, or when any IReportGrid window is open.
                if (ReportMessageList.Count <= 0)
                    return;

                if (!UserInfo.EnableAlarmMessageBox)
                {
                    ReportMessageList.Clear();
                    return;
                }

                int iQueryTradeFormCount = 0;

                foreach (CommonUIRule cf in ArrayList_Common)
                {
                    if (cf is IReportGrid)
                    {
                        iQueryTradeFormCount ++;
                    }
                }

                if (iQueryTradeFormCount >= 1)
                {
                    ReportMessageList.Clear();
                    return;
                }
                
                
                {
                    {
                        {


                        {
                            if (showMessage)
                            {

                                if (ReportMessageList.Count > 0)
                                {
                                    // Up to five head entries are shown, each with its own slot
                                    // index. An entry is removed only after it was shown, which
                                    // needs a string array of at least a title and a body.
                                    for (int i = 0; i < 5 && ReportMessageList.Count > 0; i++)
                                    {
                                        Jalnotec.UI.EventMessageBox msgForm = new Jalnotec.UI.EventMessageBox(); 

                                        string[] send = (string[])ReportMessageList[0];
                                        if (send != null)
                                            if (send.Length >= 2)
                                            {
                                                msgForm.Notify(send[0], send[1], i);
                                                ReportMessageList.RemoveAt(0);
                                            }
                                    }
                                }
                            }
                            else
                            {
                                // The summary notice replaces all pending reports, and the whole
                                // list is cleared.
                                Jalnotec.UI.EventMessageBox msgForm = new Jalnotec.UI.EventMessageBox();
                                msgForm.Notify("多筆回報", "請檢查您的回報視窗", 0);
                                ReportMessageList.Clear();
                            }
                        }
                        }
                    }
                }//END CHECK

            }
            catch (System.NotSupportedException ex)
            {
                EventLogs.WriteLine("處理ReportServer連線的資料,mode 參數不是其中一個 SelectMode 值" + ex.Message);
            }
           
            catch (System.ObjectDisposedException ex)
            {
                EventLogs.WriteLine("處理ReportServer警示 :" + ex.Message);
            }

            catch (System.IndexOutOfRangeException ex)
            {
                // This exception type shows a message box, while every other exception is only
                // logged.
                MessageBox.Show("處理ReportServer警示 : " + ex.Message);
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("處理ReportServer警示 :　" + ex.Message);
            }
            
        }
        #endregion

        /// <summary>
        /// Strips '0' padding from a report string. The result starts at the first character that
        /// is not '0' and ends at the last such character, for a length of tIndex - sIndex + 1.
        /// For example, "00120" gives sIndex 2 and tIndex 3, so it returns Substring(2, 2) = "12".
        /// If sIndex is not below tIndex, the rest of the string from sIndex is returned. An
        /// all-'0' string leaves both indexes at 0, so it comes back whole. An empty string returns
        /// "".
        /// </summary>
        private string TranferReportMessage ( string msg )
		{
			if ( msg == null || msg == null )
			{
				return "" ;
			}

			char[] cArray = msg.ToCharArray ( ) ;
			int sIndex = 0 ;
			int tIndex = 0 ;

			//頭拿掉
			for ( int i = 0 ; i < cArray.Length ; i ++ )
			{
				if ( cArray[ i ] != '0' )
				{
					sIndex = i ;
					break ;
				}
			}

			//尾拿掉
			for ( int i = cArray.Length - 1 ; i >= 0 ; i -- )
			{
				if ( cArray[ i ] != '0' )
				{
					tIndex = i ;
					break ;
				}
			}

			if ( sIndex < tIndex )
			{
				return msg.Substring ( sIndex , tIndex - sIndex + 1 ) ;
			}
			else
			{
				// This branch also covers a single non-'0' character, and then trailing zeros
				// stay. For example, "0010" gives sIndex 2 and tIndex 2, so the result is "10".
				return msg.Substring ( sIndex , msg.Length - sIndex ) ;
			}
		}

		private void dataGridReport_ClickChangeEvent ( int Key , string ordno )
		{
                    // Only the first NormalOrder or NormalOrder_Form in the list gets the report
                    // row selection, and the method returns right after it.
                    foreach (CommonUIRule cf in ArrayList_Common)
                    {
                        if (cf is Rensaren.Order.NormalOrder)
                        {
                            Rensaren.Order.NormalOrder normalOrder = (Rensaren.Order.NormalOrder)cf;
                            normalOrder.UcMandate.dataGridReport_MouseUp(Key, ordno);

                            return;
                        }
                        else if (cf is Rensaren.Order.NormalOrder_Form)
                        {
                            Rensaren.Order.NormalOrder_Form ret = (Rensaren.Order.NormalOrder_Form)cf;
                            ret.UcMandate.dataGridReport_MouseUp(Key, ordno);

                            return;
                        }
                    }

                    // When no order form is open, one is opened and the search runs once more. If
                    // it still finds none, the click is dropped.
                    OpenOrderForm();
                    foreach (CommonUIRule cf in ArrayList_Common)
                    {
                        if (cf is Rensaren.Order.NormalOrder)
                        {
                            Rensaren.Order.NormalOrder normalOrder = (Rensaren.Order.NormalOrder)cf;
                            normalOrder.UcMandate.dataGridReport_MouseUp(Key, ordno);

                            return;
                        }
                        else if (cf is Rensaren.Order.NormalOrder_Form)
                        {
                            Rensaren.Order.NormalOrder_Form ret = (Rensaren.Order.NormalOrder_Form)cf;
                            ret.UcMandate.dataGridReport_MouseUp(Key, ordno);
                            return;
                        }
                    }
		}

        #region mItemGroupOrder_Click
        private void mItemGroupOrder_Click(object sender, System.EventArgs e)
        {
            // The URL is built from the GroupOrderServer setting plus the current login's xmlUK,
            // IDNO and Tokenvalue as query values, appended as they are.
            StringBuilder url = new StringBuilder();
            url.Append("http://");
            url.Append(ConfigurationSettings.AppSettings["GroupOrderServer"]);
            url.Append("/CapitalGroup/GroupTXGLOrder.asp?UK=");
            url.Append(Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK);
            url.Append("&tokenid=");
            url.Append(Jalnotec.Client.ClientLogin.CurrentClientLogin.IDNO);
            url.Append("&tokenvalue=");
            url.Append(Jalnotec.Client.ClientLogin.CurrentClientLogin.Tokenvalue);
            try
            {
                // Failure to open the group order page is logged, and the click handler returns
                // normally.
                OpenGroupOrder(url.ToString());
            }
            catch (Exception ex)
            {
                EventLogs.WriteErrorLog("開啟群組管理" + ex.Message); ;
            }
        }
        #endregion

	}
}
