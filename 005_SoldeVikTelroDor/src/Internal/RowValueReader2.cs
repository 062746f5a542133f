using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a row's value at a field index.
/// </summary>
internal static class RowValueReader2
{
    public static object GetValue(Row row, int index) => row[index];
}
