/*
 * Provides static helpers that stand in for the constructors, destructors, assignments, accessors
 * and comparisons of native structures that are reached only through raw pointers. Every field is
 * read or written at a fixed byte offset from the object start through IntField, DoubleField and
 * PointerField, so those offsets are the only description of each layout. Each helper takes the
 * object as pThis, and the constructors and assignments return it. The destructors free owned
 * memory or hand the object to another helper first. Each IsEqual helper returns true when an id
 * matches any of several int fields, and every one of them checks offsets 8 and 20.
 */
using System;

internal unsafe partial class Module1
{
	// Field at a byte offset
	private static int* IntField(void* pThis, int nOffset)
	{
		// The offset is counted in bytes, not ints. For example, an object at 0x1000 with nOffset
		// 4 gives 0x1004, which is the second 32-bit field. No null or range check is made, so the
		// offset must fall inside the caller's layout.
		return (int*)((byte*)pThis + nOffset);
	}

	/// <summary>
	/// Works the same way as IntField but reinterprets the address as a double. The byte offsets
	/// used with it here are multiples of 8.
	/// </summary>
	private static double* DoubleField(void* pThis, int nOffset)
	{
		return (double*)((byte*)pThis + nOffset);
	}

	/// <summary>
	/// Returns the address of a pointer-sized slot, so callers can both read the stored pointer and
	/// overwrite it, as the handle and buffer helpers do.
	/// </summary>
	private static void** PointerField(void* pThis, int nOffset)
	{
		return (void**)((byte*)pThis + nOffset);
	}

	// Checks a CRT error number
	internal static int CrtErrorCheck(int nError)
	{
		// Traced results: 0 and 80 return unchanged with no call to dwp. 12 calls dwp with two
		// codes and returns 12. 22 and 34 call dwp once and return the input. Any other value, for
		// example 5, calls dwp with E_FAIL and returns 0.
		switch (nError)
		{
			case 0:
			case 80:
				return nError;
			case 12:
				dwp(unchecked((int)0x8007000E)); // E_OUTOFMEMORY
				dwp(unchecked((int)0x80070057)); // E_INVALIDARG
				return nError;
			case 22:
			case 34:
				dwp(unchecked((int)0x80070057)); // E_INVALIDARG
				return nError;
			default:
				dwp(unchecked((int)0x80004005)); // E_FAIL
				return 0;
		}
	}

	/// <summary>
	/// When x read as a signed int is zero or negative, it is returned as is, so 0 stays 0 and a
	/// value with the high bit set, such as 0x80004005, passes through. Otherwise only the low 16
	/// bits are kept under the Win32 facility. For example, 5 becomes 0x80070005.
	/// </summary>
	internal static int HRESULT_FROM_WIN32(uint x)
	{
		return (int)x <= 0 ? (int)x : (int)((x & 0x0000FFFFu) | 0x80070000u);
	}

	internal static int HResultFromLastError()
	{
		// Must run right after the failing Win32 call, because any later API call can overwrite
		// the thread's last-error value.
		return HRESULT_FROM_WIN32(GetLastError());
	}

	/// <summary>
	/// Stores h in the single pointer slot at offset 0 without closing whatever handle was already
	/// there.
	/// </summary>
	internal static void CHandle_Attach(ATL.CHandle* pThis, void* h)
	{
		*PointerField(pThis, 0) = h;
	}

	internal static void* CHandle_Detach(ATL.CHandle* pThis)
	{
		// Ownership moves to the caller: the slot is nulled, so a later Close or Destroy on pThis
		// will not close the returned handle.
		void* hOld = *PointerField(pThis, 0);
		*PointerField(pThis, 0) = null;
		return hOld;
	}

	// Assignment
	internal static ATL.CHandle* CHandle_Assign(ATL.CHandle* pThis, ATL.CHandle* h)
	{
		// Moves the handle rather than sharing it. The source slot is nulled before pThis takes
		// the value, so only pThis will close it later. The handle pThis held before is
		// overwritten without CloseHandle.
		void* hOther = *PointerField(h, 0);
		*PointerField(h, 0) = null;
		*PointerField(pThis, 0) = hOther;
		return pThis;
	}

	internal static void CHandle_Close(ATL.CHandle* pThis)
	{
		// Does the same work as CHandle_Destroy. The null check makes a second call harmless, and
		// nulling the slot after CloseHandle stops a double close.
		void* h = *PointerField(pThis, 0);
		if (h != null)
		{
			CloseHandle(h);
			*PointerField(pThis, 0) = null;
		}
	}

	// Destructor
	internal static void CHandle_Destroy(ATL.CHandle* pThis)
	{
		// Closes only a non-null handle, then clears the slot so the object can be destroyed or
		// closed again without a second CloseHandle.
		void* h = *PointerField(pThis, 0);
		if (h != null)
		{
			CloseHandle(h);
			*PointerField(pThis, 0) = null;
		}
	}

	// Default constructor
	internal static ATL.CHandle* CHandle_Construct(ATL.CHandle* pThis)
	{
		*PointerField(pThis, 0) = null;
		// Starts with a null handle, which Close and Destroy treat as nothing to release.
		return pThis;
	}

	// Default constructor
	internal static CSize* CSize_Construct(CSize* pThis)
	{
		*IntField(pThis, 0) = 0;
		*IntField(pThis, 4) = 0;
		// Zeroes both 32-bit fields at offsets 0 and 4, the same slots the two-argument overload
		// fills with initCX and initCY.
		return pThis;
	}

