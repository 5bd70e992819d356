/*
 * gdi32.c - stand-in for the Windows DLL gdi32.dll on machines without Windows.
 * The project's build (src/CLaunch2.csproj, target BuildWin32Stubs) compiles it into
 * libgdi32.so beside CLaunch2.exe; src/App.config maps gdi32.dll to it (Mono's own config
 * maps gdi32 to libgdiplus, which has no GDI text functions).
 *
 * Only the functions the program imports are here. There is no GDI on this machine. The
 * program uses them on the HDC of Graphics.GetHdc() with a font from Font.ToHfont(); under
 * Mono that HDC is the libgdiplus Graphics itself and that "HFONT" is the Font's own
 * libgdiplus font. So the text functions do their work with libgdiplus, which is already
 * loaded in the process: GetTextExtentPoint32A measures each character's advance (rounded to
 * whole pixels, as GDI's advances are) and TextOutW draws the characters at those same
 * advances, so a layout measured here matches what is drawn. The DC state GDI would keep
 * (selected font, text and background colours, background mode) is kept here per HDC.
 * Nothing is ever freed by DeleteObject: the fonts belong to the managed Font objects.
 */
#include <stdint.h>
#include <string.h>
#include <stdlib.h>
#include <dlfcn.h>

typedef int32_t BOOL;
typedef void *HANDLE;
typedef struct { int32_t cx, cy; } SIZE;
typedef struct { float x, y, w, h; } RectF;

#define CLR_INVALID 0xFFFFFFFFu
#define OPAQUE 2

/* ---- DC state ---- */
typedef struct {
    HANDLE hdc;
    HANDLE font;
    uint32_t text, bk;
    int32_t mode;
} DcState;

#define NDC 32
static DcState dcs[NDC];
static int dc_next;

static DcState *dc_find(HANDLE hdc)
{
    for (int i = 0; i < NDC; i++)
        if (dcs[i].hdc == hdc) return &dcs[i];
    return 0;
}

/* state of hdc, created with GDI's defaults (black text, white background, OPAQUE) */
static DcState *dc_get(HANDLE hdc)
{
    DcState *d = dc_find(hdc);
    if (d) return d;
    for (int i = 0; i < NDC && !d; i++)
        if (!dcs[i].hdc) d = &dcs[i];
    if (!d) {
        d = &dcs[dc_next];
        dc_next = (dc_next + 1) % NDC;
    }
    d->hdc = hdc;
    d->font = 0;
    d->text = 0x000000;
    d->bk = 0xFFFFFF;
    d->mode = OPAQUE;
    return d;
}

/* ---- libgdiplus ---- */
typedef int (*MeasureFn)(void *, const uint16_t *, int, void *, const RectF *, void *, RectF *, int *, int *);
typedef int (*DrawFn)(void *, const uint16_t *, int, void *, const RectF *, void *, void *);
typedef int (*SolidFn)(uint32_t, void **);
typedef int (*DelBrushFn)(void *);
typedef int (*FillFn)(void *, void *, float, float, float, float);
typedef int (*TypoFn)(void **);
typedef int (*CloneFmtFn)(void *, void **);
typedef int (*FmtFlagsFn)(void *, int);
typedef int (*FontHeightFn)(void *, void *, float *);
typedef int (*GetDCFn)(void *, void **);
typedef int (*ReleaseDCFn)(void *, void *);

static struct {
    int tried, ok;
    MeasureFn measure;
    DrawFn draw;
    SolidFn solid;
    DelBrushFn delbrush;
    FillFn fill;
    FontHeightFn fontheight;
    GetDCFn getdc;
    ReleaseDCFn releasedc;
    void *format;
} gp;

