/*
 * Holds a collection of view items together with a shared palette of hex colour strings, and keeps
 * the two in step. Each colour property stores its value, raises a change notice, then writes that
 * value onto every item currently in ViewItems. Items added later are not coloured automatically.
 * ApplyViewItemColors and ApplyViewItemsColors copy the whole palette onto them, and
 * OnViewItemsChanged is the hook derived classes get after the collection is replaced.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ControlPanel.Common.ViewItems;
using ReactiveUI;

namespace ControlPanel.Common.ViewModels;

/// <summary>
/// Базовый класс, содержащий ViewItems и их цвета.
/// </summary>
public abstract class ViewItemsViewModelBase : ViewModelBase
{
    /// <summary>
    /// Starts as an empty collection so the colour setters can enumerate it before any items are
    /// assigned. Those loops would throw if ViewItems were ever set to null.
    /// </summary>
    private ObservableCollection<ViewItemBase> _viewItems = new();
    /// <summary>
    /// These defaults reach an item only through a colour setter or ApplyViewItemColors; creating
    /// the view model does not push them anywhere.
    /// </summary>
    private string _viewItemsBackground = "#FFFFFF";
    private string _viewItemsForeground = "#000000";
    private string _viewItemsTimeStampForeground = "#6E7172";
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

    public ObservableCollection<ViewItemBase> ViewItems
    {
        get => _viewItems;
        set
        {
            this.RaiseAndSetIfChanged(ref _viewItems, value);

            // Runs after every assignment, even when RaiseAndSetIfChanged found the same instance
            // and raised nothing. The new items are not coloured here, so an override is where
            // ApplyViewItemsColors can be called for them.
            OnViewItemsChanged();
        }
    }

    public string ViewItemsBackground
    {
        get => _viewItemsBackground;
        set
        {
            this.RaiseAndSetIfChanged(ref _viewItemsBackground, value);

            // This setter and every colour setter below follow one pattern. The loop sits outside
            // the change check, so it runs even when the value is unchanged. It overwrites any
            // colour set directly on an item, and it reaches only items present in ViewItems at
            // that moment.
            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.Background = _viewItemsBackground;
            }
        }
    }

    public string ViewItemsForeground
    {
        get => _viewItemsForeground;
        set
        {
            this.RaiseAndSetIfChanged(ref _viewItemsForeground, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.Foreground = _viewItemsForeground;
            }
        }
    }

    public string ViewItemsTimeStampForeground
    {
        get => _viewItemsTimeStampForeground;
        set
        {
            this.RaiseAndSetIfChanged(ref _viewItemsTimeStampForeground, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.TimeStampForeground = _viewItemsTimeStampForeground;
            }
        }
    }

    /// <summary>
    /// The toggle group has six colours, pairing a brush with a thumb brush for the plain, checked
    /// and disabled states. Each is pushed independently, so changing one leaves the other five on
    /// the items untouched.
    /// </summary>
    public string ToggleItemBrush
    {
        get => _toggleItemBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _toggleItemBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.ToggleItemBrush = _toggleItemBrush;
            }
        }
    }

    public string ToggleItemCheckedBrush
    {
        get => _toggleItemCheckedBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _toggleItemCheckedBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.ToggleItemCheckedBrush = _toggleItemCheckedBrush;
            }
        }
    }

    public string ToggleItemThumbBrush
    {
        get => _toggleItemThumbBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _toggleItemThumbBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.ToggleItemThumbBrush = _toggleItemThumbBrush;
            }
        }
    }

    public string ToggleItemCheckedThumbBrush
    {
        get => _toggleItemCheckedThumbBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _toggleItemCheckedThumbBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.ToggleItemCheckedThumbBrush = _toggleItemCheckedThumbBrush;
            }
        }
    }

    public string ToggleItemDisabledBrush
    {
        get => _toggleItemDisabledBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _toggleItemDisabledBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.ToggleItemDisabledBrush = _toggleItemDisabledBrush;
            }
        }
    }

    public string ToggleItemDisabledThumbBrush
    {
        get => _toggleItemDisabledThumbBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _toggleItemDisabledThumbBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.ToggleItemDisabledThumbBrush = _toggleItemDisabledThumbBrush;
            }
        }
    }

    /// <summary>
    /// The spinner group has four colours, each pushed on its own like the others.
    /// </summary>
    public string SpinnerButtonBrush
    {
        get => _spinnerButtonBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _spinnerButtonBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.SpinnerButtonBrush = _spinnerButtonBrush;
            }
        }
    }

    public string SpinnerButtonMouseOverBrush
    {
        get => _spinnerButtonMouseOverBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _spinnerButtonMouseOverBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.SpinnerButtonMouseOverBrush = _spinnerButtonMouseOverBrush;
            }
        }
    }

    public string SpinnerButtonSpinnerBrush
    {
        get => _spinnerButtonSpinnerBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _spinnerButtonSpinnerBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.SpinnerButtonSpinnerBrush = _spinnerButtonSpinnerBrush;
            }
        }
    }

    public string SpinnerButtonSpinnerDisabledBrush
    {
        get => _spinnerButtonSpinnerDisabledBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _spinnerButtonSpinnerDisabledBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.SpinnerButtonSpinnerDisabledBrush = _spinnerButtonSpinnerDisabledBrush;
            }
        }
    }

    /// <summary>
    /// The button group has six colours covering the normal, disabled, mouse-over and pressed
    /// looks, plus text colours for normal and disabled.
    /// </summary>
    public string ButtonBrush
    {
        get => _buttonBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _buttonBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.ButtonBrush = _buttonBrush;
            }
        }
    }

    public string ButtonTextBrush
    {
        get => _buttonTextBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _buttonTextBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.ButtonTextBrush = _buttonTextBrush;
            }
        }
    }

    public string ButtonDisabledBrush
    {
        get => _buttonDisabledBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _buttonDisabledBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.ButtonDisabledBrush = _buttonDisabledBrush;
            }
        }
    }

    public string ButtonDisabledTextBrush
    {
        get => _buttonDisabledTextBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _buttonDisabledTextBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.ButtonDisabledTextBrush = _buttonDisabledTextBrush;
            }
        }
    }

    public string ButtonMouseOverBrush
    {
        get => _buttonMouseOverBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _buttonMouseOverBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.ButtonMouseOverBrush = _buttonMouseOverBrush;
            }
        }
    }

    public string ButtonPressedBrush
    {
        get => _buttonPressedBrush;
        set
        {
            this.RaiseAndSetIfChanged(ref _buttonPressedBrush, value);

            foreach (ViewItemBase viewItem in ViewItems)
            {
                viewItem.ButtonPressedBrush = _buttonPressedBrush;
            }
        }
    }

    /// <summary>
    /// Empty by default. It runs synchronously inside the ViewItems setter, after the
    /// property-changed notice has gone out.
    /// </summary>
    public virtual void OnViewItemsChanged()
    {

    }

    /// <summary>
    /// Applies the full palette to each item in list order; an empty list does nothing. It is
    /// needed for items that were not in ViewItems when a colour last changed.
    /// </summary>
    protected void ApplyViewItemsColors(IReadOnlyList<ViewItemBase> viewItems)
    {
        foreach (ViewItemBase viewItem in viewItems)
        {
            ApplyViewItemColors(viewItem);
        }
    }

    /// <summary>
    /// Copies all nineteen palette values onto one item. It reads the current property values
    /// rather than the field defaults, so earlier palette changes carry over. The item need not
    /// belong to ViewItems.
    /// </summary>
    protected void ApplyViewItemColors(ViewItemBase viewItem)
    {
        viewItem.Background = ViewItemsBackground;
        viewItem.Foreground = ViewItemsForeground;
        viewItem.TimeStampForeground = ViewItemsTimeStampForeground;

        viewItem.ToggleItemBrush = ToggleItemBrush;
        viewItem.ToggleItemCheckedBrush = ToggleItemCheckedBrush;
        viewItem.ToggleItemThumbBrush = ToggleItemThumbBrush;
        viewItem.ToggleItemCheckedThumbBrush = ToggleItemCheckedThumbBrush;
        viewItem.ToggleItemDisabledBrush = ToggleItemDisabledBrush;
        viewItem.ToggleItemDisabledThumbBrush = ToggleItemDisabledThumbBrush;

        viewItem.SpinnerButtonBrush = SpinnerButtonBrush;
        viewItem.SpinnerButtonSpinnerBrush = SpinnerButtonSpinnerBrush;
        viewItem.SpinnerButtonMouseOverBrush = SpinnerButtonMouseOverBrush;
        viewItem.SpinnerButtonSpinnerDisabledBrush = SpinnerButtonSpinnerDisabledBrush;

        viewItem.ButtonBrush = ButtonBrush;
        viewItem.ButtonTextBrush = ButtonTextBrush;
        viewItem.ButtonDisabledBrush = ButtonDisabledBrush;
        viewItem.ButtonDisabledTextBrush = ButtonDisabledTextBrush;
        viewItem.ButtonMouseOverBrush = ButtonMouseOverBrush;
        viewItem.ButtonPressedBrush = ButtonPressedBrush;
    }
}
