using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DALREBEX.FUNCTION;
using Jalnotec.Stocks;
using Rensaren.Order;
using Xunit;

namespace Tests
{
    // 閃電下單1 (005 Flash) and 閃電下單2 (006 Flash5) as RobotForm opens them (FlashOrder3_Form /
    // FlashOrder5_Form over the main window's watch lists and report tables): the ladder fills from
    // the quote link (here the test plays the quote server with the stand-in's frames, so that the
    // prices stay put), and a click on a price cell raises the order, a click on an order cell the
    // cancel of that price.
    [Collection("Session")]
    public class FlashLadderTests
    {
        private static void Mouse(Control c, string what, Rectangle cell)
        {
            Point at = new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2);
            typeof(Control).GetMethod(what, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
        }

        private class Sent
        {
            public readonly List<string> Orders = new List<string>();
            public readonly List<string> Cancels = new List<string>();

            public void Order(object qb, string name, string qty)
            {
                lock (this) Orders.Add(name + " " + ((QuotationBoard)qb).OrderPrice + " x" + qty);
            }

            public bool Cancel(string keys, string account)
            {
                lock (this) Cancels.Add(keys + " " + account);
                return true;
            }

            public int Count { get { lock (this) return Orders.Count + Cancels.Count; } }
        }

        // Subscribes the ladder's link and sends head, best five and a trade at 17500.
        private static byte Feed(ReportLink link)
        {
            byte id = TicknowTests.Subscribed(link);
            link.Send(TicknowTests.WaveHead(id, 17500));
            link.Send(TicknowTests.WaveNow(id, 17499, 17501));
            link.Send(TicknowTests.Trade(id, DateTime.Now, 17500, 1));
            return id;
        }

        // ---- 閃電下單2 (Flash5) ----

        private static int Row(C1FlexGrid flex, string price)
        {
            for (int r = flex.Rows.Fixed; r < flex.Rows.Count; r++)
                if (flex.GetDataDisplay(r, 10) == price) return r;
            return -1;
        }

        // As RobotForm.OpenFlashOrder5_Form, with the Taiwan futures quote server at the link.
        private static FlashOrder5_Form OpenFlash5(ReportLink link, Sent sent)
        {
            Robot.RobotForm robot = RobotSession.Main;
            DataSet lists = (DataSet)RobotUi.Field(robot, "dsUserChooseGood");
            DataTable reports = (DataTable)RobotUi.Field(robot, "dtReportsOld");
            Hashtable statistic = (Hashtable)RobotUi.Field(robot, "htStatistic_Report");
            string ip = Flash5.TaiwanFutureServer_IP;
            int port = Flash5.TaiwanFutureServer_PORT;
            Flash5.TaiwanFutureServer_IP = "127.0.0.1";
            Flash5.TaiwanFutureServer_PORT = link.Port;
            try
            {
                return RobotUi.Run(delegate
                {
                    FlashOrder5_Form f = new FlashOrder5_Form(0, lists, reports, statistic);
                    f.SetupColor();
                    f.FlashOrderEvent += delegate(object qb, string name, string qty, string opens, string newOrder, string dayTrade, string account, string company, DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum type, object condition) { sent.Order(qb, name, qty); };
                    f.CancelListOrderEvent += delegate(string keys, string account, string company) { return sent.Cancel(keys, account); };
                    f.sfrmSetup.checkBox2.Checked = false;
                    // the setting whose unchecked state (no Flash.xml yet) cancels the working
                    // orders before each new one (刪前單): off, so that a click sends just its order
                    f.sfrmSetup.checkBox21.Checked = true;
                    QuotationBoard qb0 = new QuotationBoard("", "台期");
                    qb0.AddFutureKey("TIM", "FITX", "N", "2027", "01", "0");
                    f.ProdSelect(qb0.fKey);
                    f.Show();
                    return f;
                });
            }
            finally
            {
                Flash5.TaiwanFutureServer_IP = ip;
                Flash5.TaiwanFutureServer_PORT = port;
            }
        }

