/*
 * Wraps a mosaic layer, keeping it typed as MosaicLayer; item behavior comes from the
 * MapMemberItem defaults.
 */
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal sealed class MosaicLayerItem : LayerItemBase
{
    private readonly Mapping.MosaicLayer _mosaicLayer;

    internal MosaicLayerItem(Mapping.MosaicLayer mosaicLayer) : base(mosaicLayer)
    {
        _mosaicLayer = mosaicLayer;
    }

    internal Mapping.MosaicLayer MosaicLayer => _mosaicLayer;
}
