/*
 * Turns lambda expressions into property metadata or names, and wraps reflection for reading and
 * writing members. GetPropertyInfo requires a member-access body that names a property of TSource
 * or of a base class, and the two-parameter name, accessor and mutator helpers build on it.
 * GetExpressionValue, SetExpressionValue and the object-returning GetPropertyName cast the body
 * without those checks. The private-member helpers look members up by name and throw
 * ArgumentException when nothing matches.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using JetBrains.Annotations;

namespace CSM.Common
{
    public static class ReflectionHelpers
    {
        [NotNull]
        public static PropertyInfo GetPropertyInfo<TSource, TValue>([NotNull] Expression<Func<TSource, TValue>> propertyLambda)
        {
            var sourceType = typeof(TSource);
            // A lambda such as x => x.Name has a MemberExpression body, while a call such as x =>
            // x.ToString() does not and is rejected here.
            var propertyExpression = propertyLambda.Body as MemberExpression;
            if (propertyExpression == null)
                throw new ArgumentException(string.Format(
                    "Expression '{0}' refers to a method, not a property.", 
                    propertyLambda));

            // A field access is also a MemberExpression, so the member's kind must be checked
            // separately.
            var propInfo = propertyExpression.Member as PropertyInfo;
            if (propInfo == null)
                throw new ArgumentException(string.Format(
                    "Expression '{0}' refers to a field, not a property.",
                    propertyLambda));

            // This accepts TSource itself or a subclass of the property's reflected type. A lambda
            // reading a captured object of an unrelated type fails here.
            if (sourceType != propInfo.ReflectedType && 
                !sourceType.IsSubclassOf(propInfo.ReflectedType))
                throw new ArgumentException(string.Format(
                    "Expresion '{0}' refers to a property that is not from type {1}.",
                    propertyLambda, sourceType));

            return propInfo;
        }

        /// <summary>
        /// The source argument is never read; it only lets the compiler infer TSource from an
        /// instance.
        /// </summary>
        [NotNull]
        public static string GetPropertyName<TSource, TValue>(
            [UsedImplicitly] TSource source, 
            [NotNull] Expression<Func<TSource, TValue>> propertyLambda)
        {
            return GetPropertyInfo(propertyLambda).Name;
        }

        [NotNull]
        public static string GetPropertyName<TSource, TValue>([NotNull] Expression<Func<TSource, TValue>> propertyLambda)
        {
            return GetPropertyInfo(propertyLambda).Name;
        }

        /// <summary>
        /// Returns the name of the property referenced by a parameterless lambda.
        /// </summary>
        /// <example>ReflectionHelpers.GetPropertyName(() => source.Property);</example>
        /// <param name="propertyLambda">LINQ expression which takes the property as input parameter</param>
        /// <returns>Name of the property in the LINQ expression</returns>
        [NotNull]
        public static string GetPropertyName<TValue>([NotNull] Expression<Func<TValue>> propertyLambda)
        {
            var propInfo = propertyLambda.Body as MemberExpression;
            if (propInfo == null)
                throw new ArgumentException(string.Format(
                    "Expression '{0}' refers to a method, not a property.",
                    propertyLambda));

            var property = propInfo.Member as PropertyInfo;
            if (property == null)
                throw new ArgumentException(string.Format(
                    "Expression '{0}' refers to a field, not a property.",
                    propertyLambda));

            return property.Name;
        }

        [NotNull]
        public static string GetPropertyName<TObject>([NotNull] Expression<Func<TObject, object>> exp)
        {
            var body = exp.Body;
            // Boxing a value-type property to object wraps the member access in a Convert node.
            // That wrapper is peeled off here, and any other unary node is rejected.
            var ubody = body as UnaryExpression;
            if (ubody != null)
            {
                if (ubody.NodeType != ExpressionType.Convert)
                    throw new ArgumentException("Invalid property expression.", "exp");

                body = ubody.Operand;
            }

            // The member is not checked to be a property, so a field name is returned too. A body
            // that is not a member access fails this cast with InvalidCastException.
            return ((MemberExpression)body).Member.Name;
        }

        public static Action<TObject, TProperty> GetPropertyMutator<TObject, TProperty>(
            [NotNull] Expression<Func<TObject, TProperty>> propertyLambda, 
            bool nonPublic = false)
        {
            var propertyInfo = GetPropertyInfo(propertyLambda);
            // If no setter is visible under nonPublic, GetSetMethod returns null. The failure then
            // only appears when the returned delegate is called.
            var setMethod = propertyInfo.GetSetMethod(nonPublic);
            return (o, p) => setMethod.Invoke(o, new object[] { p });
        }

        public static Func<TObject, TProperty> GetPropertyAccessor<TObject, TProperty>(
            [NotNull] Expression<Func<TObject, TProperty>> propertyLambda, 
            bool nonPublic = false)
        {
            var propertyInfo = GetPropertyInfo(propertyLambda);
            var getMethod = propertyInfo.GetGetMethod(nonPublic);
            return o => (TProperty)getMethod.Invoke(o, null);
        }

        public static TValue GetExpressionValue<TObject, TValue>(
            TObject obj,
            [NotNull] Expression<Func<TObject, TValue>> exp)
        {
            // The body must be a direct property access; otherwise this cast throws
            // InvalidCastException.
            var propInfo = (PropertyInfo)((MemberExpression)exp.Body).Member;
            return (TValue)propInfo.GetValue(obj);
        }

        public static void SetExpressionValue<TObject, TValue>(
            TObject obj, 
            [NotNull] Expression<Func<TObject, TValue>> exp, 
            TValue value)
        {
            var propInfo = (PropertyInfo)((MemberExpression)exp.Body).Member;
            propInfo.SetValue(obj, value);
        }
        
        public static void SetPrivateField(object obj, string name, object value)
        {
            // Only non-public instance fields of the runtime type are searched. A private field
            // declared in a base class is not returned, so this throws.
            var field = obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            if (field == null)
                throw new ArgumentException();
            field.SetValue(obj, value);
        }

        public static object GetPrivateField(object obj, string name)
        {
            var field = obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            if (field == null)
                throw new ArgumentException();
            return field.GetValue(obj);
        }

        public static MethodInfo GetPrivateMethod(Type type, string name, BindingFlags flags = BindingFlags.Default)
        {
            // The default flags add nothing, so only non-public instance methods match unless the
            // caller adds, for example, Static. GetMethod throws AmbiguousMatchException when
            // overloads share the name.
            var method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | flags);
            if (method == null)
                throw new ArgumentException();
            return method;
        }

        public static MethodInfo GetPrivateMethod(object obj, string name, BindingFlags flags = BindingFlags.Default)
        {
            if (obj == null)
                throw new ArgumentNullException();
            return GetPrivateMethod(obj.GetType(), name, flags);
        }
    }
}
