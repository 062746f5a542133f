namespace SoldeVik.TelroDor.Internal;

internal static class SessionToken
{
    public static WorkMode Get(ResourceSession session) => session.Mode;
}
