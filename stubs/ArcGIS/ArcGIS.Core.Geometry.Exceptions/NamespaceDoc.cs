// Stand-in for the GIS host's SDK: the namespace of the host's geometry exceptions, which the parts name in a using only (the
// geometry error they catch, GeometryObjectException, stands in ArcGIS.Core.Geometry); it holds no public type.
namespace ArcGIS.Core.Geometry.Exceptions {
	internal static class NamespaceDoc {
	}
}