        private static void Click5(C1FlexGrid flex, string price, int col)
        {
            RobotUi.Run(delegate
            {
                int row = Row(flex, price);
                Assert.True(row > 0, price + " not on the ladder");
                Mouse(flex, "OnMouseDown", flex.GetCellRect(row, col));
                Mouse(flex, "OnMouseUp", flex.GetCellRect(row, col));
            });
        }

        [Fact]
        public void Flash5ClickOnAPriceOrdersThereAndOnItsOrderCellCancelsThatPrice()
        {
            Sent sent = new Sent();
            using (ReportLink link = new ReportLink())
            {
                FlashOrder5_Form fm = OpenFlash5(link, sent);
                try
                {
                    Feed(link);
                    C1FlexGrid flex = (C1FlexGrid)RobotUi.Field(fm, "_flex");
                    RobotUi.Until(() => Row(flex, "17498") > 0);
                    // the best five's quantities beside their prices: bids under 委買, asks under 委賣
                    RobotUi.Until(() => flex.GetDataDisplay(Row(flex, "17499"), 8) == "10" && flex.GetDataDisplay(Row(flex, "17501"), 12) == "12");

                    Click5(flex, "17498", 8);      // 委買
                    RobotUi.Until(() => sent.Count == 1);
                    Click5(flex, "17503", 12);     // 委賣
                    RobotUi.Until(() => sent.Count == 2);
                    Click5(flex, "17498", 7);      // 買委: cancel the buys at that price
                    RobotUi.Until(() => sent.Count == 3);

                    string qty = RobotUi.Run(() => ((TextBox)RobotUi.Field(fm, "textBox1")).Text);
                    Assert.Equal(new[] { "B 17498 x" + qty, "S 17503 x" + qty }, sent.Orders.ToArray());
                    string account = RobotUi.Run(() => ((ComboBox)RobotUi.Field(fm, "comboBox9")).Text);
                    Assert.Equal(new[] { "TIM|FITX|202701|N|0|17498|B " + account }, sent.Cancels.ToArray());
                }
                finally
                {
                    RobotUi.Run(() => fm.Mainform.Close());
                }
            }
        }

        // 觸價單: with MIT on, a click on a buy price above the last trade arms a local trigger
        // there (column 觸買) instead of ordering; the first trade that reaches it from below sends
        // the buy at that price, once.
        [Fact]
        public void Flash5MitBuyFiresOnceWhenATradeReachesItsPrice()
        {
            Sent sent = new Sent();
            using (ReportLink link = new ReportLink())
            {
                FlashOrder5_Form fm = OpenFlash5(link, sent);
                try
                {
                    byte id = Feed(link);
                    C1FlexGrid flex = (C1FlexGrid)RobotUi.Field(fm, "_flex");
                    RobotUi.Until(() => Row(flex, "17502") > 0 && (double)RobotUi.Field(fm, "dealprice") == 17500);
                    Assert.True(RobotUi.Run(() => ((Panel)RobotUi.Field(fm, "panel_Smart")).Visible));
                    RobotUi.Run(() => ((CheckBox)RobotUi.Field(fm, "checkBox_UseMIT")).Checked = true);

                    Click5(flex, "17502", 8);
                    Assert.NotEqual("", RobotUi.Run(() => flex.GetDataDisplay(Row(flex, "17502"), 5)));
                    Assert.Equal(0, sent.Count);

                    DateTime t = DateTime.Now;
                    link.Send(TicknowTests.Trade(id, t.AddSeconds(1), 17501, 1));
                    RobotUi.Until(() => (double)RobotUi.Field(fm, "dealprice") == 17501);
                    Assert.Equal(0, sent.Count);
                    link.Send(TicknowTests.Trade(id, t.AddSeconds(2), 17502, 1));   // touches it
                    RobotUi.Until(() => sent.Count == 1);
                    link.Send(TicknowTests.Trade(id, t.AddSeconds(3), 17500, 1));
                    link.Send(TicknowTests.Trade(id, t.AddSeconds(4), 17504, 1));
                    RobotUi.Until(() => (double)RobotUi.Field(fm, "dealprice") == 17504);

                    string qty = RobotUi.Run(() => ((TextBox)RobotUi.Field(fm, "textBox1")).Text);
                    Assert.Equal(new[] { "B 17502 x" + qty }, sent.Orders.ToArray());
                    Assert.Equal("", RobotUi.Run(() => flex.GetDataDisplay(Row(flex, "17502"), 5)));
                }
                finally
                {
                    RobotUi.Run(() => fm.Mainform.Close());
                }
            }
        }

