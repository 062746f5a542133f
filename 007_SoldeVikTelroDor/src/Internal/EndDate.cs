using System;

namespace SoldeVik.TelroDor.Internal;

internal static class EndDate
{
    public static DateTime? Get(ResourceSession session) => session.ExpiresAt;
}
