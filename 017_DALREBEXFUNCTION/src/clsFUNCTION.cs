/*
 * Defines ListItem, an id and display-name pair whose ToString returns the name so list controls
 * show it, and ColorPickerCombo, an owner-drawn ComboBox whose items are all boxed Color values.
 * The combo paints its closed face itself in OnPaint (fill, swatch of the selected color, caption,
 * drop-down image picked by mouse state) and draws each open-list entry in OnDrawItem as a swatch
 * plus a name or ARGB text. Items come from LoadColors, which fills the list from Color's static
 * Color-typed properties, or from the embedded ">" button, which opens a ColorDialog and adds or
 * selects the chosen color. Setting ColorOnload first leaves a single item, so a later LoadColors
 * call rebuilds the full list and reselects that color.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.Data.OleDb;
using System.Drawing.Drawing2D;
using System.Reflection;
using Jalnotec.Messages;
using DALREBEX.FUNCTION.Properties;


namespace DALREBEX.FUNCTION
{
    public class ListItem
    {
        private string id = string.Empty;
        private string name = string.Empty;

        public ListItem(string sid, string sname)
        {
                id = sid;
                name = sname;
        }
        /// <summary>
        /// Returning the name lets a ComboBox or ListBox display the item while ID travels with it.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
        public string ID
        {
            get{
                return id;
            }
            set{
                id = value;
            }
        }
        public string Name
        {
            get { 
            return name; 
            }
            set { 
                name = value; 
            }
        }
    }

    public class ColorPickerCombo : ComboBox
    {
        /// <summary>
        /// OwnerDrawFixed routes list entries to OnDrawItem, and UserPaint routes the closed face
        /// to OnPaint. The button sits 37px from the right edge to clear the 20px drop-down image:
        /// for Width 150 it spans x 113 to 130 and the image starts at 130.
        /// </summary>
        public ColorPickerCombo()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            dlg.FullOpen = true;
            btn.Text = ">";
            btn.BackColor = Color.SkyBlue;
            btn.ForeColor = Color.Black;
            btn.Font = new Font("Tahoma", 8.0f, FontStyle.Regular);
            btn.Size = new Size(17, Height - 2);
            this.Controls.Add(btn);
            btn.Location = new Point(Width - 37, 1);
            btn.Click += new EventHandler(btn_Click);
        }
         private Color colorOnload = Color.SkyBlue;

         /// <summary>
         /// The setter replaces all items with this one color. That leaves fewer than 5 items,
         /// which is what makes LoadColors rebuild the whole list instead of only searching it.
         /// </summary>
         public Color ColorOnload
         {
             get
             {
                 return colorOnload;
             }
             set
             {
                 colorOnload = value;
                 Items.Clear();
                 Items.Add(value);
                 SelectedIndex = 0;
                 Invalidate();
             }
         }
         public string CaptionText
         {
             get
             {
                 return captionText;
             }
             set
             {
                 captionText = value;
                 Invalidate();
             }
         }

         /// <summary>
         /// Gives Transparent when nothing is selected; otherwise it casts the item, so every item
         /// must be a Color.
         /// </summary>
         public Color SelectedColor
         {
             get
             {
                 return SelectedIndex < 0 ? Color.Transparent : (Color)Items[SelectedIndex];
             }
         }

         /// <summary>
         /// With fewer than 5 items the list is rebuilt and the entry whose ARGB equals colorOnload
         /// is selected. Because index is overwritten on every match, the last matching property
         /// wins, and with no match the first item is selected. With 5 or more items only a search
         /// runs, and SelectedIndex stays unchanged if nothing matches.
         /// </summary>
         public void LoadColors()
         {
             // bind the Color type's named colors into the combo
             Type type = typeof(Color);
             int index = 0, itemIndex = 0;
             if (Items.Count < 5)
             {
                 Items.Clear();
                 PropertyInfo[] PropList = type.GetProperties();
                 foreach (PropertyInfo prop in PropList)
                 {
                     // GetProperties also returns non-Color properties; the type check keeps only
                     // the named colors.
                     if (prop.PropertyType.Equals(typeof(Color)))
                     {
                         Items.Add(System.Drawing.Color.FromName(prop.Name));
                         if (System.Drawing.Color.FromName(prop.Name).ToArgb() == colorOnload.ToArgb())
                             index = itemIndex;
                         itemIndex++;

                     }
                 }
                 SelectedIndex = index;
             }
             else
             {
                 for (int i = 0; i < Items.Count; i++)
                 {
                     if (((Color)Items[i]).ToArgb() == colorOnload.ToArgb())
                     {
                         SelectedIndex = i;
                         break;
                     }
                 }
             }
         }
         ColorDialog dlg = new ColorDialog();
         Button btn = new Button();

         /// <summary>
         /// Items.Contains uses Color equality, which also compares name and known-color state, so
         /// an unnamed dialog color is added even when a named item has the same ARGB. The else
         /// branch therefore finds the existing item by ARGB alone.
         /// </summary>
         void btn_Click(object sender, EventArgs e)
         {
             if (dlg.ShowDialog() == DialogResult.OK)
             {
                 if (!Items.Contains(dlg.Color))
                 {
                     Items.Add(dlg.Color);
                     SelectedIndex = Items.Count - 1;
                 }
                 else
                 {
                     for (int i = 0; i < Items.Count; i++)
                     {
                         if (((Color)Items[i]).ToArgb() == dlg.Color.ToArgb())
                         {
                             SelectedIndex = i;
                             break;
                         }
                     }
                 }
             }
         }

         /// <summary>
         /// Keeps the button the same size and the same offset from the right edge whenever the
         /// combo changes size, matching the constructor's layout.
         /// </summary>
         protected override void OnResize(EventArgs e)
         {
             btn.Size = new Size(17, Height - 2);
             btn.Location = new Point(Width - 37, 1);             
             base.OnResize(e);
         }

         public Color BorderColor
         {
             get
             {
                 return borderColor;
             }
             set
             {
                 borderColor = value;
             }
         }
         private Color borderColor = Color.SkyBlue;

         protected override void OnDrawItem(DrawItemEventArgs e)
         {
             e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;             
             Pen pen = new Pen(borderColor);
             pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
             bool selected = false; 
             // Only these two exact state combinations count as selected; any other flag
             // combination draws the entry unselected.
             if (e.State == (DrawItemState.NoAccelerator | DrawItemState.NoFocusRect | DrawItemState.Selected))
             {
                 pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                 selected = true;
             }
             if (e.State == (DrawItemState.Focus | DrawItemState.NoAccelerator | DrawItemState.NoFocusRect | DrawItemState.Selected))
             {
                 pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                 selected = true;
             }
             // An Index of -1 means there is no item to draw, so nothing is painted for it.
             if (e.Index != -1)
             {
                 using (SolidBrush br = new SolidBrush(this.BackColor))
                 {
                     e.Graphics.FillRectangle(br, e.Bounds);
                     br.Color = (Color)Items[e.Index];                     
                     // The swatch is 5px wider than the item is tall. For a 15px item it is 20 by
                     // 12 at (Left+2, Top+1), and the text rectangle starts 2px to its right.
                     rect = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 1, e.Bounds.Height + 5, e.Bounds.Height - 3);
                     e.Graphics.FillRectangle(br, rect);
                     if (selected)
                     {
                         // draw TransparentRectU                         
                         br.Color = Color.FromArgb(50, Color.White);
                         e.Graphics.FillRectangle(br, e.Bounds);
                         e.Graphics.DrawImage(Resources.TransparentRectU, e.Bounds);
                     }
                     e.Graphics.DrawRectangle(Pens.Black, rect);
                     rect = new Rectangle(rect.Right + 2, rect.Top, e.Bounds.Width - rect.Right - 4, rect.Height);
                     StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
                     sf.Alignment = StringAlignment.Near;
                     sf.LineAlignment = StringAlignment.Center;
                     string colorText = "";
                     // Named colors show their name; dialog-picked colors show "A,R,G,B", for
                     // example "255,18,52,86".
                     if (((Color)Items[e.Index]).IsNamedColor)
                     colorText = ((Color)Items[e.Index]).Name;
                     else
                         colorText = ((Color)Items[e.Index]).A + "," + ((Color)Items[e.Index]).R + "," + ((Color)Items[e.Index]).G + "," + ((Color)Items[e.Index]).B;
                     e.Graphics.DrawString(colorText, Font, Brushes.Black, rect, sf);
                 }
             }
             pen.Dispose();
         }
         /// <summary>
         /// Scratch rectangle shared between the swatch and text steps of OnDrawItem.
         /// </summary>
         Rectangle rect = new Rectangle();

         protected override void OnSelectedIndexChanged(EventArgs e)
         {
             base.OnSelectedIndexChanged(e);
             Invalidate();
         }

         /// <summary>
         /// Left empty because OnPaint fills the entire client area itself.
         /// </summary>
         protected override void OnPaintBackground(PaintEventArgs e)
         {
             // do nothing
         }

         /// <summary>
         /// mouseEvent selects the drop-down image in OnPaint: 0 normal, 1 hover, 2 pressed.
         /// </summary>
         protected override void OnMouseEnter(EventArgs e)
         {
             base.OnMouseEnter(e);
             this.mouseEvent = 1;
             this.Invalidate();
         }

         protected override void OnMouseLeave(EventArgs e)
         {
             this.mouseEvent = 0;
             this.Invalidate();
         }

         protected override void OnMouseDown(MouseEventArgs e)
         {
             base.OnMouseDown(e);
             this.mouseEvent = 2;
             this.Invalidate();
         }

         protected override void OnLostFocus(EventArgs e)
         {
             this.mouseEvent = 0;
             this.Invalidate();
         }

         protected override void OnMouseUp(MouseEventArgs e)
         {
             base.OnMouseUp(e);
             this.mouseEvent = 1;
             this.Invalidate();
         }

         /// <summary>
         /// Keeps the embedded button's enabled state in step with the combo.
         /// </summary>
         protected override void OnEnabledChanged(EventArgs e)
         {
             btn.Enabled = Enabled;
             base.OnEnabledChanged(e);
         }

         int mouseEvent = 0;
         string captionText = "Select Color";

         /// <summary>
         /// The fill is the highlight color while focused, otherwise BackColor. The swatch at (2,2)
         /// measures Height-2 by Height-5, and the drop-down image takes the rightmost 20px.
         /// </summary>
         protected override void OnPaint(PaintEventArgs e)
         {
             Rectangle rect = Rectangle.Empty;
             Color color = Color.Transparent;
             if (Focused) color = SystemColors.Highlight;
             else color = BackColor;
             e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
             using (SolidBrush br = new SolidBrush(color))
             {
                 e.Graphics.FillRectangle(br, new Rectangle(0, 0, Width, Height));
             }
             if (Items.Count != 0)
             {
                 rect = new Rectangle(2, 2, Height - 2, Height - 5);
                 if (SelectedItem != null)
                 {
                     using (SolidBrush br = new SolidBrush((Color)SelectedItem))
                     {
                         e.Graphics.FillRectangle(br, rect);
                         e.Graphics.DrawRectangle(Pens.Black, rect);
                     }
                 }
             }
             rect = new Rectangle(Width - 20, 1, 19, this.Height - 2);

             if (mouseEvent == 0)
             {
                 e.Graphics.DrawImage(Resources.DropDownU, rect);
             }
             else if (mouseEvent == 1)
            {
                 e.Graphics.DrawImage(Resources.DropDownH, rect);
             }
            else
             {
                 e.Graphics.DrawImage(Resources.DropDownD, rect);
             }
            
             ControlPaint.DrawBorder(e.Graphics, new Rectangle(0, 0, Width, Height), this.BorderColor, System.Windows.Forms.ButtonBorderStyle.Solid);
             // When no item is selected, color keeps the fill color, so the caption is drawn in
             // the same color as the background.
             if (SelectedItem != null)
             {
                 if (Focused) color = SystemColors.HighlightText;
                 else color = this.ForeColor;
             }
             {
                 using (SolidBrush br = new SolidBrush(color))
                 {
                     StringFormat sf= new StringFormat();
                     sf.Alignment = StringAlignment.Near;
                     sf.LineAlignment = StringAlignment.Center;
                     // The caption, not the color's name, is drawn just right of the swatch,
                     // starting at x = Height + 2.
                     e.Graphics.DrawString(captionText, Font, br, new Rectangle(Height + 2, 0, Width - Height - 4, Height), sf);
                     if (!Enabled)
                     {
                         // Disabled state is shown by a 150-alpha dark gray layer over the whole
                         // control.
                         br.Color = Color.FromArgb(150, Color.DarkGray);
                         e.Graphics.FillRectangle(br, ClientRectangle);
                     }
                 }
             }
         }

    }
}
