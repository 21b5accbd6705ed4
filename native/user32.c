/* Stands in for the Windows user32 functions that the product DllImports and Mono lacks on Linux,
 * done on the X display the WinForms windows live on ($DISPLAY):
 *   GetAsyncKeyState(vk)       0x8000 while the key or mouse button is down (X keymap and pointer
 *                              state), else 0; the "pressed since the last call" bit is not kept.
 *                              Virtual keys without an X counterpart here answer 0.
 *                              Callers: 029 UAAnnDocViewer (Shift on mouse move/click), 037
 *                              DlgPropertiesDoc.
 *   SetForegroundWindow(hwnd)  maps and raises the top-level window of hwnd (a Mono WinForms
 *                              handle is its X window), gives hwnd the input focus and asks a
 *                              window manager to activate it (_NET_ACTIVE_WINDOW). Nonzero when
 *                              the window exists. Callers: 038 MainView, 047 UAModulQuickstarter.
 *   GetForegroundWindow()      the window that has the input focus (0 when none).
 * The display is opened once, on first use; without one the calls answer 0. */
#include <pthread.h>
#include <stdint.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/keysym.h>

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *dpy;
static int failed;
static int (*prev_handler)(Display *, XErrorEvent *);

static Display *display(void)
{
    static int tried;
    if (!dpy && !tried) {
        tried = 1;
        dpy = XOpenDisplay(NULL);
    }
    return dpy;
}

/* X errors on this display (a handle that is no window) are noted, not fatal; errors on other
 * displays (Mono's own) go to the handler that was there before. */
static int on_error(Display *d, XErrorEvent *e)
{
    if (d == dpy) {
        failed = 1;
        return 0;
    }
    return prev_handler ? prev_handler(d, e) : 0;
}

static void begin(void)
{
    failed = 0;
    prev_handler = XSetErrorHandler(on_error);
}

static int end(void)
{
    XSync(dpy, False);
    XSetErrorHandler(prev_handler);
    return !failed;
}

static const struct { int vk; KeySym sym[2]; } keys[] = {
    { 0x08, { XK_BackSpace } }, { 0x09, { XK_Tab } }, { 0x0D, { XK_Return, XK_KP_Enter } },
    { 0x10, { XK_Shift_L, XK_Shift_R } }, { 0x11, { XK_Control_L, XK_Control_R } },
    { 0x12, { XK_Alt_L, XK_Alt_R } }, { 0x13, { XK_Pause } }, { 0x14, { XK_Caps_Lock } },
    { 0x1B, { XK_Escape } }, { 0x20, { XK_space } }, { 0x21, { XK_Prior } }, { 0x22, { XK_Next } },
    { 0x23, { XK_End } }, { 0x24, { XK_Home } }, { 0x25, { XK_Left } }, { 0x26, { XK_Up } },
    { 0x27, { XK_Right } }, { 0x28, { XK_Down } }, { 0x2D, { XK_Insert } }, { 0x2E, { XK_Delete } },
    { 0x5B, { XK_Super_L } }, { 0x5C, { XK_Super_R } },
    { 0xA0, { XK_Shift_L } }, { 0xA1, { XK_Shift_R } }, { 0xA2, { XK_Control_L } },
    { 0xA3, { XK_Control_R } }, { 0xA4, { XK_Alt_L } }, { 0xA5, { XK_Alt_R } },
};

static int key_down(Display *d, KeySym sym, const char map[32])
{
    KeyCode kc = sym ? XKeysymToKeycode(d, sym) : 0;
    return kc && (map[kc / 8] & (1 << (kc % 8)));
}

short GetAsyncKeyState(int vk)
{
    int down = 0;
    pthread_mutex_lock(&lock);
    Display *d = display();
    if (d) {
        if (vk == 0x01 || vk == 0x02 || vk == 0x04) {
            Window root, child;
            int rx, ry, wx, wy;
            unsigned mask = 0;
            XQueryPointer(d, DefaultRootWindow(d), &root, &child, &rx, &ry, &wx, &wy, &mask);
            down = mask & (vk == 0x01 ? Button1Mask : vk == 0x02 ? Button3Mask : Button2Mask);
        } else {
            KeySym sym[2] = { 0, 0 };
            if ((vk >= '0' && vk <= '9'))
                sym[0] = XK_0 + (vk - '0');
            else if (vk >= 'A' && vk <= 'Z')
                sym[0] = XK_a + (vk - 'A');
            else if (vk >= 0x60 && vk <= 0x69)
                sym[0] = XK_KP_0 + (vk - 0x60);
            else if (vk >= 0x70 && vk <= 0x7B)
                sym[0] = XK_F1 + (vk - 0x70);
            else
                for (unsigned i = 0; i < sizeof keys / sizeof keys[0]; i++)
                    if (keys[i].vk == vk) {
                        sym[0] = keys[i].sym[0];
                        sym[1] = keys[i].sym[1];
                    }
            if (sym[0]) {
                char map[32];
                XQueryKeymap(d, map);
                down = key_down(d, sym[0], map) || key_down(d, sym[1], map);
            }
        }
    }
    pthread_mutex_unlock(&lock);
    return down ? (short)0x8000 : 0;
}

int SetForegroundWindow(intptr_t hWnd)
{
    int ok = 0;
    pthread_mutex_lock(&lock);
    Display *d = display();
    if (d && hWnd) {
        /* X window ids have 29 bits; 038 passes the handle as a 32-bit int. */
        Window w = (Window)(uint32_t)hWnd, top = w, root = DefaultRootWindow(d);
        begin();
        for (;;) {
            Window r, parent, *children = NULL;
            unsigned n;
            if (!XQueryTree(d, top, &r, &parent, &children, &n))
                break;
            if (children)
                XFree(children);
            if (parent == root || parent == None)
                break;
            top = parent;
        }
        if (end()) {
            begin();
            XMapRaised(d, top);
            XEvent ev = { 0 };
            ev.xclient.type = ClientMessage;
            ev.xclient.window = top;
            ev.xclient.message_type = XInternAtom(d, "_NET_ACTIVE_WINDOW", False);
            ev.xclient.format = 32;
            ev.xclient.data.l[0] = 1;
            ev.xclient.data.l[1] = CurrentTime;
            XSendEvent(d, root, False, SubstructureRedirectMask | SubstructureNotifyMask, &ev);
            XSync(d, False);
            XWindowAttributes wa;
            if (XGetWindowAttributes(d, w, &wa) && wa.map_state == IsViewable)
                XSetInputFocus(d, w, RevertToParent, CurrentTime);
            ok = end();
        }
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

intptr_t GetForegroundWindow(void)
{
    Window focus = None;
    pthread_mutex_lock(&lock);
    Display *d = display();
    if (d) {
        int revert;
        XGetInputFocus(d, &focus, &revert);
        if (focus == PointerRoot)
            focus = None;
    }
    pthread_mutex_unlock(&lock);
    return (intptr_t)focus;
}
