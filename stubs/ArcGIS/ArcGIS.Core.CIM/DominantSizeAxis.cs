// Stand-in for the GIS host's SDK: the axis a 3D marker's size applies to.
namespace ArcGIS.Core.CIM {
	public enum DominantSizeAxis { Z, X, Y }
}
