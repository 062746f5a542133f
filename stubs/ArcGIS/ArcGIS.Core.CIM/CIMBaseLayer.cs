// Stand-in for the GIS host's SDK: the definition of a layer: its elevation, 3D properties and pop-up (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMBaseLayer : CIMDefinition {
		public CIMLayerElevationSurface LayerElevation { get; set; }
		public CIM3DLayerProperties Layer3DProperties { get; set; }
		public CIMPopupInfo PopupInfo { get; set; }
	}
}
