/*
 * Copies, builds and tears down native records whose fields sit at fixed byte offsets, and it also
 * builds reader commands and wraps GCHandles kept in native memory. The Assign routines skip
 * self-assignment and copy string members through AssignString. They copy integers and doubles by
 * raw reads and return the destination so calls can chain. The array teardown routines read a
 * buffer pointer at offset 0 and a count at offset 4, destroy the elements, and then free the
 * buffer. The map teardown routines first empty the map and then free the bin table at offset 20.
 * The Create*Request builders check the reader, let CCommandSend_PutCommand prepare the command,
 * and then fill its fields from the reader record. Each managed-handle wrapper must be constructed
 * before Dereference or Assign is called, and Free must be the last call on it.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Web.Script.Serialization;
using ClientSocketServices;
using DataHelpers;
using DHS_Commands;
using DoorsNetClient;
using SocketServices;

internal partial class Module1
{
    /// <summary>
    /// Copies a CController field by field and returns thisRef. String handles take 4 bytes each,
    /// at offsets 0, 4, 24 and 28. The 32-bit integers sit at 8 to 20 and at 32 and 36. Moving or
    /// adding a field means editing the matching offset pair here, because nothing copies the
    /// record as a block.
    /// </summary>
    internal static unsafe CController* Assign(CController* thisRef, CController* Copy)
    {
        // When a record is assigned to itself it is returned untouched, so no field is read after
        // it has been overwritten.
        if ((nint)thisRef != (nint)Copy)
        {
            AssignString((ATL.CSimpleStringW*)thisRef, (ATL.CSimpleStringW*)Copy);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 4), (ATL.CSimpleStringW*)((nint)Copy + 4));
            *(int*)((nint)thisRef + 8) = *(int*)((nint)Copy + 8);
            *(int*)((nint)thisRef + 12) = *(int*)((nint)Copy + 12);
            *(int*)((nint)thisRef + 16) = *(int*)((nint)Copy + 16);
            *(int*)((nint)thisRef + 20) = *(int*)((nint)Copy + 20);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 24), (ATL.CSimpleStringW*)((nint)Copy + 24));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 28), (ATL.CSimpleStringW*)((nint)Copy + 28));
            *(int*)((nint)thisRef + 32) = *(int*)((nint)Copy + 32);
            *(int*)((nint)thisRef + 36) = *(int*)((nint)Copy + 36);
        }
        return thisRef;
    }

    /// <summary>
    /// Tears down an auto-callback array. Its first four bytes hold the element buffer and the next
    /// four hold the element count. An array whose buffer pointer is zero is left as it is.
    /// </summary>
    internal static unsafe void _ArrayDestruct(ATL.CAutoCallbackArray* thisRef)
    {
        uint data = (uint)(*(int*)thisRef);
        if (data != 0)
        {
            // The elements are destroyed before their buffer is freed, because the destroy call is
            // given that buffer and the count at offset 4. Reversing the order would make it work
            // on released memory.
            DestroyAutoCallbacks(data, (uint)(*(int*)((nint)thisRef + 4)));
            free((void*)*(int*)thisRef);
        }
    }

    /// <summary>
    /// Copies a CCardHolderPhoto: an 8-byte value at offset 0, a string at 12, integers at 16 and
    /// 20, and two data buffers at 24 and 36. Each buffer takes 12 bytes, with its data pointer at
    /// its start and its length 8 bytes in. That is why the source lengths are read from 24 + 8 and
    /// 36 + 8.
    /// </summary>
    internal static unsafe CCardHolderPhoto* Assign(CCardHolderPhoto* thisRef, CCardHolderPhoto* Copy)
    {
        if ((nint)thisRef != (nint)Copy)
        {
            *(double*)thisRef = *(double*)Copy;
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 12), (ATL.CSimpleStringW*)((nint)Copy + 12));
            *(int*)((nint)thisRef + 16) = *(int*)((nint)Copy + 16);
            *(int*)((nint)thisRef + 20) = *(int*)((nint)Copy + 20);
            // AssignBuffer receives the source pointer and length, not the source buffer record.
            // For example, a 500-byte photo at Copy+24 is passed as the pointer read there plus
            // the 500 read from Copy+32.
            AssignBuffer((CDataBuffer*)((nint)thisRef + 24), *(int*)((nint)Copy + 24), (uint)(*(int*)((nint)Copy + 24 + 8)));
            AssignBuffer((CDataBuffer*)((nint)thisRef + 36), *(int*)((nint)Copy + 36), (uint)(*(int*)((nint)Copy + 36 + 8)));
        }
        return thisRef;
    }

    /// <summary>
    /// Compares two photos on the string at offset 12 and the integer at offset 20. It also
    /// compares the photo buffer at 24 and the signature buffer at 36, each only when its flag is
    /// set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareCardHolderPhotos(CCardHolderPhoto* thisRef, CCardHolderPhoto* CardHolderPhoto, [MarshalAs(UnmanagedType.U1)] bool bComparePhoto, [MarshalAs(UnmanagedType.U1)] bool bCompareSignature)
    {
        bool result;
        char* otherName = (char*)*(int*)((nint)CardHolderPhoto + 12);
        // A zero from CompareString means the strings are equal. The base result is true only when
        // both the string and the integer at offset 20 match.
        if (CompareString((ATL.CStringW*)((nint)thisRef + 12), otherName) == 0 && *(int*)((nint)thisRef + 20) == *(int*)((nint)CardHolderPhoto + 20))
        {
            result = true;
        }
        else
        {
            result = false;
        }
        if (bComparePhoto)
        {
            // BufferEquals is written before && result, so it runs even when result is already
            // false, and it can only keep the result or turn it false. Example: the names match,
            // the photos differ and no signature check is asked for, so result goes true, then
            // false, and false is returned.
            result = BufferEquals((CDataBuffer*)((nint)thisRef + 24), (CDataBuffer*)((nint)CardHolderPhoto + 24)) && result;
        }
        if (bCompareSignature)
        {
            result = BufferEquals((CDataBuffer*)((nint)thisRef + 36), (CDataBuffer*)((nint)CardHolderPhoto + 36)) && result;
        }
        return result;
    }

    /// <summary>
    /// Copies a CCardHolder. The photo record at offset 64 is copied only when bAssignPhoto is
    /// true; otherwise the destination keeps its own photo while the fields before offset 64 are
    /// overwritten.
    /// </summary>
    internal static unsafe CCardHolder* Assign(CCardHolder* thisRef, CCardHolder* Copy, [MarshalAs(UnmanagedType.U1)] bool bAssignPhoto)
    {
        if ((nint)thisRef != (nint)Copy)
        {
            *(double*)thisRef = *(double*)Copy;
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 12), (ATL.CSimpleStringW*)((nint)Copy + 12));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 16), (ATL.CSimpleStringW*)((nint)Copy + 16));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 20), (ATL.CSimpleStringW*)((nint)Copy + 20));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 24), (ATL.CSimpleStringW*)((nint)Copy + 24));
            *(double*)((nint)thisRef + 32) = *(double*)((nint)Copy + 32);
            *(double*)((nint)thisRef + 40) = *(double*)((nint)Copy + 40);
            *(int*)((nint)thisRef + 48) = *(int*)((nint)Copy + 48);
            *(int*)((nint)thisRef + 52) = *(int*)((nint)Copy + 52);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 56), (ATL.CSimpleStringW*)((nint)Copy + 56));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 60), (ATL.CSimpleStringW*)((nint)Copy + 60));
            if (bAssignPhoto)
            {
                // Reuses the CCardHolderPhoto Assign, which does its own self-assignment check.
                // Its returned pointer is not needed here.
                Assign((CCardHolderPhoto*)((nint)thisRef + 64), (CCardHolderPhoto*)((nint)Copy + 64));
            }
        }
        return thisRef;
    }

    /// <summary>
    /// Only the VARIANT at offset 8 is released, through VariantClear.
    /// </summary>
    internal static unsafe void Destruct(CCommand* thisRef)
    {
        VariantClear((tagVARIANT*)((nint)thisRef + 8));
    }

    /// <summary>
    /// Only the string at offset 0 is released.
    /// </summary>
    internal static unsafe void Destruct(CCommandReaderParameters* thisRef)
    {
        DestroyString((ATL.CSimpleStringW*)thisRef);
    }

    /// <summary>
    /// Copies a CSystemStatus field by field: 8-byte values at offsets 0 and 32, then a long run of
    /// string handles mixed with 32-bit integers up to offset 192. The type of each slot decides
    /// whether AssignString or a raw read is used, so a new field needs its own line with the right
    /// kind of copy.
    /// </summary>
    internal static unsafe CSystemStatus* Assign(CSystemStatus* thisRef, CSystemStatus* Copy)
    {
        if ((nint)thisRef != (nint)Copy)
        {
            *(double*)thisRef = *(double*)Copy;
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 12), (ATL.CSimpleStringW*)((nint)Copy + 12));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 16), (ATL.CSimpleStringW*)((nint)Copy + 16));
            *(int*)((nint)thisRef + 20) = *(int*)((nint)Copy + 20);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 24), (ATL.CSimpleStringW*)((nint)Copy + 24));
            *(int*)((nint)thisRef + 28) = *(int*)((nint)Copy + 28);
            *(double*)((nint)thisRef + 32) = *(double*)((nint)Copy + 32);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 40), (ATL.CSimpleStringW*)((nint)Copy + 40));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 44), (ATL.CSimpleStringW*)((nint)Copy + 44));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 48), (ATL.CSimpleStringW*)((nint)Copy + 48));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 52), (ATL.CSimpleStringW*)((nint)Copy + 52));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 56), (ATL.CSimpleStringW*)((nint)Copy + 56));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 60), (ATL.CSimpleStringW*)((nint)Copy + 60));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 64), (ATL.CSimpleStringW*)((nint)Copy + 64));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 68), (ATL.CSimpleStringW*)((nint)Copy + 68));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 72), (ATL.CSimpleStringW*)((nint)Copy + 72));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 76), (ATL.CSimpleStringW*)((nint)Copy + 76));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 80), (ATL.CSimpleStringW*)((nint)Copy + 80));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 84), (ATL.CSimpleStringW*)((nint)Copy + 84));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 88), (ATL.CSimpleStringW*)((nint)Copy + 88));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 92), (ATL.CSimpleStringW*)((nint)Copy + 92));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 96), (ATL.CSimpleStringW*)((nint)Copy + 96));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 100), (ATL.CSimpleStringW*)((nint)Copy + 100));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 104), (ATL.CSimpleStringW*)((nint)Copy + 104));
            *(int*)((nint)thisRef + 108) = *(int*)((nint)Copy + 108);
            *(int*)((nint)thisRef + 112) = *(int*)((nint)Copy + 112);
            *(int*)((nint)thisRef + 116) = *(int*)((nint)Copy + 116);
            *(int*)((nint)thisRef + 120) = *(int*)((nint)Copy + 120);
            *(int*)((nint)thisRef + 124) = *(int*)((nint)Copy + 124);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 128), (ATL.CSimpleStringW*)((nint)Copy + 128));
            *(int*)((nint)thisRef + 132) = *(int*)((nint)Copy + 132);
            *(int*)((nint)thisRef + 136) = *(int*)((nint)Copy + 136);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 140), (ATL.CSimpleStringW*)((nint)Copy + 140));
            *(int*)((nint)thisRef + 144) = *(int*)((nint)Copy + 144);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 148), (ATL.CSimpleStringW*)((nint)Copy + 148));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 152), (ATL.CSimpleStringW*)((nint)Copy + 152));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 156), (ATL.CSimpleStringW*)((nint)Copy + 156));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 160), (ATL.CSimpleStringW*)((nint)Copy + 160));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 164), (ATL.CSimpleStringW*)((nint)Copy + 164));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 168), (ATL.CSimpleStringW*)((nint)Copy + 168));
            *(int*)((nint)thisRef + 172) = *(int*)((nint)Copy + 172);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 176), (ATL.CSimpleStringW*)((nint)Copy + 176));
            *(int*)((nint)thisRef + 180) = *(int*)((nint)Copy + 180);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 184), (ATL.CSimpleStringW*)((nint)Copy + 184));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 188), (ATL.CSimpleStringW*)((nint)Copy + 188));
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 192), (ATL.CSimpleStringW*)((nint)Copy + 192));
        }
        return thisRef;
    }

    /// <summary>
    /// Copy-constructs a CDoorEventDescription into memory ptr that holds no prior value. The two
    /// integers are written directly, and the description string is cloned rather than assigned.
    /// </summary>
    [SpecialName]
    internal static unsafe CDoorEventDescription* Construct(CDoorEventDescription* ptr, CDoorEventDescription* Copy)
    {
        *(int*)ptr = *(int*)Copy;
        *(int*)((nint)ptr + 4) = *(int*)((nint)Copy + 4);
        ATL.CStringData* pData;
        ATL.CStringW* description = (ATL.CStringW*)((nint)ptr + 8);
        // An ATL string pointer addresses its characters, which start 16 bytes after the
        // CStringData header. Subtracting 16 reaches the header to clone, and adding 16 to the
        // clone gives the new character pointer. Example: characters at 0x2010 mean a header at
        // 0x2000, and a clone at 0x3000 yields 0x3010.
        pData = CloneStringData(*(int*)((nint)Copy + 8) - 16);
        *(int*)description = (int)((nint)pData + 16);
        return ptr;
    }

    /// <summary>
    /// Strings at offsets 0, 4 and 12 surround a single integer at 8.
    /// </summary>
    internal static unsafe CMonitorPoint* Assign(CMonitorPoint* thisRef, CMonitorPoint* Copy)
    {
        if ((nint)thisRef != (nint)Copy)
        {
            AssignString((ATL.CSimpleStringW*)thisRef, (ATL.CSimpleStringW*)Copy);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 4), (ATL.CSimpleStringW*)((nint)Copy + 4));
            *(int*)((nint)thisRef + 8) = *(int*)((nint)Copy + 8);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 12), (ATL.CSimpleStringW*)((nint)Copy + 12));
        }
        return thisRef;
    }

    /// <summary>
    /// Uses the same layout as the CMonitorPoint copy above: strings at 0, 4 and 12 and an integer
    /// at 8.
    /// </summary>
    internal static unsafe CControlPoint* Assign(CControlPoint* thisRef, CControlPoint* Copy)
    {
        if ((nint)thisRef != (nint)Copy)
        {
            AssignString((ATL.CSimpleStringW*)thisRef, (ATL.CSimpleStringW*)Copy);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 4), (ATL.CSimpleStringW*)((nint)Copy + 4));
            *(int*)((nint)thisRef + 8) = *(int*)((nint)Copy + 8);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 12), (ATL.CSimpleStringW*)((nint)Copy + 12));
        }
        return thisRef;
    }

    /// <summary>
    /// Copies a request item: an 8-byte value at 0, a request key at 8, one byte at 16, a string at
    /// 20 and a VARIANT at 24.
    /// </summary>
    internal static unsafe Helper.CRequestItem* Assign(Helper.CRequestItem* thisRef, Helper.CRequestItem* Copy)
    {
        if ((nint)thisRef != (nint)Copy)
        {
            *(double*)thisRef = *(double*)Copy;
            AssignRequestKey((std.RequestKey*)((nint)thisRef + 8), (std.RequestKey*)((nint)Copy + 8));
            *(byte*)((nint)thisRef + 16) = *(byte*)((nint)Copy + 16);
            AssignString((ATL.CSimpleStringW*)((nint)thisRef + 20), (ATL.CSimpleStringW*)((nint)Copy + 20));
            int result;
            ATL.CComVariant* ptr;
            ATL.CComVariant* pVariant = (ATL.CComVariant*)((nint)Copy + 24);
            ptr = (ATL.CComVariant*)((nint)thisRef + 24);
            // The VARIANT gets its own identity check in addition to the record-level one before
            // VariantCopy runs.
            if ((nint)ptr != (nint)pVariant)
            {
                result = VariantCopy((tagVARIANT*)ptr, (tagVARIANT*)pVariant);
                // VariantCopy returns an HRESULT, and a negative value is a failure. In that case
                // the destination is marked VT_ERROR (type 10) and holds the failing HRESULT at
                // offset 8 before AtlThrowImpl is called.
                if (result < 0)
                {
                    *(short*)ptr = 10;
                    *(int*)((nint)ptr + 8) = result;
                    AtlThrowImpl(result);
                }
            }
        }
        return thisRef;
    }

    /// <summary>
    /// Empties an automation event map through RemoveAllEntries and then frees its bin table, whose
    /// pointer sits at offset 20. The removal runs while the bins are still allocated. A zero
    /// pointer means nothing is freed.
    /// </summary>
    internal static unsafe void _ArrayDestruct(ATL.CAutomationEventMap* thisRef)
    {
        RemoveAllEntries((ATL.CAutomationEventMapCore*)thisRef);
        uint bins = (uint)(*(int*)((nint)thisRef + 20));
        if (bins != 0)
        {
            free((void*)bins);
        }
    }

    /// <summary>
    /// Follows the same buffer-and-count teardown as the other arrays, using
    /// DestroyCriticalSections for the elements.
    /// </summary>
    internal static unsafe void _ArrayDestruct(ATL.CCriticalSectionArray* thisRef)
    {
        uint data = (uint)(*(int*)thisRef);
        if (data != 0)
        {
            DestroyCriticalSections(data, (uint)(*(int*)((nint)thisRef + 4)));
            free((void*)*(int*)thisRef);
        }
    }

    /// <summary>
    /// Its Construct below leaves offset 20 at zero, so a map whose bin table was never allocated
    /// reaches here without anything to free.
    /// </summary>
    internal static unsafe void _ArrayDestruct(ATL.CEventLevelInfoMap* thisRef)
    {
        RemoveAllEntries((ATL.CEventLevelInfoMapCore*)thisRef);
        uint bins = (uint)(*(int*)((nint)thisRef + 20));
        if (bins != 0)
        {
            free((void*)bins);
        }
    }

    /// <summary>
    /// The same DestroyEventAlerts routine also serves the CSystemEventAlerts array further down.
    /// </summary>
    internal static unsafe void _ArrayDestruct(ATL.CEventAlerts* thisRef)
    {
        uint data = (uint)(*(int*)thisRef);
        if (data != 0)
        {
            DestroyEventAlerts(data, (uint)(*(int*)((nint)thisRef + 4)));
            free((void*)*(int*)thisRef);
        }
    }

    internal static unsafe void _ArrayDestruct(ATL.CStringEventTemplates* thisRef)
    {
        uint data = (uint)(*(int*)thisRef);
        if (data != 0)
        {
            DestroyStringEventTemplates(data, (uint)(*(int*)((nint)thisRef + 4)));
            free((void*)*(int*)thisRef);
        }
    }

    /// <summary>
    /// Reader elements are destroyed with the count at offset 4 before their buffer is released.
    /// </summary>
    internal static unsafe void _ArrayDestruct(CReaderArray* thisRef)
    {
        uint data = (uint)(*(int*)thisRef);
        if (data != 0)
        {
            DestroyReaders(data, (uint)(*(int*)((nint)thisRef + 4)));
            free((void*)*(int*)thisRef);
        }
    }

    /// <summary>
    /// Only the description string at offset 8 needs releasing; the integers at 0 and 4 need no
    /// teardown.
    /// </summary>
    internal static unsafe void Destruct(CDoorEventDescription* thisRef)
    {
        ATL.CStringW* description = (ATL.CStringW*)((nint)thisRef + 8);
        DestroyString((ATL.CSimpleStringW*)description);
    }

    /// <summary>
    /// A zero buffer pointer means the array never held elements, and nothing is destroyed or
    /// freed.
    /// </summary>
    internal static unsafe void _ArrayDestruct(CVariantArray* thisRef)
    {
        uint data = (uint)(*(int*)thisRef);
        if (data != 0)
        {
            DestroyVariants(data, (uint)(*(int*)((nint)thisRef + 4)));
            free((void*)*(int*)thisRef);
        }
    }

    /// <summary>
    /// Both description table kinds are torn down by the same routine through a cast to the common
    /// CEventDescTable.
    /// </summary>
    internal static unsafe void Destruct(Helper.CDoorEventDescTable* thisRef)
    {
        DestroyEventDescTable((Helper.CEventDescTable*)thisRef);
    }

    internal static unsafe void Destruct(Helper.CSystemEventDescTable* thisRef)
    {
        DestroyEventDescTable((Helper.CEventDescTable*)thisRef);
    }

    internal static unsafe void Destruct(ATL.CAutoCriticalSection* thisRef)
    {
        DestroyCriticalSection((ATL.CCriticalSectionCore*)thisRef);
    }

    /// <summary>
    /// RemoveAllEntries runs before the bin table at offset 20 is freed, as in the other map
    /// teardowns.
    /// </summary>
    internal static unsafe void _ArrayDestruct(ATL.CStringMap* thisRef)
    {
        RemoveAllEntries((ATL.CStringMapCore*)thisRef);
        uint bins = (uint)(*(int*)((nint)thisRef + 20));
        if (bins != 0)
        {
            free((void*)bins);
        }
    }

    internal static unsafe void Destruct(std.RequestList* thisRef)
    {
        DestroyRequestList((std.RequestListBase*)thisRef);
    }

    /// <summary>
    /// Monitor point elements are destroyed before their buffer is freed.
    /// </summary>
    internal static unsafe void _ArrayDestruct(ATL.CMonitorPoints* thisRef)
    {
        uint data = (uint)(*(int*)thisRef);
        if (data != 0)
        {
            DestroyMonitorPoints(data, (uint)(*(int*)((nint)thisRef + 4)));
            free((void*)*(int*)thisRef);
        }
    }

    internal static unsafe void _ArrayDestruct(ATL.CReaderFormats* thisRef)
    {
        uint data = (uint)(*(int*)thisRef);
        if (data != 0)
        {
            DestroyReaderFormats(data, (uint)(*(int*)((nint)thisRef + 4)));
            free((void*)*(int*)thisRef);
        }
    }

    /// <summary>
    /// Only the string at offset 0 is released.
    /// </summary>
    internal static unsafe void Destruct(CCommandTempUnlockParameters* thisRef)
    {
        DestroyString((ATL.CSimpleStringW*)thisRef);
    }

    /// <summary>
    /// Delegates to the report definition embedded at offset 8.
    /// </summary>
    internal static unsafe void Destruct(CCommandRequestReportMessagesParameters* thisRef)
    {
        Destruct((CReportDefinition*)((nint)thisRef + 8));
    }

    /// <summary>
    /// Report definitions follow the same pointer-at-0, count-at-4 teardown.
    /// </summary>
    internal static unsafe void _ArrayDestruct(CReportDefinitions* thisRef)
    {
        uint data = (uint)(*(int*)thisRef);
        if (data != 0)
        {
            DestroyReportDefinitions(data, (uint)(*(int*)((nint)thisRef + 4)));
            free((void*)*(int*)thisRef);
        }
    }

    /// <summary>
    /// The panel, controller and keep-alive status records each release only their string at offset
    /// 12.
    /// </summary>
    internal static unsafe void Destruct(CPanelStatus* thisRef)
    {
        ATL.CStringW* text = (ATL.CStringW*)((nint)thisRef + 12);
        DestroyString((ATL.CSimpleStringW*)text);
    }

    internal static unsafe void Destruct(CControllerStatus* thisRef)
    {
        ATL.CStringW* text = (ATL.CStringW*)((nint)thisRef + 12);
        DestroyString((ATL.CSimpleStringW*)text);
    }

    internal static unsafe void Destruct(CDoorsNetClientPrivate* thisRef)
    {
    }

    internal static unsafe void DestructBase(CDoorsNetClientPrivate* thisRef)
    {
    }

    /// <summary>
    /// Handles a SIA point event by matching the (group, event) pair against three configured pairs
    /// in order: offline, local mode, then online. The first match runs its handler and returns. If
    /// no pair matches, nothing happens. Example: if the offline and online pairs were identical,
    /// only the offline branch would run.
    /// </summary>
    internal static unsafe void SiaPointStatusChanged(CDoorsNetClientPrivate* thisRef, uint nEvent, uint nGroup)
    {
        if ((GetSiaPointSetOfflineGroup(thisRef) == nGroup) && (GetSiaPointSetOffline(thisRef) == nEvent))
        {
            TransformAllInputsIntoSiaPoints(thisRef, false, true);
            return;
        }
        if ((GetSiaPointSetLocalModeGroup(thisRef) == nGroup) && (GetSiaPointSetLocalMode(thisRef) == nEvent))
        {
            OnSetSiaPointLocal(thisRef);
            return;
        }
        if ((GetSiaPointSetOnlineGroup(thisRef) == nGroup) && (GetSiaPointSetOnline(thisRef) == nEvent))
        {
            OnSetSiaPointOnline(thisRef);
        }
    }

    /// <summary>
    /// The gateway context's elements are destroyed with DestroyVariants, the same routine
    /// CVariantArray uses.
    /// </summary>
    internal static unsafe void _ArrayDestruct(Helper.CRequestGatewaysContext* thisRef)
    {
        uint data = (uint)(*(int*)thisRef);
        if (data != 0)
        {
            DestroyVariants(data, (uint)(*(int*)((nint)thisRef + 4)));
            free((void*)*(int*)thisRef);
        }
    }

    /// <summary>
    /// Returns true only when the handle holds a ClientAppServer and that object's Connected
    /// property is true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsClientConnected(ClientAppServerManagedComponentHandle* pClientAppServer)
    {
        int result;
        // The null test must come first. A handle made by the parameterless Construct has a null
        // target, and reading Connected through it would throw a NullReferenceException.
        if (((object)GetTarget(pClientAppServer) != null) && Dereference(pClientAppServer).Connected)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Builds a status request for one reader. An invalid reader index is raised through
    /// AtlThrowImpl rather than returned. A null result means only that CCommandSend_PutCommand
    /// returned false.
    /// </summary>
    internal static unsafe baseCommand CreateReaderRequest(CReader* Reader)
    {
        if (!IsReaderIndexValid(Reader))
        {
            AtlThrowImpl(-2125922298);
        }

        Command_Status_RDR _Command_Status_RDR = new Command_Status_RDR();
        // PutCommand receives the string at reader offset 12; the panel and SE builders pass
        // offsets 36 and 44 instead.
        if (!CCommandSend_PutCommand(_Command_Status_RDR, Reader, (ATL.CStringW*)((nint)Reader + 12)))
        {
            return null;
        }

        _Command_Status_RDR.Count = 1;
        // The reader number is stored as a 32-bit integer at offset 28 and cast to short. A stored
        // 70000 would therefore be sent as 4464.
        _Command_Status_RDR.StartReader = (short)(*(int*)((nint)Reader + 28));
        return _Command_Status_RDR;
    }

    /// <summary>
    /// Builds a status request for one panel, starting at the panel number held at reader offset
    /// 40.
    /// </summary>
    internal static unsafe baseCommand CreatePanelRequest(CReader* Reader)
    {
        if (!IsReaderIndexValid(Reader))
        {
            AtlThrowImpl(-2125922298);
        }

        Command_Status_Panels _Command_Status_Panels = new Command_Status_Panels();
        if (!CCommandSend_PutCommand(_Command_Status_Panels, Reader, (ATL.CStringW*)((nint)Reader + 36)))
        {
            return null;
        }

        _Command_Status_Panels.Count = 1;
        _Command_Status_Panels.StartPanel = (short)(*(int*)((nint)Reader + 40));
        return _Command_Status_Panels;
    }

    /// <summary>
    /// Only StatusType is set here, to hardware device status; no reader or panel number is filled
    /// in.
    /// </summary>
    internal static unsafe baseCommand CreateSERequest(CReader* Reader)
    {
        if (!IsReaderIndexValid(Reader))
        {
            AtlThrowImpl(-2125922298);
        }

        var _Command_SPM_IDRequest = new Command_SPM_IDRequest();
        if (!CCommandSend_PutCommand(_Command_SPM_IDRequest, Reader, (ATL.CStringW*)((nint)Reader + 44)))
        {
            return null;
        }

        _Command_SPM_IDRequest.StatusType = Command_SPM_IDRequest.enStatusType.HARDWARE_TYPE_DEVICE_STATUS;
        return _Command_SPM_IDRequest;
    }

    /// <summary>
    /// Switches the reader to standard mode through a mode-change command addressed by the reader
    /// number at offset 28.
    /// </summary>
    internal static unsafe baseCommand CreateSetOnlineRequest(CReader* Reader)
    {
        if (!IsReaderIndexValid(Reader))
        {
            AtlThrowImpl(-2125922298);
        }

        var _Command_RDR_ChgMode = new Command_RDR_ChgMode();
        if (!CCommandSend_PutCommand(_Command_RDR_ChgMode, Reader, (ATL.CStringW*)((nint)Reader + 12)))
        {
            return null;
        }
        _Command_RDR_ChgMode.ReaderNumber = (short)(*(int*)((nint)Reader + 28));
        _Command_RDR_ChgMode.ReaderMode = Command_RDR_ChgMode.enRdrChgModes.RDR_MODE_STANDARD;
        return _Command_RDR_ChgMode;
    }

    /// <summary>
    /// Uses the same mode-change command as above, but asks for controller-locked mode.
    /// </summary>
    internal static unsafe baseCommand CreateTempLockRequest(CReader* Reader)
    {
        if (!IsReaderIndexValid(Reader))
        {
            AtlThrowImpl(-2125922298);
        }

        var _Command_RDR_ChgMode = new Command_RDR_ChgMode();
        if (!CCommandSend_PutCommand(_Command_RDR_ChgMode, Reader, (ATL.CStringW*)((nint)Reader + 12)))
        {
            return null;
        }
        _Command_RDR_ChgMode.ReaderNumber = (short)(*(int*)((nint)Reader + 28));
        _Command_RDR_ChgMode.ReaderMode = Command_RDR_ChgMode.enRdrChgModes.RDR_MODE_CTR_LOCKED;
        return _Command_RDR_ChgMode;
    }

    /// <summary>
    /// Builds a timed unlock. The held-open and pre-alarm times are cast to short, and floor number
    /// and strike time are sent as zero.
    /// </summary>
    internal static unsafe baseCommand CreateTempUnlockRequest(CReader* Reader, int nHelpOpenTime, int nPreAlarmTime)
    {
        if (!IsReaderIndexValid(Reader))
        {
            AtlThrowImpl(-2125922298);
        }

        var _Command_RDR_TempUnlock = new Command_RDR_TempUnlock();
        if (!CCommandSend_PutCommand(_Command_RDR_TempUnlock, Reader, (ATL.CStringW*)((nint)Reader + 12)))
        {
            return null;
        }

        _Command_RDR_TempUnlock.ReaderNumber = (short)(*(int*)((nint)Reader + 28));
        // The cast wraps large values: an nHelpOpenTime of 40000 is sent as -25536.
        _Command_RDR_TempUnlock.HeldOpenTime = (short)nHelpOpenTime;
        _Command_RDR_TempUnlock.PreAlarmTime = (short)nPreAlarmTime;
        _Command_RDR_TempUnlock.FloorNumber = 0;
        _Command_RDR_TempUnlock.StrikeTime = 0;

        return _Command_RDR_TempUnlock;
    }

    /// <summary>
    /// This parameterless overload only switches the reader to temporary-unlock mode through
    /// Command_RDR_ChgMode. It sends no times.
    /// </summary>
    internal static unsafe baseCommand CreateTempUnlockRequest(CReader* Reader)
    {
        if (!IsReaderIndexValid(Reader))
        {
            AtlThrowImpl(-2125922298);
        }

        var _Command_RDR_ChgMode = new Command_RDR_ChgMode();
        if (!CCommandSend_PutCommand(_Command_RDR_ChgMode, Reader, (ATL.CStringW*)((nint)Reader + 12)))
        {
            return null;
        }
        _Command_RDR_ChgMode.ReaderNumber = (short)(*(int*)((nint)Reader + 28));
        _Command_RDR_ChgMode.ReaderMode = Command_RDR_ChgMode.enRdrChgModes.RDR_MODE_TEMP_UNLOCK;
        return _Command_RDR_ChgMode;
    }

    internal static unsafe void _ArrayDestruct(CSystemEventAlerts* thisRef)
    {
        uint data = (uint)(*(int*)thisRef);
        if (data != 0)
        {
            DestroyEventAlerts(data, (uint)(*(int*)((nint)thisRef + 4)));
            free((void*)*(int*)thisRef);
        }
    }

    internal static unsafe void Destruct(CCommands* thisRef)
    {
        DestroyCommandList((ATL.CCommandList*)thisRef);
    }

    internal static unsafe void Destruct(CKeepAliveStatus* thisRef)
    {
        ATL.CStringW* text = (ATL.CStringW*)((nint)thisRef + 12);
        DestroyString((ATL.CSimpleStringW*)text);
    }

    /// <summary>
    /// Each wrapper keeps a GCHandle as a 32-bit integer in its first four bytes. Dereference turns
    /// that integer back into a GCHandle and casts its Target. A slot zeroed by Free makes the
    /// conversion throw InvalidOperationException.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe LoginHandler Dereference(LoginHandlerManagedComponentHandle* thisRef)
    {
        nint target = new IntPtr(*(int*)thisRef);
        GCHandle handle = (GCHandle)target;
        return (LoginHandler)handle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void Free(LoginHandlerManagedComponentHandle* thisRef)
    {
        nint intPtr = new IntPtr(*(int*)thisRef);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)thisRef = 0;
    }

    /// <summary>
    /// Allocates a normal, unpinned GCHandle that keeps managedObject alive until Free is called,
    /// and stores its value in the slot.
    /// </summary>
    internal static unsafe LoginHandlerManagedComponentHandle* Construct(LoginHandlerManagedComponentHandle* thisRef, LoginHandler managedObject)
    {
        IntPtr h = (IntPtr)GCHandle.Alloc(managedObject);
        *(int*)thisRef = (int)h.ToPointer();
        return thisRef;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe TypeManagedComponentHandle* Assign(TypeManagedComponentHandle* thisRef, Type Value)
    {
        nint target = new IntPtr(*(int*)thisRef);
        GCHandle indirect = (GCHandle)target;
        indirect.Target = Value;
        return thisRef;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void Free(TypeManagedComponentHandle* thisRef)
    {
        nint intPtr = new IntPtr(*(int*)thisRef);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)thisRef = 0;
    }

    /// <summary>
    /// Every handle this Construct creates needs one matching Free, or the Type object stays
    /// reachable.
    /// </summary>
    internal static unsafe TypeManagedComponentHandle* Construct(TypeManagedComponentHandle* thisRef, Type managedObject)
    {
        IntPtr h = (IntPtr)GCHandle.Alloc(managedObject);
        *(int*)thisRef = (int)h.ToPointer();
        return thisRef;
    }

    [SecuritySafeCritical]
    internal static unsafe ClientAppServer Dereference(ClientAppServerManagedComponentHandle* thisRef)
    {
        nint target = new IntPtr(*(int*)thisRef);
        GCHandle handle = (GCHandle)target;
        return (ClientAppServer)handle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void Free(ClientAppServerManagedComponentHandle* thisRef)
    {
        nint intPtr = new IntPtr(*(int*)thisRef);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)thisRef = 0;
    }

    /// <summary>
    /// Copy-constructs by allocating a second handle to the same target. The source and the copy
    /// then each own a handle, and each needs its own Free.
    /// </summary>
    [SpecialName]
    internal static unsafe ClientAppServerManagedComponentHandle* Construct(ClientAppServerManagedComponentHandle* ptr, ClientAppServerManagedComponentHandle* Copy)
    {
        nint target = new IntPtr(*(int*)Copy);
        GCHandle indirect = (GCHandle)target;

        IntPtr @value = (IntPtr)GCHandle.Alloc(indirect.Target);
        *(int*)ptr = (int)@value.ToPointer();
        return ptr;
    }

    internal static unsafe ClientAppServerManagedComponentHandle* Construct(ClientAppServerManagedComponentHandle* thisRef, ClientAppServer managedObject)
    {
        IntPtr h = (IntPtr)GCHandle.Alloc(managedObject);
        *(int*)thisRef = (int)h.ToPointer();
        return thisRef;
    }

    /// <summary>
    /// Creates a handle with a null target. IsClientConnected tests for this case before using the
    /// object.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe ClientAppServerManagedComponentHandle* Construct(ClientAppServerManagedComponentHandle* thisRef)
    {
        IntPtr target = (IntPtr)GCHandle.Alloc(null);
        *(int*)thisRef = (int)target.ToPointer();
        return thisRef;
    }

    [SecuritySafeCritical]
    internal static unsafe LoginToken Dereference(LoginTokenManagedComponentHandle* thisRef)
    {
        nint target = new IntPtr(*(int*)thisRef);
        GCHandle handle = (GCHandle)target;
        return (LoginToken)handle.Target;
    }

    /// <summary>
    /// Reads the target exactly as Dereference does; both return null for a handle constructed
    /// without an object.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe LoginToken GetTarget(LoginTokenManagedComponentHandle* thisRef)
    {
        nint target = new IntPtr(*(int*)thisRef);
        GCHandle handle = (GCHandle)target;
        return (LoginToken)handle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe LoginTokenManagedComponentHandle* Assign(LoginTokenManagedComponentHandle* thisRef, LoginToken Value)
    {
        nint target = new IntPtr(*(int*)thisRef);
        GCHandle indirect = (GCHandle)target;
        indirect.Target = Value;
        return thisRef;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void Free(LoginTokenManagedComponentHandle* thisRef)
    {
        nint target = new IntPtr(*(int*)thisRef);
        GCHandle indirect = (GCHandle)target;
        indirect.Free();
        *(int*)thisRef = 0;
    }

    [SpecialName]
    internal static unsafe LoginTokenManagedComponentHandle* Construct(LoginTokenManagedComponentHandle* ptr, LoginTokenManagedComponentHandle* Copy)
    {
        nint target = new IntPtr(*(int*)Copy);
        GCHandle indirect = (GCHandle)target;
        IntPtr @value = (IntPtr)GCHandle.Alloc(indirect.Target);
        *(int*)ptr = (int)@value.ToPointer();
        return ptr;
    }

    internal static unsafe LoginTokenManagedComponentHandle* Construct(LoginTokenManagedComponentHandle* thisRef, LoginToken managedObject)
    {
        IntPtr h = (IntPtr)GCHandle.Alloc(managedObject);
        *(int*)thisRef = (int)h.ToPointer();
        return thisRef;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe LoginTokenManagedComponentHandle* Construct(LoginTokenManagedComponentHandle* thisRef)
    {
        IntPtr target = (IntPtr)GCHandle.Alloc(null);
        *(int*)thisRef = (int)target.ToPointer();
        return thisRef;
    }

    [SecuritySafeCritical]
    internal static unsafe CDoorsNetClientEventHandler Dereference(DoorsNetClientEventHandlerManagedComponentHandle* thisRef)
    {
        nint target = new IntPtr(*(int*)thisRef);
        GCHandle handle = (GCHandle)target;
        return (CDoorsNetClientEventHandler)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe CDoorsNetClientEventHandler GetTarget(DoorsNetClientEventHandlerManagedComponentHandle* thisRef)
    {
        nint target = new IntPtr(*(int*)thisRef);
        GCHandle handle = (GCHandle)target;
        return (CDoorsNetClientEventHandler)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void Free(DoorsNetClientEventHandlerManagedComponentHandle* thisRef)
    {
        nint target = new IntPtr(*(int*)thisRef);
        GCHandle indirect = (GCHandle)target;
        indirect.Free();
        *(int*)thisRef = 0;
    }

    [SpecialName]
    internal static unsafe DoorsNetClientEventHandlerManagedComponentHandle* Construct(DoorsNetClientEventHandlerManagedComponentHandle* ptr, DoorsNetClientEventHandlerManagedComponentHandle* Copy)
    {
        nint target = new IntPtr(*(int*)Copy);
        GCHandle indirect = (GCHandle)target;
        IntPtr @value = (IntPtr)GCHandle.Alloc(indirect.Target);
        *(int*)ptr = (int)@value.ToPointer();
        return ptr;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe DoorsNetClientEventHandlerManagedComponentHandle* Construct(DoorsNetClientEventHandlerManagedComponentHandle* thisRef)
    {
        IntPtr target = (IntPtr)GCHandle.Alloc(null);
        *(int*)thisRef = (int)target.ToPointer();
        return thisRef;
    }

    /// <summary>
    /// Builds an empty event-level map. The fields at 0 to 12 are zero, offset 16 is set to 10, and
    /// the bin pointer at 20 is zero, so teardown skips the free until bins are allocated.
    /// </summary>
    internal static unsafe ATL.CEventLevelInfoMap* Construct(ATL.CEventLevelInfoMap* thisRef)
    {
        *(int*)thisRef = 0;
        *(int*)((nint)thisRef + 4) = 0;
        *(int*)((nint)thisRef + 8) = 0;
        *(int*)((nint)thisRef + 12) = 0;
        *(int*)((nint)thisRef + 16) = 10;
        *(int*)((nint)thisRef + 20) = 0;
        return thisRef;
    }

    /// <summary>
    /// Returns the JavaScriptSerializer held by the handle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe JavaScriptSerializer Dereference(JavaScriptSerializerManagedComponentHandle* thisRef)
    {
        nint target = new IntPtr(*(int*)thisRef);
        GCHandle handle = (GCHandle)target;
        return (JavaScriptSerializer)handle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void Free(JavaScriptSerializerManagedComponentHandle* thisRef)
    {
        nint intPtr = new IntPtr(*(int*)thisRef);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)thisRef = 0;
    }

    [SpecialName]
    internal static unsafe JavaScriptSerializerManagedComponentHandle* Construct(JavaScriptSerializerManagedComponentHandle* ptr, JavaScriptSerializerManagedComponentHandle* Copy)
    {
        nint target = new IntPtr(*(int*)Copy);
        GCHandle indirect = (GCHandle)target;
        IntPtr @value = (IntPtr)GCHandle.Alloc(indirect.Target);

        *(int*)ptr = (int)@value.ToPointer();
        return ptr;
    }
}
