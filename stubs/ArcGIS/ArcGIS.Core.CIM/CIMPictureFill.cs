// Stand-in for the GIS host's SDK: a picture fill (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMPictureFill : CIMFill {
		public string URL { get; set; }
		public CIMColor TintColor { get; set; }
		public CIMColorSubstitution[] ColorSubstitutions { get; set; }
		public double Height { get; set; }
	}
}
