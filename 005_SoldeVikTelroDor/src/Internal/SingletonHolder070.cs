namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder070
{
    public static FeatureSource eiae(SyncOptions options) => options.Destination;
}
