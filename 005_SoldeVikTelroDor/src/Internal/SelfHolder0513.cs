namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0513
{
    public static void SetAddInputIdField(SplitPolygonsParameters parameters, bool add) => parameters.AddSourceIdField = add;
}
