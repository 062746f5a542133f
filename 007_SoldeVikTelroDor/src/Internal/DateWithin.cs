using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DateWithin
{
    public static bool Check(DateTime first, DateTime second) => first <= second;
}
