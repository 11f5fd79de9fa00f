/*
 * Top-level state of the query editor: one root group with no owner, plus the column list shared
 * by the whole group tree. Columns are added with a unique Name, and IsAvailable turns on once the
 * first column arrives. Clear resets the root to And with no items, and ClearDefinitions also
 * drops all columns and their names.
 */
using System;
using System.Collections.Generic;
using CSM.Common;
using CSM.Controls.MVVM;

namespace CSM.Application.Components
{
    public class DatabaseQueryViewModel : ViewModel
    {
        /// <summary>
        /// Holds root group and all nested groups
        /// </summary>
        public List<DatabaseQueryGroup> Groups { get; } = new List<DatabaseQueryGroup>();

        /// <summary>
        /// Names added so far. HashSet.Add returns false on a repeated name, which triggers the
        /// exception below.
        /// </summary>
        private readonly HashSet<string> _knownColumnDefinitions = new HashSet<string>();
        private readonly BindingCollection<DatabaseQueryColumnDefinition> _columnDefinitions = new BindingCollection<DatabaseQueryColumnDefinition>();

        /// <summary>
        /// Constructs <see cref="DatabaseQueryViewModel"/>
        /// </summary>
        public DatabaseQueryViewModel()
        {
            IsAvailable = false;

            Root = new DatabaseQueryGroup(null, _columnDefinitions);

            // Groups starts with only the root in it.
            Groups.Add(Root);
        }

        public DatabaseQueryGroup Root { get; }

        public bool IsValid
        {
            get => Root.IsValid;
        }

        /// <summary>
        /// Adds new column
        /// </summary>
        /// <param name="column">Column</param>
        public void AddColumnDefinition(DatabaseQueryColumnDefinition column)
        {
            if (!_knownColumnDefinitions.Add(column.Name))
            {
                throw new InvalidOperationException($"Column \"{column.Name}\" already exists");
            }

            _columnDefinitions.Add(column);

            IsAvailable = true;
        }

        /// <summary>
        /// Deletes all data
        /// </summary>
        public void ClearDefinitions()
        {
            Clear();

            _knownColumnDefinitions.Clear();
            _columnDefinitions.Clear();
        }

        /// <summary>
        /// Deletes conditions defined by users
        /// </summary>
        public void Clear()
        {
            Root.Mode = DatabaseQueryGroupMode.And;
            // Nested groups live inside Root.Items, so they are removed along with the root's
            // conditions.
            Root.Items.Clear();
        }
    }
}
