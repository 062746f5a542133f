namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder04010
{
    public static string ctam() => nameof(MapLayerInfo.Location);
}
