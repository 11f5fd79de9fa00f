/*
 * Edits the company profile: a support phone number, a logo image and an image used as a blank
 * video placeholder. Each image has two paths, a committed location and a pending one. The set,
 * remove and import paths change the pending path, and an empty pending path means removal is
 * pending. Every edit sets IsChanged and raises SettingsChanged. AcceptChanges then copies the
 * logo into the installation directory, copies the placeholder there and records its path in a
 * LocalMachine registry value, and clears IsChanged. ExportSettings and ImportSettings carry the
 * same values through a VisibilityDataContract, with the images as Base64 text.
 */
using System;
using System.Windows.Media;
using CSM.AdministrationTool.Interfaces;
using CSM.Controls.MVVM;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using CSM.Controls;
using CSM.Controls.Behaviors;
using CSM.Shared.DataContracts;
using CSM.AdministrationTool.Properties;
using CSM.Common;
using System.Windows.Media.Imaging;
using System.Diagnostics;

namespace CSM.AdministrationTool.Visibility
{
    /// <summary>
    /// Change tracking tells a host when AcceptChanges is due, and IDataErrorInfo gives bindings
    /// the phone number validation.
    /// </summary>
    public class CompanyProfileViewModel : ViewModel, INotifyChangeTracking, IImportExportSettings, IDataErrorInfo
    {
        #region Constants
        /// <summary>
        /// 4 * 1024 * 1024 = 4194304 bytes. A chosen placeholder file larger than this is refused,
        /// and this byte count is formatted into the message. Imported placeholders are not checked
        /// against it.
        /// </summary>
        private const int MaxBlankVideoPlaceholderImageFileSize = 4 * 1024 * 1024; // 4 MB
        #endregion

        #region Private fields

        /// <summary>
        /// Maps property names to validator methods. The constructor registers the phone number
        /// validator, and both the IDataErrorInfo indexer and ExportSettings query it.
        /// </summary>
        private readonly DataErrorInfoHandler _dataErrorInfoHandler = new DataErrorInfoHandler();
        private string _supportCenterPhoneNumber;
        private bool _isChanged;
        /// <summary>
        /// Committed logo location, a fixed file in the installation directory that is never empty.
        /// _newLogoImagePath holds the pending choice: it equals this path when nothing is pending
        /// and is empty when removal is pending.
        /// </summary>
        private string _logoImagePath;
        private string _newLogoImagePath;
        /// <summary>
        /// Committed placeholder path as read from the registry, which may be empty or null. The
        /// pending field below follows the same rule that an empty value means removal.
        /// </summary>
        private string _blankVideoPlaceholderImagePath;
        private string _newBlankVideoPlaceholderImagePath;
        #endregion

        #region Constructor

        /// <summary>
        /// Order matters here. The commands are built first, then both images are loaded from their
        /// committed paths, then the phone number is seeded and overwritten from saved admin data
        /// when present. Only after that is IsChanged cleared, so building the object does not
        /// count as an edit.
        /// </summary>
        public CompanyProfileViewModel()
        {
            Title = Resources.STR_CompanyProfileViewModel_Title;

            _dataErrorInfoHandler.RegisterHandler(nameof(SupportCenterPhoneNumber), SupportCenterPhoneNumberErrorHandler);
            
            // Setting a logo is always possible, but removal is enabled only while an image is
            // loaded, because CanExecute reads IsLogoImageExists.
            SetLogoCommand = new Microsoft.TeamFoundation.MVVM.RelayCommand(OnSetLogoCommand, _ => true);
            RemoveLogoCommand = new Microsoft.TeamFoundation.MVVM.RelayCommand(OnRemoveLogoCommand, _ => IsLogoImageExists);

            // The window command variant passes the sender to the handler, which needs it to find
            // the owner window for its size error message.
            SetBlankVideoPlaceholderCommand = new WindowRelayCommand(OnSetBlankVideoPlaceholderCommand, (_, __) => true);
            RemoveBlankVideoPlaceholderCommand = new Microsoft.TeamFoundation.MVVM.RelayCommand(OnRemoveBlankVideoPlaceholderCommand, _ => IsBlankVideoPlaceholderImageExists);

            _logoImagePath = Path.Combine(Shared.Helpers.ProductInformation.InstallationDirectory, "CYNOTECMonitor.Logo.png");
            _newLogoImagePath = _logoImagePath;
            // LoadImage returns null when the file is absent, so a missing logo shows as no image
            // and disables removal.
            LogoImage = LoadImage(_newLogoImagePath);
            
            // Starts empty, meaning no support number. IsChanged is cleared below only when
            // saved settings are found.
            SupportCenterPhoneNumber = "";
            
            // The placeholder path comes from the registry rather than from a fixed file, so it
            // can be empty or null when nothing is configured.
            _blankVideoPlaceholderImagePath = GetBlankVideoPlaceholderImagePath();
            _newBlankVideoPlaceholderImagePath = _blankVideoPlaceholderImagePath;
            BlankVideoPlaceholderImage = LoadImage(_newBlankVideoPlaceholderImagePath);

            var supportSettings = Shared.Helpers.SerializationHelper.LoadPersistentAdminData().Get<VisibilityDataContract>();
            
            if (supportSettings == null)
            {
                return;
            }

            SupportCenterPhoneNumber = supportSettings.SupportCenterPhoneNumber;
            
            // This line is reached only when saved settings exist. The assignments above set
            // IsChanged, and it is reset here.
            IsChanged = false;
        }
        #endregion

