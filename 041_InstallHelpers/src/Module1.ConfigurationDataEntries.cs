/*
 * Gives a set of configuration record types their per-field hooks, along with the raw storage
 * routines for the containers that hold those records. Arrays and lists are handled as blocks of
 * 32-bit slots. Construct methods zero the slots. Destroy methods release the buffer in slot 0
 * (slot 5 for lists), usually after a per-type element cleanup. Assign and Append methods resize
 * through a helper, then copy element by element at a fixed byte stride. Field hooks pass an entry
 * and a variant straight to shared helpers such as dxo, dxp, hzh and ijs. A container must be
 * constructed before it is assigned, appended to or destroyed.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Every Save...Numeric wrapper in this file forwards to ijs. This one is the only numeric
    /// wrapper whose name is not tied to a record type.
    /// </summary>
    internal static unsafe void SaveNumericValue(int* Entry, ATL.CComVariant* vVariant)
    {
        ijs(Entry, vVariant);
    }

    /// <summary>
    /// The double entry goes to dxo, the same callee as the ...Value wrappers. dxo is called
    /// elsewhere with int and variant pointers too, so it is overloaded by entry type.
    /// </summary>
    internal static unsafe void SaveDoubleValue(double* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    /// <summary>
    /// The list header is six 32-bit slots. Slots 0 to 3 start at zero, slot 4 keeps nBlockSize,
    /// and slot 5 starts at zero. DestroyList later frees slot 5 only when it is non-zero.
    /// </summary>
    internal static unsafe ATL.aoz* ConstructList(ATL.aoz* c, uint nBlockSize)
    {
        // The slots are written through a reinterpreted int pointer, so the header memory must
        // span at least 24 bytes.
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        fields[4] = (int)nBlockSize;
        fields[5] = 0;
        return c;
    }

    /// <summary>
    /// hjy runs on the header, viewed as ATL.avd, before the slot 5 block is freed, so hjy still
    /// sees that block in place.
    /// </summary>
    internal static unsafe void DestroyList(ATL.aoz* c)
    {
        hjy((ATL.avd*)c);
        int* fields = (int*)c;
        // A zero slot means no block is recorded there, so free is skipped. A list constructed and
        // then destroyed untouched frees nothing.
        if (fields[5] != 0)
        {
            free((void*)fields[5]);
        }
    }

    /// <summary>
    /// The body is empty: both pointers are accepted and ignored, so neither record changes. The
    /// other InitializeData overloads below behave the same way.
    /// </summary>
    internal static unsafe void InitializeData(CentralServer.CRecordingGroupData* c, CentralServer.CRecordingGroupData* pClass)
    {
    }

    internal static unsafe void SaveRecordingGroupValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void SaveRecordingGroupDouble(double* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    /// <summary>
    /// Array headers hold four 32-bit slots. Judging by how the DestroyArray overloads use them,
    /// slot 0 is the element buffer and slot 1 the element count. Zeroing all four yields an empty
    /// array that DestroyArray passes over.
    /// </summary>
    internal static unsafe ATL.apj* ConstructArray(ATL.apj* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    /// <summary>
    /// gtl receives the buffer address and count before free runs, so the element cleanup happens
    /// while the memory is still allocated.
    /// </summary>
    internal static unsafe void DestroyArray(ATL.apj* c)
    {
        int* fields = (int*)c;
        // An empty array, with slot 0 at zero, skips both the cleanup call and the free.
        if (fields[0] != 0)
        {
            gtl((uint)fields[0], (uint)fields[1]);
            free((void*)fields[0]);
        }
    }

    internal static unsafe ATL.apk* ConstructArray(ATL.apk* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    internal static unsafe void DestroyArray(ATL.apk* c)
    {
        int* fields = (int*)c;
        if (fields[0] != 0)
        {
            // gtr receives the buffer and count just as gtl does in the apj overload, and the free
            // follows only afterwards.
            gtr((uint)fields[0], (uint)fields[1]);
            free((void*)fields[0]);
        }
    }

    internal static unsafe ATL.apl* ConstructArray(ATL.apl* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    /// <summary>
    /// The elements are walked here rather than through a helper. Each is 20 bytes, so element i
    /// starts at the buffer plus 20*i, and hdz is called on each with 0 before the whole buffer is
    /// freed. With a count of 3, the calls land at offsets 0, 20 and 40.
    /// </summary>
    internal static unsafe void DestroyArray(ATL.apl* c)
    {
        int* fields = (int*)c;
        if (fields[0] != 0)
        {
            uint count = (uint)fields[1];
            byte* item = (byte*)fields[0];
            // The loop counter is unsigned and compared against the count read once above, so a
            // count of zero runs no iterations.
            for (uint i = 0u; i < count; i++)
            {
                hdz((CentralServer.CChannelHealthStatusData.CStreamRecordingProfiles*)item, 0u);
                item += 20;
            }
            free((void*)fields[0]);
        }
    }

    internal static unsafe ATL.aps* ConstructArray(ATL.aps* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    /// <summary>
    /// This overload only frees the buffer. Unlike the neighbouring overloads, no per-element call
    /// is made first.
    /// </summary>
    internal static unsafe void DestroyArray(ATL.aps* c)
    {
        int* fields = (int*)c;
        if (fields[0] != 0)
        {
            free((void*)fields[0]);
        }
    }

    internal static unsafe ATL.apt* ConstructArray(ATL.apt* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    /// <summary>
    /// Resizes c to the source's count through gua, passing dwp the fixed code if gua returns
    /// false. Each 280-byte element is then copied with gpw. For example, element 2 is copied from
    /// source offset 560 to destination offset 560.
    /// </summary>
    internal static unsafe void AssignArray(ATL.apt* c, ATL.apt* aSrc)
    {
        if (!gua(c, (uint)((int*)aSrc)[1], -1))
        {
            dwp(-2147024882);
        }
        // The count is taken from aSrc again after the resize, matching the size that gua was
        // asked for.
        uint count = (uint)((int*)aSrc)[1];
        byte* from = (byte*)((int*)aSrc)[0];
        // The destination buffer is read only after gua has run, so the copy writes into whatever
        // buffer c holds once resized.
        byte* to = (byte*)((int*)c)[0];
        for (uint i = 0u; i < count; i++)
        {
            // Offsets use unsigned arithmetic (i * 280u) added to byte pointers, so the stride
            // must match the element size exactly.
            gpw((CentralServer.CChannelHealthStatusData*)(to + i * 280u), (CentralServer.CChannelHealthStatusData*)(from + i * 280u));
        }
    }

    internal static unsafe void DestroyArray(ATL.apt* c)
    {
        int* fields = (int*)c;
        if (fields[0] != 0)
        {
            gub((uint)fields[0], (uint)fields[1]);
            free((void*)fields[0]);
        }
    }

    internal static unsafe void InitializeData(CentralServer.CEventData* c, CentralServer.CEventData* pClass)
    {
    }

    internal static unsafe void SaveEventValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    /// <summary>
    /// Writes the int through the enum's storage reinterpreted as an int, so the enum must occupy 4
    /// bytes. No range check is made, so any int value is stored as given; the other AssignEnum
    /// overloads work the same way.
    /// </summary>
    internal static unsafe void AssignEnum(CentralServer.EVENT_TYPE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }

    /// <summary>
    /// hzh receives the first 32-bit word of the ay entry, not the entry's address, and takes the
    /// variant as its first argument.
    /// </summary>
    internal static unsafe void SaveEventText(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    /// <summary>
    /// The entry's address goes to dxp with the variant first, the reverse of the argument order
    /// the Save...Value wrappers use for dxo.
    /// </summary>
    internal static unsafe void LoadEventText(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    /// <summary>
    /// Lays out twelve 32-bit slots: two zeros, then the bin count in slot 2, and the three load
    /// factors as floats in slots 3 to 5. Slot 6 gets -1, slots 7 and 8 get zero, slot 9 gets the
    /// block size, and slots 10 and 11 get zero. gui then receives the same three load factors and
    /// false, after every slot is already set.
    /// </summary>
    internal static unsafe ATL.apw* ConstructMap(ATL.apw* c, uint nBins, float fOptimalLoad, float fLoThreshold, float fHiThreshold, uint nBlockSize)
    {
        int* fields = (int*)c;
        // loads aliases the same memory as fields, so slots 3 to 5 hold float bit patterns, not
        // ints.
        float* loads = (float*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = (int)nBins;
        loads[3] = fOptimalLoad;
        loads[4] = fLoThreshold;
        loads[5] = fHiThreshold;
        // Slot 6 is the only slot in any constructor here seeded with -1 rather than zero or an
        // argument.
        fields[6] = -1;
        fields[7] = 0;
        fields[8] = 0;
        fields[9] = (int)nBlockSize;
        fields[10] = 0;
        fields[11] = 0;
        gui(c, fOptimalLoad, fLoThreshold, fHiThreshold, false);
        return c;
    }

    internal static unsafe void InitializeData(CentralServer.CActionData* c, CentralServer.CActionData* pClass)
    {
    }

    internal static unsafe void SaveActionValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void AssignEnum(CentralServer.ACTION_TYPE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }

    internal static unsafe void SaveActionText(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void LoadActionText(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    internal static unsafe void InitializeData(CentralServer.CEventActionRuleData* c, CentralServer.CEventActionRuleData* pClass)
    {
    }

    internal static unsafe void SaveRuleValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void SaveRuleNumeric(int* Entry, ATL.CComVariant* vVariant)
    {
        ijs(Entry, vVariant);
    }

    internal static unsafe void AssignEnum(CentralServer.CEventActionRuleData.PAUSE_MODE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }

    internal static unsafe void InitializeData(CentralServer.CMapData* c, CentralServer.CMapData* pClass)
    {
    }

    internal static unsafe void SaveMapValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void SaveMapText(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void LoadMapText(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    internal static unsafe void InitializeData(CentralServer.CMapItemData* c, CentralServer.CMapItemData* pClass)
    {
    }

    internal static unsafe void SaveMapItemValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void SaveMapItemText(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void LoadMapItemText(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    internal static unsafe void SaveMapItemNumeric(int* Entry, ATL.CComVariant* vVariant)
    {
        ijs(Entry, vVariant);
    }

    internal static unsafe void InitializeData(CentralServer.CMailServerData* c, CentralServer.CMailServerData* pClass)
    {
    }

    internal static unsafe void SaveMailServerValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void AssignEnum(CentralServer.MAIL_SECURITY_MODE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }

    internal static unsafe void SaveMailServerText(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void LoadMailServerText(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    /// <summary>
    /// The password entry is recast as amf and the variant as CComVariantArray before hgs runs. The
    /// OPC client password fields use the identical pair of casts.
    /// </summary>
    internal static unsafe void SaveMailServerPassword(CentralServer.CPassword* Entry, ATL.CComVariant* vVariant)
    {
        hgs((amf*)Entry, (ATL.CComVariantArray*)vVariant);
    }

    /// <summary>
    /// The load side uses the same two casts with hgr. The entry still comes first in the hgr call,
    /// even though this method takes the variant first.
    /// </summary>
    internal static unsafe void LoadMailServerPassword(ATL.CComVariant* vVariant, CentralServer.CPassword* Entry)
    {
        hgr((amf*)Entry, (ATL.CComVariantArray*)vVariant);
    }

    /// <summary>
    /// Uses the same six-slot layout as the aoz list. SaveViewPortRects and LoadViewPortRects treat
    /// an ATL.abm entry as this list type.
    /// </summary>
    internal static unsafe ATL.ara* ConstructList(ATL.ara* c, uint nBlockSize)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        fields[4] = (int)nBlockSize;
        fields[5] = 0;
        return c;
    }

    /// <summary>
    /// Cleanup goes through hkp, with the header viewed as ATL.avf, and then the slot 5 block is
    /// freed if it is set.
    /// </summary>
    internal static unsafe void DestroyList(ATL.ara* c)
    {
        hkp((ATL.avf*)c);
        int* fields = (int*)c;
        if (fields[5] != 0)
        {
            free((void*)fields[5]);
        }
    }

    internal static unsafe void InitializeData(CentralServer.CLayoutViewPortData* c, CentralServer.CLayoutViewPortData* pClass)
    {
    }

    internal static unsafe void SaveViewPortValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    /// <summary>
    /// The rectangle is passed as ana and the variant as CComVariantArray to hgl.
    /// SaveVideoWallScreenRect makes the identical call.
    /// </summary>
    internal static unsafe void SaveViewPortRect(CRectF* Entry, ATL.CComVariant* vVariant)
    {
        hgl((ana*)Entry, (ATL.CComVariantArray*)vVariant);
    }

    internal static unsafe void LoadViewPortRect(ATL.CComVariant* vVariant, CRectF* Entry)
    {
        hgk((ana*)Entry, (ATL.CComVariantArray*)vVariant);
    }

    internal static unsafe void SaveViewPortNumeric(int* Entry, ATL.CComVariant* vVariant)
    {
        ijs(Entry, vVariant);
    }

    /// <summary>
    /// The abm entry is cast to the ara list type for gye, so an abm field must have the layout
    /// that the ara ConstructList builds.
    /// </summary>
    internal static unsafe void SaveViewPortRects(ATL.abm* Entry, ATL.CComVariant* vVariant)
    {
        gye((ATL.ara*)Entry, vVariant);
    }

    internal static unsafe void LoadViewPortRects(ATL.CComVariant* vVariant, ATL.abm* Entry)
    {
        gyf(vVariant, (ATL.ara*)Entry);
    }

    internal static unsafe ATL.arc* ConstructArray(ATL.arc* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    /// <summary>
    /// Each element is a 72-byte CLayoutViewPortData. hec runs with 0 on each one in turn, and only
    /// then is the buffer freed. With two viewports, the calls hit offsets 0 and 72.
    /// </summary>
    internal static unsafe void DestroyArray(ATL.arc* c)
    {
        int* fields = (int*)c;
        if (fields[0] != 0)
        {
            uint count = (uint)fields[1];
            byte* item = (byte*)fields[0];
            for (uint i = 0u; i < count; i++)
            {
                hec((CentralServer.CLayoutViewPortData*)item, 0u);
                item += 72;
            }
            free((void*)fields[0]);
        }
    }

    internal static unsafe void InitializeData(CentralServer.CVisualLayoutData* c, CentralServer.CVisualLayoutData* pClass)
    {
    }

    internal static unsafe void SaveVisualLayoutValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    /// <summary>
    /// Casts abn to arc, the viewport array whose destructor is above, and forwards it to gyg. The
    /// load side mirrors this with gyh.
    /// </summary>
    internal static unsafe void SaveVisualLayoutViewPorts(ATL.abn* Entry, ATL.CComVariant* vVariant)
    {
        gyg((ATL.arc*)Entry, vVariant);
    }

    internal static unsafe void LoadVisualLayoutViewPorts(ATL.CComVariant* vVariant, ATL.abn* Entry)
    {
        gyh(vVariant, (ATL.arc*)Entry);
    }

    internal static unsafe void InitializeData(CentralServer.CLayoutData* c, CentralServer.CLayoutData* pClass)
    {
    }

    internal static unsafe void SaveLayoutValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe ATL.are* ConstructArray(ATL.are* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    /// <summary>
    /// Follows the same resize-then-copy steps as the apt overload, using guu and gpu, with 24-byte
    /// CPreset elements. Three presets occupy offsets 0, 24 and 48.
    /// </summary>
    internal static unsafe void AssignArray(ATL.are* c, ATL.are* aSrc)
    {
        if (!guu(c, (uint)((int*)aSrc)[1], -1))
        {
            dwp(-2147024882);
        }
        uint count = (uint)((int*)aSrc)[1];
        byte* from = (byte*)((int*)aSrc)[0];
        byte* to = (byte*)((int*)c)[0];
        for (uint i = 0u; i < count; i++)
        {
            gpu((CentralServer.CPreset*)(to + i * 24u), (CentralServer.CPreset*)(from + i * 24u));
        }
    }

    internal static unsafe void DestroyArray(ATL.are* c)
    {
        int* fields = (int*)c;
        if (fields[0] != 0)
        {
            // guv gets the buffer and count before the free, following the same
            // cleanup-then-release order as the other overloads.
            guv((uint)fields[0], (uint)fields[1]);
            free((void*)fields[0]);
        }
    }

    internal static unsafe ATL.arg* ConstructArray(ATL.arg* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    /// <summary>
    /// Resizes through guw, then copies 24-byte CTourRoutePoint elements one at a time with gpt. On
    /// failure, the same fixed code goes to dwp.
    /// </summary>
    internal static unsafe void AssignArray(ATL.arg* c, ATL.arg* aSrc)
    {
        if (!guw(c, (uint)((int*)aSrc)[1], -1))
        {
            dwp(-2147024882);
        }
        uint count = (uint)((int*)aSrc)[1];
        byte* from = (byte*)((int*)aSrc)[0];
        byte* to = (byte*)((int*)c)[0];
        for (uint i = 0u; i < count; i++)
        {
            gpt((CentralServer.CTourRoutePoint*)(to + i * 24u), (CentralServer.CTourRoutePoint*)(from + i * 24u));
        }
    }

    internal static unsafe void DestroyArray(ATL.arg* c)
    {
        int* fields = (int*)c;
        if (fields[0] != 0)
        {
            gux((uint)fields[0], (uint)fields[1]);
            free((void*)fields[0]);
        }
    }

    internal static unsafe ATL.ari* ConstructArray(ATL.ari* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    /// <summary>
    /// The stride here is 28 bytes per CTour. elv copies each one after guy has sized the
    /// destination, so element 4 starts at offset 112.
    /// </summary>
    internal static unsafe void AssignArray(ATL.ari* c, ATL.ari* aSrc)
    {
        if (!guy(c, (uint)((int*)aSrc)[1], -1))
        {
            dwp(-2147024882);
        }
        uint count = (uint)((int*)aSrc)[1];
        byte* from = (byte*)((int*)aSrc)[0];
        byte* to = (byte*)((int*)c)[0];
        for (uint i = 0u; i < count; i++)
        {
            elv((CentralServer.CTour*)(to + i * 28u), (CentralServer.CTour*)(from + i * 28u));
        }
    }

    internal static unsafe void DestroyArray(ATL.ari* c)
    {
        int* fields = (int*)c;
        if (fields[0] != 0)
        {
            guz((uint)fields[0], (uint)fields[1]);
            free((void*)fields[0]);
        }
    }

    internal static unsafe void InitializeData(CentralServer.CNetworkData* c, CentralServer.CNetworkData* pClass)
    {
    }

    internal static unsafe void SaveNetworkValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void SaveNetworkText(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void LoadNetworkText(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    internal static unsafe ATL.arp* ConstructArray(ATL.arp* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    /// <summary>
    /// There is no explicit free here. gva, the same sizing call that AppendArray uses, is asked
    /// for zero elements with the same -1 argument, and that call is the whole teardown.
    /// </summary>
    internal static unsafe void DestroyArray(ATL.arp* c)
    {
        gva(c, 0u, -1);
    }

    /// <summary>
    /// Grows c to the size gvl derives from its current count and the source count. It then copies
    /// each 40-byte CNetworkData from aSrc into the slots after the existing ones, using gps. It
    /// returns the old count, which is the index of the first appended element. If c held 3 entries
    /// and aSrc held 2, copies go to byte offsets 120 and 160 and the result is 3.
    /// </summary>
    internal static unsafe uint AppendArray(ATL.arp* c, ATL.arp* aSrc)
    {
        // Read before the resize, so both the write position and the return value reflect the
        // count before anything is appended.
        uint oldCount = (uint)((int*)c)[1];
        if (!gva(c, gvl(oldCount, (uint)((int*)aSrc)[1]), -1))
        {
            dwp(-2147024882);
        }
        uint count = (uint)((int*)aSrc)[1];
        byte* from = (byte*)((int*)aSrc)[0];
        // The destination base is read after the resize and then advanced past the old elements,
        // oldCount * 40 bytes in.
        byte* to = (byte*)((int*)c)[0] + oldCount * 40u;
        for (uint i = 0u; i < count; i++)
        {
            gps((CentralServer.CNetworkData*)(to + i * 40u), (CentralServer.CNetworkData*)(from + i * 40u));
        }
        return oldCount;
    }

    internal static unsafe void InitializeData(CentralServer.CSequenceLayoutData* c, CentralServer.CSequenceLayoutData* pClass)
    {
    }

    internal static unsafe void SaveSequenceLayoutValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    /// <summary>
    /// The visual layout entry becomes aet and the variant becomes CComVariantArray for eth.
    /// Loading uses etg with the same casts.
    /// </summary>
    internal static unsafe void SaveSequenceLayoutItem(CentralServer.CVisualLayoutData* Entry, ATL.CComVariant* vVariant)
    {
        eth((aet*)Entry, (ATL.CComVariantArray*)vVariant);
    }

    internal static unsafe void LoadSequenceLayoutItem(ATL.CComVariant* vVariant, CentralServer.CVisualLayoutData* Entry)
    {
        etg((aet*)Entry, (ATL.CComVariantArray*)vVariant);
    }

    internal static unsafe ATL.asa* ConstructArray(ATL.asa* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    internal static unsafe void DestroyArray(ATL.asa* c)
    {
        int* fields = (int*)c;
        if (fields[0] != 0)
        {
            gvc((uint)fields[0], (uint)fields[1]);
            free((void*)fields[0]);
        }
    }

    internal static unsafe void InitializeData(CentralServer.CVideoWallScreenData* c, CentralServer.CVideoWallScreenData* pClass)
    {
    }

    internal static unsafe void SaveVideoWallScreenValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void SaveVideoWallScreenText(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void LoadVideoWallScreenText(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    internal static unsafe void SaveVideoWallScreenRect(CRectF* Entry, ATL.CComVariant* vVariant)
    {
        hgl((ana*)Entry, (ATL.CComVariantArray*)vVariant);
    }

    internal static unsafe void LoadVideoWallScreenRect(ATL.CComVariant* vVariant, CRectF* Entry)
    {
        hgk((ana*)Entry, (ATL.CComVariantArray*)vVariant);
    }

    /// <summary>
    /// The asa array goes to gyk without a cast, unlike the abn and abv wrappers, which recast
    /// their entry first.
    /// </summary>
    internal static unsafe void SaveVideoWallScreenList(ATL.asa* Entry, ATL.CComVariant* vVariant)
    {
        gyk(Entry, vVariant);
    }

    internal static unsafe void LoadVideoWallScreenList(ATL.CComVariant* vVariant, ATL.asa* Entry)
    {
        gyl(vVariant, Entry);
    }

    internal static unsafe ATL.asc* ConstructArray(ATL.asc* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    internal static unsafe void DestroyArray(ATL.asc* c)
    {
        int* fields = (int*)c;
        if (fields[0] != 0)
        {
            gve((uint)fields[0], (uint)fields[1]);
            free((void*)fields[0]);
        }
    }

    internal static unsafe void InitializeData(CentralServer.CVideoWallData* c, CentralServer.CVideoWallData* pClass)
    {
    }

    internal static unsafe void SaveVideoWallValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    /// <summary>
    /// An abv entry is handled as the asc array constructed above and passed to gym; loading
    /// mirrors this with gyn.
    /// </summary>
    internal static unsafe void SaveVideoWallScreens(ATL.abv* Entry, ATL.CComVariant* vVariant)
    {
        gym((ATL.asc*)Entry, vVariant);
    }

    internal static unsafe void LoadVideoWallScreens(ATL.CComVariant* vVariant, ATL.abv* Entry)
    {
        gyn(vVariant, (ATL.asc*)Entry);
    }

    internal static unsafe void InitializeData(CentralServer.CExternalServiceData* c, CentralServer.CExternalServiceData* pClass)
    {
    }

    internal static unsafe void SaveExternalServiceValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void SaveExternalServiceText(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void LoadExternalServiceText(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    /// <summary>
    /// Casts aaa to amk for gwa, and gwb mirrors this on load.
    /// </summary>
    internal static unsafe void SaveExternalServiceList(ATL.aaa* Entry, ATL.CComVariant* vVariant)
    {
        gwa((ATL.amk*)Entry, vVariant);
    }

    internal static unsafe void LoadExternalServiceList(ATL.CComVariant* vVariant, ATL.aaa* Entry)
    {
        gwb(vVariant, (ATL.amk*)Entry);
    }

    internal static unsafe void SaveExternalServiceNumeric(int* Entry, ATL.CComVariant* vVariant)
    {
        ijs(Entry, vVariant);
    }

    internal static unsafe void InitializeData(CentralServer.CDataSourceData* c, CentralServer.CDataSourceData* pClass)
    {
    }

    internal static unsafe void SaveDataSourceValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    /// <summary>
    /// Here dxo receives a variant as the entry, so this field is itself held as a variant.
    /// </summary>
    internal static unsafe void SaveDataSourceVariant(ATL.CComVariant* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void LoadDataSourceVariant(ATL.CComVariant* vVariant, ATL.CComVariant* Entry)
    {
        dxp(vVariant, Entry);
    }

    internal static unsafe ATL.asp* ConstructArray(ATL.asp* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    /// <summary>
    /// Same append steps as the arp overload, but sized through gvf, and copying 48-byte
    /// CBackupFileData elements with eny. Appending to an empty array starts writing at offset 0
    /// and returns 0.
    /// </summary>
    internal static unsafe uint AppendArray(ATL.asp* c, ATL.asp* aSrc)
    {
        uint oldCount = (uint)((int*)c)[1];
        if (!gvf(c, gvl(oldCount, (uint)((int*)aSrc)[1]), -1))
        {
            dwp(-2147024882);
        }
        uint count = (uint)((int*)aSrc)[1];
        byte* from = (byte*)((int*)aSrc)[0];
        byte* to = (byte*)((int*)c)[0] + oldCount * 48u;
        for (uint i = 0u; i < count; i++)
        {
            eny((CentralServer.CBackupFileData*)(to + i * 48u), (CentralServer.CBackupFileData*)(from + i * 48u));
        }
        return oldCount;
    }

    /// <summary>
    /// Unlike the arp overload, which tears down through its sizing call, this one runs gvg on the
    /// elements and then frees the buffer directly.
    /// </summary>
    internal static unsafe void DestroyArray(ATL.asp* c)
    {
        int* fields = (int*)c;
        if (fields[0] != 0)
        {
            gvg((uint)fields[0], (uint)fields[1]);
            free((void*)fields[0]);
        }
    }

    internal static unsafe void InitializeData(CentralServer.CSharedChannelData* c, CentralServer.CSharedChannelData* pClass)
    {
    }

    internal static unsafe void SaveSharedChannelValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void SaveSharedChannelVariant(ATL.CComVariant* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void LoadSharedChannelVariant(ATL.CComVariant* vVariant, ATL.CComVariant* Entry)
    {
        dxp(vVariant, Entry);
    }

    internal static unsafe void InitializeData(CentralServer.CReportConfigData* c, CentralServer.CReportConfigData* pClass)
    {
    }

    internal static unsafe void SaveReportConfigValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void AssignEnum(CentralServer.REPORT_TYPE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }

    internal static unsafe void SaveReportConfigNumeric(int* Entry, ATL.CComVariant* vVariant)
    {
        ijs(Entry, vVariant);
    }

    internal static unsafe void SaveReportConfigText(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void LoadReportConfigText(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    internal static unsafe void AssignEnum(CentralServer.REPORT_DATE_RANGE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }

    internal static unsafe void AssignEnum(CentralServer.REPORT_EXECUTION_INTERVAL* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }

    internal static unsafe void InitializeData(CentralServer.COpcClientConfigData* c, CentralServer.COpcClientConfigData* pClass)
    {
    }

    internal static unsafe void SaveOpcClientValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void SaveOpcClientNumeric(int* Entry, ATL.CComVariant* vVariant)
    {
        ijs(Entry, vVariant);
    }

    internal static unsafe void SaveOpcClientText(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void LoadOpcClientText(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    internal static unsafe void SaveOpcClientPassword(CentralServer.CPassword* Entry, ATL.CComVariant* vVariant)
    {
        hgs((amf*)Entry, (ATL.CComVariantArray*)vVariant);
    }

    internal static unsafe void LoadOpcClientPassword(ATL.CComVariant* vVariant, CentralServer.CPassword* Entry)
    {
        hgr((amf*)Entry, (ATL.CComVariantArray*)vVariant);
    }

    internal static unsafe void InitializeData(CentralServer.CIndicatorStateData* c, CentralServer.CIndicatorStateData* pClass)
    {
    }

    internal static unsafe void SaveIndicatorStateValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void SaveIndicatorStateText(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void LoadIndicatorStateText(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    internal static unsafe ATL.aui* ConstructArray(ATL.aui* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    internal static unsafe void DestroyArray(ATL.aui* c)
    {
        int* fields = (int*)c;
        if (fields[0] != 0)
        {
            gvi((uint)fields[0], (uint)fields[1]);
            free((void*)fields[0]);
        }
    }

    internal static unsafe void InitializeData(CentralServer.CIndicatorConfigData* c, CentralServer.CIndicatorConfigData* pClass)
    {
    }

    internal static unsafe void SaveIndicatorConfigValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void SaveIndicatorStates(ATL.acj* Entry, ATL.CComVariant* vVariant)
    {
        gyq((ATL.aui*)Entry, vVariant);
    }

    internal static unsafe void LoadIndicatorStates(ATL.CComVariant* vVariant, ATL.acj* Entry)
    {
        gyr(vVariant, (ATL.aui*)Entry);
    }

    /// <summary>
    /// A bool field is loaded through the same dxp used for variants and text, so dxp also has an
    /// overload for bool pointers.
    /// </summary>
    internal static unsafe void LoadIndicatorConfigFlag(ATL.CComVariant* vVariant, bool* Entry)
    {
        dxp(vVariant, Entry);
    }

    internal static unsafe void InitializeData(CentralServer.CClientUnitData* c, CentralServer.CClientUnitData* pClass)
    {
    }

    internal static unsafe void SaveClientUnitValue(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void AssignEnum(CentralServer.CLIENT_UNIT_TYPE.Enum* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }

    internal static unsafe void SaveClientUnitText(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void LoadClientUnitText(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    /// <summary>
    /// Returns the same address typed as void**, for calls that expect a generic pointer-to-pointer
    /// out parameter. Nothing is copied or converted.
    /// </summary>
    internal static unsafe void** AsUnknownPointer(IDXGIFactory1** pp)
    {
        return (void**)pp;
    }

    /// <summary>
    /// Reads the first 32 bits of the value and hands nResult to dwp only when they are zero;
    /// otherwise the method does nothing. The three overloads differ only in the pointer type they
    /// accept.
    /// </summary>
    internal static unsafe void VerifyFound(ATL.aco* Value, int nResult)
    {
        if (*(int*)Value == 0)
        {
            dwp(nResult);
        }
    }

    internal static unsafe void VerifyFound(ATL.hq* Value, int nResult)
    {
        if (*(int*)Value == 0)
        {
            dwp(nResult);
        }
    }

    internal static unsafe void VerifyFound(ATL.acp* Value, int nResult)
    {
        if (*(int*)Value == 0)
        {
            dwp(nResult);
        }
    }

    /// <summary>
    /// Zeroes the four header slots, so GetArraySize reports 0 until something fills slot 1.
    /// </summary>
    internal static unsafe ATL.aul* ConstructArray(ATL.aul* c)
    {
        int* fields = (int*)c;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        return c;
    }

    /// <summary>
    /// Returns slot 1, the same count slot the DestroyArray loops read, with the stored int
    /// reinterpreted as uint.
    /// </summary>
    internal static unsafe uint GetArraySize(ATL.aul* c)
    {
        return (uint)((int*)c)[1];
    }
}
