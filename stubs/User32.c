/*
 * Stand-in for Windows' User32.dll under Mono on Linux, built as libUser32.so. It holds only the
 * functions the program imports, and works on the X display of $DISPLAY through Xlib and its
 * XTest extension: keys held on the display are read, a script's keys and clicks are sent to it.
 * One display connection is shared behind a lock, as several threads call in at once. With no
 * display every key reads as up and nothing is sent.
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <X11/extensions/XTest.h>
#include <pthread.h>

typedef struct { int x, y; } POINT;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *dpy;
static int opened;

/* Called with the lock held. */
static Display *display(void)
{
    if (!opened) {
        opened = 1;
        dpy = XOpenDisplay(NULL);
    }
    return dpy;
}

/* The X keysym of a Windows virtual-key code; the generic Shift, Ctrl and Alt give the left key. */
static KeySym keysym(int vk)
{
    if (vk >= 'A' && vk <= 'Z') return XK_a + (vk - 'A');
    if (vk >= '0' && vk <= '9') return XK_0 + (vk - '0');
    if (vk >= 96 && vk <= 105) return XK_KP_0 + (vk - 96);
    if (vk >= 37 && vk <= 40) return XK_Left + (vk - 37);
    switch (vk) {
    case 8: return XK_BackSpace;
    case 9: return XK_Tab;
    case 13: return XK_Return;
    case 16: case 160: return XK_Shift_L;
    case 161: return XK_Shift_R;
    case 17: case 162: return XK_Control_L;
    case 163: return XK_Control_R;
    case 18: case 164: return XK_Alt_L;
    case 165: return XK_Alt_R;
    case 20: return XK_Caps_Lock;
    case 27: return XK_Escape;
    case 32: return XK_space;
    case 91: return XK_Super_L;
    case 144: return XK_Num_Lock;
    case 192: return XK_grave;
    }
    return NoSymbol;
}

static int held(char keys[32], KeySym sym)
{
    KeyCode kc = sym == NoSymbol ? 0 : XKeysymToKeycode(dpy, sym);
    return kc && (keys[kc / 8] & (1 << (kc % 8)));
}

/* 0x80 while the key or mouse button is held; the low bit while Caps Lock or Num Lock is on. A code
   with no key asks nothing of the display, as the pause monitor polls all 256 codes. */
unsigned char GetKeyState(unsigned char vk)
{
    unsigned char res = 0;
    int mouse = vk == 1 || vk == 2 || vk == 4;
    Window root, child;
    int rx, ry, wx, wy;
    unsigned int mask = 0;
    char keys[32];
    if (!mouse && keysym(vk) == NoSymbol) return 0;
    pthread_mutex_lock(&lock);
    if (display()) {
        if (mouse || vk == 20 || vk == 144)
            XQueryPointer(dpy, DefaultRootWindow(dpy), &root, &child, &rx, &ry, &wx, &wy, &mask);
        if (mouse)
            res = (mask & (vk == 1 ? Button1Mask : vk == 2 ? Button3Mask : Button2Mask)) ? 0x80 : 0;
        else {
            XQueryKeymap(dpy, keys);
            if (held(keys, keysym(vk))
                || (vk == 16 && held(keys, XK_Shift_R))
                || (vk == 17 && held(keys, XK_Control_R))
                || (vk == 18 && held(keys, XK_Alt_R)))
                res = 0x80;
        }
        if ((vk == 20 && (mask & LockMask)) || (vk == 144 && (mask & Mod2Mask)))
            res |= 1;
    }
    pthread_mutex_unlock(&lock);
    return res;
}

/* Presses the key, or releases it when flags holds KEYEVENTF_KEYUP (2). */
void keybd_event(unsigned char vk, unsigned char scan, unsigned int flags, void *extra)
{
    pthread_mutex_lock(&lock);
    KeySym sym = keysym(vk);
    if (display() && sym != NoSymbol) {
        XTestFakeKeyEvent(dpy, XKeysymToKeycode(dpy, sym), !(flags & 2), CurrentTime);
        XFlush(dpy);
    }
    pthread_mutex_unlock(&lock);
}

/* Presses and releases the left (0x2/0x4), right (0x8/0x10) and middle (0x20/0x40) buttons. */
void mouse_event(unsigned int flags, unsigned int dx, unsigned int dy, unsigned int data, void *extra)
{
    static const struct { unsigned int flag; unsigned int button; int press; } events[] = {
        { 0x2, 1, 1 }, { 0x4, 1, 0 }, { 0x8, 3, 1 }, { 0x10, 3, 0 }, { 0x20, 2, 1 }, { 0x40, 2, 0 } };
    pthread_mutex_lock(&lock);
    if (display()) {
        for (int i = 0; i < 6; i++)
            if (flags & events[i].flag)
                XTestFakeButtonEvent(dpy, events[i].button, events[i].press, CurrentTime);
        XFlush(dpy);
    }
    pthread_mutex_unlock(&lock);
}

int SetCursorPos(int x, int y)
{
    int res = 0;
    pthread_mutex_lock(&lock);
    if (display()) {
        XWarpPointer(dpy, None, DefaultRootWindow(dpy), 0, 0, 0, 0, x, y);
        XSync(dpy, False);
        res = 1;
    }
    pthread_mutex_unlock(&lock);
    return res;
}

int GetCursorPos(POINT *point)
{
    Window root, child;
    int wx, wy, res = 0;
    unsigned int mask;
    pthread_mutex_lock(&lock);
    if (display())
        res = XQueryPointer(dpy, DefaultRootWindow(dpy), &root, &child, &point->x, &point->y, &wx, &wy, &mask);
    pthread_mutex_unlock(&lock);
    return res;
}
