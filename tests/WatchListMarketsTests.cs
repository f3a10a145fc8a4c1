using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalnotec.UI;
using Robot;
using Xunit;

namespace Tests
{
    // 自選商品設定 (SetupOptionalForm as RobotForm's menu opens it): its world markets (CME, CBOT,
    // SGX, which it selects by the quote exchange codes 10, 13, 16s) list the stand-in's world
    // contracts, 上市分類 its industry groups' stocks, and a world future, a world option and a stock
    // picked there into a watch list are saved to UserChooseList.xml on 確定.
    [Collection("Session")]
    public class WatchListMarketsTests
    {
        [Fact]
        public void WorldContractsAndAStockPickedByMarketAreSaved()
        {
            RobotForm robot = RobotSession.Main;
            string lists = File.ReadAllText("UserChooseList.xml");
            Form[] before = RobotUi.Run(() => robot.OwnedForms);
            try
            {
                MenuItem item = RobotWindowsTests.Menu("自選商品設定");
                RobotUi.Run(() => item.PerformClick());
                Form form = RobotUi.Until(() => robot.OwnedForms.Except(before).FirstOrDefault(f => f is SetupOptionalForm && f.Visible));
                DataTable temp = (DataTable)RobotUi.Field(form, "dtTempChoose");
                int list = RobotUi.Run(delegate
                {
                    // the last list: the start fills 自選1 with every future, and a pick already in
                    // the list only gets the "此商品已經選取了" box
                    TabControl tabs = RobotUi.Find<TabControl>(form, "tabChoose");
                    tabs.SelectedIndex = tabs.TabCount - 1;
                    ComboBox market = RobotUi.Find<ComboBox>(form, "comboBoxSortMarket");
                    ListBox code = RobotUi.Find<ListBox>(form, "listBoxCode");
                    foreach (string[] pick in new[] { new[] { "CME  芝加哥商業交易所", "10", "ES" }, new[] { "CBOT 芝加哥期貨交易所", "13", "OZC" }, new[] { "SGX  新加坡交易所", "16s", "TWN" } })
                    {
                        market.SelectedIndex = market.FindStringExact(pick[0]);
                        DataRow row = temp.Rows.Cast<DataRow>().FirstOrDefault(r => r[1].ToString() == pick[1] && r[2].ToString() == pick[2]);
                        Assert.True(row != null, pick[0] + " lists no " + pick[2]);
                        code.ClearSelected();
                        code.SelectedIndex = temp.Rows.IndexOf(row);
                        RobotUi.Find<Button>(form, "btnAdd").PerformClick();
                    }
                    // 上市分類 lists the stock list's industry groups, and a group its stocks
                    market.SelectedIndex = market.FindStringExact("上市分類");
                    ListBox group = RobotUi.Find<ListBox>(form, "listBoxGroup");
                    group.SelectedIndex = group.FindStringExact("半導體業");
                    Assert.Equal(new[] { "2330台積電" }, code.Items.Cast<object>().Select(o => code.GetItemText(o)).ToArray());
                    code.SelectedIndex = 0;
                    RobotUi.Find<Button>(form, "btnAdd").PerformClick();
                    return tabs.SelectedIndex;
                });
                RobotUi.Run(() => RobotUi.Find<Button>(form, "btnOK").PerformClick());
                DataSet saved = new DataSet();
                saved.ReadXml("UserChooseList.xml", XmlReadMode.ReadSchema);
                string[] keys = saved.Tables[list].Rows.Cast<DataRow>().Select(r => r["ExchangeID"] + "," + r["CommodityID"] + "," + r["Options"]).ToArray();
                Assert.Contains("10,ES,N", keys);
                Assert.Contains("13,OZC,C", keys);
                Assert.Contains("16s,TWN,N", keys);
                DataRow stock = saved.Tables[list].Rows.Cast<DataRow>().Single(r => r["StockCode"].ToString() == "2330");
                Assert.Equal(DBNull.Value, stock["ExchangeID"]);
            }
            finally
            {
                File.WriteAllText("UserChooseList.xml", lists);
                RobotUi.Run(() => RobotUi.Call(robot, "ReloadUserChooseList"));
            }
        }

        // 自選商品設定's 搜尋 (btnSearch → SearchTrades): a stock code lists the stock; the futures
        // lists are searched by their names too (eng_FutureName, FutureFullName), matching none.
        [Fact]
        public void StockCodeSearchedInTheWatchListDialogIsListed()
        {
            RobotForm robot = RobotSession.Main;
            Form[] before = RobotUi.Run(() => robot.OwnedForms);
            MenuItem item = RobotWindowsTests.Menu("自選商品設定");
            RobotUi.Run(() => item.PerformClick());
            Form form = RobotUi.Until(() => robot.OwnedForms.Except(before).FirstOrDefault(f => f is SetupOptionalForm && f.Visible));
            try
            {
                string[] found = RobotUi.Run(delegate
                {
                    RobotUi.Find<TextBox>(form, "txtSearch").Text = "2330";
                    RobotUi.Find<Button>(form, "btnSearch").PerformClick();
                    ListBox code = RobotUi.Find<ListBox>(form, "listBoxCode");
                    return code.Items.Cast<object>().Select(o => code.GetItemText(o)).ToArray();
                });
                Assert.Equal(new[] { "2330台積電" }, found);
            }
            finally
            {
                RobotUi.Run(() => form.Close());
            }
        }

        // 行情表's market picker (QuotationBoardList.cbQBCMarket → RobotForm.ChangeMarketList) fills
        // the board with the contracts of a world exchange.
        [Fact]
        public void BoardMarketPickerShowsAWorldExchangesContracts()
        {
            Form board = RobotWindowsTests.Open("行情表", "Jalnotec.UI.QuotationBoardList");
            try
            {
                string[] shown = RobotUi.Run(delegate
                {
                    ComboBox market = RobotUi.Find<ComboBox>(board, "cbQBCMarket");
                    market.SelectedIndex = market.FindStringExact("CME  芝加哥商業交易所");
                    Label[] names = (Label[])RobotUi.Field(RobotUi.Descendant<QuotationBoardControl>(board), "labName");
                    return names.Select(l => l.Tag as LabelColorQuotation).Where(t => t != null && t.qb != null)
                        .Select(t => t.qb.fKey.StringExchangeID.Trim() + "," + t.qb.fKey.StringCommodityID.Trim()).ToArray();
                });
                Assert.Contains("10,ES", shown);
                Assert.Contains("10,NQ", shown);
            }
            finally
            {
                RobotUi.Run(() => board.Close());
            }
        }
    }
}