	internal static CSize* CSize_Construct(CSize* pThis, int initCX, int initCY)
	{
		*IntField(pThis, 0) = initCX;
		*IntField(pThis, 4) = initCY;
		// Writes initCX at offset 0 and initCY at offset 4. For example, (3, 7) gives bytes 0 to 3
		// holding 3 and bytes 4 to 7 holding 7.
		return pThis;
	}

	internal static void BstrToVariant(ATL.ay* Value, ATL.CComVariant* vVariant)
	{
		// Passes the pointer stored at offset 0 of Value, not Value itself, to hzh along with the
		// variant.
		hzh(vVariant, *PointerField(Value, 0));
	}

	internal static LicenseHelpers.CSimpleLicenseData.CExtensionV1* ExtensionV1_Construct(LicenseHelpers.CSimpleLicenseData.CExtensionV1* pThis)
	{
		*IntField(pThis, 0) = 1;
		// Sets only the first int, to 1. Any other bytes of the structure are left as they were.
		return pThis;
	}

	/// <summary>
	/// Zeroes offsets 0 to 12 and 20, and gives offset 16 the default 10. Offset 20 is the slot
	/// ExtensionV2_Destroy reads back as a pointer, so it must start as zero for the null check
	/// there.
	/// </summary>
	internal static LicenseHelpers.CSimpleLicenseData.CExtensionV2* ExtensionV2_Construct(LicenseHelpers.CSimpleLicenseData.CExtensionV2* pThis)
	{
		*IntField(pThis, 0) = 0;
		*IntField(pThis, 4) = 0;
		*IntField(pThis, 8) = 0;
		*IntField(pThis, 12) = 0;
		*IntField(pThis, 16) = 10;
		*IntField(pThis, 20) = 0;
		return pThis;
	}

	// Destructor
	internal static void ExtensionV2_Destroy(LicenseHelpers.CSimpleLicenseData.CExtensionV2* pThis)
	{
		// Calls fnv before the block at offset 20 is freed. The free is skipped when that slot
		// still holds the zero set by the constructor.
		fnv((ATL.agd*)pThis);
		void* pData = *PointerField(pThis, 20);
		if (pData != null)
		{
			free(pData);
		}
	}

	/// <summary>
	/// Zeroes four ints, including offset 0, which ExtensionV3_Destroy later reads as a pointer to
	/// free.
	/// </summary>
	internal static LicenseHelpers.CSimpleLicenseData.CExtensionV3* ExtensionV3_Construct(LicenseHelpers.CSimpleLicenseData.CExtensionV3* pThis)
	{
		*IntField(pThis, 0) = 0;
		*IntField(pThis, 4) = 0;
		*IntField(pThis, 8) = 0;
		*IntField(pThis, 12) = 0;
		return pThis;
	}

	// Destructor
	internal static void ExtensionV3_Destroy(LicenseHelpers.CSimpleLicenseData.CExtensionV3* pThis)
	{
		// Frees the block at offset 0 only when it is non-null, so a constructed but unused object
		// is released without a call to free.
		void* pData = *PointerField(pThis, 0);
		if (pData != null)
		{
			free(pData);
		}
	}

	/// <summary>
	/// Uses the same defaults as ExtensionV2_Construct: zeros everywhere except 10 at offset 16.
	/// Offset 20 starts as the null pointer that ExtensionV4_Destroy checks.
	/// </summary>
	internal static LicenseHelpers.CSimpleLicenseData.CExtensionV4* ExtensionV4_Construct(LicenseHelpers.CSimpleLicenseData.CExtensionV4* pThis)
	{
		*IntField(pThis, 0) = 0;
		*IntField(pThis, 4) = 0;
		*IntField(pThis, 8) = 0;
		*IntField(pThis, 12) = 0;
		*IntField(pThis, 16) = 10;
		*IntField(pThis, 20) = 0;
		return pThis;
	}

	// Destructor
	internal static void ExtensionV4_Destroy(LicenseHelpers.CSimpleLicenseData.CExtensionV4* pThis)
	{
		// Follows the same two steps as ExtensionV2_Destroy: fnv first, then free of the block at
		// offset 20 when it is set.
		fnv((ATL.agd*)pThis);
		void* pData = *PointerField(pThis, 20);
		if (pData != null)
		{
			free(pData);
		}
	}

	// Destructor
	internal static void Destroy(ATL.zb* pThis)
	{
		// Uses the same release order as the ExtensionV2 and V4 destructors: fnv, then free of a
		// non-null pointer at offset 20.
		fnv((ATL.agd*)pThis);
		void* pData = *PointerField(pThis, 20);
		if (pData != null)
		{
			free(pData);
		}
	}

	// Destructor
	internal static void Destroy(ATL.zc* pThis)
	{
		// Frees the pointer at offset 0 when it is set, the same slot ExtensionV3_Destroy
		// releases.
		void* pData = *PointerField(pThis, 0);
		if (pData != null)
		{
			free(pData);
		}
	}

	// Assignment
	internal static LicenseHelpers.CSimpleLicenseData.CExtensionV2* ExtensionV2_Assign(LicenseHelpers.CSimpleLicenseData.CExtensionV2* pThis, LicenseHelpers.CSimpleLicenseData.CExtensionV2* pOther)
	{
		// The self-assignment guard matters: without it, fnv would clear the target before frh
		// copies from the same object.
		if (pThis != pOther)
		{
			fnv((ATL.agd*)pThis);
			frh((ATL.alz*)pThis, (ATL.alz*)pOther);
		}
		return pThis;
	}

