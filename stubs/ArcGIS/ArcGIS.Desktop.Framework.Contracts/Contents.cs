// Stand-in for the GIS host's SDK: what a pane shows in the host's contents pane: the content, its pane and undo stack (held).
namespace ArcGIS.Desktop.Framework.Contracts {
	public class Contents {
		public object Content { get; set; }

		public Pane Pane { get; set; }

		public OperationManager OperationManager { get; set; }
	}
}
