/*
 * Every property goes through SetProperty of NotifyPropertyChanged, so views bound to it see
 * changes.
 */
using CSM.Common;

namespace CSM.Controls.MVVM
{
    /// <summary>Base of the client's view-models: change notification, a name, title, description and icon.</summary>
    public class ViewModel : NotifyPropertyChanged
    {
        private string _name;
        private string _title;
        private string _description;
        private string _icon;
        /// <summary>
        /// Starts true, so a view-model counts as available unless set otherwise.
        /// </summary>
        private bool _isAvailable = true;

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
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

        public string Icon
        {
            get => _icon;
            set => SetProperty(ref _icon, value);
        }

        public bool IsAvailable
        {
            get => _isAvailable;
            set => SetProperty(ref _isAvailable, value);
        }
    }
}
