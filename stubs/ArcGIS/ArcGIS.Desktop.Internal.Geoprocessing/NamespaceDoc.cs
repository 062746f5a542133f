// Stand-in for the GIS host's SDK: a namespace of the host's that the parts name in a using only; none of its types is called,
// so it holds no public type.
namespace ArcGIS.Desktop.Internal.Geoprocessing {
	internal static class NamespaceDoc {
	}
}
