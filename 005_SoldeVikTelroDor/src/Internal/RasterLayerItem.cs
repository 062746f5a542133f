/*
 * Wraps a raster layer; RasterLayer2 returns the same object as the inherited RasterLayer, but
 * typed as Mapping.RasterLayer instead of BasicRasterLayer.
 */
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal sealed class RasterLayerItem : BasicRasterLayerItem,
    IRasterLayerItem,
    IRasterItem,
    IFeatureItem
{
    private readonly Mapping.RasterLayer _rasterLayer;

    internal RasterLayerItem(Mapping.RasterLayer rasterLayer) : base(rasterLayer)
    {
        _rasterLayer = rasterLayer;
    }

    internal Mapping.RasterLayer RasterLayer2 => _rasterLayer;
}
