namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4982
{
    public static void Invoke(RowCursorReader reader, bool excludeSelf) => reader.ExcludeSelf = excludeSelf;
}
