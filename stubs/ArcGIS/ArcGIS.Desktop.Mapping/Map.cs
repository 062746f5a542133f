// Stand-in for the GIS host's SDK: a map: its layers and tables as they were added; nothing is drawn.
using System.Collections.Generic;
using ArcGIS.Desktop.Framework;

namespace ArcGIS.Desktop.Mapping {
	public class Map {
		public List<Layer> Layers { get; } = new List<Layer>();

		public List<StandaloneTable> Tables { get; } = new List<StandaloneTable>();

		public OperationManager OperationManager { get; } = new OperationManager();
	}
}
