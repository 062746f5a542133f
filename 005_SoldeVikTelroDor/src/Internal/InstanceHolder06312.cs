using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The selection of a layer or table of the map.
/// </summary>
internal static class InstanceHolder06312
{
    public static Selection dtbc(IDisplayTable displayTable) => displayTable.GetSelection();
}
