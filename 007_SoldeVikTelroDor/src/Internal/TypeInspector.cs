using System;

namespace SoldeVik.TelroDor.Internal;

internal static class TypeInspector
{
    public static bool Check(Type type) => type.IsValueType;
}
