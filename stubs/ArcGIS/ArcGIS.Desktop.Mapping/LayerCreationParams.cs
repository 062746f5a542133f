// Stand-in for the GIS host's SDK: what a layer is created from, and its name.
namespace ArcGIS.Desktop.Mapping {
	public abstract class LayerCreationParams {
		public string Name { get; set; }
	}
}
