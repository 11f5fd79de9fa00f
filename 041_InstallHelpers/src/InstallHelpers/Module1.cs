/*
 * Low-level helpers that work on raw memory layouts of growable arrays, ordered maps and small
 * records. Fields are reached by fixed byte offsets, and pointers are stored as 32-bit ints. The
 * arrays share one layout: data pointer at 0, count at 4, capacity at 8 and grow-by at 12. The
 * resize methods choose between freeing, building or destroying elements in place, and growing;
 * the growth methods allocate with calloc, copy the live elements and free the old block. The maps
 * keep a root at 0, a count at 4, a block chain at 12 and an end sentinel at 20. Set-at,
 * remove-all and iteration all walk from that root and stop at the sentinel.
 */
using System;
using System.Runtime.InteropServices;
using InstallHelpers.CentralServer;
using InstallHelpers.InstallerActions;
using InstallHelpers.LicenseHelpers;
using InstallHelpers.CommonHelpers;
using InstallHelpers.ATL;

namespace InstallHelpers
{
    partial class Module1
    {
        /// <summary>
        /// Copies one 16-byte record field by field and returns the target so calls can be chained.
        /// The two string handles at offsets 0 and 4 go through dpj, and the two ints at 8 and 12
        /// are copied directly.
        /// </summary>
        internal static unsafe CChannelDigitalInputData* hhg(CChannelDigitalInputData* c, [In] CChannelDigitalInputData *A_0)
        {
            // The strings go through dpj instead of a raw copy, so whatever dpj does to each
            // string handle happens for both the first and the second string field.
            dpj((CSimpleString*)c, (CSimpleString*)A_0);
            dpj((CSimpleString*)((byte*)c + 4), (CSimpleString*)((byte*)A_0 + 4));
            *(int*)((byte *)c + 8) = *(int*)((byte *)A_0 + 8);
            *(int*)((byte *)c + 12) = *(int*)((byte *)A_0 + 12);
            return c;
        }

        /// <summary>
        /// Assigns one pointer array to another. When both pointers are the same address nothing
        /// happens; otherwise the target is emptied and then the source is appended.
        /// Self-assignment has to be skipped: clearing first would otherwise empty the source
        /// before it was read.
        /// </summary>
        internal static unsafe CATLArray_IntPtr* hhh(CATLArray_IntPtr* c, [In] CATLArray_IntPtr *Array)
        {
            if ((int)(IntPtr)c != (int)(IntPtr)Array)
            {
                // Passes false so the target's elements are dropped through hld rather than
                // removed one by one (see hhl).
                hhl(c, false);
                hlf((CATLBasicArray*)c, (CATLBasicArray*)Array);
            }
            return c;
        }

        /// <summary>
        /// Assigns one DWORD-to-string map to another with the same self-assignment guard: hkp runs
        /// on the target, then hdq runs with target and source. If c equals m, both calls are
        /// skipped and the map is returned unchanged.
        /// </summary>
        internal static unsafe CDwordStringMap* hhi(CDwordStringMap* c, [In] CDwordStringMap *m)
        {
            if ((int)(IntPtr)c != (int)(IntPtr)m)
            {
                hkp((CAtlMap_DWORD_CString_Impl*)c);
                hdq((CAtlMap_DWORD_CString*)c, (CAtlMap_DWORD_CString*)m);
            }
            return c;
        }

        /// <summary>
        /// Same assignment pattern as hhh, for the int simple array: clear through hin with false,
        /// then append the source through hiq.
        /// </summary>
        internal static unsafe CATLSimpleArray_int* hhj(CATLSimpleArray_int* c, [In] CATLSimpleArray_int *Array)
        {
            if ((int)(IntPtr)c != (int)(IntPtr)Array)
            {
                hin(c, false);
                hiq((CATLSimpleArray*)c, (CATLSimpleArray*)Array);
            }
            return c;
        }

        /// <summary>
        /// Appends every element of Values to c through hlf without clearing c first, so existing
        /// elements stay in front.
        /// </summary>
        internal static unsafe void hhk(CATLArray_IntPtr* c, CATLArray_IntPtr* Values)
        {
            hlf((CATLBasicArray*)c, (CATLBasicArray*)Values);
        }

        /// <summary>
        /// Empties a pointer array in one of two ways. With bKeepBuffer true it removes the last
        /// element repeatedly through hlh until the count at offset 4 reads 0. With false it calls
        /// hld with size 0 and -1, the same size-and-grow-by shape the resize methods below use.
        /// </summary>
        internal static unsafe void hhl(CATLArray_IntPtr* c, [In, MarshalAs(UnmanagedType.U1)] bool bKeepBuffer)
        {
            if (bKeepBuffer)
            {
                uint nCount;
                // m is only a view of the count field at offset 4. It is reread on every pass
                // because each hlh call lowers the count. Example: count 3 gives removals at index
                // 2, 1, 0, then the loop stops on 0.
                for (CATLArray_IntPtr* m = (CATLArray_IntPtr*)((byte*)c + 4); ; )
                {
                    nCount = (uint)(*(int*)m);
                    if ((byte)((nCount == 0) ? 1 : 0) != 0)
                    {
                        break;
                    }
                    // Removes exactly one element at the last index. Taking from the end means no
                    // later elements have to be moved.
                    hlh((CATLBasicArray*)c, (uint)(nCount - 1), 1);
                }
            }
            else
            {
                hld((CATLBasicArray*)c, 0, -1);
            }
        }

        /// <summary>
        /// Empty body: calling it has no effect on the pointed-to structure. The same holds for
        /// each of the empty methods that follow.
        /// </summary>
        internal static unsafe void hhn(ATLGlobals_t* c)
        {

        }

        internal static unsafe void hhp(ATLWin_Statics_Int* c)
        {

        }

        internal static unsafe void hhr(ATLDlgRes_Statics_t* c)
        {

        }

        internal static unsafe void hht(ATLPropRes_Statics_t* c)
        {

        }

        internal static unsafe void hhv(ATLPageRes_Statics_t* c)
        {

        }

        internal static unsafe void hhx(ATLSplitterRes_Statics_t* c)
        {

        }

        internal static unsafe void hhz(ATLMinCrtGlobal_t* c)
        {

        }

