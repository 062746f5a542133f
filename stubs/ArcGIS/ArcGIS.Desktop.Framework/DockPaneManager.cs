// Stand-in for the GIS host's SDK: the host's dock panes, found by their DAML id.
using System.Collections.Generic;
using ArcGIS.Desktop.Framework.Contracts;

namespace ArcGIS.Desktop.Framework {
	public class DockPaneManager {
		private readonly Dictionary<string, DockPane> _dockPanes = new Dictionary<string, DockPane>();

		public DockPane Find(string id) => _dockPanes.TryGetValue(id, out var dockPane) ? dockPane : null;
	}
}
