using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalnotec.Stocks;
using Robot;
using Xunit;

namespace Tests
{
    // 警示設定 (mItemAlarm_Click → SetupAlarmCollectForm; OK merges the rules into the watch list's
    // AlarmRules table, SetupAlarmCollect_Closing reloads the list onto the kept boards) as a user
    // drives it: several rules on one commodity, a rule of no alarm kind, a rule deleted again
    // and the settings of 警示參數設定 (send-order sound, the order box an alarm fills).
    [Collection("Session")]
    public class AlarmRulesDialogTests
    {
        private static void AddRule(Form form, string market, string group, string op, string condition, decimal number, string side = "買進")
        {
            ComboBox markets = RobotUi.Find<ComboBox>(form, "comboBoxSortMarket");
            markets.SelectedIndex = markets.FindStringExact(market);
            if (group != null)
            {
                ListBox groups = RobotUi.Find<ListBox>(form, "listBoxGroup");
                groups.SelectedIndex = groups.FindStringExact(group);
            }
            RobotUi.Find<ListBox>(form, "listBoxCode").SelectedIndex = 0;
            RobotUi.Find<ComboBox>(form, "comboBoxOP").SelectedItem = op;
            RobotUi.Find<ComboBox>(form, "comboBoxCondition1").SelectedItem = condition;
            RobotUi.Find<ComboBox>(form, "comboBoxCondition2").SelectedItem = side;
            RobotUi.Find<NumericUpDown>(form, "numericUpDownNum").Value = number;
            RobotUi.Find<Button>(form, "buttonAddNewCondition").PerformClick();
        }

        // 警示參數設定 from the dialog's menu: set fills it, then OK
        private static void AlarmSettings(Form form, Action<Form> set)
        {
            MenuItem item = RobotUi.Run(() => form.Menu.MenuItems.Cast<MenuItem>().First(m => m.Text == "警示參數設定"));
            RobotUi.Post(() => item.PerformClick());
            Form settings = RobotUi.OpenForm(f => f is SetupAlarmInformationForm && f.Visible);
            RobotUi.Run(delegate
            {
                set(settings);
                ((Button)RobotUi.Field(settings, "buttonOK")).PerformClick();
            });
        }

        // Opens the dialog from the menu, lets setup fill it, clicks OK and gives the kept board of
        // the key that find names once the closing handler has run; then puts the rule files back
        // and takes the rules off that board again (a quote carries a board's rule on to the next).
        private static void WithDialog(Action<Form> setup, Func<Hashtable, string> find, Action<QuotationBoard> check, bool noLists = false)
        {
            RobotForm robot = RobotSession.Main;
            string rules = File.Exists(@"Data/AlarmRules.xml") ? File.ReadAllText(@"Data/AlarmRules.xml") : null;
            string lists = File.ReadAllText("UserChooseList.xml");
            if (noLists) File.Delete("UserChooseList.xml");
            Hashtable kept = (Hashtable)RobotUi.Field(robot, "keepQuotationBoard");
            string key = null;
            try
            {
                MenuItem item = RobotWindowsTests.Menu("警示設定");
                RobotUi.Run(() => item.PerformClick());
                Form form = RobotUi.OpenForm(f => f is SetupAlarmCollectForm && f.Visible);
                RobotUi.KeepSettings();   // the dialog's StockList client
                setup(form);
                RobotUi.Run(() => RobotUi.Find<Button>(form, "btnOK").PerformClick());
                key = RobotUi.Until(() => find(kept));
                check(RobotUi.Run(() => (QuotationBoard)kept[key]));
            }
            finally
            {
                RobotUi.KeepSettings();
                if (rules == null) File.Delete(@"Data/AlarmRules.xml"); else File.WriteAllText(@"Data/AlarmRules.xml", rules);
                File.WriteAllText("UserChooseList.xml", lists);
                RobotUi.Run(() => RobotUi.Call(robot, "ReloadUserChooseList"));
                QuotationBoard off = null;
                if (key != null) RobotUi.Until(delegate
                {
                    QuotationBoard qb = (QuotationBoard)kept[key];
                    if (off != null && qb != off && !qb.OverPriceEnable && !qb.UnderPriceEnable) return true;
                    qb.OverPriceEnable = qb.UnderPriceEnable = false;
                    off = qb;
                    return false;
                });
                RobotUi.Run(() => ((System.Data.DataTable)RobotUi.Field(robot, "dtAlarms")).Clear());
            }
        }

