// Stand-in for the GIS host's SDK: a layer made of sublayers, held in order (a collection that tells of its changes).
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ArcGIS.Desktop.Mapping {
	public abstract class CompositeLayer : Layer, ILayerContainer {
		protected readonly ObservableCollection<Layer> _layers = new ObservableCollection<Layer>();

		public IReadOnlyList<Layer> Layers => _layers;

		internal void InsertLayer(int index, Layer layer) => _layers.Insert(System.Math.Min(index, _layers.Count), layer);
	}
}
