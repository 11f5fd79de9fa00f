using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using CSM.Common;
using PRW.Application.Classes;

namespace PRW.Application
{
    /// <summary>
    /// The problem-report wizard's main view-model as the steps see it: the user's agreement and
    /// contact details, the problem descriptions, and the step status. The wizard program
    /// (not in this repository) derives from it and does the sending and saving.
    /// </summary>
    public abstract class WizardViewModel : NotifyPropertyChanged
    {
        private bool _isAgree;
        private string _userName;
        private string _eMail;
        private StepStatus _status;

        public bool IsAgree
        {
            get => _isAgree;
            set => SetProperty(ref _isAgree, value);
        }

        public string UserName
        {
            get => _userName;
            set => SetProperty(ref _userName, value);
        }

        public string EMail
        {
            get => _eMail;
            set
            {
                if (SetProperty(ref _eMail, value))
                    RaisePropertyChanged(nameof(IsValidEmail));
            }
        }

        public bool IsValidEmail => !string.IsNullOrWhiteSpace(EMail) && Regex.IsMatch(EMail.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public ObservableCollection<ProblemDescription> ProblemsDescription { get; } = new ObservableCollection<ProblemDescription>();

        /// <summary>The status of the current step.</summary>
        public StepStatus Status
        {
            get => _status;
            private set => SetProperty(ref _status, value);
        }

        public void SetStatus(StepStatus status)
        {
            Status = status;
        }

        /// <summary>Sends the report again after a failed attempt.</summary>
        public abstract void TryAgain();

        /// <summary>Saves the report to a file the user picks, instead of sending it.</summary>
        public abstract void SaveReportToFile();
    }
}
