namespace SoldeVik.TelroDor.Internal;

internal static class SessionClaim
{
    public static bool Try(ResourceSession session, WorkMode mode) => session.TryInitialize(mode);
}
