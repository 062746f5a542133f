// Stand-in for the GIS host's SDK: the definition of a mosaic layer: its data connection (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMMosaicLayer : CIMBaseLayer {
		public CIMDataConnection DataConnection { get; set; }
	}
}
