using ReactiveUI;

namespace ControlPanel.Common.Items;

/// <summary>
/// Item with an on/off switch. IsOn is what the user toggles; SetState takes the state reported
/// by the host.
/// </summary>
public class ControlPanelSwitchItem : ControlPanelItemBase
{
    private bool _isOn;
    private bool _isEnabled = true;

    public ControlPanelSwitchItem(int resourceId, int id, string itemId)
        : base(resourceId, id, itemId)
    {
    }

    public bool IsOn
    {
        get => _isOn;
        set => this.RaiseAndSetIfChanged(ref _isOn, value);
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set => this.RaiseAndSetIfChanged(ref _isEnabled, value);
    }

    public void SetState(bool isOn)
    {
        IsOn = isOn;
    }
}
