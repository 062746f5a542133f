// Stand-in for the GIS host's SDK: the role of a layer in its map.
namespace ArcGIS.Desktop.Mapping {
	public enum MapLayerType { Operational, BasemapBackground, BasemapTopReference }
}
