namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1744
{
    public static void feyc(GeometryQueryOperation operation, double tolerance) => operation.SetTolerance(tolerance);
}
