internal partial class Module1 {
    /// <summary>
    /// Accepts an element array pointer and a count, but the body is empty, so neither the elements
    /// nor nElements are read or changed; any count, including zero, has the same effect.
    /// </summary>
    internal static unsafe void lwt(CentralServer.CDeviceHealthStatusData* pElements, ulong nElements) {
    }
    /// <summary>
    /// Advances a cursor over an ake container. *pos holds the current node address, which is
    /// returned as the pair, and *pos is replaced by whatever lwz yields for that node, so repeated
    /// calls walk from node to node.
    /// </summary>
    internal static unsafe ATL.ake.CPair* lxe(ATL.ake* e, __POSITION** pos) {
        // The cursor is read as a raw 64-bit value before it is overwritten. Reading it after the
        // next line would give the following node instead of the current one, and the current node
        // would be lost to the caller.
        ATL.ake.CNode* h = (ATL.ake.CNode*)*(long*)pos;
        *(long*)pos = (long)lwz(e, h);
        // The node address itself is handed back as the pair pointer, so the caller reads the pair
        // data from the start of the node's memory.
        return (ATL.ake.CPair *)h;
    }
    /// <summary>
    /// Same cursor step as lxe, for akh containers, with mov computing the next position instead of
    /// lwz; the current node is again captured before *pos changes.
    /// </summary>
    internal static unsafe ATL.akh.CPair* lxh(ATL.akh* e, __POSITION** pos) {
        ATL.akh.CNode* h = (ATL.akh.CNode*)*(long*)pos;
        *(long*)pos = (long)mov(e, h);
        return (ATL.akh.CPair*)h;
    }
    /// <summary>
    /// Formats into szBuffer with StringCchPrintfW, passing the uint at e and then the string
    /// pointer stored at h as the variadic arguments, so szFormat must consume them in that order.
    /// </summary>
    internal static unsafe int lym(char* szBuffer, ulong nCapacity, char* szFormat, uint* e, char** h) {
        // Uses non-short-circuit &, so both checks always run. A null buffer or a capacity of 0
        // skips formatting, and e and h are dereferenced only when formatting happens.
        if (szBuffer != null & nCapacity != 0UL) {
            // *((long*)h) reads the char* held at h as a 64-bit value, so the formatter receives
            // the pointer itself, not the characters.
            return StringCchPrintfW(szBuffer, nCapacity, szFormat, *e, *((long*)h));
        }
        // 2147942487 does not fit in an int; unchecked reinterprets the same 32 bits as a negative
        // int, which as an HRESULT has the failure bit set.
        return unchecked((int)2147942487U);
    }
    /// <summary>
    /// Mirror of lym with the argument order swapped: the string pointer stored at e goes first and
    /// the uint at h second.
    /// </summary>
    internal static unsafe int lyn(char* szBuffer, ulong nCapacity, char* szFormat, char** e, uint* h) {
        if (szBuffer != null & nCapacity != 0UL) {
            return StringCchPrintfW(szBuffer, nCapacity, szFormat, *((long*)e), *h);
        }
        return unchecked((int)2147942487U);
    }
    /// <summary>
    /// Single-argument form with the same buffer checks and failure value as lym; only the string
    /// pointer stored at e is passed.
    /// </summary>
    internal static unsafe int lyo(char* szBuffer, ulong nCapacity, char* szFormat, char** e) {
        if (szBuffer != null & nCapacity != 0UL) {
            return StringCchPrintfW(szBuffer, nCapacity, szFormat, *((long*)e));
        }
        return unchecked((int)2147942487U);
    }
    /// <summary>
    /// Identity: returns _Arg unchanged, with no dereference, so null passes straight through. The
    /// same shape recurs below for many data and handle types.
    /// </summary>
    internal static unsafe CentralServer.CResourceData* lyp(CentralServer.CResourceData* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Initialises a handle in place. The first 8 bytes at e receive the address in _Ptr, and e is
    /// returned so calls can be chained. A null _Ptr stores zero, and bytes after the first eight
    /// keep whatever they held.
    /// </summary>
    internal static unsafe std.qy* lyq(std.qy* e, CentralServer.CResourceData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.yz* lyr(std.yz* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Stores _Ptr exactly as lyq does. The third argument _Dt is accepted but never read, so
    /// nothing about it is kept in the za object.
    /// </summary>
    internal static unsafe std.za* lys(std.za* e, CentralServer.CResourceData* _Ptr, std.yz* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CDbDataChannel* lyt(CentralServer.CDbDataChannel* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Same single-pointer store as lyq, here writing a CDbDataChannel address into the start of a
    /// qv.
    /// </summary>
    internal static unsafe std.qv* lyu(std.qv* e, CentralServer.CDbDataChannel* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.yx* lyv(std.yx* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Shares the za target with lys; the yx argument is ignored, so only the channel address is
    /// recorded.
    /// </summary>
    internal static unsafe std.za* lyw(std.za* e, CentralServer.CDbDataChannel* _Ptr, std.yx* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    /// <summary>
    /// Forwards to the lzd overload that takes ags*. The Map pointer is reinterpreted, not
    /// converted, so the lq object must have the layout the ags overload expects. The cast on
    /// vVariant is to its own type and changes nothing.
    /// </summary>
    internal static unsafe void lzd(ATL.lq* Map, ATL.CComVariant* vVariant) {
        lzd((ATL.ags*)Map, (ATL.CComVariant*)vVariant);
    }
    /// <summary>
    /// Counterpart of lzd with the variant first, forwarding to the lze overload that takes ags*.
    /// </summary>
    internal static unsafe void lze(ATL.CComVariant* vVariant, ATL.lq* Map) {
        lze((ATL.CComVariant*)vVariant, (ATL.ags*)Map);
    }
    /// <summary>
    /// Reinterprets the password object as agn* and the variant as CComVariantArray*, then calls
    /// mkh; all work on the value happens inside mkh.
    /// </summary>
    internal static unsafe void lzn(CentralServer.CPassword* Value, ATL.CComVariant* vVariant) {
        mkh((agn*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Same casts as lzn, but calls mkg. The wrapper takes the variant first, yet mkg, like mkh,
    /// receives the value first, so only the helper called differs between the two.
    /// </summary>
    internal static unsafe void lzo(ATL.CComVariant* vVariant, CentralServer.CPassword* Value) {
        mkg((agn*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Watchdog data is reinterpreted as ahq and passed to mjx; its partner lzu uses mjw with
    /// identical casts.
    /// </summary>
    internal static unsafe void lzt(CentralServer.CWatchdogData* Value, ATL.CComVariant* vVariant) {
        mjx((ahq*)Value, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lzu(ATL.CComVariant* vVariant, CentralServer.CWatchdogData* Value) {
        mjw((ahq*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Recording properties are routed through ahr: to mjv here and to mju in lzw.
    /// </summary>
    internal static unsafe void lzv(CentralServer.CRecordingProperties* Value, ATL.CComVariant* vVariant) {
        mjv((ahr*)Value, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lzw(ATL.CComVariant* vVariant, CentralServer.CRecordingProperties* Value) {
        mju((ahr*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// NTP server data goes through ahg to mke, and lzy uses mkd with the same argument order.
    /// </summary>
    internal static unsafe void lzx(CentralServer.CNtpServerData* Value, ATL.CComVariant* vVariant) {
        mke((ahg*)Value, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void lzy(ATL.CComVariant* vVariant, CentralServer.CNtpServerData* Value) {
        mkd((ahg*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Syslog server data goes through ahj to mkc, and maa uses mkb.
    /// </summary>
    internal static unsafe void lzz(CentralServer.CSyslogServerData* Value, ATL.CComVariant* vVariant) {
        mkc((ahj*)Value, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void maa(ATL.CComVariant* vVariant, CentralServer.CSyslogServerData* Value) {
        mkb((ahj*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Unlike the other value wrappers, the buffer keeps its own type, because the cast is a no-op.
    /// Only the variant is reinterpreted before calling iua.
    /// </summary>
    internal static unsafe void mab(DataHelpers.CDataBuffer* Value, ATL.CComVariant* vVariant) {
        iua((DataHelpers.CDataBuffer*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Calls iub with the variant pointer uncast, whereas mab converts it to CComVariantArray*. iub
    /// must therefore accept the CComVariant* as given.
    /// </summary>
    internal static unsafe void mac(ATL.CComVariant* vVariant, DataHelpers.CDataBuffer* Value) {
        iub((DataHelpers.CDataBuffer*)Value, vVariant);
    }
    /// <summary>
    /// Rectangle values are reinterpreted as ahk and handled by mka here and by mjz in mag.
    /// </summary>
    internal static unsafe void maf(CRectF* Value, ATL.CComVariant* vVariant) {
        mka((ahk*)Value, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void mag(ATL.CComVariant* vVariant, CRectF* Value) {
        mjz((ahk*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Array counterpart of lzd. The ls pointer is reinterpreted as aim* and passed to the mah
    /// overload, and mai does the same with the variant first.
    /// </summary>
    internal static unsafe void mah(ATL.ls* Array, ATL.CComVariant* vVariant) {
        mah((ATL.aim*)Array, (ATL.CComVariant*)vVariant);
    }
    internal static unsafe void mai(ATL.CComVariant* vVariant, ATL.ls* Array) {
        mai((ATL.CComVariant*)vVariant, (ATL.aim*)Array);
    }
    /// <summary>
    /// Same forwarding for lr arrays, reinterpreted as air* for the maj and mak overloads.
    /// </summary>
    internal static unsafe void maj(ATL.lr* Array, ATL.CComVariant* vVariant) {
        maj((ATL.air*)Array, (ATL.CComVariant*)vVariant);
    }
    internal static unsafe void mak(ATL.CComVariant* vVariant, ATL.lr* Array) {
        mak((ATL.CComVariant*)vVariant, (ATL.air*)Array);
    }
    /// <summary>
    /// Same forwarding for lx arrays, reinterpreted as ait* for the mal and mam overloads.
    /// </summary>
    internal static unsafe void mal(ATL.lx* Array, ATL.CComVariant* vVariant) {
        mal((ATL.ait*)Array, (ATL.CComVariant*)vVariant);
    }
    internal static unsafe void mam(ATL.CComVariant* vVariant, ATL.lx* Array) {
        mam((ATL.CComVariant*)vVariant, (ATL.ait*)Array);
    }
    /// <summary>
    /// Motion detector data passes through aih to mjt, and mao uses mjs.
    /// </summary>
    internal static unsafe void man(CentralServer.CMotionDetectorData* Value, ATL.CComVariant* vVariant) {
        mjt((aih*)Value, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void mao(ATL.CComVariant* vVariant, CentralServer.CMotionDetectorData* Value) {
        mjs((aih*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// POS overlay configuration passes through aii to mjr, and maq uses mjq.
    /// </summary>
    internal static unsafe void map(CentralServer.CPosOverlayConfigData* Value, ATL.CComVariant* vVariant) {
        mjr((aii*)Value, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void maq(ATL.CComVariant* vVariant, CentralServer.CPosOverlayConfigData* Value) {
        mjq((aii*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Dewarp configuration passes through aij to mjp, and mas uses mjo.
    /// </summary>
    internal static unsafe void mar(CentralServer.CDewarpConfigData* Value, ATL.CComVariant* vVariant) {
        mjp((aij*)Value, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void mas(ATL.CComVariant* vVariant, CentralServer.CDewarpConfigData* Value) {
        mjo((aij*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Channel audio input data passes through aik to mjn, and mau uses mjm.
    /// </summary>
    internal static unsafe void mat(CentralServer.CChannelAudioInputData* Value, ATL.CComVariant* vVariant) {
        mjn((aik*)Value, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void mau(ATL.CComVariant* vVariant, CentralServer.CChannelAudioInputData* Value) {
        mjm((aik*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Channel digital inputs pass through ain to mjl, and maw uses mjk.
    /// </summary>
    internal static unsafe void mav(CentralServer.CChannelDigitalInputsData* Value, ATL.CComVariant* vVariant) {
        mjl((ain*)Value, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void maw(ATL.CComVariant* vVariant, CentralServer.CChannelDigitalInputsData* Value) {
        mjk((ain*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Identity helper for CSourceData; may and mba below store that pointer into qm and za
    /// handles.
    /// </summary>
    internal static unsafe CentralServer.CSourceData* max(CentralServer.CSourceData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.qm* may(std.qm* e, CentralServer.CSourceData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.yr* maz(std.yr* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// The yr argument is dropped, as in lys; only the source data address lands in e.
    /// </summary>
    internal static unsafe std.za* mba(std.za* e, CentralServer.CSourceData* _Ptr, std.yr* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    /// <summary>
    /// Device digital outputs pass through aiu to mjh, and mbc uses mjg.
    /// </summary>
    internal static unsafe void mbb(CentralServer.CDeviceDigitalOutputsData* Value, ATL.CComVariant* vVariant) {
        mjh((aiu*)Value, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void mbc(ATL.CComVariant* vVariant, CentralServer.CDeviceDigitalOutputsData* Value) {
        mjg((aiu*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// User policy data passes through aiz to mjf, and mbg uses mje.
    /// </summary>
    internal static unsafe void mbf(CentralServer.CUserPoliciesData* Value, ATL.CComVariant* vVariant) {
        mjf((aiz*)Value, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void mbg(ATL.CComVariant* vVariant, CentralServer.CUserPoliciesData* Value) {
        mje((aiz*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// Map forwarding like lzd, with nd reinterpreted as all* for the mbh overload; mbi takes the
    /// variant first.
    /// </summary>
    internal static unsafe void mbh(ATL.nd* Map, ATL.CComVariant* vVariant) {
        mbh((ATL.all*)Map, (ATL.CComVariant*)vVariant);
    }
    internal static unsafe void mbi(ATL.CComVariant* vVariant, ATL.nd* Map) {
        mbi((ATL.CComVariant*)vVariant, (ATL.all*)Map);
    }
    /// <summary>
    /// ne arrays are reinterpreted as aln* for the mbj and mbk overloads.
    /// </summary>
    internal static unsafe void mbj(ATL.ne* Array, ATL.CComVariant* vVariant) {
        mbj((ATL.aln*)Array, (ATL.CComVariant*)vVariant);
    }
    internal static unsafe void mbk(ATL.CComVariant* vVariant, ATL.ne* Array) {
        mbk((ATL.CComVariant*)vVariant, (ATL.aln*)Array);
    }
    /// <summary>
    /// Visual layout data goes through ps to jnz, and mbm uses jny with the same casts.
    /// </summary>
    internal static unsafe void mbl(CentralServer.CVisualLayoutData* Value, ATL.CComVariant* vVariant) {
        jnz((ps*)Value, (ATL.CComVariantArray*)vVariant);
    }
    internal static unsafe void mbm(ATL.CComVariant* vVariant, CentralServer.CVisualLayoutData* Value) {
        jny((ps*)Value, (ATL.CComVariantArray*)vVariant);
    }
    /// <summary>
    /// nm arrays are reinterpreted as amn* for the mbp and mbq overloads.
    /// </summary>
    internal static unsafe void mbp(ATL.nm* Array, ATL.CComVariant* vVariant) {
        mbp((ATL.amn*)Array, (ATL.CComVariant*)vVariant);
    }
    internal static unsafe void mbq(ATL.CComVariant* vVariant, ATL.nm* Array) {
        mbq((ATL.CComVariant*)vVariant, (ATL.amn*)Array);
    }
    /// <summary>
    /// oa arrays are reinterpreted as aot* for the mbt and mbu overloads.
    /// </summary>
    internal static unsafe void mbt(ATL.oa* Array, ATL.CComVariant* vVariant) {
        mbt((ATL.aot*)Array, (ATL.CComVariant*)vVariant);
    }
    internal static unsafe void mbu(ATL.CComVariant* vVariant, ATL.oa* Array) {
        mbu((ATL.CComVariant*)vVariant, (ATL.aot*)Array);
    }
    /// <summary>
    /// Identity for cloud connection data; unlike the neighbouring groups, no handle-storing helper
    /// follows it.
    /// </summary>
    internal static unsafe ServerConnection.CCloudConnectionData* mbv(ServerConnection.CCloudConnectionData* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Start of the client unit group: identity here, a store into yi next, then an identity on acb
    /// and a store into za.
    /// </summary>
    internal static unsafe CentralServer.CClientUnitData* mbx(CentralServer.CClientUnitData* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Only 8 bytes are written, so e must point to at least that much storage. A previous address
    /// in that slot is overwritten and not passed anywhere.
    /// </summary>
    internal static unsafe std.yi* mby(std.yi* e, CentralServer.CClientUnitData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.acb* mbz(std.acb* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Returns e rather than the stored pointer, so a chained call sees the handle and not the
    /// client unit data.
    /// </summary>
    internal static unsafe std.za* mca(std.za* e, CentralServer.CClientUnitData* _Ptr, std.acb* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CIndicatorConfigData* mcb(CentralServer.CIndicatorConfigData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.yh* mcc(std.yh* e, CentralServer.CIndicatorConfigData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.abz* mcd(std.abz* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Indicator configuration follows the same za store; the abz argument is never read.
    /// </summary>
    internal static unsafe std.za* mce(std.za* e, CentralServer.CIndicatorConfigData* _Ptr, std.abz* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.COpcClientConfigData* mcf(CentralServer.COpcClientConfigData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.yg* mcg(std.yg* e, CentralServer.COpcClientConfigData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.abx* mch(std.abx* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mci(std.za* e, CentralServer.COpcClientConfigData* _Ptr, std.abx* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CReportConfigData* mcj(CentralServer.CReportConfigData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.yf* mck(std.yf* e, CentralServer.CReportConfigData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.abv* mcl(std.abv* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mcm(std.za* e, CentralServer.CReportConfigData* _Ptr, std.abv* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CSharedChannelData* mcn(CentralServer.CSharedChannelData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.ye* mco(std.ye* e, CentralServer.CSharedChannelData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.abt* mcp(std.abt* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mcq(std.za* e, CentralServer.CSharedChannelData* _Ptr, std.abt* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CDataSourceData* mcr(CentralServer.CDataSourceData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.yd* mcs(std.yd* e, CentralServer.CDataSourceData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.abr* mct(std.abr* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Data source entries are stored the same way. Two calls with the same _Ptr leave identical
    /// first fields, and nothing here tracks that duplication.
    /// </summary>
    internal static unsafe std.za* mcu(std.za* e, CentralServer.CDataSourceData* _Ptr, std.abr* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CExternalServiceData* mcv(CentralServer.CExternalServiceData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.yc* mcw(std.yc* e, CentralServer.CExternalServiceData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.abp* mcx(std.abp* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mcy(std.za* e, CentralServer.CExternalServiceData* _Ptr, std.abp* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CVideoWallData* mcz(CentralServer.CVideoWallData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.yb* mda(std.yb* e, CentralServer.CVideoWallData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.abn* mdb(std.abn* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mdc(std.za* e, CentralServer.CVideoWallData* _Ptr, std.abn* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CNetworkData* mdd(CentralServer.CNetworkData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.ya* mde(std.ya* e, CentralServer.CNetworkData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.abl* mdf(std.abl* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mdg(std.za* e, CentralServer.CNetworkData* _Ptr, std.abl* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CLayoutData* mdh(CentralServer.CLayoutData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xz* mdi(std.xz* e, CentralServer.CLayoutData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.abj* mdj(std.abj* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Layout data is written into za with the abj argument unused; a null layout pointer simply
    /// stores zero.
    /// </summary>
    internal static unsafe std.za* mdk(std.za* e, CentralServer.CLayoutData* _Ptr, std.abj* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CMailServerData* mdl(CentralServer.CMailServerData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xy* mdm(std.xy* e, CentralServer.CMailServerData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.abh* mdn(std.abh* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mdo(std.za* e, CentralServer.CMailServerData* _Ptr, std.abh* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CMapItemData* mdp(CentralServer.CMapItemData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xx* mdq(std.xx* e, CentralServer.CMapItemData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.abf* mdr(std.abf* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mds(std.za* e, CentralServer.CMapItemData* _Ptr, std.abf* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CMapData* mdt(CentralServer.CMapData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xw* mdu(std.xw* e, CentralServer.CMapData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.abd* mdv(std.abd* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mdw(std.za* e, CentralServer.CMapData* _Ptr, std.abd* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CEventActionRuleData* mdx(CentralServer.CEventActionRuleData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xv* mdy(std.xv* e, CentralServer.CEventActionRuleData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.abb* mdz(std.abb* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Event action rules use the same store; whatever lies beyond the first 8 bytes of the za is
    /// left unchanged.
    /// </summary>
    internal static unsafe std.za* mea(std.za* e, CentralServer.CEventActionRuleData* _Ptr, std.abb* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CActionData* meb(CentralServer.CActionData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xu* mec(std.xu* e, CentralServer.CActionData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.aaz* med(std.aaz* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mee(std.za* e, CentralServer.CActionData* _Ptr, std.aaz* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CEventData* mef(CentralServer.CEventData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xt* meg(std.xt* e, CentralServer.CEventData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.aax* meh(std.aax* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mei(std.za* e, CentralServer.CEventData* _Ptr, std.aax* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CRecordingGroupData* mej(CentralServer.CRecordingGroupData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xs* mek(std.xs* e, CentralServer.CRecordingGroupData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.aav* mel(std.aav* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mem(std.za* e, CentralServer.CRecordingGroupData* _Ptr, std.aav* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CRecordingProfileData* men(CentralServer.CRecordingProfileData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xr* meo(std.xr* e, CentralServer.CRecordingProfileData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.aat* mep(std.aat* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Recording profiles go into za in the same way, with the aat argument ignored.
    /// </summary>
    internal static unsafe std.za* meq(std.za* e, CentralServer.CRecordingProfileData* _Ptr, std.aat* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CBinaryData* mer(CentralServer.CBinaryData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xq* mes(std.xq* e, CentralServer.CBinaryData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.aar* met(std.aar* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* meu(std.za* e, CentralServer.CBinaryData* _Ptr, std.aar* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CRelationData* mev(CentralServer.CRelationData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xp* mew(std.xp* e, CentralServer.CRelationData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.aap* mex(std.aap* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mey(std.za* e, CentralServer.CRelationData* _Ptr, std.aap* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CUserData* mez(CentralServer.CUserData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xo* mfa(std.xo* e, CentralServer.CUserData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.aan* mfb(std.aan* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mfc(std.za* e, CentralServer.CUserData* _Ptr, std.aan* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CDeviceData* mfd(CentralServer.CDeviceData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xn* mfe(std.xn* e, CentralServer.CDeviceData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.aal* mff(std.aal* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Device data uses the same za store; the aal argument is not kept.
    /// </summary>
    internal static unsafe std.za* mfg(std.za* e, CentralServer.CDeviceData* _Ptr, std.aal* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CVariableData* mfh(CentralServer.CVariableData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xm* mfi(std.xm* e, CentralServer.CVariableData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.aaj* mfj(std.aaj* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mfk(std.za* e, CentralServer.CVariableData* _Ptr, std.aaj* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CVcaCounterData* mfl(CentralServer.CVcaCounterData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xl* mfm(std.xl* e, CentralServer.CVcaCounterData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.aah* mfn(std.aah* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mfo(std.za* e, CentralServer.CVcaCounterData* _Ptr, std.aah* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CServerData* mfp(CentralServer.CServerData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xk* mfq(std.xk* e, CentralServer.CServerData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.aaf* mfr(std.aaf* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mfs(std.za* e, CentralServer.CServerData* _Ptr, std.aaf* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CServerStorageDirectoryData* mft(CentralServer.CServerStorageDirectoryData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xj* mfu(std.xj* e, CentralServer.CServerStorageDirectoryData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.aad* mfv(std.aad* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Storage directory data is stored with the aad argument unused, like every za store in this
    /// run.
    /// </summary>
    internal static unsafe std.za* mfw(std.za* e, CentralServer.CServerStorageDirectoryData* _Ptr, std.aad* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CServerDirectoryKeyData* mfx(CentralServer.CServerDirectoryKeyData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xi* mfy(std.xi* e, CentralServer.CServerDirectoryKeyData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.aab* mfz(std.aab* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mga(std.za* e, CentralServer.CServerDirectoryKeyData* _Ptr, std.aab* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CServerStorageData* mgb(CentralServer.CServerStorageData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xh* mgc(std.xh* e, CentralServer.CServerStorageData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.zz* mgd(std.zz* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mge(std.za* e, CentralServer.CServerStorageData* _Ptr, std.zz* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CConnectionData* mgf(CentralServer.CConnectionData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xg* mgg(std.xg* e, CentralServer.CConnectionData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.zx* mgh(std.zx* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mgi(std.za* e, CentralServer.CConnectionData* _Ptr, std.zx* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CSecurityItem* mgj(CentralServer.CSecurityItem* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xf* mgk(std.xf* e, CentralServer.CSecurityItem* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.zv* mgl(std.zv* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Security items follow the same pattern; only the address is recorded, with the zv argument
    /// discarded.
    /// </summary>
    internal static unsafe std.za* mgm(std.za* e, CentralServer.CSecurityItem* _Ptr, std.zv* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.COAuth2AuthProviderData* mgn(CentralServer.COAuth2AuthProviderData* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xe* mgo(std.xe* e, CentralServer.COAuth2AuthProviderData* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.zt* mgp(std.zt* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mgq(std.za* e, CentralServer.COAuth2AuthProviderData* _Ptr, std.zt* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe CentralServer.CChannelBase* mgr(CentralServer.CChannelBase* _Arg) {
        return _Arg;
    }
    internal static unsafe std.xd* mgs(std.xd* e, CentralServer.CChannelBase* _Ptr) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    internal static unsafe std.zr* mgt(std.zr* _Arg) {
        return _Arg;
    }
    internal static unsafe std.za* mgu(std.za* e, CentralServer.CChannelBase* _Ptr, std.zr* _Dt) {
        *((long*)e) = (long)_Ptr;
        return e;
    }
    /// <summary>
    /// Identity on a zn pointer, with no matching store helper beside it.
    /// </summary>
    internal static unsafe std.zn* mgv(std.zn* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Identity for a pointer to a narrow string pointer. The sbyte** is returned without
    /// dereferencing, so null passes through.
    /// </summary>
    internal static unsafe sbyte** mgx(sbyte** _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Cleanup with optional release. ikz runs first on a value derived from e's first field, then
    /// bit 0 of A_0 decides whether the 8-byte block at e is freed: A_0 of 1 or 3 frees it, 0 or 2
    /// does not.
    /// </summary>
    internal static unsafe void* mhg(ATL.cr* e, uint A_0) {
        // Reads the first 8 bytes of e as a number and subtracts 24 before passing it to ikz, so a
        // stored 0x1000 gives 0x0FE8. This is plain 64-bit arithmetic with no check on the stored
        // value.
        ikz(*(long*)e - 24L);
        if ((A_0 & 1U) != 0) {
            delete((void*)e, 8UL);
        }
        // e is returned in both cases. After a freeing call it points to released memory and
        // serves only as a return value.
        return (void*)e;
    }
    /// <summary>
    /// Same scheme for an agg node: iow cleans it up as a CSid, and if freeing is requested, 144
    /// bytes are released.
    /// </summary>
    internal static unsafe void* mhh(ATL.agg.CNode* e, uint A_0) {
        iow((ATL.CSid*)e);
        if ((A_0 & 1U) != 0) {
            delete((void*)e, 144UL);
        }
        return (void*)e;
    }
    /// <summary>
    /// Same first-field adjustment as mhg, but the release size is 120 bytes. Only that field is
    /// passed to ikz before the whole object may be freed.
    /// </summary>
    internal static unsafe void* mhi(CentralServer.CRecordingDiskStatusData* e, uint A_0) {
        ikz(*(long*)e - 24L);
        if ((A_0 & 1U) != 0) {
            delete((void*)e, 120UL);
        }
        return (void*)e;
    }
    /// <summary>
    /// mic runs before delete so the object is still valid during cleanup; reversing the order
    /// would hand mic freed memory. The release size is 88 bytes.
    /// </summary>
    internal static unsafe void* mhk(CentralServer.CDeviceDigitalOutputData* e, uint A_0) {
        mic(e);
        if ((A_0 & 1U) != 0) {
            delete((void*)e, 88UL);
        }
        return (void*)e;
    }
    /// <summary>
    /// Channel health status objects are cleaned up by mig and released as 344 bytes when bit 0 of
    /// A_0 is set.
    /// </summary>
    internal static unsafe void* mho(CentralServer.CChannelHealthStatusData* e, uint A_0) {
        mig(e);
        if ((A_0 & 1U) != 0) {
            delete((void*)e, 344UL);
        }
        return (void*)e;
    }
}
