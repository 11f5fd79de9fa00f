/*
 * Detect creates a fresh configuration and license through the overridable factory methods,
 * replacing any from an earlier call, then has each detect itself from the program data folder and
 * package info. A factory that returns null leaves that property null and skips its detection. The
 * protected constructor means only subclasses such as CmsExistingData are created.
 */
using Garvanex.Infrastructure.Setup;

namespace Install.Tests
{
    public class ExistingData
    {
        protected ExistingData()
        {
        }

        public ExistingConfiguration Configuration { get; private set; }
        public ExistingLicense License { get; private set; }

        public void Detect(string programDataFolder, PackageInfo info)
        {
            Configuration = CreateConfiguration();
            License = CreateLicense();

            if (Configuration != null)
            {
                Configuration.Detect(programDataFolder, info);
            }

            if (License != null)
            {
                License.Detect(programDataFolder, info);
            }
        }

        protected virtual ExistingConfiguration CreateConfiguration()
        {
            return new ExistingConfiguration();
        }

        protected virtual ExistingLicense CreateLicense()
        {
            return new ExistingLicense();
        }
    }
}
