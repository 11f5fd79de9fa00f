/*
 * Compares arrays by content rather than by reference, so arrays can serve as dictionary or set
 * keys: lengths must match and elements must be pairwise equal under the default element comparer.
 */
using System.Collections.Generic;
using System.Linq;

namespace Managed.Common.Arrays
{
    public sealed class ArrayEqualityComparer<T> : IEqualityComparer<T[]>
    {
        #region Static fields

        private static readonly EqualityComparer<T> ElementComparer = EqualityComparer<T>.Default;

        #endregion

        #region IEqualityComparer<T[]> implementation

        public bool Equals(T[] first, T[] second)
        {
            if (first == second)
                return true;

            if (first == null || second == null)
                return false;

            if (first.Length != second.Length)
                return false;

            return !first.Where((t, i) => !ElementComparer.Equals(t, second[i])).Any();
        }

        public int GetHashCode(T[] array)
        {
            // The hash depends on element order and starts from 17: for the int array [1, 2] it
            // gives 17*31+1 = 528, then 528*31+2 = 16370, and overflow wraps around.
            return array.Aggregate(17, (current, element) => current * 31 + ElementComparer.GetHashCode(element));
        }

        #endregion
    }
}
