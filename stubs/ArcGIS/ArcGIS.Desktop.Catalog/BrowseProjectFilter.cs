// Stand-in for the GIS host's SDK: a browse filter of the host's item dialogs, by name.
namespace ArcGIS.Desktop.Catalog {
	public class BrowseProjectFilter {
		public BrowseProjectFilter(string filterName = null) {
			Name = filterName;
		}

		public string Name { get; set; }
	}
}
