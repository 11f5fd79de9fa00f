/*
 * A named grouping node whose only state is the title it receives.
 */
using CSM.Controls.MVVM;

namespace CSM.AdministrationTool.Visibility
{
    public class VisibilityGroupViewModel : ViewModel
    {
        public VisibilityGroupViewModel(string title)
        {
            Title = title;
        }
    }
}
