/*
 * Presents several item sources as one sequence, joined in the order they were added, and raises
 * CollectionChanged as itself when the sources change. Adding or removing a source raises Reset,
 * and events from an observable source are relayed through OnSourceCollectionChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using CSM.Common.Extensions;

namespace CSM.Common
{
    public class CompositeBindingCollection<TItem> : IEnumerable<TItem>, INotifyCollectionChanged
    {
        protected readonly List<IEnumerable<TItem>> Sources = new List<IEnumerable<TItem>>();

        public void AddSource(IEnumerable<TItem> source)
        {
            if (source == null)
                throw new ArgumentNullException();

            // A source can be added only once; a second add throws InvalidOperationException, with
            // containment decided by the source's Equals.
            if (Sources.Contains(source))
                throw new InvalidOperationException();
                
            Sources.Add(source);

            if (source is INotifyCollectionChanged observableSource)
                observableSource.CollectionChanged += OnSourceCollectionChanged;

            OnCollectionChanged();
        }

        public void AddSources(IEnumerable<IEnumerable<TItem>> sources)
        {
            // Stops at the first source that fails, leaving the earlier ones added; each added
            // source raises its own Reset.
            foreach (var source in sources)
                AddSource(source);
        }

        public void RemoveSource(IEnumerable<TItem> source)
        {
            if (source == null)
                throw new ArgumentNullException();

            // Removing a source that was never added throws ArgumentException.
            if (!Sources.Remove(source))
                throw new ArgumentException();

            if (source is INotifyCollectionChanged observableSource)
                observableSource.CollectionChanged -= OnSourceCollectionChanged;

            OnCollectionChanged();
        }

        public void RemoveSources(IEnumerable<IEnumerable<TItem>> sources)
        {
            foreach (var source in sources)
                RemoveSource(source);
        }

        IEnumerator IEnumerable.GetEnumerator() => CreateEnumerator();

        public IEnumerator<TItem> GetEnumerator() => CreateEnumerator();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e = null)
        {
            CollectionChanged?.Invoke(this, e ?? new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
            case NotifyCollectionChangedAction.Add:
                // Add is relayed with the new items only; the source's index would not match
                // positions in the combined sequence.
                e = new NotifyCollectionChangedEventArgs(e.Action, e.NewItems);
                break;
            case NotifyCollectionChangedAction.Remove:
            case NotifyCollectionChangedAction.Reset:
                // Remove and Reset become a Reset; other actions pass through unchanged.
                e = null;
                break;
            }

            OnCollectionChanged(e);
        }

        private IEnumerator<TItem> CreateEnumerator()
        {
            // Lazy: items are read from each source at enumeration time, first source first.
            foreach (var source in Sources)
            {
                foreach (var item in source)
                    yield return item;
            }
        }
    }
}
