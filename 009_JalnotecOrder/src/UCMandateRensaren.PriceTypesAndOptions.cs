/*
 * Drives the order-entry control's event handlers for world futures, options and the enter-key
 * path between fields, plus one method that turns an order result code into a display message. The
 * three world-futures price-type handlers read the selected product text, ask FuturecomymChk for
 * its exchange name and minimum price step, and then show, hide or relabel the price and trigger
 * boxes and their fraction parts. The option buy and sell handlers share one colour and image
 * scheme, and when checkBoxOptionMin is checked they leave the colours alone and call
 * comboBoxSpreadTypeCPChk instead. Key handlers react only to Enter ('\r') and move focus to the
 * next field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Data;


using SourceLibrary;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Jalnotec.UI;


namespace Jalnotec.Order
{
    public partial class UCMandateRensaren : UserControl
    {
     
        #region World Futures Order

        /// <summary>
        /// Runs when the SWL price type is toggled, and it runs on both check and uncheck. It
        /// clears the price and trigger texts, shows or hides the trigger box, and then chooses
        /// between the whole-price box and label15 from the second space-separated word of the
        /// exchange name. Because that last step runs in both states, it also runs when another
        /// price type takes over.
        /// </summary>
        private void radioPriceSWL_CheckedChanged( object sender, System.EventArgs e )
        {



            string exbk;
            // ComExhname maps the displayed product text to an exchange name. The code below reads
            // word [1] of that name, so the returned text must hold at least two space-separated
            // words.
            exbk=FuturecomymChk.ComExhname(comboBoxWorldFutureName.Text);


            // 分割商品(期交所)
            string[] futureNameExch;
            futureNameExch=exbk.Split(' ');


            // 分割商品(顯示)
            string[] futureNameDisply;
            futureNameDisply=comboBoxWorldFutureName.Text.Split(' ');


            // These four boxes are cleared on both check and uncheck, so a price typed under one
            // price type never carries over to another.
            textBoxWorldFuturePrice.Text="" ;
            textBoxWorldFuturePrice2.Text="" ;
            this.textTriggerPrice.Text="";
            this.textTriggerPrice2.Text="";


            // The fraction part of the trigger is only set up for the talsalix company. For other
            // companies, textTriggerPrice2 and label17 keep whatever visibility they already had.
            if( radioPriceSWL.Checked )
            {
                // Setting Enabled undoes the disabling done by radioPriceMKT_CheckedChanged.
                textBoxWorldFuturePrice.Enabled=true;
                textBoxWorldFuturePrice2.Enabled=true;


                // label13 and textTriggerPrice are shown whenever SWL is checked, whatever the
                // company. Only the fraction part below depends on the company.
                label13.Visible=true;
                textTriggerPrice.Visible=true;


                // 多國外期需套用最小跳動點
                if(AppSets.Company==AppSets.Companys.talsalix)
                {


                    string minprc;
                    minprc="";
                    // Getminprc2 returns the product's minimum price step as text. The value "1"
                    // means no fraction box is needed; any other value becomes the denominator
                    // label. For example, "4" gives "/4".
                    minprc=FuturecomymChk.Getminprc2(comboBoxWorldFutureName.Text);
                    if(minprc!="1")
                    {

                        textTriggerPrice2.Visible=true;
                        label17.Visible=true;
                        // TY and FV, the first word of the displayed product text, always get
                        // "/32", whatever Getminprc2 returned.
                        if(futureNameDisply[0]=="TY" || futureNameDisply[0]=="FV")
                        {
                            label17.Text="/32";
                        }  
                        else
                        {
                            label17.Text="/" + minprc;
                        }
                    }
                    else
                    {

                        // The text is reset to "/32" even though the label is hidden, so it reads
                        // "/32" by default the next time it is shown.
                        textTriggerPrice2.Visible=false;
                        label17.Visible=false;
                        label17.Text="/32";
                    }                    

                }
                
                

            }
            else
            {
                // When SWL is unchecked, the whole trigger group is hidden and the fraction label
                // is reset to "/32".
                label13.Visible=false;
                textTriggerPrice.Visible=false;
                label17.Visible=false;
                textTriggerPrice2.Visible=false;
                label17.Text="/32";
            }


            // 期交所代碼第二碼為「TCE」表 CBT
            if(futureNameExch[1]=="TCE")
            {
                // For this exchange code the whole-price box is hidden and only label15 is shown.
                // It is moved to a fixed point so it sits where the hidden box would be.
                label15.Visible=true;
                label16.Visible=false;
                textBoxWorldFuturePrice.Visible=false;
                label15.Location=new Point(225,90);
            }
            else
            {
                // For every other exchange name, the whole-price box comes back and both labels
                // are hidden. This undoes the branch above after the product or price type
                // changes.
                label15.Visible=false;
                label16.Visible=false;
                textBoxWorldFuturePrice.Visible=true;
            }
        }

        /// <summary>
        /// Runs on both check and uncheck of LMT, but does work only when it becomes checked.
        /// Unchecking is left to whichever price-type handler is then checked.
        /// </summary>
        private void radioPriceLMT_CheckedChanged( object sender, System.EventArgs e )
        {

            string exbk;
            exbk=FuturecomymChk.ComExhname(comboBoxWorldFutureName.Text);


            // 分割商品(期交所)
            string[] futureNameExch;
            futureNameExch=exbk.Split(' ');


            // 分割商品(顯示)
            string[] futureNameDisply;
            futureNameDisply=comboBoxWorldFutureName.Text.Split(' ');

            if( radioPriceLMT.Checked )
            {
                textBoxWorldFuturePrice.Enabled=true;
                textBoxWorldFuturePrice2.Enabled=true;
                // Hiding label15 and showing the whole-price box undoes the layout that
                // radioPriceSWL_CheckedChanged applies for the TCE exchange code.
                label15.Visible=false;
                label16.Visible=false;
                textBoxWorldFuturePrice.Visible=true;
                textTriggerPrice.Text="";
                textTriggerPrice2.Text="";

                // With no product chosen there is no step to look up, so the fraction box and
                // label14 keep their last state.
                if(comboBoxWorldFutureName.Text!="")
                {
                    string minprc;
                    minprc="";
                    // Same step rule as the trigger fraction under SWL, but it acts on the
                    // limit-price fraction box and label14. A result of "1" hides the box; for
                    // example, "8" shows it with the label "/8".
                    minprc=FuturecomymChk.Getminprc2(comboBoxWorldFutureName.Text);
                    if(minprc!="1")
                    {
                        textBoxWorldFuturePrice2.Visible=true;
                        label14.Visible=true;
                        if(futureNameDisply[0]=="TY" || futureNameDisply[0]=="FV")
                        {
                            label14.Text="/32";
                        }    
                        else
                        {
                            label14.Text="/" + minprc;
                        }    
                    }
                    else
                    {
                        textBoxWorldFuturePrice2.Visible=false;
                        label14.Visible=false;
                        label14.Text="/32";
                    }    
                }
            }
        }

        /// <summary>
        /// Mirrors radioPriceLMT_CheckedChanged, except that market orders take no price, so both
        /// price boxes are disabled. They stay visible and are set up for the product's step even
        /// so.
        /// </summary>
        private void radioPriceMKT_CheckedChanged( object sender, System.EventArgs e)
        {
            string exbk;
            exbk=FuturecomymChk.ComExhname(comboBoxWorldFutureName.Text);


            // 分割商品(期交所)
            string[] futureNameExch;
            futureNameExch=exbk.Split(' ');


            // 分割商品(顯示)
            string[] futureNameDisply;
            futureNameDisply=comboBoxWorldFutureName.Text.Split(' ');

            if( radioPriceMKT.Checked )
            {

                // Only these two handlers turn Enabled back on: radioPriceLMT_CheckedChanged and
                // radioPriceSWL_CheckedChanged. The boxes stay disabled until one of them runs
                // with its radio checked.
                textBoxWorldFuturePrice.Enabled=false;
                textBoxWorldFuturePrice2.Enabled=false;
                label15.Visible=false; 
                label16.Visible=false;
                this.textTriggerPrice.Text="";
                this.textTriggerPrice2.Text="";
                textBoxWorldFuturePrice.Visible=true;


                // The fraction box is still shown or hidden here, so the layout matches LMT when
                // the user switches back and forth.
                if(comboBoxWorldFutureName.Text!="")
                {
                    string minprc;
                    minprc="";
                    minprc=FuturecomymChk.Getminprc2(comboBoxWorldFutureName.Text);
                    if(minprc!="1")
                    {
                        textBoxWorldFuturePrice2.Visible=true;
                        label14.Visible=true;
                        if(futureNameDisply[0]=="TY" || futureNameDisply[0]=="FV")
                        {
                            label14.Text="/32";
                        }    
                        else
                        {
                            label14.Text="/" + minprc;
                        }     
                    }
                    else
                    {
                        textBoxWorldFuturePrice2.Visible=false;
                        label14.Visible=false;
                        label14.Text="/32";
                    }    
                }


            }
        }

        /// <summary>
        /// Toggles the month list between its first entry only (checked) and the full
        /// delivery-month list for the selected product (unchecked). Either way index 0 is then
        /// selected.
        /// </summary>
        private void checkBox1_CheckedChanged( object sender, System.EventArgs e )
        {
            // With an empty list there is no item 0 to keep or select, so nothing happens, even
            // when unchecked.
            if(comboBoxWorldFutureMonth.Items.Count>0)
            {
                if( checkBox1.Checked )
                {
                    // Items are always removed from index 1, so the loop keeps exactly item 0. For
                    // example, a list of five items goes to one item after four removals.
                    while ( comboBoxWorldFutureMonth.Items.Count > 1 )
                    {
                        comboBoxWorldFutureMonth.Items.RemoveAt( 1 );
                    }
                    comboBoxWorldFutureMonth.SelectedIndex=0;
                }
                else
                {
                    string ymStr;



                    // ComYmList returns the product's delivery months as one comma-separated
                    // string.
                    ymStr=FuturecomymChk.ComYmList(comboBoxWorldFutureName.Text);
                                       
                                     
                    // 分割依交割月/年
                    string[] futureYm;
                    // "A,B,C" gives three items. An empty string still gives one empty item, so
                    // the SelectedIndex of 0 below stays in range.
                    futureYm=ymStr.Split(',');
                
                    comboBoxWorldFutureMonth.Items.Clear();
                    for ( int i = 0; i < futureYm.Length;i++)
                    {
                        comboBoxWorldFutureMonth.Items.Add(futureYm[i].ToString());                    
                    }

                    comboBoxWorldFutureMonth.SelectedIndex=0;
                }
            } 
        }

        #endregion
 


        #region Option Order
        /// <summary>
        /// Paints the option panel in the buy scheme (LightCoral backgrounds, buy foreground
        /// colour, label28 large with image 1) when Buy is checked, and in the sell scheme
        /// (LightGreen) when it is unchecked. This handler's checked branch matches the sell
        /// handler's unchecked branch exactly, and the other way round, so the panel ends up the
        /// same whichever of the two events fires.
        /// </summary>
        private void radioButtonBuyOpt_CheckedChanged( object sender, System.EventArgs e )
        {
            // `==` binds tighter than `&`, so this reads as Buy checked and spread mode off. In
            // spread mode neither branch runs, and the colours keep their last state.
            if(radioButtonBuyOpt.Checked & checkBoxOptionMin.Checked ==false)
            {
                this.label20.ForeColor = Colors.OrderBuyClickForeColor;
                this.label4.ForeColor = Colors.OrderBuyClickForeColor;
                this.label2.ForeColor = Colors.OrderBuyClickForeColor;
                this.label21.ForeColor = Colors.OrderBuyClickForeColor;
                this.label3.ForeColor = Colors.OrderBuyClickForeColor;
                this.label6.ForeColor = Colors.OrderBuyClickForeColor;
                this.label1.ForeColor = Colors.OrderBuyClickForeColor;
                this.label23.ForeColor = Colors.OrderBuyClickForeColor;


                this.label5.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioButtonBuyOpt.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioButtonSellOpt.ForeColor = Colors.OrderBuyClickForeColor;
                this.OptCall.ForeColor = Colors.OrderBuyClickForeColor;
                this.OptPut.ForeColor = Colors.OrderBuyClickForeColor;
                this.checkBoxOptionMarketPrice.ForeColor = Colors.OrderBuyClickForeColor;
                this.label24.ForeColor = Colors.OrderBuyClickForeColor;

                // Only zh-tw and en-us pick an image list. For any other culture label28 keeps its
                // previous list, but the index, size and location below are still applied.
                if(AppSets.LanguageCulture=="zh-tw")
                {
                    this.label28.ImageList=this.imageList1;
                }
                else if(AppSets.LanguageCulture=="en-us")
                {
                    this.label28.ImageList=this.imageList3;
                }

                // The chosen side's image is drawn larger (58×58) and nudged up and left so it
                // stays centred against the other side's 45×45 image. This pair of values is
                // swapped in the sell branch.
                this.label28.ImageIndex=1;
                this.label28.Size=new System.Drawing.Size(58,58);
                this.label28.Location = new System.Drawing.Point(6, 48);

                if(AppSets.LanguageCulture=="zh-tw")
                {
                    this.label29.ImageList=this.imageList2;
                }
                else if(AppSets.LanguageCulture=="en-us")
                {
                    this.label29.ImageList=this.imageList4;
                }

                this.label29.ImageIndex=2;
                this.label29.Size=new System.Drawing.Size(45,45);
                this.label29.Location=new System.Drawing.Point(12,110);
                


                // Every control that takes a background colour in this branch also takes one in
                // the else-if branch. Any control added to one branch must be added to the other,
                // or it keeps the colour of the last side.
                this.label4.BackColor = System.Drawing.Color.LightCoral;
                this.label2.BackColor = System.Drawing.Color.LightCoral;
                this.label21.BackColor = System.Drawing.Color.LightCoral;
                this.label3.BackColor = System.Drawing.Color.LightCoral;
                this.label6.BackColor = System.Drawing.Color.LightCoral;
                this.label1.BackColor = System.Drawing.Color.LightCoral;
                this.label23.BackColor = System.Drawing.Color.LightCoral;
                this.label5.BackColor = System.Drawing.Color.LightCoral;
                this.OPTBack.BackColor = System.Drawing.Color.LightCoral;
                this.panel3.BackColor = System.Drawing.Color.LightCoral;
                this.label24.BackColor = System.Drawing.Color.LightCoral;
                this.checkBoxOptionMin.BackColor = System.Drawing.Color.LightCoral;
                this.OCHK.BackColor = System.Drawing.Color.LightCoral;
                this.OCHK_Enter.BackColor = System.Drawing.Color.LightCoral;
                this.checkBoxOptionMarketPrice.BackColor = System.Drawing.Color.LightCoral;
                this.fsButton6.BackColor =System.Drawing.Color.LightCoral;
                this.fsButton7.BackColor =System.Drawing.Color.LightCoral;
                this.fsButton8.BackColor =System.Drawing.Color.LightCoral;
                this.fsButton9.BackColor =System.Drawing.Color.LightCoral;
                this.fsButton10.BackColor =System.Drawing.Color.LightCoral;



				// The ThemeColor pair marks the active side's button: IndianRed and DarkGray here,
				// DarkGray and YellowGreen in the sell branch.
				this.fsButton6.ThemeColor	= System.Drawing.Color.IndianRed;
				this.fsButton7.ThemeColor	= System.Drawing.Color.DarkGray;

            }
            else if(radioButtonBuyOpt.Checked==false && checkBoxOptionMin.Checked==false)
            {
                this.label20.ForeColor = Colors.OrderSellClickForeColor;
                this.label4.ForeColor = Colors.OrderSellClickForeColor;
                this.label2.ForeColor = Colors.OrderSellClickForeColor;
                this.label21.ForeColor = Colors.OrderSellClickForeColor;
                this.label3.ForeColor = Colors.OrderSellClickForeColor;
                this.label6.ForeColor = Colors.OrderSellClickForeColor;
                this.label1.ForeColor = Colors.OrderSellClickForeColor;
                this.label23.ForeColor = Colors.OrderSellClickForeColor;
                this.label5.ForeColor = Colors.OrderSellClickForeColor;
                this.radioButtonBuyOpt.ForeColor = Colors.OrderSellClickForeColor;
                this.radioButtonSellOpt.ForeColor = Colors.OrderSellClickForeColor;
                this.OptCall.ForeColor = Colors.OrderSellClickForeColor;
                this.OptPut.ForeColor = Colors.OrderSellClickForeColor;
                this.checkBoxOptionMarketPrice.ForeColor = Colors.OrderSellClickForeColor;
                this.label24.ForeColor = Colors.OrderSellClickForeColor;

				if(AppSets.LanguageCulture=="zh-tw")
                {
                    this.label28.ImageList=this.imageList2;
                }
                else if(AppSets.LanguageCulture=="en-us")
                {
                    this.label28.ImageList=this.imageList4;
                }

                this.label28.ImageIndex=0;
                this.label28.Size=new System.Drawing.Size(45,45);
                this.label28.Location=new System.Drawing.Point(12,56);

                if(AppSets.LanguageCulture=="zh-tw")
                {
                    this.label29.ImageList=this.imageList1;
                }
                else if(AppSets.LanguageCulture=="en-us")
                {
                    this.label29.ImageList=this.imageList3;
                }

                this.label29.ImageIndex=3;
                this.label29.Size=new System.Drawing.Size(58,58);
                this.label29.Location=new System.Drawing.Point(6,106);


                this.label4.BackColor = System.Drawing.Color.LightGreen;
                this.label2.BackColor = System.Drawing.Color.LightGreen;
                this.label21.BackColor = System.Drawing.Color.LightGreen;
                this.label3.BackColor = System.Drawing.Color.LightGreen;
                this.label6.BackColor = System.Drawing.Color.LightGreen;
                this.label1.BackColor = System.Drawing.Color.LightGreen;
                this.label23.BackColor = System.Drawing.Color.LightGreen;
                this.label5.BackColor = System.Drawing.Color.LightGreen;
                this.OPTBack.BackColor = System.Drawing.Color.LightGreen;
                this.panel3.BackColor = System.Drawing.Color.LightGreen;
                this.label24.BackColor = System.Drawing.Color.LightGreen;
                this.checkBoxOptionMin.BackColor = System.Drawing.Color.LightGreen;
                this.OCHK.BackColor = System.Drawing.Color.LightGreen;
                this.OCHK_Enter.BackColor = System.Drawing.Color.LightGreen;
                this.checkBoxOptionMarketPrice.BackColor = System.Drawing.Color.LightGreen;
                this.fsButton6.BackColor =System.Drawing.Color.LightGreen;
                this.fsButton7.BackColor =System.Drawing.Color.LightGreen;
                this.fsButton8.BackColor =System.Drawing.Color.LightGreen;
                this.fsButton9.BackColor =System.Drawing.Color.LightGreen;
                this.fsButton10.BackColor =System.Drawing.Color.LightGreen;

				this.fsButton6.ThemeColor	= System.Drawing.Color.DarkGray;
				this.fsButton7.ThemeColor	= System.Drawing.Color.YellowGreen;

            }


            // In spread mode the colours are left alone, and the spread-type list is rebuilt for
            // the new side instead.
            if(checkBoxOptionMin.Checked)
            {
                comboBoxSpreadTypeCPChk();  //波克價差類型
            }


        }

        /// <summary>
        /// Mirror of radioButtonBuyOpt_CheckedChanged with the sides swapped: checked means the
        /// sell scheme (LightGreen), unchecked means the buy scheme (LightCoral). In spread mode
        /// only comboBoxSpreadTypeCPChk runs.
        /// </summary>
        private void radioButtonSellOpt_CheckedChanged( object sender, System.EventArgs e )
        {
            // Same precedence as in the buy handler: Sell checked and spread mode off.
            if(radioButtonSellOpt.Checked & checkBoxOptionMin.Checked ==false)
            {
                this.label20.ForeColor = Colors.OrderSellClickForeColor;
                this.label4.ForeColor = Colors.OrderSellClickForeColor;
                this.label2.ForeColor = Colors.OrderSellClickForeColor;
                this.label21.ForeColor = Colors.OrderSellClickForeColor;
                this.label3.ForeColor = Colors.OrderSellClickForeColor;
                this.label6.ForeColor = Colors.OrderSellClickForeColor;
                this.label1.ForeColor = Colors.OrderSellClickForeColor;
                this.label23.ForeColor = Colors.OrderSellClickForeColor;

                this.label5.ForeColor = Colors.OrderSellClickForeColor;
                this.radioButtonBuyOpt.ForeColor = Colors.OrderSellClickForeColor;
                this.radioButtonSellOpt.ForeColor = Colors.OrderSellClickForeColor;
                this.OptCall.ForeColor = Colors.OrderSellClickForeColor;
                this.OptPut.ForeColor = Colors.OrderSellClickForeColor;
                this.checkBoxOptionMarketPrice.ForeColor = Colors.OrderSellClickForeColor;
                this.label24.ForeColor = Colors.OrderSellClickForeColor;

                
                
                
                if(AppSets.LanguageCulture=="zh-tw")
                {
                    this.label28.ImageList=this.imageList2;
                }
                else if(AppSets.LanguageCulture=="en-us")
                {
                    this.label28.ImageList=this.imageList4;
                }

                this.label28.ImageIndex=0;
                this.label28.Size=new System.Drawing.Size(45,45);
                this.label28.Location=new System.Drawing.Point(12,56);

                if(AppSets.LanguageCulture=="zh-tw")
                {
                    this.label29.ImageList=this.imageList1;
                }
                else if(AppSets.LanguageCulture=="en-us")
                {
                    this.label29.ImageList=this.imageList3;
                }


                this.label29.ImageIndex=3;
                this.label29.Size=new System.Drawing.Size(58,58);
                this.label29.Location=new System.Drawing.Point(6,106);


                this.label4.BackColor = System.Drawing.Color.LightGreen;
                this.label2.BackColor = System.Drawing.Color.LightGreen;
                this.label21.BackColor = System.Drawing.Color.LightGreen;
                this.label3.BackColor = System.Drawing.Color.LightGreen;
                this.label6.BackColor = System.Drawing.Color.LightGreen;
                this.label1.BackColor = System.Drawing.Color.LightGreen;
                this.label23.BackColor = System.Drawing.Color.LightGreen;
                this.label5.BackColor = System.Drawing.Color.LightGreen;
                this.OPTBack.BackColor = System.Drawing.Color.LightGreen;
                this.panel3.BackColor = System.Drawing.Color.LightGreen;
                this.label24.BackColor = System.Drawing.Color.LightGreen;
                this.checkBoxOptionMin.BackColor = System.Drawing.Color.LightGreen;
                this.OCHK.BackColor = System.Drawing.Color.LightGreen;
                this.OCHK_Enter.BackColor = System.Drawing.Color.LightGreen;
                this.checkBoxOptionMarketPrice.BackColor = System.Drawing.Color.LightGreen;
                this.fsButton6.BackColor =System.Drawing.Color.LightGreen;
                this.fsButton7.BackColor =System.Drawing.Color.LightGreen;
                this.fsButton8.BackColor =System.Drawing.Color.LightGreen;
                this.fsButton9.BackColor =System.Drawing.Color.LightGreen;
                this.fsButton10.BackColor =System.Drawing.Color.LightGreen;

				this.fsButton6.ThemeColor	= System.Drawing.Color.DarkGray;
				this.fsButton7.ThemeColor	= System.Drawing.Color.YellowGreen;

            }
            else if(radioButtonSellOpt.Checked==false & checkBoxOptionMin.Checked==false)
            {
                this.label20.ForeColor = Colors.OrderBuyClickForeColor;
                this.label4.ForeColor = Colors.OrderBuyClickForeColor;
                this.label2.ForeColor = Colors.OrderBuyClickForeColor;
                this.label21.ForeColor = Colors.OrderBuyClickForeColor;
                this.label3.ForeColor = Colors.OrderBuyClickForeColor;
                this.label6.ForeColor = Colors.OrderBuyClickForeColor;
                this.label1.ForeColor = Colors.OrderBuyClickForeColor;
                this.label23.ForeColor = Colors.OrderBuyClickForeColor;
                this.label5.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioButtonBuyOpt.ForeColor = Colors.OrderBuyClickForeColor;
                this.radioButtonSellOpt.ForeColor = Colors.OrderBuyClickForeColor;
                this.OptCall.ForeColor = Colors.OrderBuyClickForeColor;
                this.OptPut.ForeColor = Colors.OrderBuyClickForeColor;
                this.checkBoxOptionMarketPrice.ForeColor = Colors.OrderBuyClickForeColor;
                this.label24.ForeColor = Colors.OrderBuyClickForeColor;


                if(AppSets.LanguageCulture=="zh-tw")
                {
                    this.label28.ImageList=this.imageList1;
                }
                else if(AppSets.LanguageCulture=="en-us")
                {
                    this.label28.ImageList=this.imageList3;
                }  
              
                this.label28.ImageIndex=1;
                this.label28.Size=new System.Drawing.Size(58,58);
                this.label28.Location = new System.Drawing.Point(6, 48);


                if(AppSets.LanguageCulture=="zh-tw")
                {
                    this.label29.ImageList=this.imageList2;
                }
                else if(AppSets.LanguageCulture=="en-us")
                {
                    this.label29.ImageList=this.imageList4;
                }    
              
                this.label29.ImageIndex=2;
                this.label29.Size=new System.Drawing.Size(45,45);
                this.label29.Location=new System.Drawing.Point(12,110);
                


                this.label4.BackColor = System.Drawing.Color.LightCoral;
                this.label2.BackColor = System.Drawing.Color.LightCoral;
                this.label21.BackColor = System.Drawing.Color.LightCoral;
                this.label3.BackColor = System.Drawing.Color.LightCoral;
                this.label6.BackColor = System.Drawing.Color.LightCoral;
                this.label1.BackColor = System.Drawing.Color.LightCoral;
                this.label23.BackColor = System.Drawing.Color.LightCoral;
                this.label5.BackColor = System.Drawing.Color.LightCoral;
                this.OPTBack.BackColor = System.Drawing.Color.LightCoral;
                this.panel3.BackColor = System.Drawing.Color.LightCoral;
                this.label24.BackColor = System.Drawing.Color.LightCoral;
                this.checkBoxOptionMin.BackColor = System.Drawing.Color.LightCoral;
                this.OCHK.BackColor = System.Drawing.Color.LightCoral;
                this.OCHK_Enter.BackColor = System.Drawing.Color.LightCoral;
                this.checkBoxOptionMarketPrice.BackColor = System.Drawing.Color.LightCoral;
                this.fsButton6.BackColor =System.Drawing.Color.LightCoral;
                this.fsButton7.BackColor =System.Drawing.Color.LightCoral;
                this.fsButton8.BackColor =System.Drawing.Color.LightCoral;
                this.fsButton9.BackColor =System.Drawing.Color.LightCoral;
                this.fsButton10.BackColor =System.Drawing.Color.LightCoral;



				this.fsButton6.ThemeColor	= System.Drawing.Color.IndianRed;
				this.fsButton7.ThemeColor	= System.Drawing.Color.DarkGray;

            }

            // Gated by the spread checkbox just as in the buy handler, so the spread-type list
            // follows the side.
            if(checkBoxOptionMin.Checked)
            {
                comboBoxSpreadTypeCPChk();  //波克價差類型
            }


        }

        /// <summary>
        /// On Enter, checks the typed strike against the selected option month and call/put side.
        /// If it passes, focus moves to the price box; if not, an error is shown and the box is
        /// cleared. In spread mode the strike is then copied to the second leg for the three spread
        /// types tested below.
        /// </summary>
        private void comboBoxStrikePrice1_KeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
        {

            if( e.KeyChar=='\r' ) 
            {
                string stkbk;
                stkbk="";
                string optcp;
                optcp="";


                // If both boxes were somehow checked, Put wins because it is tested last. If
                // neither is checked, an empty side is passed to the check.
                if(OptCall.Checked)
                    optcp="C";
                if(OptPut.Checked)
                    optcp="P";


                // StkprcChk returns an empty string when the month, side and strike have no match.
                // Any non-empty result counts as a valid strike.
                stkbk=OptcomymChk.StkprcChk(comboBoxOptionMonth1.Text, optcp, comboBoxStrikePrice1.Text);


                if (stkbk!="")
                {
                    textBoxOptionPrice.Focus();
                    textBoxOptionPrice.Select();
                }
                else
                {
                    // The message reads "no such strike price" with the title "input error". The
                    // text is cleared and focus stays on the field so the user can retype.
                    MessageBox.Show("無此履約價","輸入錯誤",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    comboBoxStrikePrice1.Text="";
                    comboBoxStrikePrice1.Focus();
                }

                    
                // These three spread-mode blocks run after the validity check whether or not it
                // passed, so after a rejection the cleared (empty) strike is what gets copied.
                // Each spread type is matched by both its Chinese and its English display text.
                if(checkBoxOptionMin.Checked)
                {                    
                    if(comboBoxSpreadType.Text=="跨月" || comboBoxSpreadType.Text=="Time")
                    {

                        // For the time spread the second leg's drop-down items are cleared as
                        // well, so only the copied strike remains. For the straddle and
                        // conversion/reversal blocks below, the items are kept and only the text
                        // is copied.
                        comboBoxStrikePrice2.Items.Clear();                        
                        comboBoxStrikePrice2.Text=comboBoxStrikePrice1.Text;
                        
                    }
                }
                if(checkBoxOptionMin.Checked)
                {
                        if(comboBoxSpreadType.Text=="跨式" || comboBoxSpreadType.Text=="Straddle")
                        {
                            comboBoxStrikePrice2.Text=comboBoxStrikePrice1.Text;
                        }
                }
                if(checkBoxOptionMin.Checked)
                {
                    if(comboBoxSpreadType.Text=="轉換/逆轉" || comboBoxSpreadType.Text=="Conversion/Reversals")
                    {
                        comboBoxStrikePrice2.Text=comboBoxStrikePrice1.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Enter on the market-price checkbox moves focus on to the order-mode combo.
        /// </summary>
        private void checkBoxOptionMarketPrice_KeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
        {
            if( e.KeyChar=='\r' ) 
            {
                comboBoxOrderMode.Focus();            
            }
        }
           
        /// <summary>
        /// Empty text is ignored, so Enter does nothing until a quantity has been typed.
        /// </summary>
        private void textBoxOptionQuantity_KeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e )
        {
            if( e.KeyChar=='\r' && textBoxOptionQuantity.Text != "" ) 
            {
                try
                {
                    // Used only as a check: the value is dropped. Non-numeric text throws
                    // FormatException and a value beyond Int32 throws OverflowException, for
                    // example "99999999999", and both land in the catch below.
                    int.Parse(textBoxOptionQuantity.Text);
                    comboBoxOptionName.Focus();
                    comboBoxOptionName.Select();
                }
                catch( Exception ex )            
                {
                    // The exception's own message is shown under the "input error" title, and the
                    // box is cleared for re-entry.
                    MessageBox.Show( ex.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error ); 
                    textBoxOptionQuantity.Text="";
                    textBoxOptionQuantity.Focus();
                }
            }
        }
    #endregion

        #region Option Call/Put

        /// <summary>
        /// Switching call or put in spread mode rebuilds the spread-type list. Outside spread mode
        /// a change of side needs no UI update here.
        /// </summary>
        private void OptCall_CheckedChanged(object sender, System.EventArgs e)
        {
            if(checkBoxOptionMin.Checked)
            {
                comboBoxSpreadTypeCPChk();  //波克價差類型
            }

        }

        private void OptPut_CheckedChanged(object sender, System.EventArgs e)
        {
            if(checkBoxOptionMin.Checked)
            {
                comboBoxSpreadTypeCPChk();  //波克價差類型
            }

        }

        #endregion  		

        #region 回傳訊息 = "失敗 
        /// <summary>
        /// Builds a message as an action prefix plus a result text. The prefix comes from
        /// orderName: a new order for "1" to "4", LMT, MKT, STP, SWL or STL; cancel for CXL; change
        /// quantity for UPD; and empty for anything else. The result text comes from errCode. For
        /// example, ("CXL", "9905") gives the cancel prefix followed by "failed, no such order
        /// number".
        /// </summary>
        private string getRtnMessage( string orderName, string errCode )
        {
            
            string strOut="";
            string strName="";


            // The match is exact and case-sensitive, so "lmt" or a null orderName falls through to
            // an empty prefix.
            if (orderName=="1" ||orderName=="2" ||orderName=="3" ||orderName=="4" ||orderName=="LMT" ||orderName=="MKT"||orderName=="STP"||orderName=="SWL"||orderName=="STL")
            {
                strName="委託";
            }
            else if (orderName=="CXL")
            {
                strName="刪單";
            }
            else if (orderName=="UPD")
            {
                strName="改量";
            }

            // String switch: the match is exact and case-sensitive, and a null errCode goes to
            // default. Some codes share a text: s001 and 9999 both mean processing, and 9960 and
            // E260 both mean insufficient margin.
            switch (errCode)
            {

               // 委託結果代碼    
                case "0000":
                    strOut="委託成功";
                    break;
                // Only 0000 reads as success. s001, 9999 and 9904 read as processing, 9903 as
                // matching in progress, and 9975 as forced withdrawal. Every other listed code
                // reads as a failure.
                case "s001":
                    strOut="處理中";
                    break;               	
                case "9999":  //線路中斷
                    strOut="處理中";
                    break; 
                case ("9901"):	
                    strOut="失敗,(交易時間已結束)" ;
                    break; 
                case ("9902"):	
                    strOut="失敗,(尚未開始接受委託)";
                    break; 
                case ("9903"):	
                    strOut="撮合中, 稍待再查詢" ;
                    break; 
                case ("9904"):	
                    strOut="處理中,請稍後再委託" ;
                    break; 
                case ("9905"):	
                    strOut="失敗,無此委託書編號" ;
                    break; 
                case ("9906"):	
                    strOut="失敗,委託已完全成交" ;
                    break; 
                case ("9907"):	
                    strOut="失敗,原委託已取消" ;
                    break; 
                case ("9911"):	
                    strOut="失敗,FUNCTION-CODE錯誤" ;
                    break; 
                case ("9912"):	
                    strOut="失敗,期貨商代號錯誤" ;
                    break; 
                case ("9913"):	
                    strOut="失敗,分公司代號錯誤" ;
                    break; 
                case ("9914"):	
                    strOut="失敗,投資人帳號錯誤" ;
                    break; 
                case ("9915"):	
                    strOut="失敗,投資人身分碼錯誤" ;
                    break; 
                case ("9917"):	
                    strOut="失敗,委託書編號重覆" ;
                    break; 
                case ("9918"):	
                    strOut="失敗,委託書編號錯誤" ;
                    break; 
                case ("9920"):	
                    strOut="失敗,商品代號錯誤" ;
                    break; 
                case ("9921"):	
                    strOut="失敗,價位錯誤" ;
                    break; 
                case ("9922"):	
                    strOut="失敗,委託數量錯誤" ;
                    break; 
                case ("9924"):	
                    strOut="失敗,買賣錯誤" ;
                    break; 
                case ("9925"):	
                    strOut="失敗,委託種類錯誤" ;
                    break; 
                case ("9926"):	
                    strOut="失敗,委託種類與價位不符" ;
                    break; 
                case ("9930"):	
                    strOut="失敗,商品已過期" ;
                    break; 
                case ("9941"):	
                    strOut="失敗,交割年月錯誤" ;
                    break; 
                case ("9942"):	
                    strOut="失敗,履約價格錯誤" ;
                    break; 
                case ("9943"):	
                    strOut="失敗,結算會員代號錯誤" ;
                    break; 
                case ("9960"):	
                    strOut="失敗,保證金不足" ;
                    break; 
                case ("E260"):  //有效的保證金(可出金金額)不足
                    strOut="失敗,保證金不足" ;
                    break; 
                case ("E163"):  //委託逾時
                    strOut="失敗,交易時間已結束" ;
                    break; 
                case ("9961"):	
                    strOut="失敗,部位超過上限" ;
                    break; 
                case ("9962"):	
                    strOut="失敗,無此客戶" ;
                    break; 
                case ("9963"):	
                    strOut="失敗,暫停交易" ;
                    break; 
                case ("9964"):	
                    strOut="失敗,減量口數大於未成交口數" ;
                    break; 
                case ("9965"):	
                    strOut="失敗,交易日期錯誤" ;
                    break; 
                case ("9967"):	
                    strOut="失敗,平倉口數錯誤" ;
                    break; 
                case ("9970"):	
                    strOut="失敗,MiddleWare未連線9970" ;
                    break; 
                case ("9971"):	
                    strOut="失敗,委託逾時!" ;
                    break; 
                case ("9972"):	
                    strOut="失敗,MiddleWare未連線9972" ;
                    break; 
                case ("9973"):	
                    strOut="失敗,無此商品合約" ;
                    break; 
                case ("9974"):	
                    strOut="失敗,上游交易所連線中斷" ;
                    break; 
            
                case ("9975"):	
                    strOut="委託失效,強制撤單";
                    break;
                case ("9978"):	
                    strOut="失敗,組合類型錯誤" ;
                    break; 
 
                // The two spellings are listed separately because the switch is case-sensitive,
                // and both give the same text.
                case ("99XX"):	
                    strOut="失敗,MidGateway PVC斷線";
                    break; 
                case ("99xx"):	
                    strOut="失敗,MidGateway PVC斷線";
                    break; 
                case ("9989"):	
                    strOut="失敗,錯誤超過次數" ;
                    break; 
                case ("W080"):	
                    strOut="失敗,PVC斷線" ;
                    break; 
               
        


                // An unlisted code is appended to the word for failure. For example, ("LMT",
                // "1234") returns the order prefix, that word, and "1234". A null code leaves just
                // the prefix and the word.
                default:
                    strOut="失敗" + errCode;


                    break;
                 
            }

            // The prefix always comes first, even for success. For example, ("UPD", "0000") gives
            // the change-quantity prefix followed by the order-success text.
            return strName + strOut;
            
        }
        #endregion

        #region KeyPress

        /// <summary>
        /// For talsalix, Enter on the buy or sell radio moves to the product combo first. Other
        /// companies go straight to quantity. Both side radios must keep the same rule.
        /// </summary>
        private void radioButtonBuyWorld_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter is handled. Other keys pass on to the radio's default handling.
            if( e.KeyChar=='\r' ) 
            {
                if(AppSets.Company==AppSets.Companys.talsalix)
                {
                    comboBoxWorldFutureName.Focus();
                }
                else
                {
                    textBoxWorldFutureQuantity.Focus();
                }
            }
        }

        /// <summary>
        /// Same company-dependent focus rule as radioButtonBuyWorld_KeyPress, so the buy and sell
        /// radios take the user through the same fields.
        /// </summary>
        private void radioButtonSellWorld_KeyPress(object sender, KeyPressEventArgs e)
        {
            if( e.KeyChar=='\r' ) 
            {
                if(AppSets.Company==AppSets.Companys.talsalix)
                {
                    comboBoxWorldFutureName.Focus();
                }
                else
                {
                    textBoxWorldFutureQuantity.Focus();
                }
            }
        }

        /// <summary>
        /// The Taiwan futures radios have no company branch: Enter always goes to the Taiwan
        /// quantity box.
        /// </summary>
        private void radioButtonBuy_KeyPress(object sender, KeyPressEventArgs e)
        {
            if( e.KeyChar=='\r' ) 
            {
                textBoxTaiwanFutureQuantity.Focus();          
            }
        }

        private void radioButtonSell_KeyPress(object sender, KeyPressEventArgs e)
        {
            if( e.KeyChar=='\r' ) 
            {
                textBoxTaiwanFutureQuantity.Focus();          
            }
        }

        /// <summary>
        /// Unlike the CheckedChanged handlers, Enter here calls comboBoxSpreadTypeCPChk even when
        /// spread mode is off. Focus moves to Call first, whatever side is checked.
        /// </summary>
        private void radioButtonBuyOpt_KeyPress(object sender, KeyPressEventArgs e)
        {
            if( e.KeyChar=='\r' ) 
            {
                OptCall.Focus();

                comboBoxSpreadTypeCPChk();  //波克價差類型
            }
        }

        private void radioButtonSellOpt_KeyPress(object sender, KeyPressEventArgs e)
        {
            if( e.KeyChar=='\r' ) 
            {
                OptCall.Focus();
                comboBoxSpreadTypeCPChk();  //波克價差類型
            }
        }

        /// <summary>
        /// Enter on either call/put radio moves on to the quantity box and, as on the side radios,
        /// refreshes the spread-type list whether or not spread mode is on.
        /// </summary>
        private void OptCall_KeyPress(object sender, KeyPressEventArgs e)
        {
            if( e.KeyChar=='\r' ) 
            {                
                textBoxOptionQuantity.Focus();  
                comboBoxSpreadTypeCPChk();  //波克價差類型
            }
        }

        private void OptPut_KeyPress(object sender, KeyPressEventArgs e)
        {
            if( e.KeyChar=='\r' ) 
            {
                textBoxOptionQuantity.Focus();
                comboBoxSpreadTypeCPChk();  //波克價差類型
            }
        }
        #endregion        
    }
}
