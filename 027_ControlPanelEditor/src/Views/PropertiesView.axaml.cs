/*
 * Avalonia user control whose constructor loads its layout from the paired markup.
 */
using Avalonia.Controls;

namespace ControlPanelEditor.Views
{
    public partial class PropertiesView : UserControl
    {
        public PropertiesView()
        {
            this.InitializeComponent();
        }
    }
}
