// Stand-in for the GIS host's SDK: a portal the host is connected to: its address (held; no network).
using System;

namespace ArcGIS.Desktop.Core {
	public class ArcGISPortal {
		internal ArcGISPortal(Uri portalUri) => PortalUri = portalUri;

		public Uri PortalUri { get; }
	}
}