        // ---- 閃電下單1 (Flash) ----

        // The grid row showing a price (row 0 is the header).
        private static int Row(SourceGrid.DataGrid grid, string price)
        {
            for (int r = grid.FixedRows; r < grid.RowsCount; r++)
            {
                DataRowView v = grid.Rows.IndexToDataSourceRow(r) as DataRowView;
                if (v != null && v[4].ToString() == price) return r;
            }
            return -1;
        }

        // As RobotForm.OpenFlashOrder3_Form (without the 閃電下單2 it opens first), with the Taiwan
        // futures quote server at the link.
        private static FlashOrder3_Form OpenFlash(ReportLink link, Sent sent, DataTable reports)
        {
            Robot.RobotForm robot = RobotSession.Main;
            DataSet lists = (DataSet)RobotUi.Field(robot, "dsUserChooseGood");
            string ip = Flash.TaiwanFutureServer_IP;
            int port = Flash.TaiwanFutureServer_PORT;
            Flash.TaiwanFutureServer_IP = "127.0.0.1";
            Flash.TaiwanFutureServer_PORT = link.Port;
            try
            {
                return RobotUi.Run(delegate
                {
                    FlashOrder3_Form f = new FlashOrder3_Form(0, lists, reports);
                    f.SetupColor();
                    f.FlashOrderEvent += delegate(object qb, string name, string qty, string opens, string newOrder, string dayTrade, string account, string company, DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum type, object condition) { sent.Order(qb, name, qty); };
                    f.CancelListOrderEvent += delegate(string keys, string account, string company) { return sent.Cancel(keys, account); };
                    f.Show();
                    return f;
                });
            }
            finally
            {
                Flash.TaiwanFutureServer_IP = ip;
                Flash.TaiwanFutureServer_PORT = port;
            }
        }

        // Closes the window as the user does. Flash's Dispose leaves its quote link open (Flash5's
        // closes it), so the test ends it, lest it go on reconnecting to the link's freed port.
        private static void Close(FlashOrder3_Form fm)
        {
            RobotUi.Run(() => fm.Mainform.Close());
            ((DALREBEX.Quote.tickNow)RobotUi.Field(fm, "QuoteObject")).CloseNetwork();
        }

        // The user's click: the pointer enters the cell, presses and clicks (posted: the click may
        // open the order confirmation).
        private static void Click(SourceGrid.DataGrid grid, string price, int col)
        {
            int row = RobotUi.Run(() => Row(grid, price));
            Assert.True(row > 0, price + " not on the ladder");
            RobotUi.Post(delegate
            {
                Rectangle cell = grid.CellRectangle(new SourceGrid.Position(row, col));
                Mouse(grid, "OnMouseMove", cell);
                Mouse(grid, "OnMouseDown", cell);
                Mouse(grid, "OnMouseUp", cell);
                Mouse(grid, "OnMouseClick", cell);
            });
        }

        // The click, then 確定 on the order confirmation it opens (下單確認 is on by default).
        private static void Confirm(SourceGrid.DataGrid grid, string price, int col)
        {
            Click(grid, price, col);
            ordFrm confirm = (ordFrm)RobotUi.OpenForm(f => f is ordFrm && f.Visible);
            RobotUi.Run(delegate
            {
                Assert.Equal(price, confirm.label9.Text);
                RobotUi.Find<Button>(confirm, "button1").PerformClick();
            });
        }

