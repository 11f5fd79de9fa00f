using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Clt.Localization
{
    /// <summary>Hands the managed UI culture on to the native code of the process (its thread UI language).</summary>
    public static class NativeLocaleHelper
    {
        [DllImport("kernel32.dll")]
        private static extern ushort SetThreadUILanguage(ushort langId);

        public static void UpdateLocale()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;

            SetThreadUILanguage((ushort)Thread.CurrentThread.CurrentUICulture.LCID);
        }
    }
}
