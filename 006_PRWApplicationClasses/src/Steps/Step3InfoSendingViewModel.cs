/*
 * Shows the progress of the final sending step. Assigning FinalizingWizardStatusStatus is the
 * single entry point: its setter maps the status to a resource message and a brush, and these are
 * exposed through StatusMessage and StatusMessageBrush. StatusSubMessage and DetailedDescription
 * are plain notifying properties set from outside. TryAgainCommand hands control back to the
 * wizard.
 */
using System;

using System.Windows;

using System.Windows.Input;

using System.Windows.Media;



using Microsoft.TeamFoundation.MVVM;



namespace PRW.Application.Classes.Steps

{

  class Step3InfoSendingViewModel : WizardStep

  {

    #region Fields



    private FinalizingWizardStatus _finalizingWizardStatusStatus;

    /// <summary>
    /// Initialized here because the Preparing status assigned in the constructor equals the field's
    /// default value, so the setter's switch may not run for it.
    /// </summary>
    private string _statusMessage = Properties.Resources.FinalizingWizardStatus_Preparing;

    private string _statusSubMessage;

    private string _detailedDescription;

    private SolidColorBrush _statusMessageBrush;



    #endregion



    #region Constructors



    public Step3InfoSendingViewModel(WizardViewModel mainViewModel, string title, string description, bool dummy = true)

      : base(mainViewModel, title, description)

    {

      StepNumber = 3;

      Header = Properties.Resources.STEP_HEADER_FinalizingSend;

      Title = string.IsNullOrEmpty(title) ? Properties.Resources.STEP_TITLE_FinalizingSend : title;

      Description = string.IsNullOrWhiteSpace(description) ? Properties.Resources.STEP_DESCRIPTION_DEFAULT_FinalizingSend : description;

      StepIcon = "SendingIcon";



      FinalizingWizardStatusStatus = FinalizingWizardStatus.Preparing;

      // Sets the normal brush directly for the same reason; the comparison with Error is always
      // false at this point.
      StatusMessageBrush = GetStatusMessageBrush(FinalizingWizardStatusStatus == FinalizingWizardStatus.Error);



      TryAgainCommand = new RelayCommand(OnTryAgainCommand);

    }



    public Step3InfoSendingViewModel(WizardViewModel mainViewModel)

      : this(mainViewModel, "", "", false)

    {

    }



    public Step3InfoSendingViewModel(WizardViewModel mainViewModel, string title, string description)

      : this(mainViewModel, title, description, false)

    {

    }



    #endregion



    #region Commands



    public ICommand TryAgainCommand { get; private set; }



    #endregion



    #region Properties



    public override bool IsAllowBackStep => true;



    /// <summary>
    /// Forward navigation is never blocked from this step, whatever the status.
    /// </summary>
    public override bool IsAllowNextStep => true;



    public FinalizingWizardStatus FinalizingWizardStatusStatus

    {

      get { return _finalizingWizardStatusStatus; }

      set

      {

        // The switch runs only when SetProperty reports a change, so assigning the current status
        // again leaves the message and brush untouched.
        if (SetProperty(ref _finalizingWizardStatusStatus, value))

        {

          switch (value)

          {

            case FinalizingWizardStatus.Preparing:

              StatusMessage = Properties.Resources.FinalizingWizardStatus_Preparing;

              StatusMessageBrush = GetStatusMessageBrush(false);

              break;



            case FinalizingWizardStatus.CompressingData:

              StatusMessage = Properties.Resources.FinalizingWizardStatus_CompressingData;

              StatusMessageBrush = GetStatusMessageBrush(false);

              break;



            case FinalizingWizardStatus.Connecting:

              StatusMessage = Properties.Resources.FinalizingWizardStatus_Connecting;

              StatusMessageBrush = GetStatusMessageBrush(false);

              break;



            case FinalizingWizardStatus.TransferringData:

              StatusMessage = Properties.Resources.FinalizingWizardStatus_TransferringData;

              StatusMessageBrush = GetStatusMessageBrush(false);

              break;



            case FinalizingWizardStatus.SavingData:

              StatusMessage = Properties.Resources.FinalizingWizardStatus_SavingData;

              StatusMessageBrush = GetStatusMessageBrush(false);

              break;



            // Every error is shown with the unable-to-connect message and the alert brush.
            case FinalizingWizardStatus.Error:

              StatusMessage = Properties.Resources.FinalizingWizardStatus_UnableToConnect;

              StatusMessageBrush = GetStatusMessageBrush(true);

              break;



            // Success has no case of its own and lands here, clearing the message and using the
            // normal brush.
            default:

              StatusMessage = string.Empty;

              StatusMessageBrush = GetStatusMessageBrush(false);

              break;

          }

        }

      }

    }



    public string StatusMessage

    {

      get { return _statusMessage; }

      set { SetProperty(ref _statusMessage, value); }

    }



    public string StatusSubMessage

    {

      get { return _statusSubMessage; }

      set { SetProperty(ref _statusSubMessage, value); }

    }



    public SolidColorBrush StatusMessageBrush

    {

      get { return _statusMessageBrush; }

      set { SetProperty(ref _statusMessageBrush, value); }

    }



    public string DetailedDescription

    {

      get { return _detailedDescription; }

      set { SetProperty(ref _detailedDescription, value); }

    }



    #endregion



    #region Command Handlers



    void OnTryAgainCommand(object obj)

    {

      // Retrying is left entirely to the wizard; this step keeps no retry state.
      MainViewModel.TryAgain();

    }



    #endregion



    #region Helpers



    SolidColorBrush GetStatusMessageBrush(bool alert)

    {

      // Each call loads the theme dictionary anew from the relative component URI. A missing key,
      // or a resource that is not a SolidColorBrush, gives null through the as cast.
      var resourceDictionary = new ResourceDictionary { Source = new Uri("/CYNOTECProblemReport.Theme;component/Styles/Generic.xaml", UriKind.Relative) };

      return alert ? resourceDictionary["ErrorMessageBrush"] as SolidColorBrush : resourceDictionary["TextForegroundBrush"] as SolidColorBrush;

    }



    #endregion

  }

}
