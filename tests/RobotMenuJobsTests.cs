using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using Jalnotec.Client;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Robot;
using Xunit;

namespace Tests
{
    // The remaining menu jobs of RobotForm, each through its handler or the dialog as
    // RobotForm opens it, in the session logged in as trader, against the broker stand-in.
    [Collection("Session")]
    public class RobotMenuJobsTests
    {
        private static Form OpenOwned(RobotForm robot, string menu, Func<Form, bool> match)
        {
            Form[] before = RobotUi.Run(() => robot.OwnedForms);
            MenuItem item = RobotWindowsTests.Menu(menu);
            RobotUi.Run(() => item.PerformClick());
            return RobotUi.Until(() => robot.OwnedForms.Except(before).FirstOrDefault(f => f.Visible && match(f)));
        }

        // 警示設定 → Data\AlarmRules.xml and the watch list's AlarmRules table; on closing the
        // window RobotForm reloads the list, and the next quote of the index over the rule's
        // price raises the alarm into the alarm table (ProcessAlarm on the alarm timer).
        [Fact]
        public void AlarmRuleSetInTheDialogIsRaisedByTheNextQuote()
        {
            RobotForm robot = RobotSession.Main;
            string rules = File.Exists(@"Data/AlarmRules.xml") ? File.ReadAllText(@"Data/AlarmRules.xml") : null;
            string lists = File.ReadAllText("UserChooseList.xml");
            DataTable alarms = (DataTable)RobotUi.Field(robot, "dtAlarms");
            try
            {
                MenuItem item = RobotWindowsTests.Menu("警示設定");
                RobotUi.Run(() => item.PerformClick());
                Form form = RobotUi.OpenForm(f => f is SetupAlarmCollectForm && f.Visible);
                RobotUi.KeepSettings();
                RobotUi.Run(delegate
                {
                    ComboBox market = RobotUi.Find<ComboBox>(form, "comboBoxSortMarket");
                    market.SelectedIndex = market.FindStringExact("加權指數");
                    RobotUi.Find<ListBox>(form, "listBoxCode").SelectedIndex = 0;
                    RobotUi.Find<ComboBox>(form, "comboBoxOP").SelectedItem = "成交價";
                    RobotUi.Find<ComboBox>(form, "comboBoxCondition1").SelectedItem = ">=";
                    RobotUi.Find<ComboBox>(form, "comboBoxCondition2").SelectedItem = "買進";
                    RobotUi.Find<NumericUpDown>(form, "numericUpDownNum").Value = 3;
                    RobotUi.Find<Button>(form, "buttonAddNewCondition").PerformClick();
                });
                RobotUi.Run(() => RobotUi.Find<Button>(form, "btnOK").PerformClick());

                DataRow raised = RobotUi.Until(() => alarms.Rows.Cast<DataRow>().FirstOrDefault(r => ((string)r["Message"]).EndsWith("大於設定價位 3")), 60000);
                Assert.Equal((int)AlarmMessage.States.OverPrice, Convert.ToInt32(raised["AlarmState"]));
                Assert.True(Convert.ToSingle(raised["FillPrice"]) > 3);
            }
            finally
            {
                RobotUi.KeepSettings();
                if (rules == null) File.Delete(@"Data/AlarmRules.xml"); else File.WriteAllText(@"Data/AlarmRules.xml", rules);
                File.WriteAllText("UserChooseList.xml", lists);
                RobotUi.Run(delegate { RobotUi.Call(robot, "ReloadUserChooseList"); alarms.Clear(); });
            }
        }

        // 檢視 → 粉彩橘 (mItemViewDisplayStylePink_Click → RenewColors): the open windows and the
        // main window's tool bar take the scheme's colours, and the scheme is kept for the next start.
        [Fact]
        public void DisplayStyleItemRecoloursTheOpenWindowsAndIsKept()
        {
            RobotForm robot = RobotSession.Main;
            string kept = AppSets.ColorFileName;
            Form board = RobotWindowsTests.Open("行情表", "Jalnotec.UI.QuotationBoardList");
            try
            {
                MenuItem item = RobotWindowsTests.Menu("粉彩橘");
                RobotUi.Run(() => item.PerformClick());

                Assert.Equal(@"Data\ColorsPink.xml", AppSets.ColorFileName);
                Color combo = ColorSchemeTests.FileColor(@"Data/ColorsPink.xml", "ControlTitleComboBoxBack");
                Assert.NotEqual(combo, ColorSchemeTests.FileColor(@"Data/Colors.xml", "ControlTitleComboBoxBack"));
                Assert.Equal(combo.ToArgb(), RobotUi.Run(() => RobotUi.Find<ComboBox>(board, "cbQBCMarket").BackColor.ToArgb()));
                Assert.Equal(ColorSchemeTests.FileColor(@"Data/ColorsPink.xml", "ToolBarBack").ToArgb(), RobotUi.Run(() => RobotUi.Find<Panel>(robot, "panelToolBar").BackColor.ToArgb()));
            }
            finally
            {
                RobotUi.Run(delegate { RobotUi.Call(robot, "RenewColors", kept); board.Close(); });
            }
        }

