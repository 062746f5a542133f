namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder41811
{
    public static string dyok(SplitPolygonsParameters parameters) => parameters.Description;
}
