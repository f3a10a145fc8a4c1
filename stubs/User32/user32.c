/* Stand-in for the user32.dll call of the client that Mono has no entry for (stubs/User32):
   SetForegroundWindow(hwnd), which 006 Flash5 calls when the mouse enters its ladder. Under Mono's X11
   driver a control's Handle is its X window: the call raises the top-level window that holds it and
   gives it the input focus, and answers nonzero when it did. Robot.exe.config sends this one entry of
   user32.dll here (<dllmap dll="user32.dll"><dllentry name="SetForegroundWindow" dll="libuser32.so" .../>);
   the library must stand next to Robot.exe.
   Build: gcc -shared -fPIC -O2 -o libuser32.so user32.c -lX11 */
#include <X11/Xlib.h>

static volatile int failed;

static int ignore(Display *d, XErrorEvent *e) { (void)d; (void)e; failed = 1; return 0; }

int SetForegroundWindow(void *hwnd)
{
    Display *d = XOpenDisplay(NULL);
    if (d == NULL || hwnd == NULL)
        return 0;
    int (*old)(Display *, XErrorEvent *) = XSetErrorHandler(ignore);
    failed = 0;
    Window w = (Window)hwnd, root = 0, parent = 0, *kids = NULL;
    unsigned int n = 0;
    /* climb to the window whose parent is the root: the top-level frame of the form */
    while (XQueryTree(d, w, &root, &parent, &kids, &n))
    {
        if (kids) XFree(kids);
        kids = NULL;
        if (parent == 0 || parent == root)
            break;
        w = parent;
    }
    if (!failed)
    {
        XRaiseWindow(d, w);
        XSetInputFocus(d, (Window)hwnd, RevertToParent, CurrentTime);
    }
    XSync(d, False);
    XSetErrorHandler(old);
    int ok = !failed;
    XCloseDisplay(d);
    return ok;
}
