// Stand-in for the GIS host's SDK: a marker symbol layer: its size, placement, anchor point, rotation and offset (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMMarker : CIMSymbolLayer {
		public double Size { get; set; }
		public CIMMarkerPlacement MarkerPlacement { get; set; }
		public DominantSizeAxis DominantSizeAxis3D { get; set; }
		public ArcGIS.Core.Geometry.MapPoint AnchorPoint { get; set; }
		public SymbolUnits AnchorPointUnits { get; set; }
		public double Rotation { get; set; }
		public double OffsetX { get; set; }
		public double OffsetY { get; set; }
		public bool RotateClockwise { get; set; }
	}
}
