/* Stand-in for the Windows system DLLs that fendevio.dll calls (fendevio.lib com NativeFunctions,
 * win32/NativeFunctions.cs), mapped for ole32.dll, oleaut32.dll and kernel32.dll in
 * fendevio.dll.config. There is no COM here: no class is registered, so every class lookup and
 * CoCreateInstance answers REGDB_E_CLASSNOTREG, and opening an OLE DB connection ends in the
 * library's own OleDbException. The memory functions (task memory, BSTR, SAFEARRAY, the process
 * heap) do their real work on the C heap, in the layouts the library reads (BSTR: byte length
 * before the text; SAFEARRAY: the 64-bit Windows layout of ComStructProps). */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef uint16_t WCHAR;

#define S_OK                 ((HRESULT)0)
#define S_FALSE              ((HRESULT)1)
#define E_INVALIDARG         ((HRESULT)0x80070057)
#define E_OUTOFMEMORY        ((HRESULT)0x8007000E)
#define REGDB_E_CLASSNOTREG  ((HRESULT)0x80040154)
#define MK_E_CANTOPENFILE    ((HRESULT)0x800401EA)
#define DISP_E_ARRAYISLOCKED ((HRESULT)0x8002000D)

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

/* ---- ole32: no class is registered ---- */
HRESULT CLSIDFromProgID(const WCHAR *progid, GUID *clsid) { memset(clsid, 0, sizeof *clsid); return REGDB_E_CLASSNOTREG; }
HRESULT CLSIDFromString(const WCHAR *s, GUID *clsid) { memset(clsid, 0, sizeof *clsid); return REGDB_E_CLASSNOTREG; }
HRESULT ProgIDFromCLSID(const GUID *clsid, WCHAR **progid) { *progid = 0; return REGDB_E_CLASSNOTREG; }
HRESULT GetClassFile(const WCHAR *file, GUID *clsid) { memset(clsid, 0, sizeof *clsid); return MK_E_CANTOPENFILE; }
HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t ctx, const GUID *iid, void **ppv) { *ppv = 0; return REGDB_E_CLASSNOTREG; }

void *CoTaskMemAlloc(size_t cb) { return malloc(cb ? cb : 1); }
void CoTaskMemFree(void *p) { free(p); }

/* ---- oleaut32: no error object is ever set ---- */
HRESULT GetErrorInfo(uint32_t reserved, void **pperrinfo) { *pperrinfo = 0; return S_FALSE; }
HRESULT SetErrorInfo(uint32_t reserved, void *perrinfo) { return S_OK; }

/* BSTR: 4-byte byte count, the text, a terminating zero; the pointer is to the text. */
WCHAR *SysAllocStringLen(const WCHAR *src, uint32_t len)
{
    uint32_t *p = malloc(4 + ((size_t)len + 1) * 2);
    if (!p) return 0;
    *p = len * 2;
    WCHAR *s = (WCHAR *)(p + 1);
    if (src) memcpy(s, src, (size_t)len * 2); else memset(s, 0, (size_t)len * 2);
    s[len] = 0;
    return s;
}
void SysFreeString(WCHAR *s) { if (s) free((uint32_t *)s - 1); }

typedef struct { void **vtbl; } IUnknown_;
static void release(void *p) { if (p) ((uint32_t (*)(void *))((IUnknown_ *)p)->vtbl[2])(p); }

/* SAFEARRAY (64-bit layout); the element VARTYPE sits in the 4 bytes before it (FADF_HAVEVARTYPE). */
typedef struct { uint32_t cElements; int32_t lLbound; } SAFEARRAYBOUND;
typedef struct { uint16_t cDims, fFeatures; uint32_t cbElements, cLocks; void *pvData; SAFEARRAYBOUND rgsabound[1]; } SAFEARRAY;
#define FADF_HAVEVARTYPE 0x0080
#define FADF_BSTR        0x0100
#define FADF_UNKNOWN     0x0200
#define FADF_DISPATCH    0x0400
#define FADF_VARIANT     0x0800
#define VT_DISPATCH 9
#define VT_BSTR     8
#define VT_VARIANT  12
#define VT_UNKNOWN  13
#define VT_ARRAY    0x2000
#define VT_BYREF    0x4000

