namespace SoldeVik.TelroDor.Internal;

internal static class SessionKeyOf
{
    public static string Get(ResourceSession session) => session.Tag;
}
