using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using Garvanex.Infrastructure.Setup;
using Microsoft.Win32;

namespace InstallHelpers
{
    /// <summary>
    /// NDAA compliance of the devices in an existing server configuration. There is nothing to check when the
    /// configuration is to be ignored or when there is none; the device tables of a configuration database are not
    /// described in the repository, so an existing one cannot be checked and the check says so.
    /// </summary>
    public class NDAAComplianceTest
    {
        public bool PerformTest(string programDataFolder, bool ignoreConfiguration)
        {
            if (ignoreConfiguration)
                return true;
            var configuration = Path.Combine(Path.Combine(programDataFolder ?? "", "Config"), "CYNOTECConfig.db");
            if (!File.Exists(configuration))
                return true;
            throw new NotSupportedException("The device models of the configuration " + configuration + " cannot be read.");
        }
    }

    /// <summary>
    /// The client's graphics minimum: a Direct3D 11 (feature level 11.0) hardware device and an adapter with at
    /// least 256 MB of memory. Only Windows has Direct3D; elsewhere the check cannot run and says so.
    /// </summary>
    public class ClientTest
    {
        private const uint D3D_DRIVER_TYPE_HARDWARE = 1;
        private const uint D3D11_SDK_VERSION = 7;
        private const uint D3D_FEATURE_LEVEL_11_0 = 0xb000;
        private const long MinimumAdapterMemory = 256L * 1024 * 1024;

        [DllImport("d3d11.dll")]
        private static extern int D3D11CreateDevice(IntPtr adapter, uint driverType, IntPtr software, uint flags, uint[] featureLevels,
            uint featureLevelCount, uint sdkVersion, IntPtr device, out uint featureLevel, IntPtr context);

        public bool PerformTest()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                throw new PlatformNotSupportedException("Direct3D 11 is not available on " + Environment.OSVersion);

            uint level;
            if (D3D11CreateDevice(IntPtr.Zero, D3D_DRIVER_TYPE_HARDWARE, IntPtr.Zero, 0, new[] { D3D_FEATURE_LEVEL_11_0 }, 1,
                    D3D11_SDK_VERSION, IntPtr.Zero, out level, IntPtr.Zero) < 0)
                return false;

            using (var searcher = new ManagementObjectSearcher("SELECT AdapterRAM FROM Win32_VideoController"))
            {
                return searcher.Get().Cast<ManagementObject>()
                    .Any(x => x["AdapterRAM"] != null && Convert.ToInt64(x["AdapterRAM"]) >= MinimumAdapterMemory);
            }
        }
    }

    /// <summary>The processor minimum of the face recognition and licence plate recognition packages: AVX.</summary>
    public class CPUCheck
    {
        public bool PerformTest()
        {
            return Processor.HasAvx();
        }
    }

    /// <summary>Whether the processor runs the face recognition engine's optimised files: AVX.</summary>
    public class CPUCheck2
    {
        public bool PerformTest()
        {
            return Processor.HasAvx();
        }
    }

    internal static class Processor
    {
        private const int PF_AVX_INSTRUCTIONS_AVAILABLE = 39;

        [DllImport("kernel32.dll")]
        private static extern bool IsProcessorFeaturePresent(int feature);

        /// <summary>What the operating system reports of the processor: Windows' processor features, Linux'
        /// /proc/cpuinfo flags.</summary>
        public static bool HasAvx()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                return IsProcessorFeaturePresent(PF_AVX_INSTRUCTIONS_AVAILABLE);
            const string cpuInfo = "/proc/cpuinfo";
            if (!File.Exists(cpuInfo))
                throw new PlatformNotSupportedException("The processor's features cannot be read on " + Environment.OSVersion);
            return File.ReadLines(cpuInfo)
                .Where(x => x.StartsWith("flags"))
                .Any(x => x.Substring(x.IndexOf(':') + 1).Split(' ').Contains("avx"));
        }
    }

    /// <summary>
    /// On Windows Server, whether the desktop (Server with Desktop Experience) is installed rather than Server Core;
    /// a client Windows always has it. Only Windows tells its installation type; elsewhere the check says so.
    /// </summary>
    public class WindowsServerDesktopEnabled
    {
        public bool PerformTest()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                throw new PlatformNotSupportedException("The Windows installation type is not available on " + Environment.OSVersion);
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                var installationType = key?.GetValue("InstallationType") as string;
                return !string.Equals(installationType, "Server Core", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
