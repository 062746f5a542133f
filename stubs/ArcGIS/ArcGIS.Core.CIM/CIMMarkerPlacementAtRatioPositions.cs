// Stand-in for the GIS host's SDK: markers placed at ratios of a line's length (held).
namespace ArcGIS.Core.CIM {
	public class CIMMarkerPlacementAtRatioPositions : CIMMarkerStrokePlacement {
		public double BeginPosition { get; set; }
		public double EndPosition { get; set; }
		public double[] PositionArray { get; set; }
	}
}
