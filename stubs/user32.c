/* Stand-in for the parts of Windows' user32.dll that Form1 calls (FindWindow, ShowWindow,
   SetForegroundWindow), done on the X server's windows. Built into libuser32.so, which Mono
   loads for DllImport("user32.dll") from LD_LIBRARY_PATH. */
#include <string.h>
#include <X11/Xlib.h>

static Display *display;

static int ignore_error(Display *d, XErrorEvent *e) { return 0; }

static Window find_named(Window w, const char *title)
{
    char *name = NULL;
    Window root, parent, *children = NULL, found = 0;
    unsigned int n;
    if (XFetchName(display, w, &name) && name) {
        if (strcmp(name, title) == 0) found = w;
        XFree(name);
    }
    if (!found && XQueryTree(display, w, &root, &parent, &children, &n))
        for (unsigned int i = 0; i < n && !found; i++) found = find_named(children[i], title);
    if (children) XFree(children);
    return found;
}

Window FindWindow(const char *class_name, const char *title)
{
    if (!display && !(display = XOpenDisplay(NULL))) return 0;
    XErrorHandler old = XSetErrorHandler(ignore_error);
    Window found = find_named(DefaultRootWindow(display), title);
    XSetErrorHandler(old);
    return found;
}

int ShowWindow(Window w, int cmd_show)
{
    XWindowAttributes attributes;
    int visible = 0;
    if (!display) return 0;
    XErrorHandler old = XSetErrorHandler(ignore_error);
    if (XGetWindowAttributes(display, w, &attributes)) visible = attributes.map_state == IsViewable;
    if (cmd_show == 0) XUnmapWindow(display, w); else XMapWindow(display, w);
    XSync(display, False);
    XSetErrorHandler(old);
    return visible;
}

int SetForegroundWindow(Window w)
{
    if (!display) return 0;
    XErrorHandler old = XSetErrorHandler(ignore_error);
    XRaiseWindow(display, w);
    XSync(display, False);
    XSetErrorHandler(old);
    return w != 0;
}
