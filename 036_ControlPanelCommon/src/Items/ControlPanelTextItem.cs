using ReactiveUI;

namespace ControlPanel.Common.Items;

/// <summary>
/// Item that shows a value as text, with an on/off indicator when the value has such a state.
/// </summary>
public class ControlPanelTextItem : ControlPanelItemBase
{
    private string _textValue = string.Empty;
    private bool _isOnState;
    private bool _hasOnOffState;

    public ControlPanelTextItem(int resourceId, int id, string itemId)
        : base(resourceId, id, itemId)
    {
    }

    public string TextValue
    {
        get => _textValue;
        set => this.RaiseAndSetIfChanged(ref _textValue, value);
    }

    public bool IsOnState
    {
        get => _isOnState;
        set => this.RaiseAndSetIfChanged(ref _isOnState, value);
    }

    public bool HasOnOffState
    {
        get => _hasOnOffState;
        set => this.RaiseAndSetIfChanged(ref _hasOnOffState, value);
    }
}
