namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0443
{
    public static void SetOutputName(SplitPolygonsParameters parameters, string name) => parameters.Name = name;
}
