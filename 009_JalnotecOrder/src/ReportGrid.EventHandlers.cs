/*
 * Handles user actions on an order report control: deleting selected or all orders, saving and
 * loading the delete-confirmation and font-size preferences as XML, pausing and resuming grid
 * redraw while queued cancel quantities are applied to a report table, drawing grid rows by buy or
 * sell, and switching the grids between large and small layouts. Each delete path builds a
 * comma-separated order-number list in POrdnoList, sets CanTrace, then starts TraceOrder or
 * TraceOrder2 on a new thread and starts OrderTimer. The preferences live in DelCHKValue and
 * FontSizeValue and are written by XMLOrderInfoSave whenever the checkbox or the font button
 * changes. XMLOrderInfoFill reads the same file back and restores the layout by calling
 * button4_Click, which picks its layout from button4's current text.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Threading;
using System.Timers;
using System.Xml;

using C1.Win.C1FlexGrid;

using SourceGrid2;

using Jalnotec.Client;

using DALREBEX.GALDELOR;

namespace Jalnotec.Order
{
	public partial class ReportGrid : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Holds "1" while DelCHK is checked and "0" otherwise; it is the value written to the DDEL
        /// element. Being static, it is shared by every instance of the control.
        /// </summary>
        public static string DelCHKValue = "1";
        /// <summary>
        /// Mirror of checkBox3's state, updated before ShowFunction runs; static, so shared across
        /// instances.
        /// </summary>
        public static bool checkBox3Checked = true;
        /// <summary>
        /// Mirror of checkBox1's state, updated before ShowFunction runs; static, so shared across
        /// instances.
        /// </summary>
        public static bool checkBox1Checked = true;

        #region 刪除單
        /// <summary>
        /// Deletes the rows selected in grid1, as opposed to CancelAll_2, which takes every
        /// deletable row from mDtReports.
        /// </summary>
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            // A confirmation dialog is shown only while DelCHK is checked; otherwise deletion
            // proceeds without asking.
            if (DelCHK.Checked == true)
            {
                if (System.Windows.Forms.MessageBox.Show("確定要執行選取委託單刪除！", "確認訊息視窗", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
            }

            string tmpordnoList = "";
            // The loop starts at 1, so row 0 of grid1 is never collected.
            for (int i = 1; i < grid1.RowsCount; i++)
            {                
                if (grid1.Rows[i].Select == true)
                {
                    // Only selected rows whose column 0 reads "刪" qualify; other selected rows are
                    // silently skipped.
                    if (grid1[i, 0].ToString() == "刪")
                    {
                        // The order-number column depends on user type: type "G" reads column 4,
                        // every other type reads column 3.
                        if (ClientLogin.CurrentClientLogin.UserType == "G")
                        {
                            tmpordnoList = tmpordnoList + "," + grid1[i, 4].Value.ToString();
                        }
                        else
                        {
                            tmpordnoList = tmpordnoList + "," + grid1[i, 3].Value.ToString();
                        }
                    }
                }
            }
            if (tmpordnoList != "")
            {
                // Drops the leading comma from the list. Example: rows with order numbers A and B
                // build ",A,B", which becomes "A,B".
                tmpordnoList = tmpordnoList.Substring(1);
                // POrdnoList and CanTrace are assigned before the thread starts. CanTrace is fixed
                // at "0" here, whereas CancelAll and CancelAll_2 take it as a parameter.
                POrdnoList = tmpordnoList;
                CanTrace = "0";
                thdTemp = new Thread(new ThreadStart(TraceOrder));
                thdTemp.Start();
                OrderTimer.Start();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("沒有可供刪除的委託單，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
            }


        }
        #endregion

        /// <summary>
        /// Both the button and CancelAllevent run the same cancel-all path with CanTrace "0".
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {
            CancelAll_2("0");
        }

        public void CancelAllevent()
        {
            CancelAll_2("0");
        }

        /// <summary>
        /// Cancels every deletable order, choosing between the API delegate and the trace thread
        /// based on the configured order channel.
        /// </summary>
        public void CancelAll_2(string CanTraceFlag)
        {
            if (DelCHK.Checked == true)
            {
                if (System.Windows.Forms.MessageBox.Show("確定要執行全部委託單刪除！", "確認訊息視窗", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
            }

            // On the API channel, cancel-all is left to the delegate SendCancelOrderALL_API_Event, invoked asynchronously
            // with no callback. If SendCancelOrderALL_API_Event is null, nothing happens and no message is shown.
            if (DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TaiFexOrderChannel == DALREBEX.GALDELOR.GlobalVInfo.MainApplication.enumTaiFexOrderChannel.API)
            {

                if (SendCancelOrderALL_API_Event != null)
                {
                    SendCancelOrderALL_API_Event.BeginInvoke(null, null);
                }
            }
            else
            {
                string tmpordnoList = "";
                // Takes every row of mDtReports whose del column is "刪", whatever is selected on
                // screen. It always uses the ordno column, with no user-type switch.
                DataRow[] isdlDr = mDtReports.Select("del = '刪'");
                foreach (DataRow dr in isdlDr)
                {
                    tmpordnoList = tmpordnoList + "," + dr["ordno"].ToString();
                }
                if (tmpordnoList != "")
                {
                    tmpordnoList = tmpordnoList.Substring(1);
                    POrdnoList = tmpordnoList;
                    CanTrace = CanTraceFlag;
                    // This path runs TraceOrder2 at highest thread priority; CancelAll runs
                    // TraceOrder at default priority.
                    thdTemp = new Thread(new ThreadStart(TraceOrder2));
                    thdTemp.Priority = ThreadPriority.Highest;
                    thdTemp.Start();
                    OrderTimer.Start();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("沒有可供刪除的委託單，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                }

            }


        }

        /// <summary>
        /// Same as the non-API branch of CancelAll_2, except that it never checks the order channel
        /// and it starts TraceOrder instead of TraceOrder2.
        /// </summary>
        public void CancelAll(string CanTraceFlag)
        {
            if (DelCHK.Checked == true)
            {
                if (System.Windows.Forms.MessageBox.Show("確定要執行全部委託單刪除！", "確認訊息視窗", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
            }

            string tmpordnoList = "";
            DataRow[] isdlDr = mDtReports.Select("del = '刪'");
            foreach (DataRow dr in isdlDr)
            {
                tmpordnoList = tmpordnoList + "," + dr["ordno"].ToString();
            }

            if (tmpordnoList != "")
            {
                tmpordnoList = tmpordnoList.Substring(1);
                POrdnoList = tmpordnoList;
                CanTrace = CanTraceFlag;
                thdTemp = new Thread(new ThreadStart(TraceOrder));
                thdTemp.Start();
                OrderTimer.Start();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("沒有可供刪除的委託單，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
            }

        }

        /// <summary>
        /// Saves the preference file on every toggle, so the DDEL value on disk follows the
        /// checkbox immediately.
        /// </summary>
        private void DelCHK_CheckedChanged(object sender, System.EventArgs e)
        {
            if (DelCHK.Checked == true)
            {
                DelCHKValue = "1";
            }
            else
            {
                DelCHKValue = "0";
            }
            XMLOrderInfoSave();
        }

        /// <summary>
        /// Loads preferences from data\DefaultDelInfo.xml, resolved against the process's current
        /// directory. Only FileNotFoundException is caught, so any other failure, such as malformed
        /// XML or a missing DDEL node, propagates to the caller.
        /// </summary>
        private void XMLOrderInfoFill()
        {
            string strFileName = "";
            strFileName = @".\data\" + "DefaultDelInfo.xml";

            try
            {
                // The file is opened with FileShare.ReadWrite, so other handles may have it open
                // for reading or writing at the same time.
                FileStream fS = new FileStream(strFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                XmlTextReader xR = new XmlTextReader(fS);
                // With no resolver, external entities and DTDs referenced by the file are not
                // fetched.
                xR.XmlResolver = null;

                DataSet ds = new DataSet();
                ds.Clear();
                ds.ReadXml(xR);
                xR.Close();
                fS.Close();

                // The XML is read through a DataSet and then reloaded into countXMLDOC from
                // GetXml, so the document holds the DataSet's rendering of the file rather than
                // the raw text.
                countXMLDOC.RemoveAll();
                countXMLDOC.LoadXml(ds.GetXml());
                XmlNode rootNode = countXMLDOC.DocumentElement;
                XmlNodeList nodeList = rootNode.SelectNodes("DefaultDelInfo");

                if (nodeList.Count > 0)
                {
                    // Any DDEL value other than "0" checks the box, so an unexpected value is
                    // treated as confirmation on.
                    DelCHKValue = nodeList.Item(0).SelectSingleNode("DDEL").InnerText;

                    if (DelCHKValue == "0")
                    {
                        DelCHK.Checked = false;
                    }
                    else
                    {
                        DelCHK.Checked = true;
                    }

                    try
                    {
                        // button4_Click chooses its layout from button4's text, so the text is
                        // first set to the label of the wanted layout. Example: "B" sets the text
                        // to "大字型", the click applies 14pt fonts and 28-pixel rows, and the label
                        // ends up as "小字型". Any other value gets the small layout. The click also
                        // calls XMLOrderInfoSave, so loading rewrites the file.
                        FontSizeValue = nodeList.Item(0).SelectSingleNode("FontSizeValue").InnerText;
                        if (FontSizeValue == "B")
                        {
                            button4.Text = "大字型";
                            button4_Click(null, null);
                            button4.Text = "小字型";
                        }
                        else
                        {
                            button4.Text = "小字型";
                            button4_Click(null, null);
                            button4.Text = "大字型";
                        }
                    }
                    catch (Exception exMsg)
                    {
                        // If the FontSizeValue node is missing, the small font is applied, and
                        // then the exception is logged. Loading carries on with the values read
                        // so far.
                        FontSizeValue = "S";
                        button4.Text = "小字型";
                        button4_Click(null, null);
                        button4.Text = "大字型";
                        WriteLogFile(exMsg.Message);
                    }
                }
                // Logged as a success even when the file has no DefaultDelInfo node and nothing
                // was applied.
                WriteLogFile("存取預設刪單記錄成功:" + strFileName);
            }
            catch (FileNotFoundException)
            {
                WriteLogFile("預設刪單記錄不存在:" + strFileName);
            }
        }

        /// <summary>
        /// Rewrites the whole preference file, overwriting rather than appending, in UTF-8,
        /// containing the current DelCHKValue and FontSizeValue.
        /// </summary>
        private void XMLOrderInfoSave()
        {
            string strFileName = "";
            strFileName = @".\data\" + "DefaultDelInfo.xml";

            try
            {
                WriteLogFile(DelCHKValue);

                string strContent = "<?xml version='1.0' ?><root><DefaultDelInfo>";
                strContent = strContent + "<DDEL>" + DelCHKValue + "</DDEL>";
                strContent = strContent + "<FontSizeValue>" + FontSizeValue + "</FontSizeValue>";
                strContent += "</DefaultDelInfo></root>";

                StreamWriter sW = new StreamWriter(strFileName, false, Encoding.UTF8);
                sW.Write(strContent);
                sW.Flush();
                sW.Close();

                WriteLogFile("已儲存預設刪單記錄 " + strFileName);
            }
            catch (Exception ex)
            {
                // On any write failure the file is deleted, so the next XMLOrderInfoFill finds no
                // file, logs that, and keeps the control's current settings.
                System.IO.File.Delete(strFileName);
                WriteLogFile("Err!儲存預設刪單記錄失敗，" + ex.Message);
            }
        }

        /// <summary>
        /// Runs once per start: timer2 stops itself and hands over to timer4, so timer4 begins one
        /// timer2 interval after C1_Redraw or C1_Redraw_888 is called with true.
        /// </summary>
        private void timer2_Elapsed(object sender, ElapsedEventArgs e)
        {
            timer2.Stop();
            timer4.Start();
        }

        /// <summary>
        /// Records the redraw flag in OMSRecover, which ShowLabel checks. On false it stops timer4.
        /// On true it starts timer2, blocks the calling thread for 1.5 seconds, and then applies
        /// every entry of MsgProcess_All.OrderInfoMON395 to mTempDtReports2. Both grids' Redraw is
        /// set last in either case.
        /// </summary>
        public void C1_Redraw(bool Doit)
        {
            WriteLogFile(Doit.ToString());
            OMSRecover = Doit;
            if (OMSRecover == false)
            {
                timer4.Stop();
            }
            else
            {
                timer2.Start();
                Thread.Sleep(1500);
                try
                {
                    IDictionaryEnumerator en = MsgProcess_All.OrderInfoMON395.GetEnumerator();
                    while (en.MoveNext())
                    {
                        // Each entry value is parsed as
                        // "ordno,qty,orddt|ordno,qty,orddt$ordno,qty,orddt...". A malformed entry
                        // or an out-of-range number throws, and the catch below logs it and skips
                        // all remaining entries.
                        String OrderCanTrace = ((String)en.Value);
                        string[] array_d = OrderCanTrace.Split('|');
                        string[] array_d2 = array_d[0].Split(',');
                        string DQTY = array_d2[1];

                        DataRow[] rows1 = mTempDtReports2.Select("ordno = '" + array_d2[0] + "' and orddt='" + array_d2[2] + "'", "Reporttime,ordno");
                        if (rows1.Length > 0)
                        {
                            // The part before '|' adds its quantity to DQTY of the first matching
                            // row only, and RQTY is recomputed as qty minus DQTY. Example: qty 10,
                            // DQTY 2 and an added 3 give DQTY 5 and RQTY 5.
                            rows1[0]["DQTY"] = Convert.ToInt16(rows1[0]["DQTY"].ToString()) + Convert.ToInt16(DQTY);
                            rows1[0]["RQTY"] = Convert.ToInt16(rows1[0]["qty"].ToString()) - Convert.ToInt16(rows1[0]["DQTY"].ToString());
                        }

                        // Each '$'-separated part spreads its quantity over all rows matching its
                        // ordno and orddt, in Reporttime,ordno order.
                        string[] array_d_Anhs = array_d[1].Split('$');
                        foreach (String IDAnh in array_d_Anhs)
                        {
                            string[] array_d3 = IDAnh.Split(',');
                            int TraceCancelVal = Convert.ToInt16(array_d3[1]);


                            DataRow[] rows2 = mTempDtReports2.Select("ordno = '" + array_d3[0] + "' and orddt='" + array_d3[2] + "'", "Reporttime,ordno");
                            if (rows2.Length > 0)
                            {
                                foreach (DataRow dr in rows2)
                                {
                                    int PrevDQTY = Convert.ToInt16(dr["DQTY"].ToString());
                                    // When more remains than the row's RQTY, the row is filled:
                                    // DQTY grows by RQTY and RQTY becomes 0. Otherwise the whole
                                    // remainder goes to this row. Once the remainder reaches 0,
                                    // later rows take the else branch, gain 0, and only have RQTY
                                    // recomputed.
                                    if (TraceCancelVal > Convert.ToInt16(dr["RQTY"]))
                                    {
                                        dr["DQTY"] = (PrevDQTY + Convert.ToInt16(dr["RQTY"].ToString())).ToString();
                                        dr["RQTY"] = "0";
                                    }
                                    else
                                    {
                                        dr["DQTY"] = (PrevDQTY + TraceCancelVal).ToString();
                                        // RQTY is computed from this row's own qty and DQTY.
                                        dr["RQTY"] = Convert.ToInt16(dr["qty"].ToString()) - Convert.ToInt16(dr["DQTY"].ToString());
                                    }

                                    // Reduces the amount still to be applied by what this row
                                    // took. Example: 5 to apply and a row with RQTY 3 adds 3 to
                                    // that row's DQTY, leaving 2 for the next row.
                                    TraceCancelVal = TraceCancelVal - (Convert.ToInt16(dr["DQTY"].ToString()) - PrevDQTY);
                                }
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logged and swallowed, so the Redraw flags below are still applied after a
                    // failed entry.
                    WriteLogFile(ex.ToString());
                }

            }

            // Redraw is switched on only after the table updates above, so the grids repaint once
            // with the adjusted quantities.
            c1FlexGrid1.Redraw = Doit;
            c1FlexGrid2.Redraw = Doit;
        }
        /// <summary>
        /// Same timer and redraw switching as C1_Redraw, but OMSRecover is left unchanged, there is
        /// no sleep, and no queued quantities are applied.
        /// </summary>
        public void C1_Redraw_888(bool Doit)
        {
            if (Doit == false)
            {
                timer4.Stop();
            }
            else
            {
                timer2.Start();
            }
            c1FlexGrid1.Redraw = Doit;
            c1FlexGrid2.Redraw = Doit;
        }

        /// <summary>
        /// Updates the message label only while OMSRecover is true, which means only after
        /// C1_Redraw(true) has run.
        /// </summary>
        public void ShowLabel(string MsgTxt)
        {
            if (OMSRecover == false)
            {
                return;
            }
            MsgLabel.Text = MsgTxt;
        }

        /// <summary>
        /// Assigns the style only when it differs. The owner-draw handlers call this for every
        /// painted cell, so repeated paints do not reassign the same style.
        /// </summary>
        private void SetRowStyle(C1.Win.C1FlexGrid.Row Row, C1.Win.C1FlexGrid.CellStyle Style)
        {
            if (Row.Style != Style)
            {
                Row.Style = Style;
            }
        }

        /// <summary>
        /// Fixed rows are left alone. A "ps" value of "B" or "S" picks the buy or sell row style,
        /// and any other value keeps the row's current style. Rows marked "刪" in del or "改" in upd
        /// draw _picBkg in column 0 and _picBkg2 in column 1, whichever of the two marks is
        /// present. Exceptions are logged so painting continues.
        /// </summary>
        private void c1FlexGrid1_OwnerDrawCell_1(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            if (e.Row < c1FlexGrid1.Rows.Fixed)
                return;
            try
            {
                if (c1FlexGrid1[e.Row, c1FlexGrid1.Cols["ps"].Index].ToString() == "B")
                {
                    SetRowStyle(this.c1FlexGrid1.Rows[e.Row], this.c1FlexGrid1.Styles["BuyStyle2"]);
                }
                else
                    if (c1FlexGrid1[e.Row, c1FlexGrid1.Cols["ps"].Index].ToString() == "S")
                    {
                        SetRowStyle(this.c1FlexGrid1.Rows[e.Row], this.c1FlexGrid1.Styles["SellStyle2"]);
                    }

                if (c1FlexGrid1[e.Row, c1FlexGrid1.Cols["del"].Index].ToString() == "刪" || c1FlexGrid1[e.Row, c1FlexGrid1.Cols["upd"].Index].ToString() == "改")
                {
                    if (e.Col == 0 || e.Col == 1)
                    {
                        if (e.Col == 0)
                        {
                            e.Image = _picBkg.Image;
                        }
                        else
                        {
                            e.Image = _picBkg2.Image;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLogFile(ex.ToString());
            }
        }

        /// <summary>
        /// Same buy and sell row styling as c1FlexGrid1, without the delete and update images.
        /// </summary>
        private void c1FlexGrid2_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (e.Row < c1FlexGrid2.Rows.Fixed)
                return;
            try
            {
                if (c1FlexGrid2[e.Row, c1FlexGrid2.Cols["ps"].Index].ToString() == "B")
                {
                    SetRowStyle(this.c1FlexGrid2.Rows[e.Row], this.c1FlexGrid2.Styles["BuyStyle2"]);
                }
                else
                    if (c1FlexGrid2[e.Row, c1FlexGrid2.Cols["ps"].Index].ToString() == "S")
                    {
                        SetRowStyle(this.c1FlexGrid2.Rows[e.Row], this.c1FlexGrid2.Styles["SellStyle2"]);
                    }
            }
            catch (Exception ex)
            {
                WriteLogFile(ex.ToString());
            }
        }

        /// <summary>
        /// Presses within the first DefaultSize pixels from the top are ignored, as are presses
        /// while the selection is in a fixed row. Only columns 0 and 1 act.
        /// </summary>
        private void c1FlexGrid1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Y < c1FlexGrid1.Rows.DefaultSize)
                return;

            if (c1FlexGrid1.RowSel < c1FlexGrid1.Rows.Fixed)
                return;
            if (c1FlexGrid1.ColSel == 0 || c1FlexGrid1.ColSel == 1)
            {
                // Column 0 needs a non-empty del value and column 1 a non-empty upd value.
                // Example: ColSel 1 with del "刪" and upd "" returns here, while ColSel 0 on that
                // row goes on to dataGridMouseUp.
                if (c1FlexGrid1.ColSel == 0 && c1FlexGrid1[c1FlexGrid1.RowSel, c1FlexGrid1.Cols["del"].Index].ToString() == "")
                    return;
                if (c1FlexGrid1.ColSel == 1 && c1FlexGrid1[c1FlexGrid1.RowSel, c1FlexGrid1.Cols["upd"].Index].ToString() == "")
                    return;

                if (c1FlexGrid1[c1FlexGrid1.RowSel, c1FlexGrid1.Cols["del"].Index].ToString() == "刪" || c1FlexGrid1[c1FlexGrid1.RowSel, c1FlexGrid1.Cols["upd"].Index].ToString() == "改")
                {
                    // The decision uses the grid's current selection (RowSel and ColSel) rather
                    // than the mouse coordinates. It passes the column, the row's ordno and its
                    // note.
                    dataGridMouseUp(c1FlexGrid1.ColSel, c1FlexGrid1[c1FlexGrid1.RowSel, c1FlexGrid1.Cols["ordno"].Index].ToString(), c1FlexGrid1[c1FlexGrid1.RowSel, c1FlexGrid1.Cols["note"].Index].ToString());
                }
            }
        }

        public partial class DataGridColorColumn : DataGridTextBoxColumn
        {
            /// <summary>
            /// All four brushes receive the same white-on-black values in the constructor, so odd
            /// and even rows are set identically.
            /// </summary>
            private System.Drawing.Brush mBrushOddRowFore;
            private System.Drawing.Brush mBrushOddRowBack;
            private System.Drawing.Brush mBrushEvenRowFore;
            private System.Drawing.Brush mBrushEvenRowBack;

            /// <summary>
            /// Makes the column's editing TextBox white on black, and sets NullText to empty so
            /// null cells show nothing.
            /// </summary>
            public DataGridColorColumn()
            {
                TextBox.BackColor = Color.Black;
                TextBox.ForeColor = Color.White;
                this.mBrushEvenRowFore = Brushes.White;
                this.mBrushEvenRowBack = Brushes.Black;
                this.mBrushOddRowFore = Brushes.White;
                this.mBrushOddRowBack = Brushes.Black;

                this.NullText = "";
            }


            /// <summary>
            /// Reads and writes the editing TextBox's background color only.
            /// </summary>
            public System.Drawing.Color BackColor
            {
                get { return TextBox.BackColor; }
                set { TextBox.BackColor = value; }
            }
        }

        /// <summary>
        /// Copies the checkbox state into the static field before ShowFunction runs.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {


            if (checkBox3.Checked == true)
            {
                checkBox3Checked = true;
            }
            else
            {
                checkBox3Checked = false;
            }

            ShowFunction();

        }

        /// <summary>
        /// Copies the checkbox state into the static field before ShowFunction runs.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {


            if (checkBox1.Checked == true)
            {
                checkBox1Checked = true;
            }
            else
            {
                checkBox1Checked = false;
            }

            ShowFunction();

        }

        /// <summary>
        /// Toggles on the button's own text. "大字型" applies the large layout (14pt row fonts, 12pt
        /// fixed font, 28-pixel rows) and relabels the button "小字型"; any other text applies the
        /// small layout (9pt fonts, 25-pixel rows) and relabels it "大字型". Only the listed columns
        /// are resized: the others keep their widths in both layouts.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
			if(button4.Text=="大字型")
			{
				FontSizeValue = "B";
				button4.Text="小字型";
                c1FlexGrid1.Styles["BuyStyle2"].Font = new Font("Arial", 14, FontStyle.Bold);
                c1FlexGrid1.Styles["SellStyle2"].Font = new Font("Arial", 14, FontStyle.Bold);
                c1FlexGrid1.Styles["Fixed"].Font = new Font("Arial", 12, FontStyle.Bold);
               
                c1FlexGrid1.Cols[0].Width = 39;
                c1FlexGrid1.Cols[1].Width = 39;
                c1FlexGrid1.Cols[2].Width = 92;
                c1FlexGrid1.Cols[3].Width = 68;
                c1FlexGrid1.Cols[4].Width = 90;
                c1FlexGrid1.Cols[5].Width = 61;
                c1FlexGrid1.Cols[6].Width = 95;
                c1FlexGrid1.Cols[7].Width = 126;
                c1FlexGrid1.Cols[8].Width = 61;
                c1FlexGrid1.Cols[9].Width = 61;
                c1FlexGrid1.Cols[10].Width = 85;
                c1FlexGrid1.Cols[11].Width = 71;
                c1FlexGrid1.Cols[12].Width = 85;
                c1FlexGrid1.Cols[13].Width = 46;
                c1FlexGrid1.Cols[14].Width = 76;
                c1FlexGrid1.Cols[15].Width = 59;
                c1FlexGrid1.Cols[16].Width = 83;
                c1FlexGrid1.Cols[25].Width = 83;
                c1FlexGrid1.Rows.DefaultSize = 28;

                c1FlexGrid2.Styles["BuyStyle2"].Font = new Font("Arial", 14, FontStyle.Bold);
                c1FlexGrid2.Styles["SellStyle2"].Font = new Font("Arial", 14, FontStyle.Bold);
                c1FlexGrid2.Styles["Fixed"].Font = new Font("Arial", 12, FontStyle.Bold);

                c1FlexGrid2.Cols[0].Width = 85;
                c1FlexGrid2.Cols[1].Width = 70;
                c1FlexGrid2.Cols[2].Width = 70;
                c1FlexGrid2.Cols[3].Width = 65;
                c1FlexGrid2.Cols[4].Width = 70;
                c1FlexGrid2.Cols[5].Width = 70;
                c1FlexGrid2.Cols[6].Width = 65;
                c1FlexGrid2.Cols[7].Width = 65;
                c1FlexGrid2.Cols[8].Width = 70;
                c1FlexGrid2.Cols[9].Width = 90;
                c1FlexGrid2.Cols[10].Width = 100;
                c1FlexGrid2.Cols[13].Width = 65;
                c1FlexGrid2.Cols[14].Width = 65;
                c1FlexGrid2.Rows.DefaultSize = 28;
			}
			else
			{
				FontSizeValue = "S";
				button4.Text="大字型";
                c1FlexGrid1.Styles["BuyStyle2"].Font = new Font("Arial", 9, FontStyle.Bold);
                c1FlexGrid1.Styles["SellStyle2"].Font = new Font("Arial", 9, FontStyle.Bold);
                c1FlexGrid1.Styles["Fixed"].Font = new Font("Arial", 9, FontStyle.Bold);
               
                c1FlexGrid1.Cols[0].Width = 24;
                c1FlexGrid1.Cols[1].Width = 24;
                c1FlexGrid1.Cols[2].Width = 54;
                c1FlexGrid1.Cols[3].Width = 45;
                c1FlexGrid1.Cols[4].Width = 55;
                c1FlexGrid1.Cols[5].Width = 45;
                c1FlexGrid1.Cols[6].Width = 60;
                c1FlexGrid1.Cols[7].Width = 78;
                c1FlexGrid1.Cols[8].Width = 45;
                c1FlexGrid1.Cols[9].Width = 45;
                c1FlexGrid1.Cols[10].Width = 55;
                c1FlexGrid1.Cols[11].Width = 43;
                c1FlexGrid1.Cols[12].Width = 45;
                c1FlexGrid1.Cols[13].Width = 30;
                c1FlexGrid1.Cols[14].Width = 48;
                c1FlexGrid1.Cols[15].Width = 36;
                c1FlexGrid1.Cols[16].Width = 50;
                c1FlexGrid1.Cols[25].Width = 50;
                c1FlexGrid1.Rows.DefaultSize = 25;

                c1FlexGrid2.Styles["BuyStyle2"].Font = new Font("Arial", 9, FontStyle.Bold);
                c1FlexGrid2.Styles["SellStyle2"].Font = new Font("Arial", 9, FontStyle.Bold);
                c1FlexGrid2.Styles["Fixed"].Font = new Font("Arial", 9, FontStyle.Bold);

                c1FlexGrid2.Cols[0].Width = 65;
                c1FlexGrid2.Cols[1].Width = 50;
                c1FlexGrid2.Cols[2].Width = 50;
                c1FlexGrid2.Cols[3].Width = 50;
                c1FlexGrid2.Cols[4].Width = 50;
                c1FlexGrid2.Cols[5].Width = 50;
                c1FlexGrid2.Cols[6].Width = 50;
                c1FlexGrid2.Cols[7].Width = 50;
                c1FlexGrid2.Cols[8].Width = 50;
                c1FlexGrid2.Cols[9].Width = 70;
                c1FlexGrid2.Cols[10].Width = 80;
                c1FlexGrid2.Cols[13].Width = 50;
                c1FlexGrid2.Cols[14].Width = 50;
                c1FlexGrid2.Rows.DefaultSize = 25;
			}
			// Saves after every toggle so FontSizeValue on disk matches the layout just applied;
			// this also runs when XMLOrderInfoFill triggers the toggle.
			XMLOrderInfoSave();
            
        }
    }
}
