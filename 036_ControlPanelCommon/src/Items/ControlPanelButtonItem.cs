using System.Windows.Input;
using ReactiveUI;

namespace ControlPanel.Common.Items;

/// <summary>
/// Item that runs an action of the host when its button is pressed.
/// </summary>
public class ControlPanelButtonItem : ControlPanelItemBase
{
    private ICommand _executeCommand;

    public ControlPanelButtonItem(int resourceId, int id, string itemId)
        : base(resourceId, id, itemId)
    {
    }

    public ICommand ExecuteCommand
    {
        get => _executeCommand;
        set => this.RaiseAndSetIfChanged(ref _executeCommand, value);
    }
}
