// Stand-in for the GIS host's SDK: what a layer is created from (a catalog item, or what a subclass holds), its name, visibility and
// place in the map (held).
namespace ArcGIS.Desktop.Mapping {
	public class LayerCreationParams {
		protected LayerCreationParams() {
		}

		public LayerCreationParams(ArcGIS.Desktop.Core.Item item) {
			Item = item;
		}

		public ArcGIS.Desktop.Core.Item Item { get; }

		public string Name { get; set; }

		public bool IsVisible { get; set; } = true;

		public MapMemberPosition MapMemberPosition { get; set; }
	}
}
