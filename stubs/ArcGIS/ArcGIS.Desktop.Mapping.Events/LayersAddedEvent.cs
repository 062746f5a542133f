// Stand-in for the GIS host's SDK: the event raised when layers are added to a map.
using System;
using System.Collections.Generic;
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Mapping.Events {
	public static class LayersAddedEvent {
		private static readonly List<Action<LayerEventsArgs>> _handlers = new List<Action<LayerEventsArgs>>();

		public static SubscriptionToken Subscribe(Action<LayerEventsArgs> action, bool keepSubscriberAlive = false) {
			_handlers.Add(action);
			return new SubscriptionToken();
		}

		public static void Unsubscribe(Action<LayerEventsArgs> action) => _handlers.Remove(action);

		public static void Publish(LayerEventsArgs args) {
			foreach(var handler in _handlers.ToArray())
				handler(args);
		}
	}
}
