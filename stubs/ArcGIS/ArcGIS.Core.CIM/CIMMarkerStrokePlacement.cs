// Stand-in for the GIS host's SDK: markers placed along a stroke, turned to the line or not (held).
namespace ArcGIS.Core.CIM {
	public class CIMMarkerStrokePlacement : CIMMarkerPlacement {
		public bool AngleToLine { get; set; }
	}
}
