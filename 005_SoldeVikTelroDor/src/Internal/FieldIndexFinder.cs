using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The index of a field of a table by its name (-1 when none).
/// </summary>
internal static class FieldIndexFinder
{
    public static int FindField(Table table, string name) => table.GetDefinition().FindField(name);
}
