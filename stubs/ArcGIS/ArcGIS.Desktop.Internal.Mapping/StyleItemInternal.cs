// Stand-in for the GIS host's SDK: the host's internal style item: its kind, content and spatial reference text (held).
using ArcGIS.Desktop.Mapping;

namespace ArcGIS.Desktop.Internal.Mapping {
	public class StyleItemInternal {
		public StyleItemInternal(StyleItemType itemType, string content) {
			ItemType = itemType;
			Content = content;
		}

		public StyleItemType ItemType { get; }

		public string Content { get; }

		public string SpatialReferenceInternal { get; set; }
	}
}
