using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DateBefore
{
    public static bool Check(DateTime first, DateTime second) => first < second;
}
