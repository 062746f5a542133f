// Stand-in for the GIS host's SDK: a vector marker: its graphics and their frame (held, not drawn).
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.CIM {
	public class CIMVectorMarker : CIMMarker {
		public CIMMarkerGraphic[] MarkerGraphics { get; set; }
		public Envelope Frame { get; set; }
	}
}
