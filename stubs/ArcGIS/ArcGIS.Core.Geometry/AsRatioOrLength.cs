// Stand-in for the GIS host's SDK: whether a distance along a curve is a ratio of its length or a length.
namespace ArcGIS.Core.Geometry {
	public enum AsRatioOrLength { AsRatio, AsLength }
}
