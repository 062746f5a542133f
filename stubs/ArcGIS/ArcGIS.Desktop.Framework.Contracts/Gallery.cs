// Stand-in for the GIS host's SDK: the base class of a ribbon gallery: the items added are held in order, the item selected is held (null: none).
using System.Collections.Generic;

namespace ArcGIS.Desktop.Framework.Contracts {
	public abstract class Gallery : PlugIn {
		private readonly List<GalleryItem> _items = new List<GalleryItem>();

		protected Gallery() {
		}

		protected Gallery(bool isSelectable) {
		}

		public string Text { get; set; }

		public object SelectedItem { get; set; }

		public IReadOnlyList<GalleryItem> ItemCollection => _items;

		public void Add(GalleryItem item) => _items.Add(item);

		protected internal virtual void OnClick(GalleryItem item) {
		}

		protected virtual void OnDropDownOpened() {
		}
	}
}
