/*
 * Drives the order-entry control's world-futures and domestic-option panels from WinForms events.
 * For world futures, the three price-type radio handlers set which price, trigger and fraction
 * fields are enabled and visible, using lookups on the selected contract text through
 * FuturecomymChk. The month checkbox trims or rebuilds the month list. For options, the buy and
 * sell radio handlers repaint a shared set of labels, buttons and panels in a buy or sell color
 * theme, unless checkBoxOptionMin is checked, in which case they defer to comboBoxSpreadTypeCPChk.
 * The Enter-key handlers move focus along a fixed input chain and validate quantity and strike
 * input. getRtnMessage turns an order kind and a reply code into display text.
 */
using System;
using System.Drawing;
using System.Net.Sockets;
using System.Data;

using Microsoft.VisualBasic;
using System.Windows.Forms;
namespace Jalnotec.Order
{
    public partial class UCMandateRensaren_Small : System.Windows.Forms.UserControl
	{
		#region 國際期貨

		/// <summary>
		/// Runs when the SWL price type toggles. It always blanks both price boxes and both trigger
		/// boxes first, so switching type never carries an old price over. Trigger-field visibility
		/// then follows the checked state. Last, the exchange token picks which price box is
		/// visible.
		/// </summary>
		private void radioPriceSWL_CheckedChanged(object sender, System.EventArgs e)
		{
			string Exhname="";
			Exhname = FuturecomymChk.ComExhname(this.comboBoxWorldFutureName.Text);
			// AExhname[1] is read further down, so the string from ComExhname must contain at
			// least one space; otherwise indexing it throws.
			String[] AExhname = Exhname.Split(' ');

			String[] word;
			// word[0] is the first space-separated token of the contract text. For example, "TY
			// xxx" gives "TY". Split always returns at least one element, even for empty text.
			word = this.comboBoxWorldFutureName.Text.Split(' '); 
			
			this.textBoxWorldFuturePrice.Text  = "";
			this.textBoxWorldFuturePrice2.Text = "";
			this.textTriggerPrice.Text = "";
			this.textTriggerPrice2.Text = "";
			
			if(this.radioPriceSWL.Checked==true)
			{
				this.textBoxWorldFuturePrice.Enabled=true;
				this.textBoxWorldFuturePrice2.Enabled=true;
				this.label13.Visible=true;
				this.textTriggerPrice.Visible=true;
				// The fractional second trigger box is set up only for this one company value. For
				// any other company, the visibility of textTriggerPrice2 and label17 is left as it
				// was.
				if(Jalnotec.Common.AppSets.Company==Jalnotec.Common.AppSets.Companys.凱基)
				{
					string minprc="";
					minprc = FuturecomymChk.Getminprc2(this.comboBoxWorldFutureName.Text);
					// A minprc of "1" means no fraction box. Any other value shows
					// textTriggerPrice2 with a denominator label. For example, minprc "4" gives
					// "/4".
					if(minprc != "1")
					{
						this.textTriggerPrice2.Visible = true;
						this.label17.Visible = true;
						// For these two contracts the denominator is fixed at "/32", whatever
						// Getminprc2 returns.
						if(word[0]=="TY" || word[0]=="FV")
						{
							this.label17.Text="/32";
						}
						else
						{
							this.label17.Text="/"+minprc;
						}
					}
					else
					{
						// label17 is reset to "/32" even while hidden, so it shows that default
						// the next time it is made visible.
						this.textTriggerPrice2.Visible = false;	
						this.label17.Visible = false;
						this.label17.Text="/32";
					}
				}
			}
			else
			{
				// When SWL is unchecked, the trigger row is hidden and its fraction label is
				// reset. This mirrors the hidden branch above.
				this.label13.Visible=false;
				this.textTriggerPrice.Visible=false;
				this.label17.Visible = false;
				this.textTriggerPrice2.Visible = false;	
				this.label17.Text="/32";
			}
			// This check runs whether SWL is checked or not. For exchange "TCE",
			// textBoxWorldFuturePrice is hidden and label15 is moved to Point(46,57) in its place.
			// Other exchanges restore the box and hide both labels.
			if(AExhname[1]=="TCE")
			{
				this.label15.Visible=true;
				this.label16.Visible=false;
				this.textBoxWorldFuturePrice.Visible=false;
				this.label15.Location=new Point(46,57);
			}
			else
			{
				this.label15.Visible=false;
				this.label16.Visible=false;
				this.textBoxWorldFuturePrice.Visible=true;
			}
		}

