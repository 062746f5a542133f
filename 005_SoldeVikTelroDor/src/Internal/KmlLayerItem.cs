/*
 * Wraps a KML layer and exposes it typed as KMLLayer; item behavior uses the MapMemberItem
 * defaults.
 */
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal sealed class KmlLayerItem : LayerItemBase
{
    private readonly Mapping.KMLLayer _kmlLayer;

    internal KmlLayerItem(Mapping.KMLLayer layer) : base(layer)
    {
        _kmlLayer = layer;
    }

    internal Mapping.KMLLayer KMLLayer => _kmlLayer;
}
