// Stand-in for the GIS host's SDK: a picture stroke (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMPictureStroke : CIMStroke {
		public string URL { get; set; }
		public CIMColor TintColor { get; set; }
		public CIMColorSubstitution[] ColorSubstitutions { get; set; }
	}
}
