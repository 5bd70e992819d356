/*
 * comctl32.c - stand-in for the Windows DLL comctl32.dll on machines without Windows.
 * The project's build (src/CLaunch2.csproj, target BuildWin32Stubs) compiles it into
 * libcomctl32.so beside CLaunch2.exe, where Mono finds it for [DllImport("comctl32.dll")].
 *
 * Only the image-list drag functions the program imports are here. The image list handed in
 * is Mono's, not a comctl32 image list, and there is no Windows desktop to draw a drag image
 * on: no drag image is created, so the drag calls fail as Windows does when none is in progress.
 */
#include <stdint.h>

typedef int32_t BOOL;
typedef void *HANDLE;

BOOL ImageList_BeginDrag(HANDLE himlTrack, int32_t iTrack, int32_t dxHotspot, int32_t dyHotspot) { return 0; }
BOOL ImageList_DragEnter(HANDLE hwndLock, int32_t x, int32_t y) { return 0; }
BOOL ImageList_DragLeave(HANDLE hwndLock) { return 0; }
BOOL ImageList_DragMove(int32_t x, int32_t y) { return 0; }
void ImageList_EndDrag(void) { }
