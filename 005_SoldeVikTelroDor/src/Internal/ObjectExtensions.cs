using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// General use extensions for anything!
/// </summary>
internal static class ObjectExtensions
{
    /// <summary>
    /// Add EventHandler to object.
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="eventName"></param>
    /// <param name="evtHandler"></param>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="InvalidOperationException"></exception>
    public static void SubscribeEvent(
        this object obj,
        string eventName,
        EventHandler evtHandler
        )
    {
        // Null-check.
        if (evtHandler is null)
        {
            throw new ArgumentNullException(nameof(evtHandler));
        }
        var eventInfo = obj.GetType().GetEvent(eventName);

        if (eventInfo is null)
        {
            throw new InvalidOperationException($$$"""Event {{{eventName}}} on {{{obj.GetType().FullName}}} cannot be found or accessed.""");
        }

        // Daftarkan event dan delegate untuk menangani event.
        eventInfo.AddEventHandler(obj, evtHandler);
    }

    /// <summary>
    /// Return <paramref name="objValue"/> if <paramref name="instance"/> is not null.
    /// </summary>
    /// <param name="instance">Object of instance.</param>
    /// <param name="objValue">Function to return if <paramref name="instance"/> is not null.</param>
    /// <param name="defaultValue">Fallback value if <paramref name="instance"/> is null.</param>
    /// <returns></returns>
    public static T1? MapIfNotNull<T0, T1>(this T0 instance, Func<T0, T1>? objValue, T1? defaultValue = default)
    {
        // Untuk menghindari ketergantungan terhadap fitur-fitur C# 10, handle
        // kemungkinan ketika parameter bertipe nullable walaupun parameternya
        // non-null.
        var nullable = objValue ?? throw new ArgumentNullException(nameof(objValue));
        if (instance is null && typeof(T0).IsClass)
        {
            return defaultValue;
        }
        else
        {
            return objValue(instance!);
        }
    }

    /// <inheritdoc cref="MapIfNotNull{T0, T1}(T0, Func{T0, T1}?, T1?)" />
    /// <remarks>
    /// <paramref name="objValue"/> tuntuk beralih dari tipe <typeparamref name="T0"/> ke <typeparamref name="T1"/>.
    /// </remarks>
    /// <param name="instance"><inheritdoc cref="MapIfNotNull{T0, T1}(T0, Func{T0, T1}?, T1?)" path="/param[@name='instance']" /></param>
    /// <param name="objValue"><inheritdoc cref="MapIfNotNull{T0, T1}(T0, Func{T0, T1}?, T1?)" path="/param[@name='objValue']" /></param>
    /// <param name="defaultValue"><inheritdoc cref="MapIfNotNull{T0, T1}(T0, Func{T0, T1}?, T1?)" path="/param[@name='defaultValue']" /></param>
    /// <returns><inheritdoc cref="MapIfNotNull{T0, T1}(T0, Func{T0, T1}?, T1?)" path="/returns" /></returns>
    public static Task<T1> MapIfNotNullAsync<T0, T1>(this T0? instance, Func<T0, Task<T1>> objValue, T1? defaultValue = default)
    {
        _ = objValue ?? throw new ArgumentNullException(nameof(objValue));
        if (instance is null && typeof(T0).IsClass)
        {
            return Task.FromResult(defaultValue!);
        }
        else
        {
            return objValue(instance!);
        }
    }

    /// <inheritdoc cref="MapIfNotNullAsync{T0, T1}(T0, Func{T0, Task{T1}}, T1?)"/>
    public static async Task<T1> ThenSelectAsync<T0, T1>(this Task<T0> instance, Func<T0, Task<T1>> objValue, T1? defaultValue = default)
    {
        _ = instance ?? throw new ArgumentNullException(nameof(instance));
        _ = objValue ?? throw new ArgumentNullException(nameof(objValue));

        var res = await instance;
        if (res is null && typeof(T0).IsClass)
        {
            return defaultValue!;
        }
        return await objValue(res).ConfigureAwaitFalse();
    }

