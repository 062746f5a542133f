// Stand-in for the GIS host's SDK: how a stroke is drawn in 3D.
namespace ArcGIS.Core.CIM {
	public enum Simple3DLineStyle { Tube, Strip, Wall }
}
