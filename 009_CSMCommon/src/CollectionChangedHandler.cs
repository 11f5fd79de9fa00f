/*
 * Turns the change events of an observable collection into per-item ItemAdded and ItemRemoved
 * events, keeping its own set of the items it has reported. Init subscribes and reports every item
 * already present. Add and Remove events report their items, and a Reset compares the set against
 * the live contents. Dispose unsubscribes and reports every tracked item as removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Ralsavel.Diagnostics;

namespace CSM.Common
{
    public class CollectionChangedHandlerEventArgs<TItem> : EventArgs
    {
        public TItem Item { get; set; }
    }

    public class CollectionChangedHandler<TItem> : IDisposable
    {
        private readonly HashSet<TItem> _items = new HashSet<TItem>();
        public event EventHandler<CollectionChangedHandlerEventArgs<TItem>> ItemAdded;
        public event EventHandler<CollectionChangedHandlerEventArgs<TItem>> ItemRemoved;
        /// <summary>
        /// Lazy cast view over the source, enumerated again on each use so that a Reset reads the
        /// current contents; an item not of type TItem throws InvalidCastException when reached.
        /// </summary>
        private IEnumerable<TItem> _collection;
        private INotifyCollectionChanged _source;

        public void Init(INotifyCollectionChanged collection)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));

            var enumerable = collection as IEnumerable;
            if (enumerable == null)
                throw new ArgumentException("collection parameter must be inherit from IEnumerable");

            // Only one Init per instance until Dispose, which nulls the collection so Init may be
            // called again.
            if (_collection != null)
                throw new InvalidOperationException("Already initialized");

            _collection = enumerable.Cast<TItem>();
            _source = collection;

            // Subscribes before reporting the existing items; ItemAdded handlers must be attached
            // before Init to see them.
            collection.CollectionChanged += OnCollectionChanged;
            ProcessAdded(_collection);
        }

        public void Dispose()
        {
            if (_collection == null)
                return;

            _source.CollectionChanged -= OnCollectionChanged;
            _source = null;
            _collection = null;

            Clear();
        }

        protected virtual void OnItemAdded(CollectionChangedHandlerEventArgs<TItem> e)
        {            
            ItemAdded?.Invoke(this,e);
        }

        protected virtual void OnItemRemoved(CollectionChangedHandlerEventArgs<TItem> e)
        {
            ItemRemoved?.Invoke(this,e);
        }

        private void ProcessAdded(TItem item)
        {
            // The set holds each item once, so items are expected to be distinct by their
            // equality.
            Trace.Assert(_items.Add(item));
            OnItemAdded(new CollectionChangedHandlerEventArgs<TItem> { Item = item });
        }

        private void ProcessAdded(IEnumerable<TItem> added)
        {
            foreach (var item in added)
                ProcessAdded(item);
        }

        private void ProcessRemoved(TItem item)
        {
            Trace.Assert(_items.Remove(item));
            OnItemRemoved(new CollectionChangedHandlerEventArgs<TItem> { Item = item });
        }

        private void ProcessRemoved(IEnumerable<TItem> removed)
        {
            foreach (var item in removed)
                ProcessRemoved(item);
        }

        private void Clear()
        {
            // ToList takes a snapshot because ProcessRemoved removes from the same set that is
            // being enumerated.
            ProcessRemoved(_items.ToList());
        }

        private void ProcessReset()
        {
            // Example: with {A,B} tracked and the collection now [B,C], A is reported removed,
            // then C added, and B is left untouched. The ToList snapshot is needed because
            // removals change _items during the lazy Except.
            foreach (var item in _items.Except(_collection).ToList())
                ProcessRemoved(item);

            foreach (var item in _collection)
            {
                if (!_items.Contains(item))
                    ProcessAdded(item);
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    ProcessAdded(e.NewItems.Cast<TItem>());
                    break;
                case NotifyCollectionChangedAction.Remove:
                    ProcessRemoved(e.OldItems.Cast<TItem>());
                    break;
                case NotifyCollectionChangedAction.Reset:
                    ProcessReset();
                    break;
                // Replace throws NotImplementedException, and Move matches no case and is ignored.
                case NotifyCollectionChangedAction.Replace:
                    throw new NotImplementedException();
            }
        }
    }

    public class CollectionChangedHandler : CollectionChangedHandler<object>
    {
    }
}
