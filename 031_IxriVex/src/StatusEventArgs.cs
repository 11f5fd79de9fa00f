using System;
using System.Collections.Generic;

namespace IxriVex
{
    public class StatusEventArgs : EventArgs
    {
        public StatusEventArgs(List<DatabaseError> databaseErrors)
        {
            DatabaseErrors = databaseErrors;
        }

        public List<DatabaseError> DatabaseErrors { get; }
    }
}
