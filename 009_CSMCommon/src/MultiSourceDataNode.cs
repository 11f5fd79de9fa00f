/*
 * Builds a node's children from one or more source collections taken from its data item, and keeps
 * them in step with those collections. Each child NodeDefinition supplies a collection, and
 * definitions returning the same collection instance share one SourceInfo holding those
 * definitions and the CollectionChanged subscription. Every item yields one child per definition
 * of its source, created in CreateChildren, in AddItem on Add and Replace, or in RefreshSource on
 * Reset and Refresh. Removal finds children by definition and item reference, and OnDisposing
 * disposes the children and drops each subscription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace CSM.Common
{
    public class MultiSourceDataNode : DataNode
    {
        /// <summary>
        /// Keyed by the collection object itself. With two definitions sharing a collection of 3
        /// items, CreateChildren makes 6 children.
        /// </summary>
        private Dictionary<object, SourceInfo> _sources;

        public MultiSourceDataNode(MultiSourceBindingSource multiBindingSource, NodeDefinition nodeDefinition,
                                   IDataNodeItem data, DataNode parent, VisibilityType visibilityType)
            : base(multiBindingSource, nodeDefinition, data, parent, visibilityType)
        {
            _sources = new Dictionary<object, SourceInfo>();
            // Runs after the base constructor. A definition whose getter returns null gets no
            // source and no children.
            foreach (NodeDefinition childDefinition in nodeDefinition.Nodes)
            {
                IEnumerable source = childDefinition.SourceCollectionGetter(Data);
                if (source != null)
                {
                    if (!_sources.TryGetValue(source, out SourceInfo info))
                    {
                        info = new SourceInfo(source, OnCollectionChanged);
                        _sources.Add(source, info);
                    }

                    info.NodeDefinitions.Add(childDefinition);
                }
            }
        }

        /// <summary>
        /// Collects the data items of every expanded node in the whole subtree, not just the direct
        /// children.
        /// </summary>
        private void GetExpandedNodes(BindingCollection<DataNode> nodes, HashSet<IDataNodeItem> expandedItems)
        {
            foreach (DataNode node in nodes)
            {
                if (node.IsNodeExpanded)
                {
                    expandedItems.Add(node.Data);
                }

                GetExpandedNodes(node.Nodes, expandedItems);
            }
        }

        private void ExpandeNodes(DataNode node, HashSet<IDataNodeItem> expandedItems)
        {
            if (expandedItems.Contains(node.Data))
            {
                node.IsNodeExpanded = true;
            }

            foreach (DataNode childNode in node.Nodes)
            {
                ExpandeNodes(childNode, expandedItems);
            }
        }

        /// <summary>
        /// Remembers expanded items across all of Nodes, then removes and disposes the children of
        /// this source's definitions. It then appends new children for each item in the
        /// collection's current order and re-expands any node whose item was in the set. The
        /// HashSet uses the items' own equality, so expansion carries over only for items still in
        /// the collection.
        /// </summary>
        private void RefreshSource(IEnumerable source)
        {
            SourceInfo sourceInfo = _sources[source];
            List<DataNode> nodesForSource =
                Nodes.Where(x => sourceInfo.NodeDefinitions.Contains(x.NodeDefinition)).ToList();

            HashSet<IDataNodeItem> expandedItems = new HashSet<IDataNodeItem>();
            GetExpandedNodes(Nodes, expandedItems);

            foreach (DataNode node in nodesForSource)
            {
                RemoveNode(node);
            }

            foreach (object item in source)
            {
                foreach (NodeDefinition nodeDefinition in sourceInfo.NodeDefinitions)
                {
                    DataNode node = nodeDefinition.CreateDataNode(item, this);
                    AddNode(node);
                    ExpandeNodes(node, expandedItems);
                }
            }
        }

        /// <summary>
        /// The sender is the source collection and must be a key of _sources. Add and Remove go
        /// through AddItem and RemoveItem item by item, Replace removes the old items before adding
        /// the new ones, and Reset rebuilds the whole source.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IEnumerable source = (IEnumerable) sender;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (object item in e.NewItems)
                    {
                        AddItem(source, item);
                    }

                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (object item in e.OldItems)
                    {
                        RemoveItem(source, item);
                    }

                    break;

                case NotifyCollectionChangedAction.Replace:
                    foreach (object item in e.OldItems)
                    {
                        RemoveItem(source, item);
                    }

                    foreach (object item in e.NewItems)
                    {
                        AddItem(source, item);
                    }

                    break;

                case NotifyCollectionChangedAction.Reset:
                    RefreshSource(source);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds each source in turn; RefreshSource leaves the dictionary itself unchanged, so
        /// enumerating it here is fine.
        /// </summary>
        public override void Refresh()
        {
            foreach (KeyValuePair<object, SourceInfo> sourceInfo in _sources)
            {
                RefreshSource((IEnumerable) sourceInfo.Key);
            }
        }

        /// <summary>
        /// Called by the parent's AddNode before this node is added there. Children are created
        /// source by source, item by item, one per definition.
        /// </summary>
        protected override void CreateChildren()
        {
            foreach (IEnumerable source in _sources.Keys)
            {
                SourceInfo sourceInfo = _sources[source];

                foreach (object item in source)
                {
                    foreach (NodeDefinition nodeDefinition in sourceInfo.NodeDefinitions)
                    {
                        DataNode node = nodeDefinition.CreateDataNode(item, this);
                        AddNode(node);
                    }
                }
            }
        }

        /// <summary>
        /// Children are disposed here, before the base class detaches this node's own item
        /// handlers, and then each source subscription is released.
        /// </summary>
        public override void OnDisposing()
        {
            foreach (DataNode node in Nodes)
            {
                node.Dispose();
            }

            foreach (SourceInfo sourceInfo in _sources.Values)
            {
                sourceInfo.Dispose();
            }
        }

        private void AddItem(IEnumerable source, object item)
        {
            foreach (NodeDefinition nodeDefinition in _sources[source].NodeDefinitions)
            {
                DataNode node = nodeDefinition.CreateDataNode(item, this);
                AddNode(node);
            }
        }

        /// <summary>
        /// Removes one child per definition of the source, matching both definition and item by
        /// reference. First throws InvalidOperationException if a definition has no such child.
        /// </summary>
        private void RemoveItem(IEnumerable source, object item)
        {
            foreach (NodeDefinition nodeDefinition in _sources[source].NodeDefinitions)
            {
                DataNode node = Nodes.First(x => ReferenceEquals(x.NodeDefinition, nodeDefinition) &&
                                                 ReferenceEquals(x.Data, item));
                RemoveNode(node);
            }
        }

        public override string ToString()
        {
            return $"{NodeDefinition} {Data}";
        }

        #region Nested type: SourceInfo

        /// <summary>
        /// Holds one source collection and the definitions it feeds. It also holds the handler,
        /// which is subscribed only when the collection implements INotifyCollectionChanged, so
        /// other enumerables are read but never watched.
        /// </summary>
        private class SourceInfo : IDisposable
        {
            private NotifyCollectionChangedEventHandler _handler;
            private bool _isDisposed;

            public SourceInfo(IEnumerable source, NotifyCollectionChangedEventHandler handler)
            {
                Source = source;
                TrySubscribe(handler);
                NodeDefinitions = new List<NodeDefinition>();
            }

            public List<NodeDefinition> NodeDefinitions { get; private set; }
            public IEnumerable Source { get; private set; }

            /// <summary>
            /// Stores the handler only after subscribing, so Unsubscribe acts only on collections
            /// it actually joined.
            /// </summary>
            private bool TrySubscribe(NotifyCollectionChangedEventHandler handler)
            {
                if (Source is INotifyCollectionChanged source)
                {
                    source.CollectionChanged += handler;
                    _handler = handler;
                    return true;
                }

                return false;
            }

            private void Unsubscribe()
            {
                if (_handler != null)
                {
                    ((INotifyCollectionChanged) Source).CollectionChanged -= _handler;
                    _handler = null;
                }
            }

            /// <summary>
            /// A second call does nothing.
            /// </summary>
            public void Dispose()
            {
                if (_isDisposed)
                {
                    return;
                }

                Unsubscribe();
                _isDisposed = true;
            }
        }

        #endregion
    }
}
