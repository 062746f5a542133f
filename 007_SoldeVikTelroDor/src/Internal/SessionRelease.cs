namespace SoldeVik.TelroDor.Internal;

internal static class SessionRelease
{
    public static bool Run(ResourceSession session) => session.Release();
}
