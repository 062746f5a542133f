// Stand-in for the GIS host's SDK: the elevation a layer is drawn on: an offset and the surface layer (held).
namespace ArcGIS.Core.CIM {
	public class CIMLayerElevationSurface : CIMObject {
		public double OffsetZ { get; set; }
		public string ElevationSurfaceLayerURI { get; set; }
	}
}
