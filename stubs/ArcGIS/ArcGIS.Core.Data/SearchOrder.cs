// Stand-in for the GIS host's SDK: whether a spatial query looks at the attributes or at the shapes first.
namespace ArcGIS.Core.Data {
	public enum SearchOrder { Attribute, Spatial }
}
