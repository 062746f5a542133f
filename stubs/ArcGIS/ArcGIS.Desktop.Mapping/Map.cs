// Stand-in for the GIS host's SDK: a map: its layers and tables as they were added (collections that tell of their changes), listed
// flat on request; nothing is drawn.
// The maps made are remembered (weakly) so that a layer or table can name the map and container that hold it.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework;

namespace ArcGIS.Desktop.Mapping {
	public class Map : ILayerContainerEdit, IStandaloneTableContainerEdit {
		private static readonly ConditionalWeakTable<Map, object> _maps = new ConditionalWeakTable<Map, object>();

		public Map() {
			_maps.Add(this, null);
		}

		internal static IEnumerable<Map> All => _maps.Select(entry => entry.Key);

		public string Name { get; set; }

		// The union of its layers' extents (null when none has one).
		public Envelope CalculateFullExtent() =>
			Layers.Select(layer => layer.QueryExtent()).Where(extent => extent != null && !extent.IsEmpty)
				.Aggregate((Envelope)null, (union, extent) => union == null ? extent : union.Union(extent));

		// No view sets a map's default extent here: it is its full extent.
		public Envelope GetDefaultExtent() => CalculateFullExtent();

		private ArcGIS.Core.CIM.CIMMap _definition;

		// Its definition, one held per map (what is set on it is kept), naming it and its layers' and tables' URIs as they stand.
		public ArcGIS.Core.CIM.CIMMap GetDefinition() {
			_definition ??= new ArcGIS.Core.CIM.CIMMap();
			_definition.Name = Name;
			_definition.Layers = Layers.Select(layer => layer.URI).ToArray();
			_definition.StandaloneTables = Tables.Select(table => table.URI).ToArray();
			return _definition;
		}

		public ObservableCollection<Layer> Layers { get; } = new ObservableCollection<Layer>();

		IReadOnlyList<Layer> ILayerContainer.Layers => Layers;

		public void RemoveLayer(Layer layer) => Layers.Remove(layer);

		public void RemoveLayers(IEnumerable<Layer> layers) {
			foreach (var layer in layers.ToList()) RemoveLayer(layer);
		}

		// Moves one of its own layers to the index (kept within its layers).
		public void MoveLayer(Layer layer, int index) {
			int from = Layers.IndexOf(layer);
			if (from >= 0) Layers.Move(from, System.Math.Clamp(index, 0, Layers.Count - 1));
		}

		// The layer of that URI: its own, or at all levels when recursive; else null.
		public Layer FindLayer(string uri, bool recursive) => Flatten(Layers, recursive).FirstOrDefault(layer => layer.URI == uri);

		public void RemoveStandaloneTable(StandaloneTable table) => Tables.Remove(table);

		public void RemoveStandaloneTables(IEnumerable<StandaloneTable> tables) {
			foreach (var table in tables.ToList()) RemoveStandaloneTable(table);
		}

		public StandaloneTable FindStandaloneTable(string uri) => Tables.FirstOrDefault(table => table.URI == uri);

		// The layers of that name: the map's own, or at all levels when recursive.
		public IReadOnlyList<Layer> FindLayers(string name, bool recursive = false) =>
			(recursive ? Flatten(Layers) : Layers).Where(layer => layer.Name == name).ToList();

		public IReadOnlyList<StandaloneTable> FindStandaloneTables(string name) => Tables.Where(table => table.Name == name).ToList();

		public ObservableCollection<StandaloneTable> Tables { get; } = new ObservableCollection<StandaloneTable>();

		public IReadOnlyList<StandaloneTable> StandaloneTables => Tables;

		public SpatialReference SpatialReference { get; set; }

		// The stand-in's maps have no display unit formats: none for their locations.
		public ArcGIS.Desktop.Core.UnitFormats.DisplayUnitFormat GetLocationUnitFormat() => null;

		private readonly List<Bookmark> _bookmarks = new List<Bookmark>();

		public IReadOnlyList<Bookmark> GetBookmarks() => _bookmarks.ToList();

		public Bookmark AddBookmark(ArcGIS.Core.CIM.CIMBookmark cimBookmark) {
			var bookmark = new Bookmark(cimBookmark);
			_bookmarks.Add(bookmark);
			return bookmark;
		}

		public OperationManager OperationManager { get; } = new OperationManager();

		// Each layer, then the layers of a group (composite) layer after it.
		public IReadOnlyList<Layer> GetLayersAsFlattenedList() => Flatten(Layers).ToList();

		// The map's tables, then those of its group layers.
		public IReadOnlyList<StandaloneTable> GetStandaloneTablesAsFlattenedList() =>
			Tables.Concat(Flatten(Layers).OfType<GroupLayer>().SelectMany(group => group.StandaloneTables)).ToList();

		// The map's layers and tables (those of its group layers too when recursive), each with its data connection.
		public IEnumerable<MapMember> GetMapTablesAndConnections(bool recursive) =>
			Flatten(Layers, recursive).Cast<MapMember>().Concat(recursive ? GetStandaloneTablesAsFlattenedList() : Tables);

		public IReadOnlyList<MapMember> GetMapMembersAsFlattenedList() => Flatten(Layers).Cast<MapMember>().Concat(GetStandaloneTablesAsFlattenedList()).ToList();

		// The selected rows of the map's layers and tables (those with a selection), by member.
		public SelectionSet GetSelection() => SelectionSet.FromDictionary(GetMapMembersAsFlattenedList().OfType<IDisplayTable>()
			.Select(table => (Member: (MapMember)table, Ids: table.GetSelection()?.GetObjectIDs().ToList() ?? new List<long>()))
			.Where(entry => entry.Ids.Count > 0).ToDictionary(entry => entry.Member, entry => entry.Ids));

		internal static IEnumerable<Layer> Flatten(IEnumerable<Layer> layers, bool recursive) => recursive ? Flatten(layers) : layers;

		private static IEnumerable<Layer> Flatten(IEnumerable<Layer> layers) =>
			layers.SelectMany(layer => new[] { layer }.Concat(layer is CompositeLayer composite ? Flatten(composite.Layers) : Enumerable.Empty<Layer>()));
	}
}
