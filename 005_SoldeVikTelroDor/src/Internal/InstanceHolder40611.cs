using System.Collections.Generic;
using ArcGIS.Desktop.Core.Geoprocessing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Turns values into geoprocessing tool values.
/// </summary>
internal static class InstanceHolder40611
{
    public static IReadOnlyList<string> dubm(IEnumerable<object> values) => ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray([.. values]);
}
