using System.Collections.ObjectModel;
using System.Linq;
using ControlPanel.Common.Interface;
using ControlPanel.Common.Items;
using ControlPanel.Common.ViewModels;
using ReactiveUI;

namespace ControlPanel.Common.ViewItems;

/// <summary>
/// One entry of a control panel, a list row or a tile: its title, icon and the control panel
/// items it shows, with the theme colours the views bind to (kept as strings such as "#FFFFFF").
/// </summary>
public class ViewItemBase : ViewModelBase
{
    private ViewItemType _type;
    private string _title;
    private string _icon;
    private string _itemTitle = string.Empty;
    private bool _isInvalid;

    // Theme colours start as ViewItemsViewModelBase's defaults, so an item shows before a theme
    // is applied to it.

    private string _background = "#FFFFFF";
    private string _foreground = "#000000";
    private string _timeStampForeground = "#6E7172";
    private string _toggleItemBrush = "#4A4D4F";
    private string _toggleItemCheckedBrush = "#008395";
    private string _toggleItemThumbBrush = "#CCCCCC";
    private string _toggleItemCheckedThumbBrush = "#FFFFFF";
    private string _toggleItemDisabledBrush = "#CCCCCC";
    private string _toggleItemDisabledThumbBrush = "#303030";
    private string _spinnerButtonBrush = "#CCCCCC";
    private string _spinnerButtonMouseOverBrush = "#c6d42a";
    private string _spinnerButtonSpinnerBrush = "#FFFF00";
    private string _spinnerButtonSpinnerDisabledBrush = "#6E7172";
    private string _buttonBrush = "#4A4D4F";
    private string _buttonTextBrush = "#CCCCCC";
    private string _buttonDisabledBrush = "#3E4143";
    private string _buttonDisabledTextBrush = "#6E7172";
    private string _buttonMouseOverBrush = "#626566";
    private string _buttonPressedBrush = "#1A628C";

    public ViewItemBase(ViewItemType type, string title, ObservableCollection<ControlPanelItemBase> items, string icon, IIconLoader iconLoader)
    {
        _type = type;
        _title = title;
        Items = items ?? new ObservableCollection<ControlPanelItemBase>();
        _icon = icon;
        IconLoader = iconLoader;

        Items.CollectionChanged += (_, _) => this.RaisePropertyChanged(nameof(Item));
    }

    public ViewItemType Type
    {
        get => _type;
        set => this.RaiseAndSetIfChanged(ref _type, value);
    }

    public string Title
    {
        get => _title;
        set => this.RaiseAndSetIfChanged(ref _title, value);
    }

    /// <summary>
    /// Name of the icon, which IconLoader turns into a bitmap.
    /// </summary>
    public string Icon
    {
        get => _icon;
        set => this.RaiseAndSetIfChanged(ref _icon, value);
    }

    public IIconLoader IconLoader { get; }

    public ObservableCollection<ControlPanelItemBase> Items { get; }

    /// <summary>
    /// The first item, the one a row or tile shows; null when there is none.
    /// </summary>
    public ControlPanelItemBase Item => Items.FirstOrDefault();

    /// <summary>
    /// Title of the item itself, as the host names it, beside the entry's own Title.
    /// </summary>
    public string ItemTitle
    {
        get => _itemTitle;
        set => this.RaiseAndSetIfChanged(ref _itemTitle, value);
    }

    /// <summary>
    /// Set when an item of this entry no longer exists in the host.
    /// </summary>
    public bool IsInvalid
    {
        get => _isInvalid;
        set => this.RaiseAndSetIfChanged(ref _isInvalid, value);
    }

    /// <summary>
    /// An entry shows one item; a kind that shows several overrides this.
    /// </summary>
    public virtual bool CanHasMultipleItems => false;

    public string Background { get => _background; set => this.RaiseAndSetIfChanged(ref _background, value); }
    public string Foreground { get => _foreground; set => this.RaiseAndSetIfChanged(ref _foreground, value); }
    public string TimeStampForeground { get => _timeStampForeground; set => this.RaiseAndSetIfChanged(ref _timeStampForeground, value); }

    public string ToggleItemBrush { get => _toggleItemBrush; set => this.RaiseAndSetIfChanged(ref _toggleItemBrush, value); }
    public string ToggleItemCheckedBrush { get => _toggleItemCheckedBrush; set => this.RaiseAndSetIfChanged(ref _toggleItemCheckedBrush, value); }
    public string ToggleItemThumbBrush { get => _toggleItemThumbBrush; set => this.RaiseAndSetIfChanged(ref _toggleItemThumbBrush, value); }
    public string ToggleItemCheckedThumbBrush { get => _toggleItemCheckedThumbBrush; set => this.RaiseAndSetIfChanged(ref _toggleItemCheckedThumbBrush, value); }
    public string ToggleItemDisabledBrush { get => _toggleItemDisabledBrush; set => this.RaiseAndSetIfChanged(ref _toggleItemDisabledBrush, value); }
    public string ToggleItemDisabledThumbBrush { get => _toggleItemDisabledThumbBrush; set => this.RaiseAndSetIfChanged(ref _toggleItemDisabledThumbBrush, value); }

    public string SpinnerButtonBrush { get => _spinnerButtonBrush; set => this.RaiseAndSetIfChanged(ref _spinnerButtonBrush, value); }
    public string SpinnerButtonMouseOverBrush { get => _spinnerButtonMouseOverBrush; set => this.RaiseAndSetIfChanged(ref _spinnerButtonMouseOverBrush, value); }
    public string SpinnerButtonSpinnerBrush { get => _spinnerButtonSpinnerBrush; set => this.RaiseAndSetIfChanged(ref _spinnerButtonSpinnerBrush, value); }
    public string SpinnerButtonSpinnerDisabledBrush { get => _spinnerButtonSpinnerDisabledBrush; set => this.RaiseAndSetIfChanged(ref _spinnerButtonSpinnerDisabledBrush, value); }

    public string ButtonBrush { get => _buttonBrush; set => this.RaiseAndSetIfChanged(ref _buttonBrush, value); }
    public string ButtonTextBrush { get => _buttonTextBrush; set => this.RaiseAndSetIfChanged(ref _buttonTextBrush, value); }
    public string ButtonDisabledBrush { get => _buttonDisabledBrush; set => this.RaiseAndSetIfChanged(ref _buttonDisabledBrush, value); }
    public string ButtonDisabledTextBrush { get => _buttonDisabledTextBrush; set => this.RaiseAndSetIfChanged(ref _buttonDisabledTextBrush, value); }
    public string ButtonMouseOverBrush { get => _buttonMouseOverBrush; set => this.RaiseAndSetIfChanged(ref _buttonMouseOverBrush, value); }
    public string ButtonPressedBrush { get => _buttonPressedBrush; set => this.RaiseAndSetIfChanged(ref _buttonPressedBrush, value); }

    /// <summary>
    /// Tells the views that the items changed, so that what shows the first item is redrawn.
    /// </summary>
    public virtual void UpdateView()
    {
        this.RaisePropertyChanged(nameof(Item));
    }
}
