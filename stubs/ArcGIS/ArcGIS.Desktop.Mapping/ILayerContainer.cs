// Stand-in for the GIS host's SDK: a map or group layer that contains layers.
using System.Collections.Generic;

namespace ArcGIS.Desktop.Mapping {
	public interface ILayerContainer {
		IReadOnlyList<Layer> Layers { get; }
	}
}
