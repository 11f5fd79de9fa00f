using System;
using System.IO;

namespace Ralsavel
{
    /// <summary>The product's data folder: RALSAVEL_PROGRAMDATA when set, else the machine's common application data folder.</summary>
    public static class ProgramData
    {
        public static string GetDirectory()
        {
            var directory = Environment.GetEnvironmentVariable("RALSAVEL_PROGRAMDATA");
            if (string.IsNullOrEmpty(directory))
                directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Ralsavel");
            Directory.CreateDirectory(directory);
            return directory;
        }
    }
}
