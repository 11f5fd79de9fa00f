/*
 * Drives the problem description step. It loads a survey tree from embedded JSON once at
 * construction, and only if that succeeds does it enable a command that opens a survey dialog,
 * which appends entries to the wizard's shared ProblemsDescription collection. Another command
 * removes the selected entries from that collection, and a third opens a dialog that is handed the
 * same collection. IsAllowNextStep counts the entries and, as a side effect, updates the
 * description text and the wizard status.
 */
using System;

using System.Collections;

using System.Collections.Generic;

using System.Collections.ObjectModel;

using System.Linq;

using System.Windows;

using System.Windows.Input;



using Microsoft.TeamFoundation.MVVM;

using Newtonsoft.Json;

using Newtonsoft.Json.Linq;



using PRW.Controls;

using PRW.Application.Dialogs;

using PRW.Application.Classes.Survey;



namespace PRW.Application.Classes.Steps

{

  class Step2ProblemDescrViewModel : WizardStep

  {

    #region Fields



    /// <summary>
    /// Set once from the template parse; false keeps AddProblemCommand disabled for the life of the
    /// step.
    /// </summary>
    private readonly bool _isSurveyReady;



    #endregion



    #region Constructors



    public Step2ProblemDescrViewModel(WizardViewModel mainViewModel, string title, string description, bool dummy = true)

      : base(mainViewModel, title, description)

    {

      StepNumber = 2;

      Header = Properties.Resources.STEP_HEADER_Problem_Descriptions;

      Title = string.IsNullOrEmpty(title) ? Properties.Resources.STEP_TITLE_Problem_Descriptions : title;

      Description = string.IsNullOrWhiteSpace(description) ? Properties.Resources.STEP_DESCRIPTION_DEFAULT_Problem_Descriptions : description;

      StepIcon = "ProblemIcon";



      RemoveDescriptionCommand = new RelayCommand(OnRemoveDescriptionCommand, CanRemoveDescriptionCommand);

      AddProblemCommand = new RelayCommand(OnAddProblemCommand, CanAddProblemCommand);

      AddTicketCommand = new RelayCommand(OnAddTicketCommand);



      // survey

      Nodes = new ObservableCollection<SurveyItem>();

      // Nodes is created first so it is never null; a successful parse replaces it with the parsed
      // root items.
      _isSurveyReady = ParseSurveyTemplate(LoadSurveyTemplate());

    }



    public Step2ProblemDescrViewModel(WizardViewModel mainViewModel)

      : this(mainViewModel, "", "", false)

    {

    }



    public Step2ProblemDescrViewModel(WizardViewModel mainViewModel, string title, string description)

      : this(mainViewModel, title, description, false)

    {

    }



    #endregion



    #region Commands



    public ICommand RemoveDescriptionCommand { get; private set; }



    public ICommand AddProblemCommand { get; private set; }



    public ICommand AddTicketCommand { get; private set; }

    #endregion



    #region Properties



    public override bool IsAllowBackStep => true;



    public override bool IsAllowNextStep

    {

      get

      {

        // Example: two entries give the formatted description with count 2 and status Success;
        // zero entries give the default text and Pending.
        bool hasDescriptions = MainViewModel.ProblemsDescription.Count > 0;

        Description = hasDescriptions

          ? string.Format(Properties.Resources.STEP_DESCRIPTION_Problem_Descriptions, MainViewModel.ProblemsDescription.Count)

          : Properties.Resources.STEP_DESCRIPTION_DEFAULT_Problem_Descriptions;



        MainViewModel.SetStatus(hasDescriptions ? StepStatus.Success : StepStatus.Pending);



        return hasDescriptions;

      }

    }



    public string SurveyVersion { get; set; }



    public ObservableCollection<SurveyItem> Nodes { get; set; }



    #endregion



    #region Command Handlers



    private bool CanRemoveDescriptionCommand(object param)

    {

      // param must be the selected items list; a null or non-IList value disables the command.
      return param is IList list && list.Count > 0;

    }



    private void OnRemoveDescriptionCommand(object param)

    {

      // Copies the selected items into a new list first, so removing entries from the bound
      // collection does not change the list being enumerated. A selected item that is not a
      // ProblemDescription makes Cast throw.
      foreach (ProblemDescription problemDescription in new List<ProblemDescription>(((IList)param).Cast<ProblemDescription>()))

      {

        MainViewModel.ProblemsDescription.Remove(problemDescription);

      }

    }



    void OnAddTicketCommand(object obj)

    {

      var dialog = new Dialog(System.Windows.Application.Current.MainWindow, new AddTicketView(), new AddTicketViewModel(MainViewModel.ProblemsDescription));

      dialog.ShowDialog();

    }



    private bool CanAddProblemCommand(object obj)

    {

      return _isSurveyReady;

    }



    void OnAddProblemCommand(object obj)

    {

      // An argument that is not a Window yields null, leaving the dialog without an owner.
      var parentWindow = obj as Window;





      // The survey view model gets the wizard's ProblemsDescription collection itself, so
      // finishing the survey adds directly to the wizard's data.
      var viewModel = new SurveyViewModel

      {

        ProblemsDescription = MainViewModel.ProblemsDescription,

        Survey = Nodes,

        Version = SurveyVersion,

      };



      // Must run before the dialog is shown: it flattens Nodes into pages and selects the first
      // sub-step.
      viewModel.CreateSurveyPages();



      var dialog = new ProblemWizardContainer(viewModel)

      {

        MinWidth = 550,

        Width = 650,

        MinHeight = 200,

        Height = 480,

        Owner = parentWindow,

        WindowStartupLocation = WindowStartupLocation.CenterOwner,

      };



      dialog.ShowDialog();

    }



    #endregion



    #region Helpers



    string LoadSurveyTemplate()

    {

      try

      {

        // Any exception while reading the resource becomes an empty string, which
        // ParseSurveyTemplate reports as failure.
        return Properties.Resources.survey_tree;

      }

      catch

      {

        return string.Empty;

      }

    }



    bool ParseSurveyTemplate(string jsonStr)

    {

      try

      {

        if (string.IsNullOrEmpty(jsonStr)) return false;



        // A missing Version token gives "Unknown"; for {"Version": 2, ...} the token text is "2".
        var version = JObject.Parse(jsonStr).SelectToken("Version");

        SurveyVersion = version is null ? "Unknown" : version.ToString();



        // A missing Children token makes SelectToken return null and ToString throw, which the
        // catch turns into false. By then SurveyVersion may already be set.
        var jSurvey = JObject.Parse(jsonStr).SelectToken("Children").ToString();

        var surveyItems = JsonConvert.DeserializeObject<SurveyItem[]>(jSurvey);



        Nodes = new ObservableCollection<SurveyItem>(surveyItems);

      }

      catch

      {

        return false;

      }



      return true;

    }



    #endregion

  }

}
