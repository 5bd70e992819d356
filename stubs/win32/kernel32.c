/*
 * kernel32.c - stand-in for the Windows DLL kernel32.dll on machines without Windows.
 * The project's build (src/CLaunch2.csproj, target BuildWin32Stubs) compiles it into
 * libkernel32.so beside CLaunch2.exe; src/App.config maps kernel32.dll to it.
 *
 * Only the functions the program imports are here, and they do their work with Linux:
 * FindFirstFileW/FindNextFileW/FindClose list a real directory ('\' in paths is taken as
 * '/'; '*' and '?' patterns, case-insensitive, "." and ".." included, names in the sorted
 * order NTFS gives), GetPrivateProfileStringW reads a real INI file (UTF-16 or UTF-8 with or
 * without a BOM, otherwise the ANSI code page CP932 via iconv), the thread id is the Linux
 * thread id, and a process "handle" reads the image path from /proc. GetModuleHandleW(NULL)
 * gives the main program's handle; other modules are not looked up.
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <ctype.h>
#include <dirent.h>
#include <errno.h>
#include <signal.h>
#include <iconv.h>
#include <unistd.h>
#include <dlfcn.h>
#include <sys/stat.h>
#include <sys/types.h>
#include <sys/syscall.h>

typedef int32_t BOOL;
typedef void *HANDLE;
#define INVALID_HANDLE_VALUE ((HANDLE)(intptr_t)-1)

/* ---------------- UTF-16 <-> UTF-8 ---------------- */

static size_t wlen(const uint16_t *w)
{
    size_t n = 0;
    while (w[n]) n++;
    return n;
}

/* UTF-16 (n units) -> malloc'd UTF-8 */
static char *w_to_utf8(const uint16_t *w, size_t n)
{
    char *s = malloc(n * 3 + 1), *p = s;
    if (!s) return 0;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c <= 0xDBFF && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] <= 0xDFFF) {
            c = 0x10000 + ((c - 0xD800) << 10) + (w[i + 1] - 0xDC00);
            i++;
        } else if (c >= 0xD800 && c <= 0xDFFF) {
            c = 0xFFFD;
        }
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = (char)(0xC0 | (c >> 6)); *p++ = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { *p++ = (char)(0xE0 | (c >> 12)); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
        else { *p++ = (char)(0xF0 | (c >> 18)); *p++ = (char)(0x80 | ((c >> 12) & 0x3F)); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
    }
    *p = 0;
    return s;
}

/* decodes one UTF-8 sequence at s[i..n); returns its length, 0 if invalid */
static int utf8_seq(const unsigned char *s, size_t i, size_t n, uint32_t *cp)
{
    unsigned char b = s[i];
    int len = b < 0x80 ? 1 : (b & 0xE0) == 0xC0 ? 2 : (b & 0xF0) == 0xE0 ? 3 : (b & 0xF8) == 0xF0 ? 4 : 0;
    if (len == 0 || i + len > n) return 0;
    uint32_t c = len == 1 ? b : (uint32_t)(b & (0x7F >> len));
    for (int k = 1; k < len; k++) {
        if ((s[i + k] & 0xC0) != 0x80) return 0;
        c = (c << 6) | (s[i + k] & 0x3F);
    }
    static const uint32_t minv[5] = { 0, 0, 0x80, 0x800, 0x10000 };
    if (c < minv[len] || c > 0x10FFFF || (c >= 0xD800 && c <= 0xDFFF)) return 0;
    *cp = c;
    return len;
}

/* UTF-8 -> UTF-16 into out (room for n units + 2 per char at most); invalid bytes -> U+FFFD */
static size_t utf8_to_w(const unsigned char *s, size_t n, uint16_t *out)
{
    size_t o = 0;
    for (size_t i = 0; i < n; ) {
        uint32_t c;
        int len = utf8_seq(s, i, n, &c);
        if (!len) { c = 0xFFFD; len = 1; }
        i += len;
        if (c >= 0x10000) {
            c -= 0x10000;
            out[o++] = (uint16_t)(0xD800 | (c >> 10));
            out[o++] = (uint16_t)(0xDC00 | (c & 0x3FF));
        } else {
            out[o++] = (uint16_t)c;
        }
    }
    return o;
}

static int utf8_valid(const unsigned char *s, size_t n)
{
    for (size_t i = 0; i < n; ) {
        uint32_t c;
        int len = utf8_seq(s, i, n, &c);
        if (!len) return 0;
        i += len;
    }
    return 1;
}

/* Windows path (UTF-16) -> malloc'd Linux path: UTF-8 with '\' turned into '/' */
static char *to_path(const uint16_t *w)
{
    char *p = w_to_utf8(w, wlen(w));
    if (p)
        for (char *q = p; *q; q++)
            if (*q == '\\') *q = '/';
    return p;
}

