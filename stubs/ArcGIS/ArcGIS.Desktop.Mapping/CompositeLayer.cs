// Stand-in for the GIS host's SDK: a layer made of sublayers, held in order (a collection that tells of its changes).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ArcGIS.Desktop.Mapping {
	public abstract class CompositeLayer : Layer, ILayerContainer {
		protected readonly ObservableCollection<Layer> _layers = new ObservableCollection<Layer>();

		public IReadOnlyList<Layer> Layers => _layers;

		// Each sublayer, then the sublayers of a composite sublayer after it.
		public IReadOnlyList<Layer> GetLayersAsFlattenedList() => Map.Flatten(_layers, true).ToList();

		// Its sublayers' extents together (none when none has one).
		public override ArcGIS.Core.Geometry.Envelope QueryExtent(bool selectionOnly = false) =>
			_layers.Select(layer => layer.QueryExtent(selectionOnly)).Where(extent => extent != null && !extent.IsEmpty)
				.Aggregate((ArcGIS.Core.Geometry.Envelope)null, (union, extent) => union == null ? extent : union.Union(extent));

		// Whether it and each composite layer it stands in are visible.
		public bool IsLayerVisible() => IsVisible && (Parent is not CompositeLayer parent || parent.IsLayerVisible());

		internal void InsertLayer(int index, Layer layer) => _layers.Insert(System.Math.Min(index, _layers.Count), layer);
	}
}
