// Stand-in for the GIS host's SDK: the units of a time value in the cartographic definitions (members as the parts name them).
namespace ArcGIS.Core.CIM {
	public enum esriTimeUnits { esriTimeUnitsUnknown = 0 }
}
