namespace SoldeVik.TelroDor.Internal;

internal static class SiblingSync
{
    public static void Run(ResourceSession session) => session.SyncSiblings();
}
