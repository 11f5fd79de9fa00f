/*
 * Control panel item adding a text value and two flags, IsOnState and HasOnOffState, each raising
 * a change notification through SetProperty. Nothing here ties the two flags together, so callers
 * and views decide how they combine.
 */
namespace CSM.Application.Components
{
    public class ControlPanelTextItem : ControlPanelItemBase
    {
        private string _textValue;
        private bool _isOnState;
        private bool _hasOnOffState;

        public ControlPanelTextItem(int controlPanelId, string itemId)
            : base(controlPanelId, itemId)
        {
        }

        public string TextValue
        {
            get => _textValue;
            set => SetProperty(ref _textValue, value, nameof(TextValue));
        }

        public bool IsOnState
        {
            get => _isOnState;
            set => SetProperty(ref _isOnState, value, nameof(IsOnState));
        }

        public bool HasOnOffState
        {
            get => _hasOnOffState;
            set => SetProperty(ref _hasOnOffState, value, nameof(HasOnOffState));
        }
    }
}
