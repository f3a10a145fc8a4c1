using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace DALREBEX.FUNCTION
{
    /// <summary>
    /// A note kept in a grid cell's UserData; CellNoteManager shows it when the mouse is over the cell.
    /// </summary>
    public class CellNote
    {
        private string m_text;

        public CellNote(string text)
        {
            m_text = text;
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public override string ToString()
        {
            return m_text;
        }
    }

    /// <summary>
    /// Shows the CellNote of the cell under the mouse as a tool tip, and hides it when the mouse
    /// moves to a cell without one or leaves the grid.
    /// </summary>
    public class CellNoteManager
    {
        private C1FlexGrid _flex;
        private ToolTip _tip = new ToolTip();
        private int _row = -1;
        private int _col = -1;

        public CellNoteManager(C1FlexGrid flex)
        {
            _flex = flex;
            _flex.MouseMove += new MouseEventHandler(_flex_MouseMove);
            _flex.MouseLeave += new EventHandler(_flex_MouseLeave);
        }

        private void _flex_MouseMove(object sender, MouseEventArgs e)
        {
            int row = _flex.MouseRow;
            int col = _flex.MouseCol;
            if (row == _row && col == _col)
                return;
            _row = row;
            _col = col;
            CellNote note = null;
            if (row >= 0 && col >= 0 && row < _flex.Rows.Count && col < _flex.Cols.Count)
                note = _flex.GetCellRange(row, col).UserData as CellNote;
            if (note != null)
                _tip.Show(note.Text, _flex, e.X + 12, e.Y + 12);
            else
                _tip.Hide(_flex);
        }

        private void _flex_MouseLeave(object sender, EventArgs e)
        {
            _row = -1;
            _col = -1;
            _tip.Hide(_flex);
        }
    }
}
