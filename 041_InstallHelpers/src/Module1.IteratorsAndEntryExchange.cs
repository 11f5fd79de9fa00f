/*
 * Gives typed access to raw native memory through three groups of helpers. The first group casts
 * between container, iterator and element-slot pointer types. The second works on arrays and hash
 * maps whose fields are read and written at fixed byte offsets. The third moves int-sized entries
 * to and from CComVariant values. Pointers are stored and compared as 4-byte int fields, so every
 * offset below assumes that width: arrays keep their data pointer at offset 0 and their count at
 * offset 4, and maps keep six ints at offsets 0 through 20. An Initialize call must come before
 * any other call on the same object, and failures are reported by calling dwp with an error code
 * rather than by returning a status.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Reads memory once: returns the element pointer stored in the first slot of c.
    /// ToElementPointer only recasts the slot address, but this reads through it, so c must address
    /// a valid slot. Every GetElement overload below follows the same single-read pattern for its
    /// element type.
    /// </summary>
    internal static unsafe CentralServer.CServerDirectoryKeyData* GetElement(std.agk* c)
    {
        return *(CentralServer.CServerDirectoryKeyData**)c;
    }

    /// <summary>
    /// A pure reinterpretation: the same address comes back typed as std.aio and nothing is read.
    /// It therefore works even for a position that holds no element. Every ToIterator overload here
    /// is this same kind of cast between two std types.
    /// </summary>
    internal static unsafe std.aio* ToIterator(std.ain* c)
    {
        return (std.aio*)c;
    }

    internal static unsafe CentralServer.CServerStorageDirectoryData* GetElement(std.agl* c)
    {
        return *(CentralServer.CServerStorageDirectoryData**)c;
    }

    internal static unsafe std.aiq* ToIterator(std.aip* c)
    {
        return (std.aiq*)c;
    }

    internal static unsafe CentralServer.CServerData* GetElement(std.agm* c)
    {
        return *(CentralServer.CServerData**)c;
    }

    internal static unsafe std.ais* ToIterator(std.air* c)
    {
        return (std.ais*)c;
    }

    internal static unsafe CentralServer.CVcaCounterData* GetElement(std.agn* c)
    {
        return *(CentralServer.CVcaCounterData**)c;
    }

    internal static unsafe std.aiu* ToIterator(std.ait* c)
    {
        return (std.aiu*)c;
    }

    internal static unsafe CentralServer.CVariableData* GetElement(std.ago* c)
    {
        return *(CentralServer.CVariableData**)c;
    }

    internal static unsafe std.aiw* ToIterator(std.aiv* c)
    {
        return (std.aiw*)c;
    }

    internal static unsafe CentralServer.CDeviceData* GetElement(std.agp* c)
    {
        return *(CentralServer.CDeviceData**)c;
    }

    internal static unsafe std.aiy* ToIterator(std.aix* c)
    {
        return (std.aiy*)c;
    }

    internal static unsafe CentralServer.CUserData* GetElement(std.agq* c)
    {
        return *(CentralServer.CUserData**)c;
    }

    internal static unsafe std.aja* ToIterator(std.aiz* c)
    {
        return (std.aja*)c;
    }

    internal static unsafe CentralServer.CRelationData* GetElement(std.agr* c)
    {
        return *(CentralServer.CRelationData**)c;
    }

    internal static unsafe std.ajc* ToIterator(std.ajb* c)
    {
        return (std.ajc*)c;
    }

    internal static unsafe CentralServer.CBinaryData* GetElement(std.ags* c)
    {
        return *(CentralServer.CBinaryData**)c;
    }

    internal static unsafe std.aje* ToIterator(std.ajd* c)
    {
        return (std.aje*)c;
    }

    internal static unsafe CentralServer.CRecordingProfileData* GetElement(std.agt* c)
    {
        return *(CentralServer.CRecordingProfileData**)c;
    }

    internal static unsafe std.ajg* ToIterator(std.ajf* c)
    {
        return (std.ajg*)c;
    }

    internal static unsafe CentralServer.CRecordingGroupData* GetElement(std.agu* c)
    {
        return *(CentralServer.CRecordingGroupData**)c;
    }

    internal static unsafe std.aji* ToIterator(std.ajh* c)
    {
        return (std.aji*)c;
    }

    internal static unsafe CentralServer.CEventData* GetElement(std.agv* c)
    {
        return *(CentralServer.CEventData**)c;
    }

    internal static unsafe std.ajk* ToIterator(std.ajj* c)
    {
        return (std.ajk*)c;
    }

    internal static unsafe CentralServer.CActionData* GetElement(std.agw* c)
    {
        return *(CentralServer.CActionData**)c;
    }

    internal static unsafe std.ajm* ToIterator(std.ajl* c)
    {
        return (std.ajm*)c;
    }

    internal static unsafe CentralServer.CEventActionRuleData* GetElement(std.agx* c)
    {
        return *(CentralServer.CEventActionRuleData**)c;
    }

    internal static unsafe std.ajo* ToIterator(std.ajn* c)
    {
        return (std.ajo*)c;
    }

    internal static unsafe CentralServer.CMapData* GetElement(std.agy* c)
    {
        return *(CentralServer.CMapData**)c;
    }

    internal static unsafe std.ajq* ToIterator(std.ajp* c)
    {
        return (std.ajq*)c;
    }

    internal static unsafe CentralServer.CMapItemData* GetElement(std.agz* c)
    {
        return *(CentralServer.CMapItemData**)c;
    }

    internal static unsafe std.ajs* ToIterator(std.ajr* c)
    {
        return (std.ajs*)c;
    }

    internal static unsafe CentralServer.CMailServerData* GetElement(std.aha* c)
    {
        return *(CentralServer.CMailServerData**)c;
    }

    internal static unsafe std.aju* ToIterator(std.ajt* c)
    {
        return (std.aju*)c;
    }

    internal static unsafe CentralServer.CLayoutData* GetElement(std.ahb* c)
    {
        return *(CentralServer.CLayoutData**)c;
    }

    internal static unsafe std.ajw* ToIterator(std.ajv* c)
    {
        return (std.ajw*)c;
    }

    internal static unsafe CentralServer.CNetworkData* GetElement(std.ahc* c)
    {
        return *(CentralServer.CNetworkData**)c;
    }

    internal static unsafe std.ajy* ToIterator(std.ajx* c)
    {
        return (std.ajy*)c;
    }

    internal static unsafe CentralServer.CVideoWallData* GetElement(std.ahd* c)
    {
        return *(CentralServer.CVideoWallData**)c;
    }

    internal static unsafe std.aka* ToIterator(std.ajz* c)
    {
        return (std.aka*)c;
    }

    internal static unsafe CentralServer.CExternalServiceData* GetElement(std.ahe* c)
    {
        return *(CentralServer.CExternalServiceData**)c;
    }

    internal static unsafe std.akc* ToIterator(std.akb* c)
    {
        return (std.akc*)c;
    }

    internal static unsafe CentralServer.CDataSourceData* GetElement(std.ahf* c)
    {
        return *(CentralServer.CDataSourceData**)c;
    }

    internal static unsafe std.ake* ToIterator(std.akd* c)
    {
        return (std.ake*)c;
    }

    internal static unsafe CentralServer.CSharedChannelData* GetElement(std.ahg* c)
    {
        return *(CentralServer.CSharedChannelData**)c;
    }

    internal static unsafe std.akg* ToIterator(std.akf* c)
    {
        return (std.akg*)c;
    }

    internal static unsafe CentralServer.CReportConfigData* GetElement(std.ahh* c)
    {
        return *(CentralServer.CReportConfigData**)c;
    }

    internal static unsafe std.aki* ToIterator(std.akh* c)
    {
        return (std.aki*)c;
    }

    internal static unsafe CentralServer.COpcClientConfigData* GetElement(std.ahi* c)
    {
        return *(CentralServer.COpcClientConfigData**)c;
    }

    internal static unsafe std.akk* ToIterator(std.akj* c)
    {
        return (std.akk*)c;
    }

    internal static unsafe CentralServer.CIndicatorConfigData* GetElement(std.ahj* c)
    {
        return *(CentralServer.CIndicatorConfigData**)c;
    }

    internal static unsafe std.akm* ToIterator(std.akl* c)
    {
        return (std.akm*)c;
    }

    internal static unsafe CentralServer.CClientUnitData* GetElement(std.ahk* c)
    {
        return *(CentralServer.CClientUnitData**)c;
    }

    /// <summary>
    /// Compares the interface pointer held at offset 0 of c with pT by address only; the method
    /// makes no call on either pointer. MarshalAs U1 makes the result travel as a single byte when
    /// marshaled.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualsPointer(ATL.adc* c, ID3D11Device* pT)
    {
        return *(ID3D11Device**)c == pT;
    }

    /// <summary>
    /// Zeroes the first 4-byte field of c without calling anything on the value it held. It returns
    /// c so the call can be chained.
    /// </summary>
    internal static unsafe ATL.adj* ClearPointer(ATL.adj* c)
    {
        *(int*)c = 0;
        return c;
    }

    /// <summary>
    /// Uses the same address-only comparison as the ID3D11Device overload, here for an IDXGIAdapter
    /// pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualsPointer(ATL.adp* c, IDXGIAdapter* pT)
    {
        return *(IDXGIAdapter**)c == pT;
    }

    /// <summary>
    /// The body is empty, so a call has no effect whatever the argument, null included. The aet,
    /// afw, afx and afz overloads are all empty in the same way.
    /// </summary>
    internal static unsafe void NoOperation(aet* c)
    {
    }

    /// <summary>
    /// From here, each element kind gets a ToIterator cast followed by a ToElementPointer cast on a
    /// related std type. Both return the incoming address unchanged.
    /// </summary>
    internal static unsafe std.ahq* ToIterator(std.ako* c)
    {
        return (std.ahq*)c;
    }

    /// <summary>
    /// Returns the address of the element slot, not the element itself. Callers read *result to get
    /// the CSourceData pointer, or write through it to replace that pointer. Example: a slot at
    /// address a that holds pointer p gives result a, and *result is p.
    /// </summary>
    internal static unsafe CentralServer.CSourceData** ToElementPointer(std.ahp* c)
    {
        return (CentralServer.CSourceData**)c;
    }

    internal static unsafe std.ahw* ToIterator(std.akp* c)
    {
        return (std.ahw*)c;
    }

    internal static unsafe CentralServer.CDbDataChannel** ToElementPointer(std.ahv* c)
    {
        return (CentralServer.CDbDataChannel**)c;
    }

    internal static unsafe void NoOperation(afw* c)
    {
    }

    internal static unsafe void NoOperation(afx* c)
    {
    }

    internal static unsafe std.ahy* ToIterator(std.akq* c)
    {
        return (std.ahy*)c;
    }

    internal static unsafe CentralServer.CResourceData** ToElementPointer(std.ahx* c)
    {
        return (CentralServer.CResourceData**)c;
    }

    internal static unsafe std.aia* ToIterator(std.akr* c)
    {
        return (std.aia*)c;
    }

    internal static unsafe CentralServer.IObjectData** ToElementPointer(std.ahz* c)
    {
        return (CentralServer.IObjectData**)c;
    }

    internal static unsafe void NoOperation(afz* c)
    {
    }

    internal static unsafe std.aic* ToIterator(std.aks* c)
    {
        return (std.aic*)c;
    }

    internal static unsafe CentralServer.CChannelBase** ToElementPointer(std.aib* c)
    {
        return (CentralServer.CChannelBase**)c;
    }

    internal static unsafe std.aie* ToIterator(std.akt* c)
    {
        return (std.aie*)c;
    }

    internal static unsafe CentralServer.COAuth2AuthProviderData** ToElementPointer(std.aid* c)
    {
        return (CentralServer.COAuth2AuthProviderData**)c;
    }

    internal static unsafe std.aig* ToIterator(std.aku* c)
    {
        return (std.aig*)c;
    }

    internal static unsafe CentralServer.CSecurityItem** ToElementPointer(std.aif* c)
    {
        return (CentralServer.CSecurityItem**)c;
    }

    internal static unsafe std.aii* ToIterator(std.akv* c)
    {
        return (std.aii*)c;
    }

    internal static unsafe CentralServer.CConnectionData** ToElementPointer(std.aih* c)
    {
        return (CentralServer.CConnectionData**)c;
    }

    internal static unsafe std.aik* ToIterator(std.akw* c)
    {
        return (std.aik*)c;
    }

    internal static unsafe CentralServer.CServerStorageData** ToElementPointer(std.aij* c)
    {
        return (CentralServer.CServerStorageData**)c;
    }

    internal static unsafe std.aim* ToIterator(std.akx* c)
    {
        return (std.aim*)c;
    }

    /// <summary>
    /// For this element kind, GetElement(std.agk) returns the stored CServerDirectoryKeyData
    /// pointer, whereas this overload returns the address of the slot holding it.
    /// </summary>
    internal static unsafe CentralServer.CServerDirectoryKeyData** ToElementPointer(std.ail* c)
    {
        return (CentralServer.CServerDirectoryKeyData**)c;
    }

    internal static unsafe std.aio* ToIterator(std.aky* c)
    {
        return (std.aio*)c;
    }

    internal static unsafe CentralServer.CServerStorageDirectoryData** ToElementPointer(std.ain* c)
    {
        return (CentralServer.CServerStorageDirectoryData**)c;
    }

    internal static unsafe std.aiq* ToIterator(std.akz* c)
    {
        return (std.aiq*)c;
    }

    internal static unsafe CentralServer.CServerData** ToElementPointer(std.aip* c)
    {
        return (CentralServer.CServerData**)c;
    }

    internal static unsafe std.ais* ToIterator(std.ala* c)
    {
        return (std.ais*)c;
    }

    internal static unsafe CentralServer.CVcaCounterData** ToElementPointer(std.air* c)
    {
        return (CentralServer.CVcaCounterData**)c;
    }

    internal static unsafe std.aiu* ToIterator(std.alb* c)
    {
        return (std.aiu*)c;
    }

    internal static unsafe CentralServer.CVariableData** ToElementPointer(std.ait* c)
    {
        return (CentralServer.CVariableData**)c;
    }

    internal static unsafe std.aiw* ToIterator(std.alc* c)
    {
        return (std.aiw*)c;
    }

    internal static unsafe CentralServer.CDeviceData** ToElementPointer(std.aiv* c)
    {
        return (CentralServer.CDeviceData**)c;
    }

    internal static unsafe std.aiy* ToIterator(std.ald* c)
    {
        return (std.aiy*)c;
    }

    internal static unsafe CentralServer.CUserData** ToElementPointer(std.aix* c)
    {
        return (CentralServer.CUserData**)c;
    }

    internal static unsafe std.aja* ToIterator(std.ale* c)
    {
        return (std.aja*)c;
    }

    internal static unsafe CentralServer.CRelationData** ToElementPointer(std.aiz* c)
    {
        return (CentralServer.CRelationData**)c;
    }

    internal static unsafe std.ajc* ToIterator(std.alf* c)
    {
        return (std.ajc*)c;
    }

    internal static unsafe CentralServer.CBinaryData** ToElementPointer(std.ajb* c)
    {
        return (CentralServer.CBinaryData**)c;
    }

    internal static unsafe std.aje* ToIterator(std.alg* c)
    {
        return (std.aje*)c;
    }

    internal static unsafe CentralServer.CRecordingProfileData** ToElementPointer(std.ajd* c)
    {
        return (CentralServer.CRecordingProfileData**)c;
    }

    internal static unsafe std.ajg* ToIterator(std.alh* c)
    {
        return (std.ajg*)c;
    }

    internal static unsafe CentralServer.CRecordingGroupData** ToElementPointer(std.ajf* c)
    {
        return (CentralServer.CRecordingGroupData**)c;
    }

    internal static unsafe std.aji* ToIterator(std.ali* c)
    {
        return (std.aji*)c;
    }

    internal static unsafe CentralServer.CEventData** ToElementPointer(std.ajh* c)
    {
        return (CentralServer.CEventData**)c;
    }

    internal static unsafe std.ajk* ToIterator(std.alj* c)
    {
        return (std.ajk*)c;
    }

    internal static unsafe CentralServer.CActionData** ToElementPointer(std.ajj* c)
    {
        return (CentralServer.CActionData**)c;
    }

    internal static unsafe std.ajm* ToIterator(std.alk* c)
    {
        return (std.ajm*)c;
    }

    internal static unsafe CentralServer.CEventActionRuleData** ToElementPointer(std.ajl* c)
    {
        return (CentralServer.CEventActionRuleData**)c;
    }

    internal static unsafe std.ajo* ToIterator(std.all* c)
    {
        return (std.ajo*)c;
    }

    internal static unsafe CentralServer.CMapData** ToElementPointer(std.ajn* c)
    {
        return (CentralServer.CMapData**)c;
    }

    internal static unsafe std.ajq* ToIterator(std.alm* c)
    {
        return (std.ajq*)c;
    }

    internal static unsafe CentralServer.CMapItemData** ToElementPointer(std.ajp* c)
    {
        return (CentralServer.CMapItemData**)c;
    }

    internal static unsafe std.ajs* ToIterator(std.aln* c)
    {
        return (std.ajs*)c;
    }

    internal static unsafe CentralServer.CMailServerData** ToElementPointer(std.ajr* c)
    {
        return (CentralServer.CMailServerData**)c;
    }

    internal static unsafe std.aju* ToIterator(std.alo* c)
    {
        return (std.aju*)c;
    }

    internal static unsafe CentralServer.CLayoutData** ToElementPointer(std.ajt* c)
    {
        return (CentralServer.CLayoutData**)c;
    }

    internal static unsafe std.ajw* ToIterator(std.alp* c)
    {
        return (std.ajw*)c;
    }

    internal static unsafe CentralServer.CNetworkData** ToElementPointer(std.ajv* c)
    {
        return (CentralServer.CNetworkData**)c;
    }

    internal static unsafe std.ajy* ToIterator(std.alq* c)
    {
        return (std.ajy*)c;
    }

    internal static unsafe CentralServer.CVideoWallData** ToElementPointer(std.ajx* c)
    {
        return (CentralServer.CVideoWallData**)c;
    }

    internal static unsafe std.aka* ToIterator(std.alr* c)
    {
        return (std.aka*)c;
    }

    internal static unsafe CentralServer.CExternalServiceData** ToElementPointer(std.ajz* c)
    {
        return (CentralServer.CExternalServiceData**)c;
    }

    internal static unsafe std.akc* ToIterator(std.als* c)
    {
        return (std.akc*)c;
    }

    internal static unsafe CentralServer.CDataSourceData** ToElementPointer(std.akb* c)
    {
        return (CentralServer.CDataSourceData**)c;
    }

    internal static unsafe std.ake* ToIterator(std.alt* c)
    {
        return (std.ake*)c;
    }

    internal static unsafe CentralServer.CSharedChannelData** ToElementPointer(std.akd* c)
    {
        return (CentralServer.CSharedChannelData**)c;
    }

    internal static unsafe std.akg* ToIterator(std.alu* c)
    {
        return (std.akg*)c;
    }

    internal static unsafe CentralServer.CReportConfigData** ToElementPointer(std.akf* c)
    {
        return (CentralServer.CReportConfigData**)c;
    }

    internal static unsafe std.aki* ToIterator(std.alv* c)
    {
        return (std.aki*)c;
    }

    internal static unsafe CentralServer.COpcClientConfigData** ToElementPointer(std.akh* c)
    {
        return (CentralServer.COpcClientConfigData**)c;
    }

    internal static unsafe std.akk* ToIterator(std.alw* c)
    {
        return (std.akk*)c;
    }

    internal static unsafe CentralServer.CIndicatorConfigData** ToElementPointer(std.akj* c)
    {
        return (CentralServer.CIndicatorConfigData**)c;
    }

    internal static unsafe std.akm* ToIterator(std.alx* c)
    {
        return (std.akm*)c;
    }

    internal static unsafe CentralServer.CClientUnitData** ToElementPointer(std.akl* c)
    {
        return (CentralServer.CClientUnitData**)c;
    }

    /// <summary>
    /// A second ToElementPointer family starts here. It takes the same iterator-side types that the
    /// ToIterator overloads above accept, such as std.ako, and casts them straight to element
    /// slots.
    /// </summary>
    internal static unsafe CentralServer.CSourceData** ToElementPointer(std.ako* c)
    {
        return (CentralServer.CSourceData**)c;
    }

    internal static unsafe CentralServer.CDbDataChannel** ToElementPointer(std.akp* c)
    {
        return (CentralServer.CDbDataChannel**)c;
    }

    internal static unsafe CentralServer.CResourceData** ToElementPointer(std.akq* c)
    {
        return (CentralServer.CResourceData**)c;
    }

    internal static unsafe CentralServer.IObjectData** ToElementPointer(std.akr* c)
    {
        return (CentralServer.IObjectData**)c;
    }

    internal static unsafe CentralServer.CChannelBase** ToElementPointer(std.aks* c)
    {
        return (CentralServer.CChannelBase**)c;
    }

    internal static unsafe CentralServer.COAuth2AuthProviderData** ToElementPointer(std.akt* c)
    {
        return (CentralServer.COAuth2AuthProviderData**)c;
    }

    internal static unsafe CentralServer.CSecurityItem** ToElementPointer(std.aku* c)
    {
        return (CentralServer.CSecurityItem**)c;
    }

    internal static unsafe CentralServer.CConnectionData** ToElementPointer(std.akv* c)
    {
        return (CentralServer.CConnectionData**)c;
    }

    internal static unsafe CentralServer.CServerStorageData** ToElementPointer(std.akw* c)
    {
        return (CentralServer.CServerStorageData**)c;
    }

    internal static unsafe CentralServer.CServerDirectoryKeyData** ToElementPointer(std.akx* c)
    {
        return (CentralServer.CServerDirectoryKeyData**)c;
    }

    internal static unsafe CentralServer.CServerStorageDirectoryData** ToElementPointer(std.aky* c)
    {
        return (CentralServer.CServerStorageDirectoryData**)c;
    }

    internal static unsafe CentralServer.CServerData** ToElementPointer(std.akz* c)
    {
        return (CentralServer.CServerData**)c;
    }

    internal static unsafe CentralServer.CVcaCounterData** ToElementPointer(std.ala* c)
    {
        return (CentralServer.CVcaCounterData**)c;
    }

    internal static unsafe CentralServer.CVariableData** ToElementPointer(std.alb* c)
    {
        return (CentralServer.CVariableData**)c;
    }

    internal static unsafe CentralServer.CDeviceData** ToElementPointer(std.alc* c)
    {
        return (CentralServer.CDeviceData**)c;
    }

    internal static unsafe CentralServer.CUserData** ToElementPointer(std.ald* c)
    {
        return (CentralServer.CUserData**)c;
    }

    internal static unsafe CentralServer.CRelationData** ToElementPointer(std.ale* c)
    {
        return (CentralServer.CRelationData**)c;
    }

    internal static unsafe CentralServer.CBinaryData** ToElementPointer(std.alf* c)
    {
        return (CentralServer.CBinaryData**)c;
    }

    internal static unsafe CentralServer.CRecordingProfileData** ToElementPointer(std.alg* c)
    {
        return (CentralServer.CRecordingProfileData**)c;
    }

    internal static unsafe CentralServer.CRecordingGroupData** ToElementPointer(std.alh* c)
    {
        return (CentralServer.CRecordingGroupData**)c;
    }

    internal static unsafe CentralServer.CEventData** ToElementPointer(std.ali* c)
    {
        return (CentralServer.CEventData**)c;
    }

    internal static unsafe CentralServer.CActionData** ToElementPointer(std.alj* c)
    {
        return (CentralServer.CActionData**)c;
    }

    internal static unsafe CentralServer.CEventActionRuleData** ToElementPointer(std.alk* c)
    {
        return (CentralServer.CEventActionRuleData**)c;
    }

    internal static unsafe CentralServer.CMapData** ToElementPointer(std.all* c)
    {
        return (CentralServer.CMapData**)c;
    }

    internal static unsafe CentralServer.CMapItemData** ToElementPointer(std.alm* c)
    {
        return (CentralServer.CMapItemData**)c;
    }

    internal static unsafe CentralServer.CMailServerData** ToElementPointer(std.aln* c)
    {
        return (CentralServer.CMailServerData**)c;
    }

    internal static unsafe CentralServer.CLayoutData** ToElementPointer(std.alo* c)
    {
        return (CentralServer.CLayoutData**)c;
    }

    internal static unsafe CentralServer.CNetworkData** ToElementPointer(std.alp* c)
    {
        return (CentralServer.CNetworkData**)c;
    }

    internal static unsafe CentralServer.CVideoWallData** ToElementPointer(std.alq* c)
    {
        return (CentralServer.CVideoWallData**)c;
    }

    internal static unsafe CentralServer.CExternalServiceData** ToElementPointer(std.alr* c)
    {
        return (CentralServer.CExternalServiceData**)c;
    }

    internal static unsafe CentralServer.CDataSourceData** ToElementPointer(std.als* c)
    {
        return (CentralServer.CDataSourceData**)c;
    }

    internal static unsafe CentralServer.CSharedChannelData** ToElementPointer(std.alt* c)
    {
        return (CentralServer.CSharedChannelData**)c;
    }

    internal static unsafe CentralServer.CReportConfigData** ToElementPointer(std.alu* c)
    {
        return (CentralServer.CReportConfigData**)c;
    }

    internal static unsafe CentralServer.COpcClientConfigData** ToElementPointer(std.alv* c)
    {
        return (CentralServer.COpcClientConfigData**)c;
    }

    internal static unsafe CentralServer.CIndicatorConfigData** ToElementPointer(std.alw* c)
    {
        return (CentralServer.CIndicatorConfigData**)c;
    }

    internal static unsafe CentralServer.CClientUnitData** ToElementPointer(std.alx* c)
    {
        return (CentralServer.CClientUnitData**)c;
    }

    /// <summary>
    /// Sets all four 4-byte fields to zero, which gives a null data pointer at offset 0 and a count
    /// of 0 at offset 4; these are the two fields the other ATL.jc routines read. This must run
    /// before AppendArray or DestroyArray, because DestroyArray frees any nonzero value it finds at
    /// offset 0.
    /// </summary>
    internal static unsafe ATL.jc* InitializeArray(ATL.jc* c)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 4) = 0;
        *(int*)((nint)c + 8) = 0;
        *(int*)((nint)c + 12) = 0;
        return c;
    }

    /// <summary>
    /// Appends every element of aSrc to the end of c. It returns the count c had before the call,
    /// which is also the index of the first appended element.
    /// </summary>
    internal static unsafe uint AppendArray(ATL.jc* c, ATL.jc* aSrc)
    {
        // The count is captured before any growth, because both the returned index and the write
        // position depend on the old count.
        uint oldCount = (uint)(*(int*)((nint)c + 4));
        // gre receives c and the total that gvl forms from the old count and the source count.
        // When gre returns false, dwp is called with a fixed error code before any element is
        // copied.
        if (!gre(c, gvl(oldCount, (uint)(*(int*)((nint)aSrc + 4))), -1))
        {
            dwp(-2147024882);
        }
        uint sourceCount = (uint)(*(int*)((nint)aSrc + 4));
        ATL.ay* source = *(ATL.ay**)aSrc;
        // The target is computed from c's data pointer as it stands after gre, so if gre replaced
        // the block, the new block is the one written to. Elements are 4 bytes apart. Example: an
        // old count of 3 with data at address d gives target d + 12.
        ATL.ay* target = (ATL.ay*)(*(int*)c + (int)(oldCount * 4u));
        // When the source is empty, the loop is skipped and c keeps its old elements, although gre
        // has still been called with the unchanged total.
        if (0u < sourceCount)
        {
            ATL.ay* element = target;
            // Keeping one fixed byte distance between source and target lets the loop advance a
            // single pointer, since element + offset always addresses the matching source element.
            // Example: copying 2 elements visits target slots d+12 and d+16, paired with source
            // slots s and s+4.
            int offset = (int)((nint)source - (nint)target);
            uint remaining = sourceCount;
            do
            {
                // dpj gets the target slot first and the source slot second, one element per pass.
                // The do-while runs exactly sourceCount times because the zero case was ruled out
                // above.
                dpj((ATL.ob*)element, (ATL.ob*)(offset + (nint)element));
                element = (ATL.ay*)((nint)element + 4);
                remaining = remaining - 1u;
            } while (remaining > 0u);
        }
        return oldCount;
    }

    /// <summary>
    /// Passes the data block and the count at offset 4 to grg while the block is still allocated,
    /// and only then frees the block. If the data pointer is zero, as InitializeArray leaves it,
    /// both calls are skipped.
    /// </summary>
    internal static unsafe void DestroyArray(ATL.jc* c)
    {
        uint data = (uint)(*(int*)c);
        if (data != 0u)
        {
            grg(data, (uint)(*(int*)((nint)c + 4)));
            free((void*)*(int*)c);
        }
    }

    /// <summary>
    /// Reads only the count at offset 4, the same offset the ATL.jc and ATL.ama routines use;
    /// nothing about c is validated.
    /// </summary>
    internal static unsafe uint GetArrayCount(ATL.qr* c)
    {
        return (uint)(*(int*)((nint)c + 4));
    }

    /// <summary>
    /// Zeroes offsets 0, 4, 8, 12 and 20 and stores nBlockSize at offset 16. Because offsets 0 and
    /// 20 both start at 0, RemoveAllFromMap skips grl on a new map, and DestroyMap frees no buffer
    /// until something stores a pointer at offset 20.
    /// </summary>
    internal static unsafe ATL.alz* InitializeMap(ATL.alz* c, uint nBlockSize)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 4) = 0;
        *(int*)((nint)c + 8) = 0;
        *(int*)((nint)c + 12) = 0;
        *(int*)((nint)c + 16) = (int)nBlockSize;
        *(int*)((nint)c + 20) = 0;
        return c;
    }

    /// <summary>
    /// Empties the map first, which frees its chain of blocks, and then frees the pointer at offset
    /// 20 if there is one. This order matters because RemoveAllFromMap compares offset 0 against
    /// offset 20 and copies offset 20 back into offset 0.
    /// </summary>
    internal static unsafe void DestroyMap(ATL.alz* c)
    {
        RemoveAllFromMap((ATL.agd*)c);
        uint buffer = (uint)(*(int*)((nint)c + 20));
        if (buffer != 0u)
        {
            free((void*)buffer);
        }
    }

    /// <summary>
    /// Works as insert-or-update. grp looks up the key; a null result means no pair exists, so gro
    /// adds key and value and its result is returned as the position. Otherwise the int at byte 4
    /// of the existing pair is overwritten, so a duplicate key replaces the old value instead of
    /// adding a second pair, and the pair's own address is returned.
    /// </summary>
    internal static unsafe __POSITION* SetMapValue(ATL.alz* c, int key, int value)
    {
        ATL.agd.CPair* pair = (ATL.agd.CPair*)grp((ATL.agd*)c, key);
        if (pair == null)
        {
            return (__POSITION*)gro((ATL.agd*)c, key, value);
        }
        *(int*)((nint)pair + 4) = value;
        return (__POSITION*)pair;
    }

    internal static unsafe void RemoveAllFromMap(ATL.agd* c)
    {
        uint bins = (uint)(*(int*)c);
        // grl is called with the value at offset 0 only when that value differs from the one at
        // offset 20. Right after InitializeMap both are 0, so the call is skipped.
        if ((int)bins != *(int*)((nint)c + 20))
        {
            grl(c, bins);
        }
        *(int*)((nint)c + 4) = 0;
        // Frees the block chain that starts at offset 12. Each block's first field holds the next
        // block, and it is read before that block is freed. Example: a chain A to B to null frees
        // A, then B, then stops. Afterwards offsets 12 and 8 are cleared and offset 0 is set back
        // to offset 20's value, so a second call also skips grl.
        ATL.CAtlPlex* block = *(ATL.CAtlPlex**)((nint)c + 12);
        if (block != null)
        {
            ATL.CAtlPlex* next;
            do
            {
                next = *(ATL.CAtlPlex**)block;
                free((void*)block);
                block = next;
            } while (next != null);
        }
        *(int*)((nint)c + 12) = 0;
        *(int*)((nint)c + 8) = 0;
        *(int*)c = *(int*)((nint)c + 20);
    }

    /// <summary>
    /// Hands the map and its offset-0 field to grm and returns grm's result as the first position,
    /// which is what GetNextPair expects.
    /// </summary>
    internal static unsafe __POSITION* GetStartPosition(ATL.agd* c)
    {
        return (__POSITION*)grm(c, *(int*)c);
    }

    /// <summary>
    /// Returns the node that *pos pointed to on entry and moves *pos on to grn's result for that
    /// node. One call therefore yields both the current pair and the position for the next call.
    /// </summary>
    internal static unsafe ATL.agd.CPair* GetNextPair(ATL.agd* c, __POSITION** pos)
    {
        ATL.agd.CNode* node = (ATL.agd.CNode*)*pos;
        *pos = (__POSITION*)grn(c, node);
        return (ATL.agd.CPair*)node;
    }

    /// <summary>
    /// A position is the pair's own address, so this is only a cast. pos must come from this same
    /// map, because nothing is checked.
    /// </summary>
    internal static unsafe ATL.agd.CPair* GetPairAt(ATL.agd* c, __POSITION* pos)
    {
        return (ATL.agd.CPair*)pos;
    }

    /// <summary>
    /// Uses the same zeroed four-field layout as the ATL.jc overload. GetLicenseGroupAt,
    /// RemoveArrayItems and IsArrayEmpty read offset 0 as the data pointer and offset 4 as the
    /// count.
    /// </summary>
    internal static unsafe ATL.ama* InitializeArray(ATL.ama* c)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 4) = 0;
        *(int*)((nint)c + 8) = 0;
        *(int*)((nint)c + 12) = 0;
        return c;
    }

    internal static unsafe uint GetArrayCount(ATL.ama* c)
    {
        return (uint)(*(int*)((nint)c + 4));
    }

    /// <summary>
    /// Returns true when the count at offset 4 is zero. The data pointer is never examined, so an
    /// array that has storage but no elements also reports empty.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsArrayEmpty(ATL.ama* c)
    {
        return *(int*)((nint)c + 4) == 0;
    }

    internal static unsafe void RemoveAllFromArray(ATL.ama* c)
    {
        grs(c, 0u, -1);
    }

    /// <summary>
    /// Bounds-checked access to 8-byte elements. An index at or above the count at offset 4 sends a
    /// fixed error code to dwp, and because the comparison is unsigned, no negative value can pass.
    /// Example: with a count of 4, iElement 3 gives data + 24, while iElement 4 fails the check.
    /// </summary>
    internal static unsafe LicenseHelpers.CSimpleLicenseData.LicenseGroup* GetLicenseGroupAt(ATL.ama* c, uint iElement)
    {
        if (iElement >= (uint)(*(int*)((nint)c + 4)))
        {
            dwp(-2147024809);
        }
        return (LicenseHelpers.CSimpleLicenseData.LicenseGroup*)((int)(iElement * 8u) + *(int*)c);
    }

    /// <summary>
    /// Removes nCount elements starting at iElement by shifting the tail down and lowering the
    /// count. The storage itself is not shrunk.
    /// </summary>
    internal static unsafe void RemoveArrayItems(ATL.ama* c, uint iElement, uint nCount)
    {
        // The unsigned sum can wrap around, and checking that end is not below either operand
        // detects this. Example: iElement 0xFFFFFFFF with nCount 2 wraps to end 1, which is below
        // iElement, so the call falls through to dwp.
        uint end = iElement + nCount;
        if (end >= iElement && end >= nCount)
        {
            uint count = (uint)(*(int*)((nint)c + 4));
            // The range must lie within the current count, and end equal to the count means
            // removing up to the last element. Example: count 7, iElement 2 and nCount 3 give end
            // 5 and moveCount 2.
            if (end <= count)
            {
                uint moveCount = count - end;
                if (moveCount > 0u)
                {
                    int data = *(int*)c;
                    // gpn gets the destination first (iElement * 8 bytes into the data), then the
                    // source (end * 8 bytes), then the number of elements to move. In the example
                    // these are data+16, data+40 and 2. When no elements follow the removed range,
                    // the call is skipped.
                    gpn((int)(iElement * 8u) + data, (int)(end * 8u) + data, moveCount);
                }
                *(int*)((nint)c + 4) = *(int*)((nint)c + 4) - (int)nCount;
                // In the example the count drops by nCount from 7 to 4. The early return keeps the
                // success path away from dwp.
                return;
            }
        }
        // Reached only when the sum wrapped around or the range ran past the count.
        dwp(-2147024809);
    }

    /// <summary>
    /// Frees the data block directly, without the per-block grg call that the ATL.jc overload makes
    /// first.
    /// </summary>
    internal static unsafe void DestroyArray(ATL.ama* c)
    {
        uint data = (uint)(*(int*)c);
        if (data != 0u)
        {
            free((void*)data);
        }
    }

    /// <summary>
    /// Treats a zero int as failure: dwp receives nResult only when *Value is 0, and any nonzero
    /// value passes without a call. Value itself is read unconditionally, so it must be a valid
    /// pointer.
    /// </summary>
    internal static unsafe void EnsureNotNull(int* Value, int nResult)
    {
        if (*Value == 0)
        {
            dwp(nResult);
        }
    }

    /// <summary>
    /// The body is empty; the matching two-argument overloads for the other entity types below are
    /// empty as well.
    /// </summary>
    internal static unsafe void NoOperation(CentralServer.CPassword* c, CentralServer.CPassword* pClass)
    {
    }

    /// <summary>
    /// Each entity type below has the same three helpers. Exchange...Int hands the entry and the
    /// variant to dxo, EntryToVariant passes the entry's first 4 bytes to hzh, and VariantToEntry
    /// hands both to dxp. Only the names differ between the variants.
    /// </summary>
    internal static unsafe void ExchangePasswordInt(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    /// <summary>
    /// Only the first 4 bytes of the entry are read, as an int, and passed to hzh together with the
    /// variant.
    /// </summary>
    internal static unsafe void PasswordEntryToVariant(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void PasswordVariantToEntry(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    /// <summary>
    /// Copies the raw int into the MODE variable with no range check, so any int is stored as is,
    /// including one outside the enum's named values.
    /// </summary>
    internal static unsafe void SetPasswordMode(CentralServer.CPassword.MODE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }

    internal static unsafe void NoOperation(CentralServer.CResourceData* c, CentralServer.CResourceData* pClass)
    {
    }

    internal static unsafe void ExchangeResourceInt(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    /// <summary>
    /// Performs the same raw int copy as SetPasswordMode, here into a RESOURCE_TYPE variable, again
    /// with no check against the enum's values.
    /// </summary>
    internal static unsafe void SetResourceType(CentralServer.RESOURCE_TYPE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }

    internal static unsafe void ResourceEntryToVariant(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void ResourceVariantToEntry(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    /// <summary>
    /// Moves the CResourceData pointer from _Right into c. The pointer is read first, then the
    /// source slot is zeroed, then the pointer is stored in c, so the source ends up holding 0.
    /// Reading after the zeroing would move a null. Any pointer c held before is overwritten
    /// without a call on it, and c is returned for chaining.
    /// </summary>
    internal static unsafe std.zh* MoveResourcePointer(std.zh* c, std.afy* _Right)
    {
        CentralServer.CResourceData* resource = *(CentralServer.CResourceData**)_Right;
        *(int*)_Right = 0;
        *(CentralServer.CResourceData**)c = resource;
        return c;
    }

    internal static unsafe void NoOperation(CentralServer.CChannelBase* c, CentralServer.CChannelBase* pClass)
    {
    }

    internal static unsafe void ExchangeChannelInt(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void ChannelEntryToVariant(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void ChannelVariantToEntry(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    internal static unsafe void NoOperation(CentralServer.CChannelBase2* c, CentralServer.CChannelBase2* pClass)
    {
    }

    internal static unsafe void ExchangeChannel2Int(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void Channel2EntryToVariant(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void Channel2VariantToEntry(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    /// <summary>
    /// Follows the same read, zero, store order as MoveResourcePointer, here for a CDbDataChannel
    /// pointer, and also returns c.
    /// </summary>
    internal static unsafe std.zh* MoveDbDataChannelPointer(std.zh* c, std.afv* _Right)
    {
        CentralServer.CDbDataChannel* channel = *(CentralServer.CDbDataChannel**)_Right;
        *(int*)_Right = 0;
        *(CentralServer.CDbDataChannel**)c = channel;
        return c;
    }

    internal static unsafe void NoOperation(CentralServer.COAuth2AuthProviderData* c, CentralServer.COAuth2AuthProviderData* pClass)
    {
    }

    internal static unsafe void ExchangeOAuth2ProviderInt(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void OAuth2ProviderEntryToVariant(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void OAuth2ProviderVariantToEntry(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    /// <summary>
    /// Performs the same six-field setup as the ATL.alz overload: nBlockSize at offset 16, and
    /// offsets 0 and 20 both 0.
    /// </summary>
    internal static unsafe ATL.amk* InitializeMap(ATL.amk* c, uint nBlockSize)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 4) = 0;
        *(int*)((nint)c + 8) = 0;
        *(int*)((nint)c + 12) = 0;
        *(int*)((nint)c + 16) = (int)nBlockSize;
        *(int*)((nint)c + 20) = 0;
        return c;
    }

    /// <summary>
    /// Delegates the clearing to hjg instead of RemoveAllFromMap, and afterwards frees the pointer
    /// at offset 20 if it is nonzero.
    /// </summary>
    internal static unsafe void DestroyMap(ATL.amk* c)
    {
        hjg((ATL.aml*)c);
        uint buffer = (uint)(*(int*)((nint)c + 20));
        if (buffer != 0u)
        {
            free((void*)buffer);
        }
    }

    internal static unsafe void NoOperation(CentralServer.CSecurityItem* c, CentralServer.CSecurityItem* pClass)
    {
    }

    internal static unsafe void ExchangeSecurityItemInt(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void SecurityItemEntryToVariant(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void SecurityItemVariantToEntry(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    internal static unsafe void NoOperation(CentralServer.CNtpServerData* c, CentralServer.CNtpServerData* pClass)
    {
    }

    internal static unsafe void ExchangeNtpServerInt(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void NtpServerEntryToVariant(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void NtpServerVariantToEntry(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    internal static unsafe void NoOperation(CentralServer.CSyslogServerData* c, CentralServer.CSyslogServerData* pClass)
    {
    }

    internal static unsafe void ExchangeSyslogServerInt(int* Entry, ATL.CComVariant* vVariant)
    {
        dxo(Entry, vVariant);
    }

    internal static unsafe void SyslogServerEntryToVariant(ATL.ay* Entry, ATL.CComVariant* vVariant)
    {
        hzh(vVariant, *(int*)Entry);
    }

    internal static unsafe void SyslogServerVariantToEntry(ATL.CComVariant* vVariant, ATL.ay* Entry)
    {
        dxp(vVariant, Entry);
    }

    /// <summary>
    /// Unlike the per-entity Exchange...Int helpers, which call dxo, this one hands the int entry
    /// and the variant to ijs.
    /// </summary>
    internal static unsafe void ExchangeIntVariant(int* Entry, ATL.CComVariant* vVariant)
    {
        ijs(Entry, vVariant);
    }
}
