/*
 * Orders strings with null first: two nulls compare equal, a null sorts before any string, and
 * non-null pairs go to NativeMethods.StrCmpLogicalW.
 */
using System.Collections.Generic;

namespace CSM.Common
{
    public class LogicalStringComparer : Comparer<string>
    {
        public override int Compare(string x, string y)
        {
            if (x == null && y == null)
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
            return NativeMethods.StrCmpLogicalW(x, y);
        }
    }
}
