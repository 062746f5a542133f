namespace SoldeVik.TelroDor.Internal;

internal static class SessionStarter
{
    public static bool Start(ResourceSession session, WorkMode mode) => session.TryInitialize(mode);
}
