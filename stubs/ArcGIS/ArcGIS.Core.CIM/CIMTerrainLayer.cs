// Stand-in for the GIS host's SDK: the definition of a terrain layer (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMTerrainLayer : CIMBaseLayer {
		public CIMDataConnection DataConnection { get; set; }
	}
}
