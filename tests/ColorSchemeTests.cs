/*
 * Clicks the Green and then the Red display-style menu item and checks that an open quote board
 * list and an open option board take the back colours of the matching Data/Colors*.xml file.
 * Colours come from the file through LINQ to XML and from the boards' private controls through
 * reflection, and they are compared as ARGB values. The finally block puts back the earlier colour
 * file and closes the windows, so later tests in the Session collection start from the same state.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Jalnotec.Common;
using Jalnotec.UI;
using Xunit;

namespace Tests
{
    // The view menu's display styles (顯示風格, RobotForm.OpenWindows.cs): each item names a Data\Colors*.xml
    // file that RenewColors (RobotForm.PanelsAndMenus.cs) reads into 025 Colors and pushes to the open quote
    // boards (SetupColor) and option boards (ChangeDisplayColors).
    [Collection("Session")]
    public class ColorSchemeTests
    {
        // the file's colour of that name (rows Name, A, R, G, B)
        internal static Color FileColor(string file, string name)
        {
            // Single throws when the name is missing or appears twice; each component is read as
            // an int from its element's text.
            XElement c = XDocument.Load(file).Root.Elements("Color").Single(e => (string)e.Element("Name") == name);
            return Color.FromArgb((int)c.Element("A"), (int)c.Element("R"), (int)c.Element("G"), (int)c.Element("B"));
        }

        private static Color Back<T>(T control, string field)
        {
            // GetField finds only private fields declared on T itself, so T must be the control
            // class that declares the field.
            return ((Control)typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control)).BackColor;
        }

        [Fact]
        public void DisplayStyleItemPaintsTheOpenBoardsWithItsFilesColours()
        {
            Robot.RobotForm robot = RobotSession.Main;
            // Restored in finally through RenewColors, so later tests see the colour file that was
            // in use before this test.
            string before = AppSets.ColorFileName;
            // an alarm window closed before is no longer painted (RenewColors walks the open ones)
            Form alarms = RobotWindowsTests.Open("警示視窗", "Jalnotec.UI.AlarmGrid");
            RobotUi.Run(() => alarms.Close());
            Form quotes = RobotWindowsTests.Open("行情表", "Jalnotec.UI.QuotationBoardList");
            Form options = RobotWindowsTests.Open("選擇權月份報價", "Jalnotec.UI.OptionPriceBoard");
            try
            {
                QuotationBoardList list = RobotUi.Run(() => RobotUi.Descendant<QuotationBoardList>(quotes));
                OptionPriceBoard board = RobotUi.Run(() => RobotUi.Descendant<OptionPriceBoard>(options));
                // The styles run in turn, so the second click must replace the colours the first
                // one set.
                foreach (string style in new[] { "Green", "Red" })
                {
                    RobotUi.Run(() => ((MenuItem)RobotUi.Field(robot, "mItemViewDisplayStyle" + style)).PerformClick());
                    string file = "Data/Colors" + style + ".xml";

                    Color[] shown = RobotUi.Run(() => new[]
                    {
                        Back(list, "labQuotationTitle"), list.qbc.BackColor,
                        Back(board, "labQuotationTitle"), Back(board, "titleName"), Back(board, "panelName"), board.BackColor,
                    });
                    Color[] inFile = new[] { "ControlTitleLabelBack", "RowEvenBack",
                        "OptionControlTitleBack", "OptionHeadDescriptionBack", "OptionBack", "OptionRowOddSellBack" }
                        .Select(n => FileColor(file, n)).ToArray();
                    // Compared by ToArgb because Color equality also weighs the colour's name; the
                    // two arrays pair up by position.
                    Assert.Equal(inFile.Select(c => c.ToArgb()), shown.Select(c => c.ToArgb()));
                }
            }
            finally
            {
                RobotUi.Run(delegate
                {
                    RobotUi.Call(robot, "RenewColors", before);
                    quotes.Close();
                    options.Close();
                });
            }
        }
    }
}
