/*
 * ole32.c - stand-in for the Windows DLL ole32.dll on machines without Windows.
 * The project's build (src/CLaunch2.csproj, target BuildWin32Stubs) compiles it into
 * libole32.so beside CLaunch2.exe. The program's own imports (PropVariantClear) find it
 * there; Mono's `new` of a [ComImport] class calls CoCreateInstance from mscorlib, which
 * finds it only when LD_LIBRARY_PATH contains the exe's folder.
 *
 * CoCreateInstance serves the only COM classes the program can use here and answers
 * REGDB_E_CLASSNOTREG for every other class, as Windows does for an unregistered class:
 *  - DragDropHelper: an IDropTargetHelper that shows no drag image (there is no shell)
 *    and returns S_OK;
 *  - MMDeviceEnumerator: the machine has no audio device, so there is one stand-in render
 *    endpoint whose master volume (0..1, initially 0.5) and mute flag are kept in memory:
 *    what Set* writes, Get* reads back; nothing is heard. Its id and friendly name say
 *    what it is;
 *  - CPolicyConfigClient: SetDefaultEndpoint accepts that one endpoint.
 * The objects are static: AddRef/Release keep a count, nothing is ever freed, so an extra
 * Release cannot crash. Strings handed out are allocated with malloc, which Mono frees
 * CoTaskMem strings with (g_free) on Linux, and PropVariantClear frees with free.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef int32_t BOOL;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { GUID fmtid; uint32_t pid; } PROPERTYKEY;
typedef struct { uint16_t vt, r1, r2, r3; void *p; void *p2; } PROPVARIANT;

#define S_OK                 ((HRESULT)0)
#define E_NOTIMPL            ((HRESULT)0x80004001)
#define E_NOINTERFACE        ((HRESULT)0x80004002)
#define E_POINTER            ((HRESULT)0x80004003)
#define E_OUTOFMEMORY        ((HRESULT)0x8007000E)
#define E_INVALIDARG         ((HRESULT)0x80070057)
#define E_NOTFOUND           ((HRESULT)0x80070490)
#define DISP_E_BADVARTYPE    ((HRESULT)0x80020008)
#define CLASS_E_NOAGGREGATION ((HRESULT)0x80040110)
#define REGDB_E_CLASSNOTREG  ((HRESULT)0x80040154)

#define VT_LPSTR  30
#define VT_LPWSTR 31
#define VT_CLSID  72

static const GUID IID_IUnknown = {0x00000000,0x0000,0x0000,{0xC0,0x00,0x00,0x00,0x00,0x00,0x00,0x46}};
static const GUID CLSID_DragDropHelper = {0x4657278A,0x411B,0x11D2,{0x83,0x9A,0x00,0xC0,0x4F,0xD9,0x18,0xD0}};
static const GUID IID_IDropTargetHelper = {0x4657278B,0x411B,0x11D2,{0x83,0x9A,0x00,0xC0,0x4F,0xD9,0x18,0xD0}};
static const GUID CLSID_MMDeviceEnumerator = {0xBCDE0395,0xE52F,0x467C,{0x8E,0x3D,0xC4,0x57,0x92,0x91,0x69,0x2E}};
static const GUID IID_IMMDeviceEnumerator = {0xA95664D2,0x9614,0x4F35,{0xA7,0x46,0xDE,0x8D,0xB6,0x36,0x17,0xE6}};
static const GUID IID_IMMDeviceCollection = {0x0BD7A1BE,0x7A1A,0x44DB,{0x83,0x97,0xCC,0x53,0x92,0x38,0x7B,0x5E}};
static const GUID IID_IMMDevice = {0xD666063F,0x1587,0x4E43,{0x81,0xF1,0xB9,0x48,0xE8,0x07,0x36,0x3F}};
static const GUID IID_IPropertyStore = {0x886D8EEB,0x8CF2,0x4446,{0x8D,0x02,0xCD,0xBA,0x1D,0xBD,0xCF,0x99}};
static const GUID IID_IAudioEndpointVolume = {0x5CDF2C82,0x841E,0x4546,{0x97,0x22,0x0C,0xF7,0x40,0x78,0x22,0x9A}};
static const GUID CLSID_CPolicyConfigClient = {0x870AF99C,0x171D,0x4F9E,{0xAF,0x0D,0xE6,0x3D,0xF4,0x0C,0x2B,0xC9}};
static const GUID IID_IPolicyConfig = {0xF8679F50,0x850A,0x41CF,{0x9C,0x72,0x43,0x0F,0x29,0x02,0x90,0xC8}};
static const PROPERTYKEY PKEY_Device_FriendlyName =
    {{0xA45C254E,0xDF1C,0x4EFD,{0x80,0x20,0x67,0xD1,0x46,0xA8,0x50,0xE0}}, 14};

static int guid_eq(const GUID *a, const GUID *b) { return memcmp(a, b, sizeof(GUID)) == 0; }

/* ---- common IUnknown of the static single-interface objects ---- */
typedef struct Obj { void **vt; const GUID *iid; int32_t ref; } Obj;

