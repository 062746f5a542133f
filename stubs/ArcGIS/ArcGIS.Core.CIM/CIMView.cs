// Stand-in for the GIS host's SDK: the definition of a view that a pane is created from: its view type and instance (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMView {
		public string ViewType { get; set; }

		public int InstanceID { get; set; }
	}
}
