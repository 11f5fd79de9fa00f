using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CSM.Shared.Helpers
{
    /// <summary>
    /// The product's name, maker, version and folder, as the shared client assembly carries them,
    /// and the $(Name) placeholders of user-visible strings that stand for them.
    /// </summary>
    public static class ProductInformation
    {
        private static readonly Assembly Assembly = typeof(ProductInformation).Assembly;

        public static string OemName => Assembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company ?? string.Empty;

        public static string ProductName => Assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? string.Empty;

        public static string ProductVersion => Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
                                               ?? Assembly.GetName().Version.ToString();

        public static string ProductWebsiteLocation => Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
            .FirstOrDefault(a => a.Key == nameof(ProductWebsiteLocation))?.Value ?? string.Empty;

        /// <summary>The folder the client is installed in (where its assemblies are).</summary>
        public static string InstallationDirectory => Path.GetDirectoryName(Assembly.Location);

        /// <summary>Replaces $(OemName), $(ProductName), $(ProductVersion), $(ProductWebsiteLocation) and $(InstallationDirectory).</summary>
        public static string Replace(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            return text.Replace("$(OemName)", OemName)
                       .Replace("$(ProductName)", ProductName)
                       .Replace("$(ProductVersion)", ProductVersion)
                       .Replace("$(ProductWebsiteLocation)", ProductWebsiteLocation)
                       .Replace("$(InstallationDirectory)", InstallationDirectory);
        }
    }
}
