namespace SoldeVik.TelroDor.Internal;

internal static class SessionCheck
{
    public static bool IsReady(ResourceSession session) => session.MatchesMachine();
}
