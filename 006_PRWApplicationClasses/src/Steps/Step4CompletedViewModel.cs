/*
 * Holds the final step, which allows neither back nor next navigation and is not visual. It
 * derives a support address from the product information once at construction. It also offers a
 * command that asks the wizard to save the report to a file.
 */
using System;

using System.Windows;

using System.Windows.Input;



using Microsoft.TeamFoundation.MVVM;

using CSM.Shared.Helpers;



namespace PRW.Application.Classes.Steps

{

  public class Step4CompletedViewModel : WizardStep

  {

    #region Fields



    private string _httpSupportUrl;

    private string _supportUrl;

    /// <summary>
    /// Never assigned here, so it keeps the enum default, Visibility.Visible, unless it is set from
    /// outside.
    /// </summary>
    private Visibility _isSaveToFileVisible;



    #endregion



    #region Constructors



    public Step4CompletedViewModel(WizardViewModel mainViewModel, string title, string description, bool dummy = false)

      : base(mainViewModel, title, description)

    {

      StepNumber = 4;

      Header = ProductInformation.Replace(Properties.Resources.STEP_HEADER_Welcome);



      SaveToFileCommand = new RelayCommand(OnSaveToFileCommand);



      // Get support URL and format it

      SupportUrl = ProductInformation.Replace("$(ProductWebsiteLocation)");

      SupportUrl = SupportUrl.TrimEnd(new[] { '/' });

      if (SupportUrl.StartsWith("http://")) SupportUrl = SupportUrl.Substring("http://".Length);

      HttpSupportUrl = $@"http://{SupportUrl}";

    }



    public Step4CompletedViewModel(WizardViewModel mainViewModel)

      : this(mainViewModel, "", "", true)

    {

    }



    public Step4CompletedViewModel(WizardViewModel mainViewModel, string title, string description)

      : this(mainViewModel, title, description, true)

    {

    }



    #endregion



    #region Properties



    public ICommand SaveToFileCommand { get; private set; }



    public override bool IsAllowBackStep => false;



    public override bool IsAllowNextStep => false;



    public override bool IsVisual => false;



    public string HttpSupportUrl

    {

      get { return _httpSupportUrl; }

      set { SetProperty(ref _httpSupportUrl, value); }

    }



    public string SupportUrl

    {

      get { return _supportUrl; }

      set { SetProperty(ref _supportUrl, value); }

    }



    public Visibility IsSaveToFileVisible

    {

      get { return _isSaveToFileVisible; }

      set { SetProperty(ref _isSaveToFileVisible, value); }

    }



    #endregion



    #region Command Handlers



    void OnSaveToFileCommand(object obj)

    {

      // Saving is done by the wizard; this step only forwards the request.
      MainViewModel.SaveReportToFile();

    }



    #endregion

  }

}
