namespace SoldeVik.TelroDor.Internal;

internal static class SessionKey
{
    public static string Get(ResourceSession session) => session.Tag;
}
