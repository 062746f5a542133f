// Stand-in for the GIS host's SDK: how two selections are combined.
namespace ArcGIS.Core.Data {
	public enum SetOperation { Union, Intersection, Difference, SymmetricDifference }
}
