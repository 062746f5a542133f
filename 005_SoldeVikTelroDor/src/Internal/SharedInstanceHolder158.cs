namespace SoldeVik.TelroDor.Internal;

internal static class SharedInstanceHolder158
{
    public static bool IsNothingToProcess(AlignPolygonsOperation operation) => operation.MetEmptyGeometry;
}
