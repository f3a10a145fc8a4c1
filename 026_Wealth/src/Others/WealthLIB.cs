/*
 * Two static helpers: one copies an image into an icon, the other parses an integer and falls back
 * to a given value instead of throwing.
 */
using System;
using System.Drawing;
using System.Diagnostics;

namespace Wealth.Others
{
    public class WealthLIB
    {
        public static Icon ImageToIcon(Image img)
        {
            // Redraws the image at its own size onto a new bitmap and builds the icon from that
            // bitmap's icon handle.
            Bitmap bmp = new Bitmap(img.Width, img.Height);
            Graphics g = Graphics.FromImage(bmp);
            g.DrawImage(img, 0, 0, img.Width, img.Height);
            return Icon.FromHandle(bmp.GetHicon());
        } //ImageToIcon

        public static int StringToInteger(string val, int def)
        {
            try
            {
                // Convert.ToInt32 returns 0 for null. Text such as "abc", or a value outside the
                // Int32 range, throws and returns def instead.
                return Convert.ToInt32(val);
            } //try
            catch (Exception e)
            {
                Debug.WriteLine("StringToInteger Exception, val=" + val + " Usingd Default Value " + def.ToString() +
                    " Exception Message=" + e.Message);
                return def;
            } //catch
        } //StringToInteger

    } //class WealthLIB
}
