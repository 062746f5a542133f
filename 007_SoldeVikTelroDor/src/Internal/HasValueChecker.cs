using System;

namespace SoldeVik.TelroDor.Internal;

internal static class HasValueChecker
{
    public static bool HasValue(ref DateTime? value) => value.HasValue;
}
