/*
 * Control panel item whose only addition to the shared base properties is a command to run.
 */
using System.Windows.Input;

namespace CSM.Application.Components
{
    public class ControlPanelButtonItem : ControlPanelItemBase
    {
        public ControlPanelButtonItem(int controlPanelId, string itemId)
            : base(controlPanelId, itemId)
        {
        }

        public ICommand ExecuteCommand { get; set; }
    }
}
