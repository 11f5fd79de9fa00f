/*
 * Chooses which versioned engine opens or creates a database. OpenDatabase reads the version
 * stamped in an existing file's header through ReadDatabaseVersion and dispatches to the V39, V40
 * or V64 factory. CreateDatabase dispatches on a version the caller gives. Both turn a null path
 * into an empty string and fall back to CurrentVersion when no version is known.
 */
using System;
using System.IO;
using System.Text;
using IxriVex.DatabaseEngine.Infrastructure;
using V39 = IxriVex.DatabaseEngine.V39;
using V40 = IxriVex.DatabaseEngine.V40;
using V64 = IxriVex.DatabaseEngine.V64;

namespace IxriVex.DatabaseEngine
{
    public static class DatabaseFactory
    {
        // New files are made in the format of the one engine in the build (V64); V39 and V40 files
        // are reported as unsupported.
        public static readonly long CurrentVersion = 64;

        public static IDatabase CreateDatabase(string path, long version)
        {
            path = path ?? string.Empty;

            // Zero or negative means no preference, so for example CreateDatabase(p, 0) builds a
            // V64 database.
            if (version <= 0)
            {
                version = CurrentVersion;
            }

            switch (version)
            {
                case 39:
                    return V39.Factory.CreateDatabase(path, false);
                case 40:
                    return V40.Factory.CreateDatabase(path, false);
                case 64:
                    return V64.Factory.CreateDatabase(path, false);
                default:
                    throw new InvalidOperationException($"Unsupported database version {version}");
            }
        }

        public static IDatabase OpenDatabase(string path = null, bool readOnly = false)
        {
            path = path ?? string.Empty;

            // A missing file, or the empty path that File.Exists rejects, opens with the current
            // format, so version 64 reaches the V64 factory with the given readOnly flag.
            var version = CurrentVersion;
            if (File.Exists(path))
            {
                version = ReadDatabaseVersion(path);
            }

            switch (version)
            {
                // 0 is ReadDatabaseVersion's signal that the header magic did not match.
                case 0:
                    throw new InvalidOperationException("Failed to read database version");
                case 39:
                    return V39.Factory.CreateDatabase(path, readOnly);
                case 40:
                    return V40.Factory.CreateDatabase(path, readOnly);
                case 64:
                    return V64.Factory.CreateDatabase(path, readOnly);
                default:
                    throw new InvalidOperationException($"Unsupported database version {version}");
            }
        }

        public static long ReadDatabaseVersion(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Header layout read here: four ASCII magic bytes at file offset 8, then an
                // eight-byte version at offset 12 decoded in the machine's byte order; "DUCK"
                // followed by 40 yields 40.
                stream.Seek(8, SeekOrigin.Begin);

                var buffer = new byte[12];
                stream.Read(buffer, 0, 12);

                if (Encoding.ASCII.GetString(buffer, 0, 4) != "DUCK")
                {
                    return 0;
                }

                return BitConverter.ToInt64(buffer, 4);
            }
        }
    }
}