        #region Properties

        public string SupportCenterPhoneNumber
        {
            get
            {
                return _supportCenterPhoneNumber;
            }
            set
            {
                // SetProperty reports whether the value differed. Only a real change marks the
                // profile as changed and notifies listeners, so assigning the same number again
                // does nothing.
                if (SetProperty(ref _supportCenterPhoneNumber, value))
                {
                    IsChanged = true;
                    SettingsChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Derived from LogoImage and never notified by itself, so every place that changes
        /// LogoImage raises both property names.
        /// </summary>
        public bool IsLogoImageExists => LogoImage != null;
        
        /// <summary>
        /// The private setter raises no notification. Callers raise PropertyChanged for this
        /// property and for IsLogoImageExists after assigning it.
        /// </summary>
        public ImageSource LogoImage { get; private set; }

        public ICommand SetLogoCommand { get; }

        public ICommand RemoveLogoCommand { get; }

        public bool IsBlankVideoPlaceholderImageExists => BlankVideoPlaceholderImage != null;

        public ImageSource BlankVideoPlaceholderImage { get; private set; }

        public IWindowCommand SetBlankVideoPlaceholderCommand { get; }
        
        public ICommand RemoveBlankVideoPlaceholderCommand { get; }

        /// <summary>
        /// An invalid phone number is cleared first, which also sets IsChanged and raises
        /// SettingsChanged, so the contract never carries a number that fails validation. The
        /// stored number is normalized: "+49 (30) 123-45" becomes "+493012345". Images are read
        /// from the pending paths and written as Base64. When a pending path is empty or its file
        /// is missing, that image field of the contract is left as it was, and read errors are only
        /// traced.
        /// </summary>
        public void ExportSettings(VisibilityDataContract contract)
        {
            if (_dataErrorInfoHandler.CheckError(nameof(SupportCenterPhoneNumber)) != null)
            {
                SupportCenterPhoneNumber = string.Empty;
            }

            contract.SupportCenterPhoneNumber = NormalizedPhoneNumber;

            if (File.Exists(_newLogoImagePath))
            {
                try
                {
                    var fileBytes = File.ReadAllBytes(_newLogoImagePath);
                    contract.LogoImage = Convert.ToBase64String(fileBytes);
                }
                catch (Exception exception)
                {
                    Ralsavel.Diagnostics.Trace.Write("An exception ({0}) has been caught during logo image exporting", exception.Message);
                }
            }

            if (File.Exists(_newBlankVideoPlaceholderImagePath))
            {
                try
                {
                    var fileBytes = File.ReadAllBytes(_newBlankVideoPlaceholderImagePath);
                    contract.BlankVideoPlaceholderImage = Convert.ToBase64String(fileBytes);
                }
                catch (Exception exception)
                {
                    Ralsavel.Diagnostics.Trace.Write("An exception ({0}) has been caught during blank video placeholder image exporting", exception.Message);
                }
            }
        }

        /// <summary>
        /// A null contract is ignored. The phone number goes through the property setter, so it is
        /// validated and tracked. Empty image strings leave the current images untouched.
        /// </summary>
        public void ImportSettings(VisibilityDataContract contract)
        {
            if (contract == null)
            {
                return;
            }

            SupportCenterPhoneNumber = contract.SupportCenterPhoneNumber;

            ImportLogoImage(contract.LogoImage);
            ImportBlankVideoPlaceholderImage(contract.BlankVideoPlaceholderImage);
        }

        /// <summary>
        /// Commits the pending image choices. The logo and placeholder steps each have their own
        /// try block, so a failure in one is traced and does not stop the other, and IsChanged is
        /// cleared in every case. The phone number is not written here; it leaves this class only
        /// through ExportSettings.
        /// </summary>
        public void AcceptChanges()
        {
            try
            {
                // An empty pending path means the logo was removed, so the fixed logo file is
                // deleted. A different path means a newly chosen or imported file, which
                // overwrites the fixed file.
                if (string.IsNullOrEmpty(_newLogoImagePath))
                {
                    File.Delete(_logoImagePath);
                }
                else if (!string.Equals(_newLogoImagePath, _logoImagePath))
                {
                    File.Copy(_newLogoImagePath, _logoImagePath, true);
                }
            }
            catch (Exception exception)
            {
                Ralsavel.Diagnostics.Trace.Write("An exception ({0}) has been caught during logo image applying", exception.Message);
            }

            try
            {
                // Removal writes an empty string into the registry value; no file is deleted.
                if (string.IsNullOrEmpty(_newBlankVideoPlaceholderImagePath))
                {
                    SetBlankVideoPlaceholderImagePath(string.Empty);
                }
                else if (!string.Equals(_newBlankVideoPlaceholderImagePath, _blankVideoPlaceholderImagePath))
                {
                    // A new placeholder is first copied to a fixed file in the installation
                    // directory, so the registry points there and not at the user's file or a temp
                    // file. The copy is skipped when the pending path already is that fixed file.
                    var tempFilePath = Path.Combine(Shared.Helpers.ProductInformation.InstallationDirectory, "CYNOTECMonitor.BlankVideoPlaceholder.png");

                    if (!string.Equals(_newBlankVideoPlaceholderImagePath, tempFilePath))
                    {
                        File.Copy(_newBlankVideoPlaceholderImagePath, tempFilePath, true);
                        _newBlankVideoPlaceholderImagePath = tempFilePath;
                    }

                    SetBlankVideoPlaceholderImagePath(_newBlankVideoPlaceholderImagePath);
                }

                // Runs after both removal and replacement, so the later comparisons in the set and
                // remove handlers measure changes against the newly committed path.
                _blankVideoPlaceholderImagePath = _newBlankVideoPlaceholderImagePath;
            }
            catch (Exception exception)
            {
                Ralsavel.Diagnostics.Trace.Write("An exception ({0}) has been caught during blank video placeholder image applying", exception.Message);
            }

            IsChanged = false;
        }
        #endregion

        #region INotifyChangeTracking implementations

        /// <summary>
        /// Only this class sets the flag. Edits set it, while AcceptChanges and the constructor's
        /// loading of saved settings clear it.
        /// </summary>
        public bool IsChanged
        {
            get { return _isChanged; }
            private set
            {
                SetProperty(ref _isChanged, value);
            }
        }

        /// <summary>
        /// Raised with every edit that sets IsChanged, including imports and the clearing of an
        /// invalid phone number during export.
        /// </summary>
        public event EventHandler SettingsChanged;
        #endregion

        #region IDataErrorInfo implementation

        /// <summary>
        /// There is no object-level error; validation is reported per property only.
        /// </summary>
        string IDataErrorInfo.Error => null;

        /// <summary>
        /// Bindings ask this for each property. The handler runs the validator registered under
        /// that name, which here is the phone number validator.
        /// </summary>
        string IDataErrorInfo.this[string columnName] => _dataErrorInfoHandler.CheckError(columnName);
        #endregion

        #region Private methods

        /// <summary>
        /// Strips spaces, parentheses and hyphens and keeps every other character, including a
        /// leading plus. A null number stays null.
        /// </summary>
        private string NormalizedPhoneNumber
        {
            get
            {
                return SupportCenterPhoneNumber?.Replace(" ", "").Replace("(", "").Replace(")", "").Replace("-", "");
            }
        }

        /// <summary>
        /// An empty number is valid and means there is no support number. Otherwise the normalized
        /// text must be an optional plus followed by 4 to 15 digits. For example, "12-3" normalizes
        /// to "123", which has only 3 digits and fails, while "+49 (30) 123-45" gives "+493012345"
        /// and passes. Letters or dots are not stripped, so any number containing them fails.
        /// </summary>
        private string SupportCenterPhoneNumberErrorHandler()
        {
            if (string.IsNullOrEmpty(SupportCenterPhoneNumber))
            {
                return null; 
            }

            var normalizedPhoneNumber = NormalizedPhoneNumber;

            if (!string.IsNullOrEmpty(normalizedPhoneNumber) && System.Text.RegularExpressions.Regex.Match(normalizedPhoneNumber, @"^[+]?\d{4,15}$").Success)
            {
                return null; 
            }

            return "Wrong phone number format."; 
        }

        /// <summary>
        /// Returns null for a missing file or for any load failure, which is traced, and callers
        /// treat that null as no image. IgnoreImageCache makes a reload of the same path pick up a
        /// file that was overwritten. OnLoad reads the whole file during EndInit, so the file is
        /// not held open and can later be copied over or deleted.
        /// </summary>
        private static BitmapImage LoadImage(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.UriSource = new Uri(path);
                    image.EndInit();
                    return image;
                }
            }
            catch (Exception exception)
            {
                Ralsavel.Diagnostics.Trace.Write("An exception (" + exception.Message + ") has been caught during image loading from path: " + path);
            }

            return null;
        }

        #region Command handlers

        /// <summary>
        /// Only PNG files are offered. Cancelling the dialog returns before anything changes.
        /// Picking the committed logo file itself reloads the image but does not mark a change.
        /// </summary>
        private void OnSetLogoCommand(object sender)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.CheckFileExists = true;
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dialog.Title = Resources.STR_CompanyProfileViewModel_OnSetLogoCommand_OpenFileDialog_Title;
                dialog.Filter = DialogFileFilterHelper.CreateFilter(Resources.STR_CompanyProfileViewModel_LogoImageFiles, "*.png");

                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                _newLogoImagePath = dialog.FileName;

                LogoImage = LoadImage(_newLogoImagePath);
            }
            