/* ---------------- FindFirstFileW / FindNextFileW / FindClose ---------------- */

/* WIN32_FIND_DATAW as the program declares it: 592 bytes */
typedef struct { uint32_t lo, hi; } FILETIME;
typedef struct {
    uint32_t attrs;
    FILETIME created, accessed, written;
    uint32_t size_hi, size_lo;
    uint32_t reserved0, reserved1;
    uint16_t name[260];
    uint16_t alt[14];
} FINDDATA;
_Static_assert(sizeof(FINDDATA) == 592, "WIN32_FIND_DATAW is 592 bytes");

typedef struct {
    char *dir;
    char **names;
    size_t n, next;
} FINDH;

/* '*' any run, '?' one character, ASCII letters compared without case */
static int match(const char *p, const char *s)
{
    for (; *p; p++) {
        if (*p == '*') {
            while (p[1] == '*') p++;
            if (!p[1]) return 1;
            for (const char *t = s; ; t++) {
                if (match(p + 1, t)) return 1;
                if (!*t) return 0;
            }
        }
        if (!*s) return 0;
        if (*p == '?') {
            s++;
            while ((*s & 0xC0) == 0x80) s++;   /* the rest of a UTF-8 character */
            continue;
        }
        if (tolower((unsigned char)*p) != tolower((unsigned char)*s)) return 0;
        s++;
    }
    return *s == 0;
}

static int dot_rank(const char *s)
{
    return !strcmp(s, ".") ? 0 : !strcmp(s, "..") ? 1 : 2;
}

static int name_cmp(const void *a, const void *b)
{
    const char *x = *(const char *const *)a, *y = *(const char *const *)b;
    int rx = dot_rank(x), ry = dot_rank(y);
    if (rx != ry) return rx - ry;
    int c = strcasecmp(x, y);
    return c ? c : strcmp(x, y);
}

static void filetime(FILETIME *ft, const struct timespec *ts)
{
    int64_t t = ((int64_t)ts->tv_sec + 11644473600LL) * 10000000LL + ts->tv_nsec / 100;
    if (t < 0) t = 0;
    ft->lo = (uint32_t)t;
    ft->hi = (uint32_t)((uint64_t)t >> 32);
}

static void find_free(FINDH *h)
{
    for (size_t i = 0; i < h->n; i++) free(h->names[i]);
    free(h->names);
    free(h->dir);
    free(h);
}

/* fills fd with the next entry that still exists; 0 when there is none */
static int find_fill(FINDH *h, FINDDATA *fd)
{
    memset(fd, 0, sizeof *fd);
    while (h->next < h->n) {
        const char *name = h->names[h->next++];
        size_t len = strlen(h->dir) + strlen(name) + 2;
        char *full = malloc(len);
        if (!full) return 0;
        snprintf(full, len, "%s/%s", h->dir, name);
        struct stat st;
        int r = stat(full, &st);
        if (r != 0) r = lstat(full, &st);   /* a broken symbolic link is listed as itself */
        free(full);
        if (r != 0) continue;
        uint32_t a;
        if (S_ISDIR(st.st_mode)) a = 0x10;                  /* FILE_ATTRIBUTE_DIRECTORY */
        else a = 0x20;                                      /* FILE_ATTRIBUTE_ARCHIVE */
        if (name[0] == '.' && dot_rank(name) == 2) a |= 0x2;  /* FILE_ATTRIBUTE_HIDDEN */
        if (!(st.st_mode & (S_IWUSR | S_IWGRP | S_IWOTH))) a |= 0x1;  /* READONLY */
        fd->attrs = a;
        filetime(&fd->created, &st.st_mtim);
        filetime(&fd->accessed, &st.st_atim);
        filetime(&fd->written, &st.st_mtim);
        if (!S_ISDIR(st.st_mode)) {
            fd->size_hi = (uint32_t)((uint64_t)st.st_size >> 32);
            fd->size_lo = (uint32_t)st.st_size;
        }
        uint16_t tmp[1024];
        size_t n = strlen(name);
        if (n > 255 * 4) n = 255 * 4;
        size_t w = utf8_to_w((const unsigned char *)name, n, tmp);
        if (w > 259) w = 259;
        memcpy(fd->name, tmp, w * 2);
        fd->name[w] = 0;
        return 1;
    }
    return 0;
}

