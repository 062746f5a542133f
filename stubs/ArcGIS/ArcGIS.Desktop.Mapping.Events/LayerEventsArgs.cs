// Stand-in for the GIS host's SDK: the arguments of a layer event: the layers concerned.
using System;
using System.Collections.Generic;

namespace ArcGIS.Desktop.Mapping.Events {
	public class LayerEventsArgs : EventArgs {
		public LayerEventsArgs(IEnumerable<Layer> layers) {
			Layers = new List<Layer>(layers);
		}

		public IReadOnlyList<Layer> Layers { get; }
	}
}
