/*
 * Null-checks the delegates and wraps them as read-only or writable properties, either synchronous
 * or task-based, and passes each one's debounced flag through unchanged. CreateFromExpression
 * turns a property-access lambda into a compiled getter and a compiled setter call, then hands
 * both to CreateWithSetter.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal static partial class PropertyFactory3
{
    public static IValueAsync<T0> Create<T0>(Func<T0> getter, bool debounced = true)
    {
        if (getter == null)
            throw new ArgumentNullException(nameof(getter));

        return new FuncProperty<T0>(getter, debounced);
    }

    public static IValueAsync<T0> CreateAsync<T0>(Func<Task<T0>> getter, bool debounced = true)
    {
        if (getter == null)
            throw new ArgumentNullException(nameof(getter));

        return new FuncProperty<T0>(getter, debounced);
    }

    public static IWritableValue<T0> CreateWithSetter<T0>(Func<T0> getter, Action<T0> setter, bool debounced = true)
    {
        if (getter == null)
            throw new ArgumentNullException(nameof(getter));
        if (setter == null)
            throw new ArgumentNullException(nameof(setter));

        return new ActionProperty<T0>(getter, setter, debounced);
    }

    public static IWritableValue<T0> CreateAsyncWithSetter<T0>(Func<Task<T0>> getter, Func<T0, Task> setter, bool debounced = true)
    {
        if (getter == null)
            throw new ArgumentNullException(nameof(getter));
        if (setter == null)
            throw new ArgumentNullException(nameof(setter));

        return new ActionProperty<T0>(getter, setter, debounced);
    }

    public static IWritableValue<T0> CreateFromExpression<T0>(Expression<Func<T0>> getterExpression, bool debounced = true)
    {
        if (getterExpression == null)
            throw new ArgumentNullException(nameof(getterExpression));

        // Expects the lambda body to be a property access, such as () => model.Name; a field
        // access or a method call makes one of these casts throw InvalidCastException.
        var property = (PropertyInfo)((MemberExpression)getterExpression.Body).Member;
        var setterName = "set_" + property.Name;
        // Looks up the setter by its accessor name among public methods, so a read-only property
        // or a non-public setter yields null and the ArgumentException below.
        var setterMethodInfo = property.DeclaringType.GetMethod(setterName, new[] { property.PropertyType });
        if (setterMethodInfo == null)
            throw new ArgumentException($"Unable to generate a setter expression {setterName} for type {property.DeclaringType}");

        var parameterExpression = Expression.Parameter(property.PropertyType);
        // Builds a call to the setter on the same instance expression that the getter reads, so
        // both delegates act on the object captured in the lambda; for a static property that
        // expression is null and the call is static.
        var setterExpression = Expression.Lambda<Action<T0>>(Expression.Call(((MemberExpression)getterExpression.Body).Expression, setterMethodInfo, parameterExpression.ToSingleSequence()), parameterExpression)
            .Compile();

        return CreateWithSetter(getterExpression.Compile(), setterExpression, debounced);
    }

    private partial class FuncProperty<T0> : AsyncValueBase<T0>
    {
    }

    private partial class ActionProperty<T0> : WritableValueBase<T0>
    {
    }
}
