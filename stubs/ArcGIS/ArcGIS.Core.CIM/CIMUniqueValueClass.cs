// Stand-in for the GIS host's SDK: a unique value class: its label, symbol and values (held).
namespace ArcGIS.Core.CIM {
	public class CIMUniqueValueClass : CIMObject {
		public string Label { get; set; }
		public CIMSymbolReference Symbol { get; set; }
		public CIMUniqueValue[] Values { get; set; }
	}
}
