using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The index of a row's field by its name (-1 when none).
/// </summary>
internal static class InstanceHolder500
{
    public static int FindField(Row row, string name) => string.IsNullOrEmpty(name) ? -1 : row.FindField(name);
}
