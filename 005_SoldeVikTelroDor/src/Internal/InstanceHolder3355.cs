using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a layer or table editable or read-only.
/// </summary>
internal static class InstanceHolder3355
{
    public static void exus(IDisplayTable table, bool editable) => table.SetEditable(editable);
}