		/// <summary>
		/// Acts only when LMT becomes checked; the call for the unchecked side does nothing. It
		/// enables both price boxes, restores the main price box that the TCE case may have hidden,
		/// and clears the trigger texts left over from SWL. Unlike the SWL handler, it leaves the
		/// price texts in place.
		/// </summary>
		private void radioPriceLMT_CheckedChanged(object sender, System.EventArgs e)
		{
			string Exhname="";
			Exhname = FuturecomymChk.ComExhname(this.comboBoxWorldFutureName.Text);
			String[] AExhname = Exhname.Split(' ');

			String[] word;
			word=this.comboBoxWorldFutureName.Text.Split(' ');

			if(this.radioPriceLMT.Checked==true)
			{
				this.textBoxWorldFuturePrice.Enabled=true;
				this.textBoxWorldFuturePrice2.Enabled=true;
				
				this.label15.Visible=false;
				this.label16.Visible=false;
				this.textBoxWorldFuturePrice.Visible=true;

				this.textTriggerPrice.Text = "";
				this.textTriggerPrice2.Text = "";

				// With no contract selected, the fraction setup is skipped, and
				// textBoxWorldFuturePrice2 and label14 keep their current visibility.
				if(this.comboBoxWorldFutureName.Text!="")
				{
					String minprc="";
					minprc = FuturecomymChk.Getminprc2(this.comboBoxWorldFutureName.Text);
					// Same minprc rule as the trigger row, but applied to the price row's second
					// box and label14. For example, minprc "8" gives "/8", while "TY" or "FV"
					// always gives "/32".
					if(minprc != "1")
					{
						this.textBoxWorldFuturePrice2.Visible = true;	
						this.label14.Visible = true;
						if(word[0]=="TY" || word[0]=="FV")
						{
							this.label14.Text="/32";
						}
						else
						{
							this.label14.Text="/"+minprc;
						}
					}
					else
					{
						this.textBoxWorldFuturePrice2.Visible = false;	
						this.label14.Visible = false;										
						this.label14.Text="/32";
					}
				}
			}		
		}

		/// <summary>
		/// Acts only when MKT becomes checked. It follows the LMT path, except that both price
		/// boxes are disabled, because a market order takes no price. The fraction box is still
		/// shown or hidden by minprc, so the layout matches LMT.
		/// </summary>
		private void radioPriceMKT_CheckedChanged(object sender, System.EventArgs e)
		{
			string Exhname="";
			Exhname = FuturecomymChk.ComExhname(this.comboBoxWorldFutureName.Text);
			String[] AExhname = Exhname.Split(' ');

			String[] word;
			word=this.comboBoxWorldFutureName.Text.Split(' ');

			if(this.radioPriceMKT.Checked==true)
			{
				// The boxes are disabled but their text is not cleared here; any earlier price
				// stays visible but cannot be edited.
				this.textBoxWorldFuturePrice.Enabled=false;
				this.textBoxWorldFuturePrice2.Enabled=false;
				this.label15.Visible=false;
				this.label16.Visible=false;
				this.textTriggerPrice.Text = "";
				this.textTriggerPrice2.Text = "";
				this.textBoxWorldFuturePrice.Visible=true;

				if(this.comboBoxWorldFutureName.Text!="")
				{
					String minprc="";
					minprc = FuturecomymChk.Getminprc2(this.comboBoxWorldFutureName.Text);
					if(minprc != "1")
					{
						this.textBoxWorldFuturePrice2.Visible = true;	
						this.label14.Visible = true;
						if(word[0]=="TY" || word[0]=="FV")
						{
							this.label14.Text="/32";
						}
						else
						{
							this.label14.Text="/"+minprc;
						}
					}
					else
					{
						this.textBoxWorldFuturePrice2.Visible = false;	
						this.label14.Visible = false;
						this.label14.Text="/32";
					}
				}
			}
		}

