/*
 * Checks what an upgrade finds of an existing Central server install. It looks for a configuration
 * located through a 64-bit HKLM registry key whose values point to SQLite databases under a
 * program data folder, and for a licence file in that folder. Each test builds that state on disk
 * and in the registry with MakeServerConfiguration, SetRegistry and MakeDatabase. It then runs
 * Detect on CmsExistingData, CmsExistingConfiguration or CmsExistingLicense and asserts the flags
 * that Detect sets. The registry key is machine-wide state seen by every test, so each test starts
 * from a fresh temp folder and Dispose removes both the key and the folder.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Garvanex.Infrastructure.Setup;
using Install.Tests;
using Microsoft.Win32;
using Xunit;

namespace Tests.Net48.InstallTests
{
    /// <summary>
    /// The existing server data an upgrade keeps: the configuration databases found through the server's registry
    /// key and read with SQLite, and the licence file.
    /// </summary>
    [Collection("WinForms")]
    public class ExistingDataTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder named with
        /// a fresh GUID and nothing on disk is shared between tests.
        /// </summary>
        private readonly string _programData = Path.Combine(Path.GetTempPath(), "install-tests-" + Guid.NewGuid().ToString("N"));

        public ExistingDataTests()
        {
            // Makes sure the folder exists even in tests that write no files, so the recursive
            // delete in Dispose has something to remove.
            Directory.CreateDirectory(Path.Combine(_programData, "Config"));
        }

        public void Dispose()
        {
            // Deletes the server key so that a later test, possibly in another class, does not
            // detect this test's configuration.
            SetRegistry(null);
            Directory.Delete(_programData, true);
        }

        /// <summary>
        /// Replaces the server key in the 64-bit registry view. The old subtree is removed first so
        /// no value from an earlier call survives, and a null dictionary leaves the key absent.
        /// </summary>
        internal static void SetRegistry(IDictionary<string, string> values)
        {
            using (var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                // The false argument makes a missing key no error, so this works on a clean
                // machine and after Dispose.
                root.DeleteSubKeyTree(CmsExistingConfiguration.CentralKey, false);
                if (values == null)
                    return;
                using (var key = root.CreateSubKey(CmsExistingConfiguration.CentralKey))
                {
                    foreach (var value in values)
                        key.SetValue(value.Key, value.Value);
                }
            }
        }

        /// <summary>
        /// Creates or opens the SQLite file at path and runs sql once; callers pass a CREATE TABLE
        /// and an INSERT together in one string.
        /// </summary>
        internal static void MakeDatabase(string path, string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                new SQLiteCommand(sql, connection).ExecuteNonQuery();
            }
        }

        /// <summary>A Central server's configuration (version 100) with its events database (version 5).</summary>
        internal static void MakeServerConfiguration(string programData, int configVersion, int eventsVersion)
        {
            var config = Path.Combine(programData, "Config");
            Directory.CreateDirectory(config);
            // The local config gets one row, which is why the first test sees its LocalConfig
            // database as not clean.
            MakeDatabase(Path.Combine(config, "CYNOTECLocalConfig.db"), "CREATE TABLE ServerConfiguration (ResourceId INTEGER); INSERT INTO ServerConfiguration VALUES (7)");
            // Each version goes into a one-row DBDetails table. A config version of 100 with
            // events version 5 is valid, while events version 11 makes the configuration invalid.
            MakeDatabase(Path.Combine(config, "CYNOTECConfig.db"), "CREATE TABLE DBDetails (DbVersion INTEGER); INSERT INTO DBDetails VALUES (" + configVersion + ")");
            MakeDatabase(Path.Combine(config, "CYNOTECEvents.db"), "CREATE TABLE DBDetails (DbVersion INTEGER); INSERT INTO DBDetails VALUES (" + eventsVersion + ")");
            // The registry values hold paths relative to the program data folder, so the same key
            // works for whatever temp folder is passed to Detect.
            SetRegistry(new Dictionary<string, string>
            {
                { "Local Configuration DB", Path.Combine("Config", "CYNOTECLocalConfig.db") },
                { "Configuration DB", Path.Combine("Config", "CYNOTECConfig.db") },
                { "Events DB", Path.Combine("Config", "CYNOTECEvents.db") },
            });
        }

        /// <summary>
        /// GUI is the default mode; the new-install test passes InstallMode.NewInstall to check
        /// that the registry is then not counted.
        /// </summary>
        private static PackageInfo Central(InstallMode mode = InstallMode.GUI)
        {
            return new PackageInfo { PackageType = "Central", Platform = Platform.x64, InstallMode = mode };
        }

        [Fact]
        public void AConfigurationInTheUpgradableVersionRangeIsDetectedAndValid()
        {
            MakeServerConfiguration(_programData, 100, 5);
            var data = new CmsExistingData();

            data.Detect(_programData, Central());

            // The cast is needed to reach Databases, HasRegistry and Caption.
            var configuration = (CmsExistingConfiguration)data.Configuration;
            Assert.True(configuration.IsDetected);
            Assert.True(configuration.HasRegistry);
            Assert.True(configuration.IsValid);
            Assert.Equal(100, configuration.Databases[CmsExistingConfiguration.DbFileType.Config].Version);
            Assert.False(configuration.Databases[CmsExistingConfiguration.DbFileType.LocalConfig].IsClean);
            Assert.Equal("Product configuration found", configuration.Caption);
        }

        [Fact]
        public void ADatabaseOutsideItsVersionRangeOrUnreadableBlocksTheUpgrade()
        {
            MakeServerConfiguration(_programData, 100, 11);
            var configuration = new CmsExistingConfiguration();
            configuration.Detect(_programData, Central());
            Assert.True(configuration.IsDetected);
            Assert.False(configuration.IsValid);

            // Overwriting the config database with text leaves the file present but unreadable;
            // its version is then reported as -1.
            File.WriteAllText(Path.Combine(_programData, "Config", "CYNOTECConfig.db"), "not a database");
            configuration = new CmsExistingConfiguration();
            configuration.Detect(_programData, Central());
            Assert.Equal(-1, configuration.Databases[CmsExistingConfiguration.DbFileType.Config].Version);
            Assert.False(configuration.IsValid);
        }

        [Fact]
        public void ANewInstallKeepsNothingAndNothingIsFoundWithoutTheServerKey()
        {
            MakeServerConfiguration(_programData, 100, 5);
            var configuration = new CmsExistingConfiguration();
            // In NewInstall mode the files are still detected, but HasRegistry is false.
            configuration.Detect(_programData, Central(InstallMode.NewInstall));
            Assert.True(configuration.IsDetected);
            Assert.False(configuration.HasRegistry);

            // With the key gone, the databases on disk alone are not enough for detection.
            SetRegistry(null);
            configuration = new CmsExistingConfiguration();
            configuration.Detect(_programData, Central());
            Assert.False(configuration.IsDetected);
            Assert.False(configuration.IsValid);
        }

        [Fact]
        public void ALicenceFileIsDetectedButNoLicenceIsReadSoItCanNeitherBeUsedNorKept()
        {
            var license = new CmsExistingLicense();
            license.Detect(_programData, Central());
            Assert.False(license.IsDetected);

            // Three arbitrary bytes are enough for the file to be detected; the asserts below
            // expect no usable, valid or free licence and an Info line for an unknown file.
            File.WriteAllBytes(Path.Combine(_programData, "license.dat"), new byte[] { 1, 2, 3 });
            license = new CmsExistingLicense();
            license.Detect(_programData, Central());

            Assert.True(license.IsDetected);
            Assert.False(license.IsUsable);
            Assert.False(license.IsValid);
            Assert.False(license.IsFree);
            Assert.StartsWith("Info on unknown server license file found:", license.Info);
        }
    }
}
