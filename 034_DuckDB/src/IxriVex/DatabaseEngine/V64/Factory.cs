/*
 * Single entry point that builds a DuckDB.Database for a path and read-only flag.
 */
using DuckDB;
using IxriVex.DatabaseEngine.Infrastructure;

namespace IxriVex.DatabaseEngine.V64
{
    public class Factory
    {
        public static IDatabase CreateDatabase(string path, bool @readonly)
        {
            return new DuckDB.Database(path, @readonly);
        }
    }
}
