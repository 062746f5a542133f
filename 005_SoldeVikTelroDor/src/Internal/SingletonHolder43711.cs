namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder43711
{
    public static void SetMethod(SplitPolygonsParameters parameters, SplitPolygonsMethod method) => parameters.SplitMethod = method;
}
