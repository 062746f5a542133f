using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a raster attribute table editable or read-only.
/// </summary>
internal static class InstanceHolder3375
{
    public static void exuw(CIMRasterTable table, bool editable) => table.Editable = editable;
}
