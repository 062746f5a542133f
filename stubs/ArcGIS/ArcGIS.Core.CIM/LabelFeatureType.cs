// Stand-in for the GIS host's SDK: the kind of feature a label placement is for.
namespace ArcGIS.Core.CIM {
	public enum LabelFeatureType { Point, Line, Polygon }
}
