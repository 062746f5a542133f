using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DateAfter
{
    public static bool Check(DateTime first, DateTime second) => first > second;
}
