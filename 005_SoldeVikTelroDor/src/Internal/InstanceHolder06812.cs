namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder06812
{
    public static string dtbm() => nameof(MapLayerInfo.Category);
}
