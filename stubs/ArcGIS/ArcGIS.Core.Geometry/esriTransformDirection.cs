// Stand-in for the GIS host's SDK: the direction a datum transformation is applied in.
namespace ArcGIS.Core.Geometry {
	public enum esriTransformDirection {
		esriTransformForward = 0,
		esriTransformReverse = 1
	}
}
