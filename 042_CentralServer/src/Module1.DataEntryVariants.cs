/*
 * Bridges between CentralServer record structures and ATL.CComVariant values, with a few pointer
 * and memory helpers. Most methods take a pointer to a record or field and a pointer to a variant,
 * then forward both to a shared helper. On the way they reinterpret-cast the record pointer to the
 * helper's parameter type, and often view the variant as ATL.CComVariantArray*. The order of a
 * method's two parameters decides which helper of a pair it calls, for example mkc versus mkb or
 * ijk versus ito. Other members copy an int into enum-typed storage, release or move a pointer
 * held in a structure's first eight bytes, or do nothing at all. No member keeps state; all data
 * lives behind the pointers callers supply.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
internal partial class Module1
{
    /// <summary>
    /// Imported from the Universal C Runtime with the cdecl convention, so it should only receive
    /// zero or pointers obtained from that runtime's allocator. SetLastError makes the marshaller
    /// save the thread's last-error code after each call. SuppressUnmanagedCodeSecurity skips the
    /// security stack walk that would otherwise run on every call.
    /// </summary>
    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void free(void* p0);
    /// <summary>
    /// The record is cast to ahj* and the variant is viewed as ATL.CComVariantArray*, so mkc sees
    /// the same memory under different types. kwe below passes the same pair to mkb instead.
    /// </summary>
    internal static unsafe void kwd(CentralServer.CSyslogServerData* Entry, ATL.CComVariant* vVariant)
    {
        mkc((ahj*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Mirror of kwd for the opposite parameter order. Although the variant comes first here, mkb
    /// still receives the record first, so the callee's argument order does not show which
    /// direction was requested.
    /// </summary>
    internal static unsafe void kwe(ATL.CComVariant* vVariant, CentralServer.CSyslogServerData* Entry)
    {
        mkb((ahj*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// The body is empty, so both pointers are ignored and a call changes nothing, even with null
    /// arguments. The same holds for every other empty two-argument method over a record type in
    /// this file, such as kwq, kww and kxb.
    /// </summary>
    internal static unsafe void kwf(CentralServer.CMotionDetectorData* e, CentralServer.CMotionDetectorData* pClass)
    {
    }
    /// <summary>
    /// Passes the int field's address straight to itn, and C# overload resolution picks the itn
    /// overload that takes int*. kyf, lay and lhh reach differently typed overloads of the same
    /// name.
    /// </summary>
    internal static unsafe void kwg(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    /// <summary>
    /// Same shape as kwg but routes to psg rather than itn, so two int fields of one record can be
    /// converted by different helpers.
    /// </summary>
    internal static unsafe void kwi(int* Entry, ATL.CComVariant* vVariant)
    {
        psg(Entry, vVariant);
    }
    /// <summary>
    /// The buffer pointer keeps its type while the variant is reinterpreted as
    /// ATL.CComVariantArray* for iua. kwl below calls iub with a plain CComVariant*, so the two
    /// directions do not view the variant through the same type.
    /// </summary>
    internal static unsafe void kwk(DataHelpers.CDataBuffer* Entry, ATL.CComVariant* vVariant)
    {
        iua(Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void kwl(ATL.CComVariant* vVariant, DataHelpers.CDataBuffer* Entry)
    {
        iub(Entry, vVariant);
    }
    /// <summary>
    /// Reads the first eight bytes at Entry as a 64-bit value and hands that value, not the
    /// pointer, to ijk with the variant first. Entry must point at eight or more readable bytes,
    /// and whatever they hold is passed on unchanged.
    /// </summary>
    internal static unsafe void kwo(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    /// <summary>
    /// Opposite of kwo: here the address of the whole structure goes to ito, so ito can write into
    /// it. ijk, by contrast, received only a copy of the first word.
    /// </summary>
    internal static unsafe void kwp(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void kwq(CentralServer.CPosOverlayConfigData* e, CentralServer.CPosOverlayConfigData* pClass)
    {
    }
    internal static unsafe void kwr(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    /// <summary>
    /// CRectF is reinterpreted as ahk* for mka. kwu, kwz, kxa, len, leo, lgi and lgj route through
    /// the same mka/mjz pair, so changing that pair affects every rectangle field listed here.
    /// </summary>
    internal static unsafe void kwt(CRectF* Entry, ATL.CComVariant* vVariant)
    {
        mka((ahk*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void kwu(ATL.CComVariant* vVariant, CRectF* Entry)
    {
        mjz((ahk*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Copies four bytes: the uint is written through an int*, so the bit pattern is kept as it is.
    /// For example, a *Value of -1 stores 0xFFFFFFFF, which reads back as 4294967295.
    /// </summary>
    internal static unsafe void kwv(uint* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }
    internal static unsafe void kww(CentralServer.CDewarpConfigData* e, CentralServer.CDewarpConfigData* pClass)
    {
    }
    internal static unsafe void kwx(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void kwz(CRectF* Entry, ATL.CComVariant* vVariant)
    {
        mka((ahk*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void kxa(ATL.CComVariant* vVariant, CRectF* Entry)
    {
        mjz((ahk*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void kxb(CentralServer.CChannelAudioInputData* e, CentralServer.CChannelAudioInputData* pClass)
    {
    }
    internal static unsafe void kxc(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    /// <summary>
    /// Repeats the kwo/kwp pair. Every ATL.cr pair in this file uses ijk with the first word's
    /// value for the Entry-first order and ito with the address for the variant-first order.
    /// </summary>
    internal static unsafe void kxe(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void kxf(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    /// <summary>
    /// Writes the int into enum storage through an int*, which relies on the enum being four bytes
    /// wide. There is no range check, so 7 is stored even if no member has that value. The same
    /// pattern repeats in kxm, kzz, lac, lcu, ldf, ldn, led, lhv, lia, lib and ljc.
    /// </summary>
    internal static unsafe void kxg(CentralServer.ChannelAudioInputType.Enum* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }
    internal static unsafe void kxh(CentralServer.CChannelDigitalInputData* e, CentralServer.CChannelDigitalInputData* pClass)
    {
    }
    internal static unsafe void kxi(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void kxk(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void kxl(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void kxm(CentralServer.CChannelDigitalInputData.CAPABILITIES* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }
    internal static unsafe void kxr(CentralServer.CChannelDigitalInputsData* e, CentralServer.CChannelDigitalInputsData* pClass)
    {
    }
    internal static unsafe void kxs(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    /// <summary>
    /// ATL.ls is viewed as ATL.aim* for mah. kxv passes the same memory to mai with the variant
    /// first, matching mai's own parameter order.
    /// </summary>
    internal static unsafe void kxu(ATL.ls* Entry, ATL.CComVariant* vVariant)
    {
        mah((ATL.aim*)Entry, vVariant);
    }
    internal static unsafe void kxv(ATL.CComVariant* vVariant, ATL.ls* Entry)
    {
        mai(vVariant, (ATL.aim*)Entry);
    }
    /// <summary>
    /// Treats the first eight bytes of e as a heap pointer and releases it through free when it is
    /// not zero. The stored value is not cleared, so afterwards the structure still holds the
    /// released address and must not be freed or read through again. lci does the same for ATL.akb.
    /// </summary>
    internal static unsafe void kxz(ATL.air* e)
    {
        ulong h = (ulong)(*(long*)e);
        // A zero value means there is nothing to release, so free is skipped.
        if ((ulong)h != 0ul)
        {
            free((void*)h);
        }
    }
    internal static unsafe void kya(CentralServer.CDeviceDigitalOutputData* e, CentralServer.CDeviceDigitalOutputData* pClass)
    {
    }
    internal static unsafe void kyb(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void kyd(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void kye(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    /// <summary>
    /// A float field is passed to itn, and overload resolution on the pointer type selects the
    /// float* overload. No conversion to int happens in this method.
    /// </summary>
    internal static unsafe void kyf(float* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void kyh(int* Entry, ATL.CComVariant* vVariant)
    {
        psg(Entry, vVariant);
    }
    /// <summary>
    /// ATL.lr is reinterpreted as ATL.air*, the type kxz also accepts, before going to maj. kyk
    /// hands the same memory to mak with the variant first.
    /// </summary>
    internal static unsafe void kyj(ATL.lr* Entry, ATL.CComVariant* vVariant)
    {
        maj((ATL.air*)Entry, vVariant);
    }
    internal static unsafe void kyk(ATL.CComVariant* vVariant, ATL.lr* Entry)
    {
        mak(vVariant, (ATL.air*)Entry);
    }
    /// <summary>
    /// Passes the fixed arguments 0 and -1 to lvu and does nothing else, so any effect on e comes
    /// from lvu. kzo and lft make the same call shape to lvw and lyd.
    /// </summary>
    internal static unsafe void kyn(ATL.ait* e)
    {
        lvu(e, 0ul, -1);
    }
    internal static unsafe void kyr(CentralServer.CDeviceDigitalOutputsData* e, CentralServer.CDeviceDigitalOutputsData* pClass)
    {
    }
    internal static unsafe void kys(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    /// <summary>
    /// ATL.lx is cast to ATL.ait*, the type kyn takes, before going to mal. kyv uses mam for the
    /// reversed order.
    /// </summary>
    internal static unsafe void kyu(ATL.lx* Entry, ATL.CComVariant* vVariant)
    {
        mal((ATL.ait*)Entry, vVariant);
    }
    internal static unsafe void kyv(ATL.CComVariant* vVariant, ATL.lx* Entry)
    {
        mam(vVariant, (ATL.ait*)Entry);
    }
    internal static unsafe void kyw(CentralServer.CSourceData* e, CentralServer.CSourceData* pClass)
    {
    }
    internal static unsafe void kyx(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void kyz(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void kza(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    /// <summary>
    /// Converts a whole CMotionDetectorData, reinterpreted as aih*, with the variant seen as
    /// ATL.CComVariantArray*. kzc reverses the parameter order and calls mjs instead.
    /// </summary>
    internal static unsafe void kzb(CentralServer.CMotionDetectorData* Entry, ATL.CComVariant* vVariant)
    {
        mjt((aih*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void kzc(ATL.CComVariant* vVariant, CentralServer.CMotionDetectorData* Entry)
    {
        mjs((aih*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void kzd(CentralServer.CPosOverlayConfigData* Entry, ATL.CComVariant* vVariant)
    {
        mjr((aii*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void kze(ATL.CComVariant* vVariant, CentralServer.CPosOverlayConfigData* Entry)
    {
        mjq((aii*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Same record-level pattern for CDewarpConfigData through aij* and the mjp/mjo pair.
    /// </summary>
    internal static unsafe void kzf(CentralServer.CDewarpConfigData* Entry, ATL.CComVariant* vVariant)
    {
        mjp((aij*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void kzg(ATL.CComVariant* vVariant, CentralServer.CDewarpConfigData* Entry)
    {
        mjo((aij*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void kzh(CentralServer.CChannelAudioInputData* Entry, ATL.CComVariant* vVariant)
    {
        mjn((aik*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void kzi(ATL.CComVariant* vVariant, CentralServer.CChannelAudioInputData* Entry)
    {
        mjm((aik*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// The digital inputs record is cast to ain* for mjl. kzk passes the same memory to mjk for the
    /// reversed order.
    /// </summary>
    internal static unsafe void kzj(CentralServer.CChannelDigitalInputsData* Entry, ATL.CComVariant* vVariant)
    {
        mjl((ain*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void kzk(ATL.CComVariant* vVariant, CentralServer.CChannelDigitalInputsData* Entry)
    {
        mjk((ain*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Moves a CSourceData pointer from _Right into e and returns e so calls can chain. The pointer
    /// is read first, then _Right is zeroed, then e is written. For example, if _Right holds
    /// address A, afterwards e holds A and _Right holds 0. If e and _Right are the same slot, this
    /// read, zero, write order leaves A in place rather than 0.
    /// </summary>
    internal static unsafe std.kw* kzm(std.kw* e, std.qm* _Right)
    {
        CentralServer.CSourceData* h = (CentralServer.CSourceData*)*(long*)_Right;
        *(long*)_Right = 0L;
        *(long*)e = (nint)h;
        return e;
    }
    /// <summary>
    /// Passes the fixed arguments 0 and -1 to lvw, with ATL.aiv as the target.
    /// </summary>
    internal static unsafe void kzo(ATL.aiv* e)
    {
        lvw(e, 0ul, -1);
    }
    internal static unsafe void kzr(CentralServer.CVcaCounterData* e, CentralServer.CVcaCounterData* pClass)
    {
    }
    internal static unsafe void kzs(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void kzu(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void kzv(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void kzw(CentralServer.CVariableData* e, CentralServer.CVariableData* pClass)
    {
    }
    internal static unsafe void kzx(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void kzz(CentralServer.VARIABLE_TYPE.Enum* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }
    internal static unsafe void laa(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void lab(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void lac(CentralServer.VALUE_TYPE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }
    internal static unsafe void lad(CentralServer.CDeviceData* e, CentralServer.CDeviceData* pClass)
    {
    }
    internal static unsafe void lae(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lag(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void lah(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    /// <summary>
    /// CPassword goes to mkh as agn*. The same mkh/mkg pair is used by lau/lav, leg/leh and
    /// lij/lik, so every password field here shares one conversion.
    /// </summary>
    internal static unsafe void lai(CentralServer.CPassword* Entry, ATL.CComVariant* vVariant)
    {
        mkh((agn*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void laj(ATL.CComVariant* vVariant, CentralServer.CPassword* Entry)
    {
        mkg((agn*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// The outputs record is cast to aiu* for mjh. lal calls mjg for the variant-first order.
    /// </summary>
    internal static unsafe void lak(CentralServer.CDeviceDigitalOutputsData* Entry, ATL.CComVariant* vVariant)
    {
        mjh((aiu*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lal(ATL.CComVariant* vVariant, CentralServer.CDeviceDigitalOutputsData* Entry)
    {
        mjg((aiu*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lam(CentralServer.CUserPoliciesData* e, CentralServer.CUserPoliciesData* pClass)
    {
    }
    internal static unsafe void lan(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lap(CentralServer.CUserData* e, CentralServer.CUserData* pClass)
    {
    }
    internal static unsafe void laq(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void las(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void lat(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void lau(CentralServer.CPassword* Entry, ATL.CComVariant* vVariant)
    {
        mkh((agn*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lav(ATL.CComVariant* vVariant, CentralServer.CPassword* Entry)
    {
        mkg((agn*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// A double field reaches the itn overload for double*, selected by the pointer type; lbr and
    /// lby do the same.
    /// </summary>
    internal static unsafe void lay(double* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    /// <summary>
    /// CUserPoliciesData, viewed as aiz*, goes to mjf. lbb uses mje for the reversed order.
    /// </summary>
    internal static unsafe void lba(CentralServer.CUserPoliciesData* Entry, ATL.CComVariant* vVariant)
    {
        mjf((aiz*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lbb(ATL.CComVariant* vVariant, CentralServer.CUserPoliciesData* Entry)
    {
        mje((aiz*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lbc(CentralServer.CRelationData* e, CentralServer.CRelationData* pClass)
    {
    }
    internal static unsafe void lbd(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lbf(CentralServer.CBinaryData* e, CentralServer.CBinaryData* pClass)
    {
    }
    internal static unsafe void lbg(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lbi(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void lbj(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    /// <summary>
    /// Same pair as kwk/kwl: iua gets the variant as ATL.CComVariantArray*, while iub in lbl gets a
    /// plain CComVariant*.
    /// </summary>
    internal static unsafe void lbk(DataHelpers.CDataBuffer* Entry, ATL.CComVariant* vVariant)
    {
        iua(Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lbl(ATL.CComVariant* vVariant, DataHelpers.CDataBuffer* Entry)
    {
        iub(Entry, vVariant);
    }
    internal static unsafe void lbm(CentralServer.CRecordingProfileData* e, CentralServer.CRecordingProfileData* pClass)
    {
    }
    internal static unsafe void lbn(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lbp(int* Entry, ATL.CComVariant* vVariant)
    {
        psg(Entry, vVariant);
    }
    internal static unsafe void lbr(double* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lbv(CentralServer.CRecordingGroupData* e, CentralServer.CRecordingGroupData* pClass)
    {
    }
    internal static unsafe void lbw(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lby(double* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    /// <summary>
    /// Releases the pointer held in the first eight bytes of e, exactly as kxz does, and leaves the
    /// field holding the released address.
    /// </summary>
    internal static unsafe void lci(ATL.akb* e)
    {
        ulong h = (ulong)(*(long*)e);
        if ((ulong)h != 0ul)
        {
            free((void*)h);
        }
    }
    /// <summary>
    /// Reads the first eight bytes of e as a 64-bit value and passes both e and that value to lwy.
    /// lwy's result is returned cast to __POSITION*, and e must point at eight or more readable
    /// bytes.
    /// </summary>
    internal static unsafe __POSITION* lcq(ATL.ake* e)
    {
        return (__POSITION*)lwy(e, *(long*)e);
    }
    internal static unsafe void lcr(CentralServer.CEventData* e, CentralServer.CEventData* pClass)
    {
    }
    internal static unsafe void lcs(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lcu(CentralServer.EVENT_TYPE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }
    internal static unsafe void lcv(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void lcw(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void ldc(CentralServer.CActionData* e, CentralServer.CActionData* pClass)
    {
    }
    internal static unsafe void ldd(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void ldf(CentralServer.ACTION_TYPE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }
    internal static unsafe void ldg(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void ldh(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void ldi(CentralServer.CEventActionRuleData* e, CentralServer.CEventActionRuleData* pClass)
    {
    }
    internal static unsafe void ldj(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void ldl(int* Entry, ATL.CComVariant* vVariant)
    {
        psg(Entry, vVariant);
    }
    internal static unsafe void ldn(CentralServer.CEventActionRuleData.PAUSE_MODE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }
    internal static unsafe void ldo(CentralServer.CMapData* e, CentralServer.CMapData* pClass)
    {
    }
    internal static unsafe void ldp(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void ldr(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void lds(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void ldt(CentralServer.CMapItemData* e, CentralServer.CMapItemData* pClass)
    {
    }
    internal static unsafe void ldu(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void ldw(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void ldx(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void ldy(int* Entry, ATL.CComVariant* vVariant)
    {
        psg(Entry, vVariant);
    }
    internal static unsafe void lea(CentralServer.CMailServerData* e, CentralServer.CMailServerData* pClass)
    {
    }
    internal static unsafe void leb(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void led(CentralServer.MAIL_SECURITY_MODE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }
    internal static unsafe void lee(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void lef(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void leg(CentralServer.CPassword* Entry, ATL.CComVariant* vVariant)
    {
        mkh((agn*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void leh(ATL.CComVariant* vVariant, CentralServer.CPassword* Entry)
    {
        mkg((agn*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lek(CentralServer.CLayoutViewPortData* e, CentralServer.CLayoutViewPortData* pClass)
    {
    }
    internal static unsafe void lel(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void len(CRectF* Entry, ATL.CComVariant* vVariant)
    {
        mka((ahk*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void leo(ATL.CComVariant* vVariant, CRectF* Entry)
    {
        mjz((ahk*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lep(int* Entry, ATL.CComVariant* vVariant)
    {
        psg(Entry, vVariant);
    }
    /// <summary>
    /// ATL.nd is cast to ATL.all* before mbh. les hands the same memory to mbi with the variant
    /// first.
    /// </summary>
    internal static unsafe void ler(ATL.nd* Entry, ATL.CComVariant* vVariant)
    {
        mbh((ATL.all*)Entry, vVariant);
    }
    internal static unsafe void les(ATL.CComVariant* vVariant, ATL.nd* Entry)
    {
        mbi(vVariant, (ATL.all*)Entry);
    }
    internal static unsafe void lew(CentralServer.CVisualLayoutData* e, CentralServer.CVisualLayoutData* pClass)
    {
    }
    internal static unsafe void lex(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    /// <summary>
    /// ATL.ne is viewed as ATL.aln* for mbj, and lfa uses mbk for the reversed order.
    /// </summary>
    internal static unsafe void lez(ATL.ne* Entry, ATL.CComVariant* vVariant)
    {
        mbj((ATL.aln*)Entry, vVariant);
    }
    internal static unsafe void lfa(ATL.CComVariant* vVariant, ATL.ne* Entry)
    {
        mbk(vVariant, (ATL.aln*)Entry);
    }
    internal static unsafe void lfb(CentralServer.CLayoutData* e, CentralServer.CLayoutData* pClass)
    {
    }
    internal static unsafe void lfc(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lfn(CentralServer.CNetworkData* e, CentralServer.CNetworkData* pClass)
    {
    }
    internal static unsafe void lfo(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lfq(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void lfr(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    /// <summary>
    /// Passes the fixed arguments 0 and -1 to lyd, with ATL.ama as the target.
    /// </summary>
    internal static unsafe void lft(ATL.ama* e)
    {
        lyd(e, 0ul, -1);
    }
    internal static unsafe void lfw(CentralServer.CSequenceLayoutData* e, CentralServer.CSequenceLayoutData* pClass)
    {
    }
    internal static unsafe void lfx(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    /// <summary>
    /// The visual layout record is cast to ps* here and converted by jnz. lga serves the other
    /// parameter order through jny.
    /// </summary>
    internal static unsafe void lfz(CentralServer.CVisualLayoutData* Entry, ATL.CComVariant* vVariant)
    {
        jnz((ps*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lga(ATL.CComVariant* vVariant, CentralServer.CVisualLayoutData* Entry)
    {
        jny((ps*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lgd(CentralServer.CVideoWallScreenData* e, CentralServer.CVideoWallScreenData* pClass)
    {
    }
    internal static unsafe void lge(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lgg(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void lgh(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void lgi(CRectF* Entry, ATL.CComVariant* vVariant)
    {
        mka((ahk*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lgj(ATL.CComVariant* vVariant, CRectF* Entry)
    {
        mjz((ahk*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// No cast is applied because mbn takes ATL.aml directly, unlike the neighbouring pairs.
    /// </summary>
    internal static unsafe void lgk(ATL.aml* Entry, ATL.CComVariant* vVariant)
    {
        mbn(Entry, vVariant);
    }
    internal static unsafe void lgl(ATL.CComVariant* vVariant, ATL.aml* Entry)
    {
        mbo(vVariant, Entry);
    }
    internal static unsafe void lgo(CentralServer.CVideoWallData* e, CentralServer.CVideoWallData* pClass)
    {
    }
    internal static unsafe void lgp(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    /// <summary>
    /// ATL.nm is cast to ATL.amn* for mbp, and lgs uses mbq for the variant-first order.
    /// </summary>
    internal static unsafe void lgr(ATL.nm* Entry, ATL.CComVariant* vVariant)
    {
        mbp((ATL.amn*)Entry, vVariant);
    }
    internal static unsafe void lgs(ATL.CComVariant* vVariant, ATL.nm* Entry)
    {
        mbq(vVariant, (ATL.amn*)Entry);
    }
    internal static unsafe void lgt(CentralServer.CExternalServiceData* e, CentralServer.CExternalServiceData* pClass)
    {
    }
    internal static unsafe void lgu(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lgw(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void lgx(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    /// <summary>
    /// ATL.lq is reinterpreted as ATL.ags* for lzd, and lgz hands it to lze in the reversed order.
    /// </summary>
    internal static unsafe void lgy(ATL.lq* Entry, ATL.CComVariant* vVariant)
    {
        lzd((ATL.ags*)Entry, vVariant);
    }
    internal static unsafe void lgz(ATL.CComVariant* vVariant, ATL.lq* Entry)
    {
        lze(vVariant, (ATL.ags*)Entry);
    }
    internal static unsafe void lha(int* Entry, ATL.CComVariant* vVariant)
    {
        psg(Entry, vVariant);
    }
    internal static unsafe void lhc(CentralServer.CDataSourceData* e, CentralServer.CDataSourceData* pClass)
    {
    }
    internal static unsafe void lhd(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    /// <summary>
    /// Both arguments are variants and itn receives them unchanged in this order. lhi calls ito in
    /// the reversed order, and lhp/lhq repeat this for CSharedChannelData.
    /// </summary>
    internal static unsafe void lhh(ATL.CComVariant* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lhi(ATL.CComVariant* vVariant, ATL.CComVariant* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void lhm(CentralServer.CSharedChannelData* e, CentralServer.CSharedChannelData* pClass)
    {
    }
    internal static unsafe void lhn(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lhp(ATL.CComVariant* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lhq(ATL.CComVariant* vVariant, ATL.CComVariant* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void lhr(CentralServer.CReportConfigData* e, CentralServer.CReportConfigData* pClass)
    {
    }
    internal static unsafe void lht(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lhv(CentralServer.REPORT_TYPE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }
    /// <summary>
    /// An int field routed to psg rather than itn, as in kwi, kyh, lbp, ldl, ldy, lep, lha and lif.
    /// </summary>
    internal static unsafe void lhw(int* Entry, ATL.CComVariant* vVariant)
    {
        psg(Entry, vVariant);
    }
    internal static unsafe void lhy(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void lhz(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void lia(CentralServer.REPORT_DATE_RANGE* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }
    internal static unsafe void lib(CentralServer.REPORT_EXECUTION_INTERVAL* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }
    internal static unsafe void lic(CentralServer.COpcClientConfigData* e, CentralServer.COpcClientConfigData* pClass)
    {
    }
    internal static unsafe void lid(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lif(int* Entry, ATL.CComVariant* vVariant)
    {
        psg(Entry, vVariant);
    }
    internal static unsafe void lih(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void lii(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void lij(CentralServer.CPassword* Entry, ATL.CComVariant* vVariant)
    {
        mkh((agn*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lik(ATL.CComVariant* vVariant, CentralServer.CPassword* Entry)
    {
        mkg((agn*)Entry, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lil(CentralServer.CIndicatorStateData* e, CentralServer.CIndicatorStateData* pClass)
    {
    }
    internal static unsafe void lim(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    internal static unsafe void lio(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void lip(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void lis(CentralServer.CIndicatorConfigData* e, CentralServer.CIndicatorConfigData* pClass)
    {
    }
    internal static unsafe void lit(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    /// <summary>
    /// ATL.oa is cast to ATL.aot* for mbt, and liw uses mbu for the reversed order.
    /// </summary>
    internal static unsafe void liv(ATL.oa* Entry, ATL.CComVariant* vVariant)
    {
        mbt((ATL.aot*)Entry, vVariant);
    }
    internal static unsafe void liw(ATL.CComVariant* vVariant, ATL.oa* Entry)
    {
        mbu(vVariant, (ATL.aot*)Entry);
    }
    /// <summary>
    /// The bool field is passed to ito with the variant first, using the ito overload for bool*.
    /// </summary>
    internal static unsafe void liy(ATL.CComVariant* vVariant, bool* Entry)
    {
        ito(vVariant, Entry);
    }
    internal static unsafe void liz(CentralServer.CClientUnitData* e, CentralServer.CClientUnitData* pClass)
    {
    }
    internal static unsafe void lja(int* Entry, ATL.CComVariant* vVariant)
    {
        itn(Entry, vVariant);
    }
    /// <summary>
    /// Copies the int into the client unit type enum without a range check, relying on the enum
    /// being four bytes wide.
    /// </summary>
    internal static unsafe void ljc(CentralServer.CLIENT_UNIT_TYPE.Enum* Variable, int* Value)
    {
        *(int*)Variable = *Value;
    }
    internal static unsafe void ljd(ATL.cr* Entry, ATL.CComVariant* vVariant)
    {
        ijk(vVariant, *(long*)Entry);
    }
    internal static unsafe void lje(ATL.CComVariant* vVariant, ATL.cr* Entry)
    {
        ito(vVariant, Entry);
    }
}
