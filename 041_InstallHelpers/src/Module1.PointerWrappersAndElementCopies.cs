/*
 * Helpers over raw native memory with 32-bit addresses: the hnz–hoi group stores one pointer into
 * a wrapper's first four bytes, the next few routines construct, assign, copy or destroy
 * fixed-layout records field by field at byte offsets, and the last group copies arrays of
 * records. The array copies pass one byte count, built from the element count, to iaw as both
 * destination and source size, and send iaw's result code to dwp. hoj relies on hop and hyf, and
 * hon and hoq rely on ege, so a layout change in one record type must be matched in every routine
 * that touches its offsets.
 */
using System.Security;

internal partial class Module1
{

	/// <summary>
	/// Stores the address as a 32-bit int in the wrapper's first four bytes and returns self, so a
	/// call can be chained or used as an expression.
	/// </summary>
	internal unsafe static std.aij* hnz(std.aij* self, CentralServer.CServerStorageData* _Ptr)
	{
		*(int*)self = (int)_Ptr;
		return self;
	}

	/// <summary>
	/// Only the pointer read from source is stored; tag and _Val1 are not read.
	/// </summary>
	internal unsafe static std.akr* hoa(std.akr* self, std._One_then_variadic_args_t tag, std.aik* _Val1, CentralServer.CServerStorageData** source)
	{
		*(int*)self = *(int*)source;
		return self;
	}

	internal unsafe static std.aih* hob(std.aih* self, CentralServer.CConnectionData* _Ptr)
	{
		*(int*)self = (int)_Ptr;
		return self;
	}

	internal unsafe static std.akr* hoc(std.akr* self, std._One_then_variadic_args_t tag, std.aii* _Val1, CentralServer.CConnectionData** source)
	{
		*(int*)self = *(int*)source;
		return self;
	}

	internal unsafe static std.aif* hod(std.aif* self, CentralServer.CSecurityItem* _Ptr)
	{
		*(int*)self = (int)_Ptr;
		return self;
	}

	internal unsafe static std.akr* hoe(std.akr* self, std._One_then_variadic_args_t tag, std.aig* _Val1, CentralServer.CSecurityItem** source)
	{
		*(int*)self = *(int*)source;
		return self;
	}

	internal unsafe static std.aid* hof(std.aid* self, CentralServer.COAuth2AuthProviderData* _Ptr)
	{
		*(int*)self = (int)_Ptr;
		return self;
	}

	internal unsafe static std.akr* hog(std.akr* self, std._One_then_variadic_args_t tag, std.aie* _Val1, CentralServer.COAuth2AuthProviderData** source)
	{
		*(int*)self = *(int*)source;
		return self;
	}

	internal unsafe static std.aib* hoh(std.aib* self, CentralServer.CChannelBase* _Ptr)
	{
		*(int*)self = (int)_Ptr;
		return self;
	}

	internal unsafe static std.akr* hoi(std.akr* self, std._One_then_variadic_args_t tag, std.aic* _Val1, CentralServer.CChannelBase** source)
	{
		*(int*)self = *(int*)source;
		return self;
	}

	internal unsafe static void hoj(std.aaz* self, CentralServer.CAnalyticsStatusData* _Right)
	{
		// The byte at offset 88 records whether the first 88 bytes already hold a constructed
		// record: if set, they are assigned through hop; if not, they are built by hyf.
		if (*(sbyte*)((int)self + 88) != 0)
		{
			Module1.hop((CentralServer.CAnalyticsStatusData*)self, _Right);
			return;
		}
		// The flag is set only after hyf returns, so a failed hyf leaves the slot still marked
		// empty.
		Module1.hyf((CentralServer.CAnalyticsStatusData*)self, _Right);
		*(sbyte*)((int)self + 88) = 1;
	}

	internal unsafe static void* hok(ATL.agd.CNode* self, uint flags)
	{
		// Bit 0 of flags selects whether the 24-byte node is freed; other bits are ignored.
		bool shouldDelete = (flags & 1u) != 0u;
		if (shouldDelete)
		{
			Module1.delete((void*)self, 24u);
		}
		// self is returned even after the free, so the caller gets back the same address it passed
		// in.
		return (void*)self;
	}

	/// <summary>
	/// Seven doubles at offsets 0 through 48 are set to -1.0 and the int at 56 to 0; the other
	/// bytes are left untouched.
	/// </summary>
	internal unsafe static CentralServer.CRecordingDiskCountersData* hom(CentralServer.CRecordingDiskCountersData* self)
	{
		*(double*)self = -1.0;
		*(double*)((int)self + 8) = -1.0;
		*(double*)((int)self + 16) = -1.0;
		*(double*)((int)self + 24) = -1.0;
		*(double*)((int)self + 32) = -1.0;
		*(double*)((int)self + 40) = -1.0;
		*(double*)((int)self + 48) = -1.0;
		*(int*)((int)self + 56) = 0;
		return self;
	}

