using System;
using System.Linq;
using System.Windows.Forms;
using TechLine;
using Xunit;

namespace Tests
{
    // 019 TechLine as RobotForm opens it (技術線圖, OpenTechlineControlForm): the minute chart takes the
    // history file, then the K-line request's bars of today, and its last bar follows the quotes.
    [Collection("Session")]
    public class ChartLiveBarsTests
    {
        [Fact]
        public void MinuteChartFollowsTheQuotes()
        {
            var robot = RobotSession.Main;
            Form[] before = RobotUi.Run(() => robot.OwnedForms);
            RobotUi.Run(delegate { RobotUi.Call(robot, "OpenTechlineControlForm"); });
            Form form = RobotUi.Until(() => robot.OwnedForms.Except(before).FirstOrDefault());
            try
            {
                TechLineControl chart = RobotUi.Run(() => RobotUi.Descendant<TechLineControl>(form));
                Func<PowClass> pow = () => (PowClass)RobotUi.Field(chart, "PowPoint");
                // today's bars are live (the history file does not hold the chart's date)
                RobotUi.Until(delegate
                {
                    PowClass p = pow();
                    return p != null && p.Realtime && p.Count > 0 && p[p.Count - 1].Date == p.Head.Date;
                }, 60000);
                // the stand-in trades every second: the day's volume in the bars grows
                long volume = RobotUi.Run(() => Enumerable.Range(0, pow().Count).Sum(i => pow()[i].Date == pow().Head.Date ? pow()[i].volumn : 0));
                RobotUi.Until(() => Enumerable.Range(0, pow().Count).Sum(i => pow()[i].Date == pow().Head.Date ? pow()[i].volumn : 0) > volume);
            }
            finally
            {
                RobotUi.Run(() => form.Close());
            }
        }
    }
}
