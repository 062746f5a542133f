/*
 * Reads a value from an object in one of two ways: a path string is turned into a getter for the
 * object's runtime type, or a Binding is evaluated against the object. An attached dependency
 * property named Value is registered on this element type.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SoldeVik.TelroDor.Internal;

internal sealed partial class BoundValueElement : FrameworkElement
{
    private static readonly DependencyProperty ValueProperty =
      DependencyProperty.RegisterAttached("Value", typeof(object), typeof(BoundValueElement), null);

    public static object GetValue(object obj, string attachedPropertyName)
    {
        if (obj is null) return null;
        return GetValueFunc(obj.GetType(), attachedPropertyName)(obj);
    }

    public static object GetValue(object obj, Binding attachedPropertyBinding)
    {
        return EvaluateBinding(obj, attachedPropertyBinding);
    }

    private static object GetValueFromPath(object obj, string path)
    {
        // A null path is replaced by an empty one, so the Binding constructor always receives a
        // string.
        return EvaluateBinding(obj, new Binding(path ?? ""));
    }
    
    /// <summary>
    /// Wraps a typed delegate as one taking object; the call throws when the argument can't be cast
    /// to T.
    /// </summary>
    private static Func<object, object> ToUntypedFunc<T, TResult>(Func<T, TResult> func) => (object a) => func((T) a);
}
