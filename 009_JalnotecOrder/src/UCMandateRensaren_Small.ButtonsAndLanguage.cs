/*
 * Turns the order-entry panels for world futures and options into pending order rows in the shared
 * GLMutiOrder DataTable, and handles the rest of the panel's buttons, labels and language
 * switching. A save click first checks the account right with UserLvlCheck, then checks required
 * fields, then a *MutiOrder method builds and appends one row, and finally the OrderInsert event
 * is raised with "GL" if anyone subscribes. Logging is split in two: WriteLogFile only appends
 * timestamped text to the WriteLogFileStr buffer, and the timer handler WriteLogFile_Elapsed
 * writes that buffer to a daily file, using WriteLogFileFlag to skip overlapping ticks. The send
 * buttons start a worker thread held in thdTemp together with OrderTimer, and ChangeLanguage
 * relabels every control from a loaded resource file.
 */
using System;
using System.Drawing;
using System.Data;
using System.IO;
using System.Net.Sockets;
using Jalnotec.Common;
using System.Threading;
using Jalnotec.Messages;
using Jalnotec.Stocks;
using Jalnotec.Client;
using System.Windows.Forms;
using FSCAPIATLLib;
using System.Text;
using SourceGrid2;
using SourceGrid2.Cells.Real;


namespace Jalnotec.Order
{
	public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Builds one world-futures row from the current panel values and appends it to
        /// GLMutiOrder. It does no validation of its own. Prices are stored as text. A whole part
        /// and a fraction are joined with an apostrophe, so "95" and "12" give "95'12". When the
        /// contract's quote format is "4", that value is replaced with a decimal quarter form
        /// further down.
        /// </summary>
        private void GLFutureMutiOrder()
        {
            string price_option1;
            // The quote format is looked up with the full combo text, not just the code. Only the
            // value "4" changes how the price columns are built below.
            price_option1 = FuturecomymChk.Getminprc2(comboBoxWorldFutureName.Text);
            
            System.Data.DataRow drNew;            
            drNew = GLMutiOrder.NewRow();
            // Only the text before the first space is kept as the contract code, so "ABC Some
            // name" gives "ABC". Text with no space is used whole.
            drNew["comno"] = comboBoxWorldFutureName.Text.Split(' ')[0];
            drNew["comym"] = comboBoxWorldFutureMonth.Text;
            // If neither radio button is checked, the ps column is not assigned for this row.
            if (radioButtonBuyWorld.Checked == true)
            {
                drNew["ps"] = "買";
            }
            else if (radioButtonSellWorld.Checked == true)
            {
                drNew["ps"] = "賣";
            }
            drNew["price"] = textBoxWorldFuturePrice.Text;

            // The apostrophe form is written only when a fraction was entered. Otherwise the price
            // stays as the plain whole-part text set just above.
            if (textBoxWorldFuturePrice2.Text != "")
            {
                        drNew["price"] = textBoxWorldFuturePrice.Text + "'" + textBoxWorldFuturePrice2.Text;
            }

            drNew["tprice"] = textTriggerPrice.Text;

            if (textTriggerPrice2.Text != "")
            {
                    drNew["tprice"] = textTriggerPrice.Text + "'" + textTriggerPrice2.Text;
            }



		//以下是處理4進位報價格式的報價內容
		if (price_option1 == "4")
		{
		// In the quarter format the fraction box holds a count of quarters rather than a
		// numerator. For example, "101" with "3" becomes "101.75", and "4" or "0" both become
		// "101.0". Any other fraction text keeps the apostrophe form written earlier.
		if (this.textBoxWorldFuturePrice2.Text == "1")
                {
                        drNew["price"] = textBoxWorldFuturePrice.Text + ".25";
                }
                if (this.textBoxWorldFuturePrice2.Text == "2")
                {
                        drNew["price"] = textBoxWorldFuturePrice.Text + ".5";
                }
                if (this.textBoxWorldFuturePrice2.Text == "3")
                {
                        drNew["price"] = textBoxWorldFuturePrice.Text + ".75";
                }
                if (this.textBoxWorldFuturePrice2.Text == "4")
                {
                        drNew["price"] = textBoxWorldFuturePrice.Text + ".0";
                }
			if (this.textBoxWorldFuturePrice2.Text == "0")
                {
                        drNew["price"] = textBoxWorldFuturePrice.Text + ".0";
                }



		// The trigger price gets the same quarter mapping, for example "2050" with "1" becomes
		// "2050.25".
		if (this.textTriggerPrice2.Text == "1")
                {
                        drNew["tprice"] = textTriggerPrice.Text + ".25";
                }
                if (this.textTriggerPrice2.Text == "2")
                {
                        drNew["tprice"] = textTriggerPrice.Text + ".5";
                }
                if (this.textTriggerPrice2.Text == "3")
                {
                        drNew["tprice"] = textTriggerPrice.Text + ".75";
                }
                if (this.textTriggerPrice2.Text == "4")
                {
                       drNew["tprice"] = textTriggerPrice.Text + ".0";
                }
            if (this.textTriggerPrice2.Text == "0")
                {
                        drNew["tprice"] = textTriggerPrice.Text + ".0";
                }
		}
		 // The quantity is copied as raw text. Its numeric form is not checked in this method.
		 drNew["qty"] = textBoxWorldFutureQuantity.Text;


            // The order type comes from the first checked radio button in the order LMT, MKT, SWL,
            // STP. SWL is only recorded when the company is AppSets.Companys.HF. For any other
            // company, and when no radio is checked, typ stays unassigned.
            if (this.radioPriceLMT.Checked == true)
            {
                drNew["typ"] = "LMT";
            }
            else if (this.radioPriceMKT.Checked == true)
            {
                drNew["typ"] = "MKT";
            }
            else if (this.radioPriceSWL.Checked == true)
            {
                if (AppSets.Company == AppSets.Companys.HF)
                {
                    drNew["typ"] = "SWL";
                }
            }
            else if (this.radioPriceSTP.Checked == true)
            {
                drNew["typ"] = "STP";
            }
            // The send and remove labels are stored as data on every row, alongside the order
            // fields.
            drNew["send"] = "送單";
            drNew["del"] = "移除";
            string ms = "";
            // The index is a prefix, then HH:mm:ss, then the milliseconds zero-padded to three
            // digits. For example, 09:05:07 and 42 ms give "GL09:05:07.042". Two rows created
            // within the same millisecond get the same index.
            ms = System.DateTime.Now.Millisecond.ToString();
            ms = ms.PadLeft(3, '0');
            drNew["index"] = "GL" + System.DateTime.Now.ToString("HH:mm:ss") + "." + ms;
            if (this.radioDayTradeY.Checked == true)
            {
                drNew["dt"] = "Y";
            }
            else if (this.radioDayTradeN.Checked == true)
            {
                drNew["dt"] = "N";
            }

            // Account and company number are filled only for HF. Other companies leave both
            // columns unassigned.
            if (AppSets.Company == AppSets.Companys.HF)
            {
                drNew["actno"] = mACTNO;
                drNew["cno"] = mCompany;
            }
            drNew["select"] = "＊";
            drNew["source"] = "PATS";
            // BeginLoadData suspends notifications, index upkeep and constraint checks while the
            // row is added. EndLoadData turns them back on and throws a ConstraintException if the
            // new row breaks a constraint.
            GLMutiOrder.BeginLoadData();
            GLMutiOrder.Rows.Add(drNew);
            GLMutiOrder.EndLoadData();
        }