        // 選擇權策略分析 (mItemPloyEastWest_Click → OptionCorps over 001 SimplePloyAnalyze): once the
        // near-month TXO quotes are in, 買進買權 lists the calls at or over the money with cost =
        // premium × 50 and break-even = strike + premium.
        [Fact]
        public void StrategyAnalysisListsBuyCallsWithTheirCostAndBreakEven()
        {
            RobotForm robot = RobotSession.Main;
            Form corps = OpenOwned(robot, "選擇權策略分析", f => f is OptionCorps);
            try
            {
                DataGridView grid = RobotUi.Find<DataGridView>(corps, "dataGridViewPloy");
                DataTable ploy = RobotUi.Until(() => grid.DataSource is DataTable && ((DataTable)grid.DataSource).Rows.Count > 0 ? (DataTable)grid.DataSource : null, 60000);
                RobotUi.Run(delegate
                {
                    foreach (DataRow r in ploy.Rows)
                    {
                        QuotationBoard qb = (QuotationBoard)r["QuotationBoard"];
                        float premium = Convert.ToSingle(r["PreposePrice"]);
                        Assert.Equal((byte)'C', qb.fKey.bOption);
                        Assert.True(premium >= 1);
                        Assert.InRange(Convert.ToInt32(r["Cost"]), premium * 50 - 1, premium * 50 + 1);
                        Assert.InRange(Convert.ToInt32(r["Breakeven"]), qb.StrikePrice + premium - 1, qb.StrikePrice + premium);
                    }
                });
            }
            finally
            {
                RobotUi.Run(() => corps.Close());
            }
        }

        // 選擇權價差分析 (mItemOptionAnalyze_Click → OptionAnalyzeForm): with Delta chosen the upper
        // chart shows one call delta per strike, between 0 and 1 and falling as the strike rises, the
        // lower one a put delta per strike between -1 and 0.
        // (The window opens on the index options named 台指權 in TaiwanFutureList.xml.)
        [Fact]
        public void SpreadAnalysisChartsCallDeltasFallingWithTheStrike()
        {
            RobotForm robot = RobotSession.Main;
            Form analyze = OpenOwned(robot, "選擇權價差分析", f => f is OptionAnalyzeForm);
            // Delta chosen in a chart's measure box: the chart's values once all have the sign
            Func<string, string, string, Func<double, bool>, double[]> deltasOf = delegate(string box, string field, string reload, Func<double, bool> sign)
            {
                RobotUi.Run(delegate { RobotUi.Find<ComboBox>(analyze, box).SelectedIndex = 2; });
                object chart = RobotUi.Field(analyze, field);
                return RobotUi.Until(delegate
                {
                    RobotUi.Call(analyze, reload);
                    double[] y = (double[])chart.GetType().GetProperty("YValues").GetValue(chart, null);
                    return y.Length > 2 && y.All(sign) ? (double[])y.Clone() : null;
                }, 60000);
            };
            try
            {
                double[] deltas = deltasOf("comboBoxPoints", "bChart1", "ReLoadUpInfo", v => v > 0);
                Assert.All(deltas, d => Assert.InRange(d, 0.0, 1.0));
                for (int i = 1; i < deltas.Length; i++)
                    Assert.True(deltas[i] < deltas[i - 1], "delta " + i);
                // the lower chart, on the puts, with its spot from the near-month future as the upper one
                double[] putDeltas = deltasOf("comboBoxPoints2", "bChart2", "ReLoadInfo2", v => v < 0);
                Assert.All(putDeltas, d => Assert.InRange(d, -1.0, 0.0));
                for (int i = 1; i < putDeltas.Length; i++)
                    Assert.True(putDeltas[i] < putDeltas[i - 1], "put delta " + i);
            }
            finally
            {
                RobotUi.Run(() => analyze.Close());
            }
        }

