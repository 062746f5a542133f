// Stand-in for the GIS host's SDK: the arguments of the event raised when the active portal changes.
using System;

namespace ArcGIS.Desktop.Internal.Core.Events {
	public class ActivePortalChangeEventArgs : EventArgs {
	}
}
