// Stand-in for the GIS host's SDK: the host's portals. The stand-in host is connected to none: it has no active portal (null).
namespace ArcGIS.Desktop.Core {
	public class ArcGISPortalManager {
		public static ArcGISPortalManager Current { get; } = new ArcGISPortalManager();

		private ArcGISPortalManager() {
		}

		public ArcGISPortal GetActivePortal() => null;
	}
}
