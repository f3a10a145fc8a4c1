using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Jalnotec.Stocks;
using Jalnotec.UI;
using Xunit;

namespace Tests
{
    // 025 quote board and the 024 alarm rule, as RobotForm feeds them from InformationTableClient
    // (RobotForm.2.2.cs: the board row, then qb.RelationAlarm(oldqb) into the alarm queue).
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
            // the board is opened after login and after the start has read Data\Market.xml (RobotForm.2.cs)
            Jalnotec.Client.ClientLogin login = new Jalnotec.Client.ClientLogin(Broker.LoginServerURI, "demo", "demo1234", "F021000");
            Assert.True(login.Login());
            Jalnotec.Client.ClientLogin.CurrentClientLogin = login;
            FutureMarkets.ReadXml("Data\\Market.xml");
            // and after the start has made the watch lists the board reads
            Assert.NotNull(RobotSession.Main);
            string[] shown = RobotUi.Run(delegate
            {
                QuotationBoardList list = new QuotationBoardList();
                using (Form window = new Form())
                {
                    window.Size = new System.Drawing.Size(800, 400);
                    list.Dock = DockStyle.Fill;
                    window.Controls.Add(list);
                    window.Show();
                    QuotationBoardControl qbc = list.qbc;
                    Assert.True(qbc.LoadCompleted);
                    qbc.AddNewTaiwanFuture(Fitx(0));
                    qbc.SetQuotationBoardByTaiwanFutureData(Fitx(17520));
                    string first = Cell(qbc, "labFillPrice", 1);

                    QuotationBoard other = Fitx(17999);
                    other.AddFutureKey("TIM", "FITX", "N", "2027", "02", "0");
                    qbc.SetQuotationBoardByTaiwanFutureData(other);
                    return new[] { first, Cell(qbc, "labFillPrice", 1) };
                }
            });
            Assert.Equal(new[] { "17520", "17520" }, shown);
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
    }
}
