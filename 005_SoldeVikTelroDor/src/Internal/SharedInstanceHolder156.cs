namespace SoldeVik.TelroDor.Internal;

internal static class SharedInstanceHolder156
{
    public static bool HasConfigError(AlignPolygonsOperation operation) => operation.MetNullGeometry;
}
