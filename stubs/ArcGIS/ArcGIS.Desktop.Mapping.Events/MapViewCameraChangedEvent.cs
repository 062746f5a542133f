// Stand-in for the GIS host's SDK: the event raised when a map view's camera changes.
using System;
using System.Collections.Generic;
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Mapping.Events {
	public static class MapViewCameraChangedEvent {
		private static readonly List<Action<MapViewCameraChangedEventArgs>> _handlers = new List<Action<MapViewCameraChangedEventArgs>>();

		public static SubscriptionToken Subscribe(Action<MapViewCameraChangedEventArgs> action, bool keepSubscriberAlive = false) {
			_handlers.Add(action);
			return new SubscriptionToken();
		}

		public static void Unsubscribe(Action<MapViewCameraChangedEventArgs> action) => _handlers.Remove(action);

		public static void Publish(MapViewCameraChangedEventArgs args) {
			foreach(var handler in _handlers.ToArray())
				handler(args);
		}
	}
}