            if (!string.Equals(_newLogoImagePath, _logoImagePath))
            {
                IsChanged = true;
                SettingsChanged?.Invoke(this, EventArgs.Empty);
            }

            // These calls are needed because the LogoImage setter does not notify, and the derived
            // IsLogoImageExists must be raised with it.
            RaisePropertyChanged(() => LogoImage);
            RaisePropertyChanged(() => IsLogoImageExists);
        }

        /// <summary>
        /// Only marks the logo for removal; AcceptChanges deletes the fixed file. The committed
        /// logo path is never empty, so removal always counts as a change.
        /// </summary>
        private void OnRemoveLogoCommand(object sender)
        {
            LogoImage = null;
            _newLogoImagePath = string.Empty;

            if (!string.Equals(_newLogoImagePath, _logoImagePath))
            {
                IsChanged = true;
                SettingsChanged?.Invoke(this, EventArgs.Empty);
            }

            RaisePropertyChanged(() => LogoImage);
            RaisePropertyChanged(() => IsLogoImageExists);
        }
        
        /// <summary>
        /// The sender must be a DependencyObject inside a window, because the oversize branch casts
        /// it to find the owner window for the message box. Files over 4194304 bytes are refused: a
        /// 5 MB JPEG shows the error and returns before the pending path is touched.
        /// </summary>
        private void OnSetBlankVideoPlaceholderCommand(object sender, object parameter)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.CheckFileExists = true;
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dialog.Title = Resources.STR_CompanyProfileViewModel_OnSetBlankVideoPlaceholderCommand_OpenFileDialog_Title;
                dialog.Filter = DialogFileFilterHelper.CreateFilter(Resources.STR_CompanyProfileViewModel_BlankVideoPlaceholderFiles, "*.jpg;*.png;*.bmp");

                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                var imagePath = dialog.FileName;

