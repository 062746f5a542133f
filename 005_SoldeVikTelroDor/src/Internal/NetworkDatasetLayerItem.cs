/*
 * Wraps a network dataset layer and keeps it typed as NetworkDatasetLayer; visibility, editability
 * and geometry type stay at the MapMemberItem defaults.
 */
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal sealed class NetworkDatasetLayerItem : LayerItemBase
{
    private readonly Mapping.NetworkDatasetLayer _networkDatasetLayer;

    internal NetworkDatasetLayerItem(Mapping.NetworkDatasetLayer networkDatasetLayer) : base(networkDatasetLayer)
    {
        _networkDatasetLayer = networkDatasetLayer;
    }

    internal Mapping.NetworkDatasetLayer NetworkDatasetLayer => _networkDatasetLayer;
}
