/*
 * Label used as a toolbar button: it docks left, is 72 pixels wide and shows a hand cursor.
 */
using System.Windows.Forms;

namespace Robot
{
    /// <summary>
    /// 工具列按鈕：由 InitalToolBar 建立並加入 panelToolBar，依序靠左排列
    /// </summary>
    public class ToolBarButton : Label
    {
        public ToolBarButton()
        {
            this.Dock = DockStyle.Left;
            this.Width = 72;
            this.Cursor = Cursors.Hand;
        }
    }
}
