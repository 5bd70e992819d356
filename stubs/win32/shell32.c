/*
 * shell32.c - stand-in for the Windows DLL shell32.dll on machines without Windows.
 * The project's build (src/CLaunch2.csproj, target BuildWin32Stubs) compiles it into
 * libshell32.so beside CLaunch2.exe, where Mono finds it for [DllImport("shell32.dll")].
 *
 * Only the functions the program imports are here. There is no Windows shell: no shell
 * namespace (item ID lists, shell folders), no icons of files or special folders, no
 * recycle bin, no recent-documents list and no icon picker dialog. Each function answers
 * as Windows does when there is nothing to find or nothing to do.
 */
#include <stdint.h>
#include <string.h>

typedef int32_t HRESULT;
typedef void *HANDLE;

#define S_OK         ((HRESULT)0)
#define E_FAIL       ((HRESULT)0x80004005)
#define E_INVALIDARG ((HRESULT)0x80070057)

/* nothing is recorded as a recent document */
void SHAddToRecentDocs(uint32_t flags, const void *pv) { }

/* there is no recycle bin, so there is nothing to empty */
HRESULT SHEmptyRecycleBinW(HANDLE hwnd, const uint16_t *root, uint32_t flags) { return S_OK; }

/* no shell namespace: no item ID list for a special folder or a parsed name */
HRESULT SHGetSpecialFolderLocation(HANDLE hwnd, int32_t csidl, void **ppidl)
{
    if (!ppidl) return E_INVALIDARG;
    *ppidl = 0;
    return E_FAIL;
}

HRESULT SHParseDisplayName(const uint16_t *name, void *pbc, void **ppidl, uint32_t sfgaoIn, uint32_t *psfgaoOut)
{
    if (ppidl) *ppidl = 0;
    if (psfgaoOut) *psfgaoOut = 0;
    if (!name || !ppidl) return E_INVALIDARG;
    return E_FAIL;
}

HRESULT SHBindToParent(const void *pidl, const void *riid, void **ppv, const void **ppidlLast)
{
    if (ppv) *ppv = 0;
    if (ppidlLast) *ppidlLast = 0;
    if (!pidl || !riid || !ppv) return E_INVALIDARG;
    return E_FAIL;
}

/* no file icons or type names: the result is "failed", with the structure cleared */
uintptr_t SHGetFileInfoW(const void *path, uint32_t attrs, void *psfi, uint32_t cb, uint32_t flags)
{
    if (psfi && cb > 0) memset(psfi, 0, cb);
    return 0;
}

/* no icons are extracted */
uint32_t ExtractIconExW(const uint16_t *file, int32_t index, HANDLE *large, HANDLE *small, uint32_t n)
{
    if (large) *large = 0;
    if (small) *small = 0;
    return 0;
}

/* no dialog can be shown: the result is the same as the user cancelling it */
int32_t PickIconDlg(HANDLE hwnd, uint16_t *path, uint32_t cch, int32_t *index) { return 0; }
