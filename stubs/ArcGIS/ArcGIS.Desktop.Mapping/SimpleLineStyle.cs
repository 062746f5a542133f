// Stand-in for the GIS host's SDK: the dash pattern of a simple line symbol (members as the parts name them).
namespace ArcGIS.Desktop.Mapping {
	public enum SimpleLineStyle { Solid = 0 }
}
