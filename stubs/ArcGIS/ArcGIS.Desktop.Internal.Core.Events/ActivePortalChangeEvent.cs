// Stand-in for the GIS host's SDK: the event raised when the active portal changes.
using System;
using System.Collections.Generic;
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Internal.Core.Events {
	public static class ActivePortalChangeEvent {
		private static readonly List<Action<ActivePortalChangeEventArgs>> _handlers = new List<Action<ActivePortalChangeEventArgs>>();

		public static SubscriptionToken Subscribe(Action<ActivePortalChangeEventArgs> action, bool keepSubscriberAlive = false) {
			_handlers.Add(action);
			return new SubscriptionToken();
		}

		public static void Unsubscribe(Action<ActivePortalChangeEventArgs> action) => _handlers.Remove(action);

		public static void Publish(ActivePortalChangeEventArgs args) {
			foreach(var handler in _handlers.ToArray())
				handler(args);
		}
	}
}
