using System;

namespace CentralServer
{
    /// <summary>The kinds of server licence.</summary>
    public enum LicenseTypes
    {
        Free
    }

    /// <summary>Per-model channel licences. The licence file's model numbering is not in the repository, so no model
    /// is named here.</summary>
    public enum ModelLicenses
    {
    }

    /// <summary>Video-analytics engines with channel licences; as with the models, their numbering is not in the
    /// repository.</summary>
    public enum VaEngines
    {
    }

    /// <summary>Licensed features.</summary>
    [Flags]
    public enum LicenseFeatures
    {
        None = 0,
        Eolai = 1
    }
}
