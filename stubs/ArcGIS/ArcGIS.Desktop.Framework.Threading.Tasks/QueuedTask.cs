// Stand-in for the GIS host's SDK: the host's worker queue; work handed to it runs as a task.
using System;
using System.Threading.Tasks;

namespace ArcGIS.Desktop.Framework.Threading.Tasks {
	public static class QueuedTask {
		public static Task Run(Action action, TaskCreationOptions creationFlags = TaskCreationOptions.None) => Task.Factory.StartNew(action, default, creationFlags, TaskScheduler.Default);

		public static Task<T> Run<T>(Func<T> function, TaskCreationOptions creationFlags = TaskCreationOptions.None) => Task.Factory.StartNew(function, default, creationFlags, TaskScheduler.Default);
	}
}
