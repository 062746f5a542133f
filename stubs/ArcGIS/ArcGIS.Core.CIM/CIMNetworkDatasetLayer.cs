// Stand-in for the GIS host's SDK: the definition of a network dataset layer: its data connection (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMNetworkDatasetLayer : CIMBaseLayer {
		public CIMDataConnection DataConnection { get; set; }
	}
}
