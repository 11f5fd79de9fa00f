/*
 * Two-state control panel item. Setting IsOn raises StateChanged in addition to the property
 * notification, while SetState changes the same field and notifies bindings without raising
 * StateChanged.
 */
using System;

namespace CSM.Application.Components
{
    public class ControlPanelSwitchItem : ControlPanelItemBase
    {
        private bool _isOn;
        private bool _isEnabled;

        public ControlPanelSwitchItem(int controlPanelId, string itemId)
            : base(controlPanelId, itemId)
        {
        }

        public event EventHandler StateChanged;

        public bool IsOn
        {
            get => _isOn;
            set
            {
                // StateChanged is raised only when SetProperty reports a change, so assigning the
                // current value again raises nothing.
                if (SetProperty(ref _isOn, value, nameof(IsOn)))
                {
                    StateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value, nameof(IsEnabled));
        }

        public void SetState(bool isOnState)
        {
            // Goes straight to the backing field, skipping the IsOn setter and therefore its
            // StateChanged event.
            SetProperty(ref _isOn, isOnState, nameof(IsOn));
        }
    }
}