		/// <summary>
		/// Toggles between a single month and the full month list for the selected contract.
		/// Nothing happens when the month combo is empty, so toggling before any contract is loaded
		/// has no effect.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.comboBoxWorldFutureMonth.Items.Count > 0)
			{
			    if(this.checkBox1.Checked==true)
			    {
				    // Removing index 1 repeatedly keeps only the first item. For example, a list
				    // of 5 months takes 4 removals, after which index 0 is selected.
				    while(this.comboBoxWorldFutureMonth.Items.Count>1)
				    {
					    this.comboBoxWorldFutureMonth.Items.RemoveAt(1);
				    }
				    this.comboBoxWorldFutureMonth.SelectedIndex=0;
			    }
			    else
			    {
				    string qymnam,qymnams;
				    qymnams="";
				    // ComYmList returns one comma-joined string. For example, "A,B,C" becomes
				    // three items. An empty string splits into one empty item, so setting
				    // SelectedIndex to 0 below still has an item to select.
				    qymnam = FuturecomymChk.ComYmList(this.comboBoxWorldFutureName.Text);
                    string[] qymnams2;
                    qymnams = qymnam;
                    char[] dot = new char[1];
                    dot[0] = ',';
                    qymnams2 = qymnams.Split(dot);

				    this.comboBoxWorldFutureMonth.Items.Clear();
				    for (int x=0;x<qymnams2.Length;x++)
				    {
					    this.comboBoxWorldFutureMonth.Items.Add(qymnams2[x].ToString());
				    }
				    this.comboBoxWorldFutureMonth.SelectedIndex=0;
			    }
			}
		}

		#endregion

