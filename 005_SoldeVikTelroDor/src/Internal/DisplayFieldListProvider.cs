using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The fields of a layer or table of the map.
/// </summary>
internal static class DisplayFieldListProvider
{
    public static IReadOnlyList<Field> drgu(IDisplayTable displayTable) => displayTable.GetFields();
}
