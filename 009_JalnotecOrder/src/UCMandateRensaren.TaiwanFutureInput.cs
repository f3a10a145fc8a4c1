/*
 * Handles the Taiwan-futures order entry on the mandate control: validating quantity, product,
 * month and price input, and recolouring the panel for the buy or sell side. A product code typed,
 * picked, or chosen by digit hotkey is trimmed to its code before any space, looked up in the
 * XmlFbmcob document, and used to fill both month lists and to enable or disable TIMDtY/TIMDtN.
 * Month and price entries are checked through TimcomymChk, and a failure shows a message box,
 * clears the field and refocuses it. checkBox2 changes the flow: when checked, the price check is
 * skipped, TIMDtY/TIMDtN stay disabled, and focus goes from the first month to
 * comboBoxTaiwanFutureMonth2.
 */
using System;
using System.Drawing;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using SourceLibrary;
using SourceGrid2;
using SourceGrid2.DataModels; 
using SourceGrid2.Cells.Real;

using System.Timers;


using Jalnotec.UI;

using Jalnotec.Common;
using Jalnotec.Client;

using C1.Win.C1FlexGrid;


using System.Reflection.Emit;
using System.ComponentModel.Design;
using System.Security;
using System.Runtime; 

//提供CompilerServices支持
using System.Runtime.CompilerServices;

