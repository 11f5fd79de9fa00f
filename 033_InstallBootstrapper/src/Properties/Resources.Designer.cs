namespace Install.Bootstrapper.Properties {
    /// <summary>
    ///   Класс ресурса строгой типизации для поиска локализованных строк и т. д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Install.Bootstrapper.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса строгой типизации.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ComponentSelectionPageView_Error_Caption {
            get {
                return ResourceManager.GetString("ComponentSelectionPageView_Error_Caption", resourceCulture);
            }
        }
        
        internal static string ComponentSelectionPageView_Error_Format {
            get {
                return ResourceManager.GetString("ComponentSelectionPageView_Error_Format", resourceCulture);
            }
        }
        
        internal static string ComponentSelectionPageView_FreeSpaceRequiredFormat {
            get {
                return ResourceManager.GetString("ComponentSelectionPageView_FreeSpaceRequiredFormat", resourceCulture);
            }
        }
        
        internal static string DestinationFolderPageView_Error_Format {
            get {
                return ResourceManager.GetString("DestinationFolderPageView_Error_Format", resourceCulture);
            }
        }
        
        internal static string DestinationFolderPageView_NonLocalDisk_error {
            get {
                return ResourceManager.GetString("DestinationFolderPageView_NonLocalDisk_error", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon install_256x256 {
            get {
                object obj = ResourceManager.GetObject("install_256x256", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string InstallProgressPageView_Progress_Format {
            get {
                return ResourceManager.GetString("InstallProgressPageView_Progress_Format", resourceCulture);
            }
        }
        
        internal static string SetupWizardPageView_IndexedCaption_Format {
            get {
                return ResourceManager.GetString("SetupWizardPageView_IndexedCaption_Format", resourceCulture);
            }
        }
        
        internal static string SetupWizardStepViewHelper_StepCaption_Format {
            get {
                return ResourceManager.GetString("SetupWizardStepViewHelper_StepCaption_Format", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_Caption {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_Caption", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_EmptyConfig_Question {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_EmptyConfig_Question", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_EmptyConfig_Text {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_EmptyConfig_Text", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_Error_Caption {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_Error_Caption", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_Error_Header {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_Error_Header", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_Message_AnotherEditionInstalled {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_Message_AnotherEditionInstalled", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_Message_AnotherOemInstalled_Format {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_Message_AnotherOemInstalled_Format", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_Message_AnotherOemInstalled_Format2 {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_Message_AnotherOemInstalled_Format2", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_Message_AnotherVersionInstalled {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_Message_AnotherVersionInstalled", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_Message_IncomaptiblePlatformInstalled {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_Message_IncomaptiblePlatformInstalled", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_Message_IncompatiblePlatform {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_Message_IncompatiblePlatform", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_Message_InstallationFailed {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_Message_InstallationFailed", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_Message_NewerVersionInstalled {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_Message_NewerVersionInstalled", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_Message_WelcomeToWizard {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_Message_WelcomeToWizard", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_MessageCaption_AnotherVersionDetected {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_MessageCaption_AnotherVersionDetected", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_MessageCaption_InstallationCannotContinue {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_MessageCaption_InstallationCannotContinue", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_MessageCaption_ProductNotInstalled {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_MessageCaption_ProductNotInstalled", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_OnExecuteFilesInUse_MessageHeader {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_OnExecuteFilesInUse_MessageHeader", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_OnExecuteFilesInUse_MessageTextFormat {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_OnExecuteFilesInUse_MessageTextFormat", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_OnRestartRequired_Manually_reboot_later {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_OnRestartRequired_Manually_reboot_later", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_OnRestartRequired_MessageHeader {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_OnRestartRequired_MessageHeader", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_OnRestartRequired_MessageText {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_OnRestartRequired_MessageText", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_OnRestartRequired_RebootNow {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_OnRestartRequired_RebootNow", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_RebootRequiredToProceed_MessageText {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_RebootRequiredToProceed_MessageText", resourceCulture);
            }
        }
        
        internal static string SetupWizardViewModel_TreeListItem_Text_Format {
            get {
                return ResourceManager.GetString("SetupWizardViewModel_TreeListItem_Text_Format", resourceCulture);
            }
        }
        
        internal static string UninstallOptionsPageView_KeepConfigurationAux {
            get {
                return ResourceManager.GetString("UninstallOptionsPageView_KeepConfigurationAux", resourceCulture);
            }
        }
        
        internal static string UninstallProgressPageView_Progress_Format {
            get {
                return ResourceManager.GetString("UninstallProgressPageView_Progress_Format", resourceCulture);
            }
        }
    }
}
