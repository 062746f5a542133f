using System.Collections.Generic;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The layers selected in a map view's contents.
/// </summary>
internal static class MapLayerSource
{
    public static IReadOnlyList<Layer> drva(MapView mapView) => mapView.GetSelectedLayers();
}
