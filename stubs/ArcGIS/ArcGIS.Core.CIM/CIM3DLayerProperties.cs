// Stand-in for the GIS host's SDK: a layer's 3D properties: vertical exaggeration and unit (held).
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.CIM {
	public class CIM3DLayerProperties : CIMObject {
		public double VerticalExaggeration { get; set; }
		public LinearUnit VerticalUnit { get; set; }
		public static new CIM3DLayerProperties FromJson(string json, JsonDeserializationSettings settings) => (CIM3DLayerProperties)CIMObject.FromJson(json, settings);
	}
}
