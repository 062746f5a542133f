// Stand-in for the GIS host's SDK: a layer made of sublayers, held in order.
using System.Collections.Generic;

namespace ArcGIS.Desktop.Mapping {
	public abstract class CompositeLayer : Layer, ILayerContainer {
		protected readonly List<Layer> _layers = new List<Layer>();

		public IReadOnlyList<Layer> Layers => _layers;

		internal void InsertLayer(int index, Layer layer) => _layers.Insert(System.Math.Min(index, _layers.Count), layer);
	}
}
