/*
 * Property-changed callback for IsAttached that swaps a TBehavior instance in or out of the
 * element's Interaction behaviors.
 */
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using CSM.Common.Extensions;

namespace CSM.Common
{
    public static class AttachableBehaviorHelper<TDependencyObject, TBehavior> where TDependencyObject : DependencyObject where TBehavior : Behavior<TDependencyObject>, new()
    {
        public static void OnIsAttachedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behaviors = Interaction.GetBehaviors(d);

            // Matches the exact runtime type, so subclasses of TBehavior are not touched; the old
            // instance goes before a new one is added, so turning it on doesn't leave two side by
            // side.
            var item = behaviors.FirstOrDefault(b => b.GetType() == typeof(TBehavior));
            if (item != null)
                behaviors.Remove(item);

            if (e.NewValue.ToBoolean())
                behaviors.Add(new TBehavior());
        }
    }
}
