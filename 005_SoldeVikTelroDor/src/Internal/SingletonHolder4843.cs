namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4843
{
    public static bool Invoke(RowCursorReader reader) => reader.ExcludeSelf;
}
