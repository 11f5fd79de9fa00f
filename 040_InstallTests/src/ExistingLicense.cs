/*
 * Base for existing-license detection; Detect is empty here, so Caption, Info and the IsDetected,
 * IsUsable, IsValid and IsFree flags keep their defaults unless a subclass sets them.
 */
using Garvanex.Infrastructure.Setup;

namespace Install.Tests
{
    public class ExistingLicense
    {
        public string Caption { get; protected set; }
        public string Info { get; protected set; }
        public bool IsDetected { get; protected set; }
        public bool IsUsable { get; protected set; }
        public bool IsValid { get; protected set; }
        public bool IsFree { get; protected set; }

        public virtual void Detect(string licenseFolder, PackageInfo info)
        {
        }
    }
}
