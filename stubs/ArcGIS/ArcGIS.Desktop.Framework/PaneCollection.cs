// Stand-in for the GIS host's SDK: the host's open panes; a created pane is held with its id and view, nothing is shown.
using System.Collections.Generic;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework.Contracts;

namespace ArcGIS.Desktop.Framework {
	public class PaneCollection {
		private readonly List<(string Id, CIMView View, Pane Pane)> _panes = new List<(string, CIMView, Pane)>();

		public Pane Create(string paneId, CIMView view) {
			var pane = new Pane();
			_panes.Add((paneId, view, pane));
			return pane;
		}
	}
}
