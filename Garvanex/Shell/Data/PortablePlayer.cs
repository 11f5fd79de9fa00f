using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Garvanex.Data.PortablePlayer
{
    /// <summary>
    /// The copy plan of the portable player that goes into a backup: the files of the x86 and/or x64 player installed
    /// with the client (folder PortablePlayer/x86 and PortablePlayer/x64 beside it) and where they go.
    /// </summary>
    public static class PortablePlayerCopy
    {
        public class CopyInfo
        {
            public string Source { get; set; }
            public string Destination { get; set; }
        }

        public static string SourceDirectory { get; set; } =
            Path.Combine(Path.GetDirectoryName(typeof(PortablePlayerCopy).Assembly.Location) ?? string.Empty, "PortablePlayer");

        public static void GetPortablePlayerCopyInfo(string destination, bool x86, bool x64, List<CopyInfo> files, List<string> failures)
        {
            if (x86)
                Add("x86", destination, files, failures);
            if (x64)
                Add("x64", destination, files, failures);
        }

        private static void Add(string platform, string destination, List<CopyInfo> files, List<string> failures)
        {
            var source = Path.Combine(SourceDirectory, platform);
            if (!Directory.Exists(source))
            {
                failures.Add(string.Format("The portable player ({0}) is not installed in {1}.", platform, source));
                return;
            }
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                files.Add(new CopyInfo
                {
                    Source = file,
                    Destination = Path.Combine(destination, "PortablePlayer", platform, file.Substring(source.Length).TrimStart(Path.DirectorySeparatorChar))
                });
            }
        }
    }
}
