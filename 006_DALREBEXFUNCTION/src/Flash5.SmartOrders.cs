/*
 * Handles the touch-price (MIT) and OCO order flow for the Flash5 control and the cancel actions
 * of its nested grid panel. Right-clicking the MIT or OCO checkbox lists the pending buy or sell
 * entries, and those two checkboxes are kept mutually exclusive. A BackgroundWorker polls
 * Smart_Order_Que and raises progress events, and each progress event drains the queue on the UI
 * side under the queue's SyncRoot lock. Each dequeued pipe-separated record goes to Smart_Order,
 * which hands it to zoomCell's buy or sell click handler while Smart_Order_flag is true. ZoomCell
 * builds pipe-separated cancel keys from the selected account item and the quote key, sends them
 * through its cancel delegate, then blanks the matching grid columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Threading;

using C1.Win.C1FlexGrid;

using Jalnotec.Common;
using DALREBEX.GALDELOR;
using DALREBEX.GALDELOR.GlobalVInfo;
using Jalnotec.Order;
using Jalnotec.Client;
using Jalnotec.UI;
using Jalnotec.Messages;
using Jalnotec.Stocks;
namespace DALREBEX.FUNCTION
{
    public partial class Flash5 : UserControl
    {
        /// <summary>
        /// Static, so one value is shared by every Flash5 instance; it starts at zero.
        /// </summary>
        public static double FITXtoFIMTX_dealprice = 0;/* FITX 正轉 FIMTX 成交價 */
        /// <summary>
        /// Orders doubles from largest to smallest: Compare(5, 3) returns -1, so 5 sorts before 3,
        /// and equal values return 0.
        /// </summary>
        public class DoubleDecreaseComparer : IComparer<Double>
        {
            public int Compare(double x, double y)
            {
                if (x < y)
                {
                    return 1;
                }
                else if (x == y)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Static connection settings shared by all instances; they stay at an empty string and
        /// port 0 until something assigns them.
        /// </summary>
        public static string StockServer_IP = "";         /* Stock  國內股票  IP  */
        public static int    StockServer_PORT = 0;        /* Stock  國內股票  Port*/
        public static string WorldFutureServer_IP = "";   /* Stock  國際期貨  IP  */
        public static int    WorldFutureServer_PORT = 0;  /* Stock  國際期貨  Port*/
        public static string WorldOptionServer_IP = "";   /* Stock  國際選擇權 IP  */
        public static int    WorldOptionServer_PORT = 0;  /* Stock  國際選擇權 Port*/
        public static string TaiwanFutureServer_IP = "";  /* Stock  台灣期貨  IP  */
        public static int    TaiwanFutureServer_PORT = 0; /* Stock  台灣期貨  Port*/
        /// <summary>
        /// Static and shared by every instance; it stays null until assigned.
        /// </summary>
        public static FITX_STW_OI FITX_STW_OI_FORM = null;

        /// <summary>
        /// Only a right click does anything; the click position picks which list appears, and the
        /// dialog shows the keys and values of MIT_B_SortDic or MIT_S_SortDic in their enumeration
        /// order.
        /// </summary>
        private void checkBox_UseMIT_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) /* 滑鼠右按鍵 */
            {
                String str = "";
                int order_idx = 0;
                // Integer division splits the checkbox into halves: at width 81 the limit is 40,
                // so clicks at X 0 through 40 show buys and the rest show sells.
                if (e.X <= ((CheckBox)sender).Width / 2)
                {   /* 顯示買單 */
                    // Each line reads like "001 -- 17250: text"; the custom format pads the
                    // 1-based counter to three digits, and " -- " is copied literally.
                    foreach (KeyValuePair<double, string> kvp in MIT_B_SortDic)
                    {
                        order_idx++;
                        // The first entry gets no leading line break, so lines are joined by CRLF
                        // only between entries.
                        if (str == "")
                        {
                            str = String.Format("{0:000 -- }", order_idx) + kvp.Key.ToString() + ": " + kvp.Value;
                        }
                        else
                        {
                            str = str + "\r\n" + String.Format("{0:000 -- }", order_idx) + kvp.Key.ToString() + ": " + kvp.Value;
                        }
                    }
                    // The count header is always added, so an empty list still shows "Buy List:
                    // (0)" followed by a blank line.
                    str = "Buy List: (" + MIT_B_SortDic.Count.ToString() + ")\r\n\r\n" + str;
                }
                else
                {   /* 顯示賣單 */
                    foreach (KeyValuePair<double, string> kvp in MIT_S_SortDic)
                    {
                        order_idx++;
                        if (str == "")
                        {
                            str = String.Format("{0:000 -- }", order_idx) + kvp.Key.ToString() + ": " + kvp.Value;
                        }
                        else
                        {
                            str = str + "\r\n" + String.Format("{0:000 -- }", order_idx) + kvp.Key.ToString() + ": " + kvp.Value;
                        }
                    }
                    str = "Sell List: (" + MIT_S_SortDic.Count.ToString() + ")\r\n\r\n" + str;
                }
                // The message box is modal and blocks the UI thread until it is closed.
                MessageBox.Show(str, "觸價單");
            }
        }

        /* ---------------------------------------------------------------------------------- */
        /* Smart Order : bgwWorker_Smart */
        /* ---------------------------------------------------------------------------------- */
        private void bgwWorker_Smart_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread and never touches the queue contents. It only checks
            // Count about once a millisecond and asks the UI side to drain the queue.
            BackgroundWorker worker = (BackgroundWorker)sender;

            // Check for a pending cancellation request and 
            // call ReportProgress.
            while (!worker.CancellationPending)
            {
                if (Smart_Order_Que.Count != 0)
                {
                    // ReportProgress needs WorkerReportsProgress to be enabled. The progress event
                    // is posted asynchronously, so several may pile up while the queue stays
                    // non-empty, and the handler copes with finding the queue already empty.
                    bgwWorker_Smart.ReportProgress(0);
                }
                // The 1 ms sleep keeps the polling loop from spinning a core at full speed.
                Thread.Sleep(1);
            }

            // Report that this thread was canceled. 
            if (worker.CancellationPending)
            {
                // The loop ends only when cancellation is pending, so a normal exit from the loop
                // always reports a cancelled run.
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Takes at most as many orders as were queued when the handler started, and stops early if
        /// the queue empties. With 3 queued on entry, exactly 3 are processed even if more arrive,
        /// and later ones wait for the next progress event.
        /// </summary>
        private void bgwWorker_Smart_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lock (Smart_Order_Que.SyncRoot)
            {
                /* 從 Queue 中取出 送單 進行處理 */
                if (Smart_Order_Que.Count != 0)
                {
                    int que_count_old = Smart_Order_Que.Count, que_count_new = 0;
                    for (que_count_new = 0; (que_count_new < que_count_old) && (Smart_Order_Que.Count > 0); que_count_new++)
                    {
                        try
                        {
                            // Dequeue_Order_Smart catches its own exceptions. This outer catch
                            // resets Smart_Order_flag, and the loop then moves on to the next
                            // order.
                            Dequeue_Order_Smart();
                        }
                        catch (Exception sell_ex)
                        {
                            EventLogs.WriteLine("[Flash5] bgwWorker_Smart_ProgressChanged ; Exception=" + sell_ex.Message);
                            Smart_Order_flag = false;
                            EventLogs.WriteLine("[Flash5] bgwWorker_Smart_ProgressChanged ; Exception: Smart_Order_flag = false;");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Restarts the worker only when it finished with neither an error nor a cancel. After an
        /// error or a cancel it stays stopped and the event is only logged.
        /// </summary>
        private void bgwWorker_Smart_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The background process is complete. We need to inspect
            // our response to see if an error occurred, a cancel was
            // requested or if we completed successfully.  
            try

            {
                if (e.Error != null)
                {
                    EventLogs.WriteLine("[Flash5] e.Error != null bgwWorker_Smart_RunWorkerCompleted ; e.Error=" + e.Error.ToString());
                }
                else if (e.Cancelled)
                {
                    EventLogs.WriteLine("[Flash5] bgwWorker_Smart Stop. (e.Cancelled) bgwWorker_Smart_RunWorkerCompleted ;  bgwWorker_Smart 結束。");
                }
                else
                {
                    // Starting the same worker again resumes polling. Any exception from this call
                    // is caught and logged below.
                    bgwWorker_Smart.RunWorkerAsync();
                    EventLogs.WriteLine("[Flash5] bgwWorker_Smart.RunWorkerAsync() bgwWorker_Smart_RunWorkerCompleted ;  bgwWorker_Smart 再次 RunWorkerAsync() !");
                }
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("[Flash5] Exception bgwWorker_Smart_RunWorkerCompleted ; Exception=" + ex.Message);
            }
        }
        /// <summary>
        /// Removes one entry and processes it. The count check makes a call on an empty queue a
        /// no-op, and a non-string entry fails the cast and lands in the catch.
        /// </summary>
        private void Dequeue_Order_Smart()  /* 觸價委託單 ( 1 ). 進佇列 Enqueue  ( 2 ). 出佇列 Dequeue */
        {
            try
            {
                if (Smart_Order_Que.Count == 0) return;
                String OrderStr = (String)Smart_Order_Que.Dequeue();
                Smart_Order(OrderStr);
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("[Flash5] Exception Dequeue_Order_Smart ; Exception=" + ex.Message);
                Smart_Order_flag = false;
                EventLogs.WriteLine("[Flash5] Exception Dequeue_Order_Smart ; Exception: Smart_Order_flag = false;");
            }
        }
        /// <summary>
        /// Smart_Order_flag is true only while a record is being dispatched, and both the success
        /// path and the failure path set it back to false.
        /// </summary>
        public void Smart_Order(String rData) /* 出佇列, 進行處理動作 */
        {
            Smart_Order_flag = true;
            EventLogs.WriteLine("[Flash5] Smart_Order: 處理送單 Smart_Order_flag = true;");

            // ParentForm and the split are outside the try block. A null ParentForm or a null
            // rData throws out of this method to the caller's handler, which also clears the flag.
            EventLogs.WriteLine("[Flash5] Smart_Order_Que, Data = {" + rData
                    + "} [" + this.ParentForm.Text + ":" + this.ParentForm.Handle.ToString() + "]");
            // Field 0 is the order kind, field 1 the side, and fields 4 and 5 are passed on. For
            // "MIT|S|a|b|c|d" the call is OnSellClick(-1, 12, "c", whole string, "d").
            String[] senddata = rData.Split('|');
            try
            {
                // The OCO and MIT branches make identical calls; only the log text tells them
                // apart. A kind or side other than these values dispatches nothing but still logs
                // completion.
                if (senddata[0] == "OCO")
                {   /* 觸價單 : OCO */
                    if (senddata[1] == "B")  /* 觸價單 Buy  : OCO */
                    {
                        // Row -1 and column 8 for buys, or 12 for sells, are fixed arguments. The
                        // full raw record is also passed so the handler can reread every field.
                        zoomCell.OnBuyClick(-1, 8, senddata[4], rData, senddata[5]);
                    }
                    else if (senddata[1] == "S")  /* 觸價單 Sell : OCO */
                    {
                        zoomCell.OnSellClick(-1, 12, senddata[4], rData, senddata[5]);
                    }
                }
                else if (senddata[0] == "MIT")
                {   /* 觸價單 : MIT */
                    if (senddata[1] == "B")  /* 觸價單 Buy  : MIT */
                    {
                        zoomCell.OnBuyClick(-1, 8, senddata[4], rData, senddata[5]);
                    }
                    else if (senddata[1] == "S")  /* 觸價單 Sell : MIT */
                    {
                        zoomCell.OnSellClick(-1, 12, senddata[4], rData, senddata[5]);
                    }
                }
            }
            catch (Exception smertex)
            {
                // A record with fewer than six fields throws IndexOutOfRangeException and ends up
                // here, so the flag is cleared and the method returns early.
                EventLogs.WriteLine("[Flash5] Exception Smart_Order => " + rData + " ; Exception=" + smertex.Message
                    + " [" + this.ParentForm.Text + ":" + this.ParentForm.Handle.ToString() + "]");
                Smart_Order_flag = false;
                EventLogs.WriteLine("[Flash5] Exception Smart_Order: Smart_Order_flag = false;");
                return;
            }
            Smart_Order_flag = false;
            EventLogs.WriteLine("[Flash5] Smart_Order: 處理送單完畢 Smart_Order_flag = false;");
        }
        /* ---------------------------------------------------------------------------------- */
        private void checkBox_UseOCO_MouseDown(object sender, MouseEventArgs e)
        {
            // Same behavior as the MIT version, but it reads OCO_B_SortDic and OCO_S_SortDic and
            // uses a different dialog title.
            if (e.Button == MouseButtons.Right) /* 滑鼠右按鍵 */
            {
                String str = "";
                int order_idx = 0;
                // The left half of the checkbox, up to Width/2 by integer division, shows buys,
                // and the right half shows sells.
                if (e.X <= ((CheckBox)sender).Width / 2)
                {   /* 顯示買單 */
                    foreach (KeyValuePair<double, string> kvp in OCO_B_SortDic)
                    {
                        order_idx++;
                        if (str == "")
                        {
                            str = String.Format("{0:000 -- }", order_idx) + kvp.Key.ToString() + ": " + kvp.Value;
                        }
                        else
                        {
                            str = str + "\r\n" + String.Format("{0:000 -- }", order_idx) + kvp.Key.ToString() + ": " + kvp.Value;
                        }
                    }
                    str = "Buy List: (" + OCO_B_SortDic.Count.ToString() + ")\r\n\r\n" + str;
                }
                else
                {   /* 顯示賣單 */
                    foreach (KeyValuePair<double, string> kvp in OCO_S_SortDic)
                    {
                        order_idx++;
                        if (str == "")
                        {
                            str = String.Format("{0:000 -- }", order_idx) + kvp.Key.ToString() + ": " + kvp.Value;
                        }
                        else
                        {
                            str = str + "\r\n" + String.Format("{0:000 -- }", order_idx) + kvp.Key.ToString() + ": " + kvp.Value;
                        }
                    }
                    str = "Sell List: (" + OCO_S_SortDic.Count.ToString() + ")\r\n\r\n" + str;
                }
                MessageBox.Show(str, "ＯＣＯ");
            }
        }

        /// <summary>
        /// Checking MIT clears OCO. That assignment raises OCO's CheckedChanged, which sees OCO
        /// unchecked and changes nothing more, so there is no loop. Focus then goes back to the
        /// grid.
        /// </summary>
        private void checkBox_UseMIT_CheckedChanged(object sender, EventArgs e)
        {
            // A call with a null sender skips both the exclusivity check and the focus change.
            if (sender != null)
            {
                if ((this.checkBox_UseMIT.Checked == true) && (this.checkBox_UseOCO.Checked == true))
                {
                    this.checkBox_UseOCO.Checked = false;
                }
                _flex.Focus();
            }
        }

        /// <summary>
        /// Mirror of the MIT handler: checking OCO clears MIT, then focus returns to the grid.
        /// </summary>
        private void checkBox_UseOCO_CheckedChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                if ((this.checkBox_UseOCO.Checked == true) && (this.checkBox_UseMIT.Checked == true))
                {
                    this.checkBox_UseMIT.Checked = false;
                }
                _flex.Focus();
            }
        }

        /// <summary>
        /// Each of these selection handlers saves the parameters, except when SaveParam_Flaq is
        /// true, in which case the change is not saved.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SaveParam_Flaq == true) return;
            SaveParam();
        }

        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SaveParam_Flaq == true) return;
            SaveParam();
        }

        private void comboBox5_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SaveParam_Flaq == true) return;
            SaveParam();
        }

        private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SaveParam_Flaq == true) return;
            SaveParam();
        }

        /// <summary>
        /// Adjusts the list just before it opens. For one specific company code, or when the order
        /// channel is Channel2, a third item is removed; otherwise "自動" is appended if only two
        /// items exist.
        /// </summary>
        private void comboBox4_DropDown(object sender, EventArgs e)
        {
            if ((ClientLogin.CurrentClientLogin.xmlCOMPANY == "F021009")
                || (MainApplication.TaiFexOrderChannel == MainApplication.enumTaiFexOrderChannel.Channel2))
            {
                // Only counts of exactly 3 or exactly 2 are handled, and a list of any other
                // length is left untouched.
                if (this.comboBox4.Items.Count == 3)
                {
                    this.comboBox4.Items.RemoveAt(2);
                }
            }
            else if (this.comboBox4.Items.Count == 2)
            {
                this.comboBox4.Items.Add("自動");
            }
        }

        /// <summary>
        /// Same rule as comboBox4_DropDown, applied to comboBox5.
        /// </summary>
        private void comboBox5_DropDown(object sender, EventArgs e)
        {
            if ((ClientLogin.CurrentClientLogin.xmlCOMPANY == "F021009")
                || (MainApplication.TaiFexOrderChannel == MainApplication.enumTaiFexOrderChannel.Channel2))
            {
                if (this.comboBox5.Items.Count == 3)
                {
                    this.comboBox5.Items.RemoveAt(2);
                }
            }
            else if (this.comboBox5.Items.Count == 2)
            {
                this.comboBox5.Items.Add("自動");
            }
        }
        /* ---------------------------------------------------------------------------------- */
        #region  ZoomCell Class : Interactive Grid Buy/Sell/select(Price) Region 互動區交易面板
        public partial class ZoomCell : PictureBox
        {
            //=================================================================================
            private object apLock = new Object();   /* 下單區, 執行緒 lock */
            /// <summary>
            /// The grid this panel sits on and listens to; the constructor sets it as the panel's
            /// parent.
            /// </summary>
            C1.Win.C1FlexGrid.C1FlexGrid _owner;
            float _zoom;
            ComboBox scomboBox3;
            TextBox sOrdCnt;
            private ComboBox mcomboBox5;
            private ComboBox mcomboBox6;
            private ComboBox mcomboBox4;
            private ComboBox mcomboBox2;
            private CheckBox mcheckBox1;
            private CheckBox checkBox;
            private DialogResult dialogResult;
            FlashOrderHandler FlashOrderEvent;
            private QuotationBoard quotationBoard;
            private ComboBox mcomboBox9;
            private clsFunctions sFunctions = new clsFunctions();
            public String click_price = "";
            private Hashtable oDetalhHT;
            CancelListHandler oCancelListOrderEvent;
            private Hashtable shtOrder;
            private C1.Win.C1FlexGrid.C1FlexGrid _sflex;
            private DataTable priceTable;
            /// <summary>
            /// Deal counts are doubles copied by value at construction, so later changes in the
            /// caller are not seen here.
            /// </summary>
            private double sBTdealcnt = 0;
            private double sSTdealcnt = 0;
            private Jalnotec.Order.FenrenoSwitch ssystexSwitch;
            private Boolean sCanlBef_flag = false;
            private CheckBox scheckBox21;
            private CheckBox scheckBox2;
            private TextBox stextBox4;
            private Boolean sOrderHold_flag = false;
            private CheckBox scheckBox22;
            /// <summary>
            /// Each ZoomCell creates its own condition objects, so they are not shared between
            /// panels.
            /// </summary>
            private DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.Condition_Spec001_Reverse scondition = new DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.Condition_Spec001_Reverse();
            private DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.Condition_Spec003_ToUCMandate sorder_hold = new DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.Condition_Spec003_ToUCMandate();

            /* ---------------------------------------------------------------------------------- */
            public ZoomCell(
                C1.Win.C1FlexGrid.C1FlexGrid owner,
                ComboBox out_comboBox,
                TextBox OrdCnt,
                ComboBox comboBox5,
                ComboBox comboBox6,
                CheckBox checkBox1,
                CheckBox chk,
                FlashOrderHandler OrderEvent,
                QuotationBoard sqb,
                ComboBox comboBox9,
                ComboBox comboBox4,
                ComboBox comboBox2,
                Hashtable ht,
                CancelListHandler cancel,
                Hashtable htOrder,
                C1.Win.C1FlexGrid.C1FlexGrid _hflex,
                DataTable hPrcDT,
                double hBTdealcnt,
                double hSTdealcnt,
                FenrenoSwitch hsystexSwitch,
                bool hGridClick_flag,
                CheckBox hcheckBox21,
                CheckBox hcheckBox2,
                TextBox htextBox4,
                CheckBox hcheckBox22
            )
            {
                // The panel starts hidden and stretches its image; _zoom is fixed at 1.25.
                this.BorderStyle = BorderStyle.FixedSingle;
                this.SizeMode = PictureBoxSizeMode.StretchImage;
                this.Visible = false;
                this.Parent = owner;
                _zoom = 1.25f;
                _owner = owner;
                
                // Event handlers are attached on every construction, so building two ZoomCells on
                // the same grid attaches each handler twice.
                _owner.EnterCell += new EventHandler(Flex_EnterCell);
                _owner.LostFocus += new EventHandler(Flex_LostFocus);
                _owner.KeyPress += new KeyPressEventHandler(Flex_KeyPress);
                
                // Controls, hashtables, the DataTable and the delegates are stored as references,
                // so this panel reads and changes the caller's own objects.
                this.scomboBox3 = out_comboBox;
                this.sOrdCnt = OrdCnt;
                this.mcomboBox5 = comboBox5;
                this.mcomboBox6 = comboBox6;
                this.mcomboBox4 = comboBox4;
                this.mcomboBox2 = comboBox2;
                this.mcheckBox1 = checkBox1;
                this.checkBox = chk;
                this.FlashOrderEvent = OrderEvent;
                this.quotationBoard = sqb;
                this.mcomboBox9 = comboBox9;
                this.oDetalhHT = ht;
                this.oCancelListOrderEvent = cancel;
                this.shtOrder = htOrder;
                this._sflex = _hflex;
                this.priceTable = hPrcDT;
                this.sBTdealcnt = hBTdealcnt;
                this.sSTdealcnt = hSTdealcnt;
                this.ssystexSwitch = hsystexSwitch;
                this.scheckBox21 = hcheckBox21;
                this.scheckBox22 = hcheckBox22;
                this.scheckBox2 = hcheckBox2;
                this.stextBox4 = htextBox4;
            }

            /// <summary>
            /// Builds a cancel-all-sells key. The selected item's ID holds comma-separated fields:
            /// user, exchange, combo, session, order number and effective month, in that order. A
            /// SelectedIndex of -1 or fewer than six fields throws, and because there is no try
            /// block here the exception reaches the caller.
            /// </summary>
            private void SellCancel()
            {
                String outorder = ((ListItem)this.scomboBox3.Items[this.scomboBox3.SelectedIndex]).ID.ToString();
                String[] strarry = outorder.Split(',');
                String fUserID = strarry[0].ToString();
                String fExchgID = strarry[1].ToString();
                String fSessionID = strarry[3].ToString();
                String fOrdNo = strarry[4].ToString();
                String fComboNo = strarry[2].ToString();
                String fEffectiveYM = strarry[5].ToString();
                // When the quote's exchange is not "TIM", the exchange field is replaced by
                // getCommodityID; for "TIM" the quote's commodity ID bytes are used. Either way
                // the value parsed from the item is overwritten.
                String TSFexchgID = System.Text.Encoding.ASCII.GetString(quotationBoard.fKey.ExchangeID).Trim();

                if (TSFexchgID != "TIM")
                {
                    fExchgID = this.ssystexSwitch.getCommodityID(quotationBoard).Trim();  /* 轉換交易所 台期(台指)轉成原點(FITX) / 國外期選 */
                }
                else
                {
                    fExchgID = System.Text.Encoding.ASCII.GetString(quotationBoard.fKey.CommodityID).Trim();
                }
                // With fields "U,E,C,S1,N1,Y" the key is "U|<commodity>|20S1N1|C|Y|0|S". The price
                // slot is 0, which OrdTotSellCancel treats as a cancel for the whole side.
                OrdTotSellCancel(fUserID + "|" + fExchgID + "|" + "20" + fSessionID + fOrdNo + "|" + fComboNo + "|" + fEffectiveYM + "|0|" + "S");
            }

            /// <summary>
            /// Mirror of SellCancel that ends the key with "B" and calls OrdTotBuyCancel.
            /// </summary>
            private void BuyCancel()
            {
                String outorder = ((ListItem)this.scomboBox3.Items[this.scomboBox3.SelectedIndex]).ID.ToString();
                String[] strarry = outorder.Split(',');
                String fUserID = strarry[0].ToString();
                String fExchgID = strarry[1].ToString();
                String fSessionID = strarry[3].ToString();
                String fOrdNo = strarry[4].ToString();
                String fComboNo = strarry[2].ToString();
                String fEffectiveYM = strarry[5].ToString();
                String TSFexchgID = System.Text.Encoding.ASCII.GetString(quotationBoard.fKey.ExchangeID).Trim();

                if (TSFexchgID != "TIM")
                {
                    fExchgID = this.ssystexSwitch.getCommodityID(quotationBoard).Trim();  /* 轉換交易所 台期(台指)轉成原點(FITX) / 國外期選 */
                }
                else
                {
                    fExchgID = System.Text.Encoding.ASCII.GetString(quotationBoard.fKey.CommodityID).Trim();
                }
                OrdTotBuyCancel(fUserID + "|" + fExchgID + "|" + "20" + fSessionID + fOrdNo + "|" + fComboNo + "|" + fEffectiveYM + "|0|" + "B");
            }

            /// <summary>
            /// Stops the sound first if its flag says it is playing, clears the flag, then starts
            /// it again, so a fast second click restarts the sound instead of layering it. Any
            /// failure is only logged.
            /// </summary>
            public void ClickSound(PlayAlarmMusic hAlarmMusic2)
            {
                try
                {
                    if (hAlarmMusic2.flag == true)
                    {
                        hAlarmMusic2.StopPlay();
                    }
                    hAlarmMusic2.flag = false;
                    hAlarmMusic2.StartPlay();
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("[Flash5]音效功能 Exception : " + ex.Message);
                }
            }

            /* ---------------------------------------------------------------------------------- */
            String chk_dayover()
            {
                // "Y" when mcheckBox1 is checked, "N" otherwise.
                if (this.mcheckBox1.Checked == true)
                    return "Y";
                else
                    return "N";
            }

            /// <summary>
            /// The mapping is inverted here: "Y" when scheckBox21 is unchecked.
            /// </summary>
            String chk_CanlBef()
            {
                if (this.scheckBox21.Checked == false)
                    return "Y";
                else
                    return "N";
            }

            /// <summary>
            /// An empty key does nothing. With the confirmation checkbox ticked, answering No
            /// returns before the grid is cleared. If no cancel delegate is set, nothing is sent,
            /// but column 13 is still cleared.
            /// </summary>
            public void OrdTotSellCancel(string ordkey)
            {
                try
                {
                    if (ordkey == "") return;
                    if (this.oCancelListOrderEvent != null)
                    {
                        if (checkBox.Checked == true)
                        {
                            DialogResult diares = MessageBox.Show("確定是否 [刪除] 所有委託賣單!!!", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            if (diares == DialogResult.Yes)
                            {
                                EventLogs.WriteLine("[Flash5]Delete Enter." + ordkey);
                                this.oCancelListOrderEvent.Invoke(ordkey, mcomboBox9.Text.ToString());
                                EventLogs.WriteLine("[Flash5]Delete Leave." + ordkey);
                            }
                            else return;
                        }
                        else
                        {
                            EventLogs.WriteLine("[Flash5]Delete Enter." + ordkey);
                            this.oCancelListOrderEvent.Invoke(ordkey, mcomboBox9.Text.ToString());
                            EventLogs.WriteLine("[Flash5]Delete Leave." + ordkey);
                        }
                    }
                    // Clears column 13 from the first scrollable row through Rows.Count + 1
                    // inclusive. With 20 price rows and 2 fixed rows that is rows 2 to 21, and
                    // then the total cell at row 1 is set to 0.
                    if (this.priceTable.Rows.Count > 0)
                    {
                        this.GridColClear(this._sflex.Rows.Fixed, 13, this.priceTable.Rows.Count + 1, 13);
                        this._sflex[1, 13] = 0;
                    }
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("[Flash5]賣全刪 Exception : " + ex.Message);
                }
            }

            /// <summary>
            /// With equal column numbers it blanks one column. Otherwise it blanks exactly the two
            /// named columns, not the range between them: (7, 13) clears columns 7 and 13 only. The
            /// row range includes both ends.
            /// </summary>
            private void GridColClear(Int32 FixedRows, Int32 FixedCols, Int32 Rows, Int32 Cols)
            {
                if (FixedCols == Cols)
                {
                    for (int hi = FixedRows; hi <= Rows; hi++)
                    {
                        this._sflex[hi, Cols] = "";
                    }
                }
                else
                {
                    for (int hi = FixedRows; hi <= Rows; hi++)
                    {
                        this._sflex[hi, FixedCols] = "";
                        this._sflex[hi, Cols] = "";
                    }
                }
            }

            /// <summary>
            /// Only clicks in column 13 count, and the row's column-10 text must be non-empty and
            /// not one of the three label texts. The exchange always comes from getCommodityID
            /// here, with no "TIM" check.
            /// </summary>
            public void OrdSellCancel(int row, int col)
            {
                if (col != 13) return;

                String ordkey = "";
                if ((!_owner.GetDataDisplay(row, 10).ToString().Trim().Equals(""))
                    && (!_owner.GetDataDisplay(row, 10).ToString().Trim().Equals("小計"))
                    && (!_owner.GetDataDisplay(row, 10).ToString().Trim().Equals("均價"))
                    && (!_owner.GetDataDisplay(row, 10).ToString().Trim().Equals("成交"))
                    )
                {
                    String outorder = ((ListItem)this.scomboBox3.Items[this.scomboBox3.SelectedIndex]).ID.ToString();
                    String[] strarry = outorder.Split(',');
                    String fUserID = strarry[0].ToString();
                    String fExchgID = strarry[1].ToString();
                    String fSessionID = strarry[3].ToString();
                    String fOrdNo = strarry[4].ToString();
                    String fComboNo = strarry[2].ToString();
                    String fEffectiveYM = strarry[5].ToString();
                    String TSFexchgID = System.Text.Encoding.ASCII.GetString(quotationBoard.fKey.ExchangeID).Trim();
                    fExchgID = this.ssystexSwitch.getCommodityID(quotationBoard).Trim();  /* 轉換交易所 台期(台指)轉成原點(FITX) / 國外期選 */
                    if ((row >= _owner.Rows.Fixed) && (col >= _owner.Cols.Fixed))
                    {
                        // Converts the displayed price into its order representation. If it
                        // contains an apostrophe after the first character, it is converted again
                        // by FixStringToFixString2 before it goes into the key.
                        String rep = sFunctions.Price2Rep(fExchgID, _owner.GetDataDisplay(row, 10).ToString().Trim());
                        if (rep.IndexOf('\'') > 0)
                        {
                            rep = Flash5.FixStringToFixString2(rep);
                        }
                        // The key has the same layout as in SellCancel, but the price slot holds
                        // the row's price, so only orders at that price are cancelled.
                        ordkey = fUserID + "|" + fExchgID + "|" + "20" + fSessionID + fOrdNo + "|" + fComboNo + "|" + fEffectiveYM + "|" + rep.ToString().Trim() + "|" + "S";

                        if (ordkey == "")
                            return;

                        // A ticked confirmation checkbox shows a Yes/No dialog with the price, and
                        // only Yes sends the cancel.
                        if (checkBox.Checked == true)
                        {
                            DialogResult diares = MessageBox.Show("確定是否 [刪除] 所有價位委託單: " + _owner.GetDataDisplay(row, 10).ToString().Trim(), "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            if (diares == DialogResult.Yes)
                            {
                                this.oCancelListOrderEvent.Invoke(ordkey, mcomboBox9.Text.ToString());
                                EventLogs.WriteLine("[Flash5]Delete Leave." + ordkey);
                            }
                        }
                        else
                        {
                            this.oCancelListOrderEvent.Invoke(ordkey, mcomboBox9.Text.ToString());
                            EventLogs.WriteLine("[Flash5]Delete Leave." + ordkey);
                        }
                    }
                    else if (row == 1)   /* 刪除委託賣單 刪全部 總量 */
                    {
                        ordkey = fUserID + "|" + fExchgID + "|" + "20" + fSessionID + fOrdNo + "|" + fComboNo + "|" + fEffectiveYM + "|0|" + "S";
                        this.OrdTotSellCancel(ordkey);
                    }
                }
            }

            /// <summary>
            /// Mirror of OrdTotSellCancel for buys: the same confirmation and delegate rules, but
            /// it clears column 7 and resets the total cell at row 1, column 7 to 0.
            /// </summary>
            public void OrdTotBuyCancel(string ordkey)
            {
                try
                {
                    if (ordkey == "") return;
                    if (this.oCancelListOrderEvent != null)
                    {
                        if (checkBox.Checked == true)
                        {
                            DialogResult diares = MessageBox.Show("確定是否 [刪除] 所有委託買單!!!", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            if (diares == DialogResult.Yes)
                            {
                                EventLogs.WriteLine("[Flash5]Delete Enter." + ordkey);
                                this.oCancelListOrderEvent.Invoke(ordkey, mcomboBox9.Text.ToString());
                                EventLogs.WriteLine("[Flash5]Delete Leave." + ordkey);
                            }
                            else return;
                        }
                        else
                        {
                            EventLogs.WriteLine("[Flash5]Delete Enter." + ordkey);
                            this.oCancelListOrderEvent.Invoke(ordkey, mcomboBox9.Text.ToString());
                            EventLogs.WriteLine("[Flash5]Delete Leave." + ordkey);
                        }
                    }
                    if (this.priceTable.Rows.Count > 0)
                    {
                        this.GridColClear(this._sflex.Rows.Fixed, 7, this.priceTable.Rows.Count + 1, 7);
                        this._sflex[1, 7] = 0;
                    }
                }
                catch (Exception ex)
                {
                    EventLogs.WriteLine("[Flash5]買全刪 Exception : " + ex.Message);
                }
            }
        }
        #endregion
    }
}
