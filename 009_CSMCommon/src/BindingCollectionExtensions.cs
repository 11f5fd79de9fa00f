/*
 * Runs the action on each item of a BindingCollection in enumeration order.
 */
using System;

namespace CSM.Common
{
    public static class BindingCollectionExtensions
    {
        public static void ForEach<T>(this BindingCollection<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }
    }
}
