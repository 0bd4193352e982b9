/* Stand-in for user32's GetLastInputInfo, which Mono lacks. Built as libuser32.so beside BelraRio.dll,
   where Mono looks for "user32.dll". The last input time is taken from the X server's idle time
   (screen-saver extension) and put on the clock of Mono's Environment.TickCount. */
#include <stdint.h>
#include <time.h>
#include <X11/Xlib.h>
#include <X11/extensions/scrnsaver.h>

typedef struct
{
    uint32_t cbSize;
    uint32_t dwTime;
} LASTINPUTINFO;

int GetLastInputInfo(LASTINPUTINFO *plii)
{
    static Display *display;
    int eventBase, errorBase;
    struct timespec now;
    XScreenSaverInfo *info;

    if (display == NULL)
        display = XOpenDisplay(NULL);
    if (display == NULL || !XScreenSaverQueryExtension(display, &eventBase, &errorBase))
        return 0;
    info = XScreenSaverAllocInfo();
    if (info == NULL || !XScreenSaverQueryInfo(display, DefaultRootWindow(display), info))
    {
        XFree(info);
        return 0;
    }
    clock_gettime(CLOCK_MONOTONIC, &now);
    plii->dwTime = (uint32_t)((uint64_t)now.tv_sec * 1000 + now.tv_nsec / 1000000 - info->idle);
    XFree(info);
    return 1;
}
