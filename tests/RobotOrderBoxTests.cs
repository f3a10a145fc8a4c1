using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Jalnotec.Messages;
using Xunit;

namespace Tests
{
    // The order boxes and the report window as RobotForm opens them from its menus: an order typed
    // into a box goes to the order stand-in and comes back as a row of 即時回報 (ReportGrid over
    // dtReports, which MsgProcess fills from the report link); the row's change dialog sends a modify
    // order; a reply code comes back as the row's status text.
    [Collection("Session")]
    public class RobotOrderBoxTests
    {
        private static readonly Random random = new Random();

        // A limit price between the limit-down price and the market (the order stays open) and a
        // quantity that no row of the report window shows yet (the account's orders of the day,
        // other tests' too, are listed there; no report window: any).
        internal static void Unique(Form report, out string price, out string qty)
        {
            C1.Win.C1FlexGrid.C1FlexGrid grid = report == null ? null : Orders(report);
            while (true)
            {
                string p, q;
                lock (random)
                {
                    p = (15800 + 2 * random.Next(0, 600)).ToString();
                    q = random.Next(2, 10).ToString();
                }
                bool shown = grid != null && RobotUi.Run(delegate
                {
                    for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++)
                        if (Convert.ToString(grid[r, "ordprice"]).Trim() == p && Convert.ToString(grid[r, "Oordqty"]).Trim() == q)
                            return true;
                    return false;
                });
                if (!shown) { price = p; qty = q; return; }
            }
        }

        // The running program, logged in with the account number, under which the order messages and
        // the report window find their login (ClientLoginList[actno]).
        private static Robot.RobotForm Session()
        {
            return RobotSession.Main;
        }

        internal static Form ReportWindow()
        {
            Robot.RobotForm robot = Session();
            Form open = RobotUi.Run(() => robot.OwnedForms.FirstOrDefault(f => f.Visible && f.Name == "ReportForm"));
            return open ?? RobotWindowsTests.Open("即時回報", "Jalnotec.Order.ReportGrid");
        }

        private static C1.Win.C1FlexGrid.C1FlexGrid Orders(Form report)
        {
            Control grid = RobotUi.Run(() => report.Controls.Find("c1FlexGrid1", true).Single());
            return (C1.Win.C1FlexGrid.C1FlexGrid)grid;
        }

