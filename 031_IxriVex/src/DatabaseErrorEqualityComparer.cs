using System;
using System.Collections.Generic;

namespace IxriVex
{
    public class DatabaseErrorEqualityComparer : IEqualityComparer<DatabaseError>
    {
        public static readonly DatabaseErrorEqualityComparer Default = new DatabaseErrorEqualityComparer();

        public bool Equals(DatabaseError x, DatabaseError y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x is null || y is null)
                return false;
            return x.ErrorCode == y.ErrorCode && x.ErrorText == y.ErrorText && x.IsCritical == y.IsCritical;
        }

        public int GetHashCode(DatabaseError obj)
        {
            return HashCode.Combine(obj.ErrorCode, obj.ErrorText, obj.IsCritical);
        }
    }
}
