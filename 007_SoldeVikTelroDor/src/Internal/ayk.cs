using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ayk
{
    public static bool gwm(Type type, Type other) => type == other;
}
