// Stand-in for the GIS host's SDK: an item of the host's notification list.
namespace ArcGIS.Desktop.Framework {
	public class NotificationItem {
		public NotificationItem() {
		}

		public NotificationItem(string id, string text) {
			ID = id;
			Text = text;
		}

		public string ID { get; set; }

		public string Text { get; set; }
	}
}
