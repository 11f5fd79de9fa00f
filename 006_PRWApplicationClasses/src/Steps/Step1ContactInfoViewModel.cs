/*
 * Holds the contact step of the wizard. It reads the user name and e-mail validity from the shared
 * WizardViewModel, and its IsAllowNextStep getter both decides navigation and rewrites the step
 * description and the wizard status.
 */
namespace PRW.Application.Classes.Steps

{

  class Step1ContactInfoViewModel : WizardStep

  {

    #region Fields



    private bool _isUserNameFocused;



    #endregion



    #region Constructors



    /// <summary>
    /// The trailing bool only makes this signature distinct so the shorter constructors can chain
    /// here; it is not read. Title falls back to the default only on null or empty, while
    /// Description also falls back on whitespace.
    /// </summary>
    public Step1ContactInfoViewModel(WizardViewModel mainViewModel, string title, string description, bool dummy = true)

      : base(mainViewModel, title, description)

    {

      StepNumber = 1;

      Header = Properties.Resources.STEP_HEADER_User_Contact_Information;

      Title = string.IsNullOrEmpty(title) ? Properties.Resources.STEP_TITLE_User_Contact_Information : title;

      Description = string.IsNullOrWhiteSpace(description) ? Properties.Resources.STEP_DESCRIPTION_DEFAULT_User_Contact_Information : description;

      StepIcon = "ContactIcon";



      IsUserNameFocused = true;

    }



    public Step1ContactInfoViewModel(WizardViewModel mainViewModel)

      : this(mainViewModel, "", "", false)

    {

    }



    public Step1ContactInfoViewModel(WizardViewModel mainViewModel, string title, string description)

      : this(mainViewModel, title, description, false)

    {

    }



    #endregion



    #region Properties



    public override bool IsAllowBackStep => true;



    public override bool IsAllowNextStep

    {

      get

      {

        // Next is allowed only with a non-blank user name and a valid e-mail. Reading this
        // property also updates Description and sets the status to Success or Pending, never
        // Failure.
        bool ret = !string.IsNullOrWhiteSpace(MainViewModel.UserName);

        ret &= MainViewModel.IsValidEmail;



        Description = ret

          ? string.Format(Properties.Resources.STEP_DESCRIPTION_User_Contact_Information, MainViewModel.UserName, MainViewModel.EMail)

          : Properties.Resources.STEP_DESCRIPTION_DEFAULT_User_Contact_Information;



        MainViewModel.SetStatus(ret ? StepStatus.Success : StepStatus.Pending);



        return ret;

      }

    }



    public bool IsUserNameFocused

    {

      get { return _isUserNameFocused; }

      set { SetProperty(ref _isUserNameFocused, value); }

    }



    #endregion

  }

}