        [Fact]
        public void FlashClickOnAPriceOrdersThere()
        {
            Sent sent = new Sent();
            using (ReportLink link = new ReportLink())
            {
                FlashOrder3_Form fm = OpenFlash(link, sent, Jalnotec.Order.MsgProcess_All.mTempDtReports);
                try
                {
                    Feed(link);
                    SourceGrid.DataGrid grid = (SourceGrid.DataGrid)RobotUi.Field(fm, "dataGrid2");
                    RobotUi.Until(() => Row(grid, "17498") > 0 && Row(grid, "17503") > 0);

                    Confirm(grid, "17498", 2);    // 委託買
                    RobotUi.Until(() => sent.Count == 1);
                    Confirm(grid, "17503", 6);    // 委託賣
                    RobotUi.Until(() => sent.Count == 2);
                    string qty = RobotUi.Run(() => ((NumericUpDown)RobotUi.Field(fm, "numericUpDown1")).Value.ToString());
                    Assert.Equal(new[] { "B 17498 x" + qty, "S 17503 x" + qty }, sent.Orders.ToArray());
                }
                finally
                {
                    Close(fm);
                }
            }
        }

        // The report table in the layout Flash reads (Cal_Order / Cal_Deal: columns by name, and
        // 0 firm, 1 order number, 6 price, 7 quantity, 11 side): working orders of 閃電下單1. The
        // table RobotForm hands it (MsgProcess_All.mTempDtReports, MsgProcess's E4 fill table) has
        // another layout (no closeTRD/status/command columns, ps at 6, qty at 7 but no firm at 0),
        // so the test gives its own.
        private static DataTable Working(string comym, params string[] orders)
        {
            DataTable t = new DataTable("Report");
            foreach (string c in new[] { "company", "ordno", "comno", "comym", "cp", "stkprice", "utprice", "qty", "status", "command", "closeTRD", "ps" })
                t.Columns.Add(c, typeof(string));
            foreach (string o in orders)
            {
                string[] f = o.Split(' ');   // ordno side price qty
                t.Rows.Add("F021000", f[0], "FITX", comym, "N", "0", f[2], f[3], "委託成功", "0", "N", f[1]);
            }
            return t;
        }

        // Answers Yes on the message box the click opened.
        internal static string Yes()
        {
            Form box = RobotUi.OpenForm(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
            return RobotUi.Run(delegate
            {
                string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                // MessageBoxForm.buttons: Yes is the first of a YesNo box
                Button yes = ((Button[])box.GetType().GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box))[0];
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(yes, new object[] { EventArgs.Empty });
                return text;
            });
        }

        [Fact]
        public void FlashClickOnAnOrderCellCancelsTheOrdersAtThatPrice()
        {
            Sent sent = new Sent();
            // Cal_Order matches comym to the watch list's year and month as the list holds them
            DataTable first = ((DataSet)RobotUi.Field(RobotSession.Main, "dsUserChooseGood")).Tables[0];
            string comym = first.Rows[0][4].ToString().PadLeft(2, '0') + first.Rows[0][5].ToString().PadLeft(2, '0');
            DataTable reports = Working(comym, "A0001 B 17498 2", "A0002 B 17498 1", "A0003 B 17497 4", "A0004 S 17498 3");
            using (ReportLink link = new ReportLink())
            {
                FlashOrder3_Form fm = OpenFlash(link, sent, reports);
                try
                {
                    Feed(link);
                    SourceGrid.DataGrid grid = (SourceGrid.DataGrid)RobotUi.Field(fm, "dataGrid2");
                    RobotUi.Until(() => Row(grid, "17498") > 0);
                    RobotUi.Run(() => fm.ReportEvent());   // as RobotForm's report push
                    Func<string, int, string> cell = (price, col) => ((DataRowView)grid.Rows.IndexToDataSourceRow(Row(grid, price)))[col].ToString();
                    RobotUi.Until(() => cell("17498", 1) == "3");   // 買委 of the two buys there
                    Assert.Equal("4", RobotUi.Run(() => cell("17497", 1)));
                    Assert.Equal("3", RobotUi.Run(() => cell("17498", 7)));   // 賣委

                    Click(grid, "17498", 1);      // 買委
                    Assert.Contains("17498", Yes());
                    RobotUi.Until(() => sent.Count == 1);
                    string[] keys = sent.Cancels[0].Split(' ')[0].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    Array.Sort(keys);
                    Assert.Equal(new[] { "A0001", "A0002" }, keys);
                    Assert.Empty(sent.Orders);
                }
                finally
                {
                    Close(fm);
                }
            }
        }

