namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4863
{
    public static bool Invoke(RowCursorReader reader) => reader.UseSpatialIndex;
}
