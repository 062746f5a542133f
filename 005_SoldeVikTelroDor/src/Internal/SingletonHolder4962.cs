namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4962
{
    public static void Invoke(RowCursorReader reader, double tolerance) => reader.Tolerance = tolerance;
}
