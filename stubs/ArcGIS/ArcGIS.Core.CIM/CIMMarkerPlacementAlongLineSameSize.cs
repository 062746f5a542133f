// Stand-in for the GIS host's SDK: markers placed along a line at the template's intervals (held).
namespace ArcGIS.Core.CIM {
	public class CIMMarkerPlacementAlongLineSameSize : CIMMarkerStrokePlacement {
		public double Offset { get; set; }
		public double[] PlacementTemplate { get; set; }
	}
}
