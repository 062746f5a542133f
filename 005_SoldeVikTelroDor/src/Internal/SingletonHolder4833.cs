namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4833
{
    public static void Invoke(GeometryQuery query, double tolerance) => query.Tolerance = tolerance;
}
