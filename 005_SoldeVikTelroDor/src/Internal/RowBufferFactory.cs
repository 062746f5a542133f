using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A row buffer of a table.
/// </summary>
internal static class RowBufferFactory
{
    public static RowBuffer Create(Table table) => table.CreateRowBuffer();
}