        internal static unsafe void hib(ATLSTRINGRES_Statics_t* c)
        {

        }

        internal static unsafe void hid(ATLAPP_Statics_t* c)
        {

        }

        internal static unsafe void hif(ATLGDI_Statics_t* c)
        {

        }

        internal static unsafe void hih(ATLFile_Statics_t* c)
        {

        }

        internal static unsafe void hij(ATLAxWin_Statics_t* c)
        {

        }

        internal static unsafe void hil(ATLAuto_Statics_t* c)
        {

        }

        /// <summary>
        /// Appends all ints of Values to the end of c through hiq, and throws away the start index
        /// that hiq returns.
        /// </summary>
        internal static unsafe void him(CATLSimpleArray_int* c, CATLSimpleArray_int* Values)
        {
            hiq((CATLSimpleArray*)c, (CATLSimpleArray*)Values);
        }

        /// <summary>
        /// Int-array version of hhl. With bKeepBuffer true it trims the last element through hir
        /// until the count at offset 4 is 0; with false it calls gri with size 0 and grow-by -1.
        /// </summary>
        internal static unsafe void hin(CATLSimpleArray_int* c, [In, MarshalAs(UnmanagedType.U1)] bool bKeepBuffer)
        {
            if (bKeepBuffer)
            {
                uint nCount;
                for (CATLSimpleArray_int* m = (CATLSimpleArray_int*)((byte*)c + 4); ; )
                {
                    nCount = (uint)(*(int*)m);
                    if ((byte)((nCount == 0) ? 1 : 0) != 0)
                    {
                        break;
                    }
                    // hir(c, last index, 1) removes one element at the end, so nothing after it
                    // has to be moved and each pass only lowers the count by one.
                    hir((CATLSimpleArray*)c, (uint)(nCount - 1), 1);
                }
            }
            else
            {
                gri((CATLSimpleArray*)c, 0, -1);
            }
        }

        /// <summary>
        /// Resizes the simple array to zero elements through gri, leaving the grow-by field
        /// untouched by passing -1.
        /// </summary>
        internal static unsafe void hip(CATLSimpleArray* c)
        {
            gri((CATLSimpleArray*)c, 0, -1);
        }

        /// <summary>
        /// Appends all ints of aSrc to c and returns the index where the first appended element
        /// landed. The old count is saved before resizing because gri changes the count field.
        /// Example: c has 3 ints and aSrc has 2. gri is asked for the size gvl gives from 3 and 2,
        /// the ints go to slots 3 and 4, and 3 is returned.
        /// </summary>
        internal static unsafe uint hiq(CATLSimpleArray* c, [In] CATLSimpleArray *aSrc)
        {
            uint nOldCount = (uint)(*(int*)((byte*)c + 4));
            uint nStart = nOldCount;
            // When the resize fails, dwp is called with an error code before any copying is
            // attempted.
            if (!gri((CATLSimpleArray*)c, (uint)gvl(nOldCount, (uint)(*(int*)((byte*)aSrc + 4))), -1))
            {
                dwp(-2147024882);
            }
            uint nCount;
            int* pSrc = *(int**)((byte*)aSrc + 0);
            // The destination is computed only after gri has run, because resizing may have moved
            // the data block; the address of slot nStart is the data pointer plus nStart*4 bytes.
            int* pDestStart = (int*)((int)(nStart * 4) + *(int*)c);
            // An empty source skips the copy loop entirely, and the method still returns the old
            // count as the start index.
            if ((nCount = (uint)(*(int*)((byte*)aSrc + 4))) > 0)
            {
                int* pDest = pDestStart;
                // Stores the byte distance from destination to source, so each source int is read
                // at pDest + nOffset while only pDest is advanced.
                int nOffset = (int)pSrc - (int)pDest;
                uint nRemaining = nCount;
                do
                {
                    *pDest = *(int*)(nOffset + (int)pDest);
                    pDest = (int*)((byte*)pDest + 4);
                }
                while (--nRemaining > 0);
            }
            return nStart;
        }

        /// <summary>
        /// Removes nCount ints starting at iElement, moving the tail down through hgy and lowering
        /// the count at offset 4. Example: size 5, iElement 1, nCount 2 gives i = 3 and nMove = 2.
        /// Elements 3 and 4 move to slots 1 and 2, and the size becomes 3.
        /// </summary>
        internal static unsafe void hir(CATLSimpleArray *c, uint iElement, uint nCount)
        {
            uint i = iElement + nCount;
            // Wraparound test: if iElement + nCount overflowed uint, the sum would be smaller than
            // one of the addends, so this check and the i <= nSize bound together reject any range
            // that runs past the end.
            if (i >= iElement && i >= nCount)
            {
                uint nSize = (uint)(*(int*)((byte*)c + 4));
                if (i <= nSize)
                {
                    uint nMove = nSize - i;
                    // Removing the final elements leaves nothing after the range, so no move is
                    // needed and only the count changes.
                    if (nMove > 0)
                    {
                        int nDest = *(int*)c;
                        hgy((int)(iElement * 4) + nDest, (int)(i * 4) + nDest, nMove);
                    }
                    *(int*)((byte*)c + 4) = *(int*)((byte*)c + 4) - (int)nCount;
                    return;
                }
            }
            // Reached when the range overflows or ends past the current size; dwp is called with
            // an error code and the count is left unchanged.
            dwp(-2147024809);
        }

        internal static unsafe void hit(int *pElements, uint nElements)
        {

        }

        /// <summary>
        /// Frees the data block at offset 0 when it is non-zero. It touches neither the count nor
        /// the pointer field itself.
        /// </summary>
        internal static unsafe void hiu(CATLSimpleArray *c)
        {
            uint arr = (uint)(*(int*)c);
            if (arr != 0)
            {
                free((void*)arr);
            }
        }

        /// <summary>
        /// Writes the map's sentinel node (offset 20) into *p. A null p is first reported to dwp
        /// with an error code.
        /// </summary>
        internal static unsafe void hiv(CAtlMap* c, CAtlMap.CNode** p)
        {
            if (p == null)
            {
                dwp(-2147467259);
            }

            *((int*)p) = *(int*)((byte*)c + 20);
        }

