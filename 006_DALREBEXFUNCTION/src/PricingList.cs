/*
 * Shows a live quote line for the weighted index and, when it is set, the Taiwan futures near
 * month. Each board gets its own QuotationBoard and tickNow feed. Header events store the
 * reference price, and trade events are passed to the UI thread, where ShowTrade fills in the
 * line's price, change, percent, size and time. Lines are matched to events by their
 * QuotationBoard, and Dispose closes each feed's network.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Jalnotec.Stocks;
using Jalnotec.Common;
using Jalnotec.Messages;
using PacketFormat.Define.Response;

namespace DALREBEX.FUNCTION
{
    /// <summary>
    /// 大盤資訊: one line per board (the weighted index I1001 from the stock server and the Taiwan
    /// futures near month, MainApplication.TWCommodity_nearMonth, when Robot has set it) with
    /// last trade, change and percent against the reference price, the trade's quantity and its
    /// time. Each board has its own tickNow subscription; the servers are the static *_IP/*_PORT
    /// that Robot fills from GlobalVInfo.Network.
    /// </summary>
    public class PricingList : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Copied into each feed when a board is added, which happens in the constructor, so these
        /// must be set before a PricingList is created.
        /// </summary>
        public static string StockServer_IP = "";
        public static int StockServer_PORT = 0;
        public static string TaiwanFutureServer_IP = "";
        public static int TaiwanFutureServer_PORT = 0;
        public static string WorldFutureServer_IP = "";
        public static int WorldFutureServer_PORT = 0;
        public static string WorldOptionServer_IP = "";
        public static int WorldOptionServer_PORT = 0;

        private class BoardLine
        {
            public QuotationBoard qb;
            public DALREBEX.Quote.tickNow quote;
            public ListViewItem item;
            /// <summary>
            /// Stays 0 until a header arrives; until then ShowTrade leaves change and percent
            /// blank.
            /// </summary>
            public int refprice;
        }

        private ArrayList lines = new ArrayList();
        private System.Windows.Forms.ListView listView1;

        public PricingList()
        {
            InitializeComponent();
            AddBoard(new FutureKey("", "I1001", "N", "0", "0", "0"), "加權指數");
            FutureKey near = DALREBEX.GALDELOR.GlobalVInfo.MainApplication.TWCommodity_nearMonth;
            if (near != null)
                AddBoard(near, "台指期近月");
        }

        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Name = "listView1";
            this.listView1.View = System.Windows.Forms.View.Details;
            string[] heads = { "商品", "成交", "漲跌", "幅度", "單量", "時間" };
            int[] widths = { 110, 80, 70, 70, 60, 70 };
            for (int i = 0; i < heads.Length; i++)
                this.listView1.Columns.Add(heads[i], widths[i], i == 0 ? HorizontalAlignment.Left : HorizontalAlignment.Right);
            this.Controls.Add(this.listView1);
            this.Name = "PricingList";
            this.Size = new System.Drawing.Size(470, 100);
            this.ResumeLayout(false);
        }

        private void AddBoard(FutureKey key, string name)
        {
            BoardLine line = new BoardLine();
            line.qb = new QuotationBoard();
            line.qb.AddFutureKey(key);
            line.qb.Name = name;
            // The list line exists before the feed starts, so a failed feed still shows the name
            // with empty cells.
            line.item = new ListViewItem(new string[] { name, "", "", "", "", "" });
            listView1.Items.Add(line.item);
            lines.Add(line);
            try
            {
                string userKey = Jalnotec.Client.ClientLogin.CurrentClientLogin == null ? "" : Jalnotec.Client.ClientLogin.CurrentClientLogin.xmlUK;
                line.quote = new DALREBEX.Quote.tickNow(line.qb, userKey);
                // Feeds on the TIM exchange use account Price5; all others use RobotWave.
                line.quote.Account = key.StringExchangeID.Trim() == "TIM" ? "Price5" : "RobotWave";
                line.quote.StockServer_IP = StockServer_IP;
                line.quote.StockServer_PORT = StockServer_PORT;
                line.quote.WorldFutureServer_IP = WorldFutureServer_IP;
                line.quote.WorldFutureServer_PORT = WorldFutureServer_PORT;
                line.quote.WorldOptionServer_IP = WorldOptionServer_IP;
                line.quote.WorldOptionServer_PORT = WorldOptionServer_PORT;
                line.quote.TaiwanFutureServer_IP = TaiwanFutureServer_IP;
                line.quote.TaiwanFutureServer_PORT = TaiwanFutureServer_PORT;
                line.quote.HeadArrivedEvent += new DALREBEX.Quote.tickNow.HeadArrivedHandler(quote_HeadArrivedEvent);
                line.quote.K_lineArrivedEvent += new DALREBEX.Quote.tickNow.K_lineArrivedHandler(quote_K_lineArrivedEvent);
                line.quote.start();
            }
            catch (Exception ex)
            {
                // On failure the line keeps a null quote, which Dispose skips.
                EventLogs.WriteLine("[PricingList] " + name + " Exception : " + ex.Message);
            }
        }

        /// <summary>
        /// Matched by reference, so each board maps to exactly the line that created it.
        /// </summary>
        private BoardLine Find(QuotationBoard qb)
        {
            foreach (BoardLine line in lines)
                if (line.qb == qb)
                    return line;
            return null;
        }

        private void quote_HeadArrivedEvent(QuotationBoard senderQB, User_Wave_Head headdata)
        {
            BoardLine line = Find(senderQB);
            if (line != null)
                line.refprice = headdata.refprice;
        }

        private void quote_K_lineArrivedEvent(QuotationBoard senderQB, User_K_Line k_linedata)
        {
            BoardLine line = Find(senderQB);
            // Trades that arrive before the control has a window handle are dropped, since
            // BeginInvoke cannot be used without one.
            if (line == null || !this.IsHandleCreated)
                return;
            // Copies the fields before queueing, so the UI-thread call gets this trade's values.
            int price = k_linedata.Price;
            int qty = k_linedata.Quantity;
            int time = k_linedata.Time;
            // BeginInvoke posts the update to the UI thread, because the list view may only be
            // changed there.
            this.BeginInvoke(new MethodInvoker(delegate { ShowTrade(line, price, qty, time); }));
        }

        /// <summary>Shows one trade (raw scaled price) on the board's line.</summary>
        private void ShowTrade(BoardLine line, int price, int qty, int time)
        {
            QuotationBoard qb = line.qb;
            line.item.SubItems[1].Text = PriceText(qb, price);
            Color c = Color.Black;
            if (line.refprice != 0)
            {
                int diff = price - line.refprice;
                line.item.SubItems[2].Text = (diff > 0 ? "+" : "") + (diff == 0 ? "0" : PriceText(qb, diff));
                // Percent uses raw scaled values, so the scaling cancels out: a reference of 10000
                // and a price of 10050 give 0.50%.
                line.item.SubItems[3].Text = ((double)diff * 100 / line.refprice).ToString("0.00") + "%";
                // Up is red, down is green, and unchanged is black; with no reference price yet
                // the colour stays black.
                c = diff > 0 ? Color.Red : (diff < 0 ? Color.Green : Color.Black);
            }
            // Without this the sub-item colours would be ignored in favour of the item's.
            line.item.UseItemStyleForSubItems = false;
            line.item.SubItems[1].ForeColor = c;
            line.item.SubItems[2].ForeColor = c;
            line.item.SubItems[3].ForeColor = c;
            line.item.SubItems[4].Text = qty.ToString();
            // Time is padded to eight digits and its first six are read as hh mm ss; for example
            // 9301500 becomes 09:30:15.
            string t = time.ToString().PadLeft(8, '0');
            line.item.SubItems[5].Text = t.Substring(0, 2) + ":" + t.Substring(2, 2) + ":" + t.Substring(4, 2);
        }

        /// <summary>A raw price (scaled by 10^FixPoint) as text.</summary>
        private static string PriceText(QuotationBoard qb, int raw)
        {
            return Display.FixPointToString(raw, qb.FixPoint, (int)qb.Denominator);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each feed is closed on its own, so one failure does not stop the others from
                // closing.
                foreach (BoardLine line in lines)
                {
                    try { if (line.quote != null) line.quote.CloseNetwork(); }
                    catch (Exception ex) { EventLogs.WriteLine("[PricingList] Dispose " + ex.Message); }
                }
                lines.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
