// Stand-in for the GIS host's SDK: a label class of a feature layer: its name, expression (and its engine), where clause, text symbol,
// placement properties, visibility and scale range, held. A new label class has a text symbol and placement properties, empty, as the host gives it.
using ArcGIS.Core.CIM;

namespace ArcGIS.Desktop.Mapping {
	public class LabelClass {
		private string _whereClause = string.Empty;

		public string Name { get; set; }

		public string Expression { get; set; }

		public bool Visibility { get; set; }

		public CIMTextSymbol TextSymbol { get; private set; } = new CIMTextSymbol();

		private LabelExpressionEngine _expressionEngine;
		private CIMMaplexLabelPlacementProperties _maplexPlacement = new CIMMaplexLabelPlacementProperties();
		private CIMStandardLabelPlacementProperties _standardPlacement = new CIMStandardLabelPlacementProperties();

		public LabelExpressionEngine GetExpressionEngine() => _expressionEngine;

		public void SetExpressionEngine(LabelExpressionEngine expressionEngine) => _expressionEngine = expressionEngine;

		public CIMMaplexLabelPlacementProperties GetMaplexLabelPlacementProperties() => _maplexPlacement;

		public void SetMaplexLabelPlacementProperties(CIMMaplexLabelPlacementProperties properties) => _maplexPlacement = properties;

		public CIMStandardLabelPlacementProperties GetStandardLabelPlacementProperties() => _standardPlacement;

		public void SetStandardLabelPlacementProperties(CIMStandardLabelPlacementProperties properties) => _standardPlacement = properties;

		public double MinimumScale { get; private set; }

		public double MaximumScale { get; private set; }

		public void SetMinimumScale(double minimumScale) => MinimumScale = minimumScale;

		public void SetMaximumScale(double maximumScale) => MaximumScale = maximumScale;

		public void SetExpression(string expression) => Expression = expression;

		public void SetVisibility(bool visibility) => Visibility = visibility;

		public void SetTextSymbol(CIMTextSymbol textSymbol) => TextSymbol = textSymbol;

		public string GetWhereClause() => _whereClause;

		public void SetWhereClause(string whereClause) => _whereClause = whereClause ?? string.Empty;
	}
}
