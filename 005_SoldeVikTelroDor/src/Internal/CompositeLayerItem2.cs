using System.Linq;
using System.Threading.Tasks;

using ArcGIS.Desktop.Mapping;


namespace SoldeVik.TelroDor.Internal {
    internal sealed class CompositeLayerItem2 : LayerItem, ILayerContainer2, IItemSource {
        private readonly LayerItem[] Lg;

        internal CompositeLayerItem2(ArcGIS.Desktop.Mapping.CompositeLayer compositeLayer) : base(compositeLayer) {
            Lg = compositeLayer.Layers
                .Select(layer => {
                    if (layer is BasicFeatureLayer fl) return fl.ToInterface();
                    if (layer is ArcGIS.Desktop.Mapping.CompositeLayer cl) return cl.ToInterface();
                    return null;
                })
                .Where(o => o != null)
                .ToArray();
        }

        public LayerItem[] Layers => Lg;
        public IFeatureItem[] Items => this.Children();
        public Task<IFeatureItem[]> GetItemsAsync() => Task.FromResult(Items);
    }
}
