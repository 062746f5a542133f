using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a delegate's method.
/// </summary>
internal static class DelegateMethodReader
{
    public static MethodInfo dpfa(Delegate callback) => callback.Method;
}
