// Stand-in for the GIS host's SDK: the dimension of the result an engine operation is asked for.
namespace ArcGIS.Core.Geometry {
	public enum GeometryDimensionType { EsriGeometry0Dimension = 0, EsriGeometry1Dimension = 1, EsriGeometry2Dimension = 2, EsriGeometry3Dimension = 3 }
}
