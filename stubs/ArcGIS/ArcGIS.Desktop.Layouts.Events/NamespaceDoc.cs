// Stand-in for the GIS host's SDK: the namespace of the host's layout events, which the parts name in a using only;
// none of its types is called, so it holds no public type.
namespace ArcGIS.Desktop.Layouts.Events {
	internal static class NamespaceDoc {
	}
}
