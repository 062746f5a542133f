// Stand-in for the GIS host's SDK: the event raised when properties of map members change.
using System;
using System.Collections.Generic;
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Mapping.Events {
	public static class MapMemberPropertiesChangedEvent {
		private static readonly List<Action<MapMemberPropertiesChangedEventArgs>> _handlers = new List<Action<MapMemberPropertiesChangedEventArgs>>();

		public static SubscriptionToken Subscribe(Action<MapMemberPropertiesChangedEventArgs> action, bool keepSubscriberAlive = false) {
			_handlers.Add(action);
			return new SubscriptionToken();
		}

		public static void Unsubscribe(Action<MapMemberPropertiesChangedEventArgs> action) => _handlers.Remove(action);

		public static void Publish(MapMemberPropertiesChangedEventArgs args) {
			foreach(var handler in _handlers.ToArray())
				handler(args);
		}
	}
}
