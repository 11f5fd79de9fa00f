/*
 * Keeps a filtered, optionally sorted view of a source collection that raises change
 * notifications. It holds its own list copy of the source items, ordered by the comparer when one
 * is given. Items holds only the entries whose text from stringToMatchGetter contains Filter,
 * ignoring case. Source changes arrive through a weak event subscription and update both the copy
 * and Items. Setting Filter rebuilds Items from the copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.Windows;
using CSM.Common.Extensions;
using Ralsavel.Diagnostics;

namespace CSM.Common
{
    /// <summary>
    /// Observable collection of filtered items.
    /// </summary>
    public sealed class FilteredCollection<TElement> : BindingCollection<TElement>
    {
        private readonly Func<TElement, string>             _stringToMatchGetter;
        /// <summary>
        /// Private copy of the source items, sorted when _comparer is set. It lets FilterAll
        /// rebuild Items without reading the source again.
        /// </summary>
        private readonly IList<TElement>                    _sourceCollection;
        /// <summary>
        /// Null when the two-argument constructor is used; Items then keeps the copy's order.
        /// </summary>
        private readonly Comparer<TElement>                 _comparer;
        private                 string                      _filter = string.Empty;


        /// <summary>
        /// The source must implement INotifyCollectionChanged; otherwise ArgumentException is
        /// thrown.
        /// </summary>
        public FilteredCollection(IEnumerable<TElement> collection, Func<TElement, string> stringToMatchGetter)
        {
            var notifyCollectionChanged = collection as INotifyCollectionChanged;
            if (notifyCollectionChanged == null)
            {
                // We need collections' notifications to be able to update ourselves.
                throw new ArgumentException();
            }
            // A weak subscription, so the source's event does not keep this collection alive.
            WeakEventManager<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>.AddHandler
            (
                notifyCollectionChanged,
                nameof(INotifyCollectionChanged.CollectionChanged),
                OnCollectionChanged
            );
            _sourceCollection    = collection.ToList();
            _stringToMatchGetter = stringToMatchGetter;
            FilterAll();
        }

        public FilteredCollection(IEnumerable<TElement> collection, Func<TElement, string> stringToMatchGetter, Comparer<TElement> comparer)
        {
            if (collection == null)
            {
                throw new ArgumentException();
            }
            if (comparer == null)
            {
                throw new ArgumentNullException();
            }
            var notifyCollectionChanged = collection as INotifyCollectionChanged;
            _comparer = comparer;

            WeakEventManager<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>.AddHandler
            (
                notifyCollectionChanged,
                nameof(INotifyCollectionChanged.CollectionChanged),
                OnCollectionChanged
            );
            // The copy is sorted once here, and later additions are appended unsorted. InternalAdd
            // places items in Items by binary search, so Items stays sorted either way.
            _sourceCollection     = collection
                .ToList()
                .OrderBy(x => x, _comparer)
                .ToList();
            _stringToMatchGetter = stringToMatchGetter;
            FilterAll();
        }

        public string Filter
        {
            get
            {
                return _filter;
            }
            // Setting the same value does nothing, and any change rebuilds Items. Null is accepted
            // and matches everything, because IsMatched treats it like an empty string.
            set
            {
                if (_filter == value)
                {
                    return;
                }
                _filter = value;
                OnPropertyChanged(nameof(Filter));
                FilterAll();
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    // Reads the whole source from sender, so the copy is replaced with the
                    // source's current content, sorted if a comparer is set.
                    var resetItems = ((IEnumerable<TElement>)sender).ToList();
                    if (_comparer != null)
                    {
                        resetItems = resetItems.OrderBy(x => x, _comparer).ToList();
                    }
                    _sourceCollection.Clear();
                    foreach (var resetItem in resetItems)
                    {
                        _sourceCollection.Add(resetItem);
                    }
                    FilterAll();
                    break;
                case NotifyCollectionChangedAction.Add:
                    // Only single-item adds are handled. Larger batches throw
                    // NotImplementedException, as does every Replace action.
                    if (e.NewItems.Count > 1)
                    {
                        throw new NotImplementedException();
                    }
                    Trace.Assert(e.NewItems.Count == 1);
                    var itemToAdd = (TElement)e.NewItems[0];
                    // Items gets the item only if it matches. The copy always gets it, appended at
                    // the end, so a later filter change can show it.
                    InternalAdd(itemToAdd);
                    _sourceCollection.Add(itemToAdd);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    if (e.OldItems.Count > 1)
                    {
                        throw new NotImplementedException();
                    }
                    Trace.Assert(e.OldItems.Count == 1);
                    var itemToRemove = (TElement)e.OldItems[0];
                    Remove(itemToRemove);
                    _sourceCollection.Remove(itemToRemove);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    throw new NotImplementedException();
                case NotifyCollectionChangedAction.Move:
                    break;
                default:
                    break;
            }
        }

        private void FilterAll()
        {
            // Clearing and refilling both happen while notifications are suppressed.
            using (SuppressNotifications())
            {
                Items.Clear();
                foreach (var item in _sourceCollection)
                {
                    InternalAdd(item);
                }
            }
        }

        private bool IsMatched(TElement item)
        {
            // Example: Filter "ab" matches the text "CAB", and an empty or null Filter matches
            // every item. When Filter is non-empty, the getter's text must not be null.
            return string.IsNullOrEmpty(_filter) || _stringToMatchGetter.Invoke(item).IndexOf(_filter, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void InternalAdd(TElement item)
        {
            if (!IsMatched(item))
            {
                return;
            }
            if (_comparer != null)
            {
                // BinarySearch needs Items already sorted by _comparer. That holds as long as
                // items enter Items only through here. A negative result is the complement of the
                // insertion point: inserting b into [a, c] gives ~1, which complements to 1. An
                // equal item returns its own index, and the new item goes before it.
                var nextItemIndex = Items.BinarySearch(item, _comparer);
                if (nextItemIndex < 0)
                {
                    nextItemIndex = ~nextItemIndex;
                }
                InsertItem(nextItemIndex, item);
                return;
            }
            // Without a comparer the item is appended at the end.
            Add(item);
        }
    }
}
