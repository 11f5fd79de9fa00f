/*
 * Models one node of a tree over data items and reports its changes to a MultiSourceBindingSource
 * host. The constructor uses the VisibilityType and the item to decide whether the node is visual,
 * and subscribes to the item's visibility and text events so later changes reach the host through
 * SetIsVisual and SetText. Derived classes build children in CreateChildren, which AddNode calls
 * before adding a child to Nodes and to the host. Dispose runs OnDisposing and then detaches the
 * item handlers.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace CSM.Common
{
    public abstract class DataNode : IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Picks how the constructor sets the visual flag: CanChange follows the item and may track
        /// it, while AlwaysOn and AlwaysOff fix it. A node without a data item ignores it and is
        /// always visual.
        /// </summary>
        public enum VisibilityType
        {
            CanChange,
            AlwaysOn,
            AlwaysOff
        }

        /// <summary>
        /// Kept so Dispose can detach the exact delegate. It is non-null only while the node is
        /// subscribed to the item's IsNodeVisualChanged, and _sortAffectedHandler plays the same
        /// role for NodeTextChanged.
        /// </summary>
        private EventHandler _dynamicNodeIsNodeVisibleChangedHandler;

        private bool _isDisposed;
        private bool _isNodeExpanded;
        private bool _isVisual;
        private string _name;
        private EventHandler _sortAffectedHandler;
        private string _text;

        protected DataNode(MultiSourceBindingSource multiBindingSource, NodeDefinition nodeDefinition,
                           IDataNodeItem data, DataNode parent, VisibilityType visibilityType)
        {
            Host = multiBindingSource;
            Nodes = new BindingCollection<DataNode>();
            VisualNodes = new SortedBindingCollection<DataNode>(multiBindingSource.Comparer);
            NodeDefinition = nodeDefinition;
            Data = data;
            Parent = parent;
            IsFiltered = true;

            // A node without a data item, such as a root, is always visual and keeps null text and
            // name.
            if (data == null)
            {
                _isVisual = true;
            }
            else
            {
                _isNodeExpanded = data.IsNodeExpanded;
                _text = Data.GetNodeText();
                _name = Data.GetNodeName();
                switch (visibilityType)
                {
                    case VisibilityType.AlwaysOn:
                        _isVisual = true;
                        if (data.CanChangeNodeText)
                        {
                            _sortAffectedHandler = Data_SortAffected;
                            data.NodeTextChanged += _sortAffectedHandler;
                        }

                        break;

                    // Takes the item's current visual flag, and listens for changes only if the
                    // item says it can change.
                    case VisibilityType.CanChange:
                        _isVisual = data.IsNodeVisual;
                        if (data.CanChangeIsNodeVisual)
                        {
                            _dynamicNodeIsNodeVisibleChangedHandler = Data_NodeIsVisibleChanged;
                            data.IsNodeVisualChanged += _dynamicNodeIsNodeVisibleChangedHandler;
                        }

                        if (data.CanChangeNodeText)
                        {
                            _sortAffectedHandler = Data_SortAffected;
                            data.NodeTextChanged += _sortAffectedHandler;
                        }

                        break;

                    // Makes no subscriptions, so later text changes on the item are not picked up.
                    case VisibilityType.AlwaysOff:
                        _isVisual = false;
                        break;
                }
            }

            // Sets where this node's children land in the visual tree: its own VisualNodes if it
            // is visual, otherwise whatever its parent uses. With visual A and non-visual child B,
            // B.ActualVisualNodes is A.VisualNodes. A non-visual node therefore needs a non-null
            // parent.
            ActualVisualNodes = IsVisual ? VisualNodes : Parent.ActualVisualNodes;
        }

        public MultiSourceBindingSource Host { get; private set; }
        public BindingCollection<DataNode> Nodes { get; private set; }
        public SortedBindingCollection<DataNode> VisualNodes { get; set; }
        public SortedBindingCollection<DataNode> ActualVisualNodes { get; set; }
        public SortedBindingCollection<DataNode> VisualOwnerCollection { get; set; }
        public bool IsFiltered { get; set; }

        public bool IsVisual
        {
            get { return _isVisual; }
        }

        public NodeDefinition NodeDefinition { get; private set; }
        public DataNode Parent { get; private set; }
        public IDataNodeItem Data { get; private set; }

        public string Text
        {
            get { return _text; }
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// The setter writes through to the data item but raises no PropertyChanged; only
        /// UpdateIsNodeExpanded raises it.
        /// </summary>
        public bool IsNodeExpanded
        {
            get { return _isNodeExpanded; }
            set
            {
                _isNodeExpanded = value;
                if (Data != null)
                {
                    Data.IsNodeExpanded = value;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only stores the flag and asks the host for a deferred refresh. ActualVisualNodes stays
        /// as it is until ResetVisuals recomputes it.
        /// </summary>
        public void SetIsVisual(bool value)
        {
            if (_isVisual == value)
            {
                return;
            }

            _isVisual = value;

            Host.DeferredRefreshVisualCollection();
        }

        /// <summary>
        /// Text is a sort key of the default comparer, so a real change is bracketed by the host's
        /// BeginUpdate and EndUpdate for this node.
        /// </summary>
        private void SetText(string value)
        {
            if (_text == value)
            {
                return;
            }

            Host.BeginUpdate(this);
            _text = value;
            Host.EndUpdate(this);
        }

        /// <summary>
        /// When the first child arrives, the expanded flag is re-read from the data item. The child
        /// builds its own children before it is added here and reported to the host, so its
        /// descendants reach the host first.
        /// </summary>
        protected void AddNode(DataNode node)
        {
            if (Nodes.Count == 0)
            {
                UpdateIsNodeExpanded();
            }

            node.CreateChildren();
            Nodes.Add(node);

            Host.AddNode(node);
        }

        /// <summary>
        /// The node leaves Nodes and the host before Dispose releases its subscriptions and, in
        /// derived classes, its children.
        /// </summary>
        protected void RemoveNode(DataNode node)
        {
            Nodes.Remove(node);
            Host.RemoveNode(node);
            node.Dispose();
        }

        public virtual void Refresh()
        {
        }

        protected virtual void CreateChildren()
        {
        }

        /// <summary>
        /// A non-visual node copies its parent's ActualVisualNodes, so resetting parents before
        /// children keeps each node pointing at the nearest visual ancestor's collection.
        /// </summary>
        public void ResetVisuals()
        {
            VisualNodes.Clear();
            VisualOwnerCollection = null;
            ActualVisualNodes = IsVisual ? VisualNodes : Parent.ActualVisualNodes;
        }

        /// <summary>
        /// Calling it again does nothing. OnDisposing runs before the item handlers are detached.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            OnDisposing();
            if (_dynamicNodeIsNodeVisibleChangedHandler != null)
            {
                Data.IsNodeVisualChanged -= _dynamicNodeIsNodeVisibleChangedHandler;
                _dynamicNodeIsNodeVisibleChangedHandler = null;
            }

            if (_sortAffectedHandler != null)
            {
                Data.NodeTextChanged -= _sortAffectedHandler;
                _sortAffectedHandler = null;
            }

            _isDisposed = true;
        }

        public virtual void OnDisposing()
        {
        }

        private void Data_NodeIsVisibleChanged(object sender, EventArgs e)
        {
            SetIsVisual(Data.IsNodeVisual);
        }

        private void Data_SortAffected(object sender, EventArgs e)
        {
            SetText(Data.GetNodeText());
        }

        /// <summary>
        /// Raises PropertyChanged for IsNodeExpanded only when the item's flag differs from the
        /// node's. The setter writes that same value back to the item.
        /// </summary>
        private void UpdateIsNodeExpanded()
        {
            if (Data == null)
            {
                return;
            }

            bool value = Data.IsNodeExpanded;

            if (IsNodeExpanded == value)
            {
                return;
            }

            IsNodeExpanded = value;

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("IsNodeExpanded"));
            }
        }
    }
}
