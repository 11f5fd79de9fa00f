/*
 * Carries one data file to handlers of DbFileManager's DbFileRemoved event.
 */
using System;

namespace IxriVex
{
    public class DbFileEventArgs : EventArgs
    {
        public DbFileEventArgs(DbFile dbFile)
        {
            DbFile = dbFile;
        }

        public DbFile DbFile { get; }
    }
}
