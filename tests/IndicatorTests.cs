using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TechLine;
using Xunit;
using System.Drawing;

namespace Tests
{
    // 019 TechLine: the indicator panes of a chart (SonWindow), computed when the chart's timer redraws
    // them over the bars PowClass holds. The chart is a TechLineControl in a form, as TechlineControl_Form
    // hosts it, with no commodity (no socket, no history download); its bars come from 0xFD K-line frames.
    [Collection("Session")]
    public class IndicatorTests
    {
        private static byte[] Head(byte code)
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write((byte)0xF8); w.Write(code);
            w.Write(17500); w.Write((sbyte)0); w.Write(20270105);
            w.Write(new byte[] { 8, 45, 13, 45, 0, 0, 0, 0 });
            w.Write(new byte[20]);
            w.Write((byte)0); w.Write((byte)1);
            return m.ToArray();
        }

        // one finished minute bar: open, high, low, close, reference (the previous close), volume
        internal static byte[] Bar(byte code, int hh, int mm, int o, int h, int l, int c, int r, int qty)
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write((byte)0xFD); w.Write(code);
            w.Write((byte)hh); w.Write((byte)mm);
            w.Write(o); w.Write(h); w.Write(l); w.Write(c); w.Write(r); w.Write(qty);
            return m.ToArray();
        }

        // six one-minute bars from 8:45; close minus reference: +10, +15, -10, +20, -5, +25
        internal static PowClass SixBars(int interval)
        {
            FutureKey key = new FutureKey("TIM", "FITX", 'N', 2027, 1, 0, false);
            PowClass pow = new PowClass(key, PowClass.TimeTypes.OneMinute, interval, "FITX");
            byte code = (byte)'A';
            pow.ReceiveData(Head(code));
            pow.ReceiveData(Bar(code, 8, 45, 17500, 17520, 17490, 17510, 17500, 5));
            pow.ReceiveData(Bar(code, 8, 46, 17510, 17530, 17500, 17525, 17510, 3));
            pow.ReceiveData(Bar(code, 8, 47, 17525, 17530, 17505, 17515, 17525, 4));
            pow.ReceiveData(Bar(code, 8, 48, 17515, 17540, 17510, 17535, 17515, 2));
            pow.ReceiveData(Bar(code, 8, 49, 17535, 17545, 17520, 17530, 17535, 6));
            pow.ReceiveData(Bar(code, 8, 50, 17530, 17560, 17525, 17555, 17530, 1));
            pow.ComputeData();
            return pow;
        }

        private static float[][] Pane(TechLineControl chart, TechTypes type)
        {
            foreach (object sw in (ArrayList)RobotUi.Field(chart, "m_SonWindowList"))
                if ((TechTypes)sw.GetType().GetProperty("Type").GetValue(sw, null) == type)
                    return (float[][])sw.GetType().GetField("data", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sw);
            return null;
        }

        private static void Equal(double[] expected, float[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], actual[i], 0.01);
        }

        [Fact]
        public void RsiAndKdPanesAreComputedOverTheBars()
        {
            PowClass pow = SixBars(1);
            Assert.Equal(6, pow.Count);
            Form form = null;
            try
            {
                TechLineControl chart = RobotUi.Run(delegate
                {
                    TechLineControl c = InForm(out form);
                    TechLineParameter p = new TechLineParameter();
                    p.RSI = new short[] { 3, 0, 0, 0, 0 };
                    p.KD = new short[] { 3, 3 };
                    c.GetTechLineParameter = p;
                    c.SonWindows = new TechTypes[] { TechTypes.RSI, TechTypes.KD };
                    c.SonWindowsCount = 2;
                    // the bars as the chart's PowPoint, then its handler of PowClass.DataRefreshEvent
                    c.GetType().GetField("PowPoint", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, pow);
                    RobotUi.Call(c, "PowPoint_DataRefreshEvent");
                    return c;
                });
                float[][] kd = RobotUi.Until(() => Pane(chart, TechTypes.KD)[1] != null ? Pane(chart, TechTypes.KD) : null);
                float[][] rsi = RobotUi.Until(() => Pane(chart, TechTypes.RSI)[0] != null ? Pane(chart, TechTypes.RSI) : null);

                // RSI(3) = sum of rises / (sum of rises + sum of falls) * 100 over the last 3 bars, 50 before
                Equal(new double[] { 50, 50, 25.0 / 35 * 100, 35.0 / 45 * 100, 20.0 / 35 * 100, 45.0 / 50 * 100 }, rsi[0]);

                // RSV(3) = (close - lowest low) / (highest high - lowest low) * 100 over the last 3 bars:
                // 25/40, 35/40, 25/40, 45/50 -> 62.5, 87.5, 62.5, 90; K = RSV/3 + K'*2/3 and
                // D = K/3 + D'*2/3, both 50 before: K 62.5/3 + 50*2/3 = 54.167, D 54.167/3 + 50*2/3 = 51.389 ...
                Equal(new double[] { 50, 50, 54.167, 65.278, 64.352, 72.901 }, kd[0]);
                Equal(new double[] { 50, 50, 51.389, 56.019, 58.796, 63.498 }, kd[1]);
            }
            finally
            {
                if (form != null) RobotUi.Run(delegate { form.Close(); form.Dispose(); });
            }
        }

        // 019 TechLine drawing tools (right-click menu 繪製線圖, then clicks on the chart) and 清除切線. The
        // chart is a TechLineControl in a form, as TechlineControl_Form hosts it, with bars from K-line frames.
        private static void Menu(TechLineControl c, string item)
        {
            typeof(TechLineControl).GetMethod(item + "_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { null, EventArgs.Empty });
        }

        // a TechLineControl filling a shown form, as TechlineControl_Form hosts it (on the UI thread)
        private static TechLineControl InForm(out Form form)
        {
            form = new Form();
            form.ShowInTaskbar = false;
            form.Size = new Size(640, 480);
            TechLineControl c = new TechLineControl();
            c.Dock = DockStyle.Fill;
            form.Controls.Add(c);
            form.Show();
            return c;
        }

        private static void Mouse(TechLineControl c, string handler, int x, int y)
        {
            typeof(TechLineControl).GetMethod("TechLineControl_" + handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { c, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void ClearLinesItemRemovesTheDrawnLine()
        {
            PowClass pow = IndicatorTests.SixBars(1);
            Form form = null;
            try
            {
                TechLineControl chart = RobotUi.Run(delegate
                {
                    TechLineControl c = InForm(out form);
                    c.GetType().GetField("PowPoint", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, pow);
                    RobotUi.Call(c, "PowPoint_DataRefreshEvent");
                    return c;
                });
                // the chart's plot area once it has been laid out and drawn
                Rectangle wave = (Rectangle)RobotUi.Until(delegate
                {
                    Rectangle r = (Rectangle)RobotUi.Field(chart.MainWin, "m_rectWave");
                    return r.Width > 50 && r.Height > 50 && RobotUi.Field(chart.MainWin, "PowPoint") != null ? (object)r : null;
                });
                Func<ArrayList> lines = () => (ArrayList)RobotUi.Call(chart.MainWin, "GetTechList");

                // 水平線, then one click over the bars
                RobotUi.Run(delegate
                {
                    Menu(chart, "menuItem8");
                    Mouse(chart, "MouseMove", wave.Right - 20, wave.Top + wave.Height / 2);
                    Mouse(chart, "MouseDown", wave.Right - 20, wave.Top + wave.Height / 2);
                });
                Assert.Equal(1, RobotUi.Run(() => lines().Count));

                // 清除切線
                RobotUi.Run(delegate { Menu(chart, "menuItem2"); });
                Assert.Equal(0, RobotUi.Run(() => lines().Count));
            }
            finally
            {
                if (form != null) RobotUi.Run(delegate { form.Close(); form.Dispose(); });
            }
        }

        // 019 TechLine: an indicator pane other than RSI/KD, chosen for the chart as the pane-title menu
        // does (SonWindows), computed when the chart redraws it. The chart is a TechLineControl in a form,
        // as TechlineControl_Form hosts it, with bars from 0xFD K-line frames.
        // the first line of the one pane of the given type over one-minute bars of open, high, low,
        // close, reference and volume, once the chart's timer has computed it
        private static float[] Pane(TechTypes type, TechLineParameter p, int[][] b)
        {
            PowClass pow = new PowClass(new FutureKey("TIM", "FITX", 'N', 2027, 1, 0, false), PowClass.TimeTypes.OneMinute, 1, "FITX");
            pow.ReceiveData(Head((byte)'A'));
            for (int i = 0; i < b.Length; i++)
                pow.ReceiveData(IndicatorTests.Bar((byte)'A', 8, 45 + i, b[i][0], b[i][1], b[i][2], b[i][3], b[i][4], b[i][5]));
            pow.ComputeData();
            Form form = null;
            try
            {
                TechLineControl chart = RobotUi.Run(delegate
                {
                    TechLineControl c = InForm(out form);
                    c.GetTechLineParameter = p;
                    c.SonWindows = new TechTypes[] { type };
                    c.SonWindowsCount = 1;
                    c.GetType().GetField("PowPoint", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, pow);
                    RobotUi.Call(c, "PowPoint_DataRefreshEvent");
                    return c;
                });
                return RobotUi.Until(delegate
                {
                    float[] d = ((float[][])RobotUi.Field(((ArrayList)RobotUi.Field(chart, "m_SonWindowList"))[0], "data"))[0];
                    return d != null && d.Length == b.Length && d[b.Length - 1] != 0 ? d : null;
                });
            }
            finally
            {
                if (form != null) RobotUi.Run(delegate { form.Close(); form.Dispose(); });
            }
        }

        [Fact]
        public void BrPaneTakesEachBarFromThePreviousClose()
        {
            // a futures reference (settlement) is not the previous close
            int[][] b = {
                new[] { 17500, 17520, 17490, 17510, 17500, 1 }, new[] { 17512, 17530, 17500, 17525, 17505, 1 },
                new[] { 17525, 17535, 17505, 17515, 17520, 1 }, new[] { 17515, 17540, 17510, 17535, 17518, 1 },
                new[] { 17535, 17545, 17520, 17530, 17530, 1 }, new[] { 17530, 17560, 17525, 17555, 17532, 1 } };
            TechLineParameter p = new TechLineParameter();
            p.BR = new short[] { 3 };
            float[] br = Pane(TechTypes.BR, p, b);
            // BR(3) = sum of (high - previous close) / sum of (reference - low) * 100 over the
            // last 3 bars; the first bar, with no previous close, takes its reference
            for (int j = 2; j < 6; j++)
            {
                double up = 0, down = 0;
                for (int i = j - 2; i <= j; i++)
                {
                    up += b[i][1] - (i > 0 ? b[i - 1][3] : b[i][4]);
                    down += b[i][4] - b[i][2];
                }
                Assert.Equal(up / down * 100, br[j], 0.01);
            }
        }

        [Fact]
        public void VrPaneHalvesOnlyTheUnchangedBarsVolume()
        {
            // close against reference: up, down, unchanged, up, unchanged, down
            int[][] b = {
                new[] { 17500, 17520, 17490, 17510, 17500, 5 }, new[] { 17510, 17530, 17500, 17505, 17510, 3 },
                new[] { 17505, 17530, 17500, 17505, 17505, 4 }, new[] { 17505, 17540, 17500, 17535, 17505, 2 },
                new[] { 17535, 17545, 17520, 17535, 17535, 6 }, new[] { 17535, 17560, 17525, 17530, 17535, 1 } };
            TechLineParameter p = new TechLineParameter();
            p.VR = new short[] { 3 };
            float[] vr = Pane(TechTypes.VR, p, b);
            // VR(3) = (up volume + unchanged volume / 2) / (down volume + unchanged volume / 2) * 100
            // over the last 3 bars
            for (int j = 2; j < 6; j++)
            {
                double up = 0, down = 0;
                for (int i = j - 2; i <= j; i++)
                {
                    if (b[i][3] > b[i][4]) up += b[i][5];
                    else if (b[i][3] < b[i][4]) down += b[i][5];
                    else { up += b[i][5] / 2.0; down += b[i][5] / 2.0; }
                }
                Assert.Equal(up / down * 100, vr[j], 0.01);
            }
        }

        // 019 TechLine: the price scale of a chart scrolled back into its bars covers the overlay lines it
        // draws (toolbar 一目均衡圖). The chart is a TechLineControl in a form, as TechlineControl_Form hosts
        // it, with bars from 0xFD K-line frames.
        [Fact]
        public void ScrolledBackScaleCoversTheLaggingLine()
        {
            // twelve bars about 17500; only bar 9 closes at 17400
            PowClass pow = new PowClass(new FutureKey("TIM", "FITX", 'N', 2027, 1, 0, false), PowClass.TimeTypes.OneMinute, 1, "FITX");
            pow.ReceiveData(Head((byte)'A'));
            for (int i = 0; i < 12; i++)
            {
                int c = i == 9 ? 17400 : 17500 + i % 3 * 5;
                pow.ReceiveData(IndicatorTests.Bar((byte)'A', 8, 45 + i, 17500, Math.Max(17500, c) + 10, Math.Min(17500, c) - 10, c, 17500, 1));
            }
            pow.ComputeData();
            Form form = null;
            try
            {
                TechLineControl chart = RobotUi.Run(delegate
                {
                    TechLineControl c = InForm(out form);
                    TechLineParameter p = new TechLineParameter();
                    p.IchimokuKinko = new short[] { 2, 3, 4 };
                    c.GetTechLineParameter = p;
                    // the overlay on, as its toolbar box sets it, and the view scrolled back to bar 7
                    // before the chart (redrawn by its timer thread) has the bars
                    c.MainWin.IchimokuKinkoHyoDraw = true;
                    c.MainWin.DataShowIndex = 7;
                    c.GetType().GetField("PowPoint", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, pow);
                    c.GetType().GetField("m_bMirrorModify", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, true);
                    return c;
                });
                // the lagging line (each close drawn 3 bars back) shows bar 9's 17400 over bar 6: the scale
                // reaches it (bars 0-7 reach down to 17490 alone, and bar 9 itself to 17390)
                RobotUi.Until(() => (float)RobotUi.Field(chart.MainWin, "MinPrice") == 17400);
            }
            finally
            {
                if (form != null) RobotUi.Run(delegate { form.Close(); form.Dispose(); });
            }
        }
    }
}
