/*
 * These tests drive the hardware wizard's view model with a dialog view bound to it, moving
 * between the Manage and Test steps through NextCommand and then checking the adapter rows, the
 * saved JSON configuration, the log dialog and the close confirmations. Open creates each view
 * model together with its view. It keeps the view so that Dispose can release it and so that tests
 * can reach the controls on the view's current page. RunTest asks for the chosen adapters to be
 * tested and pumps the WinForms message loop until the test is over. The configuration path is
 * read from a private static field, and it lives in the data folder that the base class clears
 * before each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DirectX.Performance;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Wizards.Wizards.HardwareWizard;
using Newtonsoft.Json;
using Tests.Net48.Garvanex;
using Xunit;

namespace Tests.Net48.GarvanexWizards
{
    /// <summary>
    /// The hardware wizard's jobs through HardwareWizardViewModel bound to its dialog view, on the adapters of the GPU
    /// test library stand-in (GpuTestAdapters.json): Contoso (default, decodes H.264 and H.265, renders), Fabrikam
    /// (decodes H.264, cannot render), Northwind (cannot decode, renders), and a software adapter the wizard leaves out.
    /// </summary>
    [Collection("WinForms")]
    public class HardwareWizardViewModelTests : WizardTestBase
    {
        /// <summary>
        /// The three names must match the adapter names the wizard lists. Row looks rows up by
        /// these names with Single, so a name that matches no row, or more than one, makes the
        /// lookup throw.
        /// </summary>
        private const string Contoso = "Contoso Radiant 7700";
        private const string Fabrikam = "Fabrikam Vision 310";
        private const string Northwind = "Northwind Legacy 210";

        /// <summary>
        /// Tests use Last() to reach the page controls of the view that Open created most recently.
        /// </summary>
        private readonly List<HardwareWizardDialogView> _views = new List<HardwareWizardDialogView>();

        public override void Dispose()
        {
            // The views are disposed before base.Dispose restores the synchronization context and
            // deletes the data folder.
            foreach (var view in _views)
                view.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// GetField returns null if the field is renamed, and GetValue would then throw a
        /// NullReferenceException.
        /// </summary>
        private static string ConfigFilename => (string)typeof(HardwareWizardViewModel).GetField("ConfigFilename", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        private HardwareWizardViewModel Open()
        {
            var viewModel = new HardwareWizardViewModel();
            // Setting ViewModel binds the view, which lets tests find bound controls such as
            // _renderingDevice and _test by name on CurrentPage.
            _views.Add(new HardwareWizardDialogView { ViewModel = viewModel });
            return viewModel;
        }

        private static GpuTableItem Row(HardwareWizardViewModel viewModel, string name)
        {
            return viewModel.GpuTable.Items.Single(x => x.Name == name);
        }

        /// <summary>Requests the test of the named adapters and runs it from the test page to its end.</summary>
        private static void RunTest(HardwareWizardViewModel viewModel, params string[] names)
        {
            foreach (var name in names)
                Row(viewModel, name).IsTestRequested = true;
            // The first Next only moves from Manage to the Test step; the second Next starts the
            // test.
            viewModel.NextCommand.Execute();
            Assert.Equal(HardwareWizardStepKind.Test, viewModel.CurrentStep.ViewKind);
            // UiAnswers supplies DialogResult.OK for the dialogs shown inside its scope, so the
            // run does not stop at a prompt.
            using (new UiAnswers(DialogResult.OK))
            {
                viewModel.NextCommand.Execute();
                // Test progress arrives through the WinForms synchronization context, so the loop
                // is pumped until the test has ended and the wizard is back on Manage. Pump fails
                // the test after 20 seconds.
                Pump(() => !viewModel.IsTesting && Equals(viewModel.CurrentStep.ViewKind, HardwareWizardStepKind.Manage));
            }
        }

        [Fact]
        public void TheWizardListsTheHardwareAdaptersAndOffersTheDefaultOneForRendering()
        {
            var viewModel = Open();

            // Only hardware adapters appear, in this order, and the software adapter is left out.
            Assert.Equal(new[] { Contoso, Fabrikam, Northwind }, viewModel.GpuTable.Items.Select(x => x.Name).ToArray());
            Assert.All(viewModel.GpuTable.Items, x => Assert.Equal(GpuStatus.Unknown, x.Status));
            Assert.Equal(HardwareWizardStepKind.Manage, viewModel.CurrentStep.ViewKind);
            Assert.Equal(Row(viewModel, Contoso).Id, viewModel.RenderingDeviceId);
            // Before any test, no status is known, so the default adapter is the only one offered
            // for rendering.
            Assert.Equal(new[] { Row(viewModel, Contoso).Id }, viewModel.RenderingDevicesInterfaceIds.ToArray());
            Assert.Equal(Contoso, viewModel.GetGpuName(viewModel.RenderingDeviceId));
        }

        [Fact]
        public void TheTestRunsForTheChosenAdaptersWithProgressAndResults()
        {
            var viewModel = Open();
            var progress = new HashSet<string>();
            // Each list change records "name progress" for every row that is testing, and the
            // HashSet drops repeats.
            viewModel.GpuTable.Items.ListChanged += (s, e) =>
            {
                foreach (var row in viewModel.GpuTable.Items.Where(x => x.TestStatus == GpuStatus.Testing))
                    progress.Add(row.Name + " " + row.TestProgress);
            };

            RunTest(viewModel, Fabrikam);

            // Only one adapter was requested, but the default adapter is tested as well and
            // reaches 100.
            Assert.Contains(Fabrikam + " 50", progress);
            Assert.Contains(Contoso + " 100", progress);
            // An adapter that was not requested never enters the Testing state, and its status
            // stays Unknown.
            Assert.DoesNotContain(progress, x => x.StartsWith(Northwind));
            Assert.Equal(GpuStatus.Passed, Row(viewModel, Contoso).Status);
            Assert.Equal(new[] { Codec.H264, Codec.H265 }, Row(viewModel, Contoso).SupportedCodecs);
            Assert.Equal(GpuStatus.Passed, Row(viewModel, Fabrikam).Status);
            Assert.Equal(new[] { Codec.H264 }, Row(viewModel, Fabrikam).SupportedCodecs);
            Assert.Equal(GpuStatus.Unknown, Row(viewModel, Northwind).Status);
            // Decoding is turned on for the adapter that passed, but its H.265 flag stays off
            // because it supports only H.264.
            Assert.True(Row(viewModel, Fabrikam).IsDecoding);
            Assert.False(Row(viewModel, Fabrikam).IsDecodingH265);
            Assert.False(viewModel.IsTesting);
        }

        [Fact]
        public void AfterATestTheRenderingListOffersEveryAdapterThatRendered()
        {
            var viewModel = Open();
            RunTest(viewModel, Fabrikam, Northwind);

            // Find searches child controls recursively, and Single fails unless exactly one
            // control has this name.
            var renderingDevice = (GarvanexLookupEdit)_views.Last().CurrentPage.Controls.Find("_renderingDevice", true).Single();
            var offered = ((IEnumerable<ILookupEntry>)renderingDevice.Properties.DataSource).Select(x => x.DisplayText);
            // The adapter that cannot render is not offered. The adapter that failed the test
            // because it cannot decode is offered, because it renders.
            Assert.Equal(new[] { Contoso, Northwind }, offered.ToArray());
        }

        [Fact]
        public void TheChosenDecodeAndRenderAdaptersAreWhatApplySaves()
        {
            var viewModel = Open();
            RunTest(viewModel, Fabrikam, Northwind);
            Assert.Equal(GpuStatus.Failed, Row(viewModel, Northwind).Status);
            Assert.Contains(Row(viewModel, Northwind).Id, viewModel.RenderingDevicesInterfaceIds);

            var page = _views.Last().CurrentPage;
            var renderingDevice = (GarvanexLookupEdit)page.Controls.Find("_renderingDevice", true).Single();
            // The lookup control's EditValue reaches RenderingDeviceId through the binding, which
            // the next assertion checks.
            renderingDevice.EditValue = Row(viewModel, Northwind).Id;
            // Clearing this request leaves the default adapter as the only decoder in the saved
            // file.
            Row(viewModel, Fabrikam).IsDecodingRequested = false;
            Assert.Equal(Row(viewModel, Northwind).Id, viewModel.RenderingDeviceId);
            Assert.True(Row(viewModel, Northwind).IsRenderingDevice);
            ClosedEventArgs closed = null;
            viewModel.Closed += (s, e) => closed = e;

            viewModel.ApplyCommand.Execute();

            Assert.True(closed.IsSuccess);
            // In the saved file, a value of 1 in render, decode or h265Enabled marks that role as
            // chosen.
            var saved = JsonConvert.DeserializeObject<Configuration>(File.ReadAllText(ConfigFilename));
            Assert.Equal(new[] { Row(viewModel, Northwind).Id }, saved.adapterArray.Where(x => x.render == 1).Select(x => x.interfaceId).ToArray());
            Assert.Equal(new[] { Row(viewModel, Contoso).Id }, saved.adapterArray.Where(x => x.decode == 1).Select(x => x.interfaceId).ToArray());
            Assert.Equal(1u, saved.adapterArray.Single(x => x.name == Contoso).h265Enabled);
        }

        [Fact]
        public void TheSavedConfigurationIsReadBackOnTheNextStart()
        {
            var first = Open();
            RunTest(first, Fabrikam);
            first.ApplyCommand.Execute();
            Assert.True(File.Exists(ConfigFilename));

            // The second instance reads the file the first one saved, in the same data folder.
            // Statuses, codecs and the decoding choice are read back, but test requests are not.
            var second = Open();

            Assert.Equal(GpuStatus.Passed, Row(second, Contoso).Status);
            Assert.Equal(GpuStatus.Passed, Row(second, Fabrikam).Status);
            Assert.True(Row(second, Fabrikam).IsDecodingRequested);
            Assert.Equal(new[] { Codec.H264 }, Row(second, Fabrikam).SupportedCodecs);
            Assert.Equal(Row(second, Contoso).Id, second.RenderingDeviceId);
            Assert.False(Row(second, Contoso).IsTestRequested);
        }

        [Fact]
        public void TheLogShowsTheTestAndItsCommandWaitsWhileItIsOpen()
        {
            var viewModel = Open();
            RunTest(viewModel, Fabrikam);
            Assert.True(viewModel.HasLog);
            Form shown = null;
            // The handler captures the log form and is detached in finally, so later tests do not
            // see it.
            EventHandler<DialogUtils.DialogShowingEventArgs> capture = (s, e) => shown = e.Form;
            DialogUtils.DialogShowing += capture;
            try
            {
                // Execute returns while the log form is still open. The command stays disabled
                // until the form closes.
                viewModel.ShowLogCommand.Execute();
            }
            finally
            {
                DialogUtils.DialogShowing -= capture;
            }

            var log = (GarvanexRichEditViewerControl)shown.Controls.Find("_richEdit", true).Single();
            Assert.Contains("Performance test has been completed, result 0x00000000", log.Text);
            Assert.Contains("Starting performance test of \"" + Fabrikam + "\" adapter", log.Text);
            Assert.False(viewModel.ShowLogCommand.CanExecute());
            shown.Close();
            Assert.True(viewModel.ShowLogCommand.CanExecute());
        }

        [Fact]
        public void CancelAndExitAskBeforeDroppingChanges()
        {
            var viewModel = Open();
            RunTest(viewModel, Fabrikam);
            ClosedEventArgs closed = null;
            viewModel.Closed += (s, e) => closed = e;

            // The answers are used in order. No to the Cancel prompt keeps the wizard open, and
            // Yes to the Exit prompt closes it without success. Shown counts both prompts.
            using (var answers = new UiAnswers(DialogResult.No, DialogResult.Yes))
            {
                viewModel.CancelCommand.Execute();
                Assert.Null(closed);
                viewModel.ExitCommand.Execute();
                Assert.Equal(2, answers.Shown);
            }

            Assert.False(closed.IsSuccess);
            // No file exists because Apply never ran and the base class cleared the data folder
            // before the test.
            Assert.False(File.Exists(ConfigFilename));
        }

        [Fact]
        public void NextStaysDisabledOnTheTestPageWhileNoAdapterIsToBeTested()
        {
            var viewModel = Open();
            RunTest(viewModel, Fabrikam);
            // After a run no adapter is left requested, so the test button on the Test page starts
            // out disabled.
            viewModel.NextCommand.Execute();
            Assert.Equal(HardwareWizardStepKind.Test, viewModel.CurrentStep.ViewKind);
            var test = (Control)_views.Last().CurrentPage.Controls.Find("_test", true).Single();
            Assert.False(test.Enabled);

            Row(viewModel, Northwind).IsTestRequested = true;
            // Update is called after the flag is set, and only then are the command and the button
            // checked.
            Row(viewModel, Northwind).Update();

            Assert.True(viewModel.NextCommand.CanExecute());
            Assert.True(test.Enabled);
            // Cancel on the Test page goes back to Manage.
            viewModel.CancelCommand.Execute();
            Assert.Equal(HardwareWizardStepKind.Manage, viewModel.CurrentStep.ViewKind);
        }
    }
}
