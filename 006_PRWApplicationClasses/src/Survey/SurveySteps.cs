using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CSM.Common;
using PRW.Application.Classes.Survey;

namespace PRW.Application.Classes
{
    /// <summary>
    /// The page step of the problem sub-wizard: the user walks down the survey tree. Choosing a
    /// node goes one level deeper and shows its children; Up goes back one level.
    /// </summary>
    public class SurveyPageViewModel : NotifyPropertyChanged
    {
        private readonly ObservableCollection<SurveyNode> _nodes;
        private readonly Stack<Tuple<int, string>> _path = new Stack<Tuple<int, string>>();

        public SurveyPageViewModel(ObservableCollection<SurveyNode> nodes, SurveyViewModel survey)
        {
            _nodes = nodes;
            Survey = survey;
            CurrentNodes = new ObservableCollection<SurveyNode>();
            Refresh();
        }

        public SurveyViewModel Survey { get; }

        /// <summary>The nodes to choose from: the children of the last chosen node, or the roots.</summary>
        public ObservableCollection<SurveyNode> CurrentNodes { get; }

        /// <summary>The chosen path, last chosen first.</summary>
        public IEnumerable<Tuple<int, string>> PathStack => _path;

        /// <summary>The chosen path from the root, its names separated by " / ".</summary>
        public string SurveyFullPath => string.Join(" / ", _path.Reverse().Select(p => p.Item2));

        public SurveyNode SelectedNode
        {
            get => null;
            set
            {
                if (value == null || !CurrentNodes.Contains(value))
                    return;
                _path.Push(Tuple.Create(value.NodeId, value.Text));
                Refresh();
            }
        }

        public void Up()
        {
            if (_path.Count == 0)
                return;
            _path.Pop();
            Refresh();
        }

        private void Refresh()
        {
            int? parent = _path.Count > 0 ? _path.Peek().Item1 : null;
            CurrentNodes.Clear();
            foreach (var node in _nodes.Where(n => n.ParentNodeId == parent))
                CurrentNodes.Add(node);
            RaisePropertyChanged(nameof(SelectedNode));
            RaisePropertyChanged(nameof(SurveyFullPath));
        }
    }

    /// <summary>The info step: the error message and code the user saw, and a snapshot file.</summary>
    public class SurveyInfoViewModel : NotifyPropertyChanged
    {
        private string _errorMessage;
        private string _errorCode;
        private string _filePath;
        private string _surveyFullPath;

        public SurveyInfoViewModel(SurveyViewModel survey)
        {
            Survey = survey;
        }

        public SurveyViewModel Survey { get; }

        public string SurveyFullPath { get => _surveyFullPath; set => SetProperty(ref _surveyFullPath, value); }
        public string ErrorMessage { get => _errorMessage; set => SetProperty(ref _errorMessage, value); }
        public string ErrorCode { get => _errorCode; set => SetProperty(ref _errorCode, value); }
        public string FilePath { get => _filePath; set => SetProperty(ref _filePath, value); }
    }

    /// <summary>The summary step: what was entered, and how to reproduce and what solved it.</summary>
    public class SurveySummaryViewModel : NotifyPropertyChanged
    {
        private string _surveyFullPath;
        private string _errorMessage;
        private string _errorCode;
        private bool _isSnapshot;
        private bool _isReproduceText;
        private string _reproduceText;
        private bool _isSolutionText;
        private string _solutionText;

        public SurveySummaryViewModel(SurveyViewModel survey)
        {
            Survey = survey;
        }

        public SurveyViewModel Survey { get; }

        public string SurveyFullPath { get => _surveyFullPath; set => SetProperty(ref _surveyFullPath, value); }
        public string ErrorMessage { get => _errorMessage; set => SetProperty(ref _errorMessage, value); }
        public string ErrorCode { get => _errorCode; set => SetProperty(ref _errorCode, value); }
        public bool IsSnapshot { get => _isSnapshot; set => SetProperty(ref _isSnapshot, value); }
        public bool IsReproduceText { get => _isReproduceText; set => SetProperty(ref _isReproduceText, value); }
        public string ReproduceText { get => _reproduceText; set => SetProperty(ref _reproduceText, value); }
        public bool IsSolutionText { get => _isSolutionText; set => SetProperty(ref _isSolutionText, value); }
        public string SolutionText { get => _solutionText; set => SetProperty(ref _solutionText, value); }
    }
}