HRESULT SafeArrayDestroy(SAFEARRAY *psa);

HRESULT VariantClear(void *pv)
{
    uint16_t vt = *(uint16_t *)pv;
    void *val = *(void **)((char *)pv + 8);
    if (!(vt & VT_BYREF)) {
        if (vt & VT_ARRAY) SafeArrayDestroy(val);
        else if (vt == VT_BSTR) SysFreeString(val);
        else if (vt == VT_UNKNOWN || vt == VT_DISPATCH) release(val);
    }
    memset(pv, 0, 24);
    return S_OK;
}

static size_t sa_count(const SAFEARRAY *psa)
{
    size_t n = 1;
    for (uint16_t i = 0; i < psa->cDims; i++) n *= psa->rgsabound[i].cElements;
    return n;
}

HRESULT SafeArrayAllocDescriptor(uint32_t cDims, SAFEARRAY **ppsa)
{
    if (cDims == 0) return E_INVALIDARG;
    char *base = calloc(1, 16 + sizeof(SAFEARRAY) + (cDims - 1) * sizeof(SAFEARRAYBOUND));
    if (!base) return E_OUTOFMEMORY;
    *ppsa = (SAFEARRAY *)(base + 16);
    (*ppsa)->cDims = (uint16_t)cDims;
    return S_OK;
}
HRESULT SafeArrayAllocDescriptorEx(uint16_t vt, uint32_t cDims, SAFEARRAY **ppsa)
{
    HRESULT hr = SafeArrayAllocDescriptor(cDims, ppsa);
    if (hr == S_OK) { ((uint32_t *)*ppsa)[-1] = vt; (*ppsa)->fFeatures |= FADF_HAVEVARTYPE; }
    return hr;
}
HRESULT SafeArrayDestroyDescriptor(SAFEARRAY *psa) { if (psa) free((char *)psa - 16); return S_OK; }
HRESULT SafeArrayAllocData(SAFEARRAY *psa)
{
    psa->pvData = calloc(sa_count(psa) ? sa_count(psa) : 1, psa->cbElements ? psa->cbElements : 1);
    return psa->pvData ? S_OK : E_OUTOFMEMORY;
}
HRESULT SafeArrayDestroyData(SAFEARRAY *psa)
{
    if (!psa) return E_INVALIDARG;
    if (psa->cLocks) return DISP_E_ARRAYISLOCKED;
    if (psa->pvData) {
        size_t n = sa_count(psa);
        for (size_t i = 0; i < n; i++) {
            char *e = (char *)psa->pvData + i * psa->cbElements;
            if (psa->fFeatures & FADF_BSTR) SysFreeString(*(WCHAR **)e);
            else if (psa->fFeatures & (FADF_UNKNOWN | FADF_DISPATCH)) release(*(void **)e);
            else if (psa->fFeatures & FADF_VARIANT) VariantClear(e);
        }
        free(psa->pvData);
        psa->pvData = 0;
    }
    return S_OK;
}
HRESULT SafeArrayDestroy(SAFEARRAY *psa)
{
    if (!psa) return S_OK;
    HRESULT hr = SafeArrayDestroyData(psa);
    if (hr == S_OK) SafeArrayDestroyDescriptor(psa);
    return hr;
}
SAFEARRAY *SafeArrayCreate(uint16_t vt, uint32_t cDims, const SAFEARRAYBOUND *bounds)
{
    static const uint8_t sizes[] = { 0, 0, 2, 4, 4, 8, 8, 8, 8, 8, 4, 2, 24, 8, 16, 0, 1, 1, 2, 4, 8, 8, 4, 4 };
    SAFEARRAY *psa;
    if (vt >= sizeof sizes || !sizes[vt] || SafeArrayAllocDescriptorEx(vt, cDims, &psa) != S_OK) return 0;
    psa->cbElements = sizes[vt];
    if (vt == VT_BSTR) psa->fFeatures |= FADF_BSTR;
    if (vt == VT_UNKNOWN) psa->fFeatures |= FADF_UNKNOWN;
    if (vt == VT_DISPATCH) psa->fFeatures |= FADF_DISPATCH;
    if (vt == VT_VARIANT) psa->fFeatures |= FADF_VARIANT;
    for (uint32_t i = 0; i < cDims; i++) psa->rgsabound[cDims - 1 - i] = bounds[i]; /* stored last dimension first */
    if (SafeArrayAllocData(psa) != S_OK) { SafeArrayDestroyDescriptor(psa); return 0; }
    return psa;
}
uint32_t SafeArrayGetElemsize(SAFEARRAY *psa) { return psa ? psa->cbElements : 0; }
uint32_t SafeArrayGetDim(SAFEARRAY *psa) { return psa ? psa->cDims : 0; }
HRESULT SafeArrayGetLBound(SAFEARRAY *psa, uint32_t nDim, int32_t *pl)
{
    if (!psa || nDim < 1 || nDim > psa->cDims) return E_INVALIDARG;
    *pl = psa->rgsabound[psa->cDims - nDim].lLbound;
    return S_OK;
}
HRESULT SafeArrayGetUBound(SAFEARRAY *psa, uint32_t nDim, int32_t *pu)
{
    if (!psa || nDim < 1 || nDim > psa->cDims) return E_INVALIDARG;
    SAFEARRAYBOUND b = psa->rgsabound[psa->cDims - nDim];
    *pu = b.lLbound + (int32_t)b.cElements - 1;
    return S_OK;
}
HRESULT SafeArrayAccessData(SAFEARRAY *psa, void **ppv) { if (!psa) return E_INVALIDARG; psa->cLocks++; *ppv = psa->pvData; return S_OK; }
HRESULT SafeArrayUnaccessData(SAFEARRAY *psa) { if (!psa || !psa->cLocks) return E_INVALIDARG; psa->cLocks--; return S_OK; }
HRESULT SafeArrayGetVartype(SAFEARRAY *psa, uint16_t *pvt)
{
    if (!psa) return E_INVALIDARG;
    if (psa->fFeatures & FADF_HAVEVARTYPE) { *pvt = (uint16_t)((uint32_t *)psa)[-1]; return S_OK; }
    if (psa->fFeatures & FADF_BSTR) { *pvt = VT_BSTR; return S_OK; }
    if (psa->fFeatures & FADF_UNKNOWN) { *pvt = VT_UNKNOWN; return S_OK; }
    if (psa->fFeatures & FADF_DISPATCH) { *pvt = VT_DISPATCH; return S_OK; }
    if (psa->fFeatures & FADF_VARIANT) { *pvt = VT_VARIANT; return S_OK; }
    return E_INVALIDARG;
}

/* ---- kernel32: the process heap on the C heap; no DLL of Windows can be loaded ---- */
#define HEAP_ZERO_MEMORY 0x00000008
void *GetProcessHeap(void) { return (void *)1; }
void *HeapAlloc(void *heap, uint32_t flags, size_t size)
{
    return (flags & HEAP_ZERO_MEMORY) ? calloc(1, size ? size : 1) : malloc(size ? size : 1);
}
int HeapFree(void *heap, uint32_t flags, void *p) { free(p); return 1; }
void *LoadLibraryExW(const WCHAR *name, void *file, uint32_t flags) { return 0; }
void *LoadLibraryEx(const WCHAR *name, void *file, uint32_t flags) { return 0; }
void *GetProcAddress(void *module, const char *name) { return 0; }
int FreeLibrary(void *module) { return 1; }
uint32_t GetUserDefaultLCID(void) { return 0x0409; /* en-US */ }
