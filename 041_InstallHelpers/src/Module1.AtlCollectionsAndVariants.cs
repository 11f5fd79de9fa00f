/*
 * Implements resizable arrays with fixed-stride elements, a chained hash map with a lock counter
 * and block-allocated nodes, a block list, and wrappers that convert values to and from COM
 * variants. Each array header holds the data pointer at byte 0, the count at 4, the capacity at 8
 * and the grow-by at 12. Pointer fields are read and written as 32-bit ints. SetCount chooses
 * between releasing the buffer, resizing inside the capacity, or calling a growth helper. Append
 * sizes the target through a SetCount-style call and then copies the source element by element.
 * The map routines share the count at byte 4, the lock counter at 32, the block chain at 40 and
 * the free-node list at 44.
 */
#pragma warning disable
using System;
using System.Runtime.InteropServices;
using ATL;
using CentralServer;
using DataHelpers;
using std;

internal partial class Module1
{
    /// <summary>
    /// Resizes an array of 8-byte elements and returns false only when the growth call fails.
    /// Shrinking inside the capacity only lowers the count, and no call is made for the dropped
    /// slots.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetCount(aps* array, uint nNewSize, int nGrowBy)
    {
        // -1 keeps the stored grow-by. Any other value, including 0, replaces it before the
        // resize, so a growth call made later in this same call already sees it.
        if (nGrowBy != -1)
        {
            *(int*)((byte*)(void*)array + 12) = nGrowBy;
        }
        // A size of zero releases the whole buffer and resets count and capacity, so the next
        // growth starts from an empty header.
        if (nNewSize == 0)
        {
            // A pointer field of 0 means there is no buffer; in that case only the two counters
            // are reset.
            uint data = (uint)(*(int*)(void**)array);
            if (data != 0)
            {
                free((void*)data);
                *(int*)(void**)array = 0;
            }
            *(int*)((byte*)(void*)array + 4) = 0;
            *(int*)((byte*)(void*)array + 8) = 0;
        }
        else if (nNewSize <= (uint)(*(int*)((byte*)(void*)array + 8)))
        {
            uint count = (uint)(*(int*)((byte*)(void*)array + 4));
            // Inside capacity, the slots from the old count up to nNewSize go to hkf. For example,
            // count 3 and nNewSize 5 pass data + 24 and 2.
            if (nNewSize > count)
            {
                hkf((int)(count * 8 + *(int*)(void**)array), nNewSize - count);
            }
            *(int*)((byte*)(void*)array + 4) = (int)nNewSize;
        }
        else
        {
            // Beyond capacity, hke is called with nNewSize. A false result returns false before
            // the count is written.
            if (!hke(array, nNewSize))
            {
                return false;
            }
            // The count is read again after hke returns, and the slots from that count up to
            // nNewSize go to hkf before the new count is stored.
            uint count = (uint)(*(int*)((byte*)(void*)array + 4));
            hkf((int)(count * 8 + *(int*)(void**)array), nNewSize - count);
            *(int*)((byte*)(void*)array + 4) = (int)nNewSize;
        }
        return true;
    }

    /// <summary>
    /// The body is empty, and the aps SetCount above does not call it.
    /// </summary>
    internal static unsafe void CallDestructors(CDeviceHealthStatusData* pElements, uint nElements)
    {
    }

    /// <summary>
    /// Uses the same header and branches as the aps overload, but with 280-byte elements. Removed
    /// elements are passed to CallDestructors: all of them before the buffer is freed, or just the
    /// tail when shrinking inside the capacity.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetCount(apt* array, uint nNewSize, int nGrowBy)
    {
        if (nGrowBy != -1)
        {
            *(int*)((byte*)(void*)array + 12) = nGrowBy;
        }
        if (nNewSize == 0)
        {
            uint data = (uint)(*(int*)(void**)array);
            if (data != 0)
            {
                // Cleanup runs before free because it reads the elements that live inside the
                // buffer.
                CallDestructors((CChannelHealthStatusData*)data, (uint)(*(int*)((byte*)(void*)array + 4)));
                free((void*)data);
                *(int*)(void**)array = 0;
            }
            *(int*)((byte*)(void*)array + 4) = 0;
            *(int*)((byte*)(void*)array + 8) = 0;
        }
        else if (nNewSize <= (uint)(*(int*)((byte*)(void*)array + 8)))
        {
            uint count = (uint)(*(int*)((byte*)(void*)array + 4));
            if (nNewSize > count)
            {
                hkh((int)(count * 280 + *(int*)(void**)array), nNewSize - count);
            }
            else if (count > nNewSize)
            {
                // Shrink example: count 5 and nNewSize 2 clean 3 elements starting at data + 560.
                CallDestructors((CChannelHealthStatusData*)(int)(nNewSize * 280 + *(int*)(void**)array), count - nNewSize);
            }
            *(int*)((byte*)(void*)array + 4) = (int)nNewSize;
        }
        else
        {
            // hkg is the growth call for this element type. On false the method returns before the
            // count changes.
            if (!hkg(array, nNewSize))
            {
                return false;
            }
            uint count = (uint)(*(int*)((byte*)(void*)array + 4));
            hkh((int)(count * 280 + *(int*)(void**)array), nNewSize - count);
            *(int*)((byte*)(void*)array + 4) = (int)nNewSize;
        }
        return true;
    }

