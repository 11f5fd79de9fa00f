using System.Windows.Controls;

namespace CSM.Application.Components
{
    /// <summary>
    /// Interaction logic for DatabaseQueryView.xaml.
    /// </summary>
    public partial class DatabaseQueryView : UserControl
    {
        public DatabaseQueryView()
        {
            InitializeComponent();
        }
    }
}