	// Assignment
	internal static LicenseHelpers.CSimpleLicenseData.CExtensionV3* ExtensionV3_Assign(LicenseHelpers.CSimpleLicenseData.CExtensionV3* pThis, LicenseHelpers.CSimpleLicenseData.CExtensionV3* pOther)
	{
		// Follows the same guard-then-copy order as ExtensionV2_Assign, but clears with eyu(false)
		// and copies with foe.
		if (pThis != pOther)
		{
			eyu((ATL.zc*)pThis, false);
			foe((ATL.ama*)pThis, (ATL.ama*)pOther);
		}
		return pThis;
	}

	// Assignment
	internal static LicenseHelpers.CSimpleLicenseData.CExtensionV4* ExtensionV4_Assign(LicenseHelpers.CSimpleLicenseData.CExtensionV4* pThis, LicenseHelpers.CSimpleLicenseData.CExtensionV4* pOther)
	{
		// Uses the same steps as ExtensionV2_Assign: on distinct objects, fnv clears the target
		// before frh copies.
		if (pThis != pOther)
		{
			fnv((ATL.agd*)pThis);
			frh((ATL.alz*)pThis, (ATL.alz*)pOther);
		}
		return pThis;
	}

	internal static int D2D1CreateFactory(D2D1_FACTORY_TYPE factoryType, _GUID* riid, void** factory)
	{
		// Passes null for the Direct2D factory options, so the factory is created with default
		// options.
		return D2D1CreateFactory(factoryType, riid, null, factory);
	}

	// Default constructor
	internal static DirectX.CLuid* CLuid_Construct(DirectX.CLuid* pThis)
	{
		*IntField(pThis, 4) = 0;
		*IntField(pThis, 0) = 0;
		// Zeroes the two 32-bit halves. Offset 0 is the low part and offset 4 the high part, as in
		// the Windows LUID layout.
		return pThis;
	}

	// Copy constructor
	internal static DirectX.CLuid* CLuid_Construct(DirectX.CLuid* pThis, DirectX.CLuid* Copy)
	{
		*IntField(pThis, 4) = *IntField(Copy, 4);
		*IntField(pThis, 0) = *IntField(Copy, 0);
		// Copies both halves field by field. The order, high then low, does not change the result.
		return pThis;
	}

	/// <summary>
	/// Copies from a raw _LUID with the same two-int layout into the wrapper.
	/// </summary>
	internal static void CLuid_CopyFrom(DirectX.CLuid* pThis, _LUID* Other)
	{
		*IntField(pThis, 4) = *IntField(Other, 4);
		*IntField(pThis, 0) = *IntField(Other, 0);
	}

	// Destructor
	internal static void CDataBuffer_Destroy(DataHelpers.CDataBuffer* pThis)
	{
		// Frees the data pointer and nulls it, so a second destroy passes null to free, which does
		// nothing.
		free(*PointerField(pThis, 0));
		*PointerField(pThis, 0) = null;
	}

	// Copy constructor
	internal static DataHelpers.CDataBuffer* CDataBuffer_Construct(DataHelpers.CDataBuffer* pThis, DataHelpers.CDataBuffer* SourceBuffer)
	{
		// Passes czn the source's data pointer and the count at offset 8, so the copy's size comes
		// from that count and not from any allocation size.
		czn(pThis, *PointerField(SourceBuffer, 0), (uint)*IntField(SourceBuffer, 8));
		return pThis;
	}

	internal static bool CDataBuffer_IsEmpty(DataHelpers.CDataBuffer* pThis)
	{
		// Emptiness depends only on the count at offset 8. The data pointer is not checked.
		return *IntField(pThis, 8) == 0;
	}

	/// <summary>
	/// Resets the count to 0 but keeps the allocation at offset 0, so IsEmpty becomes true while
	/// the memory stays owned until CDataBuffer_Destroy.
	/// </summary>
	internal static void CDataBuffer_Empty(DataHelpers.CDataBuffer* pThis)
	{
		*IntField(pThis, 8) = 0;
	}

	// Convert to different type
	internal static void CDataBuffer_SetData(DataHelpers.CDataBuffer* pThis, ATL.CComVariant* vData)
	{
		// Hands the variant to dym, reinterpreted as a CComVariantArray.
		dym(pThis, (ATL.CComVariantArray*)vData);
	}

	// Data
	internal static char* CPassword_GetData(CentralServer.CPassword* pThis)
	{
		// Returns the raw character pointer at offset 0. It is returned even when the count at
		// offset 4 is zero.
		return *(char**)pThis;
	}

	internal static bool CPassword_GetIsValid(CentralServer.CPassword* pThis)
	{
		// A password counts as valid only when the int at offset 4 is positive. Zero and negative
		// values both read as invalid.
		return *IntField(pThis, 4) > 0;
	}

	// Free memory
	internal static void CPassword_Clear(CentralServer.CPassword* pThis)
	{
		// Runs foo only while the count is positive and then sets it to 0. A second Clear
		// therefore skips foo, and GetIsValid returns false afterwards.
		if (*IntField(pThis, 4) > 0)
		{
			foo((ATL.ay*)pThis);
			*IntField(pThis, 4) = 0;
		}
	}

