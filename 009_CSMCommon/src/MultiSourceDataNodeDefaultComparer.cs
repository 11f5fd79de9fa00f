/*
 * Orders DataNode pairs with nulls first, then by ascending NodeDefinition rank, then by Text
 * through StrCmpLogicalW.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CSM.Common
{
    public class MultiSourceDataNodeDefaultComparer : IComparer<DataNode>, IComparer
    {
        public virtual int Compare(DataNode x, DataNode y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            // Rank 3 against rank 1 gives 2, which Math.Sign reduces to 1.
            int rankCompareResult = x.NodeDefinition.Rank - y.NodeDefinition.Rank;
            if (rankCompareResult != 0)
            {
                return Math.Sign(rankCompareResult);
            }

            int textCompareResult = NativeMethods.StrCmpLogicalW(x.Text, y.Text);
            if (textCompareResult != 0)
            {
                return textCompareResult;
            }

            // Distinct nodes with equal rank and text give 1, so only the same instance compares
            // equal.
            return 1;
        }

        public int Compare(object x, object y)
        {
            return Compare((DataNode) x, (DataNode) y);
        }
    }
}
