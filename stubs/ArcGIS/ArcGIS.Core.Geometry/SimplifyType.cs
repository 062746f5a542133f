// Stand-in for the GIS host's SDK: how a polyline is simplified (planar: split where it crosses itself; network: parts kept).
namespace ArcGIS.Core.Geometry {
	public enum SimplifyType { Planar, Network }
}
