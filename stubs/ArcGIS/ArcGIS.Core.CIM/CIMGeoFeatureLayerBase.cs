// Stand-in for the GIS host's SDK: the base of the definitions of feature layers drawn on a map (no members of its own).
namespace ArcGIS.Core.CIM {
	public abstract class CIMGeoFeatureLayerBase : CIMBasicFeatureLayer {
	}
}
