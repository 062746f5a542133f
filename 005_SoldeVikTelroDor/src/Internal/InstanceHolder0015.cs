namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0015
{
    public static GeometryAccumulator2 Invoke() => new GeometryAccumulator2();
}
