// Stand-in for the GIS host's SDK: the base of a renderer definition (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMRenderer : CIMObject {
		public static new CIMRenderer FromJson(string json) => (CIMRenderer)CIMObject.FromJson(json);

		// How the renderer was made (held).
		public CIMRendererAuthoringInfo AuthoringInfo { get; set; }
	}
}