		/// <summary>
		/// This is the options save button, and it follows the same steps as fsButton9_Click. It
		/// checks the account right, then the required fields, then the price. It then appends an
		/// option row and raises OrderInsert("GL").
		/// </summary>
		private void button5_Click(object sender, System.EventArgs e)
		{
            // The rights check runs before any field check, so an account without order rights
            // never sees input-error messages.
            if (!UserLvlCheck()) return;

            // Without the spread box checked, only quantity, name, first month and first strike
            // are required. With it checked, the second month and second strike are required as
            // well.
            if (checkBoxOptionMin.Checked == false)
            {
                if (textBoxOptionQuantity.Text == "" || comboBoxOptionName.Text == "" || comboBoxOptionMonth1.Text == "" || comboBoxStrikePrice1.Text == "")
                {
                    System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    this.textBoxTaiwanFutureQuantity.Focus();
                    return;
                }
            }
            else if (textBoxOptionQuantity.Text == "" || comboBoxOptionName.Text == "" || comboBoxOptionMonth1.Text == "" || comboBoxStrikePrice1.Text == "" || txtBoxOptionMonth2.Text == "" || comboBoxStrikePrice2.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                this.textBoxTaiwanFutureQuantity.Focus();
                return;
            }

            // A price is required unless the market-price box is checked.
            if (this.checkBoxOptionMarketPrice.Checked == false && this.textBoxOptionPrice.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                this.textBoxOptionPrice.Focus();
                return;
            }

            

            this.OptFutureMutiOrder();
            // The event fires only when it has subscribers. It carries the same "GL" string as the
            // futures save paths.
            if (this.OrderInsert != null)
            {
                this.OrderInsert("GL");
            }

		}

