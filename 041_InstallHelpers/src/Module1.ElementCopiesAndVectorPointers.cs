/*
 * Copies native records field by field, copies blocks of array elements, clears and resizes native
 * arrays, and retypes container addresses as pointers to element pointers. gpn and gpp make a
 * single block copy through iaw and pass iaw's non-zero result codes on to dwp. The
 * copy-assignment helpers take a destination and a source and return the destination so calls can
 * chain. Plain int and float fields at fixed offsets are copied directly, while pointer-sized
 * slots go through dpj and base parts through ege. VARIANT heads go through VariantCopy, and
 * embedded arrays are cleared and then refilled. gre resizes a buffer of 4-byte elements whose
 * header keeps the data address at offset 0, the count at 4, the capacity at 8 and the grow-by
 * value at 12.
 */
using System;
using System.Runtime.InteropServices;

partial class Module1
{
    /// <summary>
    /// Copies nElements 8-byte elements from pSrc to pDest with one iaw call. The same byte count
    /// is passed as both the destination size and the copy length, so 3 elements give 24 bytes.
    /// Result codes 0 and 80 return quietly, and every other result is handed to dwp.
    /// </summary>
    internal static unsafe void gpn(LicenseHelpers.CSimpleLicenseData.LicenseGroup* pDest, LicenseHelpers.CSimpleLicenseData.LicenseGroup* pSrc, uint nElements)
    {
        // The product is computed in uint and wraps modulo 2^32. A count of 0x20000000 gives 0
        // bytes, and larger counts give fewer bytes than the elements need.
        uint byteCount = nElements * 8u;
        // Code 12 passes three codes to dwp in order. Codes 22 and 34 pass only the last two of
        // those codes, and any other non-zero result passes only the final one.
        switch (iaw((void*)pDest, byteCount, (void*)pSrc, byteCount))
        {
            case 0:
            case 80:
                return;
            case 12:
                dwp(-2147024882);
                dwp(-2147024809);
                dwp(-2147467259);
                return;
            case 22:
            case 34:
                dwp(-2147024809);
                dwp(-2147467259);
                return;
            default:
                dwp(-2147467259);
                return;
        }
    }
    /// <summary>
    /// Same block copy and result mapping as gpn, but for 4-byte elements, so 5 elements give 20
    /// bytes.
    /// </summary>
    internal static unsafe void gpp(ATL.ay* pDest, ATL.ay* pSrc, uint nElements)
    {
        uint byteCount = nElements * 4u;
        switch (iaw((void*)pDest, byteCount, (void*)pSrc, byteCount))
        {
            case 0:
            case 80:
                return;
            case 12:
                dwp(-2147024882);
                dwp(-2147024809);
                dwp(-2147467259);
                return;
            case 22:
            case 34:
                dwp(-2147024809);
                dwp(-2147467259);
                return;
            default:
                dwp(-2147467259);
                return;
        }
    }
    /// <summary>
    /// Copies 4-byte slots one at a time through dpj instead of the single raw block copy that gpp
    /// makes.
    /// </summary>
    internal static unsafe void gpq(ATL.ay* pDest, ATL.ay* pSrc, uint nElements)
    {
        // A do-while body always runs once, and i is unsigned. Without this guard a zero count
        // would decrement to 0xFFFFFFFF and the loop would run 2^32 times.
        if (0 < nElements)
        {
            ATL.ay* dest = pDest;
            uint i = nElements;
            do
            {
                // The source address is dest plus the fixed distance pSrc - pDest, so both sides
                // advance together. With pDest 0x1000, pSrc 0x2000 and dest 0x1008, the source is
                // 0x2008.
                dpj((ATL.ob*)dest, (ATL.ob*)((long)pSrc - (long)pDest + (long)dest));
                dest = (ATL.ay*)((long)dest + 4);
                --i;
            }
            while (i != 0);
        }
    }
    /// <summary>
    /// Returns true only when the first 4 bytes of the object are zero. The result is marshalled as
    /// a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gpr(ATL.oe* p0)
    {
        return *(int*)p0 == 0;
    }
    /// <summary>
    /// The base part is copied by ege before the fields that follow it. The int at 24 and the int
    /// at 36 are copied as raw values, and the slots at 28 and 32 go through dpj.
    /// </summary>
    internal static unsafe CentralServer.CNetworkData* gps(CentralServer.CNetworkData* pThis, CentralServer.CNetworkData* A_0)
    {
        ege((CentralServer.CResourceData*)pThis, (CentralServer.CResourceData*)A_0);
        *(int*)((long)pThis + 24) = *(int*)((long)A_0 + 24);
        dpj((ATL.ob*)((long)pThis + 28), (ATL.ob*)((long)A_0 + 28));
        dpj((ATL.ob*)((long)pThis + 32), (ATL.ob*)((long)A_0 + 32));
        *(int*)((long)pThis + 36) = *(int*)((long)A_0 + 36);
        return pThis;
    }
    /// <summary>
    /// The VARIANT head is copied only when the two objects differ. The int at offset 16 is copied
    /// in every case, including when an object is assigned to itself.
    /// </summary>
    internal static unsafe CentralServer.CTourRoutePoint* gpt(CentralServer.CTourRoutePoint* pThis, CentralServer.CTourRoutePoint* A_0)
    {
        if (pThis != A_0)
        {
            // VariantCopy reports failure with a negative HRESULT. The destination's type field is
            // then set to 10, the VARIANT error type, and the code is stored at offset 8 before it
            // goes to dwp.
            int num1 = VariantCopy((tagVARIANT*)pThis, (tagVARIANT*)A_0);
            if (num1 < 0)
            {
                *(short*)(pThis + 0) = (short)10;
                *(int*)((long)pThis + 8) = num1;
                dwp(num1);
            }
        }
        *(int*)((long)pThis + 16) = *(int*)((long)A_0 + 16);
        return pThis;
    }
    /// <summary>
    /// Same guarded VARIANT head copy as gpt, followed by two pointer-sized slots at offsets 16 and
    /// 20 passed through dpj.
    /// </summary>
    internal static unsafe CentralServer.CPreset* gpu(CentralServer.CPreset* pThis, CentralServer.CPreset* A_0)
    {
        if (pThis != A_0)
        {
            int num1 = VariantCopy((tagVARIANT*)pThis, (tagVARIANT*)A_0);
            if (num1 < 0)
            {
                *(short*)(pThis + 0) = (short)10;
                *(int*)((long)pThis + 8) = num1;
                dwp(num1);
            }
        }
        dpj((ATL.ob*)((long)pThis + 16), (ATL.ob*)((long)A_0 + 16));
        dpj((ATL.ob*)((long)pThis + 20), (ATL.ob*)((long)A_0 + 20));
        return pThis;
    }
    /// <summary>
    /// Slots at 0, 4 and 8 go through dpj. The ints at 12 to 24 and the float at 28 are copied raw,
    /// the embedded array at 32 is replaced, and the int at 48 is copied last.
    /// </summary>
    internal static unsafe CentralServer.CDeviceDigitalOutputData* gpy(CentralServer.CDeviceDigitalOutputData* pThis, CentralServer.CDeviceDigitalOutputData* A_0)
    {
        dpj((ATL.ob*)pThis, (ATL.ob*)A_0);
        dpj((ATL.ob*)((long)pThis + 4), (ATL.ob*)((long)A_0 + 4));
        dpj((ATL.ob*)((long)pThis + 8), (ATL.ob*)((long)A_0 + 8));
        *(int*)((long)pThis + 12) = *(int*)((long)A_0 + 12);
        *(int*)((long)pThis + 16) = *(int*)((long)A_0 + 16);
        *(int*)((long)pThis + 20) = *(int*)((long)A_0 + 20);
        *(int*)((long)pThis + 24) = *(int*)((long)A_0 + 24);
        *(float*)((long)pThis + 28) = *(float*)((long)A_0 + 28);
        ATL.aab* v0 = (ATL.aab*)((long)pThis + 32);
        ATL.aab* v1 = (ATL.aab*)((long)A_0 + 32);
        // The array at 32 is emptied before gsx refills it. Without this check, assigning an
        // object to itself would clear the source it is about to copy from.
        if (v0 != v1)
        {
            grc(v0, false);
            gsx((ATL.aoi*)v0, (ATL.aoi*)v1);
        }
        *(int*)((long)pThis + 48) = *(int*)((long)A_0 + 48);
        return pThis;
    }
    /// <summary>
    /// Copying starts at offset 4 and leaves the destination's first 4 bytes untouched. Only the
    /// slots at 16 and 52 go through dpj, and every other field up to 72 is copied as a raw int.
    /// </summary>
    internal static unsafe CentralServer.CConnectionData* gpz(CentralServer.CConnectionData* pThis, CentralServer.CConnectionData* A_0)
    {
        *(int*)((long)pThis + 4) = *(int*)((long)A_0 + 4);
        *(int*)((long)pThis + 8) = *(int*)((long)A_0 + 8);
        *(int*)((long)pThis + 12) = *(int*)((long)A_0 + 12);
        dpj((ATL.ob*)((long)pThis + 16), (ATL.ob*)((long)A_0 + 16));
        *(int*)((long)pThis + 20) = *(int*)((long)A_0 + 20);
        *(int*)((long)pThis + 24) = *(int*)((long)A_0 + 24);
        *(int*)((long)pThis + 28) = *(int*)((long)A_0 + 28);
        *(int*)((long)pThis + 32) = *(int*)((long)A_0 + 32);
        *(int*)((long)pThis + 36) = *(int*)((long)A_0 + 36);
        *(int*)((long)pThis + 40) = *(int*)((long)A_0 + 40);
        *(int*)((long)pThis + 44) = *(int*)((long)A_0 + 44);
        *(int*)((long)pThis + 48) = *(int*)((long)A_0 + 48);
        dpj((ATL.ob*)((long)pThis + 52), (ATL.ob*)((long)A_0 + 52));
        *(int*)((long)pThis + 56) = *(int*)((long)A_0 + 56);
        *(int*)((long)pThis + 60) = *(int*)((long)A_0 + 60);
        *(int*)((long)pThis + 64) = *(int*)((long)A_0 + 64);
        *(int*)((long)pThis + 68) = *(int*)((long)A_0 + 68);
        *(int*)((long)pThis + 72) = *(int*)((long)A_0 + 72);
        return pThis;
    }
    /// <summary>
    /// Only the base part is copied through ege, and pThis is returned.
    /// </summary>
    internal static unsafe CentralServer.abr* gqa(CentralServer.abr* pThis, CentralServer.abr* A_0)
    {
        ege((CentralServer.CResourceData*)pThis, (CentralServer.CResourceData*)A_0);
        return pThis;
    }
    /// <summary>
    /// Forwards both objects to hdr, retyped, and returns pThis. gqh and gqn do the same for their
    /// own types.
    /// </summary>
    internal static unsafe std.aat* gqb(std.aat* pThis, std.aat* A_0)
    {
        hdr((std.aaz*)pThis, (std.aaz*)A_0);
        return pThis;
    }
    /// <summary>
    /// Copies the base part through ege, then alternates raw ints at 24 and 32 with dpj slots at 28
    /// and 36.
    /// </summary>
    internal static unsafe CentralServer.CChannelBase2* gqc(CentralServer.CChannelBase2* pThis, CentralServer.CChannelBase2* A_0)
    {
        ege((CentralServer.CResourceData*)pThis, (CentralServer.CResourceData*)A_0);
        *(int*)((long)pThis + 24) = *(int*)((long)A_0 + 24);
        dpj((ATL.ob*)((long)pThis + 28), (ATL.ob*)((long)A_0 + 28));
        *(int*)((long)pThis + 32) = *(int*)((long)A_0 + 32);
        dpj((ATL.ob*)((long)pThis + 36), (ATL.ob*)((long)A_0 + 36));
        return pThis;
    }
    /// <summary>
    /// Two dpj slots at 0 and 4 followed by a raw int at 8.
    /// </summary>
    internal static unsafe CentralServer.CChannelAudioInputData* gqe(CentralServer.CChannelAudioInputData* pThis, CentralServer.CChannelAudioInputData* A_0)
    {
        dpj((ATL.ob*)pThis, (ATL.ob*)A_0);
        dpj((ATL.ob*)((long)pThis + 4), (ATL.ob*)((long)A_0 + 4));
        *(int*)((long)pThis + 8) = *(int*)((long)A_0 + 8);
        return pThis;
    }
    /// <summary>
    /// Treats the whole object as an array. When the two objects differ, it fully clears the
    /// destination with grd and then refills it with gss, the same steps gqu takes.
    /// </summary>
    internal static unsafe CentralServer.CChannelDigitalInputsData* gqf(CentralServer.CChannelDigitalInputsData* pThis, CentralServer.CChannelDigitalInputsData* A_0)
    {
        if (pThis != A_0)
        {
            grd((ATL.aac*)pThis, false);
            gss((ATL.aod*)pThis, (ATL.aod*)A_0);
        }
        return pThis;
    }
    /// <summary>
    /// Changes no memory and returns pThis.
    /// </summary>
    internal static unsafe CentralServer.zo* gqg(CentralServer.zo* pThis, CentralServer.zo* A_0)
    {
        return pThis;
    }
    internal static unsafe std.aav* gqh(std.aav* pThis, std.aav* A_0)
    {
        hdr((std.aaz*)pThis, (std.aaz*)A_0);
        return pThis;
    }
    /// <summary>
    /// Base part through ege, a raw int at 24 and a dpj slot at 28.
    /// </summary>
    internal static unsafe CentralServer.CChannelBase* gqi(CentralServer.CChannelBase* pThis, CentralServer.CChannelBase* A_0)
    {
        ege((CentralServer.CResourceData*)pThis, (CentralServer.CResourceData*)A_0);
        *(int*)((long)pThis + 24) = *(int*)((long)A_0 + 24);
        dpj((ATL.ob*)((long)pThis + 28), (ATL.ob*)((long)A_0 + 28));
        return pThis;
    }
    internal static unsafe CentralServer.zi* gqj(CentralServer.zi* pThis, CentralServer.zi* A_0)
    {
        ege((CentralServer.CResourceData*)pThis, (CentralServer.CResourceData*)A_0);
        return pThis;
    }
    /// <summary>
    /// Each helper of this shape returns the address it was given, unchanged, retyped as a pointer
    /// to element pointers. &amp;*x is simply x, and no memory is read or written.
    /// </summary>
    internal static unsafe CentralServer.CChannelBase** ijx(std.aib* x)
    {
        return (CentralServer.CChannelBase**)&*x;
    }
    internal static unsafe CentralServer.COAuth2AuthProviderData** ijy(std.aid* x)
    {
        return (CentralServer.COAuth2AuthProviderData**)&*x;
    }
    internal static unsafe CentralServer.CSecurityItem** ijz(std.aif* x)
    {
        return (CentralServer.CSecurityItem**)&*x;
    }
    internal static unsafe CentralServer.CConnectionData** ika(std.aih* x)
    {
        return (CentralServer.CConnectionData**)&*x;
    }
    internal static unsafe CentralServer.CServerStorageData** ikb(std.aij* x)
    {
        return (CentralServer.CServerStorageData**)&*x;
    }
    internal static unsafe CentralServer.CServerDirectoryKeyData** ikc(std.ail* x)
    {
        return (CentralServer.CServerDirectoryKeyData**)&*x;
    }
    internal static unsafe CentralServer.CServerStorageDirectoryData** ikd(std.ain* x)
    {
        return (CentralServer.CServerStorageDirectoryData**)&*x;
    }
    internal static unsafe CentralServer.CServerData** ike(std.aip* x)
    {
        return (CentralServer.CServerData**)&*x;
    }
    internal static unsafe CentralServer.CVcaCounterData** ikf(std.air* x)
    {
        return (CentralServer.CVcaCounterData**)&*x;
    }
    internal static unsafe CentralServer.CVariableData** ikg(std.ait* x)
    {
        return (CentralServer.CVariableData**)&*x;
    }
    internal static unsafe CentralServer.CDeviceData** ikh(std.aiv* x)
    {
        return (CentralServer.CDeviceData**)&*x;
    }
    internal static unsafe CentralServer.CUserData** iki(std.aix* x)
    {
        return (CentralServer.CUserData**)&*x;
    }
    internal static unsafe CentralServer.CRelationData** ikj(std.aiz* x)
    {
        return (CentralServer.CRelationData**)&*x;
    }
    internal static unsafe CentralServer.CBinaryData** ikk(std.ajb* x)
    {
        return (CentralServer.CBinaryData**)&*x;
    }
    internal static unsafe CentralServer.CRecordingProfileData** ikl(std.ajd* x)
    {
        return (CentralServer.CRecordingProfileData**)&*x;
    }
    internal static unsafe CentralServer.CRecordingGroupData** ikm(std.ajf* x)
    {
        return (CentralServer.CRecordingGroupData**)&*x;
    }
    internal static unsafe CentralServer.CEventData** ikn(std.ajh* x)
    {
        return (CentralServer.CEventData**)&*x;
    }
    internal static unsafe CentralServer.CActionData** iko(std.ajj* x)
    {
        return (CentralServer.CActionData**)&*x;
    }
    internal static unsafe CentralServer.CEventActionRuleData** ikp(std.ajl* x)
    {
        return (CentralServer.CEventActionRuleData**)&*x;
    }
    internal static unsafe CentralServer.CMapData** ikq(std.ajn* x)
    {
        return (CentralServer.CMapData**)&*x;
    }
    internal static unsafe CentralServer.CMapItemData** ikr(std.ajp* x)
    {
        return (CentralServer.CMapItemData**)&*x;
    }
    internal static unsafe CentralServer.CMailServerData** iks(std.ajr* x)
    {
        return (CentralServer.CMailServerData**)&*x;
    }
    internal static unsafe CentralServer.CLayoutData** ikt(std.ajt* x)
    {
        return (CentralServer.CLayoutData**)&*x;
    }
    internal static unsafe CentralServer.CNetworkData** iku(std.ajv* x)
    {
        return (CentralServer.CNetworkData**)&*x;
    }
    internal static unsafe CentralServer.CVideoWallData** ikv(std.ajx* x)
    {
        return (CentralServer.CVideoWallData**)&*x;
    }
    internal static unsafe CentralServer.CExternalServiceData** ikw(std.ajz* x)
    {
        return (CentralServer.CExternalServiceData**)&*x;
    }
    internal static unsafe CentralServer.CDataSourceData** ikx(std.akb* x)
    {
        return (CentralServer.CDataSourceData**)&*x;
    }
    internal static unsafe CentralServer.CSharedChannelData** iky(std.akd* x)
    {
        return (CentralServer.CSharedChannelData**)&*x;
    }
    internal static unsafe CentralServer.CReportConfigData** ikz(std.akf* x)
    {
        return (CentralServer.CReportConfigData**)&*x;
    }
    internal static unsafe CentralServer.COpcClientConfigData** ila(std.akh* x)
    {
        return (CentralServer.COpcClientConfigData**)&*x;
    }
    internal static unsafe CentralServer.CIndicatorConfigData** ilb(std.akj* x)
    {
        return (CentralServer.CIndicatorConfigData**)&*x;
    }
    internal static unsafe CentralServer.CClientUnitData** ilc(std.akl* x)
    {
        return (CentralServer.CClientUnitData**)&*x;
    }
    /// <summary>
    /// Forwards to gvh with both addresses retyped. Unlike the assignment helpers, there is no
    /// self-check and no clearing first, and gql and gqm follow the same pattern.
    /// </summary>
    internal static unsafe void gqk(ATL.acj* pThis, ATL.acj* Values)
    {
        gvh((ATL.aui*)pThis, (ATL.aui*)Values);
    }
    internal static unsafe void gql(ATL.abv* pThis, ATL.abv* Values)
    {
        gvd((ATL.asc*)pThis, (ATL.asc*)Values);
    }
    internal static unsafe void gqm(ATL.abn* pThis, ATL.abn* Values)
    {
        gur((ATL.arc*)pThis, (ATL.arc*)Values);
    }
    internal static unsafe std.aaw* gqn(std.aaw* pThis, std.aaw* _That)
    {
        hdr((std.aaz*)pThis, (std.aaz*)_That);
        return pThis;
    }
    /// <summary>
    /// Assignment for this array type. When the objects differ, gqw with false releases the
    /// destination's contents and buffer, and gtv then copies the source in.
    /// </summary>
    internal static unsafe ATL.aas* gqo(ATL.aas* pThis, ATL.aas* Array)
    {
        if (pThis != Array)
        {
            gqw(pThis, false);
            gtv((ATL.apl*)pThis, (ATL.apl*)Array);
        }
        return pThis;
    }
    /// <summary>
    /// Same clear-then-copy assignment as gqo, using gqy and gtp.
    /// </summary>
    internal static unsafe ATL.aar* gqp(ATL.aar* pThis, ATL.aar* Array)
    {
        if (pThis != Array)
        {
            gqy(pThis, false);
            gtp((ATL.apk*)pThis, (ATL.apk*)Array);
        }
        return pThis;
    }
    /// <summary>
    /// Same clear-then-copy assignment, using gra and gtj.
    /// </summary>
    internal static unsafe ATL.aaq* gqq(ATL.aaq* pThis, ATL.aaq* Array)
    {
        if (pThis != Array)
        {
            gra(pThis, false);
            gtj((ATL.apj*)pThis, (ATL.apj*)Array);
        }
        return pThis;
    }
    /// <summary>
    /// Returns the given address retyped, like the other pointer helpers.
    /// </summary>
    internal static unsafe CentralServer.CSourceData** iju(std.ahp* x)
    {
        return (CentralServer.CSourceData**)&*x;
    }
    /// <summary>
    /// Copies the first int when the two objects differ and returns pThis.
    /// </summary>
    internal static unsafe afn* gqr(afn* pThis, afn* v)
    {
        if (pThis != v)
        {
            *(int*)(pThis + 0) = *(int*)(v + 0);
        }
        return pThis;
    }
    /// <summary>
    /// Clear-then-copy assignment through grc and gsx. gpy uses these same steps for its embedded
    /// array.
    /// </summary>
    internal static unsafe ATL.aab* gqs(ATL.aab* pThis, ATL.aab* Array)
    {
        if (pThis != Array)
        {
            grc(pThis, false);
            gsx((ATL.aoi*)pThis, (ATL.aoi*)Array);
        }
        return pThis;
    }
    /// <summary>
    /// Calls gss directly with no clearing and no self-check, whereas gqu below clears first.
    /// </summary>
    internal static unsafe void gqt(ATL.aac* pThis, ATL.aac* Values)
    {
        gss((ATL.aod*)pThis, (ATL.aod*)Values);
    }
    /// <summary>
    /// When the objects differ, grd with false empties the destination and gss then fills it from
    /// Array.
    /// </summary>
    internal static unsafe ATL.aac* gqu(ATL.aac* pThis, ATL.aac* Array)
    {
        if (pThis != Array)
        {
            grd(pThis, false);
            gss((ATL.aod*)pThis, (ATL.aod*)Array);
        }
        return pThis;
    }
    /// <summary>
    /// Address retyping only; the same holds for ijw and the il* and im* helpers that follow.
    /// </summary>
    internal static unsafe CentralServer.CDbDataChannel** ijv(std.ahv* x)
    {
        return (CentralServer.CDbDataChannel**)&*x;
    }
    internal static unsafe CentralServer.CResourceData** ijw(std.ahx* x)
    {
        return (CentralServer.CResourceData**)&*x;
    }
    internal static unsafe CentralServer.CChannelBase** ilg(std.aks* x)
    {
        return (CentralServer.CChannelBase**)&*x;
    }
    internal static unsafe CentralServer.COAuth2AuthProviderData** ilh(std.akt* x)
    {
        return (CentralServer.COAuth2AuthProviderData**)&*x;
    }
    internal static unsafe CentralServer.CSecurityItem** ili(std.aku* x)
    {
        return (CentralServer.CSecurityItem**)&*x;
    }
    internal static unsafe CentralServer.CConnectionData** ilj(std.akv* x)
    {
        return (CentralServer.CConnectionData**)&*x;
    }
    internal static unsafe CentralServer.CServerStorageData** ilk(std.akw* x)
    {
        return (CentralServer.CServerStorageData**)&*x;
    }
    internal static unsafe CentralServer.CServerDirectoryKeyData** ill(std.akx* x)
    {
        return (CentralServer.CServerDirectoryKeyData**)&*x;
    }
    internal static unsafe CentralServer.CServerStorageDirectoryData** ilm(std.aky* x)
    {
        return (CentralServer.CServerStorageDirectoryData**)&*x;
    }
    internal static unsafe CentralServer.CServerData** iln(std.akz* x)
    {
        return (CentralServer.CServerData**)&*x;
    }
    internal static unsafe CentralServer.CVcaCounterData** ilo(std.ala* x)
    {
        return (CentralServer.CVcaCounterData**)&*x;
    }
    internal static unsafe CentralServer.CVariableData** ilp(std.alb* x)
    {
        return (CentralServer.CVariableData**)&*x;
    }
    internal static unsafe CentralServer.CDeviceData** ilq(std.alc* x)
    {
        return (CentralServer.CDeviceData**)&*x;
    }
    internal static unsafe CentralServer.CUserData** ilr(std.ald* x)
    {
        return (CentralServer.CUserData**)&*x;
    }
    internal static unsafe CentralServer.CRelationData** ils(std.ale* x)
    {
        return (CentralServer.CRelationData**)&*x;
    }
    internal static unsafe CentralServer.CBinaryData** ilt(std.alf* x)
    {
        return (CentralServer.CBinaryData**)&*x;
    }
    internal static unsafe CentralServer.CRecordingProfileData** ilu(std.alg* x)
    {
        return (CentralServer.CRecordingProfileData**)&*x;
    }
    internal static unsafe CentralServer.CRecordingGroupData** ilv(std.alh* x)
    {
        return (CentralServer.CRecordingGroupData**)&*x;
    }
    internal static unsafe CentralServer.CEventData** ilw(std.ali* x)
    {
        return (CentralServer.CEventData**)&*x;
    }
    internal static unsafe CentralServer.CActionData** ilx(std.alj* x)
    {
        return (CentralServer.CActionData**)&*x;
    }
    internal static unsafe CentralServer.CEventActionRuleData** ily(std.alk* x)
    {
        return (CentralServer.CEventActionRuleData**)&*x;
    }
    internal static unsafe CentralServer.CMapData** ilz(std.all* x)
    {
        return (CentralServer.CMapData**)&*x;
    }
    internal static unsafe CentralServer.CMapItemData** ima(std.alm* x)
    {
        return (CentralServer.CMapItemData**)&*x;
    }
    internal static unsafe CentralServer.CMailServerData** imb(std.aln* x)
    {
        return (CentralServer.CMailServerData**)&*x;
    }
    internal static unsafe CentralServer.CLayoutData** imc(std.alo* x)
    {
        return (CentralServer.CLayoutData**)&*x;
    }
    internal static unsafe CentralServer.CNetworkData** imd(std.alp* x)
    {
        return (CentralServer.CNetworkData**)&*x;
    }
    internal static unsafe CentralServer.CVideoWallData** ime(std.alq* x)
    {
        return (CentralServer.CVideoWallData**)&*x;
    }
    internal static unsafe CentralServer.CExternalServiceData** imf(std.alr* x)
    {
        return (CentralServer.CExternalServiceData**)&*x;
    }
    internal static unsafe CentralServer.CDataSourceData** img(std.als* x)
    {
        return (CentralServer.CDataSourceData**)&*x;
    }
    internal static unsafe CentralServer.CSharedChannelData** imh(std.alt* x)
    {
        return (CentralServer.CSharedChannelData**)&*x;
    }
    internal static unsafe CentralServer.CReportConfigData** imi(std.alu* x)
    {
        return (CentralServer.CReportConfigData**)&*x;
    }
    internal static unsafe CentralServer.COpcClientConfigData** imj(std.alv* x)
    {
        return (CentralServer.COpcClientConfigData**)&*x;
    }
    internal static unsafe CentralServer.CIndicatorConfigData** imk(std.alw* x)
    {
        return (CentralServer.CIndicatorConfigData**)&*x;
    }
    internal static unsafe CentralServer.CClientUnitData** iml(std.alx* x)
    {
        return (CentralServer.CClientUnitData**)&*x;
    }
    /// <summary>
    /// Forwards to gtv with no clearing beforehand.
    /// </summary>
    internal static unsafe void gqv(ATL.aas* pThis, ATL.aas* Values)
    {
        gtv((ATL.apl*)pThis, (ATL.apl*)Values);
    }
    /// <summary>
    /// With bKeepBuffer false, the whole array goes to hkd with 0 and -1. With true, elements are
    /// removed from the end one at a time, so a count of 3 calls gtw at indexes 2, 1 and 0.
    /// </summary>
    internal static unsafe void gqw(ATL.aas* pThis, [MarshalAs(UnmanagedType.U1)] bool bKeepBuffer)
    {
        if (!bKeepBuffer)
        {
            hkd((ATL.apl*)pThis, 0, -1);
        }
        else
        {
            while (true)
            {
                // The count at offset 4 is read again on every pass so the loop sees the value gtw
                // leaves behind. It stops only when that count reads 0.
                uint v1 = (uint)*(int*)((long)pThis + 4);
                if (v1 == 0)
                {
                    break;
                }
                gtw((ATL.apl*)pThis, v1 - 1, 1);
            }
        }
    }
    internal static unsafe void gqx(ATL.aar* pThis, ATL.aar* Values)
    {
        gtp((ATL.apk*)pThis, (ATL.apk*)Values);
    }
    /// <summary>
    /// Same two clearing modes as gqw, releasing through hkc or removing from the end through gtq.
    /// </summary>
    internal static unsafe void gqy(ATL.aar* pThis, [MarshalAs(UnmanagedType.U1)] bool bKeepBuffer)
    {
        if (!bKeepBuffer)
        {
            hkc((ATL.apk*)pThis, 0, -1);
        }
        else
        {
            while (true)
            {
                uint v1 = (uint)*(int*)((long)pThis + 4);
                if (v1 == 0)
                {
                    break;
                }
                gtq((ATL.apk*)pThis, v1 - 1, 1);
            }
        }
    }
    internal static unsafe void gqz(ATL.aaq* pThis, ATL.aaq* Values)
    {
        gtj((ATL.apj*)pThis, (ATL.apj*)Values);
    }
    /// <summary>
    /// Same two clearing modes, releasing through hkb or removing from the end through gtk.
    /// </summary>
    internal static unsafe void gra(ATL.aaq* pThis, [MarshalAs(UnmanagedType.U1)] bool bKeepBuffer)
    {
        if (!bKeepBuffer)
        {
            hkb((ATL.apj*)pThis, 0, -1);
        }
        else
        {
            while (true)
            {
                uint v1 = (uint)*(int*)((long)pThis + 4);
                if (v1 == 0)
                {
                    break;
                }
                gtk((ATL.apj*)pThis, v1 - 1, 1);
            }
        }
    }
    /// <summary>
    /// Address retyping only.
    /// </summary>
    internal static unsafe CentralServer.CSourceData** ild(std.ako* x)
    {
        return (CentralServer.CSourceData**)&*x;
    }
    internal static unsafe void grb(ATL.aab* pThis, ATL.aab* Values)
    {
        gsx((ATL.aoi*)pThis, (ATL.aoi*)Values);
    }
    /// <summary>
    /// Same two modes as gqw. Both gpy and gqs call it with false before refilling an array.
    /// </summary>
    internal static unsafe void grc(ATL.aab* pThis, [MarshalAs(UnmanagedType.U1)] bool bKeepBuffer)
    {
        if (!bKeepBuffer)
        {
            hjs((ATL.aoi*)pThis, 0, -1);
        }
        else
        {
            while (true)
            {
                uint v1 = (uint)*(int*)((long)pThis + 4);
                if (v1 == 0)
                {
                    break;
                }
                gsy((ATL.aoi*)pThis, v1 - 1, 1);
            }
        }
    }
    /// <summary>
    /// Same two modes, releasing through hjr or removing from the end through gst. It is used by
    /// gqf and gqu.
    /// </summary>
    internal static unsafe void grd(ATL.aac* pThis, [MarshalAs(UnmanagedType.U1)] bool bKeepBuffer)
    {
        if (!bKeepBuffer)
        {
            hjr((ATL.aod*)pThis, 0, -1);
        }
        else
        {
            while (true)
            {
                uint v1 = (uint)*(int*)((long)pThis + 4);
                if (v1 == 0)
                {
                    break;
                }
                gst((ATL.aod*)pThis, v1 - 1, 1);
            }
        }
    }
    /// <summary>
    /// Address retyping only; ilf below is the same.
    /// </summary>
    internal static unsafe CentralServer.CDbDataChannel** ile(std.akp* x)
    {
        return (CentralServer.CDbDataChannel**)&*x;
    }
    internal static unsafe CentralServer.CResourceData** ilf(std.akq* x)
    {
        return (CentralServer.CResourceData**)&*x;
    }
    /// <summary>
    /// Sets the element count to nNewSize and returns whether that succeeded. An nGrowBy of -1
    /// leaves the stored grow-by value unchanged.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gre(ATL.jc* pThis, uint nNewSize, int nGrowBy)
    {
        if (nGrowBy != -1)
        {
            *(int*)((long)pThis + 12) = nGrowBy;
        }
        // A new size of 0 passes any existing elements to grg and frees the buffer. The data
        // address, count and capacity are then all zeroed, so a later resize starts from an empty
        // state.
        if (nNewSize == 0)
        {
            int index;
            index = *(int*)pThis;
            if (index != 0)
            {
                grg((uint)index, (uint)*(int*)((long)pThis + 4));
                // The data address is stored as a 32-bit int at offset 0 and is cast back to a
                // pointer for free. The element address sums below are likewise plain int
                // arithmetic.
                free((void*)*(int*)pThis);
                *(int*)pThis = 0;
            }
            *(int*)((long)pThis + 4) = 0;
            *(int*)((long)pThis + 8) = 0;
            return true;
        }
        // When the new size fits the current capacity, no allocation happens and only the slots
        // between the old count and the new count are touched.
        if (nNewSize <= (uint)*(int*)((long)pThis + 8))
        {
            uint nOldElements = (uint)*(int*)((long)pThis + 4);
            if (nNewSize > nOldElements)
            {
                // For growth, with count 2, capacity 8 and new size 5, hio receives data+8 and 3
                // elements.
                hio((int)((ulong)nOldElements * 4) + *(int*)pThis, nNewSize - nOldElements);
            }
            else if (nOldElements > nNewSize)
            {
                // For shrinking, with count 5 and new size 2, grg receives data+8 and the 3
                // removed elements.
                grg((uint)((int)((ulong)nNewSize * 4) + *(int*)pThis), nOldElements - nNewSize);
            }
            *(int*)((long)pThis + 4) = (int)nNewSize;
            return true;
        }
        // Larger sizes are first passed to grf. If grf returns false, the method returns false
        // before the count is changed.
        if (!grf(pThis, nNewSize))
        {
            return false;
        }
        // The count and data address are read only after grf returns, so the new slots are
        // computed from whatever buffer and count grf left. For example, count 3 and new size 10
        // give hio data+12 and 7 elements.
        uint nOldElements2 = (uint)*(int*)((long)pThis + 4);
        int pData = *(int*)pThis;
        hio((int)((ulong)nOldElements2 * 4) + pData, (uint)nNewSize - nOldElements2);
        *(int*)((long)pThis + 4) = (int)nNewSize;
        return true;
    }
}