	internal unsafe static CentralServer.CRecordingGroupData* hon(CentralServer.CRecordingGroupData* self, CentralServer.CRecordingGroupData* other)
	{
		// The part at offsets below 24 is copied by ege before the fields that come after it.
		Module1.ege((CentralServer.CResourceData*)self, (CentralServer.CResourceData*)other);
		ATL.aap* target;
		ATL.aap* source = (ATL.aap*)((int)other + 24);
		target = (ATL.aap*)((int)self + 24);
		// The check guards against self-assignment: when self equals other, hjy would empty the
		// target, and that target is also the source hds must copy from.
		if (target != source)
		{
			Module1.hjy((ATL.avd*)target);
			Module1.hds((ATL.aoz*)target, (ATL.aoz*)source);
		}
		*(int*)((int)self + 48) = *(int*)((int)other + 48);
		*(int*)((int)self + 52) = *(int*)((int)other + 52);
		*(int*)((int)self + 56) = *(int*)((int)other + 56);
		*(int*)((int)self + 60) = *(int*)((int)other + 60);
		*(double*)((int)self + 64) = *(double*)((int)other + 64);
		*(double*)((int)self + 72) = *(double*)((int)other + 72);
		return self;
	}

	/// <summary>
	/// Copies the record field by field; only the fields at offsets 12 and 76 go through dpj, and
	/// all other fields are plain value copies.
	/// </summary>
	internal unsafe static CentralServer.CAnalyticsStatusData* hop(CentralServer.CAnalyticsStatusData* self, CentralServer.CAnalyticsStatusData* other)
	{
		*(int*)self = *(int*)other;
		*(sbyte*)((int)self + 4) = *(sbyte*)((int)other + 4);
		*(int*)((int)self + 8) = *(int*)((int)other + 8);
		Module1.dpj((ATL.ob*)((int)self + 12), (ATL.ob*)((int)other + 12));
		*(int*)((int)self + 16) = *(int*)((int)other + 16);
		*(int*)((int)self + 20) = *(int*)((int)other + 20);
		*(int*)((int)self + 24) = *(int*)((int)other + 24);
		*(int*)((int)self + 28) = *(int*)((int)other + 28);
		*(long*)((int)self + 32) = *(long*)((int)other + 32);
		*(long*)((int)self + 40) = *(long*)((int)other + 40);
		*(double*)((int)self + 48) = *(double*)((int)other + 48);
		*(double*)((int)self + 56) = *(double*)((int)other + 56);
		*(double*)((int)self + 64) = *(double*)((int)other + 64);
		*(int*)((int)self + 72) = *(int*)((int)other + 72);
		Module1.dpj((ATL.ob*)((int)self + 76), (ATL.ob*)((int)other + 76));
		*(int*)((int)self + 80) = *(int*)((int)other + 80);
		*(int*)((int)self + 84) = *(int*)((int)other + 84);
		return self;
	}

	/// <summary>
	/// Only the part shared with CResourceData is copied, through ege.
	/// </summary>
	internal unsafe static CentralServer.aao* hoq(CentralServer.aao* self, CentralServer.aao* other)
	{
		Module1.ege((CentralServer.CResourceData*)self, (CentralServer.CResourceData*)other);
		return self;
	}

	internal unsafe static void hos(ATL.CComVariantArray.za* self)
	{
		// The first four bytes of self are read as an int and passed on to hzj.
		Module1.hzj(*(int*)self);
	}

	internal unsafe static void hou(CentralServer.CBackupFileData* pDest, CentralServer.CBackupFileData* pSrc, uint nElements)
	{
		// Byte count is elements times the 48-byte stride, e.g. 3 elements give 144 bytes; the
		// product is computed in uint, so it wraps modulo 2^32.
		uint size = nElements * 48u;
		int result = Module1.iaw((void*)pDest, size, (void*)pSrc, size);
		// iaw results 0 and 80 both count as success; any other result reaches dwp.
		if (result == 0 || result == 80)
		{
			return;
		}
		// For result 12 the first code is passed to dwp; if dwp returns, the checks below run too,
		// so 12 can also reach the second and third calls.
		if (result == 12)
		{
			Module1.dwp(-2147024882);
		}
		if (result == 12 || result == 22 || result == 34)
		{
			Module1.dwp(-2147024809);
		}
		Module1.dwp(-2147467259);
	}

	internal unsafe static void hov(CentralServer.CSequenceLayoutData* pDest, CentralServer.CSequenceLayoutData* pSrc, uint nElements)
	{
		// Raw copy with a 28-byte stride; how copies the same type element by element instead.
		uint size = nElements * 28u;
		int result = Module1.iaw((void*)pDest, size, (void*)pSrc, size);
		if (result == 0 || result == 80)
		{
			return;
		}
		if (result == 12)
		{
			Module1.dwp(-2147024882);
		}
		if (result == 12 || result == 22 || result == 34)
		{
			Module1.dwp(-2147024809);
		}
		Module1.dwp(-2147467259);
	}

