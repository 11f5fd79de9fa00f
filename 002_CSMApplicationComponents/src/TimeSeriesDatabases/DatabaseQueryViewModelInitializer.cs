/*
 * Rebuilds a query view model from a serialization node tree and returns how many conditions were
 * loaded. GroupContext keeps a stack of pending groups, and a view-model group is created only
 * when a condition is first placed in it, so branches without matching fields leave no empty
 * groups. The outer node and a depth-1 group are merged into the view model's root, and a depth-1
 * group supplies the root's mode. Field nodes are matched to the root's column definitions by
 * name; unmatched fields are skipped. InitializeColumns separately resets the columns from the
 * configured schema.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CSM.Common;
using IxriVex.Serialization;

namespace CSM.Application.Components.TimeSeriesDatabases
{
    /// <summary>
    /// Provides extension methods to initialize query view model from serialization node.
    /// </summary>
    public static class DatabaseQueryViewModelInitializer
    {
        /// <summary>
        /// Depth 0 is the outer group. A group at this depth sets the root operator, and only
        /// deeper groups create nested view-model groups.
        /// </summary>
        private const int TableNodeDepth = 1;

        #region Group context

        /// <summary>
        /// The stack bottom always holds the root with its group already set, which ends the upward
        /// search in CreateGroupRecursive.
        /// </summary>
        private class GroupContext
        {
            private readonly DatabaseQueryGroup _root;
            private bool _rootModeSet;
            private readonly Stack<GroupData> _branch = new Stack<GroupData>();

            /// <summary>
            /// An entry either wraps an existing group or carries the operator for a group that
            /// will be created later.
            /// </summary>
            private class GroupData
            {
                private GroupData(GroupData parent)
                {
                    Parent = parent;
                }

                public GroupData(GroupData parent, DatabaseQueryGroup group) : this(parent)
                {
                    Group = group;
                }

                public GroupData(GroupData parent, LogicalOperator op) : this(parent)
                {
                    Operator = op;
                }

                public GroupData Parent { get; }
                public DatabaseQueryGroup Group { get; set; }
                public LogicalOperator Operator { get; }
            }

            public GroupContext(DatabaseQueryGroup root)
            {
                _root = root;
                _branch.Push(new GroupData(null, _root));
            }

            public BindingCollection<DatabaseQueryColumnDefinition> ColumnDefinitions => _root.ColumnDefinitions;

            public LogicalOperator RootGroupOperator { get; set; }

            /// <summary>
            /// Disposing pops the matching stack entry. The owner is cleared, so a second Dispose
            /// does nothing.
            /// </summary>
            public class GroupScope : System.IDisposable
            {
                private GroupContext _owner;

                public GroupScope(GroupContext owner)
                {
                    _owner = owner;
                }

                public void Dispose()
                {
                    if (_owner == null)
                        return;

                    _owner.RemoveGroup();
                    _owner = null;
                }
            }

            /// <summary>
            /// Pushes a placeholder with no group yet. Callers must dispose the returned scope so
            /// the stack is popped after the group's operands.
            /// </summary>
            public GroupScope AddGroup(LogicalOperator op)
            {
                _branch.Push(new GroupData(_branch.Peek(), op));

                return new GroupScope(this);
            }

            public DatabaseQueryGroupItem AddCondition()
            {
                return GetGroup().AddCondition();
            }

            /// <summary>
            /// Walks up to the nearest ancestor that has a group, then creates the missing groups
            /// from the outermost down. For example, with root, then empty A, then B, the first
            /// condition in B creates A under root and then B under A.
            /// </summary>
            private DatabaseQueryGroup CreateGroupRecursive(GroupData data)
            {
                if (data.Parent.Group == null)
                {
                    CreateGroupRecursive(data.Parent);
                    if (data.Parent.Group == null)
                        throw new System.InvalidOperationException();
                }

                data.Group = data.Parent.Group.AddGroup();
                data.Group.Mode = DatabaseQueryGroupModeConverter.Convert(data.Operator);
                return data.Group;
            }

            private DatabaseQueryGroup GetGroup()
            {
                if (!_rootModeSet)
                {
                    // The root mode is set once, when the first condition is added. A depth-1
                    // operator read after that does not change it.
                    _root.Mode = DatabaseQueryGroupModeConverter.Convert(RootGroupOperator);
                    _rootModeSet = true;
                }

                var groupData = _branch.Peek();
                return groupData.Group ?? CreateGroupRecursive(groupData);
            }

            private void RemoveGroup()
            {
                _branch.Pop();
            }
        }

        #endregion

        /// <summary>
        /// Initializes columns from the configuration and sets up table specified via <paramref name="tableName"/>.
        /// </summary>
        /// <param name="vm">
        /// The <see cref="DatabaseQueryViewModel"/> object to initialize.
        /// </param>
        /// <param name="config">
        /// The <see cref="ClientConfig"/> object that describes connection configuration.
        /// </param>
        /// <param name="tableName">
        /// The database table name.
        /// </param>
        /// <param name="invalidFields">
        /// The list that contains invalid fields that doesn't correspond to current schema and must be removed
        /// when saving.
        /// </param>
        public static void InitializeColumns(DatabaseQueryViewModel vm, ClientConfig config, string tableName, out List<DataField> invalidFields)
        {
            // The view model is reset before the lookup. If no table has that name, it stays
            // cleared and unavailable, and invalidFields is an empty list.
            vm.ClearDefinitions();
            vm.IsAvailable = false;

            var table = config.DataSchema.Tables.FirstOrDefault(x => x.Name == tableName);
            if (table == null)
            {
                invalidFields = new List<DataField>();
                return;
            }

            vm.Title = table.DisplayName;
            DatabaseQueryColumnsInitializer.Initialize(vm, table, out invalidFields);
        }

        /// <summary>
        /// Initializes the query view model from the specified serialization node.
        /// </summary>
        /// <param name="vm">
        /// The <see cref="DatabaseQueryViewModel"/> object to initialize.
        /// </param>
        /// <param name="queryRoot">
        /// The <see cref="Node"/> object from which query tree is loaded.
        /// </param>
        public static int InitializeItems(DatabaseQueryViewModel vm, Node queryRoot)
        {
            // The tree root must be a group, otherwise InvalidDataException is thrown. The view
            // model is cleared before loading.
            if (queryRoot.NodeType != NodeType.Group)
                throw new InvalidDataException();

            vm.Clear();
            return LoadNode(vm.Root, queryRoot);
        }

        #region Static methods and data

        // GROUP
        //   CONDITION
        //   CONDITION
        //   GROUP
        //      CONDITION

        public static int GetFieldNodeCount(Node node)
        {
            // Counts every field leaf whether or not its column exists. Its result minus
            // InitializeItems' count is the number of fields skipped, for example 3 fields with
            // one unknown gives 3 against 2.
            var count = 0;

            if (node is GroupNode groupNode)
            {
                foreach (var operand in groupNode.Operands)
                    count += GetFieldNodeCount(operand);
            }
            else if (node is FieldNode)
                ++count;

            return count;
        }

        private static int LoadNode(GroupContext groupContext, Node node, int nodeDepth = 0)
        {
            var conditions = 0;

            if (node is GroupNode groupNode)
            {
                if (nodeDepth == TableNodeDepth)
                    groupContext.RootGroupOperator = groupNode.LogicalOperator;

                // A null resource in a using statement is allowed and is not disposed. So groups
                // at depth 0 and 1 push nothing, and their operands go into the current group.
                using (nodeDepth > TableNodeDepth ? groupContext.AddGroup(groupNode.LogicalOperator) : null)
                {
                    foreach (var o in groupNode.Operands)
                        conditions += LoadNode(groupContext, o, nodeDepth + 1);
                }
            }
            else if (node is FieldNode fieldNode)
            {
                // A field with no column of that name adds no item and is not counted.
                var columnDefinition = groupContext.ColumnDefinitions.FirstOrDefault(x => x.Name == fieldNode.FieldId);
                if (columnDefinition != null)
                {
                    var item = groupContext.AddCondition();
                    item.SelectedColumnDefinition = columnDefinition;
                    var rule = item.Rule;
                    // A converted condition is applied only if the rule lists it among its allowed
                    // conditions; otherwise the rule keeps its default. Conversion failures are
                    // swallowed.
                    if (rule is IDatabaseQueryConditionalRule conditionalRule)
                    {
                        try
                        {
                            var convertedCondition = DatabaseQueryConditionsConverter.ConvertNodeOperator(fieldNode);
                            if (conditionalRule.Conditions.Any(x => Equals(x, convertedCondition)))
                                conditionalRule.Condition = convertedCondition;
                        }
                        catch { } // COMPATIBILITY: invalid conditions are ignored
                    }
                    if (rule.IsInputAvailable)
                        rule.Input = fieldNode.TryGetValue()?.ToString() ?? string.Empty;
                    ++conditions;
                }
            }

            return conditions;
        }

        private static int LoadNode(DatabaseQueryGroup vmGroup, Node queryRoot)
        {
            // Each load uses a new context whose stack starts at this group.
            return LoadNode(new GroupContext(vmGroup), queryRoot);
        }

        #endregion
    }

    public static class FieldNodeExtensions
    {
        /// <summary>
        /// Returns the boxed value of integer, long, double and text nodes. Any other field node,
        /// such as a DateTimeNode, gives null.
        /// </summary>
        public static object TryGetValue(this FieldNode node)
        {
            switch (node)
            {
                case IntegerNode n: return n.Value;
                case LongNode n: return n.Value;
                case DoubleNode n: return n.Value;
                case TextNode n: return n.Value;
            }

            return null;
        }
    }
}
