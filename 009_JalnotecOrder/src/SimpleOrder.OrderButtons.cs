/*
 * Drives the order-entry panel: relabelling on a language switch, buy/sell toggles, reset, confirm
 * and send buttons for the Taiwan futures, options and overseas futures tabs, plus colour and key
 * handling for a separate option area. The buy and sell buttons tick a side radio button and tint
 * their whole button group red-ish for buy or green-ish for sell. The confirm handlers check the
 * user level and required fields, then call the matching MutiOrder builder and raise
 * MutiOrderSend. The send handlers disable their buttons, start a worker thread stored in the
 * shared thdTemp field, and start OrderTimer. The reset handlers clear the entered fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using Jalnotec.UI;
using Jalnotec.Client;
using System.Data;

using Jalnotec.Common;
using System.Timers;
using System.Text;



namespace Jalnotec.Order
{
    /// <summary>
    /// SimpleOrder
    /// 台灣期貨
    /// 海外期貨
    /// </summary>
    public partial class SimpleOrder : System.Windows.Forms.UserControl
    {

        #region  多國語言

        /// <summary>
        /// Expects a display name whose culture code sits in parentheses and ends the string. For
        /// example, "X(en-US)" gives low = 2 and a length of 8 - 2 - 1 = 5, so the code is "en-US".
        /// If there is no "(", IndexOf returns -1, low becomes 0, and the whole string except its
        /// last character is used.
        /// </summary>
        public void ChangeLanguage(string location)
        {
            int low = location.IndexOf("(") + 1;
            location = location.Substring(low, location.Length - low - 1);
            // The resource file has to be loaded before any GetString call below, or the captions
            // would come from the previously loaded language.
            LocalString.ReadRobotString("Language\\" + location + ".resources");

            // Stored in lower case because the image-list branch further down compares against
            // "zh-tw" and "en-us" exactly.
            AppSets.LanguageCulture = location.ToLower();

            /*TabTItle*/
            tabPageTaiwanFuture.Text = LocalString.GetString("StockIndex");   //股期
            tabPageTaiwanOption.Text = LocalString.GetString("Options");      //選擇權
            tabPageWorldFuture.Text = LocalString.GetString("GlobalFutures"); //海期

            /*UI*/

            #region 下單區

            labelAccount.Text = LocalString.GetString("Account");  //帳號  
            labelUserT.Text = LocalString.GetString("Name");       //姓名 
            labelQuantity.Text = LocalString.GetString("Lots");    //口數

            // The same "Lots" key goes to the matching captions in the other order areas; later
            // groups in this method repeat that one-key-many-controls pattern.
            label2.Text = LocalString.GetString("Lots");
            label8.Text = LocalString.GetString("Lots");

            /*股期 海*/
            labTaiwanFutureName.Text = LocalString.GetString("Code");   //代碼
            label21.Text = LocalString.GetString("Code");
            label10.Text = LocalString.GetString("Code");

            /*股期 選 海*/
            labelTaiwanFutureMonth.Text = LocalString.GetString("YearMonth");   // 年月
            label3.Text = LocalString.GetString("YearMonth");
            label9.Text = LocalString.GetString("YearMonth");

            /*股期 選 海 價格*/
            labelPrice.Text = LocalString.GetString("Price");
            label1.Text = LocalString.GetString("Price");
            label7.Text = LocalString.GetString("Price");

            /*選擇權       海外*/
            label22.Text = LocalString.GetString("Type");
            label23.Text = LocalString.GetString("Type");
            label11.Text = LocalString.GetString("Type");

            /*選 StrikePrice履約價*/
            label6.Text = LocalString.GetString("StrikePrice");

            /*選擇權 海外*/
            label5.Text = LocalString.GetString("Conditions");  //委託條件
            label12.Text = LocalString.GetString("DayTrade");   //當沖
            label13.Text = LocalString.GetString("TriggerPrice ");
            label20.Text = LocalString.GetString("BS");

            /*選 RadioButton 買賣*/
            radioButtonBuyOpt.Text = LocalString.GetString("Buy");  // 買  
            radioButtonSellOpt.Text = LocalString.GetString("Sell");// 賣
            radioButtonBuyOpt2.Text = LocalString.GetString("Buy");
            radioButtonSellOpt2.Text = LocalString.GetString("Sell");

            //MKT CheckBox 
            checkBoxTaiwanFutureMarketPrice.Text = LocalString.GetString("MKT"); //MKT 市價
            checkBoxOptionMarketPrice.Text = LocalString.GetString("MKT");
            // checkBox1 gets the near-month caption; the MKT captions above share one key across
            // the futures and option areas.
            checkBox1.Text = LocalString.GetString("NearMonthOnly");     //近月

            //ConfirmWindow CheckBox
            FCHK.Text = LocalString.GetString("ConfirmWindow");  //確認窗
            OCHK.Text = LocalString.GetString("ConfirmWindow");
            GLCHK.Text = LocalString.GetString("ConfirmWindow");

            //海 -> 當沖 Y/N
            radioDayTradeY.Text = LocalString.GetString("Y");
            radioDayTradeN.Text = LocalString.GetString("N");

            //海 ->  委託條件 LMT/MKT/STP/SWL
            radioPriceLMT.Text = LocalString.GetString("LMT"); //限價單 
            // The overseas market radio uses key "MKT2", not "MKT", so its text can differ from
            // the MKT check boxes.
            radioPriceMKT.Text = LocalString.GetString("MKT2"); //市價單
            radioPriceSTP.Text = LocalString.GetString("STP");
            label16.Text = LocalString.GetString("STP");
            radioPriceSWL.Text = LocalString.GetString("SWL");
            label15.Text = LocalString.GetString("SWL");

            /*送出按鈕*/
            btnOrder.Text = LocalString.GetString("Send");
            buttonOptionOrder.Text = LocalString.GetString("Send");
            buttonWorldFutureOrder.Text = LocalString.GetString("Send");

            /*重置*/
            btnReset.Text = LocalString.GetString("Reset");
            button2.Text = LocalString.GetString("Reset");
            button1.Text = LocalString.GetString("Reset");

            /*SAVE IN*/
            button3.Text = LocalString.GetString("SaveIn");
            button5.Text = LocalString.GetString("SaveIn");
            button4.Text = LocalString.GetString("SaveIn");

            /*SPREAD*/
            checkBoxOptionMin.Text = LocalString.GetString("Spread");
            label25.Text = LocalString.GetString("SpreadOption");

            comList.Text = LocalString.GetString("TIMComnoList");
            comList2.Text = LocalString.GetString("TIMComnoList2");

            //下單買賣圖示
            if (AppSets.LanguageCulture == "zh-tw")
            {
                // For "zh-tw" each buy label uses imageList1 at index 1 and each sell label uses
                // imageList2 at index 2; "en-us" uses imageList3 and imageList4 at the same
                // indices. Any other culture leaves whatever images the labels already had.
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
            
            // The spread-type list is cleared and rebuilt so that repeated language changes never
            // pile up duplicate entries. SelectedIndex 0 then selects the first of the five
            // localized types.
            comboBoxSpreadType.Text = "";
            comboBoxSpreadType.Items.Clear();
            comboBoxSpreadType.Items.Add((LocalString.GetString("SpreadType1")));
            comboBoxSpreadType.Items.Add((LocalString.GetString("SpreadType2")));
            comboBoxSpreadType.Items.Add((LocalString.GetString("SpreadType3")));
            comboBoxSpreadType.Items.Add((LocalString.GetString("SpreadType4")));
            comboBoxSpreadType.Items.Add((LocalString.GetString("SpreadType5")));
            comboBoxSpreadType.Text = LocalString.GetString("SpreadType1");
            comboBoxSpreadType.SelectedIndex = 0;
            
            #endregion
        }
        #endregion



        /// <summary>
        /// Buy side of the Taiwan futures area. It ticks radioButtonBuy, moves focus to the
        /// quantity box, and tints all five buttons LightCoral. ThemeColor marks fsButton1 as
        /// active and greys fsButton2.
        /// </summary>
        private void fsButton1_Click(object sender, System.EventArgs e)
        {
            //股期---買
            radioButtonBuy.Checked = true;
            textBoxTaiwanFutureQuantity.Focus();
            fsButton1.BackColor = Color.LightCoral;
            fsButton2.BackColor = Color.LightCoral;
            fsButton3.BackColor = Color.LightCoral;
            fsButton4.BackColor = Color.LightCoral;
            fsButton5.BackColor = Color.LightCoral;
            fsButton1.ThemeColor = Color.IndianRed;
            fsButton2.ThemeColor = Color.FromName("DarkGray");
        }

        /// <summary>
        /// Mirror of fsButton1_Click for the sell side. It tints all five buttons LightGreen and
        /// highlights fsButton2 instead; focus also goes to the quantity box.
        /// </summary>
        private void fsButton2_Click(object sender, System.EventArgs e)
        {
            //股期---賣
            radioButtonSell.Checked = true;
            textBoxTaiwanFutureQuantity.Focus();
            fsButton1.BackColor = Color.LightGreen;
            fsButton2.BackColor = Color.LightGreen;
            fsButton3.BackColor = Color.LightGreen;
            fsButton4.BackColor = Color.LightGreen;
            fsButton5.BackColor = Color.LightGreen;
            fsButton1.ThemeColor = Color.FromName("DarkGray");
            fsButton2.ThemeColor = Color.GreenYellow;
        }

        /// <summary>
        /// Taiwan futures confirm. It stops silently when UserLvlCheck fails. Otherwise it checks
        /// the required fields in order and, on the first failure, shows a message, focuses that
        /// box and returns. Only after every check passes does it build the order and notify
        /// subscribers.
        /// </summary>
        private void fsButton5_Click(object sender, System.EventArgs e)
        {
          
            //股期---確定
            bool check = this.UserLvlCheck();
            if (check == false) return;

          // Only exact empty strings are rejected, so a quantity of " " or "abc" gets past this
          // check.
          if(textBoxTaiwanFutureQuantity.Text == "" || comboBoxTaiwanFutureName.Text == "" || comboBoxTaiwanFutureMonth.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                 
                textBoxTaiwanFutureQuantity.Focus();

                return;
                   
            }
          // A price is needed only for a limit order; with the MKT box ticked, an empty price is
          // accepted.
          if (checkBoxTaiwanFutureMarketPrice.Checked == false && textBoxTaiwanFuturePrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                textBoxTaiwanFuturePrice.Focus();
               
                return;
             }
         
                 FutureMutiOrder();
                 // The null test skips the event when nothing has subscribed; the literal "GL" is
                 // the argument every confirm handler in this file passes.
                 if (MutiOrderSend != null)
                     MutiOrderSend("GL");
           
        }
        /// <summary>
        /// Taiwan futures reset. The month combo items are cleared along with its text, so the
        /// month list is empty until something refills it.
        /// </summary>
        private void fsButton4_Click(object sender, System.EventArgs e)
        {
            //股期---重置
            
                textBoxTaiwanFutureQuantity.Text = "";
                comboBoxTaiwanFutureName.Text = "";
                comboBoxTaiwanFutureMonth.Items.Clear();
                comboBoxTaiwanFutureMonth.Text = "";
                textBoxTaiwanFuturePrice.Text = "";
                labComShow.Text = "";
                checkBoxTaiwanFutureMarketPrice.Checked = false;
                // Reusing the buy handler returns the side, colours and focus to buy, so a reset
                // always leaves the area on the buy side.
                this.fsButton1_Click(sender, EventArgs.Empty);
                textBoxTaiwanFuturePrice.BackColor = Color.White;
                // Both TIMDt radios are re-enabled and N is ticked, restoring the default whatever
                // state they were left in.
                TIMDtN.Enabled = true;
                TIMDtY.Enabled = true;
                TIMDtN.Checked = true;
                comboBoxTaiwanFutureMonth2.Items.Clear();
                comboBoxTaiwanFutureMonth2.Text = "";
                checkBox2.Checked = false;
        }
        /// <summary>
        /// The buttons are disabled and relabelled before the thread starts so the order cannot be
        /// submitted twice while one is in flight. Sending is started on its own thread, which
        /// invokes sendOrderTIM onto the UI thread; OrderTimer starts alongside it.
        /// </summary>
        private void fsButton3_Click(object sender, System.EventArgs e)
        {
            btnOrder.Text =
            fsButton3.Text = "送出中...";
            btnOrder.Enabled =
            fsButton3.Enabled = false;
            // thdTemp is the one field used by every send handler here, so each new send replaces
            // the reference to the previous thread.
            thdTemp = new Thread(this.sendOrderTIM);
            thdTemp.Start();
            // Nothing in these handlers re-enables btnOrder or fsButton3, so the buttons stay
            // disabled and read "送出中..." after this handler returns.
            OrderTimer.Start();
        }
        #region 選擇權

        /// <summary>
        /// Buy side of the options area. It ticks radioButtonBuyOpt and recolours fsButton6 to
        /// fsButton10, but unlike the futures buy button it does not move focus.
        /// </summary>
        private void fsButton6_Click(object sender, System.EventArgs e)
        {                                                 
            radioButtonBuyOpt.Checked = true;
            fsButton6.BackColor = Color.LightCoral;
            fsButton7.BackColor = Color.LightCoral;
            fsButton8.BackColor = Color.LightCoral;
            fsButton9.BackColor = Color.LightCoral;
            fsButton10.BackColor = Color.LightCoral;
            fsButton6.ThemeColor = Color.IndianRed;
            fsButton7.ThemeColor = Color.FromName("DarkGray");
        }

        /// <summary>
        /// Sell side of the options area, with the colours mirrored. Its active ThemeColor is
        /// YellowGreen, where the futures sell button uses GreenYellow.
        /// </summary>
        private void fsButton7_Click(object sender, System.EventArgs e)
        {
            radioButtonSellOpt.Checked = true;
            fsButton6.BackColor = Color.LightGreen;
            fsButton7.BackColor = Color.LightGreen;
            fsButton8.BackColor = Color.LightGreen;
            fsButton9.BackColor = Color.LightGreen;
            fsButton10.BackColor = Color.LightGreen;
            fsButton6.ThemeColor = Color.FromName("DarkGray");
            fsButton7.ThemeColor = Color.YellowGreen;
        }

        /// <summary>
        /// Options send. The quantity and price boxes are set back to white first. The buttons are
        /// then disabled and relabelled, and sendOrderOPT runs on a new thread stored in thdTemp
        /// while OrderTimer starts.
        /// </summary>
        private void fsButton8_Click(object sender, System.EventArgs e)
        {
            //选择权下单
            textBoxOptionQuantity.BackColor = Color.White;
            textBoxOptionPrice.BackColor = Color.White;
            
            buttonOptionOrder.Text =
            fsButton8.Text = "送出中...";
            buttonOptionOrder.Enabled =
            fsButton8.Enabled = false;
            thdTemp = new Thread(this.sendOrderOPT);
            thdTemp.Start();
            OrderTimer.Start();
        }

        /// <summary>
        /// Option reset simply forwards to button2_Click, the button that ChangeLanguage captions
        /// with the "Reset" key.
        /// </summary>
        private void fsButton10_Click(object sender, EventArgs e)
        {
            this.button2_Click(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Options confirm. When checkBoxOptionMin (captioned "Spread") is ticked, a second month
        /// and strike price are also required. In both branches the first failing rule shows a
        /// message and focuses a box, and the order is built only when no rule fails.
        /// </summary>
        private void fsButton9_Click(object sender, System.EventArgs e)
        {
            //選擇權---確認
            bool check = this.UserLvlCheck();
            if (check == false) return;
            // Unlike the other confirms, this handler uses if/else chains rather than early
            // returns, so exactly one of the message, message or build paths runs.
            if (checkBoxOptionMin.Checked == false)
            {
                if (textBoxOptionQuantity.Text == "" || comboBoxOptionName.Text == "" || txtBoxOptionMonth1.Text == "" || comboBoxStrikePrice1.Text == "")
                {
                    MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    textBoxOptionQuantity.Focus();
                }
                else if (checkBoxOptionMarketPrice.Checked == false && textBoxOptionPrice.Text == "")
                {
                    MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxOptionPrice.Focus();
                }
                else
                {
                    OptFutureMutiOrder();
                    if (MutiOrderSend != null)
                        MutiOrderSend("GL");
                }
            }
            else
            {
                // Spread branch: same rules as the single-leg branch, plus txtBoxOptionMonth2 and
                // comboBoxStrikePrice2 must be filled.
                if (textBoxOptionQuantity.Text == "" || comboBoxOptionName.Text == "" || txtBoxOptionMonth1.Text == "" || comboBoxStrikePrice1.Text == "" || txtBoxOptionMonth2.Text == "" || comboBoxStrikePrice2.Text == "")
                {
                    MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxOptionQuantity.Focus();
                }
                else if (checkBoxOptionMarketPrice.Checked == false && textBoxOptionPrice.Text == "")
                {
                    MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxOptionPrice.Focus();
                }
                else
                {
                    OptFutureMutiOrder();
                    if (MutiOrderSend != null)
                        MutiOrderSend("GL");
                }
            }
        }

       

        
    #endregion

        #region 海外期貨
        /// <summary>
        /// Buy side of the overseas futures area. It ticks radioButtonBuyWorld, tints fsButton11 to
        /// fsButton15 and label55, takes label55's text colour from Colors, and focuses the price
        /// box.
        /// </summary>
        private void fsButton11_Click(object sender, System.EventArgs e)
        {
            //海外期貨
            radioButtonBuyWorld.Checked = true;
            fsButton11.BackColor = Color.LightCoral;
            fsButton12.BackColor = Color.LightCoral;
            fsButton13.BackColor = Color.LightCoral;
            fsButton14.BackColor = Color.LightCoral;
            fsButton15.BackColor = Color.LightCoral;
            fsButton11.ThemeColor = Color.IndianRed;
            fsButton12.ThemeColor = Color.FromName("DarkGray");
            label55.BackColor = Color.LightCoral;
            label55.ForeColor = Colors.OrderBuyClickForeColor;
                        
            textBoxWorldFuturePrice.Focus();
        }

        /// <summary>
        /// Sell side of the overseas futures area, mirroring fsButton11_Click with LightGreen, the
        /// sell text colour from Colors, and a YellowGreen active theme.
        /// </summary>
        private void fsButton12_Click(object sender, System.EventArgs e)
        {
            radioButtonSellWorld.Checked = true;
            fsButton11.BackColor = Color.LightGreen;
            fsButton12.BackColor = Color.LightGreen;
            fsButton13.BackColor = Color.LightGreen;
            fsButton14.BackColor = Color.LightGreen;
            fsButton15.BackColor = Color.LightGreen;
            fsButton11.ThemeColor = Color.FromName("DarkGray");
            fsButton12.ThemeColor = Color.YellowGreen;
            label55.BackColor = Color.LightGreen;
            label55.ForeColor = Colors.OrderSellClickForeColor;
            
            textBoxWorldFuturePrice.Focus();
        }

        /// <summary>
        /// Overseas send. It uses the same disable, relabel, thread and timer pattern as the other
        /// send buttons, with sendOrder as the thread body.
        /// </summary>
        private void fsButton13_Click(object sender, System.EventArgs e)
        {
            //海期下單
            buttonWorldFutureOrder.Text =
            fsButton13.Text = "送出中...";
            buttonWorldFutureOrder.Enabled =
            fsButton13.Enabled = false;
            thdTemp = new Thread(this.sendOrder);
            thdTemp.Start();
            OrderTimer.Start();
        }
        /// <summary>
        /// Overseas reset. It returns to a limit order with STP and SWL hidden, the buy radio
        /// ticked and day trade N. It ticks radioButtonBuyWorld directly, so the buy/sell button
        /// colours are not changed by the reset.
        /// </summary>
        private void fsButton15_Click(object sender, EventArgs e)
        {
            //重置

            radioPriceLMT.Checked = true;
            radioPriceSTP.Visible = false;
            radioPriceSWL.Visible = false;

            // Clearing SelectedIndex before Text removes the selected item as well as the shown
            // text of the name combo.
            comboBoxWorldFutureName.SelectedIndex = -1;
            radioButtonBuyWorld.Checked = true;
            textBoxWorldFutureQuantity.Text = "";
            comboBoxWorldFutureName.Text = "";
            comboBoxWorldFutureMonth.Text = "";
            textBoxWorldFuturePrice.Text = "";
            textBoxWorldFuturePrice2.Text = "";
            textBoxWorldFuturePrice2.Visible = false;  //價格固定  價格可改動
            textTriggerPrice.Text = "";
            textTriggerPrice.Visible = false;  //觸發價格
            textTriggerPrice2.Visible = false; //spread觸發價格
            textTriggerPrice2.Text = "";
            label14.Visible = false;  //價格固定
            label17.Visible = false; //價格可變動
            radioDayTradeN.Checked = true;
            radioDayTradeN.Enabled = true;
            radioDayTradeY.Enabled = true;
            lblBoxWorldFutureName.Text = "";
            lblBoxWorldExh.Text = "";
            radioPriceMKT.Enabled = true;
            label39.Visible = false;
        }
        /// <summary>
        /// Overseas confirm. After the user-level gate it checks, in this order: the required
        /// fields, a trigger price when that box is shown, a price for LMT orders, and a price for
        /// SWL orders when the price box is shown. Each failure shows a message, focuses the box
        /// and returns.
        /// </summary>
        private void fsButton14_Click(object sender, System.EventArgs e)
        {
            //海外期貨-確認

            bool check = this.UserLvlCheck();
            if (check == false) return;
            // lblBoxWorldFutureName is a label, not an input, so the order is refused until
            // something fills it; the reset handler clears it.
            if (textBoxWorldFutureQuantity.Text == "" || comboBoxWorldFutureName.Text == "" || comboBoxWorldFutureMonth.Text == "" || lblBoxWorldFutureName.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                textBoxWorldFutureQuantity.Focus();

                return;
            }

            // The trigger price counts only while its box is visible, so a hidden but empty
            // trigger box never blocks the order.
            if (textTriggerPrice.Visible == true && textTriggerPrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                textTriggerPrice.Focus();

                return;
            }
            
            if (radioPriceLMT.Checked == true && textBoxWorldFuturePrice.Text == "")
            {
                MessageBox.Show("所填入下單資訊不正確，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBoxWorldFuturePrice.Focus();

                return;
            }
          
            
            if (radioPriceSWL.Checked == true && textBoxWorldFuturePrice.Visible == true && textBoxWorldFuturePrice.Text == "")
{
                    MessageBox.Show("所填入下單資訊不正確(價格空值)，請確認！", "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxWorldFuturePrice.Focus();

                    return;
                }

            // Once validation has passed, every still-empty price field is set to "0" so the
            // builder receives numeric text. For example, a MKT order whose price was cleared by
            // radioPriceMKT_Click reaches GLFutureMutiOrder with price "0". These zeros stay in
            // the boxes, so a later confirm sees them as filled.
            if (textBoxWorldFuturePrice.Text == "")
                textBoxWorldFuturePrice.Text = "0";
            if (textTriggerPrice.Text == "")
                textTriggerPrice.Text = "0";
            if (textBoxWorldFuturePrice2.Text == "")
                textBoxWorldFuturePrice2.Text = "0";
            if (textTriggerPrice2.Text == "")
                textTriggerPrice2.Text = "0";

            GLFutureMutiOrder();
            if (MutiOrderSend != null)
                MutiOrderSend("GL");

        }

        /// <summary>
        /// Enter-key check for textBoxWorldFuturePrice2 (KeyChar 13 is carriage return). A
        /// non-empty value is parsed only to test it; the number is thrown away and the text is
        /// left as typed.
        /// </summary>
        private void textBoxWorldFuturePrice2_KeyPress(object sender, KeyPressEventArgs e)
        {
            //海外---價格ENTER鍵檢查

            if (e.KeyChar == 13)
            {
                if (textBoxWorldFuturePrice2.Text != "")
                {
                    try
                    {
                        // The parse result is not stored. "12.5" passes and moves focus to the LMT
                        // radio, while "abc" throws and lands in the catch below.
                        float.Parse(textBoxWorldFuturePrice2.Text);

                        if (textBoxWorldFuturePrice2.Text != "")
                        {
                            radioPriceLMT.Focus();
                            radioPriceLMT.Select();

                        }
                    }
                    catch (Exception ee)
                    {
                        MessageBox.Show(ee.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        // On a parse failure the exception message is shown, the box is cleared
                        // and focus stays on it for another try.
                        textBoxWorldFuturePrice2.Text = "";
                        textBoxWorldFuturePrice2.Focus();
                    }
                }
                else
                {
                    // An empty box on Enter is filled with "0" and focus moves on, so Enter never
                    // leaves this field blank.
                    textBoxWorldFuturePrice2.Text = "0";
                    radioPriceLMT.Focus();
                    radioPriceLMT.Select();
                }
            }
        }
             
        /// <summary>
        /// Enter-key check for the trigger price. Unlike the price handler, an empty box is left
        /// empty and nothing else happens, and focus moves on only when the second trigger box is
        /// visible.
        /// </summary>
        private void textTriggerPrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            //海外---觸發價格ENTER鍵檢查
            if (e.KeyChar == 13)
            {
                if (textTriggerPrice.Text != "")
                {
                    try
                    {
                        float.Parse(textTriggerPrice.Text);

                        // On a valid trigger price with textTriggerPrice2 hidden, focus stays on
                        // this box.
                        if (textTriggerPrice2.Visible == true)
                        {
                            textTriggerPrice2.Focus();
                            textTriggerPrice2.Select();
                        }
                    }
                    catch (Exception ee)
                    {
                        MessageBox.Show(ee.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        textTriggerPrice.Text = "";
                        textTriggerPrice.Focus();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Ticking MKT empties and disables the Taiwan futures price and limits the order mode to
        /// IOC or FOK, defaulting to IOC. Unticking re-enables the price and offers DAY, IOC and
        /// FOK with DAY as the default. The items are rebuilt each time, so toggling never
        /// duplicates them.
        /// </summary>
        private void checkBoxTaiwanFutureMarketPrice_CheckedChanged_1(object sender, EventArgs e)
        {
            if (this.checkBoxTaiwanFutureMarketPrice.Checked)
            {
                this.textBoxTaiwanFuturePrice.Text = "";
                this.textBoxTaiwanFuturePrice.Enabled = false;
                this.TIMOrderMode.Items.Clear();
                this.TIMOrderMode.Items.Add("IOC");
                this.TIMOrderMode.Items.Add("FOK");
                this.TIMOrderMode.Text = "IOC";
            }
            else
            {
                this.textBoxTaiwanFuturePrice.Enabled = true;
                this.TIMOrderMode.Items.Clear();
                this.TIMOrderMode.Items.Add("DAY");
                this.TIMOrderMode.Items.Add("IOC");
                this.TIMOrderMode.Items.Add("FOK");
                this.TIMOrderMode.Text = "DAY";
            }
        }

        /// <summary>
        /// Same rule as the futures MKT box, applied to the option price box and comboBoxOrderMode.
        /// </summary>
        private void checkBoxOptionMarketPrice_CheckedChanged_1(object sender, EventArgs e)
        {
            if (this.checkBoxOptionMarketPrice.Checked)
            {
                this.textBoxOptionPrice.Text = "";
                this.textBoxOptionPrice.Enabled = false;
                this.comboBoxOrderMode.Items.Clear();
                this.comboBoxOrderMode.Items.Add("IOC");
                this.comboBoxOrderMode.Items.Add("FOK");
                this.comboBoxOrderMode.Text = "IOC";
            }
            else
            {
                this.textBoxOptionPrice.Enabled = true;
                this.comboBoxOrderMode.Items.Clear();
                this.comboBoxOrderMode.Items.Add("DAY");
                this.comboBoxOrderMode.Items.Add("IOC");
                this.comboBoxOrderMode.Items.Add("FOK");
                this.comboBoxOrderMode.Text = "DAY";
            }
        }

        /// <summary>
        /// Choosing the overseas market order empties both price boxes; fsButton14_Click later
        /// fills them with "0" when the order is confirmed.
        /// </summary>
        private void radioPriceMKT_Click(object sender, EventArgs e)
        {

            this.textBoxWorldFuturePrice.Text = "";
            this.textBoxWorldFuturePrice2.Text = "";
        }

        #region 選擇權下單區
        /// <summary>
        /// Buy colouring for the option area whose controls start with GLOpt. Every label, panel,
        /// radio and button in it is tinted LightCoral or DarkRed, then focus goes to GLOptQty. It
        /// sets no side radio itself.
        /// </summary>
        private void GLOptBuy_Click(object sender, EventArgs e)
        {
            //買
            GLOptBuy.BackColor = Color.LightCoral;
            GLOptSell.BackColor = Color.LightCoral;

            GLOptBuy.ThemeColor = Color.IndianRed;
            GLOptSell.ThemeColor = Color.FromName("DarkGray");
            GLOptBack.BackColor = Color.LightCoral;

            label30.BackColor = Color.LightCoral;
            label32.BackColor = Color.LightCoral;
            label31.BackColor = Color.LightCoral;
            label33.BackColor = Color.LightCoral;
            label34.BackColor = Color.LightCoral;
            label35.BackColor = Color.LightCoral;
            label36.BackColor = Color.LightCoral;
            label38.BackColor = Color.LightCoral;
            label30.ForeColor = Color.DarkRed;
            label32.ForeColor = Color.DarkRed;
            label31.ForeColor = Color.DarkRed;
            label33.ForeColor = Color.DarkRed;
            label34.ForeColor = Color.DarkRed;
            label35.ForeColor = Color.DarkRed;
            label36.ForeColor = Color.DarkRed;
            label38.ForeColor = Color.DarkRed;

            panel6.BackColor = Color.LightCoral;
            panel7.BackColor = Color.LightCoral;
            panel8.BackColor = Color.LightCoral;

            GLOptCall.ForeColor = Color.DarkRed;
            GLOptPut.ForeColor = Color.DarkRed;
            GLOptLmt.ForeColor = Color.DarkRed;
            GLOptMkt.ForeColor = Color.DarkRed;
            GLOptStp.ForeColor = Color.DarkRed;
            GLOptSwl.ForeColor = Color.DarkRed;
            GLOptDTY.ForeColor = Color.DarkRed;
            GLOptDTN.ForeColor = Color.DarkRed;

            // GLOptName2 gets only the background colour; its text colour is not set here or in
            // the sell handler.
            GLOptName1.BackColor = Color.LightCoral;
            GLOptName1.ForeColor = Color.DarkRed;
            GLOptName2.BackColor = Color.LightCoral;

            GLOptNearMonth.BackColor = Color.LightCoral;
            GLOptNearMonth.ForeColor = Color.DarkRed;

            GLOptButton1.BackColor = Color.LightCoral;
            GLOptButton2.BackColor = Color.LightCoral;
            GLOptButton3.BackColor = Color.LightCoral;
            GLOptSendChk.BackColor = Color.LightCoral;

            GLOptQty.Focus();
        }


        /// <summary>
        /// Sell colouring for the same area, mirroring GLOptBuy_Click with LightGreen backgrounds,
        /// DarkGreen text and a GreenYellow active theme.
        /// </summary>
        private void GLOptSell_Click(object sender, EventArgs e)
        {
            //賣

            GLOptBuy.BackColor = Color.LightGreen;
            GLOptSell.BackColor = Color.LightGreen;

            GLOptBuy.ThemeColor = Color.FromName("DarkGray");
            GLOptSell.ThemeColor = Color.GreenYellow;
            GLOptBack.BackColor = Color.LightGreen;

            label30.BackColor = Color.LightGreen;
            label32.BackColor = Color.LightGreen;
            label31.BackColor = Color.LightGreen;
            label33.BackColor = Color.LightGreen;
            label34.BackColor = Color.LightGreen;
            label35.BackColor = Color.LightGreen;
            label36.BackColor = Color.LightGreen;
            label38.BackColor = Color.LightGreen;
            label30.ForeColor = Color.DarkGreen;
            label32.ForeColor = Color.DarkGreen;
            label31.ForeColor = Color.DarkGreen;
            label33.ForeColor = Color.DarkGreen;
            label34.ForeColor = Color.DarkGreen;
            label35.ForeColor = Color.DarkGreen;
            label36.ForeColor = Color.DarkGreen;
            label38.ForeColor = Color.DarkGreen;

            panel6.BackColor = Color.LightGreen;
            panel7.BackColor = Color.LightGreen;
            panel8.BackColor = Color.LightGreen;

            GLOptCall.ForeColor = Color.DarkGreen;
            GLOptPut.ForeColor = Color.DarkGreen;
            GLOptLmt.ForeColor = Color.DarkGreen;
            GLOptMkt.ForeColor = Color.DarkGreen;
            GLOptStp.ForeColor = Color.DarkGreen;
            GLOptSwl.ForeColor = Color.DarkGreen;
            GLOptDTY.ForeColor = Color.DarkGreen;
            GLOptDTN.ForeColor = Color.DarkGreen;

            GLOptName1.BackColor = Color.LightGreen;
            GLOptName1.ForeColor = Color.DarkGreen;
            GLOptName2.BackColor = Color.LightGreen;

            GLOptNearMonth.BackColor = Color.LightGreen;
            GLOptNearMonth.ForeColor = Color.DarkGreen;

            GLOptButton1.BackColor = Color.LightGreen;
            GLOptButton2.BackColor = Color.LightGreen;
            GLOptButton3.BackColor = Color.LightGreen;
            GLOptSendChk.BackColor = Color.LightGreen;

            GLOptQty.Focus();
        }

        /// <summary>
        /// Enter-key check for the option quantity. int.Parse accepts only whole numbers, so "3"
        /// moves focus to GLOptComno while "1.5" or "abc" shows the error and clears the box. An
        /// empty box is ignored.
        /// </summary>
        private void GLOptQty_KeyPress(object sender, KeyPressEventArgs e)
        {
            //口數

            if (e.KeyChar == 13)
            {
                if (GLOptQty.Text != "")
                {
                    try
                    {
                        int.Parse(GLOptQty.Text);
                        GLOptComno.Focus();
                        GLOptComno.Select();
                    }
                    catch (Exception ee)
                    {
                        MessageBox.Show(ee.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        GLOptQty.Text = "";
                        GLOptQty.Focus();
                    }
                }
            }
        }

        #endregion
        
        

    }
}
