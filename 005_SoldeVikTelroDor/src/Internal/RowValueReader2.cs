using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A row's value.
/// </summary>
internal static class RowValueReader2
{
    public static object GetValue(Row row, int index) => row[index];
}
