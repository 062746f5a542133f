// Stand-in for the GIS host's SDK: a feature layer's symbol layer drawing order (a holder; written and read as the other definitions).
namespace ArcGIS.Core.CIM {
	public class CIMSymbolLayerDrawing : CIMObject {
		public static new CIMSymbolLayerDrawing FromJson(string json, JsonDeserializationSettings settings) => (CIMSymbolLayerDrawing)CIMObject.FromJson(json, settings);
	}
}
