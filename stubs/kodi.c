/* Stand-in for Kodi Media Center: a native program, built as Kodi.exe, with one X window
   named "Kodi" that stays until the process is ended. Like Kodi, which takes a while to start,
   it creates the window only after KODI_START_DELAY_MS milliseconds, when that is set. */
#include <stdlib.h>
#include <unistd.h>
#include <X11/Xlib.h>

int main(void)
{
    const char *delay = getenv("KODI_START_DELAY_MS");
    if (delay) usleep(atoi(delay) * 1000);
    Display *display = XOpenDisplay(NULL);
    if (!display) return 1;
    Window w = XCreateSimpleWindow(display, DefaultRootWindow(display), 0, 0, 640, 360, 0, 0,
                                   WhitePixel(display, DefaultScreen(display)));
    XMapWindow(display, w);
    XStoreName(display, w, "Kodi"); /* named after mapping, so it is found only once mapped */
    for (XEvent e;;) XNextEvent(display, &e);
}
