/*
 * These tests run the installer's jobs end to end. Each fact hands a method to Isolated.Run, which
 * executes it in a fresh application domain. There, a SetupRun starts a bundle with a launch
 * action on a temporary simulated machine. The test then walks the wizard's pages with
 * WaitForPage, Next and OnUi, which run on the wizard's UI thread. Finish or Result then returns
 * the engine's exit code and the engine, whose variables are checked, while State reads back the
 * products and bundles on the machine. Installed seeds an earlier install before Start, and
 * QuietInstall carries a shared machine folder from one domain to the next.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BurnEngine;
using Garvanex.Infrastructure.Bindings;
using Install.Bootstrapper.SetupWizard;
using Install.Bootstrapper.Wix;
using Tests.Net48.InstallTests;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Tests.Net48.InstallBootstrapper
{
    /// <summary>The installer's jobs, each run from the Burn engine stand-in through the setup wizard.</summary>
    [Collection("WinForms")]
    public class SetupWizardTests
    {
        [Fact]
        public void ANewInstallGoesThroughLicenceDestinationAndComponentsToCompleted()
        {
            // The body is a static method, so the CrossAppDomainDelegate has no target object that
            // would have to cross into the new domain.
            Isolated.Run(ANewInstallGoesThroughLicenceDestinationAndComponentsToCompletedRun);
        }

        private static void ANewInstallGoesThroughLicenceDestinationAndComponentsToCompletedRun()
        {
            // Without a machine argument, the run creates its own temporary machine folder and
            // deletes it on Dispose.
            using (var run = new SetupRun())
            {
                run.Start(LaunchAction.Install);
                run.Next(SetupWizardStepViewKind.InstallWelcome);
                // Next stays disabled until the licence is accepted, so this wait does not require
                // it to be enabled.
                run.WaitForPage(SetupWizardStepViewKind.LicenseAgreement, false);
                Assert.False(run.OnUi(x => x.NextCommand.CanExecute()));
                run.OnUi(x => x.IsLicenseAgreementAccepted = true);
                run.Next(SetupWizardStepViewKind.LicenseAgreement);
                // Path.Combine with "" returns the folder unchanged. Trimming trailing separators
                // lets the comparison ignore a final slash.
                Assert.Equal(Path.Combine(run.InstallFolder, ""), run.OnUi(x => x.InstallFolder).TrimEnd('/', '\\'));
                run.Next(SetupWizardStepViewKind.DestinationFolder);
                run.WaitForPage(SetupWizardStepViewKind.ComponentSelection);
                Assert.Equal(new[] { "Server", "Client", "FaceRecognition", "LicensePlateRecognition" }, run.OnUi(x => x.Features.Select(f => f.Id).ToArray()));
                // Deselecting the fourth feature leaves the three features that the product check
                // expects.
                run.OnUi(x => x.UpdateFeature("LicensePlateRecognition", false));
                run.Next(SetupWizardStepViewKind.ComponentSelection);
                // Finish waits for the Completed page without needing Next, executes Exit, and
                // then waits up to 30 seconds for the engine to return.
                var result = run.Finish(SetupWizardStepViewKind.Completed);

                Assert.Equal(0, result.Item1);
                var product = run.State.Products.Single();
                Assert.Equal("5.2.0.0", product.Version.ToString());
                Assert.Equal(new[] { "Server", "Client", "FaceRecognition" }, product.Features.Keys.ToArray());
                // A single bundle entry is written for the new install.
                Assert.Single(run.State.Bundles);
            }
        }
        /// <summary>
        /// The seeding calls that use this code install the same version as the bundle, which leads
        /// to the Modify and Uninstall flows. The upgrade test seeds a different code with an older
        /// version.
        /// </summary>
        private const string ServerProductCode = "{A3F0C2D1-7B6E-4E59-9C1A-52D8E4F60B12}";

        /// <summary>The machine as the server bundle leaves it installed, with the given features.</summary>
        private static void Installed(SetupRun run, string version, string productCode, string bundleId, params string[] features)
        {
            // Each access to State reads a new MachineState from the folder. The changes count
            // only after Save, and they must be saved before Start so that the engine detects
            // them.
            var state = run.State;
            state.Products.Add(new MachineState.InstalledProduct
            {
                Package = "Server", ProductCode = productCode, UpgradeCode = "{4D2C9A18-3E7F-4B60-A1D5-9F8E7C6B5A40}", Version = Version.Parse(version),
                Features = features.ToDictionary(x => x, x => "Local")
            });
            state.Bundles.Add(new MachineState.InstalledBundle { Id = bundleId, UpgradeCode = "{0B5E7C44-1F1A-4C3B-8D2E-6A9F0E1B2C30}", Version = Version.Parse(version) });
            state.Save();
        }

        [Fact]
        public void AnUpgradeFindsTheExistingConfigurationAndKeepsIt()
        {
            Isolated.Run(AnUpgradeFindsTheExistingConfigurationAndKeepsItRun);
        }

        private static void AnUpgradeFindsTheExistingConfigurationAndKeepsItRun()
        {
            using (var run = new SetupRun())
            {
                // An older version, 5.1, is seeded so that the wizard takes the upgrade flow.
                Installed(run, "5.1.0.0", "{11111111-2222-3333-4444-555555555555}", "{99999999-8888-7777-6666-555555555555}", "Server", "Client");
                ExistingDataTests.MakeServerConfiguration(run.ProgramData, 100, 5);
                try
                {
                    run.Start(LaunchAction.Install);
                    run.Next(SetupWizardStepViewKind.UpgradeWelcome);
                    Assert.Equal(WizardFlow.Upgrade, run.OnUi(x => x.WizardFlow));
                    Assert.True(run.OnUi(x => x.IsConfigurationValid));
                    run.OnUi(x => x.IsLicenseAgreementAccepted = true);
                    run.Next(SetupWizardStepViewKind.LicenseAgreement);
                    run.Next(SetupWizardStepViewKind.ComponentSelection);
                    var result = run.Finish(SetupWizardStepViewKind.UpgradeCompleted);

                    Assert.Equal(0, result.Item1);
                    // These engine variables show that the existing configuration was kept and
                    // that services are to be started.
                    Assert.Equal(0L, result.Item2["IGNORECONFIGURATION"]);
                    Assert.Equal(1L, result.Item2["STARTSERVICES"]);
                    Assert.Equal("5.2.0.0", run.State.Products.Single().Version.ToString());
                    // After the upgrade there is exactly one product and one bundle, both at the
                    // bundle's version.
                    Assert.Equal("5.2.0.0", run.State.Bundles.Single().Version.ToString());
                }
                finally
                {
                    // This runs in finally, so the registry setting is reset even when an
                    // assertion fails.
                    ExistingDataTests.SetRegistry(null);
                }
            }
        }

        [Fact]
        public void ModifyRemovesAComponentTheUserDeselects()
        {
            Isolated.Run(ModifyRemovesAComponentTheUserDeselectsRun);
        }

        private static void ModifyRemovesAComponentTheUserDeselectsRun()
        {
            using (var run = new SetupRun())
            {
                Installed(run, "5.2.0.0", ServerProductCode, "{6C1E4A2B-5D0F-4F5E-9E0B-2A7C1D3E4F51}", "Server", "Client", "FaceRecognition");
                run.Start(LaunchAction.Modify);
                run.WaitForPage(SetupWizardStepViewKind.ModifyWelcome);
                // The flow is set to Modify before Next, because Next on this page follows
                // WizardFlow.
                run.OnUi(x => x.WizardFlow = WizardFlow.Modify);
                run.Next(SetupWizardStepViewKind.ModifyWelcome);
                run.WaitForPage(SetupWizardStepViewKind.ComponentSelection);
                // The selection starts from the features that are already installed.
                Assert.Equal(new[] { "Server", "Client", "FaceRecognition" }, run.OnUi(x => x.SelectedIds.ToArray()));
                run.OnUi(x => x.UpdateFeature("Client", false));
                run.Next(SetupWizardStepViewKind.ComponentSelection);
                var result = run.Finish(SetupWizardStepViewKind.ModifyCompleted);

                Assert.Equal(0, result.Item1);
                Assert.Equal(new[] { "Server", "FaceRecognition" }, run.State.Products.Single().Features.Keys.ToArray());
            }
        }

        [Fact]
        public void OnTheWelcomePageOfAnInstalledProductTheUserCanChooseModify()
        {
            Isolated.Run(OnTheWelcomePageOfAnInstalledProductTheUserCanChooseModifyRun);
        }

        private static void OnTheWelcomePageOfAnInstalledProductTheUserCanChooseModifyRun()
        {
            using (var run = new SetupRun())
            {
                Installed(run, "5.2.0.0", ServerProductCode, "{6C1E4A2B-5D0F-4F5E-9E0B-2A7C1D3E4F51}", "Server", "Client");
                run.Start(LaunchAction.Modify);
                run.WaitForPage(SetupWizardStepViewKind.ModifyWelcome);
                Assert.True(run.OnUi(x =>
                {
                    // The checkbox is touched inside OnUi because WinForms controls must be used
                    // on their own thread. Checked is set to Enabled, so a disabled box stays
                    // unchecked and the assertion reports it.
                    var modify = (CheckBox)Application.OpenForms.OfType<ViewDialog>().Single().Controls.Find("_modify", true).Single();
                    modify.Checked = modify.Enabled;
                    return modify.Enabled;
                }), "Modify is disabled");
                // Checking the box reaches WizardFlow through its binding.
                Assert.Equal(WizardFlow.Modify, run.OnUi(x => x.WizardFlow));
                run.Next(SetupWizardStepViewKind.ModifyWelcome);
                run.WaitForPage(SetupWizardStepViewKind.ComponentSelection);
            }
        }

        [Fact]
        public void UninstallRemovesTheProductAndKeepsLicenceAndConfigurationWhenAsked()
        {
            Isolated.Run(UninstallRemovesTheProductAndKeepsLicenceAndConfigurationWhenAskedRun);
        }

        private static void UninstallRemovesTheProductAndKeepsLicenceAndConfigurationWhenAskedRun()
        {
            using (var run = new SetupRun())
            {
                Installed(run, "5.2.0.0", ServerProductCode, "{6C1E4A2B-5D0F-4F5E-9E0B-2A7C1D3E4F51}", "Server", "Client");
                run.Start(LaunchAction.Uninstall);
                // An uninstall also opens on the ModifyWelcome page.
                run.Next(SetupWizardStepViewKind.ModifyWelcome);
                run.WaitForPage(SetupWizardStepViewKind.UninstallOptions);
                run.OnUi(x => { x.KeepLicense = true; x.KeepConfiguration = true; });
                run.Next(SetupWizardStepViewKind.UninstallOptions);
                var result = run.Finish(SetupWizardStepViewKind.UninstallCompleted);

                Assert.Equal(0, result.Item1);
                // The uninstall options become engine variables, set to 1 when chosen.
                Assert.Equal(1L, result.Item2["KEEPLICENSE"]);
                Assert.Equal(1L, result.Item2["KEEPCONFIGURATION"]);
                Assert.Empty(run.State.Products);
                Assert.Empty(run.State.Bundles);
            }
        }

        [Fact]
        public void AFailingPrerequisiteOfThePackageStopsTheInstallWithItsMessage()
        {
            Isolated.Run(AFailingPrerequisiteOfThePackageStopsTheInstallWithItsMessageRun);
        }

        private static void AFailingPrerequisiteOfThePackageStopsTheInstallWithItsMessageRun()
        {
            using (var run = new SetupRun())
            {
                // The add-on bundle starts on an empty machine, so the product it depends on is
                // missing.
                run.Start(LaunchAction.Install, bundle: "VideoGuard");
                run.WaitForPage(SetupWizardStepViewKind.AnotherVersionDetected, false);
                Assert.Equal("Unable to detect installed RalsaVel x64 product on this computer. Please install RalsaVel Server product before installing this package.", run.OnUi(x => x.ErrorMessage).Trim());
                var result = run.Finish(SetupWizardStepViewKind.AnotherVersionDetected);

                // The run ends with exit code 1603 instead of 0, and nothing is installed.
                Assert.Equal(1603, result.Item1);
                Assert.Empty(run.State.Products);
            }
        }

        [Fact]
        public void TheAddOnInstallsWhereTheServerBundleInstalledItsCompanion()
        {
            // One machine folder is shared by both installs. A SetupRun given a folder does not
            // delete it, so finally does.
            var machine = Path.Combine(Path.GetTempPath(), "setup-run-" + Guid.NewGuid().ToString("N"));
            try
            {
                Isolated.Run(new QuietInstall { Machine = machine, Bundle = "Server" }.Run);
                // The second install finds the server product that the first one left, and after
                // it both packages are present, in this order.
                Isolated.Run(new QuietInstall { Machine = machine, Bundle = "VideoGuard", Installed = new[] { "Server", "VideoGuard" } }.Run);
            }
            finally
            {
                Directory.Delete(machine, true);
            }
        }

        /// <summary>A quiet install of a bundle on a machine that the next install finds as this one leaves it.</summary>
        [Serializable]
        private sealed class QuietInstall
        {
            /// <summary>
            /// These fields are serialized into the new domain together with the delegate's target.
            /// Installed defaults to the server package alone.
            /// </summary>
            public string Machine;
            public string Bundle;
            public string[] Installed = { "Server" };

            public void Run()
            {
                using (var run = new SetupRun(Machine))
                {
                    // With Display.None, Start returns without waiting for a wizard, and Result
                    // waits for the engine to quit.
                    run.Start(LaunchAction.Install, Display.None, Bundle);

                    Assert.Equal(0, run.Result().Item1);
                    Assert.Equal(Installed, run.State.Products.Select(x => x.Package));
                }
            }
        }

        [Fact]
        public void APassiveInstallGoesOnByItselfToTheEnd()
        {
            Isolated.Run(APassiveInstallGoesOnByItselfToTheEndRun);
        }

        private static void APassiveInstallGoesOnByItselfToTheEndRun()
        {
            using (var run = new SetupRun())
            {
                // A passive run also goes on without the test; the result shows all four features
                // installed by default.
                run.Start(LaunchAction.Install, Display.Passive);

                Assert.Equal(0, run.Result().Item1);
                Assert.Equal(4, run.State.Products.Single().Features.Count);
            }
        }

        [Fact]
        public void ASilentInstallLaunchesTheInstalledProgramQuietly()
        {
            Isolated.Run(ASilentInstallLaunchesTheInstalledProgramQuietlyRun);
        }

        private static void ASilentInstallLaunchesTheInstalledProgramQuietlyRun()
        {
            using (var run = new SetupRun())
            {
                // The script placed at the client program's path writes its arguments to a file.
                // It needs sh and chmod on the host.
                var program = Path.Combine(run.InstallFolder, "Client", "RalsaVel.Client");
                var launched = Path.Combine(run.Machine, "launched.txt");
                Directory.CreateDirectory(Path.GetDirectoryName(program));
                File.WriteAllText(program, "#!/bin/sh\necho \"$@\" > '" + launched + "'\n");
                Process.Start("chmod", "+x '" + program + "'").WaitForExit();

                run.Start(LaunchAction.Install, Display.None);

                Assert.Equal(0, run.Result().Item1);
                // The program is launched separately from the engine's exit, so the file is polled
                // for up to 10 seconds.
                var until = DateTime.UtcNow.AddSeconds(10);
                while (!File.Exists(launched) && DateTime.UtcNow < until)
                    System.Threading.Thread.Sleep(20);
                Assert.Equal("/quiet", File.ReadAllText(launched).Trim());
            }
        }

        [Fact]
        public void TheManifestListsThePackagesWithoutPrerequisitesTheirFeaturesAndOverridableVariables()
        {
            var manifest = Path.Combine(Path.GetTempPath(), "ba-data-" + Guid.NewGuid().ToString("N") + ".xml");
            // A prerequisite package is inserted before the closing tag of a copy of the bundle's
            // application data.
            File.WriteAllText(manifest, File.ReadAllText(Path.Combine(SetupRun.BundleFolder("Server"), Bundle.ApplicationDataFile))
                .Replace("</BootstrapperApplicationData>", "<WixPackageProperties Package=\"NetFx48\" Version=\"4.8.0.0\" /><WixMbaPrereqInformation PackageId=\"NetFx48\" LicenseUrl=\"\" /></BootstrapperApplicationData>"));
            try
            {
                var data = WixData.Read(manifest);

                Assert.Equal("RalsaVel Server", data.WixBundle.DisplayName);
                // The prerequisite package is listed among the prerequisites, not among the
                // packages.
                Assert.Equal("Server", data.WixPackages.Single().Package);
                Assert.Equal("5.2.0.0", data.WixPackages.Single().Version);
                Assert.Equal("NetFx48", data.WixMbaPrereqs.Single().PackageId);
                Assert.Equal(new[] { "Server", "Client", "FaceRecognition", "LicensePlateRecognition" }, data.WixFeatures.Select(x => x.Feature));
                Assert.Equal("16", data.WixFeatures.First().Attributes);
                // Only these two variables are listed as overridable, in this order.
                Assert.Equal(new[] { "SKIPTESTS", "INSTALLFOLDER" }, data.WixOverridableVariables.Select(x => x.Name));
            }
            finally
            {
                // The temporary manifest is deleted even when an assertion fails.
                File.Delete(manifest);
            }
        }
    }
}
