// Stand-in for the GIS host's SDK: the event raised when an edit operation, save or discard completes.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Editing.Events {
	public static class EditCompletedEvent {
		private static readonly List<Func<EditCompletedEventArgs, Task>> _handlers = new List<Func<EditCompletedEventArgs, Task>>();

		public static SubscriptionToken Subscribe(Func<EditCompletedEventArgs, Task> action, bool keepSubscriberAlive = false) {
			_handlers.Add(action);
			return new SubscriptionToken();
		}

		public static void Unsubscribe(Func<EditCompletedEventArgs, Task> action) => _handlers.Remove(action);

		public static async Task Publish(EditCompletedEventArgs args) {
			foreach(var handler in _handlers.ToArray())
				await handler(args);
		}
	}
}
