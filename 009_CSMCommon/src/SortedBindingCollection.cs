/*
 * Keeps a binding collection ordered by the supplied comparer. Items may only be appended, and
 * InsertItem then moves each one to the position found by binary search. UpdateItem re-sorts a
 * single item by removing and re-adding it. Range operations run inside SuppressNotifications.
 * Removal finds items by Equals, trying a remembered index and its neighbours before a full scan.
 */
using System;
using System.Collections.Generic;
using CSM.Common.Extensions;
using JetBrains.Annotations;

namespace CSM.Common
{
    public class SortedBindingCollection<T> : BindingCollection<T>
    {
        public SortedBindingCollection([NotNull] IComparer<T> comparer)
        {
            Comparer = comparer;
        }

        [NotNull]
        public IComparer<T> Comparer { get; private set; }
        
        public override void AddRange(IEnumerable<T> collection)
        {
            CheckReentrancy();
            using (SuppressNotifications())
            {
                foreach (var item in collection)
                    base.Add(item);
            }
        }

        public override void RemoveRange(IEnumerable<T> collection)
        {
            CheckReentrancy();
            using (SuppressNotifications())
            {
                var index = 0;
                foreach (var item in collection)
                {
                    // The previous match serves as the hint. Removing b then c from [a,b,c,d]
                    // finds b at 1; RemoveAt shifts c down, so c is also found at 1.
                    index = FindIndex(item, index);
                    if (index >= 0)
                        RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Call this after an item's sort key has changed. The item must already be present by
        /// Equals, otherwise ArgumentException is thrown.
        /// </summary>
        public virtual void UpdateItem(T item)
        {
            var index = FindIndex(item, 0);
            if (index < 0)
                throw new ArgumentException();
            RemoveAt(index);
            base.Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            // Inserting at an explicit position would bypass the ordering, so only an index equal
            // to Count is accepted.
            if (index != Count)
                throw new NotSupportedException();
            index = GetInsertIndex(item, Count - 1);
            base.InsertItem(index, item);
        }

        protected int GetInsertIndex(T item, int startFrom)
        {
            var index = Items.BinarySearch(item, Comparer, startFrom);
            // A negative search result is turned into a position by bitwise complement.
            if (index < 0)
                index = ~index;
            return index;
        }

        private int FindIndex(T value, int suggestedIndex)
        {
            // Если на вход пришел пустой список, ничего не ищем
            if (Items.Count == 0)
                return -1;
            // Если индекс в допустимом диапазоне попробуем сначала найти в нем и в прилегающих элементах
            if (suggestedIndex < Items.Count && suggestedIndex >= 0)
            {
                if (Equals(Items[suggestedIndex], value))
                    return suggestedIndex;

                var prevIndex = suggestedIndex - 1;
                if (prevIndex > 0 && Equals(Items[prevIndex], value))
                    return prevIndex;

                var nextIndex = suggestedIndex + 1;
                if (nextIndex < Items.Count && Equals(Items[nextIndex], value))
                    return nextIndex;
            }

            for (var i = 0; i < Items.Count; i++)
            {
                if (Equals(Items[i], value))
                    return i;
            }

            return -1;
        }
    }
}
