using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ControlPanels.Managed;

namespace ControlPanelEditorIntegration.Interface
{
    /// <summary>
    /// What the editor needs from the application that hosts it: the items that can be put on a
    /// panel, their current values, its icons and its dialogs.
    /// </summary>
    public interface IExternalApp
    {
        /// <summary>
        /// The bitmap of one of the host's icons, or null when it has none of that name.
        /// </summary>
        Bitmap LoadIcon(string icon);

        /// <summary>
        /// Every item the host has now, by item id.
        /// </summary>
        Task<IDictionary<string, ControlPanelItem>> GetItemsAsync();

        /// <summary>
        /// The current value of each item that has one, by item id.
        /// </summary>
        IDictionary<string, ControlPanelItemValue> GetItemsValues();

        /// <summary>
        /// Lets the user pick items to add; null or empty when cancelled.
        /// </summary>
        ControlPanelItem[] SelectControlPanelItems();

        /// <summary>
        /// Lets the user pick one item, starting from the item given (or none); null when cancelled.
        /// </summary>
        ControlPanelItem SelectControlPanelItem(string itemId);

        /// <summary>
        /// Lets the user pick an icon; false when cancelled.
        /// </summary>
        bool OpenSelectIconDialog(ref string icon);

        /// <summary>
        /// Asks the user a yes/no question; questionId lets the host remember a "don't ask again".
        /// The token closes the question when the editor goes away.
        /// </summary>
        bool ShowConfirmation(string question, string info, string caption, MessageBoxIcon icon, string questionId, CancellationToken cancellationToken);
    }
}
