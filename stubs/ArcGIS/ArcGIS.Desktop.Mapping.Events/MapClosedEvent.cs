// Stand-in for the GIS host's SDK: the event raised when a map pane closes.
using System;
using System.Collections.Generic;
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Mapping.Events {
	public static class MapClosedEvent {
		private static readonly List<Action<MapClosedEventArgs>> _handlers = new List<Action<MapClosedEventArgs>>();

		public static SubscriptionToken Subscribe(Action<MapClosedEventArgs> action, bool keepSubscriberAlive = false) {
			_handlers.Add(action);
			return new SubscriptionToken();
		}

		public static void Unsubscribe(Action<MapClosedEventArgs> action) => _handlers.Remove(action);

		public static void Publish(MapClosedEventArgs args) {
			foreach(var handler in _handlers.ToArray())
				handler(args);
		}
	}
}
