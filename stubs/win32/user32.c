/*
 * user32.c - stand-in for the Windows DLL user32.dll on machines without Windows.
 * The project's build (src/CLaunch2.csproj, target BuildWin32Stubs) compiles it into
 * libuser32.so beside CLaunch2.exe, where Mono finds it for [DllImport("user32.dll")].
 *
 * Only the functions the program imports are here. There are no Windows windows, menus,
 * icons, cursors or input queues on this machine, so each function answers as Windows does
 * for a window or handle it does not know, or for a request with nothing to do. Hooks,
 * hot keys and the clipboard listener install and report success; no event ever arrives
 * from them.
 */
#include <stdint.h>
#include <string.h>

typedef int32_t BOOL;
typedef void *HANDLE;
typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t fIcon, xHotspot, yHotspot; HANDLE hbmMask, hbmColor; } ICONINFO;

/* clipboard listener: registered, no WM_CLIPBOARDUPDATE is ever sent */
BOOL AddClipboardFormatListener(HANDLE hwnd) { return 1; }
BOOL RemoveClipboardFormatListener(HANDLE hwnd) { return 1; }

/* there are no top-level windows to enumerate */
BOOL EnumWindows(void *lpEnumFunc, intptr_t lParam) { return 1; }

HANDLE FindWindowExW(HANDLE parent, HANDLE after, const uint16_t *cls, const uint16_t *title) { return 0; }
HANDLE GetAncestor(HANDLE hwnd, uint32_t flags) { return 0; }
HANDLE GetDesktopWindow(void) { return 0; }
HANDLE GetForegroundWindow(void) { return 0; }
HANDLE WindowFromPoint(POINT p) { return 0; }
HANDLE SetFocus(HANDLE hwnd) { return 0; }

int32_t GetWindowLongW(HANDLE hwnd, int32_t index) { return 0; }

BOOL GetWindowRect(HANDLE hwnd, RECT *rc)
{
    if (rc) memset(rc, 0, sizeof *rc);
    return 0;
}

int32_t GetWindowTextLengthW(HANDLE hwnd) { return 0; }

int32_t GetWindowTextW(HANDLE hwnd, uint16_t *buf, int32_t max)
{
    if (buf && max > 0) buf[0] = 0;
    return 0;
}

int32_t GetClassNameW(HANDLE hwnd, uint16_t *buf, int32_t max)
{
    if (buf && max > 0) buf[0] = 0;
    return 0;
}

uint32_t GetWindowThreadProcessId(HANDLE hwnd, uint32_t *pid)
{
    if (pid) *pid = 0;
    return 0;
}

int32_t IsWindow(HANDLE hwnd) { return 0; }
BOOL IsWindowVisible(HANDLE hwnd) { return 0; }
BOOL IsIconic(HANDLE hwnd) { return 0; }
BOOL IsZoomed(HANDLE hwnd) { return 0; }

/* no input queue to put the key into */
void keybd_event(uint8_t vk, uint8_t scan, uint32_t flags, uintptr_t extra) { }

/* as for a window that ignores the message */
BOOL PostMessageW(HANDLE hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam) { return 1; }
intptr_t SendMessageW(HANDLE hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam) { return 0; }

/* hot keys: registered, no WM_HOTKEY is ever sent */
BOOL RegisterHotKey(HANDLE hwnd, int32_t id, uint32_t mods, uint32_t vk) { return 1; }
BOOL UnregisterHotKey(HANDLE hwnd, int32_t id) { return 1; }

/* no Windows capture is held, so releasing it succeeds */
BOOL ReleaseCapture(void) { return 1; }

BOOL SetWindowDisplayAffinity(HANDLE hwnd, uint32_t affinity) { return 0; }
BOOL ShowWindow(HANDLE hwnd, int32_t cmd) { return 0; }
BOOL SetWindowPos(HANDLE hwnd, HANDLE after, int32_t x, int32_t y, int32_t cx, int32_t cy, uint32_t flags) { return 0; }
BOOL SetForegroundWindow(HANDLE hwnd) { return 0; }
BOOL AttachThreadInput(uint32_t idAttach, uint32_t idAttachTo, BOOL attach) { return 0; }

/* no foreground thread with a focus or caret */
BOOL GetGUIThreadInfo(uint32_t thread, void *info) { return 0; }

BOOL ClientToScreen(HANDLE hwnd, POINT *pt) { return 0; }

/* no Windows cursor or icons */
BOOL GetCursorInfo(void *info) { return 0; }
HANDLE CopyIcon(HANDLE icon) { return 0; }

BOOL GetIconInfo(HANDLE icon, ICONINFO *ii)
{
    if (ii) memset(ii, 0, sizeof *ii);
    return 0;
}

BOOL DestroyIcon(HANDLE icon) { return 0; }

BOOL SetWindowCompositionAttribute(HANDLE hwnd, void *data) { return 0; }

/* no menus */
HANDLE CreatePopupMenu(void) { return 0; }
BOOL DestroyMenu(HANDLE menu) { return 0; }
BOOL TrackPopupMenuEx(HANDLE menu, uint32_t flags, int32_t x, int32_t y, HANDLE hwnd, void *tpm) { return 0; }

/* hooks: installed with a handle of their own, no event ever calls the hook procedure */
static intptr_t next_hook = 0x1000;

HANDLE SetWindowsHookExW(int32_t id, void *proc, HANDLE hmod, uint32_t thread)
{
    if (!proc) return 0;
    return (HANDLE)__atomic_add_fetch(&next_hook, 1, __ATOMIC_SEQ_CST);
}

BOOL UnhookWindowsHookEx(HANDLE hook) { return hook != 0; }

/* there is no next hook in the chain */
intptr_t CallNextHookEx(HANDLE hook, int32_t code, intptr_t wparam, intptr_t lparam) { return 0; }
