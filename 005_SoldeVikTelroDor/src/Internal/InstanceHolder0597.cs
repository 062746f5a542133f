namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0597
{
    public static GeometryPayload.PartConverterCache fgce() => new GeometryPayload.PartConverterCache();
}
