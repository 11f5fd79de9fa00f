/*
 * Shared base for control panel items. It holds an identity fixed at construction, made of the
 * panel id and the item id, and display state that a view binds to: position index, title,
 * optional time stamp, background brush and icon. Each settable property writes through
 * SetProperty from NotifyPropertyChanged, so bound views are told of changes.
 */
using System;
using System.Windows.Media;
using CSM.Common;

namespace CSM.Application.Components
{
    public class ControlPanelItemBase : NotifyPropertyChanged
    {
        private int _index;
        private string _title;
        private DateTime? _timeStamp;
        private Brush _backgroundBrush;
        private string _icon;

        public ControlPanelItemBase(int controlPanelId, string itemId)
        {
            ControlPanelId = controlPanelId;
            ItemId = itemId;
        }

        /// <summary>
        /// Both ids have getters only and are set once in the constructor, while the other
        /// properties can change at any time.
        /// </summary>
        public string ItemId { get; }
        public int ControlPanelId { get; }

        public int Index
        {
            get => _index;
            set => SetProperty(ref _index, value, nameof(Index));
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value, nameof(Title));
        }

        /// <summary>
        /// Null stands for an item with no time stamp.
        /// </summary>
        public DateTime? TimeStamp
        {
            get => _timeStamp;
            set => SetProperty(ref _timeStamp, value, nameof(TimeStamp));
        }

        public Brush BackgroundBrush
        {
            get => _backgroundBrush;
            set => SetProperty(ref _backgroundBrush, value, nameof(BackgroundBrush));
        }

        public string Icon
        {
            get => _icon;
            set => SetProperty(ref _icon, value, nameof(Icon));
        }
    }
}
