/*
 * Wraps a TopologyLayer as a layer item. It keeps a typed reference alongside whatever
 * LayerItemBase stores.
 */
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TopologyLayerItem : LayerItemBase
    {
        private readonly TopologyLayer ttopolayer;

        internal TopologyLayerItem(TopologyLayer topo) : base(topo)
        {
            ttopolayer = topo;
        }

        internal TopologyLayer TopologyLayer => ttopolayer;
    }
}