	internal unsafe static void how(CentralServer.CSequenceLayoutData* pDest, CentralServer.CSequenceLayoutData* pSrc, uint nElements)
	{
		CentralServer.CSequenceLayoutData* source = pSrc;
		CentralServer.CSequenceLayoutData* target = pDest;
		// Walks both arrays in 28-byte steps; nElements of 0 copies nothing. Each element's
		// leading part is copied by hpo as CVisualLayoutData, then the int at offset 24 is copied
		// directly.
		for (uint remaining = nElements; remaining > 0u; remaining -= 1u)
		{
			Module1.hpo((CentralServer.CVisualLayoutData*)target, (CentralServer.CVisualLayoutData*)source);
			*(int*)((int)target + 24) = *(int*)((int)source + 24);
			source = (CentralServer.CSequenceLayoutData*)((int)source + 28);
			target = (CentralServer.CSequenceLayoutData*)((int)target + 28);
		}
	}

	internal unsafe static void hox(arz* self, tagVARIANT* vData)
	{
		// The cast selects the hox overload taking ATL.CComVariantArray*, so this forwards the
		// same address rather than calling itself.
		Module1.hox(self, (ATL.CComVariantArray*)vData);
	}

	internal unsafe static void hoy(arz* self, ATL.CComVariant* vResult)
	{
		// Forwards in the same way to the hoy overload that takes ATL.CComVariantArray*.
		Module1.hoy(self, (ATL.CComVariantArray*)vResult);
	}

	internal unsafe static void hoz(CentralServer.CNetworkData* pDest, CentralServer.CNetworkData* pSrc, uint nElements)
	{
		// Same copy and error path as hou, with a 40-byte stride.
		uint size = nElements * 40u;
		int result = Module1.iaw((void*)pDest, size, (void*)pSrc, size);
		if (result == 0 || result == 80)
		{
			return;
		}
		if (result == 12)
		{
			Module1.dwp(-2147024882);
		}
		if (result == 12 || result == 22 || result == 34)
		{
			Module1.dwp(-2147024809);
		}
		Module1.dwp(-2147467259);
	}

	internal unsafe static void hpa(CentralServer.CTour* pDest, CentralServer.CTour* pSrc, uint nElements)
	{
		// Same copy and error path as hou, with a 28-byte stride.
		uint size = nElements * 28u;
		int result = Module1.iaw((void*)pDest, size, (void*)pSrc, size);
		if (result == 0 || result == 80)
		{
			return;
		}
		if (result == 12)
		{
			Module1.dwp(-2147024882);
		}
		if (result == 12 || result == 22 || result == 34)
		{
			Module1.dwp(-2147024809);
		}
		Module1.dwp(-2147467259);
	}

	internal unsafe static void hpb(CentralServer.CTourRoutePoint* pDest, CentralServer.CTourRoutePoint* pSrc, uint nElements)
	{
		// Same copy and error path as hou, with a 24-byte stride.
		uint size = nElements * 24u;
		int result = Module1.iaw((void*)pDest, size, (void*)pSrc, size);
		if (result == 0 || result == 80)
		{
			return;
		}
		if (result == 12)
		{
			Module1.dwp(-2147024882);
		}
		if (result == 12 || result == 22 || result == 34)
		{
			Module1.dwp(-2147024809);
		}
		Module1.dwp(-2147467259);
	}

	internal unsafe static void hpc(CentralServer.CPreset* pDest, CentralServer.CPreset* pSrc, uint nElements)
	{
		// Same copy and error path as hou, with a 24-byte stride.
		uint size = nElements * 24u;
		int result = Module1.iaw((void*)pDest, size, (void*)pSrc, size);
		if (result == 0 || result == 80)
		{
			return;
		}
		if (result == 12)
		{
			Module1.dwp(-2147024882);
		}
		if (result == 12 || result == 22 || result == 34)
		{
			Module1.dwp(-2147024809);
		}
		Module1.dwp(-2147467259);
	}

	internal unsafe static void hpe(CentralServer.CRecordingDiskStatusData* pDest, CentralServer.CRecordingDiskStatusData* pSrc, uint nElements)
	{
		// Same copy and error path as hou, with a 120-byte stride; e.g. 2 elements give 240 bytes.
		uint size = nElements * 120u;
		int result = Module1.iaw((void*)pDest, size, (void*)pSrc, size);
		if (result == 0 || result == 80)
		{
			return;
		}
		if (result == 12)
		{
			Module1.dwp(-2147024882);
		}
		if (result == 12 || result == 22 || result == 34)
		{
			Module1.dwp(-2147024809);
		}
		Module1.dwp(-2147467259);
	}

	internal unsafe static void hpf(CentralServer.CChannelHealthStatusData* pDest, CentralServer.CChannelHealthStatusData* pSrc, uint nElements)
	{
		// Same copy and error path as hou, with a 280-byte stride.
		uint size = nElements * 280u;
		int result = Module1.iaw((void*)pDest, size, (void*)pSrc, size);
		if (result == 0 || result == 80)
		{
			return;
		}
		if (result == 12)
		{
			Module1.dwp(-2147024882);
		}
		if (result == 12 || result == 22 || result == 34)
		{
			Module1.dwp(-2147024809);
		}
		Module1.dwp(-2147467259);
	}
}
