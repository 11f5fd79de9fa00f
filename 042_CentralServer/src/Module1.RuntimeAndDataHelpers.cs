/*
 * Wraps Win32, CRT, COM and ATL-style primitives as static helpers that work on raw pointers to
 * native object layouts, mostly by reading or writing the object's first eight bytes as a handle,
 * pointer or string. Failures come back as HRESULT-style ints: Win32 errors are folded into the
 * 0x80070000 range, and CRT errno results go through CrtErrorCheck, which hands failures to ihc.
 * Ownership moves by copying the stored pointer and zeroing the source, and several destroy
 * helpers zero the slot after closing or freeing, so a repeat call finds nothing. Many per-type
 * hooks for server data, ACEs and object kinds return fixed values or do nothing. The collection
 * assign helpers skip self-assignment and otherwise forward to other Module1 routines.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Turns IsEqualGUID's zero or nonzero int into a bool, which the attribute marshals as a
    /// single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsGuidEqual(_GUID* guidOne, _GUID* guidOther)
    {
      uint num;
      if (Module1.IsEqualGUID(guidOne, guidOther) == 0)
        num = 0U;
      else
        num = 1U;
      return num != 0U;
    }

    /// <summary>
    /// Same test as IsGuidEqual with the result inverted: true only when IsEqualGUID returns zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsGuidNotEqual(_GUID* guidOne, _GUID* guidOther)
    {
      uint num;
      if (Module1.IsEqualGUID(guidOne, guidOther) == 0)
        num = 0U;
      else
        num = 1U;
      return num == 0U;
    }

    internal static unsafe uint GetEnvironmentVariable(
      char* lpName,
      char* lpBuffer,
      uint nSize)
    {
      return Module1.GetEnvironmentVariableW(lpName, lpBuffer, nSize);
    }

    /// <summary>
    /// Positive Win32 codes keep their low 16 bits and gain the 0x80070000 prefix, so 5 becomes
    /// 0x80070005. Zero, and values whose top bit is already set (negative as int), are returned
    /// unchanged.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x) => (int) x > 0 ? (int) (x & (uint) ushort.MaxValue | 2147942400U) : (int) x;

    /// <summary>
    /// Multiplies in 64 bits so the product cannot wrap. On overflow it returns a negative code and
    /// leaves *piResult untouched; for example, 65536 × 65536 = 4,294,967,296 exceeds
    /// uint.MaxValue. Otherwise it writes the product and returns 0.
    /// </summary>
    internal static unsafe int MultiplyUInt32(uint* piResult, uint iLeft, uint iRight)
    {
      ulong num = (ulong) iLeft * (ulong) iRight;
      if (num > (ulong) uint.MaxValue)
        return -2147024362;
      *piResult = (uint) num;
      return 0;
    }

    internal static unsafe void* Reallocate(void* p, ulong nBytes) => Module1.realloc(p, nBytes);

    internal static unsafe void* Allocate(ulong nBytes) => Module1.malloc(nBytes);

    internal static unsafe void FreeMemory(void* p) => Module1.free(p);

    internal static unsafe void RaiseNativeException(uint dwExceptionCode, uint dwExceptionFlags) => Module1.RaiseException(dwExceptionCode, dwExceptionFlags, 0U, 0L);

    /// <summary>
    /// Stores hr in the first four bytes of the exception object and returns the same pointer so
    /// the call can be chained.
    /// </summary>
    internal static unsafe ATL.CAtlException* InitAtlException(ATL.CAtlException* e, int hr)
    {
      *(int*) e = hr;
      return e;
    }

    /// <summary>
    /// Zero and 80 are treated as success and are not passed on. 12, the pair 22 and 34, and any
    /// other nonzero value are each handed to ihc with a different negative code. The original
    /// nError is returned whenever ihc returns.
    /// </summary>
    internal static int CrtErrorCheck(int nError)
    {
      switch (nError)
      {
        case 0:
        case 80:
          break;
        case 12:
          Module1.ihc(-2147024882);
          break;
        case 22:
        case 34:
          Module1.ihc(-2147024809);
          break;
        default:
          Module1.ihc(-2147467259);
          break;
      }
      return nError;
    }

    /// <summary>
    /// The errno-style result of ngj goes through CrtErrorCheck and is then discarded; the two copy
    /// helpers below follow the same pattern with wmemcpy_s and ngk.
    /// </summary>
    internal static unsafe void CheckedMemMove(void* _S1, ulong _S1max, void* _S2, ulong _N) => Module1.CrtErrorCheck(Module1.ngj(_S1, _S1max, _S2, _N));

    internal static unsafe void CheckedWMemCopy(char* _S1, ulong _N1, char* _S2, ulong _N) => Module1.CrtErrorCheck(Module1.wmemcpy_s(_S1, _N1, _S2, _N));

    internal static unsafe void CheckedMemCopy(void* _S1, ulong _S1max, void* _S2, ulong _N) => Module1.CrtErrorCheck(Module1.ngk(_S1, _S1max, _S2, _N));

    /// <summary>
    /// Does no work; the real setup is CriticalSectionInit, which must run before Lock or Unlock
    /// and be matched by CriticalSectionTerm.
    /// </summary>
    internal static unsafe void CriticalSectionConstruct(ATL.CComCriticalSection* e)
    {
    }

    /// <summary>
    /// Treats the object as a raw critical section and returns 0 on every path, so callers cannot
    /// detect failure from the return value.
    /// </summary>
    internal static unsafe int CriticalSectionLock(ATL.CComCriticalSection* e)
    {
      Module1.EnterCriticalSection((_RTL_CRITICAL_SECTION*) e);
      return 0;
    }

    internal static unsafe int CriticalSectionUnlock(ATL.CComCriticalSection* e)
    {
      Module1.LeaveCriticalSection((_RTL_CRITICAL_SECTION*) e);
      return 0;
    }

    /// <summary>
    /// Returns 0 when nje succeeds. When nje returns zero, GetLastError is folded into an HRESULT
    /// the same way as HRESULT_FROM_WIN32.
    /// </summary>
    internal static unsafe int CriticalSectionInit(ATL.CComCriticalSection* e)
    {
      int num = 0;
      if (Module1.nje((_RTL_CRITICAL_SECTION*) e, 0U, 0U) == 0)
      {
        uint lastError = Module1.GetLastError();
        num = (int) lastError > 0 ? ((int) lastError & (int) ushort.MaxValue | -2147024896 /*0x80070000*/) : (int) lastError;
      }
      return num;
    }

    internal static unsafe int CriticalSectionTerm(ATL.CComCriticalSection* e)
    {
      Module1.DeleteCriticalSection((_RTL_CRITICAL_SECTION*) e);
      return 0;
    }

    /// <summary>
    /// String resources sit in blocks of sixteen, so the block name is id/16 + 1; for example, id
    /// 37 gives 37 &gt;&gt; 4 = 2, which is block 3. A missing block returns null; otherwise the
    /// found block and id are passed to ihr.
    /// </summary>
    internal static unsafe ATL.ATLSTRINGRESOURCEIMAGE* GetStringResourceImage(HINSTANCE__* hInstance, uint id)
    {
      HRSRC__* hResInfo = Module1.FindResourceW(hInstance, (ulong) (ushort) ((id >> 4) + 1U), 6L);
      return hResInfo == null ? (ATL.ATLSTRINGRESOURCEIMAGE*) 0L : Module1.ihr(hInstance, hResInfo, id);
    }

    /// <summary>
    /// Uses the same block arithmetic as the other overload but asks FindResourceExW for a specific
    /// language. That call takes the resource type before the name.
    /// </summary>
    internal static unsafe ATL.ATLSTRINGRESOURCEIMAGE* GetStringResourceImage(
      HINSTANCE__* hInstance,
      uint id,
      ushort wLanguage)
    {
      HRSRC__* hResInfo = Module1.FindResourceExW(hInstance, 6L, (ulong) (ushort) ((id >> 4) + 1U), wLanguage);
      return hResInfo == null ? (ATL.ATLSTRINGRESOURCEIMAGE*) 0L : Module1.ihr(hInstance, hResInfo, id);
    }

    /// <summary>
    /// Reads the thread's last Win32 error, so it must be called straight after the failing API,
    /// before any other call can overwrite that value.
    /// </summary>
    internal static int HResultFromLastError()
    {
      uint lastError = Module1.GetLastError();
      return (int) lastError > 0 ? (int) lastError & (int) ushort.MaxValue | -2147024896 /*0x80070000*/ : (int) lastError;
    }

    /// <summary>
    /// The BSTR pointer is held in the first eight bytes, and a null BSTR returns null. Otherwise a
    /// new BSTR is allocated with the source's byte length, so odd byte counts and embedded nulls
    /// are kept. The caller owns the copy and must free it.
    /// </summary>
    internal static unsafe char* BstrCopy(ATL.CComBSTR* e)
    {
      ulong num = (ulong) *(long*) e;
      if (num == 0UL)
        return (char*) (void*) 0L;
      return num != 0UL ? (char*) (void*) Module1.SysAllocStringByteLen(*(long*) e, Module1.SysStringByteLen(num)) : (char*) (void*) Module1.SysAllocStringByteLen(0L, 0U);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BstrIsNull(ATL.CComBSTR* e) => *(long*) e == 0L;

    /// <summary>
    /// Frees the stored BSTR without zeroing the field, so the object must not be freed again or
    /// read afterwards.
    /// </summary>
    internal static unsafe void BstrDestroy(ATL.CComBSTR* e) => Module1.SysFreeString(*(long*) e);

    internal static unsafe void VariantDestroy(ATL.CComVariant* e) => Module1.VariantClear((tagVARIANT*) e);

    /// <summary>
    /// Unlike VariantDestroy, hands VariantClear's HRESULT back to the caller.
    /// </summary>
    internal static unsafe int VariantClearValue(ATL.CComVariant* e) => Module1.VariantClear((tagVARIANT*) e);

    internal static unsafe int VariantCopyFrom(ATL.CComVariant* e, tagVARIANT* pSrc) => Module1.VariantCopy((tagVARIANT*) e, pSrc);

    /// <summary>
    /// Moves ownership instead of copying. pDest is cleared first so its old contents are freed,
    /// then the 24-byte VARIANT is copied bit for bit and the source's type field is set to zero,
    /// so a later clear of the source frees nothing. A null pDest returns a failure code. If
    /// clearing pDest fails, that code is returned and the source is left intact.
    /// </summary>
    internal static unsafe int VariantDetach(ATL.CComVariant* e, tagVARIANT* pDest)
    {
      if (pDest == null)
        return -2147467261;
      int dest = Module1.VariantClear(pDest);
      if (dest >= 0)
      {
        Module1.CrtErrorCheck(Module1.ngk((void*) pDest, 24UL, (void*) e, 24UL));
        *(ushort*) e = (ushort) 0;
        dest = 0;
      }
      return dest;
    }

    /// <summary>
    /// Passes a negative VariantClear result to ihc; a success result is ignored.
    /// </summary>
    internal static unsafe void VariantClearOrThrow(ATL.CComVariant* e)
    {
      int hr = Module1.VariantClear((tagVARIANT*) e);
      if (hr < 0)
        Module1.ihc(hr);
    }

    /// <summary>
    /// Move construction: the handle is taken from h and h is zeroed, so only e will close it.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.CHandle* HandleConstruct(ATL.CHandle* e, ATL.CHandle* h)
    {
      void* ptr = *(void**) h;
      *(long*) h = 0L;
      *(long*) e = (long) ptr;
      return e;
    }

    internal static unsafe ATL.CHandle* HandleConstruct(ATL.CHandle* e)
    {
      *(long*) e = 0L;
      return e;
    }

    /// <summary>
    /// A zero handle means nothing to close. After CloseHandle the slot is zeroed, so a repeat
    /// call, or HandleClose, does nothing.
    /// </summary>
    internal static unsafe void HandleDestroy(ATL.CHandle* e)
    {
      ulong h = (ulong) *(long*) e;
      if (h == 0UL)
        return;
      Module1.CloseHandle(h);
      *(long*) e = 0L;
    }

    internal static unsafe void HandleAttach(ATL.CHandle* e, void* h) => *(long*) e = (long) h;

    /// <summary>
    /// Returns the handle and zeroes the slot, so the caller becomes responsible for closing it.
    /// </summary>
    internal static unsafe void* HandleDetach(ATL.CHandle* e)
    {
      long num = *(long*) e;
      *(long*) e = 0L;
      return (void*) num;
    }

    internal static unsafe void HandleClose(ATL.CHandle* e)
    {
      ulong h = (ulong) *(long*) e;
      if (h == 0UL)
        return;
      Module1.CloseHandle(h);
      *(long*) e = 0L;
    }

    internal static unsafe ATL.CAtlReleaseManagedClassFactories* ReleaseFactoriesConstruct(
      ATL.CAtlReleaseManagedClassFactories* e)
    {
      return e;
    }

    /// <summary>
    /// Hands the address of iki to _atexit_m as an unmanaged function pointer.
    /// </summary>
    internal static unsafe void RegisterReleaseFactories() => Module1._atexit_m((delegate*<void>) &Module1.iki);

    /// <summary>
    /// Stores pMgr in the first eight bytes of the nil-string data.
    /// </summary>
    internal static unsafe void NilStringDataSetManager(ATL.CNilStringData* e, ATL.IAtlStringMgr* pMgr) => *(long*) e = (long) pMgr;

    /// <summary>
    /// Calls the CRT formatter with a null buffer and zero size, so nothing is written. A
    /// non-negative return is passed back as the length, and any negative result becomes -1.
    /// </summary>
    internal static unsafe int FormatLength(char* pszFormat, sbyte* args)
    {
      int num = Module1.__stdio_common_vswprintf((ulong) (*(long*) Module1.__local_stdio_printf_options() | 6L), 0L, 0UL, pszFormat, 0L, args);
      return num >= 0 ? num : -1;
    }

    internal static unsafe int FormatToBuffer(
      char* pszBuffer,
      ulong nLength,
      char* pszFormat,
      sbyte* args)
    {
      // Writes at most nLength characters into pszBuffer. The option word differs from
      // FormatLength's only in the low bits ORed in (4 instead of 6), and any error collapses to
      // -1.
      int num = Module1.__stdio_common_vswprintf_s((ulong) (*(long*) Module1.__local_stdio_printf_options() | 4L), pszBuffer, nLength, pszFormat, 0L, args);
      return num >= 0 ? num : -1;
    }

    /// <summary>
    /// Returns nLength unchanged; pszSrc is never read.
    /// </summary>
    internal static unsafe int GetBaseTypeLength(char* pszSrc, int nLength) => nLength;

    internal static unsafe ATL.IAtlStringMgr* StringMgrGetInterface(ATL.CAtlStringMgr* e) => (ATL.IAtlStringMgr*) e;

    internal static void EmptyInitializer()
    {
    }

    internal static unsafe void StringMgrDestroy(ATL.CAtlStringMgr* e)
    {
    }

    /// <summary>
    /// Construction only calls ili; StringMgrInitialize makes the same call.
    /// </summary>
    internal static unsafe ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* StringMgrInitializerConstruct(
      ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* e)
    {
      Module1.ili();
      return e;
    }

    internal static unsafe void StringMgrInitialize() => Module1.ili();

    /// <summary>
    /// Each block starts with an 8-byte link to the next block, followed by nMax × cbElement bytes,
    /// and the new block is pushed onto the front of the chain at *head. For nMax 4 and cbElement
    /// 24 the block is 96 + 8 = 104 bytes, and nMax 0 gives an 8-byte header-only block. Overflow
    /// or malloc failure returns null and leaves *head unchanged.
    /// </summary>
    internal static unsafe ATL.CAtlPlex* PlexCreate(
      ATL.CAtlPlex** head,
      ulong nMax,
      ulong cbElement)
    {
      ulong num;
      if (nMax == 0UL)
      {
        num = 0UL;
      }
      else
      {
        // Tests for overflow of nMax * cbElement without multiplying; the header addition is
        // checked the same way just below.
        if (ulong.MaxValue / nMax < cbElement)
          return (ATL.CAtlPlex*) 0L;
        num = nMax * cbElement;
      }
      if (ulong.MaxValue - num < 8UL)
        return (ATL.CAtlPlex*) 0L;
      ulong cb = num + 8UL;
      ATL.CAtlPlex* atlPlexPtr = (ATL.CAtlPlex*) Module1.malloc(cb);
      if ((IntPtr) atlPlexPtr == IntPtr.Zero)
        return (ATL.CAtlPlex*) 0L;
      *(long*) atlPlexPtr = *(long*) head;
      *(long*) head = (long) atlPlexPtr;
      return atlPlexPtr;
    }

    /// <summary>
    /// Frees e and every block reached through the link stored in each block's first eight bytes; a
    /// null e returns at once. The chain's head still points at freed memory afterwards, so its
    /// owner has to reset it.
    /// </summary>
    internal static unsafe void PlexFreeDataChain(ATL.CAtlPlex* e)
    {
      ATL.CAtlPlex* ptr = e;
      if ((IntPtr) e == IntPtr.Zero)
        return;
      ATL.CAtlPlex* next;
      do
      {
        next = *(ATL.CAtlPlex**) ptr;
        Module1.free((void*) ptr);
        ptr = next;
      }
      while ((IntPtr) next != IntPtr.Zero);
    }

    /// <summary>
    /// Move assignment: e is zeroed, takes h's handle, and h is zeroed so only e holds it.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.CEvent* EventMove(ATL.CEvent* e, ATL.CEvent* h)
    {
      *(long*) e = 0L;
      void* ptr = *(void**) h;
      *(long*) h = 0L;
      *(long*) e = (long) ptr;
      return e;
    }

    [SpecialName]
    internal static unsafe ATL.CMutex* MutexConstruct(ATL.CMutex* e, ATL.CMutex* h)
    {
      *(long*) e = 0L;
      void* ptr = *(void**) h;
      *(long*) h = 0L;
      *(long*) e = (long) ptr;
      return e;
    }

    /// <summary>
    /// Starts with a zero handle, which MutexDestroy treats as nothing to close.
    /// </summary>
    internal static unsafe ATL.CMutex* MutexConstruct(ATL.CMutex* e)
    {
      *(long*) e = 0L;
      return e;
    }

    [SpecialName]
    internal static unsafe ATL.CSemaphore* SemaphoreMove(ATL.CSemaphore* e, ATL.CSemaphore* h)
    {
      *(long*) e = 0L;
      void* ptr = *(void**) h;
      *(long*) h = 0L;
      *(long*) e = (long) ptr;
      return e;
    }

    /// <summary>
    /// cchDest must be from 1 through int.MaxValue, and anything outside that range returns a
    /// negative code. For a too-large size, the first character of pszDest is set to the terminator
    /// so the buffer reads as empty; a size of zero writes nothing. Valid sizes go on to imn.
    /// </summary>
    internal static unsafe int StringCchVPrintfW(
      char* pszDest,
      ulong cchDest,
      char* pszFormat,
      sbyte* argList)
    {
      int hr = 0;
      if (cchDest == 0UL || cchDest > (ulong) int.MaxValue)
        hr = -2147024809;
      int val;
      if (hr >= 0)
      {
        val = Module1.imn(pszDest, cchDest, 0L, pszFormat, argList);
      }
      else
      {
        if (cchDest > 0UL)
          *pszDest = '\0';
        val = hr;
      }
      return val;
    }

    /// <summary>
    /// Rejects a count of zero or a count above cchMax; pszDest itself is not inspected.
    /// </summary>
    internal static unsafe int ValidateDestA(sbyte* pszDest, ulong cchDest, ulong cchMax)
    {
      int num = 0;
      if (cchDest == 0UL || cchDest > cchMax)
        num = -2147024809;
      return num;
    }

    internal static unsafe int ValidateDestW(char* pszDest, ulong cchDest, ulong cchMax)
    {
      int num = 0;
      if (cchDest == 0UL || cchDest > cchMax)
        num = -2147024809;
      return num;
    }

    /// <summary>
    /// With bit 0x100 of dwFlags set, a zero count is allowed, and only a null destination with a
    /// nonzero count, or a count above cchMax, fails. Without that bit, the rules of ValidateDestA
    /// apply.
    /// </summary>
    internal static unsafe int ValidateDestExA(sbyte* pszDest, ulong cchDest, ulong cchMax, uint dwFlags)
    {
      int num = 0;
      if (((int) dwFlags & 256) != 0)
      {
        if ((IntPtr) pszDest == IntPtr.Zero && cchDest > 0UL || cchDest > cchMax)
          num = -2147024809;
      }
      else
      {
        int hr = 0;
        if (cchDest == 0UL || cchDest > cchMax)
          hr = -2147024809;
        if (hr < 0)
          num = hr;
      }
      return num;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNotPositive(int nInstance) => nInstance <= 0;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNotNegative(int nInstance) => nInstance >= 0;

    /// <summary>
    /// Returns the position just after the first character of szString that appears in szTokens,
    /// not the match itself: for "key=value" with tokens "=" it returns a pointer to "value". A
    /// null or empty string, null or empty tokens, or no match gives null. Single UTF-16 units are
    /// compared, while CharNextW does the stepping.
    /// </summary>
    internal static unsafe char* FindOneOf(char* szString, char* szTokens)
    {
      if ((IntPtr) szString == IntPtr.Zero)
        return (char*) (void*) 0L;
      for (char* szString1 = szString; (IntPtr) szString1 != IntPtr.Zero && *szString1 != '\0'; szString1 = Module1.CharNextW(szString1))
      {
        for (char* szTokens1 = szTokens; (IntPtr) szTokens1 != IntPtr.Zero && *szTokens1 != '\0'; szTokens1 = Module1.CharNextW(szTokens1))
        {
          if (*szString1 == *szTokens1)
            return Module1.CharNextW(szString1);
        }
      }
      return (char*) (void*) 0L;
    }

    /// <summary>
    /// Through the end and remaining-count out parameters, StringCchCatExA moves *pszDst to the new
    /// terminator and lowers *nDstLength to the space left, so successive calls append one after
    /// another. Any non-negative HRESULT returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppendStringA(sbyte** pszDst, ulong* nDstLength, sbyte* pszSrc) => Module1.StringCchCatExA((IntPtr) (void*) *(long*) pszDst, (UIntPtr) (*(ulong*) nDstLength), (IntPtr) pszSrc, (IntPtr) pszDst, (IntPtr) nDstLength, 0U) >= 0;

    internal static int GetSuccessCode() => 0;

    internal static uint IdentityValue(uint nValue) => nValue;

    /// <summary>
    /// Uses the same zero check and reset as HandleDestroy, so a repeat call does nothing.
    /// </summary>
    internal static unsafe void MutexDestroy(ATL.CMutex* e)
    {
      ulong h = (ulong) *(long*) e;
      if (h == 0UL)
        return;
      Module1.CloseHandle(h);
      *(long*) e = 0L;
    }

    internal static unsafe void DbgHelpMutexDestroy(ATL.CDbgHelpMutex* e)
    {
      ulong h = (ulong) *(long*) e;
      if (h == 0UL)
        return;
      Module1.CloseHandle(h);
      *(long*) e = 0L;
    }

    /// <summary>
    /// Passes nResult to ihc whatever its value, success codes included.
    /// </summary>
    internal static void ThrowResult(int nResult) => Module1.ihc(nResult);

    /// <summary>
    /// Only negative HRESULTs reach ihc.
    /// </summary>
    internal static void ThrowIfFailed(int nResult)
    {
      if (nResult >= 0)
        return;
      Module1.ihc(nResult);
    }

    internal static unsafe void VariantArrayDestroy(ATL.CComVariantArray* e) => Module1.VariantClear((tagVARIANT*) e);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SidEquals(ATL.CSid* element1, ATL.CSid* element2) => Module1.ipe(element1, element2);

    internal static unsafe void AclDestroy(ATL.CAcl* e)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AceIsObjectAce(ATL.CAcl.CAce* e) => false;

    internal static unsafe void DestroyAceArray(ATL.hx* e) => Module1.koz((ATL.agc*) e);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AccessObjectAceIsObjectAce(ATL.CDacl.CAccessObjectAce* e) => true;

    internal static unsafe void DestroyAceArray(ATL.hy* e) => Module1.kpg((ATL.agd*) e);

    /// <summary>
    /// Fixed type byte that ignores the object; the audit object ACE below returns 7 instead.
    /// </summary>
    internal static unsafe byte AuditAceGetType(ATL.CSacl.CAuditAce* e) => 2;

    internal static unsafe byte AuditObjectAceGetType(ATL.CSacl.CAuditObjectAce* e) => 7;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AuditObjectAceIsObjectAce(ATL.CSacl.CAuditObjectAce* e) => true;

    /// <summary>
    /// Frees the BSTR held in the first eight bytes without clearing the field.
    /// </summary>
    internal static unsafe void StringDispIdDestroy(
      ATL.CComTypeInfoHolder.stringdispid* e)
    {
      Module1.SysFreeString(*(long*) e);
    }

    /// <summary>
    /// Copies the single 64-bit span value and returns e so the call can be chained.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.CFileTimeSpan* FileTimeSpanAssign(ATL.CFileTimeSpan* e, ATL.CFileTimeSpan* span)
    {
      *(long*) e = *(long*) span;
      return e;
    }

    /// <summary>
    /// Divides by 86,400,000 (8.64E+07): 172,800,000 gives 2.0, and a partial day stays fractional.
    /// </summary>
    internal static double ToDays(long nValue) => (double) nValue / 8.64E+07;

    internal static double ToDays(int nValue) => (double) nValue / 8.64E+07;

    /// <summary>
    /// A nonzero pointer goes to _aligned_free. The slot is zeroed even when it was already zero,
    /// so repeated calls free nothing.
    /// </summary>
    internal static unsafe void AlignedBufferFree(ATL.kp* e)
    {
      ulong num = (ulong) *(long*) e;
      if (num != 0UL)
        Module1._aligned_free(num);
      *(long*) e = 0L;
    }

    internal static unsafe void AssignToVariant(ATL.cr* Value, ATL.CComVariant* vVariant) => Module1.ijk(vVariant, *(long*) Value);

    /// <summary>
    /// The stored pointer is passed to free and then zeroed, so a second call passes zero to free.
    /// </summary>
    internal static unsafe void DataBufferFree(DataHelpers.CDataBuffer* e)
    {
      Module1.free(*(long*) e);
      *(long*) e = 0L;
    }

    /// <summary>
    /// This and DataBufferGetBytes return the same stored pointer, typed as bytes.
    /// </summary>
    internal static unsafe byte* DataBufferGetData(DataHelpers.CDataBuffer* e) => (byte*) (long) *(ulong*) e;

    internal static unsafe byte* DataBufferGetBytes(DataHelpers.CDataBuffer* e) => (byte*) *(long*) e;

    /// <summary>
    /// vData is reinterpreted as a CComVariantArray before it is handed to iua.
    /// </summary>
    internal static unsafe void DataBufferSetData(DataHelpers.CDataBuffer* e, ATL.CComVariant* vData) => Module1.iua(e, (ATL.CComVariantArray*) vData);

    /// <summary>
    /// Scales the current capacity by 1.1 and snaps small results up to 64, 512 or 2048: 40 becomes
    /// 44 and then 64, and 1800 becomes 1980 and then 2048. Past that, the result is capacity +
    /// 8192 rounded up to a multiple of 16384, so 20000 becomes 28192 and then 32768.
    /// </summary>
    internal static unsafe ulong DataBufferGrowCapacity(DataHelpers.CDataBuffer* e, ulong nDataCapacity)
    {
      double num = (double) nDataCapacity * 1.1;
      if (num < 64.0)
        return 64UL;
      if (num < 512.0)
        return 512UL;
      if (num < 2048.0)
        return 2048UL;
      // The mask is ~16383; adding 16383 before masking is what makes the value round up rather
      // than down.
      return nDataCapacity + 8192UL + 16383UL & 18446744073709535232UL;
    }

    internal static unsafe void HeapBufferFree(ATL.hu* e)
    {
      Module1.free(*(long*) e);
      *(long*) e = 0L;
    }

    /// <summary>
    /// Returns the stored character pointer itself, not a copy.
    /// </summary>
    internal static unsafe char* PasswordGetString(CentralServer.CPassword* e) => (char*) *(long*) e;

    internal static unsafe CentralServer.CResourceData* ResourceDataConstruct(CentralServer.CResourceData* e) => e;

    internal static unsafe void ResourceDataDestroy(CentralServer.CResourceData* e)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ResourceDataIsSet(CentralServer.CResourceData* e) => false;

    /// <summary>
    /// Nothing is done when e and Data are the same object. Otherwise e goes to ksx, and then e and
    /// Data go to kta.
    /// </summary>
    internal static unsafe CentralServer.CCreatedIdentifierMapData* CreatedIdentifierMapAssign(
      CentralServer.CCreatedIdentifierMapData* e,
      CentralServer.CCreatedIdentifierMapData* Data)
    {
      if ((IntPtr) e != (IntPtr) Data)
      {
        Module1.ksx((ATL.aho*) e);
        Module1.kta((ATL.aho*) e, (ATL.aho*) Data);
      }
      return e;
    }

    internal static unsafe void DestroyCollection(lc* e) => Module1.ksz((ATL.aho*) e);

    /// <summary>
    /// Same self-check pattern: jsk is called with false, then ktf receives both collections.
    /// </summary>
    internal static unsafe CentralServer.CConnectionDatas* ConnectionDatasAssign(
      CentralServer.CConnectionDatas* e,
      CentralServer.CConnectionDatas* Datas)
    {
      if ((IntPtr) e != (IntPtr) Datas)
      {
        Module1.jsk((ATL.lf*) e, false);
        Module1.ktf((ATL.ahp*) e, (ATL.ahp*) Datas);
      }
      return e;
    }

    internal static unsafe void DestroyCollection(le* e) => Module1.kth((ATL.ahp*) e);

    internal static unsafe void DestroyCollection(ATL.lf* e) => Module1.kth((ATL.ahp*) e);

    /// <summary>
    /// These server validity checks return true without reading the object.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ServerDirectoryKeyIsValid(CentralServer.CServerDirectoryKeyData* e) => true;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ServerStorageDirectoryIsValid(CentralServer.CServerStorageDirectoryData* e) => true;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ServerDataIsValid(CentralServer.CServerData* e) => true;

    /// <summary>
    /// Returns 101 regardless of the object's contents.
    /// </summary>
    internal static unsafe int ServerDataGetType(CentralServer.CServerData* e) => 101;

    /// <summary>
    /// Frees a non-null stored pointer but leaves the field as it was, so it must not run twice on
    /// the same object.
    /// </summary>
    internal static unsafe void FreeBuffer(ATL.lr* e)
    {
      ulong h = (ulong) *(long*) e;
      if (h == 0UL)
        return;
      Module1.free(h);
    }

    internal static unsafe void ChannelDigitalInputsDestroy(
      CentralServer.CChannelDigitalInputsData* e)
    {
      Module1.kxq((ATL.aim*) e);
    }

    internal static unsafe void DestroyCollection(ATL.ls* e) => Module1.kxq((ATL.aim*) e);

    /// <summary>
    /// Same self-check; lvw is called with 0 and -1 before kzp receives both collections.
    /// </summary>
    internal static unsafe CentralServer.CSourceDatas* SourceDatasAssign(
      CentralServer.CSourceDatas* e,
      CentralServer.CSourceDatas* SourceDatas)
    {
      if ((IntPtr) e != (IntPtr) SourceDatas)
      {
        Module1.lvw((ATL.aiv*) e, 0UL, -1);
        Module1.kzp((ATL.aiv*) e, (ATL.aiv*) SourceDatas);
      }
      return e;
    }

    internal static unsafe void DestroyCollection(lt* e) => Module1.kzq((ATL.aiv*) e);

    internal static unsafe void DestroyCollection(ATL.lu* e) => Module1.kzq((ATL.aiv*) e);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DeviceDataIsValid(CentralServer.CDeviceData* e) => true;

    internal static unsafe CentralServer.IResourceData* ResourceDataInterfaceAssign(
      CentralServer.IResourceData* e,
      CentralServer.IResourceData* other)
    {
      return e;
    }

    internal static unsafe CentralServer.IObjectData* ObjectDataInterfaceAssign(
      CentralServer.IObjectData* e,
      CentralServer.IObjectData* other)
    {
      return e;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool UserDataIsValid(CentralServer.CUserData* e) => true;

    internal static unsafe void RecordingGroupUpdateIdentifiers(CentralServer.CRecordingGroupData* e, ATL.kv* Identifiers)
    {
    }

    internal static unsafe int RecordingGroupGetFlags(CentralServer.CRecordingGroupData* e) => 0;

    internal static unsafe void DestroyCollection(ATL.mi* e) => Module1.lcf((ATL.aju*) e);

    internal static unsafe void FreeBuffer(ATL.mr* e)
    {
      ulong h = (ulong) *(long*) e;
      if (h == 0UL)
        return;
      Module1.free(h);
    }

    internal static unsafe CentralServer.CStringValueMap* StringValueMapAssign(
      CentralServer.CStringValueMap* e,
      CentralServer.CStringValueMap* Map)
    {
      if ((IntPtr) e != (IntPtr) Map)
      {
        Module1.lcz((ATL.akh*) e);
        Module1.ldb((ATL.akh*) e, (ATL.akh*) Map);
      }
      return e;
    }

    internal static unsafe void DestroyCollection(mx* e) => Module1.lda((ATL.akh*) e);

    /// <summary>
    /// The identifier collect and update hooks here and for mail-server, layout, network,
    /// report-config and client-unit data do nothing, and their flag getters return 0.
    /// </summary>
    internal static unsafe void MapDataCollectIdentifiers(CentralServer.CMapData* e, ATL.ku* Identifiers)
    {
    }

    internal static unsafe void MapDataUpdateIdentifiers(CentralServer.CMapData* e, ATL.kv* Identifiers)
    {
    }

    internal static unsafe int MapDataGetFlags(CentralServer.CMapData* e) => 0;

    internal static unsafe void MailServerCollectIdentifiers(
      CentralServer.CMailServerData* e,
      ATL.ku* Identifiers)
    {
    }

    internal static unsafe void MailServerUpdateIdentifiers(
      CentralServer.CMailServerData* e,
      ATL.kv* Identifiers)
    {
    }

    internal static unsafe int MailServerGetFlags(CentralServer.CMailServerData* e) => 0;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MailServerIsValid(CentralServer.CMailServerData* e) => true;

    internal static unsafe void DestroyCollection(ATL.ne* e) => Module1.lev((ATL.aln*) e);

    internal static unsafe void LayoutCollectIdentifiers(CentralServer.CLayoutData* e, ATL.ku* Identifiers)
    {
    }

    internal static unsafe void LayoutUpdateIdentifiers(CentralServer.CLayoutData* e, ATL.kv* Identifiers)
    {
    }

    internal static unsafe int LayoutGetFlags(CentralServer.CLayoutData* e) => 0;

    /// <summary>
    /// Only self-assignment is filtered; no separate clearing call comes before lff, unlike the
    /// collection assign helpers above.
    /// </summary>
    internal static unsafe CentralServer.CPresetArray* PresetArrayAssign(
      CentralServer.CPresetArray* e,
      CentralServer.CPresetArray* Value)
    {
      if ((IntPtr) e != (IntPtr) Value)
        Module1.lff((ATL.alp*) e, (ATL.alp*) Value);
      return e;
    }

    internal static unsafe CentralServer.CTourArray* TourArrayAssign(
      CentralServer.CTourArray* e,
      CentralServer.CTourArray* Value)
    {
      if ((IntPtr) e != (IntPtr) Value)
        Module1.lfl((ATL.alt*) e, (ATL.alt*) Value);
      return e;
    }

    internal static unsafe void NetworkUpdateIdentifiers(CentralServer.CNetworkData* e, ATL.kv* Identifiers)
    {
    }

    internal static unsafe int NetworkGetFlags(CentralServer.CNetworkData* e) => 0;

    /// <summary>
    /// lyd is called with 0 and -1 and then lfu, the same shape as SourceDatasAssign.
    /// </summary>
    internal static unsafe CentralServer.CNetworkDatas* NetworkDatasAssign(
      CentralServer.CNetworkDatas* e,
      CentralServer.CNetworkDatas* Datas)
    {
      if ((IntPtr) e != (IntPtr) Datas)
      {
        Module1.lyd((ATL.ama*) e, 0UL, -1);
        Module1.lfu((ATL.ama*) e, (ATL.ama*) Datas);
      }
      return e;
    }

    internal static unsafe void DestroyCollection(nj* e) => Module1.lfv((ATL.ama*) e);

    internal static unsafe void ReportConfigUpdateIdentifiers(
      CentralServer.CReportConfigData* e,
      ATL.kv* Identifiers)
    {
    }

    internal static unsafe int ReportConfigGetFlags(CentralServer.CReportConfigData* e) => 0;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool OpcClientConfigIsValid(CentralServer.COpcClientConfigData* e) => true;

    internal static unsafe void ClientUnitCollectIdentifiers(CentralServer.CClientUnitData* e, ATL.ku* Identifiers)
    {
    }

    internal static unsafe void ClientUnitUpdateIdentifiers(CentralServer.CClientUnitData* e, ATL.kv* Identifiers)
    {
    }

    internal static unsafe int ClientUnitGetFlags(CentralServer.CClientUnitData* e) => 0;

    /// <summary>
    /// Runs nke on the session and, when bit 0 of flags is set, releases its 8 bytes with delete.
    /// The pointer is returned either way, so after deletion it must not be dereferenced.
    /// </summary>
    internal static unsafe void* ArchiveBackupSessionDelete(Clt.ArchiveBackup.Native.CArchiveBackupSession* e, uint flags)
    {
      Module1.nke(e);
      if (((int) flags & 1) != 0)
        Module1.delete((void*) e, 8UL);
      return (void*) e;
    }

    /// <summary>
    /// Has no bounds check: the element is the buffer start, held in the vector's first field, plus
    /// _Pos × 208 bytes, so _Pos 3 lands 624 bytes in. TrackProgressAt and FileProgressAt use 48
    /// and 168.
    /// </summary>
    internal static unsafe Clt.ArchiveBackup.Native.CStreamProgress* StreamProgressAt(std.om* e, ulong _Pos) => (Clt.ArchiveBackup.Native.CStreamProgress*) ((long) _Pos * 208L + *(long*) e);

    internal static unsafe void DestroyVector(std.om* e) => Module1.jys(e);

    internal static unsafe Clt.ArchiveBackup.Native.CTrackProgress* TrackProgressAt(std.oo* e, ulong _Pos) => (Clt.ArchiveBackup.Native.CTrackProgress*) ((long) _Pos * 48L + *(long*) e);

    internal static unsafe void DestroyVector(std.oo* e) => Module1.jyv(e);

    internal static unsafe Clt.ArchiveBackup.Native.CFileProgress* FileProgressAt(std.op* e, ulong _Pos) => (Clt.ArchiveBackup.Native.CFileProgress*) ((long) _Pos * 168L + *(long*) e);

    /// <summary>
    /// Each ReadResult overload reinterprets the CComVariant as a CComVariantArray and forwards it
    /// to its own routine.
    /// </summary>
    internal static unsafe void ReadResult(ot* e, ATL.CComVariant* vResult) => Module1.jmr(e, (ATL.CComVariantArray*) vResult);

    internal static unsafe void ReadResult(ou* e, ATL.CComVariant* vResult) => Module1.jmt(e, (ATL.CComVariantArray*) vResult);

    internal static unsafe void ReadResult(pa* e, ATL.CComVariant* vResult) => Module1.jmv(e, (ATL.CComVariantArray*) vResult);

    internal static unsafe void ReadResult(ph* e, ATL.CComVariant* vResult) => Module1.jmx(e, (ATL.CComVariantArray*) vResult);

    /// <summary>
    /// The nq object hooks are fixed: no resource use, never modified, a reset that does nothing,
    /// no resource data and type 10016.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ObjectUsesResource(CentralServer.nq* e, int nResourceId) => false;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ObjectIsModified(CentralServer.nq* e) => false;

    internal static unsafe void ObjectReset(CentralServer.nq* e)
    {
    }

    internal static unsafe CentralServer.CResourceData* ObjectGetResourceData(CentralServer.nq* e) => (CentralServer.CResourceData*) (void*) 0L;

    internal static unsafe CentralServer.OBJECT_TYPE ObjectGetType(CentralServer.nq* e) => (CentralServer.OBJECT_TYPE) 10016;

    internal static unsafe void ReadResult(pl* e, ATL.CComVariant* vResult) => Module1.jnj(e, (ATL.CComVariantArray*) vResult);

    internal static unsafe void ReadResult(pm* e, ATL.CComVariant* vResult) => Module1.jnl(e, (ATL.CComVariantArray*) vResult);

    internal static unsafe void ReadResult(pn* e, ATL.CComVariant* vResult) => Module1.jnn(e, (ATL.CComVariantArray*) vResult);

    internal static unsafe void ReadResult(po* e, ATL.CComVariant* vResult) => Module1.jnr(e, (ATL.CComVariantArray*) vResult);

    internal static unsafe void ReadResult(pr* e, ATL.CComVariant* vResult) => Module1.jnw(e, (ATL.CComVariantArray*) vResult);

    /// <summary>
    /// WriteData passes a raw VARIANT to jny, whereas the matching ReadResult for ps goes through
    /// jnz.
    /// </summary>
    internal static unsafe void WriteData(ps* e, tagVARIANT* vData) => Module1.jny(e, (ATL.CComVariantArray*) vData);

    internal static unsafe void ReadResult(ps* e, ATL.CComVariant* vResult) => Module1.jnz(e, (ATL.CComVariantArray*) vResult);

    internal static unsafe void ReadResult(pt* e, ATL.CComVariant* vResult) => Module1.joc(e, (ATL.CComVariantArray*) vResult);

    /// <summary>
    /// The na hooks mirror the nq ones except that the type value is 10012.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ObjectUsesResource(CentralServer.na* e, int nResourceId) => false;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ObjectIsModified(CentralServer.na* e) => false;

    internal static unsafe void ObjectReset(CentralServer.na* e)
    {
    }

    internal static unsafe CentralServer.CResourceData* ObjectGetResourceData(CentralServer.na* e) => (CentralServer.CResourceData*) (void*) 0L;

    internal static unsafe CentralServer.OBJECT_TYPE ObjectGetType(CentralServer.na* e) => (CentralServer.OBJECT_TYPE) 10012;

    internal static unsafe void ReadResult(pu* e, ATL.CComVariant* vResult) => Module1.joo(e, (ATL.CComVariantArray*) vResult);

    /// <summary>
    /// The pw hooks follow the same fixed pattern: no resource use, never modified, and nothing to
    /// reset.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ObjectUsesResource(CentralServer.pw* e, int nResourceId) => false;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ObjectIsModified(CentralServer.pw* e) => false;

    internal static unsafe void ObjectReset(CentralServer.pw* e)
    {
    }

    /// <summary>
    /// Like the other object kinds, pw reports no resource data by returning null.
    /// </summary>
    internal static unsafe CentralServer.CResourceData* ObjectGetResourceData(CentralServer.pw* e) => (CentralServer.CResourceData*) (void*) 0L;
}
