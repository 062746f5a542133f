using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DayAdder
{
    public static DateTime Add(ref DateTime date, int days) => date.AddDays(days);
}