    /// <summary>
    /// Safely cast <paramref name="instance"/> into <typeparamref name="T0"/> type.
    /// </summary>
    /// <param name="instance">An object to cast into a new type.</param>
    /// <param name="provider">Culture provider for culture-specific cast, such as <see cref="double"/> <see cref="string"/> cast.</param>
    /// <returns></returns>
    /// <exception cref="InvalidCastException"></exception>
    public static T0? ConvertTo<T0>(this object instance, IFormatProvider? provider = null)
    {
        if (typeof(T0).TypeHandle.Equals(instance.GetType().TypeHandle))
        {
            return (T0)instance;
        }

        if (provider is null)
        {
            return (T0)Convert.ChangeType(instance, typeof(T0), CultureInfo.InvariantCulture);
        }
        return (T0)Convert.ChangeType(instance, typeof(T0), provider);
    }

    /// <summary>
    /// <para>Do something to the <paramref name="instance"/> if it types is equal to the desired type.</para>
    /// <para>No operation is done if there is no any matching type.</para>
    /// </summary>
    /// <typeparam name="TDesired">Desired type.</typeparam>
    /// <typeparam name="TObject">Type of <paramref name="instance"/>.</typeparam>
    /// <param name="instance">An instance that will be cast into <typeparamref name="TDesired"/>.</param>
    /// <param name="desiredTypeAction">An <see cref="Action{TDesired}"/> that will be invoked if type matched.</param>
    /// <exception cref="ArgumentNullException"/>
    public static void ForType<TDesired, TObject>(this TObject instance, Action<TDesired> desiredTypeAction)
        where TDesired : class
        where TObject : class
    {
        _ = desiredTypeAction ?? throw new ArgumentNullException(nameof(desiredTypeAction));

        if (instance is TDesired object_)
        {
            desiredTypeAction(object_);
        }
    }

    /// <inheritdoc cref="ForType{TDesired, TObject}(TObject, Action{TDesired})"/>
    /// <typeparam name="TDesired">Desired type.</typeparam>
    /// <typeparam name="TObject">Type of <paramref name="instance"/>.</typeparam>
    /// <param name="instance">An instance that will be cast into <typeparamref name="TDesired"/>.</param>
    /// <param name="desiredTypeAction">An <see cref="Func{TDesired, Task}"/> that will be invoked if type matched.</param>
    /// <exception cref="ArgumentNullException"/>
    public static Task ForType<TDesired, TObject>(
        this TObject instance,
        Func<TDesired, Task> desiredTypeAction
        )
        where TDesired : class
        where TObject : class
    {
        _ = desiredTypeAction ?? throw new ArgumentNullException(nameof(desiredTypeAction));

        if (instance is TDesired object_)
        {
            return desiredTypeAction(object_);
        }
        return Task.FromResult(0);
    }

    /// <inheritdoc cref="ForType{TDesired, TObject}(TObject, Action{TDesired})"/>
    /// <typeparam name="TDesired">Desired type.</typeparam>
    /// <typeparam name="TObject">Type of <paramref name="instance"/>.</typeparam>
    /// <typeparam name="TResult"></typeparam>
    /// <param name="instance">An instance that will be cast into <typeparamref name="TDesired"/>.</param>
    /// <param name="desiredTypeAction">A <see cref="Func{TDesired, TResult}"/> that will be invoked and return the results if type is desired type.</param>
    /// <param name="defaultTypeAction">A <see cref="Func{TObject, TResult}"/> that will be invoked and return the results if type is not desired type.</param>
    /// <exception cref="InvalidOperationException">If types are not compatible.</exception>
    /// <exception cref="ArgumentNullException">If everything is <see langword="null"/>.</exception>
    public static TResult? ForType<TDesired, TObject, TResult>(this TObject instance,
        Func<TDesired, TResult?> desiredTypeAction,
        Func<TObject, TResult?>? defaultTypeAction = default
        )
        where TDesired : class
        where TObject : class
    {
        if (!typeof(TObject).IsAssignableFrom(typeof(TDesired)))
        {
            throw new InvalidOperationException($"Desired type {nameof(TDesired)} and target type s{nameof(TObject)} are mismatched.");
        }

        _ = desiredTypeAction ?? throw new ArgumentNullException(nameof(desiredTypeAction));

        if (instance is TDesired match)
        {
            return desiredTypeAction(match);
        }

        if (defaultTypeAction is null)
        {
            return default;
        }
        return defaultTypeAction(instance);
    }

