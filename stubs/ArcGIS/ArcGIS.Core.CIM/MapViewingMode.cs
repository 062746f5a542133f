// Stand-in for the GIS host's SDK: how a map is viewed: as a 2D map, a stereo map, a global or a local scene.
namespace ArcGIS.Core.CIM {
	public enum MapViewingMode { Map, MapStereo, SceneGlobal, SceneLocal }
}
