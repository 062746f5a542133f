// Stand-in for the GIS host's SDK: the definition of a TIN layer: its data connection (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMTinLayer : CIMBaseLayer {
		public CIMDataConnection DataConnection { get; set; }
	}
}