HANDLE FindFirstFileW(const uint16_t *file, FINDDATA *fd)
{
    if (fd) memset(fd, 0, sizeof *fd);
    if (!file || !fd) return INVALID_HANDLE_VALUE;
    char *path = to_path(file);
    if (!path) return INVALID_HANDLE_VALUE;
    char *slash = strrchr(path, '/');
    const char *pat;
    FINDH *h = calloc(1, sizeof *h);
    if (!h) { free(path); return INVALID_HANDLE_VALUE; }
    if (slash) {
        *slash = 0;
        pat = slash + 1;
        h->dir = strdup(slash == path ? "/" : path);
    } else {
        pat = path;
        h->dir = strdup(".");
    }
    /* "*.*" matches every name, also those without a dot */
    if (!strcmp(pat, "*.*")) pat = "*";
    DIR *d = *pat && h->dir ? opendir(h->dir) : 0;
    if (!d) {
        free(path);
        find_free(h);
        return INVALID_HANDLE_VALUE;
    }
    size_t cap = 0;
    struct dirent *e;
    while ((e = readdir(d)) != 0) {
        if (!match(pat, e->d_name)) continue;
        if (h->n == cap) {
            size_t nc = cap ? cap * 2 : 64;
            char **nn = realloc(h->names, nc * sizeof *nn);
            if (!nn) break;
            h->names = nn;
            cap = nc;
        }
        if (!(h->names[h->n] = strdup(e->d_name))) break;
        h->n++;
    }
    closedir(d);
    free(path);
    if (h->n) qsort(h->names, h->n, sizeof *h->names, name_cmp);
    if (!find_fill(h, fd)) {
        find_free(h);
        return INVALID_HANDLE_VALUE;
    }
    return h;
}

BOOL FindNextFileW(HANDLE hfind, FINDDATA *fd)
{
    if (fd) memset(fd, 0, sizeof *fd);
    if (!hfind || hfind == INVALID_HANDLE_VALUE || !fd) return 0;
    return find_fill((FINDH *)hfind, fd);
}

BOOL FindClose(HANDLE hfind)
{
    if (!hfind || hfind == INVALID_HANDLE_VALUE) return 0;
    find_free((FINDH *)hfind);
    return 1;
}

/* ---------------- GetPrivateProfileStringW ---------------- */

/* whole file as UTF-16; *n gets the number of units */
static uint16_t *read_ini(const char *path, size_t *n)
{
    FILE *f = fopen(path, "rb");
    if (!f) return 0;
    size_t cap = 4096, len = 0, r;
    unsigned char *b = malloc(cap);
    while (b && (r = fread(b + len, 1, cap - len, f)) > 0) {
        len += r;
        if (len == cap) {
            unsigned char *nb = realloc(b, cap * 2);
            if (!nb) free(b);
            b = nb;
            cap *= 2;
        }
    }
    fclose(f);
    if (!b) return 0;
    uint16_t *w = 0;
    *n = 0;
    if (len >= 2 && ((b[0] == 0xFF && b[1] == 0xFE) || (b[0] == 0xFE && b[1] == 0xFF))) {
        int be = b[0] == 0xFE;
        size_t m = (len - 2) / 2;
        w = malloc((m + 1) * 2);
        for (size_t i = 0; w && i < m; i++)
            w[i] = be ? (uint16_t)(b[2 + 2 * i] << 8 | b[3 + 2 * i]) : (uint16_t)(b[2 + 2 * i] | b[3 + 2 * i] << 8);
        *n = m;
    } else {
        size_t skip = (len >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) ? 3 : 0;
        w = malloc((len + 1) * 2);
        if (w && (skip || utf8_valid(b, len))) {
            *n = utf8_to_w(b + skip, len - skip, w);
        } else if (w) {
            /* no BOM and not UTF-8: the ANSI code page of the files' origin, CP932 */
            iconv_t cd = iconv_open("UTF-16LE", "CP932");
            size_t done = 0;
            if (cd != (iconv_t)-1) {
                char *in = (char *)b, *out = (char *)w;
                size_t inleft = len, outleft = len * 2;
                while (inleft > 0) {
                    if (iconv(cd, &in, &inleft, &out, &outleft) != (size_t)-1) break;
                    if (errno == E2BIG || outleft < 2) break;
                    /* a byte CP932 does not define: U+FFFD, then go on */
                    *(uint16_t *)out = 0xFFFD;
                    out += 2;
                    outleft -= 2;
                    in++;
                    inleft--;
                }
                iconv_close(cd);
                done = (size_t)(out - (char *)w) / 2;
            } else {
                for (size_t i = 0; i < len; i++) w[i] = b[i] < 0x80 ? b[i] : 0xFFFD;
                done = len;
            }
            *n = done;
        }
    }
    free(b);
    return w;
}

static int wspace(uint16_t c) { return c == ' ' || c == '\t' || c == '\r' || c == '\v' || c == '\f'; }

static uint16_t wlower(uint16_t c) { return (c >= 'A' && c <= 'Z') ? (uint16_t)(c + 32) : c; }