	/// <summary>
	/// Writes the type at offset 0 and the id at offset 4. Returning pThis lets a call be used
	/// inline where the object is needed.
	/// </summary>
	internal static CentralServer.CObjectId* CObjectId_Set(CentralServer.CObjectId* pThis, CentralServer.OBJECT_TYPE Type, int nId)
	{
		*IntField(pThis, 0) = (int)Type;
		*IntField(pThis, 4) = nId;
		return pThis;
	}

	// Id
	internal static int CResourceData_GetId(CentralServer.CResourceData* pThis)
	{
		// Offset 8 is also what CResourceData_GetObjectId returns and the first field IsEqual
		// compares.
		return *IntField(pThis, 8);
	}

	// Resource type
	internal static CentralServer.RESOURCE_TYPE CResourceData_GetResourceType(CentralServer.CResourceData* pThis)
	{
		// Reads the int at offset 12, the same slot CResourceData_GetObjectType reads.
		return (CentralServer.RESOURCE_TYPE)(*IntField(pThis, 12));
	}

	// Name
	internal static ATL.ay* CResourceData_GetName(CentralServer.CResourceData* pThis)
	{
		// Returns the address of the embedded object at offset 16, not a copy. Changes through it
		// alter this resource.
		return (ATL.ay*)((byte*)pThis + 16);
	}

	// Object type
	internal static CentralServer.OBJECT_TYPE CResourceData_GetObjectType(CentralServer.CResourceData* pThis)
	{
		// Reads the same offset 12 as CResourceData_GetResourceType but casts it to OBJECT_TYPE.
		return (CentralServer.OBJECT_TYPE)(*IntField(pThis, 12));
	}

	// Id
	internal static void CResourceData_SetId(CentralServer.CResourceData* pThis, ATL.CComVariant* v)
	{
		// eyp receives the field at offset 4, the slot CResourceData_GetResourceId reads, together
		// with the variant.
		eyp((afz*)((byte*)pThis + 4), (ATL.CComVariantArray*)v);
	}

	internal static int CResourceData_GetObjectId(CentralServer.CResourceData* pThis)
	{
		return *IntField(pThis, 8);
	}

	internal static CentralServer.CResourceData* CResourceData_AsResourceData(CentralServer.CResourceData* pThis)
	{
		// Returns the same pointer with its type unchanged.
		return pThis;
	}

	// Identifiers
	internal static void CResourceData_GetIdentifiers(CentralServer.CResourceData* pThis, ATL.qr* Identifiers)
	{
		// Adds the external id at offset 20 to Identifiers through fnr.
		fnr(Identifiers, *IntField(pThis, 20));
	}

	internal static int CResourceData_GetExternalId(CentralServer.CResourceData* pThis)
	{
		return *IntField(pThis, 20);
	}

	// Resource id
	internal static int CResourceData_GetResourceId(CentralServer.CResourceData* pThis)
	{
		return *IntField(pThis, 4);
	}

	// Validate patterns
	internal static void CResourceData_Validate(CentralServer.CResourceData* pThis)
	{
	}

	internal static bool CResourceData_IsDeleted(CentralServer.CResourceData* pThis)
	{
		// Returns false whatever the object holds.
		return false;
	}

	// Comparison
	internal static bool CResourceData_IsEqual(CentralServer.CResourceData* pThis, int nResourceId)
	{
		// Matches on the id at offset 8 first, then the external id at offset 20. For example,
		// with 5 at offset 8 and 9 at offset 20, both 5 and 9 compare equal.
		if (*IntField(pThis, 8) == nResourceId)
			return true;

		return *IntField(pThis, 20) == nResourceId;
	}

	// Comparison
	internal static bool CDbDataChannel_IsEqual(CentralServer.CDbDataChannel* pThis, int nResourceId)
	{
		// Checks offset 32 first, then the same 8 and 20 pair that CResourceData_IsEqual checks. A
		// match on any of the three returns true.
		if (*IntField(pThis, 32) == nResourceId)
			return true;

		if (*IntField(pThis, 8) == nResourceId)
			return true;

		return *IntField(pThis, 20) == nResourceId;
	}

	// Small board description
	internal static void COAuth2AuthProviderData_GetDescription(CentralServer.COAuth2AuthProviderData* pThis, ATL.CComVariant* v)
	{
		// Passes the embedded field at offset 24 to eyf along with the variant.
		eyf((afu*)((byte*)pThis + 24), (ATL.CComVariantArray*)v);
	}

	// Small board description
	internal static void CSecurityItem_GetSmallBoardDescription(CentralServer.CSecurityItem* pThis, ATL.CComVariant* vData)
	{
		eyc((afr*)((byte*)pThis + 24), (ATL.CComVariantArray*)vData);
	}

	// Identifiers
	internal static void CSecurityItem_GetIdentifiers(CentralServer.CSecurityItem* pThis, ATL.qr* Identifiers)
	{
		// Adds the security item id at offset 28, the value CSecurityItem_GetSecurityItemId
		// returns.
		fnr(Identifiers, *IntField(pThis, 28));
	}

	internal static int CSecurityItem_GetSecurityItemId(CentralServer.CSecurityItem* pThis)
	{
		return *IntField(pThis, 28);
	}

