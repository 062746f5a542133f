// Stand-in for the GIS host's SDK: the host's notification list: items are held until removed.
using System.Collections.Generic;

namespace ArcGIS.Desktop.Framework {
	public static class NotificationManager {
		private static readonly List<NotificationItem> _items = new List<NotificationItem>();

		public static void AddNotification(NotificationItem item) => _items.Add(item);

		public static void RemoveNotification(string id) => _items.RemoveAll(item => item.ID == id);

		public static void Hide(Notification notification) => FrameworkApplication.Notifications.Remove(notification);
	}
}
