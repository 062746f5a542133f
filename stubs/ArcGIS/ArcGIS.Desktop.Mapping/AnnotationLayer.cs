// Stand-in for the GIS host's SDK: a layer of annotation features.
namespace ArcGIS.Desktop.Mapping {
	public class AnnotationLayer : BasicFeatureLayer {
	}
}
