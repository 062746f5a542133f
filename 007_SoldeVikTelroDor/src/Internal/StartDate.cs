using System;

namespace SoldeVik.TelroDor.Internal;

internal static class StartDate
{
    public static DateTime? Get(ResourceSession session) => session.CreatedAt;
}
