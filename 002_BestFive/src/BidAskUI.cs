/*
 * Shows five levels of bid and ask prices and quantities under a title line, with a status line
 * below. Prices are held as raw scaled integers in four arrays. These arrays are filled either by
 * the tickNow callbacks (Auto) or by SetBidAsk. Every access to them locks on bidPrice.
 * RefreshView hands ShowPrices to the UI thread. ChangeCommodity clears the levels and redirects
 * the subscription. A click on a price label turns the stored raw value into a price on qb and
 * raises OrderEvent. Dispose closes the quote connection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.Stocks;
using Jalnotec.Messages;
using Jalnotec.Common;
using PacketFormat.Define.Response;

namespace BestFive
{
    /// <summary>
    /// 五檔: the best five bid and ask prices and quantities of one commodity, with a status line.
    /// With ConnectType.Auto it opens its own DALREBEX.Quote.tickNow subscription to the quote
    /// server of the commodity's market (servers from GlobalVInfo.Network).
    /// A left click on a bid price raises OrderEvent(qb, "labBailBuyPrice", level) and on an ask
    /// price OrderEvent(qb, "labBailSalePrice", level), with qb.OrderPrice/dOrderPrice set to that
    /// price; a right click raises "D" (load the price only). Level 0 is the best price.
    /// </summary>
    public class BidAskUI : System.Windows.Forms.UserControl
    {
        public enum ConnectType
        {
            Auto,
            Manual
        }

        public delegate void OrderHandler(QuotationBoard qb, string Name, int index);
        public event OrderHandler OrderEvent;

        /// <summary>
        /// The current commodity. Its Name, FixPoint and Denominator drive the title and the
        /// formatting, and a price click writes the order price back into it.
        /// </summary>
        private QuotationBoard qb;
        private ConnectType connectType;
        private DALREBEX.Quote.tickNow QuoteObject;
        private bool flagFlashOrder;
        /// <summary>
        /// Reference price from the head packet. A value of 0 means none has arrived yet, and every
        /// price is then drawn in EqualText colour.
        /// </summary>
        private int refprice;

        /// <summary>
        /// Raw prices scaled by 10^FixPoint, with index 0 as the best level. A 0 marks an empty
        /// level and is shown as blank text.
        /// </summary>
        private int[] bidPrice = new int[5];
        private int[] bidQty = new int[5];
        private int[] askPrice = new int[5];
        private int[] askQty = new int[5];

        private System.Windows.Forms.TableLayoutPanel table;
        private System.Windows.Forms.Label labTitle;
        private System.Windows.Forms.Label labStatus;
        private System.Windows.Forms.Label[] labBailBuyPrice = new System.Windows.Forms.Label[5];
        private System.Windows.Forms.Label[] labBailBuyQuantity = new System.Windows.Forms.Label[5];
        private System.Windows.Forms.Label[] labBailSalePrice = new System.Windows.Forms.Label[5];
        private System.Windows.Forms.Label[] labBailSaleQuantity = new System.Windows.Forms.Label[5];

        public BidAskUI(QuotationBoard qb, ConnectType type)
        {
            this.qb = qb;
            this.connectType = type;
            InitializeComponent();
            SetupColor();
            ShowTitle();
            // With a null qb no subscription is made here. A later ChangeCommodity call in Auto
            // mode starts it.
            if (connectType == ConnectType.Auto && qb != null)
                StartQuote();
        }

        /// <summary>
        /// All five bid price labels share the Name "labBailBuyPrice" and all ask price labels
        /// share "labBailSalePrice", with no index. PriceLabel_MouseUp compares that Name to pick
        /// the array and passes it on as OrderEvent's name. The level index is kept in Tag instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.table = new System.Windows.Forms.TableLayoutPanel();
            this.labTitle = new System.Windows.Forms.Label();
            this.labStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.table.ColumnCount = 4;
            this.table.RowCount = 6;
            for (int c = 0; c < 4; c++)
                this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            for (int r = 0; r < 6; r++)
                this.table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / 6));
            this.table.Dock = System.Windows.Forms.DockStyle.Fill;
            this.table.Name = "table";
            string[] heads = { "買量", "買價", "賣價", "賣量" };
            for (int c = 0; c < 4; c++)
                this.table.Controls.Add(NewLabel("head" + c, heads[c]), c, 0);
            for (int i = 0; i < 5; i++)
            {
                labBailBuyQuantity[i] = NewLabel("labBailBuyQuantity" + i, "");
                labBailBuyPrice[i] = NewLabel("labBailBuyPrice", "");
                labBailSalePrice[i] = NewLabel("labBailSalePrice", "");
                labBailSaleQuantity[i] = NewLabel("labBailSaleQuantity" + i, "");
                labBailBuyPrice[i].Tag = i;
                labBailSalePrice[i].Tag = i;
                labBailBuyPrice[i].Cursor = Cursors.Hand;
                labBailSalePrice[i].Cursor = Cursors.Hand;
                labBailBuyPrice[i].MouseUp += new MouseEventHandler(PriceLabel_MouseUp);
                labBailSalePrice[i].MouseUp += new MouseEventHandler(PriceLabel_MouseUp);
                this.table.Controls.Add(labBailBuyQuantity[i], 0, i + 1);
                this.table.Controls.Add(labBailBuyPrice[i], 1, i + 1);
                this.table.Controls.Add(labBailSalePrice[i], 2, i + 1);
                this.table.Controls.Add(labBailSaleQuantity[i], 3, i + 1);
            }
            this.labTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labTitle.Height = 20;
            this.labTitle.Name = "labTitle";
            this.labTitle.TextAlign = ContentAlignment.MiddleCenter;
            this.labStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labStatus.Height = 20;
            this.labStatus.Name = "labStatus";
            this.labStatus.TextAlign = ContentAlignment.MiddleLeft;
            this.Controls.Add(this.table);
            this.Controls.Add(this.labTitle);
            this.Controls.Add(this.labStatus);
            this.Name = "BidAskUI";
            this.Size = new System.Drawing.Size(240, 160);
            this.ResumeLayout(false);
        }

        private static System.Windows.Forms.Label NewLabel(string name, string text)
        {
            System.Windows.Forms.Label l = new System.Windows.Forms.Label();
            l.Name = name;
            l.Text = text;
            l.Dock = DockStyle.Fill;
            l.Margin = new Padding(0);
            l.TextAlign = ContentAlignment.MiddleRight;
            return l;
        }

        /// <summary>The status line under the prices.</summary>
        public string processStatusBar
        {
            get { return labStatus.Text; }
            set
            {
                // The setter is also reached from quote callbacks off the UI thread. BeginInvoke
                // only posts the update, so a read right after the write can still return the old
                // text.
                if (labStatus.InvokeRequired)
                    labStatus.BeginInvoke(new MethodInvoker(delegate { labStatus.Text = value; }));
                else
                    labStatus.Text = value;
            }
        }

        /// <summary>Flash mode (orders go straight out) or normal mode; shown in the title.</summary>
        public bool FlagFlashOrder
        {
            get { return flagFlashOrder; }
            set
            {
                flagFlashOrder = value;
                ShowTitle();
            }
        }

        private void ShowTitle()
        {
            string name = qb == null ? "" : qb.Name;
            // For example, a commodity named "TXF" in flash mode shows "TXF [閃電下單]".
            labTitle.Text = name + (flagFlashOrder ? " [閃電下單]" : "");
        }

        public void SetupColor()
        {
            this.BackColor = Jalnotec.UI.Colors.ControlBack;
            this.labTitle.BackColor = Jalnotec.UI.Colors.TitleBack;
            this.labTitle.ForeColor = Jalnotec.UI.Colors.TitleFore;
            this.labStatus.BackColor = Jalnotec.UI.Colors.TitleBack;
            this.labStatus.ForeColor = Jalnotec.UI.Colors.TitleFore;
            // This loop also overwrites the price labels' up/down colours with ContentText.
            // ShowPrices is called afterwards to re-apply them.
            foreach (Control c in table.Controls)
            {
                c.BackColor = Jalnotec.UI.Colors.ControlBack;
                c.ForeColor = Jalnotec.UI.Colors.ContentText;
            }
            ShowPrices();
        }

        private void StartQuote()
        {
            try
            {
                string exchangeID = System.Text.Encoding.ASCII.GetString(qb.fKey.ExchangeID).Trim();
                // Without a current login, the key passed to tickNow is an empty string.
                string key = Jalnotec.Client.ClientLogin.CurrentClientLogin == null ? "" : Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK;
                QuoteObject = new DALREBEX.Quote.tickNow(qb, key);
                QuoteObject.Account = exchangeID == "TIM" ? "Price5" : "RobotWave";
                QuoteObject.bRequestSpot = false;
                QuoteObject.StockServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_IP;
                QuoteObject.StockServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.StockServer_PORT;
                QuoteObject.WorldFutureServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_IP;
                QuoteObject.WorldFutureServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldFutureServer_PORT;
                QuoteObject.WorldOptionServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_IP;
                QuoteObject.WorldOptionServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.WorldOptionServer_PORT;
                QuoteObject.TaiwanFutureServer_IP = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_IP;
                QuoteObject.TaiwanFutureServer_PORT = DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_PORT;
                // The handlers are attached before start(), so data raised once the connection
                // runs reaches this control.
                QuoteObject.DataArrivedEvent += new DALREBEX.Quote.tickNow.DataArrivedHandler(QuoteObject_DataArrivedEvent);
                QuoteObject.HeadArrivedEvent += new DALREBEX.Quote.tickNow.HeadArrivedHandler(QuoteObject_HeadArrivedEvent);
                QuoteObject.DisConnectedEvent += new DALREBEX.Quote.tickNow.DisConnectedHandler(QuoteObject_DisConnectedEvent);
                QuoteObject.start();
            }
            catch (Exception ex)
            {
                EventLogs.WriteLine("BidAskUI::StartQuote() Exception : " + ex.Message);
                processStatusBar = "報價連線失敗";
            }
        }

        /// <summary>
        /// Clears the old commodity's levels and refprice first, so stale prices are not shown
        /// while the new data is pending. In Manual mode it stops there. In Auto mode it either
        /// opens the first subscription or reuses the existing one, recomputing Account for the new
        /// exchange before switching commodity.
        /// </summary>
        public void ChangeCommodity(QuotationBoard qb)
        {
            this.qb = qb;
            Array.Clear(bidPrice, 0, 5);
            Array.Clear(bidQty, 0, 5);
            Array.Clear(askPrice, 0, 5);
            Array.Clear(askQty, 0, 5);
            refprice = 0;
            ShowTitle();
            ShowPrices();
            if (connectType != ConnectType.Auto)
                return;
            if (QuoteObject == null)
                StartQuote();
            else
            {
                QuoteObject.Account = System.Text.Encoding.ASCII.GetString(qb.fKey.ExchangeID).Trim() == "TIM" ? "Price5" : "RobotWave";
                QuoteObject.ChangeCommodity(qb);
            }
        }

        private void QuoteObject_HeadArrivedEvent(QuotationBoard senderQB, User_Wave_Head headdata)
        {
            // After the reference price changes, the display is redrawn so the up/down colours
            // follow it.
            refprice = headdata.refprice;
            RefreshView();
        }

        private void QuoteObject_DataArrivedEvent(QuotationBoard senderQB, User_Wave_Now nowdata)
        {
            // The bidPrice array is the lock for all four arrays, so a draw or a click never sees
            // half of one packet and half of the next. Packet levels 1..5 go to indexes 0..4.
            lock (bidPrice)
            {
                bidPrice[0] = nowdata.BestFivePrice1; bidPrice[1] = nowdata.BestFivePrice2; bidPrice[2] = nowdata.BestFivePrice3;
                bidPrice[3] = nowdata.BestFivePrice4; bidPrice[4] = nowdata.BestFivePrice5;
                bidQty[0] = nowdata.BestBuyQuantity1; bidQty[1] = nowdata.BestBuyQuantity2; bidQty[2] = nowdata.BestBuyQuantity3;
                bidQty[3] = nowdata.BestBuyQuantity4; bidQty[4] = nowdata.BestBuyQuantity5;
                askPrice[0] = nowdata.BestFiveSellPrice1; askPrice[1] = nowdata.BestFiveSellPrice2; askPrice[2] = nowdata.BestFiveSellPrice3;
                askPrice[3] = nowdata.BestFiveSellPrice4; askPrice[4] = nowdata.BestFiveSellPrice5;
                askQty[0] = nowdata.BestSellQuantity1; askQty[1] = nowdata.BestSellQuantity2; askQty[2] = nowdata.BestSellQuantity3;
                askQty[3] = nowdata.BestSellQuantity4; askQty[4] = nowdata.BestSellQuantity5;
            }
            RefreshView();
        }

        private void QuoteObject_DisConnectedEvent(QuotationBoard senderQB)
        {
            processStatusBar = "報價斷線";
        }

        /// <summary>
        /// Off the UI thread with a handle, the redraw is posted. On the UI thread it runs
        /// directly. Off the UI thread before the handle exists, nothing is drawn; the values stay
        /// in the arrays until a later refresh.
        /// </summary>
        private void RefreshView()
        {
            if (this.IsHandleCreated && this.InvokeRequired)
                this.BeginInvoke(new MethodInvoker(ShowPrices));
            else if (!this.InvokeRequired)
                ShowPrices();
        }

        /// <summary>
        /// Example: raw 1234 with FixPoint 2 gives 12.34, which Display.FixPointToString then
        /// formats using FixPoint and Denominator. A raw value of 0 or a null qb gives "".
        /// </summary>
        private string PriceText(int raw)
        {
            if (raw == 0 || qb == null)
                return "";
            double data = raw / Math.Pow(10, qb.FixPoint);
            return Display.FixPointToString((float)data, qb.FixPoint, (int)qb.Denominator);
        }

        /// <summary>
        /// Example: with refprice 10000, raw 10050 gives UpText and raw 9950 gives DownText. An
        /// empty level (raw 0) gets DownText, but its text is blank.
        /// </summary>
        private Color PriceColor(int raw)
        {
            if (refprice == 0 || raw == refprice)
                return Jalnotec.UI.Colors.EqualText;
            return raw > refprice ? Jalnotec.UI.Colors.UpText : Jalnotec.UI.Colors.DownText;
        }

        /// <summary>
        /// Holds the array lock while writing the labels, and must run on the UI thread (see
        /// RefreshView).
        /// </summary>
        private void ShowPrices()
        {
            lock (bidPrice)
            {
                for (int i = 0; i < 5; i++)
                {
                    labBailBuyPrice[i].Text = PriceText(bidPrice[i]);
                    labBailBuyPrice[i].ForeColor = PriceColor(bidPrice[i]);
                    labBailBuyQuantity[i].Text = bidQty[i] == 0 ? "" : bidQty[i].ToString();
                    labBailSalePrice[i].Text = PriceText(askPrice[i]);
                    labBailSalePrice[i].ForeColor = PriceColor(askPrice[i]);
                    labBailSaleQuantity[i].Text = askQty[i] == 0 ? "" : askQty[i].ToString();
                }
            }
        }

        private void PriceLabel_MouseUp(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.Label l = (System.Windows.Forms.Label)sender;
            // Tag holds the level index 0..4 set when the label was built.
            int index = (int)l.Tag;
            int raw;
            lock (bidPrice)
                raw = l.Name == "labBailBuyPrice" ? bidPrice[index] : askPrice[index];
            // An empty level, no commodity or no OrderEvent subscriber leaves qb untouched and
            // raises nothing.
            if (raw == 0 || qb == null || OrderEvent == null)
                return;
            // Both price forms are set before the event so the handler can read them. Example: raw
            // 1234 with FixPoint 2 gives dOrderPrice 12.34. A middle click still writes these
            // fields but raises no event.
            qb.dOrderPrice = (float)(raw / Math.Pow(10, qb.FixPoint));
            qb.OrderPrice = PriceText(raw);
            if (e.Button == MouseButtons.Right)
                OrderEvent(qb, "D", index);
            else if (e.Button == MouseButtons.Left)
                OrderEvent(qb, l.Name, index);
        }

        /// <summary>Sets one level by hand (ConnectType.Manual, or a test); prices are raw scaled integers.</summary>
        public void SetBidAsk(int level, int bid, int bidQuantity, int ask, int askQuantity)
        {
            // The level must be 0..4. Any other value throws on the first array write, before any
            // array has changed.
            lock (bidPrice)
            {
                bidPrice[level] = bid; bidQty[level] = bidQuantity;
                askPrice[level] = ask; askQty[level] = askQuantity;
            }
            RefreshView();
        }

        /// <summary>
        /// Closing the quote connection can throw. The error is logged and not rethrown, so the
        /// base disposal always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && QuoteObject != null)
            {
                try { QuoteObject.CloseNetwork(); }
                catch (Exception ex) { EventLogs.WriteLine("BidAskUI::Dispose() " + ex.Message); }
                QuoteObject = null;
            }
            base.Dispose(disposing);
        }
    }
}
