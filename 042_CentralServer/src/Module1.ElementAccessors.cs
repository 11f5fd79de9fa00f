/*
 * Small unsafe helpers that work directly on native object layouts. Most take a pointer e and
 * either reinterpret it as another type, read or write the 64-bit value in its first 8 bytes, or
 * forward to another routine. They fall into a few groups: per-object-type stubs that return a
 * fixed OBJECT_TYPE, CComVariant overloads that forward to CComVariantArray versions, copy helpers
 * that zero a slot and then assign it, raw buffer helpers built on realloc and free, CString
 * helpers that reach a header 24 bytes before the characters, and container accessors that cast or
 * dereference. No state is kept here; each helper changes only the memory it is given.
 */
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// For the pw layout the type is a constant, so the pointer itself is never read and a null e
    /// still yields OBJECT_TYPE_GROUP.
    /// </summary>
    internal static unsafe CentralServer.OBJECT_TYPE joz(CentralServer.pw* e)
    {
        return CentralServer.OBJECT_TYPE.OBJECT_TYPE_GROUP;
    }

    /// <summary>
    /// Forwards to the CComVariantArray overload of the same name for px, reinterpreting the result
    /// pointer in place; nothing is copied or converted, so both views must describe the same
    /// memory.
    /// </summary>
    internal static unsafe void jpa(px* e, ATL.CComVariant* vResult)
    {
        jpa(e, (ATL.CComVariantArray*)vResult);
    }

    /// <summary>
    /// Runs lcx on e, seen as an akh, with the fixed arguments 17, 0.75, 0.25, 2.25 and 10, then
    /// returns e so the call can be chained. jsv does the same for lc through ksv with identical
    /// values.
    /// </summary>
    internal static unsafe mx* jpc(mx* e)
    {
        lcx((ATL.akh*)e, 17u, 0.75f, 0.25f, 2.25f, 10u);
        return e;
    }

    /// <summary>
    /// Each of the following qd, qf, qi, qj, qk, ql, qo and qp overloads follows the same
    /// forwarding pattern as jpa: reinterpret vResult and call the array overload for that element
    /// type.
    /// </summary>
    internal static unsafe void jpd(pz* e, ATL.CComVariant* vResult)
    {
        jpd(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jpm(qd* e, ATL.CComVariant* vResult)
    {
        jpm(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jpo(qf* e, ATL.CComVariant* vResult)
    {
        jpo(e, (ATL.CComVariantArray*)vResult);
    }

    /// <summary>
    /// For the mb layout the result does not depend on nResourceId, so every resource id is
    /// reported as false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jpq(CentralServer.mb* e, int nResourceId)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jps(CentralServer.mb* e)
    {
        return false;
    }

    /// <summary>
    /// Does nothing, so calling it any number of times has no effect on mb.
    /// </summary>
    internal static unsafe void jpt(CentralServer.mb* e)
    {
    }

    /// <summary>
    /// Always returns null for mb, so callers must handle a missing CResourceData before
    /// dereferencing it.
    /// </summary>
    internal static unsafe CentralServer.CResourceData* jpv(CentralServer.mb* e)
    {
        return null;
    }

    /// <summary>
    /// The mb, ma, lh, qq, lg and ld groups below each form the same set of five members: two
    /// boolean queries that return false, an empty method, a null CResourceData getter and a fixed
    /// OBJECT_TYPE. Only the returned type differs, here OBJECT_TYPE_RELATION.
    /// </summary>
    internal static unsafe CentralServer.OBJECT_TYPE jpz(CentralServer.mb* e)
    {
        return CentralServer.OBJECT_TYPE.OBJECT_TYPE_RELATION;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jqa(CentralServer.ma* e, int nResourceId)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jqc(CentralServer.ma* e)
    {
        return false;
    }

    internal static unsafe void jqd(CentralServer.ma* e)
    {
    }

    internal static unsafe CentralServer.CResourceData* jqf(CentralServer.ma* e)
    {
        return null;
    }

    internal static unsafe CentralServer.OBJECT_TYPE jqj(CentralServer.ma* e)
    {
        return CentralServer.OBJECT_TYPE.OBJECT_TYPE_USER;
    }

    internal static unsafe void jqk(qi* e, ATL.CComVariant* vResult)
    {
        jqk(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jqm(qj* e, ATL.CComVariant* vResult)
    {
        jqm(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jqo(qk* e, ATL.CComVariant* vResult)
    {
        jqo(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jqq(ql* e, ATL.CComVariant* vResult)
    {
        jqq(e, (ATL.CComVariantArray*)vResult);
    }

    /// <summary>
    /// The DeviceChannelFlag value sits as a 32-bit int at offset 0 of qn, so handing back e as
    /// int* gives direct read and write access to the flag.
    /// </summary>
    internal static unsafe int* jqu(qn* e)
    {
        return (int*)e;
    }

    /// <summary>
    /// Stores v as an int in the first 4 bytes and returns e so assignments can be chained; jqu
    /// reads the same slot.
    /// </summary>
    internal static unsafe qn* jqv(qn* e, CentralServer.DeviceChannelFlag v)
    {
        *(int*)e = (int)v;
        return e;
    }

    internal static unsafe void jqw(qo* e, ATL.CComVariant* vResult)
    {
        jqw(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jqz(qp* e, ATL.CComVariant* vResult)
    {
        jqz(e, (ATL.CComVariantArray*)vResult);
    }

    /// <summary>
    /// The identity check guards self-assignment. Without it, lcp would clear e first and then kta
    /// would copy from the now-cleared source, losing the data. When e equals m, e is returned
    /// unchanged.
    /// </summary>
    internal static unsafe ATL.mu* jrc(ATL.mu* e, ATL.mu* m)
    {
        if (e != m)
        {
            lcp((ATL.ake*)e);
            kta((ATL.akd*)e, (ATL.akd*)m);
        }
        return e;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jre(CentralServer.lh* e, int nResourceId)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jrg(CentralServer.lh* e)
    {
        return false;
    }

    internal static unsafe void jrh(CentralServer.lh* e)
    {
    }

    internal static unsafe CentralServer.CResourceData* jrj(CentralServer.lh* e)
    {
        return null;
    }

    internal static unsafe CentralServer.OBJECT_TYPE jrn(CentralServer.lh* e)
    {
        return CentralServer.OBJECT_TYPE.OBJECT_TYPE_OAUTH2AUTHPROVIDER;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jro(CentralServer.qq* e, int nResourceId)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jrq(CentralServer.qq* e)
    {
        return false;
    }

    internal static unsafe void jrr(CentralServer.qq* e)
    {
    }

    internal static unsafe CentralServer.CResourceData* jrt(CentralServer.qq* e)
    {
        return null;
    }

    internal static unsafe CentralServer.OBJECT_TYPE jrx(CentralServer.qq* e)
    {
        return CentralServer.OBJECT_TYPE.OBJECT_TYPE_DEVICE;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jry(CentralServer.lg* e, int nResourceId)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jsa(CentralServer.lg* e)
    {
        return false;
    }

    internal static unsafe void jsb(CentralServer.lg* e)
    {
    }

    internal static unsafe CentralServer.CResourceData* jsd(CentralServer.lg* e)
    {
        return null;
    }

    internal static unsafe CentralServer.OBJECT_TYPE jsh(CentralServer.lg* e)
    {
        return CentralServer.OBJECT_TYPE.OBJECT_TYPE_SERVERCERTIFICATECOUNTER;
    }

    /// <summary>
    /// Copies Values into e by handing both to ktf as ahp views; how the copy is done is left
    /// entirely to ktf.
    /// </summary>
    internal static unsafe void jsj(ATL.lf* e, ATL.lf* Values)
    {
        ktf((ATL.ahp*)e, (ATL.ahp*)Values);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jsl(CentralServer.ld* e, int nResourceId)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jsn(CentralServer.ld* e)
    {
        return false;
    }

    internal static unsafe void jso(CentralServer.ld* e)
    {
    }

    internal static unsafe CentralServer.CResourceData* jsq(CentralServer.ld* e)
    {
        return null;
    }

    internal static unsafe CentralServer.OBJECT_TYPE jsu(CentralServer.ld* e)
    {
        return CentralServer.OBJECT_TYPE.OBJECT_TYPE_SERVERCERTIFICATE;
    }

    internal static unsafe lc* jsv(lc* e)
    {
        ksv((ATL.aho*)e, 17u, 0.75f, 0.25f, 2.25f, 10u);
        return e;
    }

    internal static unsafe void jsw(qr* e, ATL.CComVariant* vResult)
    {
        jsw(e, (ATL.CComVariantArray*)vResult);
    }

    /// <summary>
    /// The OAuth2AuthProviderFlag is stored at offset 0 of qt, so the flag pointer is simply e
    /// reinterpreted.
    /// </summary>
    internal static unsafe CentralServer.OAuth2AuthProviderFlag* jsy(qt* e)
    {
        return (CentralServer.OAuth2AuthProviderFlag*)e;
    }

    internal static unsafe void jsz(qu* e, ATL.CComVariant* vResult)
    {
        jsz(e, (ATL.CComVariantArray*)vResult);
    }

    /// <summary>
    /// The tagVARIANT overloads for qw, qx and qz take the raw VARIANT as input data, while their
    /// CComVariant twins take a result slot; both forward to the array overload.
    /// </summary>
    internal static unsafe void jtc(qw* e, tagVARIANT* vData)
    {
        jtc(e, (ATL.CComVariantArray*)vData);
    }

    internal static unsafe void jtd(qw* e, ATL.CComVariant* vResult)
    {
        jtd(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jte(qx* e, tagVARIANT* vData)
    {
        jte(e, (ATL.CComVariantArray*)vData);
    }

    internal static unsafe void jtf(qx* e, ATL.CComVariant* vResult)
    {
        jtf(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jti(qz* e, tagVARIANT* vData)
    {
        jti(e, (ATL.CComVariantArray*)vData);
    }

    internal static unsafe void jtj(qz* e, ATL.CComVariant* vResult)
    {
        jtj(e, (ATL.CComVariantArray*)vResult);
    }

    /// <summary>
    /// Copy-construct style: the 64-bit slot in e is zeroed first, so klt receives e holding 0
    /// rather than uninitialised memory, and then gets the source's stored value. jto, jtt and jtv
    /// repeat this for the kf/rg, kb/rk and jw/rw pairs.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.km* jtm(ATL.km* e, ATL.km* pValue)
    {
        *(long*)e = 0L;
        klt((ATL.rb*)e, *(long*)pValue);
        return e;
    }

    [SpecialName]
    internal static unsafe ATL.kf* jto(ATL.kf* e, ATL.kf* pValue)
    {
        *(long*)e = 0L;
        klu((ATL.rg*)e, *(long*)pValue);
        return e;
    }

    /// <summary>
    /// Passes the 64-bit value held in e to iol. jus and jyi do the same for the ho and hq layouts.
    /// </summary>
    internal static unsafe void jtr(ATL.CComVariantArray.hp* e)
    {
        iol(*(long*)e);
    }

    [SpecialName]
    internal static unsafe ATL.kb* jtt(ATL.kb* e, ATL.kb* pValue)
    {
        *(long*)e = 0L;
        klv((ATL.rk*)e, *(long*)pValue);
        return e;
    }

    [SpecialName]
    internal static unsafe ATL.jw* jtv(ATL.jw* e, ATL.jw* pValue)
    {
        *(long*)e = 0L;
        kic((ATL.rw*)e, *(long*)pValue);
        return e;
    }

    /// <summary>
    /// ue holds a single CAuditAce pointer in its first 8 bytes. jty stores it, jtz reads it back
    /// and jub resets it to null; uf and CAccessAce use the same trio below.
    /// </summary>
    internal static unsafe void jty(ATL.ue* e, ATL.CSacl.CAuditAce* p)
    {
        *(long*)e = (long)p;
    }

    internal static unsafe ATL.CSacl.CAuditAce* jtz(ATL.ue* e)
    {
        return (ATL.CSacl.CAuditAce*)(*(long*)e);
    }

    internal static unsafe ATL.ue* jub(ATL.ue* e)
    {
        *(long*)e = 0L;
        return e;
    }

    internal static unsafe void jud(ATL.uf* e, ATL.CDacl.CAccessAce* p)
    {
        *(long*)e = (long)p;
    }

    internal static unsafe ATL.CDacl.CAccessAce* jue(ATL.uf* e)
    {
        return (ATL.CDacl.CAccessAce*)(*(long*)e);
    }

    internal static unsafe ATL.uf* juh(ATL.uf* e)
    {
        *(long*)e = 0L;
        return e;
    }

    /// <summary>
    /// Resizes the block whose address is held in e to nBytes. If realloc returns null, the old
    /// block and the stored pointer are left untouched and false is returned, so nothing leaks. On
    /// success the new address replaces the old one.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool juk(ATL.uh* e, ulong nBytes)
    {
        void* p = realloc((void*)(*(long*)e), nBytes);
        if (p == null)
        {
            return false;
        }
        *(long*)e = (long)p;
        return true;
    }

    /// <summary>
    /// Returns the current buffer address. It is only valid until the next juk, jun or kau call
    /// moves or frees the block.
    /// </summary>
    internal static unsafe byte* jum(ATL.uh* e)
    {
        return (byte*)(*(long*)e);
    }

    /// <summary>
    /// Frees the held block and then zeroes the slot, so a second call passes null to free, which
    /// does nothing, instead of freeing the same block twice. kau below is identical.
    /// </summary>
    internal static unsafe void jun(ATL.uh* e)
    {
        free((void*)(*(long*)e));
        *(long*)e = 0L;
    }

    /// <summary>
    /// Each element counts as one byte here, so the byte count equals nElements; for example, 16
    /// elements reallocate the block to 16 bytes. A zero count passes 0 to realloc. As in juk, a
    /// null result leaves e unchanged and yields false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool juo(ATL.hu* e, ulong nElements)
    {
        bool flag;
        ulong num;
        if (nElements == 0uL)
        {
            num = 0uL;
        }
        else
        {
            if (18446744073709551615uL / nElements < 1uL)
            {
                return false;
            }
            num = nElements;
        }
        void* p = realloc((void*)(*(long*)e), num);
        if (p == null)
        {
            flag = false;
        }
        else
        {
            *(long*)e = (long)p;
            flag = true;
        }
        return flag;
    }

    /// <summary>
    /// Zeroes the stored pointer so the first juo call passes null to realloc and starts a fresh
    /// block; kav does the same for uh.
    /// </summary>
    internal static unsafe ATL.hu* juq(ATL.hu* e)
    {
        *(long*)e = 0L;
        return e;
    }

    internal static unsafe void jus(ATL.CComVariantArray.ho* e)
    {
        iol(*(long*)e);
    }

    /// <summary>
    /// Releases an aligned block only when the slot is non-zero, then clears the slot in every
    /// case, so repeated calls are harmless.
    /// </summary>
    internal static unsafe void juv(ATL.ul* e)
    {
        ulong num = (ulong)(*(long*)e);
        if (num != 0uL)
        {
            _aligned_free((void*)num);
        }
        *(long*)e = 0L;
    }

    /// <summary>
    /// The stored character pointer sits 24 bytes past its CStringData header, as kbh shows, so
    /// subtracting 24 hands ikz the header rather than the text. jvd, kbd and kbo use the same
    /// offset.
    /// </summary>
    internal static unsafe void jux(ATL.hh* e)
    {
        ikz(*(long*)e - 24L);
    }

    /// <summary>
    /// Resolves the module that holds string resource nID through iht. If no module is found it
    /// returns 0 without touching e; otherwise it calls the overload that takes the module handle
    /// as well.
    /// </summary>
    internal static unsafe int juz(ATL.cr* e, uint nID)
    {
        HINSTANCE__* hINSTANCE = iht(nID, 0);
        if (hINSTANCE == null)
        {
            return 0;
        }
        return juz(e, hINSTANCE, nID);
    }

    /// <summary>
    /// Assigns strSrc to e through kbn and returns e for chaining.
    /// </summary>
    internal static unsafe ATL.cr* jvc(ATL.cr* e, ATL.cr* strSrc)
    {
        kbn((ATL.un*)e, (ATL.un*)strSrc);
        return e;
    }

    internal static unsafe void jvd(ATL.cr* e)
    {
        ikz(*(long*)e - 24L);
    }

    /// <summary>
    /// Initialises an empty string bound to the string manager returned by ili. The overload below
    /// also fills it from pch with nLength characters.
    /// </summary>
    internal static unsafe ATL.cr* jve(ATL.cr* e)
    {
        ATL.IAtlStringMgr* pStringMgr = ili();
        kbp((ATL.un*)e, pStringMgr);
        return e;
    }

    /// <summary>
    /// The first 8 bytes of um hold the narrow character pointer, so this returns the text directly
    /// with no copy.
    /// </summary>
    internal static unsafe sbyte* jvf(ATL.um* e)
    {
        return (sbyte*)(*(long*)e);
    }

    /// <summary>
    /// Asks kbg for a writable buffer of at least nMinBufferLength characters. The returned pointer
    /// may differ from jvl's if kbg reallocates.
    /// </summary>
    internal static unsafe char* jvj(ATL.un* e, int nMinBufferLength)
    {
        return kbg(e, nMinBufferLength);
    }

    internal static unsafe char* jvl(ATL.un* e)
    {
        return (char*)(*(long*)e);
    }

    internal static unsafe void jwv(std.wt* e)
    {
    }

    internal static unsafe void jwy(std.wx* e)
    {
    }

    internal static unsafe void jxb(std.xb* e)
    {
    }

    internal static unsafe void jyi(ATL.CComVariantArray.hq* e)
    {
        iol(*(long*)e);
    }

    /// <summary>
    /// The vector layout keeps its first-element pointer at offset 0, so reinterpreting e gives the
    /// address of that slot. jyu and jyx do the same for track and file progress.
    /// </summary>
    internal static unsafe Clt.ArchiveBackup.Native.CStreamProgress** jyr(std.yj* e)
    {
        return (Clt.ArchiveBackup.Native.CStreamProgress**)e;
    }

    internal static unsafe Clt.ArchiveBackup.Native.CTrackProgress** jyu(std.yk* e)
    {
        return (Clt.ArchiveBackup.Native.CTrackProgress**)e;
    }

    internal static unsafe Clt.ArchiveBackup.Native.CFileProgress** jyx(std.yl* e)
    {
        return (Clt.ArchiveBackup.Native.CFileProgress**)e;
    }

    internal static unsafe void jyz(ym* e, ATL.CComVariant* vResult)
    {
        jyz(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jzb(yn* e, ATL.CComVariant* vResult)
    {
        jzb(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jzd(yo* e, ATL.CComVariant* vResult)
    {
        jzd(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jzg(yp* e, ATL.CComVariant* vResult)
    {
        jzg(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jzi(qg* e, ATL.CComVariant* vResult)
    {
        jzi(e, (ATL.CComVariantArray*)vResult);
    }

    /// <summary>
    /// The yq-to-yr and similar casts below reinterpret the container as its inner representation
    /// at the same address, with no adjustment.
    /// </summary>
    internal static unsafe std.yr* jzj(std.yq* e)
    {
        return (std.yr*)e;
    }

    /// <summary>
    /// Dereferences an iterator-like qm whose first 8 bytes hold the element pointer. The later
    /// kcd-to-kft and jzz/kac/kaf accessors follow the same pattern for each data type.
    /// </summary>
    internal static unsafe CentralServer.CSourceData* jzk(std.qm* e)
    {
        return (CentralServer.CSourceData*)(*(long*)e);
    }

    internal static unsafe void jzn(ATL.lx* e, ATL.lx* Values)
    {
        kyo((ATL.ait*)e, (ATL.ait*)Values);
    }

    internal static unsafe void jzq(ys* e, ATL.CComVariant* vResult)
    {
        jzq(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jzs(yt* e, ATL.CComVariant* vResult)
    {
        jzs(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jzu(yu* e, ATL.CComVariant* vResult)
    {
        jzu(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe void jzx(yv* e, ATL.CComVariant* vResult)
    {
        jzx(e, (ATL.CComVariantArray*)vResult);
    }

    internal static unsafe std.yx* jzy(std.yw* e)
    {
        return (std.yx*)e;
    }

    internal static unsafe CentralServer.CDbDataChannel* jzz(std.qv* e)
    {
        return (CentralServer.CDbDataChannel*)(*(long*)e);
    }

    internal static unsafe std.yz* kab(std.yy* e)
    {
        return (std.yz*)e;
    }

    internal static unsafe CentralServer.CResourceData* kac(std.qy* e)
    {
        return (CentralServer.CResourceData*)(*(long*)e);
    }

    internal static unsafe std.zb* kae(std.za* e)
    {
        return (std.zb*)e;
    }

    internal static unsafe CentralServer.IObjectData* kaf(std.kw* e)
    {
        return (CentralServer.IObjectData*)(*(long*)e);
    }

    /// <summary>
    /// Same zero-then-klt sequence as jtm, but typed directly on rb; kak, kam and kao cover rg, rk
    /// and rw.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.rb* kai(ATL.rb* e, ATL.rb* pValue)
    {
        *(long*)e = 0L;
        klt(e, *(long*)pValue);
        return e;
    }

    [SpecialName]
    internal static unsafe ATL.rg* kak(ATL.rg* e, ATL.rg* pValue)
    {
        *(long*)e = 0L;
        klu(e, *(long*)pValue);
        return e;
    }

    [SpecialName]
    internal static unsafe ATL.rk* kam(ATL.rk* e, ATL.rk* pValue)
    {
        *(long*)e = 0L;
        klv(e, *(long*)pValue);
        return e;
    }

    [SpecialName]
    internal static unsafe ATL.rw* kao(ATL.rw* e, ATL.rw* pValue)
    {
        *(long*)e = 0L;
        kic(e, *(long*)pValue);
        return e;
    }

    /// <summary>
    /// Detaches the held pointer: it reads the value, clears the slot and returns the value, so e
    /// no longer refers to the ACE and the caller becomes responsible for it.
    /// </summary>
    internal static unsafe ATL.CDacl.CAccessAce* kas(ATL.uf* e)
    {
        long num = *(long*)e;
        *(long*)e = 0L;
        return (ATL.CDacl.CAccessAce*)num;
    }

    /// <summary>
    /// Compares the stored addresses only, so two wrappers pointing at equal but separate ACEs
    /// compare as different.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool kat(ATL.uf* e, ATL.uf* p)
    {
        return *(long*)e == *(long*)p;
    }

    internal static unsafe void kau(ATL.uh* e)
    {
        free((void*)(*(long*)e));
        *(long*)e = 0L;
    }

    internal static unsafe ATL.uh* kav(ATL.uh* e)
    {
        *(long*)e = 0L;
        return e;
    }

    internal static unsafe ATL.cr* jve(ATL.cr* e, char* pch, int nLength, ATL.IAtlStringMgr* pStringMgr)
    {
        kbp((ATL.un*)e, pch, nLength, pStringMgr);
        return e;
    }

    internal static unsafe ATL.IAtlStringMgr* kbb()
    {
        return ili();
    }

    internal static unsafe HINSTANCE__* kbc(uint nID)
    {
        return iht(nID, 0);
    }

    internal static unsafe void kbd(ATL.um* e)
    {
        ikz(*(long*)e - 24L);
    }

    /// <summary>
    /// Returns the header that sits 24 bytes before the character pointer. For a buffer at address
    /// X, the header lies at X - 24.
    /// </summary>
    internal static unsafe ATL.CStringData* kbh(ATL.un* e)
    {
        return (ATL.CStringData*)(*(long*)e - 24L);
    }

    /// <summary>
    /// Passes the fixed negative code -2147024882 to ihc; it takes no other input and returns
    /// nothing.
    /// </summary>
    internal static void kbk()
    {
        ihc(-2147024882);
    }

    internal static unsafe char* kbm(ATL.un* e)
    {
        return (char*)(*(long*)e);
    }

    internal static unsafe void kbo(ATL.un* e)
    {
        ikz(*(long*)e - 24L);
    }

    internal static unsafe void kbr(std.xb._Bxty* e)
    {
    }

    /// <summary>
    /// The allocator argument is ignored and e is returned as is, so copying allocator state copies
    /// nothing.
    /// </summary>
    internal static unsafe std.zn* kbs(std.zn* e, std.zn* _Al)
    {
        return e;
    }

    internal static unsafe std.xb* kbt(std.wt* e)
    {
        return (std.xb*)e;
    }

    internal static unsafe std.zn* kbu(std.wt* e)
    {
        return (std.zn*)e;
    }

    internal static unsafe std.zn* psp(std.wt* e)
    {
        return (std.zn*)e;
    }

    internal static unsafe void kbv(std.wt* e)
    {
    }

    /// <summary>
    /// Reports the largest signed 64-bit value as the maximum size, whatever e holds; kip reports
    /// the full unsigned maximum instead.
    /// </summary>
    internal static unsafe ulong kbx(std.ge* e)
    {
        return 9223372036854775807uL;
    }

    /// <summary>
    /// Returns a pointer to the larger of the two values. On a tie, _Left is returned because the
    /// test uses &gt;=.
    /// </summary>
    internal static unsafe ulong* kby(ulong* _Left, ulong* _Right)
    {
        return (*_Left >= *_Right) ? _Left : _Right;
    }

    /// <summary>
    /// Requests below 4096 bytes go to new, and a zero count returns null without allocating;
    /// larger requests go to mgy. For example, 100 bytes calls new(100) and 8192 bytes calls
    /// mgy(8192).
    /// </summary>
    internal static unsafe sbyte* kca(std.zn* e, ulong _Count)
    {
        void* result = ((_Count < 4096uL) ? ((_Count == 0uL) ? null : Module1.@new(_Count)) : Module1.mgy(_Count));
        return (sbyte*)result;
    }

    internal static unsafe std.zr* kcc(std.zq* e)
    {
        return (std.zr*)e;
    }

    internal static unsafe CentralServer.CChannelBase* kcd(std.xd* e)
    {
        return (CentralServer.CChannelBase*)(*(long*)e);
    }

    internal static unsafe std.zt* kcf(std.zs* e)
    {
        return (std.zt*)e;
    }

    internal static unsafe CentralServer.COAuth2AuthProviderData* kcg(std.xe* e)
    {
        return (CentralServer.COAuth2AuthProviderData*)(*(long*)e);
    }

    internal static unsafe std.zv* kci(std.zu* e)
    {
        return (std.zv*)e;
    }

    internal static unsafe CentralServer.CSecurityItem* kcj(std.xf* e)
    {
        return (CentralServer.CSecurityItem*)(*(long*)e);
    }

    internal static unsafe std.zx* kcl(std.zw* e)
    {
        return (std.zx*)e;
    }

    internal static unsafe CentralServer.CConnectionData* kcm(std.xg* e)
    {
        return (CentralServer.CConnectionData*)(*(long*)e);
    }

    internal static unsafe std.zz* kco(std.zy* e)
    {
        return (std.zz*)e;
    }

    internal static unsafe CentralServer.CServerStorageData* kcp(std.xh* e)
    {
        return (CentralServer.CServerStorageData*)(*(long*)e);
    }

    internal static unsafe std.aab* kcr(std.aaa* e)
    {
        return (std.aab*)e;
    }

    internal static unsafe CentralServer.CServerDirectoryKeyData* kcs(std.xi* e)
    {
        return (CentralServer.CServerDirectoryKeyData*)(*(long*)e);
    }

    internal static unsafe std.aad* kcu(std.aac* e)
    {
        return (std.aad*)e;
    }

    internal static unsafe CentralServer.CServerStorageDirectoryData* kcv(std.xj* e)
    {
        return (CentralServer.CServerStorageDirectoryData*)(*(long*)e);
    }

    internal static unsafe std.aaf* kcx(std.aae* e)
    {
        return (std.aaf*)e;
    }

    internal static unsafe CentralServer.CServerData* kcy(std.xk* e)
    {
        return (CentralServer.CServerData*)(*(long*)e);
    }

    internal static unsafe std.aah* kda(std.aag* e)
    {
        return (std.aah*)e;
    }

    internal static unsafe CentralServer.CVcaCounterData* kdb(std.xl* e)
    {
        return (CentralServer.CVcaCounterData*)(*(long*)e);
    }

    internal static unsafe std.aaj* kdd(std.aai* e)
    {
        return (std.aaj*)e;
    }

    internal static unsafe CentralServer.CVariableData* kde(std.xm* e)
    {
        return (CentralServer.CVariableData*)(*(long*)e);
    }

    internal static unsafe std.aal* kdg(std.aak* e)
    {
        return (std.aal*)e;
    }

    internal static unsafe CentralServer.CDeviceData* kdh(std.xn* e)
    {
        return (CentralServer.CDeviceData*)(*(long*)e);
    }

    internal static unsafe std.aan* kdj(std.aam* e)
    {
        return (std.aan*)e;
    }

    internal static unsafe CentralServer.CUserData* kdk(std.xo* e)
    {
        return (CentralServer.CUserData*)(*(long*)e);
    }

    internal static unsafe std.aap* kdm(std.aao* e)
    {
        return (std.aap*)e;
    }

    internal static unsafe CentralServer.CRelationData* kdn(std.xp* e)
    {
        return (CentralServer.CRelationData*)(*(long*)e);
    }

    internal static unsafe std.aar* kdp(std.aaq* e)
    {
        return (std.aar*)e;
    }

    internal static unsafe CentralServer.CBinaryData* kdq(std.xq* e)
    {
        return (CentralServer.CBinaryData*)(*(long*)e);
    }

    internal static unsafe std.aat* kds(std.aas* e)
    {
        return (std.aat*)e;
    }

    internal static unsafe CentralServer.CRecordingProfileData* kdt(std.xr* e)
    {
        return (CentralServer.CRecordingProfileData*)(*(long*)e);
    }

    internal static unsafe std.aav* kdv(std.aau* e)
    {
        return (std.aav*)e;
    }

    internal static unsafe CentralServer.CRecordingGroupData* kdw(std.xs* e)
    {
        return (CentralServer.CRecordingGroupData*)(*(long*)e);
    }

    internal static unsafe std.aax* kdy(std.aaw* e)
    {
        return (std.aax*)e;
    }

    internal static unsafe CentralServer.CEventData* kdz(std.xt* e)
    {
        return (CentralServer.CEventData*)(*(long*)e);
    }

    internal static unsafe std.aaz* keb(std.aay* e)
    {
        return (std.aaz*)e;
    }

    internal static unsafe CentralServer.CActionData* kec(std.xu* e)
    {
        return (CentralServer.CActionData*)(*(long*)e);
    }

    internal static unsafe std.abb* kee(std.aba* e)
    {
        return (std.abb*)e;
    }

    internal static unsafe CentralServer.CEventActionRuleData* kef(std.xv* e)
    {
        return (CentralServer.CEventActionRuleData*)(*(long*)e);
    }

    internal static unsafe std.abd* keh(std.abc* e)
    {
        return (std.abd*)e;
    }

    internal static unsafe CentralServer.CMapData* kei(std.xw* e)
    {
        return (CentralServer.CMapData*)(*(long*)e);
    }

    internal static unsafe std.abf* kek(std.abe* e)
    {
        return (std.abf*)e;
    }

    internal static unsafe CentralServer.CMapItemData* kel(std.xx* e)
    {
        return (CentralServer.CMapItemData*)(*(long*)e);
    }

    internal static unsafe std.abh* ken(std.abg* e)
    {
        return (std.abh*)e;
    }

    internal static unsafe CentralServer.CMailServerData* keo(std.xy* e)
    {
        return (CentralServer.CMailServerData*)(*(long*)e);
    }

    internal static unsafe std.abj* keq(std.abi* e)
    {
        return (std.abj*)e;
    }

    internal static unsafe CentralServer.CLayoutData* ker(std.xz* e)
    {
        return (CentralServer.CLayoutData*)(*(long*)e);
    }

    internal static unsafe std.abl* ket(std.abk* e)
    {
        return (std.abl*)e;
    }

    internal static unsafe CentralServer.CNetworkData* keu(std.ya* e)
    {
        return (CentralServer.CNetworkData*)(*(long*)e);
    }

    internal static unsafe std.abn* kew(std.abm* e)
    {
        return (std.abn*)e;
    }

    internal static unsafe CentralServer.CVideoWallData* kex(std.yb* e)
    {
        return (CentralServer.CVideoWallData*)(*(long*)e);
    }

    internal static unsafe std.abp* kfa(std.abo* e)
    {
        return (std.abp*)e;
    }

    internal static unsafe CentralServer.CExternalServiceData* kfb(std.yc* e)
    {
        return (CentralServer.CExternalServiceData*)(*(long*)e);
    }

    internal static unsafe std.abr* kfd(std.abq* e)
    {
        return (std.abr*)e;
    }

    internal static unsafe CentralServer.CDataSourceData* kfe(std.yd* e)
    {
        return (CentralServer.CDataSourceData*)(*(long*)e);
    }

    internal static unsafe std.abt* kfg(std.abs* e)
    {
        return (std.abt*)e;
    }

    internal static unsafe CentralServer.CSharedChannelData* kfh(std.ye* e)
    {
        return (CentralServer.CSharedChannelData*)(*(long*)e);
    }

    internal static unsafe std.abv* kfj(std.abu* e)
    {
        return (std.abv*)e;
    }

    internal static unsafe CentralServer.CReportConfigData* kfk(std.yf* e)
    {
        return (CentralServer.CReportConfigData*)(*(long*)e);
    }

    internal static unsafe std.abx* kfm(std.abw* e)
    {
        return (std.abx*)e;
    }

    internal static unsafe CentralServer.COpcClientConfigData* kfn(std.yg* e)
    {
        return (CentralServer.COpcClientConfigData*)(*(long*)e);
    }

    internal static unsafe std.abz* kfp(std.aby* e)
    {
        return (std.abz*)e;
    }

    internal static unsafe CentralServer.CIndicatorConfigData* kfq(std.yh* e)
    {
        return (CentralServer.CIndicatorConfigData*)(*(long*)e);
    }

    internal static unsafe std.acb* kfs(std.aca* e)
    {
        return (std.acb*)e;
    }

    internal static unsafe CentralServer.CClientUnitData* kft(std.yi* e)
    {
        return (CentralServer.CClientUnitData*)(*(long*)e);
    }

    /// <summary>
    /// Duplicates jyr for the same layout. kfw and kfx reinterpret the same address as other views.
    /// </summary>
    internal static unsafe Clt.ArchiveBackup.Native.CStreamProgress** psj(std.yj* e)
    {
        return (Clt.ArchiveBackup.Native.CStreamProgress**)e;
    }

    internal static unsafe std.acc* kfw(std.yj* e)
    {
        return (std.acc*)e;
    }

    internal static unsafe std.acd* kfx(std.yj* e)
    {
        return (std.acd*)e;
    }

    internal static unsafe void kfy(std.yj* e)
    {
    }

    /// <summary>
    /// Hands the range from _First up to _Last to lmc, along with e reinterpreted as acd; kgg does
    /// the same for track progress through lmd.
    /// </summary>
    internal static unsafe void kfz(std.om* e, Clt.ArchiveBackup.Native.CStreamProgress* _First, Clt.ArchiveBackup.Native.CStreamProgress* _Last)
    {
        lmc(_First, _Last, (std.acd*)e);
    }

    internal static unsafe Clt.ArchiveBackup.Native.CTrackProgress** psl(std.yk* e)
    {
        return (Clt.ArchiveBackup.Native.CTrackProgress**)e;
    }

    internal static unsafe std.ace* kgd(std.yk* e)
    {
        return (std.ace*)e;
    }

    internal static unsafe std.acf* kge(std.yk* e)
    {
        return (std.acf*)e;
    }

    internal static unsafe void kgf(std.yk* e)
    {
    }

    internal static unsafe void kgg(std.oo* e, Clt.ArchiveBackup.Native.CTrackProgress* _First, Clt.ArchiveBackup.Native.CTrackProgress* _Last)
    {
        lmd(_First, _Last, (std.acf*)e);
    }

    internal static unsafe std.acg* kgj(std.yl* e)
    {
        return (std.acg*)e;
    }

    internal static unsafe void kgu(ps* e)
    {
    }

    internal static unsafe std.yr* khg(std.ach* e)
    {
        return (std.yr*)e;
    }

    internal static unsafe CentralServer.CSourceData** khh(std.yq* e)
    {
        return (CentralServer.CSourceData**)e;
    }

    internal static unsafe std.yx* khm(std.acl* e)
    {
        return (std.yx*)e;
    }

    internal static unsafe CentralServer.CDbDataChannel** khn(std.yw* e)
    {
        return (CentralServer.CDbDataChannel**)e;
    }

    internal static unsafe void khp(qw* e)
    {
    }

    internal static unsafe void khr(qx* e)
    {
    }

    internal static unsafe std.yz* khs(std.acm* e)
    {
        return (std.yz*)e;
    }

    internal static unsafe CentralServer.CResourceData** kht(std.yy* e)
    {
        return (CentralServer.CResourceData**)e;
    }

    internal static unsafe std.zb* khu(std.acn* e)
    {
        return (std.zb*)e;
    }

    internal static unsafe CentralServer.IObjectData** khv(std.za* e)
    {
        return (CentralServer.IObjectData**)e;
    }

    internal static unsafe void khx(qz* e)
    {
    }

    /// <summary>
    /// Unlike kai, this does not zero e first, so it expects e to already hold a valid value that
    /// klt can replace. khz, kia and kib mirror it.
    /// </summary>
    internal static unsafe ATL.rb* khy(ATL.rb* e, ATL.rb* pValue)
    {
        klt(e, *(long*)pValue);
        return e;
    }

    internal static unsafe ATL.rg* khz(ATL.rg* e, ATL.rg* pValue)
    {
        klu(e, *(long*)pValue);
        return e;
    }

    internal static unsafe ATL.rk* kia(ATL.rk* e, ATL.rk* pValue)
    {
        klv(e, *(long*)pValue);
        return e;
    }

    internal static unsafe ATL.rw* kib(ATL.rw* e, ATL.rw* pValue)
    {
        kic(e, *(long*)pValue);
        return e;
    }

    internal static int kie(int nValue)
    {
        return nValue;
    }

    internal static unsafe ATL.CStringData* kig(ATL.um* e)
    {
        return (ATL.CStringData*)(*(long*)e - 24L);
    }

    /// <summary>
    /// Turns UTF-16 character counts into byte counts by doubling both lengths before calling ngk.
    /// For example, nDestLen 10 and nChars 4 become 20 and 8 bytes.
    /// </summary>
    internal static unsafe void kik(char* pchDest, ulong nDestLen, char* pchSrc, int nChars)
    {
        ngk((void*)pchDest, nDestLen * 2uL, (void*)pchSrc, (ulong)nChars * 2uL);
    }

    internal static unsafe std.xb* kin(std.wx* e)
    {
        return (std.xb*)e;
    }

    internal static unsafe std.zn* kio(std.wx* e)
    {
        return (std.zn*)e;
    }

    internal static unsafe std.zn* pta(std.wx* e)
    {
        return (std.zn*)e;
    }

    internal static unsafe ulong kip(std.zn* allocator)
    {
        return 18446744073709551615uL;
    }

    internal static unsafe std.zr* kiq(std.acs* e)
    {
        return (std.zr*)e;
    }

    /// <summary>
    /// The channel vector's first-element pointer sits at offset 0 of zq, so this returns the
    /// address of that slot. kit and kiv do the same for their element types.
    /// </summary>
    internal static unsafe CentralServer.CChannelBase** kir(std.zq* e)
    {
        return (CentralServer.CChannelBase**)e;
    }

    internal static unsafe std.zt* kis(std.act* e)
    {
        return (std.zt*)e;
    }

    internal static unsafe CentralServer.COAuth2AuthProviderData** kit(std.zs* e)
    {
        return (CentralServer.COAuth2AuthProviderData**)e;
    }

    internal static unsafe std.zv* kiu(std.acu* e)
    {
        return (std.zv*)e;
    }

    internal static unsafe CentralServer.CSecurityItem** kiv(std.zu* e)
    {
        return (CentralServer.CSecurityItem**)e;
    }

    internal static unsafe std.zx* kiw(std.acv* e)
    {
        return (std.zx*)e;
    }
}
