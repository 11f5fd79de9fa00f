/*
 * Holds the editable properties of one item: its view type, title, icon and items text. The three
 * string properties start empty and raise ReactiveUI change notifications. ViewType is a plain
 * property that raises none.
 */
using System;
using ControlPanel.Common;
using ControlPanel.Common.Items;
using ControlPanel.Common.ViewItems;
using ReactiveUI;

namespace ControlPanelEditor.ViewModels
{
    public class ItemPropertiesData : ReactiveObject
    {
        public ViewItemType ViewType { get; set; }

        public event EventHandler<string> TitleChanged;

        public string Items
        {
            get => _items;
            set => this.RaiseAndSetIfChanged(ref _items, value);
        }

        public string Title
        {
            get => _title;
            set
            {
                // This check runs before RaiseAndSetIfChanged so that assigning the same title
                // again neither notifies nor fires TitleChanged.
                if (_title != value)
                {
                    this.RaiseAndSetIfChanged(ref _title, value);
                    // Fires after the field is updated, so handlers receive the new title.
                    TitleChanged?.Invoke(this, _title);
                }
            }
        }

        public string Icon
        {
            get => _icon;
            set => this.RaiseAndSetIfChanged(ref _icon, value);
        }

        private string _title = string.Empty;

        private string _icon = string.Empty;

        private string _items = string.Empty;
    }
}
