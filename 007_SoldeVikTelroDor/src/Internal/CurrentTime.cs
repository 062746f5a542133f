using System;

namespace SoldeVik.TelroDor.Internal;

internal static class CurrentTime
{
    public static DateTime Get() => DateTime.UtcNow;
}
