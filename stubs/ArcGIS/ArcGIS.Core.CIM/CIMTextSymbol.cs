// Stand-in for the GIS host's SDK: a text symbol (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMTextSymbol : CIMSymbol {
		public double Height { get; set; }

		public string FontFamilyName { get; set; }
	}
}
