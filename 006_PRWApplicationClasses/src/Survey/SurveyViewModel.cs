/*
 * Runs the sub-wizard that records one problem description. CreateSurveyPages must be called
 * first: it flattens the survey tree into pages and builds the three sub-steps (page selection,
 * error info and summary). NextStep and PrevStep move CurrentStep between the sub-steps and copy
 * the chosen path and error details forward. DoneStep combines the sub-steps into a
 * ProblemDescription and adds it to the shared ProblemsDescription collection.
 */
using System.Linq;

using System.Collections.Generic;

using System.Collections.ObjectModel;

using PRW.Controls;

using PRW.Application.Classes.Steps;



namespace PRW.Application.Classes.Survey

{

  public class SurveyViewModel : DialogViewModel

  {

    #region Fields



    private string _surveyFullPath;

    private object _currentStep;



    #endregion



    #region Constructors



    public SurveyViewModel()

    {

      SurveyPage = new ObservableCollection<SurveyNode>();

      Title = Properties.Resources.TITLE_ProblemDescriptionSubWizard;

    }



    #endregion



    #region Properties



    /// <summary>
    /// Holds exactly one instance of each sub-step type; the Single lookups below throw if that
    /// ever changes.
    /// </summary>
    public List<object> ProblemDescriptionList { get; set; }



    public object CurrentStep

    {

      get { return _currentStep; }

      set { SetProperty(ref _currentStep, value); }

    }



    public ObservableCollection<ProblemDescription> ProblemsDescription { get; set; }



    public ObservableCollection<SurveyItem> Survey { get; set; }



    public string Version { get; set; }



    public ObservableCollection<SurveyNode> SurveyPage { get; set; }



    #endregion



    #region Public Methods



    /// <summary>
    /// Clears the old page collection before replacing it, so anything still holding the old
    /// instance sees it emptied.
    /// </summary>
    public void CreateSurveyPages()

    {

      // clear page list

      SurveyPage.Clear();



      // init SurveyPage

      SurveyPage = new ObservableCollection<SurveyNode>(FlattenSurveyTree(Survey));



      ProblemDescriptionList = new List<object>

      {

        new SurveyPageViewModel(SurveyPage, this),

        new SurveyInfoViewModel(this),

        new SurveySummaryViewModel(this)

      };



      CurrentStep = ProblemDescriptionList.First();

    }





    /// <summary>
    /// Produces a depth-first list with each parent before its children. For example, roots A
    /// (children A1, A2) and B give A, A1, A2, B, with parent ids null, A, A, null.
    /// </summary>
    public IEnumerable<SurveyNode> FlattenSurveyTree(IEnumerable<SurveyItem> survey)

    {

      List<SurveyNode> l = new List<SurveyNode>();



      // root items

      foreach (SurveyItem s in survey.ToList())

      {

        l.Add(new SurveyNode

        {

          NodeId = s.Id,

          ParentNodeId = null,

          Text = s.Name,

        });



        if (s.HasChildren)

        {

          AddSurveyNodes(ref l, s);

        }

      }



      return l;

    }



    /// <summary>
    /// Appends recursively to the same list, so grandchildren follow their parent before the next
    /// sibling; each child records its direct parent's Id.
    /// </summary>
    public void AddSurveyNodes(ref List<SurveyNode> list, SurveyItem parent)

    {

      foreach (SurveyItem child in parent.Children)

      {

        list.Add(new SurveyNode

        {

          NodeId = child.Id,

          ParentNodeId = parent.Id,

          Text = child.Name,

        });



        if (child.HasChildren)

        {

          AddSurveyNodes(ref list, child);

        }

      }

    }



    #endregion



    #region Navigation



    public void PrevStep()

    {

      // Going back from the page step does nothing; the summary returns to info, and info returns
      // to the first page.
      if (CurrentStep.GetType() == typeof(SurveyInfoViewModel))

      {

        CurrentStep = ProblemDescriptionList.First();

      }

      else if (CurrentStep.GetType() == typeof(SurveySummaryViewModel))

      {

        CurrentStep = ProblemDescriptionList.Single(x => x.GetType() == typeof(SurveyInfoViewModel));

      }

    }



    public void NextStep()

    {

      if (CurrentStep == null)

      {

        CurrentStep = ProblemDescriptionList.First();

      }

      else if (CurrentStep.GetType() == typeof(SurveyPageViewModel))

      {

        // The path chosen on the page step is kept in the field so it can be passed on again to
        // the summary.
        _surveyFullPath = ((SurveyPageViewModel)CurrentStep).SurveyFullPath;

        CurrentStep = ProblemDescriptionList.Single(x => x.GetType() == typeof(SurveyInfoViewModel));

        ((SurveyInfoViewModel)CurrentStep).SurveyFullPath = _surveyFullPath;

      }

      else if (CurrentStep.GetType() == typeof(SurveyInfoViewModel))

      {

        // These are read before CurrentStep changes, since afterwards it refers to the summary. A
        // non-empty FilePath marks the description as a snapshot.
        var msg = ((SurveyInfoViewModel)CurrentStep).ErrorMessage;

        var code = ((SurveyInfoViewModel)CurrentStep).ErrorCode;

        var isSnap = !string.IsNullOrEmpty(((SurveyInfoViewModel)CurrentStep).FilePath);



        CurrentStep = ProblemDescriptionList.Single(x => x.GetType() == typeof(SurveySummaryViewModel));

        ((SurveySummaryViewModel)CurrentStep).SurveyFullPath = _surveyFullPath.Trim();

        ((SurveySummaryViewModel)CurrentStep).ErrorMessage = msg;

        ((SurveySummaryViewModel)CurrentStep).ErrorCode = code;

        ((SurveySummaryViewModel)CurrentStep).IsSnapshot = isSnap;

      }

    }



    #endregion



    #region Actions



    public void DoneStep()

    {

      var cp = (SurveyPageViewModel)ProblemDescriptionList.Single(x => x.GetType() == typeof(SurveyPageViewModel));

      var si = (SurveyInfoViewModel)ProblemDescriptionList.Single(x => x.GetType() == typeof(SurveyInfoViewModel));

      var ss = (SurveySummaryViewModel)ProblemDescriptionList.Single(x => x.GetType() == typeof(SurveySummaryViewModel));



      // Message passes through ProblemDescription's setter, which turns a blank error message into
      // "NA".
      ProblemDescription description = new ProblemDescription

      {

        Message = si.ErrorMessage,

        ErrorCode = si.ErrorCode,

        FilePath = si.FilePath,

        IsReproduceText = ss.IsReproduceText,

        ReproduceText = ss.ReproduceText,

        IsSolutionText = ss.IsSolutionText,

        SolutionText = ss.SolutionText,

        Version = Version,

        Problem = new ObservableCollection<ProblemSource>()

      };



      // Each item goes to the front, so Problem ends in the reverse of PathStack's enumeration
      // order. For example, items yielding (3,"C"), (2,"B"), (1,"A") give A, B, C.
      foreach (var path in cp.PathStack)

        description.Problem.Insert(0, new ProblemSource

        {

          Id = path.Item1,

          SourceName = path.Item2

        });



      // The entry lands directly in the wizard's list that the problem step counts; cancelling
      // adds nothing.
      ProblemsDescription.Add(description);



      DialogResult = true;

    }



    public void OnCancel()

    {

      // Close

      DialogResult = false;

    }

    #endregion

  }

}
