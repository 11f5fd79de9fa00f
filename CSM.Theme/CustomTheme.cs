using System;
using System.Windows;

namespace CSM.Theme
{
    /// <summary>
    /// The client's colour theme: Initialize puts its brushes into the application's resources,
    /// where views look them up by key, and tells the listeners that the brushes changed.
    /// </summary>
    public static class CustomTheme
    {
        public class ThemeBrushInfo : EventArgs
        {
            public ThemeBrushInfo(string brushName)
            {
                BrushName = brushName;
            }

            public string BrushName { get; }
        }

        private static readonly Uri BrushesUri = new Uri("/CSM.Theme;component/Themes/Brushes.xaml", UriKind.Relative);

        /// <summary>Raised when every brush may have changed.</summary>
        public static event EventHandler ThemeBrushesUpdated;

        /// <summary>Raised when the brush of one resource key changed.</summary>
        public static event EventHandler<ThemeBrushInfo> ThemeBrushUpdated;

        public static void Initialize()
        {
            var application = Application.Current;
            if (application == null)
                return;

            var brushes = (ResourceDictionary)Application.LoadComponent(BrushesUri);
            application.Resources.MergedDictionaries.Add(brushes);
            ThemeBrushesUpdated?.Invoke(null, EventArgs.Empty);
        }
    }
}
