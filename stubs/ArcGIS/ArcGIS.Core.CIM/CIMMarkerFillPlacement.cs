// Stand-in for the GIS host's SDK: markers placed inside a fill (held).
namespace ArcGIS.Core.CIM {
	public class CIMMarkerFillPlacement : CIMMarkerPlacement {
	}
}