namespace Jalnotec.Order
{
	/// <summary>
	/// Mandate
	/// </summary>
	public partial class UCMandateRensaren : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// radioButtonSell_CheckedChanged
		/// </summary>
		private void radioButtonSell_CheckedChanged(object sender, System.EventArgs e)
		{
			// Sell uses light green backgrounds and the sell fore colour; the else branch uses
			// light coral and the buy fore colour for the same set of controls, so a control added
			// to one branch must be added to the other.
			if (radioButtonSell.Checked)
			{
				comList.ForeColor = Colors.OrderSellClickForeColor;
				comList2.ForeColor = Colors.OrderSellClickForeColor;
				label22.ForeColor = Colors.OrderSellClickForeColor;
				labComShow.ForeColor = Colors.OrderSellClickForeColor;
				radioButtonBuy.ForeColor = Colors.OrderSellClickForeColor;
				radioButtonSell.ForeColor = Colors.OrderSellClickForeColor;
				labTaiwanFutureName.ForeColor = Colors.OrderSellClickForeColor;
				labelTaiwanFutureMonth.ForeColor = Colors.OrderSellClickForeColor;
				labelQuantity.ForeColor = Colors.OrderSellClickForeColor;
				labelPrice.ForeColor = Colors.OrderSellClickForeColor;
				checkBoxTaiwanFutureMarketPrice.ForeColor = Colors.OrderSellClickForeColor;

                // Only the sell branch picks image lists by culture; for a culture other than
                // these two, label18 and label19 keep whatever lists they already had while their
                // indexes still change.
                if (AppSets.LanguageCulture == "zh-tw")
                {
                    label18.ImageList = imageList2;
                    label19.ImageList = imageList1;
                }
                else if (AppSets.LanguageCulture == "en-us")
                {
                    label18.ImageList = imageList4;
                    label19.ImageList = imageList3;
                }
				label18.ImageIndex = 0;
				label19.ImageIndex = 3;

				// The 58x58 size goes to label19 on sell and to label18 on buy, and the smaller
				// 45x45 label is shifted 6 px right so the two icons stay roughly aligned.
				label18.Size = new Size (45,45);
				label18.Location = new Point (12,56);
				label19.Size = new Size (58,58);
				label19.Location = new Point (6,106);


				labelQuantity.BackColor = Color.LightGreen;
				labTaiwanFutureName.BackColor = Color.LightGreen;
				labelTaiwanFutureMonth.BackColor = Color.LightGreen;
				labelPrice.BackColor = Color.LightGreen;
				label22.BackColor = Color.LightGreen;
				TIMBack.BackColor = Color.LightGreen;
				labComShow.BackColor = Color.LightGreen;
				comList.BackColor = Color.LightGreen;
				comList2.BackColor = Color.LightGreen;
				checkBoxTaiwanFutureMarketPrice.BackColor = Color.LightGreen;
				FCHK.BackColor = Color.LightGreen;
				FCHK_Enter.BackColor = Color.LightGreen;
				checkBox4.BackColor = Color.LightGreen;
				fsButton1.BackColor = Color.LightGreen;
				fsButton2.BackColor = Color.LightGreen;
                fsButton3.BackColor = Color.LightGreen;
                fsButton4.BackColor = Color.LightGreen;
                fsButton5.BackColor = Color.LightGreen;


                //Color 
                fsButton1.ThemeColor = System.Drawing.Color.DarkGray;
                fsButton2.ThemeColor = System.Drawing.Color.YellowGreen;


				label40.ForeColor = Colors.OrderSellClickForeColor;
				label40.BackColor = Color.LightGreen;
				label41.ForeColor = Colors.OrderSellClickForeColor;
				label41.BackColor = Color.LightGreen;
				panel9.BackColor = Color.LightGreen;
                
				TIMDtY.ForeColor = Colors.OrderSellClickForeColor;
				TIMDtY.BackColor = Color.LightGreen;
				TIMDtN.ForeColor = Colors.OrderSellClickForeColor;
				TIMDtN.BackColor = Color.LightGreen;
				checkBox2.BackColor = Color.LightGreen;

				label42.ForeColor = Colors.OrderSellClickForeColor;
				label42.BackColor = Color.LightGreen;
				label43.BackColor = Color.LightGreen;
				label44.BackColor = Color.LightGreen;

				// The two leg labels swap their texts and their buy and sell colours between the
				// branches, so their order reverses with the side.
				label43.ForeColor = Colors.OrderBuyClickForeColor; 
				label43.Text = "買近";
				label44.ForeColor = Colors.OrderSellClickForeColor; 
				label44.Text = "賣遠";

			}
			else
			{
				comList.ForeColor = Colors.OrderBuyClickForeColor;
				comList2.ForeColor = Colors.OrderBuyClickForeColor;
				labComShow.ForeColor = Colors.OrderBuyClickForeColor;
				label22.ForeColor = Colors.OrderBuyClickForeColor;
				radioButtonBuy.ForeColor = Colors.OrderBuyClickForeColor;
				radioButtonSell.ForeColor = Colors.OrderBuyClickForeColor;
				labTaiwanFutureName.ForeColor = Colors.OrderBuyClickForeColor;
				labelTaiwanFutureMonth.ForeColor = Colors.OrderBuyClickForeColor;
				labelQuantity.ForeColor = Colors.OrderBuyClickForeColor;
				labelPrice.ForeColor = Colors.OrderBuyClickForeColor;
				checkBoxTaiwanFutureMarketPrice.ForeColor = Colors.OrderBuyClickForeColor;

				label18.ImageList = imageList1;
				label18.ImageIndex = 1;
				label19.ImageList = imageList2;
				label19.ImageIndex = 2;
				
				label18.Size = new Size (58,58);
				label18.Location = new Point (6,48);
				label19.Size = new Size (45,45);
				label19.Location = new Point (12,110);

				labelQuantity.BackColor = Color.LightCoral;
				labTaiwanFutureName.BackColor = Color.LightCoral;
				labelTaiwanFutureMonth.BackColor = Color.LightCoral;
				labelPrice.BackColor = Color.LightCoral;
				label22.BackColor = Color.LightCoral;
				TIMBack.BackColor = Color.LightCoral;
				labComShow.BackColor = Color.LightCoral;
				comList.BackColor = Color.LightCoral;
				comList2.BackColor = Color.LightCoral;
				checkBoxTaiwanFutureMarketPrice.BackColor = Color.LightCoral;
				FCHK.BackColor = Color.LightCoral;
				FCHK_Enter.BackColor = Color.LightCoral;
				checkBox4.BackColor = Color.LightCoral;
				fsButton1.BackColor = Color.LightCoral;
				fsButton2.BackColor = Color.LightCoral;
                fsButton3.BackColor = Color.LightCoral;
                fsButton4.BackColor = Color.LightCoral;
                fsButton5.BackColor = Color.LightCoral;

                //Color 
                fsButton1.ThemeColor = System.Drawing.Color.IndianRed;
                fsButton2.ThemeColor = System.Drawing.Color.DarkGray;

				label40.ForeColor = Colors.OrderBuyClickForeColor;
				label40.BackColor = Color.LightCoral;
				label41.ForeColor = Colors.OrderBuyClickForeColor;
				label41.BackColor = Color.LightCoral;
				panel9.BackColor = Color.LightCoral;
				TIMDtY.ForeColor = Colors.OrderBuyClickForeColor; 
				TIMDtY.BackColor = Color.LightCoral;
				TIMDtN.ForeColor = Colors.OrderBuyClickForeColor; 
				TIMDtN.BackColor = Color.LightCoral;
				checkBox2.BackColor = Color.LightCoral;

				label42.ForeColor = Colors.OrderBuyClickForeColor; 
				label42.BackColor = Color.LightCoral;
				label43.BackColor = Color.LightCoral;
				label44.BackColor = Color.LightCoral;

				label43.ForeColor = Colors.OrderSellClickForeColor; 
				label43.Text = "賣近";
				label44.ForeColor = Colors.OrderBuyClickForeColor; 
				label44.Text = "買遠";

			}
		}

