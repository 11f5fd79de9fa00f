/*
 * Immutable pair of a ControlPanelModeType value and the text displayed for it. Both are set once
 * in the constructor and exposed through get-only properties.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Avalonia.Media;
using ControlPanel.Common;
using ControlPanel.Common.Items;
using ControlPanel.Common.ViewItems;
using ReactiveUI;
using ControlPanelModeType = ControlPanel.Common.ControlPanelModeType;

namespace ControlPanelEditor.ViewModels
{
    public class ControlPanelModeItem
    {
        public ControlPanelModeItem(ControlPanelModeType mode, string displayName)
        {
            Mode = mode;
            DisplayName = displayName;
        }

        public ControlPanelModeType Mode { get; }

        public string DisplayName { get; }
    }
}
