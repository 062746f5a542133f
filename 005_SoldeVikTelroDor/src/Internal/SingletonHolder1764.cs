namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1764
{
    public static void feyg(GeometryQueryOperation operation, Envelope3 extent) => operation.SetExtent(extent);
}
