using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ExpiryChecker
{
    public static bool els(TimeSpan elapsed, TimeSpan timeout) => elapsed >= timeout;

    public static bool IsAfter(TimeSpan first, TimeSpan second) => first > second;
}
