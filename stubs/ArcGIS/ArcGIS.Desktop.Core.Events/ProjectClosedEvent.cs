// Stand-in for the GIS host's SDK: the event raised when a project has been closed.
using System;
using System.Collections.Generic;
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Core.Events {
	public static class ProjectClosedEvent {
		private static readonly List<Action<ProjectEventArgs>> _handlers = new List<Action<ProjectEventArgs>>();

		public static SubscriptionToken Subscribe(Action<ProjectEventArgs> action, bool keepSubscriberAlive = false) {
			_handlers.Add(action);
			return new SubscriptionToken();
		}

		public static void Unsubscribe(Action<ProjectEventArgs> action) => _handlers.Remove(action);

		public static void Publish(ProjectEventArgs args) {
			foreach(var handler in _handlers.ToArray())
				handler(args);
		}
	}
}
