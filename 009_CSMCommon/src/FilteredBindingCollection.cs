/*
 * Mirrors an ObservableCollection, keeping only the items the predicate accepts, by replaying each
 * source change on the inherited BindingCollection. The handler is an ordinary strong
 * subscription, so the source keeps this collection reachable for as long as the source lives.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace CSM.Common
{
    public class FilteredBindingCollection<TElement> : BindingCollection<TElement>
    {
        private readonly Func<TElement, bool>         _predicate;
        private readonly ObservableCollection<TElement> _source;

        public FilteredBindingCollection(ObservableCollection<TElement> source, Func<TElement, bool> predicate)
        {
            _source                     =  source;
            _source.CollectionChanged   += source_CollectionChanged;
            _predicate                  =  predicate;
            Reset(_source.Where(_predicate));
        }

        private void source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddRange(e.NewItems.Cast<TElement>().Where(_predicate));
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Old items are passed to RemoveRange without the predicate, so removal does
                    // not depend on the predicate giving the same answer as when the item was
                    // added.
                    RemoveRange(e.OldItems.Cast<TElement>());
                    break;
                case NotifyCollectionChangedAction.Replace:
                    ReplaceRange(e.OldItems.Cast<TElement>(), e.NewItems.Cast<TElement>().Where(_predicate));
                    break;
                case NotifyCollectionChangedAction.Reset:
                    Reset(_source.Where(_predicate));
                    break;
                case NotifyCollectionChangedAction.Move:
                    // A move changes no membership, so it is ignored.
                    break;
                default:
                    // Any action outside the five handled ones throws.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
