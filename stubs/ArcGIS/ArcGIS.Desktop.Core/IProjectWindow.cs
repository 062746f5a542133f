// Stand-in for the GIS host's SDK: a window of the project's items (the catalog pane) and the items selected in it.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ArcGIS.Desktop.Core {
	public interface IProjectWindow {
		IEnumerable<Item> SelectedItems { get; }

		Task SelectItemAsync(Item item, bool select, bool expand, object container);
	}
}
