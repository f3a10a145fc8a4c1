/*
 * Wires the Flash control's UI events to its price-ladder and order logic. Load fills the
 * order-option combo boxes and sizes the grid. The buy and sell buttons check the typed price,
 * read account data from the comboBox3 entry and raise FlashOrderEvent. The cancel-all buttons
 * gather values from DetalhHT keys and raise CancelListOrderEvent, and both kinds of button ask
 * for confirmation when checkBox2 is checked. Several handlers rebuild the ladder by setting
 * dealprice, resume_flag, pricht and checkBox4 around PriceUpdate and Cal_All, then reset the
 * DealBoTime and OrdBoTime timestamps, while press-and-hold loops on button6 and button8 run until
 * btn6_flag or btn8_flag is cleared by mouse-up or by button7.
 */
#define DEBUG

using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Text;
using System.Data;
using System.IO;
using Jalnotec.Stocks;
using Jalnotec.Common;

namespace DALREBEX.FUNCTION
{
	public partial class Flash : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Sizes the grid to its panel and runs DTSet, TabInit, GridSet and tipSet in that order.
		/// It then fills the order-option combo boxes and, when a comboBox3 entry is already
		/// selected, titles the parent from it and seeds the four timestamps before resizing. The
		/// parent height is set unconditionally, so the control must already sit in a container
		/// when Load fires.
		/// </summary>
		private void Flash_Load(object sender, System.EventArgs e)
		{
			dataGrid2.Height=panel4.Height;
			DTSet ();
			TabInit ();
			GridSet ();
			tipSet ();
			// The same ListItem instance is added to both sides' boxes, so comboBox4 and comboBox5
			// each hold Y then N and start at Y; the order-type boxes likewise share ROD, FOK and
			// IOC with IDs 0, 1 and 2.
			ListItem liTem=new ListItem ("Y","新倉");
			comboBox4.Items.Add (liTem);
			comboBox5.Items.Add (liTem);
			liTem=new ListItem ("N","平倉");
			comboBox4.Items.Add (liTem);
			comboBox5.Items.Add (liTem);
			comboBox4.SelectedIndex=0;
			comboBox5.SelectedIndex=0;

			liTem=new ListItem ("0","ROD");
			comboBox2.Items.Add (liTem);
			comboBox6.Items.Add (liTem);
			liTem=new ListItem ("1","FOK");
			comboBox2.Items.Add (liTem);
			comboBox6.Items.Add (liTem);
			liTem=new ListItem ("2","IOC");
			comboBox2.Items.Add (liTem);
			comboBox6.Items.Add (liTem);
            // At this point liTem is the IOC item, so comboBox7 and comboBox8 each receive one
            // entry, which index 0 then selects.
            comboBox7.Items.Add(liTem);
            comboBox8.Items.Add(liTem);
			comboBox2.SelectedIndex=0;
			comboBox6.SelectedIndex=0;
            comboBox7.SelectedIndex = 0;
            comboBox8.SelectedIndex = 0;
            // comboBox9 gets no items here, so it must already hold at least one for index 0 to be
            // valid.
            comboBox9.SelectedIndex = 0;

            System.Drawing.Rectangle r = Screen.GetWorkingArea(this);
            // Example: a working area 1040 pixels tall gives the parent a height of 1075.
            this.Parent.Height = r.Height + 35;
            if (comboBox3.SelectedIndex<0)
            {
                //do nothing
            }
            else
            {
                this.Parent.Text = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).Name.ToString();
                // DealBoTime1 lands 200 ms and OrdBoTime1 2000 ms after now, while DealBoTime2 and
                // OrdBoTime2 take the current time.
                DealBoTime2 = DateTime.Now;
                DealBoTime1 = DateTime.Now.AddMilliseconds(200);
                OrdBoTime1 = DateTime.Now.AddMilliseconds(2000);
                OrdBoTime2 = DateTime.Now;
                SizeChang();
            }
        }
        /// <summary>
        /// Sets the shared tooltip's styling; AutoPopDelay keeps each tip up for 5000 ms.
        /// </summary>
        private void tipSet()
        {
            ttTip.ToolTipIcon = ToolTipIcon.Info;
            ttTip.ForeColor = System.Drawing.Color.Blue;
            ttTip.BackColor = System.Drawing.Color.LightGray;
            ttTip.AutoPopDelay = 5000;
            ttTip.ToolTipTitle = "訊息";
        }
        /// <summary>
        /// Scales the raw value down by 10^FixPoint before formatting, e.g. data 1234567 with
        /// FixPoint 2 becomes 12345.67. The value is narrowed to float, so digits past float
        /// precision, about seven significant, are lost before FixPointToString sees them.
        /// </summary>
        private string displayValue(QuotationBoard qb, double data)
        {
            data=data/(System.Math.Pow(10,qb.FixPoint));
            return Jalnotec.Messages.Display.FixPointToString((float)data, (int)qb.FixPoint, (int)qb.Denominator);
        }
        /// <summary>
        /// Restores the full price ladder: reloads open interest, puts dealprice back to its saved
        /// copy, sorts the price table highest first and reruns PriceUpdate and Cal_All with pricht
        /// false, setting it true afterwards. Any exception is logged and swallowed, leaving the
        /// later steps undone.
        /// </summary>
        private void button7_Click_1(object sender, System.EventArgs e)
        {
            //自動整理
            try
            {
		// gdg must be taken from qb.fKey before GetOI runs.
		gdg=qb.fKey ;
		GetOI();
                dealprice = dealprice_bk;

                // Sorts by the numeric price column, highest first; DataView throws if PrcDT has
                // no column of that name, which the catch below logs.
                PrcDT.DefaultView.Sort = "價格數字 desc";
                // Set before PriceUpdate so that call already sees them.
                resume_flag = true;
                checkBox4.Checked = false;
                pricht = false;
                PriceUpdate();
			
                Cal_All();
                pricht = true;
				
                DealBoTime2 = DateTime.Now;
                DealBoTime1 = DateTime.Now;
                OrdBoTime1 = DateTime.Now;
                OrdBoTime2 = DateTime.Now;
                //調整Row高度
                dataGrid2.Rows.RowHeight = dataGrid2.Height / dataGrid2.Rows.Count;
				
                //Invalidate
                if (!dataGrid2.IsDisposed)
                {
                    // Shrinking and regrowing the height by one pixel while
                    // AutoStretchColumnsToFitWidth is on forces a layout pass that stretches the
                    // columns, after which stretching is switched back off.
                    dataGrid2.AutoStretchColumnsToFitWidth = true;
                    dataGrid2.Height = dataGrid2.Height - 1;
                    dataGrid2.Height = dataGrid2.Height + 1;
                    dataGrid2.AutoStretchColumnsToFitWidth = false;
                }
                // Clearing both flags ends any press-and-hold loop still running in
                // button6_MouseDown or button8_MouseDown.
                btn8_flag = false;
                btn6_flag = false;
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("[Flash]整理 Exception : " + ex.Message);
            }
        }
        /// <summary>
        /// Refits the grid to panel4 and derives ChgTickCnt from the new height. p4chg is cleared
        /// while the work runs, so any nested call made during the height change returns at once.
        /// </summary>
        private void SizeChang()
        {
            if (p4chg)
            {
                p4chg = false;
                dataGrid2.Height = panel4.Height;
                dataGrid2.Rows.RowHeight = 20;
                // Example: a 500-pixel grid with 20-pixel rows gives (500 - 100) / 20 / 2 = 10,
                // stored as "10". Integer division drops remainders, and Convert.ToInt16 throws
                // OverflowException for heights above 32767.
                ChgTickCnt = (Convert.ToInt16((dataGrid2.Height - 100)) / dataGrid2.Rows.RowHeight / 2).ToString();
                // TickCnt must convert to Int16, or this throws before the timestamps are reset
                // and p4chg is restored.
                int i = Convert.ToInt16(TickCnt);
                DealBoTime1 = DateTime.Now;
                OrdBoTime1 = DateTime.Now;
                p4chg = true;

                checkBox4.Checked = false;
            }
        }

        private void htcopy(string st, Hashtable ht)
        {
        }
        /// <summary>
        /// Averages the sixth comma-separated field of every key in ht whose first field equals st,
        /// and returns 0 when none match. For example, two matching keys whose sixth fields are 10
        /// and 20 give 15. Each matching key needs at least six fields and a numeric sixth field,
        /// or the call throws; entry values are never read.
        /// </summary>
        private double CalAvg(string st, Hashtable ht)
        {
            double AvgPrice = 0;
            int cnt = 0;
            string[] keyAry;
            string ST, PriceStr, PeriodStr, VolumeStr, SpNumStr, IdentifyStr;
            foreach (DictionaryEntry de in ht)
            {
                keyAry = de.Key.ToString().Split(',');
                ST = keyAry[0].ToString();
                if (ST != st)
                    continue;
                cnt++;
                PriceStr = keyAry[1].ToString();
                PeriodStr = keyAry[2].ToString();
                VolumeStr = keyAry[3].ToString();
                SpNumStr = keyAry[4].ToString();
                IdentifyStr = keyAry[5].ToString();

                AvgPrice += Convert.ToDouble(IdentifyStr);
            }
            if (cnt == 0)
                return 0;
            else
                return AvgPrice / cnt;
        }
        private void label33_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        private void label33_MouseLeave(object sender, System.EventArgs e)
        {
        }

        private void label30_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        private void label30_MouseLeave(object sender, System.EventArgs e)
        {
        }
        private void Flash_Leave(object sender, System.EventArgs e)
        {
        }
        private void button6_MouseEnter(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Cancels every pending buy order in one call. Each DetalhHT key whose first two
        /// comma-separated fields are "Order" and "Buy" contributes its eighth field to the list
        /// passed to CancelListOrderEvent. Nothing is sent when no key matches or no handler is
        /// attached, and when checkBox2 is checked the user must confirm first.
        /// </summary>
        private void button4_Click_2(object sender, System.EventArgs e)//刪除委託買入
        {
            string Prod = "", Prc = "", RemainV = "", PriceType = "", Speed = "", PriceStr = "";
            try
            {
                ArrayList DetalhAry = new ArrayList();
                button4.Enabled = false;
                foreach (DictionaryEntry de in DetalhHT)
                {
                    string[] keyAry = de.Key.ToString().Split(',');
                    string ST = keyAry[0].ToString();
                    if (ST != "Order")
                        continue;
                    string BS = keyAry[1].ToString();
                    if (BS != "Buy")
                        continue;
                    Prod = keyAry[3].ToString();
                    Prc = keyAry[4].ToString();
                    RemainV = keyAry[5].ToString();
                    PriceType = keyAry[6].ToString();
                    Speed = keyAry[7].ToString();
                    // Hashtable enumeration order is unspecified, so the order of values in the
                    // list can differ between calls.
                    PriceStr += Speed + ",";
                }
                // The added leading comma and the dropped trailing comma turn "a,b," into ",a,b";
                // with no matches "" becomes "," and then "", which the next check treats as
                // nothing to cancel.
                PriceStr = "," + PriceStr;
                PriceStr = PriceStr.Substring(0, PriceStr.Length - 1);
                if (PriceStr == "")
                {
                    button4.Enabled = true;
                    return;
                }
                if (this.CancelListOrderEvent != null)
                {
                   
                    if (checkBox2.Checked == true)
                    {
                        DialogResult ret = MessageBox.Show("確定是否 [刪除] 所有委託買單!!!", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                        if (ret == DialogResult.Yes)
                        {
                            // Buttons 4 and 6 to 8 stay disabled while the synchronous event call
                            // runs and are re-enabled once it returns.
                            button4.Enabled = false;
                            button6.Enabled = false;
                            button7.Enabled = false;
                            button8.Enabled = false;
                            this.CancelListOrderEvent(PriceStr);//呼叫外部Deletelist程式
                            EventLogs.WriteLine("[Flash]Delete Leave." + PriceStr);
                            //Invalidate
                            button4.Enabled = true;
                            button6.Enabled = true;
                            button7.Enabled = true;
                            button8.Enabled = true;
                        }
                    }
                    else
                    {
                        button4.Enabled = false;
                        button6.Enabled = false;
                        button7.Enabled = false;
                        button8.Enabled = false;
                        this.CancelListOrderEvent(PriceStr);//呼叫外部Deletelist程式
                        EventLogs.WriteLine("[Flash]Delete Leave." + PriceStr);
                        //Invalidate
                        button4.Enabled = true;
                        button6.Enabled = true;
                        button7.Enabled = true;
                        button8.Enabled = true;
                    }
                }
                // Also re-enables button4 on the paths where the user declined or no handler was
                // attached.
                button4.Enabled = true;
            }
            catch (Exception e5)
            {
                // An exception from the handler or from a key with fewer than eight fields lands
                // here, and all four buttons are re-enabled after logging.
                EventLogs.WriteLine("[Flash]買全刪 Exception : " + e5.Message);
                button4.Enabled = true;
                button6.Enabled = true;
                button7.Enabled = true;
                button8.Enabled = true;
            }
        }
        /// <summary>
        /// Same as the buy-side cancel, but it selects keys whose second field is "Sell" and
        /// toggles button5 instead of button4.
        /// </summary>
        private void button5_Click_2(object sender, System.EventArgs e)//刪除委託賣出
        {
            string Prod = "", Prc = "", RemainV = "", PriceType = "", Speed = "", PriceStr = "";
			 
            try
            {
                button5.Enabled = false;
                foreach (DictionaryEntry de in DetalhHT)
                {
                    string[] keyAry = de.Key.ToString().Split(',');
                    string ST = keyAry[0].ToString();
                    if (ST != "Order")
                        continue;
                    string BS = keyAry[1].ToString();
                    if (BS != "Sell")
                        continue;                    
                    Prod = keyAry[3].ToString();
                    Prc = keyAry[4].ToString();
                    RemainV = keyAry[5].ToString();
                    PriceType = keyAry[6].ToString();
                    Speed = keyAry[7].ToString();
                    PriceStr += Speed + ",";
                }
                // Example: sell values "7" and "9" give ",7,9", while no matches give "".
                PriceStr = "," + PriceStr;
                PriceStr = PriceStr.Substring(0, PriceStr.Length - 1);
                if (PriceStr == "")
                {
                    button5.Enabled = true;
                    return;
                }
                if (this.CancelListOrderEvent != null)
                {
					
                    if (checkBox2.Checked == true)
                    {
                        DialogResult ret = MessageBox.Show("確定是否 [刪除] 所有委託賣單!!!", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                        if (ret == DialogResult.Yes)
                        {
                            button5.Enabled = false;
                            button6.Enabled = false;
                            button7.Enabled = false;
                            button8.Enabled = false;
                            this.CancelListOrderEvent(PriceStr);//呼叫外部Deletelist程式
                            EventLogs.WriteLine("[Flash]Delete Leave." + PriceStr);
                            //Invalidate
                            button5.Enabled = true;
                            button6.Enabled = true;
                            button7.Enabled = true;
                            button8.Enabled = true;
                        }
                    }
                    else
                    {
                        button5.Enabled = false;
                        button6.Enabled = false;
                        button7.Enabled = false;
                        button8.Enabled = false;
                        this.CancelListOrderEvent(PriceStr);//呼叫外部Deletelist程式
                        EventLogs.WriteLine("[Flash]Delete Leave." + PriceStr);
                        //Invalidate
                        button5.Enabled = true;
                        button6.Enabled = true;
                        button7.Enabled = true;
                        button8.Enabled = true;
                    }
                }
                button5.Enabled = true;
            }
            catch (Exception e5)
            {
                EventLogs.WriteLine("[Flash]賣全刪 Exception : " + e5.Message);
                button5.Enabled = true;
                button6.Enabled = true;
                button7.Enabled = true;
                button8.Enabled = true;
            }
        }
        /// <summary>
        /// Stopping the timer while PriceUpdate runs and starting it again afterwards restarts the
        /// interval from the end of each update.
        /// </summary>
        private void EventTimer_Tick(object sender, System.EventArgs e)
        {
            EventTimer.Stop();
            PriceUpdate();
            EventTimer.Start();
        }

        private void label35_Click(object sender, System.EventArgs e)
        {
        }

        private void textBox4_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Copies button1's preset quantity into numericUpDown1 and refuses values above 100 with a
        /// warning. The other preset buttons have no such limit and rely on the control's own
        /// range, which throws ArgumentOutOfRangeException when exceeded; non-numeric text throws
        /// in Convert.
        /// </summary>
        private void button1_Click_2(object sender, System.EventArgs e)
        {
            if (Convert.ToInt16(button1.Text) > 100)
            {
                MessageBox.Show("單筆下單口數勿超過100口!!!!", "Confirm", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
                numericUpDown1.Value = Convert.ToDecimal(button1.Text);
        }

        private void button2_Click_1(object sender, System.EventArgs e)
        {
            numericUpDown1.Value = Convert.ToDecimal(button2.Text);
        }

        private void button3_Click_1(object sender, System.EventArgs e)
        {
            numericUpDown1.Value = Convert.ToDecimal(button3.Text);
        }

        private void button12_Click(object sender, System.EventArgs e)
        {
            numericUpDown1.Value = Convert.ToDecimal(button12.Text);
        }

        private void button13_Click(object sender, System.EventArgs e)
        {
            numericUpDown1.Value = Convert.ToDecimal(button13.Text);
        }
        /// <summary>
        /// Selects the comboBox3 entry by its display text, then runs the selection handler
        /// directly.
        /// </summary>
        private void btnChoice(string Name, string Prod, object sender, System.EventArgs e)
        {
            comboBox3.Text = Name;
            comboBox3_SelectedIndexChanged(sender, e);
        }
        /// <summary>
        /// Accepts signed decimals with optional comma grouping and an optional exponent that must
        /// carry a sign. "1,234.5", "-.5" and "1e+5" match, while "1e5", "abc" and "" do not.
        /// </summary>
        private bool isNumeric(string stringToCheck)
        {
            System.Text.RegularExpressions.Regex objNotNumberPattern = new System.Text.RegularExpressions.Regex("(^[-+]?\\d+(,?\\d*)*\\.?\\d*([Ee][-+]\\d*)?$)|(^[-+]?\\d?(,?\\d*)*\\.\\d+([Ee][-+]\\d*)?$)");
            return objNotNumberPattern.Match(stringToCheck).Success;


        }

        private void textBox2_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void button17_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Toggles panel1 between shown and hidden, labels button18 for the next action and refits
        /// the grid through SizeChang. pricht is true during the change and is always left false
        /// afterwards.
        /// </summary>
        private void button18_Click(object sender, System.EventArgs e)
        {
            pricht = true;
            if (panel1.Visible == false)
            {
                panel1.Visible = true;
                button18.Text = "縮小";
                SizeChang();
            }
            else
            {
                panel1.Visible = false;
                button18.Text = "放大";
                SizeChang();
            }
            pricht = false;
        }

        /// <summary>
        /// Each MouseEnter handler overwrites the shared tooltip's title, so after the first hover
        /// the title set in tipSet no longer appears.
        /// </summary>
        private void button5_MouseEnter(object sender, System.EventArgs e)
        {
            ttTip.ToolTipTitle = "按鈕說明";
            ttTip.ForeColor = System.Drawing.Color.Blue;
            ttTip.SetToolTip(button5, "刪除所有賣出委託單");
        }

        private void button4_MouseEnter(object sender, System.EventArgs e)
        {
            ttTip.ToolTipTitle = "按鈕說明";
            ttTip.ForeColor = System.Drawing.Color.Blue;
            ttTip.SetToolTip(button4, "刪除所有買進委託單");
        }

        private void button6_MouseEnter_1(object sender, System.EventArgs e)
        {
            ttTip.ToolTipTitle = "按鈕說明";
            ttTip.ForeColor = System.Drawing.Color.Blue;
            ttTip.SetToolTip(button6, "固定並移動五檔賣價");
        }

        private void button8_MouseEnter(object sender, System.EventArgs e)
        {
            ttTip.ToolTipTitle = "按鈕說明";
            ttTip.ForeColor = System.Drawing.Color.Blue;
            ttTip.SetToolTip(button8, "固定並移動五檔買價");
        }

        private void button7_MouseEnter(object sender, System.EventArgs e)
        {
            ttTip.ToolTipTitle = "按鈕說明";
            ttTip.ForeColor = System.Drawing.Color.Blue;
            ttTip.SetToolTip(button7, "恢復十檔報價");

        }

        private void button18_MouseEnter(object sender, System.EventArgs e)
        {
        }

        private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
        {

        }

        private void dataGrid2_SizeChanged(object sender, System.EventArgs e)
        {
        }

        private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        private void panel10_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        /// <summary>
        /// Places a buy order at the price in textBox2 for the quantity in numericUpDown1. The
        /// selected comboBox3 entry's ID must hold at least seven comma-separated fields, and the
        /// seventh is shown as the product on sordFrm. The order goes out through FlashOrderEvent
        /// with side "B": after sordFrm returns OK when checkBox2 is checked, or at once otherwise.
        /// </summary>
        private void button19_Click(object sender, System.EventArgs e)
        {
            if (textBox2.Text.ToString().Trim() == "")
            {
                MessageBox.Show(this, "請輸入下單價格!", "警告");
                return;
            }

            if (textBox2.Text.ToString().Trim() != "")
            {
                if (!isNumeric(textBox2.Text.ToString()))
                {
                    MessageBox.Show(this, textBox2.Text + "  非數字型態,請重新輸入!!!", "警告");
                    textBox2.Text = "";
                    return;
                }
            }
            // These labels are coloured before the account check, so they stay set even when no
            // entry is selected and the method returns.
            sordFrm.label10.Text = "買進";
            sordFrm.label10.ForeColor = Color.Red;
            sordFrm.label8.ForeColor = Color.Red;
            sordFrm.label1.ForeColor = Color.Red;
            DialogResult result;
            if (comboBox3.SelectedIndex < 0)
                return;
            ListItem item = (ListItem)comboBox3.Items[comboBox3.SelectedIndex];
            string pCFM_ACNT = item.ID.ToString();
            string[] pCFM_ACNT2 = pCFM_ACNT.Split(',');
            string ACNT = pCFM_ACNT2[0].ToString();
            string CLIENT_ID = pCFM_ACNT2[1].ToString();
            string TRUST_ID = pCFM_ACNT2[2].ToString();
            string SUB_ACNT = pCFM_ACNT2[3].ToString();
            string PROD = pCFM_ACNT2[4].ToString();
            string ID_K = pCFM_ACNT2[5].ToString();
             
            string CP = sFunctions.getCP(PROD);//取出產品代號
            string TMExchange = pCFM_ACNT2[6].ToString();
            sordFrm.label8.Text = TMExchange; //商品                    
            sordFrm.label12.Text = numericUpDown1.Value.ToString();    //口數
            sordFrm.label9.Text = "市價";
             
            string Price = "";
            Price = textBox2.Text.ToString().Trim();
            sordFrm.label9.Text = Price;
            string Qty = numericUpDown1.Value.ToString();
            // Buys read their order type from comboBox2 and their open/close condition from
            // comboBox4.
            string ord_kind = ((ListItem)comboBox2.Items[comboBox2.SelectedIndex]).ID.ToString();
            string traCond = ((ListItem)comboBox4.Items[comboBox4.SelectedIndex]).ID.ToString();


            string ordver = chk_dayover();
            if (checkBox2.Checked == true)
            {
                result = sordFrm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (this.FlashOrderEvent != null)
                    {
                        // The typed price reaches the handler through qb.OrderPrice rather than as
                        // an argument, so it must be assigned before the event is raised.
                        qb.OrderPrice = Price;
                        FlashOrderEvent(this.qb, "B", Qty, ord_kind, traCond, ordver, comboBox9.Text);//呼叫外部order程式
                        EventLogs.WriteLine("[Flash]Buy:B," + Qty + "," + ord_kind + "," + traCond + "," + ordver + "," + Price);
                    }
                }
            }
            else
            {
                if (this.FlashOrderEvent != null)
                {
                    qb.OrderPrice = Price;
                    FlashOrderEvent(this.qb, "B", Qty, ord_kind, traCond, ordver , comboBox9.Text);//呼叫外部order程式
                    EventLogs.WriteLine("[Flash]Buy:B," + Qty + "," + ord_kind + "," + traCond + "," + ordver + "," + Price);
                }
            }

        }
   
        /// <summary>
        /// Maps checkBox1 to the "Y" or "N" value passed to the order event as ordver.
        /// </summary>
        private string chk_dayover()
        {
            if (checkBox1.Checked == true)
                return "Y";
            else
                return "N";
        }

        /// <summary>
        /// Mirror of the buy button, with side "S", green labels on sordFrm and the sell-side combo
        /// boxes.
        /// </summary>
        private void button20_Click(object sender, System.EventArgs e)
        {
            if (textBox2.Text.ToString().Trim() == "")
            {
                MessageBox.Show(this, "請輸入下單價格!", "警告");
                return;
            }

            if (textBox2.Text.ToString().Trim() != "")
            {
                if (!isNumeric(textBox2.Text.ToString()))
                {
                    MessageBox.Show(this, textBox2.Text + "  非數字型態,請重新輸入!!!", "警告");
                    textBox2.Text = "";
                    return;
                }
            }
            sordFrm.label10.Text = "賣出";
            sordFrm.label10.ForeColor = Color.Green;
            sordFrm.label8.ForeColor = Color.Green;
            sordFrm.label1.ForeColor = Color.Green;
            DialogResult result;
            if (comboBox3.SelectedIndex < 0)
                return;
            ListItem item = (ListItem)comboBox3.Items[comboBox3.SelectedIndex];
            string pCFM_ACNT = item.ID.ToString();
            string[] pCFM_ACNT2 = pCFM_ACNT.Split(',');
            string ACNT = pCFM_ACNT2[0].ToString();
            string CLIENT_ID = pCFM_ACNT2[1].ToString();
            string TRUST_ID = pCFM_ACNT2[2].ToString();
            string SUB_ACNT = pCFM_ACNT2[3].ToString();
            string PROD = pCFM_ACNT2[4].ToString();
            string ID_K = pCFM_ACNT2[5].ToString();

            string CP = sFunctions.getCP(PROD);//取出產品代號
            string TMExchange = pCFM_ACNT2[6].ToString();
            sordFrm.label8.Text = TMExchange; //商品                    
            sordFrm.label12.Text = numericUpDown1.Value.ToString();    //口數;
            string Price = "";
            Price = textBox2.Text.ToString().Trim();
            sordFrm.label9.Text = Price;
            string Qty = numericUpDown1.Value.ToString();
            // Sells read their order type from comboBox6 and their open/close condition from
            // comboBox5, the sell side's, as a click on a sell price does.
            string ord_kind = ((ListItem)comboBox6.Items[comboBox6.SelectedIndex]).ID.ToString();

            string traCond = ((ListItem)comboBox5.Items[comboBox5.SelectedIndex]).ID.ToString();
            
            string ordver = chk_dayover();
            if (checkBox2.Checked == true)
            {
                result = sordFrm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (this.FlashOrderEvent != null)
                    {
                        qb.OrderPrice= Price;
                        FlashOrderEvent(this.qb, "S", Qty, ord_kind, traCond, ordver, comboBox9.Text);//呼叫外部order程式
                        EventLogs.WriteLine("[Flash]Sell:S," + Qty + "," + ord_kind + "," + traCond + "," + ordver + "," + Price);
                    }
                }
            }
            else
            {
                if (this.FlashOrderEvent != null)
                {
                    qb.OrderPrice= Price;
                    FlashOrderEvent(this.qb, "S", Qty, ord_kind, traCond, ordver, comboBox9.Text);//呼叫外部order程式
                    EventLogs.WriteLine("[Flash]Sell:S," + Qty + "," + ord_kind + "," + traCond + "," + ordver + "," + Price);
                }
            }
        }

        private void panel7_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        /// <summary>
        /// Copies checkBox3's state into tip_flag at click time; toggling the box alone does not
        /// update the flag.
        /// </summary>
        private void button9_Click(object sender, System.EventArgs e)
        {
            if (checkBox3.Checked == true)
            {
                tip_flag = true;
            }
            else
            {
                tip_flag = false;
            }
        }

        /// <summary>
        /// Recomputes with Cal_All, then shows or hides columns 0 and 8 and rebalances widths so
        /// the total stays about the same. With them hidden, columns 1, 2, 4, 6 and 7 take 346
        /// pixels; with them shown, those shrink to 270 and the two extra columns add 74, for 344.
        /// </summary>
        private void checkBox5_CheckedChanged(object sender, System.EventArgs e)
        {
            Cal_All();
            if (checkBox5.Checked == false)
            {
                dataGrid2.Columns[0].Visible = false;  //Signal
                dataGrid2.Columns[8].Visible = false;  //Identify

                dataGrid2.Columns[1].Width = 58;	    //未平倉
                dataGrid2.Columns[2].Width = 65;        //buy3  call
                dataGrid2.Columns[4].Width = 100;       //買單
                dataGrid2.Columns[6].Width = 65;        //賣單
                dataGrid2.Columns[7].Width = 58;	    //未平倉
            }
            else
            {
                dataGrid2.Columns[0].Visible = true;
                dataGrid2.Columns[8].Visible = true;

                dataGrid2.Columns[1].Width = 40;	    //未平倉
                dataGrid2.Columns[2].Width = 50;        //buy3  call
                dataGrid2.Columns[4].Width = 90;        //買單
                dataGrid2.Columns[6].Width = 50;        //賣單
                dataGrid2.Columns[7].Width = 40;	    //未平倉
                dataGrid2.Columns[0].Width = 37;
                dataGrid2.Columns[8].Width = 37;
            }

        }

        private void label8_MouseEnter(object sender, System.EventArgs e)
        {
            ttTip.ToolTipTitle = "按鈕說明";
            ttTip.ForeColor = System.Drawing.Color.Blue;
            ttTip.SetToolTip(button18, "開盤價");
        }

        private void label10_MouseEnter(object sender, System.EventArgs e)
        {
            ttTip.ToolTipTitle = "按鈕說明";
            ttTip.ForeColor = System.Drawing.Color.Blue;
            ttTip.SetToolTip(button18, "最高價");
        }

        private void label9_MouseEnter(object sender, System.EventArgs e)
        {
            ttTip.ToolTipTitle = "按鈕說明";
            ttTip.ForeColor = System.Drawing.Color.Blue;
            ttTip.SetToolTip(button18, "最低價");
        }

        private void button9_Click_1(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Unchecking asks for confirmation, because orders and cancels would then go out without
        /// the sordFrm or MessageBox check. Answering No rechecks the box, which raises this
        /// handler again with Checked true and does nothing.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBox2.Checked == false)
            {
                DialogResult ret = MessageBox.Show("委託(下單、取消）送出前，不會顯示檢核視窗，因此委託單會不經確認立即送出，是否確定不使用檢核視窗?", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (ret == DialogResult.No)
                {
                    checkBox2.Checked = true;
                    return;
                }
            }
        }

        private void checkBox3_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        private void checkBox6_CheckedChanged(object sender, System.EventArgs e)
        {
            dataGrid2_SizeChanged(sender, e);
        }

        /// <summary>
        /// Writes every cell of AllReport to a fixed file path in the system default encoding,
        /// overwriting it. Each cell goes on its own line with a trailing tab, and
        /// WriteLine(Environment.NewLine) ends each row with two line breaks, leaving a blank line.
        /// </summary>
        private void button10_Click(object sender, System.EventArgs e)
        {
            using (StreamWriter sw = new StreamWriter("C:\\xxx.txt", false, System.Text.Encoding.Default))
            {
                foreach (DataRow dr in AllReport.Rows)
                {
                    foreach (DataColumn dc in AllReport.Columns)
                    {
                        sw.WriteLine(dr[dc] + "\t");
                    }
                    sw.WriteLine(Environment.NewLine); // 下一行
                }
            }
        }

        private void button11_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the ladder around the price typed in textBox1. dealprice holds that price only
        /// for the PriceUpdate call and is reset to 0 afterwards; then the timestamps are reset and
        /// checkBox4 is checked again. When the text is not numeric, the method returns with pricht
        /// left false.
        /// </summary>
        private void button14_Click(object sender, System.EventArgs e)
        {
            pricht = false;
            if (!isNumeric(textBox1.Text.ToString()))
            {
                MessageBox.Show(this, textBox1.Text + "  非數字型態,請重新輸入!!!", "警告");
                textBox1.Text = "";
                return;
            }
            dealprice = Convert.ToDouble(textBox1.Text);
            resume_flag = true;
            checkBox4.Checked = false;
            PriceUpdate();
            dealprice = 0;
            DealBoTime2 = DateTime.Now;
            DealBoTime1 = DateTime.Now;
            OrdBoTime1 = DateTime.Now;
            OrdBoTime2 = DateTime.Now;
            checkBox4.Checked = true;
            pricht = true;
        }



        /// <summary>
        /// Press-and-hold repeat: calls button8_Click up to 100 times, 50 ms apart, about five
        /// seconds at most. It pumps messages on each pass so the MouseUp handler or button7 can
        /// clear btn8_flag and end the loop.
        /// </summary>
        private void button8_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            btn8_flag = true;
            for (int x = 0; x < 100; x++)
            {
                if (btn8_flag == false)
                {
                    return;
                }
                button8_Click(sender, e);
                // Without DoEvents the MouseUp message would not be handled until the loop
                // finished, so releasing the button could not stop it.
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        private void button8_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            btn8_flag = false;
        }

        /// <summary>
        /// The same repeat loop for button6_Click_1, ended by clearing btn6_flag.
        /// </summary>
        private void button6_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            btn6_flag = true;
            for (int x = 0; x < 100; x++)
            {
                if (btn6_flag == false)
                {
                    return;
                }
                button6_Click_1(sender, e);
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        private void button6_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            btn6_flag = false;
        }

        /// <summary>
        /// A right click lets the user change this preset quantity through scntFrm. Convert.ToInt16
        /// normalises the entry, e.g. "007" becomes "7", and throws on non-numeric or out-of-range
        /// text. The dialog's box is reset to "0" for its next use.
        /// </summary>
        private void button1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DialogResult DC = scntFrm.ShowDialog();
                if (DC == DialogResult.OK)
                {
                    button1.Text = Convert.ToInt16(scntFrm.textBox1.Text).ToString();
                    scntFrm.textBox1.Text = "0";
                }
            }
        }

        /// <summary>
        /// The same right-click preset editing for button2.
        /// </summary>
        private void button2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DialogResult DC = scntFrm.ShowDialog();
                if (DC == DialogResult.OK)
                {
                    button2.Text = Convert.ToInt16(scntFrm.textBox1.Text).ToString();
                    scntFrm.textBox1.Text = "0";
                }
            }
        }

        /// <summary>
        /// The same right-click preset editing for button3.
        /// </summary>
        private void button3_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DialogResult DC = scntFrm.ShowDialog();
                if (DC == DialogResult.OK)
                {
                    button3.Text = Convert.ToInt16(scntFrm.textBox1.Text).ToString();
                    scntFrm.textBox1.Text = "0";
                }
            }
        }

        /// <summary>
        /// The same right-click preset editing for button12.
        /// </summary>
        private void button12_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DialogResult DC = scntFrm.ShowDialog();
                if (DC == DialogResult.OK)
                {
                    button12.Text = Convert.ToInt16(scntFrm.textBox1.Text).ToString();
                    scntFrm.textBox1.Text = "0";
                }
            }
        }

        /// <summary>
        /// The same right-click preset editing for button13, which also returns focus to the
        /// dialog's text box.
        /// </summary>
        private void button13_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DialogResult DC = scntFrm.ShowDialog();
                if (DC == DialogResult.OK)
                {
                    button13.Text = Convert.ToInt16(scntFrm.textBox1.Text).ToString();
                    scntFrm.textBox1.Text = "0";
                    scntFrm.textBox1.Focus();
                }
            }
        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {
        }

        private void panel11_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        private void SetGrid_Tick(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// SelectionChangeCommitted is raised only for user changes, not for programmatic
        /// SelectedIndex assignments, so TabChange runs only on a user's pick.
        /// </summary>
        private void comboBox1_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            TabChange();
        }
    }
}
