namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder074
{
    public static FieldSyncJob.EditContextHandler eiam() => new FieldSyncJob.EditContextHandler();
}
