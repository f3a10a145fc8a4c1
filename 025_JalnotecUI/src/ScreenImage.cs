/*
 * Copies a rectangle of a window's pixels into a new bitmap with the GDI BitBlt call.
 * GetScreenshot borrows the bitmap's device context and the window's device context and copies a
 * size-sized block, starting at location in the window's context, with a straight source copy.
 * Both contexts are released before the image is returned, and the caller then owns the image.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jalnotec.UI{
    public sealed class ScreenImage
    {
        [DllImport("gdi32.dll")]
        private static extern bool BitBlt(IntPtr handlerToDestinationDeviceContext, int x, int y, int nWidth, int nHeight, IntPtr handlerToSourceDeviceContext, int xSrc, int ySrc, int opCode);

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr windowHandle);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr windowHandle, IntPtr dc);

        private static int SRCCOPY = 0x00CC0020;

        /// <summary>
        /// Get image from window handle
        /// </summary>
        /// <param name="windowHandle">m_hWnd of Form.</param>
        /// <param name="location">form.Location</param>
        /// <param name="size">form.Size</param>
        public static Image GetScreenshot(IntPtr windowHandle, Point location, Size size)
        {
            Image image = new Bitmap(size.Width, size.Height);

            using (Graphics gImg = Graphics.FromImage(image))
            {
                IntPtr dc1 = gImg.GetHdc();
                // GetWindowDC covers the whole window, including its frame and title bar, so
                // source coordinates are measured from the window's outer top-left corner.
                IntPtr dc2 = GetWindowDC(windowHandle);
                BitBlt(dc1, 0, 0, size.Width, size.Height, dc2, location.X, location.Y, SRCCOPY);

                // Both contexts are released inside the using block, because the image's context
                // must be returned before the Graphics object is disposed.
                ReleaseDC(windowHandle, dc2);
                gImg.ReleaseHdc(dc1);
            }

            return image;
        }
    }

}