static uint32_t obj_AddRef(Obj *o) { return (uint32_t)__atomic_add_fetch(&o->ref, 1, __ATOMIC_SEQ_CST); }

static uint32_t obj_Release(Obj *o)
{
    int32_t r = __atomic_sub_fetch(&o->ref, 1, __ATOMIC_SEQ_CST);
    if (r < 1) {
        /* static object: never freed; keep the count from going below the object's own */
        __atomic_store_n(&o->ref, 1, __ATOMIC_SEQ_CST);
        r = 1;
    }
    return (uint32_t)r;
}

static HRESULT obj_QueryInterface(Obj *o, const GUID *riid, void **ppv)
{
    if (!ppv) return E_POINTER;
    *ppv = 0;
    if (!riid) return E_INVALIDARG;
    if (guid_eq(riid, &IID_IUnknown) || guid_eq(riid, o->iid)) {
        obj_AddRef(o);
        *ppv = o;
        return S_OK;
    }
    return E_NOINTERFACE;
}

/* hands out o, counted, through ppv */
static HRESULT give(Obj *o, void **ppv)
{
    if (!ppv) return E_POINTER;
    obj_AddRef(o);
    *ppv = o;
    return S_OK;
}

static HRESULT not_impl(void) { return E_NOTIMPL; }

static uint16_t *co_wstr(const char *a)
{
    size_t n = strlen(a);
    uint16_t *w = malloc((n + 1) * 2);
    if (!w) return 0;
    for (size_t i = 0; i <= n; i++) w[i] = (unsigned char)a[i];
    return w;
}

static int wstr_eq_ascii(const uint16_t *w, const char *a)
{
    if (!w) return 0;
    for (; *a; a++, w++)
        if (*w != (unsigned char)*a) return 0;
    return *w == 0;
}

/* ---- IDropTargetHelper ---- */
static HRESULT dth_DragEnter(Obj *o, void *hwnd, void *data, void *pt, uint32_t effect) { return S_OK; }
static HRESULT dth_DragLeave(Obj *o) { return S_OK; }
static HRESULT dth_DragOver(Obj *o, void *pt, uint32_t effect) { return S_OK; }
static HRESULT dth_Drop(Obj *o, void *data, void *pt, uint32_t effect) { return S_OK; }
static void *dth_vt[] = { obj_QueryInterface, obj_AddRef, obj_Release,
    dth_DragEnter, dth_DragLeave, dth_DragOver, dth_Drop, not_impl };   /* Show */
static Obj drop_helper = { dth_vt, &IID_IDropTargetHelper, 1 };

/* ---- the stand-in render endpoint ---- */
#define DEVICE_ID   "{0.0.0.00000000}.{stand-in-render-endpoint}"
#define DEVICE_NAME "Stand-in audio output (no audio device)"

