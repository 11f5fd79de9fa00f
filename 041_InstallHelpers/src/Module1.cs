/*
 * Carries out file, file-mapping, data-buffer, SID, ACL/ACE, string and reference-counted pointer
 * operations on raw object memory, reading and writing fields at fixed byte offsets from the
 * object pointer c. Handles and pointers sit in 32-bit int fields, and the offsets match that
 * layout. Win32 functions (CreateFileW, CloseHandle, DuplicateHandle, MapViewOfFileEx and the SID
 * functions) do the system work. Errors either come back as a negative int taken from dwr or are
 * passed to dwp. Copy routines skip self-assignment and clear or zero owned fields before
 * refilling them, so a failure partway leaves the target empty rather than sharing the source's
 * resources.
 */
using ATL;
using cppdb;
using d;
using DataHelpers;
using DataStorage;
using std;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;

internal partial class Module1
{
    /// <summary>
    /// Opens a file into the handle field at offset 0. A nonzero value at offset 4 sends the call
    /// to dws with that value first; otherwise CreateFileW is called directly. Both calls take lpsa
    /// before the creation disposition, unlike this method's own parameter order. Returns 0 on
    /// success or the value of dwr on failure. On failure the handle field is left untouched.
    /// </summary>
    internal static unsafe int cyb(CAtlFile* c, char* szFilename, uint dwDesiredAccess, uint dwShareMode, uint dwCreationDisposition, uint dwFlagsAndAttributes, _SECURITY_ATTRIBUTES* lpsa, void* hTemplateFile)
    {
        void* e;
        uint f = (uint)(*(int*)((nint)c + 4));
        if (f != 0u)
        {
            e = dws(f, szFilename, dwDesiredAccess, dwShareMode, lpsa, dwCreationDisposition, dwFlagsAndAttributes, hTemplateFile);
        }
        else
        {
            e = CreateFileW(szFilename, dwDesiredAccess, dwShareMode, lpsa, dwCreationDisposition, dwFlagsAndAttributes, hTemplateFile);
        }

        // -1 is the invalid handle value from CreateFileW, so only a real handle is stored.
        if ((nint)e != -1)
        {
            *(int*)c = (int)e;
            return 0;
        }

        return dwr();
    }

    /// <summary>
    /// Closing zeroes the field, so a second call finds 0 and does nothing.
    /// </summary>
    internal static unsafe void cyd(CAtlFile* c)
    {
        uint e = (uint)(*(int*)c);
        if (e != 0u)
        {
            CloseHandle(e);
            *(int*)c = 0;
        }
    }

    /// <summary>
    /// Copies a file mapping by duplicating orig's mapping handle (offset 8) and mapping a new
    /// view, so both objects own independent resources. A self-copy returns 0 at once, and a source
    /// with no handle returns a fixed negative code before anything is written.
    /// </summary>
    internal static unsafe int cye(CAtlFileMappingBase* c, CAtlFileMappingBase* orig)
    {
        if ((nint)c != (nint)orig)
        {
            if (*(int*)((nint)orig + 8) == 0)
            {
                return -2147467259;
            }

            *(int*)((nint)c + 24) = *(int*)((nint)orig + 24);
            *(long*)((nint)c + 16) = *(long*)((nint)orig + 16);
            *(int*)((nint)c + 4) = *(int*)((nint)orig + 4);
            // Offset 24 holds the access flags, 16 the 64-bit file offset and 4 the view size.
            // Offset 16 is read as a low dword at 16 and a high dword at 20; for example, offset
            // 0x100002000 splits into low 0x2000 and high 1.
            CAtlFileMappingBase* e;
            void* f;
            int h;
            void* l = GetCurrentProcess();
            h = *(int*)((nint)orig + 8);
            f = GetCurrentProcess();
            e = (CAtlFileMappingBase*)((nint)c + 8);
            // Source and target process are both the current process, and the inherit argument is
            // 1; the duplicate lands straight in this object's handle field.
            if (DuplicateHandle(f, h, l, (void**)e, 0u, 1, 2u) == 0)
            {
                return dwr();
            }

            // The view address goes to offset 0, even when it is null.
            f = MapViewOfFileEx(*(int*)e, (uint)(*(int*)((nint)c + 24)), (uint)(*(int*)((nint)c + 20)), (uint)(*(int*)((nint)c + 16)), (uint)(*(int*)((nint)c + 4)), 0);
            *(int*)c = (int)f;
            if (f == null)
            {
                // The error code is read before the duplicated handle is closed and cleared,
                // leaving the object with no handle and a null view.
                int n = dwr();
                CloseHandle(*(int*)e);
                *(int*)e = 0;
                return n;
            }
        }

        return 0;
    }

