using System.Windows.Input;
using CSM.Shared.Helpers;
using Microsoft.TeamFoundation.MVVM;
using PRW.Controls;

namespace PRW.Application.Dialogs
{
    /// <summary>Shows what a problem report holds and where it goes, until the user closes it.</summary>
    public class AgreementInfoViewModel : DialogViewModel
    {
        public AgreementInfoViewModel(string title)
        {
            Title = title;
            Text = ProductInformation.Replace(Properties.Resources.DIALOG_TEXT_AgreementInfo);
            CloseCommand = new RelayCommand(() => DialogResult = true);
        }

        public string Text { get; }

        public ICommand CloseCommand { get; }
    }
}