        // With 下單確認 off, the user's double click on a price (click, then double click) sends one
        // order: the click sends it and the double click adds none.
        [Fact]
        public void FlashDoubleClickOnAPriceWithoutConfirmationOrdersOnce()
        {
            Sent sent = new Sent();
            using (ReportLink link = new ReportLink())
            {
                FlashOrder3_Form fm = OpenFlash(link, sent, Jalnotec.Order.MsgProcess_All.mTempDtReports);
                try
                {
                    Feed(link);
                    SourceGrid.DataGrid grid = (SourceGrid.DataGrid)RobotUi.Field(fm, "dataGrid2");
                    RobotUi.Until(() => Row(grid, "17498") > 0);
                    RobotUi.Post(() => ((CheckBox)RobotUi.Field(fm, "checkBox2")).Checked = false);
                    Yes();   // 不使用檢核視窗
                    RobotUi.Run(delegate
                    {
                        Rectangle cell = grid.CellRectangle(new SourceGrid.Position(Row(grid, "17498"), 2));
                        foreach (string what in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp", "OnMouseClick", "OnMouseDown", "OnMouseDoubleClick", "OnMouseUp" })
                            Mouse(grid, what, cell);
                    });
                    string qty = RobotUi.Run(() => ((NumericUpDown)RobotUi.Field(fm, "numericUpDown1")).Value.ToString());
                    Assert.Equal(new[] { "B 17498 x" + qty }, sent.Orders.ToArray());
                }
                finally
                {
                    Close(fm);
                }
            }
        }

        // A fill is counted under 買成 at the price of the order it fills (Cal_Deal finds that order by
        // the fill's order number), not at the fill's own price.
        [Fact]
        public void FlashShowsABuyFillAtItsOrdersPrice()
        {
            DataTable first = ((DataSet)RobotUi.Field(RobotSession.Main, "dsUserChooseGood")).Tables[0];
            string comym = first.Rows[0][4].ToString().PadLeft(2, '0') + first.Rows[0][5].ToString().PadLeft(2, '0');
            DataTable reports = Working(comym, "A0001 B 17498 3");
            reports.Rows.Add("F021000", "A000101", "FITX", comym, "N", "0", "17497", "2", "成交", "0", "Y", "B");
            using (ReportLink link = new ReportLink())
            {
                FlashOrder3_Form fm = OpenFlash(link, new Sent(), reports);
                try
                {
                    Feed(link);
                    SourceGrid.DataGrid grid = (SourceGrid.DataGrid)RobotUi.Field(fm, "dataGrid2");
                    RobotUi.Until(() => Row(grid, "17498") > 0);
                    RobotUi.Run(() => fm.ReportEvent());
                    Func<string, int, string> cell = (price, col) => ((DataRowView)grid.Rows.IndexToDataSourceRow(Row(grid, price)))[col].ToString();
                    RobotUi.Until(() => cell("17498", 1) == "3");
                    RobotUi.Until(() => cell("17498", 0) == "2");   // 買成
                    Assert.Equal("", RobotUi.Run(() => cell("17497", 0)));
                }
                finally
                {
                    Close(fm);
                }
            }
        }

        // With every watch list empty the ladder opens with no product selected: TabInit finds no
        // table to load and Load goes on, instead of stopping there with the order boxes unfilled.
        [Fact]
        public void FlashOpensWithEveryWatchListEmpty()
        {
            DataSet empty = ((DataSet)RobotUi.Field(RobotSession.Main, "dsUserChooseGood")).Clone();
            FlashOrder3_Form fm = RobotUi.Run(delegate
            {
                FlashOrder3_Form f = new FlashOrder3_Form(0, empty, Jalnotec.Order.MsgProcess_All.mTempDtReports);
                f.SetupColor();
                f.Show();
                return f;
            });
            try
            {
                Assert.Equal(-1, RobotUi.Run(() => ((ComboBox)RobotUi.Field(fm, "comboBox3")).SelectedIndex));
                // the rest of Load ran: the new/close boxes are filled
                Assert.Equal(0, RobotUi.Run(() => ((ComboBox)RobotUi.Field(fm, "comboBox4")).SelectedIndex));
            }
            finally
            {
                RobotUi.Run(() => fm.Mainform.Close());
            }
        }

        // 閃電下單1's 市價賣 (button15) and 價格賣 (button20) as RobotForm creates the ladder
        // (FlashOrder3_Form over the main window's watch list): confirmed in the order dialog (ordFrm),
        // each raises a sell with the sell side's 新倉/平倉 (comboBox5, as a click on a sell price does),
        // not the buy side's (comboBox4).
        [Fact]
        public void MarketAndPriceSellCarryTheSellSidesNewOrClose()
        {
            List<string> sent = new List<string>();
            Robot.RobotForm robot = RobotSession.Main;
            DataSet lists = (DataSet)RobotUi.Field(robot, "dsUserChooseGood");
            FlashOrder3_Form fm = RobotUi.Run(delegate
            {
                FlashOrder3_Form f = new FlashOrder3_Form(0, lists, Jalnotec.Order.MsgProcess_All.mTempDtReports);
                f.SetupColor();
                f.FlashOrderEvent += delegate(object qb, string name, string qty, string opens, string newOrder, string dayTrade, string account, string company, DALREBEX.GALDELOR.GlobalVInfo.SpecOrderInfo.SpecOrderTypeEnum type, object condition)
                {
                    lock (sent) sent.Add(name + " " + ((QuotationBoard)qb).OrderPrice + " x" + qty + " " + opens + " " + newOrder);
                };
                f.Show();
                return f;
            });
            try
            {
                RobotUi.Run(delegate
                {
                    ((NumericUpDown)RobotUi.Field(fm, "numericUpDown1")).Value = 2;
                    ((TextBox)RobotUi.Field(fm, "textBox2")).Text = "17490";
                    ((ComboBox)RobotUi.Field(fm, "comboBox4")).SelectedIndex = 0;   // buy: 新倉 (Y)
                    ((ComboBox)RobotUi.Field(fm, "comboBox5")).SelectedIndex = 1;   // sell: 平倉 (N)
                });
                foreach (string button in new[] { "button15", "button20" })
                {
                    Button b = (Button)RobotUi.Field(fm, button);
                    RobotUi.Post(() => b.PerformClick());   // the confirmation is modal
                    ordFrm confirm = (ordFrm)RobotUi.OpenForm(f => f is ordFrm && f.Visible);
                    RobotUi.Run(delegate
                    {
                        Assert.Equal("賣出", confirm.label10.Text);
                        RobotUi.Find<Button>(confirm, "button1").PerformClick();
                    });
                    RobotUi.Until(() => !confirm.Visible);
                }
                // market: price 0, IOC (2); typed price: ROD (0)
                lock (sent) Assert.Equal(new[] { "S 0 x2 2 N", "S 17490 x2 0 N" }, sent.ToArray());
            }
            finally
            {
                Close(fm);
            }
        }
    }
}
