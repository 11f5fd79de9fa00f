using CSM.Common;

namespace PRW.Controls
{
    /// <summary>The view-model of a wizard dialog; setting DialogResult closes the dialog that shows it.</summary>
    public class DialogViewModel : NotifyPropertyChanged
    {
        private string _title;
        private bool? _dialogResult;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public bool? DialogResult
        {
            get => _dialogResult;
            set => SetProperty(ref _dialogResult, value);
        }
    }
}
