using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DateTimeKindApplier
{
    public static DateTime Apply(DateTime time, DateTimeKind kind) => DateTime.SpecifyKind(time, kind);
}
