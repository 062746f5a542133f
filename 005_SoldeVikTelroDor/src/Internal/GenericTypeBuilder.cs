using System;

namespace SoldeVik.TelroDor.Internal;

internal static class GenericTypeBuilder
{
    public static Type dpno(Type definition, Type[] arguments) => definition.MakeGenericType(arguments);
}
