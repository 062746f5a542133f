// Stand-in for the GIS host's SDK: a colour of a picture replaced by another (held).
namespace ArcGIS.Core.CIM {
	public class CIMColorSubstitution : CIMObject {
		public CIMColor OldColor { get; set; }
		public CIMColor NewColor { get; set; }
	}
}
