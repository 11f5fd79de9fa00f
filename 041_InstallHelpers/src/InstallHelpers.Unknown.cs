/*
 * Unsafe helpers that work on raw native object layouts by fixed byte offsets. Array/variant
 * wrappers recast an argument and forward it to gyn, gyq or gyr. Each Forward method returns its
 * argument unchanged, and each Init method stores a data pointer in the first slot of a holder.
 * Delete and Destroy methods run the same per-type cleanup, but only Delete can also release the
 * block itself, and only when bit 0 of flags is set. Copy loops walk element arrays at fixed
 * strides. The byte at offset 88 of an analytics status is a presence flag shared by
 * AssignAnalyticsStatus and ResetAnalyticsStatus.
 */
using System;
using System.Runtime.Versioning;
using System.Security;
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// Nothing is converted here: Array is reinterpreted as an asc pointer and handed to gyn
    /// together with the variant, so gyn reads the abv memory under the asc layout.
    /// </summary>
    internal static unsafe void CopyArrayToVariant(ATL.CComVariant* vVariant, ATL.abv* Array)
    {
        gyn(vVariant, (ATL.asc*)Array);
    }
    /// <summary>
    /// Unlike the CopyArrayToVariant overloads, the array comes first and the variant second. The
    /// acj pointer is recast to aui before gyq receives it, and no null check is made on either
    /// argument.
    /// </summary>
    internal static unsafe void CopyVariantToArray(ATL.acj* Array, ATL.CComVariant* vVariant)
    {
        gyq((ATL.aui*)Array, vVariant);
    }
    /// <summary>
    /// This overload is chosen over the abv one by the static pointer type of Array. It uses the
    /// same acj-to-aui recast as CopyVariantToArray, but calls gyr instead of gyq.
    /// </summary>
    internal static unsafe void CopyArrayToVariant(ATL.CComVariant* vVariant, ATL.acj* Array)
    {
        gyr(vVariant, (ATL.aui*)Array);
    }
    /// <summary>
    /// Identity pass-through: the result is exactly _Arg, including when _Arg is null. Every
    /// Forward method in this class has this same shape for its own pointer type.
    /// </summary>
    internal static unsafe CentralServer.CClientUnitData* ForwardClientUnitData(CentralServer.CClientUnitData* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Writes _Ptr into the first pointer-sized slot of holder and returns holder so the call can
    /// be used as an expression. The slot is overwritten by a plain store, so any pointer already
    /// there is not read or released. A null _Ptr is stored as null.
    /// </summary>
    internal static unsafe std.ahk* InitClientUnitDataPointer(std.ahk* holder, CentralServer.CClientUnitData* _Ptr)
    {
        *(CentralServer.CClientUnitData**)holder = _Ptr;
        return holder;
    }
    /// <summary>
    /// Returns the deleter pointer unchanged, like the data-pointer Forward method above it.
    /// </summary>
    internal static unsafe std.akm* ForwardClientUnitDataDeleter(std.akm* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// The holder here is an ahz, a type that every WithDeleter method in this class shares,
    /// whatever data type it carries. The store is the same first-slot write as in
    /// InitClientUnitDataPointer, and holder is returned.
    /// </summary>
    internal static unsafe std.ahz* InitClientUnitDataPointerWithDeleter(std.ahz* holder, CentralServer.CClientUnitData* _Ptr, std.akm* _Dt)
    {
        *(CentralServer.CClientUnitData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CIndicatorConfigData* ForwardIndicatorConfigData(CentralServer.CIndicatorConfigData* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Same first-slot store as InitClientUnitDataPointer, but the holder type is ahj.
    /// </summary>
    internal static unsafe std.ahj* InitIndicatorConfigDataPointer(std.ahj* holder, CentralServer.CIndicatorConfigData* _Ptr)
    {
        *(CentralServer.CIndicatorConfigData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.akk* ForwardIndicatorConfigDataDeleter(std.akk* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Because ahz is shared, a holder filled here for CIndicatorConfigData has the same static
    /// type as one filled for CClientUnitData. The caller must keep track of which data type is
    /// stored in the first slot.
    /// </summary>
    internal static unsafe std.ahz* InitIndicatorConfigDataPointerWithDeleter(std.ahz* holder, CentralServer.CIndicatorConfigData* _Ptr, std.akk* _Dt)
    {
        *(CentralServer.CIndicatorConfigData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.COpcClientConfigData* ForwardOpcClientConfigData(CentralServer.COpcClientConfigData* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// First-slot store into an ahi holder; the previous slot contents are overwritten without
    /// being read.
    /// </summary>
    internal static unsafe std.ahi* InitOpcClientConfigDataPointer(std.ahi* holder, CentralServer.COpcClientConfigData* _Ptr)
    {
        *(CentralServer.COpcClientConfigData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aki* ForwardOpcClientConfigDataDeleter(std.aki* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitOpcClientConfigDataPointerWithDeleter(std.ahz* holder, CentralServer.COpcClientConfigData* _Ptr, std.aki* _Dt)
    {
        *(CentralServer.COpcClientConfigData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CReportConfigData* ForwardReportConfigData(CentralServer.CReportConfigData* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// First-slot store into an ahh holder, returning the same holder address.
    /// </summary>
    internal static unsafe std.ahh* InitReportConfigDataPointer(std.ahh* holder, CentralServer.CReportConfigData* _Ptr)
    {
        *(CentralServer.CReportConfigData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.akg* ForwardReportConfigDataDeleter(std.akg* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitReportConfigDataPointerWithDeleter(std.ahz* holder, CentralServer.CReportConfigData* _Ptr, std.akg* _Dt)
    {
        *(CentralServer.CReportConfigData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CSharedChannelData* ForwardSharedChannelData(CentralServer.CSharedChannelData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahg* InitSharedChannelDataPointer(std.ahg* holder, CentralServer.CSharedChannelData* _Ptr)
    {
        *(CentralServer.CSharedChannelData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.ake* ForwardSharedChannelDataDeleter(std.ake* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitSharedChannelDataPointerWithDeleter(std.ahz* holder, CentralServer.CSharedChannelData* _Ptr, std.ake* _Dt)
    {
        *(CentralServer.CSharedChannelData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CDataSourceData* ForwardDataSourceData(CentralServer.CDataSourceData* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// First-slot store into an ahf holder; a null _Ptr yields a holder whose first slot is null.
    /// </summary>
    internal static unsafe std.ahf* InitDataSourceDataPointer(std.ahf* holder, CentralServer.CDataSourceData* _Ptr)
    {
        *(CentralServer.CDataSourceData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.akc* ForwardDataSourceDataDeleter(std.akc* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitDataSourceDataPointerWithDeleter(std.ahz* holder, CentralServer.CDataSourceData* _Ptr, std.akc* _Dt)
    {
        *(CentralServer.CDataSourceData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CExternalServiceData* ForwardExternalServiceData(CentralServer.CExternalServiceData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahe* InitExternalServiceDataPointer(std.ahe* holder, CentralServer.CExternalServiceData* _Ptr)
    {
        *(CentralServer.CExternalServiceData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aka* ForwardExternalServiceDataDeleter(std.aka* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitExternalServiceDataPointerWithDeleter(std.ahz* holder, CentralServer.CExternalServiceData* _Ptr, std.aka* _Dt)
    {
        *(CentralServer.CExternalServiceData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CVideoWallData* ForwardVideoWallData(CentralServer.CVideoWallData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahd* InitVideoWallDataPointer(std.ahd* holder, CentralServer.CVideoWallData* _Ptr)
    {
        *(CentralServer.CVideoWallData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.ajy* ForwardVideoWallDataDeleter(std.ajy* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitVideoWallDataPointerWithDeleter(std.ahz* holder, CentralServer.CVideoWallData* _Ptr, std.ajy* _Dt)
    {
        *(CentralServer.CVideoWallData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CNetworkData* ForwardNetworkData(CentralServer.CNetworkData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahc* InitNetworkDataPointer(std.ahc* holder, CentralServer.CNetworkData* _Ptr)
    {
        *(CentralServer.CNetworkData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.ajw* ForwardNetworkDataDeleter(std.ajw* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitNetworkDataPointerWithDeleter(std.ahz* holder, CentralServer.CNetworkData* _Ptr, std.ajw* _Dt)
    {
        *(CentralServer.CNetworkData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CLayoutData* ForwardLayoutData(CentralServer.CLayoutData* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// First-slot store into an ahb holder, following the same pattern as the other Init methods.
    /// </summary>
    internal static unsafe std.ahb* InitLayoutDataPointer(std.ahb* holder, CentralServer.CLayoutData* _Ptr)
    {
        *(CentralServer.CLayoutData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aju* ForwardLayoutDataDeleter(std.aju* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitLayoutDataPointerWithDeleter(std.ahz* holder, CentralServer.CLayoutData* _Ptr, std.aju* _Dt)
    {
        *(CentralServer.CLayoutData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CMailServerData* ForwardMailServerData(CentralServer.CMailServerData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.aha* InitMailServerDataPointer(std.aha* holder, CentralServer.CMailServerData* _Ptr)
    {
        *(CentralServer.CMailServerData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.ajs* ForwardMailServerDataDeleter(std.ajs* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitMailServerDataPointerWithDeleter(std.ahz* holder, CentralServer.CMailServerData* _Ptr, std.ajs* _Dt)
    {
        *(CentralServer.CMailServerData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CMapItemData* ForwardMapItemData(CentralServer.CMapItemData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agz* InitMapItemDataPointer(std.agz* holder, CentralServer.CMapItemData* _Ptr)
    {
        *(CentralServer.CMapItemData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.ajq* ForwardMapItemDataDeleter(std.ajq* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitMapItemDataPointerWithDeleter(std.ahz* holder, CentralServer.CMapItemData* _Ptr, std.ajq* _Dt)
    {
        *(CentralServer.CMapItemData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CMapData* ForwardMapData(CentralServer.CMapData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agy* InitMapDataPointer(std.agy* holder, CentralServer.CMapData* _Ptr)
    {
        *(CentralServer.CMapData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.ajo* ForwardMapDataDeleter(std.ajo* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitMapDataPointerWithDeleter(std.ahz* holder, CentralServer.CMapData* _Ptr, std.ajo* _Dt)
    {
        *(CentralServer.CMapData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CEventActionRuleData* ForwardEventActionRuleData(CentralServer.CEventActionRuleData* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// First-slot store into an agx holder.
    /// </summary>
    internal static unsafe std.agx* InitEventActionRuleDataPointer(std.agx* holder, CentralServer.CEventActionRuleData* _Ptr)
    {
        *(CentralServer.CEventActionRuleData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.ajm* ForwardEventActionRuleDataDeleter(std.ajm* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitEventActionRuleDataPointerWithDeleter(std.ahz* holder, CentralServer.CEventActionRuleData* _Ptr, std.ajm* _Dt)
    {
        *(CentralServer.CEventActionRuleData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CActionData* ForwardActionData(CentralServer.CActionData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agw* InitActionDataPointer(std.agw* holder, CentralServer.CActionData* _Ptr)
    {
        *(CentralServer.CActionData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.ajk* ForwardActionDataDeleter(std.ajk* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitActionDataPointerWithDeleter(std.ahz* holder, CentralServer.CActionData* _Ptr, std.ajk* _Dt)
    {
        *(CentralServer.CActionData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CEventData* ForwardEventData(CentralServer.CEventData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agv* InitEventDataPointer(std.agv* holder, CentralServer.CEventData* _Ptr)
    {
        *(CentralServer.CEventData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aji* ForwardEventDataDeleter(std.aji* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitEventDataPointerWithDeleter(std.ahz* holder, CentralServer.CEventData* _Ptr, std.aji* _Dt)
    {
        *(CentralServer.CEventData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CRecordingGroupData* ForwardRecordingGroupData(CentralServer.CRecordingGroupData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agu* InitRecordingGroupDataPointer(std.agu* holder, CentralServer.CRecordingGroupData* _Ptr)
    {
        *(CentralServer.CRecordingGroupData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.ajg* ForwardRecordingGroupDataDeleter(std.ajg* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitRecordingGroupDataPointerWithDeleter(std.ahz* holder, CentralServer.CRecordingGroupData* _Ptr, std.ajg* _Dt)
    {
        *(CentralServer.CRecordingGroupData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CRecordingProfileData* ForwardRecordingProfileData(CentralServer.CRecordingProfileData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agt* InitRecordingProfileDataPointer(std.agt* holder, CentralServer.CRecordingProfileData* _Ptr)
    {
        *(CentralServer.CRecordingProfileData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aje* ForwardRecordingProfileDataDeleter(std.aje* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitRecordingProfileDataPointerWithDeleter(std.ahz* holder, CentralServer.CRecordingProfileData* _Ptr, std.aje* _Dt)
    {
        *(CentralServer.CRecordingProfileData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CBinaryData* ForwardBinaryData(CentralServer.CBinaryData* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// First-slot store into an ags holder for CBinaryData.
    /// </summary>
    internal static unsafe std.ags* InitBinaryDataPointer(std.ags* holder, CentralServer.CBinaryData* _Ptr)
    {
        *(CentralServer.CBinaryData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.ajc* ForwardBinaryDataDeleter(std.ajc* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitBinaryDataPointerWithDeleter(std.ahz* holder, CentralServer.CBinaryData* _Ptr, std.ajc* _Dt)
    {
        *(CentralServer.CBinaryData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CRelationData* ForwardRelationData(CentralServer.CRelationData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agr* InitRelationDataPointer(std.agr* holder, CentralServer.CRelationData* _Ptr)
    {
        *(CentralServer.CRelationData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aja* ForwardRelationDataDeleter(std.aja* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitRelationDataPointerWithDeleter(std.ahz* holder, CentralServer.CRelationData* _Ptr, std.aja* _Dt)
    {
        *(CentralServer.CRelationData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CUserData* ForwardUserData(CentralServer.CUserData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agq* InitUserDataPointer(std.agq* holder, CentralServer.CUserData* _Ptr)
    {
        *(CentralServer.CUserData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aiy* ForwardUserDataDeleter(std.aiy* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitUserDataPointerWithDeleter(std.ahz* holder, CentralServer.CUserData* _Ptr, std.aiy* _Dt)
    {
        *(CentralServer.CUserData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CDeviceData* ForwardDeviceData(CentralServer.CDeviceData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agp* InitDeviceDataPointer(std.agp* holder, CentralServer.CDeviceData* _Ptr)
    {
        *(CentralServer.CDeviceData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aiw* ForwardDeviceDataDeleter(std.aiw* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitDeviceDataPointerWithDeleter(std.ahz* holder, CentralServer.CDeviceData* _Ptr, std.aiw* _Dt)
    {
        *(CentralServer.CDeviceData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CVariableData* ForwardVariableData(CentralServer.CVariableData* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// First-slot store into an ago holder for CVariableData.
    /// </summary>
    internal static unsafe std.ago* InitVariableDataPointer(std.ago* holder, CentralServer.CVariableData* _Ptr)
    {
        *(CentralServer.CVariableData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aiu* ForwardVariableDataDeleter(std.aiu* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitVariableDataPointerWithDeleter(std.ahz* holder, CentralServer.CVariableData* _Ptr, std.aiu* _Dt)
    {
        *(CentralServer.CVariableData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CVcaCounterData* ForwardVcaCounterData(CentralServer.CVcaCounterData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agn* InitVcaCounterDataPointer(std.agn* holder, CentralServer.CVcaCounterData* _Ptr)
    {
        *(CentralServer.CVcaCounterData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.ais* ForwardVcaCounterDataDeleter(std.ais* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitVcaCounterDataPointerWithDeleter(std.ahz* holder, CentralServer.CVcaCounterData* _Ptr, std.ais* _Dt)
    {
        *(CentralServer.CVcaCounterData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CServerData* ForwardServerData(CentralServer.CServerData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agm* InitServerDataPointer(std.agm* holder, CentralServer.CServerData* _Ptr)
    {
        *(CentralServer.CServerData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aiq* ForwardServerDataDeleter(std.aiq* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitServerDataPointerWithDeleter(std.ahz* holder, CentralServer.CServerData* _Ptr, std.aiq* _Dt)
    {
        *(CentralServer.CServerData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CServerStorageDirectoryData* ForwardServerStorageDirectoryData(CentralServer.CServerStorageDirectoryData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agl* InitServerStorageDirectoryDataPointer(std.agl* holder, CentralServer.CServerStorageDirectoryData* _Ptr)
    {
        *(CentralServer.CServerStorageDirectoryData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aio* ForwardServerStorageDirectoryDataDeleter(std.aio* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitServerStorageDirectoryDataPointerWithDeleter(std.ahz* holder, CentralServer.CServerStorageDirectoryData* _Ptr, std.aio* _Dt)
    {
        *(CentralServer.CServerStorageDirectoryData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CServerDirectoryKeyData* ForwardServerDirectoryKeyData(CentralServer.CServerDirectoryKeyData* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// First-slot store into an agk holder.
    /// </summary>
    internal static unsafe std.agk* InitServerDirectoryKeyDataPointer(std.agk* holder, CentralServer.CServerDirectoryKeyData* _Ptr)
    {
        *(CentralServer.CServerDirectoryKeyData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aim* ForwardServerDirectoryKeyDataDeleter(std.aim* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitServerDirectoryKeyDataPointerWithDeleter(std.ahz* holder, CentralServer.CServerDirectoryKeyData* _Ptr, std.aim* _Dt)
    {
        *(CentralServer.CServerDirectoryKeyData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CServerStorageData* ForwardServerStorageData(CentralServer.CServerStorageData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agj* InitServerStorageDataPointer(std.agj* holder, CentralServer.CServerStorageData* _Ptr)
    {
        *(CentralServer.CServerStorageData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aik* ForwardServerStorageDataDeleter(std.aik* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitServerStorageDataPointerWithDeleter(std.ahz* holder, CentralServer.CServerStorageData* _Ptr, std.aik* _Dt)
    {
        *(CentralServer.CServerStorageData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CConnectionData* ForwardConnectionData(CentralServer.CConnectionData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agi* InitConnectionDataPointer(std.agi* holder, CentralServer.CConnectionData* _Ptr)
    {
        *(CentralServer.CConnectionData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aii* ForwardConnectionDataDeleter(std.aii* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitConnectionDataPointerWithDeleter(std.ahz* holder, CentralServer.CConnectionData* _Ptr, std.aii* _Dt)
    {
        *(CentralServer.CConnectionData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CSecurityItem* ForwardSecurityItem(CentralServer.CSecurityItem* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// First-slot store into an agh holder for CSecurityItem.
    /// </summary>
    internal static unsafe std.agh* InitSecurityItemPointer(std.agh* holder, CentralServer.CSecurityItem* _Ptr)
    {
        *(CentralServer.CSecurityItem**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aig* ForwardSecurityItemDeleter(std.aig* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitSecurityItemPointerWithDeleter(std.ahz* holder, CentralServer.CSecurityItem* _Ptr, std.aig* _Dt)
    {
        *(CentralServer.CSecurityItem**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.COAuth2AuthProviderData* ForwardOAuth2AuthProviderData(CentralServer.COAuth2AuthProviderData* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.agg* InitOAuth2AuthProviderDataPointer(std.agg* holder, CentralServer.COAuth2AuthProviderData* _Ptr)
    {
        *(CentralServer.COAuth2AuthProviderData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aie* ForwardOAuth2AuthProviderDataDeleter(std.aie* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.ahz* InitOAuth2AuthProviderDataPointerWithDeleter(std.ahz* holder, CentralServer.COAuth2AuthProviderData* _Ptr, std.aie* _Dt)
    {
        *(CentralServer.COAuth2AuthProviderData**)holder = _Ptr;
        return holder;
    }
    internal static unsafe CentralServer.CChannelBase* ForwardChannelBase(CentralServer.CChannelBase* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// First-slot store into an agf holder for CChannelBase, the last type handled by this pattern.
    /// </summary>
    internal static unsafe std.agf* InitChannelBasePointer(std.agf* holder, CentralServer.CChannelBase* _Ptr)
    {
        *(CentralServer.CChannelBase**)holder = _Ptr;
        return holder;
    }
    internal static unsafe std.aic* ForwardChannelBaseDeleter(std.aic* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// As in every WithDeleter method, the result is the same ahz address passed in as holder.
    /// </summary>
    internal static unsafe std.ahz* InitChannelBasePointerWithDeleter(std.ahz* holder, CentralServer.CChannelBase* _Ptr, std.aic* _Dt)
    {
        *(CentralServer.CChannelBase**)holder = _Ptr;
        return holder;
    }
    /// <summary>
    /// Assigns one optional analytics status to another using the byte at offset 88 of each as its
    /// presence flag, which gives three outcomes. If both are present, the existing value is
    /// overwritten. If only _Right is present, target is filled and then marked. If _Right is
    /// absent, target is cleared. For example, with target flag 0 and _Right flag 1, hyf runs and
    /// target's flag becomes 1.
    /// </summary>
    internal static unsafe void AssignAnalyticsStatus(std.aaz* target, std.aaz* _Right)
    {
        // Only the source flag decides between copying and clearing; the source payload is never
        // read when this byte is 0.
        if (*((byte*)_Right + 88) != 0)
        {
            if (*((byte*)target + 88) != 0)
            {
                // Target already holds a value, so hop is given both objects. The flag stays 1 and
                // needs no update.
                hop((CentralServer.CAnalyticsStatusData*)target, (CentralServer.CAnalyticsStatusData*)_Right);
            }
            else
            {
                // Target is empty, so hyf runs first and the flag is set only afterwards. Target
                // is therefore never marked present before hyf has run on it.
                hyf((CentralServer.CAnalyticsStatusData*)target, (CentralServer.CAnalyticsStatusData*)_Right);
                *((byte*)target + 88) = 1;
            }
        }
        else
        {
            // An absent source clears target. ResetAnalyticsStatus does nothing if target is
            // already empty, so assigning empty to empty is harmless.
            ResetAnalyticsStatus((std.afa*)target);
        }
    }
    /// <summary>
    /// Runs the cleanup for the first field and then, depending on flags, releases the object's own
    /// memory. With flags 0 only the cleanup runs; with flags 1 the 4-byte block is also passed to
    /// delete. Only bit 0 is tested, so flags 2 behaves like 0 and flags 3 like 1.
    /// </summary>
    internal static unsafe void* DeleteString(ATL.ay* target, uint flags)
    {
        // Takes the 32-bit value stored at the start of target and subtracts 16 before passing it
        // to dve. For example, a stored value of 0x2010 reaches dve as 0x2000, so the field must
        // hold a value at least 16 above the address dve expects.
        dve(*(int*)target - 16);
        if ((flags & 1u) != 0u)
        {
            // The size given to delete is fixed per type in this class, 4 for this one.
            delete((void*)target, 4u);
        }
        // The address passed in is returned whether or not delete ran. After a call with bit 0
        // set, it must not be dereferenced.
        return (void*)target;
    }
    /// <summary>
    /// Uses the same offset-0 cleanup as DeleteString, but a 120-byte block size is passed to
    /// delete when bit 0 is set.
    /// </summary>
    internal static unsafe void* DeleteRecordingDiskStatus(CentralServer.CRecordingDiskStatusData* target, uint flags)
    {
        // The object's first 32-bit field gets the same minus-16 adjustment before dve, for
        // example 0x3010 becomes 0x3000.
        dve(*(int*)target - 16);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 120u);
        }
        return (void*)target;
    }
    /// <summary>
    /// Cleanup is handed entirely to hen before the optional free. Running it first matters because
    /// freeing the 52-byte block first would leave hen reading released memory.
    /// </summary>
    internal static unsafe void* DeleteDeviceDigitalOutput(CentralServer.CDeviceDigitalOutputData* target, uint flags)
    {
        hen(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 52u);
        }
        return (void*)target;
    }
    /// <summary>
    /// The field cleaned here sits 16 bytes into the object, not at its start. Its stored 32-bit
    /// value minus 16 goes to dve, and the 40-byte block is released only when bit 0 of flags is
    /// set.
    /// </summary>
    internal static unsafe void* DeleteRecordingStreamStatus(CentralServer.CRecordingStreamStatusData* target, uint flags)
    {
        ATL.ay* name = (ATL.ay*)((byte*)target + 16);
        dve(*(int*)name - 16);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 40u);
        }
        return (void*)target;
    }
    /// <summary>
    /// Uses the same offset-16 cleanup as DeleteRecordingStreamStatus, but the block size passed to
    /// delete is 24.
    /// </summary>
    internal static unsafe void* DeleteStreamNotification(CentralServer.CStreamNotificationData* target, uint flags)
    {
        ATL.ay* name = (ATL.ay*)((byte*)target + 16);
        dve(*(int*)name - 16);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 24u);
        }
        return (void*)target;
    }
    /// <summary>
    /// The field at offset 4 holds a buffer address, read as 32 bits. A zero address skips free, so
    /// an object whose buffer was never allocated can be deleted without error. The 20-byte block
    /// itself is released only if bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeleteStreamRecordingProfiles(CentralServer.CChannelHealthStatusData.CStreamRecordingProfiles* target, uint flags)
    {
        ATL.aos* profiles = (ATL.aos*)((byte*)target + 4);
        uint buffer = (uint)(*(int*)profiles);
        if (buffer != 0u)
        {
            free((void*)buffer);
        }
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 20u);
        }
        return (void*)target;
    }
    /// <summary>
    /// Cleanup is delegated to her. This object uses the largest block size in this class, 280
    /// bytes.
    /// </summary>
    internal static unsafe void* DeleteChannelHealthStatus(CentralServer.CChannelHealthStatusData* target, uint flags)
    {
        her(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 280u);
        }
        return (void*)target;
    }
    /// <summary>
    /// Cleans the embedded item container at offset 44 in two steps, in order. hkp first processes
    /// the container, and then the buffer address stored 20 bytes into that container, offset 64 of
    /// the object, is passed to free if nonzero. Doing it in the other order would free the buffer
    /// before hkp runs on it.
    /// </summary>
    internal static unsafe void* DeleteLayoutViewPort(CentralServer.CLayoutViewPortData* target, uint flags)
    {
        ATL.abm* items = (ATL.abm*)((byte*)target + 44);
        hkp((ATL.avf*)items);
        uint buffer = (uint)(*(int*)((byte*)items + 20));
        if (buffer != 0u)
        {
            free((void*)buffer);
        }
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 72u);
        }
        return (void*)target;
    }
    /// <summary>
    /// Cleanup is delegated to het, and a 24-byte block is released when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeletePreset(CentralServer.CPreset* target, uint flags)
    {
        het(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 24u);
        }
        return (void*)target;
    }
    /// <summary>
    /// The start of the object is treated as a Win32 VARIANT. VariantClear releases whatever the
    /// variant holds and leaves it empty before the optional 24-byte free.
    /// </summary>
    internal static unsafe void* DeleteTourRoutePoint(CentralServer.CTourRoutePoint* target, uint flags)
    {
        VariantClear((tagVARIANT*)target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 24u);
        }
        return (void*)target;
    }
    /// <summary>
    /// hev does the cleanup, and the size passed to delete is 28.
    /// </summary>
    internal static unsafe void* DeleteTour(CentralServer.CTour* target, uint flags)
    {
        hev(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 28u);
        }
        return (void*)target;
    }
    /// <summary>
    /// The item container begins 8 bytes into the object. It is recast to arc for gcw before the
    /// optional 28-byte free.
    /// </summary>
    internal static unsafe void* DeleteSequenceLayout(CentralServer.CSequenceLayoutData* target, uint flags)
    {
        ATL.abn* items = (ATL.abn*)((byte*)target + 8);
        gcw((ATL.arc*)items);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 28u);
        }
        return (void*)target;
    }
    /// <summary>
    /// hex does the cleanup. The 56-byte size matches the stride CopyVideoWallScreens uses for this
    /// type.
    /// </summary>
    internal static unsafe void* DeleteVideoWallScreen(CentralServer.CVideoWallScreenData* target, uint flags)
    {
        hex(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 56u);
        }
        return (void*)target;
    }
    /// <summary>
    /// hey does the cleanup, and a 48-byte block is released when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeleteBackupFile(CentralServer.CBackupFileData* target, uint flags)
    {
        hey(target);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 48u);
        }
        return (void*)target;
    }
    /// <summary>
    /// The first-field cleanup is the same as DeleteString, with an 8-byte block. That size matches
    /// the stride used by CopyIndicatorStates.
    /// </summary>
    internal static unsafe void* DeleteIndicatorState(CentralServer.CIndicatorStateData* target, uint flags)
    {
        dve(*(int*)target - 16);
        if ((flags & 1u) != 0u)
        {
            delete((void*)target, 8u);
        }
        return (void*)target;
    }
    /// <summary>
    /// Each Destroy method repeats the cleanup of the matching Delete method but never calls delete
    /// and returns nothing. The block stays allocated, so the caller keeps ownership of that
    /// memory, for example an element inside an array.
    /// </summary>
    internal static unsafe void DestroyRecordingDiskStatus(CentralServer.CRecordingDiskStatusData* target)
    {
        dve(*(int*)target - 16);
    }
    /// <summary>
    /// Same offset-16 adjustment as DeleteRecordingStreamStatus, without releasing the 40-byte
    /// object.
    /// </summary>
    internal static unsafe void DestroyRecordingStreamStatus(CentralServer.CRecordingStreamStatusData* target)
    {
        ATL.ay* name = (ATL.ay*)((byte*)target + 16);
        dve(*(int*)name - 16);
    }
    internal static unsafe void DestroyStreamNotification(CentralServer.CStreamNotificationData* target)
    {
        ATL.ay* name = (ATL.ay*)((byte*)target + 16);
        dve(*(int*)name - 16);
    }
    /// <summary>
    /// Frees the buffer at offset 4 only if its address is nonzero. The field is not reset
    /// afterwards, so this should run at most once per stored buffer.
    /// </summary>
    internal static unsafe void DestroyStreamRecordingProfiles(CentralServer.CChannelHealthStatusData.CStreamRecordingProfiles* target)
    {
        ATL.aos* profiles = (ATL.aos*)((byte*)target + 4);
        uint buffer = (uint)(*(int*)profiles);
        if (buffer != 0u)
        {
            free((void*)buffer);
        }
    }
    /// <summary>
    /// Empties the VARIANT at the object's start, leaving the 24-byte object itself in place.
    /// </summary>
    internal static unsafe void DestroyTourRoutePoint(CentralServer.CTourRoutePoint* target)
    {
        VariantClear((tagVARIANT*)target);
    }
    /// <summary>
    /// Same gcw cleanup of the container at offset 8 as DeleteSequenceLayout, without freeing the
    /// object.
    /// </summary>
    internal static unsafe void DestroySequenceLayout(CentralServer.CSequenceLayoutData* target)
    {
        ATL.abn* items = (ATL.abn*)((byte*)target + 8);
        gcw((ATL.arc*)items);
    }
    /// <summary>
    /// The stored value minus 16 goes to dve, and the 8-byte element itself is not freed. This
    /// makes the method usable on elements of an indicator-state array.
    /// </summary>
    internal static unsafe void DestroyIndicatorState(CentralServer.CIndicatorStateData* target)
    {
        dve(*(int*)target - 16);
    }
    /// <summary>
    /// Reads a buffer address from the first 32 bits of target and frees it if nonzero. A zero
    /// address does nothing. The stored address is left unchanged, so a second call would pass the
    /// same address to free again.
    /// </summary>
    internal static unsafe void FreeBuffer(ATL.aos* target)
    {
        uint buffer = (uint)(*(int*)target);
        if (buffer != 0u)
        {
            free((void*)buffer);
        }
    }
    /// <summary>
    /// Copies nElements 8-byte elements one by one, and nElements 0 copies nothing. For each
    /// element, dpj copies the first field and the 32-bit value at offset 4 is copied bitwise. For
    /// example, index 2 reads source bytes 16 and 20 and writes destination bytes 16 and 20.
    /// </summary>
    internal static unsafe void CopyIndicatorStates(CentralServer.CIndicatorStateData* pDest, CentralServer.CIndicatorStateData* pSrc, uint nElements)
    {
        for (uint index = 0u; index < nElements; index++)
        {
            byte* destination = (byte*)pDest + index * 8u;
            byte* source = (byte*)pSrc + index * 8u;
            // The first field goes through dpj rather than a raw copy, so whatever dpj does for
            // that field applies to each element.
            dpj((ATL.ob*)destination, (ATL.ob*)source);
            *(int*)(destination + 4) = *(int*)(source + 4);
        }
    }
    /// <summary>
    /// Walks both arrays at a 56-byte stride and lets hhb copy each element, so index 1 covers
    /// bytes 56 to 111. Source and destination are read and written in increasing order, one
    /// element at a time.
    /// </summary>
    internal static unsafe void CopyVideoWallScreens(CentralServer.CVideoWallScreenData* pDest, CentralServer.CVideoWallScreenData* pSrc, uint nElements)
    {
        for (uint index = 0u; index < nElements; index++)
        {
            hhb((CentralServer.CVideoWallScreenData*)((byte*)pDest + index * 56u), (CentralServer.CVideoWallScreenData*)((byte*)pSrc + index * 56u));
        }
    }
    /// <summary>
    /// Moves the whole range in one call to iaw, passing the same byte count for destination and
    /// source: nElements times 72, computed in uint. For example, 3 elements give 216 bytes. The
    /// product wraps beyond 4294967295, so nElements must stay at or below 59652323.
    /// </summary>
    internal static unsafe void RelocateLayoutViewPorts(CentralServer.CLayoutViewPortData* pDest, CentralServer.CLayoutViewPortData* pSrc, uint nElements)
    {
        uint byteCount = nElements * 72u;
        int error = iaw((void*)pDest, byteCount, (void*)pSrc, byteCount);
        // Each nonzero result from iaw goes to dwp with one of three codes, checked in order.
        // Result 12 matches this first check.
        if (error == 12)
        {
            dwp(-2147024882);
        }
        // Results 22 and 34 get the second code here. If dwp returns, result 12 also reaches this
        // check and the next one.
        if (error == 12 || error == 22 || error == 34)
        {
            dwp(-2147024809);
        }
        // Any other nonzero result except 80 gets the third code. Results 0 and 80 pass with no
        // dwp call.
        if (error != 0 && error != 80)
        {
            dwp(-2147467259);
        }
    }
    /// <summary>
    /// Element-wise counterpart of RelocateLayoutViewPorts: hhc copies each 72-byte element instead
    /// of one bulk call. Index 2 starts at byte 144 in both arrays.
    /// </summary>
    internal static unsafe void CopyLayoutViewPorts(CentralServer.CLayoutViewPortData* pDest, CentralServer.CLayoutViewPortData* pSrc, uint nElements)
    {
        for (uint index = 0u; index < nElements; index++)
        {
            hhc((CentralServer.CLayoutViewPortData*)((byte*)pDest + index * 72u), (CentralServer.CLayoutViewPortData*)((byte*)pSrc + index * 72u));
        }
    }
    /// <summary>
    /// Returns the 32-bit value stored 12 bytes into the node, reinterpreted as unsigned, so a
    /// stored -1 comes back as 4294967295.
    /// </summary>
    internal static unsafe uint GetNodeValue(ATL.apw.CNode* node)
    {
        return (uint)(*(int*)((byte*)node + 12));
    }
    /// <summary>
    /// Clears an analytics status only if its presence byte at offset 88 is set. gmj runs first and
    /// the flag is then set to 0, so calling this again on the same object does nothing.
    /// </summary>
    internal static unsafe void ResetAnalyticsStatus(std.afa* target)
    {
        if (*((byte*)target + 88) != 0)
        {
            gmj((CentralServer.CAnalyticsStatusData*)target);
            *((byte*)target + 88) = 0;
        }
    }
}
