using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfInstanceHolder050
{
    public static Type[] fbqk(Type type) => type.GetGenericArguments();
}
