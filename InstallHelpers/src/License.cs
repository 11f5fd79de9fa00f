using System;
using System.Collections.Generic;
using System.IO;
using CentralServer;

namespace InstallHelpers
{
    /// <summary>
    /// Reader of the server's licence file (license.dat). The file's format is not in the repository, so Load reads
    /// no licence: it answers 2 (file not found) or 13 (invalid data) and every property keeps its empty value. No
    /// licence is made up and none is accepted.
    /// </summary>
    public class License
    {
        public const int ErrorFileNotFound = 2;
        public const int ErrorInvalidData = 13;

        public DateTime ExpirationDate { get; private set; }
        public bool IsExpirationDateValid { get; private set; }
        public DateTime EndOfSupportDate { get; private set; }
        public bool IsEndOfSupportDateValid { get; private set; }
        public DateTime BuildDate { get; private set; }
        public bool IsGlobal { get; private set; }
        public int ChannelCount { get; private set; }
        public LicenseTypes LicenseType { get; private set; }
        public Dictionary<ModelLicenses, int> ModelLicenses { get; private set; }
        public Dictionary<VaEngines, int> VaChannelCounts { get; private set; }
        public LicenseFeatures FeatureFlags { get; private set; }

        /// <summary>0 when a licence was read; otherwise a Windows error code.</summary>
        public int Load(string path)
        {
            return File.Exists(path) ? ErrorInvalidData : ErrorFileNotFound;
        }

        /// <summary>The display name of a model licence; null leaves the model out of the list.</summary>
        public static string GetModelLicenseName(ModelLicenses model)
        {
            return Enum.IsDefined(typeof(ModelLicenses), model) ? model.ToString() : null;
        }

        /// <summary>The display name of a video-analytics engine; null leaves the engine out of the list.</summary>
        public static string GetVaEngineName(VaEngines engine)
        {
            return Enum.IsDefined(typeof(VaEngines), engine) ? engine.ToString() : null;
        }
    }
}
