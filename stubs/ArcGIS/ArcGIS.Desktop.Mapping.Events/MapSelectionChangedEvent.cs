// Stand-in for the GIS host's SDK: the event raised when the selection of a map changes.
using System;
using System.Collections.Generic;
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Mapping.Events {
	public static class MapSelectionChangedEvent {
		private static readonly List<Action<MapSelectionChangedEventArgs>> _handlers = new List<Action<MapSelectionChangedEventArgs>>();

		public static SubscriptionToken Subscribe(Action<MapSelectionChangedEventArgs> action, bool keepSubscriberAlive = false) {
			_handlers.Add(action);
			return new SubscriptionToken();
		}

		public static void Unsubscribe(Action<MapSelectionChangedEventArgs> action) => _handlers.Remove(action);

		public static void Publish(MapSelectionChangedEventArgs args) {
			foreach(var handler in _handlers.ToArray())
				handler(args);
		}
	}
}
