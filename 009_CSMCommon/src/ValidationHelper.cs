/*
 * Decides whether a WPF element subtree is free of validation errors. An element can name another
 * object through the attached ValidationScope property, and IsValid then checks from that object
 * instead. The check walks the logical tree recursively and fails at the first element whose
 * Validation.HasError is set.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CSM.Common
{
    public static class ValidationHelper
    {
        public static readonly DependencyProperty ValidationScopeProperty =
            DependencyProperty.RegisterAttached(
                "ValidationScope",
                typeof (DependencyObject),
                typeof (ValidationHelper),
                new FrameworkPropertyMetadata());

        public static DependencyObject GetValidationScope(DependencyObject obj)
        {
            return (DependencyObject) obj.GetValue(ValidationScopeProperty);
        }

        public static void SetValidationScope(DependencyObject obj, DependencyObject value)
        {
            obj.SetValue(ValidationScopeProperty, value);
        }

        public static bool IsValid(DependencyObject d)
        {
            return InternalIsValid(GetValidationScope(d) ?? d);
        }

        public static bool IsValid(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException();
            var dependencyObject = obj as DependencyObject;
            if (dependencyObject == null)
                throw new ArgumentException("obj must be DependencyObject");
            return IsValid(dependencyObject);
        }
        
        private static bool InternalIsValid(DependencyObject d)
        {
            // LogicalTreeHelper.GetChildren can also yield non-visual content such as strings, so
            // only DependencyObject children are followed. Elements present only in the visual
            // tree are not checked.
            return Validation.GetHasError(d) == false && LogicalTreeHelper.GetChildren(d).OfType<DependencyObject>().All(InternalIsValid);
        }
    }
}