        /// <summary>
        /// Pushes pNode onto the map's free list. The node's link at offset 12 takes the old head
        /// from offset 8, the node becomes the new head, and the count at offset 4 drops by one. A
        /// null pNode is reported to dwp first.
        /// </summary>
        internal static unsafe void hiw(CAtlMap *c, CAtlMap.CNode *pNode)
        {
            if (pNode == null)
            {
                dwp(-2147467259);
            }

            *(int*)((byte*)pNode + 12) = *(int*)((byte*)c + 8);
            *(int*)((byte *)c + 8) = (int)pNode;
            *(int*)((byte *)c + 4) = *(int*)((byte*)c + 4) + -1;
        }

        /// <summary>
        /// Inserts a new node into the ordered tree without rebalancing and returns it. hpx builds
        /// the node from key and value. The walk starts at the root (offset 0) and stops at the
        /// sentinel (offset 20). A key equal to a node's key goes left (offset 12), so duplicates
        /// are kept rather than replaced.
        /// </summary>
        internal static unsafe CAtlMap.CNode* hiz(CAtlMap* c, int key, int value)
        {
            CAtlMap.CNode* newNode = hpx(c, key, value);
            CAtlMap.CNode* parent = null;
            CAtlMap.CNode* ptr;
            // Each step goes to the left child when key is less than or equal to the node's key
            // and to the right child at offset 16 otherwise. Example: root 5 with a right child 8,
            // inserting 7: 7 > 5 goes right, 7 <= 8 goes left, and the left child of 8 is the
            // sentinel, so the parent is 8.
            for (ptr = *(CAtlMap.CNode**)c; (byte)((ptr != *(CAtlMap.CNode**)((byte*)c + 20)) ? 1 : 0) != 0; ptr = ((key < *(int*)ptr || key == *(int*)ptr) ? (*(CAtlMap.CNode**)((byte*)ptr + 12)) : (*(CAtlMap.CNode**)((byte*)ptr + 16))))
            {
                parent = ptr;
            }

            *(CAtlMap.CNode**)((byte*)newNode + 20) = parent;
            // A null parent means the tree was empty, so the new node becomes the root. Otherwise
            // it hangs on the side chosen by the same less-or-equal rule used in the walk.
            if ((byte)((parent == null) ? 1 : 0) != 0)
            {
                *(CAtlMap.CNode**)c = newNode;
            }
            else if (key < *(int*)parent || key == *(int*)parent)
            {
                *(CAtlMap.CNode**)((byte*)parent + 12) = newNode;
            }
            else
            {
                *(CAtlMap.CNode**)((byte*)parent + 16) = newNode;
            }
            return newNode;
        }

