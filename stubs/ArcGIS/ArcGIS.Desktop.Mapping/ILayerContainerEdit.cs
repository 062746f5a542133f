// Stand-in for the GIS host's SDK: a map or group layer whose layers can be moved or removed.
namespace ArcGIS.Desktop.Mapping {
	public interface ILayerContainerEdit : ILayerContainer {
		void RemoveLayer(Layer layer);
	}
}
