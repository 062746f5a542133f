using System;

namespace SoldeVik.TelroDor.Internal;

internal static class OleDateConverter
{
    public static DateTime ToDateTime(double value) => DateTime.FromOADate(value);
}
