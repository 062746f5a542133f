using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DateValueGetter
{
    public static DateTime GetValue(ref DateTime? value) => value.Value;
}
