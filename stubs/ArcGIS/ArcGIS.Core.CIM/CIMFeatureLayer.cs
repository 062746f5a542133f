// Stand-in for the GIS host's SDK: the definition of a feature layer: renderer, label classes, transparency, selection symbol and refresh rate (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMFeatureLayer : CIMGeoFeatureLayerBase {
		public CIMRenderer Renderer { get; set; }
		public CIMLabelClass[] LabelClasses { get; set; }
		public bool LabelVisibility { get; set; }
		public int Transparency { get; set; }
		public double RefreshRate { get; set; }
		public esriTimeUnits RefreshRateUnit { get; set; }
		public bool UseSelectionSymbol { get; set; }
		public CIMSymbolReference SelectionSymbol { get; set; }
		public CIMColor SelectionColor { get; set; }
		// Its feature table's definition filters (none without a table).
		public CIMDefinitionFilter[] DefinitionFilters => FeatureTable?.DefinitionFilters ?? new CIMDefinitionFilter[0];
	}
}
