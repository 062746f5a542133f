// Stand-in for the GIS host's SDK: a feature layer's table definition: its data connection, definition expression and its name, display field or expression, time definitions and relates (held).
namespace ArcGIS.Core.CIM {
	public class CIMFeatureTable : CIMObject {
		public CIMDataConnection DataConnection { get; set; }
		public string DisplayField { get; set; }
		public string DefinitionExpression { get; set; }
		public string DefinitionExpressionName { get; set; }
		public CIMExpressionInfo DisplayExpressionInfo { get; set; }
		public CIMTimeDataDefinition TimeDataDefinition { get; set; }
		public CIMTimeTableDefinition TimeTableDefinition { get; set; }
		public CIMRelateInfoBase[] Relates { get; set; }
		public CIMDefinitionFilter[] DefinitionFilters { get; set; }
		public string FeatureCacheDefinitionQuery { get; set; }
	}
}
