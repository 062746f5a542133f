using System;

namespace SoldeVik.TelroDor.Internal;

internal static class KeyEncoder
{
    public static DateTime eme(long ticks) => new DateTime(ticks);
}
