/*
 * Owner-drawn drop-down list of Color items that paints its own closed face: a swatch for the
 * selected colour, a caption string, a drop-down arrow image picked by mouse state, and a border.
 * The class casts each item it reads to Color, so only Color values may be put in Items. Setting
 * ColorOnload replaces the list with that one colour. LoadColors then either fills the list with
 * the Color properties found by reflection or reselects the matching colour among the existing
 * items. A small ">" child button opens a full colour dialog whose pick is appended or reselected,
 * and mouse and focus overrides set mouseEvent and invalidate so OnPaint redraws.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Drawing.Drawing2D;

namespace DALREBEX.FUNCTION
{
    public class ColorPickerCombo : ComboBox
    {
        /// <summary>
        /// Arrow image state read by OnPaint: 0 draws DropDownU, 1 draws DropDownH, and any other
        /// value (2 after a mouse press) draws DropDownD.
        /// </summary>
        private int mouseEvent;

        public Color ColorOnload
        {
            get { return colorOnload; }
            // Leaves exactly one item and selects it, so a later LoadColors call sees fewer than 5
            // items and rebuilds the full list, selecting this colour in it.
            set
            {
                colorOnload = value;
                Items.Clear();
                Items.Add(value);
                this.SelectedIndex = 0;
                this.Invalidate();
            }
        }

        public string CaptionText
        {
            get { return captionText; }
            set
            {
                captionText = value;
                this.Invalidate();
            }
        }

        public Color SelectedColor
        {
            get
            {
                // SelectedIndex is -1 when nothing is chosen, and Transparent is returned instead
                // of indexing Items.
                if (this.SelectedIndex >= 0)
                {
                    return (Color)Items[this.SelectedIndex];
                }
                else
                {
                    return Color.Transparent;
                }
            }
        }

        private Color borderColor = Color.SkyBlue;
        public Color BorderColor
        {
            get { return borderColor; }
            // No Invalidate here, so a new border colour shows only on the next repaint.
            set { borderColor = value; }
        }

        string captionText = "Select Color";
        Color colorOnload = Color.SkyBlue;

        /// <summary>
        /// One dialog instance is reused, so each opening starts from the colour picked last time.
        /// </summary>
        ColorDialog dlg = new ColorDialog();
        Button btn = new Button();

        Rectangle rect = new Rectangle();

        public ColorPickerCombo()
        {
            // UserPaint makes OnPaint draw the closed box, while OwnerDrawFixed routes each list
            // row through OnDrawItem.
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            dlg.FullOpen = true;
            btn.Text = ">";
            btn.BackColor = Color.SkyBlue;
            btn.ForeColor = Color.Black;
            btn.Font = new Font("Tahoma", 8, FontStyle.Regular);
            // Sized from the height at construction time; OnResize recomputes the size and
            // position whenever the control changes size.
            btn.Size = new Size(17, this.Height - 2);
            this.Controls.Add(btn);
            btn.Location = new Point(this.Width - 37, 1);
            btn.Click += new EventHandler(btn_Click);
        }

        public void LoadColors()
        {
            Type ColorTable = typeof(System.Drawing.Color);
            int count = 0, index = 0;

            // Fewer than 5 items is taken to mean the full list has not been built yet, for
            // example right after ColorOnload left a single item.
            if (Items.Count < 5)
            {
                Items.Clear();
                foreach (PropertyInfo PropertyInfo in ColorTable.GetProperties())
                {
                    if (PropertyInfo.PropertyType.Equals(typeof(System.Drawing.Color)))
                    {
                        // Only static Color-typed properties (AliceBlue, Transparent and so on)
                        // pass the type check, since the instance properties of Color are bytes,
                        // strings or booleans.
                        Items.Add(Color.FromName(PropertyInfo.Name));
                        Color c = Color.FromName(PropertyInfo.Name);
                        // Matching is by ARGB value, and index keeps counting, so when several
                        // names share one value (as Aqua and Cyan do) the last one wins.
                        if (c.ToArgb() == colorOnload.ToArgb())
                        {
                            count = index;
                        }
                        index += 1;

                    }
                }
                // When no property matches colorOnload, count stays 0 and the first colour in the
                // list is selected.
                this.SelectedIndex = count;
            }
            else
            {
                // With the full list already present, only the selection moves; if no item has
                // colorOnload's ARGB value the selection is left as it was.
                for (int i = 0; i < Items.Count; i++)
                {
                    Color temp = (Color)Items[i];
                    if (temp.ToArgb() == colorOnload.ToArgb())
                    {
                        this.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        void btn_Click(object sender, EventArgs e)
        {
            // Nothing changes when the dialog is cancelled.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Contains uses Color equality, which compares name state as well as ARGB, so the
                // ARGB search below is reached only when an equal item is found.
                if (!Items.Contains(dlg.Color))
                {
                    Items.Add(dlg.Color);
                    this.SelectedIndex = Items.Count - 1;
                }
                else
                {
                    for (int i = 0; i < Items.Count; i++)
                    {

                        Color temp = (Color)Items[i];
                        if (temp.ToArgb() == dlg.Color.ToArgb())
                        {
                            this.SelectedIndex = i;
                            break;

                        }

                    }
                }
            }

        }

        protected override void OnResize(System.EventArgs e)
        {
            // Width 120 puts the 17-pixel button at x 83 to 100, just left of the 19-pixel arrow
            // image OnPaint draws at x 100 to 119.
            btn.Size = new Size(17, this.Height - 2);
            btn.Location = new Point(this.Width - 37, 1);
            base.OnResize(e);
        }

        protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Pen outerPen = new Pen(borderColor);
            outerPen.DashStyle = DashStyle.Solid;
            bool drawSelectedOverlay = false;
            // The State flags must equal these combinations exactly. A selected row with any other
            // mix of flags gets no overlay.
            if (e.State == (DrawItemState.NoAccelerator | DrawItemState.NoFocusRect | DrawItemState.Selected))
            {
                outerPen.DashStyle = DashStyle.Dash;
                drawSelectedOverlay = true;
            }
            if (e.State == (DrawItemState.Focus | DrawItemState.NoAccelerator | DrawItemState.NoFocusRect | DrawItemState.Selected))
            {
                outerPen.DashStyle = DashStyle.Dash;
                drawSelectedOverlay = true;
            }
            // Index is -1 when there is no item to draw, such as an empty list, and then nothing
            // is painted.
            if (e.Index != -1)
            {
                using (SolidBrush background = new SolidBrush(this.BackColor))
                {

                    e.Graphics.FillRectangle(background, e.Bounds);
                    background.Color = (Color)Items[e.Index];
                    // Swatch sized from the row height: a 15-pixel row gives a 20 by 12 rectangle
                    // starting 2 pixels in from the left and 1 down.
                    rect = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 1, e.Bounds.Height + 5, e.Bounds.Height - 3);
                    e.Graphics.FillRectangle(background, rect);
                    // The translucent white wash and the resource image are drawn over the swatch
                    // and before its black outline, so the outline stays sharp.
                    if (drawSelectedOverlay)
                    {
                        background.Color = Color.FromArgb(50, Color.White);
                        e.Graphics.FillRectangle(background, e.Bounds);
                        e.Graphics.DrawImage(Properties.Resources.TransparentRectU, e.Bounds);
                    }
                    e.Graphics.DrawRectangle(Pens.Black, rect);
                    // Text area starts 2 pixels right of the swatch and stops 2 pixels short of
                    // the row's right edge.
                    rect = new Rectangle(rect.Right + 2, rect.Top, e.Bounds.Width - rect.Right - 4, rect.Height);
                    StringFormat sr = new StringFormat(StringFormatFlags.NoWrap);
                    sr.Alignment = StringAlignment.Near;
                    sr.LineAlignment = StringAlignment.Center;
                    // Named colours show their name. Others, such as dialog picks, show their
                    // channels in the order alpha, red, green, blue, so opaque pure red reads
                    // "255,255,0,0".
                    if (((Color)Items[e.Index]).IsNamedColor)
                    {
                        Color colorName = (Color)Items[e.Index];
                        e.Graphics.DrawString((string)colorName.Name, this.Font, Brushes.Black, rect, sr);
                    }
                    else
                    {
                        e.Graphics.DrawString(((Color)Items[e.Index]).A + "," + ((Color)Items[e.Index]).R + "," + ((Color)Items[e.Index]).G + "," + ((Color)Items[e.Index]).B, this.Font, Brushes.Black, rect, sr);

                    }
                }
            }
            outerPen.Dispose();
        }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            // Invalidating after the base call repaints the closed face so its swatch follows the
            // new selection.
            base.OnSelectedIndexChanged(e);
            this.Invalidate();
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole surface itself, so no separate background
        /// erase is done.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {

        }

        /// <summary>
        /// Base handlers are not called in the mouse-leave and focus overrides, so MouseLeave and
        /// LostFocus are not raised to subscribers.
        /// </summary>
        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            // Hover state; OnMouseUp returns to this value after a press.
            mouseEvent = 1;
            this.Invalidate();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            // Resets the arrow to its normal image when the pointer leaves.
            mouseEvent = 0;
            this.Invalidate();
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Pressed state selects DropDownD in OnPaint until the mouse is released.
            mouseEvent = 2;
            this.Invalidate();
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            // Losing focus also resets the arrow image to normal.
            mouseEvent = 0;
            this.Invalidate();
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mouseEvent = 1;
            this.Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Keeps the child button's enabled state in step with the combo, so the dialog cannot
            // be opened while the control is disabled.
            btn.Enabled = this.Enabled;
            base.OnEnabledChanged(e);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Rectangle BaseRect = Rectangle.Empty;
            Color ColorBase = Color.Transparent;
            // Focus turns the whole face to the system highlight colour, and the caption colour
            // below changes with it.
            if (this.Focused)
            {
                ColorBase = SystemColors.Highlight;
            }
            else
            {
                ColorBase = this.BackColor;
            }
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush b = new SolidBrush(ColorBase))
            {
                e.Graphics.FillRectangle(b, new Rectangle(0, 0, this.Width, this.Height));
            }
            if (Items.Count != 0)
            {
                // The swatch is only drawn when there is a selected item; it is sized from the
                // control height, so a 21-pixel control gives a 19 by 16 box at (2,2).
                BaseRect = new Rectangle(2, 2, this.Height - 2, this.Height - 5);
                if (SelectedItem != null)
                {
                    using (SolidBrush b = new SolidBrush((Color)SelectedItem))
                    {
                        e.Graphics.FillRectangle(b, BaseRect);

                        e.Graphics.DrawRectangle(Pens.Black, BaseRect);
                    }
                }
            }
            // The arrow image occupies the rightmost 20 pixels and overlaps the right part of the
            // caption area computed below.
            BaseRect = new Rectangle(this.Width - 20, 1, 19, this.Height - 2);
            if (mouseEvent == 0)
            {
                e.Graphics.DrawImage(Properties.Resources.DropDownU, BaseRect);
            }
            else if (mouseEvent == 1)
            {
                e.Graphics.DrawImage(Properties.Resources.DropDownH, BaseRect);
            }
            else
            {
                e.Graphics.DrawImage(Properties.Resources.DropDownD, BaseRect);
            }
            ControlPaint.DrawBorder(e.Graphics, new Rectangle(0, 0, this.Width, this.Height), BorderColor, ButtonBorderStyle.Solid);

            // With no selected item, ColorBase keeps the fill colour chosen above, and the caption
            // is drawn in the background colour.
            if (SelectedItem != null)
            {
                if (this.Focused)
                {
                    ColorBase = SystemColors.HighlightText;
                }
                else
                {
                    ColorBase = this.ForeColor;
                }
            }
            using (SolidBrush b = new SolidBrush(ColorBase))
            {
                StringFormat sr = new StringFormat();
                sr.Alignment = StringAlignment.Near;
                sr.LineAlignment = StringAlignment.Center;

                // The caption is captionText, not the colour's name, and starts one control-height
                // in so it clears the swatch.
                e.Graphics.DrawString(captionText, this.Font, b,
                    new Rectangle(this.Height + 2, 0, this.Width - this.Height - 4, this.Height), sr);
                if (this.Enabled == false)
                {
                    // When disabled, a translucent dark grey wash over the whole client area greys
                    // out everything drawn before it.
                    b.Color = Color.FromArgb(150, Color.DarkGray);
                    e.Graphics.FillRectangle(b, this.ClientRectangle);
                }

            }

        }
    }
}
