namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder07212
{
    public static string dtbu() => nameof(MapLayerInfo.RasterBandName);
}
