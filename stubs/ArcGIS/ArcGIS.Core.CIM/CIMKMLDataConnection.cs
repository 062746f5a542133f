// Stand-in for the GIS host's SDK: a data connection to a KML file (held, not opened).
namespace ArcGIS.Core.CIM {
	public class CIMKMLDataConnection : CIMDataConnection {
		public string KMLURI { get; set; }
	}
}
