namespace SoldeVik.TelroDor.Internal;

internal static class SessionAvailable
{
    public static bool Check(ResourceSession session) => session.IsEnabled;
}
