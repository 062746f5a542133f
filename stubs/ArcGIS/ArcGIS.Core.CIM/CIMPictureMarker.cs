// Stand-in for the GIS host's SDK: a picture marker: the picture's URL, scale and colours (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMPictureMarker : CIMMarker {
		public string URL { get; set; }
		public double ScaleX { get; set; }
		public CIMColorSubstitution[] ColorSubstitutions { get; set; }
		public CIMColor TintColor { get; set; }
	}
}
