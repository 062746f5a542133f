// Stand-in for the GIS host's SDK: the event raised when another map view becomes active.
using System;
using System.Collections.Generic;
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Mapping.Events {
	public static class ActiveMapViewChangedEvent {
		private static readonly List<Action<ActiveMapViewChangedEventArgs>> _handlers = new List<Action<ActiveMapViewChangedEventArgs>>();

		public static SubscriptionToken Subscribe(Action<ActiveMapViewChangedEventArgs> action, bool keepSubscriberAlive = false) {
			_handlers.Add(action);
			return new SubscriptionToken();
		}

		public static void Unsubscribe(Action<ActiveMapViewChangedEventArgs> action) => _handlers.Remove(action);

		public static void Publish(ActiveMapViewChangedEventArgs args) {
			foreach(var handler in _handlers.ToArray())
				handler(args);
		}
	}
}
