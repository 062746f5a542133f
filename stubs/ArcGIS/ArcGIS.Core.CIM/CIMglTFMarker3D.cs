// Stand-in for the GIS host's SDK: a 3D model marker (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMglTFMarker3D : CIMMarker {
		public CIMColor TintColor { get; set; }
		public double Width { get; set; }
		public double Depth { get; set; }
	}
}