    /// <summary>
    /// Calls her once per element. An nElements of 0 skips the loop entirely.
    /// </summary>
    internal static unsafe void CallDestructors(CChannelHealthStatusData* pElements, uint nElements)
    {
        if (0 < nElements)
        {
            uint remaining = nElements;
            CChannelHealthStatusData* element = pElements;
            // The do-while with remaining-- > 1 runs exactly nElements passes. For 3, the test
            // sees 3, 2 and 1, and stops after the third pass.
            do
            {
                her(element);
                // Advances by 280 / sizeof(CChannelHealthStatusData) elements. That is one element
                // when the struct is 280 bytes, which is the stride SetCount uses.
                element += 280uL / (ulong)sizeof(CChannelHealthStatusData);
            }
            while (remaining-- > 1);
        }
    }

    /// <summary>
    /// Returns the node at *pos, viewed as its pair, and sets *pos to what hkm gives for that node.
    /// A caller iterates by passing the same position variable again. The node read from *pos is
    /// used without a null check.
    /// </summary>
    internal static unsafe apw.CPair* GetNext(apw* map, __POSITION** pos)
    {
        apw.CNode* node = (apw.CNode*)(*pos);
        *pos = (__POSITION*)hkm(map, node);
        return (apw.CPair*)node;
    }

    /// <summary>
    /// Decrements the lock counter at byte 32. Each DisableAutoRehash therefore needs one matching
    /// call here before IsLocked turns false.
    /// </summary>
    internal static unsafe void EnableAutoRehash(apw* map)
    {
        *(int*)((byte*)(void*)map + 32) = *(int*)((byte*)(void*)map + 32) - 1;
    }

    /// <summary>
    /// Increments the lock counter at byte 32. While the counter is nonzero, FreeNode skips its
    /// shrink rehash.
    /// </summary>
    internal static unsafe void DisableAutoRehash(apw* map)
    {
        *(int*)((byte*)(void*)map + 32) = *(int*)((byte*)(void*)map + 32) + 1;
    }

