// Stand-in for the GIS host's SDK: a group of layers.
namespace ArcGIS.Desktop.Mapping {
	public class GroupLayer : CompositeLayer, ILayerContainerEdit {
		public void RemoveLayer(Layer layer) => _layers.Remove(layer);
	}
}
