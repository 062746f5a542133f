using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ElapsedStart
{
    public static DateTime? Get(ResourceSession session) => session.ModifiedAt;
}
