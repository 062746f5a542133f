// Stand-in for the GIS host's SDK: a view of a map: its extent, camera, the layers and tables selected in its contents and the
// overlays added to it, held; nothing is drawn and there is no screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Desktop.Mapping {
	public class MapView {
		private readonly List<Layer> _selectedLayers = new List<Layer>();
		private readonly List<StandaloneTable> _selectedTables = new List<StandaloneTable>();
		private readonly List<Overlay> _overlays = new List<Overlay>();

		public MapView(Map map) {
			Map = map;
		}

		public static MapView Active { get; set; }

		public Map Map { get; }

		public Envelope Extent { get; set; }

		public Camera Camera { get; set; } = new Camera();

		// The time and range the view shows (none unless set).
		public TimeRange Time { get; set; }

		public RangeExtent Range { get; set; }

		// No screen: a client point has no map point.
		public MapPoint ClientToMap(System.Windows.Point clientPoint) => throw new NotSupportedException("The stand-in has no screen.");

		// Nothing is drawn: there is nothing to flash.
		public void FlashFeature(SelectionSet selectionSet) {
		}

		// Nothing is drawn: there is nothing to redraw.
		public void Redraw(bool clearCache) {
		}

		// The extent becomes the selected features' extent (false when they have no shape).
		public Task<bool> ZoomToAsync(SelectionSet selectionSet, TimeSpan? duration = null) {
			var extent = Union(selectionSet.Shapes.Select(shape => shape.Extent));
			if (extent == null) return Task.FromResult(false);
			Extent = extent;
			return Task.FromResult(true);
		}

		// The extent, as large as it is, is centred on the selected features (their extent when the view has none).
		public Task<bool> PanToAsync(SelectionSet selectionSet, TimeSpan? duration = null) {
			var extent = Union(selectionSet.Shapes.Select(shape => shape.Extent));
			if (extent == null) return Task.FromResult(false);
			Extent = Extent == null || Extent.IsEmpty ? extent : GeometryEngine.Instance.Move(Extent, extent.Center.X - Extent.Center.X, extent.Center.Y - Extent.Center.Y) as Envelope;
			return Task.FromResult(true);
		}

		// The extent becomes that of the map's feature and raster layers.
		public Task<bool> ZoomToFullExtentAsync(TimeSpan? duration = null) {
			var extent = Union(Map?.GetLayersAsFlattenedList().Select(layer => layer switch {
				BasicFeatureLayer featureLayer => featureLayer.QueryExtent(),
				BasicRasterLayer rasterLayer => rasterLayer.QueryExtent(),
				_ => null
			}) ?? Enumerable.Empty<Envelope>());
			if (extent == null) return Task.FromResult(false);
			Extent = extent;
			return Task.FromResult(true);
		}

		private static Envelope Union(IEnumerable<Envelope> extents) {
			Envelope union = null;
			foreach (var extent in extents.Where(extent => extent != null && !extent.IsEmpty))
				union = union == null ? extent : union.Union(extent);
			return union;
		}

		// The view's extent becomes the geometry's (no screen: nothing moves).
		public bool ZoomTo(Geometry geometry, TimeSpan? duration = null, bool maintainViewDirection = false) {
			Extent = geometry.Extent;
			return true;
		}

		public double FieldOfView { get; set; }

		public IReadOnlyList<Layer> GetSelectedLayers() => _selectedLayers;

		public IReadOnlyList<StandaloneTable> GetSelectedStandaloneTables() => _selectedTables;

		public void SelectLayers(IReadOnlyCollection<Layer> layers) {
			_selectedLayers.Clear();
			_selectedLayers.AddRange(layers);
		}

		public void SelectStandaloneTables(IReadOnlyCollection<StandaloneTable> tables) {
			_selectedTables.Clear();
			_selectedTables.AddRange(tables);
		}

		private DataSourceMember _selectedDataSourceMember;

		// The data-source node selected in the contents (none unless selected).
		public DataSourceMember GetSelectedDataSourceMember() => _selectedDataSourceMember;

		public void SelectDataSourceMember(DataSourceMember dataSourceMember) => _selectedDataSourceMember = dataSourceMember;

		// The overlays the view holds; disposing one removes it.
		public IReadOnlyList<IDisposable> Overlays => _overlays;

		public Task<IDisposable> AddOverlayAsync(Geometry geometry, CIMSymbolReference symbol, double referenceScale = -1) {
			var overlay = new Overlay(this, geometry, symbol);
			_overlays.Add(overlay);
			return Task.FromResult<IDisposable>(overlay);
		}

		// A graphic overlay (a text graphic's shape and symbol held as its geometry and symbol).
		public Task<IDisposable> AddOverlayAsync(CIMGraphic graphic, double referenceScale = -1) => Task.FromResult(AddOverlay(graphic, referenceScale));

		public IDisposable AddOverlay(CIMGraphic graphic, double referenceScale = -1) {
			var text = graphic as CIMTextGraphic;
			var overlay = new Overlay(this, text?.Shape, text?.Symbol) { Graphic = graphic };
			_overlays.Add(overlay);
			return overlay;
		}

		public void UpdateOverlay(IDisposable overlay, Geometry geometry, CIMSymbolReference symbol, double referenceScale = -1) {
			if (overlay is Overlay held && _overlays.Contains(held)) {
				held.Geometry = geometry;
				held.Symbol = symbol;
			}
		}

		public System.Windows.Point MapToScreen(MapPoint mapPoint) => throw new NotSupportedException("No screen stands behind the map view stand-in.");

		private sealed class Overlay : IDisposable {
			private readonly MapView _view;

			public Overlay(MapView view, Geometry geometry, CIMSymbolReference symbol) {
				_view = view; Geometry = geometry; Symbol = symbol;
			}

			public Geometry Geometry { get; set; }

			public CIMSymbolReference Symbol { get; set; }

			public CIMGraphic Graphic { get; set; }

			public void Dispose() => _view._overlays.Remove(this);
		}
	}
}