        // a ">=" and a "<=" rule on the index (a stock or index row has only its StockCode) become
        // one watch-list row, and both reach the index's board
        [Fact]
        public void OverAndUnderRuleOnOneIndexBothReachItsBoard()
        {
            WithDialog(form => RobotUi.Run(delegate
            {
                AddRule(form, "加權指數", null, "成交價", ">=", 7);
                AddRule(form, "加權指數", null, "成交價", "<=", 99998);
            }),
            kept => kept["I1001"] is QuotationBoard qb && qb.OverPrice == 7 ? "I1001" : null,
            qb =>
            {
                Assert.True(qb.OverPriceEnable);
                Assert.True(qb.UnderPriceEnable);
                Assert.Equal(99998f, qb.UnderPrice);
            });
        }

        // with no UserChooseList.xml when the dialog opens, OK still saves the rule to a new watch
        // list and it reaches its board
        [Fact]
        public void RuleSetWithNoWatchListFileReachesItsBoard()
        {
            WithDialog(form => RobotUi.Run(() => AddRule(form, "加權指數", null, "成交價", ">=", 11)),
                kept => kept["I1001"] is QuotationBoard qb && qb.OverPriceEnable && qb.OverPrice == 11 ? "I1001" : null,
                qb => Assert.True(File.Exists("UserChooseList.xml")), true);
        }

        // "單量 <=" (a rule of no alarm kind) before a price rule of another future does not keep
        // the price rule off its board
        [Fact]
        public void VolumeUnderRuleDoesNotStopTheRulesAfterIt()
        {
            WithDialog(form => RobotUi.Run(delegate
            {
                AddRule(form, "TIM  台灣期交所", "台指", "單量", "<=", 5);
                AddRule(form, "TIM  台灣期交所", "小指", "成交價", ">=", 6);
            }),
            kept => new ArrayList(kept.Keys).Cast<string>().FirstOrDefault(k => kept[k] is QuotationBoard qb && qb.fKey.StringCommodityID.Trim() == "FIMTX"
                && qb.fKey.bSettlementMonth == 1 && qb.OverPriceEnable && qb.OverPrice == 6),
            qb => Assert.Equal(1, qb.OverPriceOrderKind));
        }

        // with the send-order sound switched on in 警示參數設定 and its file not there, OK still
        // puts the rule on the board (the sound is only logged)
        [Fact]
        public void MissingSendOrderSoundDoesNotKeepTheRuleOffTheBoard()
        {
            RobotForm robot = RobotSession.Main;
            UserInformation info = (UserInformation)RobotUi.Field(robot, "UserInfo");
            bool sound = info.EnableAlarmAudio_SendOrder;
            string file = info.AlarmAudio_SendOrder_FileName;
            try
            {
                WithDialog(delegate(Form form)
                {
                    AlarmSettings(form, delegate(Form sounds)
                    {
                        ((CheckBox)RobotUi.Field(sounds, "checkBoxSendOrder")).Checked = true;
                        ((TextBox)RobotUi.Field(sounds, "textBoxSendOrder")).Text = "NoSuchSound.wav";
                    });
                    RobotUi.Run(() => AddRule(form, "加權指數", null, "成交價", ">=", 8));
                },
                kept => kept["I1001"] is QuotationBoard qb && qb.OverPriceEnable && qb.OverPrice == 8 ? "I1001" : null,
                qb => Assert.True(info.EnableAlarmAudio_SendOrder));
            }
            finally
            {
                info.EnableAlarmAudio_SendOrder = sound;
                info.AlarmAudio_SendOrder_FileName = file;
            }
        }

