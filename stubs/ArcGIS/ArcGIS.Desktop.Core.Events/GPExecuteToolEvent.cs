// Stand-in for the GIS host's SDK: the event raised when a geoprocessing tool starts or ends (Geoprocessing.ExecuteToolAsync raises both).
using System;
using System.Collections.Generic;
using ArcGIS.Core.Events;
using ArcGIS.Desktop.Core.Geoprocessing;

namespace ArcGIS.Desktop.Core.Events {
	public static class GPExecuteToolEvent {
		private static readonly List<Action<GPExecuteToolEventArgs>> _handlers = new List<Action<GPExecuteToolEventArgs>>();

		public static SubscriptionToken Subscribe(Action<GPExecuteToolEventArgs> action, bool keepSubscriberAlive = false) {
			_handlers.Add(action);
			return new SubscriptionToken();
		}

		public static void Unsubscribe(Action<GPExecuteToolEventArgs> action) => _handlers.Remove(action);

		public static void Publish(GPExecuteToolEventArgs args) {
			foreach(var handler in _handlers.ToArray())
				handler(args);
		}
	}
}
