/*
 * Reads member names, property descriptors, default values and attributes out of lambda
 * expressions and reflection, and gets or sets values along dot-separated property paths. The
 * expression helpers cast the lambda body to a member access, some first unwrapping one conversion
 * node, so they throw when the lambda is anything else. GetValue and SetValue take one path
 * segment at a time and recurse on the rest, looking each segment up as a public property of the
 * current object's runtime type.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.ComponentModel;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PropertyPathHelper
    {
        private static readonly char[] PathSeparators = new char[] { '.' };

        public static PropertyDescriptor GetPropertyDescriptor<TSource, TProperty>(
          TSource source,
          Expression<Func<TSource, TProperty>> expression)
        {
            // The source argument is not read; the descriptor is found by name among the
            // properties of the member's declaring type, and the direct cast throws
            // InvalidCastException if the body is not a bare member access.
            MemberExpression memberExpression = (MemberExpression) expression.Body;
            return TypeDescriptor.GetProperties(memberExpression.Member.DeclaringType)[memberExpression.Member.Name];
        }

        public static string GetMemberName<TSource, TProperty>(Expression<Func<TSource, TProperty>> expression)
        {
            // Only a bare member access is accepted here; a body wrapped in a conversion makes the
            // cast throw.
            return ((MemberExpression) expression.Body).Member.Name;
        }

        public static string GetCapturedMemberName<T>(Expression<Func<T>> expression)
        {
            if (expression == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58491));
            MemberExpression memberExpression = expression.Body as MemberExpression;
            // A value-type member in a lambda typed to return object is wrapped in a Convert node,
            // e.g. () => count becomes Convert(count), so the member access is taken from its
            // operand.
            if (memberExpression == null)
                memberExpression = ((UnaryExpression) expression.Body).Operand as MemberExpression;
            return memberExpression.Member.Name;
        }

        public static string GetName(Expression<Func<object>> expression)
        {
            MemberExpression memberExpression = expression.Body as MemberExpression;
            if (memberExpression == null)
                memberExpression = ((UnaryExpression) expression.Body).Operand as MemberExpression;
            return memberExpression.Member.Name;
        }

        public static Attribute GetMemberAttribute(Expression<Func<object>> expression, Type attributeType)
        {
            MemberExpression memberExpression = expression.Body as MemberExpression;
            if (memberExpression == null)
                memberExpression = ((UnaryExpression) expression.Body).Operand as MemberExpression;
            // The attribute is read from the TypeDescriptor view of the property, not straight
            // from reflection metadata.
            return TypeDescriptor.GetProperties(memberExpression.Member.DeclaringType)[memberExpression.Member.Name].Attributes[attributeType];
        }

        public static object GetPropertyInfoDefaultValue(PropertyInfo property)
        {
            // Inherited attributes are included, and the first DefaultValueAttribute found is
            // used; a property without one yields null, the same result as an explicit default of
            // null.
            DefaultValueAttribute valueAttribute = property.GetCustomAttributes(typeof (DefaultValueAttribute), true).OfType<DefaultValueAttribute>().FirstOrDefault<DefaultValueAttribute>();
            return valueAttribute != null ? valueAttribute.Value : (object) null;
        }

        public static object GetDescriptorDefaultValue(PropertyDescriptor descriptor)
        {
            // Same rule as for PropertyInfo, but read from the descriptor's attribute collection.
            DefaultValueAttribute valueAttribute = descriptor.Attributes.OfType<DefaultValueAttribute>().FirstOrDefault<DefaultValueAttribute>();
            return valueAttribute != null ? valueAttribute.Value : (object) null;
        }

        public static object GetValue(object source, string propertyPath)
        {
            // Splitting with a limit of 2 cuts only at the first dot, so "Address.City.Name" gives
            // "Address" and "City.Name", and the remainder is handled by the recursive call.
            string[] strArray = propertyPath.Split(PathSeparators, 2);
            string name = strArray[0];
            object obj;
            PropertyInfo propertyInfo = source.GetType().GetProperty(name);
            // A missing property yields null instead of an exception, so an unknown segment
            // anywhere in the path makes the whole result null.
            obj = propertyInfo != null ? propertyInfo.GetValue(source, (object[]) null) : (object) null;
            if (strArray.Length <= 1)
                return obj;
            string propertyName = strArray[1];
            // A null intermediate value ends the walk with null rather than recursing into a null
            // source.
            if (obj == null) return (object) null;
            return GetValue(obj, propertyName);
        }

        public static void SetValue(object source, string propertyPath, object value)
        {
            string[] strArray = propertyPath.Split(PathSeparators, 2);
            string name = strArray[0];
            PropertyInfo propertyInfo = source.GetType().GetProperty(name);
            // Unlike GetValue, an unknown segment is an error when setting.
            if (propertyInfo == null)
                throw new ArgumentException(StringResourceDecoder.Decrypt("", 60595));
            if (strArray.Length <= 1)
            {
                propertyInfo.SetValue(source, value, (object[]) null);
            }
            else
            {
                // Only the last segment is assigned; earlier segments are read and the remaining
                // path is set on the object they return.
                object target = propertyInfo.GetValue(source, (object[]) null);
                string propertyName = strArray[1];
                SetValue(target, propertyName, value);
            }
        }

        public static bool IsDerivedFrom(Type type, Type genericTypeDefinition)
        {
            // Only the type itself is compared, not its base types or interfaces, so List<int>
            // matches typeof(List<>) but a class deriving from List<int> does not.
            return type != null
                && type.IsGenericType
                && type.GetGenericTypeDefinition() == genericTypeDefinition;
        }
    }
}
