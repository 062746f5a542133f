// Stand-in for the GIS host's SDK: a group of layers and tables (collections that tell of their changes).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ArcGIS.Desktop.Mapping {
	public class GroupLayer : CompositeLayer, ILayerContainerEdit, IStandaloneTableContainerEdit {
		public void RemoveLayer(Layer layer) => _layers.Remove(layer);

		public void RemoveLayers(IEnumerable<Layer> layers) {
			foreach (var layer in layers.ToList()) RemoveLayer(layer);
		}

		// Moves one of its own layers to the index (kept within its layers).
		public void MoveLayer(Layer layer, int index) {
			int from = _layers.IndexOf(layer);
			if (from >= 0) _layers.Move(from, System.Math.Clamp(index, 0, _layers.Count - 1));
		}

		// The layer of that URI: its own, or at all levels when recursive; else null.
		public Layer FindLayer(string uri, bool recursive) => Map.Flatten(_layers, recursive).FirstOrDefault(layer => layer.URI == uri);

		// The tables put in the group.
		public ObservableCollection<StandaloneTable> StandaloneTables { get; } = new ObservableCollection<StandaloneTable>();

		IReadOnlyList<StandaloneTable> IStandaloneTableContainer.StandaloneTables => StandaloneTables;

		public StandaloneTable FindStandaloneTable(string uri) => StandaloneTables.FirstOrDefault(table => table.URI == uri);

		public void RemoveStandaloneTable(StandaloneTable table) => StandaloneTables.Remove(table);

		public void RemoveStandaloneTables(IEnumerable<StandaloneTable> tables) {
			foreach (var table in tables.ToList()) RemoveStandaloneTable(table);
		}
	}
}
