// Stand-in for the GIS host's SDK: the base of the host's item dialogs: no dialog is shown here, so nothing is chosen.
using System.Collections.Generic;
using ArcGIS.Desktop.Core;

namespace ArcGIS.Desktop.Catalog {
	public abstract class ItemDialog {
		public string Title { get; set; }

		public string InitialLocation { get; set; }

		public string Filter { get; set; }

		public BrowseProjectFilter BrowseFilter { get; set; }

		public string BrowseFilterExtensionTypeName { get; set; }

		public IEnumerable<Item> Items { get; protected set; } = new List<Item>();

		public bool? ShowDialog() => false;
	}
}