static float master = 0.5f;
static BOOL muted = 0;

/* IAudioEndpointVolume: the 0..1 master level and the mute flag */
static HRESULT vol_SetScalar(Obj *o, float f, const GUID *ctx)
{
    if (!(f >= 0.0f && f <= 1.0f)) return E_INVALIDARG;
    master = f;
    return S_OK;
}
static HRESULT vol_GetScalar(Obj *o, float *f) { if (!f) return E_POINTER; *f = master; return S_OK; }
static HRESULT vol_SetMute(Obj *o, BOOL m, const GUID *ctx) { muted = m ? 1 : 0; return S_OK; }
static HRESULT vol_GetMute(Obj *o, BOOL *m) { if (!m) return E_POINTER; *m = muted; return S_OK; }
static void *vol_vt[] = { obj_QueryInterface, obj_AddRef, obj_Release,
    not_impl, not_impl, not_impl,                /* Register/UnregisterControlChangeNotify, GetChannelCount */
    not_impl, vol_SetScalar, not_impl, vol_GetScalar,   /* master level in dB and 0..1 */
    not_impl, not_impl, not_impl, not_impl,      /* channel levels */
    vol_SetMute, vol_GetMute,
    not_impl, not_impl, not_impl, not_impl, not_impl };  /* step info/up/down, hardware support, range */
static Obj volume = { vol_vt, &IID_IAudioEndpointVolume, 1 };

/* IPropertyStore, read-only, with the friendly name */
static HRESULT ps_GetValue(Obj *o, const PROPERTYKEY *key, PROPVARIANT *pv)
{
    if (!key || !pv) return E_POINTER;
    memset(pv, 0, sizeof *pv);   /* VT_EMPTY for a property the store does not have */
    if (guid_eq(&key->fmtid, &PKEY_Device_FriendlyName.fmtid) && key->pid == PKEY_Device_FriendlyName.pid) {
        if (!(pv->p = co_wstr(DEVICE_NAME))) return E_OUTOFMEMORY;
        pv->vt = VT_LPWSTR;
    }
    return S_OK;
}
static void *ps_vt[] = { obj_QueryInterface, obj_AddRef, obj_Release,
    not_impl, not_impl, ps_GetValue, not_impl, not_impl };   /* GetCount, GetAt; SetValue, Commit */
static Obj props = { ps_vt, &IID_IPropertyStore, 1 };

/* IMMDevice */
static HRESULT dev_Activate(Obj *o, const GUID *iid, uint32_t ctx, PROPVARIANT *params, void **ppv)
{
    if (!ppv) return E_POINTER;
    *ppv = 0;
    if (!iid) return E_INVALIDARG;
    if (guid_eq(iid, &IID_IAudioEndpointVolume)) return give(&volume, ppv);
    return E_NOINTERFACE;
}
static HRESULT dev_OpenPropertyStore(Obj *o, uint32_t access, void **ppv) { return give(&props, ppv); }
static HRESULT dev_GetId(Obj *o, uint16_t **id)
{
    if (!id) return E_POINTER;
    return (*id = co_wstr(DEVICE_ID)) ? S_OK : E_OUTOFMEMORY;
}
static void *dev_vt[] = { obj_QueryInterface, obj_AddRef, obj_Release,
    dev_Activate, dev_OpenPropertyStore, dev_GetId, not_impl };   /* GetState */
static Obj device = { dev_vt, &IID_IMMDevice, 1 };

/* IMMDeviceCollection: one with the endpoint, one empty */
typedef struct { Obj o; uint32_t count; } Collection;
static HRESULT col_GetCount(Collection *c, uint32_t *n) { if (!n) return E_POINTER; *n = c->count; return S_OK; }
static HRESULT col_Item(Collection *c, uint32_t i, void **ppv)
{
    if (!ppv) return E_POINTER;
    *ppv = 0;
    if (i >= c->count) return E_INVALIDARG;
    return give(&device, ppv);
}
static void *col_vt[] = { obj_QueryInterface, obj_AddRef, obj_Release, col_GetCount, col_Item };
static Collection col_one = { { col_vt, &IID_IMMDeviceCollection, 1 }, 1 };
static Collection col_none = { { col_vt, &IID_IMMDeviceCollection, 1 }, 0 };

