namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0025
{
    public static void Invoke(GeometryAccumulator2 accumulator, GeometryQuery query) => accumulator.Open(query);
}
