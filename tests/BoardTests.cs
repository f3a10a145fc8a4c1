using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Jalnotec.Stocks;
using Jalnotec.UI;
using Xunit;
using System.Linq;

namespace Tests
{
    // 025 quote board and the 024 alarm rule, as RobotForm feeds them from InformationTableClient
    // (RobotForm.FlashOrder.cs: the board row, then qb.RelationAlarm(oldqb) into the alarm queue).
    [Collection("Session")]
    public class BoardTests
    {
        static BoardTests()
        {
            System.IO.Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        private static QuotationBoard Fitx(float fill)
        {
            QuotationBoard qb = new QuotationBoard();
            qb.AddFutureKey("TIM", "FITX", "N", "2027", "01", "0");
            qb.Name = "臺股期貨";
            qb.ReferPrice = 17500; qb.LimitHighPrice = 19250; qb.LimitLowPrice = 15750;
            qb.FillPrice = fill;
            qb.UnitQuantity = "3";
            return qb;
        }

        private static string Cell(QuotationBoardControl qbc, string column, int row)
        {
            FieldInfo f = typeof(QuotationBoardControl).GetField(column, BindingFlags.Instance | BindingFlags.NonPublic);
            return ((Label[])f.GetValue(qbc))[row].Text;
        }

        [Fact]
        public void BoardRowShowsTheQuoteOfItsCommodityOnly()
        {
            // the board is opened after login and after the start has read Data\Market.xml (RobotForm.InitAndLogout.cs)
            Jalnotec.Client.ClientLogin login = new Jalnotec.Client.ClientLogin(Broker.LoginServerURI, "demo", "demo1234", "F021000");
            Assert.True(login.Login());
            Jalnotec.Client.ClientLogin.CurrentClientLogin = login;
            FutureMarkets.ReadXml("Data\\Market.xml");
            // and after the start has made the watch lists the board reads
            Assert.NotNull(RobotSession.Main);
            string[] shown = OnBoard(delegate (QuotationBoardControl qbc)
            {
                Assert.True(qbc.LoadCompleted);
                qbc.AddNewTaiwanFuture(Fitx(0));
                qbc.SetQuotationBoardByTaiwanFutureData(Fitx(17520));
                string first = Cell(qbc, "labFillPrice", 1);

                QuotationBoard other = Fitx(17999);
                other.AddFutureKey("TIM", "FITX", "N", "2027", "02", "0");
                qbc.SetQuotationBoardByTaiwanFutureData(other);
                return new[] { first, Cell(qbc, "labFillPrice", 1) };
            });
            Assert.Equal(new[] { "17520", "17520" }, shown);
        }

        // a board (QuotationBoardList) shown in a window of its own, used on the UI thread
        private static T OnBoard<T>(Func<QuotationBoardControl, T> use)
        {
            return RobotUi.Run(delegate
            {
                QuotationBoardList list = new QuotationBoardList();
                using (Form window = new Form())
                {
                    window.Size = new System.Drawing.Size(800, 400);
                    list.Dock = DockStyle.Fill;
                    window.Controls.Add(list);
                    window.Show();
                    return use(list.qbc);
                }
            });
        }

        // The board's column drag (QuotationBoardControl.ColumnDrag.cs): a header dragged onto its left
        // neighbour, back over itself and onto that neighbour again, then let go, moves before it.
        [Fact]
        public void ColumnDraggedOntoItsNeighbourAgainMovesBeforeIt()
        {
            Assert.NotNull(RobotSession.Main);
            int[] lefts = OnBoard(delegate (QuotationBoardControl qbc)
            {
                Label head = ((Label[])RobotUi.Field(qbc, "labFillPrice"))[0];
                Control neighbour = qbc.Controls.OfType<Panel>().Single(p => p.Right == head.Parent.Left);
                int half = head.Parent.Width / 2;
                RobotUi.Call(qbc, "Title_MouseDown", head, new MouseEventArgs(MouseButtons.Left, 1, 10, 5, 0));
                foreach (int x in new[] { 10 - half, 8, 10 - half })
                    RobotUi.Call(qbc, "Title_MouseMove", head, new MouseEventArgs(MouseButtons.Left, 0, x, 5, 0));
                RobotUi.Call(qbc, "Title_MouseUp", head, new MouseEventArgs(MouseButtons.Left, 1, 10 - half, 5, 0));
                return new[] { head.Parent.Left, neighbour.Left };
            });
            Assert.True(lefts[0] < lefts[1], "the dragged column stayed at " + lefts[0] + ", its neighbour at " + lefts[1]);
        }

        [Fact]
        public void AlarmRuleFiresOnTheSideThePriceCrossed()
        {
            QuotationBoard rule = Fitx(0);
            rule.OverPriceEnable = true; rule.OverPrice = 17600;
            rule.UnderPriceEnable = true; rule.UnderPrice = 17400;
            rule.BigAmountEnable = true; rule.BigAmount = 50;

            Assert.Empty(Fitx(17500).RelationAlarm(rule));
            Assert.Empty(Fitx(0).RelationAlarm(rule));

            ArrayList over = Fitx(17600).RelationAlarm(rule);
            Assert.Single(over);
            Assert.Equal((int)AlarmMessage.States.OverPrice, ((AlarmMessage)over[0]).State);

            QuotationBoard big = Fitx(17300);
            big.UnitQuantity = "80";
            ArrayList two = big.RelationAlarm(rule);
            Assert.Equal(2, two.Count);
            Assert.Equal((int)AlarmMessage.States.UnderPrice, ((AlarmMessage)two[0]).State);
            Assert.Equal((int)AlarmMessage.States.BigAmount, ((AlarmMessage)two[1]).State);
        }

        // The quote board's right-click menu on a row (行情表 as RobotForm opens it): 警示設定 opens the
        // alarm dialog on the commodity of the row the user right-clicked.
        // 行情表 on 自選1: the labels of its rows' names
        private static Label[] FirstListNames(Form quotes, out QuotationBoardList list)
        {
            QuotationBoardList board = RobotUi.Run(() => RobotUi.Descendant<QuotationBoardList>(quotes));
            RobotUi.Until(() => board.qbc.LoadCompleted);
            RobotUi.Run(() => board.cbQuotationChoose.SelectedIndex = 1);
            list = board;
            return RobotUi.Run(() => (Label[])RobotUi.Field(board.qbc, "labName"));
        }

        // the right button goes down on a row's name, then the menu's 警示設定 is chosen: the
        // commodity its dialog opens on (cancelled again)
        private static QuotationBoard AlarmSetupOf(QuotationBoardList list, Label name)
        {
            RobotUi.Run(() => RobotUi.Call(list.qbc, "QuotationBoardControl_MouseDown", name, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)));
            MenuItem item = RobotUi.Run(() => list.qbc.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == "警示設定"));
            RobotUi.Post(() => item.PerformClick());
            Form dialog = RobotUi.OpenForm(f => f.Controls.OfType<SetupAlarmControl>().Any());
            return RobotUi.Run(delegate
            {
                QuotationBoard qb = dialog.Controls.OfType<SetupAlarmControl>().Single().QuotationData;
                dialog.Controls.OfType<Button>().First(b => b.Text == "取消").PerformClick();
                return qb;
            });
        }

