// Stand-in for the GIS host's SDK: a label class of a feature layer: its name, expression, where clause, text symbol, visibility and
// scale range, held.
using ArcGIS.Core.CIM;

namespace ArcGIS.Desktop.Mapping {
	public class LabelClass {
		private string _whereClause = string.Empty;

		public string Name { get; set; }

		public string Expression { get; set; }

		public bool Visibility { get; set; }

		public CIMTextSymbol TextSymbol { get; private set; }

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
