// Stand-in for the GIS host's SDK: the event raised when another tool becomes the current one (FrameworkApplication.SetCurrentToolAsync).
using System;
using System.Collections.Generic;
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Framework.Events {
	public static class ActiveToolChangedEvent {
		private static readonly List<Action<ToolEventArgs>> _handlers = new List<Action<ToolEventArgs>>();

		public static SubscriptionToken Subscribe(Action<ToolEventArgs> action, bool keepSubscriberAlive = false) {
			_handlers.Add(action);
			return new SubscriptionToken();
		}

		public static void Unsubscribe(Action<ToolEventArgs> action) => _handlers.Remove(action);

		public static void Publish(ToolEventArgs args) {
			foreach(var handler in _handlers.ToArray())
				handler(args);
		}
	}
}
