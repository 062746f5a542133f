// Stand-in for the GIS host's SDK: a water fill (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMWaterFill : CIMFill {
		public CIMColor Color { get; set; }
	}
}
