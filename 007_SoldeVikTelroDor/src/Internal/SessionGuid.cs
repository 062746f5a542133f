using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SessionGuid
{
    public static Guid Get(ResourceSession session) => session.Identifier;
}
