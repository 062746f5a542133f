using System;

namespace SoldeVik.TelroDor.Internal;

internal static class LastUseDate
{
    public static DateTime? Get(ResourceSession session) => session.UpdatedAt;
}
