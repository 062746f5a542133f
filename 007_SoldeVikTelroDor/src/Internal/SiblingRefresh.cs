namespace SoldeVik.TelroDor.Internal;

internal static class SiblingRefresh
{
    public static bool Run(ResourceSession session) => session.Release();
}