	// Comparison
	internal static bool CSecurityItem_IsEqual(CentralServer.CSecurityItem* pThis, int nResourceId)
	{
		// Compares four fields in turn: 28, 32, 8 and 20. The first match returns true, and false
		// comes only when all four differ.
		if (*IntField(pThis, 28) == nResourceId)
			return true;

		if (*IntField(pThis, 32) == nResourceId)
			return true;

		if (*IntField(pThis, 8) == nResourceId)
			return true;

		return *IntField(pThis, 20) == nResourceId;
	}

	// Fill rectangle
	internal static CRectF* CRectF_Fill(CRectF* pThis, double x, double y, double w, double h)
	{
		*DoubleField(pThis, 0) = x;
		*DoubleField(pThis, 8) = y;
		*DoubleField(pThis, 16) = w;
		*DoubleField(pThis, 24) = h;

		// Stores four doubles at 8-byte steps: x at 0, y at 8, w at 16, h at 24.
		return pThis;
	}

	// Assignment
	internal static CentralServer.CCreatedIdentifierMapData* CCreatedIdentifierMapData_CopyFrom(CentralServer.CCreatedIdentifierMapData* pThis, CentralServer.CCreatedIdentifierMapData* Data)
	{
		// The self-assignment guard keeps fre from clearing data that frh would then copy from.
		if (pThis != Data)
		{
			fre((ATL.anf*)pThis);
			frh((ATL.anf*)pThis, (ATL.anf*)Data);
		}
		return pThis;
	}

	// Destructor
	internal static void Destroy(zn* pThis)
	{
		// The whole destructor is a single call to frg on the object viewed as an anf.
		frg((ATL.anf*)pThis);
	}

	// Identifiers
	internal static void CConnectionData_GetIdentifiers(CentralServer.CConnectionData* pThis, ATL.qr* Identifiers)
	{
		// The data channel id at offset 8 is the identifier added here.
		fnr(Identifiers, *IntField(pThis, 8));
	}

	// Data channel id
	internal static int CConnectionData_GetDataChannelId(CentralServer.CConnectionData* pThis)
	{
		return *IntField(pThis, 8);
	}

	// Comparison
	internal static bool CConnectionData_IsEqual(CentralServer.CConnectionData* pThis, int nResourceId)
	{
		// Checks offsets 8, 60 and 20 in that order and returns true on the first match.
		if (*IntField(pThis, 8) == nResourceId)
			return true;

		if (*IntField(pThis, 60) == nResourceId)
			return true;

		return *IntField(pThis, 20) == nResourceId;
	}

	// Assignment
	internal static CentralServer.CConnectionDatas* CConnectionDatas_CopyFrom(CentralServer.CConnectionDatas* pThis, CentralServer.CConnectionDatas* Datas)
	{
		// For distinct objects, exq(false) clears the target first and frm then copies. Without
		// the guard, a self-copy would clear its own source.
		if (pThis != Datas)
		{
			exq((ATL.zq*)pThis, false);
			frm((ATL.ang*)pThis, (ATL.ang*)Datas);
		}
		return pThis;
	}

	// Destructor
	internal static void Destroy(zp* pThis)
	{
		// Both of these destructors pass the object as an ang to fro.
		fro((ATL.ang*)pThis);
	}

	// Destructor
	internal static void Destroy(ATL.zq* pThis)
	{
		fro((ATL.ang*)pThis);
	}

	// Identifiers
	internal static void CServerStorageData_GetIdentifiers(CentralServer.CServerStorageData* pThis, ATL.qr* Identifiers)
	{
		// Adds the storage id at offset 12, the value CServerStorageData_GetServerStorageId
		// returns.
		fnr(Identifiers, *IntField(pThis, 12));
	}

	// Server storage id
	internal static int CServerStorageData_GetServerStorageId(CentralServer.CServerStorageData* pThis)
	{
		return *IntField(pThis, 12);
	}

	// Identifiers
	internal static void CServerDirectoryKeyData_GetIdentifiers(CentralServer.CServerDirectoryKeyData* pThis, ATL.qr* Identifiers)
	{
		// Adds the id at offset 12, the same slot CServerDirectoryKeyData_GetId reads.
		fnr(Identifiers, *IntField(pThis, 12));
	}

	// Id
	internal static int CServerDirectoryKeyData_GetId(CentralServer.CServerDirectoryKeyData* pThis)
	{
		return *IntField(pThis, 12);
	}

	// Clear password
	internal static void CServerDirectoryKeyData_ClearPassword(CentralServer.CServerDirectoryKeyData* pThis)
	{
		// The password object sits at offset 36 inside this structure, so Clear runs on that
		// embedded copy.
		CPassword_Clear((CentralServer.CPassword*)((byte*)pThis + 36));
	}

	// Validate patterns
	internal static bool CServerDirectoryKeyData_Validate(CentralServer.CServerDirectoryKeyData* pThis)
	{
		// Returns true whatever the fields hold.
		return true;
	}

	// Identifiers
	internal static void CServerStorageDirectoryData_GetIdentifiers(CentralServer.CServerStorageDirectoryData* pThis, ATL.qr* Identifiers)
	{
		// Adds the id at offset 12 through fnr.
		fnr(Identifiers, *IntField(pThis, 12));
	}

	// Id
	internal static int CServerStorageDirectoryData_GetId(CentralServer.CServerStorageDirectoryData* pThis)
	{
		return *IntField(pThis, 12);
	}

