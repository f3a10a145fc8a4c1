/*
 * Handles the order-entry control's clicks and field events for three tabs (Taiwan index futures,
 * Taiwan options and global futures), plus language switching and buffered logging. Buy/sell
 * buttons and labels set the tab's radio button and recolor that tab's five buttons. The queueing
 * handlers (fsButton5, fsButton9, fsButton14) check account rights with UserLvlCheck and validate
 * the fields. They then add a row to the shared GLMutiOrder table and only afterwards raise
 * MutiOrderSend with "GL". The send handlers disable their buttons and start a background thread,
 * stored in the shared thdTemp field, together with OrderTimer. WriteLogFile only fills the
 * WriteLogFileStr buffer, which the timer handler WriteLogFile_Elapsed later writes to a daily
 * file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;


using System.Resources;
using Jalnotec.Common;

using C1.Win.C1FlexGrid;
using fsButton;


namespace Jalnotec.Order
{
	public partial class UCMandateRensaren : System.Windows.Forms.UserControl
	{
		#region Private Methods
		
		/// <summary>
		/// Adds one option order row to GLMutiOrder using only the leg-1 fields
		/// (comboBoxOptionMonth1, comboBoxStrikePrice1), even when the spread checkbox is on. Cells
		/// are copied as strings straight from the controls and nothing is parsed here, so callers
		/// must validate first, as fsButton9_Click does.
		/// </summary>
		private void OptFutureMutiOrder()
		{
			DataRow locDr = GLMutiOrder.NewRow();
			
			locDr["comno"] = comboBoxOptionName.Text;
			locDr["comym"] = comboBoxOptionMonth1.Text;
			// ps stays unset when neither the buy nor the sell radio is checked.
			if(radioButtonBuyOpt.Checked)
			{
				locDr["ps"] = "買";
			}
			else if(radioButtonSellOpt.Checked)
			{
				locDr["ps"] = "賣";
			}
			locDr["price"] = textBoxOptionPrice.Text;
			locDr["qty"] = textBoxOptionQuantity.Text;
			if(checkBoxOptionMarketPrice.Checked)
			{
				locDr["typ"] = "MKT";
			}
			else
			{
				locDr["typ"] = "LMT";
			}
			locDr["send"] = "送單";
			locDr["del"] = "移除";
			locDr["tprice"] = comboBoxStrikePrice1.Text;
			// dt first receives the call/put letter, and the order-mode digit is appended to it
			// below.
			if(OptCall.Checked)
			{
				locDr["dt"] = "C";
			}
			if(OptPut.Checked)
			{
				locDr["dt"] = "P";
			}

			// The open/close choice is appended to the strike text already in tprice. A strike of
			// 17000 with 新倉 gives "17000-新倉". Any other combo text leaves the strike alone.
			switch(comboNewOrder.Text)
			{
				case "新倉":
					locDr["tprice"] += "-新倉";
					break;
				case "平倉":
					locDr["tprice"] += "-平倉";
					break;
				case "自動":
					locDr["tprice"] += "-自動";
					break;    
				default:    
					break;    
			}
                
			// The order mode maps to a digit appended to dt: DAY gives 0, FOK gives 1 and IOC
			// gives 2. A call entered as IOC becomes "C2", and an unknown mode leaves only the
			// letter.
			switch(comboBoxOrderMode.Text)
			{
				case "DAY":
					locDr["dt"] += "0";
					break;
				case "IOC":
					locDr["dt"] += "2";
					break;
				case "FOK":
					locDr["dt"] += "1";
					break;
				default:    
					break;    
			}

			// index is "OPT" plus local time with zero-padded milliseconds. At 09:05:03 and 7 ms
			// it reads "OPT09:05:03.007". The milliseconds and the clock time come from two
			// separate DateTime.Now reads.
			string locStr = "";
			locStr = DateTime.Now.Millisecond.ToString();
			locStr = locStr.PadLeft(3,'0');
			locDr["index"]= "OPT" + System.DateTime.Now.ToString("HH:mm:ss") + "." + locStr;
			// Account and company are only filled for the Rensaren company setting. Other
			// companies leave these columns unset.
			if(AppSets.Company == AppSets.Companys.Rensaren)
			{
				locDr["actno"] = mACTNO;
				locDr["cno"] = mCompany;
			}
			locDr["select"] = "＊";
			// source "OPT" matches the prefix used in index above.
			locDr["source"] = "OPT";
			// BeginLoadData suspends notifications, index maintenance and constraints while the
			// row is added, and EndLoadData turns them back on.
			GLMutiOrder.BeginLoadData();
			GLMutiOrder.Rows.Add(locDr);
			GLMutiOrder.EndLoadData();
		}
		
		#endregion
		
		#region Events

		#region  台股期貨買賣選擇事件

		/// <summary>
		/// Clicking the buy label selects the futures buy radio and moves focus to quantity, so
		/// lots can be typed next.
		/// </summary>
		private void label18_Click(object sender, System.EventArgs e)
		{
			radioButtonBuy.Checked = true;
			textBoxTaiwanFutureQuantity.Focus();
		}

		private void label19_Click(object sender, System.EventArgs e)
		{
			radioButtonSell.Checked = true;
			textBoxTaiwanFutureQuantity.Focus();
		}
		#endregion

		#region 國際期貨買賣選擇事件

		/// <summary>
		/// Same behaviour as label18_Click, for the global futures buy radio and its quantity box.
		/// </summary>
		private void label27_Click(object sender, System.EventArgs e)
		{
			radioButtonBuyWorld.Checked = true;
			textBoxWorldFutureQuantity.Focus();
		}

		private void label26_Click(object sender, System.EventArgs e)
		{
			radioButtonSellWorld.Checked = true;
			textBoxWorldFutureQuantity.Focus();
		}
		#endregion

		#region 選擇權買賣選擇事件
		/// <summary>
		/// The option buy/sell labels only set the radio and leave focus where it is, unlike the
		/// futures labels.
		/// </summary>
		private void label28_Click(object sender, System.EventArgs e)
		{
			radioButtonBuyOpt.Checked = true;
		}

		private void label29_Click(object sender, System.EventArgs e)
		{
			radioButtonSellOpt.Checked = true;
		}

		#endregion

		#region 寫入LOG檔事件
		/// <summary>
		/// Timer handler that writes the text buffered by WriteLogFile to disk.
		/// </summary>
		private void WriteLogFile_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// WriteLogFileFlag is set during a write, so a tick that arrives meanwhile returns
			// without doing anything.
			if (!WriteLogFileFlag)
			{
				WriteLogFileFlag = true;
				try
				{
					// An empty buffer means no file is opened on that tick.
					if (WriteLogFileStr != "")
					{
						// The path is relative to the working directory and named by the current
						// day (yyyyMMdd), so each day gets its own file. OpenOrCreate plus the
						// seek to End makes every write append instead of overwrite.
						System.IO.FileStream locLOG = new System.IO.FileStream(".\\logs\\UCMandateRensaren_log"+ System.DateTime.Now.ToString("yyyyMMdd") +".txt", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite); 
						// Big5 encoding lets the Chinese log text be written as bytes.
						StreamWriter locSWLog = new StreamWriter(locLOG, Encoding.GetEncoding("Big5"));
						locSWLog.BaseStream.Seek(0, SeekOrigin.End); 
						locSWLog.Write(WriteLogFileStr);
						locSWLog.Flush();
						locSWLog.Close();
						// The buffer is cleared only after a successful write. If an exception is
						// thrown, the text stays and the next tick tries again.
						WriteLogFileStr = "";
					}
				}
				catch (System.Exception exc)
				{
					System.Console.WriteLine(exc.Message);
					WriteLogFileFlag = false;;
				}
				WriteLogFileFlag = false;
			}
		}

		/// <summary>
		/// Only appends "HH:mm:ss.mmm input" plus CRLF to WriteLogFileStr. Nothing reaches disk
		/// until WriteLogFile_Elapsed runs. For example, logging "sent" at 10:15:02 and 45 ms adds
		/// "10:15:02.045 sent".
		/// </summary>
		private void WriteLogFile(string input)
		{
			try
			{
				string locStrMSec;
				locStrMSec = System.DateTime.Now.Millisecond.ToString().PadLeft(3,'0');
				WriteLogFileStr = WriteLogFileStr + System.DateTime.Now.ToString("HH:mm:ss") + "." + locStrMSec + " " + input + "\r\n";
			}
			catch(Exception excep)
			{
				throw excep;
			}
		}
		#endregion

		#region 確認視窗連動
		/// <summary>
		/// Each tab has a confirmation-window checkbox, and all three mirror each other.
		/// CheckedChanged fires only when the value actually changes. Setting the other two
		/// therefore runs their handlers once, they find the partners already matching, and the
		/// chain stops.
		/// </summary>
		private void GLCHK_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( GLCHK.Checked)
			{
				OCHK.Checked = true;
				FCHK.Checked = true;
			}
			else
			{
				OCHK.Checked = false;
				FCHK.Checked = false;
			}
		}

		private void OCHK_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( OCHK.Checked)
			{
				GLCHK.Checked = true;
				FCHK.Checked = true;
			}
			else
			{
				GLCHK.Checked = false;
				FCHK.Checked = false;
			}
		}

		private void FCHK_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( FCHK.Checked)
			{
				GLCHK.Checked = true;
				OCHK.Checked = true;
			}
			else
			{
				GLCHK.Checked = false;
				OCHK.Checked = false;
			}
		}
		#endregion

		#region 帳號權限
		/// <summary>
		/// Order rights apply only to Rensaren. There, the first character of mActRight must be A,
		/// 2, 3 or 4. For every other company this always returns true.
		/// </summary>
		private bool UserLvlCheck()   
		{
			bool retFlag = true;
			if(AppSets.Company == AppSets.Companys.Rensaren)
			{
				// Only the first character of mActRight is tested. The message box is shown here,
				// so callers simply return when the result is false.
				if((mActRight.ToString().Substring(0,1) != "A") &&
					(mActRight.ToString().Substring(0,1) != "2") &&
					(mActRight.ToString().Substring(0,1) != "3") &&
					(mActRight.ToString().Substring(0,1) != "4"))
				{
					System.Windows.Forms.MessageBox.Show("此帳號無下單權限，請確認！","系統錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
					retFlag = false;
				}
				else
				{
					retFlag = true;
				}
			}
			return retFlag;
		}
		#endregion

		#region 國際期貨價格檢核
		/// <summary>
		/// Leave check for the fraction numerator box shown next to label14.
		/// </summary>
		private void textBoxWorldFuturePrice2_Leave(object sender, System.EventArgs e)
		{
			if(textBoxWorldFuturePrice2.Text != "")
			{
				try
				{
					if(Convert.ToDouble(textBoxWorldFuturePrice2.Text) < 0)
					{
						System.Windows.Forms.MessageBox.Show("價格不能為負數！","輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
						textBoxWorldFuturePrice2.Text = "";
						textBoxWorldFuturePrice2.Focus();
						return;
					}
					else
					{
						System.Single.Parse(textBoxWorldFuturePrice2.Text);
					}
				}
				catch(System.Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message,"輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
					textBoxWorldFuturePrice2.Text = "";
					textBoxWorldFuturePrice2.Focus();
				}
			}
			// Runs only when label14 is visible and the box still holds text after the checks
			// above. Everything after label14's first character is read as the denominator. With a
			// denominator of 32, an entry of 31 passes and 32 is cleared.
			if(label14.Visible && textBoxWorldFuturePrice2.Text != "")
			{
				if(Convert.ToDouble(textBoxWorldFuturePrice2.Text) >= Convert.ToDouble(label14.Text.Substring(1)))
				{
					System.Windows.Forms.MessageBox.Show("分子不能大於等於分母，請確認！","輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
					textBoxWorldFuturePrice2.Text = "";
					textBoxWorldFuturePrice2.Focus();
				}
			}
		}

		/// <summary>
		/// Same checks as textBoxWorldFuturePrice2_Leave, applied to the trigger-price numerator
		/// with label17 as the denominator.
		/// </summary>
		private void textTriggerPrice2_Leave(object sender, System.EventArgs e)
		{
			if(textTriggerPrice2.Text != "")
			{
				try
				{
					if(Convert.ToDouble(textTriggerPrice2.Text) < 0)
					{
						System.Windows.Forms.MessageBox.Show("價格不能為負數！","輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
						textTriggerPrice2.Text = "";
						textTriggerPrice2.Focus();
						return;
					}
					else
					{
						System.Single.Parse(textTriggerPrice2.Text);
					}
				}
				catch(System.Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message,"輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
					textTriggerPrice2.Text = "";
					textTriggerPrice2.Focus();
				}
			}

			if(label17.Visible && textTriggerPrice2.Text != "")
			{
				if(Convert.ToDouble(textTriggerPrice2.Text) >= Convert.ToDouble(label17.Text.Substring(1)))
				{
					System.Windows.Forms.MessageBox.Show("分子不能大於等於分母，請確認！","輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
					textTriggerPrice2.Text = "";
					textTriggerPrice2.Focus();
				}
			}
		}
		#endregion

		#region 開啟排程單視窗事件

		/// <summary>
		/// Show opens the form modelessly, so each click opens another SpiritForm instance.
		/// </summary>
		private void button6_Click(object sender, System.EventArgs e)
		{
			SpiritForm newGroupForm = new SpiritForm();
			newGroupForm.Show();
		}


		#endregion

		private void button7_Click(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Takes a display string whose culture name sits in parentheses at its end.
		/// "English(en-US)" yields "en-US".
		/// </summary>
		public void ChangeLanguage(string location)
		{
			// The start is just after the first "(" and the final character is dropped. For
			// "English(en-US)", locindex is 8 and the length is 14-8-1=5, giving "en-US". Without
			// "(", locindex is 0 and only the last character is removed.
			int locindex =location.IndexOf("(")+1;
			location=location.Substring(locindex,location.Length-locindex-1);
			// The resource file is loaded before any GetString call. LanguageCulture is stored
			// lowercased so the comparisons below match "zh-tw" and "en-us".
			LocalString.ReadRobotString("Language\\" + location + ".resources");
			AppSets.LanguageCulture = location.ToLower();

			this.tabPageTaiwanFuture.Text = LocalString.GetString("StockIndex");
			this.tabPageTaiwanOption.Text = LocalString.GetString("Options");
			this.tabPageWorldFuture.Text = LocalString.GetString("GlobalFutures");

			this.labelAccount.Text = LocalString.GetString("Account");
			this.labelUserT.Text = LocalString.GetString("Name");
			this.labelQuantity.Text = LocalString.GetString("Lots");
			this.label2.Text = LocalString.GetString("Lots");
			this.label8.Text = LocalString.GetString("Lots");
			this.labTaiwanFutureName.Text = LocalString.GetString("Code");
			this.label21.Text = LocalString.GetString("Code");
			this.label10.Text = LocalString.GetString("Code");
			this.labelTaiwanFutureMonth.Text = LocalString.GetString("YearMonth");
			this.label3.Text = LocalString.GetString("YearMonth");
			this.label9.Text = LocalString.GetString("YearMonth");
			this.labelPrice.Text = LocalString.GetString("Price");
			this.label1.Text = LocalString.GetString("Price");
			this.label7.Text = LocalString.GetString("Price");
			this.label22.Text = LocalString.GetString("Type");
			this.label23.Text = LocalString.GetString("Type");
			this.label11.Text = LocalString.GetString("Type");
			this.label6.Text = LocalString.GetString("StrikePrice");
			this.label5.Text = LocalString.GetString("Conditions");
			this.label12.Text = LocalString.GetString("DayTrade");
			this.label13.Text = LocalString.GetString("TriggerPrice ");
			this.label20.Text = LocalString.GetString("BS");
			this.radioButtonBuyOpt.Text = LocalString.GetString("Buy");
			this.radioButtonSellOpt.Text = LocalString.GetString("Sell");
			this.radioButtonBuyOpt2.Text = LocalString.GetString("Buy");
			this.radioButtonSellOpt2.Text = LocalString.GetString("Sell");
			this.checkBoxTaiwanFutureMarketPrice.Text = LocalString.GetString("MKT");
			this.checkBoxOptionMarketPrice.Text = LocalString.GetString("MKT");
			this.checkBox1.Text = LocalString.GetString("NearMonthOnly");
			this.FCHK.Text = LocalString.GetString("ConfirmWindow");
			this.OCHK.Text = LocalString.GetString("ConfirmWindow");
			this.GLCHK.Text = LocalString.GetString("ConfirmWindow");
			this.radioDayTradeY.Text = LocalString.GetString("Y");
			this.radioDayTradeN.Text = LocalString.GetString("N");
			this.radioPriceLMT.Text = LocalString.GetString("LMT");
			this.radioPriceMKT.Text = LocalString.GetString("MKT2");
			this.radioPriceSTP.Text = LocalString.GetString("STP");
			label16.Text = LocalString.GetString("STP");
			this.radioPriceSWL.Text = LocalString.GetString("SWL");
			label15.Text = LocalString.GetString("SWL");
			this.btnOrder.Text = LocalString.GetString("Send");
			this.buttonOptionOrder.Text = LocalString.GetString("Send");
			this.buttonWorldFutureOrder.Text = LocalString.GetString("Send");
			this.btnReset.Text = LocalString.GetString("Reset");
			this.button2.Text = LocalString.GetString("Reset");
			this.button1.Text = LocalString.GetString("Reset");
			this.button3.Text = LocalString.GetString("SaveIn");
			this.button5.Text = LocalString.GetString("SaveIn");
			this.button4.Text = LocalString.GetString("SaveIn");
			this.checkBoxOptionMin.Text = LocalString.GetString("Spread");
			this.label25.Text = LocalString.GetString("SpreadOption");
			this.comList.Text = LocalString.GetString("TIMComnoList");
			this.comList2.Text = LocalString.GetString("TIMComnoList2");

			// The buy/sell labels take their images from imageList1/2 for Chinese and from
			// imageList3/4 for English. Any other culture keeps the current images.
			if(AppSets.LanguageCulture == "zh-tw")
			{

				label18.ImageList = imageList1;
				label18.ImageIndex = 1;
				label19.ImageList = imageList2;
				label19.ImageIndex = 2;
				label28.ImageList = imageList1;
				label28.ImageIndex = 1;
				label29.ImageList = imageList2;
				label29.ImageIndex = 2;
				label27.ImageList = imageList1;
				label27.ImageIndex = 1;
				label26.ImageList = imageList2;
				label26.ImageIndex = 2;
			}
			else if (AppSets.LanguageCulture == "en-us")
			{
				label18.ImageList = imageList3;
				label18.ImageIndex = 1;
				label19.ImageList = imageList4;
				label19.ImageIndex = 2;
				label28.ImageList = imageList3;
				label28.ImageIndex = 1;
				label29.ImageList = imageList4;
				label29.ImageIndex = 2;
				label27.ImageList = imageList3;
				label27.ImageIndex = 1;
				label26.ImageList = imageList4;
				label26.ImageIndex = 2;
			}

			// The spread type list is rebuilt with five localized entries and the first is
			// selected, so a language switch discards the earlier choice.
			this.comboBoxSpreadType.Text = "";
			this.comboBoxSpreadType.Items.Clear();
			this.comboBoxSpreadType.Items.Add(LocalString.GetString("SpreadType1"));
			this.comboBoxSpreadType.Items.Add(LocalString.GetString("SpreadType2"));
			this.comboBoxSpreadType.Items.Add(LocalString.GetString("SpreadType3"));
			this.comboBoxSpreadType.Items.Add(LocalString.GetString("SpreadType4"));
			this.comboBoxSpreadType.Items.Add(LocalString.GetString("SpreadType5"));
			this.comboBoxSpreadType.Text = LocalString.GetString("SpreadType1");
			this.comboBoxSpreadType.SelectedIndex = 0;
		}		

		/// <summary>
		/// Buy mode for the futures tab: all five buttons turn coral, the buy button is highlighted
		/// and the sell button is grayed.
		/// </summary>
		private void fsButton1_Click(object sender, System.EventArgs e)
		{
			radioButtonBuy.Checked = true;
			textBoxTaiwanFutureQuantity.Focus();
			fsButton1.BackColor = System.Drawing.Color.LightCoral;
			fsButton2.BackColor = System.Drawing.Color.LightCoral;
			fsButton3.BackColor = System.Drawing.Color.LightCoral;
			fsButton4.BackColor = System.Drawing.Color.LightCoral;
			fsButton5.BackColor = System.Drawing.Color.LightCoral;


			fsButton1.ThemeColor = System.Drawing.Color.IndianRed;
			fsButton2.ThemeColor = System.Drawing.Color.DarkGray;

		}

		/// <summary>
		/// Sell mode: the same five buttons turn green and the highlight moves to the sell button.
		/// </summary>
		private void fsButton2_Click(object sender, System.EventArgs e)
		{
			radioButtonSell.Checked = true;
			textBoxTaiwanFutureQuantity.Focus();
			fsButton1.BackColor = System.Drawing.Color.LightGreen;
			fsButton2.BackColor = System.Drawing.Color.LightGreen;
			fsButton3.BackColor = System.Drawing.Color.LightGreen;
			fsButton4.BackColor = System.Drawing.Color.LightGreen;
			fsButton5.BackColor = System.Drawing.Color.LightGreen;

			fsButton1.ThemeColor = System.Drawing.Color.DarkGray;
			fsButton2.ThemeColor = System.Drawing.Color.GreenYellow;

		}

		/// <summary>
		/// Queues a futures order after the rights check. Quantity, product and month are always
		/// required, and price is required only when market price is off.
		/// </summary>
		private void fsButton5_Click(object sender, System.EventArgs e)
		{
			bool locResult = UserLvlCheck();
			if(locResult == false)
			{
				return;
			}

			if(textBoxTaiwanFutureQuantity.Text == "" || comboBoxTaiwanFutureName.Text == "" || comboBoxTaiwanFutureMonth.Text == "")
			{
				System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！","輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				textBoxTaiwanFutureQuantity.Focus();
				return;
			}
			//非市價時也要檢查成交價是否不為空值
			if((checkBoxTaiwanFutureMarketPrice.Checked == false)&&(textBoxTaiwanFuturePrice.Text == ""))
			{
				System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！","輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				textBoxTaiwanFuturePrice.Focus();
				return;
			}

			// MutiOrderSend is notified with "GL" only after the row is added. It is skipped when no listener
			// is attached.
			FutureMutiOrder();
			if (MutiOrderSend != null)
				MutiOrderSend("GL");
		}

		/// <summary>
		/// Resets the futures tab. Both month lists are emptied, day trade is set to N with both
		/// choices re-enabled, and the price box loses its highlight.
		/// </summary>
		private void fsButton4_Click(object sender, System.EventArgs e)
		{
			textBoxTaiwanFutureQuantity.Text = "";
			comboBoxTaiwanFutureName.Text ="";
			comboBoxTaiwanFutureMonth.Items.Clear();
			comboBoxTaiwanFutureMonth.Text ="";
			textBoxTaiwanFuturePrice.Text="";
			this.labComShow.Text = "";
			checkBoxTaiwanFutureMarketPrice.Checked = false;
			// Calling fsButton1_Click returns the tab to buy mode with its colors and focuses
			// quantity.
			fsButton1_Click(sender,EventArgs.Empty);
			this.textBoxTaiwanFuturePrice.BackColor = Color.White;
			this.TIMDtN.Enabled =true;
			this.TIMDtY.Enabled =true;
			this.TIMDtN.Checked =true;
			comboBoxTaiwanFutureMonth2.Items.Clear();
			comboBoxTaiwanFutureMonth2.Text = "";
			checkBox2.Checked = false;
		}

		/// <summary>
		/// Sends the futures order on a background thread.
		/// </summary>
		private void fsButton3_Click(object sender, System.EventArgs e)
		{
			// textBoxTaiwanFuturePriceEnter must return true before anything happens. On false the
			// buttons stay enabled and no thread starts.
			if(textBoxTaiwanFuturePriceEnter())
			{
				this.btnOrder.Text = "送出中...";
				this.fsButton3.Text = "送出中...";
				this.btnOrder.Enabled = false;
				this.fsButton3.Enabled = false;
				
				// sendOrderTIM runs on a new highest-priority thread stored in thdTemp, a field
				// the option and global send handlers also overwrite. Both send buttons were
				// disabled first, so another click cannot start a second thread meanwhile.
				// OrderTimer is started alongside.
				thdTemp = new System.Threading.Thread(new System.Threading.ThreadStart(sendOrderTIM));
				thdTemp.Priority = System.Threading.ThreadPriority.Highest;
				thdTemp.Start();
				this.OrderTimer.Start();
				
			}
		}
		#endregion

		#region 選擇權操作事件

		/// <summary>
		/// Buy mode for the options tab, with the same coloring scheme as fsButton1_Click but no
		/// focus change.
		/// </summary>
		private void fsButton6_Click(object sender, System.EventArgs e)
		{
			radioButtonBuyOpt.Checked = true;
			fsButton6.BackColor = System.Drawing.Color.LightCoral;
			fsButton7.BackColor = System.Drawing.Color.LightCoral;
			fsButton8.BackColor = System.Drawing.Color.LightCoral;
			fsButton9.BackColor = System.Drawing.Color.LightCoral;
			fsButton10.BackColor = System.Drawing.Color.LightCoral;

			fsButton6.ThemeColor = System.Drawing.Color.IndianRed;
			fsButton7.ThemeColor = System.Drawing.Color.DarkGray;
		}

		private void fsButton7_Click(object sender, System.EventArgs e)
		{
			radioButtonSellOpt.Checked = true;
			fsButton6.BackColor = System.Drawing.Color.LightGreen;
			fsButton7.BackColor = System.Drawing.Color.LightGreen;
			fsButton8.BackColor = System.Drawing.Color.LightGreen;
			fsButton9.BackColor = System.Drawing.Color.LightGreen;
			fsButton10.BackColor = System.Drawing.Color.LightGreen;

			fsButton6.ThemeColor = System.Drawing.Color.DarkGray;
			fsButton7.ThemeColor = System.Drawing.Color.YellowGreen;
		}

		/// <summary>
		/// Clears the highlight on the quantity and price boxes, then starts sendOrderOPT the same
		/// way fsButton3_Click starts its thread.
		/// </summary>
		private void fsButton8_Click(object sender, System.EventArgs e)
		{
			this.textBoxOptionQuantity.BackColor = Color.White;
			this.textBoxOptionPrice.BackColor = Color.White;
			this.buttonOptionOrder.Text = "送出中...";
			this.buttonOptionOrder.Enabled = false;
			this.fsButton8.Text = "送出中...";
			this.fsButton8.Enabled = false;
			thdTemp = new System.Threading.Thread(new System.Threading.ThreadStart(sendOrderOPT));
			thdTemp.Priority = System.Threading.ThreadPriority.Highest;
			thdTemp.Start();
			this.OrderTimer.Start();
		}

		/// <summary>
		/// Reset for the options tab is handled entirely by button2_Click.
		/// </summary>
		private void fsButton10_Click(object sender, System.EventArgs e)
		{
			button2_Click(sender,EventArgs.Empty);
		}

		/// <summary>
		/// Queues an option order after the rights check.
		/// </summary>
		private void fsButton9_Click(object sender, System.EventArgs e)
		{
			bool locResult = UserLvlCheck();
			if(locResult == false)
			{
				return;
			}


			// With the spread checkbox off, only leg 1 is required. With it on, leg 2's month and
			// strike are required too, although OptFutureMutiOrder reads only the leg-1 fields.
			if(checkBoxOptionMin.Checked == false)
			{
				if(textBoxOptionQuantity.Text == "" ||comboBoxOptionName.Text == "" ||comboBoxOptionMonth1.Text == ""||comboBoxStrikePrice1.Text == "")
				{
					System.Windows.Forms.MessageBox.Show( "所填入下單資訊不正確，請確認！","輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
					textBoxOptionQuantity.Focus();
					return;
				}
			}
			else
			{

				if(textBoxOptionQuantity.Text == "" ||comboBoxOptionName.Text == "" ||comboBoxOptionMonth1.Text == ""||comboBoxStrikePrice1.Text == ""||comboBoxOptionMonth2.Text == ""||comboBoxStrikePrice2.Text == "")
				{
					System.Windows.Forms.MessageBox.Show( "所填入下單資訊不正確，請確認！","輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
					textBoxOptionQuantity.Focus();
					return;
				}
			}
			//非市價時也要檢查成交價是否不為空值
			if((checkBoxOptionMarketPrice.Checked == false)&&(textBoxOptionPrice.Text == ""))
			{
				System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！","輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				textBoxOptionPrice.Focus();
				return;
			}

			// The row is added before MutiOrderSend("GL") is raised, as in fsButton5_Click.
			OptFutureMutiOrder();
			if (MutiOrderSend != null)
				MutiOrderSend("GL");

		}

		#endregion

		#region 國際期貨下單事件

		/// <summary>
		/// Buy mode for the global futures tab. It recolors the five buttons and focuses quantity.
		/// </summary>
		private void fsButton11_Click(object sender, System.EventArgs e)
		{
			radioButtonBuyWorld.Checked = true;
			fsButton11.BackColor = System.Drawing.Color.LightCoral;
			fsButton12.BackColor = System.Drawing.Color.LightCoral;
			fsButton13.BackColor = System.Drawing.Color.LightCoral;
			fsButton14.BackColor = System.Drawing.Color.LightCoral;
			fsButton15.BackColor = System.Drawing.Color.LightCoral;

			fsButton11.ThemeColor = System.Drawing.Color.IndianRed;
			fsButton12.ThemeColor = System.Drawing.Color.DarkGray;
			textBoxWorldFutureQuantity.Focus();
		}

		private void fsButton12_Click(object sender, System.EventArgs e)
		{
			radioButtonSellWorld.Checked = true;
			fsButton11.BackColor = System.Drawing.Color.LightGreen;
			fsButton12.BackColor = System.Drawing.Color.LightGreen;
			fsButton13.BackColor = System.Drawing.Color.LightGreen;
			fsButton14.BackColor = System.Drawing.Color.LightGreen;
			fsButton15.BackColor = System.Drawing.Color.LightGreen;

			fsButton11.ThemeColor = System.Drawing.Color.DarkGray;
			fsButton12.ThemeColor = System.Drawing.Color.YellowGreen;
			textBoxWorldFutureQuantity.Focus();
		}

		/// <summary>
		/// Starts sendOrder on the shared thdTemp thread after disabling both global send buttons.
		/// </summary>
		private void fsButton13_Click(object sender, System.EventArgs e)
		{
			this.buttonWorldFutureOrder.Text = "送出中...";
			this.buttonWorldFutureOrder.Enabled = false;
			this.fsButton13.Text = "送出中...";
			this.fsButton13.Enabled = false;
			thdTemp = new System.Threading.Thread(new System.Threading.ThreadStart(sendOrder));
			thdTemp.Priority = System.Threading.ThreadPriority.Highest;
			thdTemp.Start();
			this.OrderTimer.Start();
		}
		
		/// <summary>
		/// Resets the global tab to a plain limit buy. The stop and SWL radios are hidden, as are
		/// the fraction numerator boxes with their denominator labels and label39. Market price and
		/// both day-trade choices are re-enabled.
		/// </summary>
		private void fsButton15_Click(object sender, System.EventArgs e)
		{
			radioPriceLMT.Checked = true;
			radioPriceSTP.Visible = false;
			radioPriceSWL.Visible = false;	
			comboBoxWorldFutureName.SelectedIndex = -1;
			radioButtonBuyWorld.Checked = true;
			textBoxWorldFutureQuantity.Text = "";
			comboBoxWorldFutureName.Text ="";
			comboBoxWorldFutureMonth.Text ="";
			textBoxWorldFuturePrice.Text="";
			textBoxWorldFuturePrice2.Text="";
			textBoxWorldFuturePrice2.Visible = false;
			textTriggerPrice.Text = "";
			textTriggerPrice.Visible = false;
			textTriggerPrice2.Visible = false;
			textTriggerPrice2.Text = "";
			this.label14.Visible = false;
			this.label17.Visible = false;
			radioDayTradeN.Checked=true;
			radioDayTradeN.Enabled=true;
			radioDayTradeY.Enabled=true;
			lblBoxWorldFutureName.Text="";		//因交易代碼一樣，會導致改商品無法畫線問題
			lblBoxWorldExh.Text= "";		//因交易代碼一樣，會導致改商品無法畫線問題
			radioPriceMKT.Enabled =true;
			label39.Visible=false;
		}

		private void fsButton14_Click(object sender, System.EventArgs e)
		{
			bool locResult = UserLvlCheck();
			if(locResult == false)
			{
				return;
			}
			
			// lblBoxWorldFutureName is required as well. Because fsButton15_Click clears it, a
			// product must be chosen again after a reset.
			if(textBoxWorldFutureQuantity.Text == "" ||comboBoxWorldFutureName.Text == "" ||comboBoxWorldFutureMonth.Text == "" || lblBoxWorldFutureName.Text == "")
			{
				System.Windows.Forms.MessageBox.Show( "所填入下單資訊不正確，請確認！","輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				textBoxWorldFutureQuantity.Focus();
				return;
			}

			// Checks run in this order: trigger price if its box is visible, price for limit
			// orders, then price for SWL when the price box is shown. The first failure focuses
			// its field and stops.
			if((textTriggerPrice.Visible == true)&&(textTriggerPrice.Text == ""))
			{
				System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！","輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				textTriggerPrice.Focus();
				return;
			}
			if((radioPriceLMT.Checked == true)&&(textBoxWorldFuturePrice.Text == ""))
			{
				System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確，請確認！","輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				textBoxWorldFuturePrice.Focus();
				return;
			}
			if((radioPriceSWL.Checked == true)&&(textBoxWorldFuturePrice.Visible == true)&&(textBoxWorldFuturePrice.Text == ""))
			{
				System.Windows.Forms.MessageBox.Show("所填入下單資訊不正確(價格空值)，請確認！","輸入錯誤",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				textBoxWorldFuturePrice.Focus();
				return;
			}
			if(textBoxWorldFuturePrice.Text == "")//在「市價」類別下，若成交價為空值，存檔時轉為 0 存入。
			{
				textBoxWorldFuturePrice.Text = "0";
			}
			if(textTriggerPrice.Text == "")//在無「停損」、「預約」及「損伏」類別下， 若「觸發價格」為空值，存檔時轉為 0 存入。
			{
				textTriggerPrice.Text = "0";
			}
			if(textBoxWorldFuturePrice2.Text == "")//敏登指數價格 空值
			{
				textBoxWorldFuturePrice2.Text = "0";
			}
			if(textTriggerPrice2.Text == "")//敏登觸發價格空值
			{
				textTriggerPrice2.Text = "0";
			}
			
			// By this point all four price fields hold text, and blanks have been replaced by "0"
			// in the textboxes themselves, so the user sees 0 afterwards.
			GLFutureMutiOrder();
			if (MutiOrderSend != null)
				MutiOrderSend("GL");

		}
		#endregion
	}
}
