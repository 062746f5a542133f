// Stand-in for the GIS host's SDK: the definition of a layer: its elevation and 3D properties (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMBaseLayer : CIMDefinition {
		public CIMLayerElevationSurface LayerElevation { get; set; }
		public CIM3DLayerProperties Layer3DProperties { get; set; }
	}
}
