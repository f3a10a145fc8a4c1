/*
 * Holds one local stop order and watches ticks for the chosen Taiwan future. 啟動 reads the form and
 * passes side, trigger price and order price to Arm. Arm stores them under armLock and opens a
 * tick subscription only when the commodity changes. Each tick arrives on the quote thread, is
 * filtered by deal time, and then goes to CheckTrigger. CheckTrigger disarms under the lock before
 * raising StopOrderEvent, so at most one order comes out of each arming. Quantity, time-in-force,
 * new/close and day-trade values are read from the form only when the order fires.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.Stocks;
using Jalnotec.Common;
using PacketFormat.Define.Response;

namespace DALREBEX.FUNCTION
{
    /// <summary>
    /// 觸價停損委託: a local stop order. The user picks a Taiwan future (ReferenceData.dtTaiwanFuture),
    /// side, quantity, trigger price and order price (0 = market), 新倉/平倉, ROD/IOC/FOK and 當沖,
    /// then 啟動. The control subscribes the commodity's ticks through tickNow (servers from the
    /// static *_IP/*_PORT that Robot fills); the first deal made since 啟動 (the subscription replays
    /// the day's earlier deals first) at or above the trigger for a buy, at or below it for a sell
    /// (SpecOrderInfo.Condition_Spec002_StopLimit) raises StopOrderEvent once, with qb.OrderPrice set
    /// to the order price, and the order is disarmed.
    /// </summary>
    public class StopOrder : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// These are copied into each new tickNow when it is created. Changing them later only
        /// affects later subscriptions.
        /// </summary>
        public static string StockServer_IP = "";
        public static int StockServer_PORT = 0;
        public static string TaiwanFutureServer_IP = "";
        public static int TaiwanFutureServer_PORT = 0;
        public static string WorldFutureServer_IP = "";
        public static int WorldFutureServer_PORT = 0;
        public static string WorldOptionServer_IP = "";
        public static int WorldOptionServer_PORT = 0;

        /// <summary>
        /// StopOrderEvent is raised with the side ("B"/"S") as Name and the ROD/FOK/IOC ID
        /// ("0"/"1"/"2") as Opens. NewOrder is "Y"/"N" and DayTrade is "Y"/"N".
        /// </summary>
        public delegate void StopOrderHandler(QuotationBoard qb, string Name, string Qty, string Opens, string NewOrder, string DayTrade);
        public event StopOrderHandler StopOrderEvent;

        /// <summary>
        /// The board of the current subscription. Arm compares its fKey ID with the new key to
        /// decide whether to subscribe again.
        /// </summary>
        private QuotationBoard qb;
        private DALREBEX.Quote.tickNow QuoteObject;
        private DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.Condition_Spec002_StopLimit condition;
        private string side = "";
        /// <summary>
        /// armed, condition, side and armedAt are written on the UI thread and read on the quote
        /// thread; they change only under armLock.
        /// </summary>
        private bool armed = false;
        private DateTime armedAt;
        private object armLock = new object();

        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.RadioButton radioBuy;
        private System.Windows.Forms.RadioButton radioSell;
        private System.Windows.Forms.NumericUpDown numericQty;
        private System.Windows.Forms.TextBox textTrigger;
        private System.Windows.Forms.TextBox textPrice;
        private System.Windows.Forms.ComboBox comboNewOrder;
        private System.Windows.Forms.ComboBox comboOpens;
        private System.Windows.Forms.CheckBox checkDayTrade;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.Label labelLast;
        private System.Windows.Forms.Label labelStatus;

        public StopOrder()
        {
            InitializeComponent();
            DataTable dt = DALREBEX.GALDELOR.GlobalVInfo.ReferenceData.dtTaiwanFuture;
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Joins six columns with commas; buttonStart_Click splits the ID back into the
                    // same six FutureKey parts. A missing column gives an empty segment, so there
                    // are still six.
                    string key = Col(dr, "ExchangeID") + "," + Col(dr, "CommodityID") + "," + Col(dr, "Options") + "," + Col(dr, "SettlementY") + "," + Col(dr, "SettlementM") + "," + Col(dr, "StrikePrice");
                    string name = Col(dr, "FutureName");
                    // A row without FutureName is shown by its key.
                    comboBox1.Items.Add(new ListItem(key, name == "" ? key : name));
                }
            }
            if (comboBox1.Items.Count > 0)
                comboBox1.SelectedIndex = 0;
        }

        private static string Col(DataRow dr, string name)
        {
            // A column the table lacks reads as "", not as an error.
            return dr.Table.Columns.Contains(name) ? dr[name].ToString().Trim() : "";
        }

        private static System.Windows.Forms.Label AddLabel(Control parent, string text, int x, int y)
        {
            System.Windows.Forms.Label l = new System.Windows.Forms.Label();
            l.Text = text;
            // Moving the label 3 pixels down lines its text up with the control placed at the same
            // y.
            l.Location = new Point(x, y + 3);
            l.Size = new Size(60, 20);
            parent.Controls.Add(l);
            return l;
        }

        /// <summary>
        /// The ListItem IDs set here are what CheckTrigger passes on: "Y"/"N" for new/close and
        /// "0"/"1"/"2" for ROD/FOK/IOC.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.radioBuy = new System.Windows.Forms.RadioButton();
            this.radioSell = new System.Windows.Forms.RadioButton();
            this.numericQty = new System.Windows.Forms.NumericUpDown();
            this.textTrigger = new System.Windows.Forms.TextBox();
            this.textPrice = new System.Windows.Forms.TextBox();
            this.comboNewOrder = new System.Windows.Forms.ComboBox();
            this.comboOpens = new System.Windows.Forms.ComboBox();
            this.checkDayTrade = new System.Windows.Forms.CheckBox();
            this.buttonStart = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.labelLast = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericQty)).BeginInit();
            this.SuspendLayout();
            AddLabel(this, "商品", 8, 8);
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(72, 8);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(180, 20);
            AddLabel(this, "買賣", 8, 36);
            this.radioBuy.Checked = true;
            this.radioBuy.ForeColor = Color.Red;
            this.radioBuy.Location = new Point(72, 36);
            this.radioBuy.Name = "radioBuy";
            this.radioBuy.Size = new Size(50, 20);
            this.radioBuy.Text = "買";
            this.radioSell.ForeColor = Color.Green;
            this.radioSell.Location = new Point(126, 36);
            this.radioSell.Name = "radioSell";
            this.radioSell.Size = new Size(50, 20);
            this.radioSell.Text = "賣";
            AddLabel(this, "口數", 8, 64);
            this.numericQty.Location = new Point(72, 64);
            this.numericQty.Minimum = 1;
            this.numericQty.Maximum = 999;
            this.numericQty.Name = "numericQty";
            this.numericQty.Size = new Size(80, 22);
            AddLabel(this, "觸發價", 8, 92);
            this.textTrigger.Location = new Point(72, 92);
            this.textTrigger.Name = "textTrigger";
            this.textTrigger.Size = new Size(80, 22);
            AddLabel(this, "委託價", 8, 120);
            this.textPrice.Location = new Point(72, 120);
            this.textPrice.Name = "textPrice";
            this.textPrice.Size = new Size(80, 22);
            this.textPrice.Text = "0";
            AddLabel(this, "(0=市價)", 160, 120);
            AddLabel(this, "倉別", 8, 148);
            this.comboNewOrder.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboNewOrder.Items.Add(new ListItem("Y", "新倉"));
            this.comboNewOrder.Items.Add(new ListItem("N", "平倉"));
            this.comboNewOrder.SelectedIndex = 0;
            this.comboNewOrder.Location = new Point(72, 148);
            this.comboNewOrder.Name = "comboNewOrder";
            this.comboNewOrder.Size = new Size(80, 20);
            this.comboOpens.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboOpens.Items.Add(new ListItem("0", "ROD"));
            this.comboOpens.Items.Add(new ListItem("1", "FOK"));
            this.comboOpens.Items.Add(new ListItem("2", "IOC"));
            this.comboOpens.SelectedIndex = 0;
            this.comboOpens.Location = new Point(160, 148);
            this.comboOpens.Name = "comboOpens";
            this.comboOpens.Size = new Size(80, 20);
            this.checkDayTrade.Location = new Point(72, 176);
            this.checkDayTrade.Name = "checkDayTrade";
            this.checkDayTrade.Size = new Size(80, 20);
            this.checkDayTrade.Text = "當沖";
            this.buttonStart.Location = new Point(8, 204);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new Size(80, 25);
            this.buttonStart.Text = "啟動";
            this.buttonStart.Click += new EventHandler(this.buttonStart_Click);
            this.buttonStop.Location = new Point(96, 204);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new Size(80, 25);
            this.buttonStop.Text = "取消";
            this.buttonStop.Click += new EventHandler(this.buttonStop_Click);
            this.labelLast.Location = new Point(8, 236);
            this.labelLast.Name = "labelLast";
            this.labelLast.Size = new Size(250, 20);
            this.labelStatus.Location = new Point(8, 258);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(250, 20);
            this.labelStatus.Text = "未啟動";
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.radioBuy);
            this.Controls.Add(this.radioSell);
            this.Controls.Add(this.numericQty);
            this.Controls.Add(this.textTrigger);
            this.Controls.Add(this.textPrice);
            this.Controls.Add(this.comboNewOrder);
            this.Controls.Add(this.comboOpens);
            this.Controls.Add(this.checkDayTrade);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.labelLast);
            this.Controls.Add(this.labelStatus);
            this.Name = "StopOrder";
            this.Size = new Size(264, 284);
            ((System.ComponentModel.ISupportInitialize)(this.numericQty)).EndInit();
            this.ResumeLayout(false);
        }

        private void ShowStatus(string text)
        {
            // ShowStatus is also called from CheckTrigger on the quote thread, so the text is
            // posted to the label's thread.
            if (labelStatus.InvokeRequired)
                labelStatus.BeginInvoke(new MethodInvoker(delegate { labelStatus.Text = text; }));
            else
                labelStatus.Text = text;
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            double trigger, price;
            if (comboBox1.SelectedIndex < 0)
            {
                MessageBox.Show("請選擇商品", "觸價停損");
                return;
            }
            // Both prices must parse. An order price of 0 is shown as a market order.
            if (!double.TryParse(textTrigger.Text.Trim(), out trigger) || !double.TryParse(textPrice.Text.Trim(), out price))
            {
                MessageBox.Show("觸發價、委託價須為數字", "觸價停損");
                return;
            }
            string[] k = ((ListItem)comboBox1.SelectedItem).ID.Split(',');
            FutureKey key = new FutureKey(k[0], k[1], k[2], k[3], k[4], k[5]);
            Arm(key, radioBuy.Checked ? "B" : "S", trigger, price);
        }

        /// <summary>
        /// Arms the stop order on key and (re)subscribes its ticks; side is "B" or "S".
        /// </summary>
        public void Arm(FutureKey key, string side, double triggerPrice, double orderPrice)
        {
            lock (armLock)
            {
                // Each arming replaces the previous condition. Arming again while already armed
                // just moves the stop.
                condition = new DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.Condition_Spec002_StopLimit();
                condition.triggerPrice = triggerPrice;
                condition.orderPrice = orderPrice;
                this.side = side;
                DateTime now = DateTime.Now;
                // The arming time is cut down to the whole second. Example: arming at 10:15:30.700
                // gives 10:15:30, so a deal stamped 10:15:30 in that same second still counts.
                armedAt = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));   // deals carry whole seconds
                armed = true;
            }
            ShowStatus("監控中: " + (side == "B" ? "買" : "賣") + " 觸發 " + triggerPrice + " 委託 " + (orderPrice == 0 ? "市價" : orderPrice.ToString()));
            try
            {
                // If the subscription already covers the same commodity, it is kept; only the
                // condition changes.
                if (QuoteObject == null || qb == null || qb.fKey.GetID() != key.GetID())
                {
                    // The old connection is closed before the board and tick source are replaced.
                    if (QuoteObject != null)
                        QuoteObject.CloseNetwork();
                    qb = new QuotationBoard();
                    qb.AddFutureKey(key);
                    string exchangeID = key.StringExchangeID.Trim();
                    string userKey = Jalnotec.Client.ClientLogin.CurrentClientLogin == null ? "" : Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK;
                    QuoteObject = new DALREBEX.Quote.tickNow(qb, userKey);
                    // The account depends on whether the exchange ID is "TIM".
                    QuoteObject.Account = exchangeID == "TIM" ? "Price5" : "RobotWave";
                    QuoteObject.StockServer_IP = StockServer_IP;
                    QuoteObject.StockServer_PORT = StockServer_PORT;
                    QuoteObject.WorldFutureServer_IP = WorldFutureServer_IP;
                    QuoteObject.WorldFutureServer_PORT = WorldFutureServer_PORT;
                    QuoteObject.WorldOptionServer_IP = WorldOptionServer_IP;
                    QuoteObject.WorldOptionServer_PORT = WorldOptionServer_PORT;
                    QuoteObject.TaiwanFutureServer_IP = TaiwanFutureServer_IP;
                    QuoteObject.TaiwanFutureServer_PORT = TaiwanFutureServer_PORT;
                    // The handler is attached before start, so the first replayed deals are not
                    // missed.
                    QuoteObject.K_lineArrivedEvent += new DALREBEX.Quote.tickNow.K_lineArrivedHandler(QuoteObject_K_lineArrivedEvent);
                    QuoteObject.start();
                }
            }
            catch (Exception ex)
            {
                // On failure the stop stays armed, but no ticks arrive to trigger it.
                EventLogs.WriteLine("[StopOrder] Arm Exception : " + ex.Message);
                ShowStatus("報價連線失敗");
            }
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            // Cancel only disarms; the tick subscription stays open for a later 啟動.
            lock (armLock)
                armed = false;
            ShowStatus("已取消");
        }

        private void QuoteObject_K_lineArrivedEvent(QuotationBoard senderQB, User_K_Line k_linedata)
        {
            // Scales the integer price by the board's fixed point. Example: Price 1723450 with
            // FixPoint 2 gives 17234.5.
            double last = k_linedata.Price / Math.Pow(10, senderQB.FixPoint);
            if (labelLast.IsHandleCreated)
                labelLast.BeginInvoke(new MethodInvoker(delegate { labelLast.Text = "成交價 " + last; }));
            // deal times are HHMMSSxx; one later than the clock (by more than a skew) was made before midnight
            int t = k_linedata.Time;
            // Example: Time 13452199 gives 13 h, 45 min and 21 s; the last two digits are dropped.
            DateTime deal = DateTime.Today.Add(new TimeSpan(t / 1000000, t / 10000 % 100, t / 100 % 100));
            // Example: at 00:10 a deal stamped 23:59:50 would land after 01:10 today, so it is
            // moved to yesterday.
            if (deal > DateTime.Now.AddHours(1))
                deal = deal.AddDays(-1);
            // Replayed deals from before the arming second are skipped, so history alone cannot
            // fire the stop.
            if (deal >= armedAt)
                CheckTrigger(senderQB, last);
        }

        /// <summary>
        /// Tests one trade price against the armed stop; fires StopOrderEvent at most once.
        /// </summary>
        public bool CheckTrigger(QuotationBoard board, double lastPrice)
        {
            QuotationBoard orderQb;
            double orderPrice;
            lock (armLock)
            {
                // An empty direction from the condition is treated as not triggered.
                if (!armed || condition == null || condition.getNewOrderDirection(side, lastPrice) == "")
                    return false;
                // Disarming inside the lock means two ticks arriving together cannot both fire the
                // order.
                armed = false;
                orderPrice = condition.orderPrice;
                // The event gets a clone of the board, not the board itself; the order price is
                // then set on that clone.
                orderQb = board.Clone();
            }
            orderQb.OrderPrice = orderPrice.ToString();
            orderQb.dOrderPrice = (float)orderPrice;
            // These values are read when the order fires, so edits made after 啟動 take effect.
            string qty = numericQty.Value.ToString();
            string opens = ((ListItem)comboOpens.SelectedItem).ID;
            string newOrder = ((ListItem)comboNewOrder.SelectedItem).ID;
            string dayTrade = checkDayTrade.Checked ? "Y" : "N";
            EventLogs.WriteLine("[StopOrder] trigger " + side + " " + qty + " @" + orderPrice + " (last " + lastPrice + ")");
            ShowStatus("已觸發: 成交價 " + lastPrice);
            // Handlers run on the thread that delivered the tick.
            if (StopOrderEvent != null)
                StopOrderEvent(orderQb, side, qty, opens, newOrder, dayTrade);
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // Closing the connection when disposed ends the tick subscription; an error from it is
            // only logged.
            if (disposing && QuoteObject != null)
            {
                try { QuoteObject.CloseNetwork(); }
                catch (Exception ex) { EventLogs.WriteLine("[StopOrder] Dispose " + ex.Message); }
                QuoteObject = null;
            }
            base.Dispose(disposing);
        }
    }
}