        // The row of the report window's order grid whose columns hold the given values.
        internal static int Row(Form report, params string[] columnValue)
        {
            C1.Win.C1FlexGrid.C1FlexGrid grid = Orders(report);
            return RobotUi.Until(delegate
            {
                for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++)
                {
                    bool all = true;
                    for (int i = 0; i < columnValue.Length; i += 2)
                        all &= Convert.ToString(grid[r, columnValue[i]]).Trim() == columnValue[i + 1];
                    if (all) return (int?)r;
                }
                return null;
            }).Value;
        }

        internal static string Cell(Form report, int row, string column)
        {
            C1.Win.C1FlexGrid.C1FlexGrid grid = Orders(report);
            return RobotUi.Run(() => Convert.ToString(grid[row, column]).Trim());
        }

        // Types a Taiwan future into the box's futures tab (the boxes load their product lists for
        // other companies only, so the name and month are typed into the combos) and presses Enter
        // in the price box with "Enter鍵送單" set, as a buy; confirm sets "確認視窗".
        private static void TypeOrder(Form window, string typeName, string price, string qty, bool confirm)
        {
            RobotUi.Run(delegate
            {
                RobotUi.Find<ComboBox>(window, "comboBoxTaiwanFutureName").Text = "FITX";
                RobotUi.Find<ComboBox>(window, "comboBoxTaiwanFutureMonth").Text = "202701";
                RobotUi.Find<TextBox>(window, "textBoxTaiwanFutureQuantity").Text = qty;
                TextBox priceBox = RobotUi.Find<TextBox>(window, "textBoxTaiwanFuturePrice");
                priceBox.Text = price;
                RobotUi.Find<RadioButton>(window, "radioButtonBuy").Checked = true;
                RobotUi.Find<CheckBox>(window, "FCHK").Checked = confirm;
                RobotUi.Find<CheckBox>(window, "FCHK_Enter").Checked = true;
                Control box = priceBox;
                while (box.GetType().FullName != typeName) box = box.Parent;
                RobotUi.Call(box, "textBoxTaiwanFuturePrice_KeyPress", priceBox, new KeyPressEventArgs('\r'));
            });
        }

        // 下單匣 and 小型下單匣 (簡易下單匣 has no Taiwan futures tab, and its world futures send only
        // for another company): the order typed in, the confirmation (MsgForm) answered 確定 on the
        // box's sending thread, the order back as a row of the report window.
        [Theory]
        [InlineData("下單匣", "Jalnotec.Order.UCMandateRensaren")]
        [InlineData("小型下單匣", "Jalnotec.Order.UCMandateRensaren_Small")]
        public void OrderTypedIntoABoxComesBackInTheReportWindow(string menu, string typeName)
        {
            Form report = ReportWindow();
            Form window = RobotWindowsTests.Open(menu, typeName);
            try
            {
                string price, qty;
                Unique(report, out price, out qty);
                TypeOrder(window, typeName, price, qty, true);
                Form confirm = RobotUi.OpenForm(f => f is Jalnotec.Order.MsgForm);
                string question = RobotUi.Run(() => RobotUi.Find<Label>(confirm, "labelMsg").Text);
                Assert.Contains("202701  " + qty + " 口", question);
                Assert.Contains("委託價:" + price, question);
                confirm.BeginInvoke(new Action(() => RobotUi.Find<Button>(confirm, "buttonOK").PerformClick()));

                int row = Row(report, "ordprice", price, "Oordqty", qty);
                Assert.Equal("委託成功", Cell(report, row, "status"));
                Assert.Equal("FITX", Cell(report, row, "symbol"));
                Assert.Equal("改", Cell(report, row, "upd"));
            }
            finally
            {
                RobotUi.Run(() => { window.Close(); report.Close(); });
            }
        }

        // The 改 cell of an open order's row: the change dialog (DelChgMsgForm) answered with a new
        // price goes out as a modify order of the same order number; the row shows the new price.
        [Fact]
        public void ChangeDialogsNewPriceIsSentAsAModifyOrder()
        {
            Form report = ReportWindow();
            Form window = RobotWindowsTests.Open("下單匣", "Jalnotec.Order.UCMandateRensaren");
            try
            {
                string price, qty;
                Unique(report, out price, out qty);
                TypeOrder(window, "Jalnotec.Order.UCMandateRensaren", price, qty, false);
                int row = Row(report, "ordprice", price, "Oordqty", qty);
                string ordno = Cell(report, row, "ordno");
                string newPrice = (int.Parse(price) - 20).ToString();

                C1.Win.C1FlexGrid.C1FlexGrid grid = Orders(report);
                Control reportGrid = grid;
                while (!(reportGrid is Jalnotec.Order.ReportGrid)) reportGrid = RobotUi.Run(() => reportGrid.Parent);
                // the dialog is modal on the windows' thread: the click is left running
                RobotUi.Post(delegate
                {
                    grid.Select(row, 1);
                    RobotUi.Call(reportGrid, "c1FlexGrid1_MouseDown", grid, new MouseEventArgs(MouseButtons.Left, 1, 30, grid.Rows.DefaultSize + 5, 0));
                });
                Form dialog = RobotUi.OpenForm(f => f is Jalnotec.Order.DelChgMsgForm);
                RobotUi.Run(delegate
                {
                    Assert.Equal(qty, RobotUi.Find<Label>(dialog, "lab_Qty").Text);
                    RobotUi.Find<RadioButton>(dialog, "radioButton2").Checked = true;
                    RobotUi.Find<TextBox>(dialog, "textBox_newPrice").Text = newPrice;
                    RobotUi.Find<Button>(dialog, "btn_Send").PerformClick();
                });

                row = Row(report, "ordno", ordno, "ordprice", newPrice);
                Assert.Equal(qty, Cell(report, row, "ordqty"));
            }
            finally
            {
                RobotUi.Run(() => { window.Close(); report.Close(); });
            }
        }

        // 全刪, of the report window (ReportGrid's CancelAll_2) or of an order box (its CancelAll, the
        // price box's D key), twice, on orders typed into 下單匣: the open order shows 取消成功 each
        // time, and the order typed after them still reaches the order server (Mono keeps a
        // connection whose answer is read to its end but not closed, and gives a server two).
        [Theory]
        [InlineData("即時回報", null)]
        [InlineData("下單匣", "Jalnotec.Order.UCMandateRensaren")]
        [InlineData("小型下單匣", "Jalnotec.Order.UCMandateRensaren_Small")]
        [InlineData("簡易下單匣", "Jalnotec.Order.SimpleOrder")]
        public void CancelAllCancelsAndTheNextOrderStillGoesOut(string menu, string typeName)
        {
            const string orderBox = "Jalnotec.Order.UCMandateRensaren";
            Form report = ReportWindow();
            Form window = RobotWindowsTests.Open("下單匣", orderBox);
            Form other = typeName == null || typeName == orderBox ? window : RobotWindowsTests.Open(menu, typeName);
            try
            {
                Func<Control, Control> find = null;
                find = c => c.GetType().FullName == typeName ? c : c.Controls.Cast<Control>().Select(find).FirstOrDefault(x => x != null);
                Control box = typeName == null ? null : RobotUi.Run(() => find(other));
                // 刪單確認 off (through its change handler, which the boxes' 全刪 read too)
                RobotUi.Run(delegate
                {
                    RobotUi.Find<CheckBox>(report, "DelCHK").Checked = true;
                    RobotUi.Find<CheckBox>(report, "DelCHK").Checked = false;
                });
                string price, qty;
                for (int i = 0; i < 2; i++)
                {
                    Unique(report, out price, out qty);
                    TypeOrder(window, orderBox, price, qty, false);
                    string ordno = Cell(report, Row(report, "ordprice", price, "Oordqty", qty, "status", "委託成功"), "ordno");
                    if (box != null)
                        RobotUi.Run(() => RobotUi.Call(box, "CancelAll", "0"));
                    else
                        RobotUi.Run(() => RobotUi.Find<Button>(report, "button3").PerformClick());
                    Row(report, "ordno", ordno, "status", "取消成功");
                }
                Unique(report, out price, out qty);
                TypeOrder(window, orderBox, price, qty, false);
                Row(report, "ordprice", price, "Oordqty", qty, "status", "委託成功");
            }
            finally
            {
                RobotUi.Run(() => { if (other != window) other.Close(); window.Close(); report.Close(); });
            }
        }

        // 下單匣's 未平倉, 彙倉 and 保證金 tabs (國內, as the box opens): the account's open lots (the
        // stand-in's lot A0120 of an earlier day: 3 FIMTX sold), its positions by commodity and its
        // margin come from the order server's pages.
        [Fact]
        public void PositionTabsShowTheAccountsLotsPositionsAndMargin()
        {
            Form window = RobotWindowsTests.Open("下單匣", "Jalnotec.Order.UCMandateRensaren");
            try
            {
                TabControl tabs = RobotUi.Run(() => RobotUi.Find<TabControl>(window, "tabOrder"));
                Func<string, string, int, string, bool> lists = (tab, gridName, column, value) =>
                {
                    RobotUi.Run(() => tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == tab));
                    SourceGrid2.Grid grid = RobotUi.Run(() => RobotUi.Find<SourceGrid2.Grid>(window, gridName));
                    return RobotUi.Until(delegate
                    {
                        for (int r = 1; r < grid.Rows.Count; r++)
                            if (Convert.ToString(grid[r, column].Value) == value && Convert.ToString(grid[r, 3].Value) == "S"
                                && Convert.ToString(grid[r, 4].Value) == "3" && Convert.ToString(grid[r, 5].Value) == "FIMTX")
                                return true;
                        return false;
                    });
                };
                Assert.True(lists("未平倉", "grid1", 1, "A0120"));
                Assert.True(lists("彙倉", "grid2", 9, "17520"));
                RobotUi.Run(() => tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "保證金"));
                Assert.NotEqual("0.00", RobotUi.Until(delegate
                {
                    string equity = RobotUi.Find<Label>(window, "label50").Text;
                    return equity == "0.00" ? null : equity;
                }));
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }

        // 追價 of the report window (fsButton4, 刪單確認 off) on an open order typed into 下單匣: the
        // order is cancelled and sent again, same side and quantity, at the price typed beside the
        // button.
        [Fact]
        public void ChaseCancelsTheOrderAndSendsItAgainAtTheTypedPrice()
        {
            Form report = ReportWindow();
            Form window = RobotWindowsTests.Open("下單匣", "Jalnotec.Order.UCMandateRensaren");
            try
            {
                string price, qty, newPrice, unused;
                Unique(report, out price, out qty);
                do Unique(report, out newPrice, out unused); while (newPrice == price);
                TypeOrder(window, "Jalnotec.Order.UCMandateRensaren", price, qty, false);
                string ordno = Cell(report, Row(report, "ordprice", price, "Oordqty", qty, "status", "委託成功"), "ordno");
                RobotUi.Run(delegate
                {
                    RobotUi.Find<CheckBox>(report, "DelCHK").Checked = true;
                    RobotUi.Find<CheckBox>(report, "DelCHK").Checked = false;
                    RobotUi.Find<TextBox>(report, "textBox1").Text = newPrice;
                    RobotUi.Find<Button>(report, "fsButton4").PerformClick();
                });

                Row(report, "ordno", ordno, "status", "取消成功");
                int row = Row(report, "ordprice", newPrice, "Oordqty", qty, "status", "委託成功");
                Assert.NotEqual(ordno, Cell(report, row, "ordno"));
                Assert.Equal("B", Cell(report, row, "ps"));
            }
            finally
            {
                RobotUi.Run(() => { window.Close(); report.Close(); });
            }
        }

        // The report window's 顯示刪單 and 顯示成交 boxes (checkBox1, checkBox3; ShowFunction): they start
        // ticked as the flags they set; taking one off takes the cancelled orders, or the filled ones,
        // off the list.
        [Fact]
        public void ShowBoxesTakeCancelledAndFilledOrdersOffTheList()
        {
            Form report = ReportWindow();
            Form window = RobotWindowsTests.Open("下單匣", "Jalnotec.Order.UCMandateRensaren");
            CheckBox cancelled = RobotUi.Run(() => RobotUi.Find<CheckBox>(report, "checkBox1"));
            CheckBox filled = RobotUi.Run(() => RobotUi.Find<CheckBox>(report, "checkBox3"));
            try
            {
                Assert.True(RobotUi.Run(() => cancelled.Checked && filled.Checked));
                string price, qty, fillPrice;
                Unique(report, out price, out qty);
                lock (random) fillPrice = (18500 + 2 * random.Next(0, 200)).ToString();
                TypeOrder(window, "Jalnotec.Order.UCMandateRensaren", price, qty, false);
                string open = Cell(report, Row(report, "ordprice", price, "Oordqty", qty, "status", "委託成功"), "ordno");
                RobotUi.Run(delegate
                {
                    RobotUi.Find<CheckBox>(report, "DelCHK").Checked = true;
                    RobotUi.Find<CheckBox>(report, "DelCHK").Checked = false;
                    RobotUi.Find<Button>(report, "button3").PerformClick();
                });
                Row(report, "ordno", open, "status", "取消成功");
                TypeOrder(window, "Jalnotec.Order.UCMandateRensaren", fillPrice, qty, false);
                string done = Cell(report, Row(report, "ordprice", fillPrice, "Oordqty", qty, "status", "完全成交"), "ordno");

                C1.Win.C1FlexGrid.C1FlexGrid grid = Orders(report);
                Func<string, bool> listed = ordno => RobotUi.Run(delegate
                {
                    for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++)
                        if (Convert.ToString(grid[r, "ordno"]).Trim() == ordno) return true;
                    return false;
                });
                RobotUi.Run(() => cancelled.Checked = false);
                Assert.False(listed(open));
                Assert.True(listed(done));
                RobotUi.Run(() => { cancelled.Checked = true; filled.Checked = false; });
                Assert.False(listed(done));
            }
            finally
            {
                RobotUi.Run(() => { cancelled.Checked = true; filled.Checked = true; window.Close(); report.Close(); });
            }
        }

        // Types a Taiwan future buy into the order box's futures tab and presses 加入; gives the 多筆下單匣
        // window once its grid lists the order.
        internal static Form Queue(Form window, string price, string qty)
        {
            Robot.RobotForm robot = Session();
            RobotUi.Run(delegate
            {
                RobotUi.Find<ComboBox>(window, "comboBoxTaiwanFutureName").Text = "FITX";
                RobotUi.Find<ComboBox>(window, "comboBoxTaiwanFutureMonth").Text = "202701";
                RobotUi.Find<TextBox>(window, "textBoxTaiwanFutureQuantity").Text = qty;
                RobotUi.Find<TextBox>(window, "textBoxTaiwanFuturePrice").Text = price;
                RobotUi.Find<Button>(window, "fsButton5").PerformClick();
            });
            Form multi = RobotUi.Until(() => robot.OwnedForms.FirstOrDefault(f => f.Visible && RobotWindowsTests.Hosts(f, "Jalnotec.Order.MutiOrderGrid")));
            SourceGrid2.Grid grid = (SourceGrid2.Grid)RobotUi.Run(() => multi.Controls.Find("grid1", true).Single());
            RobotUi.Until(delegate
            {
                for (int r = 2; r < grid.Rows.Count; r++)
                    if (Convert.ToString(grid[r, 4].Value) == "FITX" && Convert.ToString(grid[r, 5].Value) == "202701"
                        && Convert.ToString(grid[r, 6].Value) == qty && Convert.ToString(grid[r, 7].Value) == price)
                        return true;
                return false;
            });
            return multi;
        }

        // 加入 on the order box's futures tab: the typed order is queued and RobotForm opens the
        // 多筆下單匣 window (UCMandate_MutiOrderSend) listing it. (Sending the queue goes out for this
        // company only through the OMS channel: RobotMultiOrderTests.)
        [Fact]
        public void AddedOrderIsQueuedInTheMultiOrderWindow()
        {
            Form window = RobotWindowsTests.Open("下單匣", "Jalnotec.Order.UCMandateRensaren");
            try
            {
                string price, qty;
                Unique(null, out price, out qty);
                Form multi = Queue(window, price, qty);
                RobotUi.Run(() => multi.Close());
            }
            finally
            {
                RobotUi.Run(() => window.Close());
            }
        }

        // A reply of the report link with a failure code (9922, 委託數量錯誤) as RobotForm hands it
        // to MsgProcess (SendReportMessage): the row's status carries the ErrCode text for the code.
        [Fact]
        public void ReplyCodeIsShownAsItsErrorText()
        {
            Form report = ReportWindow();
            Robot.RobotForm robot = Session();
            string ordno;
            lock (random) ordno = "E" + random.Next(1000, 9999);
            byte[] r = Encoding.ASCII.GetBytes(new string(' ', 214));
            r[0] = MsgReport.trustID;
            Action<int, string> put = (at, s) => Encoding.ASCII.GetBytes(s, 0, s.Length, r, at);
            string now = DateTime.Now.ToString("yyyyMMdd HH:mm:ss").Substring(0, 16);
            put(1, now);
            put(17, ordno);
            put(25, "150");
            put(31, "16000");
            put(43, "9922");
            put(47, "LMT");
            put(51, "B");
            put(52, "TIM");
            put(55, "FITX");
            put(62, "202701");
            put(80, "N");
            put(93, RobotSession.Login.Actno);
            put(103, "N");
            put(104, now);
            put(121, "N");
            MsgReport msg = new MsgReport();
            msg.DecodeMessages(r);
            RobotUi.Run(() => RobotUi.Call(robot, "SendReportMessage", msg));

            try
            {
                int row = Row(report, "ordno", ordno);
                Assert.Equal("委託失敗 委託數量錯誤", Cell(report, row, "status"));
            }
            finally
            {
                RobotUi.Run(() => report.Close());
            }
        }
    }
}
