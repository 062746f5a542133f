using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SessionOwner
{
    public static Guid Get(ResourceSession session) => session.Identifier;
}