        // a rule deleted in the dialog (刪除選擇, then OK) is taken off its board: the next quote of
        // the index no longer carries it
        [Fact]
        public void RuleDeletedInTheDialogLeavesItsBoard()
        {
            Hashtable kept = (Hashtable)RobotUi.Field(RobotSession.Main, "keepQuotationBoard");
            WithDialog(form => RobotUi.Run(() => AddRule(form, "加權指數", null, "成交價", ">=", 9)),
                k => k["I1001"] is QuotationBoard qb && qb.OverPriceEnable && qb.OverPrice == 9 ? "I1001" : null,
                delegate(QuotationBoard set)
                {
                    MenuItem item = RobotWindowsTests.Menu("警示設定");
                    RobotUi.Run(() => item.PerformClick());
                    Form form = RobotUi.OpenForm(f => f is SetupAlarmCollectForm && f.Visible);
                    RobotUi.KeepSettings();
                    RobotUi.Run(delegate
                    {
                        System.Data.DataTable rules = (System.Data.DataTable)RobotUi.Find<DataGrid>(form, "dataGridCondition").DataSource;
                        int row = rules.Rows.IndexOf(rules.Rows.Cast<System.Data.DataRow>().Single(r => (string)r["StockCode"] == "I1001" && Convert.ToDecimal(r["Number"]) == 9));
                        RobotUi.Find<DataGrid>(form, "dataGridCondition").CurrentRowIndex = row;
                        RobotUi.Find<Button>(form, "btnDelSelect").PerformClick();
                        RobotUi.Find<Button>(form, "btnOK").PerformClick();
                    });
                    RobotUi.Until(() => kept["I1001"] != set && !((QuotationBoard)kept["I1001"]).OverPriceEnable);
                });
        }
            // with 警示時自動開啟下單匣 switched on in 警示參數設定, a ">=" 賣出 rule that fires fills the order
        // box on the sell side (ProcessAlarm → SetAlarmOrderInformation → CallOrderBox)
        [Fact]
        public void FiredSellRuleFillsTheOrderBoxToSell()
        {
            RobotForm robot = RobotSession.Main;
            UserInformation info = (UserInformation)RobotUi.Field(robot, "UserInfo");
            bool auto = info.EnableAlarmAutoOpenOrder;
            Form[] before = RobotUi.Run(() => robot.OwnedForms);
            try
            {
                WithDialog(delegate(Form form)
                {
                    AlarmSettings(form, settings => ((CheckBox)RobotUi.Field(settings, "checkBoxAutoOpenOrder")).Checked = true);
                    RobotUi.Run(() => AddRule(form, "TIM  台灣期交所", "小指", "成交價", ">=", 4, "賣出"));
                },
                kept => new ArrayList(kept.Keys).Cast<string>().FirstOrDefault(k => kept[k] is QuotationBoard qb && qb.fKey.StringCommodityID.Trim() == "FIMTX"
                    && qb.fKey.bSettlementMonth == 1 && qb.OverPriceEnable && qb.OverPrice == 4),
                delegate
                {
                    // the order box the main window holds (下單匣 panel or window), else the one the alarm opens
                    RobotUi.Until(() => RobotForm.ArrayList_Common.OfType<Rensaren.Order.INormalOrder>()
                        .Select(o => (Jalnotec.Order.UCMandateRensaren)RobotUi.Field(o, "ucMandate"))
                        .Any(mandate => ((RadioButton)RobotUi.Field(mandate, "radioButtonSell")).Checked
                            && ((ComboBox)RobotUi.Field(mandate, "comboBoxTaiwanFutureName")).Text.Contains("MTX")), 60000);
                });
            }
            finally
            {
                info.EnableAlarmAutoOpenOrder = auto;
                RobotUi.Run(delegate
                {
                    foreach (Form f in robot.OwnedForms.Except(before).Where(f => RobotUi.Descendant<Jalnotec.Order.UCMandateRensaren>(f) != null).ToArray())
                        f.Close();
                });
            }
        }
    }
}
