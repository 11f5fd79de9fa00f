namespace PRW.Application.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("PRW.Application.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to About the problem report.
        /// </summary>
        public static string DIALOG_TITLE_AgreementInfo {
            get {
                return ResourceManager.GetString("DIALOG_TITLE_AgreementInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The problem report holds your contact details, the problems you describe, the fi.
        /// </summary>
        public static string DIALOG_TEXT_AgreementInfo {
            get {
                return ResourceManager.GetString("DIALOG_TEXT_AgreementInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add a support ticket.
        /// </summary>
        public static string DIALOG_TITLE_AddTicket {
            get {
                return ResourceManager.GetString("DIALOG_TITLE_AddTicket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NA.
        /// </summary>
        public static string FORMAT_STRING_DEFAULT_ErrorCode {
            get {
                return ResourceManager.GetString("FORMAT_STRING_DEFAULT_ErrorCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preparing the report....
        /// </summary>
        public static string FinalizingWizardStatus_Preparing {
            get {
                return ResourceManager.GetString("FinalizingWizardStatus_Preparing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compressing data....
        /// </summary>
        public static string FinalizingWizardStatus_CompressingData {
            get {
                return ResourceManager.GetString("FinalizingWizardStatus_CompressingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting....
        /// </summary>
        public static string FinalizingWizardStatus_Connecting {
            get {
                return ResourceManager.GetString("FinalizingWizardStatus_Connecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transferring data....
        /// </summary>
        public static string FinalizingWizardStatus_TransferringData {
            get {
                return ResourceManager.GetString("FinalizingWizardStatus_TransferringData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving data....
        /// </summary>
        public static string FinalizingWizardStatus_SavingData {
            get {
                return ResourceManager.GetString("FinalizingWizardStatus_SavingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to connect to the support server..
        /// </summary>
        public static string FinalizingWizardStatus_UnableToConnect {
            get {
                return ResourceManager.GetString("FinalizingWizardStatus_UnableToConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to $(ProductName) problem report.
        /// </summary>
        public static string STEP_HEADER_Welcome {
            get {
                return ResourceManager.GetString("STEP_HEADER_Welcome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your contact information.
        /// </summary>
        public static string STEP_HEADER_User_Contact_Information {
            get {
                return ResourceManager.GetString("STEP_HEADER_User_Contact_Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contact information.
        /// </summary>
        public static string STEP_TITLE_User_Contact_Information {
            get {
                return ResourceManager.GetString("STEP_TITLE_User_Contact_Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter your name and e-mail address..
        /// </summary>
        public static string STEP_DESCRIPTION_DEFAULT_User_Contact_Information {
            get {
                return ResourceManager.GetString("STEP_DESCRIPTION_DEFAULT_User_Contact_Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}, {1}.
        /// </summary>
        public static string STEP_DESCRIPTION_User_Contact_Information {
            get {
                return ResourceManager.GetString("STEP_DESCRIPTION_User_Contact_Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Describe the problems.
        /// </summary>
        public static string STEP_HEADER_Problem_Descriptions {
            get {
                return ResourceManager.GetString("STEP_HEADER_Problem_Descriptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Problem descriptions.
        /// </summary>
        public static string STEP_TITLE_Problem_Descriptions {
            get {
                return ResourceManager.GetString("STEP_TITLE_Problem_Descriptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add at least one problem description..
        /// </summary>
        public static string STEP_DESCRIPTION_DEFAULT_Problem_Descriptions {
            get {
                return ResourceManager.GetString("STEP_DESCRIPTION_DEFAULT_Problem_Descriptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} problem(s) described.
        /// </summary>
        public static string STEP_DESCRIPTION_Problem_Descriptions {
            get {
                return ResourceManager.GetString("STEP_DESCRIPTION_Problem_Descriptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sending the report.
        /// </summary>
        public static string STEP_HEADER_FinalizingSend {
            get {
                return ResourceManager.GetString("STEP_HEADER_FinalizingSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sending.
        /// </summary>
        public static string STEP_TITLE_FinalizingSend {
            get {
                return ResourceManager.GetString("STEP_TITLE_FinalizingSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The report is prepared and sent..
        /// </summary>
        public static string STEP_DESCRIPTION_DEFAULT_FinalizingSend {
            get {
                return ResourceManager.GetString("STEP_DESCRIPTION_DEFAULT_FinalizingSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Problem description.
        /// </summary>
        public static string TITLE_ProblemDescriptionSubWizard {
            get {
                return ResourceManager.GetString("TITLE_ProblemDescriptionSubWizard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {  "Version": "1",  "Children": [   {    "Id": 1,    "Name": "Live video",    "C.
        /// </summary>
        public static string survey_tree {
            get {
                return ResourceManager.GetString("survey_tree", resourceCulture);
            }
        }
    }
}
