// Stand-in for the GIS host's SDK: how the standard label engine places a point's label.
namespace ArcGIS.Core.CIM {
	public enum StandardPointPlacementMethod { AroundPoint, OnTopPoint }
}
