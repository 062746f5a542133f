// Stand-in for the GIS host's SDK: a colour definition; its alpha is a 0-100 percentage (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMColor {
		public float Alpha { get; set; }
	}
}
