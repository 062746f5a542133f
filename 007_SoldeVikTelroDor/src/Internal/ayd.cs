using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ayd
{
    public static bool gvy(Type type) => type.IsArray;
}
