// Stand-in for the GIS host's SDK: a label class definition (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMLabelClass : CIMObject {
		public string Name { get; set; }
		public string Expression { get; set; }
		public CIMSymbolReference TextSymbol { get; set; }
		public int ID { get; set; }
		public string WhereClause { get; set; }
		public bool Visibility { get; set; }
		public LabelExpressionEngine ExpressionEngine { get; set; }
		public bool UseCodedValue { get; set; }
		public CIMStandardLabelPlacementProperties StandardLabelPlacementProperties { get; set; }
		public CIMMaplexLabelPlacementProperties MaplexLabelPlacementProperties { get; set; }
	}
}