    /// <inheritdoc cref="ForType{TDesired, TObject, TResult}(TObject, Func{TDesired, TResult?}, Func{TObject, TResult?})" />
    /// <typeparam name="TDesired">Desired type.</typeparam>
    /// <typeparam name="TObject">Type of <paramref name="instance"/>.</typeparam>
    /// <typeparam name="TResult"></typeparam>
    /// <param name="instance">An instance that will be cast into <typeparamref name="TDesired"/>.</param>
    /// <param name="desiredTypeAction">An <see cref="Func{TDesired, Task}"/> that will be invoked and return the results if type is desired type.</param>
    /// <param name="defaultTypeAction">An <see cref="Func{TObject, Task}"/>  that will be invoked and return the results if type is not desired type.</param>
    /// <exception cref="InvalidOperationException">If types are not compatible.</exception>
    /// <exception cref="ArgumentNullException">If everything is <see langword="null"/>.</exception>
    public static async Task<TResult?> ForType<TDesired, TObject, TResult>(this TObject instance,
        Func<TDesired, Task<TResult?>> desiredTypeAction,
        Func<TObject, Task<TResult?>>? defaultTypeAction = default
        )
        where TDesired : class
        where TObject : class
    {
        if (!typeof(TObject).IsAssignableFrom(typeof(TDesired)))
        {
            throw new InvalidOperationException($"Desired type {nameof(TDesired)} and target type s{nameof(TObject)} are mismatched.");
        }

        _ = desiredTypeAction ?? throw new ArgumentNullException(nameof(desiredTypeAction));

        if (instance is TDesired match)
        {
            var result = await desiredTypeAction(match).ConfigureAwaitFalse();
            return result;
        }

        if (defaultTypeAction is null)
        {
            return default;
        }

        return (await defaultTypeAction(instance).ConfigureAwaitFalse());
    }

    /// <summary>
    /// <para>Do something to the <paramref name="instance"/> if it is not in <see langword="null"/> or its default value.</para>
    /// <para>No operation is done if the acting type is a reference type and in <see langword="null"/>, or has its default value if value type.</para>
    /// </summary>
    /// <typeparam name="TObject"></typeparam>
    /// <param name="instance"></param>
    /// <param name="action"></param>
    /// <returns><paramref name="instance"/></returns>
    public static TObject Tap<TObject>(this TObject instance, Action<TObject> action)
    {
        _ = action ?? throw new ArgumentNullException(nameof(action));

        // Atur tipe dengan action.
        if (!typeof(TObject).IsClass || !Equals(instance, default(TObject)))
        {
            action(instance);
        }
        return instance;
    }

    /// <inheritdoc cref="Tap{TObject}(TObject, Action{TObject})" />
    public static async Task<TObject> TapAsync<TObject>(this Task<TObject> instance, Action<TObject> action)
    {
        _ = instance ?? throw new ArgumentNullException(nameof(instance));
        var inst = await instance;
        return inst.Tap(action);
    }

    /// <inheritdoc cref="Tap{TObject}(TObject, Action{TObject})" />
    public static async Task<TObject> TapWithAsync<TObject>(this TObject instance, Func<TObject, Task> action)
    {
        _ = action ?? throw new ArgumentNullException(nameof(action));
        if (!typeof(TObject).IsClass || !Equals(instance, default(TObject)))
        {
            await action(instance).ConfigureAwait(false);
        }
        return instance;
    }

    /// <summary>
    /// Get values of exposable public properties of an object.
    /// </summary>
    /// <typeparam name="T">Only values associated with type <typeparamref name="T"/></typeparam>
    /// <param name="source"></param>
    /// <param name="propertyInfoFilter"></param>
    /// <returns></returns>
    public static IEnumerable<T> PropertiesValues<T>(this object source, Func<PropertyInfo, bool>? propertyInfoFilter = default)
    {
        _ = source ?? throw new ArgumentNullException(nameof(source));
        var type = typeof(T).GetTypeInfo();

        // Filter properti dengan filter yang ada.
        return source.GetType().GetProperties().Where(
            property => type.Equals(property.PropertyType.GetTypeInfo()) &&
                // Jika slot ketiga tidak ada, maka tidak perlu pengecekan tambah.
                (propertyInfoFilter?.Invoke(property) ?? true)
            )
            .Select(property => (T)property.GetValue(source)!);
    }

