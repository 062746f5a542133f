// Stand-in for the GIS host's SDK: how a stroke's corners are drawn.
namespace ArcGIS.Core.CIM {
	public enum LineJoinStyle { Bevel, Round, Miter }
}
