// Stand-in for the GIS host's SDK: the definition of a KML layer: its data connection (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMKMLLayer : CIMBaseLayer {
		public CIMDataConnection DataConnection { get; set; }
	}
}
