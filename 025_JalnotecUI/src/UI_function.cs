/*
 * Builds two kinds of GDI+ bitmaps for the WinForms UI: a cursor that combines a caller image with
 * the standard hand cursor, and a white boxed label holding up to two text lines. The two methods
 * share no state, so they can be called in any order. The cursor method returns a new Cursor built
 * from an icon handle and releases its own Graphics and Bitmap. The label method returns a bitmap
 * sized from the Size passed by reference.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace Jalnotec.UI
{
    /// <summary>
    /// Has no fields and an empty constructor, so an instance serves only to reach these methods.
    /// </summary>
    public class UI_function{

        public UI_function() {
        }

        public Cursor MakePicture2Cursor(Bitmap baseImage)    //將要加上滑鼠上Icon的圖片(baseImage)做成游標
        {
            Cursor mycursor;
            Cursor icon_cursor = Cursors.Hand;     //Hand為一個滑鼠游標的樣式
            Bitmap bitmap;

            //定義bitmap容器的大小為基本圖片(baseImage)寬的兩倍、高加22後的兩倍
            Size cur_size = new Size(((int)(baseImage.Width * 2)), ((int)((baseImage.Height + 22) * 2)));

            //定義基本圖片(baseImage)與游標(Cursors)的左上角x與y座標
            int base_x = cur_size.Width - baseImage.Width;
            // Example: a 40x30 image gives an 80x104 canvas, so the image sits at (40, 74) in the
            // bottom-right corner and the hand cursor at the canvas centre (40, 52).
            int base_y = cur_size.Height - baseImage.Height;
            int cor_x = ((int)(cur_size.Width / 2));
            int cor_y = ((int)(cur_size.Height / 2));

            //將兩張圖片填入bitmap容器中
            bitmap = new Bitmap(cur_size.Width, cur_size.Height);
            bitmap.SetResolution(96, 96);
            Graphics g = Graphics.FromImage(bitmap);
            g.DrawImageUnscaled(baseImage, new Point(base_x, base_y));
            icon_cursor.Draw(g, new Rectangle(new Point(cor_x, cor_y), icon_cursor.Size));

            //將圖片做成游標並回傳
            mycursor = new Cursor(bitmap.GetHicon());
            // GetHicon makes a separate icon handle, so the bitmap and Graphics can be released
            // once the Cursor exists.
            g.Dispose();
            bitmap.Dispose();

            return mycursor;
        }

        //傳入字串陣列，再將其輸出成一個圖片(最多兩行)
        public Bitmap getPicture(ref Size sSize, params string[] messageString) {
            // Draws a white box with a black border, the first string in blue 12pt Arial, a thin
            // separator, then the second string in black 10pt Arial; strings past the second are
            // ignored and missing ones become empty.
            Bitmap b;
            Graphics g;
            float fT1Height = 0;
            string sLine1;
            string sLine2;
            
            //第一行文字:
            if (messageString.Length >= 1) { 
                sLine1 = messageString[0]; 
            } else { 
                sLine1 = ""; 
            }
            
            //第二行文字:
            if (messageString.Length >= 2) { 
                sLine2 = messageString[1]; 
            } else { 
                sLine2 = ""; 
            }
 
            //開設一個繪圖檔，給定他與目前氣泡一樣的寬與長: 

            b = new Bitmap(sSize.Width, sSize.Height);
            g = Graphics.FromImage(b);


            // 以下則是為了繪圖的平順，而進行的一些設定: 


            g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            Font THFont = new Font("Arial", 12);
            SizeF T1Size;
            SizeF T2Size;
            Brush Textbrush = new SolidBrush(Color.FromArgb(255, 0, 0, 255));
            StringFormat sfm = new StringFormat();
            sfm.FormatFlags = StringFormatFlags.FitBlackBox;
            sfm.Alignment = StringAlignment.Near;
            sfm.LineAlignment = StringAlignment.Near;
            T1Size = g.MeasureString(sLine1, THFont, sSize, sfm);
            // Both text rectangles take the box width less 4 pixels whatever was measured, so each
            // line wraps at the box edge.
            T1Size.Width = sSize.Width - 4;
            T2Size = g.MeasureString(sLine2, THFont, new SizeF(sSize.Width - 3, sSize.Height - T1Size.Height - 6), sfm);
            T2Size.Width = T1Size.Width;
            //底下为繪製背景框，以及劃出分隔線:
            Pen OutLinePen = new Pen(new SolidBrush(Color.FromArgb(255, 0, 0, 0)), 1);
            Brush b1 = new SolidBrush(Color.FromArgb(255, 255, 255, 255));
            g.FillRectangle(b1, 0, 0, sSize.Width, sSize.Height);
            g.DrawRectangle(OutLinePen, new Rectangle(0, 0, sSize.Width - (int)OutLinePen.Width, sSize.Height - (int)OutLinePen.Width));
            // The separator sits 3 pixels below the first line's height; a 19-pixel first line
            // puts it at y = 22 and the second line at y = 24.
            g.DrawRectangle(OutLinePen, 1, OutLinePen.Width + T1Size.Height + 2, sSize.Width - OutLinePen.Width * 2, (float).1);


            //底下为繪製文字

            g.DrawString(sLine1, THFont, Textbrush, new RectangleF(new PointF(2, 2), T1Size), sfm);
            THFont = new Font("Arial", 10);
            sfm.Alignment = StringAlignment.Near; sfm.LineAlignment = StringAlignment.Near;
            fT1Height = T1Size.Height + 5;
            Textbrush = new SolidBrush(Color.FromArgb(255, 0, 0, 0));
            g.DrawString(sLine2, THFont, Textbrush, new RectangleF(new PointF(3, fT1Height), T2Size), sfm);

            OutLinePen.Dispose();
            b1.Dispose();
            g.Dispose();


            //比較sSize和b.Size，若不同則以b.Size的寬度更新sSize
            if (b.Size != sSize) {
                sSize.Width = b.Size.Width;
            }


            
            // The caller owns this bitmap and must dispose it.
            return b;
        }
    }
}
