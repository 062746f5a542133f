// Stand-in for the GIS host's SDK: the base of the definitions of feature layers drawn on a map: their symbol layer drawing (held).
namespace ArcGIS.Core.CIM {
	public abstract class CIMGeoFeatureLayerBase : CIMBasicFeatureLayer {
		public CIMSymbolLayerDrawing SymbolLayerDrawing { get; set; }
	}
}
