namespace SoldeVik.TelroDor.Internal;

internal static class EndDateEnabled
{
    public static bool Get(ResourceSession session) => session.IsEnabled;
}
