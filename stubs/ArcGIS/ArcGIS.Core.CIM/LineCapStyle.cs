// Stand-in for the GIS host's SDK: how a stroke's ends are drawn.
namespace ArcGIS.Core.CIM {
	public enum LineCapStyle { Butt, Round, Square }
}
