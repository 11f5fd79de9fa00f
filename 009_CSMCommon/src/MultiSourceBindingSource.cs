/*
 * Maintains display collections for a tree of DataNodes built from a NodeDefinition, with optional
 * word search. Every node is kept in _allNodes, a SortedSet ordered by Comparer. Each visible node
 * records in VisualOwnerCollection which bound collection shows it. Single changes update those
 * collections in place when possible. Filter changes and suppressed batches end in a full rebuild,
 * which is posted to the current dispatcher and coalesced so at most one is pending. Changes to a
 * node's sort key must be bracketed by BeginUpdate and EndUpdate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;

namespace CSM.Common
{
    public class MultiSourceBindingSource
    {
        public static MultiSourceNodeDefinition<object, object> CreateConfiguration()
        {
            return new MultiSourceNodeDefinition<object, object>(null, null, false);
        }

        private static readonly IComparer<DataNode> DefaultComparer = new MultiSourceDataNodeDefaultComparer();

        /// <summary>
        /// A scope that counts as one level of suppression. Creating it increments the host's
        /// counter, and disposing it decrements the counter; repeated Dispose calls are ignored.
        /// When the last open scope closes, a full visual refresh is posted, so nested scopes
        /// produce a single rebuild.
        /// </summary>
        public sealed class SupressNotifications : IDisposable
        {
            private readonly MultiSourceBindingSource _host;
            private                 bool                _disposed;

            public SupressNotifications(MultiSourceBindingSource host)
            {
                _host = host;
                _host._supressNotifications++;
            }

            public void Dispose()
            {
                if (_disposed)
                {
                    return;
                }
                _disposed = true;
                _host._supressNotifications--;
                if (_host._supressNotifications == 0)
                {
                    _host.DeferredRefreshVisualCollection();
                }
            }
        }

        private readonly SortedSet<DataNode> _allNodes;
        private readonly NodeDefinition _config;
        private readonly MultiSourceDataNode _root;
        public string[] _words;

        private bool _isFiltered;
        /// <summary>
        /// True while a refresh is posted but has not yet run. It keeps
        /// DeferredRefreshVisualCollection from posting a second one.
        /// </summary>
        private bool _refreshVisualCollectionInvoked;
        /// <summary>
        /// Count of open suppression scopes. While it is above zero, incremental visual updates are
        /// skipped because a rebuild will follow.
        /// </summary>
        private int _supressNotifications;


        public ObservableCollection<DataNode> Collection => _root.VisualNodes;

        public ObservableCollection<DataNode> Collection2 => _root.Nodes;


        public MultiSourceBindingSource(NodeDefinition configuration, IComparer<DataNode> comparer = null)
        {
            if (comparer == null)
            {
                comparer = DefaultComparer;
            }
            Comparer  = comparer;
            _allNodes = new SortedSet<DataNode>(Comparer);
            _config   = configuration;
            _root     = new MultiSourceDataNode(this, _config, null, null, DataNode.VisibilityType.AlwaysOn);
            // Builds the tree under suppression, so the first visual layout comes from the refresh
            // posted when that scope closes.
            Refresh();
        }

        public MultiSourceDataNode Data => _root;

        public IComparer<DataNode> Comparer { get; private set; }

        public void AddNode(DataNode node)
        {
            _allNodes.Add(node);
            // While suppressed, only the set is updated, and the pending rebuild places the node.
            // In search mode, the node's match is computed here, but its placement waits for the
            // posted refresh.
            if (!IsRefreshPending)
            {
                if (_isFiltered)
                {
                    node.IsFiltered = node.NodeDefinition.IsShownInSearchMode && node.IsVisual && TryFilter(node);
                    DeferredRefreshVisualCollection();
                }
                else
                {
                    UpdateVisualNode(node);
                }
                if (node.VisualOwnerCollection != null)
                {
                    node.VisualOwnerCollection.Add(node);
                }
            }
        }

        public void RemoveNode(DataNode node)
        {
            _allNodes.Remove(node);
            // Descendants leave the set too. Each is removed from its own visual collection before
            // this node is.
            foreach (var childNode in node.Nodes)
            {
                RemoveNode(childNode);
            }
            if (!IsRefreshPending)
            {
                RemoveFromVisualCollection(node, node.VisualOwnerCollection);
            }
        }

        private void RemoveFromVisualCollection(DataNode node, BindingCollection<DataNode> collection)
        {
            if (collection == null)
            {
                return;
            }
            // Collects the node if this collection shows it, plus descendants shown in it. Below
            // the first level of children, the walk only enters nodes with no collection or with
            // this one, so subtrees shown elsewhere are left alone.
            var collectedNodes = new List<DataNode>();
            if (node.VisualOwnerCollection == collection)
            {
                collectedNodes.Add(node);
            }
            CollectConnectedVisualNodes
            (
                node.Nodes,
                collection,
                ref collectedNodes
            );
            foreach (var nodeToRemove in collectedNodes)
            {
                collection.Remove(nodeToRemove);
                nodeToRemove.VisualOwnerCollection = null;
            }
        }

        private void CollectConnectedVisualNodes(IEnumerable<DataNode> nodes, BindingCollection<DataNode> bindingCollection, ref List<DataNode> collectedNodes)
        {
            foreach (var childNode in nodes)
            {
                if (childNode.VisualOwnerCollection == bindingCollection)
                {
                    collectedNodes.Add(childNode);
                }
                CollectConnectedVisualNodes(childNode.Nodes.Where(x => x.VisualOwnerCollection == null || x.VisualOwnerCollection == bindingCollection), bindingCollection, ref collectedNodes);
            }
        }

        /// <summary>
        /// SortedSet locates items by the comparer. A node must therefore leave the set before its
        /// sort key changes and return afterwards through EndUpdate. Otherwise it would sit at a
        /// stale position and could not be found for removal.
        /// </summary>
        public bool BeginUpdate(DataNode node)
        {
            return _allNodes.Remove(node);
        }

        public bool EndUpdate(DataNode node)
        {
            // Returns false when the set already holds a node the comparer counts as equal; this
            // node then stays out of the set.
            if (!_allNodes.Add(node))
            {
                return false;
            }
            if (IsRefreshPending)
            {
                return true;
            }
            // In search mode, a changed visual node may change its match or position, so the whole
            // view is rebuilt. Otherwise the owning collection updates just this item.
            if (_isFiltered)
            {
                if (node.IsVisual)
                {
                    DeferredRefreshVisualCollection();
                }
            }
            else
            {
                node.VisualOwnerCollection?.UpdateItem(node);
            }
            return true;
        }

        public void SetFilter(string searchString)
        {
            if (string.IsNullOrWhiteSpace(searchString))
            {
                var refresh = _isFiltered;
                _isFiltered = false;
                _words      = null;
                if (refresh)
                {
                    DeferredRefreshVisualCollection();
                }
                return;
            }

            _isFiltered = true;
            // Trims, then splits on single spaces: "  foo bar " gives ["foo", "bar"]. Two spaces
            // in a row yield an empty word, which IndexOf finds in any text.
            _words      = searchString.Trim().Split(' ');
            DeferredRefreshVisualCollection();
        }

        public void DeferredRefreshVisualCollection()
        {
            // Suppressed requests are not lost, because closing the last scope calls this method
            // again.
            if (_supressNotifications > 0)
            {
                return;
            }
            if (_refreshVisualCollectionInvoked)
            {
                return;
            }
            // The rebuild is posted to the calling thread's dispatcher, not to a stored one.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                // The flag is cleared before rebuilding, so changes made during the rebuild can
                // post another refresh.
                _refreshVisualCollectionInvoked = false;
                RefreshVisualCollection();
            }));
            _refreshVisualCollectionInvoked = true;
        }

        private void RefreshVisualCollection()
        {
            using (_root.VisualNodes.SuppressNotifications())
            {
                // Reset visual nodes.
                _root.VisualNodes.Clear();
                foreach (var node in _allNodes)
                {
                    node.ResetVisuals();
                }
                if (_isFiltered)
                {
                    UpdateVisualNodeFiltered2(_root, new HashSet<IDataNodeItem>());
                }
                else
                {
                    UpdateVisualNodes(_root.Nodes);
                }
                // Sort everything in batch mode.
                foreach (var pair in _allNodes.ToLookup(x => x.VisualOwnerCollection).Where(x => x.Key != null))
                {
                    // The order comes from enumerating the sorted _allNodes, and ToLookup keeps
                    // that order within each group. Each collection is therefore reset once, with
                    // its nodes already in comparer order. Nodes with no owner collection are
                    // skipped.
                    pair.Key.Reset(pair);
                }
            }
        }

        private bool TryFilter(DataNode node)
        {
            // Every word must occur in Text, ignoring case, and a null Text never matches.
            // Example: the words ["foo", "bar"] match "Bar of Foo" but not "Foo only".
            var stringToMatch = node.Text;
            if (stringToMatch == null)
            {
                return false;
            }
            for (var j = 0; j < _words.Length; j++)
            {
                if (stringToMatch.IndexOf(_words[j], StringComparison.OrdinalIgnoreCase) < 0)
                {
                    return false;
                }
            }
            return true;
        }

        private void UpdateVisualNodes(IEnumerable<DataNode> nodes)
        {
            foreach (var node in nodes)
            {
                UpdateVisualNode(node);
            }
        }

        /// <summary>
        /// Reads node.Parent, so it applies to non-root nodes. A visual node goes into its parent's
        /// target collection and becomes the target for its own children. A non-visual node passes
        /// its parent's target down, so its visual children appear one level up.
        /// </summary>
        private void UpdateVisualNode(DataNode node)
        {
            if (node.IsVisual)
            {
                // Node is both in visual mode and in composition container node.
                node.ActualVisualNodes = node.VisualNodes;
                node.VisualOwnerCollection = node.Parent.ActualVisualNodes;
            }
            else
            {
                // Node is not a visual item in itself, but containes visual children.
                node.ActualVisualNodes = node.Parent.ActualVisualNodes;
                node.VisualOwnerCollection = null;
            }
            UpdateVisualNodes(node.Nodes);
        }
        
        /// <summary>
        /// Lays out search results depth first. Each matching node goes straight into the root's
        /// collection, its own subtree is laid out normally beneath it, and its descendants are not
        /// searched further. A non-matching node is passed through to its children. The set records
        /// data objects already shown, so a second node for the same data is skipped and searched
        /// below instead.
        /// </summary>
        private void UpdateVisualNodeFiltered2(DataNode parent, ISet<IDataNodeItem> items)
        {
            foreach (var node in parent.Nodes)
            {
                if (node.NodeDefinition.IsShownInSearchMode && node.IsVisual && TryFilter(node) && items.Add(node.Data))
                {
                    node.IsFiltered = true;
                    UpdateVisualNode(node);
                    node.VisualOwnerCollection = _root.VisualNodes;
                }
                else
                {
                    UpdateVisualNodeFiltered2(node, items);
                }
            }
        }

        public void Refresh()
        {
            using (SuppressNotifications())
            {
                _root.Refresh();
            }
        }

        /// <summary>
        /// True while any suppression scope is open. AddNode, RemoveNode and EndUpdate then touch
        /// only _allNodes.
        /// </summary>
        public bool IsRefreshPending => _supressNotifications > 0;

        public IDisposable SuppressNotifications()
        {
            return new SupressNotifications(this);
        }
    }
}
