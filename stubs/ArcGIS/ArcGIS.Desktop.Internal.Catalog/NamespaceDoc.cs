// Stand-in for the GIS host's SDK: the namespace of the host's internal catalog types, which the parts name in a using only;
// none of its types is called, so it holds no public type.
namespace ArcGIS.Desktop.Internal.Catalog {
	internal static class NamespaceDoc {
	}
}
