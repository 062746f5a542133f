// Stand-in for the GIS host's SDK: the host's portals. The stand-in host is connected to none until one is added; the active
// portal (null until set) is held, and setting it raises the active portal change event.
using System;
using System.Collections.Generic;
using ArcGIS.Desktop.Internal.Core.Events;

namespace ArcGIS.Desktop.Core {
	public class ArcGISPortalManager {
		private readonly List<ArcGISPortal> _portals = new List<ArcGISPortal>();
		private ArcGISPortal _active;

		public static ArcGISPortalManager Current { get; } = new ArcGISPortalManager();

		private ArcGISPortalManager() {
		}

		public ArcGISPortal GetActivePortal() => _active;

		// A portal at the address (the one already added there, if any).
		public ArcGISPortal AddPortal(Uri portalUri) {
			var portal = _portals.Find(p => p.PortalUri == portalUri);
			if (portal == null) {
				portal = new ArcGISPortal(portalUri);
				_portals.Add(portal);
			}
			return portal;
		}

		public void SetActivePortal(ArcGISPortal portal) {
			_active = portal;
			ActivePortalChangeEvent.Publish(new ActivePortalChangeEventArgs());
		}
	}
}
