/*
 * Enumerates and searches the visual-tree descendants of a WPF element. GetChildren lists direct
 * children, and GetAllChildren yields every descendant in depth-first pre-order. FindChild returns
 * the first match of a type and optional predicate. FindAllChildren collects all matches into one
 * shared list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace CSM.Common
{
    public static class VisualTreeHelperEx
    {
        public static IEnumerable<DependencyObject> GetChildren(DependencyObject parent)
        {
            // These are yielded lazily, so the child count is read when enumeration starts, not
            // when the method is called.
            var children = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < children; i++)
                yield return VisualTreeHelper.GetChild(parent, i);
        }

        public static IEnumerable<DependencyObject> GetAllChildren(DependencyObject parent)
        {
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            if (parent == null)
            {
                yield break;
            }

            var count = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                yield return child;

                foreach (var childOfChild in GetAllChildren(child))
                {
                    yield return childOfChild;
                }
            }
        }

        /// <summary>
        /// Direct children are tested before any grandchild, but deeper levels are then searched
        /// child by child. So a match three levels under the first child wins over one two levels
        /// under the second.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, System.Func<T, bool> comparer = null) where T : DependencyObject
        {
            // breadth-first search
            foreach (var child in GetChildren(parent))
            {
                var result = child as T;
                if (result != null)
                {
                    if (comparer == null || comparer(result))
                        return result;
                }
            }
            // depth-first search
            foreach (var child in GetChildren(parent))
            {
                var result = FindChild(child, comparer);
                if (result != null)
                    return result;
            }
            return null;
        }

        public static List<T> FindAllChildren<T>(DependencyObject parent, bool deepSearch = true) where T : DependencyObject
        {
            var result = new List<T>();
            FindAllChildren(parent, result, deepSearch);
            return result;
        }

        private static void FindAllChildren<T>(DependencyObject parent, List<T> result, bool deepSearch = true)
            where T : DependencyObject
        {
            if (result == null)
                throw new System.ArgumentNullException();

            foreach (var child in GetChildren(parent))
            {
                var tChild = child as T;
                if (tChild != null)
                {
                    result.Add(tChild);
                    // With deepSearch false, descent stops below a match but continues through
                    // non-matching children, so a Border inside a Grid is still searched.
                    if (!deepSearch)
                        continue;
                }
                FindAllChildren(child, result, deepSearch);
            }
        }
    }
}
