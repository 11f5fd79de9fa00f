/*
 * Base for existing-configuration detection; subclasses override the empty Detect and Update to
 * set Caption, Info, IsDetected and IsValid, which otherwise keep their defaults.
 */
using Garvanex.Infrastructure.Setup;

namespace Install.Tests
{
    public class ExistingConfiguration
    {
        public string Caption { get; protected set; }
        public string Info { get; protected set; }
        public bool IsDetected { get; protected set; }
        public bool IsValid { get; protected set; }

        public virtual void Detect(string path, PackageInfo info)
        {
        }

        public virtual void Update()
        {
        }
    }
}
