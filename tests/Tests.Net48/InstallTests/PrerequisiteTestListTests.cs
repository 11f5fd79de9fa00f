/*
 * Runs prerequisite test lists the way the installer does. Run hands a list a stub application,
 * asks it for its tests and runs each one, and then the asserts read Passed and Message. The stub
 * carries only a package description, a program data folder and the flag for ignoring the existing
 * configuration.
 */
using System;
using System.IO;
using System.Linq;
using Garvanex.Infrastructure.Setup;
using Install.Tests;
using Xunit;

namespace Tests.Net48.InstallTests
{
    /// <summary>The prerequisite lists as the installer runs them: each test sets Passed and Message.</summary>
    public class PrerequisiteTestListTests
    {
        /// <summary>
        /// Plain property bag implementing the bootstrapper interface; each test sets only the
        /// properties its list needs.
        /// </summary>
        private sealed class Application : IDvrBootstrapperApplication
        {
            public PackageInfo PackageInfo { get; set; }
            public string ProgramData { get; set; }
            public bool IgnoreExistingConfiguration { get; set; }
        }

        private static ITest[] Run(TestList list, Application application)
        {
            // Set before GenerateTests so the generated tests see this application.
            list.Application = application;
            // ToArray fixes the instances, so the tests returned are the same ones that ran, even
            // if GenerateTests yields lazily.
            var tests = list.GenerateTests().ToArray();
            foreach (var test in tests)
                test.Run();
            return tests;
        }

        [Fact]
        public void TheCompanionProductCheckFailsWhenTheProductIsNotInstalled()
        {
            var test = Run(new VideoGuardPackageCompatibilityTests(), new Application
            {
                PackageInfo = new PackageInfo { Edition = "No Such Edition " + Guid.NewGuid(), Platform = Platform.x64 }
            }).Single();

            Assert.False(test.Passed);
            Assert.Contains("[ProductNameEvo] x64", test.Message);
        }

        [Fact]
        public void AConfigurationToBeIgnoredHasNoDevicesToCheckButOneThatCannotBeReadIsReportedAndPasses()
        {
            var programData = Path.Combine(Path.GetTempPath(), "install-models-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(programData, "Config"));
            try
            {
                // An empty config database file. It is skipped when the configuration is ignored,
                // and it is reported through the exception message when the configuration is kept,
                // yet the test passes either way.
                File.WriteAllText(Path.Combine(programData, "Config", "CYNOTECConfig.db"), "");
                var ignored = Run(new ModelsCompatibilityTests(), new Application { ProgramData = programData, IgnoreExistingConfiguration = true }).Single();
                Assert.True(ignored.Passed);
                Assert.Equal("OK", ignored.Message);

                var kept = Run(new ModelsCompatibilityTests(), new Application { ProgramData = programData }).Single();
                Assert.True(kept.Passed);
                Assert.StartsWith("test test failed exception: ", kept.Message);
            }
            finally
            {
                // Done in finally so that a failing assert does not leave the temp folder behind.
                Directory.Delete(programData, true);
            }
        }

        [Fact]
        public void TheSampleNegativeListAlwaysFails()
        {
            var tests = Run(new DummyNegativeTests(), new Application());
            Assert.Equal(2, tests.Length);
            Assert.All(tests, x => Assert.False(x.Passed));
        }
    }
}