static int gp_load(void)
{
    if (gp.tried) return gp.ok;
    gp.tried = 1;
    void *lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
    if (!lib) lib = dlopen("libgdiplus.so", RTLD_LAZY);
    if (!lib) return 0;
    gp.measure = (MeasureFn)dlsym(lib, "GdipMeasureString");
    gp.draw = (DrawFn)dlsym(lib, "GdipDrawString");
    gp.solid = (SolidFn)dlsym(lib, "GdipCreateSolidFill");
    gp.delbrush = (DelBrushFn)dlsym(lib, "GdipDeleteBrush");
    gp.fill = (FillFn)dlsym(lib, "GdipFillRectangle");
    gp.fontheight = (FontHeightFn)dlsym(lib, "GdipGetFontHeight");
    gp.getdc = (GetDCFn)dlsym(lib, "GdipGetDC");
    gp.releasedc = (ReleaseDCFn)dlsym(lib, "GdipReleaseDC");
    TypoFn typo = (TypoFn)dlsym(lib, "GdipStringFormatGetGenericTypographic");
    CloneFmtFn clone = (CloneFmtFn)dlsym(lib, "GdipCloneStringFormat");
    FmtFlagsFn flags = (FmtFlagsFn)dlsym(lib, "GdipSetStringFormatFlags");
    if (!gp.measure || !gp.draw || !gp.solid || !gp.delbrush || !gp.fill || !gp.fontheight ||
        !gp.getdc || !gp.releasedc || !typo || !clone || !flags)
        return 0;
    void *typographic = 0;
    if (typo(&typographic) != 0 || clone(typographic, &gp.format) != 0) return 0;
    /* MeasureTrailingSpaces | NoWrap | NoClip: a space has its width, one line, unclipped */
    if (flags(gp.format, 0x0800 | 0x1000 | 0x4000) != 0) return 0;
    gp.ok = 1;
    return 1;
}

static int round_px(float f) { return f >= 0 ? (int)(f + 0.5f) : -(int)(-f + 0.5f); }

/* whole-pixel advance of the character (or surrogate pair) at s[0..n) */
static int advance(void *g, void *font, const uint16_t *s, int n, int *ok)
{
    RectF layout = { 0, 0, 0, 0 }, box = { 0, 0, 0, 0 };
    int fitted = 0, lines = 0;
    if (gp.measure(g, s, n, font, &layout, gp.format, &box, &fitted, &lines) != 0) {
        *ok = 0;
        return 0;
    }
    return round_px(box.w);
}

/* libgdiplus refuses fills while its HDC is handed out (ObjectBusy): the hold is released
   for the fill and taken again, which gives back the same HDC */
static void fill_rect(void *g, void *brush, float x, float y, float w, float h)
{
    if (gp.fill(g, brush, x, y, w, h) == 4 && gp.releasedc(g, g) == 0) {
        void *dc = 0;
        gp.fill(g, brush, x, y, w, h);
        gp.getdc(g, &dc);
    }
}

static int unit_len(const uint16_t *s, int i, int c)
{
    return (s[i] >= 0xD800 && s[i] <= 0xDBFF && i + 1 < c && s[i + 1] >= 0xDC00 && s[i + 1] <= 0xDFFF) ? 2 : 1;
}

/* ---- exports ---- */

/* The only objects the program deletes are fonts from Font.ToHfont(), owned by the Font. */
BOOL DeleteObject(HANDLE obj) { return obj != 0; }

HANDLE SelectObject(HANDLE hdc, HANDLE obj)
{
    if (!hdc) return 0;
    DcState *d = dc_get(hdc);
    HANDLE old = d->font;
    d->font = obj;
    /* selecting back the "no font" returned by the first SelectObject ends the DC's use */
    if (!obj) d->hdc = 0;
    return old;
}

int32_t SetBkColor(HANDLE hdc, int32_t color)
{
    if (!hdc) return (int32_t)CLR_INVALID;
    DcState *d = dc_get(hdc);
    uint32_t old = d->bk;
    d->bk = (uint32_t)color & 0xFFFFFF;
    return (int32_t)old;
}

int32_t SetBkMode(HANDLE hdc, int32_t mode)
{
    if (!hdc || (mode != 1 && mode != OPAQUE)) return 0;
    DcState *d = dc_get(hdc);
    int32_t old = d->mode;
    d->mode = mode;
    return old;
}

int32_t SetTextColor(HANDLE hdc, int32_t color)
{
    if (!hdc) return (int32_t)CLR_INVALID;
    DcState *d = dc_get(hdc);
    uint32_t old = d->text;
    d->text = (uint32_t)color & 0xFFFFFF;
    return (int32_t)old;
}