/* IMMDeviceEnumerator: data flow 0 render, 1 capture, 2 all; role 0..2 */
static HRESULT en_EnumAudioEndpoints(Obj *o, int32_t flow, uint32_t mask, void **ppv)
{
    if (!ppv) return E_POINTER;
    *ppv = 0;
    if (flow < 0 || flow > 2 || mask == 0 || mask > 0xF) return E_INVALIDARG;
    return give((flow != 1 && (mask & 1)) ? &col_one.o : &col_none.o, ppv);
}
static HRESULT en_GetDefaultAudioEndpoint(Obj *o, int32_t flow, int32_t role, void **ppv)
{
    if (!ppv) return E_POINTER;
    *ppv = 0;
    if (flow < 0 || flow > 1 || role < 0 || role > 2) return E_INVALIDARG;
    if (flow != 0) return E_NOTFOUND;   /* no capture device */
    return give(&device, ppv);
}
static void *en_vt[] = { obj_QueryInterface, obj_AddRef, obj_Release,
    en_EnumAudioEndpoints, en_GetDefaultAudioEndpoint,
    not_impl, not_impl, not_impl };              /* GetDevice, Register/UnregisterEndpointNotificationCallback */
static Obj enumerator = { en_vt, &IID_IMMDeviceEnumerator, 1 };

/* IPolicyConfig: only the default endpoint can be set, to the one endpoint there is */
static HRESULT pc_SetDefaultEndpoint(Obj *o, const uint16_t *id, int32_t role)
{
    if (!id || role < 0 || role > 2) return E_INVALIDARG;
    return wstr_eq_ascii(id, DEVICE_ID) ? S_OK : E_NOTFOUND;
}
static void *pc_vt[] = { obj_QueryInterface, obj_AddRef, obj_Release,
    not_impl, not_impl, not_impl, not_impl,      /* GetMixFormat, GetDeviceFormat, ResetDeviceFormat, SetDeviceFormat */
    not_impl, not_impl, not_impl, not_impl,      /* Get/SetProcessingPeriod, Get/SetShareMode */
    not_impl, not_impl,                          /* Get/SetPropertyValue */
    pc_SetDefaultEndpoint, not_impl };           /* SetEndpointVisibility */
static Obj policy = { pc_vt, &IID_IPolicyConfig, 1 };

/* ---- exports ---- */
HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t ctx, const GUID *riid, void **ppv)
{
    if (!ppv) return E_POINTER;
    *ppv = 0;
    if (!clsid || !riid) return E_INVALIDARG;
    Obj *o = guid_eq(clsid, &CLSID_DragDropHelper) ? &drop_helper
           : guid_eq(clsid, &CLSID_MMDeviceEnumerator) ? &enumerator
           : guid_eq(clsid, &CLSID_CPolicyConfigClient) ? &policy : 0;
    if (!o) return REGDB_E_CLASSNOTREG;
    if (outer) return CLASS_E_NOAGGREGATION;
    return obj_QueryInterface(o, riid, ppv);
}

HRESULT PropVariantClear(PROPVARIANT *pv)
{
    if (!pv) return S_OK;
    switch (pv->vt) {
    case 0: case 1: case 2: case 3: case 4: case 5: case 6: case 7: case 10: case 11:
    case 16: case 17: case 18: case 19: case 20: case 21: case 22: case 23: case 64:
        break;
    case VT_LPSTR: case VT_LPWSTR: case VT_CLSID:
        free(pv->p);
        break;
    default:
        return DISP_E_BADVARTYPE;
    }
    memset(pv, 0, sizeof *pv);
    return S_OK;
}
