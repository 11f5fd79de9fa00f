/*
 * Declares the native entry points that code in this partial class calls. They cover Win32 kernel,
 * registry, shell path, COM variant and safe-array, security descriptor and resource functions, C
 * runtime allocation, formatting and exception support, and a set of routines that take
 * CArchiveBackupSession pointers. No method has a managed body. Most are bound through DllImport,
 * and the rest are native methods whose signatures are used exactly as declared. The static fields
 * are marked FixedAddressValueType, so each one keeps a single address that does not move. Callers
 * own every pointer they pass and must follow each native function's size and pairing rules.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using ATL;
using std;
using b;
using Encryption;
using Quanelin.ArchiveBackup.Native;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType pins this static so its address stays fixed for its lifetime and
    /// native code can keep a pointer to it. This field and __onexitbegin_app_domain are typed as
    /// pointers into a block of parameterless function pointers, and __exit_list_size_app_domain
    /// holds a count. The three must be kept consistent: a range walked from begin to end has to
    /// stay inside the counted size.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// An untyped pointer at a fixed address. Nothing shown here reads or writes it, so its meaning
    /// rests on the code that does.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* ics;
    /// <summary>
    /// A pinned int; like the other fields here, it can be handed to native code by address.
    /// </summary>
    [FixedAddressValueType]
    internal static int ict;
    /// <summary>
    /// An unsigned 64-bit count that sits beside the begin and end function-pointer fields. Being
    /// ulong, it cannot go negative, so a subtraction that underflows would wrap to a huge value
    /// rather than a negative one.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;
    /// <summary>
    /// Start of the function-pointer range whose end is held in __onexitend_app_domain. When both
    /// point at the same slot, the range holds no entries.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// A pinned int whose use is not shown in this declaration list.
    /// </summary>
    [FixedAddressValueType]
    internal static int ids;
    /// <summary>
    /// Progress values at fixed addresses (idu, idw, iee and ieg). Because the attribute pins them,
    /// native code may keep pointers to these structs across calls without the runtime relocating
    /// them.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress idu;
    [FixedAddressValueType]
    internal static Progress idw;
    /// <summary>
    /// A pinned int. It is declared next to ied but is otherwise independent of it.
    /// </summary>
    [FixedAddressValueType]
    internal static int ieb;
    /// <summary>
    /// A pinned bool. It is a one-byte field, which matters if native code reads it as a wider
    /// BOOL.
    /// </summary>
    [FixedAddressValueType]
    internal static bool ied;
    /// <summary>
    /// Another pinned Progress field; the same address-stability reasoning as for idu applies.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress iee;
    /// <summary>
    /// Last of the four pinned Progress fields.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress ieg;

    /// <summary>
    /// DecodePointer reverses EncodePointer, turning an encoded value back into the raw pointer.
    /// The ReliabilityContract states that it will not corrupt state and succeeds, so it may be
    /// called inside a constrained execution region. Any pointer stored through EncodePointer must
    /// pass through here before it is called or dereferenced.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    /// <summary>
    /// EncodePointer scrambles a pointer with a per-process secret, so a stored value is not a
    /// usable address until DecodePointer restores it. Encoding and decoding must happen in the
    /// same process; an encoded value written to disk or sent to another process cannot be decoded
    /// there.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Zeroes param1 bytes starting at param0 and returns param0. Unlike a plain fill, this zeroing
    /// is not removed by the optimizer even when the buffer is never read again. That makes it the
    /// call to use on buffers that held sensitive material before they are freed.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* RtlSecureZeroMemory(void* param0, ulong param1);

    /// <summary>
    /// A native routine that takes a critical section pointer and two uint values and returns an
    /// int. The critical section must be valid memory that outlives every use.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int nje(_RTL_CRITICAL_SECTION* param0, uint param1, uint param2);

    /// <summary>
    /// Native routines on a CAtlComModule pointer. This one returns a CAtlComModule pointer, and
    /// the next two return nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CAtlComModule* njf(CAtlComModule* param0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void njg(CAtlComModule* param0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void njh(CAtlComModule* param0);

    /// <summary>
    /// Takes an _InstanceHelper.CData pointer and an int pointer that it may write through, and
    /// returns an int.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int nji(_InstanceHelper.CData* param0, int* param1);

    /// <summary>
    /// A CRT routine that reports an invalid argument and does not return to the caller, so code
    /// placed after a call to it never runs.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    /// <summary>
    /// Allocates _Size bytes aligned to _Alignment, which must be a power of two (for example 16 or
    /// 64); it returns null on failure. The block must be released with _aligned_free, not free,
    /// because the aligned pointer is offset from the block the heap actually handed out.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _aligned_malloc(ulong _Size, ulong _Alignment);

    /// <summary>
    /// Writes the current high-resolution counter into the _LARGE_INTEGER and returns nonzero on
    /// success. Subtracting two readings gives elapsed ticks; for example 1,500,000 minus 1,000,000
    /// is 500,000 ticks. Turning ticks into seconds needs the counter's frequency.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int QueryPerformanceCounter(_LARGE_INTEGER* lpPerformanceCount);

    /// <summary>
    /// Releases a block from _aligned_malloc. A null argument does nothing.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _aligned_free(void* _Block);
    /// <summary>
    /// The following routines all take a CArchiveBackupSession pointer as their first argument.
    /// That session object must stay alive and unmoved for the whole call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void njl(CArchiveBackupSession* param0);
    /// <summary>
    /// Takes a session and a CSessionProgress pointer and returns a CSessionProgress pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CSessionProgress* njm(CArchiveBackupSession* param0, CSessionProgress* param1);

    /// <summary>
    /// The session routines that take cr pointers read from or write to caller-owned memory. Each
    /// cr pointer must stay valid until the call returns.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void njn(CArchiveBackupSession* param0, cr* param1);

    /// <summary>
    /// Takes a session and a cr pointer and returns a cr pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cr* njo(CArchiveBackupSession* param0, cr* param1);

    /// <summary>
    /// njp, njq, njr and njs take only the session pointer and return nothing, so any result is
    /// reflected in the session's own state.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void njp(CArchiveBackupSession* param0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void njq(CArchiveBackupSession* param0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void njr(CArchiveBackupSession* param0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void njs(CArchiveBackupSession* param0);

    /// <summary>
    /// Takes a session and two cr pointers. nju has the same shape.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void njt(CArchiveBackupSession* param0, cr* param1, cr* param2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void nju(CArchiveBackupSession* param0, cr* param1, cr* param2);

    /// <summary>
    /// The trailing bool is marshaled as UnmanagedType.U1, meaning a single byte. The native side
    /// must declare it as a one-byte bool, not a four-byte BOOL, or the arguments will not line up.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void njv(CArchiveBackupSession* param0, cr* param1, cr* param2, [MarshalAs(UnmanagedType.U1)] bool param3);

    /// <summary>
    /// Same shape as njv: a session, two cr pointers and a one-byte bool.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void njw(CArchiveBackupSession* param0, cr* param1, cr* param2, [MarshalAs(UnmanagedType.U1)] bool param3);

    /// <summary>
    /// Takes a session, three cr pointers and two doubles; the doubles are passed by value.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void njx(CArchiveBackupSession* param0, cr* param1, cr* param2, cr* param3, double param4, double param5);

    /// <summary>
    /// Takes a session and one cr pointer, as do nka and nkb.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void njy(CArchiveBackupSession* param0, cr* param1);

    /// <summary>
    /// Takes a session pointer and a Cipher value passed by value, not by pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void njz(CArchiveBackupSession* param0, Cipher param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void nka(CArchiveBackupSession* param0, cr* param1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void nkb(CArchiveBackupSession* param0, cr* param1);
    /// <summary>
    /// Takes a session and an oe pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void nkc(CArchiveBackupSession* param0, oe* param1);

    /// <summary>
    /// Takes a session and three cr pointers.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void nkd(CArchiveBackupSession* param0, cr* param1, cr* param2, cr* param3);

    /// <summary>
    /// Takes only the session pointer and returns nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void nke(CArchiveBackupSession* param0);

    /// <summary>
    /// Takes a session pointer and returns a session pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CArchiveBackupSession* nkf(CArchiveBackupSession* param0);

    /// <summary>
    /// The return value is marshaled as a one-byte bool (U1), so the native function must return a
    /// single-byte boolean. The function takes four cr pointers and no session.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool nkg(cr* param0, cr* param1, cr* param2, cr* param3);

    /// <summary>
    /// Fills the _GUID with a new value and returns an HRESULT. A negative result means the GUID
    /// was not written and must not be used.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CoCreateGuid(_GUID* pguid);

    /// <summary>
    /// Reads a security descriptor's control flags and revision into the two out pointers. Among
    /// other things, the control flags tell whether the descriptor is in self-relative or absolute
    /// form.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetSecurityDescriptorControl(void* pSecurityDescriptor, ushort* pControl, uint* lpdwRevision);

    /// <summary>
    /// Returns the byte length of a valid security descriptor. For a self-relative descriptor, this
    /// is the number of bytes needed to copy it whole.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetSecurityDescriptorLength(void* pSecurityDescriptor);

    /// <summary>
    /// Converts an absolute descriptor into self-relative form in a caller buffer. The usual
    /// pattern is two calls. The first call, with a too-small buffer, fails and stores the needed
    /// size in lpdwBufferLength; the second call uses a buffer of that size.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MakeSelfRelativeSD(void* pAbsoluteSecurityDescriptor, void* pSelfRelativeSecurityDescriptor, uint* lpdwBufferLength);

    /// <summary>
    /// Reports whether a SACL is present and, if so, stores a pointer into the descriptor's own
    /// memory. That pointer is valid only while the descriptor is.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetSecurityDescriptorSacl(void* pSecurityDescriptor, int* lpbSaclPresent, _ACL** pSacl, int* lpbSaclDefaulted);

    /// <summary>
    /// Same pattern as the SACL query. A DACL that is present but null is different from one that
    /// is absent, so both the present flag and the pointer must be checked.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetSecurityDescriptorDacl(void* pSecurityDescriptor, int* lpbDaclPresent, _ACL** pDacl, int* lpbDaclDefaulted);

    /// <summary>
    /// Returns a pointer to the group SID inside the descriptor, not a copy. GroupDefaulted reports
    /// how the group was set.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetSecurityDescriptorGroup(void* SecurityDescriptor, void** Group, int* GroupDefaulted);

    /// <summary>
    /// Returns a pointer to the owner SID inside the descriptor; it stays valid only as long as the
    /// descriptor does.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetSecurityDescriptorOwner(void* pSecurityDescriptor, void** pOwner, int* lpbOwnerDefaulted);

    /// <summary>
    /// Returns nonzero when the two SIDs match. Both SIDs must be valid.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EqualSid(void* pSid1, void* pSid2);

    /// <summary>
    /// Returns a pointer to the SID's sub-authority count byte. Valid indexes for
    /// GetSidSubAuthority run from 0 to this count minus 1; a count of 4 allows indexes 0 to 3.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte* GetSidSubAuthorityCount(void* pSid);

    /// <summary>
    /// Validates a SID's structure. GetLengthSid and CopySid should only be given SIDs that pass
    /// this check.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int IsValidSid(void* pSid);

    /// <summary>
    /// Returns the SID's length in bytes. The result is meaningful only for a valid SID.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetLengthSid(void* pSid);

    /// <summary>
    /// Copies a SID into a destination buffer of nDestinationSidLength bytes. That length must be
    /// at least GetLengthSid of the source, or the copy fails.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CopySid(uint nDestinationSidLength, void* pDestinationSid, void* pSourceSid);

    /// <summary>
    /// Returns a pointer to sub-authority nSubAuthority of the SID. The index is not bounds-checked
    /// against GetSidSubAuthorityCount, so the caller must stay below that count.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint* GetSidSubAuthority(void* pSid, uint nSubAuthority);

    /// <summary>
    /// Creates a second handle to the same object, possibly in another process. The new handle must
    /// be closed separately with CloseHandle.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DuplicateHandle(void* hSourceProcessHandle, void* hSourceHandle, void* hTargetProcessHandle, void** lpTargetHandle, uint dwDesiredAccess, int bInheritHandle, uint dwOptions);

    /// <summary>
    /// Maps a view of a file mapping. The 64-bit offset is split into high and low halves; an
    /// offset of 0x100000000 becomes high 1 and low 0. The offset must be a multiple of the
    /// allocation granularity. A null lpBaseAddress lets the system choose where the view goes.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* MapViewOfFileEx(void* hFileMappingObject, uint dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, ulong dwNumberOfBytesToMap, void* lpBaseAddress);

    /// <summary>
    /// Releases the lock taken by SafeArrayAccessData. Each successful access must be matched by
    /// exactly one unaccess, or the array stays locked and cannot be destroyed.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SafeArrayUnaccessData(tagSAFEARRAY* psa);

    /// <summary>
    /// Locks the array and returns a pointer to its element data. The pointer is valid only until
    /// the matching SafeArrayUnaccessData.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SafeArrayAccessData(tagSAFEARRAY* psa, void** ppvData);

    /// <summary>
    /// Dimension indexes here start at 1. The element count of a dimension is UBound minus LBound
    /// plus 1, so LBound 0 and UBound 9 give 10 elements, and UBound below LBound means an empty
    /// dimension.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SafeArrayGetUBound(tagSAFEARRAY* psa, uint nDim, int* plUbound);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SafeArrayGetLBound(tagSAFEARRAY* psa, uint nDim, int* plLbound);

    /// <summary>
    /// Returns the array's number of dimensions, which is the highest valid nDim for the bound
    /// queries.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SafeArrayGetDim(tagSAFEARRAY* psa);

    /// <summary>
    /// Creates an array of variant type vt with cDims dimensions. rgsabound must point to cDims
    /// bound entries, and the function returns null on failure.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe tagSAFEARRAY* SafeArrayCreate(ushort vt, uint cDims, tagSAFEARRAYBOUND* rgsabound);

    /// <summary>
    /// Returns a pseudo-handle for the current process, which does not need CloseHandle. Passing it
    /// to DuplicateHandle yields a real handle.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GetCurrentProcess();

    /// <summary>
    /// Sends a null-terminated wide string to an attached debugger. When no debugger is listening,
    /// it has no visible effect.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void OutputDebugStringW(char* lpOutputString);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetCurrentProcessId();

    /// <summary>
    /// Fills the structure with local time, which depends on the machine's time zone settings.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void GetLocalTime(_SYSTEMTIME* lpSystemTime);

    /// <summary>
    /// Counts the bytes before the terminating null of an ANSI string, so the count excludes the
    /// terminator.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int lstrlenA(sbyte* lpString);

    /// <summary>
    /// Writes a folder path into pszPath, which must hold at least MAX_PATH (260) characters. It
    /// returns an HRESULT, not a Win32 error code.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SHGetFolderPathW(HWND__* hwnd, int csidl, void* hToken, uint dwFlags, char* pszPath);

    /// <summary>
    /// Opens a registry subkey and stores the handle in phkResult. A successful open must be paired
    /// with RegCloseKey.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegOpenKeyW(HKEY__* hKey, char* lpSubKey, HKEY__** phkResult);

    /// <summary>
    /// Writes the file size as a 64-bit value. This avoids the split high and low halves of the
    /// older size call.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetFileSizeEx(void* hFile, _LARGE_INTEGER* lpFileSize);

    /// <summary>
    /// Writes from a buffer to a file. With a null lpOverlapped the call is synchronous, and
    /// lpNumberOfBytesWritten may be less than nNumberOfBytesToWrite, so callers that need a full
    /// write must loop on the remainder.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WriteFile(void* hFile, void* lpBuffer, uint nNumberOfBytesToWrite, uint* lpNumberOfBytesWritten, _OVERLAPPED* lpOverlapped);

    /// <summary>
    /// Moves or renames a file. dwFlags controls behavior such as replacing an existing target. It
    /// returns zero on failure, with the reason available from the last error.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MoveFileExW(char* lpExistingFileName, char* lpNewFileName, uint dwFlags);

    /// <summary>
    /// Returns a pointer to the first wMatch in the string, or null if the character does not
    /// occur.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* StrChrW(char* pString, [MarshalAs(UnmanagedType.U2)] char wMatch);

    /// <summary>
    /// Returns a pseudo-handle for the calling thread. It means the current thread wherever it is
    /// used, so it cannot identify this thread to another thread.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GetCurrentThread();

    /// <summary>
    /// Returns an HRESULT and stores a newly allocated description string. That string must be
    /// freed with LocalFree even when it is empty.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetThreadDescription(void* hThread, char** ppszThreadDescription);

    /// <summary>
    /// Parses an integer from the string into piRet. dwFlags selects extra accepted forms such as
    /// hexadecimal, and the result is nonzero on success.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int StrToIntExW(char* pszString, int dwFlags, int* piRet);

    /// <summary>
    /// Returns the process command line. The buffer belongs to the process and must not be freed or
    /// written to.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* GetCommandLineW();
    /// <summary>
    /// Formats into a wide buffer of _BufferCount characters. When the output does not fit, it
    /// returns -1 and may leave the buffer without a terminating null, so callers must terminate it
    /// themselves.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _vsnwprintf(char* _Buffer, ulong _BufferCount, char* _Format, sbyte* _ArgList);

    /// <summary>
    /// The narrow-character twin of _vsnwprintf, with the same truncation behavior: -1 on overflow
    /// and possibly no terminator.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _vsnprintf(sbyte* _DstBuf, ulong _DstSize, sbyte* _Format, sbyte* _ArgList);

    /// <summary>
    /// Replaces any existing extension, or adds one. The buffer must have room for the longer
    /// result within MAX_PATH.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PathRenameExtensionW(char* pszPath, char* pszExt);

    /// <summary>
    /// Strips the extension in place by writing a null over its dot.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PathRemoveExtensionW(char* pszPath);

    /// <summary>
    /// Returns a pointer into the same buffer at the start of the file name. It allocates nothing,
    /// so the result is valid only as long as pPath is.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* PathFindFileNameW(char* pPath);

    /// <summary>
    /// Joins the directory and file into pszDest, which must hold MAX_PATH characters. It returns
    /// null on failure.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* PathCombineW(char* pszDest, char* pszDir, char* pszFile);

    /// <summary>
    /// Appends pMore to pszPath, adding a backslash between them if needed. The buffer must hold
    /// MAX_PATH characters.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PathAppendW(char* pszPath, char* pMore);

    /// <summary>
    /// Adds pszExt only when the path has no extension, so a path that already has one is left
    /// unchanged.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PathAddExtensionW(char* pszPath, char* pszExt);

    /// <summary>
    /// Adds a trailing backslash if there is none. It returns a pointer to the new terminator, or
    /// null when the buffer is full.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* PathAddBackslashW(char* pszPath);

    /// <summary>
    /// Creates or opens a named mutex. If the name already exists, it returns a handle to the
    /// existing mutex, and GetLastError reports ERROR_ALREADY_EXISTS. Checking that error is how a
    /// caller learns it was not the first creator.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CreateMutexW(_SECURITY_ATTRIBUTES* lpMutexAttributes, int bInitialOwner, char* lpName);

    /// <summary>
    /// Lowercases the string in place and returns the same pointer.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* CharLowerW(char* lpsz);

    /// <summary>
    /// Returns the process default heap. It must never be passed to HeapDestroy.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GetProcessHeap();

    /// <summary>
    /// Safe formatting through the CRT's common entry point. The options value normally comes from
    /// __local_stdio_printf_options, and on overflow this _s variant treats the call as an error
    /// instead of truncating silently.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __stdio_common_vswprintf_s(ulong _Options, char* _Buffer, ulong _BufferCount, char* _Format, __crt_locale_pointers* _Locale, sbyte* _ArgList);

    /// <summary>
    /// Non-_s form of the same entry point. Its return value follows the options passed, so
    /// truncation has to be detected from that result.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __stdio_common_vswprintf(ulong _Options, char* _Buffer, ulong _BufferCount, char* _Format, __crt_locale_pointers* _Locale, sbyte* _ArgList);

    /// <summary>
    /// Returns nonzero when the wide character is whitespace.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int iswspace(ushort _C);

    /// <summary>
    /// Returns the usable size of a heap block, which can be larger than the size originally
    /// requested.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong HeapSize(void* hHeap, uint dwFlags, void* lpMem);

    /// <summary>
    /// Resizes a heap block. On failure it returns null and leaves the original block allocated and
    /// unchanged, so the old pointer must be kept until success is known.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* HeapReAlloc(void* hHeap, uint dwFlags, void* lpMem, ulong dwBytes);

    /// <summary>
    /// Frees a block on the heap it came from. Freeing on a different heap is not allowed.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int HeapFree(void* hHeap, uint dwFlags, void* lpMem);

    /// <summary>
    /// Allocates from the given heap. Without exception flags it returns null on failure.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* HeapAlloc(void* hHeap, uint dwFlags, ulong dwBytes);

    /// <summary>
    /// Destroys a private heap along with every block in it, so no pointer into that heap may be
    /// used afterward.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int HeapDestroy(void* hHeap);
    /// <summary>
    /// The nothrow form of allocation: it returns null instead of throwing when memory runs out.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(ulong param0, nothrow_t* param1);

    /// <summary>
    /// Returns the calling thread's numeric id, which is unique among running threads but may be
    /// reused after a thread ends.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetCurrentThreadId();

    /// <summary>
    /// Removes a window class. It fails while any window of that class still exists.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int UnregisterClassW(char* lpClassName, HINSTANCE__* hInstance);
    /// <summary>
    /// Has the same parameter shape as the nothrow allocation above, a size plus a nothrow_t
    /// pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* nkh(ulong param0, nothrow_t* param1);

    /// <summary>
    /// Writes the module path into lpFilename. A return value equal to nSize means the path was
    /// truncated, so a larger buffer is needed.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetModuleFileNameW(HINSTANCE__* hModule, char* lpFilename, uint nSize);

    /// <summary>
    /// Reads a registry value. lpcbData is in bytes and includes any terminator. Calling with null
    /// lpData first returns the size needed for a second call.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegQueryValueExW(HKEY__* hKey, char* lpValueName, uint* lpReserved, uint* lpType, byte* lpData, uint* lpcbData);

    /// <summary>
    /// Closes a key opened with RegOpenKeyW. Each open needs exactly one close.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegCloseKey(HKEY__* hKey);

    /// <summary>
    /// Steps to the next character position. At the terminating null it stays in place.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* CharNextW(char* lpsz);

    /// <summary>
    /// Opens or creates a file. Failure returns INVALID_HANDLE_VALUE, which is -1, not null, so a
    /// null check alone will not detect it.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CreateFileW(char* lpFileName, uint dwDesiredAccess, uint dwShareMode, _SECURITY_ATTRIBUTES* lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, void* hTemplateFile);

    /// <summary>
    /// Closes a kernel handle. Pseudo-handles from GetCurrentProcess or GetCurrentThread do not
    /// need it.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CloseHandle(void* hObject);

    /// <summary>
    /// Converts the source variant to type vt into pvargDest. Source and destination may be the
    /// same variant for an in-place conversion.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int VariantChangeType(tagVARIANT* pvargDest, tagVARIANT* pvarSrc, ushort wFlags, ushort vt);

    /// <summary>
    /// Clears the destination first and then makes a deep copy, so the destination must already be
    /// initialized.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int VariantCopy(tagVARIANT* pvargDest, tagVARIANT* pvargSrc);

    /// <summary>
    /// Frees whatever the variant owns, such as a BSTR, and marks it empty. It must be called
    /// before the variant's memory is reused.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int VariantClear(tagVARIANT* pvarg);

    /// <summary>
    /// Sets a variant to empty without freeing anything. It belongs on fresh memory, not on a
    /// variant that already holds data.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void VariantInit(tagVARIANT* pvarg);

    /// <summary>
    /// Allocates a BSTR holding len bytes copied from psz. The result must be freed with
    /// SysFreeString.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* SysAllocStringByteLen(sbyte* psz, uint len);

    /// <summary>
    /// Returns the BSTR length in bytes, not characters, excluding the terminator; a 5-character
    /// string gives 10.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SysStringByteLen(char* bstr);

    /// <summary>
    /// Writes the GUID in brace form. It needs at least 39 characters, including the terminator,
    /// and returns 0 if cchMax is smaller.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int StringFromGUID2(_GUID* rguid, char* lpsz, int cchMax);

    /// <summary>
    /// Converts the system time to a variant date stored as a double. It returns zero when the time
    /// cannot be converted.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SystemTimeToVariantTime(_SYSTEMTIME* lpSystemTime, double* pvtime);

    /// <summary>
    /// Returns a pointer to the CRT's printf option flags. This is the value passed as _Options to
    /// the __stdio_common routines.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong* __local_stdio_printf_options();

    /// <summary>
    /// Takes a CAtlBaseModule pointer and an int and returns a module instance handle.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* nki(CAtlBaseModule* param0, int param1);

    /// <summary>
    /// Note the argument order: the Ex form takes type then name, while FindResourceW below takes
    /// name then type. Swapping them silently finds nothing.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HRSRC__* FindResourceExW(HINSTANCE__* hModule, char* lpType, char* lpName, ushort wLanguage);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HRSRC__* FindResourceW(HINSTANCE__* hModule, char* lpName, char* lpType);

    /// <summary>
    /// Returns the resource's size in bytes, which bounds how far the LockResource pointer may be
    /// read.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SizeofResource(HINSTANCE__* hModule, HRSRC__* hResInfo);

    /// <summary>
    /// Returns a pointer to the resource bytes. The memory belongs to the module and stays valid
    /// while it is loaded, so it is never freed.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LockResource(void* hResData);

    /// <summary>
    /// Loads the resource found by FindResource*. The result is passed to LockResource to get the
    /// data pointer.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LoadResource(HINSTANCE__* hModule, HRSRC__* hResInfo);

    /// <summary>
    /// Deletes a critical section. No thread may own it or wait on it at that point, and it must
    /// not be entered afterward.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

    /// <summary>
    /// Every EnterCriticalSection must be matched by exactly one LeaveCriticalSection on the same
    /// thread.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

    /// <summary>
    /// Blocks until the calling thread owns the section. The owning thread may re-enter, but then
    /// it must leave as many times as it entered.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);
    /// <summary>
    /// Copies _Size bytes and handles overlapping source and destination correctly.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* _Dst, void* _Src, ulong _Size);

    /// <summary>
    /// Counts are in wide characters, not bytes. It returns an errno value, nonzero when _MaxCount
    /// exceeds _SizeInWords.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wmemcpy_s(char* _Dst, ulong _SizeInWords, char* _Src, ulong _MaxCount);

    /// <summary>
    /// Returns the calling thread's last Win32 error. It is meaningful only right after a call that
    /// documents setting it.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();

    /// <summary>
    /// Raises a structured exception carrying nNumberOfArguments values from lpArguments.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RaiseException(uint dwExceptionCode, uint dwExceptionFlags, uint nNumberOfArguments, ulong* lpArguments);

    /// <summary>
    /// Allocates a BSTR copy of the null-terminated string. It returns null on failure.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* SysAllocString(char* bstr);

    /// <summary>
    /// Frees a BSTR. A null argument is allowed.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SysFreeString(char* bstr);

    /// <summary>
    /// Reports an invalid argument to the CRT handler. Unlike the noreturn form, it may return to
    /// the caller.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo();

    /// <summary>
    /// Converts wide text to a multibyte code page. Calling with cchMultiByte 0 returns the needed
    /// size. A cchWideChar of -1 means the input is null-terminated, and the terminator is then
    /// counted in the result.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideCharToMultiByte(uint CodePage, uint dwFlags, char* lpWideCharStr, int cchWideChar, sbyte* lpMultiByteStr, int cchMultiByte, sbyte* lpDefaultChar, int* lpUsedDefaultChar);

    /// <summary>
    /// Allocates _Size bytes, uninitialized. It returns null on failure.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* malloc(ulong _Size);

    /// <summary>
    /// Resizes a block. On failure it returns null and the old block stays valid, so the original
    /// pointer must not be overwritten before checking.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* realloc(void* _Block, ulong _Size);

    /// <summary>
    /// Returns the characters copied, excluding the terminator. If the buffer is too small it
    /// returns the size needed including the terminator, and it returns 0 when the variable is
    /// absent.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetEnvironmentVariableW(char* lpName, char* lpBuffer, uint nSize);

    /// <summary>
    /// Returns a pointer to this thread's errno value.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int* _errno();

    /// <summary>
    /// Takes a single untyped pointer and returns nothing. An overload taking a pointer and a size
    /// follows further down.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void nkj(void* param0);

    /// <summary>
    /// The throwing form of allocation: it raises an exception instead of returning null when
    /// memory runs out.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(ulong param0);

    /// <summary>
    /// Allocates _Count times _Size bytes, zero-filled. If that product overflows, it returns null
    /// instead of a short block.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* calloc(ulong _Count, ulong _Size);

    /// <summary>
    /// __CxxRegisterExceptionObject, __CxxUnregisterExceptionObject, __CxxDetectRethrow,
    /// __CxxQueryExceptionSize and __CxxExceptionFilter are C++ runtime hooks for catching native
    /// exceptions. A register call must be matched by an unregister.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* _PExcept, int _FrameCheck);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* _PExcept);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* _PExcept, void* _RN);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* _ExceptionPointers, void* _PType, int _CatchableObjectCount, void* _Arg4);

    /// <summary>
    /// Deep-copies the exception message data from _From to _To. The copy must later be released
    /// with __std_exception_destroy.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* _From, __std_exception_data* _To);

    /// <summary>
    /// Throws a native C++ exception described by _ThrowInfo; control does not return to the
    /// caller.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* _Object, _s__ThrowInfo* _ThrowInfo);

    /// <summary>
    /// Frees a malloc, calloc or realloc block. A null argument does nothing.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void free(void* _Block);

    /// <summary>
    /// Takes a pointer and a size and returns nothing; it is an overload of nkj.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void nkj(void* param0, ulong param1);

    /// <summary>
    /// Releases message data owned by the exception data.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* _Data);

    /// <summary>
    /// Sized deallocation: param1 must be the size that was requested when the block was allocated.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* param0, ulong param1);

    /// <summary>
    /// Releases an exception pointer. Each copy made by __ExceptionPtrCopy needs its own destroy.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrDestroy(void* _Ep);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrCopy(void* _Ep, void* _Es);

    /// <summary>
    /// Decides during unwinding whether the exception is handled or passed on.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* _PExPtrs);

    /// <summary>
    /// Ends the process through the C++ termination handler.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    /// <summary>
    /// _Init_thread_lock, unlock, wait and notify coordinate one-time initialization of a static
    /// shared across threads. A waiting thread is woken by notify once the initializing thread
    /// finishes.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_wait(uint param0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_notify();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_unlock();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_lock();

    /// <summary>
    /// Returns an identifier for the current fiber.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// Runs the CRT exit handlers and flushes streams without ending the process.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    /// <summary>
    /// Suspends the thread for dwMilliseconds; a value of 0 gives up the rest of the time slice.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint dwMilliseconds);

    /// <summary>
    /// Ends the process immediately, without running exit handlers.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    /// <summary>
    /// Sets up the buffer-overrun check value. It must run before any function guarded by that
    /// check returns.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();
}
