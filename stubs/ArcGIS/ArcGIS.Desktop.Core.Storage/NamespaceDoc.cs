// Stand-in for the GIS host's SDK: the namespace of the host's project storage, which the parts name in a using only;
// none of its types is called, so it holds no public type.
namespace ArcGIS.Desktop.Core.Storage {
	internal static class NamespaceDoc {
	}
}
