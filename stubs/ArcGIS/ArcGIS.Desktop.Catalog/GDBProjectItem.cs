// Stand-in for the GIS host's SDK: a geodatabase of the project: its workspace's factory, from its path (FileGDB for a .gdb
// folder, SDE for a .sde connection file).
using ArcGIS.Desktop.Core;

namespace ArcGIS.Desktop.Catalog {
	public class GDBProjectItem : Item, IProjectItem {
		public GDBProjectItem(string path) : base(path, "GDB") {
		}

		public WorkspaceDescription Workspace => new WorkspaceDescription(
			Path != null && Path.TrimEnd('\\', '/').EndsWith(".sde", System.StringComparison.OrdinalIgnoreCase) ? "SDE" : "FileGDB");

		public sealed class WorkspaceDescription {
			internal WorkspaceDescription(string workspaceFactory) {
				WorkspaceFactory = workspaceFactory;
			}

			public string WorkspaceFactory { get; }
		}
	}
}
