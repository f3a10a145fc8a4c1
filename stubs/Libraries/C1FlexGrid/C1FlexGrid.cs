// Stand-in for ComponentOne C1.Win.C1FlexGrid (the C1FlexGrid grid control), written from the
// calls made by 006 Flash5, 014 QuoteWave and 009 ReportGrid: a Control that holds rows, columns,
// cells and named styles, draws them (raising OwnerDrawCell when DrawMode is OwnerDraw), scrolls,
// hit-tests, tracks the cursor cell and can show a DataView/DataTable bound through DataSource.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// Imitates the C1FlexGrid grid control as a Control that keeps cell values, per-cell user data
    /// and per-cell styles in row lists, which the row and column collections grow and shrink
    /// through the Cells* callbacks. It paints the scrolling cells first and then the frozen bands
    /// over them with its own two scroll bars, tracks the cursor, selection and mouse cell, and
    /// lets the mouse resize columns and rows. It also copies a bound DataView into the cells and
    /// writes edits back. Named styles inherit empty colours and fonts from Normal, and text
    /// round-trips through StyleInfo and ColumnInfo.
    /// </summary>
    public enum DrawModeEnum { Normal, OwnerDraw }
    public enum DisplayEnum { Normal, TextOnly, ImageOnly, Overlay, Stack, None }
    public enum TextAlignEnum { LeftTop, LeftCenter, LeftBottom, CenterTop, CenterCenter, CenterBottom, RightTop, RightCenter, RightBottom, GeneralTop, GeneralCenter, GeneralBottom }
    public enum AllowResizingEnum { None, Columns, Rows, Both, ColumnsUniform, RowsUniform, BothUniform }
    public enum AllowDraggingEnum { None, Columns, Rows, Both }
    public enum AllowSortingEnum { None, SingleColumn, MultiColumn }
    public enum FocusRectEnum { None, Light, Heavy, Solid, Raised, Inset }
    public enum HighLightEnum { Never, Always, WithFocus }
    public enum KeyActionEnum { None, MoveDown, MoveAcross, MoveAcrossOut }
    public enum SelectionModeEnum { Default, Cell, CellRange, Row, RowRange, Column, ColumnRange, ListBox }
    public enum AggregateEnum { None, Clear, Sum, Percent, Count, Average, Max, Min, Std, Var, StdPop, VarPop }
    public enum HitTestTypeEnum { None, Cell, ColumnHeader, RowHeader, ColumnResize, RowResize }

    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);
    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    /// <summary>Border line of a style.</summary>
    public class CellBorder
    {
        private Color _color = Color.Silver;
        private int _width = 1;
        internal CellBorder() { }
        public Color Color { get { return _color; } set { _color = value; } }
        public int Width { get { return _width; } set { _width = value; } }
    }

    /// <summary>A named look for cells: colours, font, alignment, border.</summary>
    public class CellStyle
    {
        private string _name;
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;
        private Font _font;
        private TextAlignEnum _textAlign = TextAlignEnum.GeneralCenter;
        private bool _wordWrap;
        private readonly CellBorder _border = new CellBorder();
        internal CellStyle _basedOn;
        internal C1FlexGridBase _grid;

        internal CellStyle(string name) { _name = name; }

        public string Name { get { return _name; } }
        public Color BackColor
        {
            get { return _backColor.IsEmpty && _basedOn != null ? _basedOn.BackColor : _backColor; }
            set { _backColor = value; Changed(); }
        }
        public Color ForeColor
        {
            get { return _foreColor.IsEmpty && _basedOn != null ? _basedOn.ForeColor : _foreColor; }
            set { _foreColor = value; Changed(); }
        }
        public Font Font
        {
            get { return _font == null && _basedOn != null ? _basedOn.Font : _font; }
            set { _font = value; Changed(); }
        }
        public TextAlignEnum TextAlign { get { return _textAlign; } set { _textAlign = value; Changed(); } }
        public bool WordWrap { get { return _wordWrap; } set { _wordWrap = value; Changed(); } }
        private DisplayEnum _display = DisplayEnum.Normal;
        /// <summary>
        /// Render never reads Display, so text (and any owner-drawn image) shows whatever this is
        /// set to; in the library the value chooses text, image or both, and None shows neither.
        /// </summary>
        public DisplayEnum Display { get { return _display; } set { _display = value; Changed(); } }
        public CellBorder Border { get { return _border; } }

        private void Changed() { if (_grid != null) _grid.Invalidate(); }

        /// <summary>Draws a cell with this style: background, text, right and bottom border.</summary>
        public void Render(Graphics g, Rectangle rc, string text)
        {
            Color back = BackColor.IsEmpty ? SystemColors.Window : BackColor;
            using (SolidBrush b = new SolidBrush(back)) g.FillRectangle(b, rc);
            if (!string.IsNullOrEmpty(text))
            {
                Font f = Font ?? Control.DefaultFont;
                Color fore = ForeColor.IsEmpty ? SystemColors.WindowText : ForeColor;
                TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
                if (!_wordWrap) flags |= TextFormatFlags.SingleLine;
                else flags |= TextFormatFlags.WordBreak;
                string a = _textAlign.ToString();
                bool general = a.StartsWith("General");
                double dummy;
                if (a.StartsWith("Left") || (general && !double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out dummy))) flags |= TextFormatFlags.Left;
                else if (a.StartsWith("Center")) flags |= TextFormatFlags.HorizontalCenter;
                else flags |= TextFormatFlags.Right;
                if (a.EndsWith("Top")) flags |= TextFormatFlags.Top;
                else if (a.EndsWith("Bottom")) flags |= TextFormatFlags.Bottom;
                else flags |= TextFormatFlags.VerticalCenter;
                Rectangle inner = Rectangle.Inflate(rc, -2, 0);
                TextRenderer.DrawText(g, text, f, inner, fore, flags);
            }
            using (Pen p = new Pen(_border.Color.IsEmpty ? Color.Silver : _border.Color, Math.Max(1, _border.Width)))
            {
                g.DrawLine(p, rc.Right - 1, rc.Top, rc.Right - 1, rc.Bottom - 1);
                g.DrawLine(p, rc.Left, rc.Bottom - 1, rc.Right - 1, rc.Bottom - 1);
            }
        }

        internal void CopyFrom(CellStyle s)
        {
            _backColor = s._backColor; _foreColor = s._foreColor; _font = s._font;
            _textAlign = s._textAlign; _wordWrap = s._wordWrap;
            _border.Color = s._border.Color; _border.Width = s._border.Width;
        }

        /// <summary>Sets one property from text, as StyleInfo writes it ("Name:Value").</summary>
        internal void SetProperty(string key, string value)
        {
            try
            {
                switch (key.Trim())
                {
                    case "BackColor": _backColor = ParseColor(value); break;
                    case "ForeColor": _foreColor = ParseColor(value); break;
                    case "Font": _font = (Font)new FontConverter().ConvertFromInvariantString(value); break;
                    case "TextAlign": _textAlign = (TextAlignEnum)Enum.Parse(typeof(TextAlignEnum), value.Trim(), true); break;
                    case "WordWrap": _wordWrap = bool.Parse(value.Trim()); break;
                    case "Border":
                        foreach (string part in value.Split(','))
                        {
                            Color c;
                            if (TryColor(part, out c)) _border.Color = c;
                        }
                        break;
                }
            }
            catch (Exception) { }
        }

        private static bool TryColor(string s, out Color c)
        {
            c = Color.Empty;
            try { c = ParseColor(s); return !c.IsEmpty; } catch (Exception) { return false; }
        }

        private static Color ParseColor(string s)
        {
            s = s.Trim();
            string[] n = s.Split(',');
            if (n.Length == 3) return Color.FromArgb(int.Parse(n[0]), int.Parse(n[1]), int.Parse(n[2]));
            if (n.Length == 4) return Color.FromArgb(int.Parse(n[0]), int.Parse(n[1]), int.Parse(n[2]), int.Parse(n[3]));
            return Color.FromName(s);
        }
    }

    /// <summary>The grid's named styles. Normal, Fixed, Highlight, Focus and Alternate always exist.</summary>
    public class CellStyleCollection : IEnumerable
    {
        private static readonly string[] BuiltIn = { "Normal", "Alternate", "Fixed", "Highlight", "Focus" };
        private readonly Dictionary<string, CellStyle> _styles = new Dictionary<string, CellStyle>();
        private readonly List<CellStyle> _order = new List<CellStyle>();
        private readonly C1FlexGridBase _grid;

        internal CellStyleCollection(C1FlexGridBase grid)
        {
            _grid = grid;
            foreach (string n in BuiltIn) Insert(new CellStyle(n));
            CellStyle normal = this["Normal"];
            normal.BackColor = SystemColors.Window;
            normal.ForeColor = SystemColors.WindowText;
            this["Alternate"]._basedOn = normal;
            CellStyle fx = this["Fixed"];
            fx.BackColor = SystemColors.Control; fx.ForeColor = SystemColors.ControlText; fx._basedOn = normal;
            CellStyle hl = this["Highlight"];
            hl.BackColor = SystemColors.Highlight; hl.ForeColor = SystemColors.HighlightText; hl._basedOn = normal;
            this["Focus"]._basedOn = normal;
        }

        private void Insert(CellStyle s)
        {
            s._grid = _grid;
            _styles[s.Name] = s;
            _order.Add(s);
        }

        public CellStyle Normal { get { return this["Normal"]; } }
        public CellStyle Alternate { get { return this["Alternate"]; } }
        public CellStyle Fixed { get { return this["Fixed"]; } }
        public CellStyle Highlight { get { return this["Highlight"]; } }
        public CellStyle Focus { get { return this["Focus"]; } }
        public int Count { get { return _order.Count; } }

        /// <summary>The style of that name, or null when there is none.</summary>
        public CellStyle this[string name]
        {
            get { CellStyle s; return name != null && _styles.TryGetValue(name, out s) ? s : null; }
        }

        public bool Contains(string name) { return name != null && _styles.ContainsKey(name); }

        /// <summary>Adds a new style based on Normal. A name already present raises an error.</summary>
        public CellStyle Add(string name)
        {
            return Add(name, Normal);
        }

        public CellStyle Add(string name, CellStyle basedOn)
        {
            if (name == null) throw new ArgumentNullException("name");
            if (_styles.ContainsKey(name)) throw new ArgumentException("Style already exists: " + name);
            CellStyle s = new CellStyle(name);
            if (basedOn != null) s._basedOn = basedOn;
            Insert(s);
            return s;
        }

        public void Remove(string name)
        {
            CellStyle s = this[name];
            if (s == null || Array.IndexOf(BuiltIn, name) >= 0) return;
            _styles.Remove(name);
            _order.Remove(s);
        }

        /// <summary>Removes the custom styles; the built-in ones stay.</summary>
        public void Clear()
        {
            foreach (CellStyle s in _order.ToArray())
                if (Array.IndexOf(BuiltIn, s.Name) < 0) { _styles.Remove(s.Name); _order.Remove(s); }
            _grid.Invalidate();
        }

        public IEnumerator GetEnumerator() { return _order.GetEnumerator(); }

        /// <summary>Reads "Name{Key:Value;Key:Value;}" entries (one style each), adding missing styles.</summary>
        internal void Parse(string info)
        {
            if (string.IsNullOrEmpty(info)) return;
            int pos = 0;
            while (pos < info.Length)
            {
                int open = info.IndexOf('{', pos);
                if (open < 0) break;
                int close = info.IndexOf('}', open);
                if (close < 0) break;
                string name = info.Substring(pos, open - pos).Trim();
                string body = info.Substring(open + 1, close - open - 1);
                pos = close + 1;
                if (name.Length == 0) continue;
                CellStyle s = this[name] ?? Add(name);
                foreach (string kv in body.Split(';'))
                {
                    int c = kv.IndexOf(':');
                    if (c > 0) s.SetProperty(kv.Substring(0, c), kv.Substring(c + 1));
                }
            }
        }

        /// <summary>
        /// Only BackColor, ForeColor and TextAlign are written here, so fonts, word wrap and
        /// borders set on a style are lost on a round trip through StyleInfo; the library's
        /// StyleInfo writes those too.
        /// </summary>
        internal string Format()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (CellStyle s in _order)
            {
                sb.Append(s.Name).Append('{');
                if (!s.BackColor.IsEmpty) sb.Append("BackColor:").Append(s.BackColor.Name).Append(';');
                if (!s.ForeColor.IsEmpty) sb.Append("ForeColor:").Append(s.ForeColor.Name).Append(';');
                sb.Append("TextAlign:").Append(s.TextAlign).Append(";}\t");
            }
            return sb.ToString();
        }
    }

    /// <summary>Common part of rows and columns.</summary>
    public abstract class RowCol
    {
        internal C1FlexGridBase _grid;
        internal bool _visible = true;
        internal CellStyle _style;
        internal object _userData;
        internal RowCol(C1FlexGridBase grid) { _grid = grid; }
        public abstract int Index { get; }
        public bool Visible { get { return _visible; } set { _visible = value; _grid.LayoutChanged(); } }
        public CellStyle Style { get { return _style; } set { _style = value; _grid.Invalidate(); } }
        public object UserData { get { return _userData; } set { _userData = value; } }
    }

    /// <summary>One grid row; indexing it by column reads and writes the cell.</summary>
    public class Row : RowCol
    {
        internal int _height = -1;
        internal Row(C1FlexGridBase grid) : base(grid) { }
        public override int Index { get { return _grid.Rows.IndexOf(this); } }
        /// <summary>Height in pixels; -1 means the rows' DefaultSize.</summary>
        public int Height { get { return _height; } set { _height = value; _grid.LayoutChanged(); } }
        public int HeightDisplay { get { return _visible ? (_height < 0 ? _grid.Rows.DefaultSize : _height) : 0; } }
        /// <summary>Top of the row in the grid's unscrolled layout.</summary>
        public int Top { get { return _grid.RowTop(Index); } }
        public int Bottom { get { return Top + HeightDisplay; } }
        public object this[int col] { get { return _grid[Index, col]; } set { _grid[Index, col] = value; } }
        public object this[string col] { get { return _grid[Index, col]; } set { _grid[Index, col] = value; } }
    }

    /// <summary>One grid column; indexing it by row reads and writes the cell.</summary>
    public class Column : RowCol
    {
        internal int _width = -1;
        private string _name = "";
        private string _caption;
        private TextAlignEnum? _textAlign;
        internal Column(C1FlexGridBase grid) : base(grid) { }
        public override int Index { get { return _grid.Cols.IndexOf(this); } }
        public string Name { get { return _name; } set { _name = value ?? ""; } }
        /// <summary>The header text: the cell in row 0.</summary>
        public string Caption
        {
            get { return _caption ?? (_grid.Rows.Count > 0 ? Convert.ToString(_grid[0, Index]) : ""); }
            set { _caption = value; if (_grid.Rows.Count > 0) _grid[0, Index] = value; }
        }
        public int Width { get { return _width; } set { _width = value; _grid.LayoutChanged(); } }
        public int WidthDisplay { get { return _visible ? (_width < 0 ? _grid.Cols.DefaultSize : _width) : 0; } }
        public int Left { get { return _grid.ColLeft(Index); } }
        public int Right { get { return Left + WidthDisplay; } }
        public TextAlignEnum TextAlign
        {
            get { return _textAlign ?? TextAlignEnum.GeneralCenter; }
            set { _textAlign = value; _grid.Invalidate(); }
        }
        internal bool HasTextAlign { get { return _textAlign.HasValue; } }
        public object this[int row] { get { return _grid[row, Index]; } set { _grid[row, Index] = value; } }
    }

    /// <summary>What rows and columns have in common: count, fixed and frozen parts, default size.</summary>
    public abstract class RowColCollection : IEnumerable
    {
        public abstract int Count { get; set; }
        public abstract int Fixed { get; set; }
        public abstract int Frozen { get; set; }
        public abstract int DefaultSize { get; set; }
        public abstract IEnumerator GetEnumerator();
    }

    /// <summary>The rows of the grid. Fixed rows are at the top; Frozen rows follow and do not scroll.</summary>
    public class RowCollection : RowColCollection
    {
        private readonly C1FlexGridBase _grid;
        internal readonly List<Row> _list = new List<Row>();
        private int _fixed = 1, _frozen, _defaultSize = 17;
        internal RowCollection(C1FlexGridBase grid) { _grid = grid; }

        public override int Count
        {
            get { return _list.Count; }
            set
            {
                if (value < 0) value = 0;
                while (_list.Count > value) RemoveAtCore(_list.Count - 1);
                while (_list.Count < value) InsertCore(_list.Count);
                _grid.LayoutChanged();
            }
        }
        public override int Fixed { get { return _fixed; } set { _fixed = Math.Max(0, value); if (Count < _fixed) Count = _fixed; _grid.LayoutChanged(); } }
        public override int Frozen { get { return _frozen; } set { _frozen = Math.Max(0, value); _grid.LayoutChanged(); } }
        public override int DefaultSize { get { return _defaultSize; } set { _defaultSize = value; _grid.LayoutChanged(); } }
        public Row this[int index] { get { return _list[index]; } }
        public int IndexOf(Row r) { return _list.IndexOf(r); }

        public Row Add() { Row r = InsertCore(_list.Count); _grid.LayoutChanged(); return r; }
        public Row Insert(int index) { Row r = InsertCore(index); _grid.LayoutChanged(); return r; }
        public void Remove(int index) { RemoveAtCore(index); _grid.LayoutChanged(); }
        public void Remove(Row row) { Remove(_list.IndexOf(row)); }
        public void RemoveRange(int index, int count) { for (int i = 0; i < count; i++) RemoveAtCore(index); _grid.LayoutChanged(); }
        public override IEnumerator GetEnumerator() { return _list.GetEnumerator(); }

        private Row InsertCore(int index)
        {
            Row r = new Row(_grid);
            _list.Insert(index, r);
            _grid.CellsRowInserted(index);
            return r;
        }

        private void RemoveAtCore(int index)
        {
            _list.RemoveAt(index);
            _grid.CellsRowRemoved(index);
        }
    }

    /// <summary>The columns of the grid. Fixed columns are at the left.</summary>
    public class ColumnCollection : RowColCollection
    {
        private readonly C1FlexGridBase _grid;
        internal readonly List<Column> _list = new List<Column>();
        // no fixed column unless asked: every caller addresses data from column 0 (ReportGrid binds
        // its table and reads Cols[0] as "刪"; Flash5 and QuoteWave ask for 0 fixed columns)
        private int _fixed = 0, _frozen, _defaultSize = 64;
        internal ColumnCollection(C1FlexGridBase grid) { _grid = grid; }

        public override int Count
        {
            get { return _list.Count; }
            set
            {
                if (value < 0) value = 0;
                while (_list.Count > value) { _list.RemoveAt(_list.Count - 1); _grid.CellsColRemoved(_list.Count); }
                while (_list.Count < value) { _list.Add(new Column(_grid)); _grid.CellsColInserted(_list.Count - 1); }
                _grid.LayoutChanged();
            }
        }
        public override int Fixed { get { return _fixed; } set { _fixed = Math.Max(0, value); if (Count < _fixed) Count = _fixed; _grid.LayoutChanged(); } }
        public override int Frozen { get { return _frozen; } set { _frozen = Math.Max(0, value); _grid.LayoutChanged(); } }
        public override int DefaultSize { get { return _defaultSize; } set { _defaultSize = value; _grid.LayoutChanged(); } }
        public Column this[int index] { get { return _list[index]; } }
        /// <summary>The column of that name; null when no column has it.</summary>
        public Column this[string name] { get { int i = IndexOf(name); return i < 0 ? null : _list[i]; } }
        public int IndexOf(Column c) { return _list.IndexOf(c); }
        public int IndexOf(string name)
        {
            for (int i = 0; i < _list.Count; i++) if (string.Equals(_list[i].Name, name, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }
        public bool Contains(string name) { return IndexOf(name) >= 0; }
        public Column Add() { Column c = new Column(_grid); _list.Add(c); _grid.CellsColInserted(_list.Count - 1); _grid.LayoutChanged(); return c; }
        public Column Insert(int index) { Column c = new Column(_grid); _list.Insert(index, c); _grid.CellsColInserted(index); _grid.LayoutChanged(); return c; }
        public void Remove(int index) { _list.RemoveAt(index); _grid.CellsColRemoved(index); _grid.LayoutChanged(); }
        public override IEnumerator GetEnumerator() { return _list.GetEnumerator(); }
    }

    /// <summary>A block of cells; Data and UserData read and write its top-left cell.</summary>
    public struct CellRange
    {
        private readonly C1FlexGridBase _grid;
        public int r1, c1, r2, c2;
        internal CellRange(C1FlexGridBase grid, int row1, int col1, int row2, int col2)
        {
            _grid = grid;
            r1 = Math.Min(row1, row2); r2 = Math.Max(row1, row2);
            c1 = Math.Min(col1, col2); c2 = Math.Max(col1, col2);
        }
        public int TopRow { get { return r1; } }
        public int BottomRow { get { return r2; } }
        public int LeftCol { get { return c1; } }
        public int RightCol { get { return c2; } }
        public bool IsSingleCell { get { return r1 == r2 && c1 == c2; } }
        public object Data
        {
            get { return _grid[r1, c1]; }
            set { for (int r = r1; r <= r2; r++) for (int c = c1; c <= c2; c++) _grid[r, c] = value; }
        }
        public object UserData
        {
            get { return _grid.GetUserData(r1, c1); }
            set { for (int r = r1; r <= r2; r++) for (int c = c1; c <= c2; c++) _grid.SetUserData(r, c, value); }
        }
        public CellStyle Style
        {
            get { return _grid.GetCellStyle(r1, c1); }
            set { for (int r = r1; r <= r2; r++) for (int c = c1; c <= c2; c++) _grid.SetCellStyle(r, c, value); }
        }
        public bool Contains(int row, int col) { return row >= r1 && row <= r2 && col >= c1 && col <= c2; }
    }

    /// <summary>What lies under a point of the grid.</summary>
    public struct HitTestInfo
    {
        private readonly int _row, _col;
        private readonly HitTestTypeEnum _type;
        private readonly Point _pt;
        internal HitTestInfo(int row, int col, HitTestTypeEnum type, Point pt) { _row = row; _col = col; _type = type; _pt = pt; }
        public int Row { get { return _row; } }
        public int Column { get { return _col; } }
        public HitTestTypeEnum Type { get { return _type; } }
        public Point Point { get { return _pt; } }
        public int X { get { return _pt.X; } }
        public int Y { get { return _pt.Y; } }
    }

    public class RowColEventArgs : EventArgs
    {
        private readonly int _row, _col;
        public RowColEventArgs(int row, int col) { _row = row; _col = col; }
        public int Row { get { return _row; } }
        public int Col { get { return _col; } }
        public bool Cancel { get; set; }
    }

    /// <summary>Raised for each cell drawn while DrawMode is OwnerDraw; the handler may change Style,
    /// Text or Image, or draw itself and set Handled.</summary>
    public class OwnerDrawCellEventArgs : EventArgs
    {
        private readonly C1FlexGridBase _grid;
        private readonly Graphics _g;
        private readonly int _row, _col;
        private readonly Rectangle _bounds;
        internal OwnerDrawCellEventArgs(C1FlexGridBase grid, Graphics g, int row, int col, CellStyle style, Rectangle bounds, string text)
        {
            _grid = grid; _g = g; _row = row; _col = col; Style = style; _bounds = bounds; Text = text;
        }
        public Graphics Graphics { get { return _g; } }
        public int Row { get { return _row; } }
        public int Col { get { return _col; } }
        public Rectangle Bounds { get { return _bounds; } }
        public CellStyle Style { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        public bool Handled { get; set; }
        /// <summary>Draws the cell now with the current Style, Text and Image, and marks it handled.</summary>
        public void DrawCell()
        {
            _grid.RenderCell(_g, _bounds, Style, Text, Image);
            Handled = true;
        }
    }

    /// <summary>The grid control.</summary>
    public class C1FlexGridBase : Control, ISupportInitialize
    {
        private bool _redrawBeforeInit = true;

        /// <summary>Designer code: no painting while the settings are being made.</summary>
        public void BeginInit() { _redrawBeforeInit = _redraw; _redraw = false; }

        public void EndInit() { Redraw = _redrawBeforeInit; }

        // cells[row][col]
        private readonly List<List<object>> _cells = new List<List<object>>();
        private readonly List<List<object>> _userData = new List<List<object>>();
        private readonly List<List<CellStyle>> _cellStyles = new List<List<CellStyle>>();
        private readonly RowCollection _rows;
        private readonly ColumnCollection _cols;
        private readonly CellStyleCollection _styles;
        private readonly VScrollBar _vbar = new VScrollBar();
        private readonly HScrollBar _hbar = new HScrollBar();
        private int _row = -1, _col = -1, _rowSel = -1, _colSel = -1;
        private int _mouseRow = -1, _mouseCol = -1;
        private int _scrollY, _scrollX;
        private bool _redraw = true;
        private ScrollBars _scrollBars = ScrollBars.Both;
        private object _dataSource;
        private DataView _boundView;
        private bool _loading;

        // Mono adds an invalidated area to a double-buffered control's pending region unguarded;
        // one from another thread (Flash5 refreshes its grid from the quote link) is added on the
        // grid's own thread, or the region is corrupted while the grid paints.
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            if (InvokeRequired) { BeginInvoke((MethodInvoker)delegate { base.OnInvalidated(e); }); return; }
            base.OnInvalidated(e);
        }

        // the same for a whole repaint (it invalidates the scroll bars too)
        public override void Refresh()
        {
            if (InvokeRequired) { BeginInvoke((MethodInvoker)delegate { base.Refresh(); }); return; }
            base.Refresh();
        }

        public C1FlexGridBase()
        {
            _rows = new RowCollection(this);
            _cols = new ColumnCollection(this);
            _styles = new CellStyleCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            DrawMode = DrawModeEnum.Normal;
            AllowEditing = true;
            HighLight = HighLightEnum.Always;
            SelectionMode = SelectionModeEnum.Default;
            FocusRect = FocusRectEnum.Light;
            BackColor = SystemColors.Window;
            _vbar.Dock = DockStyle.Right; _vbar.Visible = false;
            _hbar.Dock = DockStyle.Bottom; _hbar.Visible = false;
            _vbar.Scroll += delegate { _scrollY = _vbar.Value; Invalidate(); };
            _hbar.Scroll += delegate { _scrollX = _hbar.Value; Invalidate(); };
            Controls.Add(_vbar);
            Controls.Add(_hbar);
            _loading = true;
            _rows.Count = 50;
            _cols.Count = 10;
            _loading = false;
        }

        // ---- events ----
        public event OwnerDrawCellEventHandler OwnerDrawCell;
        public event RowColEventHandler MouseEnterCell;
        public event RowColEventHandler MouseLeaveCell;
        public event RowColEventHandler AfterResizeRow;
        public event RowColEventHandler AfterResizeColumn;
        public event EventHandler EnterCell;
        public event EventHandler LeaveCell;
        public event EventHandler SelChange;

        // ---- settings the callers make ----
        public DrawModeEnum DrawMode { get; set; }
        /// <summary>
        /// Stored only: this grid has no cell editor, so typing or clicking never starts an edit
        /// whatever the value; in the library, editing is allowed by default and a cell can be
        /// edited in place.
        /// </summary>
        public bool AllowEditing { get; set; }
        /// <summary>
        /// Stored only: clicking a column header never sorts here; in the library, a sorting value
        /// other than None lets a header click sort by that column.
        /// </summary>
        public AllowSortingEnum AllowSorting { get; set; }
        public AllowResizingEnum AllowResizing { get; set; }
        /// <summary>
        /// Stored only: columns and rows cannot be dragged to new places here, whatever the value,
        /// unlike the library.
        /// </summary>
        public AllowDraggingEnum AllowDragging { get; set; }
        public SelectionModeEnum SelectionMode { get; set; }
        public FocusRectEnum FocusRect { get; set; }
        public HighLightEnum HighLight { get; set; }
        public KeyActionEnum KeyActionTab { get; set; }
        /// <summary>
        /// Ignored here, because OnKeyDown does not handle Enter; in the library this value decides
        /// where Enter moves the cursor.
        /// </summary>
        public KeyActionEnum KeyActionEnter { get; set; }
        public bool ShowCursor { get; set; }
        public bool ExtendLastCol { get; set; }
        public bool DoubleBuffer { get { return base.DoubleBuffered; } set { base.DoubleBuffered = value; } }
        public ScrollBars ScrollBars { get { return _scrollBars; } set { _scrollBars = value; LayoutChanged(); } }

        public RowCollection Rows { get { return _rows; } }
        public ColumnCollection Cols { get { return _cols; } }
        public CellStyleCollection Styles { get { return _styles; } }

        /// <summary>When false the grid does not paint; setting it true repaints.</summary>
        public bool Redraw
        {
            get { return _redraw; }
            set { _redraw = value; if (value) { LayoutChanged(); } }
        }

        /// <summary>Style definitions as text: "Name{Key:Value;...}" entries.</summary>
        public string StyleInfo
        {
            get { return _styles.Format(); }
            set { _styles.Parse(value); Invalidate(); }
        }

        /// <summary>Column layout as text. Before "Columns:" a comma list: fixed columns, fixed rows,
        /// ..., and last the default column width (when above zero); after it, "n{Name:x;Caption:y;Width:w;Visible:False;}"
        /// entries, one per column.</summary>
        public string ColumnInfo
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(_cols.Fixed).Append(',').Append(_rows.Fixed).Append(",0,0,0,").Append(_cols.DefaultSize).Append(",Columns:");
                for (int i = 0; i < _cols.Count; i++)
                    sb.Append(i).Append("{Name:").Append(_cols[i].Name).Append(";Width:").Append(_cols[i].Width).Append(";}\t");
                return sb.ToString();
            }
            set
            {
                if (value == null) return;
                int k = value.IndexOf("Columns:", StringComparison.Ordinal);
                string head = k < 0 ? value : value.Substring(0, k);
                string[] nums = head.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int w;
                if (nums.Length > 0 && int.TryParse(nums[0], out w) && w >= 0) _cols.Fixed = w;
                if (nums.Length > 1 && int.TryParse(nums[1], out w) && w >= 0) _rows.Fixed = w;
                if (nums.Length > 2 && int.TryParse(nums[nums.Length - 1], out w) && w > 0) _cols.DefaultSize = w;
                if (k < 0) return;
                string body = value.Substring(k + 8);
                int pos = 0;
                while (pos < body.Length)
                {
                    int open = body.IndexOf('{', pos);
                    if (open < 0) break;
                    int close = body.IndexOf('}', open);
                    if (close < 0) break;
                    int idx;
                    if (int.TryParse(body.Substring(pos, open - pos).Trim(), out idx) && idx >= 0)
                    {
                        if (_cols.Count <= idx) _cols.Count = idx + 1;
                        Column c = _cols[idx];
                        foreach (string kv in body.Substring(open + 1, close - open - 1).Split(';'))
                        {
                            int p = kv.IndexOf(':');
                            if (p <= 0) continue;
                            string key = kv.Substring(0, p).Trim(), v = kv.Substring(p + 1).Trim().Trim('"');
                            if (key == "Name") c.Name = v;
                            else if (key == "Caption") c.Caption = v;
                            else if (key == "Width") { int n; if (int.TryParse(v, out n)) c.Width = n; }
                            else if (key == "Visible") c.Visible = !v.Equals("False", StringComparison.OrdinalIgnoreCase);
                        }
                    }
                    pos = close + 1;
                }
            }
        }

        // ---- cell data ----
        public object this[int row, int col]
        {
            get { return _cells[row][col]; }
            set { SetData(row, col, value); }
        }

        public object this[int row, string colName]
        {
            get { return this[row, ColIndex(colName)]; }
            set { this[row, ColIndex(colName)] = value; }
        }

        private int ColIndex(string name)
        {
            int i = _cols.IndexOf(name);
            if (i < 0) throw new ArgumentException("No column named " + name);
            return i;
        }

        public object GetData(int row, int col) { return _cells[row][col]; }

        public bool SetData(int row, int col, object value)
        {
            _cells[row][col] = value;
            if (_boundView != null && row >= _rows.Fixed && !_loading)
            {
                int r = row - _rows.Fixed;
                string name = _cols[col].Name;
                if (r < _boundView.Count && _boundView.Table.Columns.Contains(name))
                {
                    _loading = true;
                    try { _boundView[r][name] = value ?? DBNull.Value; }
                    finally { _loading = false; }
                }
            }
            if (_redraw) Invalidate();
            return true;
        }

        /// <summary>The cell's value as text, the way it is shown.</summary>
        public string GetDataDisplay(int row, int col)
        {
            object v = _cells[row][col];
            if (v == null || v is DBNull) return "";
            if (v is bool) return ((bool)v) ? "True" : "False";
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        internal object GetUserData(int row, int col) { return _userData[row][col]; }
        internal void SetUserData(int row, int col, object value) { _userData[row][col] = value; }

        public CellStyle GetCellStyle(int row, int col) { return _cellStyles[row][col]; }
        public void SetCellStyle(int row, int col, CellStyle style) { _cellStyles[row][col] = style; Invalidate(); }

        /// <summary>The style the cell is shown with: its own, else its row's, else its column's, else
        /// Fixed, Highlight or Normal.</summary>
        public CellStyle GetCellStyleDisplay(int row, int col)
        {
            CellStyle s = _cellStyles[row][col] ?? _rows[row].Style ?? _cols[col].Style;
            if (s != null) return s;
            if (row < _rows.Fixed || col < _cols.Fixed) return _styles.Fixed;
            if (IsHighlighted(row, col)) return _styles.Highlight;
            if (_cols[col].HasTextAlign)
            {
                CellStyle t = new CellStyle("") { };
                t.CopyFrom(_styles.Normal);
                t.TextAlign = _cols[col].TextAlign;
                return t;
            }
            return _styles.Normal;
        }

        public CellRange GetCellRange(int row, int col) { return new CellRange(this, row, col, row, col); }
        public CellRange GetCellRange(int row1, int col1, int row2, int col2) { return new CellRange(this, row1, col1, row2, col2); }
        public CellRange Selection { get { return new CellRange(this, _row, _col, _rowSel, _colSel); } }

        /// <summary>First row at or after start whose text in column col matches (-1 if none).</summary>
        public int FindRow(string text, int rowStart, int col, bool caseSensitive, bool fullMatch, bool wrap)
        {
            int n = _rows.Count;
            if (n == 0) return -1;
            StringComparison cmp = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            for (int k = 0; k < n; k++)
            {
                int r = rowStart + k;
                if (r >= n) { if (!wrap) break; r -= n; }
                if (r < 0) continue;
                string s = GetDataDisplay(r, col);
                if (fullMatch ? string.Equals(s, text, cmp) : s.StartsWith(text ?? "", cmp)) return r;
            }
            return -1;
        }

        /// <summary>Sum, count, average ... of the numbers in a block of cells (text that is not a
        /// number is left out).</summary>
        public double Aggregate(AggregateEnum function, int row1, int col1, int row2, int col2)
        {
            List<double> v = new List<double>();
            for (int r = Math.Min(row1, row2); r <= Math.Max(row1, row2); r++)
                for (int c = Math.Min(col1, col2); c <= Math.Max(col1, col2); c++)
                {
                    object o = _cells[r][c];
                    double d;
                    if (o == null || o is DBNull) continue;
                    if (o is IConvertible && !(o is string) && !(o is bool) && !(o is DateTime)) { v.Add(Convert.ToDouble(o, CultureInfo.InvariantCulture)); continue; }
                    if (double.TryParse(o.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out d)) v.Add(d);
                }
            double sum = 0, min = double.MaxValue, max = double.MinValue;
            foreach (double d in v) { sum += d; min = Math.Min(min, d); max = Math.Max(max, d); }
            int n = v.Count;
            double mean = n == 0 ? 0 : sum / n, ss = 0;
            foreach (double d in v) ss += (d - mean) * (d - mean);
            switch (function)
            {
                case AggregateEnum.Sum: return sum;
                case AggregateEnum.Count: return n;
                case AggregateEnum.Average: return mean;
                case AggregateEnum.Max: return n == 0 ? 0 : max;
                case AggregateEnum.Min: return n == 0 ? 0 : min;
                case AggregateEnum.Var: return n < 2 ? 0 : ss / (n - 1);
                case AggregateEnum.Std: return n < 2 ? 0 : Math.Sqrt(ss / (n - 1));
                case AggregateEnum.VarPop: return n == 0 ? 0 : ss / n;
                case AggregateEnum.StdPop: return n == 0 ? 0 : Math.Sqrt(ss / n);
                case AggregateEnum.Percent: return 100.0;
                default: return 0;
            }
        }

        // ---- cursor and selection ----
        public int Row { get { return _row; } set { Select(value, _col); } }
        public int Col { get { return _col; } set { Select(_row, value); } }
        public int RowSel { get { return _rowSel; } set { if (_rowSel == value) return; _rowSel = value; Invalidate(); OnSelChange(EventArgs.Empty); } }
        public int ColSel { get { return _colSel; } set { if (_colSel == value) return; _colSel = value; Invalidate(); OnSelChange(EventArgs.Empty); } }
        public int MouseRow { get { return _mouseRow; } }
        public int MouseCol { get { return _mouseCol; } }

        public void Select(int row, int col) { Select(row, col, row, col); }

        /// <summary>Moves the cursor to row1/col1 and extends the selection to row2/col2; SelChange
        /// is raised when the selection changed, EnterCell when the cursor moved.</summary>
        public void Select(int row1, int col1, int row2, int col2)
        {
            bool moved = row1 != _row || col1 != _col;
            bool changed = moved || row2 != _rowSel || col2 != _colSel;
            if (moved && _row >= 0 && LeaveCell != null) LeaveCell(this, EventArgs.Empty);
            _row = row1; _col = col1; _rowSel = row2; _colSel = col2;
            Invalidate();
            if (changed) OnSelChange(EventArgs.Empty);
            if (moved && EnterCell != null) EnterCell(this, EventArgs.Empty);
        }

        protected virtual void OnSelChange(EventArgs e) { if (SelChange != null) SelChange(this, e); }

        private bool IsHighlighted(int row, int col)
        {
            if (HighLight == HighLightEnum.Never || _row < 0) return false;
            if (HighLight == HighLightEnum.WithFocus && !Focused) return false;
            int r1 = Math.Min(_row, _rowSel), r2 = Math.Max(_row, _rowSel);
            int c1 = Math.Min(_col, _colSel), c2 = Math.Max(_col, _colSel);
            switch (SelectionMode)
            {
                case SelectionModeEnum.Row:
                case SelectionModeEnum.RowRange:
                case SelectionModeEnum.ListBox:
                    return row >= r1 && row <= r2;
                case SelectionModeEnum.Column:
                case SelectionModeEnum.ColumnRange:
                    return col >= c1 && col <= c2;
                default:
                    // the cursor cell itself is not highlighted, only the rest of a range
                    if (row == _row && col == _col) return false;
                    return row >= r1 && row <= r2 && col >= c1 && col <= c2;
            }
        }

        // ---- layout ----
        private int FixedRowsHeight() { int h = 0; for (int i = 0; i < Math.Min(_rows.Fixed + _rows.Frozen, _rows.Count); i++) h += _rows[i].HeightDisplay; return h; }
        private int FixedColsWidth() { int w = 0; for (int i = 0; i < Math.Min(_cols.Fixed + _cols.Frozen, _cols.Count); i++) w += _cols[i].WidthDisplay; return w; }

        // running sums of row heights and column widths, rebuilt after a layout change
        private int[] _rowTops, _colLefts;

        internal int RowTop(int index)
        {
            int[] t = _rowTops;
            if (t == null || t.Length != _rows.Count + 1)
            {
                t = new int[_rows.Count + 1];
                for (int i = 0; i < t.Length - 1; i++) t[i + 1] = t[i] + _rows[i].HeightDisplay;
                _rowTops = t;
            }
            return t[Math.Max(0, Math.Min(index, t.Length - 1))];
        }

        internal int ColLeft(int index)
        {
            int[] t = _colLefts;
            if (t == null || t.Length != _cols.Count + 1)
            {
                t = new int[_cols.Count + 1];
                for (int i = 0; i < t.Length - 1; i++) t[i + 1] = t[i] + _cols[i].WidthDisplay;
                _colLefts = t;
            }
            return t[Math.Max(0, Math.Min(index, t.Length - 1))];
        }

        private int ContentHeight() { return RowTop(_rows.Count); }
        private int ContentWidth() { return ColLeft(_cols.Count); }

        private Size ViewSize()
        {
            int w = ClientSize.Width - (_vbar.Visible ? _vbar.Width : 0);
            int h = ClientSize.Height - (_hbar.Visible ? _hbar.Height : 0);
            return new Size(Math.Max(0, w), Math.Max(0, h));
        }

        /// <summary>Scroll offset as a negative point, like a scrollable control's AutoScrollPosition.</summary>
        public Point ScrollPosition
        {
            get { return new Point(-_scrollX, -_scrollY); }
            set { _scrollX = Math.Max(0, -value.X); _scrollY = Math.Max(0, -value.Y); ClampScroll(); Invalidate(); }
        }

        /// <summary>First scrollable row that shows.</summary>
        public int TopRow
        {
            get
            {
                int first = _rows.Fixed + _rows.Frozen;
                int y = RowTop(first) + _scrollY;
                for (int i = first; i < _rows.Count; i++) if (_rows[i].Top + _rows[i].HeightDisplay > y) return i;
                return _rows.Count - 1;
            }
            set
            {
                int first = _rows.Fixed + _rows.Frozen;
                if (value < first || value >= _rows.Count) return;
                _scrollY = RowTop(value) - RowTop(first);
                ClampScroll();
                Invalidate();
            }
        }

        /// <summary>Last row that shows (fully or partly).</summary>
        public int BottomRow
        {
            get
            {
                int bottom = ViewSize().Height - FixedRowsHeight() + RowTop(_rows.Fixed + _rows.Frozen) + _scrollY;
                int last = TopRow;
                for (int i = TopRow; i < _rows.Count; i++) { if (_rows[i].Top >= bottom) break; last = i; }
                return last;
            }
        }

        public int LeftCol
        {
            get
            {
                int first = _cols.Fixed + _cols.Frozen;
                int x = ColLeft(first) + _scrollX;
                for (int i = first; i < _cols.Count; i++) if (_cols[i].Left + _cols[i].WidthDisplay > x) return i;
                return _cols.Count - 1;
            }
        }

        private void ClampScroll()
        {
            Size v = ViewSize();
            int maxY = Math.Max(0, ContentHeight() - v.Height);
            int maxX = Math.Max(0, ContentWidth() - v.Width);
            _scrollY = Math.Min(Math.Max(0, _scrollY), maxY);
            _scrollX = Math.Min(Math.Max(0, _scrollX), maxX);
            SyncBars();
        }

        private void SyncBars()
        {
            // the scroll bars are child controls: from another thread (a timer that fills the grid
            // before its window exists) they are set on the grid's own thread
            if (InvokeRequired) { BeginInvoke((MethodInvoker)SyncBars); return; }
            Size v = ViewSize();
            int ch = ContentHeight(), cw = ContentWidth();
            bool needV = (_scrollBars == ScrollBars.Vertical || _scrollBars == ScrollBars.Both) && ch > v.Height;
            bool needH = (_scrollBars == ScrollBars.Horizontal || _scrollBars == ScrollBars.Both) && cw > v.Width && !ExtendLastCol;
            if (_vbar.Visible != needV) _vbar.Visible = needV;
            if (_hbar.Visible != needH) _hbar.Visible = needH;
            if (needV)
            {
                _vbar.Maximum = Math.Max(0, ch - FixedRowsHeight());
                _vbar.LargeChange = Math.Max(1, v.Height - FixedRowsHeight());
                _vbar.SmallChange = _rows.DefaultSize;
                _vbar.Value = Math.Min(_scrollY, Math.Max(0, _vbar.Maximum));
            }
            else _scrollY = 0;
            if (needH)
            {
                _hbar.Maximum = Math.Max(0, cw - FixedColsWidth());
                _hbar.LargeChange = Math.Max(1, v.Width - FixedColsWidth());
                _hbar.SmallChange = _cols.DefaultSize;
                _hbar.Value = Math.Min(_scrollX, Math.Max(0, _hbar.Maximum));
            }
            else _scrollX = 0;
        }

        internal void LayoutChanged()
        {
            _rowTops = null; _colLefts = null;
            if (_loading) return;
            if (IsHandleCreated) SyncBars();
            if (_redraw) Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ClampScroll();
        }

        private int VisibleX(int col)
        {
            int x = ColLeft(col);
            return col < _cols.Fixed + _cols.Frozen ? x : x - _scrollX;
        }

        private int VisibleY(int row)
        {
            int y = RowTop(row);
            return row < _rows.Fixed + _rows.Frozen ? y : y - _scrollY;
        }

        /// <summary>Where the cell is drawn on the control now.</summary>
        public Rectangle GetCellRect(int row, int col)
        {
            int w = _cols[col].WidthDisplay;
            if (ExtendLastCol && col == LastVisibleCol()) w = Math.Max(w, ViewSize().Width - VisibleX(col));
            return new Rectangle(VisibleX(col), VisibleY(row), w, _rows[row].HeightDisplay);
        }

        private int LastVisibleCol()
        {
            for (int i = _cols.Count - 1; i >= 0; i--) if (_cols[i].Visible) return i;
            return -1;
        }

        public HitTestInfo HitTest(int x, int y) { return HitTest(new Point(x, y)); }

        public HitTestInfo HitTest(Point pt)
        {
            int row = -1, col = -1;
            int fr = _rows.Fixed + _rows.Frozen, fc = _cols.Fixed + _cols.Frozen;
            int fh = FixedRowsHeight(), fw = FixedColsWidth();
            Size v = ViewSize();
            if (pt.X >= 0 && pt.Y >= 0 && pt.X < v.Width && pt.Y < v.Height)
            {
                for (int r = 0; r < _rows.Count; r++)
                {
                    if (r >= fr && VisibleY(r) < fh && VisibleY(r) + _rows[r].HeightDisplay <= fh) continue;
                    int y = VisibleY(r), h = _rows[r].HeightDisplay;
                    if (h > 0 && pt.Y >= y && pt.Y < y + h && (r < fr || pt.Y >= fh)) { row = r; break; }
                }
                int last = LastVisibleCol();
                for (int c = 0; c <= last; c++)
                {
                    int x = VisibleX(c), w = _cols[c].WidthDisplay;
                    if (ExtendLastCol && c == last) w = Math.Max(w, v.Width - x);
                    if (w > 0 && pt.X >= x && pt.X < x + w && (c < fc || pt.X >= fw)) { col = c; break; }
                }
            }
            HitTestTypeEnum type = HitTestTypeEnum.None;
            if (row >= 0 && col >= 0)
                type = row < _rows.Fixed ? HitTestTypeEnum.ColumnHeader : col < _cols.Fixed ? HitTestTypeEnum.RowHeader : HitTestTypeEnum.Cell;
            return new HitTestInfo(row, col, type, pt);
        }

        // ---- drawing ----
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!_redraw) return;
            Graphics g = e.Graphics;
            Size v = ViewSize();
            using (SolidBrush b = new SolidBrush(BackColor)) g.FillRectangle(b, new Rectangle(Point.Empty, v));
            if (_rows.Count == 0 || _cols.Count == 0) return;
            int fr = _rows.Fixed + _rows.Frozen, fc = _cols.Fixed + _cols.Frozen;
            int fh = FixedRowsHeight(), fw = FixedColsWidth();
            // scrolling cells first, then frozen bands over them
            PaintBand(g, fr, _rows.Count, fc, _cols.Count, new Rectangle(fw, fh, v.Width - fw, v.Height - fh));
            PaintBand(g, 0, fr, fc, _cols.Count, new Rectangle(fw, 0, v.Width - fw, fh));
            PaintBand(g, fr, _rows.Count, 0, fc, new Rectangle(0, fh, fw, v.Height - fh));
            PaintBand(g, 0, fr, 0, fc, new Rectangle(0, 0, fw, fh));
            base.OnPaint(e);
        }

        private void PaintBand(Graphics g, int r0, int r1, int c0, int c1, Rectangle clip)
        {
            if (clip.Width <= 0 || clip.Height <= 0) return;
            System.Drawing.Drawing2D.GraphicsState st = g.Save();
            g.SetClip(clip);
            for (int r = r0; r < r1; r++)
            {
                if (!_rows[r].Visible) continue;
                int y = VisibleY(r);
                if (y >= clip.Bottom) break;
                if (y + _rows[r].HeightDisplay <= clip.Top) continue;
                for (int c = c0; c < c1; c++)
                {
                    if (!_cols[c].Visible) continue;
                    Rectangle rc = GetCellRect(r, c);
                    if (rc.X >= clip.Right) break;
                    if (rc.Right <= clip.Left) continue;
                    DrawOneCell(g, r, c, rc);
                }
            }
            g.Restore(st);
        }

        private void DrawOneCell(Graphics g, int r, int c, Rectangle rc)
        {
            CellStyle style = GetCellStyleDisplay(r, c);
            string text = GetDataDisplay(r, c);
            Image img = null;
            if (DrawMode == DrawModeEnum.OwnerDraw && OwnerDrawCell != null)
            {
                OwnerDrawCellEventArgs e = new OwnerDrawCellEventArgs(this, g, r, c, style, rc, text);
                OwnerDrawCell(this, e);
                if (e.Handled) return;
                style = e.Style ?? style;
                text = e.Text;
                img = e.Image;
            }
            RenderCell(g, rc, style, text, img);
            if (ShowCursor && FocusRect != FocusRectEnum.None && r == _row && c == _col && r >= _rows.Fixed && c >= _cols.Fixed)
            {
                Rectangle f = rc; f.Width -= 2; f.Height -= 2;
                using (Pen p = new Pen(Color.Black) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot }) g.DrawRectangle(p, f);
            }
        }

        internal void RenderCell(Graphics g, Rectangle rc, CellStyle style, string text, Image img)
        {
            CellStyle s = style ?? _styles.Normal;
            if (s.Font == null && Font != null)
            {
                CellStyle t = new CellStyle(s.Name);
                t.CopyFrom(s);
                t.Font = Font;
                if (t.ForeColor.IsEmpty) t.ForeColor = ForeColor;
                s = t;
            }
            s.Render(g, rc, text);
            if (img != null)
            {
                int x = rc.X + 2, y = rc.Y + Math.Max(0, (rc.Height - img.Height) / 2);
                g.DrawImage(img, x, y, Math.Min(img.Width, rc.Width - 2), Math.Min(img.Height, rc.Height));
            }
        }

        // ---- mouse and keys ----
        // column or row being resized with the mouse (-1: none)
        private int _sizingCol = -1, _sizingRow = -1, _sizingStart, _sizingSize;

        /// <summary>
        /// The Uniform values act like the plain ones here: only the column or row under the mouse
        /// changes size. In the library, a Uniform value gives all columns or rows the new size
        /// together.
        /// </summary>
        private bool CanResizeCols { get { return AllowResizing == AllowResizingEnum.Columns || AllowResizing == AllowResizingEnum.Both || AllowResizing == AllowResizingEnum.ColumnsUniform || AllowResizing == AllowResizingEnum.BothUniform; } }
        private bool CanResizeRows { get { return AllowResizing == AllowResizingEnum.Rows || AllowResizing == AllowResizingEnum.Both || AllowResizing == AllowResizingEnum.RowsUniform || AllowResizing == AllowResizingEnum.BothUniform; } }

        /// <summary>The column whose right edge is under the point in a fixed row, or -1.</summary>
        private int ColEdgeAt(Point pt)
        {
            if (!CanResizeCols || pt.Y >= RowTop(_rows.Fixed)) return -1;
            for (int c = 0; c < _cols.Count; c++)
            {
                if (!_cols[c].Visible) continue;
                int right = VisibleX(c) + _cols[c].WidthDisplay;
                if (Math.Abs(pt.X - right) <= 2) return c;
            }
            return -1;
        }

        /// <summary>The row whose bottom edge is under the point in a fixed column, or -1.</summary>
        private int RowEdgeAt(Point pt)
        {
            if (!CanResizeRows || pt.X >= ColLeft(_cols.Fixed)) return -1;
            for (int r = 0; r < _rows.Count; r++)
            {
                if (!_rows[r].Visible) continue;
                int bottom = VisibleY(r) + _rows[r].HeightDisplay;
                if (Math.Abs(pt.Y - bottom) <= 2) return r;
            }
            return -1;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_sizingCol >= 0 && AfterResizeColumn != null) AfterResizeColumn(this, new RowColEventArgs(-1, _sizingCol));
            if (_sizingRow >= 0 && AfterResizeRow != null) AfterResizeRow(this, new RowColEventArgs(_sizingRow, -1));
            _sizingCol = _sizingRow = -1;
            base.OnMouseUp(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CanFocus) Focus();
            if (e.Button == MouseButtons.Left)
            {
                _sizingCol = ColEdgeAt(e.Location);
                _sizingRow = _sizingCol < 0 ? RowEdgeAt(e.Location) : -1;
                if (_sizingCol >= 0) { _sizingStart = e.X; _sizingSize = _cols[_sizingCol].WidthDisplay; base.OnMouseDown(e); return; }
                if (_sizingRow >= 0) { _sizingStart = e.Y; _sizingSize = _rows[_sizingRow].HeightDisplay; base.OnMouseDown(e); return; }
            }
            HitTestInfo h = HitTest(e.Location);
            if (h.Row >= 0 && h.Column >= 0 && e.Button == MouseButtons.Left)
            {
                if (h.Row >= _rows.Fixed && h.Column >= _cols.Fixed) Select(h.Row, h.Column);
                else { _rowSel = h.Row; _colSel = h.Column; Invalidate(); }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_sizingCol >= 0) { _cols[_sizingCol].Width = Math.Max(1, _sizingSize + e.X - _sizingStart); base.OnMouseMove(e); return; }
            if (_sizingRow >= 0) { _rows[_sizingRow].Height = Math.Max(1, _sizingSize + e.Y - _sizingStart); base.OnMouseMove(e); return; }
            Cursor want = ColEdgeAt(e.Location) >= 0 ? Cursors.VSplit : RowEdgeAt(e.Location) >= 0 ? Cursors.HSplit : Cursors.Default;
            if (Cursor != want) Cursor = want;
            HitTestInfo h = HitTest(e.Location);
            if (h.Row != _mouseRow || h.Column != _mouseCol)
            {
                if (_mouseRow >= 0 && _mouseCol >= 0 && MouseLeaveCell != null) MouseLeaveCell(this, new RowColEventArgs(_mouseRow, _mouseCol));
                _mouseRow = h.Row; _mouseCol = h.Column;
                if (_mouseRow >= 0 && _mouseCol >= 0 && MouseEnterCell != null) MouseEnterCell(this, new RowColEventArgs(_mouseRow, _mouseCol));
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (_mouseRow >= 0 && _mouseCol >= 0 && MouseLeaveCell != null) MouseLeaveCell(this, new RowColEventArgs(_mouseRow, _mouseCol));
            _mouseRow = -1; _mouseCol = -1;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            _scrollY -= e.Delta / 120 * 3 * _rows.DefaultSize;
            ClampScroll();
            Invalidate();
            base.OnMouseWheel(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || _rows.Count == 0 || _cols.Count == 0) return;
            int r = Math.Max(_row, _rows.Fixed), c = Math.Max(_col, _cols.Fixed);
            int page = Math.Max(1, BottomRow - TopRow);
            switch (e.KeyCode)
            {
                case Keys.Up: r--; break;
                case Keys.Down: r++; break;
                case Keys.Left: c--; break;
                case Keys.Right: c++; break;
                case Keys.PageUp: r -= page; break;
                case Keys.PageDown: r += page; break;
                case Keys.Tab:
                    if (KeyActionTab == KeyActionEnum.MoveDown) r++; else if (KeyActionTab != KeyActionEnum.None) c++; else return;
                    break;
                default: return;
            }
            r = Math.Min(Math.Max(r, _rows.Fixed), _rows.Count - 1);
            c = Math.Min(Math.Max(c, _cols.Fixed), _cols.Count - 1);
            Select(r, c);
            ShowCell(r, c);
            e.Handled = true;
        }

        /// <summary>Scrolls so that the cell shows.</summary>
        public void ShowCell(int row, int col)
        {
            if (row < _rows.Fixed + _rows.Frozen || row >= _rows.Count) return;
            Size v = ViewSize();
            int fh = FixedRowsHeight();
            int y = VisibleY(row), h = _rows[row].HeightDisplay;
            if (y < fh) _scrollY -= fh - y;
            else if (y + h > v.Height) _scrollY += y + h - v.Height;
            ClampScroll();
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        // ---- cell storage kept in step with rows and columns ----
        internal void CellsRowInserted(int index)
        {
            int n = _cols.Count;
            _cells.Insert(index, NewList<object>(n));
            _userData.Insert(index, NewList<object>(n));
            _cellStyles.Insert(index, NewList<CellStyle>(n));
            PlaceCursor();
        }

        // A grid without a cursor puts it on its first scrollable cell once it has one (a new grid
        // starts there); callers read a negative Row as "no data yet".
        private void PlaceCursor()
        {
            if (_row >= 0 || _rows.Count <= _rows.Fixed || _cols.Count <= _cols.Fixed) return;
            _row = _rowSel = _rows.Fixed;
            _col = _colSel = _cols.Fixed;
        }

        internal void CellsRowRemoved(int index)
        {
            _cells.RemoveAt(index); _userData.RemoveAt(index); _cellStyles.RemoveAt(index);
            if (_row >= _rows.Count) { _row = _rowSel = _rows.Count - 1; }
        }

        internal void CellsColInserted(int index)
        {
            for (int r = 0; r < _cells.Count; r++) { _cells[r].Insert(index, null); _userData[r].Insert(index, null); _cellStyles[r].Insert(index, null); }
            PlaceCursor();
        }

        internal void CellsColRemoved(int index)
        {
            for (int r = 0; r < _cells.Count; r++) { _cells[r].RemoveAt(index); _userData[r].RemoveAt(index); _cellStyles[r].RemoveAt(index); }
            if (_col >= _cols.Count) { _col = _colSel = _cols.Count - 1; }
        }

        private static List<T> NewList<T>(int n) { List<T> l = new List<T>(n); for (int i = 0; i < n; i++) l.Add(default(T)); return l; }

        // ---- data binding ----
        /// <summary>A DataView or DataTable: one fixed header row with the column captions, one
        /// fixed column, then one row per record; the grid follows the view's changes.</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (_boundView != null) _boundView.ListChanged -= BoundView_ListChanged;
                _dataSource = value;
                _boundView = value as DataView;
                if (_boundView == null && value is DataTable) _boundView = ((DataTable)value).DefaultView;
                if (_boundView == null && value is DataSet && ((DataSet)value).Tables.Count > 0) _boundView = ((DataSet)value).Tables[0].DefaultView;
                if (_boundView != null)
                {
                    _boundView.ListChanged += BoundView_ListChanged;
                    LoadFromView(true);
                }
            }
        }

        // a closed grid no longer follows its view (the view outlives it: the program's report tables)
        protected override void Dispose(bool disposing)
        {
            if (disposing && _boundView != null) _boundView.ListChanged -= BoundView_ListChanged;
            base.Dispose(disposing);
        }

        private void BoundView_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_loading) return;
            if (InvokeRequired) { BeginInvoke((MethodInvoker)delegate { LoadFromView(e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted || e.ListChangedType == ListChangedType.PropertyDescriptorChanged); }); return; }
            LoadFromView(e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted || e.ListChangedType == ListChangedType.PropertyDescriptorChanged);
        }

        private void LoadFromView(bool columns)
        {
            DataView v = _boundView;
            DataColumnCollection dc = v.Table.Columns;
            _loading = true;
            try
            {
                int fc = _cols.Fixed, fr = _rows.Fixed;
                if (columns || _cols.Count != fc + dc.Count)
                {
                    _cols.Count = fc + dc.Count;
                    for (int i = 0; i < dc.Count; i++)
                    {
                        Column c = _cols[fc + i];
                        c.Name = dc[i].ColumnName;
                        for (int r = 0; r < fr; r++) _cells[r][fc + i] = dc[i].Caption;
                    }
                }
                _rows.Count = fr + v.Count;
                for (int r = 0; r < v.Count; r++)
                {
                    DataRowView rv = v[r];
                    for (int i = 0; i < dc.Count; i++) _cells[fr + r][fc + i] = rv[i];
                }
            }
            finally { _loading = false; }
            LayoutChanged();
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); SyncBars(); }

        protected override Size DefaultSize { get { return new Size(240, 150); } }
    }

    /// <summary>The grid control as the callers place it on their forms.</summary>
    public class C1FlexGrid : C1FlexGridBase
    {
        public C1FlexGrid() { }
    }
}
