// Stand-in for the GIS host's SDK: markers placed along a stroke (held).
namespace ArcGIS.Core.CIM {
	public class CIMMarkerStrokePlacement : CIMMarkerPlacement {
	}
}
