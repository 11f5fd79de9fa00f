/*
 * An ObservableCollection whose change notifications can be held back by a counter, so bulk edits
 * made straight on the inner Items list surface as a single Reset. SuppressNotifications hands out
 * a disposable that raises the counter; while it is above zero, collection and property
 * notifications are dropped, and when the last one is disposed RaiseReset sends Count, Item[] and
 * a Reset event. AddRange, RemoveRange, Reset and ReplaceRange all run inside such a scope. Scopes
 * nest, so ReplaceRange's inner calls raise nothing and only its outer scope ends in one Reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace CSM.Common
{
    public class BindingCollection<T> : ObservableCollection<T>
    {
        #region Private section

        /// <summary>
        /// Number of open suppression scopes; notifications flow only at zero.
        /// </summary>
        private int _suppressNotifications;

        class SuppressNotificationsReference : IDisposable
        {
            private readonly BindingCollection<T> _collection;
            private bool _disposed;

            public SuppressNotificationsReference(BindingCollection<T> collection)
            {
                _collection = collection;
                _collection._suppressNotifications++;
            }

            public void Dispose()
            {
                // Guards against a double dispose, which would lower the counter twice and release
                // an outer scope early.
                if (_disposed)
                    return;

                var notifications = --_collection._suppressNotifications;
                if (notifications == 0)
                    _collection.RaiseReset();

                _disposed = true;
            }
        }

        #endregion

        #region Constructors

        public BindingCollection()
        {
        }

        public BindingCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        #endregion

        #region Public methods

        public void RaiseReset()
        {
            if (_suppressNotifications > 0)
                return;

            OnPropertyChanged(nameof(Count));
            OnPropertyChanged("Item[]");
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IDisposable SuppressNotifications()
        {
            return new SuppressNotificationsReference(this);
        }

        public virtual void AddRange(IEnumerable<T> collection)
        {
            CheckReentrancy();

            using (SuppressNotifications())
            {
                // Writing to Items bypasses InsertItem, so there are no per-item events; a Reset
                // follows when the outermost scope closes, even if nothing was added.
                foreach (var item in collection)
                    Items.Add(item);
            }
        }

        public virtual void RemoveRange(IEnumerable<T> collection)
        {
            CheckReentrancy();

            using (SuppressNotifications())
            {
                foreach (var item in collection)
                {
                    // Removes only the first equal occurrence for each listed item; items not
                    // present are skipped, and listing an item twice removes two copies.
                    var index = Items.IndexOf(item);
                    if (index >= 0)
                        Items.RemoveAt(index);
                }
            }
        }

        public void ReplaceRange(IEnumerable<T> remove, IEnumerable<T> add)
        {
            using (SuppressNotifications())
            {
                RemoveRange(remove);
                AddRange(add);
            }
        }

        public void Reset(IEnumerable<T> collection = null)
        {
            CheckReentrancy();

            using (SuppressNotifications())
            {
                Items.Clear();

                // Returning inside the using still disposes the scope, so Reset(null) clears the
                // collection and raises one Reset.
                if (collection == null)
                    return;

                foreach (var item in collection)
                    Items.Add(item);
            }
        }

        public void Swap(int firstIndex, int secondIndex)
        {
            if (firstIndex < 0 || secondIndex < 0)
                throw new ArgumentException();

            if (firstIndex >= Count || secondIndex >= Count)
                throw new ArgumentException();

            if (firstIndex == secondIndex)
                return;

            if (firstIndex > secondIndex)
            {
                var temp = firstIndex;
                firstIndex = secondIndex;
                secondIndex = temp;
            }

            // Example: swapping 0 and 2 in [A,B,C,D], Move(0,2) gives [B,C,A,D], then Move(1,0)
            // brings C to the front, giving [C,B,A,D]. Each Move raises its own notification
            // unless suppressed.
            Move(firstIndex, secondIndex);

            if (secondIndex > 0)
                Move(secondIndex - 1, firstIndex);
        }

        public void Swap(T first, T second)
        {
            // An item that isn't found gives index -1, which the index overload rejects with
            // ArgumentException.
            var firstIndex = IndexOf(first);
            var secondIndex = IndexOf(second);
            Swap(firstIndex, secondIndex);
        }

        public T Find(Predicate<T> match)
        {
            if (match == null)
                throw new ArgumentNullException();

            for (var i = 0; i < Count; i++)
            {
                if (match(Items[i]))
                    return Items[i];
            }

            // No match returns default(T), which can't be told apart from a matching null item.
            return default(T);
        }

        #endregion

        #region Protected methods

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_suppressNotifications > 0)
                return;

            base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (_suppressNotifications > 0)
                return;

            base.OnPropertyChanged(e);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected override void ClearItems()
        {
            CheckReentrancy();

            // Clearing an empty collection raises nothing; otherwise it raises one Reset, unless a
            // suppression scope is open.
            if (Count > 0)
            {
                Items.Clear();
                RaiseReset();
            }
        }

        #endregion
    }
}
