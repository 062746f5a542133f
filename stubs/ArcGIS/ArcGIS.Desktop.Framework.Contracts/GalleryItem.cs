// Stand-in for the GIS host's SDK: an item of a ribbon gallery (text, icon, tooltip, group), held and handed back.
namespace ArcGIS.Desktop.Framework.Contracts {
	public class GalleryItem {
		public GalleryItem(string text, object icon = null, string tooltip = "", string group = "") {
			Text = text;
			Icon = icon;
			Tooltip = tooltip;
			Group = group;
		}

		public GalleryItem(string text, string imagePath = "", string tooltip = "", string group = "") : this(text, (object)imagePath, tooltip, group) {
		}

		public string Text { get; set; }

		public object Icon { get; set; }

		public string Tooltip { get; set; }

		public string Group { get; set; }
	}
}
