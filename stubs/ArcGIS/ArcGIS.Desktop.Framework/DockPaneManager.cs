// Stand-in for the GIS host's SDK: the host's dock panes, found by their DAML id; a dock pane that an add-in's Config.daml
// declares is created on the first Find.
using System;
using System.Collections.Generic;
using ArcGIS.Desktop.Framework.Contracts;

namespace ArcGIS.Desktop.Framework {
	public class DockPaneManager {
		private readonly Dictionary<string, DockPane> _dockPanes = new Dictionary<string, DockPane>();
		private readonly Dictionary<string, Func<DockPane>> _declared = new Dictionary<string, Func<DockPane>>();

		internal void Declare(string id, Func<DockPane> create) => _declared[id] = create;

		public DockPane Find(string id) {
			if (!_dockPanes.TryGetValue(id, out var dockPane) && _declared.TryGetValue(id, out var create))
				_dockPanes[id] = dockPane = create();
			return dockPane;
		}
	}
}
