/*
 * Wraps a composite map layer as a layer item whose child items are built once and exposed, as the
 * same array, both as layers and as feature items.
 */
using System.Linq;
using System.Threading.Tasks;

using ArcGIS.Desktop.Mapping;


namespace SoldeVik.TelroDor.Internal {
    internal sealed class CompositeLayerItem2 : LayerItem, ILayerContainer2, IItemSource {
        private readonly LayerItem[] Lg;

        internal CompositeLayerItem2(ArcGIS.Desktop.Mapping.CompositeLayer compositeLayer) : base(compositeLayer) {
            // Feature layers and nested composite layers each become a child item. Other layer
            // kinds yield null and are filtered out, so no entry is null.
            Lg = compositeLayer.Layers
                .Select(layer => {
                    if (layer is BasicFeatureLayer fl) return SoldeVik.TelroDor.Tools.IdentifyPro.IdentifyProTool.MakeTocItem(fl);
                    if (layer is ArcGIS.Desktop.Mapping.CompositeLayer cl) return cl.MakeTocItem();
                    return null;
                })
                .Where(o => o != null)
                .ToArray();
        }

        public LayerItem[] Layers => Lg;
        public IFeatureItem[] Items => Lg;
        public Task<IFeatureItem[]> GetItemsAsync() => Task.FromResult(Items);
    }
}
