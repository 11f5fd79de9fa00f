/*
 * Reads the license file in a given folder and turns it into the flags IsDetected, IsUsable,
 * IsValid and IsFree, plus a text summary for the installer. Detect loads the file, judges expiry
 * and end of support, and checks whether the license's scope fits the package type. It stores the
 * results as display strings in the public fields. ComposeInfo then builds Info from those fields,
 * adding one line per model, VA engine and enabled feature taken from the loaded license.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Garvanex.Infrastructure.Setup;
using InstallHelpers;

namespace Install.Tests
{
    public class CmsExistingLicense : ExistingLicense
    {
        private const string LicenseFileName = "license.dat";

        /// <summary>
        /// Display strings that keep these defaults until Detect loads a license; ComposeInfo reads
        /// them.
        /// </summary>
        public string Channels = "0";

        public string ExpiryDate = "never";

        private string LicensePath = "";

        private PackageInfo InstallInfo;

        public string SupportExpiryDate = "never";

        public string Type = "unknown";

        public CmsExistingLicense()
        {
            // Built with no license, so it shows the default field values and a zero count for
            // each named model.
            Info = ComposeInfo(null);
            Caption = "Product license detected";
        }

        /// <summary>
        /// The header lines come from the fields, so Detect must set those before calling this.
        /// Null lines are dropped before the text is joined.
        /// </summary>
        private string ComposeInfo(License license)
        {
            var result = new List<string>
            {
                string.Format("Info on {0} server license file found:", Type),
                string.Format("Channels: {0}", Channels),
                string.Format("Expiry date: {0}", ExpiryDate),
                string.Format("End of support date: {0}", SupportExpiryDate),
            };

            result.AddRange(GetVAEngineLicenses(license));
            result.AddRange(GetModelLicenses(license));
            result.AddRange(GetFeatureLicenses(license));
            return string.Join(Environment.NewLine, result.Where(x => x != null));
        }

        public override void Detect(string licenseFolder, PackageInfo info)
        {
            InstallInfo = info;
            LicensePath = licenseFolder;

            // IsDetected reflects only whether the file is present; loading is attempted even when
            // it is absent.
            if (File.Exists(Path.Combine(LicensePath, LicenseFileName)))
            {
                IsDetected = true;
            }

            int ret;
            License license;
            try
            {
                license = new License();
                ret = license.Load(Path.Combine(LicensePath, LicenseFileName));
            }
            catch (Exception)
            {
                // A load that throws leaves Info and Caption unchanged.
                IsUsable = false;
                IsValid = false;
                IsFree = false;
                return;
            }

            // Only a zero result from Load counts as a loaded license. Any other result leaves the
            // flags untouched and only refreshes Info.
            if (ret == 0)
            {
                bool nonExpired;
                bool isSupportExpired = false;

                // Ticks below 1 means no expiration date is set, so the license does not expire;
                // the end-of-support date is checked instead.
                if (license.ExpirationDate.Ticks < 1)
                {
                    if (license.EndOfSupportDate.Ticks < 1)
                    {
                        nonExpired = true;
                    }
                    else
                    {
                        nonExpired = true;
                        // An invalid end-of-support date makes the license count as expired. A
                        // valid one earlier than the build date only marks support as expired,
                        // which lowers IsValid but not IsUsable.
                        if (license.IsEndOfSupportDateValid)
                        {
                            // setting info string
                            DateTime b = license.BuildDate, a = license.EndOfSupportDate;
                            SupportExpiryDate = license.EndOfSupportDate.ToString();
                            if (b > a) // if end-of-support date is earlier than build date
                            {
                                isSupportExpired = true;
                            }
                        }
                        else
                        {
                            nonExpired = false;
                        }
                    }
                }
                else
                {
                    // With an expiration date, the license is unexpired only while that date is
                    // valid and not yet past.
                    if (license.IsExpirationDateValid)
                    {
                        DateTime now = DateTime.Now, a = license.ExpirationDate;
                        if (now > a)
                        {
                            nonExpired = false;
                        }
                        else
                        {
                            nonExpired = true;
                        }
                    }
                    else
                    {
                        nonExpired = false;
                    }

                    ExpiryDate = license.ExpirationDate.ToString(); // setting info string
                }

                // A global license fits only a Central package, and a non-global one only the
                // other types. For example, a Central package with a non-global license gives
                // false here and so IsUsable false.
                var serverMatches = license.IsGlobal == (InstallInfo.PackageType == "Central");

                // set info
                Type = license.IsGlobal ? "Central" : "Standalone";
                Channels = license.ChannelCount.ToString();

                IsUsable = nonExpired && serverMatches;
                IsValid = IsUsable && !isSupportExpired;

                // A free license overrides the result above: it is always usable but never valid.
                if (license.LicenseType == CentralServer.LicenseTypes.Free)
                {
                    IsUsable = true;
                    IsValid = false;
                    IsFree = true;
                }
            }

            Info = ComposeInfo(license);
            Caption = "Product license detected";
        }

        /// <summary>
        /// Lists every model in the enum. A null name hides a model, an empty name falls back to
        /// the enum name, and a model missing from the license or a null license shows 0. A count
        /// of exactly 16777216 is printed as unlimited.
        /// </summary>
        private static IEnumerable<string> GetModelLicenses(License license)
        {
            foreach (CentralServer.ModelLicenses modelLicense in Enum.GetValues(typeof(CentralServer.ModelLicenses)))
            {
                var modelName = License.GetModelLicenseName(modelLicense);
                if (modelName == null)
                    continue;

                if (string.IsNullOrEmpty(modelName))
                    modelName = string.Format("{0}", modelLicense);

                int channelCount;
                if (license != null && license.ModelLicenses != null && license.ModelLicenses.TryGetValue(modelLicense, out channelCount))
                {
                    if (channelCount != 16777216)
                    {
                        yield return string.Format("{0} channels supported: up to {1}", modelName, channelCount);
                    }
                    else
                    {
                        yield return string.Format("{0} channels supported: unlimited", modelName);
                    }
                }
                else
                {
                    yield return string.Format("{0} channels supported: up to {1}", modelName, 0);
                }
            }
        }

        /// <summary>
        /// Lists nothing without a license or for a free one. Otherwise each engine follows the
        /// same naming and zero-count rules as the models.
        /// </summary>
        private static IEnumerable<string> GetVAEngineLicenses(License license)
        {
            if (license == null)
                yield break;

            // Free license has no VA Engines
            if (license.LicenseType == CentralServer.LicenseTypes.Free)
                yield break;

            foreach (CentralServer.VaEngines vaEngine in Enum.GetValues(typeof (CentralServer.VaEngines)))
            {
                var engineName = License.GetVaEngineName(vaEngine);
                if (engineName == null)
                    continue;

                if (string.IsNullOrEmpty(engineName))
                    engineName = string.Format("{0}", vaEngine);

                int channelCount;
                if (license.VaChannelCounts != null && license.VaChannelCounts.TryGetValue(vaEngine, out channelCount))
                {
                    yield return string.Format("{0} channels supported: up to {1}", engineName, channelCount);
                }
                else
                {
                    yield return string.Format("{0} channels supported: up to {1}", engineName, 0);
                }
            }
        }

        private static IEnumerable<string> GetFeatureLicenses(License license)
        {
            {
                const string itemFormat = "{0} supported: yes";
                // Yields a line only when the license exists and has the Eolai flag; the
                // null-conditional compared with true turns a null license into no line.
                if (license?.FeatureFlags.HasFlag(CentralServer.LicenseFeatures.Eolai) == true)
                    yield return string.Format(itemFormat, "NEDAP AEOS Access Control");
            }
        }
    }
}
