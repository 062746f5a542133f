using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DateMath
{

    public static TimeSpan Difference(DateTime first, DateTime second) => first - second;
}