        // 部位管理 (mItemManagePosition_Click → ManagePositionForm): a position kept in
        // Data\Position.xml is valued at the live quote: value = price × lots × 50 (a bought option's
        // premium keeps its tenths), profit = value − cost × lots × 50, and the total is shown.
        [Fact]
        public void PositionManagementValuesTheKeptPositionAtTheLiveQuote()
        {
            RobotForm robot = RobotSession.Main;
            QuotationBoard key = new QuotationBoard();
            key.AddFutureKey("TIM", "TXO", "C", "7", "1", "17700");
            DataSet kept = new DataSet("Position");
            DataTable futures = kept.Tables.Add("Futures");
            foreach (string c in new[] { "ID", "ExchangeID", "CommodityID", "Options", "SettlementY", "SettlementM", "StrikePrice", "BuyOrSell", "Description" })
                futures.Columns.Add(c, typeof(string));
            futures.Columns.Add("Lot", typeof(int));
            futures.Columns.Add("PositionPrice", typeof(int));
            futures.Columns.Add("ProfitAndLoss", typeof(int));
            futures.Columns.Add("AverageStrikePrice", typeof(float));
            futures.Columns.Add("ImmediatelyPrice", typeof(float));
            kept.Tables.Add("Alarms").Columns.Add("Kind", typeof(string));
            futures.Rows.Add(key.fKey.GetID(), "TIM", "TXO", "C", "7", "1", "17700", LocalString.GetString("買進"), "台指權買權17700", 2, 0, 0, 90f, 0f);
            kept.WriteXml(@"Data/Position.xml", XmlWriteMode.WriteSchema);
            Form form = null;
            try
            {
                form = OpenOwned(robot, "部位管理", f => f is ManagePositionForm);
                DataGrid grid = RobotUi.Find<DataGrid>(form, "dataGridFutures");
                // a premium with tenths (the stand-in's premiums move by tenths; the window refreshes every 30 s)
                DataRow row = RobotUi.Until(() => ((DataTable)grid.DataSource).Rows.Cast<DataRow>().FirstOrDefault(r => { float p = Convert.ToSingle(r["ImmediatelyPrice"]); return p > 0 && p != Math.Floor(p); }), 100000);
                RobotUi.Run(delegate
                {
                    float price = Convert.ToSingle(row["ImmediatelyPrice"]);
                    Assert.Equal((int)(price * 2 * 50), (int)row["PositionPrice"]);
                    Assert.Equal((int)row["PositionPrice"] - 90 * 2 * 50, (int)row["ProfitAndLoss"]);
                });
                // the total of the one position
                RobotUi.Until(() => RobotUi.Find<Label>(form, "label2").Text == ((int)row["ProfitAndLoss"]).ToString("N0"));
            }
            finally
            {
                if (form != null) RobotUi.Run(() => form.Close());
                File.Delete(@"Data/Position.xml");
            }
        }

