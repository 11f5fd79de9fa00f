using System;
using Garvanex.Infrastructure.Setup;
using Microsoft.Win32;

namespace Install.Tests.Compatibility
{
    /// <summary>
    /// Whether the companion product that the package extends is installed: an entry of the machine's uninstall
    /// list (in the package platform's registry view) whose name holds the package's edition.
    /// </summary>
    public class EvoPresentCheck
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        public bool PerformTest(PackageInfo packageInfo)
        {
            if (string.IsNullOrEmpty(packageInfo?.Edition))
                return false;
            var view = packageInfo.Platform == Platform.x64 ? RegistryView.Registry64 : packageInfo.Platform == Platform.x86 ? RegistryView.Registry32 : RegistryView.Default;
            using (var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            using (var uninstall = root.OpenSubKey(UninstallKey))
            {
                if (uninstall == null)
                    return false;
                foreach (var name in uninstall.GetSubKeyNames())
                {
                    using (var product = uninstall.OpenSubKey(name))
                    {
                        var displayName = product?.GetValue("DisplayName") as string;
                        if (displayName != null && displayName.IndexOf(packageInfo.Edition, StringComparison.OrdinalIgnoreCase) >= 0)
                            return true;
                    }
                }
            }
            return false;
        }
    }

}
