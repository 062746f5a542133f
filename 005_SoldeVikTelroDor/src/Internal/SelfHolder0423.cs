namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0423
{
    public static void SetUseInputSelection(SplitPolygonsParameters parameters, bool useSelection) => parameters.UseSelection = useSelection;
}
