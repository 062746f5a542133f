// Stand-in for the GIS host's SDK: one class break: its upper bound, symbol and label (held).
namespace ArcGIS.Core.CIM {
	public class CIMClassBreak : CIMObject {
		public double UpperBound { get; set; }
		public CIMSymbolReference Symbol { get; set; }
		public string Label { get; set; }
	}
}
