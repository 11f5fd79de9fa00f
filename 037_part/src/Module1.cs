/*
 * Flat static helpers act as constructors, destructors and member functions for native COM- and
 * ATL-style structures and for reader and status records. Each takes the object as a raw pointer
 * and reads or writes fields at fixed byte offsets. Low-level helpers (bounded copies,
 * overflow-checked allocation, quote escaping, hex digits) feed the higher-level ones. Win32
 * failures become HRESULTs through one shared formula and are either returned or raised through
 * AtlThrowImpl. Constructor-style helpers return the pointer they were given, and destructor-style
 * helpers release what a constructor or assignment stored, so callers must pair them.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Bounded overlapping copy that reports errors both through errno and through the return code.
    /// Checks run in a fixed order: empty copy first, then the destination, then the source, then
    /// the size.
    /// </summary>
    internal static int memmove_s(void* _Destination, uint _DestinationSize, void* _Source, uint _SourceSize)
    {
        // A zero-length copy succeeds before any pointer is checked, so null pointers are accepted
        // when there is nothing to move.
        if (_SourceSize == 0)
        {
            return 0; 
        }

        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22; // EINVAL
        }

        if (_Source == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22; // EINVAL
        }

        // A destination smaller than the source is rejected outright. It is never truncated, so
        // nothing is written on this path.
        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34; //ERANGE
            _invalid_parameter_noinfo();
            return 34; // ERANGE
        }

        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    internal static void std_Ref_count_destroy(std._Ref_count_base* r)
    {
    }

    internal static void* std_Ref_count_get_deleter(std._Ref_count_base* r, type_info* A_0)
    {
        return null;
    }

    /// <summary>
    /// Compares the two 16-byte GUIDs as four 32-bit words and returns 1 when all four match, 0
    /// otherwise.
    /// </summary>
    internal static int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        return (*(int*)rguid1 == *(int*)rguid2 && *(int*)((nint)rguid1 + 4) == *(int*)((nint)rguid2 + 4) && *(int*)((nint)rguid1 + 8) == *(int*)((nint)rguid2 + 8) && *(int*)((nint)rguid1 + 12) == *(int*)((nint)rguid2 + 12)) ? 1 : 0;
    }

    internal static void* AtlCoTaskMemCAlloc(uint nCount, uint nSize)
    {
        // The product is formed in 64 bits so an overflow is detectable. For example, 70000 ×
        // 70000 = 4,900,000,000 exceeds 0xFFFFFFFF and returns null without allocating.
        ulong dwTotal = (ulong)nCount * nSize;
        if (dwTotal > 0xFFFFFFFF)
        {
            return null;
        }
        return CoTaskMemAlloc((uint)dwTotal);
    }
    /// <summary>
    /// Applies the same 64-bit overflow check as AtlCoTaskMemCAlloc, then resizes the existing
    /// block instead of allocating a new one.
    /// </summary>
    internal static void* AtlCoTaskMemRecalloc(void* pvMemory, uint nCount, uint nSize)
    {
        ulong dwTotal = (ulong)nCount * nSize;
        if (dwTotal > 0xFFFFFFFF)
        {
            return null;
        }
        return CoTaskMemRealloc(pvMemory, (uint)dwTotal);
    }

    /// <summary>
    /// Copies a wide string including its terminator into a buffer of maxSize chars. Both sizes are
    /// converted to bytes, so "ab" needs 6 bytes. Returns true only when memcpy_s reports 0.
    /// </summary>
    internal static bool ocscpy_s(char* dest, uint maxSize, char* src)
    {
        uint length = (src == null) ? 0u : (uint)wcslen(src);
        return (0 == memcpy_s(dest, maxSize * (uint)sizeof(char), src, length * (uint)sizeof(char) + (uint)sizeof(char))) ? true : false;
    }

    internal static void AtlRaiseException(uint dwExceptionCode, uint dwExceptionFlags)
    {
        RaiseException(dwExceptionCode, dwExceptionFlags, 0, null);
    }

    /// <summary>
    /// Stores the HRESULT in the object's first 32-bit field and returns the same pointer.
    /// </summary>
    internal static ATL.CAtlException* CAtlException(ATL.CAtlException* __this, int hr)
    {
        *(int*)__this = hr;
        return __this;
    }

    internal static void AtlThrowLastWin32()
    {
        var dw = GetLastError();
        // Zero, and values whose top bit is already set, pass through unchanged. Any other error
        // keeps its low 16 bits, gets facility 7 and gets the failure bit. For example, 5 becomes
        // 0x80070005.
        var hr = ((int)dw <= 0) ? (uint)dw : ((uint)((dw & 0x0000FFFF) | (0x7 << 16) | 0x80000000));
        AtlThrowImpl((int)hr);
    }

    internal static void CComCriticalSection_Term(ATL.CComCriticalSection* __this)
    {
    }

    /// <summary>
    /// Initializes the critical section held at the start of the object. Returns 0 on success,
    /// otherwise the last Win32 error converted with the shared formula.
    /// </summary>
    internal static int CComCriticalSection_Init(ATL.CComCriticalSection* __this)
    {
        int errorCode = 0;
        if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)__this, 0, 0) == 0)
        {
            var dw = GetLastError();
            var hr = ((int)dw <= 0) ? (uint)dw : ((uint)((dw & 0x0000FFFF) | (0x7 << 16) | 0x80000000));
            errorCode = (int)hr;
        }

        return errorCode;
    }

    internal static ATL.ATLSTRINGRESOURCEIMAGE* AtlLoadStringResourceImage(HINSTANCE__* hInstance, uint id)
    {
        // Resource blocks are numbered from the id's upper bits plus one. For example, id 35 gives
        // 35 >> 4 = 2, so block 3 is looked up.
        var hrsrc = FindResourceW(hInstance, (ushort)((id >> 4) + 1), 6);
        // A missing block returns null before the internal loader is reached.
        if (hrsrc == null)
        {
            return null;
        }

        return AtlLoadStringResourceImageInternal(hInstance, hrsrc, id);
    }

    internal static int AtlHresultFromLastError()
    {
        var dw = GetLastError();
        var hr = ((int)dw <= 0) ? (uint)dw : ((uint)((dw & 0x0000FFFF) | (0x7 << 16) | 0x80000000));

        return (int)hr;
    }

    /// <summary>
    /// Same conversion as AtlThrowLastWin32, but applied to a caller-supplied code. For example, 0
    /// stays 0 and 5 becomes 0x80070005.
    /// </summary>
    internal static int AtlHresultFromWin32(uint nError)
    {
        var hrret = ((int)nError <= 0) ? nError : ((uint)((nError & 0x0000FFFF) | (0x7 << 16) | 0x80000000));

        return (int)hrret;
    }

    /// <summary>
    /// A null source leaves the stored string pointer null without allocating.
    /// </summary>
    internal static ATL.CComBSTR* CComBSTR(ATL.CComBSTR* __this, char* pSrc)
    {
        if (pSrc == null)
        {
            *(char**)__this = null;
        }
        else
        {
            var str = SysAllocString(pSrc);
            *(char**)__this = str;
            if (str == null)
            {
                AtlThrowImpl(unchecked((int)0x8007000E));
            }
        }
        return __this;
    }

    /// <summary>
    /// Destructor counterpart that frees the string pointer held in the first field.
    /// </summary>
    internal static void CComBSTR(ATL.CComBSTR* __this)
    {
        SysFreeString(*(char**)__this);
    }

    internal static void CComVariant(ATL.CComVariant* __this)
    {
        VariantClear((tagVARIANT*)__this);
    }

    internal static ATL.CComVariant* CComVariant(ATL.CComVariant* __this, char* lpszSrc)
    {
        // Skips all work when the variant already has type tag 0x8 and holds this exact pointer,
        // so assigning a value to itself cannot free it first.
        if (*(ushort*)__this != (ushort)0x8 || !(*(char**)((nint)__this + 8) == lpszSrc))
        {
            var hRes = VariantClear((tagVARIANT*)__this);
            // If clearing the old contents fails, the helper throws before the type tag is
            // changed.
            if (hRes < 0)
            {
                AtlThrowImpl(hRes);
            }
            *(short*)__this = 0x8; var str = SysAllocString(lpszSrc); *(char**)((nint)__this + 8) = str;
            // A failed allocation for a non-null source leaves the variant with tag 0xA and the
            // error code at offset 8 before throwing. A null source just stores a null string.
            if (str == null && lpszSrc != null)
            {
                *(short*)__this = 0xA; *(int*)((nint)__this + 8) = unchecked((int)0x8007000E); AtlThrowImpl(unchecked((int)0x8007000E));
            }
        }
        return __this;
    }

    /// <summary>
    /// Moves this variant's contents into pDest by a raw byte copy. Any failure from clearing pDest
    /// is returned, not thrown.
    /// </summary>
    internal static int CopyTo(ATL.CComVariant* __this, tagVARIANT* pDest)
    {
        if (pDest == null)
        {
            return unchecked((int)0x80004003);
        }

        var hRes = VariantClear(pDest);
        if (hRes >= 0)
        {
            switch (memcpy_s(pDest, (uint)sizeof(tagVARIANT), __this, (uint)sizeof(ATL.CComVariant)))
            {
                case 0:
                // Zeroing this object's type tag after the copy hands ownership of any string or
                // interface to pDest. The later clear of this object then cannot free what pDest
                // now holds.
                case 80: *(short*)__this = 0; return 0;
                case 12: AtlThrowImpl(unchecked((int)0x8007000E)); break;
                case 22:
                case 34: AtlThrowImpl(unchecked((int)0x80070057)); break;
                default: AtlThrowImpl(unchecked((int)0x80004005)); break;
            }
        }
        return hRes;
    }

    /// <summary>
    /// Deep-copies pSrc into this variant. On failure it records tag 0xA and the failing HRESULT in
    /// the variant before throwing.
    /// </summary>
    internal static void Copy(ATL.CComVariant* __this, tagVARIANT* pSrc)
    {
        var hr = VariantCopy((tagVARIANT*)__this, pSrc);
        if (hr < 0)
        {
            *(short*)__this = 0xA;
            *(int*)((nint)__this + 8) = hr;
            AtlThrowImpl(hr);
        }
    }

    /// <summary>
    /// Returns 1 only when the GUID's four 32-bit words equal one fixed constant value, 0
    /// otherwise.
    /// </summary>
    internal static int InlineIsEqualUnknown(_GUID* rguid1)
    {
        return (0 == *(int*)rguid1 && 0 == *(int*)((nint)rguid1 + 4) && 
            0xC0 == *(int*)((nint)rguid1 + 8) && 0x46000000 == *(int*)((nint)rguid1 + 12)) ? 1 : 0;
    }

    /// <summary>
    /// Resetting the stored handle to 0 after closing it makes a second call do nothing.
    /// </summary>
    internal static void CHandle_Close(ATL.CHandle* __this)
    {
        var h = (uint)*(int*)__this;
        if (h != 0)
        {
            CloseHandle(h);
            *(int*)__this = 0;
        }
    }

    /// <summary>
    /// Copies lp into lpDest and doubles every apostrophe, stopping so that the output plus its
    /// terminator fits in destSizeInChars. With a size of 5 and input a'b, the output is a''b plus
    /// the terminator. A size of 0 writes nothing at all.
    /// </summary>
    internal static void EscapeSingleQuote(char* lpDest, uint destSizeInChars, char* lp)
    {
        if (destSizeInChars == 0)
        {
            return;
        }

        uint i = 0;
        while (i < destSizeInChars - 1 && *lp != '\0')
        {
            *lpDest++ = *lp;
            // The extra increment counts the doubled quote. If it no longer fits, the single quote
            // written just above stays and the loop ends on its next test.
            if (*lp == '\'')
            {
                i++;
                if (i < destSizeInChars - 1)
                {
                    *lpDest++ = '\'';
                }
            }
            lp++;
            i++;
        }
        *lpDest = '\0';
    }

    /// <summary>
    /// Closes the key if one is open. The second field is cleared in every case, even when no key
    /// was held.
    /// </summary>
    internal static void CRegKey_CloseKey(ATL.CRegKey* __this)
    {
        var h = (uint)*(int*)__this;
        if (h != 0)
        {
            RegCloseKey(h);
            *(int*)__this = 0;
        }
        *(int*)((nint)__this + 4) = 0;
    }

    /// <summary>
    /// A null value returns 13 without touching the registry. The byte count includes the
    /// terminator, so "abc" is sent as 8 bytes.
    /// </summary>
    internal static int CRegKey_SetStringValue(ATL.CRegKey* __this, char* pszValueName, char* pszValue, uint dwType)
    {
        if (pszValue == null)
        {
            return 13;
        }
        return RegSetValueExW(*(int*)__this, pszValueName, 0, dwType, (byte*)pszValue, (uint)(wcslen(pszValue) * sizeof(char) + sizeof(char)));
    }

    internal static int CRegKey_MultiSetStringValue(ATL.CRegKey* __this, char* pszValueName, char* pszValue)
    {
        if (pszValue == null)
        {
            return 13;
        }

        // Walks consecutive NUL-terminated strings until it meets an empty one. The total counts
        // every terminator plus the final empty string. For a\0bc\0\0 the lengths are 2, 3 and 1,
        // giving (2+3+1)×2 = 12 bytes.
        uint cbData = 0;
        uint l;
        char* p = pszValue;
        do
        {
            var pTemp = p;
            while (*(short*)pTemp != 0)
            {
                pTemp = (char*)((nint)(pTemp) + (1 * sizeof(char)));
            }
            l = (uint)(int)(((nint)pTemp - (nint)p) / sizeof(char) + 1);
            p = (char*)((nint)(p) + unchecked((int)(l * sizeof(char))));
            cbData += l * sizeof(char);
        } while (l != 1);
        return RegSetValueExW(*(int*)__this, pszValueName, 0, (uint)7, (byte*)pszValue, cbData);
    }

    /// <summary>
    /// Requests below 100 chars are raised to 1000. The length at offset 0 starts at 0 and the
    /// capacity at offset 4 is set, and the buffer pointer is kept as a 32-bit value at offset 8.
    /// </summary>
    internal static ATL.CRegParser.CParseBuffer* CParseBuffer(ATL.CRegParser.CParseBuffer* __this, int nInitial)
    {
        var nInitialAllocSize = nInitial;
        if (nInitialAllocSize < 100)
        {
            nInitialAllocSize = 1000;
        }
        nInitial = nInitialAllocSize;

        *(int*)__this = 0;
        *(int*)((nint)__this + 4) = (int)nInitial;
        var ptr = AtlCoTaskMemCAlloc((uint)nInitial, (uint)sizeof(char));
        *(int*)((nint)__this + 8) = (int)ptr;
        // A terminator is written only when allocation succeeded. A failed allocation leaves a
        // null pointer and the full capacity recorded.
        if (ptr != null)
        {
            *(short*)ptr = 0;
        }
        return __this;
    }

    internal static void CParseBuffer(ATL.CRegParser.CParseBuffer* __this)
    {
        CoTaskMemFree(*(void**)((nint)__this + 8));
    }

    /// <summary>
    /// The critical section at offset 16 guards the expansion vector at offset 4, so clearing
    /// happens under that lock and the vector's result is returned after leaving it.
    /// </summary>
    internal static int CRegObject_ClearReplacements(ATL.CRegObject* __this)
    {
        var cs = (_RTL_CRITICAL_SECTION*)((nint)__this + 16);
        EnterCriticalSection(cs);
        var hr = CExpansionVector_ClearReplacements((ATL.CExpansionVector*)((nint)__this + 4));
        LeaveCriticalSection(cs);
        return hr;
    }

    /// <summary>
    /// Converts one hex digit, upper or lower case, to its value. Any other character also yields
    /// 0, so it cannot be told apart from '0'.
    /// </summary>
    internal static byte ChToByte([MarshalAs(UnmanagedType.U2)] char ch)
    {
        switch (ch)
        {
            case '0': return 0x0;
            case '1': return 0x1;
            case '2': return 0x2;
            case '3': return 0x3;
            case '4': return 0x4;
            case '5': return 0x5;
            case '6': return 0x6;
            case '7': return 0x7;
            case '8': return 0x8;
            case '9': return 0x9;
            case 'A': return 0xa;
            case 'B': return 0xb;
            case 'C': return 0xc;
            case 'D': return 0xd;
            case 'E': return 0xe;
            case 'F': return 0xf;
            case 'a': return 0xa;
            case 'b': return 0xb;
            case 'c': return 0xc;
            case 'd': return 0xd;
            case 'e': return 0xe;
            case 'f': return 0xf;
            default: return 0;
        }
    }

    /// <summary>
    /// Sets the fixed fields to zero, except offset 12, which is set to 2. It also writes two zero
    /// chars at offsets 16 and 18.
    /// </summary>
    internal static ATL.CNilStringData* CNilStringData(ATL.CNilStringData* __this)
    {
        *(int*)__this = (int)0;
        *(int*)((nint)__this + 12) = (int)2;
        *(int*)((nint)__this + 4) = (int)0;
        *(int*)((nint)__this + 8) = (int)0;
        *(short*)((nint)__this + 16) = 0;
        *(short*)((nint)__this + 18) = 0;
        return __this;
    }

    internal static void SafeStringCopy(char* pszDest, int nDestLength, char* pszSrc, int nSrcLength)
    {
        // A source length of -1 means the string's own length plus its terminator. A null source
        // then counts as 1 char.
        if (nSrcLength == -1)
        {
            nSrcLength = (int)((pszSrc == null ? 0 : wcslen(pszSrc)) + 1);
        }

        // Codes 0 and 80 from the bounded copy are treated as success. Code 12 and codes 22 or 34
        // throw distinct HRESULTs, and any other code throws a generic failure.
        switch (wmemcpy_s(pszDest, (uint)nDestLength, pszSrc, (uint)nSrcLength))
        {
            case 0: break;
            case 12: AtlThrowImpl(unchecked((int)0x8007000E)); break;
            case 22:
            case 34: AtlThrowImpl(unchecked((int)0x80070057)); break;
            case 80: break;
            default: AtlThrowImpl(unchecked((int)0x80004005)); break;
        }
    }

    internal static void CCritSecLock_CCritSecLock()
    {

    }

    internal static void CAtlStringMgr(ATL.CAtlStringMgr* __this)
    {
    }

    /// <summary>
    /// Allocates one block holding nMax elements of cbElement bytes after an 8-byte header, and
    /// pushes it onto the front of the list at *head. Returns null when either size step would
    /// exceed 32 bits or malloc fails, leaving the list unchanged.
    /// </summary>
    internal static ATL.CAtlPlex* Create(ATL.CAtlPlex** head, uint nMax, uint cbElement)
    {
        // use overflow-safe math to check if requested allocation size is achievable
        var dwBytes = (ulong)nMax * cbElement;
        if (dwBytes <= 0xFFFFFFFF)
        {
            uint inputBufferSize = (uint)dwBytes;
            
            // Check for adding sizeof(CAtlPlex) to cbElement * nMax without overflowing
            if (0xFFFFFFFF - inputBufferSize >= 0x8)
            {
                // Calculate total size
                inputBufferSize = inputBufferSize + 0x8;
                
                // Allocate the memory
                var p = (ATL.CAtlPlex*)malloc(inputBufferSize);
                if (p == null)
                {
                    return null;
                }
                
                // Add to head of list
                *(ATL.CAtlPlex**)p = *(ATL.CAtlPlex**)head;
                *(ATL.CAtlPlex**)head = p;

                return p;
            }
        }
        
        return null;
    }

    internal static int CEvent_Create(ATL.CEvent* __this, _SECURITY_ATTRIBUTES* pSecurity, int bManualReset, int bInitialState, char* pszName)
    {
        // The handle is stored even when creation fails, so the object then holds 0. The return is
        // 1 for a non-null handle, 0 otherwise.
        var r = CreateEventW(pSecurity, bManualReset, bInitialState, pszName);
        *(int*)__this = (int)r;
        return ((nint)r != 0) ? 1 : 0;
    }

    internal static int CEvent_Set(ATL.CEvent* __this)
    {
        return SetEvent(*(int*)__this);
    }

    /// <summary>
    /// Returns a pointer to the first char after the last backslash, or the start of the string
    /// when there is none. For C:\a\b.exe it points at b.exe. A null input returns null.
    /// </summary>
    internal static sbyte* GetExeNameFromPath(sbyte* pszValue)
    {
        sbyte* pszLast = null;
        if (pszValue != null)
        {
            pszLast = (sbyte*)((nint)(pszValue) + (lstrlenA(pszValue) - 1 * sizeof(sbyte)));
            while (pszLast > pszValue)
            {
                var pszPrev = (sbyte*)((nint)(pszLast) - 1 * sizeof(sbyte));
                if ((sbyte)92 == *pszPrev)
                {
                    break;
                }
                pszLast = pszPrev;
            }
        }
        return pszLast;
    }

    internal static uint CComEvent_Wait(ATL.CComEvent* __this, uint dwTimeout)
    {
        return WaitForSingleObject(*(int*)__this, dwTimeout);
    }

    internal static ATL.CComVariantArray* CComVariantArray(ATL.CComVariantArray* __this, ATL.CComVariantArray* src)
    {
        *(short*)__this = 0;
        var r = VariantCopy((tagVARIANT*)__this, (tagVARIANT*)src);
        if (r < 0)
        {
            *(short*)__this = 10;
            *(int*)((nint)__this + 8) = r;
            AtlThrowImpl(r);
        }
        return __this;
    }

    internal static void CComVariantArray(ATL.CComVariantArray* __this)
    {
        VariantClear((tagVARIANT*)__this);
    }

    internal static void CComObjectRootBase(ATL.CComObjectRootBase* __this)
    {
    }

    internal static ATL._ATL_CATMAP_ENTRY* GetCatMap()
    {
        return null;
    }

    internal static void CComTypeInfoHolder_stringdispid(ATL.CComTypeInfoHolder.stringdispid* __this)
    {
        SysFreeString(*(char**)__this);
    }

    internal static void CEvent(ATL.CEvent* __this)
    {
        var h = (uint)*(int*)__this;
        if (h != 0)
        {
            CloseHandle(h);
            *(int*)__this = 0;
        }
    }

    /// <summary>
    /// Updates the registry from the fixed resource 0x6A, registering or unregistering according to
    /// bRegister.
    /// </summary>
    internal static int DllRegister(int bRegister)
    {
        return UpdateRegistryFromResource(_AtlModule, 0x6A, bRegister, null);
    }

    /// <summary>
    /// Nulling the pointer after freeing it lets a repeated call pass null to free.
    /// </summary>
    internal static void CHeapBuffer_Free(ATL.CHeapBuffer* __this)
    {
        free(*(void**)__this);
        *(void**)__this = null;
    }

    /// <summary>
    /// Expires only when the flag byte at offset 12 is set and no time is left. With the flag
    /// clear, the timeout never expires.
    /// </summary>
    internal static bool IsExpired(ThreadHelper.CTaskTimeout* __this)
    {
        return (*(byte*)((nint)__this + 12) != 0 && 0 == TaskTimeLeft(__this, null)) ? true : false;
    }

    /// <summary>
    /// Time left is the timeout at offset 8 minus the ticks elapsed since the start at offset 0.
    /// For a start of 1000, a timeout of 500 and a current tick of 1300, it returns 200. Once 500
    /// or more ticks have elapsed, it returns 0.
    /// </summary>
    internal static uint TaskTimeLeft(ThreadHelper.CTaskTimeout* __this, ulong* pnCurrentTickCount)
    {
        var nCurrent = GetTickCount64();
        if (pnCurrentTickCount != null)
        {
            *pnCurrentTickCount = nCurrent;
        }

        ulong dwElapsed = nCurrent - *(ulong*)__this;
        uint dwTimeout = *(uint*)((nint)__this + 8);
        return (dwElapsed > dwTimeout) ? 0 : dwTimeout - (uint)dwElapsed;
    }

    internal static uint WaitMany(ThreadHelper.CWaitObject* __this, ATL.CHandleArray* EventArray, uint nTimeout)
    {
        var p = *(void***)EventArray;
        var cEvents = *(uint*)((nint)EventArray + 0x4);
        // Waits until any one handle is signalled, since the wait-all argument is 0.
        uint dwWaitRes = WaitForMultipleObjects(cEvents, p, 0, nTimeout);

        // A failed wait throws the last Win32 error converted to an HRESULT.
        if (uint.MaxValue == dwWaitRes)
        {
            var dw = GetLastError();
            var hr = ((int)dw <= 0) ? (uint)dw : ((uint)((dw & 0x0000FFFF) | (0x7 << 16) | 0x80000000));
            AtlThrowImpl((int)hr);
        }

        if (258 == dwWaitRes)
        {
            return 258;
        }

        uint start = *(uint*)((nint)__this + 0x4);

        // Results below the count stored at offset 4 of the wait object are handle indexes and are
        // returned unchanged.
        if (dwWaitRes < start)
        {
            return dwWaitRes;
        }

        // Results in the band starting at 128 are mapped back to an index. With a count of 3, a
        // result of 129 returns 1. Anything else throws a fixed HRESULT.
        if (128 <= dwWaitRes && dwWaitRes < start + 128)
        {
            return dwWaitRes - 128;
        }

        AtlThrowImpl(-1589050150);
        return 0;
    }

    internal static void CThreadTask(ThreadHelper.CThreadTask* __this)
    {
    }

    /// <summary>
    /// Runs each element's destructor over the count stored at offset 4 before freeing the block,
    /// so the elements' strings are released first.
    /// </summary>
    internal static void CReaderArray(ATL.CReaderArray* __this)
    {
        var data = *(void**)__this;
        if (data != null)
        {
            CallReaderDestructors((DoorsNetClient.CReader*)data, *(uint*)((nint)__this + 4));
            free(data);
        }
    }

    internal static void CDataBuffer(DataHelpers.CDataBuffer* __this)
    {
        free(*(void**)__this);
        *(void**)__this = null;
    }

    /// <summary>
    /// Growth is based on 1.1 times the request. Below 64, 512 or 2048 the result snaps to that
    /// size. Larger requests add 8192 and round up to a multiple of 16384: 2000 gives 2200, so 2000
    /// + 8192 = 10192 rounds to 16384.
    /// </summary>
    internal static uint CDataBuffer_CalculateCapacity(DataHelpers.CDataBuffer* __this, uint nDataCapacity)
    {
        double dNewCapacity = ((double)nDataCapacity) * 1.1;

        if(dNewCapacity < 64)
            return 64;

        if(dNewCapacity < 512)
            return 512;

        if(dNewCapacity < 2048)
            return 2048;

        nDataCapacity = nDataCapacity + (128 << 6);
        uint retVal = (uint)((nDataCapacity + 16383) & 0xffffc000);
        
        return retVal;
    }

    /// <summary>
    /// Copies NewStatus into this record. The first 8 bytes and the string at offset 12 are always
    /// copied, and the flags choose whether the fields at offsets 16, 20 and 24 are overwritten.
    /// Assigning a record to itself does nothing.
    /// </summary>
    internal static DoorsNetClient.CReaderStatus* CReaderStatus(DoorsNetClient.CReaderStatus* __this, DoorsNetClient.CReaderStatus* NewStatus, [MarshalAs(UnmanagedType.U1)] bool bAssignLockMode, [MarshalAs(UnmanagedType.U1)] bool bAssignDoorStatus, [MarshalAs(UnmanagedType.U1)] bool bAssignAccessPointStatus)
    {
        if ((nint)__this != (nint)NewStatus)
        {
            *(double*)__this = *(double*)NewStatus;
            CBstr_Assign((ATL.CBstr*)((nint)__this + 12), (ATL.CBstr*)((nint)NewStatus + 12));

            if (bAssignLockMode)
            {
                *(int*)((nint)__this + 16) = *(int*)((nint)NewStatus + 16);
            }

            if (bAssignDoorStatus)
            {
                *(int*)((nint)__this + 20) = *(int*)((nint)NewStatus + 20);
            }

            if (bAssignAccessPointStatus)
            {
                *(int*)((nint)__this + 24) = *(int*)((nint)NewStatus + 24);
            }
        }

        return __this;
    }

    internal static bool CReaderStatus_AssignLockModeFromMessage(DoorsNetClient.CReaderStatus* __this, DoorsNetClient.CMessage* Message)
    {
        // Only message kinds 9, 10, 11, 13, 14 and 21 at offset 28 are considered. The sub-kind at
        // offset 128 must be 13.
        switch (*(int*)((nint)Message + 28))
        {
            case 9:
            case 10:
            case 11:
            case 13:
            case 14:
            case 21:
                {
                    if (13 == *(int*)((nint)Message + 128))
                    {
                        // Values 1 through 8 at offset 132 are stored as the lock mode unchanged.
                        // Any other value returns false and leaves the field as it was.
                        switch (*(int*)((nint)Message + 132))
                        {
                            case 1: { *(int*)((nint)__this + 16) = 1; break; }
                            case 2: { *(int*)((nint)__this + 16) = 2; break; }
                            case 3: { *(int*)((nint)__this + 16) = 3; break; }
                            case 4: { *(int*)((nint)__this + 16) = 4; break; }
                            case 5: { *(int*)((nint)__this + 16) = 5; break; }
                            case 6: { *(int*)((nint)__this + 16) = 6; break; }
                            case 7: { *(int*)((nint)__this + 16) = 7; break; }
                            case 8: { *(int*)((nint)__this + 16) = 8; break; }
                            default: return false;
                        }
                        return true;
                    }
                    break;
                }
        }

        return false;
    }

    internal static bool CReaderStatus_AssignDoorStatusFromMessage(DoorsNetClient.CReaderStatus* __this, DoorsNetClient.CMessage* Message)
    {
        switch (*(int*)((nint)Message + 28))
        {
            case 9:
            case 10:
            case 11:
            case 13:
            case 14:
            case 21:
                {
                    // This reads the same message kinds as the lock-mode case, but the sub-kind
                    // must be 9. Value 2 stores 8, while values 3 and 4 store the message's field
                    // at offset 120. The result is true only when something was written.
                    if (9 == *(int*)((nint)Message + 128))
                    {
                        switch (*(int*)((nint)Message + 132))
                        {
                            case 2: { *(int*)((nint)__this + 20) = 8; break; }
                            case 3:
                            case 4: { *(int*)((nint)__this + 20) = *(int*)((nint)Message + 120); break; }
                            default: return false;
                        }
                        return true;
                    }
                    break;
                }
        }

        return false;
    }

    internal static bool CReaderStatus_AssignAccessPointFromMessage(DoorsNetClient.CReaderStatus* __this, DoorsNetClient.CMessage* Message)
    {
        switch (*(int*)((nint)Message + 28))
        {
            case 9:
            case 10:
            case 11:
            case 13:
            case 14:
            case 21:
                {
                    // Only sub-kind 9 with value 3 or 4 updates the field at offset 24, taking it
                    // from the message's offset 124. Every other message returns false with no
                    // change.
                    if (9 == *(int*)((nint)Message + 128))
                    {
                        switch (*(int*)((nint)Message + 132))
                        {
                            case 3:
                            case 4: { *(int*)((nint)__this + 24) = *(int*)((nint)Message + 124); break; }
                            default: return false;
                        }
                        return true;
                    }
                    break;
                }
        }

        return false;
    }

    /// <summary>
    /// Copies the reader fields that are always shared, then the gateway string, the controller
    /// string and id, and the embedded status at offset 64, each only when its flag is set. The
    /// status copy uses all three status flags, and a reader assigned to itself is left untouched.
    /// </summary>
    internal static DoorsNetClient.CReader* CReader(DoorsNetClient.CReader* __this, DoorsNetClient.CReader* Reader, [MarshalAs(UnmanagedType.U1)] bool bAssignGateway, [MarshalAs(UnmanagedType.U1)] bool bAssignController, [MarshalAs(UnmanagedType.U1)] bool bAssignStatus)
    {
        if ((nint)__this != (nint)Reader)
        {
            *(double*)__this = *(double*)Reader;
            CBstr_Assign((ATL.CBstr*)((nint)__this + 12), (ATL.CBstr*)((nint)Reader + 12));
            CBstr_Assign((ATL.CBstr*)((nint)__this + 16), (ATL.CBstr*)((nint)Reader + 16));
            *(int*)((nint)__this + 20) = *(int*)((nint)Reader + 20);
            *(int*)((nint)__this + 24) = *(int*)((nint)Reader + 24);
            *(int*)((nint)__this + 28) = *(int*)((nint)Reader + 28);
            CBstr_Assign((ATL.CBstr*)((nint)__this + 32), (ATL.CBstr*)((nint)Reader + 32));
            CBstr_Assign((ATL.CBstr*)((nint)__this + 36), (ATL.CBstr*)((nint)Reader + 36));
            *(int*)((nint)__this + 40) = *(int*)((nint)Reader + 40);
            *(int*)((nint)__this + 56) = *(int*)((nint)Reader + 56);
            *(int*)((nint)__this + 96) = *(int*)((nint)Reader + 96);
            *(int*)((nint)__this + 100) = *(int*)((nint)Reader + 100);
            if (bAssignGateway)
            {
                CBstr_Assign((ATL.CBstr*)((nint)__this + 52), (ATL.CBstr*)((nint)Reader + 52));
            }

            if (bAssignController)
            {
                CBstr_Assign((ATL.CBstr*)((nint)__this + 44), (ATL.CBstr*)((nint)Reader + 44));
                *(int*)((nint)__this + 48) = *(int*)((nint)Reader + 48);
            }

            if (bAssignStatus)
            {
                DoorsNetClient.CReaderStatus* sourceStatus = (DoorsNetClient.CReaderStatus*)((nint)Reader + 64);
                DoorsNetClient.CReaderStatus* targetStatus = (DoorsNetClient.CReaderStatus*)((nint)__this + 64);
                if ((nint)targetStatus != (nint)sourceStatus)
                {
                    CReaderStatus(targetStatus, sourceStatus, true, true, true);
                }
            }
        }
        return __this;
    }
    /// <summary>
    /// Releases the status record's only owned string, at offset 12.
    /// </summary>
    internal static void CReaderStatus(DoorsNetClient.CReaderStatus* __this)
    {
        CBstr_Free((ATL.CBstr*)((nint)__this + 12));
    }

    /// <summary>
    /// Same pattern as CReaderArray: runs the per-element destructors over the count at offset 4,
    /// then frees the block.
    /// </summary>
    internal static void CReaderStatusArray(ATL.CReaderStatusArray* __this)
    {
        var data = *(void**)__this;
        if (data != null)
        {
            CallReaderStatusDestructors((DoorsNetClient.CReaderStatus*)data, *(uint*)((nint)__this + 4));
            free(data);
        }
    }
}
