/*
 * Handles the user-interface events and timer work of a trading-grid control. Product combo boxes
 * hold comma-joined key fields in each item's ID; selecting an item splits that ID into a
 * FutureKey and passes it to a selection routine. Background loops hand work back to shared
 * queues: ClickQueWorker1 polls ClickQue and asks its ProgressChanged handler to drain it through
 * DeClickQue. Pricingtimer runs PricingWorker, which can enqueue a "Cal_Net" request on
 * PacketOrderQueue for timer1_Elapsed_1 to consume. Timer callbacks guard themselves with boolean
 * flags so a slow run is not entered twice, and StopAllInput_flag, toggled by button36, locks out
 * keyboard and mouse ordering.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using Jalnotec.Stocks;
using Jalnotec.Client;

namespace DALREBEX.FUNCTION
{
	public partial class Flash5 : System.Windows.Forms.UserControl
	{
		private void comboBox3_DropDownClosed(object sender, System.EventArgs e)
		{
			// Re-closing the list on the item already chosen changes nothing, so the product is
			// not reselected and the point inputs are not cleared.
			if (comboBox3.Text == combo3Value)
				return;
			else
				combo3Value = comboBox3.Text;


			if (comboBox3.SelectedIndex<0)
				return;

			// The ID must hold at least six comma-separated fields; with fewer, the indexing below
			// throws.
			string str = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();

			string[] key = str.Split(',');
			// The fields are read out of order but handed to FutureKey in their original order:
			// "A,B,C,D,E,F" gives FutureKey(A,B,C,D,E,F).
			string key1,key2,key3,key4,key5,key6;
			key1 = key[0].ToString();
			key2 = key[1].ToString();
			key3 = key[3].ToString();
			key4 = key[4].ToString();
			key5 = key[2].ToString();
			key6 = key[5].ToString();
			// Only the last digit of the fourth field is kept, so "13" becomes "3" and "07"
			// becomes "7"; text that is not a 16-bit integer throws.
			if(key3!="")
				key3= (System.Convert.ToInt16(key3) % 10).ToString();

			FutureKey fkey = new FutureKey(key1,key2,key5,key3,key4,key6);
            combSelect(fkey);
			// A new product unlocks the grid and cancels any armed point trigger in
			// checkBox2/textBox4.
			GridLock = false;
			checkBox2.Checked = false;
			textBox4.Text ="";
		}

		private void button34_Click(object sender, System.EventArgs e)
		{
			// InputFlag chooses the quantity control: the text box takes the caption as is, while
			// the numeric control needs a caption that parses as a decimal.
			if (InputFlag)
				textBox1.Text = button34.Text;
			else
				numericUpDown1.Value = System.Convert.ToDecimal(button34.Text);

			// The quick-quantity panel closes and focus returns to the grid so keyboard ordering
			// continues there.
			panel3.Visible = false;
			_flex.Focus();
		}

		private void button34_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A right-click reassigns the button's quantity through the scntFrm dialog instead of
			// applying it.
			if (e.Button == System.Windows.Forms.MouseButtons.Right) 
			{
                System.Windows.Forms.DialogResult rst = scntFrm.ShowDialog();
				if (rst == System.Windows.Forms.DialogResult.OK)
				{
					// In text-input mode the new caption comes from the dialog's box; otherwise it
					// is taken from numericUpDown1's current value. ToInt16 normalises text such
					// as "007" to "7".
					if (InputFlag)
                        button34.Text = System.Convert.ToInt16(scntFrm.textBox1.Text).ToString();
					else
						button34.Text = System.Convert.ToInt16(numericUpDown1.Value.ToString()).ToString();

                    // The dialog box is reset so its next opening starts from "0".
                    scntFrm.textBox1.Text = "0";

				}
			}
		}

		/// <summary>
		/// Same behaviour as button34_Click, using button35's caption.
		/// </summary>
		private void button35_Click_1(object sender, System.EventArgs e)
		{
            if (InputFlag)
                textBox1.Text = button35.Text;
            else
                numericUpDown1.Value = System.Convert.ToDecimal(button35.Text);

            panel3.Visible = false;
			_flex.Focus();
			
		}
 
		/// <summary>
		/// Same right-click reassignment as button34_MouseDown, for button35.
		/// </summary>
		private void button35_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right) 
			{
                System.Windows.Forms.DialogResult rst = scntFrm.ShowDialog();
				if (rst == System.Windows.Forms.DialogResult.OK)
				{
					if (InputFlag)
						button35.Text = System.Convert.ToInt16(scntFrm.textBox1.Text).ToString();
					else
						button35.Text = System.Convert.ToInt16(numericUpDown1.Value.ToString()).ToString();

					scntFrm.textBox1.Text = "0";

				}
			}
		}

       
		private void timer1_Tick(object sender, System.EventArgs e)
		{
		}

		private void ClickQueWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			BackgroundWorker bgThrd = (BackgroundWorker) sender;
			// The worker never dequeues; it only reports, so all access to ClickQue happens in the
			// ProgressChanged handler. The 1 ms sleep keeps the poll from spinning a core.
			while (!bgThrd.CancellationPending)
			{
				if (ClickQue.Count != 0)
					ClickQueWorker1.ReportProgress(0);

				System.Threading.Thread.Sleep(1);
			}
			
			// Marking the run as cancelled lets a RunWorkerCompleted handler see Cancelled as
			// true.
			if (bgThrd.CancellationPending)
			{
				e.Cancel = true;
			}
		}

		private void ClickQueWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			int i;
			int iTmpCnt = 0;
			// The count is taken once, so items queued while draining wait for the next progress
			// report; the live Count check stops early if the queue empties.
			int cnt = ClickQue.Count;
			for (i=0;((i< cnt) && (ClickQue.Count >0));i++)
			{
				// A failing item is logged and skipped, and it does not count toward the limit
				// below.
				try
				{
					DeClickQue();
					iTmpCnt ++;
				}
				catch (System.Exception Err)
				{
					Jalnotec.Common.EventLogs.WriteLine("[Flash5]ClickQueWorker1_ProgressChanged Exception : "+Err.Message);
				}

				// The cap applies only when iQueCnt_LimitSet is positive: with a limit of 5 and 12
				// items queued, five successful dequeues run and the other seven wait for a later
				// report.
				if ((iQueCnt_LimitSet>0) && ( iTmpCnt >= iQueCnt_LimitSet))
				{
					Jalnotec.Common.EventLogs.WriteLine("[Flash5]ClickQueWorker1_ProgressChanged 'for' break :  quecnt="+iTmpCnt.ToString()+" iQueCnt_LimitSet="+iQueCnt_LimitSet.ToString());
					break;
				}

			}
		}

		private void PricingWorker()
		{
            
			try
			{
                // When dpGet is false, the lag between the data time and the last display and the
                // time since the last display are recorded, and nothing else runs while no quote
                // object exists.
                if (!dpGet)
                {
                    diff_data = dataTime.Subtract(displayTime);
                    diff_display = System.DateTime.Now.Subtract(displayTime);

                    if ((QuoteObject == null))
                        return;
                }
                displayTime = System.DateTime.Now;

                // PriUpdate_flag marks an update in progress; each return after this point clears
                // it first.
                PriUpdate_flag = true;

                // The price ladder is built only once, on the first run with a nonzero deal price;
                // while dealprice is 0 the method leaves and retries on the next tick.
                if (PriceTable.Rows.Count == 0)
                {
                    ExDealPrice();
                    if (dealprice == 0)
                    {
                        PriUpdate_flag = false;
                        return;
                    }
                    BoundDeal();
                    _flexSizeChk();
                    SetDealPrice();
                    SetFivePRice();
                }

                if ((QuoteObject == null))
                {
                    PriUpdate_flag = false;
                    return;
                }


                double cal_tmp = 0;
                // The "##,###.##" pattern turns 12345.678 into "12,345.68" and turns 0 into an
                // empty string.
                label1.Text = dealavg.ToString("##,###.##");

                // Floating profit is shown only after cal_tick and an average price are known;
                // comboBox7 resets cal_tick to 0, which hides it again.
                if (cal_tick > 0 && dealavg > 0)
                {

                    // The net position is buys minus sells minus mon395_cnt. Long: bought 5, sold
                    // 2, price 100, average 98, tick 50 gives (100-98)*3*50 = 300, shown in red.
                    if (BTdealcnt - STdealcnt - mon395_cnt > 0)
                    {
                        cal_tmp = (dealprice - dealavg) * Math.Abs(BTdealcnt - STdealcnt - mon395_cnt)*cal_tick;
                        if (System.Convert.ToDouble(cal_tmp) > 0)
                        {
                            label3.ForeColor = System.Drawing.Color.Red;
                            label3.Text = cal_tmp.ToString("##,###");
                        }
                        else if (System.Convert.ToDouble(cal_tmp) < 0)
                        {
                            label3.ForeColor = System.Drawing.Color.DarkGreen;
                            label3.Text =  cal_tmp.ToString("##,###");
                        }
                        else
                        {
                            // "##,###" formats zero as an empty string, so the text is replaced by
                            // " 0".
                            label3.ForeColor = System.Drawing.Color.DarkGreen;
                            label3.Text = cal_tmp.ToString("##,###");
                            if (cal_tmp == 0)
                                label3.Text = " 0";
                        }
                    }
                    else
                    {
                        // Short or flat: net -2, average 100, price 103, tick 50 gives
                        // (100-103)*2*50 = -300, shown in dark green.
                        cal_tmp = (dealavg - dealprice) * Math.Abs(BTdealcnt - STdealcnt - mon395_cnt)*cal_tick;
                        if (System.Convert.ToDouble(cal_tmp) > 0)
                        {
                            label3.ForeColor = System.Drawing.Color.Red;
                            label3.Text = cal_tmp.ToString("##,###");
                        }
                        else if (System.Convert.ToDouble(cal_tmp) < 0)
                        {
                            label3.ForeColor = System.Drawing.Color.DarkGreen;
                            label3.Text = cal_tmp.ToString("##,###");
                        }
                        else
                        {
                            label3.ForeColor = System.Drawing.Color.DarkGreen;
                            label3.Text = cal_tmp.ToString("##,###");
                        }
                        if (cal_tmp == 0)
                            label3.Text = " 0";
                    }
                }
                PriUpdate_flag = false;
                // Non-empty label text that isNumeric rejects queues one Cal_Net request for
                // timer1_Elapsed_1.
                if ((!isNumeric(label3.Text.ToString())) && (label3.Text.ToString() != ""))
                    PacketOrderQueue.Enqueue("Cal_Net");

                // The window title is restored from bPrdname, which keeps any hot-key prefix set
                // by button36_Click_1.
                if (this.Parent != null)
                    this.Parent.Text = bPrdname;
            }
			catch(System.Exception Err)
			{
				Jalnotec.Common.EventLogs.WriteLine("[Flash5]PricingWorker Exception : "+Err.ToString());
			}
		}

		private void timer1_Elapsed_1(object sender, System.Timers.ElapsedEventArgs e)
		{
			// A System.Timers timer can fire again while the previous callback is still running;
			// timer1Flag makes the overlapping call return at once.
			if (!timer1Flag)
			{
				timer1Flag = true;

				try
				{
					if (PacketOrderQueue.Count!=0)
					{
						string strDeQue ="";
						int k;
						// The queue length is taken once, and Cal_Net runs once for each entry
						// dequeued, whatever its text: three queued requests mean three calls.
						int cnt = PacketOrderQueue.Count;
						for (k=0;((k<cnt)&& (PacketOrderQueue.Count >0));k++)
						{
							strDeQue = (string)PacketOrderQueue.Dequeue();
							// A failing Cal_Net is logged and the loop goes on to the next entry.
							try
							{
								Cal_Net();
							}
							catch(System.Exception Err)
							{
								Jalnotec.Common.EventLogs.WriteLine("[Flash5]timer1_Elapsed_1:" + Err.ToString());
							}

						}
					}
				}
				catch(System.Exception Err)
				{
					Jalnotec.Common.EventLogs.WriteLine("[Flash5]timer1_Elapsed_1:" + Err.ToString());
					timer1Flag =false;
				}
				// The guard is cleared on both the normal and the exception path.
				timer1Flag = false;
			}
		}

		private void Pricingtimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
            // Pricingtimer_flag is true when idle. It is cleared during the run so overlapping
            // ticks skip. PricingWorker catches its own exceptions, so the flag is set back after
            // each run.
            if (Pricingtimer_flag)
            {
                Pricingtimer_flag = false;
                PricingWorker();
                Pricingtimer_flag = true;
            }
		}

		private void comboBox1_SelectionChangeCommitted(object sender, System.EventArgs e)
		{            
			TabChange();			           
		}


        /// <summary>
        /// Rebuilds comboBox7 from the UserChooseList table whose index equals comboBox1's selected
        /// index.
        /// </summary>
        private void TabChange()
        {
            int GroupId = comboBox1.SelectedIndex;
            if (GroupId < 0)
                return;

            // An empty group leaves comboBox7's current items in place.
            if (UserChooseList.Tables[GroupId].Rows.Count == 0)
                return;
            
            comboBox7.Items.Clear();
            string value="";
            string strItem="";

            for (int i = 0; i < UserChooseList.Tables[GroupId].Rows.Count; i++)
            {
                // Rows whose fourth and fifth key fields are both "0" are left out of the list.
                if( ( UserChooseList.Tables[GroupId].Rows[i][4].ToString()=="0") &&
                    ( UserChooseList.Tables[GroupId].Rows[i][5].ToString()=="0") )
                {
                    continue;
                }
                    
                // The ID layout is the one comboBox7_DropDownClosed splits; fields 4 and 5 are
                // padded to two digits, so "3" and "7" become "03" and "07".
                value=UserChooseList.Tables[GroupId].Rows[i][1].ToString() + "," +
                    UserChooseList.Tables[GroupId].Rows[i][2].ToString() + "," +
                    UserChooseList.Tables[GroupId].Rows[i][3].ToString() + "," +
                    UserChooseList.Tables[GroupId].Rows[i][4].ToString().PadLeft(2,'0') + "," +
                    UserChooseList.Tables[GroupId].Rows[i][5].ToString().PadLeft(2,'0') + "," +
                    UserChooseList.Tables[GroupId].Rows[i][6].ToString();

                 // The display text joins column 0 and column 7 directly, with no separator.
                 strItem = UserChooseList.Tables[GroupId].Rows[i][0].ToString()+UserChooseList.Tables[GroupId].Rows[i][7].ToString();
                ListItem item = new ListItem(value,strItem);
                comboBox7.Items.Add(item);
            }
            // Selecting the first item lets a closed drop-down act on a product without further
            // user choice.
            if (comboBox7.Items.Count == 0)
                return;
            else
                comboBox7.SelectedIndex = 0;                    
        }

		private void comboBox7_DropDown(object sender, System.EventArgs e)
		{
			// The list is filled lazily the first time it opens empty.
			if (comboBox7.Items.Count == 0 )
				TabChange();
		}

		private void comboBox7_DropDownClosed(object sender, System.EventArgs e)
		{
			if (comboBox7.SelectedIndex<0)
				return;

			if (comboBox7.Items[comboBox7.SelectedIndex].ToString()== "" )
				return;

			// The split matches comboBox3_DropDownClosed, except that the fourth field is passed
			// through without reducing it to one digit.
			string str = ((ListItem)comboBox7.Items[comboBox7.SelectedIndex]).ID.ToString();

			string[] key = str.Split(',');
			string key1,key2,key3,key4,key5,key6;
			key1 = key[0].ToString();
			key2 = key[1].ToString();
			key3 = key[3].ToString();
			key4 = key[4].ToString();
			key5 = key[2].ToString();
			key6 = key[5].ToString();
			FutureKey fkey = new FutureKey(key1,key2,key5,key3,key4,key6);
            ProdSelect(fkey);
            // Exchange "TIM" titles use TWFProdGroup with the strike divided by 10000 (185000000
            // gives 18500); other exchanges use WorldFProdGroup. Both append "-" and comboBox9's
            // text.
            if (fkey.StringExchangeID.ToString().Trim() != "TIM")
			{
				if (this.Parent != null)
				{
					this.Parent.Text = WorldFProdGroup(fkey.StringCommodityID, fkey.bSettlementYear.ToString(), fkey.bSettlementMonth.ToString(), fkey.StringOption.ToString());
					this.Parent.Text = this.Parent.Text+"-"+comboBox9.Text;
				}
			}
			else if (this.Parent != null)
			{
				this.Parent.Text = TWFProdGroup(fkey.StringCommodityID, fkey.bSettlementYear.ToString(), fkey.bSettlementMonth.ToString(), fkey.StringOption.ToString(), System.Convert.ToString(System.Convert.ToDouble(fkey.StrikePrice)/10000));
				this.Parent.Text = this.Parent.Text+"-"+comboBox9.Text;
			}
			
			// Zeroing cal_tick hides the floating profit in PricingWorker until cal_tick is set
			// again.
			GridLock = false;
			cal_tick = 0;
		}

		private void button11_Click_1(object sender, System.EventArgs e)
		{
			// While input is locked the button only shows a warning and leaves the point trigger
			// armed.
			if (StopAllInput_flag)
			{
				System.Windows.Forms.MessageBox.Show(this,"鍵盤及滑鼠已鎖定","警告");
				return;
			}
			checkBox2.Checked = false;
			textBox4.Text ="";
			// The stop callback is optional; it runs only when something has been assigned to it.
			if (progStopCallback!=null)
				progStopCallback();
		}

		private void checkBox2_CheckedChanged_1(object sender, System.EventArgs e)
		{
			// Arming requires a numeric point value; unchecking here raises this handler again
			// with Checked false, and that second pass clears textBox4.
			if( ( checkBox2.Checked == true)&& !isNumeric(textBox4.Text.ToString()))
			{
				System.Windows.Forms.MessageBox.Show(this,"點數: "+ textBox4.Text + "  非數字型態,請重新輸入!!!","警告"); 
				checkBox2.Checked = false;
				return;
			}
            if (checkBox2.Checked == false)
                textBox4.Text = "";
		}

		/// <summary>
		/// Public entry that disarms the point trigger the same way as button11, without the lock
		/// check or callback.
		/// </summary>
		public void ProgStop()
		{
            checkBox2.Checked = false;
			textBox4.Text ="";	
		}

		private void comboBox9_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // The combo's text is the key into ClientLoginList, and the chosen login becomes
            // current before OI, fills and net are recomputed in that order.
            ClientLogin.CurrentClientLogin =(ClientLogin)ClientLogin.ClientLoginList[((System.Windows.Forms.ComboBox)sender).Text];
            GetOI(); 
			Fill_All();
			Cal_Net();
			checkBox2.Checked = false;
			textBox4.Text ="";
			_flex.Focus();
		}

		private void comboBox9_DropDownClosed(object sender, System.EventArgs e)
		{
			_flex.Focus();
		}

		private void Cal_OI()
		{
			try 
			{
				
				// With no OI data set loaded, htOIProd keeps its previous contents.
				if (GALDELOR.GlobalVInfo.ReferenceData.dsOI == null)
					return;

				GLprd = GALDELOR.GlobalVInfo.ReferenceData.dsOI.Tables[0];

				DataSet ds = new DataSet();
				DataSetHelper op01Help = new DataSetHelper(ref ds); 
				string destTable = "GL";
				System.Data.DataTable tmpDT;
				// Rows with any buy or sell option quantity are grouped by commodity, month,
				// strike and call/put, taking the max of each output column.
				tmpDT = op01Help.SelectGroupByInto(destTable,GLprd,"max(COMNO),max(COMYM),max(STKPRC),max(CALLPUT),max(BSOPTQTY),max(SSOPTQTY),max(BSOPTPRC),max(SSOPTPRC)  "," BSOPTQTY > 0 or SSOPTQTY > 0", "COMNO,COMYM,STKPRC,CALLPUT");
                // htOIProd is rebuilt keyed 0..n-1, each value being the eight grouped fields
                // joined with '|'.
                htOIProd.Clear();
                for (int sub = 0; sub < tmpDT.Rows.Count; sub++)
                {
                    htOIProd.Add(sub, tmpDT.Rows[sub][0].ToString().Trim()
                        + "|" + tmpDT.Rows[sub][1].ToString().Trim()
                        + "|" + tmpDT.Rows[sub][2].ToString().Trim()
                        + "|" + tmpDT.Rows[sub][3].ToString().Trim()
                        + "|" + tmpDT.Rows[sub][4].ToString().Trim()
                        + "|" + tmpDT.Rows[sub][5].ToString().Trim()
                        + "|" + tmpDT.Rows[sub][6].ToString().Trim()
                        + "|" + tmpDT.Rows[sub][7].ToString().Trim());
                } 
			}
			catch(System.Exception Err)
			{
				Jalnotec.Common.EventLogs.WriteLine("[Flash5]Cal_OI Exception : "+Err.Message);
			}
		}

		private void button36_Click(object sender, System.EventArgs e)
		{
            string destTable = "Reports";            

			System.Data.DataTable buyDT, sellDT;
			DataSet ds1 = new DataSet();
			DataSet ds2 = new DataSet();
			DataSetHelper help1 = new DataSetHelper(ref ds1); 
			DataSetHelper help2 = new DataSetHelper(ref ds2); 

			System.Collections.Hashtable start = new System.Collections.Hashtable();
			System.Collections.Hashtable end = new System.Collections.Hashtable();
			start.Clear();
			end.Clear();

			// Buy reports become nine pipe-joined fields plus four "0" placeholders, keyed by
			// position.
			buyDT = help1.SelectGroupByInto(destTable,AllReport,
				" (showordtime), (comno), (comym) , (cp) , (stkprice), (ordtype), (ps), (utprice), (qty)",
				" ps='B' ","ReportTime,ordno");
			if(buyDT.Rows.Count>0)
			{
				string reportstr = "";
				for(int k=0;k<buyDT.Rows.Count;k++)
				{
					reportstr = buyDT.Rows[k][0].ToString().Trim()
						+"|"+buyDT.Rows[k][1].ToString().Trim()
						+"|"+buyDT.Rows[k][2].ToString().Trim()
						+"|"+buyDT.Rows[k][3].ToString().Trim()
						+"|"+buyDT.Rows[k][4].ToString().Trim()
						+"|"+buyDT.Rows[k][5].ToString().Trim()
						+"|"+buyDT.Rows[k][6].ToString().Trim()
						+"|"+buyDT.Rows[k][7].ToString().Trim()
						+"|"+buyDT.Rows[k][8].ToString().Trim()
						+"|0|0|0|0";
					start.Add(k,reportstr);
				}
			}

			sellDT = help2.SelectGroupByInto(destTable,AllReport,
				" (showordtime), (comno), (comym) , (cp) , (stkprice), (ordtype), (ps), (utprice), (qty)",
				" ps='S' ","ReportTime,ordno");
			if(sellDT.Rows.Count>0)
			{
				string report1 = "";
				for(int l=0;l<sellDT.Rows.Count;l++)
				{
					report1 = sellDT.Rows[l][0].ToString().Trim()
						+"|"+sellDT.Rows[l][1].ToString().Trim()
						+"|"+sellDT.Rows[l][2].ToString().Trim()
						+"|"+sellDT.Rows[l][3].ToString().Trim()
						+"|"+sellDT.Rows[l][4].ToString().Trim()
						+"|"+sellDT.Rows[l][5].ToString().Trim()
						+"|"+sellDT.Rows[l][6].ToString().Trim()
						+"|"+sellDT.Rows[l][7].ToString().Trim()
						+"|"+sellDT.Rows[l][8].ToString().Trim()
						+"|0|0|0|0";
					end.Add(l,report1);
				}
			}

			// Buys and sells are paired by position, up to the shorter list.
			for (int i = 0; i<end.Count && i<start.Count; i++)
			{
				string[] str2 = end[i].ToString().Split('|');
				string str = start[i].ToString() ;

				string[] DetailInfo1 = str.Split('|');
				
				System.DateTime eTime = System.Convert.ToDateTime(str2[0].ToString());
				System.DateTime bTime = System.Convert.ToDateTime(DetailInfo1[0].ToString());
				// A pair is settled only when the sell time is later than the buy time.
				if(System.DateTime.Compare(eTime,bTime) > 0 )
				{
					double as1 = System.Convert.ToDouble(str2[7].ToString());
					double bs = System.Convert.ToDouble(DetailInfo1[7].ToString());
					double sellQty = System.Convert.ToDouble(str2[8].ToString());
					double ends = System.Convert.ToDouble(DetailInfo1[8].ToString());
					double profit=0;
					// A sell covering the buy quantity gives profit (sell price - buy price) * buy
					// quantity * 200: selling at 105 against a buy at 100 for 2 lots gives 2000.
					// The matched quantity and profit go into the last two fields.
					if(sellQty >= ends)
					{	
						profit=(as1-bs)*ends*200;
						string tmpString1 = str2[0].ToString().Trim()
							+"|"+str2[1].ToString().Trim()
							+"|"+str2[2].ToString().Trim()
							+"|"+str2[3].ToString().Trim()
							+"|"+str2[4].ToString().Trim()
							+"|"+str2[5].ToString().Trim()
							+"|"+str2[6].ToString().Trim()
							+"|"+str2[7].ToString().Trim()
							+"|"+str2[8].ToString().Trim()
							+"|0|0|"
							+ends.ToString()
							+"|"+profit.ToString(); 
						end[i] = tmpString1;

						string tmpString2 = DetailInfo1[0].ToString().Trim()
							+"|"+DetailInfo1[1].ToString().Trim()
							+"|"+DetailInfo1[2].ToString().Trim()
							+"|"+DetailInfo1[3].ToString().Trim()
							+"|"+DetailInfo1[4].ToString().Trim()
							+"|"+DetailInfo1[5].ToString().Trim()
							+"|"+DetailInfo1[6].ToString().Trim()
							+"|"+DetailInfo1[7].ToString().Trim()
							+"|"+DetailInfo1[8].ToString().Trim()
							+"|0|0|"
							+ends.ToString()
							+"|0"; 
						start[i] = tmpString2;

					}
				}
			}
		}

		private void numericUpDown1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Increment is set to 0 so the control's own wheel step adds nothing and this handler
			// steps by exactly 1; a click sets it back to 1.
			numericUpDown1.Increment = 0;
			if( e.Delta > 0)
			{
				numericUpDown1.Value = numericUpDown1.Value + 1;
				textBox1.Text = numericUpDown1.Value.ToString();
			}

			else
			{
				// Scrolling down stops at zero, so the value never goes negative.
				if (numericUpDown1.Value == 0)
					return;
				numericUpDown1.Value = numericUpDown1.Value - 1;
				
				if (numericUpDown1.Value < 0 )
					numericUpDown1.Value = 0;
				textBox1.Text = numericUpDown1.Value.ToString();
			}
		}

		private void numericUpDown1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void numericUpDown1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void numericUpDown1_Click_1(object sender, System.EventArgs e)
		{
			numericUpDown1.Increment = 1;
		}

		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
		{
			// A rejected value restores the text saved before the last keystroke.
			if (!isNumeric(numericUpDown1.Value.ToString()))
			{
				textBox1.Text = bef_textBox1;
				_flex.Focus();
				return;
			}

			textBox1.Text = numericUpDown1.Value.ToString();

		}

		private void label5_MouseEnter(object sender, System.EventArgs e)
		{
			ttTip.ToolTipTitle  = "檔位數";
			ttTip.ForeColor = System.Drawing.Color.Blue;
			ttTip.SetToolTip(label5,"目前買價: " + BBeter + " 賣價: "+SBeter);
		}

		/// <summary>
		/// KeyDown saves the text before each keystroke; text that isNumeric rejects is put back,
		/// which raises this handler again with the old text.
		/// </summary>
		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			if (!isNumeric(textBox1.Text.ToString()))
			{
				textBox1.Text = bef_textBox1;
				_flex.Focus();
			}
		}

		private void textBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bef_textBox1 = textBox1.Text.ToString();
		}

		private void _flex_SelChange(object sender, System.EventArgs e)
		{
			// The selected row is pinned to the row recorded at the last key press, so mouse
			// selection cannot move it.
			_flex.RowSel = _flex_rowcnt;
		}

		private void _flex_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			_flex_rowcnt = _flex.RowSel;
		}

		private void button36_MouseEnter(object sender, System.EventArgs e)
		{
			if (StopAllInput_flag)
			{
				ttTip.ToolTipTitle  = "鍵盤下單功能";
				ttTip.ForeColor = System.Drawing.Color.Blue;
				ttTip.SetToolTip(button36,"鍵盤,滑鼠下單功能全取消");
				return ;
			}
			ttTip.ToolTipTitle  = "鍵盤下單功能";
			ttTip.ForeColor = System.Drawing.Color.Blue;
			ttTip.SetToolTip(button36,"鍵盤下單功能已啟動");
		}
		
		/// <summary>
		/// One-shot: the timer disables itself and returns both quantity inputs from highlight
		/// colours to black on white.
		/// </summary>
		private void DownCunt_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			_flex.Focus();
			DownCunt.Enabled = false;
			NumDownCunt = false;
			textBox1.BackColor = System.Drawing.Color.White;
			textBox1.ForeColor = System.Drawing.Color.Black;
			numericUpDown1.BackColor = System.Drawing.Color.White;
			numericUpDown1.ForeColor = System.Drawing.Color.Black;
		}

		private void _flex_MouseEnterCell(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Column 10 clears checkBox4; any other column sets it and colours the quantity inputs
			// blue until DownCunt resets them.
			if(e.Col == 10)
			{
				if (checkBox4.Checked)
					checkBox4.Checked = false;
				else
					return;
			}
			else
			{
				if (!checkBox4.Checked)
					checkBox4.Checked = true;
				textBox1.BackColor = System.Drawing.Color.White;
				textBox1.ForeColor = System.Drawing.Color.Blue;
				numericUpDown1.BackColor = System.Drawing.Color.White;
				numericUpDown1.ForeColor = System.Drawing.Color.Blue;
			}
		}

		private void Report_Retry_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			try
			{
				// One retry per arming: the flag is cleared before Cal_Net and the timer is
				// stopped afterwards, on both success and failure.
				if (!Report_Retry_flag)
					return;
				Report_Retry_flag = false;
				Cal_Net();		
				Report_Retry.Enabled = false;
			}
			catch(System.Exception Err)
			{
				Report_Retry.Enabled = false;
				Jalnotec.Common.EventLogs.WriteLine("[Flash5]Report_Retry_Elapsed Exception : "+Err.Message);
			}
		}
		private void button36_Click_1(object sender, System.EventArgs e)
		{
            // A plain EventArgs, as from PerformClick or a keyboard press of the button, has this
            // type name and is ignored; a mouse click passes MouseEventArgs and toggles the lock.
            if (e.ToString() == "System.EventArgs")
                return;
			// The caption shows the state. Unlocking re-enables the grid and swaps the title
			// prefix. Both prefixes are stripped before one is added, so they never stack.
			// bPrdname keeps the new title for PricingWorker.
			if(button36.Text == "禁")
			{
				button36.Text = "鍵";
				StopAllInput_flag = false;
				button36.BackColor = System.Drawing.Color.Red;
				button36.ForeColor = System.Drawing.Color.Yellow;
				this.Parent.Text = this.Parent.Text.Replace("輸入失效-","");
				_flex.Enabled = true;
				Hotkey_String = "已啟動熱鍵-";
				button36.Visible = true;
				this.Parent.Text = Hotkey_String + this.Parent.Text;
                bPrdname = this.Parent.Text;
				return;
			}

			button36.Text = "禁";
			StopAllInput_flag = true;
			button36.BackColor = System.Drawing.Color.Black;
			button36.ForeColor = System.Drawing.Color.Yellow;
			_flex.Enabled = false;
			this.Parent.Text = this.Parent.Text.Replace("已啟動熱鍵-","");
			this.Parent.Text = this.Parent.Text.Replace("輸入失效-","");
			CanlBefOrder_String = "輸入失效-";
            this.Parent.Text = CanlBefOrder_String + this.Parent.Text;
            bPrdname = this.Parent.Text;
			return;
		}

		private void CenterSetTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			try
			{
				// "{0:0." is five characters, so padding to sDeator+5 adds sDeator zeros: sDeator
				// 2 gives "{0:0.00}". The timer then turns itself off, making this a one-shot.
				string format = "{0:0.".ToString().PadRight((int)sDeator + 5, '0') + "}";
				GridCenter(format);
				CenterSetTimer.Enabled = false;
			}
			catch(System.Exception Err)
			{
				CenterSetTimer.Enabled = false;
				Jalnotec.Common.EventLogs.WriteLine("[Flash5]CenterSetTimer_Elapsed Exception : "+Err.Message);
			}
		}

		private void OIOrderSend()
		{
			string buysell = "B";
			string qty = "0";
			string ibgno = "1";

			try
			{
				// A zero or missing net OI sends nothing.
				if (label6.Text == "0" || label6.Text == "--")
					return;

				if (label6.Text.IndexOf('-')!=-1 )// 淨OI為負
				{
					buysell = "B";
					// The sign is dropped for the quantity, so "-3" sends 3. A value with neither
					// sign leaves side "B" and quantity "0".
					qty = System.Convert.ToString(Math.Abs(System.Convert.ToInt16(label6.Text)));
				}
				else if (label6.Text.IndexOf('+')!=-1)
				{
					buysell = "S";
					qty = System.Convert.ToString(Math.Abs(System.Convert.ToInt16(label6.Text)));
				}


                string chkdayover = chk_dayover();

				// The first '|' segment of the selected account's ID is passed as the setting
				// date.
				string str = ((ListItem)comboBox9.Items[comboBox9.SelectedIndex]).ID.ToString();

				string[] seg = str.Split('|');
				string TmpsettingDate = seg[0].ToString();

				// Price "0" with the MKT order type sends a market order.
				Board.OrderPrice = "0";

				// The order callback runs asynchronously, so its exceptions are not caught by this
				// method's try block.
				flashOrderCallback.BeginInvoke(Board,buysell,qty,ibgno,"N",chkdayover,comboBox9.Text,TmpsettingDate, GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum.MKT,null,null,null);

				Jalnotec.Common.EventLogs.WriteLine("[Flash5]OI_OrderSend() : Buy/Sell = "+buysell+" , QTY = "+qty);
			}
			catch(System.Exception Err)
			{
				Jalnotec.Common.EventLogs.WriteLine("[Flash5]OIOrderSend Exception : "+Err.Message);
			}
		}


	private void button37_Click(object sender, System.EventArgs e)
	{
		string str = ((ListItem)comboBox3.Items[comboBox3.SelectedIndex]).ID.ToString();

		string[] key = str.Split(',');
		string key_exchangeID= key[0].ToString();
		string ProductID;

		// The product code comes from fenrenoSwitch for non-"TIM" exchanges, or is read as ASCII
		// from the board's key for "TIM".
		if (key_exchangeID != "TIM") 
			ProductID = fenrenoSwitch.getCommodityID(Board).Trim();
		else
			ProductID =System.Text.Encoding.ASCII.GetString(Board.fKey.CommodityID).Trim();
		string qbsettingDate = Board.SettingDate.Trim();
		// Only FITX and STW open the OI form, and only once; while FITX_STW_OI_FORM is set, later
		// clicks do nothing.
		if (ProductID == "FITX" || ProductID == "STW")
		{
			if (FITX_STW_OI_FORM == null)
			{
				FITX_STW_OI_FORM = new FITX_STW_OI(ref AllReport, ProductID, qbsettingDate);
				FITX_STW_OI_FORM.Show();
			}
		}
	}

		
private void _flex_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
{
	// Focus tracking runs only while bMoveFocusRec is set; each move first clears the focus cell.
	if (!bMoveFocusRec)
		return;
	iFocusRow = -1;
	iFocusCol = -1;
	bool bColSelected = false;
	// Only data rows (row 2 and below) in columns 7, 8, 12 or 13 can become the focus cell.
	if (_flex.MouseRow >= 2)
	{
		switch(_flex.MouseCol) 
		{
			case 7:
			case 8:				
			case 12:					
			case 13:
				bColSelected = true;
				break;
		}
	}
	if (bColSelected)
	{
		if (_flex.MouseRow >= 2)
		{
			switch(_flex.MouseCol) 
			{
				case 7:
				case 8:				
				case 12:					
				case 13:
					iFocusRow = _flex.MouseRow;
					iFocusCol = _flex.MouseCol;
					break;
			}
		}			     
	}
	// The grid repaints only when the pointer is over one of those cells; leaving them clears the
	// focus without a repaint.
	if (iFocusRow!=-1 && iFocusCol!=-1)
		_flex.Refresh();
}
	}
}
