// Stand-in for the GIS host's SDK: the definition of a feature layer (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMFeatureLayer : CIMBaseLayer {
	}
}
