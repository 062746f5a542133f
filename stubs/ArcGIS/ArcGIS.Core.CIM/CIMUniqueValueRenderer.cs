// Stand-in for the GIS host's SDK: a renderer by unique values of fields (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMUniqueValueRenderer : CIMRenderer {
		public string[] Fields { get; set; }
		public CIMUniqueValueGroup[] Groups { get; set; }
		public bool UseDefaultSymbol { get; set; }
		public CIMSymbolReference DefaultSymbol { get; set; }
		public string DefaultLabel { get; set; }
	}
}
