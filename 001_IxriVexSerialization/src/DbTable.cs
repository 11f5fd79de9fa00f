/*
 * Storage-side table definition: names plus an ordered field list, with a deep copy, a comparison
 * by position, and merging of a second table's definition into this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxriVex.Serialization
{
    public class DbTable
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Alias { get; set; }

        /// <summary>
        /// Copies each field so the clone can be edited without affecting this table; a null Fields
        /// list stays null.
        /// </summary>
        public DbTable Clone()
        {
            return new DbTable()
            {
                Name = Name,
                Alias = Alias,
                DisplayName = DisplayName,
                Fields = Fields?.Select(x => x.Clone()).ToList()
            };
        }

        /// <summary>
        /// Both field lists must be the same length, with equal fields at each position; other must
        /// not be null.
        /// </summary>
        public bool Equals(DbTable other)
        {
            if (Name != other.Name ||
                DisplayName != other.DisplayName ||
                Alias != other.Alias ||
                Fields.Count != other.Fields.Count)
            {
                return false;
            }

            for (int x = 0; x < Fields.Count; x++)
            {
                if (!Fields[x].Equals(other.Fields[x]))
                {
                    return false;
                }
            }

            return true;
        }

        public List<DbField> Fields { get; private set; } = new List<DbField>();

        /// <summary>
        /// Non-null display name and alias values from table2 win, and Name is kept. Each table2
        /// field replaces the field with the same id, compared case-sensitively, at its position,
        /// or else is appended. Copies are stored, so table2's field objects are not shared.
        /// </summary>
        public void Merge(DbTable table2)
        {
            DisplayName = table2.DisplayName ?? DisplayName;
            Alias = table2.Alias ?? Alias;

            foreach (var field in table2.Fields)
            {
                var index = Fields.FindIndex(x => x.Id == field.Id);

                if (index >= 0)
                {
                    Fields[index] = field.Clone();
                }
                else
                {
                    Fields.Add(field.Clone());
                }
            }
        }

        /// <summary>
        /// Non-mutating form that merges into a clone of table1.
        /// </summary>
        public static DbTable Merge(DbTable table1, DbTable table2)
        {
            var mergedTable = table1.Clone();

            mergedTable.Merge(table2);

            return mergedTable;
        }
    }
}
