/*
 * Static helpers that work on native object layouts through raw pointers, reading and writing
 * fixed byte offsets and treating every pointer as a 32-bit int. There are several kinds.
 * Constructors zero leading words. GetValue and SetValue forward to other Module1 routines with
 * the variant pointer recast. Per-object-type accessor groups report a key, size, variant and
 * fixed OBJECT_TYPE. Array, map and string helpers round them out. Iterators hold the container
 * pointer in their first word and an index or position in their second: Begin and End fill them,
 * Increment advances them, and NotEquals compares both words. Nothing checks that the memory
 * passed in has the expected type or size.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1 {

	internal static abp* Construct(abp* c)
	{
		// Zeroes the first four 32-bit words (16 bytes), so the caller's block must be at least
		// that large; many constructors below follow the same pattern.
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static void GetValue(aes* c, ATL.CComVariant* vResult)
	{
		// The cast to CComVariantArray changes only the pointer's static type; the same address
		// reaches ete.
		ete(c, (ATL.CComVariantArray*)vResult);
	}

	internal static void SetValue(aet* c, tagVARIANT* vData)
	{
		etg(c, (ATL.CComVariantArray*)vData);
	}

	internal static void GetValue(aet* c, ATL.CComVariant* vResult)
	{
		eth(c, (ATL.CComVariantArray*)vResult);
	}

	internal static ATL.abm* Construct(ATL.abm* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		// Unlike the four-word constructors, this one covers six words and seeds the fifth with
		// 10; the zb constructor below uses the identical layout.
		fields[4] = 10;
		fields[5] = 0;
		return c;
	}

	internal static ATL.abn* Construct(ATL.abn* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static void GetValue(aeu* c, ATL.CComVariant* vResult)
	{
		etk(c, (ATL.CComVariantArray*)vResult);
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool UsesResource(CentralServer.abj* c, int nResourceId)
	{
		// UsesResource always reports false for abj, whatever nResourceId is; HasChanges below is
		// also fixed at false and Reset does nothing.
		return false;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool HasChanges(CentralServer.abj* c)
	{
		return false;
	}

	internal static void Reset(CentralServer.abj* c)
	{
	}

	internal static int GetSize(CentralServer.abj* c)
	{
		// The size is the int at byte offset 8; GetSizeField for abj reads the same offset, so the
		// two always agree.
		return *(int*)((byte*)c + 8);
	}

	internal static CentralServer.CResourceData* GetResourceData(CentralServer.abj* c)
	{
		return null;
	}

	internal static int GetKey(CentralServer.abj* c)
	{
		// The key is the int at byte offset 4, the word right after the first.
		return *(int*)((byte*)c + 4);
	}

	internal static void ToVariant(CentralServer.abj* c, ATL.CComVariant* v)
	{
		// Passes the address at offset 4, the same place GetKey reads, as an ahm to fcp.
		// GetValue(ahm*) also calls fcp, so this equals GetValue((ahm*)(c + 4), v).
		fcp((ahm*)((byte*)c + 4), (ATL.CComVariantArray*)v);
	}

	internal static CentralServer.OBJECT_TYPE GetObjectType(CentralServer.abj* c)
	{
		// Each accessor group returns one fixed OBJECT_TYPE, which identifies the layout its other
		// accessors assume.
		return CentralServer.OBJECT_TYPE.Resource;
	}

	internal static void GetValue(aev* c, ATL.CComVariant* vResult)
	{
		etw(c, (ATL.CComVariantArray*)vResult);
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool UsesResource(CentralServer.aew* c, int nResourceId)
	{
		return false;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool HasChanges(CentralServer.aew* c)
	{
		return false;
	}

	internal static void Reset(CentralServer.aew* c)
	{
	}

	internal static int GetSize(CentralServer.aew* c)
	{
		// aew uses the same offsets as abj: size at 8, key at 4.
		return *(int*)((byte*)c + 8);
	}

	internal static CentralServer.CResourceData* GetResourceData(CentralServer.aew* c)
	{
		return null;
	}

	internal static int GetKey(CentralServer.aew* c)
	{
		return *(int*)((byte*)c + 4);
	}

	internal static void ToVariant(CentralServer.aew* c, ATL.CComVariant* v)
	{
		fcr((ahn*)((byte*)c + 4), (ATL.CComVariantArray*)v);
	}

	internal static CentralServer.OBJECT_TYPE GetObjectType(CentralServer.aew* c)
	{
		return CentralServer.OBJECT_TYPE.Source;
	}

	internal static void GetValue(aex* c, ATL.CComVariant* vResult)
	{
		eui(c, (ATL.CComVariantArray*)vResult);
	}

	internal static abg* Construct(abg* c)
	{
		// Construction is delegated to gaz with fixed arguments; the zn constructor passes the
		// same five values to frc.
		gaz((ATL.apw*)c, 17u, 0.75f, 0.25f, 2.25f, 10u);
		return c;
	}

	internal static void GetValue(aez* c, ATL.CComVariant* vResult)
	{
		eul(c, (ATL.CComVariantArray*)vResult);
	}

	internal static ATL.abc* Construct(ATL.abc* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static ATL.abb* Construct(ATL.abb* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static void Destroy(std.afa* c)
	{
		// The byte at offset 88 acts as a flag. gmj runs only when it is nonzero, with the object
		// recast as CAnalyticsStatusData. The afa constructor clears that byte, so destroying a
		// freshly constructed afa calls nothing.
		if (*((byte*)c + 88) != 0)
		{
			gmj((CentralServer.CAnalyticsStatusData*)c);
		}
	}

	internal static ATL.aas* Construct(ATL.aas* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static ATL.aar* Construct(ATL.aar* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static ATL.aaq* Construct(ATL.aaq* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static void GetValue(afd* c, ATL.CComVariant* vResult)
	{
		euu(c, (ATL.CComVariantArray*)vResult);
	}

	internal static void GetValue(aff* c, ATL.CComVariant* vResult)
	{
		euw(c, (ATL.CComVariantArray*)vResult);
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool UsesResource(CentralServer.aal* c, int nResourceId)
	{
		return false;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool HasChanges(CentralServer.aal* c)
	{
		return false;
	}

	internal static void Reset(CentralServer.aal* c)
	{
	}

	internal static int GetSize(CentralServer.aal* c)
	{
		// aal keeps its size at offset 36 rather than 8; its key is still at offset 4.
		return *(int*)((byte*)c + 36);
	}

	internal static CentralServer.CResourceData* GetResourceData(CentralServer.aal* c)
	{
		return null;
	}

	internal static int GetKey(CentralServer.aal* c)
	{
		return *(int*)((byte*)c + 4);
	}

	internal static void ToVariant(CentralServer.aal* c, ATL.CComVariant* v)
	{
		fcu((aho*)((byte*)c + 4), (ATL.CComVariantArray*)v);
	}

	internal static CentralServer.OBJECT_TYPE GetObjectType(CentralServer.aal* c)
	{
		return CentralServer.OBJECT_TYPE.SecurityItem;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool UsesResource(CentralServer.aak* c, int nResourceId)
	{
		return false;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool HasChanges(CentralServer.aak* c)
	{
		return false;
	}

	internal static void Reset(CentralServer.aak* c)
	{
	}

	internal static int GetSize(CentralServer.aak* c)
	{
		// aak keeps its size at offset 16; key at offset 4, as in the other groups.
		return *(int*)((byte*)c + 16);
	}

	internal static CentralServer.CResourceData* GetResourceData(CentralServer.aak* c)
	{
		return null;
	}

	internal static int GetKey(CentralServer.aak* c)
	{
		return *(int*)((byte*)c + 4);
	}

	internal static void ToVariant(CentralServer.aak* c, ATL.CComVariant* v)
	{
		fcw((afg*)((byte*)c + 4), (ATL.CComVariantArray*)v);
	}

	internal static CentralServer.OBJECT_TYPE GetObjectType(CentralServer.aak* c)
	{
		return CentralServer.OBJECT_TYPE.Channel;
	}

	internal static void GetValue(afi* c, ATL.CComVariant* vResult)
	{
		evs(c, (ATL.CComVariantArray*)vResult);
	}

	internal static void GetValue(afj* c, ATL.CComVariant* vResult)
	{
		evu(c, (ATL.CComVariantArray*)vResult);
	}

	internal static void GetValue(afk* c, ATL.CComVariant* vResult)
	{
		evw(c, (ATL.CComVariantArray*)vResult);
	}

	internal static void GetValue(afl* c, ATL.CComVariant* vResult)
	{
		evy(c, (ATL.CComVariantArray*)vResult);
	}

	internal static aad* Construct(aad* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static int* GetValuePointer(afn* c)
	{
		// The value occupies the first word of afn, so the object's own address is the value's
		// address.
		return (int*)c;
	}

	/// <summary>
	/// Stores the flag's integer value in the first word, the word GetValuePointer exposes.
	/// </summary>
	internal static afn* Construct(afn* c, CentralServer.DeviceChannelFlag v)
	{
		*(int*)c = (int)v;
		return c;
	}

	internal static void GetValue(afo* c, ATL.CComVariant* vResult)
	{
		ewe(c, (ATL.CComVariantArray*)vResult);
	}

	internal static ATL.aab* Construct(ATL.aab* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static ATL.aac* Construct(ATL.aac* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static void GetValue(afp* c, ATL.CComVariant* vResult)
	{
		ewh(c, (ATL.CComVariantArray*)vResult);
	}

	internal static abd* Construct(abd* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool UsesResource(CentralServer.zs* c, int nResourceId)
	{
		return false;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool HasChanges(CentralServer.zs* c)
	{
		return false;
	}

	internal static void Reset(CentralServer.zs* c)
	{
	}

	internal static int GetSize(CentralServer.zs* c)
	{
		return *(int*)((byte*)c + 8);
	}

	internal static CentralServer.CResourceData* GetResourceData(CentralServer.zs* c)
	{
		return null;
	}

	internal static int GetKey(CentralServer.zs* c)
	{
		return *(int*)((byte*)c + 4);
	}

	internal static void ToVariant(CentralServer.zs* c, ATL.CComVariant* v)
	{
		fde((ahr*)((byte*)c + 4), (ATL.CComVariantArray*)v);
	}

	internal static CentralServer.OBJECT_TYPE GetObjectType(CentralServer.zs* c)
	{
		// zs shares the abj offsets (size at 8, key at 4) but reports OAuth2AuthProvider.
		return CentralServer.OBJECT_TYPE.OAuth2AuthProvider;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool UsesResource(CentralServer.afq* c, int nResourceId)
	{
		return false;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool HasChanges(CentralServer.afq* c)
	{
		return false;
	}

	internal static void Reset(CentralServer.afq* c)
	{
	}

	internal static int GetSize(CentralServer.afq* c)
	{
		return *(int*)((byte*)c + 8);
	}

	internal static CentralServer.CResourceData* GetResourceData(CentralServer.afq* c)
	{
		return null;
	}

	internal static int GetKey(CentralServer.afq* c)
	{
		return *(int*)((byte*)c + 4);
	}

	internal static void ToVariant(CentralServer.afq* c, ATL.CComVariant* v)
	{
		fdg((ahs*)((byte*)c + 4), (ATL.CComVariantArray*)v);
	}

	internal static CentralServer.OBJECT_TYPE GetObjectType(CentralServer.afq* c)
	{
		// afq reports AnalyticsStatus; its offsets match zs.
		return CentralServer.OBJECT_TYPE.AnalyticsStatus;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool UsesResource(CentralServer.zr* c, int nResourceId)
	{
		return false;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool HasChanges(CentralServer.zr* c)
	{
		return false;
	}

	internal static void Reset(CentralServer.zr* c)
	{
	}

	internal static int GetSize(CentralServer.zr* c)
	{
		return *(int*)((byte*)c + 8);
	}

	internal static CentralServer.CResourceData* GetResourceData(CentralServer.zr* c)
	{
		return null;
	}

	internal static int GetKey(CentralServer.zr* c)
	{
		return *(int*)((byte*)c + 4);
	}

	internal static void ToVariant(CentralServer.zr* c, ATL.CComVariant* v)
	{
		fdi((aht*)((byte*)c + 4), (ATL.CComVariantArray*)v);
	}

	internal static CentralServer.OBJECT_TYPE GetObjectType(CentralServer.zr* c)
	{
		// zr reports ServerStorage with size at 8 and key at 4.
		return CentralServer.OBJECT_TYPE.ServerStorage;
	}

	internal static zp* Construct(zp* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static void Copy(ATL.zq* c, ATL.zq* Values)
	{
		// Forwards to frm with both arrays recast as ang.
		frm((ATL.ang*)c, (ATL.ang*)Values);
	}

	internal static void RemoveAll(ATL.zq* c, [MarshalAs(UnmanagedType.U1)] bool bKeepBuffer)
	{
		// With bKeepBuffer set, each pass re-reads the count word at offset 4 and has frn remove
		// the single element at index count - 1. Elements go last to first (count 3 removes 2,
		// then 1, then 0). The loop ends only once frn has lowered that word to zero.
		if (bKeepBuffer)
		{
			uint count;
			while ((count = (uint)*(int*)((byte*)c + 4)) != 0u)
			{
				frn((ATL.ang*)c, count - 1u, 1u);
			}
		}
		else
		{
			// Without bKeepBuffer, one gsm call with arguments 0 and -1 handles the whole array.
			gsm((ATL.ang*)c, 0u, -1);
		}
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool UsesResource(CentralServer.zo* c, int nResourceId)
	{
		return false;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool HasChanges(CentralServer.zo* c)
	{
		return false;
	}

	internal static void Reset(CentralServer.zo* c)
	{
	}

	internal static int GetSize(CentralServer.zo* c)
	{
		// zo keeps its size at offset 12; key at offset 4.
		return *(int*)((byte*)c + 12);
	}

	internal static CentralServer.CResourceData* GetResourceData(CentralServer.zo* c)
	{
		return null;
	}

	internal static int GetKey(CentralServer.zo* c)
	{
		return *(int*)((byte*)c + 4);
	}

	internal static void ToVariant(CentralServer.zo* c, ATL.CComVariant* v)
	{
		fdl((ahu*)((byte*)c + 4), (ATL.CComVariantArray*)v);
	}

	internal static CentralServer.OBJECT_TYPE GetObjectType(CentralServer.zo* c)
	{
		return CentralServer.OBJECT_TYPE.Connection;
	}

	internal static zn* Construct(zn* c)
	{
		frc((ATL.anf*)c, 17u, 0.75f, 0.25f, 2.25f, 10u);
		return c;
	}

	internal static void GetValue(afr* c, ATL.CComVariant* vResult)
	{
		eyc(c, (ATL.CComVariantArray*)vResult);
	}

	internal static CentralServer.OAuth2AuthProviderFlag* GetFlagPointer(aft* c)
	{
		// The flag sits at the very start of aft, so the cast returns the object's own address.
		return (CentralServer.OAuth2AuthProviderFlag*)c;
	}

	internal static void GetValue(afu* c, ATL.CComVariant* vResult)
	{
		eyf(c, (ATL.CComVariantArray*)vResult);
	}

	internal static void SetValue(afw* c, tagVARIANT* vData)
	{
		eyi(c, (ATL.CComVariantArray*)vData);
	}

	internal static void GetValue(afw* c, ATL.CComVariant* vResult)
	{
		eyj(c, (ATL.CComVariantArray*)vResult);
	}

	internal static void SetValue(afx* c, tagVARIANT* vData)
	{
		eyk(c, (ATL.CComVariantArray*)vData);
	}

	internal static void GetValue(afx* c, ATL.CComVariant* vResult)
	{
		eyl(c, (ATL.CComVariantArray*)vResult);
	}

	internal static void SetValue(afz* c, tagVARIANT* vData)
	{
		eyo(c, (ATL.CComVariantArray*)vData);
	}

	internal static void GetValue(afz* c, ATL.CComVariant* vResult)
	{
		eyp(c, (ATL.CComVariantArray*)vResult);
	}

	/// <summary>
	/// Adds one to the index word only. Starting from Begin (index 0), count calls reach End (index
	/// count).
	/// </summary>
	internal static ATL.agb* Increment(ATL.agb* c)
	{
		*(int*)((byte*)c + 4) = *(int*)((byte*)c + 4) + 1;
		return c;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool NotEquals(ATL.agb* c, ATL.agb* Iterator)
	{
		// Two iterators are equal only when both the container pointer and the index match, so
		// iterators over different arrays are never equal.
		return !(*(int*)c == *(int*)Iterator && *(int*)((byte*)c + 4) == *(int*)((byte*)Iterator + 4));
	}

	internal static void RemoveAll(ATL.zc* c, [MarshalAs(UnmanagedType.U1)] bool bKeepBuffer)
	{
		if (bKeepBuffer)
		{
			uint count;
			// Same last-to-first removal as the zq overload, using fof on the ama view.
			while ((count = (uint)*(int*)((byte*)c + 4)) != 0u)
			{
				fof((ATL.ama*)c, count - 1u, 1u);
			}
		}
		else
		{
			grs((ATL.ama*)c, 0u, -1);
		}
	}

	/// <summary>
	/// End pairs the container with its current count word, one past the last index. With count 5,
	/// Begin yields index 0, End yields index 5, and a loop visits 0 through 4.
	/// </summary>
	internal static ATL.agb* End(ATL.zc* c, ATL.agb* iterator)
	{
		*(int*)iterator = (int)c;
		*(int*)((byte*)iterator + 4) = *(int*)((byte*)c + 4);
		return iterator;
	}

	internal static ATL.agb* Begin(ATL.zc* c, ATL.agb* iterator)
	{
		*(int*)iterator = (int)c;
		*(int*)((byte*)iterator + 4) = 0;
		return iterator;
	}

	internal static ATL.zc* Assign(ATL.zc* c, ATL.zc* Array)
	{
		// The identity check matters: RemoveAll(c, false) would otherwise empty Array itself
		// before foe copies from it.
		if (c != Array)
		{
			RemoveAll(c, false);
			// foe is also what Copy(zc) calls, so Assign amounts to a full clear followed by Copy.
			foe((ATL.ama*)c, (ATL.ama*)Array);
		}
		return c;
	}

	internal static ATL.zc* Construct(ATL.zc* c)
	{
		// Zeroing the count word at offset 4 makes a new array empty for Begin, End and RemoveAll.
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static ATL.agc* Increment(ATL.agc* c)
	{
		// The first word is the map and the second the current node; grn computes the next
		// position from both, and that result replaces the second word.
		int map = *(int*)c;
		ATL.agd.CNode* node = (ATL.agd.CNode*)*(int*)((byte*)c + 4);
		*(int*)((byte*)c + 4) = (int)grn(map, node);
		return c;
	}

	internal static ATL.agd.CPair* GetPair(ATL.agc* c)
	{
		ATL.agd.CPair* pair = (ATL.agd.CPair*)*(int*)((byte*)c + 4);
		// The position word doubles as the pair pointer. A null position, which is what End holds,
		// is passed to dwp with a fixed code before the pointer is returned.
		if (pair == null)
		{
			dwp(-1486551478);
		}
		return pair;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool NotEquals(ATL.agc* c, ATL.agc* Iterator)
	{
		return !(*(int*)c == *(int*)Iterator && *(int*)((byte*)c + 4) == *(int*)((byte*)Iterator + 4));
	}

	/// <summary>
	/// End stores a null position, so a loop from Begin runs until Increment produces a null
	/// position.
	/// </summary>
	internal static ATL.agc* End(ATL.zb* c, ATL.agc* iterator)
	{
		*(int*)iterator = (int)c;
		*(int*)((byte*)iterator + 4) = 0;
		return iterator;
	}

	internal static ATL.agc* Begin(ATL.zb* c, ATL.agc* iterator)
	{
		// The starting position comes from grm, given the map and the map's own first word.
		__POSITION* position = (__POSITION*)grm((ATL.agd*)c, *(int*)c);
		*(int*)iterator = (int)c;
		*(int*)((byte*)iterator + 4) = (int)position;
		return iterator;
	}

	internal static ATL.zb* Assign(ATL.zb* c, ATL.zb* m)
	{
		// As with the array Assign, self-assignment is skipped, because fnv clears c before frh
		// copies from m.
		if (c != m)
		{
			fnv((ATL.agd*)c);
			frh((ATL.alz*)c, (ATL.alz*)m);
		}
		return c;
	}

	internal static ATL.zb* Construct(ATL.zb* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		// Same six-word layout as the abm constructor, including 10 in the fifth word.
		fields[4] = 10;
		fields[5] = 0;
		return c;
	}

	internal static void Release(ATL.CComVariantArray.hu* c)
	{
		// Hands the stored first word to hzj; the helper itself keeps no state.
		hzj(*(int*)c);
	}

	internal static char* GetBuffer(ATL.ob* c)
	{
		// Under ATL's CStringData layout, the header sits 16 bytes before the character pointer
		// held in the first word, with the reference count at header offset 12 and the data length
		// at offset 4.
		ATL.CStringData* data = (ATL.CStringData*)(*(int*)c - 16);
		if (*(int*)((byte*)data + 12) > 1)
		{
			// When more than one reference shares the data, dvf is called with the current length
			// before a buffer is handed out; the first word is then re-read rather than reusing
			// the earlier pointer.
			dvf(c, *(int*)((byte*)data + 4));
		}
		return (char*)*(int*)c;
	}

	/// <summary>
	/// aav, aaw, aax, aay, aaz and afa share this constructor. It clears byte 0 and the flag byte
	/// at offset 88 and leaves the bytes in between untouched.
	/// </summary>
	internal static std.aav* Construct(std.aav* c)
	{
		*(byte*)c = 0;
		*((byte*)c + 88) = 0;
		return c;
	}

	internal static void* DeleteInstance(LicenseHelpers.CSimpleLicenseData* c, uint flags)
	{
		// fak runs on the object first. The 112-byte block is freed only when bit 0 of flags is
		// set, otherwise the memory stays with the caller. c is returned either way.
		fak(c);
		if ((flags & 1u) != 0u)
		{
			delete((void*)c, 112u);
		}
		return (void*)c;
	}

	internal static std.aaw* Construct(std.aaw* c)
	{
		*(byte*)c = 0;
		*((byte*)c + 88) = 0;
		return c;
	}

	internal static std.aax* Construct(std.aax* c)
	{
		*(byte*)c = 0;
		*((byte*)c + 88) = 0;
		return c;
	}

	internal static std.aay* Construct(std.aay* c)
	{
		*(byte*)c = 0;
		*((byte*)c + 88) = 0;
		return c;
	}

	internal static std.aaz* Construct(std.aaz* c)
	{
		*(byte*)c = 0;
		*((byte*)c + 88) = 0;
		return c;
	}

	internal static void Release(ATL.CComVariantArray.yz* c)
	{
		hzj(*(int*)c);
	}

	internal static ATL.acz* Construct(ATL.acz* c)
	{
		*(int*)c = 0;
		return c;
	}

	internal static ATL.adb* Construct(ATL.adb* c)
	{
		*(int*)c = 0;
		return c;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool NotEquals(ATL.adc* c, ID3D11Device* pT)
	{
		// Compares the stored pointer word with pT's address and nothing more.
		return *(int*)c != (int)pT;
	}

	internal static ID3D11Device* GetPointer(ATL.adc* c)
	{
		return (ID3D11Device*)*(int*)c;
	}

	internal static void Swap(ATL.adc* c, ATL.adc* other)
	{
		// Exchanges the two stored pointer words directly; no method is called on either
		// interface.
		ID3D11Device* saved = (ID3D11Device*)*(int*)c;
		*(int*)c = *(int*)other;
		*(int*)other = (int)saved;
	}

	internal static ATL.adc* Construct(ATL.adc* c)
	{
		*(int*)c = 0;
		return c;
	}

	internal static ATL.adh* Construct(ATL.adh* c)
	{
		*(int*)c = 0;
		return c;
	}

	internal static ATL.acu* Construct(ATL.acu* c)
	{
		*(int*)c = 0;
		return c;
	}

	internal static ATL.adk* Construct(ATL.adk* c)
	{
		*(int*)c = 0;
		return c;
	}

	[return:MarshalAs(UnmanagedType.U1)]
	internal static bool NotEquals(ATL.adp* c, IDXGIAdapter* pT)
	{
		// Same single-word comparison as the ID3D11Device overload.
		return *(int*)c != (int)pT;
	}

	internal static void Swap(ATL.adp* c, ATL.adp* other)
	{
		// Swaps the stored IDXGIAdapter pointers in place, with no calls on them.
		IDXGIAdapter* saved = (IDXGIAdapter*)*(int*)c;
		*(int*)c = *(int*)other;
		*(int*)other = (int)saved;
	}

	internal static ATL.adp* Construct(ATL.adp* c)
	{
		*(int*)c = 0;
		return c;
	}

	internal static int GetSizeField(CentralServer.abz* c)
	{
		// abz keeps a size word at offset 8, like abj.
		return *(int*)((byte*)c + 8);
	}

	internal static void GetValue(ahl* c, ATL.CComVariant* vResult)
	{
		fcn(c, (ATL.CComVariantArray*)vResult);
	}

	internal static int GetSizeField(CentralServer.abj* c)
	{
		return *(int*)((byte*)c + 8);
	}

	internal static void GetValue(ahm* c, ATL.CComVariant* vResult)
	{
		fcp(c, (ATL.CComVariantArray*)vResult);
	}

	internal static int GetSizeField(CentralServer.aew* c)
	{
		return *(int*)((byte*)c + 8);
	}

	internal static void GetValue(ahn* c, ATL.CComVariant* vResult)
	{
		fcr(c, (ATL.CComVariantArray*)vResult);
	}

	internal static std.afa* Construct(std.afa* c)
	{
		*(byte*)c = 0;
		*((byte*)c + 88) = 0;
		return c;
	}

	internal static int GetSizeField(CentralServer.aal* c)
	{
		// Matches GetSize for aal at offset 36.
		return *(int*)((byte*)c + 36);
	}

	internal static void GetValue(aho* c, ATL.CComVariant* vResult)
	{
		fcu(c, (ATL.CComVariantArray*)vResult);
	}

	internal static int GetSizeField(CentralServer.aak* c)
	{
		// Matches GetSize for aak at offset 16.
		return *(int*)((byte*)c + 16);
	}

	internal static void GetValue(afg* c, ATL.CComVariant* vResult)
	{
		fcw(c, (ATL.CComVariantArray*)vResult);
	}

	internal static std.ahq* AsBase(std.ahp* c)
	{
		// AsBase returns the same address under the base type; no adjustment is applied.
		return (std.ahq*)c;
	}

	internal static CentralServer.CSourceData* Get(std.afm* c)
	{
		// Get returns the object pointer stored in the first word; a zero word yields null.
		return (CentralServer.CSourceData*)*(int*)c;
	}

	internal static ATL.aae* Construct(ATL.aae* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static void Copy(ATL.aah* c, ATL.aah* Values)
	{
		fwv((ATL.aok*)c, (ATL.aok*)Values);
	}

	internal static ATL.abe* Construct(ATL.abe* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static int GetSizeField(CentralServer.zs* c)
	{
		return *(int*)((byte*)c + 8);
	}

	internal static void GetValue(ahr* c, ATL.CComVariant* vResult)
	{
		fde(c, (ATL.CComVariantArray*)vResult);
	}

	internal static int GetSizeField(CentralServer.afq* c)
	{
		return *(int*)((byte*)c + 8);
	}

	internal static void GetValue(ahs* c, ATL.CComVariant* vResult)
	{
		fdg(c, (ATL.CComVariantArray*)vResult);
	}

	internal static int GetSizeField(CentralServer.zr* c)
	{
		return *(int*)((byte*)c + 8);
	}

	internal static void GetValue(aht* c, ATL.CComVariant* vResult)
	{
		fdi(c, (ATL.CComVariantArray*)vResult);
	}

	internal static ATL.zq* Construct(ATL.zq* c)
	{
		int* fields = (int*)c;
		fields[0] = 0;
		fields[1] = 0;
		fields[2] = 0;
		fields[3] = 0;
		return c;
	}

	internal static int GetSizeField(CentralServer.zo* c)
	{
		// Matches GetSize for zo at offset 12.
		return *(int*)((byte*)c + 12);
	}

	internal static void GetValue(ahu* c, ATL.CComVariant* vResult)
	{
		fdl(c, (ATL.CComVariantArray*)vResult);
	}

	internal static std.ahw* AsBase(std.ahv* c)
	{
		return (std.ahw*)c;
	}

	internal static CentralServer.CDbDataChannel* Get(std.afv* c)
	{
		return (CentralServer.CDbDataChannel*)*(int*)c;
	}

	internal static std.ahy* AsBase(std.ahx* c)
	{
		return (std.ahy*)c;
	}

	internal static CentralServer.CResourceData* Get(std.afy* c)
	{
		return (CentralServer.CResourceData*)*(int*)c;
	}

	internal static std.aia* AsBase(std.ahz* c)
	{
		return (std.aia*)c;
	}

	internal static CentralServer.IObjectData* Get(std.zh* c)
	{
		return (CentralServer.IObjectData*)*(int*)c;
	}

	/// <summary>
	/// Fills an array iterator directly; Begin and End produce the same shape with index 0 or the
	/// count.
	/// </summary>
	internal static ATL.agb* Construct(ATL.agb* c, ATL.zc* pContainer, uint nIndex)
	{
		*(int*)c = (int)pContainer;
		*(int*)((byte*)c + 4) = (int)nIndex;
		return c;
	}

	internal static void Copy(ATL.zc* c, ATL.zc* Values)
	{
		foe((ATL.ama*)c, (ATL.ama*)Values);
	}

	/// <summary>
	/// Fills a map iterator with an explicit position; a null Position makes it equal to End for
	/// the same map.
	/// </summary>
	internal static ATL.agc* Construct(ATL.agc* c, ATL.zb* pContainer, __POSITION* Position)
	{
		*(int*)c = (int)pContainer;
		*(int*)((byte*)c + 4) = (int)Position;
		return c;
	}

	internal static ATL.ay* Construct(ATL.ay* c, char* pch, int nLength, ATL.IAtlStringMgr* pStringMgr)
	{
		// The ay object is initialized through dpm as an ob, the same view GetBuffer works on.
		dpm((ATL.ob*)c, pch, nLength, pStringMgr);
		return c;
	}

	internal static std.aic* AsBase(std.aib* c)
	{
		return (std.aic*)c;
	}

	internal static CentralServer.CChannelBase* Get(std.agf* c)
	{
		return (CentralServer.CChannelBase*)*(int*)c;
	}

	internal static std.aie* AsBase(std.aid* c)
	{
		return (std.aie*)c;
	}

	internal static CentralServer.COAuth2AuthProviderData* Get(std.agg* c)
	{
		return (CentralServer.COAuth2AuthProviderData*)*(int*)c;
	}

	internal static std.aig* AsBase(std.aif* c)
	{
		return (std.aig*)c;
	}

	internal static CentralServer.CSecurityItem* Get(std.agh* c)
	{
		return (CentralServer.CSecurityItem*)*(int*)c;
	}

	internal static std.aii* AsBase(std.aih* c)
	{
		return (std.aii*)c;
	}

	internal static CentralServer.CConnectionData* Get(std.agi* c)
	{
		return (CentralServer.CConnectionData*)*(int*)c;
	}

	internal static std.aik* AsBase(std.aij* c)
	{
		return (std.aik*)c;
	}

	internal static CentralServer.CServerStorageData* Get(std.agj* c)
	{
		return (CentralServer.CServerStorageData*)*(int*)c;
	}

	internal static std.aim* AsBase(std.ail* c)
	{
		// Same reinterpretation pattern as the other AsBase helpers: ail's address is returned as
		// aim.
		return (std.aim*)c;
	}

}
