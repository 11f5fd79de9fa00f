using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Garvanex.Infrastructure.Serialization
{
    public static class XmlSerializationExtensions
    {
        public static string SerializeXml<T>(this T value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static T DeserializeXml<T>(this string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}

namespace Garvanex.Infrastructure.Utililities
{
    public static class DictionaryExtensions
    {
        /// <summary>The value under the key, or the type's default when the key is missing.</summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : default(TValue);
        }
    }
}

namespace Garvanex.Infrastructure.Extensions
{
    public static class Tools
    {
        /// <summary>Lets the user pick a folder, starting at the given one; true with the folder when the user chose one.</summary>
        public static bool BrowseForFolder(ref string folder, System.Windows.Forms.IWin32Window owner)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = folder ?? string.Empty, ShowNewFolderButton = true })
            {
                if (dialog.ShowDialog(owner) != System.Windows.Forms.DialogResult.OK)
                    return false;
                folder = dialog.SelectedPath;
                return true;
            }
        }
    }
}

namespace Garvanex.Infrastructure.Bindings
{
    public static class BindingListExtensions
    {
        /// <summary>Replaces the list's content with the items and raises one Reset.</summary>
        public static void Reset<T>(this System.ComponentModel.BindingList<T> list, System.Collections.Generic.IEnumerable<T> items)
        {
            var raise = list.RaiseListChangedEvents;
            list.RaiseListChangedEvents = false;
            try
            {
                list.Clear();
                foreach (var item in items)
                    list.Add(item);
            }
            finally
            {
                list.RaiseListChangedEvents = raise;
            }
            list.ResetBindings();
        }
    }

    public static class Helpers
    {
        /// <summary>Runs the action on the context (the UI thread it was taken on), or at once without one.</summary>
        public static void Post(System.Threading.SynchronizationContext context, System.Action action)
        {
            if (context == null)
                action();
            else
                context.Post(x => action(), null);
        }
    }
}

namespace Garvanex
{
    /// <summary>The framework's pictures. The picture files are not in the repository, so each is a blank placeholder of its size.</summary>
    public static class Images
    {
        public static System.Drawing.Bitmap bg_150_alert => Blank(150);
        public static System.Drawing.Bitmap bg_150_disk => Blank(150);
        public static System.Drawing.Bitmap bg_275_setup => Blank(275);
        public static System.Drawing.Bitmap icon_16_question => Blank(16);
        public static System.Drawing.Bitmap icon_32_backup => Blank(32);
        public static System.Drawing.Bitmap icon_32_directory => Blank(32);
        public static System.Drawing.Bitmap icon_32_licence_agreement => Blank(32);
        public static System.Drawing.Bitmap icon_32_permissions => Blank(32);
        public static System.Drawing.Bitmap icon_32_wizard => Blank(32);

        private static System.Drawing.Bitmap Blank(int size)
        {
            return new System.Drawing.Bitmap(size, size);
        }
    }
}
