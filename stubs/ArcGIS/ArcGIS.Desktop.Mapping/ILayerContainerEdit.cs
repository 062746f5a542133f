// Stand-in for the GIS host's SDK: a map or group layer whose layers can be found, moved or removed.
using System.Collections.Generic;

namespace ArcGIS.Desktop.Mapping {
	public interface ILayerContainerEdit : ILayerContainer {
		void RemoveLayer(Layer layer);
		void RemoveLayers(IEnumerable<Layer> layers);
		void MoveLayer(Layer layer, int index);
		Layer FindLayer(string uri, bool recursive);
	}
}
