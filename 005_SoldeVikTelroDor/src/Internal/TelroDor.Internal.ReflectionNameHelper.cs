using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Helper to get the name of a variable as a string.
    /// Useful instead of relying on a string when specifying property to bind
    /// </summary>
    internal sealed class ReflectionNameHelper
    {
        private static readonly char[] Separators = new char[] { '.' };

        /// <summary>
        /// Gets the property descriptor from a lambda expression
        /// </summary>
        /// <typeparam name="T0">The class type</typeparam>
        /// <typeparam name="T1">The property type</typeparam>
        /// <param name="instance">The instance of the class</param>
        /// <param name="propertyExpression">The lambda expression</param>
        /// <returns>The PropertyDescriptor associated with the property</returns>
        public static PropertyDescriptor GetPropertyDescriptor<T0, T1>(T0 instance, Expression<Func<T0, T1>> propertyExpression)
        {
            var body = (MemberExpression)propertyExpression.Body;
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(body.Member.DeclaringType)[body.Member.Name];
            return descriptor;
        }

        /// <summary>
        /// Gets the name of the property from a lambda expression
        /// </summary>
        /// <typeparam name="T0">The class type</typeparam>
        /// <typeparam name="T1">The property type</typeparam>
        /// <param name="propertyExpression">The lambda expression</param>
        /// <returns>The name of the property</returns>
        public static string GetMemberNameWithArg<T0, T1>(Expression<Func<T0, T1>> propertyExpression)
        {
            var body = (MemberExpression)propertyExpression.Body;
            var member = body.Member;
            return member.Name;
        }

        /// <summary>
        /// Gets the name of the property from a lambda expression.
        /// Useful when the property type is unknow, for instance when it is a ref or out parameter.
        /// </summary>
        /// <typeparam name="T0">The class type.</typeparam>
        /// <param name="propertyExpression">The lambda expression.</param>
        /// <returns>The name of the property.</returns>
        /// <example>
        /// <![CDATA[
        /// Foo foo = new Foo();
        /// foo.GetValue(out var value);
        /// string valueName = ReflectionNameHelper.GetMemberNameFromGetter(() => value);
        /// // valueName == "value"
        /// ]]></example>
        public static string GetMemberNameFromGetter<T0>(Expression<Func<T0>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }

            var memExp = propertyExpression.Body as MemberExpression;
            if (memExp == null)
            {
                var unaryExp = (UnaryExpression)propertyExpression.Body;
                memExp = unaryExp.Operand as MemberExpression;
            }

            return memExp.Member.Name;
        }

        /// <summary>
        /// Gets the name of the property from a lambda expression returning an object.
        /// </summary>
        /// <param name="propertyExpression">The lambda expression.</param>
        /// <returns>The name of the property.</returns>
        public static string GetName(Expression<Func<object>> propertyExpression)
        {
            var memExp = propertyExpression.Body as MemberExpression;
            if (memExp == null)
            {
                var unaryExp = (UnaryExpression)propertyExpression.Body;
                memExp = unaryExp.Operand as MemberExpression;
            }

            return memExp.Member.Name;
        }
    
        /// <summary>
        /// Get a single attribute, which may or may not be applied onto a property
        /// </summary>
        /// <param name="propertyExpression">Property</param>
        /// <param name="attributeType">Attribute type</param>
        /// <returns>Attribute from the property's attribute collection</returns>
        public static Attribute GetAttribute(Expression<Func<object>> propertyExpression, Type attributeType)
        {
            var body = propertyExpression.Body as MemberExpression;

            if (body == null)
            {
                var ue = (UnaryExpression)propertyExpression.Body;
                body = ue.Operand as MemberExpression;
            }

            return TypeDescriptor.GetProperties(body.Member.DeclaringType)[body.Member.Name].Attributes[attributeType];
        }
        
        /// <summary>
        /// Get a default value for a property
        /// </summary>
        /// <param name="propertyInfo">The property</param>
        /// <returns>The value associated with a DefaultValueAttribute applied onto the property or null</returns>
        public static object GetPropertyDefaultValue(PropertyInfo propertyInfo)
        {
            DefaultValueAttribute attribute = propertyInfo.GetCustomAttributes(typeof(DefaultValueAttribute), true).OfType<DefaultValueAttribute>().FirstOrDefault();

            return attribute == null ? (object)null : attribute.Value;
        }

        /// <summary>
        /// Get a default value for a property
        /// </summary>
        /// <param name="propertyDescriptor">The property, using TypeDescriptor object model</param>
        /// <returns>The value associated with a DefaultValueAttribute applied onto the property or null</returns>
        public static object GetDescriptorDefaultValue(PropertyDescriptor propertyDescriptor)
        {
            DefaultValueAttribute attribute = propertyDescriptor.Attributes.OfType<DefaultValueAttribute>().FirstOrDefault();

            return attribute == null ? (object)null : attribute.Value;
        }

        /// <summary>
        /// Get a property value given its name
        /// </summary>
        /// <param name="instance">The source</param>
        /// <param name="name">The property name</param>
        /// <returns>The property value</returns>
        public static object GetValue(object instance, string name)
        {
            string[] names = name.Split(Separators, 2);

            object value;
            string remainingNames;

            PropertyInfo propertyInfo = instance.GetType().GetProperty(names[0]);

            if (propertyInfo != null)
            {
                value = propertyInfo.GetValue(instance, null);
            }
            else
            {
                value = null;
            }

            if (names.Length <= 1)
            {
                return value;
            }

            if (value == null)
            {
                return value;
            }

            remainingNames = names[1];

            return ReflectionNameHelper.GetValue(value, remainingNames);
        }

        /// <summary>
        /// Set a property value given its name
        /// </summary>
        /// <param name="instance">The source</param>
        /// <param name="name">The property name</param>
        /// <param name="value">The value to assign to the property</param>
        public static void SetValue(object instance, string name, object value)
        {
            string[] names = name.Split(Separators, 2);

            PropertyInfo propertyInfo = instance.GetType().GetProperty(names[0]);

            if (propertyInfo == null)
            {
                throw new ArgumentException("name");
            }

            if (names.Length <= 1)
            {
                propertyInfo.SetValue(instance, value, null);
                return;
            }

            string remainingNames = names[1];

            ReflectionNameHelper.SetValue(propertyInfo.GetValue(instance, null), remainingNames, value);
        }

        /// <summary>
        /// Determine whether a property type is a nullable of a lookup type
        /// </summary>
        /// <param name="propertyType">The property type</param>
        /// <param name="lookupType">The type to check against</param>
        /// <returns>Whether the property type is a generic type whose underlying type is the lookup type</returns>
        public static bool IsNullableOfType(Type propertyType, Type lookupType)
        {
            if (propertyType == null)
            {
                return false;
            }
            return propertyType.IsGenericType && Nullable.GetUnderlyingType(propertyType) == lookupType;
        }

        /// <summary>
        /// Get the name of an enum value
        /// </summary>
        /// <param name="enumType">The enum type</param>
        /// <param name="value">The enum value</param>
        /// <returns>The name</returns>
        public static string GetEnumDisplayName(Type enumType, object value)
        {
            if (!enumType.IsEnum)
            {
                throw new ArgumentException(string.Format("{0} should be an enum", enumType), "enumType");
            }
            string name = Enum.GetName(enumType, value);
            FieldInfo field = enumType.GetField(name);
            string displayName = GetDisplayName(field);
            
            return string.IsNullOrEmpty(displayName) ? field.Name : displayName;
        }

        /// <summary>
        /// Get the description of an enum value
        /// </summary>
        /// <param name="enumType">The enum type</param>
        /// <param name="value">The enum value</param>
        /// <returns>The enum description</returns>
        public static string GetEnumDescription(Type enumType, object value)
        {
            if (!enumType.IsEnum)
            {
                throw new ArgumentException(string.Format("{0} should be an enum", enumType), "enumType");
            }
            string name = Enum.GetName(enumType, value);
            FieldInfo field = enumType.GetField(name);
            string description = GetDescription(field);

            return string.IsNullOrEmpty(description) ? field.Name : description;
        }

        /// <summary>
        /// Get the name of an enum value
        /// </summary>
        /// <typeparam name="TEnum">The enum type</typeparam>
        /// <param name="value">The enum value</param>
        /// <returns>The display name</returns>
        public static string GetEnumDisplayName<TEnum>(TEnum value)
        {
            return GetEnumDisplayName(typeof(TEnum), value);
        }

        /// <summary>
        /// Get the description of an enum value
        /// </summary>
        /// <typeparam name="TEnum">The enum type</typeparam>
        /// <param name="value">The enum value</param>
        /// <returns>The enum description</returns>
        public static string GetEnumDescription<TEnum>(TEnum value)
        {
            return GetEnumDescription(typeof(TEnum), value);
        }

        /// <summary>
        /// Get the display name of a member info from its localized display name attibute, or from its display name attribute, or an empty string
        /// </summary>
        /// <param name="memberInfo">The member info</param>
        /// <returns>The display name or an empty string</returns>
        public static string GetDisplayName(MemberInfo memberInfo)
        {
            Attribute displayAttribute = Attribute.GetCustomAttribute(memberInfo, typeof(LocalizedDisplayNameAttribute));

            if (displayAttribute == null)
            {
                displayAttribute = Attribute.GetCustomAttribute(memberInfo, typeof(System.ComponentModel.DisplayNameAttribute));
            }

            if (displayAttribute is System.ComponentModel.DisplayNameAttribute attribute)
            {
                return attribute.DisplayName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Get the description of a member info from its localized description attibute, or from its description attribute, or an empty string
        /// </summary>
        /// <param name="memberInfo">The member info</param>
        /// <returns>The description or empty string</returns>
        public static string GetDescription(MemberInfo memberInfo)
        {
            Attribute displayAttribute = Attribute.GetCustomAttribute(memberInfo, typeof(LocalizedDescriptionAttribute));

            if (displayAttribute == null)
            {
                displayAttribute = Attribute.GetCustomAttribute(memberInfo, typeof(System.ComponentModel.DescriptionAttribute));
            }

            if (displayAttribute is System.ComponentModel.DescriptionAttribute attribute)
            {
                return attribute.Description;
            }

            return string.Empty;
        }
    }
}