/* COLORREF 0x00BBGGRR -> ARGB 0xFFRRGGBB */
static uint32_t argb(uint32_t c)
{
    return 0xFF000000u | ((c & 0xFF) << 16) | (c & 0xFF00) | ((c >> 16) & 0xFF);
}

BOOL TextOutW(HANDLE hdc, int32_t x, int32_t y, const uint16_t *s, int32_t c)
{
    if (!hdc || c < 0 || (c > 0 && !s)) return 0;
    if (c == 0) return 1;
    DcState *d = dc_find(hdc);
    if (!d || !d->font || !gp_load()) return 0;
    int ok = 1;
    int *adv = malloc(sizeof(int) * c);
    if (!adv) return 0;
    int total = 0;
    for (int i = 0; i < c; ) {
        int n = unit_len(s, i, c);
        adv[i] = advance(hdc, d->font, s + i, n, &ok);
        total += adv[i];
        i += n;
    }
    void *brush = 0;
    if (ok && d->mode == OPAQUE) {
        float h = 0;
        if (gp.fontheight(d->font, hdc, &h) == 0 && gp.solid(argb(d->bk), &brush) == 0) {
            fill_rect(hdc, brush, (float)x, (float)y, (float)total, (float)round_px(h));
            gp.delbrush(brush);
        }
        brush = 0;
    }
    if (ok && gp.solid(argb(d->text), &brush) == 0) {
        float px = (float)x;
        for (int i = 0; i < c && ok; ) {
            int n = unit_len(s, i, c);
            RectF at = { px, (float)y, 0, 0 };
            if (gp.draw(hdc, s + i, n, d->font, &at, gp.format, brush) != 0) ok = 0;
            px += adv[i];
            i += n;
        }
        gp.delbrush(brush);
    } else {
        ok = 0;
    }
    free(adv);
    return ok;
}

/* UTF-8 (Mono's "Ansi" on Linux) -> UTF-16; returns the number of units written */
static int utf8_to_16(const unsigned char *s, int n, uint16_t *out)
{
    int o = 0;
    for (int i = 0; i < n; ) {
        uint32_t cp;
        unsigned char b = s[i];
        int len = b < 0x80 ? 1 : (b & 0xE0) == 0xC0 ? 2 : (b & 0xF0) == 0xE0 ? 3 : (b & 0xF8) == 0xF0 ? 4 : 0;
        if (len == 0 || i + len > n) { cp = 0xFFFD; len = 1; }
        else if (len == 1) cp = b;
        else {
            cp = b & (0x7F >> len);
            for (int k = 1; k < len; k++) {
                if ((s[i + k] & 0xC0) != 0x80) { cp = 0xFFFD; len = k; break; }
                cp = (cp << 6) | (s[i + k] & 0x3F);
            }
        }
        i += len;
        if (cp >= 0x10000 && cp <= 0x10FFFF) {
            cp -= 0x10000;
            out[o++] = (uint16_t)(0xD800 | (cp >> 10));
            out[o++] = (uint16_t)(0xDC00 | (cp & 0x3FF));
        } else {
            out[o++] = (uint16_t)(cp > 0x10FFFF ? 0xFFFD : cp);
        }
    }
    return o;
}

BOOL GetTextExtentPoint32A(HANDLE hdc, const char *s, int32_t c, SIZE *sz)
{
    if (sz) sz->cx = sz->cy = 0;
    if (!hdc || !sz || c < 0 || (c > 0 && !s)) return 0;
    DcState *d = dc_find(hdc);
    if (!d || !d->font || !gp_load()) return 0;
    float h = 0;
    if (gp.fontheight(d->font, hdc, &h) != 0) return 0;
    uint16_t *w = malloc(sizeof(uint16_t) * (c + 1));
    if (!w) return 0;
    int n = utf8_to_16((const unsigned char *)s, c, w);
    int ok = 1, total = 0;
    for (int i = 0; i < n && ok; ) {
        int u = unit_len(w, i, n);
        total += advance(hdc, d->font, w + i, u, &ok);
        i += u;
    }
    free(w);
    if (!ok) return 0;
    sz->cx = total;
    sz->cy = round_px(h);
    return 1;
}
