// Stand-in for the GIS host's SDK: a layer of point, line or polygon features.
namespace ArcGIS.Desktop.Mapping {
	public class FeatureLayer : BasicFeatureLayer {
	}
}