	// Clear password
	internal static void CServerStorageDirectoryData_ClearPassword(CentralServer.CServerStorageDirectoryData* pThis)
	{
		// Here the embedded password is at offset 32, not the 36 used by the directory key and
		// server data.
		CPassword_Clear((CentralServer.CPassword*)((byte*)pThis + 32));
	}

	// Validate pattern
	internal static bool CServerStorageDirectoryData_Validate(CentralServer.CServerStorageDirectoryData* pThis)
	{
		// Returns true whatever the fields hold.
		return true;
	}

	// Small board description
	internal static void CServerData_GetSmallBoardDescription(CentralServer.CServerData* pThis, ATL.CComVariant* v)
	{
		// Passes the embedded field at offset 24 to ewh along with the variant.
		ewh((afp*)((byte*)pThis + 24), (ATL.CComVariantArray*)v);
	}

	// Clear password
	internal static void CServerData_ClearPassword(CentralServer.CServerData* pThis)
	{
		// Clears the embedded password at offset 36.
		CPassword_Clear((CentralServer.CPassword*)((byte*)pThis + 36));
	}

	// Validate pattern
	internal static bool CServerData_Validate(CentralServer.CServerData* pThis)
	{
		// Returns true whatever the fields hold.
		return true;
	}

	// Object type
	internal static int CServerData_GetObjectType(CentralServer.CServerData* pThis)
	{
		// Returns the constant 101 and reads no field of pThis.
		return 101;
	}

	// Comparison
	internal static bool CServerData_IsEqual(CentralServer.CServerData* pThis, int nResourceId)
	{
		// Checks offset 44 first, then 8 and 20. A match on any one returns true.
		if (*IntField(pThis, 44) == nResourceId)
			return true;

		if (*IntField(pThis, 8) == nResourceId)
			return true;

		return *IntField(pThis, 20) == nResourceId;
	}

	// Destructor
	internal static void CNtpServerData_Destroy(CentralServer.CNtpServerData* pThis)
	{
		// dve receives the address 16 bytes before the pointer stored at offset 4, so that pointer
		// must lie 16 bytes into the block dve expects.
		byte* pszAddress = *(byte**)((byte*)pThis + 4);
		dve(pszAddress - 16);
	}

	// Destructor
	internal static void CSyslogServerData_Destroy(CentralServer.CSyslogServerData* pThis)
	{
		// Follows the same steps as CNtpServerData_Destroy: the pointer at offset 4, moved back 16
		// bytes, goes to dve.
		byte* pszAddress = *(byte**)((byte*)pThis + 4);
		dve(pszAddress - 16);
	}

	// Destructor
	internal static void Destroy(ATL.aaa* pThis)
	{
		// Calls hjg first, then frees the pointer at offset 20 when it is set.
		hjg((ATL.aml*)pThis);
		void* pData = *PointerField(pThis, 20);
		if (pData != null)
		{
			free(pData);
		}
	}

	// Default constructor
	internal static CentralServer.CPosOverlayConfigData* CPosOverlayConfigData_Construct(CentralServer.CPosOverlayConfigData* pThis)
	{
		*DoubleField(pThis, 0) = 0.6;
		*DoubleField(pThis, 8) = 0d;
		*DoubleField(pThis, 16) = 0.3;
		*DoubleField(pThis, 24) = 1d;
		*IntField(pThis, 32) = 20;
		*IntField(pThis, 36) = 5;
		*IntField(pThis, 40) = -657931;
		// Sets defaults of four doubles (0.6, 0, 0.3, 1) at offsets 0 to 24 and three ints (20, 5,
		// -657931) at offsets 32 to 40.
		return pThis;
	}

	// Default constructor
	internal static CentralServer.CDewarpConfigData* CDewarpConfigData_Construct(CentralServer.CDewarpConfigData* pThis)
	{
		*IntField(pThis, 0) = 0;
		*IntField(pThis, 4) = 1;
		*IntField(pThis, 8) = 0;
		*DoubleField(pThis, 16) = 0.5;
		*DoubleField(pThis, 24) = 0.5;
		*DoubleField(pThis, 32) = 0.5;
		*DoubleField(pThis, 40) = 0.5;
		// Writes ints at offsets 0, 4 and 8 and leaves bytes 12 to 15 untouched. The four 0.5
		// doubles start at offset 16.
		return pThis;
	}

	// Destructor
	internal static void Destroy(ATL.aab* pThis)
	{
		// Frees the pointer at offset 0 only when it is set.
		void* pData = *PointerField(pThis, 0);
		if (pData != null)
		{
			free(pData);
		}
	}

	// Small board description
	internal static void CSourceData_GetSmallBoardDescription(CentralServer.CSourceData* pThis, ATL.CComVariant* v)
	{
		// The embedded field for the description is at offset 40 here, not the 24 used by most
		// other data types.
		ewe((afo*)((byte*)pThis + 40), (ATL.CComVariantArray*)v);
	}

	// Identifiers
	internal static void CSourceData_GetIdentifiers(CentralServer.CSourceData* pThis, ATL.qr* Identifiers)
	{
		// Adds the source id at offset 32 through fnr.
		fnr(Identifiers, *IntField(pThis, 32));
	}

	internal static int CSourceData_GetSourceId(CentralServer.CSourceData* pThis)
	{
		return *IntField(pThis, 32);
	}

