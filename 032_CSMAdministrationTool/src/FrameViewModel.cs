/*
 * Drives the main window's content. It holds a fixed list of settings pages, shows the first one,
 * and raises IsChanged when any page reports a settings change. Save, Export and Import all move
 * data through a single VisibilityDataContract that every page writes to or reads from. Save also
 * persists that contract as admin data and clears change tracking. Import and Export use a
 * user-chosen file. The static ExitCode records whether a save succeeded, and App returns it when
 * the process ends.
 */
using CSM.AdministrationTool.Properties;
using CSM.AdministrationTool.Visibility;
using CSM.Common;
using CSM.Controls;
using CSM.Controls.MVVM;
using CSM.Shared;
using CSM.Shared.DataContracts;
using CSM.Shared.Helpers;
using Ralsavel.Diagnostics;
using Microsoft.TeamFoundation.MVVM;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Clt.Serialization;
using System.Windows.Forms;

namespace CSM.AdministrationTool
{
    public class FrameViewModel : ViewModel
    {
        private ViewModel _active;
        private bool _isChanged;

        public FrameViewModel()
        {
            this.Title = ProductInformation.Replace(Properties.Resources.STR_FrameTitle);

            // Order matters here: the first entry becomes the initial Active page, and pages
            // export into the shared contract in this order.
            PageList = new BindingCollection<ViewModel>()
            {
                new VisibilityListViewModel(),
                new WebpagesViewModel(),
                new CompanyProfileViewModel(),
            };

            // Every page must implement INotifyChangeTracking, IImportExportSettings and
            // IChangeTracking; the casts are used without a null check.
            PageList.ToList().ForEach(vm => (vm as Interfaces.INotifyChangeTracking).SettingsChanged += FrameViewModel_SettingsChanged);

            Active = PageList.First();
            // Stays UpdatesChecked unless a Save succeeds, so closing without saving reports that
            // nothing was applied.
            ExitCode = ApplicationExitCode.UpdatesChecked;
        }

        /// <summary>
        /// Each read creates a new RelayCommand, so a binding gets a fresh instance every time it
        /// evaluates the property.
        /// </summary>
        public RelayCommand SaveCommand => new RelayCommand(OnExecuteSaveCommand);
        public RelayCommand ImportCommand => new RelayCommand(OnImportCommand);
        public RelayCommand ExportCommand => new RelayCommand(OnExportCommand);

        public BindingCollection<ViewModel> PageList { get; set; }
        public ViewModel Active { get => _active; set => SetProperty(ref _active, value); }

        public bool IsChanged { get => _isChanged; set => SetProperty(ref _isChanged, value); }

        /// <summary>
        /// Static so App.OnExit can read it without reaching a view model instance.
        /// </summary>
        public static ApplicationExitCode ExitCode { get; private set; }

        /// <summary>
        /// Builds one contract from all pages, wraps it in storage, persists it, and then accepts
        /// changes on every page. Any exception shows its message and leaves IsChanged and ExitCode
        /// untouched.
        /// </summary>
        private void OnExecuteSaveCommand(object parameter)
        {
            try
            {
                VisibilityDataContract exportData = new VisibilityDataContract();

                PageList.ToList().ForEach(vm => (vm as Interfaces.IImportExportSettings).ExportSettings(exportData));

                DataContractsStorage storage = new DataContractsStorage();
                {
                    storage.Add(exportData);
                }

                // Persisting happens before AcceptChanges, so a failed write keeps the pages
                // marked as changed.
                SerializationHelper.SavePersistentAdminData(storage);

                PageList.ToList().ForEach(vm => (vm as IChangeTracking).AcceptChanges());
            }
            catch (Exception e)
            {
                Controls.MessageBox.Show(this, e.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // Reached only after every step succeeded.
            IsChanged = false;
            ExitCode = ApplicationExitCode.ChangesApplied;

        }

        /// <summary>
        /// Reads the chosen file, takes its VisibilityDataContract and gives the same contract to
        /// every page. Cancelling the dialog changes nothing, and errors are shown in a message
        /// box.
        /// </summary>
        private void OnImportCommand()
        {
            DataContractsStorage storage = null;

            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.CheckFileExists = true;
                dlg.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                dlg.Title = Properties.Resources.FrameViewModel_OnImportCommand_Import_Settings;
                dlg.Filter = DialogFileFilterHelper.CreateFilter("Configuration file", "*.config", "All files", "*.*");
                if (dlg.ShowDialog() == DialogResult.OK)
                {

                    try
                    {
                        // Everything from here on is inside the try, so a file that cannot be read
                        // or parsed ends in the error message.
                        storage = CSM.Shared.Helpers.SerializationHelper.ImportPersistentData(dlg.FileName);

                        var visibilityFromDataContract = storage.Get<VisibilityDataContract>();

                        PageList.ToList().ForEach(vm => (vm as Interfaces.IImportExportSettings).ImportSettings(visibilityFromDataContract));
                    }
                    catch (Exception e)
                    {
                        Controls.MessageBox.Show(this, e.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }

            }
        }

        /// <summary>
        /// Writes the current page settings to a chosen file. Unlike Save, it leaves IsChanged,
        /// change tracking and ExitCode as they are.
        /// </summary>
        private void OnExportCommand()
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = Properties.Resources.FrameViewModel_OnImportCommand_Export_Settings;
                dlg.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                dlg.Filter = DialogFileFilterHelper.CreateFilter("Configuration file", "*.config");

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        var contract = new VisibilityDataContract();

                        PageList.ToList().ForEach(vm => (vm as Interfaces.IImportExportSettings).ExportSettings(contract));

                        DataContractsStorage storage = new DataContractsStorage();
                        {
                            storage.Add(contract);
                        }

                        SerializationHelper.ExportPersistentData(dlg.FileName, storage);

                    }
                    catch (Exception e)
                    {
                        Controls.MessageBox.Show(this, e.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Raised by any page; IsChanged is cleared only by a successful save.
        /// </summary>
        private void FrameViewModel_SettingsChanged(object sender, EventArgs e)
        {
            IsChanged = true;
        }
    }
}
