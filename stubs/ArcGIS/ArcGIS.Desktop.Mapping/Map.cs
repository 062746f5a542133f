// Stand-in for the GIS host's SDK: a map: its layers and tables as they were added, listed flat on request; nothing is drawn.
// The maps made are remembered (weakly) so that a layer or table can name the map and container that hold it.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework;

namespace ArcGIS.Desktop.Mapping {
	public class Map : ILayerContainerEdit, IStandaloneTableContainer {
		private static readonly ConditionalWeakTable<Map, object> _maps = new ConditionalWeakTable<Map, object>();

		public Map() {
			_maps.Add(this, null);
		}

		internal static IEnumerable<Map> All => _maps.Select(entry => entry.Key);

		public string Name { get; set; }

		public List<Layer> Layers { get; } = new List<Layer>();

		IReadOnlyList<Layer> ILayerContainer.Layers => Layers;

		public void RemoveLayer(Layer layer) => Layers.Remove(layer);

		public List<StandaloneTable> Tables { get; } = new List<StandaloneTable>();

		public IReadOnlyList<StandaloneTable> StandaloneTables => Tables;

		public SpatialReference SpatialReference { get; set; }

		public OperationManager OperationManager { get; } = new OperationManager();

		// Each layer, then the layers of a group (composite) layer after it.
		public IReadOnlyList<Layer> GetLayersAsFlattenedList() => Flatten(Layers).ToList();

		// The map's tables, then those of its group layers.
		public IReadOnlyList<StandaloneTable> GetStandaloneTablesAsFlattenedList() =>
			Tables.Concat(Flatten(Layers).OfType<GroupLayer>().SelectMany(group => group.StandaloneTables)).ToList();

		public IReadOnlyList<MapMember> GetMapMembersAsFlattenedList() => Flatten(Layers).Cast<MapMember>().Concat(GetStandaloneTablesAsFlattenedList()).ToList();

		private static IEnumerable<Layer> Flatten(IEnumerable<Layer> layers) =>
			layers.SelectMany(layer => new[] { layer }.Concat(layer is CompositeLayer composite ? Flatten(composite.Layers) : Enumerable.Empty<Layer>()));
	}
}
