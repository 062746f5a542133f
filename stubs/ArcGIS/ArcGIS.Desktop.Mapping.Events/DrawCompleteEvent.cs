// Stand-in for the GIS host's SDK: the event raised when a map view has drawn.
using System;
using System.Collections.Generic;
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Mapping.Events {
	public static class DrawCompleteEvent {
		private static readonly List<Action<MapViewEventArgs>> _handlers = new List<Action<MapViewEventArgs>>();

		public static SubscriptionToken Subscribe(Action<MapViewEventArgs> action, bool keepSubscriberAlive = false) {
			_handlers.Add(action);
			return new SubscriptionToken();
		}

		public static void Unsubscribe(Action<MapViewEventArgs> action) => _handlers.Remove(action);

		public static void Publish(MapViewEventArgs args) {
			foreach(var handler in _handlers.ToArray())
				handler(args);
		}
	}
}
