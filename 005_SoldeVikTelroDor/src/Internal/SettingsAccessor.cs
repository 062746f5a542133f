namespace SoldeVik.TelroDor.Internal;

internal static class SettingsAccessor
{
    public static GroupingOptions Invoke(TableQueryCursor cursor) => cursor.Data;
}
