namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0055
{
    public static void Invoke(GeometryAccumulator2 accumulator) => accumulator.Dispose();
}