		#region 國內選擇權
		/// <summary>
		/// Repaints the option panel for the side this radio now represents. Checked means the buy
		/// theme: buy fore color, LightCoral backgrounds, and the large 58x58 image on label28.
		/// Unchecked means the sell theme. The else branch paints the same theme as
		/// radioButtonSellOpt's checked branch, so whichever of the two handlers runs leaves one
		/// consistent theme. While checkBoxOptionMin is checked, no colors change; the spread check
		/// runs instead.
		/// </summary>
		private void radioButtonBuyOpt_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.radioButtonBuyOpt.Checked==true && checkBoxOptionMin.Checked==false)
			{
				this.label20.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label4.ForeColor  = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label2.ForeColor  = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label21.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label3.ForeColor  = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label6.ForeColor  = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label1.ForeColor  = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label23.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label5.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;

				this.radioButtonBuyOpt.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.radioButtonSellOpt.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.OptCall.ForeColor =  Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.OptPut.ForeColor =   Jalnotec.UI.Colors.OrderBuyClickForeColor;

				this.checkBoxOptionMarketPrice.ForeColor =   Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label24.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;

				// Only "zh-tw" and "en-us" swap image lists. Any other culture keeps the current
				// ImageList but still gets the new ImageIndex, size and location.
				if(Jalnotec.Common.AppSets.LanguageCulture=="zh-tw")
				{
					this.label28.ImageList = imageList1;
				}
				else if(Jalnotec.Common.AppSets.LanguageCulture=="en-us")
				{
					this.label28.ImageList = imageList3;
				}
				// label28 and label29 trade size and position by side. Here label28 grows to 58x58
				// at (6,48) and label29 shrinks to 45x45 at (12,110). The sell theme reverses
				// this.
				this.label28.ImageIndex=1;
				this.label28.Size=new System.Drawing.Size(58,58);
				this.label28.Location=new System.Drawing.Point(6,48);

				if(Jalnotec.Common.AppSets.LanguageCulture=="zh-tw")
				{
					this.label29.ImageList = this.imageList2;
				}
				else if(Jalnotec.Common.AppSets.LanguageCulture=="en-us")
				{
					this.label29.ImageList = this.imageList4;
				}
				this.label29.ImageIndex=2;
				this.label29.Size=new System.Drawing.Size(45,45);
				this.label29.Location=new System.Drawing.Point(12,110);

				// Every background in this block must stay in step with the matching block in the
				// sell theme and in radioButtonSellOpt. A control added to only one of them keeps
				// the previous side's color.
				this.label4.BackColor = Color.LightCoral;
				this.label2.BackColor = Color.LightCoral;
				this.label21.BackColor = Color.LightCoral;

				this.label3.BackColor = Color.LightCoral;
				this.label6.BackColor = Color.LightCoral;
				this.label1.BackColor = Color.LightCoral;
				this.label23.BackColor = Color.LightCoral;
				this.label5.BackColor = Color.LightCoral;

				this.OPTBack.BackColor = Color.LightCoral;
				this.panel3.BackColor =  Color.LightCoral;
				this.label24.BackColor = Color.LightCoral;

				this.checkBoxOptionMin.BackColor =     Color.LightCoral;
				this.OCHK.BackColor =    Color.LightCoral;
				this.OCHK_Enter.BackColor =Color.LightCoral;
				this.checkBoxOptionMarketPrice.BackColor = Color.LightCoral;

				this.fsButton6.BackColor =  Color.LightCoral;
				this.fsButton7.BackColor =  Color.LightCoral;
				this.fsButton8.BackColor =  Color.LightCoral;
				this.fsButton9.BackColor =  Color.LightCoral;
				this.fsButton10.BackColor =  Color.LightCoral;

				// ThemeColor marks the active side's button. fsButton6 gets IndianRed for buy, and
				// the sell theme gives fsButton7 YellowGreen while greying fsButton6.
				this.fsButton6.ThemeColor =  Color.IndianRed;
				this.fsButton7.ThemeColor =  Color.DarkGray;


			}
			else if(radioButtonBuyOpt.Checked==false && checkBoxOptionMin.Checked==false)
			{
				// Sell theme: sell fore color, LightGreen backgrounds, and the large image moved
				// to label29 at (6,106).
				this.label20.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label4.ForeColor  = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label2.ForeColor  = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label21.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label3.ForeColor  = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label6.ForeColor  = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label1.ForeColor  = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label23.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label5.ForeColor  = Jalnotec.UI.Colors.OrderSellClickForeColor;

				this.radioButtonBuyOpt.ForeColor  = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.radioButtonSellOpt.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.OptCall.ForeColor =  Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.OptPut.ForeColor =   Jalnotec.UI.Colors.OrderSellClickForeColor;
				
				this.checkBoxOptionMarketPrice.ForeColor =   Jalnotec.UI.Colors.OrderSellClickForeColor;

				this.label24.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;

				if(Jalnotec.Common.AppSets.LanguageCulture=="zh-tw")
				{
					this.label28.ImageList = this.imageList2;
				}
				else if(Jalnotec.Common.AppSets.LanguageCulture=="en-us")
				{
					this.label28.ImageList = this.imageList4;
				}
				this.label28.ImageIndex = 0;
				this.label28.Size = new System.Drawing.Size(45,45);
				this.label28.Location = new System.Drawing.Point(12,56);

				if(Jalnotec.Common.AppSets.LanguageCulture=="zh-tw")
				{
					this.label29.ImageList = imageList1;
				}
				else if(Jalnotec.Common.AppSets.LanguageCulture=="en-us")
				{
					this.label29.ImageList = imageList3;
				}
				this.label29.ImageIndex=3;
				this.label29.Size=new System.Drawing.Size(58,58);
				this.label29.Location=new System.Drawing.Point(6,106);

				this.label4.BackColor = Color.LightGreen;
				this.label2.BackColor = Color.LightGreen;
				this.label21.BackColor = Color.LightGreen;

				this.label3.BackColor = Color.LightGreen;
				this.label6.BackColor = Color.LightGreen;
				this.label1.BackColor = Color.LightGreen;
				this.label23.BackColor = Color.LightGreen;
				this.label5.BackColor = Color.LightGreen;

				this.OPTBack.BackColor = Color.LightGreen;
				this.panel3.BackColor =  Color.LightGreen;
				this.label24.BackColor = Color.LightGreen;

				this.checkBoxOptionMin.BackColor =     Color.LightGreen;
				this.OCHK.BackColor =    Color.LightGreen;
				this.OCHK_Enter.BackColor = Color.LightGreen;
				this.checkBoxOptionMarketPrice.BackColor =    Color.LightGreen;

				this.fsButton6.BackColor =  Color.LightGreen;
				this.fsButton7.BackColor =  Color.LightGreen;
				this.fsButton8.BackColor =  Color.LightGreen;
				this.fsButton9.BackColor =  Color.LightGreen;
				this.fsButton10.BackColor =  Color.LightGreen;

				this.fsButton6.ThemeColor =  Color.DarkGray;
				this.fsButton7.ThemeColor =  Color.YellowGreen;
			}


			// In the checkBoxOptionMin mode the recoloring above is skipped entirely, and
			// comboBoxSpreadTypeCPChk is left to adjust the form for the current side.
			if(this.checkBoxOptionMin.Checked==true)
			{
				comboBoxSpreadTypeCPChk();
			}
		}

		/// <summary>
		/// Mirror of radioButtonBuyOpt_CheckedChanged with the branches swapped. Checked paints the
		/// sell theme and unchecked paints the buy theme, using the same controls, colors, images
		/// and positions. Any change to one theme has to be made in both handlers.
		/// </summary>
		private void radioButtonSellOpt_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.radioButtonSellOpt.Checked==true && checkBoxOptionMin.Checked==false)
			{
				this.label20.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label4.ForeColor  = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label2.ForeColor  = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label21.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label3.ForeColor  = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label6.ForeColor  = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label1.ForeColor  = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label23.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.label5.ForeColor  = Jalnotec.UI.Colors.OrderSellClickForeColor;

				this.radioButtonBuyOpt.ForeColor  = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.radioButtonSellOpt.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.OptCall.ForeColor =  Jalnotec.UI.Colors.OrderSellClickForeColor;
				this.OptPut.ForeColor =   Jalnotec.UI.Colors.OrderSellClickForeColor;
				
				this.checkBoxOptionMarketPrice.ForeColor =   Jalnotec.UI.Colors.OrderSellClickForeColor;

				this.label24.ForeColor = Jalnotec.UI.Colors.OrderSellClickForeColor;

				if(Jalnotec.Common.AppSets.LanguageCulture=="zh-tw")
				{
					this.label28.ImageList = this.imageList2;
				}
				else if(Jalnotec.Common.AppSets.LanguageCulture=="en-us")
				{
					this.label28.ImageList = this.imageList4;
				}
				this.label28.ImageIndex = 0;
				this.label28.Size = new System.Drawing.Size(45,45);
				this.label28.Location = new System.Drawing.Point(12,56);

				if(Jalnotec.Common.AppSets.LanguageCulture=="zh-tw")
				{
					this.label29.ImageList = imageList1;
				}
				else if(Jalnotec.Common.AppSets.LanguageCulture=="en-us")
				{
					this.label29.ImageList = imageList3;
				}
				this.label29.ImageIndex=3;
				this.label29.Size=new System.Drawing.Size(58,58);
				this.label29.Location=new System.Drawing.Point(6,106);

				this.label4.BackColor = Color.LightGreen;
				this.label2.BackColor = Color.LightGreen;
				this.label21.BackColor = Color.LightGreen;

				this.label3.BackColor = Color.LightGreen;
				this.label6.BackColor = Color.LightGreen;
				this.label1.BackColor = Color.LightGreen;
				this.label23.BackColor = Color.LightGreen;
				this.label5.BackColor = Color.LightGreen;

				this.OPTBack.BackColor = Color.LightGreen;
				this.panel3.BackColor =  Color.LightGreen;
				this.label24.BackColor = Color.LightGreen;

				this.checkBoxOptionMin.BackColor =     Color.LightGreen;
				this.OCHK.BackColor =    Color.LightGreen;
				this.OCHK_Enter.BackColor = Color.LightGreen;
				this.checkBoxOptionMarketPrice.BackColor =    Color.LightGreen;

				this.fsButton6.BackColor =  Color.LightGreen;
				this.fsButton7.BackColor =  Color.LightGreen;
				this.fsButton8.BackColor =  Color.LightGreen;
				this.fsButton9.BackColor =  Color.LightGreen;
				this.fsButton10.BackColor =  Color.LightGreen;

				this.fsButton6.ThemeColor =  Color.DarkGray;
				this.fsButton7.ThemeColor =  Color.YellowGreen;
			}
			else if(radioButtonSellOpt.Checked==false && checkBoxOptionMin.Checked==false)
			{
				// Unchecked sell means the buy theme. This block repeats the buy branch of
				// radioButtonBuyOpt_CheckedChanged exactly.
				this.label20.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label4.ForeColor  = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label2.ForeColor  = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label21.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label3.ForeColor  = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label6.ForeColor  = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label1.ForeColor  = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label23.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label5.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;

				this.radioButtonBuyOpt.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.radioButtonSellOpt.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.OptCall.ForeColor =  Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.OptPut.ForeColor =   Jalnotec.UI.Colors.OrderBuyClickForeColor;

				this.checkBoxOptionMarketPrice.ForeColor =   Jalnotec.UI.Colors.OrderBuyClickForeColor;
				this.label24.ForeColor = Jalnotec.UI.Colors.OrderBuyClickForeColor;

				if(Jalnotec.Common.AppSets.LanguageCulture=="zh-tw")
				{
					this.label28.ImageList = imageList1;
				}
				else if(Jalnotec.Common.AppSets.LanguageCulture=="en-us")
				{
					this.label28.ImageList = imageList3;
				}
				this.label28.ImageIndex=1;
				this.label28.Size=new System.Drawing.Size(58,58);
				this.label28.Location=new System.Drawing.Point(6,48);

				if(Jalnotec.Common.AppSets.LanguageCulture=="zh-tw")
				{
					this.label29.ImageList = this.imageList2;
				}
				else if(Jalnotec.Common.AppSets.LanguageCulture=="en-us")
				{
					this.label29.ImageList = this.imageList4;
				}
				this.label29.ImageIndex=2;
				this.label29.Size = new System.Drawing.Size(45,45);
				this.label29.Location = new System.Drawing.Point(12,110);

				this.label4.BackColor = Color.LightCoral;
				this.label2.BackColor = Color.LightCoral;
				this.label21.BackColor = Color.LightCoral;

				this.label3.BackColor = Color.LightCoral;
				this.label6.BackColor = Color.LightCoral;
				this.label1.BackColor = Color.LightCoral;
				this.label23.BackColor = Color.LightCoral;
				this.label5.BackColor = Color.LightCoral;

				this.OPTBack.BackColor = Color.LightCoral;
				this.panel3.BackColor =  Color.LightCoral;
				this.label24.BackColor = Color.LightCoral;

				this.checkBoxOptionMin.BackColor =     Color.LightCoral;
				this.OCHK.BackColor =    Color.LightCoral;
				this.OCHK_Enter.BackColor = Color.LightCoral;
				this.checkBoxOptionMarketPrice.BackColor = Color.LightCoral;

				this.fsButton6.BackColor =  Color.LightCoral;
				this.fsButton7.BackColor =  Color.LightCoral;
				this.fsButton8.BackColor =  Color.LightCoral;
				this.fsButton9.BackColor =  Color.LightCoral;
				this.fsButton10.BackColor =  Color.LightCoral;

				this.fsButton6.ThemeColor =  Color.IndianRed;
				this.fsButton7.ThemeColor =  Color.DarkGray;
			}
			// Same rule as the buy handler: the spread check replaces the recoloring while
			// checkBoxOptionMin is checked.
			if(this.checkBoxOptionMin.Checked==true)
			{
				comboBoxSpreadTypeCPChk();
			}
		}

		#endregion


		/// <summary>
		/// On Enter (KeyChar 13), the quantity is validated as a whole number and focus moves on to
		/// the option name. Empty text is ignored and keeps focus.
		/// </summary>
		private void textBoxOptionQuantity_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar==13)
			{
				if(this.textBoxOptionQuantity.Text!="")
				{
					try
					{
						// The parsed value is used only to validate the text. For example, "12"
						// passes, "1.5" throws a FormatException, and "99999999999" throws an
						// OverflowException.
						int x = int.Parse(this.textBoxOptionQuantity.Text);
						this.comboBoxOptionName.Focus();
						this.comboBoxOptionName.Select();
					}
					catch(Exception err)
					{
						// On failure, the exception text is shown under the title "輸入錯誤", the box
						// is cleared, and focus returns to it for re-entry.
						System.Windows.Forms.MessageBox.Show(err.Message,"輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
						this.textBoxOptionQuantity.Text="";
						this.textBoxOptionQuantity.Focus();
					}
				}
			}
		}

		private void comboBoxOptionMonth1_Leave(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Call/Put changes matter here only in the checkBoxOptionMin mode, where
		/// comboBoxSpreadTypeCPChk adjusts the form for the chosen right.
		/// </summary>
		private void OptCall_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.checkBoxOptionMin.Checked==true)
			{
				comboBoxSpreadTypeCPChk();
			}
		}

		private void OptPut_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.checkBoxOptionMin.Checked==true)
			{
				comboBoxSpreadTypeCPChk();
			}
		}

		/// <summary>
		/// On Enter, the strike is checked against the selected month and call/put. On success,
		/// focus moves to the price box; otherwise a message is shown and the strike is cleared. In
		/// the checkBoxOptionMin mode, some spread types then copy the strike to the second leg.
		/// </summary>
		private void comboBoxStrikePrice1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar==13)
			{
				string Priceymflg="";
				string CPFlag="";
				// If neither Call nor Put is checked, CPFlag stays empty. If both were checked,
				// Put would win because it is tested last.
				if(this.OptCall.Checked==true)
				{
					CPFlag="C";
				}
				if(this.OptPut.Checked==true)
				{
					CPFlag="P";
				}
				// StkprcChk returns a non-empty string when the strike exists for that month and
				// right, and an empty string when it does not.
				Priceymflg = OptcomymChk.StkprcChk(this.comboBoxOptionMonth1.Text,CPFlag, this.comboBoxStrikePrice1.Text);
				if(Priceymflg!="")
				{
					this.textBoxOptionPrice.Focus();
					this.textBoxOptionPrice.Select();
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("無此履約價","輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
					this.comboBoxStrikePrice1.Text="";
					this.comboBoxStrikePrice1.Focus();
				}
				// These copies run after the check whatever its outcome. A rejected strike has
				// already been cleared, so the second leg receives empty text. Each spread type is
				// matched by its Chinese or its English label.
				if(this.checkBoxOptionMin.Checked==true)
				{
					if(this.comboBoxSpreadType.Text=="跨月" || this.comboBoxSpreadType.Text=="Time")
					{
						// For a time spread, both legs share one strike. Clearing Items means
						// comboBoxStrikePrice2 offers no other strikes and just holds the copied
						// text.
						this.comboBoxStrikePrice2.Items.Clear();
						this.comboBoxStrikePrice2.Text = this.comboBoxStrikePrice1.Text;
					}
				}
				if(this.checkBoxOptionMin.Checked==true)
				{
					if(this.comboBoxSpreadType.Text=="跨式" || this.comboBoxSpreadType.Text=="Straddle")
					{
						this.comboBoxStrikePrice2.Text = this.comboBoxStrikePrice1.Text;
					}
				}
				if(this.checkBoxOptionMin.Checked==true)
				{
					if(this.comboBoxSpreadType.Text=="轉換/逆轉" || this.comboBoxSpreadType.Text=="Conversion/Reversals")
					{
						this.comboBoxStrikePrice2.Text = this.comboBoxStrikePrice1.Text;
					}
				}
			}
		}

		/// <summary>
		/// Enter on the market-price checkbox moves focus to the order-mode combo, the next step in
		/// the option input chain.
		/// </summary>
		private void checkBoxOptionMarketPrice_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar==13)
			{
				this.comboBoxOrderMode.Focus();
			}
		}




		/// <summary>
		/// Builds a reply message as an action prefix plus a status text. The prefix is "委託" for
		/// order types 1–4, LMT, MKT, STP, SWL and STL; "刪單" for CXL; "改量" for UPD; and empty for
		/// any other name. For example, ("CXL","9905") gives "刪單失敗,無此委託書編號".
		/// </summary>
		private string getRtnMessage(string orderName,string errCode)
		{
			string rtnMessage = "";
			string methond ="";
			if(orderName=="1" || orderName=="2" || orderName=="3" || orderName=="4" || orderName=="LMT" || orderName=="MKT" || orderName=="STP" ||orderName=="SWL" ||orderName=="STL")
			{
				methond = "委託";
			}
			else if(orderName=="CXL")
			{
				methond = "刪單";
			}
			else if(orderName=="UPD")
			{
				methond = "改量";
			}
			
			string n = errCode;
			// The match is exact and case-sensitive, which is why both "99XX" and "99xx" appear as
			// cases. Several codes share one text; for example, "9960" and "E260" both give the
			// same failed-margin message.
			switch(n)
			{
                case "0000":rtnMessage = "委託成功"; break;
                case "s001":rtnMessage = "處理中"; break;
                case "9999":rtnMessage = "處理中"; break;
                case "9901":rtnMessage = "失敗,(交易時間已結束)"; break;
                case "9902":rtnMessage = "失敗,(尚未開始接受委託)"; break;
                case "9903":rtnMessage = "撮合中, 稍待再查詢"; break;
                case "9904":rtnMessage = "處理中,請稍後再委託"; break;
                case "9905":rtnMessage = "失敗,無此委託書編號"; break;
                case "9906":rtnMessage = "失敗,委託已完全成交"; break;
                case "9907":rtnMessage = "失敗,原委託已取消"; break;
                case "9911":rtnMessage = "失敗,FUNCTION-CODE錯誤"; break;
                case "9912":rtnMessage = "失敗,期貨商代號錯誤"; break;
                case "9913":rtnMessage = "失敗,分公司代號錯誤"; break;
                case "9914":rtnMessage = "失敗,投資人帳號錯誤"; break;
                case "9915":rtnMessage = "失敗,投資人身分碼錯誤"; break;
                case "9917":rtnMessage = "失敗,委託書編號重覆"; break;
                case "9918":rtnMessage = "失敗,委託書編號錯誤"; break;
                case "9920":rtnMessage = "失敗,商品代號錯誤"; break;
                case "9921":rtnMessage = "失敗,價位錯誤"; break;
                case "9922":rtnMessage = "失敗,委託數量錯誤"; break;
                case "9924":rtnMessage = "失敗,買賣錯誤"; break;
                case "9925":rtnMessage = "失敗,委託種類錯誤"; break;
                case "9926":rtnMessage = "失敗,委託種類與價位不符"; break;
                case "9930":rtnMessage = "失敗,商品已過期"; break;
                case "9941":rtnMessage = "失敗,交割年月錯誤"; break;
                case "9942":rtnMessage = "失敗,履約價格錯誤"; break;
                case "9943":rtnMessage = "失敗,結算會員代號錯誤"; break;
                case "9960":rtnMessage = "失敗,保證金不足"; break;
                case "E260":rtnMessage = "失敗,保證金不足"; break;
                case "E163":rtnMessage = "失敗,交易時間已結束"; break;
                case "9961":rtnMessage = "失敗,部位超過上限"; break;
                case "9962":rtnMessage = "失敗,無此客戶"; break;
                case "9963":rtnMessage = "失敗,暫停交易"; break;
                case "9964":rtnMessage = "失敗,減量口數大於未成交口數"; break;
                case "9965":rtnMessage = "失敗,交易日期錯誤"; break;
                case "9967":rtnMessage = "失敗,平倉口數錯誤"; break;
                case "9970":rtnMessage = "失敗,MiddleWare未連線9970"; break;
                case "9971":rtnMessage = "失敗,委託逾時!"; break;
                case "9972":rtnMessage = "失敗,MiddleWare未連線9972"; break;
                case "9973":rtnMessage = "失敗,無此商品合約"; break;
                case "9974":rtnMessage = "失敗,上游交易所連線中斷"; break;
                case "9975":rtnMessage = "委託失效,強制撤單"; break;
                case "9978":rtnMessage = "失敗,組合類型錯誤"; break;
                case "99XX":rtnMessage = "失敗,MidGateway PVC斷線"; break;
                case "99xx":rtnMessage = "失敗,MidGateway PVC斷線"; break;
                case "9989":rtnMessage = "失敗,錯誤超過次數"; break;
                case "W080":rtnMessage = "失敗,PVC斷線"; break;
                default:
                    // An unlisted code keeps the raw code after "失敗". For example, ("LMT","E999")
                    // returns "委託失敗E999".
                    rtnMessage = "失敗" + errCode;
                    break;
			}
			return methond+rtnMessage;
		}

		/// <summary>
		/// On Enter, focus moves to the contract combo for the one company value checked here and
		/// to the quantity box for all others. radioButtonSellWorld_KeyPress repeats this rule and
		/// must be kept the same.
		/// </summary>
		private void radioButtonBuyWorld_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar==13)
			{
				if(Jalnotec.Common.AppSets.Company==Jalnotec.Common.AppSets.Companys.凱基)
				{
					this.comboBoxWorldFutureName.Focus();
				}
				else
				{	
					this.textBoxWorldFutureQuantity.Focus();
				}
			}
		}

		private void radioButtonSellWorld_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar==13)
			{
				if(Jalnotec.Common.AppSets.Company==Jalnotec.Common.AppSets.Companys.凱基)
				{
					this.comboBoxWorldFutureName.Focus();
				}
				else
				{	
					this.textBoxWorldFutureQuantity.Focus();
				}
			}
		}

		/// <summary>
		/// For domestic futures, Enter on either side's radio moves straight to the quantity box.
		/// </summary>
		private void radioButtonBuy_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar==13)
			{
				this.textBoxTaiwanFutureQuantity.Focus();
			}
		}

		private void radioButtonSell_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar==13)
			{
				this.textBoxTaiwanFutureQuantity.Focus();
			}
		}

		/// <summary>
		/// Enter moves focus to Call and always runs comboBoxSpreadTypeCPChk. Unlike the
		/// CheckedChanged handlers, it does this regardless of checkBoxOptionMin.
		/// </summary>
		private void radioButtonBuyOpt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar==13)
			{
				this.OptCall.Focus();
				comboBoxSpreadTypeCPChk();
			}
		}

		private void radioButtonSellOpt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar==13)
			{
				this.OptCall.Focus();
				comboBoxSpreadTypeCPChk();
			}
		}

		/// <summary>
		/// Enter on Call or Put moves focus to the option quantity box. It also runs
		/// comboBoxSpreadTypeCPChk unconditionally, so the spread state is refreshed as the user
		/// leaves the call/put choice.
		/// </summary>
		private void OptCall_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar==13)
			{
				this.textBoxOptionQuantity.Focus();
				comboBoxSpreadTypeCPChk();
			}
		}

		private void OptPut_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar==13)
			{
				this.textBoxOptionQuantity.Focus();
				comboBoxSpreadTypeCPChk();
			}
		}
	}
}
