using System;

namespace CSM.Common
{
    /// <summary>An item that a DataNode shows in a tree: its text, name, expanded and visual state.</summary>
    public interface IDataNodeItem
    {
        event EventHandler NodeTextChanged;
        event EventHandler IsNodeVisualChanged;

        bool IsNodeExpanded { get; set; }
        bool IsNodeVisual { get; }
        bool CanChangeNodeText { get; }
        bool CanChangeIsNodeVisual { get; }

        string GetNodeText();
        string GetNodeName();
    }
}
