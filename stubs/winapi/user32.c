/* Stand-in for user32.dll (libuser32.so, found by Mono for DllImport("user32.dll")): the window
   calls the code makes, answered as on a desktop that has none of the windows asked for, and
   GetLastInputInfo. There is no window system behind these: FindWindow finds nothing,
   PostMessage/SendMessage reach no window, CreateWindowEx creates none (a tooltip simply does
   not show). GetLastInputInfo reports input "just now", or USER32_IDLE_MS milliseconds ago.
   Linked against libkernel32.so for GetTickCount, as user32.dll imports kernel32.dll. */
#include <stdint.h>
#include <stdlib.h>

uint32_t GetTickCount(void);   /* libkernel32.so */

int FindWindow(const char *className, const char *windowName)
{
    (void)className;
    (void)windowName;
    return 0;
}

/* Declared with int handle and parameters by the callers. */
int PostMessage(int32_t hWnd, int32_t msg, int32_t wParam, int32_t lParam)
{
    (void)hWnd;
    (void)msg;
    (void)wParam;
    (void)lParam;
    return 0;
}

intptr_t SendMessage(intptr_t hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    (void)hWnd;
    (void)msg;
    (void)wParam;
    (void)lParam;
    return 0;
}

/* Declared as returning long / Int64 by the callers: the whole register is set. */
long SetForegroundWindow(int32_t hWnd)
{
    (void)hWnd;
    return 1;
}

void *CreateWindowEx(uint32_t exStyle, const char *className, const char *windowName,
                     uint32_t style, int x, int y, int width, int height, void *parent,
                     void *menu, void *instance, void *param)
{
    (void)exStyle, (void)className, (void)windowName, (void)style, (void)x, (void)y;
    (void)width, (void)height, (void)parent, (void)menu, (void)instance, (void)param;
    return NULL;
}

struct last_input_info {
    uint32_t cbSize;
    uint32_t dwTime;    /* tick count of the last input */
};

int GetLastInputInfo(struct last_input_info *plii)
{
    const char *idle = getenv("USER32_IDLE_MS");
    if (!plii || plii->cbSize < sizeof *plii)
        return 0;
    plii->dwTime = GetTickCount() - (idle ? (uint32_t)strtoul(idle, NULL, 10) : 0);
    return 1;
}
