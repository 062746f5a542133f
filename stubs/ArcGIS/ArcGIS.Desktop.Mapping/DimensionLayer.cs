// Stand-in for the GIS host's SDK: a layer of dimension features.
namespace ArcGIS.Desktop.Mapping {
	public class DimensionLayer : BasicFeatureLayer {
	}
}
