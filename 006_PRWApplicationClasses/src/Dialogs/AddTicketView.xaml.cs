using System.Windows.Controls;

namespace PRW.Application.Dialogs
{
    public partial class AddTicketView : UserControl
    {
        public AddTicketView()
        {
            InitializeComponent();
        }
    }
}
