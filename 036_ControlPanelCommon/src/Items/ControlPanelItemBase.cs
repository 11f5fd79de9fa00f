using System;
using ReactiveUI;

namespace ControlPanel.Common.Items;

/// <summary>
/// One control panel item of the host (a variable, an action or a switch), identified by the
/// resource it belongs to, its id there and its item id.
/// </summary>
public class ControlPanelItemBase : ReactiveObject
{
    private string _title = string.Empty;
    private DateTime? _timeStamp;
    private string _backgroundColor;

    public ControlPanelItemBase(int resourceId, int id, string itemId)
    {
        ResourceId = resourceId;
        Id = id;
        ItemId = itemId;
    }

    public int ResourceId { get; }

    public int Id { get; }

    public string ItemId { get; }

    public string Title
    {
        get => _title;
        set => this.RaiseAndSetIfChanged(ref _title, value);
    }

    /// <summary>
    /// When the value was last updated; null when it never was.
    /// </summary>
    public DateTime? TimeStamp
    {
        get => _timeStamp;
        set => this.RaiseAndSetIfChanged(ref _timeStamp, value);
    }

    /// <summary>
    /// Colour such as "#33FF0000" behind the item; null leaves it transparent.
    /// </summary>
    public string BackgroundColor
    {
        get => _backgroundColor;
        set => this.RaiseAndSetIfChanged(ref _backgroundColor, value);
    }
}
