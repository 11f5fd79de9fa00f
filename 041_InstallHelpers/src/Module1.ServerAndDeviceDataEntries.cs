/*
 * Converts native record fields to and from variant values, and manages several native arrays that
 * keep a buffer pointer in their first 32-bit slot and an element count in their second. Most
 * per-field helpers only forward an entry pointer and a variant to a shared routine such as dxo,
 * ijs, hzh or dxp. Others reinterpret a record and the variant as other pointer types for a paired
 * hg* routine. The array helpers work together: an initializer zeroes the four header slots, an
 * append or copy routine calls a sizing routine and then walks the elements with a fixed byte
 * stride, and a release routine runs per-element cleanup before handing the buffer to the C
 * runtime free. Element strides of 76, 120, 16, 4, 52 and 288 bytes are hard-coded per record
 * type, so they must match the native layouts.
 */
using System;
using System.Xml.Schema;
using System.Runtime.InteropServices;
using System.Security;

	internal partial class Module1
	{
		/// <summary>
		/// Binds the C runtime free from msvcrt.dll with the cdecl convention; every buffer
		/// released in this class goes through it, so those buffers must come from the same
		/// runtime's allocator.
		/// </summary>
		[DllImport("msvcrt.dll", EntryPoint = "free", ExactSpelling = false, SetLastError = true, CallingConvention = CallingConvention.Cdecl, PreserveSig = true), SuppressUnmanagedCodeSecurity]
		internal unsafe extern static void free(void* p0);

		/// <summary>
		/// Takes two rectangle pointers and does nothing with either, so calling it has no effect.
		/// </summary>
		internal unsafe static void fqx(CRectF* c, CRectF* pClass)
		{
		}

		/// <summary>
		/// Passes the integer entry and the variant straight to dxo; the sibling helpers with int,
		/// double, float and _GUID entries do the same, so any change in dxo reaches all of them.
		/// </summary>
		internal unsafe static void fqy(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fra(double* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		/// <summary>
		/// Fills twelve 32-bit slots in order and only then calls gse, so gse sees a fully set
		/// header. Slots 0, 1, 7, 8, 10 and 11 start at zero, slot 2 holds nBins, slots 3 to 5 hold
		/// the three floats as raw float bits, slot 6 holds -1 and slot 9 holds nBlockSize. The
		/// uint-to-int casts are unchecked, so 4294967295 is stored as -1 rather than throwing.
		/// </summary>
		internal unsafe static ATL.anf* frc(ATL.anf* c, uint nBins, float fOptimalLoad, float fLoThreshold, float fHiThreshold, uint nBlockSize)
		{
			((int*)(c + 0))[0] = 0;
			((int*)(c + 0))[1] = 0;
			((int*)(c + 0))[2] = unchecked((int)nBins);
			((float*)(c + 0))[3] = fOptimalLoad;
			((float*)(c + 0))[4] = fLoThreshold;
			((float*)(c + 0))[5] = fHiThreshold;
			((int*)(c + 0))[6] = -1;
			((int*)(c + 0))[7] = (int)0;
			((int*)(c + 0))[8] = (int)0;
			((int*)(c + 0))[9] = unchecked((int)nBlockSize);
			((int*)(c + 0))[10] = (int)0;
			((int*)(c + 0))[11] = (int)0;
			// gse gets the same three floats already stored in slots 3 to 5, with false as its
			// last argument; returning c lets the caller use the initialized block directly.
			gse( c, fOptimalLoad, fLoThreshold, fHiThreshold, false);
			return c;
		}

		/// <summary>
		/// Zeroes the four header slots, so the array starts with a null buffer pointer in slot 0
		/// and a count of 0 in slot 1.
		/// </summary>
		internal unsafe static ATL.ang* fri(ATL.ang* c)
		{
			((int*)(c + 0))[0] = 0;
			((int*)(c + 0))[1] = 0;
			((int*)(c + 0))[2] = (int)0;
			((int*)(c + 0))[3] = (int)0;
			return c;
		}

		/// <summary>
		/// Reads the count from slot 1 and returns it unsigned, so a negative stored int would come
		/// back as a large value.
		/// </summary>
		internal unsafe static uint frj(ATL.ang* c)
		{
			return (uint)(((int*)(((ATL.ang*)c) + 0))[1]);
		}

		/// <summary>
		/// Reports true exactly when the count slot is zero, whatever the buffer slot holds.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool frk(ATL.ang* c)
		{
			return (byte)((((int*)(((ATL.ang*)c) + 0))[1]) == 0 ? 1 : 0) != 0;
		}

		/// <summary>
		/// Calls gsm with a target count of 0 and -1 as its third argument, the same routine frm
		/// uses to size the array, and ignores gsm's boolean result.
		/// </summary>
		internal unsafe static void frl(ATL.ang* c)
		{
			gsm( c, (uint)0, (-1));
			return;
		}

		/// <summary>
		/// Appends copies of every element of aSrc after the existing elements of c and returns the
		/// old count, which is the index of the first appended element.
		/// </summary>
		internal unsafe static uint frm(ATL.ang* c, ATL.ang* aSrc)
		{
			CentralServer.CConnectionData* target;
			uint remaining;
			CentralServer.CConnectionData* first;
			uint sourceCount, oldCount;
			// The old count is saved before gsm runs, because the new elements are placed after
			// it; gvl derives the requested size from the old and source counts.
			uint n = (uint)(((int*)(((ATL.ang*)c) + 0))[1]);
			oldCount = n;
			if (!(gsm( c, gvl( n, (uint)(((int*)(((ATL.ang*)aSrc) + 0))[1])), (-1))))
			{
				// When gsm reports failure, dwp is called with a fixed code before any element is
				// touched.
				dwp((-2147024882));
			}
			sourceCount = (uint)(((int*)(((ATL.ang*)aSrc) + 0))[1]);
			// The destination buffer is read only after gsm returns, so whatever pointer gsm
			// leaves in slot 0 is used. offset is the byte distance from the first new slot to the
			// source buffer, so target + offset lands on the matching source element. Example:
			// with 3 old and 2 source elements, targets sit at bytes 228 and 304 of c's buffer and
			// pair with bytes 0 and 76 of aSrc's buffer.
			long offset = ((byte*)((int*)(((ATL.ang*)aSrc) + 0))[0]) - (byte*)(first = (CentralServer.CConnectionData*)(((byte*)((int*)(((ATL.ang*)c) + 0))[0]) + (oldCount * 76u)));
			// The do-while body runs at least once, so this guard keeps an empty source from
			// copying anything.
			if (0u < sourceCount)
			{
				target = first;
				remaining = sourceCount;
				do
				{
					// gpz receives each new slot and its source element; the 76-byte stride must
					// equal the element size in both buffers, since one offset serves every pair.
					gpz( target, (CentralServer.CConnectionData*)((byte*)target + offset));
					target = (CentralServer.CConnectionData*)((byte*)target + 76u);
					remaining = remaining - 1u;
				}
				while (remaining > 0u);
			}
			return oldCount;
		}

		/// <summary>
		/// Takes two connection record pointers and does nothing with them.
		/// </summary>
		internal unsafe static void frp(CentralServer.CConnectionData* c, CentralServer.CConnectionData* pClass)
		{
		}

		internal unsafe static void frq(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		/// <summary>
		/// Passes the variant and the first 32-bit slot of the entry to hzh, while frt, its
		/// partner, hands dxp the variant and the whole entry pointer.
		/// </summary>
		internal unsafe static void frs(ATL.ay* Entry, ATL.CComVariant* vVariant)
		{
			hzh(vVariant, ((int*)(Entry + 0))[0]);
		}

		internal unsafe static void frt(ATL.CComVariant* vVariant, ATL.ay* Entry)
		{
			dxp(vVariant, Entry);
		}

		internal unsafe static void frw(CentralServer.CWatchdogData* c, CentralServer.CWatchdogData* pClass)
		{
		}

		internal unsafe static void frx(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void frz(int* Entry, ATL.CComVariant* vVariant)
		{
			ijs(Entry, vVariant);
		}

		internal unsafe static void fsb(double* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fsd(CentralServer.CServerStorageData* c, CentralServer.CServerStorageData* pClass)
		{
		}

		internal unsafe static void fse(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fsg(ATL.ay* Entry, ATL.CComVariant* vVariant)
		{
			hzh(vVariant, ((int*)(Entry + 0))[0]);
		}

		internal unsafe static void fsh(ATL.CComVariant* vVariant, ATL.ay* Entry)
		{
			dxp(vVariant, Entry);
		}

		internal unsafe static void fsi(CentralServer.CServerDirectoryKeyData* c, CentralServer.CServerDirectoryKeyData* pClass)
		{
		}

		internal unsafe static void fsj(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fsl(_GUID* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		/// <summary>
		/// Reinterprets the password record as amf and the variant as a CComVariantArray for hgs;
		/// fso uses the same casts with hgr, so both routines rely on those layouts matching.
		/// </summary>
		internal unsafe static void fsn(CentralServer.CPassword* Entry, ATL.CComVariant* vVariant)
		{
			hgs(((amf*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fso(ATL.CComVariant* vVariant, CentralServer.CPassword* Entry)
		{
			hgr(((amf*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fsp(double* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fst(CentralServer.CServerStorageDirectoryData* c, CentralServer.CServerStorageDirectoryData* pClass)
		{
		}

		internal unsafe static void fsu(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fsw(ATL.ay* Entry, ATL.CComVariant* vVariant)
		{
			hzh(vVariant, ((int*)(Entry + 0))[0]);
		}

		internal unsafe static void fsx(ATL.CComVariant* vVariant, ATL.ay* Entry)
		{
			dxp(vVariant, Entry);
		}

		internal unsafe static void fsy(CentralServer.CPassword* Entry, ATL.CComVariant* vVariant)
		{
			hgs(((amf*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fsz(ATL.CComVariant* vVariant, CentralServer.CPassword* Entry)
		{
			hgr(((amf*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fta(_GUID* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void ftc(double* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fti(CentralServer.CRecordingProperties* c, CentralServer.CRecordingProperties* pClass)
		{
		}

		internal unsafe static void ftj(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void ftl(double* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void ftn(int* Entry, ATL.CComVariant* vVariant)
		{
			ijs(Entry, vVariant);
		}

		/// <summary>
		/// Zeroes the four header slots so the disk-status array starts with a null buffer and a
		/// count of 0.
		/// </summary>
		internal unsafe static ATL.ans* ftp(ATL.ans* c)
		{
			((int*)(c + 0))[0] = 0;
			((int*)(c + 0))[1] = 0;
			((int*)(c + 0))[2] = (int)0;
			((int*)(c + 0))[3] = (int)0;
			return c;
		}

		/// <summary>
		/// Sizes c to aSrc's count through gso and then copies each source element into c starting
		/// at index 0, not after existing elements; it returns nothing.
		/// </summary>
		internal unsafe static void ftq(ATL.ans* c, ATL.ans* aSrc)
		{
			CentralServer.CRecordingDiskStatusData* target;
			uint remaining;
			CentralServer.CRecordingDiskStatusData* first;
			uint sourceCount;
			if (!(gso(c, (uint)(((int*)(((ATL.ans*)aSrc) + 0))[1]), (-1))))
			{
				dwp((-2147024882));
			}
			sourceCount = (uint)(((int*)(((ATL.ans*)aSrc) + 0))[1]);
			// first is the start of c's buffer, read after gso returns. offset pairs element i of
			// c with element i of aSrc; with the 120-byte stride, element 2 sits at byte 240 in
			// both buffers.
			long offset = ((byte*)((int*)(((ATL.ans*)aSrc) + 0))[0]) - (byte*)(first = (CentralServer.CRecordingDiskStatusData*)((int*)(((ATL.ans*)c) + 0))[0]);
			if (0u < sourceCount)
			{
				target = first;
				remaining = sourceCount;
				do
				{
					gpv( target, (CentralServer.CRecordingDiskStatusData*)((byte*)target + offset));
					target = (CentralServer.CRecordingDiskStatusData*)((byte*)target + 120u);
					remaining = remaining - 1u;
				}
				while (remaining > 0u);
			}
			return;
		}

		/// <summary>
		/// Does nothing when the buffer slot is zero. Otherwise gsp gets the buffer and count
		/// before free runs, because once freed the elements can no longer be reached.
		/// </summary>
		internal unsafe static void ftr(ATL.ans* c)
		{
			uint buffer;
			if ((buffer = (uint)(((int*)(((ATL.ans*)c) + 0))[0])) != 0u)
			{
				gsp( buffer, (uint)(((int*)(((ATL.ans*)c) + 0))[1]));
				free((*((void**)(((ATL.ans*)c) + 0))));
			}
			return;
		}

		internal unsafe static void fts(CentralServer.CServerData* c, CentralServer.CServerData* pClass)
		{
		}

		internal unsafe static void ftt(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void ftv(ATL.ay* Entry, ATL.CComVariant* vVariant)
		{
			hzh(vVariant, ((int*)(Entry + 0))[0]);
		}

		internal unsafe static void ftw(ATL.CComVariant* vVariant, ATL.ay* Entry)
		{
			dxp(vVariant, Entry);
		}

		internal unsafe static void ftx(CentralServer.CPassword* Entry, ATL.CComVariant* vVariant)
		{
			hgs(((amf*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fty(ATL.CComVariant* vVariant, CentralServer.CPassword* Entry)
		{
			hgr(((amf*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		/// <summary>
		/// Stores the int as the enum's raw 32-bit value with no range check, so an int outside the
		/// defined members is kept as is.
		/// </summary>
		internal unsafe static void ftz(CentralServer.SERVER_SYNC_MODE* Variable, int* Value)
		{
			*((int*)Variable) = *Value;
		}

		/// <summary>
		/// Views the watchdog record as anh and the variant as a CComVariantArray for hgi; fub
		/// makes the same casts for hgh.
		/// </summary>
		internal unsafe static void fua(CentralServer.CWatchdogData* Entry, ATL.CComVariant* vVariant)
		{
			hgi(((anh*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fub(ATL.CComVariant* vVariant, CentralServer.CWatchdogData* Entry)
		{
			hgh(((anh*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fuc(int* Entry, ATL.CComVariant* vVariant)
		{
			ijs(Entry, vVariant);
		}

		internal unsafe static void fue(CentralServer.CRecordingProperties* Entry, ATL.CComVariant* vVariant)
		{
			hgg(((ani*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fuf(ATL.CComVariant* vVariant, CentralServer.CRecordingProperties* Entry)
		{
			hgf(((ani*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fug(CentralServer.CNtpServerData* Entry, ATL.CComVariant* vVariant)
		{
			hgp(((amy*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fuh(ATL.CComVariant* vVariant, CentralServer.CNtpServerData* Entry)
		{
			hgo(((amy*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fui(_GUID* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fuk(CentralServer.CSyslogServerData* Entry, ATL.CComVariant* vVariant)
		{
			hgn(((amz*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void ful(ATL.CComVariant* vVariant, CentralServer.CSyslogServerData* Entry)
		{
			hgm(((amz*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fum(CentralServer.CMotionDetectorData* c, CentralServer.CMotionDetectorData* pClass)
		{
		}

		internal unsafe static void fun(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fup(int* Entry, ATL.CComVariant* vVariant)
		{
			ijs(Entry, vVariant);
		}

		/// <summary>
		/// Hands the buffer entry to dym with the variant viewed as a CComVariantArray, while fus
		/// passes the plain variant to dyn.
		/// </summary>
		internal unsafe static void fur(DataHelpers.CDataBuffer* Entry, ATL.CComVariant* vVariant)
		{
			dym(((DataHelpers.CDataBuffer*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fus(ATL.CComVariant* vVariant, DataHelpers.CDataBuffer* Entry)
		{
			dyn(((DataHelpers.CDataBuffer*)(Entry)), vVariant);
		}

		internal unsafe static void fuv(ATL.ay* Entry, ATL.CComVariant* vVariant)
		{
			hzh(vVariant, ((int*)(Entry + 0))[0]);
		}

		internal unsafe static void fuw(ATL.CComVariant* vVariant, ATL.ay* Entry)
		{
			dxp(vVariant, Entry);
		}

		internal unsafe static void fux(CentralServer.CPosOverlayConfigData* c, CentralServer.CPosOverlayConfigData* pClass)
		{
		}

		internal unsafe static void fuy(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fva(CRectF* Entry, ATL.CComVariant* vVariant)
		{
			hgl(((ana*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fvb(ATL.CComVariant* vVariant, CRectF* Entry)
		{
			hgk(((ana*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		/// <summary>
		/// Writes the int's bits into the uint, so a value of -1 is stored as 4294967295.
		/// </summary>
		internal unsafe static void fvc(uint* Variable, int* Value)
		{
			*((int*)Variable) = *Value;
		}

		internal unsafe static void fvd(CentralServer.CDewarpConfigData* c, CentralServer.CDewarpConfigData* pClass)
		{
		}

		internal unsafe static void fve(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fvg(CRectF* Entry, ATL.CComVariant* vVariant)
		{
			hgl(((ana*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fvh(ATL.CComVariant* vVariant, CRectF* Entry)
		{
			hgk(((ana*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fvi(CentralServer.CChannelAudioInputData* c, CentralServer.CChannelAudioInputData* pClass)
		{
		}

		internal unsafe static void fvj(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fvl(ATL.ay* Entry, ATL.CComVariant* vVariant)
		{
			hzh(vVariant, ((int*)(Entry + 0))[0]);
		}

		internal unsafe static void fvm(ATL.CComVariant* vVariant, ATL.ay* Entry)
		{
			dxp(vVariant, Entry);
		}

		internal unsafe static void fvn(CentralServer.ChannelAudioInputType.Enum* Variable, int* Value)
		{
			*((int*)Variable) = *Value;
		}

		internal unsafe static void fvo(CentralServer.CChannelDigitalInputData* c, CentralServer.CChannelDigitalInputData* pClass)
		{
		}

		internal unsafe static void fvp(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fvr(ATL.ay* Entry, ATL.CComVariant* vVariant)
		{
			hzh(vVariant, ((int*)(Entry + 0))[0]);
		}

		internal unsafe static void fvs(ATL.CComVariant* vVariant, ATL.ay* Entry)
		{
			dxp(vVariant, Entry);
		}

		internal unsafe static void fvt(CentralServer.CChannelDigitalInputData.CAPABILITIES* Variable, int* Value)
		{
			*((int*)Variable) = *Value;
		}

		/// <summary>
		/// Zeroes the four header slots of the digital-input array, giving fvv a count of 0 and fvx
		/// a null buffer to skip.
		/// </summary>
		internal unsafe static ATL.aod* fvu(ATL.aod* c)
		{
			((int*)(c + 0))[0] = 0;
			((int*)(c + 0))[1] = 0;
			((int*)(c + 0))[2] = (int)0;
			((int*)(c + 0))[3] = (int)0;
			return c;
		}

		internal unsafe static uint fvv(ATL.aod* c)
		{
			return (uint)(((int*)(((ATL.aod*)c) + 0))[1]);
		}

		/// <summary>
		/// Returns the address buffer + iElement * 16 after an unsigned bounds check that sends any
		/// index at or past the count to dwp. Example: index 2 of a 3-element array yields byte 32
		/// of the buffer.
		/// </summary>
		internal unsafe static CentralServer.CChannelDigitalInputData* fvw(ATL.aod* c, uint iElement)
		{
			if (iElement >= (uint)(((int*)(((ATL.aod*)c) + 0))[1]))
			{
				dwp((-2147024809));
			}
			return (CentralServer.CChannelDigitalInputData*)(((byte*)((int*)(((ATL.aod*)c) + 0))[0]) + (iElement * 16u));
		}

		/// <summary>
		/// Calls hdv with 0 on each 16-byte element and then frees the buffer; when the buffer
		/// pointer is null nothing happens. The count check keeps an allocated but empty buffer out
		/// of the do-while, and that buffer is still freed.
		/// </summary>
		internal unsafe static void fvx(ATL.aod* c)
		{
			CentralServer.CChannelDigitalInputData* current;
			uint remaining;
			uint count;
			CentralServer.CChannelDigitalInputData* data;
			if ((data = (CentralServer.CChannelDigitalInputData*)((((int*)(((ATL.aod*)c) + 0))[0]))) != (CentralServer.CChannelDigitalInputData*)null)
			{
				count = (uint)(((int*)(((ATL.aod*)c) + 0))[1]);
				if (0u < count)
				{
					current = data;
					remaining = count;
					do
					{
						hdv( current, 0u);
						current = (CentralServer.CChannelDigitalInputData*)((byte*)current + 16u);
						remaining = remaining - 1u;
					}
					while (remaining > 0u);
				}
				free((*((void**)(((ATL.aod*)c) + 0))));
			}
			return;
		}

		internal unsafe static void fvy(CentralServer.CChannelDigitalInputsData* c, CentralServer.CChannelDigitalInputsData* pClass)
		{
		}

		internal unsafe static void fvz(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		/// <summary>
		/// Treats the aac entry as an aod array for gxe, so both types must share the header layout
		/// used by fvu through fvx.
		/// </summary>
		internal unsafe static void fwb(ATL.aac* Entry, ATL.CComVariant* vVariant)
		{
			gxe(((ATL.aod*)(Entry)), vVariant);
		}

		internal unsafe static void fwc(ATL.CComVariant* vVariant, ATL.aac* Entry)
		{
			gxf(vVariant, ((ATL.aod*)(Entry)));
		}

		internal unsafe static ATL.aoi* fwd(ATL.aoi* c)
		{
			((int*)(c + 0))[0] = 0;
			((int*)(c + 0))[1] = 0;
			((int*)(c + 0))[2] = (int)0;
			((int*)(c + 0))[3] = (int)0;
			return c;
		}

		internal unsafe static uint fwe(ATL.aoi* c)
		{
			return (uint)(((int*)(((ATL.aoi*)c) + 0))[1]);
		}

		/// <summary>
		/// Returns buffer + iElement * 4 after the same unsigned bounds check against the count;
		/// index 3 yields byte 12.
		/// </summary>
		internal unsafe static float* fwf(ATL.aoi* c, uint iElement)
		{
			if (iElement >= (uint)(((int*)(((ATL.aoi*)c) + 0))[1]))
			{
				dwp((-2147024809));
			}
			return (float*)(((byte*)((int*)(((ATL.aoi*)c) + 0))[0]) + (iElement * 4u));
		}

		/// <summary>
		/// Frees the float buffer directly, with no per-element call, and skips free when slot 0 is
		/// zero.
		/// </summary>
		internal unsafe static void fwg(ATL.aoi* c)
		{
			uint buffer;
			if ((buffer = (uint)(((int*)(((ATL.aoi*)c) + 0))[0])) != 0u)
			{
				free((void*)buffer);
			}
			return;
		}

		internal unsafe static void fwh(CentralServer.CDeviceDigitalOutputData* c, CentralServer.CDeviceDigitalOutputData* pClass)
		{
		}

		internal unsafe static void fwi(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fwk(ATL.ay* Entry, ATL.CComVariant* vVariant)
		{
			hzh(vVariant, ((int*)(Entry + 0))[0]);
		}

		internal unsafe static void fwl(ATL.CComVariant* vVariant, ATL.ay* Entry)
		{
			dxp(vVariant, Entry);
		}

		internal unsafe static void fwm(float* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fwo(int* Entry, ATL.CComVariant* vVariant)
		{
			ijs(Entry, vVariant);
		}

		internal unsafe static void fwq(ATL.aab* Entry, ATL.CComVariant* vVariant)
		{
			gxg(((ATL.aoi*)(Entry)), vVariant);
		}

		internal unsafe static void fwr(ATL.CComVariant* vVariant, ATL.aab* Entry)
		{
			gxh(vVariant, ((ATL.aoi*)(Entry)));
		}

		internal unsafe static ATL.aok* fws(ATL.aok* c)
		{
			((int*)(c + 0))[0] = 0;
			((int*)(c + 0))[1] = 0;
			((int*)(c + 0))[2] = (int)0;
			((int*)(c + 0))[3] = (int)0;
			return c;
		}

		internal unsafe static uint fwt(ATL.aok* c)
		{
			return (uint)(((int*)(((ATL.aok*)c) + 0))[1]);
		}

		/// <summary>
		/// Calls gta with a target count of 0 and -1, matching frl for this array type, and ignores
		/// the result.
		/// </summary>
		internal unsafe static void fwu(ATL.aok* c)
		{
			gta( c, (uint)0, (-1));
			return;
		}

		/// <summary>
		/// Appends copies of aSrc's 52-byte elements after c's existing ones and returns the old
		/// count. Example: with 1 old and 3 source elements, targets are at bytes 52, 104 and 156,
		/// paired with source bytes 0, 52 and 104.
		/// </summary>
		internal unsafe static uint fwv(ATL.aok* c, ATL.aok* aSrc)
		{
			CentralServer.CDeviceDigitalOutputData* target;
			uint remaining;
			CentralServer.CDeviceDigitalOutputData* first;
			uint sourceCount, oldCount;
			uint n = (uint)(((int*)(((ATL.aok*)c) + 0))[1]);
			oldCount = n;
			if (!(gta( c, gvl( n, (uint)(((int*)(((ATL.aok*)aSrc) + 0))[1])), (-1))))
			{
				dwp((-2147024882));
			}
			sourceCount = (uint)(((int*)(((ATL.aok*)aSrc) + 0))[1]);
			// The buffer is read after gta returns, and one offset serves every pair because both
			// buffers use the same 52-byte stride.
			long offset = ((byte*)((int*)(((ATL.aok*)aSrc) + 0))[0]) - (byte*)(first = (CentralServer.CDeviceDigitalOutputData*)(((byte*)((int*)(((ATL.aok*)c) + 0))[0]) + (oldCount * 52u)));
			if (0u < sourceCount)
			{
				target = first;
				remaining = sourceCount;
				do
				{
					gpy( target, (CentralServer.CDeviceDigitalOutputData*)((byte*)target + offset));
					target = (CentralServer.CDeviceDigitalOutputData*)((byte*)target + 52u);
					remaining = remaining - 1u;
				}
				while (remaining > 0u);
			}
			return oldCount;
		}

		/// <summary>
		/// Returns buffer + iElement * 52 once the index is below the count; index 4 yields byte
		/// 208.
		/// </summary>
		internal unsafe static CentralServer.CDeviceDigitalOutputData* fww(ATL.aok* c, uint iElement)
		{
			if (iElement >= (uint)(((int*)(((ATL.aok*)c) + 0))[1]))
			{
				dwp((-2147024809));
			}
			return (CentralServer.CDeviceDigitalOutputData*)(((byte*)((int*)(((ATL.aok*)c) + 0))[0]) + (iElement * 52u));
		}

		/// <summary>
		/// Calls gtb with the buffer and count before free so element cleanup happens while the
		/// memory is still valid; a zero buffer slot skips both calls.
		/// </summary>
		internal unsafe static void fwx(ATL.aok* c)
		{
			uint buffer;
			if ((buffer = (uint)(((int*)(((ATL.aok*)c) + 0))[0])) != 0u)
			{
				gtb( buffer, (uint)(((int*)(((ATL.aok*)c) + 0))[1]));
				free((*((void**)(((ATL.aok*)c) + 0))));
			}
			return;
		}

		internal unsafe static void fwy(CentralServer.CDeviceDigitalOutputsData* c, CentralServer.CDeviceDigitalOutputsData* pClass)
		{
		}

		internal unsafe static void fwz(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fxb(ATL.aah* Entry, ATL.CComVariant* vVariant)
		{
			gxi(((ATL.aok*)(Entry)), vVariant);
		}

		internal unsafe static void fxc(ATL.CComVariant* vVariant, ATL.aah* Entry)
		{
			gxj(vVariant, ((ATL.aok*)(Entry)));
		}

		internal unsafe static void fxd(CentralServer.CSourceData* c, CentralServer.CSourceData* pClass)
		{
		}

		internal unsafe static void fxe(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fxg(ATL.ay* Entry, ATL.CComVariant* vVariant)
		{
			hzh(vVariant, ((int*)(Entry + 0))[0]);
		}

		internal unsafe static void fxh(ATL.CComVariant* vVariant, ATL.ay* Entry)
		{
			dxp(vVariant, Entry);
		}

		internal unsafe static void fxi(CentralServer.CMotionDetectorData* Entry, ATL.CComVariant* vVariant)
		{
			hge(((any*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fxj(ATL.CComVariant* vVariant, CentralServer.CMotionDetectorData* Entry)
		{
			hgd(((any*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fxk(CentralServer.CPosOverlayConfigData* Entry, ATL.CComVariant* vVariant)
		{
			hgc(((anz*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fxl(ATL.CComVariant* vVariant, CentralServer.CPosOverlayConfigData* Entry)
		{
			hgb(((anz*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fxm(CentralServer.CDewarpConfigData* Entry, ATL.CComVariant* vVariant)
		{
			hga(((aoa*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fxn(ATL.CComVariant* vVariant, CentralServer.CDewarpConfigData* Entry)
		{
			hfz(((aoa*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fxo(CentralServer.CChannelAudioInputData* Entry, ATL.CComVariant* vVariant)
		{
			hfy(((aob*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fxp(ATL.CComVariant* vVariant, CentralServer.CChannelAudioInputData* Entry)
		{
			hfx(((aob*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fxq(CentralServer.CChannelDigitalInputsData* Entry, ATL.CComVariant* vVariant)
		{
			hfw(((aoe*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fxr(ATL.CComVariant* vVariant, CentralServer.CChannelDigitalInputsData* Entry)
		{
			hfv(((aoe*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		/// <summary>
		/// Moves a source record pointer from _Right into c: c's first slot receives the pointer
		/// and _Right's slot is cleared, so afterwards only c holds it. If _Right's slot is already
		/// null it is left alone and c also gets null.
		/// </summary>
		internal unsafe static std.zh* fxt(std.zh* c, std.afm* _Right)
		{
			CentralServer.CSourceData* source;
			if ((source = (CentralServer.CSourceData*)(((int*)(_Right + 0))[0])) != (CentralServer.CSourceData*)null)
			{
				((int*)(_Right + 0))[0] = 0;
			}
			((int*)(c + 0))[0] = (int)source;
			return c;
		}

		/// <summary>
		/// Zeroes the four header slots of the source-record array.
		/// </summary>
		internal unsafe static ATL.aom* fxu(ATL.aom* c)
		{
			((int*)(c + 0))[0] = 0;
			((int*)(c + 0))[1] = 0;
			((int*)(c + 0))[2] = (int)0;
			((int*)(c + 0))[3] = (int)0;
			return c;
		}

		/// <summary>
		/// Calls gtc with a target count of 0 and -1, the same routine fxw uses for sizing, and
		/// ignores its result.
		/// </summary>
		internal unsafe static void fxv(ATL.aom* c)
		{
			gtc( c, (uint)0, (-1));
			return;
		}

		/// <summary>
		/// Appends copies of aSrc's 288-byte source records after c's existing ones via gpx and
		/// returns the old count. Example: with 2 old elements, the first new slot starts at byte
		/// 576.
		/// </summary>
		internal unsafe static uint fxw(ATL.aom* c, ATL.aom* aSrc)
		{
			CentralServer.CSourceData* target;
			uint remaining;
			CentralServer.CSourceData* first;
			uint sourceCount, oldCount;
			uint n = (uint)(((int*)(((ATL.aom*)c) + 0))[1]);
			oldCount = n;
			if (!(gtc( c, gvl( n, (uint)(((int*)(((ATL.aom*)aSrc) + 0))[1])), (-1))))
			{
				dwp((-2147024882));
			}
			sourceCount = (uint)(((int*)(((ATL.aom*)aSrc) + 0))[1]);
			long offset = ((byte*)((int*)(((ATL.aom*)aSrc) + 0))[0]) - (byte*)(first = (CentralServer.CSourceData*)(((byte*)((int*)(((ATL.aom*)c) + 0))[0]) + (oldCount * 288u)));
			if (0u < sourceCount)
			{
				target = first;
				remaining = sourceCount;
				do
				{
					gpx( target, (CentralServer.CSourceData*)((byte*)target + offset));
					target = (CentralServer.CSourceData*)((byte*)target + 288u);
					remaining = remaining - 1u;
				}
				while (remaining > 0u);
			}
			return oldCount;
		}

		internal unsafe static void fxy(CentralServer.CVcaCounterData* c, CentralServer.CVcaCounterData* pClass)
		{
		}

		internal unsafe static void fxz(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fyb(ATL.ay* Entry, ATL.CComVariant* vVariant)
		{
			hzh(vVariant, ((int*)(Entry + 0))[0]);
		}

		internal unsafe static void fyc(ATL.CComVariant* vVariant, ATL.ay* Entry)
		{
			dxp(vVariant, Entry);
		}

		internal unsafe static void fyd(CentralServer.CVariableData* c, CentralServer.CVariableData* pClass)
		{
		}

		internal unsafe static void fye(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		/// <summary>
		/// Copies the int into the variable-type enum as its raw 32-bit value, with no check that
		/// it names a defined member.
		/// </summary>
		internal unsafe static void fyg(CentralServer.VARIABLE_TYPE.Enum* Variable, int* Value)
		{
			*((int*)Variable) = *Value;
		}

		internal unsafe static void fyh(ATL.ay* Entry, ATL.CComVariant* vVariant)
		{
			hzh(vVariant, ((int*)(Entry + 0))[0]);
		}

		internal unsafe static void fyi(ATL.CComVariant* vVariant, ATL.ay* Entry)
		{
			dxp(vVariant, Entry);
		}

		internal unsafe static void fyj(CentralServer.VALUE_TYPE* Variable, int* Value)
		{
			*((int*)Variable) = *Value;
		}

		internal unsafe static void fyk(CentralServer.CDeviceData* c, CentralServer.CDeviceData* pClass)
		{
		}

		internal unsafe static void fyl(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fyn(ATL.ay* Entry, ATL.CComVariant* vVariant)
		{
			hzh(vVariant, ((int*)(Entry + 0))[0]);
		}

		internal unsafe static void fyo(ATL.CComVariant* vVariant, ATL.ay* Entry)
		{
			dxp(vVariant, Entry);
		}

		internal unsafe static void fyp(CentralServer.CPassword* Entry, ATL.CComVariant* vVariant)
		{
			hgs(((amf*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fyq(ATL.CComVariant* vVariant, CentralServer.CPassword* Entry)
		{
			hgr(((amf*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		/// <summary>
		/// Views the digital-outputs record as aol and the variant as a CComVariantArray for hfs;
		/// fys makes the same casts for hfr.
		/// </summary>
		internal unsafe static void fyr(CentralServer.CDeviceDigitalOutputsData* Entry, ATL.CComVariant* vVariant)
		{
			hfs(((aol*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fys(ATL.CComVariant* vVariant, CentralServer.CDeviceDigitalOutputsData* Entry)
		{
			hfr(((aol*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fyt(CentralServer.CUserPoliciesData* c, CentralServer.CUserPoliciesData* pClass)
		{
		}

		internal unsafe static void fyu(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fyw(CentralServer.CUserData* c, CentralServer.CUserData* pClass)
		{
		}

		internal unsafe static void fyx(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fyz(ATL.ay* Entry, ATL.CComVariant* vVariant)
		{
			hzh(vVariant, ((int*)(Entry + 0))[0]);
		}

		internal unsafe static void fza(ATL.CComVariant* vVariant, ATL.ay* Entry)
		{
			dxp(vVariant, Entry);
		}

		internal unsafe static void fzb(CentralServer.CPassword* Entry, ATL.CComVariant* vVariant)
		{
			hgs(((amf*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fzc(ATL.CComVariant* vVariant, CentralServer.CPassword* Entry)
		{
			hgr(((amf*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fzf(double* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		/// <summary>
		/// Views the user-policies record as aoq and the variant as a CComVariantArray for hfq,
		/// with fzi pairing the same casts with hfp.
		/// </summary>
		internal unsafe static void fzh(CentralServer.CUserPoliciesData* Entry, ATL.CComVariant* vVariant)
		{
			hfq(((aoq*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fzi(ATL.CComVariant* vVariant, CentralServer.CUserPoliciesData* Entry)
		{
			hfp(((aoq*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fzj(CentralServer.CRelationData* c, CentralServer.CRelationData* pClass)
		{
		}

		internal unsafe static void fzk(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		/// <summary>
		/// Takes two binary record pointers and does nothing with them.
		/// </summary>
		internal unsafe static void fzm(CentralServer.CBinaryData* c, CentralServer.CBinaryData* pClass)
		{
		}

		internal unsafe static void fzn(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}

		internal unsafe static void fzp(ATL.ay* Entry, ATL.CComVariant* vVariant)
		{
			hzh(vVariant, ((int*)(Entry + 0))[0]);
		}

		internal unsafe static void fzq(ATL.CComVariant* vVariant, ATL.ay* Entry)
		{
			dxp(vVariant, Entry);
		}

		/// <summary>
		/// Forwards to dym exactly as fur does, so both share dym's handling of a data buffer and
		/// its variant.
		/// </summary>
		internal unsafe static void fzr(DataHelpers.CDataBuffer* Entry, ATL.CComVariant* vVariant)
		{
			dym(((DataHelpers.CDataBuffer*)(Entry)), ((ATL.CComVariantArray*)(vVariant)));
		}

		internal unsafe static void fzs(ATL.CComVariant* vVariant, DataHelpers.CDataBuffer* Entry)
		{
			dyn(((DataHelpers.CDataBuffer*)(Entry)), vVariant);
		}

		internal unsafe static void fzt(CentralServer.CRecordingProfileData* c, CentralServer.CRecordingProfileData* pClass)
		{
		}

		internal unsafe static void fzu(int* Entry, ATL.CComVariant* vVariant)
		{
			dxo(Entry, vVariant);
		}
	}
