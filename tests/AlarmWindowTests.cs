using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Jalnotec.Stocks;
using Jalnotec.UI;
using Xunit;
using System.Data;
using System.IO;

namespace Tests
{
    // An alarm rule on a watched commodity (the fields ReloadUserChooseList sets from
    // UserChooseList.xml on the board RobotForm keeps for it) raising a row in the 警示視窗 window's
    // AlarmGrid: quote from the stand-in -> RelationAlarm -> queue -> timerAlarm ProcessAlarm -> dtAlarms.
    [Collection("Session")]
    public class AlarmWindowTests
    {
        [Fact]
        public void PriceRuleOnAWatchedFutureRaisesARowInTheAlarmWindow()
        {
            Robot.RobotForm robot = RobotSession.Main;
            Form alarms = RobotWindowsTests.Open("警示視窗", "Jalnotec.UI.AlarmGrid");
            // the quote board's market list puts the Taiwan futures among the kept boards
            Form quotes = RobotWindowsTests.Open("行情表", "Jalnotec.UI.QuotationBoardList");
            Hashtable kept = (Hashtable)RobotUi.Field(robot, "keepQuotationBoard");
            string key = null;
            Func<QuotationBoard> fitx = () => (QuotationBoard)kept[key];
            try
            {
                // the near month's key (the quote threads replace kept boards while the table is
                // read: read again)
                key = RobotUi.Until(delegate
                {
                    try
                    {
                        return kept.Values.Cast<QuotationBoard>().Where(qb => qb.fKey.StringCommodityID.Trim() == "FITX"
                            && qb.fKey.StringOption == "N" && qb.fKey.bSettlementMonth == 1).Select(qb => qb.fKey.GetID()).FirstOrDefault();
                    }
                    catch (InvalidOperationException) { return null; }
                });
                DataGrid grid = RobotUi.Run(() => RobotUi.Descendant<DataGrid>(alarms));
                // each quote replaces the kept board and takes the rule over from the one before; the
                // alarm timer starts 30 s after the window's load (RobotForm.FormLoad.cs startAlarm)
                string message = RobotUi.Until(delegate
                {
                    QuotationBoard qb = fitx();
                    qb.OverPriceEnable = true;
                    qb.OverPrice = 1;
                    for (int r = 0; r < ((System.Data.DataTable)grid.DataSource).Rows.Count; r++)
                        if ((string)grid[r, 2] == "臺股期貨")
                            return grid[r, 3].ToString();
                    return null;
                }, 90000);
                Assert.Matches("^價位 [0-9.]+ 大於設定價位 1$", message);
            }
            finally
            {
                // the rule is taken off again once a quote has carried its removal
                QuotationBoard off = null;
                if (key != null) RobotUi.Until(delegate
                {
                    QuotationBoard qb = fitx();
                    if (off != null && qb != off && !qb.OverPriceEnable) return true;
                    qb.OverPriceEnable = false;
                    off = qb;
                    return false;
                });
                RobotUi.Run(delegate { quotes.Close(); alarms.Close(); });
            }
        }

        // The quote board's right-click 警示設定 (QuotationBoardControl.mi_Click → SetupAlarmControl →
        // UpdateAlarmEvent, which RobotForm handles): a rule set on a watched row while its quotes go
        // on is raised by a later quote into the alarm table.
        [Fact]
        public void RuleSetFromTheBoardsMenuIsRaisedByALaterQuote()
        {
            Robot.RobotForm robot = RobotSession.Main;
            string lists = File.ReadAllText("UserChooseList.xml");
            DataTable alarms = (DataTable)RobotUi.Field(robot, "dtAlarms");
            Form quotes = RobotWindowsTests.Open("行情表", "Jalnotec.UI.QuotationBoardList");
            try
            {
                // an alarm of the same commodity and kind is raised once while its row is listed
                RobotUi.Run(() => alarms.Clear());
                QuotationBoardList list = RobotUi.Run(() => RobotUi.Descendant<QuotationBoardList>(quotes));
                RobotUi.Until(() => list.qbc.LoadCompleted);
                RobotUi.Run(() => list.cbQuotationChoose.SelectedIndex = 1);
                Label[] names = RobotUi.Run(() => (Label[])RobotUi.Field(list.qbc, "labName"));
                RobotUi.Until(() => names[1].Text != "" && ((LabelColorQuotation)names[1].Tag).qb != null);
                // the user clicks the first row, then its menu item
                RobotUi.Run(() => RobotUi.Call(list.qbc, "QuotationBoardControl_MouseDown", names[1], new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
                QuotationBoard row = (QuotationBoard)RobotUi.Field(list.qbc, "CurrentQuotationBoard");
                Hashtable kept = (Hashtable)RobotUi.Field(robot, "keepQuotationBoard");
                MenuItem item = RobotUi.Run(() => list.qbc.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == "警示設定"));
                RobotUi.Post(() => item.PerformClick());
                Form dialog = RobotUi.OpenForm(f => f.Controls.OfType<SetupAlarmControl>().Any());
                // quotes of the row come in while the dialog is open
                RobotUi.Until(() => kept[row.fKey.GetID()] != row);
                RobotUi.Run(delegate
                {
                    SetupAlarmControl setup = dialog.Controls.OfType<SetupAlarmControl>().Single();
                    // the under price box emptied: the over price rule after it is still taken
                    ((TextBox)RobotUi.Field(setup, "textBoxUnderPrice")).Text = "";
                    ((CheckBox)RobotUi.Field(setup, "cbOverPrice")).Checked = true;
                    ((TextBox)RobotUi.Field(setup, "textBoxOverPrice")).Text = "2";
                    dialog.Controls.OfType<Button>().First(b => b.Text == "確定").PerformClick();
                });

                DataRow raised = RobotUi.Until(() => alarms.Rows.Cast<DataRow>().FirstOrDefault(r => ((string)r["Message"]).EndsWith("大於設定價位 2")), 60000);
                Assert.Equal((int)AlarmMessage.States.OverPrice, Convert.ToInt32(raised["AlarmState"]));
            }
            finally
            {
                File.WriteAllText("UserChooseList.xml", lists);
                RobotUi.Run(delegate { quotes.Close(); RobotUi.Call(robot, "ReloadUserChooseList"); alarms.Clear(); });
            }
        }
    }
}
