using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.TeamFoundation.MVVM;
using PRW.Application.Classes;
using PRW.Controls;

namespace PRW.Application.Dialogs
{
    /// <summary>Adds a problem description that refers to an existing support ticket.</summary>
    public class AddTicketViewModel : DialogViewModel
    {
        private readonly ObservableCollection<ProblemDescription> _problemsDescription;
        private string _ticketNumber;
        private string _message;

        public AddTicketViewModel(ObservableCollection<ProblemDescription> problemsDescription)
        {
            _problemsDescription = problemsDescription;
            Title = Properties.Resources.DIALOG_TITLE_AddTicket;
            AddCommand = new RelayCommand(OnAdd, _ => !string.IsNullOrWhiteSpace(TicketNumber));
            CancelCommand = new RelayCommand(() => DialogResult = false);
        }

        public string TicketNumber
        {
            get => _ticketNumber;
            set => SetProperty(ref _ticketNumber, value);
        }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public ICommand AddCommand { get; }

        public ICommand CancelCommand { get; }

        private void OnAdd(object parameter)
        {
            _problemsDescription.Add(new ProblemDescription { ErrorCode = TicketNumber.Trim(), Message = Message });
            DialogResult = true;
        }
    }
}
