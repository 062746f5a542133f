namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder07012
{
    public static string dtbq() => nameof(MapLayerInfo.GeometryType);
}
