using System.Windows.Controls;

namespace PRW.Application.Dialogs
{
    public partial class AgreementInfoView : UserControl
    {
        public AgreementInfoView()
        {
            InitializeComponent();
        }
    }
}
