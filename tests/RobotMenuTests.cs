/*
 * Drives RobotForm's settings menus and dialogs on the shared session form (RobotSession.Main),
 * then checks the files they write in the run folder: the watch list round trip through export and
 * import, the refusal of a foreign DataSet file, Data/Proxy.xml from the proxy dialog,
 * Data/MultiAccount.bin with the login that processMultiLogin makes from it, and
 * Data/AlarmRules.xml. Private members are reached through RobotUi.Field and RobotUi.Call. Where a
 * click shows a modal dialog, the click is sent with RobotUi.Post, and then OpenForm or
 * CloseMessageBox waits for the window. The proxy, account and alarm tests put back or delete the
 * file they change in a finally block.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Jalnotec.Client;
using Robot;
using Xunit;

namespace Tests
{
    // Menu jobs of RobotForm that keep the user's settings in files of the run folder.
    [Collection("Session")]
    public class RobotMenuTests
    {
        /// <summary>
        /// Reads the form's private watch-list DataSet; the tests use only its first table and that
        /// table's StockCode column.
        /// </summary>
        private static DataSet WatchList(RobotForm robot)
        {
            return (DataSet)RobotUi.Field(robot, "dsUserChooseGood");
        }

        // 匯出/匯入自選設定: the worker steps of the two handlers (their file dialogs aside).
        [Fact]
        public void WatchListExportedAndImportedBackIsTheSameList()
        {
            RobotForm robot = RobotSession.Main;
            string file = Path.GetFullPath("Temp/RobotMenuTests.watch.xml");
            // The codes are taken in row order, and Assert.Equal on arrays compares them element
            // by element, so the import must give back the same order and add no duplicates.
            string[] before = RobotUi.Run(() => WatchList(robot).Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["StockCode"])).ToArray());
            // An empty list would make the round trip pass without exporting anything.
            Assert.NotEmpty(before);
            Assert.True(RobotUi.Run(() => (bool)RobotUi.Call(robot, "ExportUserChooseList", file)));
            // The rows are cleared so that only the import can bring the codes back; without this,
            // the final comparison would pass even if the import did nothing.
            RobotUi.Run(() => WatchList(robot).Tables[0].Rows.Clear());

            Assert.True(RobotUi.Run(() => (bool)RobotUi.Call(robot, "ImportUserChooseList", file)));
            Assert.Equal(before, RobotUi.Run(() => WatchList(robot).Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r["StockCode"])).ToArray()));
        }

        [Fact]
        public void ImportOfAFileWithoutTheWatchListColumnsIsRefusedAndKeepsTheList()
        {
            RobotForm robot = RobotSession.Main;
            string file = Path.GetFullPath("Temp/RobotMenuTests.other.xml");
            // The file has a schema, but its only table is "t" with a single Name column, so it
            // lacks the watch list's StockCode column.
            DataSet other = new DataSet("x");
            other.Tables.Add("t").Columns.Add("Name");
            other.Tables[0].Rows.Add("a");
            other.WriteXml(file, XmlWriteMode.WriteSchema);
            // A snapshot of the saved list, used to show that a refused import leaves the file
            // unchanged.
            string kept = File.ReadAllText("UserChooseList.xml");

            Assert.False(RobotUi.Run(() => (bool)RobotUi.Call(robot, "ImportUserChooseList", file)));
            Assert.Equal(kept, File.ReadAllText("UserChooseList.xml"));
        }

        /// <summary>
        /// Fills the dialog's "define proxy" fields, presses OK, and returns the root of the
        /// Proxy.xml it saved. The element is loaded into memory before the finally block puts back
        /// the earlier file, or deletes it if there was none.
        /// </summary>
        private static XmlElement SaveProxy(string ip, string port)
        {
            string saved = File.Exists(@"Data/Proxy.xml") ? File.ReadAllText(@"Data/Proxy.xml") : null;
            try
            {
                FormSetupProxy form = null;
                // form is assigned inside the posted delegate, so the OpenForm predicate matches
                // nothing until the dialog has been created and shown.
                RobotUi.Post(delegate { form = new FormSetupProxy(); form.ShowDialog(); });
                RobotUi.OpenForm(f => f == form && f.Visible);
                RobotUi.Run(delegate
                {
                    RobotUi.Find<RadioButton>(form, "radioButtonDefineProxy").Checked = true;
                    RobotUi.Find<TextBox>(form, "textBoxServerIP").Text = ip;
                    RobotUi.Find<TextBox>(form, "textBoxServerPort").Text = port;
                    RobotUi.Find<TextBox>(form, "textBox_username").Text = "puser";
                    RobotUi.Find<Button>(form, "buttonOK").PerformClick();
                });
                // Until keeps polling while the dialog is visible (null), then yields its
                // DialogResult, which must be OK.
                Assert.Equal(DialogResult.OK, RobotUi.Until(() => form.Visible ? (DialogResult?)null : form.DialogResult));
                XmlDocument x = new XmlDocument();
                x.Load(@"Data/Proxy.xml");
                return x.DocumentElement;
            }
            finally
            {
                if (saved == null) File.Delete(@"Data/Proxy.xml"); else File.WriteAllText(@"Data/Proxy.xml", saved);
            }
        }

        // 代理伺服器設定 (FormSetupProxy, shown modally by menuItemSetupProxy_Click) → Data\Proxy.xml
        [Fact]
        public void ProxyDialogSavesTheServerToProxyXml()
        {
            XmlElement proxy = SaveProxy("127.0.0.1", "3128");
            // The element name UseDefaultPrxoy is matched exactly as the dialog writes it.
            Assert.Equal("false", proxy["EnableProxy"].InnerText);
            Assert.Equal("false", proxy["UseDefaultPrxoy"].InnerText);
            Assert.Equal("127.0.0.1", proxy["ServerIP"].InnerText);
            Assert.Equal("3128", proxy["ServerPort"].InnerText);
            Assert.Equal("puser", proxy["UserID"].InnerText);
        }

        [Fact]
        public void ProxyWithoutAPortFallsBackToTheDefaultProxy()
        {
            // With the port left empty, the saved file switches to the default proxy.
            XmlElement proxy = SaveProxy("127.0.0.1", "");
            Assert.Equal("true", proxy["UseDefaultPrxoy"].InnerText);
        }

        // A Proxy.xml without the UserID and Password elements (which the dialog reads as optional)
        // still takes the user name entered.
        [Fact]
        public void ProxyUserIsSavedToAFileWithoutTheUserElements()
        {
            string kept = File.Exists(@"Data/Proxy.xml") ? File.ReadAllText(@"Data/Proxy.xml") : null;
            try
            {
                // SaveProxy snapshots this reduced file and restores it; the outer finally then
                // puts back the file that existed before the test.
                File.WriteAllText(@"Data/Proxy.xml", "<?xml version='1.0' encoding='utf-8'?><Proxy><EnableProxy>false</EnableProxy><UseDefaultPrxoy>true</UseDefaultPrxoy><ServerIP></ServerIP><ServerPort></ServerPort></Proxy>");
                XmlElement proxy = SaveProxy("127.0.0.1", "3128");
                Assert.Equal("puser", proxy["UserID"].InnerText);
            }
            finally
            {
                if (kept == null) File.Delete(@"Data/Proxy.xml"); else File.WriteAllText(@"Data/Proxy.xml", kept);
            }
        }

        // 帳號維護作業 (menuItem4_Click → MultiAccountForm, shown to trader by the strategy right 1119): the
        // added accounts are kept encrypted in Data\MultiAccount.bin; at the next start processMultiLogin
        // logs them in beside the main account, and an account the server refuses is shown and left out.
        [Fact]
        public void AccountKeptByAccountMaintenanceLogsInBesideTheMainAccount()
        {
            RobotForm robot = RobotSession.Main;
            // Starting with no file means the logins checked below come only from the two accounts
            // saved in this test.
            File.Delete(@"Data/MultiAccount.bin");
            try
            {
                MenuItem item = RobotWindowsTests.Menu("帳號維護作業");
                RobotUi.Post(() => item.PerformClick());
                Form form = RobotUi.OpenForm(f => f is MultiAccountForm && f.Visible);
                RobotUi.Run(delegate
                {
                    RobotUi.Find<TextBox>(form, "textBoxUserID").Text = "demo";
                    RobotUi.Find<TextBox>(form, "textBoxPassword").Text = "demo1234";
                    // Two accounts are saved in turn: demo with rank 2, and nosuchuser, which the
                    // server is expected to refuse.
                    RobotUi.Find<NumericUpDown>(form, "numericUpDownRank").Value = 2;
                    RobotUi.Find<Button>(form, "buttonSave").PerformClick();
                    RobotUi.Find<TextBox>(form, "textBoxUserID").Text = "nosuchuser";
                    RobotUi.Find<TextBox>(form, "textBoxPassword").Text = "x";
                    RobotUi.Find<Button>(form, "buttonSave").PerformClick();
                });
                // The OK click shows a message box, so it is posted, and CloseMessageBox dismisses
                // the box and returns its text.
                RobotUi.Post(() => RobotUi.Find<Button>(form, "buttonOK").PerformClick());
                // "saved, log in again?": Cancel keeps this window running
                Assert.Contains("存檔完畢", RobotUi.CloseMessageBox());
                // The typed password must not appear as plain text in the saved file.
                Assert.DoesNotContain("demo1234", File.ReadAllText(@"Data/MultiAccount.bin"));

                bool done = false;
                // The refused account's message box blocks processMultiLogin, so it is closed
                // first; done turns true only after the call returns.
                RobotUi.Post(delegate { RobotUi.Call(robot, "processMultiLogin"); done = true; });
                Assert.Contains("nosuchuser", RobotUi.CloseMessageBox());
                RobotUi.Until(() => done);
                ClientLogin demo = (ClientLogin)ClientLogin.ClientLoginList["demo"];
                Assert.NotNull(demo);
                Assert.Equal(12, demo.xmlUK.Length);
                Assert.Equal("A123456789", demo.IDNO);
                Assert.Equal("2", demo.Rank);
                // The refused account is left out of the static login list.
                Assert.False(ClientLogin.ClientLoginList.ContainsKey("nosuchuser"));
                Assert.True(RobotUi.Run(() => robot.Visible));
            }
            finally
            {
                // ClientLoginList is static, so demo is removed to keep it from reaching other
                // tests of the Session collection.
                ClientLogin.ClientLoginList.Remove("demo");
                File.Delete(@"Data/MultiAccount.bin");
            }
        }

        // 警示設定 (mItemAlarm_Click → SetupAlarmCollectForm): a world market lists its contracts; a
        // rule added for an index of the 加權指數 market is written to Data\AlarmRules.xml on OK.
        [Fact]
        public void AlarmRuleAddedInTheDialogIsSavedToAlarmRulesXml()
        {
            RobotForm robot = RobotSession.Main;
            string saved = File.Exists(@"Data/AlarmRules.xml") ? File.ReadAllText(@"Data/AlarmRules.xml") : null;
            // With no earlier rules file, the single rule added here is the only row, which Single
            // checks at the end.
            File.Delete(@"Data/AlarmRules.xml");
            try
            {
                MenuItem item = RobotWindowsTests.Menu("警示設定");
                RobotUi.Run(() => item.PerformClick());
                Form form = RobotUi.OpenForm(f => f is SetupAlarmCollectForm && f.Visible);
                RobotUi.KeepSettings();   // the dialog's StockList client
                string name = RobotUi.Run(delegate
                {
                    ComboBox market = RobotUi.Find<ComboBox>(form, "comboBoxSortMarket");
                    // FindStringExact needs the item text exactly, including both spaces.
                    market.SelectedIndex = market.FindStringExact("SGX  新加坡交易所");   // a world market lists its contracts
                    Assert.Contains(((DataTable)RobotUi.Field(form, "dtTempChoose")).Rows.Cast<DataRow>(), r => r["CommodityID"].ToString() == "TWN");
                    market.SelectedIndex = market.FindStringExact("加權指數");
                    RobotUi.Find<ListBox>(form, "listBoxCode").SelectedIndex = 0;
                    RobotUi.Find<ComboBox>(form, "comboBoxOP").SelectedIndex = 0;
                    RobotUi.Find<ComboBox>(form, "comboBoxCondition1").SelectedIndex = 0;
                    RobotUi.Find<ComboBox>(form, "comboBoxCondition2").SelectedIndex = 0;
                    RobotUi.Find<NumericUpDown>(form, "numericUpDownNum").Value = 17777;
                    RobotUi.Find<Button>(form, "buttonAddNewCondition").PerformClick();
                    // The trade name shown for the chosen index is captured before OK, to compare
                    // with the saved DisplayName.
                    return RobotUi.Find<Label>(form, "labelTradeName").Text;
                });
                RobotUi.Run(() => RobotUi.Find<Button>(form, "btnOK").PerformClick());
                // After OK the dialog must be either closed (disposed) or hidden.
                Assert.True(RobotUi.Run(() => form.IsDisposed || !form.Visible));

                DataSet rules = new DataSet();
                rules.ReadXml(@"Data/AlarmRules.xml");
                DataRow rule = rules.Tables[0].Rows.Cast<DataRow>().Single();
                Assert.Equal(name, rule["DisplayName"]);
                // The value typed into numericUpDownNum is saved as the rule's Number.
                Assert.Equal(17777m, Convert.ToDecimal(rule["Number"]));
                Assert.NotEqual("", Convert.ToString(rule["StockCode"]));
            }
            finally
            {
                RobotUi.KeepSettings();
                if (saved == null) File.Delete(@"Data/AlarmRules.xml"); else File.WriteAllText(@"Data/AlarmRules.xml", saved);
            }
        }
    }
}
