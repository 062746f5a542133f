// Stand-in for the GIS host's SDK: the definition of a feature layer: its feature table and elevation expression (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMBasicFeatureLayer : CIMBaseLayer {
		public string FeatureElevationExpression { get; set; }
		public CIMExpressionInfo FeatureElevationExpressionInfo { get; set; }
		public CIMFeatureTable FeatureTable { get; set; }
	}
}
