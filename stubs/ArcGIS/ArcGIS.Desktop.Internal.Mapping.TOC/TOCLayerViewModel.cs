// Stand-in for the GIS host's SDK: the node of a layer in a contents view.
using ArcGIS.Desktop.Mapping;

namespace ArcGIS.Desktop.Internal.Mapping.TOC {
	public class TOCLayerViewModel : TOCMapMemberViewModel {
		public TOCLayerViewModel(Layer layer, Map map, object hostPane) : base(layer, map, hostPane) {
		}
	}
}
