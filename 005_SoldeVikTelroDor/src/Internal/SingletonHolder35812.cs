namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder35812
{
    public static void SetUseSplitSelection(SplitPolygonsParameters parameters, bool useSelection) => parameters.IsActive = useSelection;
}
