/*
 * Lets XAML add or remove a behavior of type TBehavior through a boolean attached property.
 * Setting IsAttached on an element triggers AttachableBehaviorHelper, which edits that element's
 * behavior collection.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace CSM.Common
{
    public class AttachableBehavior<TDependencyObject, TBehavior> : Behavior<TDependencyObject> where TDependencyObject : DependencyObject where TBehavior: Behavior<TDependencyObject>, new()
    {
        /// <summary>
        /// Registered with the closed generic type as owner, so each TDependencyObject and
        /// TBehavior pair gets its own IsAttached property, defaulting to false.
        /// </summary>
        public static DependencyProperty IsAttachedProperty =
            DependencyProperty.RegisterAttached("IsAttached", typeof(bool), typeof(AttachableBehavior<TDependencyObject, TBehavior>), new FrameworkPropertyMetadata(false, AttachableBehaviorHelper<TDependencyObject, TBehavior>.OnIsAttachedChanged));

        public static bool GetIsAttached(TDependencyObject obj)
        {
            return (bool)obj.GetValue(IsAttachedProperty);
        }

        public static void SetIsAttached(TDependencyObject obj, bool value)
        {
            obj.SetValue(IsAttachedProperty, value);
        }

        public bool IsAttached
        {
            get => (bool)GetValue(IsAttachedProperty);
            set => SetValue(IsAttachedProperty, value);
        }
    }
}
