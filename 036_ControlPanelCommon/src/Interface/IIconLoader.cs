using System.Drawing;

namespace ControlPanel.Common.Interface;

/// <summary>
/// Gives the bitmap of a named icon of the host application, or null when it has none.
/// </summary>
public interface IIconLoader
{
    Bitmap LoadIcon(string icon);
}
