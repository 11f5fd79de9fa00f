namespace CSM.AdministrationTool.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("CSM.AdministrationTool.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to $(ProductName) Administration Tool.
        /// </summary>
        public static string STR_FrameTitle {
            get {
                return ResourceManager.GetString("STR_FrameTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string STR_Error {
            get {
                return ResourceManager.GetString("STR_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import settings.
        /// </summary>
        public static string FrameViewModel_OnImportCommand_Import_Settings {
            get {
                return ResourceManager.GetString("FrameViewModel_OnImportCommand_Import_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export settings.
        /// </summary>
        public static string FrameViewModel_OnImportCommand_Export_Settings {
            get {
                return ResourceManager.GetString("FrameViewModel_OnImportCommand_Export_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Company profile.
        /// </summary>
        public static string STR_CompanyProfileViewModel_Title {
            get {
                return ResourceManager.GetString("STR_CompanyProfileViewModel_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logo images.
        /// </summary>
        public static string STR_CompanyProfileViewModel_LogoImageFiles {
            get {
                return ResourceManager.GetString("STR_CompanyProfileViewModel_LogoImageFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Images.
        /// </summary>
        public static string STR_CompanyProfileViewModel_BlankVideoPlaceholderFiles {
            get {
                return ResourceManager.GetString("STR_CompanyProfileViewModel_BlankVideoPlaceholderFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the logo.
        /// </summary>
        public static string STR_CompanyProfileViewModel_OnSetLogoCommand_OpenFileDialog_Title {
            get {
                return ResourceManager.GetString("STR_CompanyProfileViewModel_OnSetLogoCommand_OpenFileDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the blank video placeholder.
        /// </summary>
        public static string STR_CompanyProfileViewModel_OnSetBlankVideoPlaceholderCommand_OpenFileDialog_Title {
            get {
                return ResourceManager.GetString("STR_CompanyProfileViewModel_OnSetBlankVideoPlaceholderCommand_OpenFileDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blank video placeholder.
        /// </summary>
        public static string STR_CompanyProfileViewModel_OnSetBlankVideoPlaceholderCommand_ErrorMessageBox_Caption {
            get {
                return ResourceManager.GetString("STR_CompanyProfileViewModel_OnSetBlankVideoPlaceholderCommand_ErrorMessageBox_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The image is too big. The largest allowed file size is {0} bytes..
        /// </summary>
        public static string STR_CompanyProfileViewModel_OnSetBlankVideoPlaceholderCommand_ImageTooBig_Message {
            get {
                return ResourceManager.GetString("STR_CompanyProfileViewModel_OnSetBlankVideoPlaceholderCommand_ImageTooBig_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The setting could not be written to the registry: {0}.
        /// </summary>
        public static string STR_CompanyProfileViewModel_RegistryError {
            get {
                return ResourceManager.GetString("STR_CompanyProfileViewModel_RegistryError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overlays.
        /// </summary>
        public static string STR_VisibilityListViewModel_Title {
            get {
                return ResourceManager.GetString("STR_VisibilityListViewModel_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        public static string STR_VisibilityGroup_Information {
            get {
                return ResourceManager.GetString("STR_VisibilityGroup_Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Controls.
        /// </summary>
        public static string STR_VisibilityGroup_Controls {
            get {
                return ResourceManager.GetString("STR_VisibilityGroup_Controls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Camera title.
        /// </summary>
        public static string STR_OverlayType_CameraTitle {
            get {
                return ResourceManager.GetString("STR_OverlayType_CameraTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date and time.
        /// </summary>
        public static string STR_OverlayType_DateTime {
            get {
                return ResourceManager.GetString("STR_OverlayType_DateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recording indicator.
        /// </summary>
        public static string STR_OverlayType_RecordingIndicator {
            get {
                return ResourceManager.GetString("STR_OverlayType_RecordingIndicator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event indicator.
        /// </summary>
        public static string STR_OverlayType_EventIndicator {
            get {
                return ResourceManager.GetString("STR_OverlayType_EventIndicator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PTZ controls.
        /// </summary>
        public static string STR_OverlayType_PtzControls {
            get {
                return ResourceManager.GetString("STR_OverlayType_PtzControls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User buttons.
        /// </summary>
        public static string STR_OverlayType_UserButtons {
            get {
                return ResourceManager.GetString("STR_OverlayType_UserButtons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web pages.
        /// </summary>
        public static string STR_WebpagesViewModel_Title {
            get {
                return ResourceManager.GetString("STR_WebpagesViewModel_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New page.
        /// </summary>
        public static string STR_WebpagesViewModel_NewPage {
            get {
                return ResourceManager.GetString("STR_WebpagesViewModel_NewPage", resourceCulture);
            }
        }
    }
}
