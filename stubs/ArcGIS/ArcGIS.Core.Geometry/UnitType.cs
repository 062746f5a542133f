// Stand-in for the GIS host's SDK: the kinds of unit of measure.
namespace ArcGIS.Core.Geometry {
	public enum UnitType { Linear, Angular, Area }
}
