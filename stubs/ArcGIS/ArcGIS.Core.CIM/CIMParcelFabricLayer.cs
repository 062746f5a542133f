// Stand-in for the GIS host's SDK: the definition of a parcel fabric layer: the URIs of its layers (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMParcelFabricLayer : CIMBaseLayer {
		public CIMDataConnection DataConnection { get; set; }
		public string[] Layers { get; set; }
	}
}