        /// <summary>
        /// Builds an option row in the same table and reuses the futures columns. The tprice column
        /// holds the strike plus an open/close suffix, and the dt column holds a call/put letter
        /// plus a time-in-force digit. For example, strike "9800" with 新倉, Call and IOC gives
        /// tprice "9800-新倉" and dt "C2".
        /// </summary>
        private void OptFutureMutiOrder()
        {
            System.Data.DataRow drNew;
            drNew = GLMutiOrder.NewRow();
            drNew["comno"] = comboBoxOptionName.Text;
            drNew["comym"] = comboBoxOptionMonth1.Text;

            if (radioButtonBuyOpt.Checked == true)
            {
                drNew["ps"] = "買";
            }
            else if (radioButtonSellOpt.Checked == true)
            {
                drNew["ps"] = "賣";
            }
            // The price text is copied even for a market order. In that case typ is set to MKT and
            // the price is stored as entered, possibly empty.
            drNew["price"] = textBoxOptionPrice.Text;
            drNew["qty"] = textBoxOptionQuantity.Text;
            if (checkBoxOptionMarketPrice.Checked == true)
            {
                drNew["typ"] = "MKT";
            }
            else
            {
                drNew["typ"] = "LMT";
            }
            drNew["send"] = "送單";
            drNew["del"] = "移除";
            drNew["tprice"] = comboBoxStrikePrice1.Text;
            // If neither Call nor Put is checked, dt is unassigned. The later concatenation then
            // works on DBNull, whose ToString is empty, so a DAY order would get dt "0".
            if (this.OptCall.Checked == true)
            {
                drNew["dt"] = "C";
            }
            if (this.OptPut.Checked == true)
            {
                drNew["dt"] = "P";
            }
            // Combo text other than the three listed leaves tprice as the bare strike.
            switch (comboNewOrder.Text)
            {
                case "新倉":
                    drNew["tprice"] = drNew["tprice"] + "-新倉";
                    break;
                case "平倉":
                    drNew["tprice"] = drNew["tprice"] + "-平倉";
                    break;
                case "自動":
                    drNew["tprice"] = drNew["tprice"] + "-自動";
                    break;
            }

            // The digits are DAY = 0, FOK = 1 and IOC = 2; note that the case order is not the
            // digit order. Any other mode text appends nothing.
            switch (comboBoxOrderMode.Text)
            {
                case "DAY":
                    drNew["dt"] = drNew["dt"] + "0";
                    break;
                case "IOC":
                    drNew["dt"] = drNew["dt"] + "2";
                    break;
                case "FOK":
                    drNew["dt"] = drNew["dt"] + "1";
                    break;

            }

            string ms;
            ms = "";
            ms = System.DateTime.Now.Millisecond.ToString();
            ms = ms.PadLeft(3, '0');
            // The index uses the same timestamp scheme as futures rows, but with the prefix "OPT".
            drNew["index"] = "OPT" + System.DateTime.Now.ToString("HH:mm:ss") + "." + ms;
            if (AppSets.Company == AppSets.Companys.HF)
            {
                drNew["actno"] = mACTNO;
                drNew["cno"] = mCompany;
            }
            drNew["select"] = "＊";
            // The source tag OPT sets option rows apart from the world-futures rows added by
            // GLFutureMutiOrder.
            drNew["source"] = "OPT";
            GLMutiOrder.BeginLoadData();
            GLMutiOrder.Rows.Add(drNew);
            GLMutiOrder.EndLoadData();
        }

		/// <summary>
		/// Clicking a buy or sell label selects the matching radio button. On the futures panels it
		/// also moves focus to the quantity box. The label pairs are 18/19 for Taiwan futures,
		/// 27/26 for world futures, and 28/29 for options, which do not move focus.
		/// </summary>
		private void label18_Click(object sender, System.EventArgs e)
		{
			radioButtonBuy.Checked=true;
			textBoxTaiwanFutureQuantity.Focus();
		
		}

		private void label19_Click(object sender, System.EventArgs e)
		{
			radioButtonSell.Checked=true;
			textBoxTaiwanFutureQuantity.Focus();
		}


		private void label27_Click(object sender, System.EventArgs e)
		{
			radioButtonBuyWorld.Checked=true;
			textBoxWorldFutureQuantity.Focus();
		}

		private void label26_Click(object sender, System.EventArgs e)
		{
			radioButtonSellWorld.Checked=true;
			textBoxWorldFutureQuantity.Focus();
		}

		private void label28_Click(object sender, System.EventArgs e)
		{
			radioButtonBuyOpt.Checked=true;
		}

		private void label29_Click(object sender, System.EventArgs e)
		{
			radioButtonSellOpt.Checked=true;
		}



