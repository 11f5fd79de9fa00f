using System.Windows.Input;
using Microsoft.TeamFoundation.MVVM;
using CSM.Shared.Helpers;
using PRW.Controls;
using PRW.Application.Dialogs;

namespace PRW.Application.Classes.Steps
{
  /// <summary>
  /// View model of step 0 (Welcome and agreement).
  /// </summary>
  public class Step0WelcomeViewModel : WizardStep
  {
    private string _productName;

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="Step0WelcomeViewModel"/> class.
    /// </summary>
    /// <param name="mainViewModel">The main view model.</param>
    /// <param name="title">The step title.</param>
    /// <param name="description">The step description.</param>
    /// <param name="dummy">A dummy parameter to prevent recursive invocation of the other constructor with same parameter types.</param>
    public Step0WelcomeViewModel(WizardViewModel mainViewModel, string title, string description, bool dummy = false)
      : base(mainViewModel, title, description)
    {
      // Step 0 is the first step: back is never allowed, and next waits for the agreement to be
      // accepted.
      StepNumber = 0;
      // Placeholders in the header resource are filled with product details by
      // ProductInformation.Replace.
      Header = ProductInformation.Replace(Properties.Resources.STEP_HEADER_Welcome);
      ShowAgreementInfoCommand = new RelayCommand(OnShowAgreementInfoCommand);

      // Kept as a bindable property so the view can show the product name next to the agreement.
      ProductName = ProductInformation.ProductName;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Step0WelcomeViewModel"/> class.
    /// </summary>
    /// <param name="mainViewModel">The main view model.</param>
    public Step0WelcomeViewModel(WizardViewModel mainViewModel)
      : this(mainViewModel, "", "", true)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Step0WelcomeViewModel"/> class.
    /// </summary>
    /// <param name="mainViewModel">The main view model.</param>
    /// <param name="title">The step title.</param>
    /// <param name="description">The description.</param>
    public Step0WelcomeViewModel(WizardViewModel mainViewModel, string title, string description)
      : this(mainViewModel, title, description, true)
    {
    }
    #endregion

    #region Commands
    /// <summary>
    /// Gets the show agreement information command.
    /// </summary>
    /// <value>
    /// The show agreement information command.
    /// </value>
    public ICommand ShowAgreementInfoCommand { get; private set; }
    #endregion

    #region Properties

    /// <summary>
    /// Gets a value indicating whether back step is allowed.
    /// </summary>
    /// <value>
    /// <c>true</c> if back step is allowed; otherwise, <c>false</c>.
    /// </value>
    public override bool IsAllowBackStep => false;

    /// <summary>
    /// Gets a value indicating whether next step is allowed.
    /// </summary>
    /// <value>
    /// <c>true</c> if next step is allowed; otherwise, <c>false</c>.
    /// </value>
    public override bool IsAllowNextStep => MainViewModel.IsAgree;

    /// <summary>
    /// Gets a value indicating whether this instance is visual.
    /// </summary>
    /// <value>
    /// <c>true</c> if visual; otherwise, <c>false</c>.
    /// </value>
    public override bool IsVisual => false;

    #endregion

    #region Command Handlers

    /// <summary>
    /// Called when [show agreement information command].
    /// </summary>
    /// <param name="obj">The object.</param>
    void OnShowAgreementInfoCommand(object obj)
    {
      // Opens the agreement text modally over the application's main window; the call blocks until
      // it is closed.
      var dialog = new Dialog(System.Windows.Application.Current.MainWindow, new AgreementInfoView(),
        new AgreementInfoViewModel(Properties.Resources.DIALOG_TITLE_AgreementInfo));
      dialog.ShowDialog();
    }
    /// <summary>
    /// Set once in the constructor from ProductInformation; changes raise property change
    /// notifications.
    /// </summary>
    public string ProductName
    {
      get { return _productName; }
      set { SetProperty(ref _productName, value); }
    }


    #endregion
  }
}