        // 警示設定 sets up the right-clicked row
        [Fact]
        public void AlarmSetupOpensOnTheRightClickedRow()
        {
            Form quotes = RobotWindowsTests.Open("行情表", "Jalnotec.UI.QuotationBoardList");
            try
            {
                QuotationBoardList list;
                Label[] names = FirstListNames(quotes, out list);
                QuotationBoard row = RobotUi.Until(() => names[2].Text == "" ? null : ((LabelColorQuotation)names[2].Tag).qb);
                QuotationBoard shown = AlarmSetupOf(list, names[2]);
                Assert.NotNull(shown);
                Assert.True(shown.CompareFutureKey(row.fKey), shown.Name + " " + shown.fKey.GetID() + " is not the clicked " + row.fKey.GetID());
            }
            finally
            {
                RobotUi.Run(() => quotes.Close());
            }
        }

        // A row that a shorter watch list left empty holds no commodity: its 警示設定 opens on none
        // (not on the commodity the row showed before).
        [Fact]
        public void RowEmptiedBySwitchingListsOffersNoCommodity()
        {
            System.Data.DataSet lists = (System.Data.DataSet)RobotUi.Field(RobotSession.Main, "dsUserChooseGood");
            int shorter = RobotUi.Run(() => Enumerable.Range(1, 9).First(t => lists.Tables[t].Rows.Count < 2));
            Form quotes = RobotWindowsTests.Open("行情表", "Jalnotec.UI.QuotationBoardList");
            try
            {
                QuotationBoardList list;
                Label[] names = FirstListNames(quotes, out list);
                RobotUi.Until(() => names[2].Text != "");
                RobotUi.Run(() => list.cbQuotationChoose.SelectedIndex = shorter + 1);
                RobotUi.Until(() => names[2].Text == "");
                QuotationBoard shown = AlarmSetupOf(list, names[2]);
                Assert.True(shown == null, "the empty row set up " + (shown == null ? "" : shown.Name));
            }
            finally
            {
                RobotUi.Run(() => quotes.Close());
            }
        }
    }
}
