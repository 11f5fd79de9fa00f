using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;

namespace Install.Tests.Compatibility
{
    /// <summary>
    /// Whether the code signing certificate of the running installer chains to a root that this machine trusts.
    /// An unsigned installer file throws, and the caller reports that the check could not run.
    /// </summary>
    public class CertificateValidationTest : Test
    {
        public bool PerformTest()
        {
            var installer = Process.GetCurrentProcess().MainModule.FileName;
            using (var chain = new X509Chain())
            {
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                return chain.Build(new X509Certificate2(X509Certificate.CreateFromSignedFile(installer)));
            }
        }
    }

    /// <summary>
    /// The operating system minimum of the server package: not older than the first entry of installerCompatOS.
    /// </summary>
    class InstallerOSTest : Test
    {
        public bool PerformTest()
        {
            OSHelpers nOSVersion = new OSHelpers();
            TdigitVersion CurrentVers = new TdigitVersion(nOSVersion.nMajorVersion, nOSVersion.nMinorVersion, nOSVersion.nSPVersion);
            return new installerCompatOS().NotOlder(CurrentVers);
        }
    }
}
