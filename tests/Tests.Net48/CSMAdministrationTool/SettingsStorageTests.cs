/*
 * Checks that the administration tool's overlay-visibility and webpage settings survive both a
 * save followed by a fresh load and an export followed by an import. Each test instance points
 * RALSAVEL_PROGRAMDATA at its own temporary folder, and Dispose restores it. The Export helper
 * fills one data contract from both page models in turn and wraps it in a storage object, which
 * SerializationHelper then writes. Tests in the "RALSAVEL_PROGRAMDATA" collection do not run in
 * parallel, since they share that process-wide variable.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Clt.Serialization;
using CSM.AdministrationTool.Visibility;
using CSM.Shared.DataContracts;
using CSM.Shared.Helpers;
using CSM.Shared.Visibility;
using Xunit;

namespace Tests.Net48.CSMAdministrationTool
{
    /// <summary>The pages read the saved settings from the product data folder, set here to a temporary one.</summary>
    [Collection("RALSAVEL_PROGRAMDATA")]
    public class SettingsStorageTests : IDisposable
    {
        /// <summary>
        /// A new folder name per test instance, because xUnit creates one instance for each test.
        /// </summary>
        private readonly string _directory = Path.Combine(Path.GetTempPath(), "admintool-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the value before
        /// the constructor replaces it.
        /// </summary>
        private readonly string _previous = Environment.GetEnvironmentVariable("RALSAVEL_PROGRAMDATA");

        public SettingsStorageTests()
        {
            Environment.SetEnvironmentVariable("RALSAVEL_PROGRAMDATA", _directory);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("RALSAVEL_PROGRAMDATA", _previous);
            try
            {
                // A test that never wrote anything leaves no folder behind.
                if (Directory.Exists(_directory))
                    Directory.Delete(_directory, true);
            }
            catch (IOException)
            {
                // Other tests may write their trace log there meanwhile; the temporary folder stays.
            }
        }

        // What FrameViewModel's Save and Export do with its pages.
        private static DataContractsStorage Export(VisibilityListViewModel overlays, WebpagesViewModel webpages)
        {
            var contract = new VisibilityDataContract { SupportCenterPhoneNumber = "+15551234567" };
            // Both pages write into the same contract, so one storage entry holds all their
            // settings.
            overlays.ExportSettings(contract);
            webpages.ExportSettings(contract);
            var storage = new DataContractsStorage();
            storage.Add(contract);
            return storage;
        }

        private static void Edit(VisibilityListViewModel overlays, WebpagesViewModel webpages)
        {
            // Exactly one overlay changes, while the other overlays keep their defaults.
            overlays.Items.Single(i => i.Type == OverlayType.DateTime).VisibilityMode = OverlayVisibilityMode.Never;
            webpages.AddCommand.Execute(null);
            webpages.Selected.Title = "Site map";
            webpages.Selected.Address = "http://127.0.0.1/map";
        }

        [Fact]
        public void Save_IsWhatTheNextStartShows()
        {
            var overlays = new VisibilityListViewModel();
            var webpages = new WebpagesViewModel();
            var changes = 0;
            overlays.SettingsChanged += (s, e) => changes++;
            Edit(overlays, webpages);
            Assert.True(overlays.IsChanged && webpages.IsChanged);
            // Only the overlay edit raises SettingsChanged, and it raises it once.
            Assert.Equal(1, changes);

            SerializationHelper.SavePersistentAdminData(Export(overlays, webpages));

            // The new models read the saved data themselves when constructed, and a freshly loaded
            // page counts as unchanged.
            var reopenedOverlays = new VisibilityListViewModel();
            var reopenedWebpages = new WebpagesViewModel();
            Assert.False(reopenedOverlays.IsChanged || reopenedWebpages.IsChanged);
            Assert.Equal(OverlayVisibilityMode.Never, reopenedOverlays.Items.Single(i => i.Type == OverlayType.DateTime).VisibilityMode);
            // CameraTitle was never edited, so it shows its default of Always.
            Assert.Equal(OverlayVisibilityMode.Always, reopenedOverlays.Items.Single(i => i.Type == OverlayType.CameraTitle).VisibilityMode);
            var page = Assert.Single(reopenedWebpages.Webpages);
            Assert.Equal("Site map", page.Title);
            Assert.Equal("http://127.0.0.1/map", page.Address);
            // The phone number set only in Export is read back straight from the saved storage.
            Assert.Equal("+15551234567", SerializationHelper.LoadPersistentAdminData().Get<VisibilityDataContract>().SupportCenterPhoneNumber);
        }

        [Fact]
        public void ExportThenImport_GivesThePagesTheExportedSettings()
        {
            var overlays = new VisibilityListViewModel();
            var webpages = new WebpagesViewModel();
            Edit(overlays, webpages);
            var file = Path.Combine(_directory, "exported.config");

            SerializationHelper.ExportPersistentData(file, Export(overlays, webpages));
            var imported = SerializationHelper.ImportPersistentData(file).Get<VisibilityDataContract>();
            var otherOverlays = new VisibilityListViewModel();
            var otherWebpages = new WebpagesViewModel();
            otherOverlays.ImportSettings(imported);
            otherWebpages.ImportSettings(imported);

            // Unlike a load at startup, an import marks both pages as changed.
            Assert.True(otherOverlays.IsChanged && otherWebpages.IsChanged);
            Assert.Equal(overlays.Items.Select(i => i.VisibilityMode), otherOverlays.Items.Select(i => i.VisibilityMode));
            Assert.Equal("http://127.0.0.1/map", Assert.Single(otherWebpages.Webpages).Address);
            Assert.Equal("+15551234567", imported.SupportCenterPhoneNumber);
        }

        [Fact]
        public void Import_OfAFileWithoutSettings_Throws()
        {
            // Nothing else has created the folder in this test yet.
            Directory.CreateDirectory(_directory);
            var file = Path.Combine(_directory, "other.config");
            File.WriteAllText(file, "<configuration />");

            // Well-formed XML that holds no settings makes the import throw a
            // SerializationException or a subclass of it.
            Assert.ThrowsAny<SerializationException>(() => SerializationHelper.ImportPersistentData(file));
        }
    }
}