    /// <summary>
    /// Stores the optimal, low and high load factors at bytes 12, 16 and 20, then calls hkn. With
    /// bRehashNow set, a count above the value at byte 24 or below the one at byte 28 makes hkj run
    /// with guk's bin count for the current count. This path ignores the lock counter.
    /// </summary>
    internal static unsafe void SetOptimalLoad(apw* map, float fOptimalLoad, float fLoThreshold, float fHiThreshold, [MarshalAs(UnmanagedType.U1)] bool bRehashNow)
    {
        *(float*)((byte*)(void*)map + 12) = fOptimalLoad;
        *(float*)((byte*)(void*)map + 16) = fLoThreshold;
        *(float*)((byte*)(void*)map + 20) = fHiThreshold;
        hkn(map);
        if (bRehashNow)
        {
            uint count = (uint)(*(int*)((byte*)(void*)map + 4));
            if (count > (uint)(*(int*)((byte*)(void*)map + 24)) || count < (uint)(*(int*)((byte*)(void*)map + 28)))
            {
                hkj(map, guk(map, count));
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLocked(apw* map)
    {
        // Any nonzero counter reads as locked, including a negative one left by an extra
        // EnableAutoRehash.
        return (byte)((*(int*)((byte*)(void*)map + 32) != 0) ? 1u : 0u) != 0;
    }

    /// <summary>
    /// Runs heb on the node's pair and pushes the node onto the free list, storing the old head in
    /// the node's link at byte 8. It then decrements the count at byte 4, may rehash smaller, and
    /// drops all blocks once the map is empty.
    /// </summary>
    internal static unsafe void FreeNode(apw* map, apw.CNode* pNode)
    {
        if (pNode == null)
        {
            // A null node makes the method call dwp with an error code.
            dwp(-2147467259);
        }
        heb((apw.CPair*)pNode, 0u);
        *(int*)((byte*)(void*)pNode + 8) = *(int*)((byte*)(void*)map + 44);
        *(int*)((byte*)(void*)map + 44) = (int)(void*)pNode;
        *(int*)((byte*)(void*)map + 4) = *(int*)((byte*)(void*)map + 4) - 1;
        // The shrink rehash happens only when the new count is below the low threshold at byte 28
        // and the lock counter is zero. For example, with threshold 4 and the count dropping to 3
        // while unlocked, hkj gets guk's size for 3.
        uint count = (uint)(*(int*)((byte*)(void*)map + 4));
        if (count < (uint)(*(int*)((byte*)(void*)map + 28)) && 0 == ((*(int*)((byte*)(void*)map + 32) != 0) ? 1u : 0u))
        {
            hkj(map, guk(map, count));
        }
        // On the last node, FreePlexes releases every block and resets the free-list head at byte
        // 44. This way the header keeps no pointer into released memory, including the node just
        // pushed.
        if (*(int*)((byte*)(void*)map + 4) == 0)
        {
            FreePlexes(map);
        }
    }

    /// <summary>
    /// Clears the free-list head, then walks the block chain from byte 40, where each block's first
    /// 4 bytes link to the next block. It frees each block and finally zeroes the chain head.
    /// </summary>
    internal static unsafe void FreePlexes(apw* map)
    {
        *(int*)((byte*)(void*)map + 44) = 0;
        uint blocks = (uint)(*(int*)((byte*)(void*)map + 40));
        if (blocks != 0)
        {
            ulong plex = blocks;
            do
            {
                void* current = (void*)plex;
                // The next link is read before free because the memory holding it is released on
                // the following line.
                plex = *(uint*)plex;
                free(current);
            }
            while (plex != 0);
            *(int*)((byte*)(void*)map + 40) = 0;
        }
    }

    /// <summary>
    /// Creates the bin table on first use. When the pointer at byte 0 is 0, guf is called with the
    /// bin count at byte 8 and true, and a false result goes to dwp. The node itself is produced by
    /// hkk from the key, bin index and hash.
    /// </summary>
    internal static unsafe apw.CNode* NewNode(apw* map, char* key, uint iBin, uint nHash)
    {
        if (*(int*)(void**)map == 0 && !guf(map, (uint)(*(int*)((byte*)(void*)map + 8)), true))
        {
            dwp(-2147024882);
        }
        return hkk(map, key, iBin, nHash);
    }

    /// <summary>
    /// Zeroes the 32-bit fields at bytes 0, 4, 8, 12 and 20 and stores nBlockSize at 16. It returns
    /// the same pointer so the call can be used in an expression.
    /// </summary>
    internal static unsafe avf* Construct(avf* list, uint nBlockSize)
    {
        *(int*)(void**)list = 0;
        *(int*)((byte*)(void*)list + 4) = 0;
        *(int*)((byte*)(void*)list + 8) = 0;
        *(int*)((byte*)(void*)list + 12) = 0;
        *(int*)((byte*)(void*)list + 16) = (int)nBlockSize;
        *(int*)((byte*)(void*)list + 20) = 0;
        return list;
    }

    /// <summary>
    /// Calls hkp first, then frees the block at byte 20 when it is nonzero. That field is not reset
    /// afterwards, so a destroyed list must not be destroyed again.
    /// </summary>
    internal static unsafe void Destroy(avf* list)
    {
        hkp(list);
        uint blocks = (uint)(*(int*)((byte*)(void*)list + 20));
        if (blocks != 0)
        {
            free((void*)blocks);
        }
    }

    /// <summary>
    /// Appends every element of aSrc and returns the index of the first appended element, which is
    /// the old count. Example: count 3 and source count 2 resize to 5, hhc fills elements 3 and 4,
    /// and 3 is returned.
    /// </summary>
    internal static unsafe uint Append(arc* array, arc* aSrc)
    {
        uint oldCount = (uint)(*(int*)((byte*)(void*)array + 4));
        // AddWithOverflowCheck guards the combined size, and -1 keeps the stored grow-by. A false
        // result from hks is passed to dwp as an error code.
        if (!hks(array, AddWithOverflowCheck(oldCount, (uint)(*(int*)((byte*)(void*)aSrc + 4))), -1))
        {
            dwp(-2147024882);
        }
        // The source count and data pointer are read after the resize call returns.
        uint sourceCount = (uint)(*(int*)((byte*)(void*)aSrc + 4));
        void* source = *(void**)aSrc;
        CLayoutViewPortData* destination = (CLayoutViewPortData*)((byte*)(void*)((int)oldCount * 72 + *(int*)(void**)array));
        if (0u < sourceCount)
        {
            uint remaining = sourceCount;
            CLayoutViewPortData* element = destination;
            // offset is the byte distance from the destination slot to the source data, fixed
            // once. element + offset therefore always addresses the source element at the same
            // index.
            long offset = (int)((byte*)source - (byte*)(void*)destination);
            do
            {
                // hhc receives the destination element first and the matching source element
                // second.
                hhc(element, (CLayoutViewPortData*)(offset + (byte*)(void*)element));
                element += 72uL / (ulong)sizeof(CLayoutViewPortData);
            }
            while (remaining-- > 1);
        }
        return oldCount;
    }

    /// <summary>
    /// Raises the capacity at byte 8 to at least nNewSize for 72-byte elements without touching the
    /// count. It returns false only when calloc fails, and a size already within capacity returns
    /// true at once.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GrowBuffer(arc* array, uint nNewSize)
    {
        uint capacity = (uint)(*(int*)((byte*)(void*)array + 8));
        if (nNewSize > capacity)
        {
            // The first allocation takes max(growBy, nNewSize) zeroed slots; for example, grow-by
            // 16 and nNewSize 5 give 16. The result is stored before the null check, so on failure
            // the pointer stays 0 and the capacity is unchanged.
            if (*(int*)(void**)array == 0)
            {
                uint growBy = (uint)(*(int*)((byte*)(void*)array + 12));
                uint newCapacity = ((growBy > nNewSize) ? growBy : nNewSize);
                void* data = calloc(newCapacity, 72u);
                *(int*)(void**)array = (int)data;
                if (data == null)
                {
                    return false;
                }
                *(int*)((byte*)(void*)array + 8) = (int)newCapacity;
            }
            else
            {
                uint growBy = (uint)(*(int*)((byte*)(void*)array + 12));
                // A grow-by of 0 means growing by half the capacity, or by the shortfall when that
                // is larger.
                if (growBy == 0)
                {
                    growBy = capacity >> 1;
                    uint missing = nNewSize - capacity;
                    growBy = ((missing > growBy) ? missing : growBy);
                }
                // Example: capacity 10, grow-by 0 and nNewSize 12 give half 5 and shortfall 2, so
                // grow-by 5 and a new capacity of 15. With nNewSize 30 the new capacity would be
                // 30.
                uint grownCapacity = growBy + capacity;
                uint newCapacity = ((nNewSize >= grownCapacity) ? nNewSize : grownCapacity);
                CLayoutViewPortData* newData = (CLayoutViewPortData*)calloc(newCapacity, 72u);
                // If calloc fails, the old buffer and capacity stay in place.
                if (newData == null)
                {
                    return false;
                }
                // hff gets the new buffer, the old buffer and the current count. Only after that
                // is the old buffer freed and the header switched to the new one.
                hff(newData, (CLayoutViewPortData*)(*(int*)(void**)array), (uint)(*(int*)((byte*)(void*)array + 4)));
                free((void*)(*(int*)(void**)array));
                *(int*)(void**)array = (int)newData;
                *(int*)((byte*)(void*)array + 8) = (int)newCapacity;
            }
        }
        return true;
    }

    /// <summary>
    /// Calls hec with 0 on each 72-byte element, nElements times.
    /// </summary>
    internal static unsafe void CallDestructors(CLayoutViewPortData* pElements, uint nElements)
    {
        if (0u < nElements)
        {
            uint remaining = nElements;
            CLayoutViewPortData* element = pElements;
            do
            {
                hec(element, 0u);
                element += 72uL / (ulong)sizeof(CLayoutViewPortData);
            }
            while (remaining-- > 1);
        }
    }

    /// <summary>
    /// Same pattern as the other SetCount overloads, with 24-byte CPreset elements. hku fills the
    /// slots between the old count and nNewSize, hkt is the growth call, and CallDestructors
    /// handles removed elements.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetCount(are* array, uint nNewSize, int nGrowBy)
    {
        if (nGrowBy != -1)
        {
            *(int*)((byte*)(void*)array + 12) = nGrowBy;
        }
        if (nNewSize == 0)
        {
            uint data = (uint)(*(int*)(void**)array);
            if (data != 0)
            {
                CallDestructors((CPreset*)data, (uint)(*(int*)((byte*)(void*)array + 4)));
                free((void*)data);
                *(int*)(void**)array = 0;
            }
            *(int*)((byte*)(void*)array + 4) = 0;
            *(int*)((byte*)(void*)array + 8) = 0;
        }
        else if (nNewSize <= (uint)(*(int*)((byte*)(void*)array + 8)))
        {
            uint count = (uint)(*(int*)((byte*)(void*)array + 4));
            if (nNewSize > count)
            {
                hku((int)(count * 24 + *(int*)(void**)array), nNewSize - count);
            }
            else if (count > nNewSize)
            {
                // Shrink example: count 4 and nNewSize 1 clean 3 elements starting at data + 24.
                CallDestructors((CPreset*)(int)(nNewSize * 24 + *(int*)(void**)array), count - nNewSize);
            }
            *(int*)((byte*)(void*)array + 4) = (int)nNewSize;
        }
        else
        {
            if (!hkt(array, nNewSize))
            {
                return false;
            }
            uint count = (uint)(*(int*)((byte*)(void*)array + 4));
            hku((int)(count * 24 + *(int*)(void**)array), nNewSize - count);
            *(int*)((byte*)(void*)array + 4) = (int)nNewSize;
        }
        return true;
    }

    /// <summary>
    /// Runs het on each 24-byte element, nElements times.
    /// </summary>
    internal static unsafe void CallDestructors(CPreset* pElements, uint nElements)
    {
        if (0u < nElements)
        {
            uint remaining = nElements;
            CPreset* element = pElements;
            do
            {
                het(element);
                element += 24uL / (ulong)sizeof(CPreset);
            }
            while (remaining-- > 1);
        }
    }

    /// <summary>
    /// Uses 24-byte CTourRoutePoint elements. hkw fills the new slots, hkv is the growth call, and
    /// removed elements go to CallDestructors.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetCount(arg* array, uint nNewSize, int nGrowBy)
    {
        if (nGrowBy != -1)
        {
            *(int*)((byte*)(void*)array + 12) = nGrowBy;
        }
        if (nNewSize == 0)
        {
            uint data = (uint)(*(int*)(void**)array);
            if (data != 0)
            {
                CallDestructors((CTourRoutePoint*)data, (uint)(*(int*)((byte*)(void*)array + 4)));
                free((void*)data);
                *(int*)(void**)array = 0;
            }
            *(int*)((byte*)(void*)array + 4) = 0;
            *(int*)((byte*)(void*)array + 8) = 0;
        }
        else if (nNewSize <= (uint)(*(int*)((byte*)(void*)array + 8)))
        {
            uint count = (uint)(*(int*)((byte*)(void*)array + 4));
            if (nNewSize > count)
            {
                hkw((int)(count * 24 + *(int*)(void**)array), nNewSize - count);
            }
            else if (count > nNewSize)
            {
                CallDestructors((CTourRoutePoint*)(int)(nNewSize * 24 + *(int*)(void**)array), count - nNewSize);
            }
            *(int*)((byte*)(void*)array + 4) = (int)nNewSize;
        }
        else
        {
            if (!hkv(array, nNewSize))
            {
                return false;
            }
            uint count = (uint)(*(int*)((byte*)(void*)array + 4));
            hkw((int)(count * 24 + *(int*)(void**)array), nNewSize - count);
            *(int*)((byte*)(void*)array + 4) = (int)nNewSize;
        }
        return true;
    }

    /// <summary>
    /// Each element's start is passed to VariantClear as a VARIANT, stepping 24 bytes per element.
    /// </summary>
    internal static unsafe void CallDestructors(CTourRoutePoint* pElements, uint nElements)
    {
        if (0u < nElements)
        {
            CTourRoutePoint* element = pElements;
            uint remaining = nElements;
            do
            {
                VariantClear((tagVARIANT*)element);
                element += 24uL / (ulong)sizeof(CTourRoutePoint);
            }
            while (remaining-- > 1);
        }
    }

    /// <summary>
    /// Uses 28-byte CTour elements. hky fills the new slots, hkx is the growth call, and removed
    /// elements go to CallDestructors.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetCount(ari* array, uint nNewSize, int nGrowBy)
    {
        if (nGrowBy != -1)
        {
            *(int*)((byte*)(void*)array + 12) = nGrowBy;
        }
        if (nNewSize == 0)
        {
            uint data = (uint)(*(int*)(void**)array);
            if (data != 0)
            {
                CallDestructors((CTour*)data, (uint)(*(int*)((byte*)(void*)array + 4)));
                free((void*)data);
                *(int*)(void**)array = 0;
            }
            *(int*)((byte*)(void*)array + 4) = 0;
            *(int*)((byte*)(void*)array + 8) = 0;
        }
        else if (nNewSize <= (uint)(*(int*)((byte*)(void*)array + 8)))
        {
            uint count = (uint)(*(int*)((byte*)(void*)array + 4));
            if (nNewSize > count)
            {
                hky((int)(count * 28 + *(int*)(void**)array), nNewSize - count);
            }
            else if (count > nNewSize)
            {
                CallDestructors((CTour*)(int)(nNewSize * 28 + *(int*)(void**)array), count - nNewSize);
            }
            *(int*)((byte*)(void*)array + 4) = (int)nNewSize;
        }
        else
        {
            if (!hkx(array, nNewSize))
            {
                return false;
            }
            uint count = (uint)(*(int*)((byte*)(void*)array + 4));
            hky((int)(count * 28 + *(int*)(void**)array), nNewSize - count);
            *(int*)((byte*)(void*)array + 4) = (int)nNewSize;
        }
        return true;
    }

    /// <summary>
    /// Runs hev on each 28-byte element, nElements times.
    /// </summary>
    internal static unsafe void CallDestructors(CTour* pElements, uint nElements)
    {
        if (0u < nElements)
        {
            uint remaining = nElements;
            CTour* element = pElements;
            do
            {
                hev(element);
                element += 28uL / (ulong)sizeof(CTour);
            }
            while (remaining-- > 1);
        }
    }

    /// <summary>
    /// Each 28-byte element carries an array header at byte 8. The walk starts at pElements + 8 and
    /// hands that inner header to gcw, advancing 28 / sizeof(CSequenceLayoutData) elements per
    /// pass.
    /// </summary>
    internal static unsafe void CallDestructors(CSequenceLayoutData* pElements, uint nElements)
    {
        if (0u < nElements)
        {
            CSequenceLayoutData* layouts = (CSequenceLayoutData*)((byte*)pElements + 8);
            uint remaining = nElements;
            do
            {
                gcw((arc*)layouts);
                layouts += 28uL / (ulong)sizeof(CSequenceLayoutData);
            }
            while (remaining-- > 1);
        }
    }

    /// <summary>
    /// Follows the arc Append with 56-byte CVideoWallScreenData elements. hli resizes and hhb
    /// copies each element, and the old count is returned as the index of the first new element.
    /// </summary>
    internal static unsafe uint Append(asc* array, asc* aSrc)
    {
        uint oldCount = (uint)(*(int*)((byte*)(void*)array + 4));
        if (!hli(array, AddWithOverflowCheck(oldCount, (uint)(*(int*)((byte*)(void*)aSrc + 4))), -1))
        {
            dwp(-2147024882);
        }
        uint sourceCount = (uint)(*(int*)((byte*)(void*)aSrc + 4));
        void* source = *(void**)aSrc;
        CVideoWallScreenData* destination = (CVideoWallScreenData*)((byte*)(void*)((int)oldCount * 56 + *(int*)(void**)array));
        if (0u < sourceCount)
        {
            uint remaining = sourceCount;
            CVideoWallScreenData* element = destination;
            // The fixed offset maps each destination slot to the source element at the same index.
            long offset = (int)((byte*)source - (byte*)(void*)destination);
            do
            {
                hhb(element, (CVideoWallScreenData*)(offset + (byte*)(void*)element));
                element += 56uL / (ulong)sizeof(CVideoWallScreenData);
            }
            while (remaining-- > 1);
        }
        return oldCount;
    }

    /// <summary>
    /// Runs hex on each 56-byte element, nElements times.
    /// </summary>
    internal static unsafe void CallDestructors(CVideoWallScreenData* pElements, uint nElements)
    {
        if (0u < nElements)
        {
            uint remaining = nElements;
            CVideoWallScreenData* element = pElements;
            do
            {
                hex(element);
                element += 56uL / (ulong)sizeof(CVideoWallScreenData);
            }
            while (remaining-- > 1);
        }
    }

    /// <summary>
    /// Uses 48-byte CBackupFileData elements. hlk fills the new slots, hlj is the growth call, and
    /// removed elements go to CallDestructors.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetCount(asp* array, uint nNewSize, int nGrowBy)
    {
        if (nGrowBy != -1)
        {
            *(int*)((byte*)(void*)array + 12) = nGrowBy;
        }
        if (nNewSize == 0)
        {
            uint data = (uint)(*(int*)(void**)array);
            if (data != 0)
            {
                CallDestructors((CBackupFileData*)data, (uint)(*(int*)((byte*)(void*)array + 4)));
                free((void*)data);
                *(int*)(void**)array = 0;
            }
            *(int*)((byte*)(void*)array + 4) = 0;
            *(int*)((byte*)(void*)array + 8) = 0;
        }
        else if (nNewSize <= (uint)(*(int*)((byte*)(void*)array + 8)))
        {
            uint count = (uint)(*(int*)((byte*)(void*)array + 4));
            if (nNewSize > count)
            {
                hlk((int)(count * 48 + *(int*)(void**)array), nNewSize - count);
            }
            else if (count > nNewSize)
            {
                CallDestructors((CBackupFileData*)(int)(nNewSize * 48 + *(int*)(void**)array), count - nNewSize);
            }
            *(int*)((byte*)(void*)array + 4) = (int)nNewSize;
        }
        else
        {
            if (!hlj(array, nNewSize))
            {
                return false;
            }
            uint count = (uint)(*(int*)((byte*)(void*)array + 4));
            hlk((int)(count * 48 + *(int*)(void**)array), nNewSize - count);
            *(int*)((byte*)(void*)array + 4) = (int)nNewSize;
        }
        return true;
    }

    /// <summary>
    /// Runs hey on each 48-byte element, nElements times.
    /// </summary>
    internal static unsafe void CallDestructors(CBackupFileData* pElements, uint nElements)
    {
        if (0u < nElements)
        {
            uint remaining = nElements;
            CBackupFileData* element = pElements;
            do
            {
                hey(element);
                element += 48uL / (ulong)sizeof(CBackupFileData);
            }
            while (remaining-- > 1);
        }
    }

    /// <summary>
    /// Works on 8-byte elements. Each copy passes the destination element and the source element to
    /// dpj, then copies the second 4-byte word directly. It returns the old count.
    /// </summary>
    internal static unsafe uint Append(aui* array, aui* aSrc)
    {
        uint oldCount = (uint)(*(int*)((byte*)(void*)array + 4));
        uint addedCount = (uint)(*(int*)((byte*)(void*)aSrc + 4));
        if (!hll(array, AddWithOverflowCheck(oldCount, addedCount), -1))
        {
            dwp(-2147024882);
        }
        uint sourceCount = (uint)(*(int*)((byte*)(void*)aSrc + 4));
        CIndicatorStateData* source = *(CIndicatorStateData**)aSrc;
        CIndicatorStateData* destination = (CIndicatorStateData*)((byte*)(void*)((int)oldCount * 8 + *(int*)(void**)array));
        if (0u < sourceCount)
        {
            CIndicatorStateData* sourceElement = source;
            CIndicatorStateData* destinationState = (CIndicatorStateData*)((byte*)destination + 4);
            // destinationState points 4 bytes into the current destination element, and adding
            // offset reaches the same field of the source element.
            long offset = (int)((byte*)(void*)source - (byte*)(void*)destination);
            uint remaining = sourceCount;
            do
            {
                // destinationState - 4 is the start of the destination element, so dpj receives
                // whole-element addresses for both sides.
                dpj((ob*)((byte*)destinationState - 4), (ob*)sourceElement);
                *(int*)destinationState = *(int*)(offset + (byte*)(void*)destinationState);
                sourceElement = (CIndicatorStateData*)((byte*)sourceElement + 8);
                destinationState = (CIndicatorStateData*)((byte*)destinationState + 8);
            }
            while (remaining-- > 1);
        }
        return oldCount;
    }

    /// <summary>
    /// Each 8-byte element holds a ushort pointer at byte 0. dve receives the address 8 ushorts, or
    /// 16 bytes, before that pointer.
    /// </summary>
    internal static unsafe void CallDestructors(CIndicatorStateData* pElements, uint nElements)
    {
        if (0u < nElements)
        {
            CIndicatorStateData* element = pElements;
            uint remaining = nElements;
            do
            {
                dve(*(ushort**)element - 8);
                element += 8uL / (ulong)sizeof(CIndicatorStateData);
            }
            while (remaining-- > 1);
        }
    }

    /// <summary>
    /// Cleanup goes through gvk rather than a CallDestructors overload. The stride is 300 bytes,
    /// hln fills the new slots and hlm is the growth call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetCount(aul* array, uint nNewSize, int nGrowBy)
    {
        if (nGrowBy != -1)
        {
            *(int*)((byte*)(void*)array + 12) = nGrowBy;
        }
        if (nNewSize == 0)
        {
            uint data = (uint)(*(int*)(void**)array);
            if (data != 0)
            {
                gvk(data, (uint)(*(int*)((byte*)(void*)array + 4)));
                free((void*)data);
                *(int*)(void**)array = 0;
            }
            *(int*)((byte*)(void*)array + 4) = 0;
            *(int*)((byte*)(void*)array + 8) = 0;
        }
        else if (nNewSize <= (uint)(*(int*)((byte*)(void*)array + 8)))
        {
            uint count = (uint)(*(int*)((byte*)(void*)array + 4));
            if (nNewSize > count)
            {
                hln((int)(count * 300 + *(int*)(void**)array), nNewSize - count);
            }
            else if (count > nNewSize)
            {
                // Shrink example: count 3 and nNewSize 1 pass data + 300 and 2 to gvk.
                gvk((int)(nNewSize * 300 + *(int*)(void**)array), count - nNewSize);
            }
            *(int*)((byte*)(void*)array + 4) = (int)nNewSize;
        }
        else
        {
            if (!hlm(array, nNewSize))
            {
                return false;
            }
            uint count = (uint)(*(int*)((byte*)(void*)array + 4));
            hln((int)(count * 300 + *(int*)(void**)array), nNewSize - count);
            *(int*)((byte*)(void*)array + 4) = (int)nNewSize;
        }
        return true;
    }

    /// <summary>
    /// Returns tLeft + tRight when the sum fits in 32 bits. The test 4294967295 - tLeft &gt;=
    /// tRight checks for room without wrapping.
    /// </summary>
    internal static uint AddWithOverflowCheck(uint tLeft, uint tRight)
    {
        long sum;
        if (4294967295u - tLeft >= tRight)
        {
            sum = tLeft + tRight;
        }
        else
        {
            // Example: tLeft 4294967290 leaves room for 5, so a tRight of 10 sends an error code
            // to dwp, and 0 is returned once dwp returns.
            dwp(-2147024362);
            sum = 0L;
        }
        return (uint)sum;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe CResourceData* Identity(CResourceData* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Writes _Ptr into the holder's first 32-bit slot and returns the holder.
    /// </summary>
    internal static unsafe afy* Construct(afy* holder, CResourceData* _Ptr)
    {
        *(int*)(void**)holder = (int)_Ptr;
        return holder;
    }

    internal static unsafe ahy* Identity(ahy* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// _Dt is accepted but not stored; only _Ptr is written into the first slot.
    /// </summary>
    internal static unsafe ahz* Construct(ahz* holder, CResourceData* _Ptr, ahy* _Dt)
    {
        *(int*)(void**)holder = (int)_Ptr;
        return holder;
    }

    internal static unsafe CDbDataChannel* Identity(CDbDataChannel* _Arg)
    {
        return _Arg;
    }

    internal static unsafe afv* Construct(afv* holder, CDbDataChannel* _Ptr)
    {
        *(int*)(void**)holder = (int)_Ptr;
        return holder;
    }

    internal static unsafe ahw* Identity(ahw* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// _Dt is ignored here as well; the holder keeps only the channel pointer.
    /// </summary>
    internal static unsafe ahz* Construct(ahz* holder, CDbDataChannel* _Ptr, ahw* _Dt)
    {
        *(int*)(void**)holder = (int)_Ptr;
        return holder;
    }

    /// <summary>
    /// The map and array overloads pass the variant as the helper's second argument in ToVariant
    /// and as its first argument in FromVariant.
    /// </summary>
    internal static unsafe void ToVariant(aaa* Map, CComVariant* vVariant)
    {
        gwa((amk*)Map, vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, aaa* Map)
    {
        gwb(vVariant, (amk*)Map);
    }

    internal static unsafe void ToVariant(CPassword* Value, CComVariant* vVariant)
    {
        // The value overloads pass the value first and the variant, cast to CComVariantArray,
        // second, in both directions.
        hgs((amf*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CPassword* Value)
    {
        hgr((amf*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void ToVariant(CWatchdogData* Value, CComVariant* vVariant)
    {
        hgi((anh*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CWatchdogData* Value)
    {
        hgh((anh*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void ToVariant(CRecordingProperties* Value, CComVariant* vVariant)
    {
        hgg((ani*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CRecordingProperties* Value)
    {
        hgf((ani*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void ToVariant(CNtpServerData* Value, CComVariant* vVariant)
    {
        hgp((amy*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CNtpServerData* Value)
    {
        hgo((amy*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void ToVariant(CSyslogServerData* Value, CComVariant* vVariant)
    {
        hgn((amz*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CSyslogServerData* Value)
    {
        hgm((amz*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void ToVariant(CDataBuffer* Value, CComVariant* vVariant)
    {
        dym(Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CDataBuffer* Value)
    {
        // dyn takes the variant as a plain CComVariant, unlike the other value overloads, which
        // cast it.
        dyn(Value, vVariant);
    }

    internal static unsafe void ToVariant(CRectF* Value, CComVariant* vVariant)
    {
        hgl((ana*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CRectF* Value)
    {
        hgk((ana*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void ToVariant(aac* Array, CComVariant* vVariant)
    {
        gxe((aod*)Array, vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, aac* Array)
    {
        gxf(vVariant, (aod*)Array);
    }

    internal static unsafe void ToVariant(aab* Array, CComVariant* vVariant)
    {
        gxg((aoi*)Array, vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, aab* Array)
    {
        gxh(vVariant, (aoi*)Array);
    }

    internal static unsafe void ToVariant(aah* Array, CComVariant* vVariant)
    {
        gxi((aok*)Array, vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, aah* Array)
    {
        gxj(vVariant, (aok*)Array);
    }

    internal static unsafe void ToVariant(CMotionDetectorData* Value, CComVariant* vVariant)
    {
        hge((any*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CMotionDetectorData* Value)
    {
        hgd((any*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void ToVariant(CPosOverlayConfigData* Value, CComVariant* vVariant)
    {
        hgc((anz*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CPosOverlayConfigData* Value)
    {
        hgb((anz*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void ToVariant(CDewarpConfigData* Value, CComVariant* vVariant)
    {
        hga((aoa*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CDewarpConfigData* Value)
    {
        hfz((aoa*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void ToVariant(CChannelAudioInputData* Value, CComVariant* vVariant)
    {
        hfy((aob*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CChannelAudioInputData* Value)
    {
        hfx((aob*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void ToVariant(CChannelDigitalInputsData* Value, CComVariant* vVariant)
    {
        hfw((aoe*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CChannelDigitalInputsData* Value)
    {
        hfv((aoe*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe CSourceData* Identity(CSourceData* _Arg)
    {
        return _Arg;
    }

    internal static unsafe afm* Construct(afm* holder, CSourceData* _Ptr)
    {
        *(int*)(void**)holder = (int)_Ptr;
        return holder;
    }

    internal static unsafe ahq* Identity(ahq* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// _Dt is ignored; only the source pointer is stored.
    /// </summary>
    internal static unsafe ahz* Construct(ahz* holder, CSourceData* _Ptr, ahq* _Dt)
    {
        *(int*)(void**)holder = (int)_Ptr;
        return holder;
    }

    internal static unsafe void ToVariant(CDeviceDigitalOutputsData* Value, CComVariant* vVariant)
    {
        hfs((aol*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CDeviceDigitalOutputsData* Value)
    {
        hfr((aol*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void ToVariant(CUserPoliciesData* Value, CComVariant* vVariant)
    {
        hfq((aoq*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CUserPoliciesData* Value)
    {
        hfp((aoq*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void ToVariant(abm* Map, CComVariant* vVariant)
    {
        gye((ara*)Map, vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, abm* Map)
    {
        gyf(vVariant, (ara*)Map);
    }

    /// <summary>
    /// The abn array is handed to gyg as an arc, the 72-byte element array that Append and
    /// GrowBuffer above work on.
    /// </summary>
    internal static unsafe void ToVariant(abn* Array, CComVariant* vVariant)
    {
        gyg((arc*)Array, vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, abn* Array)
    {
        gyh(vVariant, (arc*)Array);
    }

    internal static unsafe void ToVariant(CVisualLayoutData* Value, CComVariant* vVariant)
    {
        eth((aet*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void FromVariant(CComVariant* vVariant, CVisualLayoutData* Value)
    {
        etg((aet*)Value, (CComVariantArray*)vVariant);
    }

    internal static unsafe void ToVariant(abv* Array, CComVariant* vVariant)
    {
        // Converts the abv array through gym, cast to asc, the 56-byte element array that the asc
        // Append fills.
        gym((asc*)Array, vVariant);
    }
}
