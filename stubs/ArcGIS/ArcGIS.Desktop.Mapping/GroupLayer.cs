// Stand-in for the GIS host's SDK: a group of layers and tables.
using System.Collections.Generic;

namespace ArcGIS.Desktop.Mapping {
	public class GroupLayer : CompositeLayer, ILayerContainerEdit, IStandaloneTableContainer {
		public void RemoveLayer(Layer layer) => _layers.Remove(layer);

		// The tables put in the group.
		public List<StandaloneTable> StandaloneTables { get; } = new List<StandaloneTable>();

		IReadOnlyList<StandaloneTable> IStandaloneTableContainer.StandaloneTables => StandaloneTables;
	}
}
