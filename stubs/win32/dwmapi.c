/*
 * dwmapi.c - stand-in for the Windows DLL dwmapi.dll on machines without Windows.
 * The project's build (src/CLaunch2.csproj, target BuildWin32Stubs) compiles it into
 * libdwmapi.so beside CLaunch2.exe, where Mono finds it for [DllImport("dwmapi.dll")].
 *
 * Only the functions the program imports are here. There is no Desktop Window Manager, so
 * each call fails with DWM_E_COMPOSITIONDISABLED, as Windows does when composition is off;
 * the program then falls back to its own drawing (e.g. a rounded window region).
 */
#include <stdint.h>
#include <string.h>

typedef int32_t HRESULT;
typedef void *HANDLE;

#define DWM_E_COMPOSITIONDISABLED ((HRESULT)0x80263001)

HRESULT DwmGetWindowAttribute(HANDLE hwnd, uint32_t attr, void *value, uint32_t size)
{
    if (value && size > 0 && size <= 4096) memset(value, 0, size);
    return DWM_E_COMPOSITIONDISABLED;
}

HRESULT DwmSetWindowAttribute(HANDLE hwnd, uint32_t attr, const void *value, uint32_t size)
{
    return DWM_E_COMPOSITIONDISABLED;
}

HRESULT DwmExtendFrameIntoClientArea(HANDLE hwnd, const void *margins)
{
    return DWM_E_COMPOSITIONDISABLED;
}
