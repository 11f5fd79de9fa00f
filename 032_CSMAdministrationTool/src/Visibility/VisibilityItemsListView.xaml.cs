/*
 * Code-behind for the list view of visibility items; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace CSM.AdministrationTool.Visibility
{
    public partial class VisibilityItemsListView : UserControl
    {
        public VisibilityItemsListView()
        {
            InitializeComponent();
        }
    }
}
