namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4823
{
    public static double Invoke(RowCursorReader reader) => reader.Tolerance;
}
