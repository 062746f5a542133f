// Stand-in for the GIS host's SDK: the definition of a LAS dataset layer: its data connection (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMLASDatasetLayer : CIMBaseLayer {
		public CIMDataConnection DataConnection { get; set; }
	}
}
