// Stand-in for the GIS host's SDK: a solid fill (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMSolidFill : CIMFill {
		public CIMColor Color { get; set; }
	}
}
