using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Gives a date the kind its field stores.
/// </summary>
internal static class DateTimeConverter
{
    public static DateTime Convert(DateTime value, DateTimeKind kind) => DateTime.SpecifyKind(value, kind);
}
