// Stand-in for the GIS host's SDK: the host's open panes; a created pane (of the class an add-in's Config.daml declares for its
// id, its class resolved when first created, else a plain pane) is held with its id and view, nothing is shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework.Contracts;

namespace ArcGIS.Desktop.Framework {
	public class PaneCollection : IEnumerable<Pane> {
		private readonly List<(string Id, CIMView View, Pane Pane)> _panes = new List<(string, CIMView, Pane)>();
		private readonly Dictionary<string, Func<Type>> _declared = new Dictionary<string, Func<Type>>();

		internal void Declare(string paneId, Func<Type> paneType) => _declared[paneId] = paneType;

		public Pane Create(string paneId, CIMView view) {
			Type type = _declared.TryGetValue(paneId, out var resolve) ? resolve() : null;
			Pane pane = type == null ? new Pane()
				: type.GetConstructor(new[] { typeof(CIMView) }) != null ? (Pane)Activator.CreateInstance(type, view)
				: (Pane)Activator.CreateInstance(type, true);
			pane.ContentID = paneId;
			_panes.Add((paneId, view, pane));
			return pane;
		}

		public IEnumerable<Pane> Find(string paneId) => _panes.Where(entry => entry.Id == paneId).Select(entry => entry.Pane).ToList();

		public IEnumerator<Pane> GetEnumerator() => _panes.Select(entry => entry.Pane).ToList().GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
