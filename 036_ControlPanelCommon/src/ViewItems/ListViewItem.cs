/*
 * Defines a list-style view item that adds only a fixed border thickness of 2 on every side, and
 * otherwise leaves construction and view refresh to the base class.
 */
using System.Collections.ObjectModel;
using Avalonia;
using ControlPanel.Common.Interface;
using ControlPanel.Common.Items;
using ControlPanel.Common.ViewModels;

namespace ControlPanel.Common.ViewItems;

public class ListViewItem : ViewItemBase
{
    public static readonly int BorderThicknessSize = 2;
    public static readonly Thickness BorderThickness = new Thickness(BorderThicknessSize);

    public ListViewItem(ViewItemType type, string title, ObservableCollection<ControlPanelItemBase> items, string icon, IIconLoader iconLoader)
        : base(type, title, items, icon, iconLoader)
    {
        
    }

    public override void UpdateView()
    {
        // Nothing list-specific is rebuilt on refresh; this only delegates to the base refresh.
        base.UpdateView();
    }
}
