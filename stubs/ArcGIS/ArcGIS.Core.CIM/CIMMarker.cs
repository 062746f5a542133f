// Stand-in for the GIS host's SDK: a marker symbol layer: its size and placement (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMMarker : CIMSymbolLayer {
		public double Size { get; set; }
		public CIMMarkerPlacement MarkerPlacement { get; set; }
		public DominantSizeAxis DominantSizeAxis3D { get; set; }
	}
}