		private void textBoxTaiwanFutureQuantity_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Runs only on Enter with non-empty text; an empty box leaves focus where it is.
			if(e.KeyChar =='\r' && textBoxTaiwanFutureQuantity.Text !="")
			{
				try
				{
					// The parsed value is discarded; the call only validates. For example, "12a"
					// throws FormatException and "99999999999" throws OverflowException, both
					// landing in the catch below.
					int.Parse(this.textBoxTaiwanFutureQuantity.Text);
					this.comboBoxTaiwanFutureName.Focus();
					this.comboBoxTaiwanFutureName.Select();
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this.textBoxTaiwanFutureQuantity.Text = "";
					this.textBoxTaiwanFutureQuantity.Focus();
				}
			}
		}

		private void comboBoxTaiwanFutureNameEnter()
		{
			// Keeps the code before the first space, so a list entry shaped "code name" becomes
			// just "code"; text without a space is used whole.
			string tempcomboBoxTaiwanFutureName = "";
			if(this.comboBoxTaiwanFutureName.Text.IndexOf(" ")!=-1)
			{
				tempcomboBoxTaiwanFutureName = this.comboBoxTaiwanFutureName.Text.Substring(0,this.comboBoxTaiwanFutureName.Text.IndexOf(" "));
			}
			else
			{
				tempcomboBoxTaiwanFutureName = this.comboBoxTaiwanFutureName.Text;
			}

			// AddComym rewrites the combo text to the matched code, or to an empty string when
			// nothing matches, so the check below runs only for a product that was found.
			AddComym(tempcomboBoxTaiwanFutureName);
			
			if(this.comboBoxTaiwanFutureName.Text != "")
			{				
				CheckTIMDT(this.comboBoxTaiwanFutureName.Text);		
			}	

		}

		/// <summary>
		/// Builds an XPath string literal for any input: single quotes unless the value contains
		/// one, then double quotes, otherwise a concat of pieces. For example, a'b"c becomes
		/// concat('a',"'",'b"c').
		/// </summary>
		private static string XPathLiteral(string value)
		{
			if(value.IndexOf("'") == -1)
			{
				return "'" + value + "'";
			}
			if(value.IndexOf("\"") == -1)
			{
				return "\"" + value + "\"";
			}
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}

		private void AddComym(string TempcomboBoxTaiwanFutureName)
		{
			XmlNodeList xmlnodelist;			
			// Selects fbmcob elements whose comno child equals the given code exactly; only the
			// first match is used.
			xmlnodelist = this.XmlFbmcob.DocumentElement.SelectNodes("//fbmcob[comno=" + XPathLiteral(TempcomboBoxTaiwanFutureName) + "]");
			if(xmlnodelist.Count >0)
			{
				this.comboBoxTaiwanFutureName.Text = xmlnodelist.Item(0).SelectSingleNode("comno").InnerText;
				// An empty stockid shows just comname; otherwise the label reads "stockid
				// comname".
				if(xmlnodelist.Item(0).SelectSingleNode("stockid").InnerText=="")
				{
					this.labComShow.Text = xmlnodelist.Item(0).SelectSingleNode("comname").InnerText;

				}
				else
				{
					this.labComShow.Text = xmlnodelist.Item(0).SelectSingleNode("stockid").InnerText+ " " + xmlnodelist.Item(0).SelectSingleNode("comname").InnerText;
				}
				// DComno is updated only when the lookup succeeds.
				DComno=this.comboBoxTaiwanFutureName.Text;
				// The month list comes back as one comma-separated string, and both month combos
				// get the same entries.
				string TempComboMonthxml = this.TimcomymChk.ComboXmlString(TempcomboBoxTaiwanFutureName);
				this.comboBoxTaiwanFutureMonth.Items.Clear();
				this.comboBoxTaiwanFutureMonth2.Items.Clear();
				if(TempComboMonthxml !="")
				{
					string	[]strtmp2=TempComboMonthxml.Split(',');
					for(int i =0;i<strtmp2.Length;i++)
					{
						this.comboBoxTaiwanFutureMonth.Items.Add(strtmp2[i].ToString());
						this.comboBoxTaiwanFutureMonth2.Items.Add(strtmp2[i].ToString());
					}
					// Only the first month combo preselects its first entry; the second stays
					// unselected.
					this.comboBoxTaiwanFutureMonth.SelectedIndex = 0;
				}
				else
				{
					this.comboBoxTaiwanFutureMonth.Items.Clear();
					this.comboBoxTaiwanFutureMonth2.Items.Clear();
					this.comboBoxTaiwanFutureMonth.Text="";
					this.comboBoxTaiwanFutureMonth2.Text="";
				}
			}
			else
			{
				// When the code is not found, the name, the description label and both month lists
				// are cleared, but the month combos' typed text is left as it was.
				this.comboBoxTaiwanFutureName.Text = "";
				this.labComShow.Text = "";
				this.comboBoxTaiwanFutureMonth.Items.Clear();
				this.comboBoxTaiwanFutureMonth2.Items.Clear();
			}
		}

		private void CheckTIMDT(string comno)
		{
			// TIMDtY/TIMDtN are enabled only when checkBox2 is unchecked and the code is one of
			// these four; the FIXI hotkey product is not in the list, so it disables them.
			if(this.checkBox2.Checked == false)
			{
				if(comno == "FITX" || comno == "FITE" || comno == "FITF" || comno == "FIMTX")
				{
					this.TIMDtY.Enabled = true;
					this.TIMDtN.Enabled = true;
				}
				else
				{
					this.TIMDtY.Enabled = false;
					this.TIMDtN.Enabled = false;
				}
			}
			else
			{
				this.TIMDtY.Enabled = false;
				this.TIMDtN.Enabled = false;
			}
		}

		private void comboBoxTaiwanFutureNameADD()
		{
			XmlNodeList xmlnodelist;			
			// Items are appended without clearing first, so a second call adds every entry again.
			xmlnodelist = this.XmlFbmcob.DocumentElement.SelectNodes("//fbmcob");

			if(xmlnodelist.Count >0)
			{
				// Every fbmcob node is added to the list.
				for(int i =0;i <xmlnodelist.Count;i++)
				{					
					// Each entry reads "comno comname", which is why the name handlers trim at the
					// first space.
					comboBoxTaiwanFutureName.Items.Add(xmlnodelist.Item(i).SelectSingleNode("comno").InnerText + " " + xmlnodelist.Item(i).SelectSingleNode("comname").InnerText);
				}
			}
		}

		private void comboBoxFutureNameADD()
		{
			string tmpXmlString = this.FuturecomymChk.ComboComnameXml();
			// Splitting an empty string yields one empty item, so the list then holds a single
			// blank entry.
			string [] strtmp2 = tmpXmlString.Split(',');
			
			this.comboBoxWorldFutureName.Items.Clear();

			for(int i =0;i<strtmp2.Length;i++)
			{
				this.comboBoxWorldFutureName.Items.Add(strtmp2[i].ToString());
			}
		}

		private void comboBoxTWOPTNameADD()
		{
			string tmpXmlString = this.OptcomymChk.ComboComnameXml();
			string [] strtmp2 = tmpXmlString.Split(',');
			
			this.comboBoxOptionName.Items.Clear();

			for(int i =0;i<strtmp2.Length;i++)
			{
				// Only the first three characters of each entry are kept, so every entry must be
				// at least three characters long, since Substring(0,3) throws otherwise.
				this.comboBoxOptionName.Items.Add(strtmp2[i].ToString().Substring(0,3));
			}
		}

		private void comboBoxGLOPTNameADD()
		{
			string tmpXmlString = this.GLOPTXMLChk.ComboComnameXml();
			string [] strtmp2 = tmpXmlString.Split(',');

			this.GLOptComno.Items.Clear();

			for(int i =0;i<strtmp2.Length;i++)
			{
				this.GLOptComno.Items.Add(strtmp2[i].ToString());
			}
		}

		/// <summary>
		/// Does nothing; selection changes are handled in SelectedValueChanged.
		/// </summary>
		private void comboBoxTaiwanFutureName_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}		

		private void comboBoxTaiwanFutureName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{						
			// Digit hotkeys fill in a preset code and run the lookup at once. KeyData includes
			// modifiers, so Shift+1 and similar combinations do not match.
			if((e.KeyData == System.Windows.Forms.Keys.D1) || (e.KeyData == System.Windows.Forms.Keys.NumPad1))
				{
				this.comboBoxTaiwanFutureName.Text="FITX";

				this.comboBoxTaiwanFutureNameEnter();
				}
			else if((e.KeyData == System.Windows.Forms.Keys.D2) || (e.KeyData == System.Windows.Forms.Keys.NumPad2))
				{
				this.comboBoxTaiwanFutureName.Text="FITE";

				this.comboBoxTaiwanFutureNameEnter();
				}
			else if((e.KeyData == System.Windows.Forms.Keys.D3) || (e.KeyData == System.Windows.Forms.Keys.NumPad3))
				{
				this.comboBoxTaiwanFutureName.Text="FITF";

				this.comboBoxTaiwanFutureNameEnter();
				}
			else if((e.KeyData == System.Windows.Forms.Keys.D4) || (e.KeyData == System.Windows.Forms.Keys.NumPad4))
				{
				this.comboBoxTaiwanFutureName.Text="FIMTX";
				
				this.comboBoxTaiwanFutureNameEnter();
				}
			else if((e.KeyData == System.Windows.Forms.Keys.D8) || (e.KeyData == System.Windows.Forms.Keys.NumPad8))
			{
				this.comboBoxTaiwanFutureName.Text="FIXI";
				
				this.comboBoxTaiwanFutureNameEnter();
			}

		}

		
		private void comboBoxTaiwanFutureName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		
			// KeyDown fires before KeyPress, so marking these digits as handled stops them from
			// being typed into the text that the hotkey just set. This applies to the characters
			// 1, 2, 3, 4 and 8, whatever modifiers are held.
			char a = e.KeyChar;
			if(a.ToString()== "1")//按下1鍵時，不允許將數值鍵入comboBox
			{				
				e.Handled =true;
				return;

			}
			char a2 = e.KeyChar;
			if(a2.ToString()== "2")//按下2鍵時，不允許將數值鍵入comboBox
			{				
				e.Handled =true;
				return;

			}
			char a3 = e.KeyChar;
			if(a3.ToString()== "3")//按下3鍵時，不允許將數值鍵入comboBox
			{				
				e.Handled =true;
				return;

			}
			char a4 = e.KeyChar;
			if(a4.ToString()== "4")//按下4鍵時，不允許將數值鍵入comboBox
			{				
				e.Handled =true;
				return;

			}
			if(e.KeyChar.ToString()== "8")//按下8鍵時，不允許將數值鍵入comboBox
			{				
				e.Handled =true;
				return;

			}
		}
			
		private void comboBoxTaiwanFutureName_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Picking a list item runs the same lookup as typing, so month lists and the TIMDt
			// state follow the selection.
			comboBoxTaiwanFutureNameEnter();
		}


		private void comboBoxTaiwanFutureName_Leave(object sender, System.EventArgs e)
		{
			// Trims leftover "code name" text down to the code when focus leaves the combo.
			if(this.comboBoxTaiwanFutureName.Text.IndexOf(" ")!=-1)
			{
				this.comboBoxTaiwanFutureName.Text = this.comboBoxTaiwanFutureName.Text.Substring(0,this.comboBoxTaiwanFutureName.Text.IndexOf(" "));
			}
		}
		
		/// <summary>
		/// 檢查錯時回傳false
		/// </summary>
		private bool textBoxTaiwanFuturePriceEnter()
		{
			// The result starts and stays true when the price is empty or checkBox2 is checked, so
			// callers treat those cases as valid.
			bool ReturnTimPriceCHK = true;
			//Return OK
			//Return FailHigh,sTimPriceH
			//Return FailLow,sTimPriceD
			if(this.textBoxTaiwanFuturePrice.Text !="" && this.checkBox2.Checked == false)
			{
				try
				{
					// Convert.ToDecimal throws on text that is not a number, which the catch
					// reports as an input error. The check result is a comma-separated string: a
					// status first and, for some statuses, a value second.
					string TimPriceCHK = TimcomymChk.TimPriceCHK(this.comboBoxTaiwanFutureName.Text ,this.comboBoxTaiwanFutureMonth.Text,Convert.ToDecimal(this.textBoxTaiwanFuturePrice.Text));
					string []strtmp2=TimPriceCHK.Split(',');

					// Statuses not listed here fall through and leave the result true.
					if(strtmp2[0] == "OK")
					{
						ReturnTimPriceCHK = true;
					}
					else if(strtmp2[0] == "FailLow")
					{
						// FailLow and FailHigh show the limit price sent back in the second field.
						System.Windows.Forms.MessageBox.Show("價格低於跌停價 " + strtmp2[1] , "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.textBoxTaiwanFuturePrice.Text="";
						this.textBoxTaiwanFuturePrice.Focus();
						ReturnTimPriceCHK = false;
					}
					else if(strtmp2[0] == "FailHigh")
					{
						System.Windows.Forms.MessageBox.Show("價格高於漲停價 " + strtmp2[1], "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.textBoxTaiwanFuturePrice.Text="";
						this.textBoxTaiwanFuturePrice.Focus();
						ReturnTimPriceCHK = false;
					}
					else if(strtmp2[0] == "FITFError")
					{
						System.Windows.Forms.MessageBox.Show("價格末位須為偶數", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.textBoxTaiwanFuturePrice.Text="";
						this.textBoxTaiwanFuturePrice.Focus();
						ReturnTimPriceCHK = false;
					}
					else if(strtmp2[0] == "FITEError")
					{
						System.Windows.Forms.MessageBox.Show("價格末位須為0 或 5", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.textBoxTaiwanFuturePrice.Text="";
						this.textBoxTaiwanFuturePrice.Focus();
						ReturnTimPriceCHK = false;
					}
					else if(strtmp2[0] == "FIGBorFICPError")
					{
						System.Windows.Forms.MessageBox.Show("單價必須符合最小跳動點(0.005)的倍數", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.textBoxTaiwanFuturePrice.Text="";
						this.textBoxTaiwanFuturePrice.Focus();
						ReturnTimPriceCHK = false;
					}
					else if(strtmp2[0] == "DecimalError")
					{
						// DecimalError shows the tick size sent back in the second field.
						System.Windows.Forms.MessageBox.Show("單價必須符合最小跳動點(" + strtmp2[1] + ")規則", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.textBoxTaiwanFuturePrice.Text="";
						this.textBoxTaiwanFuturePrice.Focus();
						ReturnTimPriceCHK = false;
					}
				}
				catch(Exception e2)
				{
					// Any exception, including one from the conversion or from TimPriceCHK, clears
					// the price and returns false, just like a failed check.
					System.Windows.Forms.MessageBox.Show(e2.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this.textBoxTaiwanFuturePrice.Text="";
					this.textBoxTaiwanFuturePrice.Focus();
					ReturnTimPriceCHK = false;
				}
			}
			else
			{
				ReturnTimPriceCHK = true;
			}
			return ReturnTimPriceCHK;
			
		}
		
		private void comboBoxTaiwanFutureMonth_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only Enter triggers validation; other keys are typed into the combo as usual.
			if(e.KeyChar =='\r')
			{
				comboBoxTaiwanFutureMonthEnter();
			}
		}
		
		private void comboBoxTaiwanFutureMonthEnter()
		{
			if(this.comboBoxTaiwanFutureMonth.Text !="")
			{
				// ComboClickCHK is called twice: once to test for "NotFound", then again to fetch
				// the value that is written back into the combo.
				if(TimcomymChk.ComboClickCHK(this.comboBoxTaiwanFutureName.Text ,this.comboBoxTaiwanFutureMonth.Text) == "NotFound")
				{
					System.Windows.Forms.MessageBox.Show("商品月份錯誤", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this.comboBoxTaiwanFutureMonth.Text="";
				}
				else
				{
					this.comboBoxTaiwanFutureMonth.Text=TimcomymChk.ComboClickCHK(this.comboBoxTaiwanFutureName.Text ,this.comboBoxTaiwanFutureMonth.Text);

					// Without checkBox2 the next stop is the price, which is cleared for fresh
					// entry; with it, focus goes to the second month first.
					if(this.checkBox2.Checked == false)
					{
						this.textBoxTaiwanFuturePrice.Focus();
						this.textBoxTaiwanFuturePrice.Text="";
					}
					else
					{
						this.comboBoxTaiwanFutureMonth2.Focus();
					}
				}
			}			
		}

		/// <summary>
		/// Same check as comboBoxTaiwanFutureMonthEnter for the second month combo, except that it
		/// always moves on to the price.
		/// </summary>
		private void comboBoxTaiwanFutureMonthEnter2()
		{
			if(this.comboBoxTaiwanFutureMonth2.Text !="")
			{
				if(TimcomymChk.ComboClickCHK(this.comboBoxTaiwanFutureName.Text ,this.comboBoxTaiwanFutureMonth2.Text) == "NotFound")
				{
					System.Windows.Forms.MessageBox.Show("遠月商品月份錯誤", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this.comboBoxTaiwanFutureMonth2.Text="";
				}
				else
				{
					this.comboBoxTaiwanFutureMonth2.Text=TimcomymChk.ComboClickCHK(this.comboBoxTaiwanFutureName.Text ,this.comboBoxTaiwanFutureMonth2.Text);

					this.textBoxTaiwanFuturePrice.Focus();
					this.textBoxTaiwanFuturePrice.Text="";
				}
			}			
		}

		/// <summary>
		/// Clears the first month combo, quantity, product, price and description, then returns the
		/// control to buy with market price unchecked. The second month combo is not touched here.
		/// </summary>
		private void btnReset_Click(object sender, System.EventArgs e)
		{
			this.textBoxTaiwanFutureQuantity.Text = "";
			this.comboBoxTaiwanFutureName.Text = "";
			this.comboBoxTaiwanFutureMonth.Items.Clear();
			this.comboBoxTaiwanFutureMonth.Text = "";
			this.textBoxTaiwanFuturePrice.Text = "";
			this.labComShow.Text = "";
			this.radioButtonBuy.Checked = true;
			this.checkBoxTaiwanFutureMarketPrice.Checked=false;
		}

		/// <summary>
		/// Does nothing; month validation runs on Enter in the KeyPress handler.
		/// </summary>
		private void comboBoxTaiwanFutureMonth_Leave(object sender, System.EventArgs e)
		{
		}

		private void textBoxTaiwanFuturePrice_Leave(object sender, System.EventArgs e)
		{
		}
	}
}
