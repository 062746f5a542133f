using System.Collections.Generic;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The standalone tables selected in a map view's contents.
/// </summary>
internal static class SelfHolder0682
{
    public static IReadOnlyList<StandaloneTable> duog(MapView mapView) => mapView.GetSelectedStandaloneTables();
}
