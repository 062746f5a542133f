using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The table behind a layer or table of the map.
/// </summary>
internal static class DisplayTableHelper
{
    public static Table drig(IDisplayTable displayTable) => displayTable.GetTable();
}
