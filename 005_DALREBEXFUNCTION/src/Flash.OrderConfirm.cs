/*
 * Part of the Flash user control: market-order buy and sell buttons, a throttled recalculation
 * timer, and saving and restoring user settings as a key/value DataTable. The buy and sell
 * handlers split the selected product's comma-separated ID, fill the confirmation form sordFrm,
 * and raise FlashOrderEvent with price "0" on the shared qb object, asking for OK first when
 * checkBox2 is checked. Cal_AllTimer_Tick runs Cal_All only after RPEvent is set and at least 50
 * ms have passed since OrdBoTime2. UserParamDT_Init must run once before Save, Set or
 * button16_Click, because they rely on its primary key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data; 
using SourceGrid; 
using SourceGrid.Cells; 
using SourceGrid.Cells.Controllers; 
using Jalnotec.Common;
using Jalnotec.Messages;
using Jalnotec.Stocks;




namespace DALREBEX.FUNCTION
{
    public partial class Flash : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Buy side: red labels, and a market order, shown as 市價 with price "0".
        /// </summary>
        private void button9_Click_2(object sender, System.EventArgs e)
        {
            sordFrm.label10.Text = "買進";
            sordFrm.label10.ForeColor = System.Drawing.Color.Red;
            sordFrm.label8.ForeColor = System.Drawing.Color.Red;  
            sordFrm.label1.ForeColor = System.Drawing.Color.Red;

            DialogResult sDialogResult;

            // The selected comboBox3 item's ID must hold at least seven comma-separated fields, or
            // indexing throws; with no selection, Items[-1] throws too. For the default
            // "TIM,MSF,09,01,N,0,台摩台901", MKT is "N" and label8 shows "台摩台901".
            string[] aaa = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(',');
              
            string prod = aaa[0].ToString();
            string stcp = aaa[1].ToString();
            string myetf = aaa[2].ToString();
            string myname = aaa[3].ToString();
            string MKT = aaa[4].ToString();
            string mysize = aaa[5].ToString();
            string stk2 = sFunctions.getCP(MKT);
            string stk3 = aaa[6].ToString();

            sordFrm.label8.Text = stk3;

            sordFrm.label12.Text = numericUpDown1.Value.ToString();
            sordFrm.label9.Text = "市價";

            string OrdPrc = "0";
            string QTYR = numericUpDown1.Value.ToString();
            // XACK comes from comboBox4 on the buy side; NC is whatever chk_dayover returns.
            string Xlin = ((ListItem)comboBox7.Items[comboBox7.SelectedIndex]).ID.ToString();
            string XACK = ((ListItem)comboBox4.Items[comboBox4.SelectedIndex]).ID.ToString();
            string NC = chk_dayover();

            // With checkBox2 checked, the order is sent only when the dialog returns OK; any other
            // result drops it without a log line.
            if (checkBox2.Checked)
            {
                sDialogResult = sordFrm.ShowDialog();

                if (sDialogResult == DialogResult.OK)
                {
                    // With no subscriber, nothing is sent and nothing is logged.
                    if (FlashOrderEvent != null)
                    {
                        // qb is a shared field, so its price is set just before each raise so the
                        // handler sees "0".
                        qb.OrderPrice = OrdPrc;
                        FlashOrderEvent.Invoke(qb, "B", QTYR, Xlin, XACK, NC, comboBox9.Text);
                        // For a quantity of 5 the log reads "[Flash]Buy:B,5," then Xlin, XACK and
                        // NC, then ",0".
                        Jalnotec.Common.EventLogs.WriteLine("[Flash]Buy:B," + QTYR + "," + Xlin + "," + XACK + "," + NC + "," + OrdPrc);
                    }
                }
            }
            else
            {
                if (FlashOrderEvent != null)
                {
                    qb.OrderPrice = OrdPrc;
                    FlashOrderEvent.Invoke(qb, "B", QTYR, Xlin, XACK, NC, comboBox9.Text);
                    Jalnotec.Common.EventLogs.WriteLine("[Flash]Buy:B," + QTYR + "," + Xlin + "," + XACK + "," + NC + "," + OrdPrc);
                }
            }
        }

        private void button15_Click(object sender, System.EventArgs e)
        {
            // Green marks a sell, and otherwise this mirrors the buy handler, with the sell side's
            // 新倉/平倉 (comboBox5).
            sordFrm.label10.Text = "賣出";
            sordFrm.label10.ForeColor = System.Drawing.Color.Green;
            sordFrm.label8.ForeColor = System.Drawing.Color.Green;  
            sordFrm.label1.ForeColor = System.Drawing.Color.Green;
             
             
             DialogResult sDialogResult;

            string[] aaa = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString().Split(',');
              
            string prod = aaa[0].ToString();
            string stcp = aaa[1].ToString();
            string myetf = aaa[2].ToString();
            string myname = aaa[3].ToString();
            string MKT = aaa[4].ToString();
            string mysize = aaa[5].ToString();
            string stk2 = sFunctions.getCP(MKT);
            string stk3 = aaa[6].ToString();
            sordFrm.label8.Text = stk3;
            sordFrm.label12.Text = numericUpDown1.Value.ToString();
            string Price = "";
            sordFrm.label9.Text = "市價";

                    // Price always ends as "0", matching the 市價 label.
                    Price = "0";
            string QTYR = numericUpDown1.Value.ToString();
            string Xlin = ((ListItem)comboBox7.Items[comboBox7.SelectedIndex]).ID.ToString();
            string XACK = ((ListItem)comboBox5.Items[comboBox5.SelectedIndex]).ID.ToString();
            string NC = chk_dayover();

            if (checkBox2.Checked)
            {
                sDialogResult = sordFrm.ShowDialog();

                if (sDialogResult == DialogResult.OK)
                {
                    if (FlashOrderEvent != null)
                    {
                        qb.OrderPrice = Price;
                        // "S" marks the sell side to subscribers; the remaining arguments match
                        // the buy call.
                        FlashOrderEvent.Invoke(qb, "S", QTYR, Xlin, XACK, NC, comboBox9.Text);
                        Jalnotec.Common.EventLogs.WriteLine("[Flash]Sell:S," + QTYR + "," + Xlin + "," + XACK + "," + NC + "," + Price);
                    }

                }
            }
            else
            {
                if (FlashOrderEvent != null)
                {
                    qb.OrderPrice = Price;
                    FlashOrderEvent.Invoke(qb, "S", QTYR, Xlin, XACK, NC, comboBox9.Text);
                    Jalnotec.Common.EventLogs.WriteLine("[Flash]Sell:S," + QTYR + "," + Xlin + "," + XACK + "," + NC + "," + Price);
                }
            }
        }

        private void panel4_SizeChanged(object sender, System.EventArgs e)
        {
            // Redo the layout whenever the panel is resized.
            SizeChang();
        }

        private void textBox1_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            // Enter in textBox1 acts as a click on button14; other keys pass through.
            if (e.KeyData == Keys.Return)
            {

                button14_Click(sender, e);
            }
        }

        private void dataGrid2_DoubleClick(object sender, System.EventArgs e)
        {
        }

        private void Cal_AllTimer_Tick(object sender, System.EventArgs e)
        {
            //檢查是否需要呼叫Cal_All
            OrdBoTime1 = System.DateTime.Now;
          
            if (RPEvent)
            {
                // OrdBoTime2 is set outside this file, so ts is the time since that mark.
                ts = OrdBoTime1 - OrdBoTime2;
                // If the mark was at t=0 and the tick comes at t=30 ms, nothing runs and RPEvent
                // stays set; the first tick at or after t=50 ms runs Cal_All.
                if (ts.TotalMilliseconds >= 50)//50(ms)
                {
                    // Stopping the timer keeps ticks from piling up while Cal_All runs, and
                    // restarting it begins a fresh interval. Clearing RPEvent before the call
                    // means a request raised during Cal_All is kept for a later tick.
                    Cal_AllTimer.Stop();
                    RPEvent = false;
                    Cal_All();
                    Cal_AllTimer.Start();
                }
            }
        }

        private void button16_Click(object sender, System.EventArgs e)
        {
            // Clear first: Controls is the primary key, so adding an existing name again would
            // throw a ConstraintException.
            sUserParamDT.Clear();
            sUserParamDT.Rows.Add(new object[] { "checkBox1", "false" });
            sUserParamDT.Rows.Add(new object[] { "numericUpDown1", "55" });
            sUserParamDT.Rows.Add(new object[] { "button1", "55" });
            sUserParamDT.Rows.Add(new object[] { "button2", "44" });
            sUserParamDT.Rows.Add(new object[] { "button12", "33" });
            sUserParamDT.Rows.Add(new object[] { "button3", "22" });
            sUserParamDT.Rows.Add(new object[] { "button13", "11" });
            
            // Default last product, in the same seven-field format the order handlers split.
            sUserParamDT.Rows.Add(new object[] { "lastprod", "TIM,MSF,09,01,N,0,台摩台901" });

            // Apply the fixed defaults to the controls at once.
            UserParamDT_Set(sUserParamDT);
            
        }

        // DataTable initialization
        private void UserParamDT_Init()
        {
            // Calling this a second time would throw, because the columns already exist.
            sUserParamDT.Columns.Add("Controls", typeof(string));
            sUserParamDT.Columns.Add("Value", typeof(string));
            // Configure the primary key.
            sUserParamDT.PrimaryKey = new DataColumn[] { sUserParamDT.Columns["Controls"] };
        }

        // Return the "Save" DataTable
        public DataTable UserParamDT_Save()
        {
            try
            {
                // Nothing is saved when no item or the first item is selected; callers get null
                // and must handle it.
                if (comboBox3.SelectedIndex < 1)
                    return null;
                // The same shared table is cleared and returned, so a later Save or reset changes
                // what an earlier caller holds.
                sUserParamDT.Clear();
                sUserParamDT.Rows.Add(new object[] { "checkBox1", checkBox1.Checked.ToString() });
                sUserParamDT.Rows.Add(new object[] { "numericUpDown1", numericUpDown1.Value.ToString() });
                sUserParamDT.Rows.Add(new object[] { "button1", button1.Text.ToString() });
                sUserParamDT.Rows.Add(new object[] { "button2", button2.Text.ToString() });
                sUserParamDT.Rows.Add(new object[] { "button12", button12.Text.ToString() });
                sUserParamDT.Rows.Add(new object[] { "button3", button3.Text.ToString() });
                sUserParamDT.Rows.Add(new object[] { "button13", button13.Text.ToString() });
                
                sUserParamDT.Rows.Add(new object[] { "lastprod", ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString() });

                return sUserParamDT;
            }
            catch (Exception e) 
            {
                EventLogs.WriteLine("UserParamDT_Save Exception : " + e.Message);
                // On any error the caller also gets null.
                return null;
            }
        }
        
        public void UserParamDT_Set(DataTable SetParamDT)
        {
            try
            {
                // Rows.Find needs a primary key on SetParamDT; without one it throws, and the
                // catch skips all remaining keys. A missing row leaves its control unchanged, and
                // column 1 holds the value.
                PrcfoundRow = SetParamDT.Rows.Find("checkBox1");
                if (PrcfoundRow != null)
                {
                    // Case-insensitive because Save writes bool.ToString(), which gives "True" or
                    // "False"; any other text leaves checkBox1 as it was.
                    if (string.Equals(PrcfoundRow[1].ToString(), "true", StringComparison.OrdinalIgnoreCase)) checkBox1.Checked = true;
                    else if (string.Equals(PrcfoundRow[1].ToString(), "false", StringComparison.OrdinalIgnoreCase)) checkBox1.Checked = false;
                }
                

                PrcfoundRow = SetParamDT.Rows.Find("numericUpDown1");
                if (PrcfoundRow != null)
                {
                    // Text that is not a whole number, or a value outside the control's Minimum
                    // and Maximum, throws; the catch then skips the buttons and lastprod.
                    if (PrcfoundRow[1].ToString() != "") numericUpDown1.Value = Convert.ToInt16(PrcfoundRow[1].ToString());
                }
                

                PrcfoundRow = SetParamDT.Rows.Find("button1");
                if (PrcfoundRow != null)
                {
                    // Empty values are skipped so a caption is never blanked.
                    if (PrcfoundRow[1].ToString() != "") button1.Text = PrcfoundRow[1].ToString();
                }

                PrcfoundRow = SetParamDT.Rows.Find("button2");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() != "") button2.Text = PrcfoundRow[1].ToString();
                }

                PrcfoundRow = SetParamDT.Rows.Find("button12");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() != "") button12.Text = PrcfoundRow[1].ToString();
                }

                PrcfoundRow = SetParamDT.Rows.Find("button3");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() != "") button3.Text = PrcfoundRow[1].ToString();
                }

                PrcfoundRow = SetParamDT.Rows.Find("button13");
                if (PrcfoundRow != null)
                {
                    if (PrcfoundRow[1].ToString() != "") button13.Text = PrcfoundRow[1].ToString();
                }

                PrcfoundRow = SetParamDT.Rows.Find("lastprod");
                if (PrcfoundRow != null)
                {
                    // Only the field is set here; comboBox3's selection is not changed.
                    if (PrcfoundRow[1].ToString() != "") lastprod = PrcfoundRow[1].ToString();
                }
            }
            catch (Exception e) 
            {
                // Settings applied before the failure stay in place.
                EventLogs.WriteLine("UserParamDT_Set Exception : " + e.Message);
            }
        }
        
        private void button17_Click_1(object sender, System.EventArgs e)
        {
            // Refreshes sUserParamDT from the current controls; the returned reference is that
            // same table.
            DataTable Config = UserParamDT_Save();
        }
        
        private void label6_MouseEnter(object sender, System.EventArgs e)
        {
        }

        private void label7_MouseEnter(object sender, System.EventArgs e)
        {
        }

        private void label5_MouseEnter(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are freed only on an explicit Dispose, not from a finalizer; the
            // base control is disposed in both cases.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
    }
}
