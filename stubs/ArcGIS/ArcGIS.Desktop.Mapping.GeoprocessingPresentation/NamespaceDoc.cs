// Stand-in for the GIS host's SDK: the namespace of the host's geoprocessing result presentation, which the parts name in a using only;
// none of its types is called, so it holds no public type.
namespace ArcGIS.Desktop.Mapping.GeoprocessingPresentation {
	internal static class NamespaceDoc {
	}
}
