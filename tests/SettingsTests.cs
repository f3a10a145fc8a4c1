/*
 * Checks the settings files and helpers the main window relies on at start: AppSets saved and read
 * back from a temporary copy, the market list read from Data\Market.xml, and the NTP client asked
 * for the time on this machine, with a time server and with none.
 */
using System;
using System.IO;
using DALREBEX.ETCLibrary;
using Jalnotec.Common;
using Jalnotec.Stocks;
using Xunit;

namespace Tests
{
    // The run folder's settings as RobotForm reads them at start (RobotForm.InitAndLogout.cs, RobotForm.FormLoad.cs) and writes
    // them from its option dialogs (RobotForm.LayoutAndClosing.cs).
    [Collection("Session")]
    public class SettingsTests
    {
        /// <summary>
        /// Runs once before this class's tests, so the relative Data paths resolve in the test
        /// output folder.
        /// </summary>
        static SettingsTests()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        [Fact]
        public void AppSetsSavedAndLoadedBack()
        {
            // A uniquely named temporary copy leaves the run folder's AppSets.xml unchanged.
            string file = Path.Combine(Path.GetTempPath(), "AppSets-" + Guid.NewGuid().ToString("N") + ".xml");
            File.Copy(Path.Combine("Data", "AppSets.xml"), file);
            float size = AppSets.QuotationBoardFontSize;
            try
            {
                AppSets app = AppSets.LoadXml(file);
                // Both values are flipped from what the file holds, so equality after reloading
                // proves they were written, not left at their defaults.
                bool dde = !app.EnableDDE;
                string state = app.CloseWindowState == "Minimized" ? "Normal" : "Minimized";
                app.EnableDDE = dde;
                app.CloseWindowState = state;
                AppSets.QuotationBoardFontSize = 12F;
                AppSets.WriteXml(file, app);

                // QuotationBoardFontSize is static: written as 12, set to 9 before loading, so
                // reading 12 back shows LoadXml takes it from the file.
                AppSets.QuotationBoardFontSize = 9F;
                AppSets back = AppSets.LoadXml(file);
                Assert.Equal(dde, back.EnableDDE);
                Assert.Equal(state, back.CloseWindowState);
                Assert.Equal(12F, AppSets.QuotationBoardFontSize);
            }
            finally
            {
                // The static is put back because other tests in the collection share it.
                AppSets.QuotationBoardFontSize = size;
                File.Delete(file);
            }
        }

        [Fact]
        public void MarketListNamesItsExchangesAndHotMonths()
        {
            FutureMarkets.ReadXml("Data\\Market.xml");
            MarketItem first = (MarketItem)FutureMarkets.Items[0];
            Assert.Equal(new[] { "TIM" }, first.ID);
            Assert.True(first.Hot);
            bool us = false;
            foreach (MarketItem m in FutureMarkets.Items)
                if (m.Name == "CME  芝加哥商業交易所" && m.ID[0] == "10") { us = true; Assert.False(m.Hot); }
            Assert.True(us);
        }

        [Fact]
        public void NtpServerAnswersWithTheTime()
        {
            NTPClient ntp = new NTPClient("127.0.0.1");
            Assert.True(ntp.Connect("127.0.0.1"));
            double ms;
            Assert.True(ntp.RequestTime(out ms));
            Assert.InRange(Math.Abs(ms), 0, 5000);
            Assert.InRange((ntp.TransmitTimestamp - DateTime.Now).TotalSeconds, -5, 5);
        }

        [Fact]
        public void NtpRequestWithNoServerFailsWithoutOffset()
        {
            NTPClient ntp = new NTPClient("127.0.0.1");
            // With nothing answering on this port, Connect still returns true; only RequestTime,
            // bounded by the 1000 ms TimeOut, reports the failure and leaves the offset at 0.
            ntp.Port = 9;
            ntp.TimeOut = 1000;
            Assert.True(ntp.Connect("127.0.0.1"));
            double ms;
            Assert.False(ntp.RequestTime(out ms));
            Assert.Equal(0, ms);
        }
    }
}