                if (new FileInfo(imagePath).Length > MaxBlankVideoPlaceholderImageFileSize)
                {
                    var window = Window.GetWindow((DependencyObject)sender);
                    var message = string.Format(Resources.STR_CompanyProfileViewModel_OnSetBlankVideoPlaceholderCommand_ImageTooBig_Message, MaxBlankVideoPlaceholderImageFileSize);
                    CSM.Controls.MessageBox.Show(window, message, Resources.STR_CompanyProfileViewModel_OnSetBlankVideoPlaceholderCommand_ErrorMessageBox_Caption);
                    return;
                }

                _newBlankVideoPlaceholderImagePath = imagePath;

                BlankVideoPlaceholderImage = LoadImage(_newBlankVideoPlaceholderImagePath);
            }
            
            // Choosing the committed placeholder file again reloads the image without flagging a
            // change.
            if (!string.Equals(_newBlankVideoPlaceholderImagePath, _blankVideoPlaceholderImagePath))
            {
                IsChanged = true;
                SettingsChanged?.Invoke(this, EventArgs.Empty);
            }

            RaisePropertyChanged(() => BlankVideoPlaceholderImage);
            RaisePropertyChanged(() => IsBlankVideoPlaceholderImageExists);
        }

        /// <summary>
        /// Only marks the placeholder for removal; AcceptChanges clears the registry value. When
        /// the committed path is already empty, no change is flagged.
        /// </summary>
        private void OnRemoveBlankVideoPlaceholderCommand(object sender)
        {
            BlankVideoPlaceholderImage = null;
            _newBlankVideoPlaceholderImagePath = string.Empty;

            if (!string.Equals(_newBlankVideoPlaceholderImagePath, _blankVideoPlaceholderImagePath))
            {
                IsChanged = true;
                SettingsChanged?.Invoke(this, EventArgs.Empty);
            }

            RaisePropertyChanged(() => BlankVideoPlaceholderImage);
            RaisePropertyChanged(() => IsBlankVideoPlaceholderImageExists);
        }

        /// <summary>
        /// Compares the Base64 text of the current pending file with the imported text, so
        /// importing the same logo again does not count as a change. A different logo is written to
        /// a new temp file, which stays the pending path until AcceptChanges copies it into place.
        /// Invalid Base64 is traced and leaves the logo as it was.
        /// </summary>
        private void ImportLogoImage(string logoImageStr)
        {
            if (string.IsNullOrEmpty(logoImageStr))
            {
                return;
            }

            try
            {
                var isTheSameImage = false;

                if (File.Exists(_newLogoImagePath))
                {
                    if (string.Equals(Convert.ToBase64String(File.ReadAllBytes(_newLogoImagePath)), logoImageStr))
                    {
                        isTheSameImage = true;
                    }
                }

                if (!isTheSameImage)
                {
                    var bytes = Convert.FromBase64String(logoImageStr);
                    _newLogoImagePath = Path.GetTempFileName();
                    File.WriteAllBytes(_newLogoImagePath, bytes);
                    LogoImage = LoadImage(_newLogoImagePath);

                    IsChanged = true;
                    SettingsChanged?.Invoke(this, EventArgs.Empty);

                    RaisePropertyChanged(() => LogoImage);
                    RaisePropertyChanged(() => IsLogoImageExists);
                }
            }
            catch (Exception exception)
            {
                Ralsavel.Diagnostics.Trace.Write("An exception ({0}) has been caught during logo image importing", exception.Message);
            }
        }

        /// <summary>
        /// Uses the same check as the logo import to skip an identical image. The bytes are decoded
        /// with System.Drawing only to learn their format, so the temp file gets a matching .jpg,
        /// .png or .bmp extension. Any other format, or data that is not an image, throws before
        /// the pending path is touched, and the error is traced.
        /// </summary>
        private void ImportBlankVideoPlaceholderImage(string blankVideoPlaceholderImageStr)
        {
            if (string.IsNullOrEmpty(blankVideoPlaceholderImageStr))
            {
                return;
            }

            try
            {
                var isTheSameImage = false;

                if (File.Exists(_newBlankVideoPlaceholderImagePath))
                {
                    if (string.Equals(Convert.ToBase64String(File.ReadAllBytes(_newBlankVideoPlaceholderImagePath)), blankVideoPlaceholderImageStr))
                    {
                        isTheSameImage = true;
                    }
                }

                if (!isTheSameImage)
                {
                    var bytes = Convert.FromBase64String(blankVideoPlaceholderImageStr);

                    using (var stream = new MemoryStream(bytes))
                    {
                        using (var bitmap = new System.Drawing.Bitmap(stream))
                        {
                            var extension = string.Empty;
                            var format = bitmap.RawFormat;

                            if (format.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
                            {
                                extension = ".jpg";
                            }
                            else if (format.Equals(System.Drawing.Imaging.ImageFormat.Png))
                            {
                                extension = ".png";
                            }
                            else if (format.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
                            {
                                extension = ".bmp";
                            }

                            if (string.IsNullOrEmpty(extension))
                            {
                                throw new Exception("Unknown image extension");
                            }

                            _newBlankVideoPlaceholderImagePath = Path.GetTempFileName();
                            // The temp file name is changed to carry the detected extension before
                            // the bytes are written to it.
                            _newBlankVideoPlaceholderImagePath = Path.ChangeExtension(_newBlankVideoPlaceholderImagePath, extension);
                        }
                    }

                    // The bytes are written only after the bitmap and its stream have been
                    // disposed.
                    File.WriteAllBytes(_newBlankVideoPlaceholderImagePath, bytes);

                    BlankVideoPlaceholderImage = LoadImage(_newBlankVideoPlaceholderImagePath);

                    IsChanged = true;
                    SettingsChanged?.Invoke(this, EventArgs.Empty);

                    RaisePropertyChanged(() => BlankVideoPlaceholderImage);
                    RaisePropertyChanged(() => IsBlankVideoPlaceholderImageExists);
                }
            }
            catch (Exception exception)
            {
                Ralsavel.Diagnostics.Trace.Write("An exception ({0}) has been caught during blank video placeholder image importing", exception.Message);
            }
        }

        #endregion

        #region Registry methods

        /// <summary>
        /// Opens the LocalMachine registry view that matches the process bitness. It returns the
        /// stored string, or null when the key exists but has no such value. A missing key or any
        /// exception gives an empty string, and callers treat both empty and null as no
        /// placeholder.
        /// </summary>
        private static string GetBlankVideoPlaceholderImagePath()
        {
            try
            {
                using (var hive = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine,
                        (Environment.Is64BitProcess) ? Microsoft.Win32.RegistryView.Registry64 : Microsoft.Win32.RegistryView.Registry32))
                {
                    using (Microsoft.Win32.RegistryKey key = hive.OpenSubKey(@"Software\CYTETIX\RalsaVel\Codecs"))
                    {
                        if (key != null)
                        {
                            return (string)key.GetValue("Blank Frame Image File", null);
                        }
                    }
                }
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// CreateSubKey creates the key when it is missing. Any failure is shown to the user in an
        /// error box with the exception text and is not thrown to the caller.
        /// </summary>
        private void SetBlankVideoPlaceholderImagePath(string path)
        {
            try
            {
                using (var hive = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine,
                        (Environment.Is64BitProcess) ? Microsoft.Win32.RegistryView.Registry64 : Microsoft.Win32.RegistryView.Registry32))
                {
                    using (Microsoft.Win32.RegistryKey key = hive.CreateSubKey(@"Software\CYTETIX\RalsaVel\Codecs", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree))
                    {
                        key?.SetValue("Blank Frame Image File", path);
                    }
                }
            }
            catch (Exception exception)
            {
                var message = string.Format(Resources.STR_CompanyProfileViewModel_RegistryError, exception.Message);
                CSM.Controls.MessageBox.Show(this, message, Resources.STR_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        #endregion
    }
}
