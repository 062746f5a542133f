/*
 * Wraps a surface layer, keeping it typed as SurfaceLayer; item behavior comes from the
 * MapMemberItem defaults.
 */
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal sealed class SurfaceLayerItem : LayerItemBase
{
    private readonly Mapping.SurfaceLayer _surfaceLayer;

    internal SurfaceLayerItem(Mapping.SurfaceLayer surfaceLayer) : base(surfaceLayer)
    {
        _surfaceLayer = surfaceLayer;
    }

    internal Mapping.SurfaceLayer SurfaceLayer => _surfaceLayer;
}
