/* Stand-in for the Windows calls of Exe_Awake (user32.dll, Kernel32.dll), built into
   libuser32.so. There is no window manager here: no window is enumerated and none is brought to
   the front. */
#include <stdint.h>
#include <sys/syscall.h>
#include <unistd.h>

typedef int (*EnumThreadWndProc)(void *hwnd, void *lparam);

int EnumThreadWindows(int threadId, EnumThreadWndProc callback, void *lparam)
{
    (void)threadId; (void)callback; (void)lparam;
    return 1;
}

int GetCurrentThreadId(void)
{
    return (int)syscall(SYS_gettid);
}

int SetForegroundWindow(void *hwnd)
{
    (void)hwnd;
    return 0;
}
