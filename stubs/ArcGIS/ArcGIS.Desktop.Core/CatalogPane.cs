// Stand-in for the GIS host's SDK: the host's catalog pane: a dock pane that keeps the items selected in it.
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Contracts;

namespace ArcGIS.Desktop.Core {
	internal sealed class CatalogPane : DockPane, IProjectWindow {
		private readonly List<Item> _selected = new List<Item>();

		public IEnumerable<Item> SelectedItems => _selected;

		public Task SelectItemAsync(Item item, bool select, bool expand, object container) {
			if (select) _selected.Add(item);
			else _selected.Remove(item);
			return Task.CompletedTask;
		}
	}
}
