using System;
using IxriVex.DatabaseEngine.Infrastructure;

namespace IxriVex.DatabaseEngine.V39
{
    /// <summary>
    /// Stand-in for the engine of DuckDB storage version 39: no engine in the build reads that
    /// format, so opening or creating such a file reports the version as unsupported.
    /// </summary>
    public class Factory
    {
        public static IDatabase CreateDatabase(string path, bool @readonly)
        {
            throw new InvalidOperationException("Unsupported database version 39");
        }
    }
}
