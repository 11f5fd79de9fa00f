internal partial class Module1
{
	/// <summary>
	/// Copies elementCount 8-byte elements by handing iaw the same byte count as both the
	/// destination size and the copy length. For example, 3 elements become 24 bytes. Results 0 and
	/// 80 are treated as success; every other result goes to dwp.
	/// </summary>
	internal unsafe static void hpg(CentralServer.CDeviceHealthStatusData* destination, CentralServer.CDeviceHealthStatusData* source, uint elementCount)
	{
		uint byteCount = elementCount * 8u;
		switch (iaw(destination, byteCount, source, byteCount))
		{
		case 0:
		case 80:
			break;
		// Result 12 leads to three dwp calls in this order, results 22 and 34 lead to two, and any
		// other non-success result leads to one.
		case 12:
			dwp(unchecked((int)0x8007000E));
			dwp(unchecked((int)0x80070057));
			dwp(unchecked((int)0x80004005));
			break;
		case 22:
		case 34:
			dwp(unchecked((int)0x80070057));
			dwp(unchecked((int)0x80004005));
			break;
		default:
			dwp(unchecked((int)0x80004005));
			break;
		}
	}
	/// <summary>
	/// Replaces target's contents with source's. It first clears target with hjy and then copies
	/// from source with hds.
	/// </summary>
	internal unsafe static ATL.aap* hph(ATL.aap* target, ATL.aap* source)
	{
		// When target and source are the same object, clearing target first would also empty the
		// source before the copy, so that case does nothing and just returns target.
		if (target != source)
		{
			hjy((ATL.avd*)target);
			hds((ATL.aoz*)target, (ATL.aoz*)source);
		}
		return target;
	}
	/// <summary>
	/// Same scheme as hpg, but each element is 288 bytes, so 2 elements become 576 bytes for both
	/// the destination size and the copy length.
	/// </summary>
	internal unsafe static void hpi(CentralServer.CSourceData* destination, CentralServer.CSourceData* source, uint elementCount)
	{
		uint byteCount = elementCount * 288u;
		switch (iaw(destination, byteCount, source, byteCount))
		{
		case 0:
		case 80:
			break;
		case 12:
			dwp(unchecked((int)0x8007000E));
			dwp(unchecked((int)0x80070057));
			dwp(unchecked((int)0x80004005));
			break;
		case 22:
		case 34:
			dwp(unchecked((int)0x80070057));
			dwp(unchecked((int)0x80004005));
			break;
		default:
			dwp(unchecked((int)0x80004005));
			break;
		}
	}
	/// <summary>
	/// Writes the key into the first int of the node and the hash into the int 12 bytes in. The
	/// bytes in between are left as they were.
	/// </summary>
	internal unsafe static ATL.anf.CNode* hpj(ATL.anf.CNode* node, int key, uint hashValue)
	{
		*(int*)node = key;
		*(int*)((byte*)node + 12) = (int)hashValue;
		return node;
	}
	/// <summary>
	/// Zeroes the first 16 bytes of value as four ints and returns the same pointer, so it can be
	/// used in place on caller-owned memory.
	/// </summary>
	internal unsafe static ATL.aos* hpk(ATL.aos* value)
	{
		*(int*)value = 0;
		*(int*)((byte*)value + 4) = 0;
		*(int*)((byte*)value + 8) = 0;
		*(int*)((byte*)value + 12) = 0;
		return value;
	}
	internal unsafe static void hpl(ATL.agd.CNode* node)
	{
	}
	/// <summary>
	/// Copies ints forward one at a time. A zero count copies nothing. The source is reached
	/// through a fixed byte offset from the destination cursor, so only one pointer advances. For
	/// example, a count of 3 copies source[0], [1] and [2] into destination[0], [1] and [2] in that
	/// order.
	/// </summary>
	internal unsafe static void hpm(int* destination, int* source, uint elementCount)
	{
		if (0 < elementCount)
		{
			int* ptr = destination;
			long offset = (byte*)source - (byte*)destination;
			uint num = elementCount;
			do
			{
				*ptr = *(int*)((byte*)ptr + offset);
				ptr++;
				num--;
			}
			while (num > 0);
		}
	}
	/// <summary>
	/// Copies a 28-byte element. hpo copies the first 24 bytes' worth of fields, then the int at
	/// offset 24 is copied directly. The 28 bytes match the element size that hrp allocates for
	/// this type.
	/// </summary>
	internal unsafe static CentralServer.CSequenceLayoutData* hpn(CentralServer.CSequenceLayoutData* target, CentralServer.CSequenceLayoutData* source)
	{
		hpo((CentralServer.CVisualLayoutData*)target, (CentralServer.CVisualLayoutData*)source);
		*(int*)((byte*)target + 24) = *(int*)((byte*)source + 24);
		return target;
	}
	/// <summary>
	/// Copies the two leading ints directly. The embedded viewport array at offset 8 must go
	/// through hpv and gur rather than a raw copy, because it owns its own buffer.
	/// </summary>
	internal unsafe static CentralServer.CVisualLayoutData* hpo(CentralServer.CVisualLayoutData* target, CentralServer.CVisualLayoutData* source)
	{
		*(int*)target = *(int*)source;
		*(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
		ATL.abn* sourceViewports = (ATL.abn*)((byte*)source + 8);
		ATL.abn* targetViewports = (ATL.abn*)((byte*)target + 8);
		// The self-copy guard stops hpv from emptying the source array before gur reads from it.
		if (targetViewports != sourceViewports)
		{
			hpv(targetViewports, false);
			gur((ATL.arc*)targetViewports, (ATL.arc*)sourceViewports);
		}
		return target;
	}
	/// <summary>
	/// Array assignment with the same self-copy guard as hpo. The target is emptied with keepBuffer
	/// false, then gur fills it from source.
	/// </summary>
	internal unsafe static ATL.abn* hpp(ATL.abn* target, ATL.abn* source)
	{
		if (target != source)
		{
			hpv(target, false);
			gur((ATL.arc*)target, (ATL.arc*)source);
		}
		return target;
	}
	internal unsafe static ATL.anf.CPair* hpr(ATL.anf.CPair* pair, int key)
	{
		*(int*)pair = key;
		return pair;
	}
	internal unsafe static void hps(ATL.agd.CPair* pair)
	{
	}
	internal unsafe static void hpu(arz* value)
	{
	}
	/// <summary>
	/// With keepBuffer true, elements are removed one at a time from the end through hrn until the
	/// count at offset 4 reaches zero. For example, a count of 3 gives removals at indices 2, 1 and
	/// 0. With keepBuffer false, the array is passed to hks with 0 and -1, the same call hrl makes.
	/// </summary>
	internal unsafe static void hpv(ATL.abn* array, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool keepBuffer)
	{
		if (keepBuffer)
		{
			uint count;
			while ((count = (uint)(*(int*)((byte*)array + 4))) != 0)
			{
				hrn((ATL.arc*)array, count - 1u, 1u);
			}
			return;
		}
		hks((ATL.arc*)array, 0u, -1);
	}
	internal unsafe static ATL.qr* hpw(ATL.qr* value)
	{
		*(int*)value = 0;
		*(int*)((byte*)value + 4) = 0;
		*(int*)((byte*)value + 8) = 0;
		*(int*)((byte*)value + 12) = 0;
		return value;
	}
	/// <summary>
	/// Follows the link at offset 16 from node until the next link is the map's sentinel, read from
	/// offset 20 of the map, and returns the last real node reached. A null node or the sentinel
	/// itself yields null.
	/// </summary>
	internal unsafe static ATL.agd.CNode* hpy(ATL.agd* map, ATL.agd.CNode* node)
	{
		if (node != null)
		{
			ATL.agd.CNode* nil = (ATL.agd.CNode*)(*(int*)((byte*)map + 20));
			if (node != nil)
			{
				ATL.agd.CNode* current = node;
				ATL.agd.CNode* next;
				while ((next = (ATL.agd.CNode*)(*(int*)((byte*)current + 16))) != nil)
				{
					current = next;
				}
				return current;
			}
		}
		return null;
	}
	/// <summary>
	/// Returns value unchanged; other is not read.
	/// </summary>
	internal unsafe static std.aia* hpz(std.aia* value, std.ahy* other)
	{
		return value;
	}
	internal unsafe static std.aia* hqa(std.aia* value, std.ahw* other)
	{
		return value;
	}
	/// <summary>
	/// Recursive post-order walk that stops at the sentinel. Both subtrees, through the links at
	/// offsets 12 and 16, are handled before hxl receives the node itself, so the node's child
	/// links are read before it is handed on. Recursion depth equals the tree height.
	/// </summary>
	internal unsafe static void hqb(ATL.aml* map, ATL.aml.CNode* node)
	{
		if (node != (ATL.aml.CNode*)(*(int*)((byte*)map + 20)))
		{
			hqb(map, (ATL.aml.CNode*)(*(int*)((byte*)node + 12)));
			hqb(map, (ATL.aml.CNode*)(*(int*)((byte*)node + 16)));
			hxl(map, node);
		}
	}
	/// <summary>
	/// Same walk as hpy, but it follows the link at offset 12 of each node.
	/// </summary>
	internal unsafe static ATL.aml.CNode* hqc(ATL.aml* map, ATL.aml.CNode* node)
	{
		if (node != null)
		{
			ATL.aml.CNode* nil = (ATL.aml.CNode*)(*(int*)((byte*)map + 20));
			if (node != nil)
			{
				ATL.aml.CNode* current = node;
				ATL.aml.CNode* next;
				while ((next = (ATL.aml.CNode*)(*(int*)((byte*)current + 12))) != nil)
				{
					current = next;
				}
				return current;
			}
		}
		return null;
	}
	/// <summary>
	/// Same walk, but it follows the link at offset 16.
	/// </summary>
	internal unsafe static ATL.aml.CNode* hqd(ATL.aml* map, ATL.aml.CNode* node)
	{
		if (node != null)
		{
			ATL.aml.CNode* nil = (ATL.aml.CNode*)(*(int*)((byte*)map + 20));
			if (node != nil)
			{
				ATL.aml.CNode* current = node;
				ATL.aml.CNode* next;
				while ((next = (ATL.aml.CNode*)(*(int*)((byte*)current + 16))) != nil)
				{
					current = next;
				}
				return current;
			}
		}
		return null;
	}
	/// <summary>
	/// Returns the element count stored in the int at offset 4 of the map.
	/// </summary>
	internal unsafe static uint hqg(ATL.aml* map)
	{
		return (uint)(*(int*)((byte*)map + 4));
	}
	/// <summary>
	/// A position is the node's address. This returns the first field, at offset 0 of the node. A
	/// null position goes to dwp before the cast.
	/// </summary>
	internal unsafe static ATL.ay* hqh(ATL.aml* map, __POSITION* position)
	{
		if (position == null)
		{
			dwp(unchecked((int)0x80004005));
		}
		return (ATL.ay*)position;
	}
	/// <summary>
	/// Returns the field at offset 4 of the node the position points to. A null position goes to
	/// dwp.
	/// </summary>
	internal unsafe static ATL.ay* hqi(ATL.aml* map, __POSITION* position)
	{
		if (position == null)
		{
			dwp(unchecked((int)0x80004005));
		}
		return (ATL.ay*)((byte*)position + 4);
	}
	/// <summary>
	/// Bounds-checks index against the count at offset 4, then adds index times 16 to the data
	/// pointer stored at offset 0. For example, index 2 gives data plus 32.
	/// </summary>
	internal unsafe static CentralServer.CChannelDigitalInputData* imn(ATL.aod* array, uint index)
	{
		if (index >= (uint)(*(int*)((byte*)array + 4)))
		{
			dwp(unchecked((int)0x80070057));
		}
		return (CentralServer.CChannelDigitalInputData*)(*(int*)array + (int)(index * 16u));
	}
	/// <summary>
	/// Ensures room for newSize 16-byte elements. The layout is data pointer at 0, count at 4,
	/// capacity at 8 and grow step at 12. Nothing happens when newSize fits the capacity, and the
	/// count is never changed. On failure the method returns false and leaves the count and
	/// capacity as they were.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hqj(ATL.aod* array, uint newSize)
	{
		uint maxSize = (uint)(*(int*)((byte*)array + 8));
		if (newSize > maxSize)
		{
			// First allocation: the buffer takes the larger of the grow step and newSize, and
			// calloc zero-fills every slot.
			if (*(int*)array == 0)
			{
				uint growBy = (uint)(*(int*)((byte*)array + 12));
				uint allocSize = ((growBy > newSize) ? growBy : newSize);
				void* data = calloc(allocSize, 16u);
				*(int*)array = (int)data;
				if (data == null)
				{
					return false;
				}
				*(int*)((byte*)array + 8) = (int)allocSize;
			}
			else
			{
				uint growBy = (uint)(*(int*)((byte*)array + 12));
				// A grow step of zero means adaptive growth: the buffer grows by the larger of
				// half the capacity or the shortfall. For example, with capacity 10 and newSize
				// 12, half is 5 and the shortfall is 2, so the step is 5 and 15 slots are
				// allocated.
				if (growBy == 0)
				{
					uint half = maxSize >> 1;
					uint needed = newSize - maxSize;
					growBy = ((needed > half) ? needed : half);
				}
				uint grown = growBy + maxSize;
				// If a fixed grow step is still too small, newSize wins. For example, with
				// capacity 10, step 4 and newSize 20, 20 slots are allocated, not 14.
				uint allocSize = ((newSize >= grown) ? newSize : grown);
				CentralServer.CChannelDigitalInputData* data = (CentralServer.CChannelDigitalInputData*)calloc(allocSize, 16u);
				if (data == null)
				{
					return false;
				}
				// Only the live elements, as given by the count at offset 4, move to the new
				// buffer before the old one is freed. A failed calloc returns false earlier and
				// keeps the old buffer intact.
				hft(data, (CentralServer.CChannelDigitalInputData*)(*(int*)array), (uint)(*(int*)((byte*)array + 4)));
				free((void*)(*(int*)array));
				*(int*)array = (int)data;
				*(int*)((byte*)array + 8) = (int)allocSize;
			}
		}
		return true;
	}
	/// <summary>
	/// Indexed access for 4-byte floats. Index 3 maps to data plus 12, and an index at or past the
	/// count goes to dwp.
	/// </summary>
	internal unsafe static float* imo(ATL.aoi* array, uint index)
	{
		if (index >= (uint)(*(int*)((byte*)array + 4)))
		{
			dwp(unchecked((int)0x80070057));
		}
		return (float*)(*(int*)array + (int)(index * 4u));
	}
	/// <summary>
	/// Same growth policy as hql's siblings, with 4-byte elements, and hgt moves the existing
	/// floats.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hql(ATL.aoi* array, uint newSize)
	{
		uint maxSize = (uint)(*(int*)((byte*)array + 8));
		if (newSize > maxSize)
		{
			if (*(int*)array == 0)
			{
				uint growBy = (uint)(*(int*)((byte*)array + 12));
				uint allocSize = ((growBy > newSize) ? growBy : newSize);
				void* data = calloc(allocSize, 4u);
				*(int*)array = (int)data;
				if (data == null)
				{
					return false;
				}
				*(int*)((byte*)array + 8) = (int)allocSize;
			}
			else
			{
				uint growBy = (uint)(*(int*)((byte*)array + 12));
				if (growBy == 0)
				{
					uint half = maxSize >> 1;
					uint needed = newSize - maxSize;
					growBy = ((needed > half) ? needed : half);
				}
				uint grown = growBy + maxSize;
				uint allocSize = ((newSize >= grown) ? newSize : grown);
				float* data = (float*)calloc(allocSize, 4u);
				if (data == null)
				{
					return false;
				}
				hgt(data, (float*)(*(int*)array), (uint)(*(int*)((byte*)array + 4)));
				free((void*)(*(int*)array));
				*(int*)array = (int)data;
				*(int*)((byte*)array + 8) = (int)allocSize;
			}
		}
		return true;
	}
	/// <summary>
	/// Indexed access for 52-byte elements. For example, index 2 maps to data plus 104.
	/// </summary>
	internal unsafe static CentralServer.CDeviceDigitalOutputData* imp(ATL.aok* array, uint index)
	{
		if (index >= (uint)(*(int*)((byte*)array + 4)))
		{
			dwp(unchecked((int)0x80070057));
		}
		return (CentralServer.CDeviceDigitalOutputData*)(*(int*)array + (int)(index * 52u));
	}
	internal unsafe static std.aia* hqn(std.aia* value, std.ahq* other)
	{
		return value;
	}
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hqo(ATL.avd* map, ATL.avd.CNode* node)
	{
		return node == (ATL.avd.CNode*)(*(int*)((byte*)map + 20));
	}
	/// <summary>
	/// Post-order walk as in hqb, but the child links are at offsets 92 and 96 and hxq receives
	/// each node.
	/// </summary>
	internal unsafe static void hqp(ATL.avd* map, ATL.avd.CNode* node)
	{
		if (node != (ATL.avd.CNode*)(*(int*)((byte*)map + 20)))
		{
			hqp(map, (ATL.avd.CNode*)(*(int*)((byte*)node + 92)));
			hqp(map, (ATL.avd.CNode*)(*(int*)((byte*)node + 96)));
			hxq(map, node);
		}
	}
	/// <summary>
	/// Follows the offset-92 link, the branch hqt takes for smaller keys, down to the node holding
	/// the smallest key under the given node.
	/// </summary>
	internal unsafe static ATL.avd.CNode* hqq(ATL.avd* map, ATL.avd.CNode* node)
	{
		if (node != null)
		{
			ATL.avd.CNode* nil = (ATL.avd.CNode*)(*(int*)((byte*)map + 20));
			if (node != nil)
			{
				ATL.avd.CNode* current = node;
				ATL.avd.CNode* next;
				while ((next = (ATL.avd.CNode*)(*(int*)((byte*)current + 92))) != nil)
				{
					current = next;
				}
				return current;
			}
		}
		return null;
	}
	/// <summary>
	/// Binary search from the root stored at offset 0 of the map. A key smaller than the node's key
	/// goes to offset 92, a larger one goes to offset 96, and reaching the sentinel means the key
	/// is absent, which returns null.
	/// </summary>
	internal unsafe static ATL.avd.CNode* hqt(ATL.avd* map, int key)
	{
		ATL.avd.CNode* found = null;
		ATL.avd.CNode* node = (ATL.avd.CNode*)(*(int*)map);
		ATL.avd.CNode* nil = (ATL.avd.CNode*)(*(int*)((byte*)map + 20));
		while (node != nil)
		{
			int nodeKey = *(int*)node;
			if (key < nodeKey)
			{
				node = (ATL.avd.CNode*)(*(int*)((byte*)node + 92));
			}
			else if (key != nodeKey)
			{
				node = (ATL.avd.CNode*)(*(int*)((byte*)node + 96));
			}
			else
			{
				found = node;
				break;
			}
		}
		if (found == null)
		{
			return null;
		}
		// Duplicate keys are allowed. After a match, the method keeps stepping through hxu while
		// the next node has the same key and returns the last node in that run. If keys 5, 5 and 5
		// follow in order, the third one is returned.
		ATL.avd.CNode* next = hxu(map, found);
		if (next != null)
		{
			while (key == *(int*)next)
			{
				found = next;
				next = hxu(map, next);
				if (next == null)
				{
					break;
				}
			}
		}
		return found;
	}
	/// <summary>
	/// Growth for 40-byte elements, with hfn moving the old contents.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hqu(ATL.apj* array, uint newSize)
	{
		uint maxSize = (uint)(*(int*)((byte*)array + 8));
		if (newSize > maxSize)
		{
			if (*(int*)array == 0)
			{
				uint growBy = (uint)(*(int*)((byte*)array + 12));
				uint allocSize = ((growBy > newSize) ? growBy : newSize);
				void* data = calloc(allocSize, 40u);
				*(int*)array = (int)data;
				if (data == null)
				{
					return false;
				}
				*(int*)((byte*)array + 8) = (int)allocSize;
			}
			else
			{
				uint growBy = (uint)(*(int*)((byte*)array + 12));
				if (growBy == 0)
				{
					uint half = maxSize >> 1;
					uint needed = newSize - maxSize;
					growBy = ((needed > half) ? needed : half);
				}
				uint grown = growBy + maxSize;
				uint allocSize = ((newSize >= grown) ? newSize : grown);
				CentralServer.CRecordingStreamStatusData* data = (CentralServer.CRecordingStreamStatusData*)calloc(allocSize, 40u);
				if (data == null)
				{
					return false;
				}
				hfn(data, (CentralServer.CRecordingStreamStatusData*)(*(int*)array), (uint)(*(int*)((byte*)array + 4)));
				free((void*)(*(int*)array));
				*(int*)array = (int)data;
				*(int*)((byte*)array + 8) = (int)allocSize;
			}
		}
		return true;
	}
	/// <summary>
	/// Growth for 24-byte elements, with hfl moving the old contents.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hqw(ATL.apk* array, uint newSize)
	{
		uint maxSize = (uint)(*(int*)((byte*)array + 8));
		if (newSize > maxSize)
		{
			if (*(int*)array == 0)
			{
				uint growBy = (uint)(*(int*)((byte*)array + 12));
				uint allocSize = ((growBy > newSize) ? growBy : newSize);
				void* data = calloc(allocSize, 24u);
				*(int*)array = (int)data;
				if (data == null)
				{
					return false;
				}
				*(int*)((byte*)array + 8) = (int)allocSize;
			}
			else
			{
				uint growBy = (uint)(*(int*)((byte*)array + 12));
				if (growBy == 0)
				{
					uint half = maxSize >> 1;
					uint needed = newSize - maxSize;
					growBy = ((needed > half) ? needed : half);
				}
				uint grown = growBy + maxSize;
				uint allocSize = ((newSize >= grown) ? newSize : grown);
				CentralServer.CStreamNotificationData* data = (CentralServer.CStreamNotificationData*)calloc(allocSize, 24u);
				if (data == null)
				{
					return false;
				}
				hfl(data, (CentralServer.CStreamNotificationData*)(*(int*)array), (uint)(*(int*)((byte*)array + 4)));
				free((void*)(*(int*)array));
				*(int*)array = (int)data;
				*(int*)((byte*)array + 8) = (int)allocSize;
			}
		}
		return true;
	}
	/// <summary>
	/// Growth for 20-byte elements, with hfj moving the old contents.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hqy(ATL.apl* array, uint newSize)
	{
		uint maxSize = (uint)(*(int*)((byte*)array + 8));
		if (newSize > maxSize)
		{
			if (*(int*)array == 0)
			{
				uint growBy = (uint)(*(int*)((byte*)array + 12));
				uint allocSize = ((growBy > newSize) ? growBy : newSize);
				void* data = calloc(allocSize, 20u);
				*(int*)array = (int)data;
				if (data == null)
				{
					return false;
				}
				*(int*)((byte*)array + 8) = (int)allocSize;
			}
			else
			{
				uint growBy = (uint)(*(int*)((byte*)array + 12));
				if (growBy == 0)
				{
					uint half = maxSize >> 1;
					uint needed = newSize - maxSize;
					growBy = ((needed > half) ? needed : half);
				}
				uint grown = growBy + maxSize;
				uint allocSize = ((newSize >= grown) ? newSize : grown);
				CentralServer.CChannelHealthStatusData.CStreamRecordingProfiles* data = (CentralServer.CChannelHealthStatusData.CStreamRecordingProfiles*)calloc(allocSize, 20u);
				if (data == null)
				{
					return false;
				}
				hfj(data, (CentralServer.CChannelHealthStatusData.CStreamRecordingProfiles*)(*(int*)array), (uint)(*(int*)((byte*)array + 4)));
				free((void*)(*(int*)array));
				*(int*)array = (int)data;
				*(int*)((byte*)array + 8) = (int)allocSize;
			}
		}
		return true;
	}
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hra(ATL.avf* map, ATL.avf.CNode* node)
	{
		return node == (ATL.avf.CNode*)(*(int*)((byte*)map + 20));
	}
	/// <summary>
	/// Post-order walk with child links at offsets 12 and 16, with hxw receiving each node after
	/// its subtrees.
	/// </summary>
	internal unsafe static void hrb(ATL.avf* map, ATL.avf.CNode* node)
	{
		if (node != (ATL.avf.CNode*)(*(int*)((byte*)map + 20)))
		{
			hrb(map, (ATL.avf.CNode*)(*(int*)((byte*)node + 12)));
			hrb(map, (ATL.avf.CNode*)(*(int*)((byte*)node + 16)));
			hxw(map, node);
		}
	}
	/// <summary>
	/// Follows the offset-12 link, the branch hrf takes for smaller keys, to the smallest key under
	/// the given node.
	/// </summary>
	internal unsafe static ATL.avf.CNode* hrc(ATL.avf* map, ATL.avf.CNode* node)
	{
		if (node != null)
		{
			ATL.avf.CNode* nil = (ATL.avf.CNode*)(*(int*)((byte*)map + 20));
			if (node != nil)
			{
				ATL.avf.CNode* current = node;
				ATL.avf.CNode* next;
				while ((next = (ATL.avf.CNode*)(*(int*)((byte*)current + 12))) != nil)
				{
					current = next;
				}
				return current;
			}
		}
		return null;
	}
	/// <summary>
	/// Same search as hqt but with links at 12 and 16. It uses hya to advance to the last node of a
	/// run of equal keys.
	/// </summary>
	internal unsafe static ATL.avf.CNode* hrf(ATL.avf* map, int key)
	{
		ATL.avf.CNode* found = null;
		ATL.avf.CNode* node = (ATL.avf.CNode*)(*(int*)map);
		ATL.avf.CNode* nil = (ATL.avf.CNode*)(*(int*)((byte*)map + 20));
		while (node != nil)
		{
			int nodeKey = *(int*)node;
			if (key < nodeKey)
			{
				node = (ATL.avf.CNode*)(*(int*)((byte*)node + 12));
			}
			else if (key != nodeKey)
			{
				node = (ATL.avf.CNode*)(*(int*)((byte*)node + 16));
			}
			else
			{
				found = node;
				break;
			}
		}
		if (found == null)
		{
			return null;
		}
		ATL.avf.CNode* next = hya(map, found);
		if (next != null)
		{
			while (key == *(int*)next)
			{
				found = next;
				next = hya(map, next);
				if (next == null)
				{
					break;
				}
			}
		}
		return found;
	}
	internal unsafe static uint hrg(ATL.avf* map)
	{
		return (uint)(*(int*)((byte*)map + 4));
	}
	/// <summary>
	/// Returns a pointer to the int key at offset 0 of the node the position points to.
	/// </summary>
	internal unsafe static int* hrh(ATL.avf* map, __POSITION* position)
	{
		if (position == null)
		{
			dwp(unchecked((int)0x80004005));
		}
		return (int*)position;
	}
	internal unsafe static ATL.ay* hri(ATL.avf* map, __POSITION* position)
	{
		if (position == null)
		{
			dwp(unchecked((int)0x80004005));
		}
		return (ATL.ay*)((byte*)position + 4);
	}
	internal unsafe static uint hrj(ATL.arc* array)
	{
		return (uint)(*(int*)((byte*)array + 4));
	}
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hrk(ATL.arc* array)
	{
		return *(int*)((byte*)array + 4) == 0;
	}
	/// <summary>
	/// Passes the array to hks with 0 and -1, the same path hpv takes when keepBuffer is false.
	/// </summary>
	internal unsafe static void hrl(ATL.arc* array)
	{
		hks(array, 0u, -1);
	}
	/// <summary>
	/// Indexed access for 72-byte elements. For example, index 1 maps to data plus 72. Its body is
	/// identical to imr.
	/// </summary>
	internal unsafe static CentralServer.CLayoutViewPortData* hrm(ATL.arc* array, uint index)
	{
		if (index >= (uint)(*(int*)((byte*)array + 4)))
		{
			dwp(unchecked((int)0x80070057));
		}
		return (CentralServer.CLayoutViewPortData*)(*(int*)array + (int)(index * 72u));
	}
	internal unsafe static CentralServer.CLayoutViewPortData* imr(ATL.arc* array, uint index)
	{
		if (index >= (uint)(*(int*)((byte*)array + 4)))
		{
			dwp(unchecked((int)0x80070057));
		}
		return (CentralServer.CLayoutViewPortData*)(*(int*)array + (int)(index * 72u));
	}
	/// <summary>
	/// Removes count elements starting at index. end wrapping below index or count means the
	/// unsigned sum overflowed, and that case goes to dwp like a range past the size.
	/// </summary>
	internal unsafe static void hrn(ATL.arc* array, uint index, uint count)
	{
		uint end = index + count;
		if (end >= index && end >= count)
		{
			uint size = (uint)(*(int*)((byte*)array + 4));
			if (end <= size)
			{
				uint moveCount = size - end;
				int offset = (int)index * 72;
				CentralServer.CLayoutViewPortData* first = (CentralServer.CLayoutViewPortData*)(offset + *(int*)array);
				if (0u < count)
				{
					CentralServer.CLayoutViewPortData* ptr = first;
					uint remaining = count;
					do
					{
						// hec is called with 0 on each removed element while it is still in place,
						// before the survivors are moved over it.
						hec(ptr, 0u);
						ptr = (CentralServer.CLayoutViewPortData*)((byte*)ptr + 72);
						remaining--;
					}
					while (remaining > 0u);
				}
				// Elements after the range move down to fill the gap. For example, with size 5,
				// index 1 and count 2, elements 3 and 4 move to slots 1 and 2 and the size becomes
				// 3.
				if (moveCount > 0u)
				{
					int data = *(int*)array;
					hff((CentralServer.CLayoutViewPortData*)(data + offset), (CentralServer.CLayoutViewPortData*)((int)(end * 72u) + data), moveCount);
				}
				*(int*)((byte*)array + 4) -= (int)count;
				return;
			}
		}
		dwp(unchecked((int)0x80070057));
	}
	/// <summary>
	/// Growth for 28-byte elements, with hov moving the old contents. 28 matches the element that
	/// hpn copies.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool hrp(ATL.asa* array, uint newSize)
	{
		uint maxSize = (uint)(*(int*)((byte*)array + 8));
		if (newSize > maxSize)
		{
			if (*(int*)array == 0)
			{
				uint growBy = (uint)(*(int*)((byte*)array + 12));
				uint allocSize = ((growBy > newSize) ? growBy : newSize);
				void* data = calloc(allocSize, 28u);
				*(int*)array = (int)data;
				if (data == null)
				{
					return false;
				}
				*(int*)((byte*)array + 8) = (int)allocSize;
			}
			else
			{
				uint growBy = (uint)(*(int*)((byte*)array + 12));
				if (growBy == 0)
				{
					uint half = maxSize >> 1;
					uint needed = newSize - maxSize;
					growBy = ((needed > half) ? needed : half);
				}
				uint grown = growBy + maxSize;
				uint allocSize = ((newSize >= grown) ? newSize : grown);
				CentralServer.CSequenceLayoutData* data = (CentralServer.CSequenceLayoutData*)calloc(allocSize, 28u);
				if (data == null)
				{
					return false;
				}
				hov(data, (CentralServer.CSequenceLayoutData*)(*(int*)array), (uint)(*(int*)((byte*)array + 4)));
				free((void*)(*(int*)array));
				*(int*)array = (int)data;
				*(int*)((byte*)array + 8) = (int)allocSize;
			}
		}
		return true;
	}
	internal unsafe static uint hrr(ATL.asc* array)
	{
		return (uint)(*(int*)((byte*)array + 4));
	}
	/// <summary>
	/// Passes the array to hli with 0 and -1.
	/// </summary>
	internal unsafe static void hrs(ATL.asc* array)
	{
		hli(array, 0u, -1);
	}
	/// <summary>
	/// Indexed access for 56-byte elements. For example, index 2 maps to data plus 112. Its body is
	/// identical to ims.
	/// </summary>
	internal unsafe static CentralServer.CVideoWallScreenData* hrt(ATL.asc* array, uint index)
	{
		if (index >= (uint)(*(int*)((byte*)array + 4)))
		{
			dwp(unchecked((int)0x80070057));
		}
		return (CentralServer.CVideoWallScreenData*)(*(int*)array + (int)(index * 56u));
	}
	internal unsafe static CentralServer.CVideoWallScreenData* ims(ATL.asc* array, uint index)
	{
		if (index >= (uint)(*(int*)((byte*)array + 4)))
		{
			dwp(unchecked((int)0x80070057));
		}
		return (CentralServer.CVideoWallScreenData*)(*(int*)array + (int)(index * 56u));
	}
}
