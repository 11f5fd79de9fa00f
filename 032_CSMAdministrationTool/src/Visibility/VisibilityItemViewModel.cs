/*
 * Stands for one overlay type in the visibility list, holding its group, icon, texts and chosen
 * visibility mode, and raises VisibilityModeChanged when the mode changes.
 */
using CSM.Controls.MVVM;
using System;
using System.Windows.Controls;
using CSM.Shared.Visibility;

namespace CSM.AdministrationTool.Visibility
{
    public class VisibilityItemViewModel : ViewModel
    {
        private OverlayVisibilityMode _visibilityMode;

        public VisibilityItemViewModel(OverlayType type, VisibilityGroupViewModel group, string icon, string title, string description)
            : base()
        {
            // Name is the text of the OverlayType enum member.
            Name = type.ToString();
            Type = type;
            Group = group;
            Icon = icon;
            Title = title;
            Description = description;
        }

        public OverlayType Type { get; private set; }
        public VisibilityGroupViewModel Group { get; private set; }

        public OverlayVisibilityMode VisibilityMode
        {
            get { return _visibilityMode; }
            set
            {
                // Listeners hear only real changes: setting the current mode again returns before
                // the event is raised.
                if (!SetProperty(ref _visibilityMode, value))
                    return;

                OnVisibilityModeChanged();
            }
        }

        public event EventHandler VisibilityModeChanged;

        private void OnVisibilityModeChanged()
        {
            if (VisibilityModeChanged != null)
                VisibilityModeChanged(this, EventArgs.Empty);
        }
    }
}