	// Comparison
	internal static bool CSourceData_IsEqual(CentralServer.CSourceData* pThis, int nResourceId)
	{
		// Compares nine fields in this order: 32, 60, 68, 76, 84, 148, 144, 8, 20. For example, an
		// id stored only at offset 144 matches after the check at 148 fails. False comes only when
		// all nine differ.
		if (*IntField(pThis, 32) == nResourceId)
			return true;

		if (*IntField(pThis, 60) == nResourceId)
			return true;

		if (*IntField(pThis, 68) == nResourceId)
			return true;

		if (*IntField(pThis, 76) == nResourceId)
			return true;

		if (*IntField(pThis, 84) == nResourceId)
			return true;

		if (*IntField(pThis, 148) == nResourceId)
			return true;

		if (*IntField(pThis, 144) == nResourceId)
			return true;

		if (*IntField(pThis, 8) == nResourceId)
			return true;

		return *IntField(pThis, 20) == nResourceId;
	}

	// Construction
	internal static CentralServer.CChannelDigitalInputsData* CChannelDigitalInputsData_Construct(CentralServer.CChannelDigitalInputsData* pThis)
	{
		*IntField(pThis, 0) = 0;
		*IntField(pThis, 4) = 0;
		*IntField(pThis, 8) = 0;
		*IntField(pThis, 12) = 0;
		// Zeroes offsets 0 to 12, which fvx later receives through the destructor.
		return pThis;
	}

	// Destructor
	internal static void CChannelDigitalInputsData_Destroy(CentralServer.CChannelDigitalInputsData* pThis)
	{
		// CChannelDigitalInputsData_Destroy and Destroy(aac) both pass the object as an aod to
		// fvx.
		fvx((ATL.aod*)pThis);
	}

	// Destructor
	internal static void Destroy(ATL.aac* pThis)
	{
		fvx((ATL.aod*)pThis);
	}

	// Assignment
	internal static CentralServer.CSourceDatas* CSourceDatas_CopyFrom(CentralServer.CSourceDatas* pThis, CentralServer.CSourceDatas* SourceDatas)
	{
		if (pThis != SourceDatas)
		{
			// gtc is called with start 0 and count -1 before fxw copies. The guard stops a
			// self-copy from running gtc on its own source.
			gtc((ATL.aom*)pThis, 0u, -1);
			fxw((ATL.aom*)pThis, (ATL.aom*)SourceDatas);
		}
		return pThis;
	}

	// Destructor
	internal static void Destroy(aad* pThis)
	{
		// Destroy(aad) and Destroy(aae) both release through fxx on the object viewed as an aom.
		fxx((ATL.aom*)pThis);
	}

	// Destructor
	internal static void Destroy(ATL.aae* pThis)
	{
		fxx((ATL.aom*)pThis);
	}

	// Small board description
	internal static void CVcaCounterData_GetSmallBoardDescription(CentralServer.CVcaCounterData* pThis, ATL.CComVariant* v)
	{
		// Passes the embedded field at offset 24 to evy along with the variant.
		evy((afl*)((byte*)pThis + 24), (ATL.CComVariantArray*)v);
	}

	// Identifiers
	internal static void CVcaCounterData_GetIdentifiers(CentralServer.CVcaCounterData* pThis, ATL.qr* Identifiers)
	{
		// Adds the counter id at offset 28 through fnr.
		fnr(Identifiers, *IntField(pThis, 28));
	}

	// Counter id
	internal static int CVcaCounterData_GetCounterId(CentralServer.CVcaCounterData* pThis)
	{
		return *IntField(pThis, 28);
	}

	// Comparison
	internal static bool CVcaCounterData_IsEqual(CentralServer.CVcaCounterData* pThis, int nResourceId)
	{
		// Checks the counter id at 28 first, then offsets 8 and 20.
		if (*IntField(pThis, 28) == nResourceId)
			return true;

		if (*IntField(pThis, 8) == nResourceId)
			return true;

		return *IntField(pThis, 20) == nResourceId;
	}

	// Small board description
	internal static void CVariableData_GetSmallBoardDescription(CentralServer.CVariableData* pThis, ATL.CComVariant* v)
	{
		// Passes the embedded field at offset 24 to evw along with the variant.
		evw((afk*)((byte*)pThis + 24), (ATL.CComVariantArray*)v);
	}

	// Identifiers
	internal static void CVariableData_GetIdentifiers(CentralServer.CVariableData* pThis, ATL.qr* Identifiers)
	{
		// Adds the variable id at offset 28 through fnr.
		fnr(Identifiers, *IntField(pThis, 28));
	}

	// Variable id
	internal static int CVariableData_GetVariableId(CentralServer.CVariableData* pThis)
	{
		return *IntField(pThis, 28);
	}

	// Comparison
	internal static bool CVariableData_IsEqual(CentralServer.CVariableData* pThis, int nResourceId)
	{
		// Checks offsets 28, 8 and 20 in turn and returns true on the first match.
		if (*IntField(pThis, 28) == nResourceId)
			return true;

		if (*IntField(pThis, 8) == nResourceId)
			return true;

		return *IntField(pThis, 20) == nResourceId;
	}

	// Destructor
	internal static void CDeviceDigitalOutputsData_Destroy(CentralServer.CDeviceDigitalOutputsData* pThis)
	{
		// When the pointer at offset 0 is set, gtb receives it with the count at offset 4 before
		// the block is freed. A null pointer skips both calls.
		void* pData = *PointerField(pThis, 0);
		if (pData != null)
		{
			gtb(pData, (uint)*IntField(pThis, 4));
			free(*PointerField(pThis, 0));
		}
	}

