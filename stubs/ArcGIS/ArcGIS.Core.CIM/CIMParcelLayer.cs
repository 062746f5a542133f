// Stand-in for the GIS host's SDK: the definition of a parcel layer: its data connection (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMParcelLayer : CIMBaseLayer {
		public CIMDataConnection DataConnection { get; set; }
	}
}