    /// <remarks>
    /// Panggilan untuk <see cref="EventInfo.RemoveEventHandler(object, Delegate)"/>.
    /// </remarks>
    /// <inheritdoc cref="SubscribeEvent(object, string, EventHandler)"/>
    public static void UnsubscribeEvent(
        this object obj,
        string eventName,
        EventHandler evtHandler
        )
    {
        var eventInfo = obj.GetType().GetEvent(eventName);
        if (eventInfo is null)
        {
            throw new InvalidOperationException($"Event {eventName} on {obj.GetType().FullName} cannot be found or accessed.");
        }
        eventInfo.RemoveEventHandler(obj, evtHandler);
    }

    public static Dictionary<T0, T1>? SplitToDictionary<T0, T1>(this string input,
        Func<string, T0> keySelector,
        Func<string, T1> valueSelector,
        string sectionDelimiter = "\t",
        string lineDelimiter = "\r\n"
        )
    {
        _ = keySelector ?? throw new ArgumentNullException(nameof(keySelector));
        _ = valueSelector ?? throw new ArgumentNullException(nameof(valueSelector));
        return input?.Split(lineDelimiter, StringSplitOptions.RemoveEmptyEntries)
            .Select(
                line => line.Split(sectionDelimiter)
            )
            .ToDictionary(
                fieldVisibility => keySelector(fieldVisibility[0]),
                fieldVisibility => valueSelector(fieldVisibility[1])
            );
    }

    /// <summary>
    /// Pilch value based on <paramref name="flag"/> state.
    /// </summary>
    /// <param name="flag"></param>
    /// <param name="trueVal"></param>
    /// <param name="falseVal"></param>
    /// <returns></returns>
    public static string ChooseText(this bool flag, string trueVal, string falseVal)
        => flag switch
        {
            true => trueVal,
            _ => falseVal,
        };

    /// <summary>
    /// Pilch value based on the <see langword="bool"/> wrapped in a <see cref="Nullable"/>'s state.
    /// </summary>
    /// <inheritdoc cref="ChooseText(bool, string, string)" />
    public static string ChooseNullableText(this bool? flag, string trueVal, string falseVal, string nullVal)
        => flag switch
        {
            true => trueVal,
            false => falseVal,
            _ => nullVal,
        };

    /// <inheritdoc cref="UseDisposable{T0}(T0, Action{T0})"/>
    /// <remarks>This is an async if <paramref name="acter"/> is an async action that returns a task.</remarks>
    public static async Task<T1> UseDisposableAsync<T0, T1>(this T0 runner, Func<T0, Task<T1>> acter)
        where T0 : IDisposable
    {
        // Null-check
        _ = runner ?? throw new ArgumentNullException(
            "The object that wants to be wrapped with using keyword is <null>.");

        // Null-check for action.
        _ = acter ?? throw new ArgumentNullException(nameof(acter));

        // Claim dulu, di-dispose kalau sudah selesai.

        // > Bodo amat, disposable tidak berlapis, jadi tidak pakai variabel for.
        var @interface = runner;

        try
        {
            // Do the job.
            return await acter(runner).ConfigureAwaitFalse();
        }
        finally
        {
            // Release the disposable externally created object when necessary.
            if (@interface is not null)
            {
                @interface.Dispose();
            }
        }
    }

    /// <inheritdoc cref="UseDisposable{T0}(T0, Action{T0})"/>
    /// <remarks>This is an async if <paramref name="acter"/> is an async action that returns a task.</remarks>
    public static async Task UseDisposableAsyncVoid<T0>(this T0 runner, Func<T0, Task> acter)
        where T0 : IDisposable
    {
        // Null-check
        _ = runner ?? throw new ArgumentNullException(
            "The object that wants to be wrapped with using keyword is <null>.");

        // Null-check for action.
        _ = acter ?? throw new ArgumentNullException(nameof(acter));

        // Claim dulu, di-dispose kalau sudah selesai.
        var @interface = runner;

        try
        {
            // Do the job.
            await acter(runner).ConfigureAwait(false);
        }
        finally
        {
            // Release the disposable externally created object when necessary.
            if (@interface is not null)
            {
                @interface.Dispose();
            }
        }
    }