        /// <summary>
        /// This timer handler writes the buffered log text to disk. While WriteLogFileFlag is set,
        /// a tick does nothing, so a slow write is not started again on top of itself.
        /// </summary>
        private void WriteLogFile_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (!WriteLogFileFlag)
            {
                WriteLogFileFlag = true;
                try
                {
                    if (WriteLogFileStr != "")
                    {
                        
                        // The file sits in a logs folder under the current directory, with the
                        // date as yyyyMMdd in its name, so each day gets a new file. OpenOrCreate
                        // plus the seek to the end below makes each write an append. If the folder
                        // is missing, the constructor throws, the catch below handles it, and the
                        // buffer is kept for the next tick.
                        FileStream SFO = new FileStream(@".\logs\UCMandateRensaren_log" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt", FileMode.OpenOrCreate, FileAccess.ReadWrite);
                        
                        // The log text is encoded as Big5, so the Chinese text in log lines is
                        // written in that code page.
                        StreamWriter sw0 = new StreamWriter((Stream)SFO, Encoding.GetEncoding("Big5"));
			sw0.BaseStream.Seek(0, SeekOrigin.End);
                        sw0.Write(WriteLogFileStr);
                        sw0.Flush();
                        sw0.Close();
                        // The buffer is emptied only after a successful write. After a failure the
                        // text stays and is written together with newer lines on a later tick.
                        WriteLogFileStr = "";
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    WriteLogFileFlag = false;
                }
                WriteLogFileFlag = false;
            }
        }

        /// <summary>
        /// Adds one line to the in-memory buffer, prefixed with the time and zero-padded
        /// milliseconds. For example, "14:03:22.007 input" followed by CRLF. Nothing is written to
        /// disk until the timer handler runs.
        /// </summary>
        private void WriteLogFile(string input)
        {
            try
            {
                string str00;
                str00 = System.DateTime.Now.Millisecond.ToString().PadLeft(3, '0');
                this.WriteLogFileStr = this.WriteLogFileStr + System.DateTime.Now.ToString("HH:mm:ss")
                                    + "." + str00 + " " + input + "\r\n";
            }
            catch (Exception e)
            {
                throw e;
            }
        }

		/// <summary>
		/// The three confirm-window boxes are kept in step: changing any one sets the other two to
		/// the same state. The other handlers set the value back to what it already is. A CheckBox
		/// raises CheckedChanged only when its value actually changes, so the cascade stops after
		/// one round.
		/// </summary>
		private void GLCHK_CheckedChanged(object sender, System.EventArgs e)
		{
			if(GLCHK.Checked==true)
			{
				OCHK.Checked=true;
				FCHK.Checked=true;  
			}
			else if(GLCHK.Checked==false  )
			{
				OCHK.Checked=false;
				FCHK.Checked=false;  
			}
		}

		private void OCHK_CheckedChanged(object sender, System.EventArgs e)
		{
			if(OCHK.Checked==true)
			{
				GLCHK.Checked=true;
				FCHK.Checked=true;  
			}
			else if(OCHK.Checked==false )
			{
				GLCHK.Checked=false;
				FCHK.Checked=false;  
			}
		}

		private void FCHK_CheckedChanged(object sender, System.EventArgs e)
		{
			if(FCHK.Checked==true)
			{
				GLCHK.Checked=true;
				OCHK.Checked=true;  
			}
			else if(FCHK.Checked==false)
			{
				GLCHK.Checked=false;
				OCHK.Checked=false;  
			}
		}

		/// <summary>
		/// Only for company HF, the first character of mActRight must be "4", "3", "2" or "A".
		/// Otherwise an error box is shown and false is returned. For every other company the check
		/// always passes.
		/// </summary>
		private bool UserLvlCheck()
		{
			bool rtn = true;
			if(AppSets.Company == AppSets.Companys.HF)
			{
                         if (mActRight.ToString().Substring(0, 1) != "4" && mActRight.ToString().Substring(0, 1) != "3" && mActRight.ToString().Substring(0, 1) != "2" && mActRight.ToString().Substring(0, 1) != "A")
				{
					System.Windows.Forms.MessageBox.Show("此帳號無下單權限，請確認！","系統錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
					rtn = false;
				}
				else
					rtn = true;
			}
			return rtn;

		}

        /// <summary>
        /// Checks the world-futures fraction box when focus leaves it. The text must be numeric and
        /// not negative. It must also be less than the denominator shown in label14, which is the
        /// label text without its first character. For example, a label of "/32" rejects "32" and
        /// accepts "31". Any rejection clears the box and puts focus back on it.
        /// </summary>
        private void textBoxWorldFuturePrice2_Leave(object sender, System.EventArgs e)
        {
            if (textBoxWorldFuturePrice2.Text != "")
            {
                try
                {
                    if (Convert.ToDouble(textBoxWorldFuturePrice2.Text) < 0)
                    {
                        MessageBox.Show("價格不能為負數！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                        textBoxWorldFuturePrice2.Text = "";
                        textBoxWorldFuturePrice2.Focus();
                        return;
                    }

                    float tempDataCenter = float.Parse(textBoxWorldFuturePrice2.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                    textBoxWorldFuturePrice2.Text = "";
                    textBoxWorldFuturePrice2.Focus();
                }
            }

            // The denominator check runs only while label14 is visible, and only when the box
            // still has text. A box emptied by the catch above therefore skips it.
            if (label14.Visible == true && textBoxWorldFuturePrice2.Text != "" && Convert.ToDouble(this.textBoxWorldFuturePrice2.Text) >= Convert.ToDouble(label14.Text.Substring(1)))
            {
                MessageBox.Show("分子不能大於等於分母，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                textBoxWorldFuturePrice2.Text = "";
                textBoxWorldFuturePrice2.Focus();
            }
        }

        /// <summary>
        /// Checks the trigger-price fraction with the same rules, using label17 as the denominator.
        /// </summary>
        private void textTriggerPrice2_Leave(object sender, System.EventArgs e)
        {
            if (textTriggerPrice2.Text != "")
            {
                try
                {
                    if (Convert.ToDouble(textTriggerPrice2.Text) < 0)
                    {
                        MessageBox.Show("價格不能為負數！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                        textTriggerPrice2.Text = "";
                        textTriggerPrice2.Focus();
                        return;
                    }

                    float tempDataCenter = float.Parse(textTriggerPrice2.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                    textTriggerPrice2.Text = "";
                    textTriggerPrice2.Focus();
                }
            }



            if (label17.Visible == true && textTriggerPrice2.Text != "" && Convert.ToDouble(this.textTriggerPrice2.Text) >= Convert.ToDouble(label17.Text.Substring(1)))
            {
                MessageBox.Show("分子不能大於等於分母，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                textTriggerPrice2.Text = "";
                textTriggerPrice2.Focus();
            }
        }



        private void button6_Click(object sender, System.EventArgs e)
        {
            // ChangeLanguage takes the culture from the text inside the parentheses, so this
            // switches the panel to "en-US".
            this.ChangeLanguage("English(en-US)");
        }

        private void button7_Click(object sender, System.EventArgs e)
        {
        }


        /// <summary>
        /// The location must hold a culture in parentheses at its very end. For "English(en-US)", l
        /// is 8 and the length is 14, so Substring(8, 5) gives "en-US". If there is no "(", IndexOf
        /// returns -1, so l is 0 and only the last character is dropped.
        /// </summary>
        public void ChangeLanguage(string location)
        {
            int l = location.IndexOf("(") + 1;
            location = location.Substring(l, location.Length - l - 1);

            // The resource file is read from a relative Language folder. The culture is stored in
            // lower case, and the image switch below compares against that lower-case form, for
            // example "en-us".
            Jalnotec.Common.LocalString.ReadRobotString("Language\\" + location + ".resources");
            Jalnotec.Common.AppSets.LanguageCulture = location.ToLower();

            //.當作頁面Title來使用
            tabPageTaiwanFuture.Text = Jalnotec.Common.LocalString.GetString("StockIndex");
            tabPageTaiwanOption.Text = Jalnotec.Common.LocalString.GetString("Options");
            tabPageWorldFuture.Text = Jalnotec.Common.LocalString.GetString("GlobalFutures");


            //.當作Label來使用
            labelAccount.Text = Jalnotec.Common.LocalString.GetString("Account");
            labelUserT.Text = Jalnotec.Common.LocalString.GetString("Name");
            labelQuantity.Text = Jalnotec.Common.LocalString.GetString("Lots");
            label2.Text = Jalnotec.Common.LocalString.GetString("Lots");
            label8.Text = Jalnotec.Common.LocalString.GetString("Lots");


            labTaiwanFutureName.Text = Jalnotec.Common.LocalString.GetString("Code");
            label21.Text = Jalnotec.Common.LocalString.GetString("Code");
            label10.Text = Jalnotec.Common.LocalString.GetString("Code");


            labelTaiwanFutureMonth.Text = Jalnotec.Common.LocalString.GetString("YearMonth");
            label3.Text = Jalnotec.Common.LocalString.GetString("YearMonth");
            label9.Text = Jalnotec.Common.LocalString.GetString("YearMonth");
            labelPrice.Text = Jalnotec.Common.LocalString.GetString("Price");
            label1.Text = Jalnotec.Common.LocalString.GetString("Price");
            label7.Text = Jalnotec.Common.LocalString.GetString("Price");
            label23.Text = Jalnotec.Common.LocalString.GetString("Type");
            label11.Text = Jalnotec.Common.LocalString.GetString("Type");
            label6.Text = Jalnotec.Common.LocalString.GetString("StrikePrice");
            label5.Text = Jalnotec.Common.LocalString.GetString("Conditions");
            label12.Text = Jalnotec.Common.LocalString.GetString("DayTrade");
            label13.Text = Jalnotec.Common.LocalString.GetString("TriggerPrice ");
            label20.Text = Jalnotec.Common.LocalString.GetString("BS");

            //.當作RadioButton Text來使用
            radioButtonBuyOpt.Text = Jalnotec.Common.LocalString.GetString("Buy");
            radioButtonSellOpt.Text = Jalnotec.Common.LocalString.GetString("Sell");

            radioButtonBuyOpt2.Text = Jalnotec.Common.LocalString.GetString("Buy");
            radioButtonSellOpt2.Text = Jalnotec.Common.LocalString.GetString("Sell");

            //.當作checkBox Text來使用
            checkBoxTaiwanFutureMarketPrice.Text = Jalnotec.Common.LocalString.GetString("MKT");
            checkBoxOptionMarketPrice.Text = Jalnotec.Common.LocalString.GetString("MKT");
            checkBox1.Text = Jalnotec.Common.LocalString.GetString("NearMonthOnly");
            FCHK.Text = Jalnotec.Common.LocalString.GetString("ConfirmWindow");
            OCHK.Text = Jalnotec.Common.LocalString.GetString("ConfirmWindow");
            GLCHK.Text = Jalnotec.Common.LocalString.GetString("ConfirmWindow");

            //.當作RadioButton Text來使用
            radioDayTradeY.Text = Jalnotec.Common.LocalString.GetString("Y");
            radioDayTradeN.Text = Jalnotec.Common.LocalString.GetString("N");
            radioPriceLMT.Text = Jalnotec.Common.LocalString.GetString("LMT");
            radioPriceMKT.Text = Jalnotec.Common.LocalString.GetString("MKT2");
            radioPriceSTP.Text = Jalnotec.Common.LocalString.GetString("STP");
            label16.Text = Jalnotec.Common.LocalString.GetString("STP");
            radioPriceSWL.Text = Jalnotec.Common.LocalString.GetString("SWL");
            label15.Text = Jalnotec.Common.LocalString.GetString("SWL");

            //.當作button Text來使用
            btnOrder.Text = Jalnotec.Common.LocalString.GetString("Send");
            buttonOptionOrder.Text = Jalnotec.Common.LocalString.GetString("Send");
            buttonWorldFutureOrder.Text = Jalnotec.Common.LocalString.GetString("Send");
            button2.Text = Jalnotec.Common.LocalString.GetString("Reset");
            button1.Text = Jalnotec.Common.LocalString.GetString("Reset");
            button5.Text = Jalnotec.Common.LocalString.GetString("SaveIn");
            button4.Text = Jalnotec.Common.LocalString.GetString("SaveIn");



            checkBoxOptionMin.Text = Jalnotec.Common.LocalString.GetString("Spread");
            label25.Text= Jalnotec.Common.LocalString.GetString("SpreadOption");






            // The buy and sell label images are swapped only for zh-tw and en-us. Any other
            // culture keeps the images already set. In both branches buy labels use index 1 of
            // their list and sell labels use index 2.
            if (Jalnotec.Common.AppSets.LanguageCulture == "zh-tw")
            {
                this.label18.ImageList =imageList1;
                this.label18.ImageIndex = 1;
                this.label19.ImageList = imageList2;
                this.label19.ImageIndex = 2;

                this.label28.ImageList = imageList1;
                this.label28.ImageIndex = 1;
                this.label29.ImageList = imageList2;
                this.label29.ImageIndex = 2;

                this.label27.ImageList = imageList1;
                this.label27.ImageIndex = 1;
                this.label26.ImageList = imageList2;
                this.label26.ImageIndex = 2;
            }
            else if (Jalnotec.Common.AppSets.LanguageCulture=="en-us")
            {
                this.label18.ImageList = imageList3;
                this.label18.ImageIndex = 1;
                this.label19.ImageList = imageList4;
                this.label19.ImageIndex = 2;

                this.label28.ImageList = imageList3;
                this.label28.ImageIndex = 1;
                this.label29.ImageList = imageList4;
                this.label29.ImageIndex = 2;

                this.label27.ImageList = imageList3;
                this.label27.ImageIndex = 1;
                this.label26.ImageList = imageList4;
                this.label26.ImageIndex = 2;
            }



            // The items are cleared and rebuilt from the five localized spread types, so entries
            // in the old language do not remain. The text and the selection are then both set to
            // the first type.
            comboBoxSpreadType.Text = "";
            comboBoxSpreadType.Items.Clear();
            comboBoxSpreadType.Items.Add(Jalnotec.Common.LocalString.GetString("SpreadType1"));
            comboBoxSpreadType.Items.Add(Jalnotec.Common.LocalString.GetString("SpreadType2"));
            comboBoxSpreadType.Items.Add(Jalnotec.Common.LocalString.GetString("SpreadType3"));
            comboBoxSpreadType.Items.Add(Jalnotec.Common.LocalString.GetString("SpreadType4"));
            comboBoxSpreadType.Items.Add(Jalnotec.Common.LocalString.GetString("SpreadType5"));
            comboBoxSpreadType.Text = Jalnotec.Common.LocalString.GetString("SpreadType1");
            comboBoxSpreadType.SelectedIndex = 0;
        }

    //fsbutton
    //臺指期貨買進
        private void fsButton1_Click(object sender, System.EventArgs e)
        {
            // The buy side sets the radio button, tints all five buttons of the panel coral,
            // highlights the buy button and greys the sell button. The sell handler below mirrors
            // this in green.
            radioButtonBuy.Checked = true;
            textBoxTaiwanFutureQuantity.Focus();
            this.fsButton1.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton2.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton3.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton4.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton5.BackColor = System.Drawing.Color.LightCoral;
            fsButton1.ThemeColor =System.Drawing.Color.IndianRed;
            fsButton2.ThemeColor = System.Drawing.Color.DarkGray;
        }
    //臺指期貨賣出
        private void fsButton2_Click(object sender, System.EventArgs e)
        {
            // The sell side sets the radio button, tints the whole panel green, highlights the
            // sell button and greys the buy button.
            radioButtonSell.Checked = true;
            textBoxTaiwanFutureQuantity.Focus();
            this.fsButton1.BackColor = System.Drawing.Color.LightGreen;
            this.fsButton2.BackColor = System.Drawing.Color.LightGreen;
            this.fsButton3.BackColor = System.Drawing.Color.LightGreen;
            this.fsButton4.BackColor = System.Drawing.Color.LightGreen;
            this.fsButton5.BackColor = System.Drawing.Color.LightGreen;
            fsButton1.ThemeColor = System.Drawing.Color.DarkGray;
            fsButton2.ThemeColor = System.Drawing.Color.GreenYellow;
        }
        //送出
        private void fsButton5_Click(object sender, System.EventArgs e)
        {
            // This is the Taiwan futures save. It runs the same rights check, then the
            // required-field and price checks. It then lets FutureMutiOrder append a row and
            // raises OrderInsert("GL").
            if (!UserLvlCheck()) return;
            if (textBoxTaiwanFutureQuantity.Text == "" || comboBoxTaiwanFutureName.Text == "" || comboBoxTaiwanFutureMonth.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                this.textBoxTaiwanFutureQuantity.Focus();
                return;
            }
            if (this.checkBoxTaiwanFutureMarketPrice.Checked == false && this.textBoxTaiwanFuturePrice.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                this.textBoxTaiwanFuturePrice.Focus();
                return;
            }
            this.FutureMutiOrder();
            if (this.OrderInsert != null)
            {
                this.OrderInsert("GL");
            }

        }

        //清除
        private void fsButton4_Click(object sender, System.EventArgs e)
        {
            // Clears the Taiwan futures entry fields and the month list. It then re-runs the buy
            // handler, so the panel returns to the buy colors and focus. Both day-trade radio
            // buttons are enabled again with N selected, and the spread fields are cleared.
            textBoxTaiwanFutureQuantity.Text = "";
            comboBoxTaiwanFutureName.Text = "";
            this.comboBoxTaiwanFutureMonth.Items.Clear();
            comboBoxTaiwanFutureMonth.Text = "";
            textBoxTaiwanFuturePrice.Text = "";
            this.labComShow.Text = "";
            checkBoxTaiwanFutureMarketPrice.Checked = false;
            this.fsButton1_Click(sender, System.EventArgs.Empty);
            textBoxTaiwanFuturePrice.BackColor = Color.White;
            this.TIMDtN.Enabled =true;
            this.TIMDtY.Enabled = true;
            this.TIMDtN.Checked = true;

            this.comboBoxTaiwanFutureMonth2.Items.Clear(); //價差
            this.comboBoxTaiwanFutureMonth2.Text = ""; //價差
            this.checkBox2.Checked = false; //價差
        }


        //送單
        private void fsButton3_Click(object sender, System.EventArgs e)
        {
            // The price entry check must pass before anything is sent. Both send buttons then show
            // the sending caption and are disabled, so further clicks cannot start another send
            // thread. sendOrderTIM runs on a new highest-priority thread stored in thdTemp, and
            // OrderTimer is started alongside it. Nothing in this handler enables the buttons
            // again.
            if (textBoxTaiwanFuturePriceEnter())
            {
                btnOrder.Text = "傳送";
                fsButton3.Text = "傳送";
                this.btnOrder.Enabled = false;
                this.fsButton3.Enabled = false;

                thdTemp = new System.Threading.Thread(new ThreadStart(sendOrderTIM));
                thdTemp.Priority = System.Threading.ThreadPriority.Highest;
                thdTemp.Start();
                OrderTimer.Start();
            }
        }
    //選擇選擇權買進
        private void fsButton6_Click(object sender, System.EventArgs e)
        {
            // The option buy side sets the radio button, tints all five option buttons coral,
            // highlights buy and greys sell. The option quantity box does not get focus.
            radioButtonBuyOpt.Checked = true;
            this.fsButton6.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton7.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton8.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton9.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton10.BackColor = System.Drawing.Color.LightCoral;
            fsButton6.ThemeColor = System.Drawing.Color.IndianRed;
            fsButton7.ThemeColor = System.Drawing.Color.DarkGray;
        }
        //選擇選擇權賣出
        private void fsButton7_Click(object sender, System.EventArgs e)
        {
            radioButtonSellOpt.Checked = true;
            this.fsButton6.BackColor = System.Drawing.Color.LightGreen;
            this.fsButton7.BackColor = System.Drawing.Color.LightGreen;
            this.fsButton8.BackColor = System.Drawing.Color.LightGreen;
            this.fsButton9.BackColor = System.Drawing.Color.LightGreen;
            this.fsButton10.BackColor = System.Drawing.Color.LightGreen;
            fsButton6.ThemeColor = System.Drawing.Color.DarkGray;
            fsButton7.ThemeColor = System.Drawing.Color.YellowGreen;
        }
        //選擇權送單
        private void fsButton8_Click(object sender, System.EventArgs e)
        {
            // The option send first resets the quantity and price box colors to white. It then
            // disables both option send buttons and starts sendOrderOPT on a new thread with
            // OrderTimer. The thdTemp field is overwritten by every send.
            textBoxOptionQuantity.BackColor = Color.White;
            textBoxOptionPrice.BackColor = Color.White;

            buttonOptionOrder.Text = "傳送";
            this.buttonOptionOrder.Enabled = false;

            fsButton8.Text = "傳送";
            fsButton8.Enabled = false;
            thdTemp = new System.Threading.Thread(new ThreadStart(sendOrderOPT));
            thdTemp.Priority = System.Threading.ThreadPriority.Highest;
            thdTemp.Start();
            OrderTimer.Start();
        }
        //選擇權清除
        private void fsButton10_Click(object sender, System.EventArgs e)
        {
            // The option reset reuses button2_Click with this button as the sender.
            button2_Click(sender, System.EventArgs.Empty);
        }

        //送出
        private void fsButton9_Click(object sender, System.EventArgs e)
        {
            // This is the same validation and row-building sequence as button5_Click. A change to
            // the option save rules has to be made in both handlers.
            if (!UserLvlCheck()) return;

            if (checkBoxOptionMin.Checked == false)
            {
                if (textBoxOptionQuantity.Text == "" || comboBoxOptionName.Text == "" || comboBoxOptionMonth1.Text == "" || comboBoxStrikePrice1.Text == "")
                {
                    System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    this.textBoxTaiwanFutureQuantity.Focus();
                    return;
                }
            }
            else if (textBoxOptionQuantity.Text == "" || comboBoxOptionName.Text == "" || comboBoxOptionMonth1.Text == "" || comboBoxStrikePrice1.Text == "" || txtBoxOptionMonth2.Text == "" || comboBoxStrikePrice2.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                this.textBoxTaiwanFutureQuantity.Focus();
                return;
            }

            if (this.checkBoxOptionMarketPrice.Checked == false && this.textBoxOptionPrice.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                this.textBoxOptionPrice.Focus();
                return;
            }



            this.OptFutureMutiOrder();
            if (this.OrderInsert != null)
            {
                this.OrderInsert("GL");
            }

        }

        //選擇國際期貨買進
        private void fsButton11_Click(object sender, System.EventArgs e)
        {
            // The world-futures buy side sets the radio button, tints the five world buttons
            // coral, highlights buy, greys sell and moves focus to the quantity box.
            radioButtonBuyWorld.Checked = true;
            this.fsButton11.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton12.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton13.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton14.BackColor = System.Drawing.Color.LightCoral;
            this.fsButton15.BackColor = System.Drawing.Color.LightCoral;
            fsButton11.ThemeColor = System.Drawing.Color.IndianRed;
            fsButton12.ThemeColor = System.Drawing.Color.DarkGray;
            textBoxWorldFutureQuantity.Focus();
        }
	}
}
