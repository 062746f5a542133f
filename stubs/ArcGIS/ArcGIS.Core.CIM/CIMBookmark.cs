// Stand-in for the GIS host's SDK: the definition of a bookmark of a map: its name, thumbnail and location (held).
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.CIM {
	public class CIMBookmark : CIMObject {
		public string Name { get; set; }
		public string Thumbnail { get; set; }
		public Envelope Location { get; set; }
	}
}
