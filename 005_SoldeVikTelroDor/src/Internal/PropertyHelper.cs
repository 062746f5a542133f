/*
 * Reflection helpers that resolve a property from a lambda and work out a property's default value
 * from its attributes. GetPropertyDefaultValue starts from DefaultValueAttribute if it is present.
 * Otherwise it uses CustomizablePropertyAttribute.DefaultValue, or GetDefaultValue when that is
 * null, and converts the result to the property type with ConvertToIfNeeded. A static non-public
 * getter named on the attribute then overrides whatever was chosen. GetPropertyInfo stands alone
 * and shares no state with the other methods.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Internal;

internal static class PropertyHelper
{
    /// <summary>
    /// Accepts bodies such as x =&gt; x.Prop and x =&gt; (object)x.Prop, where the boxing cast
    /// appears as a unary Convert node wrapping the member access; any other body shape throws. A
    /// field access also yields a MemberExpression but fails the PropertyInfo cast.
    /// </summary>
    public static System.Reflection.PropertyInfo GetPropertyInfo<T, TReturn>(
        System.Linq.Expressions.Expression<Func<T, TReturn>> expression
    )
    {
        bool flag = expression == null;
        if (flag)
        {
            throw InternalException.CreateDebug("Unexpected expression to be null");
        }
        System.Linq.Expressions.UnaryExpression? unaryExpression =
            expression!.Body as System.Linq.Expressions.UnaryExpression;
        bool flag2 = unaryExpression != null;
        if (flag2)
        {
            System.Linq.Expressions.MemberExpression? memberExpression2 =
                unaryExpression!.Operand as System.Linq.Expressions.MemberExpression;
            bool flag3 = memberExpression2 != null;
            if (flag3)
            {
                return (PropertyInfo)memberExpression2!.Member;
            }
        }
        else
        {
            System.Linq.Expressions.MemberExpression? memberExpression3 =
                expression.Body as System.Linq.Expressions.MemberExpression;
            bool flag4 = memberExpression3 != null;
            if (flag4)
            {
                return (PropertyInfo)memberExpression3!.Member;
            }
        }
        throw InternalException.Create($"Invalid expression ${expression}");
    }

    /// <summary>
    /// Both arguments are dereferenced without checks, and the property must carry
    /// CustomizablePropertyAttribute, because that attribute is read on both branches below.
    /// </summary>
    public static object? GetPropertyDefaultValue(PropertyInfo? customizeableProperty, object? component)
    {
        Type? propertyType = customizeableProperty!.PropertyType;
        Type type = component.GetType();
        DefaultValueAttribute? defaultValueAttribute =
            customizeableProperty.GetCustomAttribute<DefaultValueAttribute>();
        CustomizablePropertyAttribute? customizePropertyAttribute =
            customizeableProperty.GetCustomAttribute<CustomizablePropertyAttribute>();
        object? customizablePropertyValue;
        // When DefaultValueAttribute is present, its stored value is used as is, with no
        // conversion to the property type.
        bool flag = defaultValueAttribute == null;
        if (flag)
        {
            object? conditionalCustomValue = customizePropertyAttribute!.DefaultValue;
            bool flag2 = conditionalCustomValue == null;
            if (flag2)
            {
                conditionalCustomValue = GetDefaultValue(propertyType);
            }
            customizablePropertyValue = ConvertToIfNeeded(propertyType, conditionalCustomValue);
        }
        else
        {
            customizablePropertyValue = defaultValueAttribute!.Value;
        }
        // The getter is looked up only as a static non-public method on the component's runtime
        // type. If no such method is found, the earlier value stands, and for a static method the
        // component passed to Invoke is ignored.
        string? conditionalMethodName = customizePropertyAttribute!.DefaultValueGetterName;
        bool flag3 = conditionalMethodName.IsNullOrWhiteSpace();
        if (!flag3)
        {
            MethodInfo? method = type.GetMethod(
                conditionalMethodName!,
                BindingFlags.Static | BindingFlags.NonPublic
            );
            bool flag4 = method != null;
            if (flag4)
            {
                customizablePropertyValue = method!.Invoke(component, null);
            }
        }
        return customizablePropertyValue;
    }

    /// <summary>
    /// Primitives get their zero value, so int gives 0 and bool gives false; every other type,
    /// including decimal and string, gives null.
    /// </summary>
    private static object? GetDefaultValue(Type? type)
    {
        bool flag = type!.IsPrimitive;
        object? result;
        if (flag)
        {
            result = Activator.CreateInstance(type);
        }
        else
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Returns a value already of the target type unchanged. Otherwise it tries the source type's
    /// converter ConvertTo first, then the target type's ConvertFrom, and throws when neither
    /// accepts the pair.
    /// </summary>
    private static object? ConvertToIfNeeded(Type? type, object? value)
    {
        object? obj = value;
        // The do/while(false) runs once, so a null value can break out to the fallback below.
        do
        {
            bool flag = obj == null;
            if (flag)
            {
                break;
            }
            Type type2 = value!.GetType();
            bool flag2 = type == type2;
            if (flag2)
            {
                object? result = value;
                return result;
            }
            System.ComponentModel.TypeConverter converter = TypeDescriptor.GetConverter(type2);
            bool flag3 = converter.CanConvertTo(type);
            if (flag3)
            {
                return converter.ConvertTo(value, type!);
            }
            converter = TypeDescriptor.GetConverter(type!);
            bool flag4 = converter.CanConvertFrom(type2);
            if (flag4)
            {
                return converter.ConvertFrom(value);
            }
            throw InternalException.CreateDebug($"Failed to convert value of type {type2} to value {type}");
        } while (false);
        // For a null value, reference types get null and value types get a fresh default instance,
        // such as 0 for int.
        bool flag5 = !type!.IsValueType;
        object? result2;
        if (flag5)
        {
            result2 = null;
        }
        else
        {
            bool flag6 = type != typeof(CultureInfo);
            if (flag6)
            {
                result2 = Activator.CreateInstance(type);
            }
            else
            {
                result2 = CultureInfo.InvariantCulture;
            }
        }
        return result2;
    }
}
