// Stand-in for the GIS host's SDK: a toast notification shown by the host.
namespace ArcGIS.Desktop.Framework {
	public class Notification {
		public string Title { get; set; }

		public string Message { get; set; }

		public string ImageUrl { get; set; }

		protected virtual void OnClick() {
		}
	}
}
