namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder5002
{
    public static void Invoke(RowCursorReader reader, bool useSpatialIndex) => reader.UseSpatialIndex = useSpatialIndex;
}
