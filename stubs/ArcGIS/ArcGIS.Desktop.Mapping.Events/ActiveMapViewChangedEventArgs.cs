// Stand-in for the GIS host's SDK: the arguments of an active map view change.
using System;

namespace ArcGIS.Desktop.Mapping.Events {
	public class ActiveMapViewChangedEventArgs : EventArgs {
		public ActiveMapViewChangedEventArgs(MapView incomingView, MapView outgoingView) {
			IncomingView = incomingView;
			OutgoingView = outgoingView;
		}

		public MapView IncomingView { get; }

		public MapView OutgoingView { get; }
	}
}