        /// <summary>
        /// Makes sure the license-group array can hold nNewSize 8-byte elements, and never shrinks
        /// it. A first allocation takes the larger of grow-by and nNewSize. Later growth copies the
        /// live elements into a bigger zeroed block. It returns false only when calloc fails.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool hjb(CAtlArray_LicenseGroup *c, uint nNewSize)
        {
            uint nOldMax;
            if (nNewSize > (nOldMax = (uint)(*(int*)((byte *)c + 8))))
            {
                if (*(int*)c == 0)
                {

                    // On first allocation a preset grow-by larger than the request is used as the
                    // initial capacity. Example: grow-by 16 and request 3 give 16 slots.
                    uint nAlloc = (((uint)(*(int*)((byte *)c + 12)) > nNewSize) ? ((uint)(*(int*)((byte *)c + 12))) : nNewSize);
                    // The result is stored at offset 0 before the null check, so on failure the
                    // data pointer stays 0 and the capacity at offset 8 stays as it was.
                    void* arr = calloc(nAlloc, 8);
                    *(int*)c = (int)arr;
                    if (arr == null)
                    {
                        return false;
                    }

                    *(int*)((byte *)c + 8) = (int)nAlloc;
                }
                else
                {
                    uint growBy = (uint)(*(int*)((byte *)c + 12));
                    // With grow-by 0 the array grows by half its capacity, or by the shortfall
                    // when that is bigger. Example: capacity 10, request 12 gives half = 5 and
                    // needed = 2, so it grows by 5 to 15.
                    if (growBy == 0)
                    {
                        growBy = nOldMax >> 1;
                        uint nNeeded = nNewSize - nOldMax;
                        growBy = ((nNeeded > growBy) ? nNeeded : growBy);
                    }

                    uint nGrowTo = growBy + nOldMax;
                    // The new capacity is never below the request, even when a fixed grow-by is
                    // smaller than the shortfall. Example: grow-by 2, capacity 10, request 20
                    // gives capacity 20.
                    uint nNewMax = ((nNewSize > nGrowTo) ? nNewSize : nGrowTo);
                    LicenseHelpers.CSimpleLicenseData.LicenseGroup* pNewData = (LicenseHelpers.CSimpleLicenseData.LicenseGroup*)calloc(nNewMax, 8);
                    if (pNewData == null)
                    {
                        return false;
                    }

                    // Copies only the live elements (count at offset 4) into the new block before
                    // the old one is freed. Slots from the count up to the new capacity stay zero
                    // from calloc.
                    gpn(pNewData, *(LicenseHelpers.CSimpleLicenseData.LicenseGroup**)c, (uint)(*(int*)((byte *)c + 4)));
                    free(*(void**)c);
                    *(int*)c = (int)pNewData;
                    *(int*)((byte *)c + 8) = (int)nNewMax;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the string value for key and returns its pair as the position. When grv finds no
        /// pair, hqf inserts key and value. When it does, the string at offset 4 of the pair is
        /// overwritten in place, so an existing key never gets a second entry.
        /// </summary>
        internal static unsafe __POSITION *hjd(CStringVariantMap *c, char *key, char *value)
        {
            CAtlMap_CString_VARIANT_VARIANT.CPair *ptr;
            if ((ptr = (CAtlMap_CString_VARIANT_VARIANT.CPair*)grv((CAtlMap_CString_VARIANT_VARIANT *)c, key)) == null)
            {
                return (__POSITION*)hqf((CAtlMap_CString_VARIANT_VARIANT*)c, key, value);
            }

            // Value replaced
            CString* dataValue = (CString*)((byte*)ptr + 4);
            int length;
            // A null value is given length 0; otherwise the length is the count of 16-bit units
            // before the first zero. Example: "ab" followed by a zero gives 2.
            if (value == null)
            {
                length = 0;
            }
            else
            {
                char* ptr2 = value;
                while ((*(short*)ptr2) != 0)
                {
                    ptr2++;
                }
                length = (int)(ptr2 - value);
            }

            // dug takes the explicit length, so the terminating zero is not copied as part of the
            // value.
            dug((CSimpleString*)dataValue, value, length);
            return (__POSITION*)ptr;
        }

        /// <summary>
        /// Returns true only when p is the map's sentinel node at offset 20, which is the value
        /// used here for "no node".
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool hje(CAtlMap_CString_VARIANT_VARIANT *c, CAtlMap_CString_VARIANT_VARIANT.CNode *p)
        {
            return (byte)((p == *(CAtlMap_CString_VARIANT_VARIANT.CNode**)((byte*)c + 20)) ? 1 : 0) != 0;
        }

        /// <summary>
        /// Removes every entry. A non-empty tree (root differs from the sentinel) is passed to hqb.
        /// The count is zeroed and every block in the chain at offset 12 is freed. The free-list
        /// head, the block chain and the root are then reset so that the map reads as empty.
        /// </summary>
        internal static unsafe void hjg(CAtlMap_CString_VARIANT_VARIANT *c)
        {
            uint HEAD;
            if ((byte)(((HEAD = (uint)(*(int*)((byte*)c + 0))) != (uint)(*(int*)((byte*)c + 20))) ? 1 : 0) != 0)
            {
                hqb(c, HEAD);
            }

            *(int*)((byte *)c + 4) = 0;
            CAtlPlex* arr;
            if ((arr = *(CAtlPlex**)((byte *)c + 12)) != null)
            {
                CAtlPlex* arr2;
                do
                {
                    // The next link is read from the block's first word before the block is freed,
                    // because it can't be read afterwards.
                    arr2 = *(CAtlPlex**)((byte*)arr + 0);
                    free((void*)arr);
                }
                while ((arr = arr2) != null);
            }

            *(int*)((byte *)c + 12) = 0;
            *(int*)((byte *)c + 8) = 0;
            *(int*)((byte*)c + 0) = *(int*)((byte*)c + 20);
        }

        /// <summary>
        /// Starts an iteration by returning hqc's answer for the root node. Pair it with hji, which
        /// yields the current entry and advances the position.
        /// </summary>
        internal static unsafe __POSITION* hjh(CAtlMap_CString_VARIANT_VARIANT *c)
        {
            return (__POSITION*)hqc(c, *(CAtlMap_CString_VARIANT_VARIANT.CNode**)c);
        }

        /// <summary>
        /// Returns the entry at *pos as a pair and moves *pos to the node hqe gives for it. The
        /// current node is read first, so the caller still gets it after the position has moved.
        /// </summary>
        internal static unsafe CAtlMap_CString_VARIANT_VARIANT.CPair *hji(CAtlMap_CString_VARIANT_VARIANT *c, __POSITION **pos)
        {
            CAtlMap_CString_VARIANT_VARIANT.CNode* ret = *((CAtlMap_CString_VARIANT_VARIANT.CNode**)pos);
            *(CAtlMap_CString_VARIANT_VARIANT.CNode**)pos = hqe(c, ret);
            return (CAtlMap_CString_VARIANT_VARIANT.CPair*)ret;
        }

        /// <summary>
        /// Recomputes two thresholds from the bin count at offset 8. The upper one (offset 24) is
        /// the factor at offset 20 times the bin count. The lower one (offset 28) is the factor at
        /// offset 16 times the bin count, and it is forced to 0 when below 17. Example: 100 bins
        /// with factors 0.75 and 0.25 give 75 and 25; 20 bins give 15 and 5, and the 5 becomes 0.
        /// </summary>
        internal static unsafe void hjm(CAutoVectorPtr_IntPtr *c)
        {
            float fBins = (float)(double)(uint)(*(int*)((byte*)c + 8));
            *(uint*)((byte*)c + 24) = (uint)((double)(*(float*)((byte*)c + 20)) * (double)fBins);
            uint nLoThreshold = (uint)((double)(*(float*)((byte*)c + 16)) * (double)fBins);
            *(uint*)((byte*)c + 28) = nLoThreshold;
            int* pLoThreshold = (int*)((byte*)c + 28);
            *pLoThreshold = (nLoThreshold < 17) ? 0 : *(int*)((byte*)c + 28);
        }

        /// <summary>
        /// Same growth rule as hjb, for 76-byte elements: capacity grows by grow-by, or by the
        /// larger of half the capacity and the shortfall. The live elements are copied with gph and
        /// the old block is freed. It returns false when calloc fails.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool hjn(CAtlArray_CConnectionData *c, uint nNewSize)
        {
            uint nOldMax;
            if (nNewSize > (nOldMax = (uint)(*(int*)((byte*)c + 8))))
            {
                if (*(int*)c == 0)
                {
                    uint nAlloc = (((uint)(*(int*)((byte *)c + 12)) > nNewSize) ? ((uint)(*(int*)((byte *)c + 12))) : nNewSize);
                    void* arr = calloc(nAlloc, 76);
                    *(int*)c = (int)arr;
                    if (arr == null)
                    {
                        return false;
                    }

                    *(int*)((byte *)c + 8) = (int)nAlloc;
                }
                else
                {
                    uint growBy = (uint)(*(int*)((byte *)c + 12));
                    if (growBy == 0)
                    {
                        growBy = nOldMax >> 1;
                        uint nNeeded = nNewSize - nOldMax;
                        growBy = ((nNeeded > growBy) ? nNeeded : growBy);
                    }

                    uint nGrowTo = growBy + nOldMax;
                    uint nNewMax = ((nNewSize > nGrowTo) ? nNewSize : nGrowTo);
                    CConnectionData* arr2 = (CConnectionData*)calloc(nNewMax, 76);
                    if (arr2 == null)
                    {
                        return false;
                    }

                    gph(arr2, *(CConnectionData**)c, (uint)(*(int*)((byte *)c + 4)));
                    free(*(void**)c);
                    *(int*)c = (int)arr2;
                    *(int*)((byte *)c + 8) = (int)nNewMax;
                }
            }

            return true;
        }

        /// <summary>
        /// Same growth rule as hjb, for 120-byte elements, with the live elements copied through
        /// hpe before the old block is freed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool hjp(CAutoVectorPtr_NewStatusPacket *c, uint nNewSize)
        {
            uint nOldMax;
            if (nNewSize > (nOldMax = (uint)(*(int*)((byte *)c + 8))))
            {
                if (*(int*)c == 0)
                {
                    uint nAlloc = (((uint)(*(int*)((byte *)c + 12)) > nNewSize) ? ((uint)(*(int*)((byte *)c + 12))) : nNewSize);
                    void* arr = calloc(nAlloc, 120);
                    *(int*)c = (int)arr;
                    if (arr == null)
                    {
                        return false;
                    }

                    *(int*)((byte *)c + 8) = (int)nAlloc;
                }
                else
                {
                    uint growBy = (uint)(*(int*)((byte *)c + 12));
                    if (growBy == 0)
                    {
                        growBy = nOldMax >> 1;
                        uint nNeeded = nNewSize - nOldMax;
                        growBy = ((nNeeded > growBy) ? nNeeded : growBy);
                    }

                    uint nGrowTo = growBy + nOldMax;
                    uint nNewMax = ((nNewSize > nGrowTo) ? nNewSize : nGrowTo);
                    CRecordingDiskStatusData* arr2 = (CRecordingDiskStatusData*)calloc(nNewMax, 120);
                    if (arr2 == null)
                    {
                        return false;
                    }

                    hpe(arr2, *(CRecordingDiskStatusData**)c, (uint)(*(int*)((byte *)c + 4)));
                    free(*(void**)c);
                    *(int*)c = (int)arr2;
                    *(int*)((byte *)c + 8) = (int)nNewMax;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the element count of an array of 16-byte records. A grow-by other than -1 is stored
        /// first. Size 0 destroys every element with hdv and frees the block. A size within
        /// capacity builds or destroys only the difference. A larger size grows through hqj and
        /// then builds the new tail with hqk.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool hjr(CAutoVectorPtr_CChannelDigitalInputData *c, uint nNewSize, int nGrowBy)
        {
            if (nGrowBy != -1)
            {
                *(int*)((byte *)c + 12) = nGrowBy;
            }

            if (nNewSize == 0)
            {
                uint pData = (uint)(*(int*)c);
                if (pData != 0)
                {
                    uint nOldCount = (uint)(*(int*)((byte *)c + 4));
                    CChannelDigitalInputData* pElement = (CChannelDigitalInputData*)pData;
                    // Each live element is passed to hdv before the block is freed. Skipping this
                    // would free the block while its string fields still hold their data.
                    if (nOldCount > 0)
                    {
                        uint nLeft = nOldCount;
                        do
                        {
                            hdv(pElement, 0);
                            pElement = (CChannelDigitalInputData*)((byte*)pElement + 16);
                        }
                        while (--nLeft > 0);
                    }

                    free(*(void**)c);
                    *(int*)c = 0;
                }

                *(int*)((byte *)c + 4) = 0;
                *(int*)((byte *)c + 8) = 0;
            }
            else if (nNewSize <= (uint)(*(int*)((byte *)c + 8)))
            {
                uint nSize = (uint)(*(int*)((byte *)c + 4));
                if (nNewSize > nSize)
                {
                    // Growing within capacity builds only the new slots. Example: size 3, capacity
                    // 8, new size 5: hqk gets the address 48 bytes in and a count of 2.
                    hqk((int)(nSize * 16) + *(int*)c, nNewSize - nSize);
                }
                else if (nSize > nNewSize)
                {
                    uint nRemove = nSize - nNewSize;
                    // Shrinking destroys from index nNewSize up to the old size. Example: size 3,
                    // new size 1: elements 1 and 2 go through hdv at byte offsets 16 and 32.
                    CChannelDigitalInputData* pElement = (CChannelDigitalInputData*)((int)(nNewSize * 16) + *(int*)c);
                    if (nRemove > 0)
                    {
                        uint nLeft = nRemove;
                        do
                        {
                            hdv(pElement, 0);
                            pElement = (CChannelDigitalInputData*)((byte*)pElement + 16);
                        }
                        while (--nLeft > 0);
                    }
                }

                *(int*)((byte *)c + 4) = (int)nNewSize;
            }
            else
            {
                // Beyond capacity, the count is left unchanged when hqj fails. Otherwise the size
                // is reread after growth, because the tail to build starts at the existing count
                // in the new block.
                if (!hqj(c, nNewSize))
                {
                    return false;
                }

                uint nSize3 = (uint)(*(int*)((byte *)c + 4));
                hqk((int)(nSize3 * 16) + *(int*)c, nNewSize - nSize3);
                *(int*)((byte *)c + 4) = (int)nNewSize;
            }

            return true;
        }

        /// <summary>
        /// Int version of hjr: size 0 frees the block, and growing builds the new ints with hqm.
        /// Shrinking only lowers the count at offset 4, since ints need no per-element teardown.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool hjs(CAutoVectorPtr_int *c, uint nNewSize, int nGrowBy)
        {
            if (nGrowBy != -1)
            {
                *(int*)((byte *)c + 12) = nGrowBy;
            }

            if (nNewSize == 0)
            {
                uint pData = (uint)(*(int*)c);
                if (pData != 0)
                {
                    free((void*)pData);
                    *(int*)c = 0;
                }

                *(int*)((byte *)c + 4) = 0;
                *(int*)((byte *)c + 8) = 0;
            }
            else if (nNewSize <= (uint)(*(int*)((byte *)c + 8)))
            {
                uint nSize = (uint)(*(int*)((byte *)c + 4));
                if (nNewSize > nSize)
                {
                    hqm((int)(nSize * 4) + *(int*)c, nNewSize - nSize);
                }

                *(int*)((byte *)c + 4) = (int)nNewSize;
            }
            else
            {
                if (!hql(c, nNewSize))
                {
                    return false;
                }

                uint nSize2 = (uint)(*(int*)((byte *)c + 4));
                hqm((int)(nSize2 * 4) + *(int*)c, nNewSize - nSize2);
                *(int*)((byte *)c + 4) = (int)nNewSize;
            }

            return true;
        }

        /// <summary>
        /// Same growth rule as hjb, for 52-byte elements copied through gpe.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool hjt(CAutoVectorPtr_NewCallRecordingData *c, uint nNewSize)
        {
            uint nOldMax;
            if (nNewSize > (nOldMax = (uint)(*(int*)((byte *)c + 8))))
            {
                if (*(int*)c == 0)
                {
                    uint nAlloc = (((uint)(*(int*)((byte *)c + 12)) > nNewSize) ? ((uint)(*(int*)((byte *)c + 12))) : nNewSize);
                    void* arr = calloc(nAlloc, 52);
                    *(int*)c = (int)arr;
                    if (arr == null)
                    {
                        return false;
                    }

                    *(int*)((byte *)c + 8) = (int)nAlloc;
                }
                else
                {
                    uint growBy = (uint)(*(int*)((byte *)c + 12));
                    if (growBy == 0)
                    {
                        growBy = nOldMax >> 1;
                        uint nNeeded = nNewSize - nOldMax;
                        growBy = ((nNeeded > growBy) ? nNeeded : growBy);
                    }

                    uint nGrowTo = growBy + nOldMax;
                    uint nNewMax = ((nNewSize > nGrowTo) ? nNewSize : nGrowTo);
                    CDeviceDigitalOutputData* arr2 = (CDeviceDigitalOutputData*)calloc(nNewMax, 52);
                    if (arr2 == null)
                    {
                        return false;
                    }

                    gpe(arr2, *(CDeviceDigitalOutputData**)c, (uint)(*(int*)((byte *)c + 4)));
                    free(*(void**)c);
                    *(int*)c = (int)arr2;
                    *(int*)((byte *)c + 8) = (int)nNewMax;
                }
            }

            return true;
        }

        /// <summary>
        /// Same growth rule as hjb, for 288-byte elements copied through hpi.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool hjv(CAutoVectorPtr_CChannelSource *c, uint nNewSize)
        {
            uint nOldMax;
            if (nNewSize > (nOldMax = (uint)(*(int*)((byte *)c + 8))))
            {
                if (*(int*)c == 0)
                {
                    uint nAlloc = (((uint)(*(int*)((byte *)c + 12)) > nNewSize) ? ((uint)(*(int*)((byte *)c + 12))) : nNewSize);
                    void* arr = calloc(nAlloc, 288);
                    *(int*)c = (int)arr;
                    if (arr == null)
                    {
                        return false;
                    }

                    *(int*)((byte *)c + 8) = (int)nAlloc;
                }
                else
                {
                    uint growBy = (uint)(*(int*)((byte *)c + 12));
                    if (growBy == 0)
                    {
                        growBy = nOldMax >> 1;
                        uint nNeeded = nNewSize - nOldMax;
                        growBy = ((nNeeded > growBy) ? nNeeded : growBy);
                    }

                    uint nGrowTo = growBy + nOldMax;
                    uint nNewMax = ((nNewSize > nGrowTo) ? nNewSize : nGrowTo);
                    CSourceData* arr2 = (CSourceData*)calloc(nNewMax, 288);
                    if (arr2 == null)
                    {
                        return false;
                    }

                    hpi(arr2, *(CSourceData**)c, (uint)(*(int*)((byte *)c + 4)));
                    free(*(void**)c);
                    *(int*)c = (int)arr2;
                    *(int*)((byte *)c + 8) = (int)nNewMax;
                }
            }

            return true;
        }

        /// <summary>
        /// Set-at for the recording-group map. hqt looks up key; a missing key is inserted through
        /// hqs, and an existing pair has its value at offset 8 assigned from value through hon.
        /// Either way the pair is returned as the position.
        /// </summary>
        internal static unsafe __POSITION *hjx(CRecordingGroupMap *c, int key, CRecordingGroupData *value)
        {
            CAtlMap_DWORD_CRecordingGroupData.CPair *ptr;
            if ((ptr = (CAtlMap_DWORD_CRecordingGroupData.CPair*)hqt((CAtlMap_DWORD_CRecordingGroupData *)c, key)) == null)
            {
                return (__POSITION*)hqs((CAtlMap_DWORD_CRecordingGroupData*)c, key, value);
            }

            hon((CRecordingGroupData*)((int)ptr + 8), value);
            return (__POSITION*)ptr;
        }

        /// <summary>
        /// Same remove-all sequence as hjg for this map type, with hqp taking the non-empty tree
        /// and the block chain at offset 12 freed link by link.
        /// </summary>
        internal static unsafe void hjy(CAtlMap_DWORD_CRecordingGroupData *c)
        {
            uint HEAD;
            if ((byte)(((HEAD = (uint)(*(int*)((byte*)c + 0))) != (uint)(*(int*)((byte*)c + 20))) ? 1 : 0) != 0)
            {
                hqp(c, HEAD);
            }

            *(int*)((byte *)c + 4) = 0;
            CAtlPlex* arr;
            if ((arr = *(CAtlPlex**)((byte *)c + 12)) != null)
            {
                CAtlPlex* arr2;
                do
                {
                    arr2 = *(CAtlPlex**)((byte*)arr + 0);
                    free((void*)arr);
                }
                while ((arr = arr2) != null);
            }

            *(int*)((byte *)c + 12) = 0;
            *(int*)((byte *)c + 8) = 0;
            *(int*)((byte*)c + 0) = *(int*)((byte*)c + 20);
        }

        /// <summary>
        /// Starts an iteration from the root through hqq, to be followed by hka calls.
        /// </summary>
        internal static unsafe __POSITION *hjz(CAtlMap_DWORD_CRecordingGroupData *c)
        {
            return (__POSITION*)hqq(c, *(CAtlMap_DWORD_CRecordingGroupData.CNode**)c);
        }

        /// <summary>
        /// Returns the pair at *pos and advances *pos through hqr, reading the node before the
        /// position is replaced.
        /// </summary>
        internal static unsafe CAtlMap_DWORD_CRecordingGroupData.CPair *hka(CAtlMap_DWORD_CRecordingGroupData *c, __POSITION **pos)
        {
            CAtlMap_DWORD_CRecordingGroupData.CNode* ret = *((CAtlMap_DWORD_CRecordingGroupData.CNode**)pos);
            *(CAtlMap_DWORD_CRecordingGroupData.CNode**)pos = hqr(c, ret);
            return (CAtlMap_DWORD_CRecordingGroupData.CPair*)ret;
        }

        /// <summary>
        /// Sets the count of an array of 40-byte elements. Here the local named nCount actually
        /// holds the data pointer. gtl receives a start address and an element count to tear down.
        /// hqv builds new slots, and hqu grows the block when nNewSize exceeds the capacity.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool hkb(CAtlArray_CProgramCategoryData *c, uint nNewSize, int nGrowBy)
        {
            if (nGrowBy != -1)
            {
                *(int*)((byte *)c + 12) = nGrowBy;
            }

            if (nNewSize == 0)
            {
                uint nCount = (uint)(*(int*)c);
                if (nCount != 0)
                {
                    gtl((int)nCount, (uint)(*(int*)((byte *)c + 4)));
                    free(*(void**)c);
                    *(int*)c = 0;
                }

                *(int*)((byte *)c + 4) = 0;
                *(int*)((byte *)c + 8) = 0;
            }
            else if (nNewSize <= (uint)(*(int*)((byte *)c + 8)))
            {
                uint nSize = (uint)(*(int*)((byte *)c + 4));
                if (nNewSize > nSize)
                {
                    hqv((int)(nSize * 40) + *(int*)c, nNewSize - nSize);
                }
                else if (nSize > nNewSize)
                {
                    // Shrinking tears down the trailing elements. Example: size 5, new size 2: gtl
                    // gets the address 80 bytes in and a count of 3.
                    gtl((int)(nNewSize * 40) + *(int*)c, nSize - nNewSize);
                }

                *(int*)((byte *)c + 4) = (int)nNewSize;
            }
            else
            {
                if (!hqu(c, nNewSize))
                {
                    return false;
                }

                uint nSize2 = (uint)(*(int*)((byte *)c + 4));
                hqv((int)(nSize2 * 40) + *(int*)c, nNewSize - nSize2);
                *(int*)((byte *)c + 4) = (int)nNewSize;
            }

            return true;
        }

        /// <summary>
        /// Same structure as hkb, for 24-byte elements: gtr tears down, hqx builds and hqw grows.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool hkc(CAtlArray_CProgramData *c, uint nNewSize, int nGrowBy)
        {
            if (nGrowBy != -1)
            {
                *(int*)((byte *)c + 12) = nGrowBy;
            }

            if (nNewSize == 0)
            {
                uint nCount = (uint)(*(int*)c);
                if (nCount != 0)
                {
                    gtr((int)nCount, (uint)(*(int*)((byte *)c + 4)));
                    free(*(void**)c);
                    *(int*)c = 0;
                }

                *(int*)((byte *)c + 4) = 0;
                *(int*)((byte *)c + 8) = 0;
            }
            else if (nNewSize <= (uint)(*(int*)((byte *)c + 8)))
            {
                uint nSize = (uint)(*(int*)((byte *)c + 4));
                if (nNewSize > nSize)
                {
                    hqx((int)(nSize * 24) + *(int*)c, nNewSize - nSize);
                }
                else if (nSize > nNewSize)
                {
                    gtr((int)(nNewSize * 24) + *(int*)c, nSize - nNewSize);
                }

                *(int*)((byte *)c + 4) = (int)nNewSize;
            }
            else
            {
                if (!hqw(c, nNewSize))
                {
                    return false;
                }

                uint nSize2 = (uint)(*(int*)((byte *)c + 4));
                hqx((int)(nSize2 * 24) + *(int*)c, nNewSize - nSize2);
                *(int*)((byte *)c + 4) = (int)nNewSize;
            }

            return true;
        }

        /// <summary>
        /// Same structure as hjr, for 20-byte elements destroyed one at a time with hdz. hqz builds
        /// new slots, and hqy grows the block.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool hkd(CAtlArray_CChannelHealthStatusData_CStreamRecordingProfiles *c, uint nNewSize, int nGrowBy)
        {
            if (nGrowBy != -1)
            {
                *(int*)((byte *)c + 12) = nGrowBy;
            }

            if (nNewSize == 0)
            {
                uint pData = (uint)(*(int*)c);
                if (pData != 0)
                {
                    uint nOldCount = (uint)(*(int*)((byte *)c + 4));
                    CChannelHealthStatusData.CStreamRecordingProfiles* pElement = (CChannelHealthStatusData.CStreamRecordingProfiles*)pData;
                    if (nOldCount > 0)
                    {
                        uint nLeft = nOldCount;
                        do
                        {
                            hdz(pElement, 0);
                            pElement = (CChannelHealthStatusData.CStreamRecordingProfiles*)((byte*)pElement + 20);
                        }
                        while (--nLeft > 0);
                    }

                    free(*(void**)c);
                    *(int*)c = 0;
                }

                *(int*)((byte *)c + 4) = 0;
                *(int*)((byte *)c + 8) = 0;
            }
            else if (nNewSize <= (uint)(*(int*)((byte *)c + 8)))
            {
                uint nSize = (uint)(*(int*)((byte *)c + 4));
                if (nNewSize > nSize)
                {
                    hqz((int)(nSize * 20) + *(int*)c, nNewSize - nSize);
                }
                else if (nSize > nNewSize)
                {
                    uint nRemove = nSize - nNewSize;
                    CChannelHealthStatusData.CStreamRecordingProfiles* pElement = (CChannelHealthStatusData.CStreamRecordingProfiles*)((int)(nNewSize * 20) + *(int*)c);
                    if (nRemove > 0)
                    {
                        uint nLeft = nRemove;
                        do
                        {
                            hdz(pElement, 0);
                            pElement = (CChannelHealthStatusData.CStreamRecordingProfiles*)((byte*)pElement + 20);
                        }
                        while (--nLeft > 0);
                    }
                }

                *(int*)((byte *)c + 4) = (int)nNewSize;
            }
            else
            {
                if (!hqy(c, nNewSize))
                {
                    return false;
                }

                uint nSize3 = (uint)(*(int*)((byte *)c + 4));
                hqz((int)(nSize3 * 20) + *(int*)c, nNewSize - nSize3);
                *(int*)((byte *)c + 4) = (int)nNewSize;
            }

            return true;
        }

        /// <summary>
        /// Same growth rule as hjb, for 8-byte elements copied through hpg.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool hke(CAtlArray_CDeviceHealthStatusData *c, uint nNewSize)
        {
            uint nOldMax;
            if (nNewSize > (nOldMax = (uint)(*(int*)((byte *)c + 8))))
            {
                if (*(int*)c == 0)
                {
                    uint nAlloc = (((uint)(*(int*)((byte *)c + 12)) > nNewSize) ? ((uint)(*(int*)((byte *)c + 12))) : nNewSize);
                    void* arr = calloc(nAlloc, 8);
                    *(int*)c = (int)arr;
                    if (arr == null)
                    {
                        return false;
                    }

                    *(int*)((byte *)c + 8) = (int)nAlloc;
                }
                else
                {
                    uint growBy = (uint)(*(int*)((byte *)c + 12));
                    if (growBy == 0)
                    {
                        growBy = nOldMax >> 1;
                        uint nNeeded = nNewSize - nOldMax;
                        growBy = ((nNeeded > growBy) ? nNeeded : growBy);
                    }

                    uint nGrowTo = growBy + nOldMax;
                    uint nNewMax = ((nNewSize > nGrowTo) ? nNewSize : nGrowTo);
                    CDeviceHealthStatusData* arr2 = (CDeviceHealthStatusData*)calloc(nNewMax, 8);
                    if (arr2 == null)
                    {
                        return false;
                    }

                    hpg(arr2, *(CDeviceHealthStatusData**)c, (uint)(*(int*)((byte *)c + 4)));
                    free(*(void**)c);
                    *(int*)c = (int)arr2;
                    *(int*)((byte *)c + 8) = (int)nNewMax;
                }
            }

            return true;
        }

        /// <summary>
        /// Same growth rule as hjb, for 280-byte elements copied through hpf.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool hkg(CAtlArray_CChannelHealthStatusData *c, uint nNewSize)
        {
            uint nOldMax;
            if (nNewSize > (nOldMax = (uint)(*(int*)((byte *)c + 8))))
            {
                if (*(int*)c == 0)
                {
                    uint nAlloc = (((uint)(*(int*)((byte *)c + 12)) > nNewSize) ? ((uint)(*(int*)((byte *)c + 12))) : nNewSize);
                    void* arr = calloc(nAlloc, 280);
                    *(int*)c = (int)arr;
                    if (arr == null)
                    {
                        return false;
                    }

                    *(int*)((byte *)c + 8) = (int)nAlloc;
                }
                else
                {
                    uint growBy = (uint)(*(int*)((byte *)c + 12));
                    if (growBy == 0)
                    {
                        growBy = nOldMax >> 1;
                        uint nNeeded = nNewSize - nOldMax;
                        growBy = ((nNeeded > growBy) ? nNeeded : growBy);
                    }

                    uint nGrowTo = growBy + nOldMax;
                    uint nNewMax = ((nNewSize > nGrowTo) ? nNewSize : nGrowTo);
                    CChannelHealthStatusData* arr2 = (CChannelHealthStatusData*)calloc(nNewMax, 280);
                    if (arr2 == null)
                    {
                        return false;
                    }

                    hpf(arr2, *(CChannelHealthStatusData**)c, (uint)(*(int*)((byte *)c + 4)));
                    free(*(void**)c);
                    *(int*)c = (int)arr2;
                    *(int*)((byte *)c + 8) = (int)nNewMax;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when the count field at offset 4 is 0.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool hki(CAutoVectorPtr_CRecordingProgramProperties *c)
        {
            return (byte)((*(int*)((byte *)c + 4) == 0) ? 1 : 0) != 0;
        }

        /// <summary>
        /// Same threshold computation as hjm. The upper threshold is the factor at offset 20 times
        /// the bin count; the lower one, from the factor at offset 16, is zeroed when below 17.
        /// </summary>
        internal static unsafe void hkn(CAutoVectorPtr_CRecordingProgramProperties *c)
        {
            float fBins = (float)(double)(uint)(*(int*)((byte*)c + 8));
            *(uint*)((byte*)c + 24) = (uint)((double)(*(float*)((byte*)c + 20)) * (double)fBins);
            uint nLoThreshold = (uint)((double)(*(float*)((byte*)c + 16)) * (double)fBins);
            *(uint*)((byte*)c + 28) = nLoThreshold;
            int* pLoThreshold = (int*)((byte*)c + 28);
            *pLoThreshold = (nLoThreshold < 17) ? 0 : *(int*)((byte*)c + 28);
        }

        /// <summary>
        /// Set-at for DWORD keys with string values, mirroring hjd. hrf looks the key up and hre
        /// inserts when it is missing. Otherwise the string at offset 4 of the pair is overwritten
        /// with the zero-terminated value.
        /// </summary>
        internal static unsafe __POSITION *hko(CAtlMap_DWORD_CString *c, int key, char *value)
        {
            CAtlMap_DWORD_CString_Impl.CPair *ptr;
            if ((ptr = (CAtlMap_DWORD_CString_Impl.CPair*)hrf((CAtlMap_DWORD_CString_Impl *)c, key)) == null)
            {
                return (__POSITION*)hre((CAtlMap_DWORD_CString_Impl*)c, key, value);
            }

            int length;
            if (value == null)
            {
                length = 0;
            }
            else
            {
                char* ptr2 = value;
                while ((*(short*)ptr2) != 0)
                {
                    ptr2++;
                }

                length = (int)(ptr2 - value);
            }

            // Value replaced
            CString* dataValue = (CString*)((byte*)ptr + 4);
            // The measured length is passed so that only the characters before the terminator are
            // stored; a null value stores an empty string of length 0.
            dug((CSimpleString*)dataValue, value, length);
            return (__POSITION*)ptr;
        }
    }
}
