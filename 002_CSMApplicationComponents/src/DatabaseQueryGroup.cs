/*
 * Builds the tree behind the query editor. A DatabaseQueryGroup holds an And/Or mode and an Items
 * list that mixes nested groups with DatabaseQueryGroupItem conditions. Each item picks a column
 * from the ColumnDefinitions collection shared by the whole tree, and every pick creates a rule
 * through DatabaseQueryRuleFactory and initializes it before exposing it. Children keep a
 * reference to their owning group, so their remove commands can delete them from that group's
 * Items. Validity is checked recursively through nested groups down to each item's rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CSM.Common;
using CSM.Controls.MVVM;
using Microsoft.TeamFoundation.MVVM;

namespace CSM.Application.Components
{
    /// <summary>
    /// The group item (<see cref="DatabaseQueryGroup"/>, <see cref="DatabaseQueryGroupItem"/>)
    /// </summary>
    public class DatabaseQueryGroupItem : ViewModel
    {
        /// <summary>
        /// The group that created this item; OnRemove takes the item out of that group's Items.
        /// </summary>
        private readonly DatabaseQueryGroup _owner;
        private DatabaseQueryColumnDefinition _selectedColumnDefinition;
        private IDatabaseQueryRule _rule;
         
        public DatabaseQueryGroupItem(DatabaseQueryGroup owner, BindingCollection<DatabaseQueryColumnDefinition> columnDefinitions)
        {
            _owner = owner ?? throw new ArgumentNullException(nameof(owner));
            // This is the same collection instance the group holds, so columns added later appear
            // in every item's list.
            ColumnDefinitions = columnDefinitions ?? throw new ArgumentNullException(nameof(columnDefinitions));
            // First() throws InvalidOperationException when no column exists yet. Assigning
            // through the setter creates and initializes the initial rule here.
            SelectedColumnDefinition = ColumnDefinitions.First();
            RemoveCommand = new RelayCommand(OnRemove);
        }

        /// <summary>
        /// Holds available filters for query
        /// </summary>
        public BindingCollection<DatabaseQueryColumnDefinition> ColumnDefinitions { get; }

        /// <summary>
        /// Current filter
        /// </summary>
        public DatabaseQueryColumnDefinition SelectedColumnDefinition
        {
            get => _selectedColumnDefinition;
            set
            {
                if (!SetProperty(ref _selectedColumnDefinition, value))
                {
                    return;
                }

                // The factory chooses the rule class from the column definition's runtime type.
                // The new rule replaces the old one, so input and condition chosen earlier are
                // dropped.
                var rule = DatabaseQueryRuleFactory.CreateRule(_selectedColumnDefinition);

                // Initialize runs before Rule is assigned, so anything bound to Rule gets a
                // conditional rule whose Conditions are already filled and whose Condition is
                // already chosen.
                rule.Initialize();

                Rule = rule;
            }
        }

        /// <summary>
        /// Current rule
        /// </summary>
        public IDatabaseQueryRule Rule
        {
            get => _rule;
            set => SetProperty(ref _rule, value);
        }

        /// <summary>
        /// Removes current item from parent group
        /// </summary>
        public ICommand RemoveCommand { get; }

        private void OnRemove()
        {
            _owner.RemoveCondition(this);
        }
    }

    /// <summary>
    /// The main group
    /// </summary>
    public class DatabaseQueryGroup : ViewModel
    {
        /// <summary>
        /// The parent group, null for the root; CanRemoveCommand relies on this to keep the root
        /// from being removed.
        /// </summary>
        private readonly DatabaseQueryGroup _owner;
        private DatabaseQueryGroupMode _mode;

        /// <summary>
        /// Available modes
        /// </summary>
        public List<DatabaseQueryGroupMode> Modes { get; } = new List<DatabaseQueryGroupMode> { DatabaseQueryGroupMode.And, DatabaseQueryGroupMode.Or };

        /// <summary>
        /// Holds all added groups and conditions
        /// </summary>
        public BindingCollection<object> Items { get; } = new BindingCollection<object>();

        /// <summary>
        /// owner may be null for the root group, while columnDefinitions is required and is passed
        /// on to every descendant.
        /// </summary>
        public DatabaseQueryGroup(DatabaseQueryGroup owner, BindingCollection<DatabaseQueryColumnDefinition> columnDefinitions)
        {
            _owner = owner;
            ColumnDefinitions = columnDefinitions ?? throw new ArgumentNullException(nameof(columnDefinitions));
            AddGroupCommand = new RelayCommand(OnAddGroup);
            AddConditionCommand = new RelayCommand(OnAddCondition);
            RemoveCommand = new RelayCommand(OnRemoveCommand, CanRemoveCommand);
        }

        /// <summary>
        /// Current mode
        /// </summary>
        public DatabaseQueryGroupMode Mode
        {
            get => _mode;
            set => SetProperty(ref _mode, value);
        }

        /// <summary>
        /// Contains all filters
        /// </summary>
        public BindingCollection<DatabaseQueryColumnDefinition> ColumnDefinitions { get; }

        /// <summary>
        /// Walks Items depth first and returns false at the first invalid entry; an empty group is
        /// valid. Any entry that is neither a group nor a condition item throws
        /// NotImplementedException.
        /// </summary>
        public bool IsValid
        {
            get
            {
                foreach (var item in Items)
                {
                    switch (item)
                    {
                        case DatabaseQueryGroup nestedGroup:
                            if (!nestedGroup.IsValid)
                            {
                                return false;
                            }
                            break;
                        case DatabaseQueryGroupItem nestedItem:
                            // Rule is set from the item constructor through
                            // SelectedColumnDefinition.
                            if (!nestedItem.Rule.IsValid)
                            {
                                return false;
                            }
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Adds new group to this group
        /// </summary>
        public ICommand AddGroupCommand { get; }

        /// <summary>
        /// Adds new condition to this group
        /// </summary>
        public ICommand AddConditionCommand { get; }

        /// <summary>
        /// Removes this group from parent
        /// </summary>
        public ICommand RemoveCommand { get; }

        /// <summary>
        /// Adds nested group to this
        /// </summary>
        /// <param name="insertFirst">If true new group will be first</param>
        /// <returns>Inserted group</returns>
        public DatabaseQueryGroup AddGroup(bool insertFirst = false)
        {
            // The nested group gets this group as owner and the same column collection, so the
            // whole tree shares one list.
            return AddCondition(new DatabaseQueryGroup(this, ColumnDefinitions), insertFirst);
        }

        /// <summary>
        /// Adds group item to group
        /// </summary>
        /// <param name="insertFirst">If true new condition will be first</param>
        /// <returns>Inserted condition</returns>
        public DatabaseQueryGroupItem AddCondition(bool insertFirst = false)
        {
            return AddCondition(new DatabaseQueryGroupItem(this, ColumnDefinitions), insertFirst);
        }

        /// <summary>
        /// Returns false when the item is not in Items. Only condition items are removed here;
        /// nested groups remove themselves through their own RemoveCommand.
        /// </summary>
        public bool RemoveCondition(DatabaseQueryGroupItem item)
        {
            return Items.Remove(item);
        }

        /// <summary>
        /// Shared by both public Add methods; the generic parameter lets each of them return its
        /// concrete type.
        /// </summary>
        private TItem AddCondition<TItem>(TItem item, bool insertFirst = false)
        {
            if (insertFirst)
            {
                Items.Insert(0, item);
            }
            else
            {
                Items.Add(item);
            }

            return item;
        }

        private void OnAddGroup()
        {
            // Commands insert at index 0, so newly added entries appear at the top of the group.
            AddGroup(true);
        }

        private void OnAddCondition()
        {
            AddCondition(true);
        }

        private bool CanRemoveCommand(object obj)
        {
            // Returns false for the root, whose _owner is null, which disables its remove command.
            return _owner != null;
        }

        private void OnRemoveCommand(object obj)
        {
            _owner.Items.Remove(this);
        }
    }
}
