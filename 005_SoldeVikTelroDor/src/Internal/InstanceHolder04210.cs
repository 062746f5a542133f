namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder04210
{
    public static string ctaq() => nameof(MapLayerInfo.Name);
}
