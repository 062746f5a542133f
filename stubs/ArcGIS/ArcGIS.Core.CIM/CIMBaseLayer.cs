// Stand-in for the GIS host's SDK: the definition of a layer: its name, elevation and 3D properties (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMBaseLayer : CIMObject {
		public string Name { get; set; }
		public CIMLayerElevationSurface LayerElevation { get; set; }
		public CIM3DLayerProperties Layer3DProperties { get; set; }
	}
}
