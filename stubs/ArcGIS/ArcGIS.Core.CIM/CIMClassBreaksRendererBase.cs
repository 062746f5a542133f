// Stand-in for the GIS host's SDK: the base of a renderer by class breaks of a field (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMClassBreaksRendererBase : CIMRenderer {
		public string Field { get; set; }
		public CIMClassBreak[] Breaks { get; set; }
		public bool ShowInAscendingOrder { get; set; }
	}
}