	// Destructor
	internal static void Destroy(ATL.aah* pThis)
	{
		// Follows the same order as CDeviceDigitalOutputsData_Destroy: gtb with the count at
		// offset 4, then free.
		void* pData = *PointerField(pThis, 0);
		if (pData != null)
		{
			gtb(pData, (uint)*IntField(pThis, 4));
			free(*PointerField(pThis, 0));
		}
	}

	// Small board description
	internal static void CDeviceData_GetSmallBoardDescription(CentralServer.CDeviceData* pThis, ATL.CComVariant* v)
	{
		// Passes the embedded field at offset 24 to evu along with the variant.
		evu((afj*)((byte*)pThis + 24), (ATL.CComVariantArray*)v);
	}

	// Identifiers
	internal static void CDeviceData_GetIdentifiers(CentralServer.CDeviceData* pThis, ATL.qr* Identifiers)
	{
		// Adds the device id at offset 32 through fnr.
		fnr(Identifiers, *IntField(pThis, 32));
	}

	// Id
	internal static int CDeviceData_GetId(CentralServer.CDeviceData* pThis)
	{
		return *IntField(pThis, 32);
	}

	// Clear password
	internal static void CDeviceData_ClearPassword(CentralServer.CDeviceData* pThis)
	{
		// The embedded password is at offset 52 in this structure.
		CPassword_Clear((CentralServer.CPassword*)((byte*)pThis + 52));
	}

	// Validate patterns
	internal static bool CDeviceData_Validate(CentralServer.CDeviceData* pThis)
	{
		// Returns true whatever the fields hold.
		return true;
	}

	// Comparison
	internal static bool CDeviceData_IsEqual(CentralServer.CDeviceData* pThis, int nResourceId)
	{
		// Checks the device id at 32, then offsets 8 and 20.
		if (*IntField(pThis, 32) == nResourceId)
			return true;

		if (*IntField(pThis, 8) == nResourceId)
			return true;

		return *IntField(pThis, 20) == nResourceId;
	}

	// Assignment
	internal static CentralServer.CResourceData* CResourceData_Assign(CentralServer.CResourceData* pThis, CentralServer.CResourceData* pOther)
	{
		*IntField(pThis, 4) = *IntField(pOther, 4);
		*IntField(pThis, 8) = *IntField(pOther, 8);
		*IntField(pThis, 12) = *IntField(pOther, 12);
		// Copies the ints at 4, 8, 12 and 20 directly, while the embedded object at 16 goes
		// through dpj. Offset 0 is not copied.
		dpj((ATL.ob*)((byte*)pThis + 16), (ATL.ob*)((byte*)pOther + 16));
		*IntField(pThis, 20) = *IntField(pOther, 20);
		return pThis;
	}

	// Assignment
	internal static CentralServer.IResourceData* IResourceData_Assign(CentralServer.IResourceData* pThis, CentralServer.IResourceData* pOther)
	{
		// Returns pThis and copies nothing from pOther.
		return pThis;
	}

	// Assignment
	internal static CentralServer.IObjectData* IObjectData_Assign(CentralServer.IObjectData* pThis, CentralServer.IObjectData* pOther)
	{
		// Returns pThis and copies nothing from pOther.
		return pThis;
	}

	// Small board description
	internal static void CUserData_GetSmallBoardDescription(CentralServer.CUserData* pThis, ATL.CComVariant* v)
	{
		// Passes the embedded field at offset 24 to evs along with the variant.
		evs((afi*)((byte*)pThis + 24), (ATL.CComVariantArray*)v);
	}

	// Clear password
	internal static void CUserData_ClearPassword(CentralServer.CUserData* pThis)
	{
		// The embedded password is at offset 28 in this structure.
		CPassword_Clear((CentralServer.CPassword*)((byte*)pThis + 28));
	}

	// Validate patterns
	internal static bool CUserData_Validate(CentralServer.CUserData* pThis)
	{
		// Returns true whatever the fields hold.
		return true;
	}

	// Identifiers
	internal static void CRelationData_GetIdentifiers(CentralServer.CRelationData* pThis, ATL.qr* Identifiers)
	{
		// Adds two identifiers, offset 8 then offset 12. Offset 8 is the value
		// CRelationData_GetResource1Id returns.
		fnr(Identifiers, *IntField(pThis, 8));
		fnr(Identifiers, *IntField(pThis, 12));
	}

	// Resource 1 id
	internal static int CRelationData_GetResource1Id(CentralServer.CRelationData* pThis)
	{
		return *IntField(pThis, 8);
	}

	// Identifiers
	internal static void CBinaryData_GetIdentifiers(CentralServer.CBinaryData* pThis, ATL.qr* Identifiers)
	{
		// Adds the binary id at offset 8 through fnr.
		fnr(Identifiers, *IntField(pThis, 8));
	}

	// Binary id
	internal static int CBinaryData_GetBinaryId(CentralServer.CBinaryData* pThis)
	{
		return *IntField(pThis, 8);
	}

	// Small board description
	internal static void CRecordingProfileData_GetSmallBoardDescription(CentralServer.CRecordingProfileData* pThis, ATL.CComVariant* v)
	{
		// Passes the embedded field at offset 24 to euw along with the variant.
		euw((aff*)((byte*)pThis + 24), (ATL.CComVariantArray*)v);
	}
}
