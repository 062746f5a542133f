using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DateValue
{
    public static DateTime Get(ref DateTime? value) => value.Value;
}
