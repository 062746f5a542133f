// Stand-in for the GIS host's SDK: the event raised before a project closes.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Core.Events {
	public static class ProjectClosingEvent {
		private static readonly List<Func<ProjectClosingEventArgs, Task>> _handlers = new List<Func<ProjectClosingEventArgs, Task>>();

		public static SubscriptionToken Subscribe(Func<ProjectClosingEventArgs, Task> action, bool keepSubscriberAlive = false) {
			_handlers.Add(action);
			return new SubscriptionToken();
		}

		public static void Unsubscribe(Func<ProjectClosingEventArgs, Task> action) => _handlers.Remove(action);

		public static async Task Publish(ProjectClosingEventArgs args) {
			foreach(var handler in _handlers.ToArray())
				await handler(args);
		}
	}
}