    /// <summary>
    /// Zeroes the view and handle fields before calling cye, so a failed copy leaves a known-empty
    /// object; any negative result goes to dwp.
    /// </summary>
    [SpecialName]
    internal static unsafe CAtlFileMappingBase* cyf(CAtlFileMappingBase* c, CAtlFileMappingBase* orig)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 8) = 0;
        int e = cye(c, orig);
        if (e < 0)
        {
            dwp(e);
        }

        return c;
    }

    /// <summary>
    /// The string at offset 0 is freed but the field is not reset.
    /// </summary>
    internal static unsafe void cyh(CComTypeInfoHolder.stringdispid* c)
    {
        SysFreeString(*(int*)c);
    }

    internal static unsafe CComCritSect* cyi(CComCritSect* c)
    {
        dop((CComAutoCriticalSection*)c);
        return c;
    }

    /// <summary>
    /// Copy operator that copies no data and only returns the target.
    /// </summary>
    [SpecialName]
    internal static unsafe iv* cyy(iv* c, iv* A_0)
    {
        return c;
    }

    internal static unsafe int czc(atomic_counter* c)
    {
        return ihz(c);
    }

    internal static unsafe int czd(atomic_counter* c)
    {
        return ihy(c);
    }

    /// <summary>
    /// The reference counter of a ref_counted object lives at offset 8; dgr depends on the same
    /// offset.
    /// </summary>
    internal static unsafe int cze(ref_counted* c)
    {
        return ihz((atomic_counter*)((nint)c + 8));
    }

    internal static unsafe int czf(ref_counted* c)
    {
        return ihy((atomic_counter*)((nint)c + 8));
    }

    /// <summary>
    /// Grows capacity (offset 4) only when the request exceeds it, choosing the larger of the
    /// request and double the current capacity. With capacity 100, a request of 150 gives 200 and a
    /// request of 300 gives 300. If the doubling overflows, the wrapped value is smaller than the
    /// request, so the request itself is used.
    /// </summary>
    internal static unsafe void czj(CDataBuffer* c, uint nDataCapacity)
    {
        uint e;
        uint f = (uint)(*(int*)((nint)c + 4));
        if (nDataCapacity > f)
        {
            e = f * 2u;
            uint l;
            if (nDataCapacity <= e)
            {
                l = e;
            }
            else
            {
                l = nDataCapacity;
            }

            uint h = l;
            czi(c, h);
        }
    }

    internal static unsafe byte* czk(CDataBuffer* c)
    {
        return (byte*)(*(int*)c);
    }

    internal static unsafe byte* czl(CDataBuffer* c)
    {
        return (byte*)(*(int*)c);
    }

    /// <summary>
    /// Offset 8 holds the data length, separate from the capacity at offset 4.
    /// </summary>
    internal static unsafe uint czm(CDataBuffer* c)
    {
        return (uint)(*(int*)((nint)c + 8));
    }

    internal static unsafe void czn(CDataBuffer* c, CDataBuffer* buffer)
    {
        // Copies another buffer's contents using its data pointer and its length at offset 8.
        czn(c, *(int*)buffer, (uint)(*(int*)((nint)buffer + 8)));
    }

    /// <summary>
    /// Rounds a capacity up with a 10% margin. Results below 64, 512 or 2048 snap to that size;
    /// larger requests get 8192 added and are rounded up to a multiple of 16384. For example, 40
    /// gives 64, 100 gives 512, and 2000 (2200 after the margin) gives 2000+8192=10192, then 16384.
    /// </summary>
    internal static unsafe uint czo(CDataBuffer* c, uint nDataCapacity)
    {
        double e = nDataCapacity * 1.1;
        if (e < 64.0)
        {
            return 64u;
        }

        if (e < 512.0)
        {
            return 512u;
        }

        if (e < 2048.0)
        {
            return 2048u;
        }

        nDataCapacity += 8192u;
        // The mask clears the low 14 bits, so adding 16383 first rounds up; a request within 24575
        // of uint.MaxValue wraps around to a small result.
        return nDataCapacity + 16383u & 4294950912u;
    }

    internal static unsafe void czp(iy* c)
    {
        free((void*)*(int*)c);
        *(int*)c = 0;
    }

    internal static unsafe uint czq(_LUID* luid)
    {
        // Hash of a LUID: the high part (offset 4) XOR the low part.
        return (uint)(*(int*)((nint)luid + 4) ^ *(int*)luid);
    }

    internal static unsafe int czr(_LUID* element1, _LUID* element2)
    {
        int c;
        // Equal only when both the low and the high 32-bit parts match.
        if (*(int*)((nint)element1 + 4) == *(int*)((nint)element2 + 4) && *(int*)element1 == *(int*)element2)
        {
            c = 1;
        }
        else
        {
            c = 0;
        }

        return c;
    }

    /// <summary>
    /// Returns the last subauthority of the SID stored inline at offset 4, found from the
    /// subauthority count.
    /// </summary>
    internal static unsafe uint czs(CSid* sid)
    {
        CSid* c = (CSid*)((nint)sid + 4);
        byte e = *GetSidSubAuthorityCount((void*)c);
        return (uint)(*(int*)GetSidSubAuthority((void*)c, e - 1u));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool czt(CSid* element1, CSid* element2)
    {
        return dae(element1, element2);
    }

    /// <summary>
    /// Assigns one CSid to another: the int at 76, the three strings at 80, 84 and 88, and the
    /// valid flag at 72. The SID bytes are copied into the inline buffer between offsets 4 and 72
    /// only when the flag is set.
    /// </summary>
    internal static unsafe CSid* czx(CSid* c, CSid* rhs)
    {
        if ((nint)c != (nint)rhs)
        {
            *(int*)((nint)c + 76) = *(int*)((nint)rhs + 76);
            dpj((ob*)((nint)c + 80), (ob*)((nint)rhs + 80));
            dpj((ob*)((nint)c + 84), (ob*)((nint)rhs + 84));
            dpj((ob*)((nint)c + 88), (ob*)((nint)rhs + 88));
            CSid* e;
            byte f = *(byte*)((nint)rhs + 72);
            *(byte*)((nint)c + 72) = f;
            if (f != 0)
            {
                e = (CSid*)((nint)rhs + 4);
                // The length passed to CopySid comes from the source SID.
                if (CopySid(GetLengthSid((void*)e), (void*)((nint)c + 4), (void*)e) == 0)
                {
                    // The flag is cleared before dwp so the target is not marked as holding a SID
                    // it failed to copy.
                    int h = dwr();
                    *(sbyte*)((nint)c + 72) = 0;
                    dwp(h);
                }
            }
        }

        return c;
    }

    internal static unsafe _SID* czy(CSid* c)
    {
        return (_SID*)((nint)c + 4);
    }

    internal static unsafe uint czz(CSid* c)
    {
        return GetLengthSid((void*)((nint)c + 4));
    }

    internal static unsafe uint daa(CSid* c, uint nSubAuthority)
    {
        return (uint)(*(int*)GetSidSubAuthority((void*)((nint)c + 4), nSubAuthority));
    }

    internal static unsafe byte dab(CSid* c)
    {
        return *GetSidSubAuthorityCount((void*)((nint)c + 4));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dac(CSid* c)
    {
        if (*(byte*)((nint)c + 72) == 0)
        {
            return false;
        }

        int e;
        if (0 == IsValidSid((void*)((nint)c + 4)))
        {
            e = 0;
        }
        else
        {
            e = 1;
        }

        return (byte)e != 0;
    }

    internal static unsafe _SID* dad(CSid* c)
    {
        return (_SID*)((nint)c + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dae(CSid* lhs, CSid* rhs)
    {
        CSid* c;
        CSid* e = (CSid*)((nint)lhs + 4);
        if (e != null)
        {
            c = (CSid*)((nint)rhs + 4);
            if (c != null && *(byte*)((nint)lhs + 72) != 0)
            {
                int l;
                if (0 == IsValidSid((void*)e))
                {
                    l = 0;
                }
                else
                {
                    l = 1;
                }

                byte f;
                byte h = (byte)l;
                if (h != 0 && *(byte*)((nint)rhs + 72) != 0)
                {
                    int m;
                    if (0 == IsValidSid((void*)c))
                    {
                        m = 0;
                    }
                    else
                    {
                        m = 1;
                    }

                    f = (byte)m;
                    if (f != 0)
                    {
                        int n;
                        if (0 == EqualSid((void*)e, (void*)c))
                        {
                            n = 0;
                        }
                        else
                        {
                            n = 1;
                        }

                        return (byte)n != 0;
                    }
                }
            }
        }

        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dal(CAcl* c)
    {
        return *(byte*)((nint)c + 8) != 0;
    }

    internal static unsafe void dam(CAcl* c)
    {
        // Frees the buffer at offset 4 and zeroes the field, so a later free gets null.
        free((void*)*(int*)((nint)c + 4));
        *(int*)((nint)c + 4) = 0;
    }

    internal static unsafe void dan(CAcl* c)
    {
    }

    /// <summary>
    /// Copies an ACE: its CSid at 4 through czx, the int at 100 (returned by dav) and the flag byte
    /// at 104 (returned by daw). The buffer at 108 is freed and zeroed in the target rather than
    /// copied, so the target owns no buffer and shares none with rhs.
    /// </summary>
    internal static unsafe CAcl.CAce* dar(CAcl.CAce* c, CAcl.CAce* rhs)
    {
        if ((nint)c != (nint)rhs)
        {
            czx((CSid*)((nint)c + 4), (CSid*)((nint)rhs + 4));
            *(int*)((nint)c + 100) = *(int*)((nint)rhs + 100);
            *(byte*)((nint)c + 104) = *(byte*)((nint)rhs + 104);
            uint e = (uint)(*(int*)((nint)c + 108));
            if (e != 0)
            {
                free(e);
            }

            *(int*)((nint)c + 108) = 0;
        }

        return c;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool das(CAcl.CAce* c)
    {
        return false;
    }

    internal static unsafe uint dav(CAcl.CAce* c)
    {
        return (uint)(*(int*)((nint)c + 100));
    }

    internal static unsafe byte daw(CAcl.CAce* c)
    {
        return *(byte*)((nint)c + 104);
    }

    internal static unsafe CSid* dax(CAcl.CAce* c)
    {
        return (CSid*)((nint)c + 4);
    }

    internal static unsafe void daz(ja* c)
    {
        djk((qk*)c);
    }

    /// <summary>
    /// Empties the element array at offset 16 with dld, then frees and zeroes the buffer at offset
    /// 4.
    /// </summary>
    internal static unsafe void dbc(CDacl* c)
    {
        dld((qk*)((nint)c + 16), 0u, -1);
        free((void*)*(int*)((nint)c + 4));
        *(int*)((nint)c + 4) = 0;
    }

    internal static unsafe void dbd(CDacl* c, uint nIndex)
    {
        // Removes one element at nIndex from the array at offset 16.
        djj((qk*)((nint)c + 16), nIndex, 1u);
    }

    internal static unsafe uint dbe(CDacl* c)
    {
        // Offset 20 is the array's element count, the field right after its data pointer at 16.
        return (uint)(*(int*)((nint)c + 20));
    }

    /// <summary>
    /// ACE size is the SID length plus 8. A SID with two subauthorities is 16 bytes, which gives
    /// 24.
    /// </summary>
    internal static unsafe uint dbm(CDacl.CAccessAce* c)
    {
        return GetLengthSid((void*)((nint)c + 8)) + 8u;
    }

    /// <summary>
    /// Type code comes from the flag byte at 112: 0 when set, 1 when clear. dbo reports the same
    /// flag.
    /// </summary>
    internal static unsafe byte dbn(CDacl.CAccessAce* c)
    {
        int e;
        if (*(byte*)((nint)c + 112) == 0)
        {
            e = 1;
        }
        else
        {
            e = 0;
        }

        return (byte)e;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dbo(CDacl.CAccessAce* c)
    {
        return *(byte*)((nint)c + 112) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dbp(CDacl.CAccessAce* c)
    {
        // Tests bit 4 (mask 0x10) of the flag byte at offset 104.
        return (byte)(*(byte*)((nint)c + 104) >>> 4 & 1) != 0;
    }

    /// <summary>
    /// Copies the shared ACE fields through dar, then this type's own flag at 112.
    /// </summary>
    internal static unsafe CDacl.CAccessAce* dbv(CDacl.CAccessAce* c, CDacl.CAccessAce* A_0)
    {
        dar((CAcl.CAce*)c, (CAcl.CAce*)A_0);
        *(byte*)((nint)c + 112) = *(byte*)((nint)A_0 + 112);
        return c;
    }

    /// <summary>
    /// Size is a base of 44, reduced to 28 when the int at 116 is zero and by a further 16 when the
    /// int at 120 is zero, plus the SID length. With both zero, the base is 12.
    /// </summary>
    internal static unsafe uint dbx(CDacl.CAccessObjectAce* c)
    {
        uint e = 44u;
        uint f;
        if (*(int*)((nint)c + 116) != 0)
        {
            f = e;
        }
        else
        {
            f = 28u;
        }

        e = f;
        if (*(int*)((nint)c + 120) == 0)
        {
            e -= 16u;
        }

        return GetLengthSid((void*)((nint)c + 8)) + e;
    }

    /// <summary>
    /// Opposite mapping from dbn: a clear flag at 112 gives 6 and a set flag gives 5.
    /// </summary>
    internal static unsafe byte dby(CDacl.CAccessObjectAce* c)
    {
        int e;
        if (*(byte*)((nint)c + 112) == 0)
        {
            e = 6;
        }
        else
        {
            e = 5;
        }

        return (byte)e;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dbz(CDacl.CAccessObjectAce* c)
    {
        return true;
    }

    internal static unsafe void dcd(jb* c)
    {
        djr((ql*)c);
    }

    /// <summary>
    /// Same teardown as dbc, applied to the SACL's array at 16 and buffer at 4.
    /// </summary>
    internal static unsafe void dcg(CSacl* c)
    {
        dlg((ql*)((nint)c + 16), 0u, -1);
        free((void*)*(int*)((nint)c + 4));
        *(int*)((nint)c + 4) = 0;
    }

    internal static unsafe void dch(CSacl* c, uint nIndex)
    {
        djq((ql*)((nint)c + 16), nIndex, 1u);
    }

    internal static unsafe uint dci(CSacl* c)
    {
        return (uint)(*(int*)((nint)c + 20));
    }

    internal static unsafe uint dcp(CSacl.CAuditAce* c)
    {
        return GetLengthSid((void*)((nint)c + 8)) + 8u;
    }

    internal static unsafe byte dcq(CSacl.CAuditAce* c)
    {
        return 2;
    }

    /// <summary>
    /// Copies the shared ACE fields, then the two flag bytes at 112 and 113.
    /// </summary>
    internal static unsafe CSacl.CAuditAce* dcv(CSacl.CAuditAce* c, CSacl.CAuditAce* A_0)
    {
        dar((CAcl.CAce*)c, (CAcl.CAce*)A_0);
        *(byte*)((nint)c + 112) = *(byte*)((nint)A_0 + 112);
        *(byte*)((nint)c + 113) = *(byte*)((nint)A_0 + 113);
        return c;
    }

    /// <summary>
    /// Same size rule as dbx: base 44, or 28 when offset 116 is zero, minus 16 when offset 120 is
    /// zero, plus the SID length.
    /// </summary>
    internal static unsafe uint dcx(CSacl.CAuditObjectAce* c)
    {
        uint e = 44u;
        uint f;
        if (*(int*)((nint)c + 116) != 0)
        {
            f = e;
        }
        else
        {
            f = 28u;
        }

        e = f;
        if (*(int*)((nint)c + 120) == 0)
        {
            e -= 16u;
        }

        return GetLengthSid((void*)((nint)c + 8)) + e;
    }

    internal static unsafe byte dcy(CSacl.CAuditObjectAce* c)
    {
        return 7;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dcz(CSacl.CAuditObjectAce* c)
    {
        return true;
    }

    [SpecialName]
    internal static unsafe CFileTimeSpan* ddo(CFileTimeSpan* c, CFileTimeSpan* span)
    {
        *(long*)c = *(long*)span;
        return c;
    }

    /// <summary>
    /// Registers ddq to run at process exit.
    /// </summary>
    internal static unsafe void ddp()
    {
        _atexit_m((delegate*<void>)(&ddq));
    }

    /// <summary>
    /// Divides by 86400000, which is 24*60*60*1000. For example, 43200000 gives 0.5.
    /// </summary>
    internal static double ddw(long nValue)
    {
        return (double)nValue / 86400000.0;
    }

    internal static double ddw(int nValue)
    {
        return (double)nValue / 86400000.0;
    }

    /// <summary>
    /// The pointer is freed only when nonzero, but the field is zeroed in every case.
    /// </summary>
    internal static unsafe void dec(jh* c)
    {
        uint e = (uint)(*(int*)c);
        if (e != 0u)
        {
            _aligned_free(e);
        }

        *(int*)c = 0;
    }

    /// <summary>
    /// One call serves both directions; bEncode picks which, with a fixed 32-bit constant passed as
    /// the third argument.
    /// </summary>
    internal static unsafe void deg(byte* pData, uint nDataSize, [MarshalAs(UnmanagedType.U1)] bool bEncode)
    {
        ded(pData, nDataSize, 1280856660u, bEncode);
    }

    /// <summary>
    /// Opens the database in DB_JM_DELETE journal mode.
    /// </summary>
    internal static unsafe void deh(CDatabase* c, DBMODE Mode, char* sDBPath, bool* pIsEncrypted)
    {
        des((jm*)c, Mode, sDBPath, pIsEncrypted, JOURNAL_MODE.DB_JM_DELETE);
    }

    internal static unsafe DataStorage.r.__l9.jn* der(DataStorage.r.__l9.jn* c, JOURNAL_MODE* e)
    {
        *(int*)c = (int)(*e);
        return c;
    }

    internal static unsafe void det(jo* c, CSacl.CAuditAce* p)
    {
        *(int*)c = (int)p;
    }

    internal static unsafe CSacl.CAuditAce* deu(jo* c)
    {
        return (CSacl.CAuditAce*)(*(int*)c);
    }

    /// <summary>
    /// Starts the holder with a null pointer, so det and deu work on a known value.
    /// </summary>
    internal static unsafe jo* dew(jo* c)
    {
        *(int*)c = 0;
        return c;
    }

    /// <summary>
    /// Zeroes all four int fields of an empty container.
    /// </summary>
    internal static unsafe jb* dex(jb* c)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 4) = 0;
        *(int*)((nint)c + 8) = 0;
        *(int*)((nint)c + 12) = 0;
        return c;
    }

    internal static unsafe void dey(jp* c, CDacl.CAccessAce* p)
    {
        *(int*)c = (int)p;
    }

    internal static unsafe CDacl.CAccessAce* dez(jp* c)
    {
        return (CDacl.CAccessAce*)(*(int*)c);
    }

    internal static unsafe jp* dfc(jp* c)
    {
        *(int*)c = 0;
        return c;
    }

    internal static unsafe ja* dfd(ja* c)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 4) = 0;
        *(int*)((nint)c + 8) = 0;
        *(int*)((nint)c + 12) = 0;
        return c;
    }

    internal static unsafe void dfe(jq* c)
    {
        dgn(c, null);
    }

    /// <summary>
    /// Zeroes the field before dgn, so dgn never sees leftover memory as a previous value.
    /// </summary>
    internal static unsafe jq* dff(jq* c, pool* v)
    {
        *(int*)c = 0;
        dgn(c, v);
        return c;
    }

    /// <summary>
    /// Passing null through dgr releases any held connection and leaves the field zero.
    /// </summary>
    internal static unsafe void dfg(js* c)
    {
        dgr(c, null);
    }

    /// <summary>
    /// Returns the character data of a string with inline storage. A capacity (offset 20) below 16
    /// means the characters sit inline at c itself; otherwise offset 0 holds a pointer to them.
    /// Capacity 15 reads inline, 31 reads through the pointer.
    /// </summary>
    internal static unsafe sbyte* dfh(ik* c)
    {
        sbyte* e = (sbyte*)c;
        int f;
        if (16u > (uint)(*(int*)((nint)c + 20)))
        {
            f = 0;
        }
        else
        {
            f = 1;
        }

        if ((byte)f != 0)
        {
            e = (sbyte*)(*(int*)c);
        }

        return e;
    }

    /// <summary>
    /// Zeroes the target first so diw treats it as empty before taking pValue's value.
    /// </summary>
    [SpecialName]
    internal static unsafe ij* dfl(ij* c, ij* pValue)
    {
        *(int*)c = 0;
        diw((ki*)c, *(int*)pValue);
        return c;
    }

    [SpecialName]
    internal static unsafe ia* dfn(ia* c, ia* pValue)
    {
        *(int*)c = 0;
        dix((kn*)c, *(int*)pValue);
        return c;
    }

    [SpecialName]
    internal static unsafe hw* dfp(hw* c, hw* pValue)
    {
        *(int*)c = 0;
        diy((kr*)c, *(int*)pValue);
        return c;
    }

    internal static unsafe ld* dfr(ld* c)
    {
        dop((CComAutoCriticalSection*)c);
        return c;
    }

    [SpecialName]
    internal static unsafe hm* dft(hm* c, hm* pValue)
    {
        *(int*)c = 0;
        dim((lf*)c, *(int*)pValue);
        return c;
    }

    internal static unsafe void dfx(nm* c)
    {
        free((void*)*(int*)c);
        *(int*)c = 0;
    }

    /// <summary>
    /// Resizes the buffer to nElements bytes with realloc. On failure the old pointer stays in
    /// place and false is returned, so nothing is lost.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dfy(iy* c, uint nElements)
    {
        byte e;
        byte* f;
        ulong h = nElements;
        uint l;
        if (h <= uint.MaxValue)
        {
            l = (uint)h;
        }
        else
        {
            return false;
        }

        f = (byte*)realloc((void*)*(int*)c, l);
        if (f == null)
        {
            e = 0;
        }
        else
        {
            *(int*)c = (int)f;
            e = 1;
        }

        return e != 0;
    }

    internal static unsafe iy* dfz(iy* c)
    {
        *(int*)c = 0;
        return c;
    }

    internal static unsafe void dga(nq* c)
    {
        uint e = (uint)(*(int*)c);
        if (e != 0)
        {
            _aligned_free(e);
        }

        *(int*)c = 0;
    }

    internal static unsafe ev* dgd(ev* c, byte ch)
    {
        dit((po*)c, (sbyte)ch);
        return c;
    }

    internal static unsafe void dgg(op* c)
    {
    }

    internal static unsafe void dgh(ov* c)
    {
    }

    internal static unsafe void dgi(oz* c)
    {
    }

    /// <summary>
    /// Hands the raw pointer to the caller and clears the holder, so ownership moves to the caller.
    /// </summary>
    internal static unsafe CDacl.CAccessAce* dgl(jp* c)
    {
        int e = *(int*)c;
        *(int*)c = 0;
        return (CDacl.CAccessAce*)e;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dgm(jp* c, jp* p)
    {
        // True when both holders contain the same address.
        return (byte)((*(int*)c == *(int*)p) ? 1 : 0) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dgp(jq* c)
    {
        int e;
        if (*(int*)c == 0)
        {
            e = 0;
        }
        else
        {
            e = 1;
        }

        return (byte)e != 0;
    }

    internal static unsafe jq* dgq(jq* c, jq* other)
    {
        dgn(c, *(int*)other);
        return c;
    }

    /// <summary>
    /// Replaces a counted connection pointer. Assigning the same pointer does nothing, which keeps
    /// the object from being released before it is kept again. Otherwise the old object's counter
    /// at offset 8 is passed to ihy, and a zero result sends it to ihi. Then the new object's
    /// counter is passed to ihz and the pointer is stored.
    /// </summary>
    internal static unsafe void dgr(js* c, backend.connection* v)
    {
        uint e = (uint)(*(int*)c);
        if ((nint)v != (int)e)
        {
            if (e != 0u)
            {
                if (ihy(e + 8u) == 0)
                {
                    ihi(*(int*)c);
                }

                *(int*)c = 0;
            }

            if (v != null)
            {
                ihz((atomic_counter*)((nint)v + 8));
            }

            *(int*)c = (int)v;
        }
    }

    /// <summary>
    /// Zeroes the field so dgr sees no old connection, then shares other's connection.
    /// </summary>
    [SpecialName]
    internal static unsafe js* dgs(js* c, js* other)
    {
        *(int*)c = 0;
        dgr(c, (backend.connection*)(*(int*)other));
        return c;
    }

    internal static unsafe void dgt(oz._Bxty* c)
    {
    }

    /// <summary>
    /// True when capacity is 16 or more, meaning the text is in separate storage reached by the
    /// pointer at 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dgu(oz* c)
    {
        int e;
        if (16u > (uint)(*(int*)((nint)c + 20)))
        {
            e = 0;
        }
        else
        {
            e = 1;
        }

        return (byte)e != 0;
    }

    internal static unsafe sbyte* dgv(oz* c)
    {
        sbyte* e = (sbyte*)c;
        int f;
        if (16u > (uint)(*(int*)((nint)c + 20)))
        {
            f = 0;
        }
        else
        {
            f = 1;
        }

        if ((byte)f != 0)
        {
            e = (sbyte*)(*(int*)c);
        }

        return e;
    }

    internal static unsafe sbyte* ijm(oz* c)
    {
        sbyte* e = (sbyte*)c;
        int f;
        if (16u > (uint)(*(int*)((nint)c + 20)))
        {
            f = 0;
        }
        else
        {
            f = 1;
        }

        if ((byte)f != 0)
        {
            e = (sbyte*)(*(int*)c);
        }

        return e;
    }

    internal static unsafe pf* dgw(pf* c, pf* _Al)
    {
        return c;
    }

    internal static unsafe oz* dgx(op* c)
    {
        return (oz*)c;
    }

    internal static unsafe oz* ijn(op* c)
    {
        return (oz*)c;
    }

    internal static unsafe pf* dgy(op* c)
    {
        return (pf*)c;
    }

    internal static unsafe pf* ijo(op* c)
    {
        return (pf*)c;
    }

    internal static unsafe void dgz(op* c)
    {
    }

    /// <summary>
    /// Sets up an empty string: length 0, capacity 15 and a terminating NUL in the inline storage,
    /// so dfh and dgv read inline.
    /// </summary>
    internal static unsafe void dhc(ik* c)
    {
        *(int*)((nint)c + 16) = 0;
        *(int*)((nint)c + 20) = 15;
        *(sbyte*)c = 0;
    }

    internal static unsafe uint dhd(ik* c)
    {
        return 2147483647u;
    }

    /// <summary>
    /// Returns the pointer to the larger unsigned value; on a tie it returns _Left.
    /// </summary>
    internal static unsafe uint* dhe(uint* _Left, uint* _Right)
    {
        uint* c;
        if ((uint)(*(int*)_Left) >= (uint)(*(int*)_Right))
        {
            c = _Left;
        }
        else
        {
            c = _Right;
        }

        return c;
    }

    /// <summary>
    /// Counts bytes up to the NUL terminator, then calls the length-taking overload.
    /// </summary>
    internal static unsafe ik* dhf(ik* c, sbyte* _Ptr)
    {
        sbyte* e = _Ptr;
        if (*_Ptr != 0)
        {
            do
            {
                e = (sbyte*)((nint)e + 1);
            }
            while (*e != 0);
        }

        int f = (int)((nint)e - (nint)_Ptr);
        return dhf(c, _Ptr, (uint)f);
    }

    [SpecialName]
    internal static unsafe ki* dhj(ki* c, ki* pValue)
    {
        *(int*)c = 0;
        diw(c, *(int*)pValue);
        return c;
    }

    [SpecialName]
    internal static unsafe kn* dhl(kn* c, kn* pValue)
    {
        *(int*)c = 0;
        dix(c, *(int*)pValue);
        return c;
    }

    [SpecialName]
    internal static unsafe kr* dhn(kr* c, kr* pValue)
    {
        *(int*)c = 0;
        diy(c, *(int*)pValue);
        return c;
    }

    [SpecialName]
    internal static unsafe lf* dhp(lf* c, lf* pValue)
    {
        *(int*)c = 0;
        dim(c, *(int*)pValue);
        return c;
    }

    /// <summary>
    /// Same realloc rule as dfy: the buffer is replaced only on success.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dhr(nm* c, uint nBytes)
    {
        byte* e = (byte*)realloc((void*)*(int*)c, nBytes);
        if (e == null)
        {
            return false;
        }

        *(int*)c = (int)e;
        return true;
    }

    internal static unsafe void dhs(nm* c)
    {
        free((void*)*(int*)c);
        *(int*)c = 0;
    }

    internal static unsafe nm* dht(nm* c)
    {
        *(int*)c = 0;
        return c;
    }

    /// <summary>
    /// Requests of 4096 bytes or more go through dmr and smaller nonzero requests through new; a
    /// zero count returns null with no allocation.
    /// </summary>
    internal static unsafe sbyte* dhw(pf* c, uint _Count)
    {
        void* e;
        if (_Count >= 4096u)
        {
            e = dmr(_Count);
        }
        else if (_Count != 0)
        {
            e = @new(_Count);
        }
        else
        {
            e = null;
        }

        return (sbyte*)e;
    }

    /// <summary>
    /// A null argument goes to dwp with a fixed negative code. Otherwise the result is from
    /// _mbsicmp: negative, zero or positive for a case-insensitive order.
    /// </summary>
    internal static unsafe int dhy(ev* c, sbyte* psz)
    {
        if (psz == null)
        {
            dwp(-2147467259);
        }

        return _mbsicmp((byte*)(*(int*)c), (byte*)psz);
    }

    /// <summary>
    /// A null source is passed on with length 0; otherwise its byte length up to the NUL is
    /// measured first.
    /// </summary>
    internal static unsafe ev* dhz(ev* c, sbyte* pszSrc)
    {
        sbyte* e;
        int f;
        if (pszSrc == null)
        {
            f = 0;
        }
        else
        {
            e = pszSrc;
            if (*pszSrc != 0)
            {
                do
                {
                    e = (sbyte*)((nint)e + 1);
                }
                while (*e != 0);
            }

            f = (int)((nint)e - (nint)pszSrc);
        }

        diq((po*)c, pszSrc, f);
        return c;
    }

    internal static unsafe int dia(sbyte* pszBuffer, uint nlength, sbyte* pszFormat, sbyte* args)
    {
        return vsprintf_s(pszBuffer, nlength, pszFormat, args);
    }

    /// <summary>
    /// Returns the formatted length without the terminator, which callers can use to size a buffer
    /// for dia.
    /// </summary>
    internal static unsafe int dib(sbyte* pszFormat, sbyte* args)
    {
        return _vscprintf(pszFormat, args);
    }

    /// <summary>
    /// Measures a wide string by byte distance shifted right by one. For example, "ab" spans 4
    /// bytes, which gives 2 characters.
    /// </summary>
    internal static unsafe ay* dic(ay* c, char* pszSrc)
    {
        char* e;
        int f;
        if (pszSrc == null)
        {
            f = 0;
        }
        else
        {
            e = pszSrc;
            if (*(short*)pszSrc != 0)
            {
                do
                {
                    e = (char*)((nint)e + 2);
                }
                while (*(short*)e != 0);
            }

            f = (int)((nint)e - (nint)pszSrc >> 1);
        }

        dge((ob*)c, pszSrc, f);
        return c;
    }

    internal static unsafe po* die(po* c, byte ch)
    {
        dit(c, (sbyte)ch);
        return c;
    }

    internal static unsafe oz* dif(ov* c)
    {
        return (oz*)c;
    }

    internal static unsafe oz* ijp(ov* c)
    {
        return (oz*)c;
    }

    internal static unsafe pf* dig(ov* c)
    {
        return (pf*)c;
    }

    internal static unsafe pf* ijq(ov* c)
    {
        return (pf*)c;
    }

    internal static unsafe uint dih(pf* A_0)
    {
        return uint.MaxValue;
    }

    /// <summary>
    /// Unlike dhj, the target is not zeroed, so diw sees its current value as the previous one.
    /// </summary>
    internal static unsafe ki* dii(ki* c, ki* pValue)
    {
        diw(c, *(int*)pValue);
        return c;
    }

    internal static unsafe kn* dij(kn* c, kn* pValue)
    {
        dix(c, *(int*)pValue);
        return c;
    }

    internal static unsafe kr* dik(kr* c, kr* pValue)
    {
        diy(c, *(int*)pValue);
        return c;
    }

    internal static unsafe lf* dil(lf* c, lf* pValue)
    {
        dim(c, *(int*)pValue);
        return c;
    }

    internal static int dio(int nValue)
    {
        return nValue;
    }

    internal static unsafe int dip(sbyte* pszA, sbyte* pszB)
    {
        return _mbsicmp((byte*)pszA, (byte*)pszB);
    }

    internal static unsafe sbyte* dir(po* c)
    {
        return (sbyte*)(*(int*)c);
    }

    /// <summary>
    /// Same length rule as dhz: null gives 0 and otherwise bytes are counted to the NUL, then diq
    /// stores the text.
    /// </summary>
    internal static unsafe po* diu(po* c, sbyte* pszSrc)
    {
        sbyte* e;
        int f;
        if (pszSrc == null)
        {
            f = 0;
        }
        else
        {
            e = pszSrc;
            if (*pszSrc != 0)
            {
                do
                {
                    e = (sbyte*)((nint)e + 1);
                }
                while (*e != 0);
            }

            f = (int)((nint)e - (nint)pszSrc);
        }

        diq(c, pszSrc, f);
        return c;
    }

    /// <summary>
    /// Same wide-length rule as dic before handing the text to dge.
    /// </summary>
    internal static unsafe ob* div(ob* c, char* pszSrc)
    {
        char* e;
        int f;
        if (pszSrc == null)
        {
            f = 0;
        }
        else
        {
            e = pszSrc;
            if (*(short*)pszSrc != 0)
            {
                do
                {
                    e = (char*)((nint)e + 2);
                }
                while (*(short*)e != 0);
            }

            f = (int)((nint)e - (nint)pszSrc >> 1);
        }

        dge(c, pszSrc, f);
        return c;
    }
}
