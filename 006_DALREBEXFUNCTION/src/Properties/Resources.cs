using System.Drawing;

namespace DALREBEX.FUNCTION.Properties
{
    /// <summary>
    /// The images of the DALREBEX.FUNCTION resources (Resources.resx is not in the parts). Each is a
    /// blank transparent placeholder of the size the controls draw it at, made once.
    /// </summary>
    internal class Resources
    {
        private static Bitmap m_buy, m_reload1, m_move_task_up, m_move_task_down;
        private static Bitmap m_DropDownU, m_DropDownH, m_DropDownD, m_TransparentRectU;

        private static Bitmap Blank(ref Bitmap bmp, int width, int height)
        {
            if (bmp == null)
            {
                bmp = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(Color.Transparent);
            }
            return bmp;
        }

        internal static Bitmap buy { get { return Blank(ref m_buy, 16, 16); } }
        internal static Bitmap reload1 { get { return Blank(ref m_reload1, 16, 16); } }
        internal static Bitmap move_task_up { get { return Blank(ref m_move_task_up, 16, 16); } }
        internal static Bitmap move_task_down { get { return Blank(ref m_move_task_down, 16, 16); } }
        internal static Bitmap DropDownU { get { return Blank(ref m_DropDownU, 19, 19); } }
        internal static Bitmap DropDownH { get { return Blank(ref m_DropDownH, 19, 19); } }
        internal static Bitmap DropDownD { get { return Blank(ref m_DropDownD, 19, 19); } }
        internal static Bitmap TransparentRectU { get { return Blank(ref m_TransparentRectU, 16, 16); } }
    }
}
