namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder31912
{
    public static bool dygu(SplitPolygonsParameters parameters) => parameters.IsActive;
}
