/* Stand-in for the Win32 calls of the client that Mono has no entry for (stubs/User32), all on the X11
   display that Mono's Windows Forms draws on (under Mono a control's Handle is its X window):
   - user32 SetForegroundWindow(hwnd) (006 Flash5, when the mouse enters the ladder): raises the top-level
     window that holds hwnd and gives hwnd the input focus;
   - user32 GetWindowDC(hwnd) / ReleaseDC(hwnd, dc) and gdi32 BitBlt (025 ScreenImage, the screenshot of
     錯誤回報): a window "DC" is the X window itself (the root window for hwnd 0); BitBlt copies the
     window's pixels (XGetImage) into the destination, which is the HDC that System.Drawing's
     Graphics.GetHdc hands out: under libgdiplus that HDC is the Graphics itself, so the pixels are
     drawn with GdipDrawImageRectI (the HDC is given back for the draw and taken again after it).
   Robot.exe.config sends these entries of user32.dll and gdi32.dll here (dllmap / dllentry); the library
   must stand next to Robot.exe. Build: gcc -shared -fPIC -O2 -o libuser32.so user32.c -lX11 -l:libgdiplus.so.0 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>

typedef int GpStatus;
extern GpStatus GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, void **bitmap);
extern GpStatus GdipDrawImageRectI(void *graphics, void *image, int x, int y, int width, int height);
extern GpStatus GdipDisposeImage(void *image);
extern GpStatus GdipGetDC(void *graphics, void **hdc);
extern GpStatus GdipReleaseDC(void *graphics, void *hdc);
#define PixelFormat32bppRGB 0x00022009

static volatile int failed;

static int ignore(Display *d, XErrorEvent *e) { (void)d; (void)e; failed = 1; return 0; }

/* Opens the display with X errors caught (instead of the default handler ending the process). */
static Display *begin(int (**old)(Display *, XErrorEvent *))
{
    Display *d = XOpenDisplay(NULL);
    if (d == NULL) return NULL;
    *old = XSetErrorHandler(ignore);
    failed = 0;
    return d;
}

static void end(Display *d, int (*old)(Display *, XErrorEvent *))
{
    XSync(d, False);
    XSetErrorHandler(old);
    XCloseDisplay(d);
}

int SetForegroundWindow(void *hwnd)
{
    int (*old)(Display *, XErrorEvent *);
    if (hwnd == NULL) return 0;
    Display *d = begin(&old);
    if (d == NULL) return 0;
    Window w = (Window)hwnd, root = 0, parent = 0, *kids = NULL;
    unsigned int n = 0;
    /* climb to the window whose parent is the root: the top-level frame of the form */
    while (XQueryTree(d, w, &root, &parent, &kids, &n))
    {
        if (kids) XFree(kids);
        kids = NULL;
        if (parent == 0 || parent == root) break;
        w = parent;
    }
    if (!failed)
    {
        XRaiseWindow(d, w);
        XSetInputFocus(d, (Window)hwnd, RevertToParent, CurrentTime);
    }
    XSync(d, False);
    int ok = !failed;
    end(d, old);
    return ok;
}

void *GetWindowDC(void *hwnd)
{
    if (hwnd != NULL) return hwnd;
    int (*old)(Display *, XErrorEvent *);
    Display *d = begin(&old);
    if (d == NULL) return NULL;
    Window root = DefaultRootWindow(d);
    end(d, old);
    return (void *)root;
}

int ReleaseDC(void *hwnd, void *dc)
{
    (void)hwnd;
    return dc != NULL;
}

/* Copies width x height pixels at (xSrc, ySrc) of the source window to (x, y) of the destination; only
   SRCCOPY (0x00CC0020), the one raster operation the client uses. */
int BitBlt(void *dest, int x, int y, int width, int height, void *src, int xSrc, int ySrc, unsigned int rop)
{
    if (dest == NULL || src == NULL || width <= 0 || height <= 0 || rop != 0x00CC0020) return 0;
    int (*old)(Display *, XErrorEvent *);
    Display *d = begin(&old);
    if (d == NULL) return 0;
    Window w = (Window)src, root;
    int wx, wy;
    unsigned int ww = 0, wh = 0, border, depth;
    int ok = 0;
    if (XGetGeometry(d, w, &root, &wx, &wy, &ww, &wh, &border, &depth) && !failed)
    {
        /* only the part of the request that lies inside the window */
        if (xSrc < 0) { x -= xSrc; width += xSrc; xSrc = 0; }
        if (ySrc < 0) { y -= ySrc; height += ySrc; ySrc = 0; }
        if (xSrc + width > (int)ww) width = (int)ww - xSrc;
        if (ySrc + height > (int)wh) height = (int)wh - ySrc;
        XImage *img = width > 0 && height > 0 ? XGetImage(d, w, xSrc, ySrc, width, height, AllPlanes, ZPixmap) : NULL;
        if (img != NULL && !failed && img->bits_per_pixel == 32)
        {
            void *bmp = NULL, *hdc = NULL;
            if (GdipCreateBitmapFromScan0(width, height, img->bytes_per_line, PixelFormat32bppRGB, (unsigned char *)img->data, &bmp) == 0)
            {
                /* the HDC is the Graphics, busy while handed out: give it back for the draw, take it again */
                GdipReleaseDC(dest, dest);
                ok = GdipDrawImageRectI(dest, bmp, x, y, width, height) == 0;
                GdipGetDC(dest, &hdc);
                GdipDisposeImage(bmp);
            }
        }
        if (img != NULL) XDestroyImage(img);
    }
    end(d, old);
    return ok;
}
