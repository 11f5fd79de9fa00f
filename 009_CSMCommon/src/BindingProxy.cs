/*
 * A Freezable that carries one object in its Data property. Freezable instances held in resources
 * pick up the inheritance context, so bindings set on Data can be reached through the resource
 * from elements outside the visual tree.
 */
using System.Windows;

namespace CSM.Common
{
    public class BindingProxy : Freezable
    {
        #region Dependency properties
        public static readonly DependencyProperty DataProperty =
             DependencyProperty.Register(nameof(Data), typeof(object), typeof(BindingProxy), new UIPropertyMetadata(OnDataChanged));

        private static void OnDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public object Data
        {
            get => GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        #endregion

        #region Freezable

        /// <summary>
        /// Implements Freezable.CreateInstanceCore.
        /// </summary>
        /// <returns>The new Instance.</returns>
        protected override Freezable CreateInstanceCore()
        {
            // Returns a fresh, empty instance; Freezable's cloning copies the property values onto
            // it.
            return new BindingProxy();
        }

        #endregion
    }
}
