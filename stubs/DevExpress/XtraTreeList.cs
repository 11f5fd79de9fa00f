// Stand-in for DevExpress.XtraTreeList (DevExpress WinForms, not served by any registry): a check-box TreeView built
// from a flat data source by key and parent fields, with the node and check events the product's code handles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum NodeChangeTypeEnum
    {
        Add,
        Remove,
        CheckedState,
        Expanded
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public class NodeChangedEventArgs : NodeEventArgs
    {
        public NodeChangedEventArgs(TreeListNode node, NodeChangeTypeEnum changeType) : base(node)
        {
            ChangeType = changeType;
        }

        public NodeChangeTypeEnum ChangeType { get; private set; }
    }

    public class CheckNodeEventArgs : NodeEventArgs
    {
        public CheckNodeEventArgs(TreeListNode node, CheckState prevState, CheckState state) : base(node)
        {
            PrevState = prevState;
            State = state;
            CanCheck = true;
        }

        public CheckState PrevState { get; private set; }
        public CheckState State { get; set; }
        public bool CanCheck { get; set; }
    }

    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    /// <summary>
    /// A tree of the data source's rows: KeyFieldName names each row, ParentFieldName its parent's key, and
    /// DisplayFieldName the text shown. Checking a node asks BeforeCheckNode, then tells AfterCheckNode.
    /// </summary>
    public class TreeList : TreeView
    {
        private readonly Dictionary<object, TreeListNode> _nodes = new Dictionary<object, TreeListNode>();
        private object _dataSource;
        private bool _updating;

        public TreeList()
        {
            CheckBoxes = true;
            KeyFieldName = "Id";
            ParentFieldName = "ParentId";
            DisplayFieldName = "Name";
        }

        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }
        public string DisplayFieldName { get; set; }
        /// <summary>
        /// In this stub the field is read only once, when the tree is filled, and ticking a box
        /// never writes back to the row, unlike DevExpress, which binds the check state to this
        /// field.
        /// </summary>
        public string CheckBoxFieldName { get; set; }

        /// <summary>
        /// The tree is rebuilt only when this property is assigned; later changes to the list are
        /// not picked up, unlike DevExpress, which follows a bound list's change notifications.
        /// </summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                Fill();
            }
        }

        public event NodeChangedEventHandler NodeChanged;
        public event CheckNodeEventHandler BeforeCheckNode;
        public event NodeEventHandler AfterCheckNode;

        public TreeListNode FindNodeByKeyID(object key)
        {
            return key != null && _nodes.TryGetValue(key, out var node) ? node : null;
        }

        internal void OnNodeChecked(TreeListNode node)
        {
            NodeChanged?.Invoke(this, new NodeChangedEventArgs(node, NodeChangeTypeEnum.CheckedState));
        }

        internal bool Updating
        {
            get { return _updating; }
            set { _updating = value; }
        }

        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCheck(e);
            if (_updating || !(e.Node.Tag is TreeListNode node))
                return;
            var args = new CheckNodeEventArgs(node, e.Node.Checked ? CheckState.Checked : CheckState.Unchecked, e.Node.Checked ? CheckState.Unchecked : CheckState.Checked);
            BeforeCheckNode?.Invoke(this, args);
            e.Cancel = !args.CanCheck;
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (_updating || !(e.Node.Tag is TreeListNode node))
                return;
            AfterCheckNode?.Invoke(this, new NodeEventArgs(node));
            OnNodeChecked(node);
        }

        private void Fill()
        {
            _updating = true;
            BeginUpdate();
            Nodes.Clear();
            _nodes.Clear();
            if (_dataSource is IEnumerable rows)
            {
                var pending = new List<TreeListNode>();
                foreach (var row in rows)
                {
                    var node = new TreeListNode(this, row, new TreeNode(Convert.ToString(Field(row, DisplayFieldName))) { Checked = Field(row, CheckBoxFieldName) is bool check && check });
                    var key = Field(row, KeyFieldName);
                    if (key != null)
                        _nodes[key] = node;
                    pending.Add(node);
                }
                foreach (var node in pending)
                {
                    var parent = FindNodeByKeyID(node.GetValue(ParentFieldName));
                    (parent == null ? Nodes : parent.TreeNode.Nodes).Add(node.TreeNode);
                }
            }
            ExpandAll();
            EndUpdate();
            _updating = false;
        }

        internal static object Field(object row, string field)
        {
            var property = row == null || string.IsNullOrEmpty(field) ? null : TypeDescriptor.GetProperties(row)[field];
            return property?.GetValue(row);
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>One row of the tree.</summary>
    public class TreeListNode
    {
        private readonly TreeList _owner;
        private readonly object _row;

        internal TreeListNode(TreeList owner, object row, TreeNode treeNode)
        {
            _owner = owner;
            _row = row;
            TreeNode = treeNode;
            treeNode.Tag = this;
        }

        internal TreeNode TreeNode { get; private set; }

        public object GetValue(object field)
        {
            return TreeList.Field(_row, Convert.ToString(field));
        }

        /// <summary>Setting it from code changes the check mark without asking BeforeCheckNode, and tells NodeChanged.</summary>
        public bool Checked
        {
            get { return TreeNode.Checked; }
            set
            {
                if (TreeNode.Checked == value)
                    return;
                var updating = _owner.Updating;
                _owner.Updating = true;
                try
                {
                    TreeNode.Checked = value;
                }
                finally
                {
                    _owner.Updating = updating;
                }
                _owner.OnNodeChecked(this);
            }
        }
    }
}
