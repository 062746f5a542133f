using System;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands out the assembly of a type.
/// </summary>
internal static class SingletonHolder0304
{
    public static Assembly cnid(Type type) => type.Assembly;

    public static Assembly GetAssembly(Type type) => type.Assembly;

    public static Assembly GetSettings(Type type) => type.Assembly;
}
