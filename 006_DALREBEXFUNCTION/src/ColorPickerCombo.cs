/*
 * Shows a ComboBox whose items are Color values, drawn by the control itself, with a small child
 * button that opens a ColorDialog to add or pick a colour. OnPaint draws the closed box: the
 * background, the swatch of the selected item, a drop-down image chosen by mouseEvent, the border
 * and the caption text. OnDrawItem draws each open-list row with a swatch and the colour's name or
 * ARGB numbers. The mouse and focus overrides update mouseEvent and invalidate so that OnPaint
 * picks the matching image. Every item must be a Color, because the drawing code, SelectedColor
 * and LoadColors cast items directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Drawing2D;

namespace DALREBEX.FUNCTION
{
    public class ColorPickerCombo : ComboBox
    {
        /// <summary>
        /// Pointer state that OnPaint reads to pick the drop-down image: 0 is normal, 1 is hover
        /// and 2 is pushed.
        /// </summary>
        private int mouseEvent = 0;
        private Color borderColor = Color.SkyBlue;
        private string captionText = "Select Color";
        /// <summary>
        /// Colour that LoadColors tries to select, matched by ARGB value rather than by name.
        /// </summary>
        private Color colorOnload = Color.SkyBlue;
        /// <summary>
        /// One dialog instance serves every click, so each click reopens it with the colour chosen
        /// last time.
        /// </summary>
        private ColorDialog dlg = new ColorDialog();
        private Button btn = new Button();
        /// <summary>
        /// Scratch rectangle that OnDrawItem reuses, first for the swatch and then for the text
        /// area; OnPaint declares a local of the same name that hides it.
        /// </summary>
        private Rectangle rect = new Rectangle();

        /// <summary>
        /// Colour that is displayed in combobox
        /// when is control initialized
        /// </summary>
        public Color ColorOnload
        {
            get { return colorOnload; }
            set
            {
                colorOnload = value;
                // Replaces the whole list with this single colour, so a later LoadColors call sees
                // fewer than five items and rebuilds the full list around it.
                this.Items.Clear();
                this.Items.Add(value);
                this.SelectedIndex = 0;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Combobox's caption Text
        /// </summary>
        public string CaptionText
        {
            get { return captionText; }
            set
            {
                captionText = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Colour that is currently selected
        /// </summary>
        public Color SelectedColor
        {
            get
            {
                // With no selection (index -1), Transparent is returned instead of reading an
                // item.
                if (this.SelectedIndex >= 0)
                    return (Color)this.Items[this.SelectedIndex];
                else
                    return Color.Transparent;
            }
        }
        /// <summary>
        /// ColorPickerCombo's BorderColour
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            // There is no Invalidate here, so a new border colour appears on the next repaint.
            set { borderColor = value; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public ColorPickerCombo()
        {
            // OwnerDrawFixed makes the list call OnDrawItem for each entry, and UserPaint hands
            // the closed box to OnPaint; DropDownList blocks typed text, which would not be a
            // Color.
            base.DrawMode = DrawMode.OwnerDrawFixed;
            base.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            //Turn on this Flag
            dlg.FullOpen = true;
            //Add Button on ColorPickerCombo
            btn.Text = ">";
            btn.BackColor = Color.SkyBlue;
            btn.ForeColor = Color.Black;
            btn.Font = new Font("Tahoma", 8, FontStyle.Regular);
            // Uses the height at construction time; OnResize recomputes the size and position
            // whenever the control is resized.
            btn.Size = new Size(17, this.Height - 2);
            this.Controls.Add(btn);
            // Width - 37 leaves the rightmost 20 pixels for the drop-down image drawn in OnPaint,
            // plus the 17-pixel button: at Width 150 the button spans 113 to 130 and the image
            // starts at 130.
            btn.Location = new Point(this.Width - 37, 1);
            btn.Click += new EventHandler(btn_Click);
        }
        /// <summary>
        /// To fill Combobox with all Known Colours
        /// </summary>
        public void LoadColors()
        {
            //fill combobox with list of known colors
            Type colorType = typeof(Color);
            int indexOnLoad = 0;
            int colorID = 0;
            // Fewer than five items counts as not yet loaded, such as the single item left by
            // ColorOnload; otherwise the existing list is kept and only the selection moves.
            if (this.Items.Count < 5)
            {
                this.Items.Clear();
                //get all the pre-defined system colours
                foreach (PropertyInfo p in colorType.GetProperties())
                {
                    //fill combobox
                    if (p.PropertyType.Equals(typeof(Color)))
                    {
                        this.Items.Add(Color.FromName(p.Name));
                        Color c1 = Color.FromName(p.Name);
                        // There is no break, so when several names share one ARGB value the last
                        // one wins; with no match indexOnLoad stays 0 and the first colour is
                        // selected.
                        if (c1.ToArgb() == colorOnload.ToArgb())
                            indexOnLoad = colorID;
                        colorID += 1;
                    }
                }
                this.SelectedIndex = indexOnLoad;
            }
            else
            {
                for (int i = 0; i < this.Items.Count; i++)
                {
                    // Selects the first entry whose ARGB equals colorOnload; with no match the
                    // current selection stays as it is.
                    if (((Color)this.Items[i]).ToArgb() == colorOnload.ToArgb())
                    {
                        this.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        private void btn_Click(object sender, EventArgs e)
        {
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Items.Contains uses Color equality, which also compares the name and the
                // known-colour state, so an entry with an equal ARGB but a different name is not
                // treated as present.
                if (!this.Items.Contains(dlg.Color))
                {
                    this.Items.Add(dlg.Color);
                    // A new colour goes to the end of the list and becomes the selection.
                    this.SelectedIndex = this.Items.Count - 1;
                }
                else
                {
                    // When an equal colour is already listed, the first entry with the same ARGB
                    // is selected.
                    for (int i = 0; i < this.Items.Count; i++)
                    {
                        Color c = (Color)this.Items[i];
                        if (c.ToArgb() == dlg.Color.ToArgb())
                        {
                            this.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adjust Button Position when Control is resized
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // The button is two pixels shorter than the control and starts one pixel down, which
            // keeps the border line visible above and below it.
            btn.Size = new Size(17, this.Height - 2);
            btn.Location = new Point(this.Width - 37, 1);
            base.OnResize(e);
        }
        /// <summary>
        /// Draws Combobox Items
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            //Anti-aliasing
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Pen p = new Pen(borderColor);
            p.DashStyle = DashStyle.Solid;
            bool m_hover = false;
            // State is compared for exact equality, so only these two flag combinations get the
            // dashed pen and the hover overlay; any other mix of flags draws the row plain.
            if (e.State == (DrawItemState.Selected | DrawItemState.NoAccelerator | DrawItemState.NoFocusRect))
            {
                p.DashStyle = DashStyle.Dash;
                m_hover = true;
            }
            if (e.State == (DrawItemState.Selected | DrawItemState.NoAccelerator | DrawItemState.NoFocusRect | DrawItemState.Focus))
            {
                p.DashStyle = DashStyle.Dash;
                m_hover = true;
            }
            // Index -1 occurs for an empty list or no selection, and nothing is drawn then.
            if (e.Index != -1)
            {
                using (SolidBrush b = new SolidBrush(this.BackColor))
                { 
                // Clears the row with the control's back colour before the swatch is drawn.
                e.Graphics.FillRectangle(b, e.Bounds);
                b.Color = (Color)this.Items[e.Index];
                // The swatch sits at the left edge of the row: for a row 16 high at (0,0) it is 21
                // by 13 at (2,1).
                rect = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 1, e.Bounds.Height + 5, e.Bounds.Height - 3);
                e.Graphics.FillRectangle(b, rect);

                //highlight and selection
                if (m_hover)
                {
                    // A 50-alpha white wash lightens the whole row, and then the TransparentRectU
                    // resource image is drawn over it.
                    b.Color = Color.FromArgb(50, Color.White);
                    e.Graphics.FillRectangle(b, e.Bounds);
                    e.Graphics.DrawImage(Properties.Resources.TransparentRectU, e.Bounds);
                }
                //Draw the Border
                e.Graphics.DrawRectangle(Pens.Black, rect);

                //Draw the text
                rect = new Rectangle(rect.Right + 2, rect.Top, e.Bounds.Width - rect.Right - 4, rect.Height);
                StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                string colorName = "";
                Color c1 = (Color)this.Items[e.Index];

                // Named colours show their name; colours from the dialog or from FromArgb show
                // alpha, red, green and blue, such as 255,18,52,86.
                if (c1.IsNamedColor)
                {
                    Color c = (Color)this.Items[e.Index];
                    colorName = c.Name;
                }
                else
                    colorName = ((Color)this.Items[e.Index]).A.ToString() + "," + ((Color)this.Items[e.Index]).R.ToString() + "," + ((Color)this.Items[e.Index]).G.ToString() + "," + ((Color)this.Items[e.Index]).B.ToString();
                e.Graphics.DrawString(colorName, this.Font, Brushes.Black, rect, sf);

                }
            }
            p.Dispose();
        }
        /// <summary>
        /// Override OnSelectedIndexChanged so that the control is
        /// repainted to reflect the newly selected colour's hightlight.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // Invalidate makes OnPaint redraw the closed box with the swatch of the new selection.
            this.Invalidate();
        }
        //Used to remove flicker
        protected override void OnPaintBackground(PaintEventArgs e)
        { }
        /// <summary>
        /// Override these so that the control is repainted as the mouse moves over it/leaves and mouse buttons pushed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Hover state; OnMouseUp also returns here after a press, so the hover image comes
            // back.
            mouseEvent = 1;
            this.Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            mouseEvent = 0;
            this.Invalidate();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mouseEvent = 2;
            this.Invalidate();
        }
        protected override void OnLostFocus(EventArgs e)
        {
            mouseEvent = 0;
            this.Invalidate();
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mouseEvent = 1;
            this.Invalidate();
        }
        protected override void OnEnabledChanged(EventArgs e)
        {
            // Keeps the child button's enabled state in step with the combo, so a disabled combo's
            // button raises no Click and cannot open the dialog.
            btn.Enabled = this.Enabled;
            base.OnEnabledChanged(e);
        }
        /// <summary>
        /// Paints its background,
        /// button and selected colour+name
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = Rectangle.Empty;
            Color backColor = Color.Transparent;
            // A focused control gets the system highlight as its background, matching the
            // highlight text colour chosen later for the caption.
            if (this.Focused)
            { backColor = SystemColors.Highlight; }
            else
            { backColor = this.BackColor; }
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush b = new SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(b, new Rectangle(0, 0, this.Width, this.Height));
            }
            if (this.Items.Count != 0)
            {
                // The selected colour's swatch sits at the left, and its width follows the control
                // height, so the caption, which starts at Height + 2, clears it.
                rect = new Rectangle(2, 2, this.Height - 2, this.Height - 5);
                if (this.SelectedItem != null)
                {
                    using (SolidBrush b = new SolidBrush((Color)this.SelectedItem))
                    {
                        e.Graphics.FillRectangle(b, rect);
                        e.Graphics.DrawRectangle(Pens.Black, rect);
                    }
                }
            }
            // The drop-down image fills the rightmost 20 pixels, to the right of the child button.
            rect = new Rectangle(this.Width - 20, 1, 19, this.Height - 2);
            if (mouseEvent == 0) // 0=Normal   1=Hover    2=Push
                e.Graphics.DrawImage(Properties.Resources.DropDownU, rect);
            else if (mouseEvent == 1)
                e.Graphics.DrawImage(Properties.Resources.DropDownH, rect);
            else
                e.Graphics.DrawImage(Properties.Resources.DropDownD, rect);
            ControlPaint.DrawBorder(e.Graphics, new Rectangle(0, 0, this.Width, this.Height), this.BorderColor, ButtonBorderStyle.Solid);
            // Without a selected item the brush keeps the background colour, so the caption is
            // drawn in the same colour as the fill behind it.
            if (this.SelectedItem != null)
            {
                if (this.Focused)
                { backColor = SystemColors.HighlightText; }
                else
                { backColor = this.ForeColor; }
            }
            using (SolidBrush b = new SolidBrush(backColor))
            {
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                // The closed box shows the caption text, not the selected colour's name.
                e.Graphics.DrawString(captionText, this.Font, b, new Rectangle(this.Height + 2, 0, this.Width - this.Height - 4, this.Height), sf);
                if (!this.Enabled)
                {
                    // The disabled look is a 150-alpha dark grey layer over the whole client area,
                    // drawn last so it covers the swatch, the image and the text.
                    b.Color = Color.FromArgb(150, Color.DarkGray);
                    e.Graphics.FillRectangle(b, this.ClientRectangle);
                }
            }
        }
    }
}
