using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates a delegate of a type over a target and method.
/// </summary>
internal static class SelfInstanceHolder075
{
    public static Delegate fbsi(Type type, object target, MethodInfo method) => Delegate.CreateDelegate(type, target, method);
}