        // 自訂版面 (mItemViewLayoutSetupUserDefine_Click → ChooseLayoutForm): a one-pane pattern
        // with the quote board dropped into it becomes the main window's layout.
        [Fact]
        public void CustomLayoutDialogGivesTheMainWindowTheChosenPanes()
        {
            RobotForm robot = RobotSession.Main;
            string last = File.Exists(@"Data/LastChooseLayout.bin") ? Convert.ToBase64String(File.ReadAllBytes(@"Data/LastChooseLayout.bin")) : null;
            MenuItem item = RobotWindowsTests.Menu("自訂版面");
            try
            {
                RobotUi.Post(() => item.PerformClick());
                Form form = RobotUi.OpenForm(f => f is ChooseLayoutForm && f.Visible);
                RobotUi.Run(delegate
                {
                    RobotUi.Call(form, "pic_Click", RobotUi.Find<PictureBox>(form, "pic1"), EventArgs.Empty);
                    Panel pane = ((Panel)RobotUi.Field(form, "panelCenter")).Controls.OfType<Panel>().Single();
                    Label board = RobotUi.Find<Label>(form, "labelQuotationBoard");
                    RobotUi.Call(form, "panel_DragDrop", pane, new DragEventArgs(new DataObject(board), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                    RobotUi.Find<Button>(form, "buttonEnter").PerformClick();
                });
                // the layout is set up once the dialog is hidden and ShowDialog has returned
                Assert.Equal(new[] { "panelQuotationBoard" }, RobotUi.Until(() => !form.Visible && RobotLayoutTests.Frames(robot).Contains("panelQuotationBoard") ? RobotLayoutTests.Frames(robot) : null));
                Assert.True(RobotUi.Run(() => RobotWindowsTests.Hosts(RobotUi.Find<Panel>(robot, "panelQuotationBoard"), "Jalnotec.UI.QuotationBoardList")));
                Assert.True(File.Exists(@"Data/LastChooseLayout.bin"));
                // the dialog gives the main window back: it takes input again
                Assert.True(RobotUi.Run(() => robot.Enabled));
            }
            finally
            {
                if (last == null) File.Delete(@"Data/LastChooseLayout.bin"); else File.WriteAllBytes(@"Data/LastChooseLayout.bin", Convert.FromBase64String(last));
                MenuItem standard = RobotWindowsTests.Menu("預設版面");
                RobotUi.Run(() => standard.PerformClick());
            }
        }

        // The group web pages (國內下單 / 國外下單: m_Item_Internal/Oversea_Click → GroupOrder_Form;
        // 群組管理: mItemGroupManage_Click): the window keeps the page the code builds from
        // GroupOrderServer and the login, and the stand-in serves it. (Mono's WebBrowser has no
        // engine, so the page itself is not shown here.)
        // (國內/國外下單 are put in the menu for group users only: here their items are clicked.)
        [Theory]
        [InlineData("m_Item_Internal", "GroupOrderWindow", "/CapitalGroup/GroupTXOrder.asp?UK={0}&tokenid={1}&tokenvalue={2}")]
        [InlineData("m_Item_Oversea", "GroupOrderWindow", "/CapitalGroup/GroupTXGLOrder.asp?UK={0}&tokenid={1}&tokenvalue={2}")]
        [InlineData("mItemGroupManage", "GroupManage", "/GroupManager/Group.aspx?UK={0}")]
        public void GroupPagesCarryTheSessionKeyAndAreServed(string menu, string window, string page)
        {
            RobotForm robot = RobotSession.Main;
            ClientLogin login = RobotSession.Login;
            MenuItem item = (MenuItem)RobotUi.Field(robot, menu);
            RobotUi.Run(() => item.PerformClick());
            Form form = RobotUi.OpenForm(f => f.Name == window && f.Visible);
            try
            {
                string url = RobotUi.Run(() => (string)((Control)form.Tag).Tag);
                Assert.Equal("http://" + Broker.Config("GroupOrderServer") + string.Format(page, login.xmlUK, login.IDNO, login.Tokenvalue), url);
                RobotWebPageTests.Served(url);
            }
            finally
            {
                RobotUi.Run(() => form.Close());
            }
        }

        // The 個股 / 股市公告 / 盤後分析 items (mItemStock_Click, mItemBulletin_Click, mItemEndAnalyze_Click →
        // OpenStockForm ... → WebReport.FindURL(item text)): every item of the three menus has a page of its
        // own under GraphServerURI, and the stand-in serves it. (The browser window's Navigate is not
        // readable under Mono.)
        [Fact]
        public void EveryStockBulletinAndAnalysisItemHasAServedPage()
        {
            Assert.NotNull(RobotSession.Main);
            string[] items = new[] { "個股速覽", "業績簡訊", "季營益率排行50名" }
                .Select(RobotWindowsTests.Menu).SelectMany(m => RobotUi.Run(() => ((Menu)m.Parent).MenuItems.Cast<MenuItem>().Select(x => x.Text).ToArray())).ToArray();
            Assert.Equal(17 + 6 + 12, items.Length);
            string[] urls = items.Select(t => new WebReport("2330", "台積電").FindURL(t)).ToArray();
            Assert.All(urls, u => Assert.StartsWith(Broker.Config("GraphServerURI") + "ForAP/", u));
            Assert.Equal(urls.Length, urls.Distinct().Count());
            foreach (string u in urls)
                RobotWebPageTests.Served(u);
        }

        // 錯誤回報 (menuItem_SendMail_Click): the screen is saved to Logs\UserScreen.gif and
        // App\ErrorReport.exe is started with the user id.
        [Fact]
        public void ErrorReportItemSavesTheScreenAndStartsErrorReportWithTheUser()
        {
            Assert.NotNull(RobotSession.Main);
            File.Delete(@"Logs/UserScreen.gif");
            int[] before = ErrorReports();
            MenuItem item = RobotWindowsTests.Menu("錯誤回報");
            RobotUi.Post(() => item.PerformClick());
            int started = RobotUi.Until(() => ErrorReports().Except(before).Cast<int?>().FirstOrDefault(), 20000).Value;
            try
            {
                string[] args = CommandLine(started);
                Assert.Equal(RobotSession.Login.xmlUserID, args.Last());
                using (Image shot = Image.FromFile(Path.GetFullPath("Logs/UserScreen.gif")))
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Gif.Guid, shot.RawFormat.Guid);
            }
            finally
            {
                try { System.Diagnostics.Process.GetProcessById(started).Kill(); } catch (Exception) { }
            }
        }

        private static string[] CommandLine(int pid)
        {
            try { return File.ReadAllText("/proc/" + pid + "/cmdline").TrimEnd('\0').Split('\0'); }
            catch (Exception) { return new string[0]; }
        }

        // the processes running this run folder's App/ErrorReport.exe
        private static int[] ErrorReports()
        {
            string exe = Path.GetFullPath("App/ErrorReport.exe");
            return Directory.GetDirectories("/proc").Select(d => Path.GetFileName(d)).Where(n => n.All(char.IsDigit)).Select(int.Parse)
                .Where(p => CommandLine(p).Any(a => a == exe)).ToArray();
        }

        // 建立未平倉Excel檔 (mItemTableOI_Click → WriteTableOI; its file dialog aside): the open
        // positions the report server sent (MON395) are written one a line under the header.
        [Fact]
        public void OpenInterestFileListsTheOpenPositions()
        {
            RobotForm robot = RobotSession.Main;
            // the account's open positions, as the report server answers the start's MON395 query
            DataTable oi = RobotUi.Until(() => Jalnotec.Order.MsgProcess_All.E4_MON395 != null && Jalnotec.Order.MsgProcess_All.E4_MON395.Rows.Count > 0 ? Jalnotec.Order.MsgProcess_All.E4_MON395 : null);
            string file = Path.GetFullPath("Temp/RobotMenuJobsTests.oi.xls");
            int count = RobotUi.Run(() => (int)RobotUi.Call(robot, "WriteTableOI", file));
            string[] lines = File.ReadAllLines(file, System.Text.Encoding.Unicode);
            Assert.Equal("成交日期\t委託書號\t買賣\t商品\t月份\t成交價\t口數\t序號", lines[0]);
            Assert.Equal(count + 1, lines.Length);
            lock (oi)
                Assert.Equal(oi.Select("", "comno desc,trddt,MAT_SEQNO").Select(r => r["trddt"] + "\t" + r["ordno"] + "\t" + r["ps"] + "\t" + r["comno"] + "\t" + r["comym"] + "\t" + r["utprice"] + "\t" + r["qty"] + "\t" + r["MAT_SEQNO"]).ToArray(), lines.Skip(1).ToArray());
        }

        // DownloadOrderXMLFiles (the start's thread): an order reference file missing from Data\ is
        // fetched from its configured path (OptionOrderXMLPath → Data\fbmrfo.xml) and loaded.
        [Fact]
        public void MissingOrderXmlFileIsDownloadedFromTheConfiguredPath()
        {
            RobotForm robot = RobotSession.Main;
            string kept = File.ReadAllText(@"Data/fbmrfo.xml");
            try
            {
                File.Delete(@"Data/fbmrfo.xml");
                // as at the start, before the documents are made
                robot.FutureOrderXML = robot.OptionOrderXML = robot.FutureGLOrderXML = null;
                RobotUi.Run(() => RobotUi.Call(robot, "DownloadOrderXMLFiles"));
                Assert.True(File.Exists(@"Data/fbmrfo.xml"));
                XmlDocument served = new XmlDocument();
                using (WebClient web = new WebClient())
                    served.LoadXml(web.DownloadString(Broker.Config("OptionOrderXMLPath")));
                XmlDocument saved = new XmlDocument();
                saved.Load(@"Data/fbmrfo.xml");
                Assert.Equal(served.DocumentElement.OuterXml, saved.DocumentElement.OuterXml);
                Assert.Equal(served.DocumentElement.OuterXml, robot.OptionOrderXML.DocumentElement.OuterXml);
            }
            finally
            {
                File.WriteAllText(@"Data/fbmrfo.xml", kept);
            }
        }

        // The option and position analysis windows of RobotForm's menus (選擇權策略分析, 選擇權價差分析) as a user
        // works them, against the broker stand-in's TXO chain.
        // 選擇權策略分析 (OptionCorps over 001 SimplePloyAnalyze), each strategy picked in its list once
        // the traded quotes are in: every leg is named for the side it is ordered on (賣出跨式 sells its
        // put as well; 禿鷹價差 buys its lowest strike), and a 禿鷹價差's cost is the margin of its two
        // spreads, the strike widths × 50.
        [Fact]
        public void EveryStrategyLegIsNamedForItsSideAndTheEagleCostsItsSpreadWidths()
        {
            Form corps = OpenOwned(RobotSession.Main, "選擇權策略分析", f => f is OptionCorps);
            try
            {
                ComboBox ploy = RobotUi.Find<ComboBox>(corps, "comboBoxPloy");
                DataGridView grid = RobotUi.Find<DataGridView>(corps, "dataGridViewPloy");
                // on the UI thread: the strategy picked, then 重新計算
                Func<int, DataTable> pick = delegate (int i)
                {
                    ploy.SelectedIndex = i;
                    RobotUi.Find<Button>(corps, "buttonRefresh").PerformClick();
                    return (DataTable)grid.DataSource;
                };
                // 賣出跨式 lists its sold pairs once the options have traded
                RobotUi.Until(delegate { DataTable t = pick(5); return t != null && t.Rows.Count > 0 && t.Rows.Cast<DataRow>().All(r => (int)r["OrderKind"] == 1); }, 60000);
                RobotUi.Run(delegate
                {
                    for (int i = 0; i < ploy.Items.Count; i++)
                        foreach (DataRow r in pick(i).Rows)
                            Assert.StartsWith((int)r["OrderKind"] == 0 ? "買進" : "賣出", (string)r["Name"]);
                    DataTable eagle = pick(13);
                    Assert.NotEmpty(eagle.Rows);
                    foreach (IGrouping<object, DataRow> legs in eagle.Rows.Cast<DataRow>().GroupBy(r => r["NameList"]))
                    {
                        float[] k = legs.Select(r => ((QuotationBoard)r["QuotationBoard"]).StrikePrice).ToArray();
                        Assert.Equal(((k[1] - k[0]) + (k[3] - k[2])) * 50, Convert.ToInt32(legs.First()["Cost"]));
                    }
                    // 多頭賣權價差's forecast buys the lower put it orders bought
                    DataTable bullPut = pick(9);
                    Assert.NotEmpty(bullPut.Rows);
                    foreach (DataRow r in bullPut.Rows)
                        if ((int)r["OrderKind"] == 0)
                            Assert.Contains("2.買進" + ((QuotationBoard)r["QuotationBoard"]).StrikePrice.ToString("F0") + "賣權", ((Jalnotec.Analyze.PloyMessage)r["Memo"]).DescribeDivinationOptionMoney);
                    // a put 蝴蝶價差 costs its two wings and the margin of its sold middle put
                    int puts = 0;
                    foreach (IGrouping<object, DataRow> legs in pick(12).Rows.Cast<DataRow>().GroupBy(r => r["NameList"]))
                    {
                        QuotationBoard[] q = legs.Select(r => (QuotationBoard)r["QuotationBoard"]).OrderBy(b => b.StrikePrice).ToArray();
                        if (q[0].fKey.bOption != 'P') continue;
                        puts++;
                        float spot = ((Jalnotec.Analyze.PloyMessage)legs.First()["Memo"]).SpotPrice;
                        double cost = (q[0].FillPrice + q[2].FillPrice) * 50 + new Jalnotec.Analyze.FutureMargin(Jalnotec.Analyze.FutureMargin.Code.TXO).GetSellPutMargin(spot, q[1].StrikePrice, q[1].FillPrice);
                        Assert.InRange(Convert.ToInt32(legs.First()["Cost"]), cost - 1, cost + 1);
                    }
                    Assert.True(puts > 0);
                });
            }
            finally
            {
                RobotUi.Run(() => corps.Close());
            }
        }
    }
}
