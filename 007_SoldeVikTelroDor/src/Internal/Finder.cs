namespace SoldeVik.TelroDor.Internal;

internal static class Finder
{
    public static NativeHandle enw(RecordCursor cursor) => cursor.GetData();
}
