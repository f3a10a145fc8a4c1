/*
 * Records one user-drawn chart line as up to three time/price points, plus a line type and a
 * color. It also hands out a rotating pen color to successive lines. The two-point constructor and
 * SetEndPoint keep the start left of the end, then pick a fresh random color into the static
 * NowColor. InitColor resets NowColor and the contrast background from ColorSettings.
 */
using System;
using System.Drawing;

namespace TechLine
{
    [Serializable()]
    class LPoint
    {
        public enum LineTypes { None = 0, FreeLine, PricedLine, Horizontal, Rail, Rail2, GoldenSection, GoldenWave, GoldenArc, Select }
        LineTypes m_Type = LineTypes.None;
        public LineTypes Type { get { return this.m_Type; } }
        DateTime m_StartDateTime = DateTime.MinValue;
        public DateTime StartTime { get { return this.m_StartDateTime; } }
        double m_StartPrice = double.NaN;
        public double StartPrice { get { return this.m_StartPrice; } }
        /// <summary>
        /// End and out points start as MinValue times and NaN prices until they are set.
        /// </summary>
        DateTime m_EndDateTime = DateTime.MinValue;
        public DateTime EndTime { get { return this.m_EndDateTime; } }
        double m_EndPrice = double.NaN;
        public double EndPrice { get { return this.m_EndPrice; } }
        DateTime m_OutDateTime = DateTime.MinValue;
        public DateTime OutTime { get { return this.m_OutDateTime; } }
        double m_OutPrice = double.NaN;
        public double OutPrice { get { return this.m_OutPrice; } }
        Color m_Color = Color.Black;
        public Color Color { get { return this.m_Color; } }
        //****顏色*********************
        public static Color NowColor = Color.Black;
        public static Color NowBGColor = Color.White;
        //*************************
        bool m_Selected = false;
        public bool Selected
        {
            get { return m_Selected; }
            set { m_Selected = value; }
        }
        /// <summary>
        /// The seed is the tick count reduced below int.MaxValue so that it fits the int parameter;
        /// the generator is static and shared by all lines.
        /// </summary>
        static Random rd = new Random((int)(DateTime.Now.Ticks % 2147483647L));

        //一個點指標
        public LPoint(LineTypes type, DateTime ST, double SP)
        {
            this.m_Type = type;
            // Takes the current shared color without rotating it, so a one-point marker does not
            // advance the color sequence.
            this.m_Color = NowColor;
            this.m_StartDateTime = ST;
            this.m_StartPrice = SP;
        }

        //兩點直線
        public LPoint(LineTypes type, DateTime ST, double SP, DateTime ET, double EP)
        {
            this.m_Type = type;
            this.m_Color = NowColor;
            this.m_StartDateTime = ST;
            this.m_StartPrice = SP;
            this.m_EndDateTime = ET;
            this.m_EndPrice = EP;
            ChangeStartEnd();
            // The color was captured above before this rotation, so this line keeps the old
            // NowColor and the next line gets the new one.
            ChangeColor();//****顏色*********************
        }

        public void SetEndPoint(DateTime ET, double EP)
        {
            this.m_EndDateTime = ET;
            this.m_EndPrice = EP;
            ChangeStartEnd();
            //****顏色*********************
            ChangeColor();
        }
        public void SetOutPoint(DateTime OT, double OP)
        {
            this.m_OutDateTime = OT;
            this.m_OutPrice = OP;
        }
        private void ChangeStartEnd()
        {
            //順序為靠左至靠右
            if (this.m_StartDateTime.CompareTo(this.m_EndDateTime) > 0)
            {
                DateTime tempST = this.m_StartDateTime;
                double tempSP = this.m_StartPrice;
                this.m_StartDateTime = this.m_EndDateTime;
                this.m_StartPrice = this.m_EndPrice;
                this.m_EndDateTime = tempST;
                this.m_EndPrice = tempSP;
            }
        }
        //****顏色*********************
        static void ChangeColor()
        {
            bool finded = false;
            int count = 0;
            Color newColor;
            do
            {
                // Next gives a random 24-bit RGB value; OR-ing in 0xA0000000 sets alpha to 160,
                // and the cast keeps that 32-bit pattern as an ARGB int.
                newColor = Color.FromArgb((int)(rd.Next(0x01000000) | 0xA0000000L));
                // Accepts a color well apart from the background (brightness gap over 0.05,
                // saturation gap over 0.4) that also differs at least slightly from the current
                // pen.
                if (Math.Abs(newColor.GetBrightness() - NowBGColor.GetBrightness()) > 0.05 && Math.Abs(newColor.GetSaturation() - NowBGColor.GetSaturation()) > 0.4
                    && Math.Abs(NowColor.GetBrightness() - newColor.GetBrightness()) > 0.01 && Math.Abs(NowColor.GetSaturation() - newColor.GetSaturation()) > 0.05)
                {
                    finded = true;
                    break;
                }
                count++;
            } while (!finded && count < 100);

            // After 100 rejected tries NowColor is left unchanged, so consecutive lines may share
            // a color.
            if (finded && !newColor.Equals(null))
                NowColor = newColor;
        }

        //重新啟動所有畫線功能，初始時的畫線顏色
        public static void InitColor()
        {
           NowColor = ColorSettings.ColorPriceEqual; 
           NowBGColor = ColorSettings.ColorWaveBackground;
        }
    }
}