    /// <summary>
    /// <para>
    /// Properly declare and use an object that derives interface <see cref="IDisposable"/>.
    /// </para>
    /// <para>
    /// C#'s <see langword="using"/> is difficult to read if you want to define multiple instances of <see cref="IDisposable"/> objects.
    /// </para>
    /// </summary>
    /// <param name="acter">Does something to the <see cref="IDisposable"/>.</param>
    /// <typeparam name="T0">Type that derives <see cref="IDisposable"/> objects.</typeparam>
    /// <exception cref="ArgumentNullException">When object or <paramref name="acter"/> is <see langword="null"/>.</exception>
    public static void UseDisposable<T0>(this T0 runner, Action<T0> acter)
        where T0 : IDisposable
    {
        // Null-check
        _ = runner ?? throw new ArgumentNullException(
            "The object that wants to be wrapped with using keyword is <null>.");

        // Null-check for action.
        _ = acter ?? throw new ArgumentNullException(nameof(acter));

        // Claim dulu, di-dispose kalau sudah selesai.

        // > Bodo amat, disposable tidak berlapis, jadi tidak pakai variabel for.
        var @interface = runner;

        try
        {
            // Do the job.
            acter(runner);
        }
        finally
        {
            // Release the disposable externally created object when necessary.
            if (@interface is not null)
            {
                @interface.Dispose();
            }
        }
    }

    /// <inheritdoc cref="UseDisposable{T0}(T0, Action{T0})" />
    /// <returns>Returns the last result of delegate <paramref name="delegateAction"/>'s performance.</returns>
    public static T1 UseDisposableResult<T0, T1>(this T0 instance, Func<T0, T1> delegateAction)
        where T0 : IDisposable
    {
        // Null-check
        _ = instance ?? throw new ArgumentNullException(
            "The object that wants to be wrapped with using keyword is <null>.");

        // Null-check for action.
        _ = delegateAction ?? throw new ArgumentNullException(nameof(delegateAction));

        // Claim dulu, di-dispose kalau sudah selesai.

        // > Bodo amat, disposable tidak berlapis, jadi tidak pakai variabel for.
        var local = instance;

        try
        {
            return delegateAction(instance);
        }
        finally
        {
            // Release the disposable externally created object when necessary.
            if (local is not null)
            {
                local.Dispose();
            }
        }
    }

    /// <summary>
    /// Make <see cref="Enumerable"/> of <typeparamref name="T0"/> holding a single object.
    /// </summary>
    /// <typeparam name="T0"></typeparam>
    public static IEnumerable<T0> ToSingleSequence<T0>(this T0 obj)
    {
        yield return obj;
    }

    /// <summary>
    /// Convert <see cref="double"/> into <see cref="string"/>.
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static string ToInvariantString(this double obj)
    {
        return obj.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Iterate function of type T until delegate is null.
    /// </summary>
    /// <typeparam name="T0"></typeparam>
    /// <param name="obj"></param>
    /// <param name="funcDelegate"></param>
    public static IEnumerable<T0> IterateUntilNull<T0>(this T0 obj, Func<T0, T0> funcDelegate)
        where T0 : class
    {
        if (funcDelegate is null)
        {
            throw new ArgumentNullException(nameof(funcDelegate));
        }

        var returned = obj;
        while (returned is not null)
        {
            yield return returned;
            returned = funcDelegate(returned);
        }
    }

    /// <summary>
    /// Mix <see cref="Guid"/> with type 0.
    /// </summary>
    /// <remarks>
    /// Should only be used to specialize a <see cref="Guid"/> ID to allow it unique of
    /// its maker but specialized by <typeparamref name="T0"/>.
    /// </remarks>
    /// <typeparam name="T0"></typeparam>
    /// <param name="guid"></param>
    /// <param name="specializer"></param>
    /// <returns></returns>
    public static Guid CombineWithHash<T0>(this Guid guid, T0 specializer)
    {
        var byted = guid.ToByteArray();
        var mixer = BitConverter.GetBytes(specializer!.GetHashCode());
        var mixed = new byte[byted.Length];

        for (var i = 0; i < byted.Length; i++)
        {
            mixed[i] = (byte)(byted[i] ^ mixer[i % mixer.Length]);
        }

        return new Guid(mixed);
    }
}
