// Stand-in for the GIS host's SDK: a solid stroke (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMSolidStroke : CIMStroke {
		public CIMColor Color { get; set; }
	}
}
