/* Stand-in for user32.dll, which Linux lacks: the window calls of ServiceManagerApp's
   SystemControl. This desktop holds no Windows windows, so no window is ever found. */
#include <stddef.h>

void *FindWindow(const char *lpClassName, const char *lpWindowName)
{
    (void)lpClassName;
    (void)lpWindowName;
    return NULL;
}

int ShowWindow(void *hWnd, int nCmdShow)
{
    (void)hWnd;
    (void)nCmdShow;
    return 0;
}

void BringWindowToTop(void *hWnd)
{
    (void)hWnd;
}

void SetForegroundWindow(void *hWnd)
{
    (void)hWnd;
}
