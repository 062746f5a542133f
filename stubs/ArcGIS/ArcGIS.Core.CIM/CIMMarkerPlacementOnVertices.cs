// Stand-in for the GIS host's SDK: markers placed on a line's vertices (and end points or not) (held).
namespace ArcGIS.Core.CIM {
	public class CIMMarkerPlacementOnVertices : CIMMarkerStrokePlacement {
		public bool PlaceOnEndPoints { get; set; }
	}
}
