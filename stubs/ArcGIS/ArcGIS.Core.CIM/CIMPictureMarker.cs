// Stand-in for the GIS host's SDK: a picture marker (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMPictureMarker : CIMMarker {
	}
}
