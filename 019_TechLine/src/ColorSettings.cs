/*
 * Holds the chart's color palette as static fields, so every reader shares one process-wide set
 * and a change to any field affects all later drawing. LPoint.InitColor reads ColorPriceEqual and
 * ColorWaveBackground from here to reset the line-drawing colors.
 */
using System.Drawing;

namespace TechLine
{
    /// <summary>
    /// Every color is fully opaque except ColorCrossCursor, whose alpha of 160 makes the cursor
    /// translucent over the chart.
    /// </summary>
    public class ColorSettings
    {
        /// <summary>
        /// All members are static, so an instance carries no state of its own.
        /// </summary>
        public ColorSettings(){}
        //背景色彩
        public static Color ColorBackground = Color.FromArgb(251, 222, 194);
        //豬肝區背景顏色
        public static Color ColorWaveBackground = Color.FromArgb(255, 255, 255);
        //標題與工具區的橫列區
        public static Color ColorTitleBackground = Color.FromArgb(255, 204, 0);
        //實盤狀態下
        public static Color ColorTitleBackgroundRealTime = Color.FromArgb(251, 158, 194);
        //標題色彩
        public static Color ColorTitleText = Color.FromArgb(0, 0, 0);
        //提示文字色彩
        public static Color ColorInfoText = Color.FromArgb(51, 51, 51);
        //子標題(日期時間)色彩
        public static Color ColorSonTitleText = Color.FromArgb(51, 51, 51);
        //圖快四周框線色彩
        public static Color ColorWaveFrame = Color.FromArgb(102, 102, 102);
        //價位等寬橫線(外盤比、當沖率那幾條)
        public static Color ColorPriceMarkLine = Color.FromArgb(238, 238, 238);
        //價位等對數橫線
        public static Color ColorPriceMarkLineLog = Color.FromArgb(238, 238, 238);
        //價位標示字母
        public static Color ColorPriceMarkText = Color.FromArgb(51, 51, 51);
        //線色:升(低線不減)
        public static Color ColorPriceUp = Color.FromArgb(204, 0, 0);
        //線色:降(低線減)
        public static Color ColorPriceDown = Color.FromArgb(51, 102, 0);
        //線色:目前段線
        public static Color ColorPriceEqual = Color.FromArgb(0, 102, 204);
        //線色:最高線
        public static Color ColorPriceHigh = Color.FromArgb(32, 32, 32);
        //線色:最低線
        public static Color ColorPriceLow = Color.FromArgb(32, 32, 32);
        //線色:前一收盤價線
        public static Color ColorSPE = Color.FromArgb(255, 255, 255);
        //時間等寬網格線
        public static Color ColorDateTimeLine = Color.FromArgb(221, 221, 221);
        //時間等對數網格線
        public static Color ColorDateTimeLineLog = Color.FromArgb(221, 221, 221);
        //時間標示字母
        public static Color ColorDateTimeText = Color.FromArgb(51, 51, 51);
        //時間外框字
        public static Color ColorDateTimeTextOuter = Color.FromArgb(255, 255, 255);
        //時間內框字
        public static Color ColorDateTimeTextInner = Color.FromArgb(170, 0, 0);
        //十字游標
        public static Color ColorCrossCursor = Color.FromArgb(160, 8, 153, 208);
        //線型:正弦線
        public static Color ColorSineLine = Color.FromArgb(255, 0, 255);
        /// <summary>
        /// Five named colors in a fixed order; an index outside 0 to 4 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static Color[] ColorTechLine = { Color.Orange, Color.Purple, Color.Green, Color.Blue, Color.DarkGray };
        /// <summary>
        /// Shared display toggle that starts true; because it is static, it applies to every chart
        /// at once.
        /// </summary>
        public static bool m_bDisplayMarkLine = true;
    }
}
