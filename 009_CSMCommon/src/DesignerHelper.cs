/*
 * Tells whether code runs inside a designer by asking WPF's DesignerProperties once with a fresh
 * DependencyObject, then caching the answer for later calls.
 */
using System.ComponentModel;
using System.Windows;

namespace CSM.Common
{
    public static class DesignerHelper
    {
        private static bool? _designMode;

        public static bool IsDesignMode
        {
            get
            {
                if (!_designMode.HasValue)
                {
                    _designMode = DesignerProperties.GetIsInDesignMode(new DependencyObject());
                }
                return _designMode.Value;
            }
        }
    }
}
