/*
 * Base for raster layer wrappers that keeps the typed BasicRasterLayer; it overrides nothing, so
 * it reports not visible, not editable and unknown geometry through the MapMemberItem defaults.
 */
using System.Diagnostics.CodeAnalysis;
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

[SuppressMessage("ReSharper", "RedundantExtendsListEntry", Justification = "Come on, we're organizing.")]
internal abstract class BasicRasterLayerItem : LayerItemBase,
    IRasterItem,
    IFeatureItem
{
    private readonly Mapping.BasicRasterLayer _rasterLayer;

    internal BasicRasterLayerItem(Mapping.BasicRasterLayer rasterLayer) : base(rasterLayer)
    {
        _rasterLayer = rasterLayer;
    }

    internal Mapping.BasicRasterLayer RasterLayer => _rasterLayer;
}
