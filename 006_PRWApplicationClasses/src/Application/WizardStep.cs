using CSM.Common;

namespace PRW.Application
{
    /// <summary>
    /// One step of the problem-report wizard: its number, texts and icon, and whether the wizard
    /// may go back or on from it.
    /// </summary>
    public abstract class WizardStep : NotifyPropertyChanged
    {
        private string _header;
        private string _title;
        private string _description;
        private string _stepIcon;

        protected WizardStep(WizardViewModel mainViewModel, string title, string description)
        {
            MainViewModel = mainViewModel;
            _title = title;
            _description = description;
        }

        public WizardViewModel MainViewModel { get; }

        public int StepNumber { get; protected set; }

        public string Header
        {
            get => _header;
            set => SetProperty(ref _header, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public string StepIcon
        {
            get => _stepIcon;
            set => SetProperty(ref _stepIcon, value);
        }

        public virtual bool IsAllowBackStep => true;

        public virtual bool IsAllowNextStep => true;

        /// <summary>Whether the step is listed in the wizard's step list.</summary>
        public virtual bool IsVisual => true;
    }
}