/* a[0..an) equals the NUL-terminated b, ignoring case */
static int wieq(const uint16_t *a, size_t an, const uint16_t *b)
{
    size_t bn = wlen(b);
    if (an != bn) return 0;
    for (size_t i = 0; i < an; i++)
        if (wlower(a[i]) != wlower(b[i])) return 0;
    return 1;
}

static uint32_t copy_out(const uint16_t *s, size_t n, uint16_t *ret, uint32_t size)
{
    if (n > size - 1) n = size - 1;
    memcpy(ret, s, n * 2);
    ret[n] = 0;
    return (uint32_t)n;
}

uint32_t GetPrivateProfileStringW(const uint16_t *app, const uint16_t *key, const uint16_t *def,
                                  uint16_t *ret, uint32_t size, const uint16_t *file)
{
    if (!ret || size == 0) return 0;
    ret[0] = 0;
    if (!app || !key) return 0;   /* the listings of sections or keys are not used by the program */
    uint16_t *w = 0;
    size_t n = 0;
    if (file) {
        char *path = to_path(file);
        if (path) {
            w = read_ini(path, &n);
            free(path);
        }
    }
    int in_sec = 0;
    for (size_t i = 0; w && i < n; ) {
        size_t e = i;
        while (e < n && w[e] != '\n') e++;
        size_t a = i, b = e;
        i = e + 1;
        while (a < b && wspace(w[a])) a++;
        while (b > a && wspace(w[b - 1])) b--;
        if (a == b) continue;
        if (w[a] == '[') {
            size_t c = a + 1;
            while (c < b && w[c] != ']') c++;
            size_t s = a + 1, t = c;
            while (s < t && wspace(w[s])) s++;
            while (t > s && wspace(w[t - 1])) t--;
            in_sec = wieq(w + s, t - s, app);
            continue;
        }
        if (!in_sec || w[a] == ';') continue;
        size_t eq = a;
        while (eq < b && w[eq] != '=') eq++;
        if (eq == b) continue;
        size_t ke = eq;
        while (ke > a && wspace(w[ke - 1])) ke--;
        if (!wieq(w + a, ke - a, key)) continue;
        size_t vs = eq + 1;
        while (vs < b && wspace(w[vs])) vs++;
        size_t ve = b;
        if (ve - vs >= 2 && (w[vs] == '"' || w[vs] == '\'') && w[ve - 1] == w[vs]) {
            vs++;
            ve--;
        }
        uint32_t r = copy_out(w + vs, ve - vs, ret, size);
        free(w);
        return r;
    }
    free(w);
    if (!def) return 0;
    size_t dn = wlen(def);
    while (dn > 0 && def[dn - 1] == ' ') dn--;   /* Windows drops trailing blanks of the default */
    return copy_out(def, dn, ret, size);
}

/* ---------------- threads, processes, modules ---------------- */

uint32_t GetCurrentThreadId(void)
{
    return (uint32_t)syscall(SYS_gettid);
}

/* a process handle carries the pid in its low bits under a tag of its own */
#define PROC_TAG  0x7F5000000000ULL
#define PROC_MASK 0xFFFFFF0000000000ULL

static uint32_t proc_pid(HANDLE h)
{
    uint64_t v = (uint64_t)(uintptr_t)h;
    return (v & PROC_MASK) == (PROC_TAG & PROC_MASK) ? (uint32_t)(v & 0xFFFFFFFFu) : 0;
}

HANDLE OpenProcess(uint32_t access, BOOL inherit, uint32_t pid)
{
    if (pid == 0) return 0;
    if (kill((pid_t)pid, 0) != 0 && errno != EPERM) return 0;
    return (HANDLE)(uintptr_t)(PROC_TAG | pid);
}

BOOL QueryFullProcessImageNameW(HANDLE hproc, uint32_t flags, uint16_t *buf, uint32_t *size)
{
    uint32_t pid = proc_pid(hproc);
    if (!pid || !buf || !size || *size == 0) return 0;
    char link[64], target[4096];
    snprintf(link, sizeof link, "/proc/%u/exe", pid);
    ssize_t len = readlink(link, target, sizeof target - 1);
    if (len <= 0) return 0;
    uint16_t *w = malloc((len + 1) * 2);
    if (!w) return 0;
    size_t n = utf8_to_w((const unsigned char *)target, (size_t)len, w);
    if (n + 1 > *size) {
        free(w);
        return 0;
    }
    memcpy(buf, w, n * 2);
    buf[n] = 0;
    *size = (uint32_t)n;
    free(w);
    return 1;
}

BOOL CloseHandle(HANDLE h)
{
    return proc_pid(h) != 0;
}

HANDLE GetModuleHandleW(const uint16_t *name)
{
    if (name) return 0;
    return dlopen(0, RTLD_LAZY | RTLD_NOLOAD);
}
