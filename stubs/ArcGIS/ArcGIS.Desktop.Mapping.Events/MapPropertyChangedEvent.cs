// Stand-in for the GIS host's SDK: the event raised when properties of maps change.
using System;
using System.Collections.Generic;
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Mapping.Events {
	public static class MapPropertyChangedEvent {
		private static readonly List<Action<MapPropertyChangedEventArgs>> _handlers = new List<Action<MapPropertyChangedEventArgs>>();

		public static SubscriptionToken Subscribe(Action<MapPropertyChangedEventArgs> action, bool keepSubscriberAlive = false) {
			_handlers.Add(action);
			return new SubscriptionToken();
		}

		public static void Unsubscribe(Action<MapPropertyChangedEventArgs> action) => _handlers.Remove(action);

		public static void Publish(MapPropertyChangedEventArgs args) {
			foreach(var handler in _handlers.ToArray())
				handler(args);
		}
	}
}
